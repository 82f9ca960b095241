namespace DatabrowserAPI.INF.Domain.Models.Dto
{
    // One geometry as returned to callers; GeoJson stays null, the shape is in WKT.
    public class GeometryDto
    {
        public string Id { get; set; }
        public int NutsLevel { get; set; }
        public int UniqueId { get; set; }
        public object? GeoJson { get; set; }
        public string? WKT { get; set; }
    }
}
