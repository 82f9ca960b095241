/*
 * A filter aggregate with a code, a translatable name, an ordered list of levels, each holding
 * values, and a set of item containers. Levels enter through SetLevels, which resets their value
 * ids and appends. SetValues later distributes incoming values onto the held levels by level
 * number. Neither method removes anything, so ClearLevels is the way to start over.
 */
using System.Collections.Generic;
using System.Linq;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;
using ItemContainers.Domain.Interfaces.Entities;

namespace ItemContainers.Domain.Entities.Filters
{
    public class Filter : IAggregateRoot
    {
        private readonly List<FilterLevels> _filterLevels = new List<FilterLevels>();

        private readonly HashSet<ItemContainer> _itemContainers = new HashSet<ItemContainer>();
        public int Id { get; set; }
        public string Code { get; set; }
        public virtual TransatableItem Name { get; protected set; }
        public virtual IReadOnlyCollection<FilterLevels> FilterLevels => _filterLevels.AsReadOnly();
        public virtual IReadOnlySet<ItemContainer> ItemContainers => _itemContainers;
        
        /// <summary>
        /// Null or empty input removes the name; a missing name is created from the dictionary;
        /// otherwise existing values are cleared and replaced in place. Every path returns true.
        /// </summary>
        public bool SetNameTranslation(Dictionary<string, string> translates)
        {
            if (translates == null || translates.Count <= 0)
            {
                Name = null;
                return true;
            }

            if (Name == null)
            {
                Name = TransatableItem.CreateTransatableItem(translates);
                return true;
            }

            if (Name.TransatableItemValues != null)
            {
                Name.ClearTransatableItemValue();
            }
            Name.AddTransatableItemValue(translates);
            return true;
        }

        /// <summary>
        /// Value ids are zeroed before the levels are appended, so the values no longer point at
        /// earlier rows; a null list is ignored, and existing levels stay.
        /// </summary>
        public void SetLevels(List<FilterLevels> filterLevels)
        {
            filterLevels?.ForEach(f => { f.ClearValuesId(); });
            if (filterLevels != null)
            {
                _filterLevels.AddRange(filterLevels);
            }
        }

        public void ClearLevels()
        {
            if (_filterLevels.Count > 0)
            {
                _filterLevels.Clear();
            }
        }

        /// <summary>
        /// For each level already held, takes the values of the incoming level with the same Level
        /// number and appends them. Incoming levels with no match are ignored, and a level held
        /// with no incoming match keeps its values.
        /// </summary>
        public void SetValues(List<FilterLevels> filterLevels)
        {
            foreach (var filterLevel in _filterLevels)
            {
                // Example: held levels 1 and 2, incoming only level 1 with three values; level 1
                // gets those three appended, level 2 receives an empty list that
                // FilterLevels.SetValues skips.
                var values = filterLevels.FirstOrDefault(o => o.Level == filterLevel.Level)?.FiltersValues.ToList() ?? new List<FiltersValues>();
                filterLevel.SetValues(values);
            }
        }
    }
}
