/*
 * Holds the base table name that GeometryConfig may prefix per node.
 */
namespace DataBrowser.INF.GeometryDb.Configuration.Base;

public static class TableNames
{
    public const string Geometry = "Geometry";
}
