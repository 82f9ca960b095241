using System;
using System.Collections.Generic;
using ItemContainers.Domain.Entities.SeedWork;
using ItemContainers.Domain.Interfaces.Entities;

namespace ItemContainers.Domain.SeedWork
{
    /// <summary>
    /// Base of the audited entities: creation and modification columns, and the domain events raised
    /// (not mapped).
    /// </summary>
    public abstract class Entity : ICreationAudited, IModificationAudited
    {
        private readonly List<IPublicEvent> _domainEvents = new List<IPublicEvent>();

        public DateTime CreationTime { get; set; }

        public long? CreatorUserId { get; set; }

        public DateTime? LastModificationTime { get; set; }

        public long? LastModifierUserId { get; set; }

        public IReadOnlyCollection<IPublicEvent> DomainEvents => _domainEvents.AsReadOnly();
    }
}
