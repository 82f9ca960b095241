/*
 * Finds which proposed per-language names already appear among a set of existing names, comparing
 * case-insensitively within the same language key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ItemContainers.Domain.Helpers.Common
{
    public static class Utils
    {
        public static Dictionary<string, string> CheckNames(IEnumerable<KeyValuePair<string, string>> otherNames,
            Dictionary<string, string> nameToCheck)
        {
            // Existing names are grouped by language, since one language may hold several names.
            var allTitleForLang = new Dictionary<string, List<string>>();
            foreach (var o in otherNames)
            {
                if (!allTitleForLang.ContainsKey(o.Key))
                {
                    allTitleForLang.Add(o.Key, new List<string>());
                }

                allTitleForLang[o.Key].Add(o.Value);
            }

            // A null nameToCheck returns null, and only after grouping; an empty one returns an
            // empty dictionary.
            if (nameToCheck == null)
            {
                return null;
            }

            // A match needs the same key and a case-insensitive equal value. Example: existing
            // ("en","Sales"), checking {"en":"sales","fr":"Ventes"} → {"en":"sales"}.
            var checkNames = nameToCheck.Where(i =>
                allTitleForLang.ContainsKey(i.Key) && allTitleForLang[i.Key].Any(k =>
                    k.Equals(i.Value, StringComparison.InvariantCultureIgnoreCase)));

            return checkNames?.ToDictionary(i => i.Key, i => i.Value);
        }
    }
}
