namespace DatabrowserAPI.AC.Serialization
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// The shared JSON (de)serializer. With useSettings the shared Settings apply (camelCase names,
    /// nulls left out); without, Newtonsoft's defaults.
    /// </summary>
    public static class DataBrowserJsonSerializer
    {
        public static JsonSerializerSettings Settings { get; } = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        public static string SerializeObject(this object value, bool useSettings)
        {
            return useSettings ? JsonConvert.SerializeObject(value, Settings) : JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string value, bool useSettings = true)
        {
            return useSettings ? JsonConvert.DeserializeObject<T>(value, Settings) : JsonConvert.DeserializeObject<T>(value);
        }
    }
}
