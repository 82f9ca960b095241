/*
 * Public event carrying the id of a removed translated item; unlike PublicEventBase it records no
 * time.
 */
using ItemContainers.Domain.Entities.SeedWork;

namespace ItemContainers.Domain.Entities.TransatableItems
{
    public class TranslatedItemRemovedEvent : IPublicEvent
    {
        public int TranslatedItemId { get; }

        public TranslatedItemRemovedEvent(int translatedItemId)
        {
            this.TranslatedItemId = translatedItemId;
        }
    }
}
