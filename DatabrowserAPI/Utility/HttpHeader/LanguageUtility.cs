namespace DatabrowserAPI.Utility.HttpHeader
{
    using Microsoft.AspNetCore.Http;

    public static class LanguageUtility
    {
        /// <summary>
        /// The first language of the Accept-Language header without region (e.g. "en" for
        /// "en-US,it;q=0.8"), or null when there is none.
        /// </summary>
        public static string GetUserLanguage(IHeaderDictionary headers)
        {
            string acceptLanguage = headers?["Accept-Language"];
            if (string.IsNullOrWhiteSpace(acceptLanguage))
            {
                return null;
            }
            var language = acceptLanguage.Split(',')[0].Split(';')[0].Split('-')[0].Trim().ToLowerInvariant();
            return language == "" || language == "*" ? null : language;
        }
    }
}
