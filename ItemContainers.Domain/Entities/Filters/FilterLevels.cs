/*
 * One level of a filter, with a number, a translatable label and a list of byte-valued entries.
 * Filter drives the value methods, which are internal. It calls ClearValuesId when levels are
 * added and SetValues when values are matched by level number.
 */
using System.Collections.Generic;
using System.Linq;
using ItemContainers.Domain.Entities.TransatableItems;

namespace ItemContainers.Domain.Entities.Filters
{
    public class FilterLevels
    {
        public readonly List<FiltersValues> _filtersValues = new List<FiltersValues>();

        public int Id { get; set; }

        public virtual TransatableItem Label { get; set; }

        public int FilterId { get; set; }

        public int Level { get; set; }

        public virtual IReadOnlyCollection<FiltersValues> FiltersValues => _filtersValues.AsReadOnly();

        /// <summary>
        /// Same rules as the filter name: null or empty removes the label, a missing label is
        /// created, otherwise its values are cleared and refilled. It always returns true.
        /// </summary>
        public bool SetLabelTranslation(Dictionary<string, string> translates)
        {
            if (translates == null || translates.Count <= 0)
            {
                Label = null;
                return true;
            }

            if (Label == null)
            {
                Label = TransatableItem.CreateTransatableItem(translates);
                return true;
            }
            
            if (Label.TransatableItemValues != null)
            {
                Label.ClearTransatableItemValue();
            }
            
            Label.AddTransatableItemValue(translates);
            return true;
        }

        /// <summary>
        /// An empty sequence adds nothing; otherwise the values are appended after any held ones,
        /// never replacing them.
        /// </summary>
        internal void SetValues(IEnumerable<FiltersValues> values)
        {
            if (values.Count() > 0)
            {
                _filtersValues.AddRange(values);
            }
        }

        /// <summary>
        /// Both keys go to 0 so each value is detached from its earlier row and level.
        /// </summary>
        internal void ClearValuesId()
        {
            _filtersValues.ForEach(v =>
            {
                v.Id = 0;
                v.FilterLevelsId = 0;
            });
        }
    }
}
