using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataBrowser.AC.Workers.DataflowVariables;
using DataBrowser.Interfaces.Configuration;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using Microsoft.Extensions.Logging;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace DataBrowser.AC.Workers.Variables;

/// <summary>
/// Writes one sheet with the header labels in row 0 and one row per variable from row 1. The
/// workbook, sheet and styles live in fields, so one instance handles one export at a time.
/// </summary>
public class ExcelVariablesExporter : VariablesExporter, IVariablesExporter
{
    private XSSFWorkbook _workbook;
    private ISheet _currentWorkSheet;
    private CellStyles _cellStyles;
    private readonly ILogger<ExcelVariablesExporter> _logger;

    public ExcelVariablesExporter(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<ExcelVariablesExporter>();
    }

    public void Export(string nodeCode
        , string lang
        , List<DataflowVariable> lstDataflowVariables
        , Dictionary<string, Dictionary<string, FileHeader>> configHeaders
    )
    {
        // Must run first: it sets _nodeCode, _lang and _headers, which the sheet name, the header
        // lookups and CreateExportFile all read.
        InitExporter(nodeCode, lang, lstDataflowVariables, configHeaders);

        string tmpExportFilePath = GetTempExportFileName("xlsx");
        _logger.LogDebug("Create temporary file {0}", tmpExportFilePath);

        _workbook = new XSSFWorkbook();
        // The sheet name is node and language in lower case, e.g. "abc_en". This is the same
        // pattern as the final file name.
        string sheetName = _nodeCode.ToLowerInvariant() + "_" + _lang.ToLowerInvariant();
        _currentWorkSheet = CreateWorkSheet(sheetName);
        CreateStyles();

        // All cells are filled before Write. The stream has to be closed before CreateExportFile
        // moves the file, and the using block makes sure of that.
        using (FileStream fs = new FileStream(tmpExportFilePath, FileMode.Create, FileAccess.Write))
        {
            WriteHeaders();
            WriteDataflowVariables();
            _workbook.Write(fs, false);
        }

        string createdFile = CreateExportFile(tmpExportFilePath);

        // Null only when the temporary file is missing. The export then ends with a logged error
        // instead of an exception.
        if (createdFile == null)
        {
            _logger.LogError("File {0} does not exists", tmpExportFilePath);
            return;
        }

        _logger.LogDebug("Created export file {0}", createdFile);
    }


    private ISheet CreateWorkSheet(string nameWorksheet)
    {
        ISheet wSheet = _workbook.CreateSheet(nameWorksheet);
        // Width is in characters. Header cells wrap text, so long labels grow in height instead of
        // width.
        wSheet.DefaultColumnWidth = 25;
        return wSheet;
    }

    /// <summary>
    /// Create the cell (if it does not exist) and set the value and style.
    /// </summary>
    /// <param name="cellStyle"></param>
    /// <param name="row">The row of the cell to write the value</param>
    /// <param name="column">The column of the cell to write the value</param>
    /// <param name="value">The value to wirte in the cell</param>
    /// <param name="comment">The comment to show on hover</param>
    /// <returns>The created cell</returns>
    private ICell WriteCellValue(
        int row, int column, string value, ICellStyle cellStyle, string comment = null)
    {
        // Existing rows and cells are reused, so a second write to the same position overwrites
        // the value and keeps the rest of the row.
        IRow wRow = _currentWorkSheet.GetRow(row);

        if (wRow == null) wRow = _currentWorkSheet.CreateRow(row);

        ICell wCell = wRow.GetCell(column);

        if (wCell == null) wCell = wRow.CreateCell(column);

        // Null and whitespace-only values are written as empty strings.
        var v = string.IsNullOrWhiteSpace(value) ? "" : value;

        wCell.SetCellValue(v);

        if (cellStyle != null) wCell.CellStyle = cellStyle;

        //Set the cell comment text.
        if (!string.IsNullOrWhiteSpace(comment)) SetComment(wCell, comment);

        return wCell;
    }

