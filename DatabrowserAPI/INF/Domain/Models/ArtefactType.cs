/*
 * Parameter types of IEndPointConnector.GetArtefactAsync, whose defaults are None and Full.
 */
namespace DatabrowserAPI.INF.Domain.Models
{
    // The SDMX artefact kinds, reference depths and response details an endpoint is asked for.
    public static class ArtefactType
    {
        public enum ArtefactEnumType
        {
            Dataflow,
            Dsd,
            Codelist,
            ConceptScheme,
            CategoryScheme,
            Categorisation
        }

        /// <summary>
        /// How far the references of a requested artefact are followed; None is the connector's
        /// default.
        /// </summary>
        public enum ReferenceDetailEnumType
        {
            None,
            Self,
            Base,
            ChildParent,
            All,
            Dependencies,
            Ancestor,
            Descendants,
            Specific,
            Children
        }

        public enum ResponseDetailEnumType
        {
            Full,
            ReferencePartial,
            AllCompleteStubs
        }
    }
}
