/*
 * Keeps a text's translations in a private list that only this class changes, and exposes that
 * list read-only. New items are built from a language-to-text dictionary through
 * CreateTransatableItem, which runs the same merge as later additions.
 */
using System.Collections.Generic;
using System.Linq;
using ItemContainers.Domain.SeedWork;

namespace ItemContainers.Domain.Entities.TransatableItems
{
    /// <summary>
    /// A text in several languages, one value per language.
    /// </summary>
    public class TransatableItem : Entity
    {
        private readonly List<TransatableItemValue> _transatableItemValues = new List<TransatableItemValue>();

        public int TransatableItemId { get; protected set; }

        public virtual IReadOnlyCollection<TransatableItemValue> TransatableItemValues => _transatableItemValues.AsReadOnly();

        protected TransatableItem()
        {
            /*EF CORE*/
        }

        public static TransatableItem CreateTransatableItem(Dictionary<string, string> translates)
        {
            var item = new TransatableItem();
            item.AddTransatableItemValue(translates);
            return item;
        }

        public void ClearTransatableItemValue()
        {
            _transatableItemValues.Clear();
        }

        /// <summary>
        /// Adds a value per language; a language already held gets the new value.
        /// </summary>
        public TransatableItem AddTransatableItemValue(Dictionary<string, string> translates)
        {
            // A null dictionary adds nothing. For example, values {en: A} merged with {en: B, fr:
            // C} become {en: B, fr: C}. A null value for a language already held is stored as an
            // empty string.
            foreach (var translate in translates ?? new Dictionary<string, string>())
            {
                var existing = _transatableItemValues.FirstOrDefault(v => v.Language == translate.Key);
                if (existing != null)
                {
                    existing.Value = translate.Value ?? "";
                    continue;
                }
                _transatableItemValues.Add(TransatableItemValue.CreateTransatableItemValue(translate.Key, translate.Value));
            }
            // Returns the same instance so calls can be chained.
            return this;
        }
    }
}
