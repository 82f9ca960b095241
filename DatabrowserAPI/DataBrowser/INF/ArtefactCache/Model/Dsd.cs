namespace DataBrowser.INF.ArtefactCache.Model
{
    using System;
    using System.Collections.Generic;

    // A cached Dsd of a node, with when it was last read and written.
    public class Dsd
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public string ArtefactId { get; set; }
        public DateTime LastGet { get; set; }
        public DateTime LastSet { get; set; }
        public virtual BlobArtefactData Data { get; set; }
        public virtual ICollection<Dataflow> Dataflows { get; set; }
        public virtual ICollection<Codelist> Codelists { get; set; }
        public virtual ICollection<ConceptScheme> ConceptSchemes { get; set; }
    }
}
