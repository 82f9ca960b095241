namespace DataBrowserAPI.AC.Utility.Helpers.ExtMethod
{
    using System.Collections.Generic;
    using System.Linq;

    public static class TranslateExtMethod
    {
        // The text in the language, else the first one.
        public static string GetTranslateItem(this Dictionary<string, string> items, string lang)
        {
            return items.TryGetValue(lang, out var text) ? text : items.Values.FirstOrDefault();
        }
    }
}
