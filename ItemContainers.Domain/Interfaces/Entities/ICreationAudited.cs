/*
 * Audit contracts for entities that record their creation time and, optionally, the creating
 * user's id.
 */
using System;

namespace ItemContainers.Domain.Interfaces.Entities
{
    public interface ICreationAudited : IHasCreationTime
    {
        long? CreatorUserId { get; set; }
    }

    public interface IHasCreationTime
    {
        DateTime CreationTime { get; set; }
    }
}
