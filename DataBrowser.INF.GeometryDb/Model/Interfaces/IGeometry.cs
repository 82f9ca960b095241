/*
 * Describes one geometry record as callers see it. Rows are keyed by Id plus YearStart, and
 * AlternativeIds may be null.
 */
namespace DataBrowser.INF.GeometryDb.Model.Interfaces;

public interface IGeometry
{
    public string Id { get; set; }
    public string Label { get; set; }
    public string Country { get; set; }
    public string Source { get; set; }
    public string? Wkt { get; set; }
    public int NutsLevel { get; set; }
    public int UniqueId { get; set; }
    public int YearStart { get; set; }
    public int YearEnd { get; set; }
    public List<string>? AlternativeIds { get; set; }
}
