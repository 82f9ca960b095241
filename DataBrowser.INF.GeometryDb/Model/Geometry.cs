/*
 * Plain data holder for one boundary record, with public getters and setters. The constructor
 * fills every property from its arguments and does no checking, so null strings or a YearStart
 * after YearEnd are kept as given.
 */
using System.Collections.Generic;
using DataBrowser.INF.GeometryDb.Model.Interfaces;

namespace DataBrowser.INF.GeometryDb.Model
{
    public class Geometry : IGeometry
    {
        public int UniqueId { get; set; }
        public string Id { get; set; }
        public string Label { get; set; }
        public string Country { get; set; }
        public int NutsLevel { get; set; }
        public string Source { get; set; }
        public string Wkt { get; set; }
        // Nullable as in IGeometry: GeometryConfig stores an empty list as null.
        public List<string>? AlternativeIds { get; set; }
        public int YearStart { get; set; }
        public int YearEnd { get; set; }

        /// <summary>
        /// alternativeIds is stored as the same list reference, not copied, so later changes to the
        /// caller's list show here.
        /// </summary>
        public Geometry(int uniqueId, string id, string label, string country, int nutsLevel, string source, string wkt, List<string> alternativeIds,
            int yearStart, int yearEnd)
        {
            UniqueId = uniqueId;
            Id = id;
            Label = label;
            Country = country;
            NutsLevel = nutsLevel;
            Source = source;
            Wkt = wkt;
            AlternativeIds = alternativeIds;
            YearStart = yearStart;
            YearEnd = yearEnd;
        }
    }
}
