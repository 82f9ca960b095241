/*
 * Optional filter passed to GetGeometriesAsync, naming geometries by id.
 */
namespace DatabrowserAPI.INF.Domain.Models.Dto
{
    using System.Collections.Generic;

    public class GeometryQueryParameters
    {
        public IEnumerable<string>? GeometryIds { get; set; }
    }
}
