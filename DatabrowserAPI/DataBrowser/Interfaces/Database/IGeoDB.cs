/*
 * Contract for reading a node's geometries, filtered by level, codelist, year and generalization
 * level.
 */
namespace DataBrowser.Interfaces.Database
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DatabrowserAPI.INF.Domain.Models.Dto;

    // Geometry queries of a node: by ids (with alternative ids), counts and labels to ids.
    public interface IGeoDB : IGeoDBBase
    {
        Task<List<GeometryDto>?> GetGeometriesAsync(string nodeCode, int? geoLevel, string codelistId, string format,
            GeometryQueryParameters? geometryQueryParameters, int? year, int generalizationLevel);

        /// <summary>
        /// Unlike GetGeometriesAsync, geoLevel is required here and codelistId may be null.
        /// </summary>
        Task<long> CountGeometriesAsync(string nodeCode, int geoLevel, string? codelistId, int? year, int generalizationLevel = 0);

        /// <summary>
        /// Both the result and each label lookup may miss.
        /// </summary>
        Task<Dictionary<string, string>?> GetIdsFromLabelsAsync(string nodeCode, int? geoLevel, string? codelistId,
            int generalizationLevel, params string[] labels);
    }
}
