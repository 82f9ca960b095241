namespace DatabrowserAPI.INF.Domain.Configuration
{
    /// <summary>
    /// Base URL of the core service that answers the sign-in and authorization checks.
    /// </summary>
    public class CoreServiceConfig
    {
        public string Url { get; set; }
    }
}
