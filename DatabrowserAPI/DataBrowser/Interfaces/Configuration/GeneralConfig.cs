namespace DataBrowser.Interfaces.Configuration
{
    // ExternalRestUrl: the address that long jobs call to keep the service awake (none when blank).
    public class GeneralConfig
    {
        public string ExternalRestUrl { get; set; }
    }
}
