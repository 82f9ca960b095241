namespace DataBrowser.Interfaces.Database
{
    public interface IGeoDBFactory
    {
        IGeoDB GetGeoDB();
        IGeoDBBase GetGeoDBAst();
        IGeoDBBase GetGeoDBBase();
    }
}
