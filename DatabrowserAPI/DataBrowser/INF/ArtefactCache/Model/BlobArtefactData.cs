namespace DataBrowser.INF.ArtefactCache.Model
{
    // The cached artefact itself, kept in the owner's "_Data" table under the owner's id.
    public class BlobArtefactData
    {
        public byte[]? ValueBlob { get; set; }
    }
}