    /// <summary>
    /// Adds a tooltip to the cell
    /// </summary>
    /// <param name="cell">The cell to wich to add the comment</param>
    /// <param name="commentString">The comment to add</param>
    private void SetComment(ICell cell, string commentString)
    {
        IDrawing drawing = _currentWorkSheet.CreateDrawingPatriarch();

        //Define position of the comment in the spreadsheet
        IClientAnchor anchor = new XSSFClientAnchor(0, 0, 0, 0, cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex + 2, cell.RowIndex + 3) { AnchorType = AnchorType.MoveAndResize };

        IComment newComment = drawing.CreateCellComment(anchor);

        newComment.String = new XSSFRichTextString(commentString);

        cell.CellComment = newComment;
    }

    /// <summary>
    /// Fill the header cells with the labels written in the configuraiton file
    /// </summary>
    private void WriteHeaders()
    {
        // Sorted by Column so header cells are written left to right. Column values are used as
        // zero-based cell indexes.
        foreach(KeyValuePair<string, FileHeader> fileHeader in _headers.OrderBy(kvp => kvp.Value.Column))
        {
            FileHeader header = fileHeader.Value;
            WriteCellValue(0, header.Column, header.Label, _cellStyles.HeaderCellStyle, header.Comment);
        }
    }

    /// <summary>
    /// Fille the cells of the excel file with the indicator metadata values
    /// </summary>
    private void WriteDataflowVariables()
    {
        // Row 0 holds the headers.
        int iRow = 1;

        foreach (var dataflowVariable in _lstDataflowVariables)
        {
            foreach (var dataflowVariableValue in dataflowVariable.Values)
            {
                // Every value key must exist in the headers of the chosen language; a missing key
                // throws KeyNotFoundException.
                FileHeader header = _headers[dataflowVariableValue.Key];
                int columnNr = header.Column;

                WriteCellValue(iRow, columnNr, dataflowVariableValue.Value, _cellStyles.DataCellStyle);
            }

            // A variable with no values still takes a row and leaves it blank.
            iRow++;
        }
    }

    /// <summary>
    /// Custom styling of the cells.
    /// </summary>
    private void CreateStyles()
    {

        // Both styles are created once per workbook and shared by every cell. Excel limits how
        // many cell styles a workbook may hold, so one style per cell would not scale.
        _cellStyles = new CellStyles()
        {
            DataCellStyle = CreateStyleData(),
            HeaderCellStyle = CreateStyleHeader()
        };
    }

    /// <summary>
    /// Create the style of the indicator metadata cells
    /// </summary>
    /// <returns></returns>
    private ICellStyle CreateStyleData()
    {
        ICellStyle datacellStyle = _workbook.CreateCellStyle();
        datacellStyle.Alignment = HorizontalAlignment.Left;
        datacellStyle.BorderLeft = BorderStyle.Thin;
        datacellStyle.BorderTop = BorderStyle.Thin;
        datacellStyle.BorderRight = BorderStyle.Thin;
        datacellStyle.BorderBottom = BorderStyle.Thin;

        return datacellStyle;
    }

    /// <summary>
    /// Create the style of the header cells
    /// </summary>
    /// <returns>The style aplied to de excel cells</returns>
    private ICellStyle CreateStyleHeader()
    {
        ICellStyle hstyle = _workbook.CreateCellStyle();
        hstyle.Alignment = HorizontalAlignment.Left;
        hstyle.VerticalAlignment = VerticalAlignment.Top;
        // The fill colour only shows because the pattern below is SolidForeground.
        hstyle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
        hstyle.FillPattern = FillPattern.SolidForeground;
        hstyle.BorderLeft = BorderStyle.Thin;
        hstyle.BorderTop = BorderStyle.Thin;
        hstyle.BorderRight = BorderStyle.Thin;
        hstyle.BorderBottom = BorderStyle.Thin;
        hstyle.WrapText = true;

        return hstyle;
    }
}
