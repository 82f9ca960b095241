namespace DataBrowser.Interfaces.Database
{
    // Common type of every geometry store the factory hands out.
    public interface IGeoDBBase
    {
    }
}
