/*
 * Pairs the header and data cell styles used by the Excel exporter.
 */
using NPOI.SS.UserModel;

namespace DataBrowser.AC.Workers.Variables
{
    internal class CellStyles
    {
        public ICellStyle DataCellStyle { get; set; }
        public ICellStyle HeaderCellStyle { get; set; }
    }
}
