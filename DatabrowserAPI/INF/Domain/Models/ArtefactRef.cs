namespace DatabrowserAPI.INF.Domain.Models
{
    // A reference from one artefact to another, by type and id.
    public class ArtefactRef
    {
        public string Id { get; set; }
        public ArtefactType.ArtefactEnumType RefType { get; set; }
        public string FullId { get; set; }
    }
}
