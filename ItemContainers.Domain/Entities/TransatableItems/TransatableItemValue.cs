/*
 * One language's text within a translatable item, linked back through TransatableItemFk. Instances
 * come from the factory, since the parameterless constructor is protected for EF Core.
 */
using System;
using ItemContainers.Domain.SeedWork;

namespace ItemContainers.Domain.Entities.TransatableItems
{
    public class TransatableItemValue : Entity
    {
        public string Language { get; set; }

        public string Value { get; set; }

        public int TransatableItemFk { get; set; }

        public virtual TransatableItem TransatableItem { get; protected set; }

        protected TransatableItemValue()
        {
            /*EF CORE*/
        }

        /// <summary>
        /// A blank or whitespace language throws ArgumentNullException, and a null value becomes an
        /// empty string. TransatableItemFk is left at 0.
        /// </summary>
        public static TransatableItemValue CreateTransatableItemValue(string language, string value)
        {
            if (string.IsNullOrWhiteSpace(language))
            {
                throw new ArgumentNullException(nameof(language));
            }

            return new TransatableItemValue()
            {
                Language = language,
                Value = value ?? "",
            };
        }
    }
}
