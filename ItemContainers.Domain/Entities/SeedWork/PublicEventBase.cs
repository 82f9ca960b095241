/*
 * Base public event that stamps OccurredOn with the UTC time of construction.
 */
using System;

namespace ItemContainers.Domain.Entities.SeedWork
{
    public class PublicEventBase : IPublicEvent
    {
        public PublicEventBase()
        {
            OccurredOn = DateTime.UtcNow;
        }

        public DateTime OccurredOn { get; }
    }
}
