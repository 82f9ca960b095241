namespace DataBrowser.INF.ArtefactCache.Model
{
    using System;
    using System.Collections.Generic;

    // A cached Dataflow of a node, with when it was last read and written.
    public class Dataflow
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public string ArtefactId { get; set; }
        public DateTime LastGet { get; set; }
        public DateTime LastSet { get; set; }
        public virtual BlobArtefactData Data { get; set; }
        public string? DsdArtefactId { get; set; }
        public int? DsdId { get; set; }
        public virtual Dsd? Dsd { get; set; }
    }
}
