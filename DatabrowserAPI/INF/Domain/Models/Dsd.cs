/*
 * Models a data structure whose dimensions are each an ordinary dimension, a measure or the time
 * period, with references to their representation and concept.
 */
namespace DatabrowserAPI.INF.Domain.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// A structure with no Measure dimension falls back to the configured Dimensions of the
    /// variables worker.
    /// </summary>
    public enum DimensionType
    {
        Dimension,
        Measure,
        TimePeriod
    }

    // A data structure: its dimensions and the criteria it hides.
    public class Dsd
    {
        public string Id { get; set; }
        public List<Dimension> Dimensions { get; set; }
        public List<Criteria> NotDisplay { get; set; }
    }

    public class Dimension
    {
        public string Id { get; set; }
        public DimensionType Type { get; set; }
        public ArtefactRef Representation { get; set; }
        public ArtefactRef ConceptRef { get; set; }
    }
}
