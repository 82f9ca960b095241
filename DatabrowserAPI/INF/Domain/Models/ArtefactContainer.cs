/*
 * Holds the artefacts of an endpoint answer and lets answers be combined: MergeWith appends each
 * list of another container onto the matching list of this one, type by type.
 */
namespace DatabrowserAPI.INF.Domain.Models
{
    using System.Collections.Generic;

    // The artefacts of one endpoint answer, grouped by type; a null list means none of that type.
    public class ArtefactContainer
    {
        public List<Dataflow> Dataflows { get; set; }
        public List<Dsd> Dsds { get; set; }
        public List<Codelist> Codelists { get; set; }
        public List<ConceptScheme> ConceptSchemes { get; set; }
        public List<CategoryScheme> CategorySchemes { get; set; }
        public List<Categorisation> Categorisations { get; set; }
        public List<Criteria> Criterias { get; set; }

        /// <summary>
        /// A null other leaves this container unchanged.
        /// </summary>
        public void MergeWith(ArtefactContainer other)
        {
            if (other == null)
            {
                return;
            }
            Dataflows = Merge(Dataflows, other.Dataflows);
            Dsds = Merge(Dsds, other.Dsds);
            Codelists = Merge(Codelists, other.Codelists);
            ConceptSchemes = Merge(ConceptSchemes, other.ConceptSchemes);
            CategorySchemes = Merge(CategorySchemes, other.CategorySchemes);
            Categorisations = Merge(Categorisations, other.Categorisations);
            Criterias = Merge(Criterias, other.Criterias);
        }

        /// <summary>
        /// Appends in place: an existing list is changed, not copied, and items already present are
        /// added again. Example: mine null and others [A] gives a new list [A]; mine [A] and others
        /// null keeps [A].
        /// </summary>
        private static List<T> Merge<T>(List<T> mine, List<T> others)
        {
            if (others == null)
            {
                return mine;
            }
            // A non-null but empty others still turns a null list into an empty one.
            mine ??= new List<T>();
            mine.AddRange(others);
            return mine;
        }
    }
}
