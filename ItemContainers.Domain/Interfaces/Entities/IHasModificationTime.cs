/*
 * Contract for entities with a nullable last-modification timestamp, which may be unset.
 */
using System;

namespace ItemContainers.Domain.Interfaces.Entities
{
    public interface IHasModificationTime
    {
        DateTime? LastModificationTime { get; set; }
    }
}
