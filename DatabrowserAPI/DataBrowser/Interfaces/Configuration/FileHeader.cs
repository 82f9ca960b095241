namespace DataBrowser.Interfaces.Configuration
{
    // One column of the export: its label, its zero-based index and the comment shown on the label.
    public class FileHeader
    {
        public string Label { get; set; }
        public int Column { get; set; }
        public string Comment { get; set; }
    }
}
