namespace DataBrowser.INF.ArtefactCache.Model
{
    using System;
    using System.Collections.Generic;

    // A cached HierarchicalCodelist of a node, with when it was last read and written.
    public class HierarchicalCodelist
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public string ArtefactId { get; set; }
        public DateTime LastGet { get; set; }
        public DateTime LastSet { get; set; }
        public virtual BlobArtefactData Data { get; set; }
        public virtual ICollection<Codelist> Codelists { get; set; }
    }
}
