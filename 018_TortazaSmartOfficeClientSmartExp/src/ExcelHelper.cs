/*
 * Writes XML report data into Excel workbooks through the Workbook wrapper, and can re-save a
 * macro-enabled file through Excel automation. Column definitions are read first into _cols. Each
 * col element of each row is then written to a cell, either as raw text or through WriteData,
 * which turns the string into a typed value and picks a style id from the column type. All helpers
 * share a cursor made of the current sheet index, the current row index and the alternating-row
 * flag, so headers, titles and data land wherever the previous NewLine, NewSheet, NewExportSheet
 * or NewSection call left it. The three public methods log exceptions instead of rethrowing, and
 * an exception raised before SaveExcel skips the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Xml;
using Alias = Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Workbook = Tortaza.SmartOffice.Client.AsposeLibEx.Workbook;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// Instance fields form the write cursor shared by every helper. The entry methods reset the
    /// workbook and the columns, but _IsDataSheetCreated is only ever set to true, so it carries
    /// over to later calls on the same instance.
    /// </summary>
    class ExcelHelper
    {
        /// <summary>
        /// -1 means no sheet exists yet. NewSheet and NewExportSheet increment it before creating a
        /// sheet, so the first sheet gets index 0, and NewSection tests for a negative value to
        /// decide whether it must create a sheet first.
        /// </summary>
        private int _currSheetIdx = -1;
        /// <summary>
        /// Column definitions in heading order. WriteDataToExcel looks them up by the col id
        /// attribute, while ExportDataToExcel looks them up by the position of the col element
        /// within its row.
        /// </summary>
        List<Col> _cols;
        /// <summary>
        /// Zero-based row that receives the next header, title or data cell; NewLine advances it
        /// before each data row.
        /// </summary>
        int _currRowIdx = 0;
        Workbook _wb;
        /// <summary>
        /// Alternating-row flag passed with every data cell and index item. CreateColHeaders clears
        /// it and NewLine flips it.
        /// </summary>
        bool _bAlt = false;
        string _strExcelFileName;
        bool _bFormatted = false;
        bool _bHasLinkedTemplate = false;
        /// <summary>
        /// Set when NewExportSheet adds the Index sheet; it gates WriteIndexItem and
        /// RemoveIndexSheet.
        /// </summary>
        bool _bHasIndexSheet = false;
        /// <summary>
        /// Tells the final SaveExcel call whether this run created the "data" sheet or wrote its
        /// headers.
        /// </summary>
        bool _IsDataSheetCreated = false;

        /// <summary>
        /// Either fills the "data" sheet of an existing template file or builds a new sheet, then
        /// saves to TemplateFileName. In the template branch, cells receive raw strings placed by
        /// col id with no type conversion. In the other branch, each value goes through WriteData.
        /// </summary>
        public void WriteDataToExcel(
            XmlDocument ReportDataDoc,
            string sheetName,
            bool Formatted,
            bool hasLinkedTemplate,
            string TemplateFileName
        )
        {
            try
            {
                _bFormatted = Formatted;
                _bHasLinkedTemplate = hasLinkedTemplate;
                _strExcelFileName = TemplateFileName;

                // ReadCols must run before any header is written. If it throws part-way, _cols
                // holds only the columns read so far, and headers are written for those.
                ReadCols(ReportDataDoc);
                _wb = new Workbook();

                if (hasLinkedTemplate)
                {
                    // The template is opened from the same path it is later saved to.
                    _wb.Open(_strExcelFileName);

                    int shtIdx = _wb.GetSheetIndx("data");
                    if (shtIdx < 0)
                    {
                        // A missing "data" sheet is appended after the last sheet; for example, a
                        // template with 3 sheets gets it at index 3.
                        _currSheetIdx = _wb.SheetCount();
                        _wb.CreateSheet(_currSheetIdx, "data", true);

                        _IsDataSheetCreated = true;
                        CreateColHeaders(_cols);
                    }
                    else
                    {
                        _currSheetIdx = shtIdx;

                        //verify header exists
                        var vSSHeadStrings = _wb.GetSSHeadStrings("data");
                        // Headers are written only when the existing sheet has no head strings or
                        // its first one is empty; otherwise the template's own headers stay.
                        if (vSSHeadStrings.Count == 0 ||
                            (vSSHeadStrings.Count > 0 && string.IsNullOrEmpty((string)vSSHeadStrings[0])))
                        {
                            CreateColHeaders(_cols);
                            _IsDataSheetCreated = true;
                        }
                    }

                    XmlNodeList rows = ReportDataDoc.GetElementsByTagName("row");
                    // Row 0 holds the headers, so XML row i is written to sheet row i + 1.
                    int firstDataRow = 1;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        XmlNodeList cols = rows[i].ChildNodes;
                        for (int j = 0; j < cols.Count; j++)
                        {
                            XmlNode col = cols[j];
                            if (col.Name == "col")
                            {
                                // The id attribute is used directly as the target column. A col
                                // element without an id makes GetNamedItem return null, the access
                                // throws, and the outer catch ends the run without saving.
                                int id = TortazaExtensions.ToInt(col.Attributes.GetNamedItem("id").Value);
                                // Line breaks arrive as the literal four characters backslash, r,
                                // backslash, n, and are turned into real line breaks here.
                                string val = col.InnerText.Replace("\\r\\n", Environment.NewLine);
                                _wb.WriteInXLCell("data", i + firstDataRow, id, val);
                            }
                        }
                    }
                }
                else
                {
                    // NewSheet leaves the cursor at row 0 for the headers. NewLine then moves down
                    // before each data row, so the first data row is row 1.
                    NewSheet(sheetName);
                    CreateColHeaders(_cols);

                    XmlNodeList rows = ReportDataDoc.GetElementsByTagName("row");
                    for (int i = 0; i < rows.Count; i++)
                    {
                        NewLine();
                        XmlNodeList cols = rows[i].ChildNodes;
                        for (int j = 0; j < cols.Count; j++)
                        {
                            XmlNode col = cols[j];
                            if (col.Name == "col")
                            {
                                int id = TortazaExtensions.ToInt(col.Attributes.GetNamedItem("id").Value);
                                string val = col.InnerText.Replace("\\r\\n", Environment.NewLine);
                                // Ids outside the read columns are skipped without a message,
                                // because _cols supplies the type that WriteData needs.
                                if (id < _cols.Count)
                                {
                                    Col c = _cols[id];
                                    WriteData(id, val, c);
                                }
                            }
                        }
                    }
                }

                // The "data" save arguments are used only when this run created that sheet or
                // filled in its headers.
                if (_IsDataSheetCreated)
                    _wb.SaveExcel(_strExcelFileName, true, true, "data");
                else
                    _wb.SaveExcel(_strExcelFileName, false, false, "");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Only .xlsm files are handled; any other extension returns without doing anything. The
        /// file is opened in a started Excel instance and saved back to the same path.
        /// </summary>
        public void RepairExcelFile(string filename)
        {
            try
            {
                if (System.IO.Path.GetExtension(filename).ToLower().Equals(".xlsm"))
                {

                    // Boxed true, passed as the final Open argument.
                    object ob = true;

                    Microsoft.Office.Interop.Excel.Application appExl = new Microsoft.Office.Interop.Excel.Application();
                    _Workbook wb = null;
                    try
                    {
                        // This suppresses Excel's prompts, including the confirmation that SaveAs
                        // would otherwise show before overwriting the existing file.
                        appExl.DisplayAlerts = false;
                        wb = (_Workbook)appExl.Workbooks.Open(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, ob);
                        wb.EnableAutoRecover = true;
                        wb.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        wb.Close(Type.Missing, Type.Missing, Type.Missing);
                        // On success, the workbook is released and wb is set to null here, so the
                        // finally block does not close it a second time.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                        wb = null;
                    }
                    finally
                    {
                        // wb is still set here only when Open succeeded but a later step threw;
                        // the workbook is then closed without saving.
                        if (wb != null)
                        {
                            wb.Close(false, Type.Missing, Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                        }
                        // Excel is quit and released whether or not the steps above threw, so the
                        // started Excel process is not left holding the file.
                        appExl.Quit();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(appExl);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }

        /// <summary>
        /// Builds a fresh workbook from the cols definition and the sheet elements. Each top-level
        /// sheet element becomes a worksheet. When its first child is itself a sheet, the group of
        /// nested sheets is written as consecutive sections of one worksheet.
        /// </summary>
        public void ExportDataToExcel(XmlDocument ReportDataDoc, string TemplateFileName, bool IsSingleSheet)
        {
            try
            {
                _strExcelFileName = TemplateFileName;
                ReadExportCols(ReportDataDoc);
                _wb = new Workbook();
                _wb.ClearWorkBook();
                _bFormatted = true;
                _currRowIdx = 0;

                // GetElementsByTagName also returns nested sheet elements, which is why the loop
                // skips any sheet whose parent is a sheet.
                XmlNodeList sections = ReportDataDoc.GetElementsByTagName("sheet");
                if (sections.Count == 0)
                {
                    // With no sheet elements, the file still gets the Index sheet and one empty
                    // report sheet.
                    NewExportSheet();
                }
                else
                {
                    foreach (XmlNode section in sections)
                    {
                        if (section.ParentNode != null && section.ParentNode.Name == "sheet")
                            continue;

                        XmlNode rowsNode;
                        bool hasMoreSections;

                        // In a nested group, the first child sheet supplies the rows and later
                        // children are reached through NextSibling in the do loop. An empty sheet
                        // element has a null FirstChild, so this access throws and the save is
                        // skipped.
                        if (section.FirstChild.Name == "sheet")
                        {
                            rowsNode = section.FirstChild;
                            // If this is the first group, no sheet exists yet, so NewSection
                            // creates one through NewSheet("Index") with no Index sheet behind it.
                            // Index entries are then never written.
                            NewSection();
                            hasMoreSections = true;
                        }
                        else
                        {
                            NewExportSheet();
                            rowsNode = section;
                            hasMoreSections = false;
                        }

                        XmlNode title = rowsNode.SelectSingleNode("name");
                        if (title != null)
                        {
                            // The title row is merged across as many cells as there are columns,
                            // starting at column 1 because WriteSingleLine adds one.
                            WriteSingleLine(0, title.InnerText, true, _cols.Count, true);
                            // Only the first sheet of each group renames the worksheet and gets an
                            // index entry; the titles of later sections are written as text only.
                            SetCurrSheetTitle(title.InnerText);

                            // In single-sheet mode the sibling sheets after this one become
                            // sections of the same worksheet, and the section loop stops after the
                            // first group.
                            if (IsSingleSheet)
                            {
                                hasMoreSections = true;
                            }
                            NewLine();
                        }

                        // Export headers start at column 1, leaving column 0 empty, and the
                        // autofilter is placed on the header row.
                        CreateColHeaders(_cols, true);
                        _wb.SetFilterRange(_currSheetIdx, _currRowIdx, _cols.Count);
                        do
                        {
                            // Every child node of the sheet, the name element included, advances
                            // the row before its col elements are written.
                            foreach (XmlNode row in rowsNode.ChildNodes )
                            {
                                NewLine();
                                // The column is the count of col elements seen so far in this row,
                                // not an id. A row with more col elements than _cols makes the
                                // indexer throw to the outer catch, which logs the error and skips
                                // the save.
                                int idx = 0;
                                foreach (XmlNode col in row.ChildNodes)
                                {
                                    if (col.Name == "col")
                                    {
                                        string val = col.InnerText;
                                        val = val.Replace("\\r\\n", Environment.NewLine);
                                        Col c = _cols[idx];
                                        WriteData(idx, val, c, true);
                                        idx++;
                                    }
                                }
                            }

                            if (hasMoreSections)
                            {
                                // Trace: for a group holding sheets A, B and C, A is written
                                // first, then B and C each get NewSection, their title and their
                                // headers, and the loop ends when NextSibling returns null.
                                rowsNode = rowsNode.NextSibling;
                                hasMoreSections = (rowsNode != null);
                                if (hasMoreSections)
                                {
                                    NewSection();
                                    title = rowsNode.SelectSingleNode("name");
                                    if (title != null)
                                    {
                                        WriteSingleLine(0, title.InnerText, true, _cols.Count, true);
                                        NewLine();
                                    }

                                    CreateColHeaders(_cols, true);
                                }
                            }
                        }
                        while (hasMoreSections);

                        if (IsSingleSheet)
                        {
                            // The Index sheet is removed before leaving the loop, so the
                            // single-sheet file is saved without it.
                            RemoveIndexSheet();
                            break;
                        }
                    }

                }
                // Sheet 0 is made active; it is the Index sheet unless that sheet was removed.
                _wb.SetActiveSheet(0);
                _wb.SaveExcel(_strExcelFileName, true, true, "");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reads the children of the first heading element: width and type from attributes, header
        /// from the inner text. Widths above 255 are capped, so 300 becomes 255. With no heading
        /// element, cols[0] is null and the foreach throws after _cols has been set, so _cols stays
        /// empty.
        /// </summary>
        void ReadCols(XmlDocument xmlDoc)
        {
            try
            {
                XmlNodeList cols = xmlDoc.GetElementsByTagName("heading");
                _cols = new List<Col>();
                foreach( XmlNode n in cols[0])
                {
                    Col col = new Col();
                    col.Width =  Convert.ToInt32(n.Attributes["width"].InnerText );
                    col.Header = n.InnerText;
                    col.Type = Col.GetEnType(n.Attributes["type"].InnerText);
                    col.Width = col.Width > 255 ? 255 : col.Width;
                    _cols.Add(col);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Same as ReadCols, but it reads the first cols element and takes the header from an
        /// attribute instead of the inner text.
        /// </summary>
        void ReadExportCols(XmlDocument xmlDoc)
        {
            try
            {
                XmlNodeList cols = xmlDoc.GetElementsByTagName("cols");
                _cols = new List<Col>();
                foreach (XmlNode n in cols[0])
                {
                    Col col = new Col();
                    col.Width = Convert.ToInt32( n.Attributes["width"].InnerText );
                    col.Header = n.Attributes["header"].InnerText;
                    col.Type =  Col.GetEnType( n.Attributes["type"].InnerText);
                    col.Width = col.Width > 255 ? 255 : col.Width;
                    _cols.Add(col);
                }
            }
            catch( Exception ex)
            {
                Util.LogException( ex);
            }
        }

        /// <summary>
        /// Parses the raw string according to the column type, picks a style id, and writes one
        /// cell at the current sheet and row. When parsing fails, the raw string is written with
        /// that type's style. Any exception is logged and the cell is not written.
        /// </summary>
        internal void WriteData(int colIdx, object data, Col col, bool bExport = false)
        {
            try
            {
                // Export layouts start at column 1, matching CreateColHeaders when bExport is set.
                if (bExport)
                    colIdx++;

                int xlStyle = -1;
                bool isCellLocked = true;
                object obj = null;
                Col.ENType type = col.Type;

                switch (type)
                {
                    // Unknown-type cells are the only ones written unlocked; every other type
                    // keeps isCellLocked true.
                    case Col.ENType.EN_UNKNOWN:
                        obj = data;
                        isCellLocked = false;
                        break;
                    case Col.ENType.EN_TEXT:
                        xlStyle = 0x31;
                        obj = data as string;
                        break;
                    case Col.ENType.EN_NUMBERIC:
                        {
                            var d = data as string;
                            // Trace: "12.50" leaves ".50", length 3, so style 4. "1.234" leaves
                            // ".234", length 4, so the style stays -1. Both are written as
                            // decimals. A dotted value that Convert.ToDecimal rejects throws, and
                            // the cell is skipped.
                            if (d.Contains("."))
                            {
                                if (d.Substring(d.IndexOf('.')).Length <= 3)
                                {
                                    xlStyle = 0x4;
                                }
                                obj = Convert.ToDecimal(data);
                            }
                            else
                            {
                                // Values without a dot get style 1, and an int when Util.IsNumber
                                // accepts them; other values become text with style 0x31. An empty
                                // string leaves obj null and falls through to the raw string with
                                // style 1.
                                xlStyle = 0x1;
                                if (!string.IsNullOrEmpty((string)data))
                                {
                                    if (Util.IsNumber((string)data))
                                    {
                                        obj = Convert.ToInt32(data);
                                    }
                                    else
                                    {
                                        xlStyle = 0x31;
                                        obj = data as string;
                                    }
                                }
                            }
                        }
                        break;
                    case Col.ENType.EN_NUMBER:
                        decimal decimalValue;
                        xlStyle = 2;
                        // TryParse here and in the cases below uses the current culture; on
                        // failure obj stays null, and the fallback below writes the original text.
                        if (Decimal.TryParse((string)data, out decimalValue))
                        {
                            obj = decimalValue;
                        }
                        break;
                    case Col.ENType.EN_CURRENCY:
                        decimal outVar;
                        xlStyle = 7;
                        if (Decimal.TryParse((string)data, out outVar))
                            obj = outVar;
                        break;
                    case Col.ENType.EN_PERCENTAGE:
                        decimal doRes;
                        xlStyle = 10;
                        if (Decimal.TryParse((string)data, out doRes))
                            obj = doRes;
                        break;
                    case Col.ENType.EN_DATE:
                        DateTime dt;
                        xlStyle = 14;
                        if (DateTime.TryParse((string)data, out dt))
                            obj = dt;
                        break;
                    case Col.ENType.EN_DATETIME:
                        DateTime dt1;
                        xlStyle = 22;
                        if (DateTime.TryParse((string)data, out dt1))
                            obj = dt1;
                        break;
                    case Col.ENType.EN_TIME:
                        DateTime dt2;
                        xlStyle = 18;
                        if (DateTime.TryParse((string)data, out dt2))
                            obj = dt2;
                        break;
                }
                if (obj == null)
                {
                    obj = data as string;
                }
                _wb.WriteData(_currSheetIdx, _currRowIdx, colIdx, _bAlt, isCellLocked , xlStyle, obj);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// With formatting on, the flag alternates: CreateColHeaders leaves it false, so the first
        /// data row gets true and the second false. Unformatted output sets it to true on every
        /// row.
        /// </summary>
        internal void NewLine()
        {
            _currRowIdx++;
            _bAlt = _bFormatted ? !_bAlt : true;
        }

        /// <summary>
        /// The cleaned name gets its one-based position appended; for example, "Orders" created at
        /// index 0 becomes "Orders1". The row cursor is reset to 0.
        /// </summary>
        internal void NewSheet(string SheetName)
        {
            try
            {
                _currSheetIdx++;
                SheetName = Util.GetValidSheetName(SheetName);
                _wb.CreateSheet(_currSheetIdx, SheetName + Convert.ToString(_currSheetIdx + 1), true);
                _currRowIdx = 0;

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// The first call on an empty workbook adds an "Index" sheet at index 0 and writes its
        /// title on row 9, starting at column 4, merged over 6 cells. Report sheets are numbered by
        /// one-based position, so the first one is "Report Sheet 2".
        /// </summary>
        void NewExportSheet()
        {
            try
            {
                if (_wb.SheetCount() == 0)
                {
                    _currSheetIdx++;
                    _wb.CreateSheet(_currSheetIdx, "Index", false);
                    _bHasIndexSheet = true;
                    _currRowIdx = 9;
                    WriteSingleLine(3, "Index", true, 6, true);
                }
                _currSheetIdx++;
                _wb.CreateSheet(_currSheetIdx, "Report Sheet " + Convert.ToString(_currSheetIdx + 1), false);
                _currRowIdx = 0;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the headers on the current row without advancing it; callers call NewLine before
        /// the first data row. Clearing _bAlt makes the alternation restart from the same state on
        /// every sheet and section.
        /// </summary>
        internal void CreateColHeaders(List<Col> cols, bool bExport = false)
        {
            try
            {
                int colIdx = 0;
                if (bExport)
                    colIdx = 1;

                foreach (Col col in cols)
                {
                    _wb.CreateColHeader(_currSheetIdx, _currRowIdx, colIdx, col.Width, col.Header, false);
                    colIdx++;
                }
                _bAlt = false;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }


        /// <summary>
        /// Returns 0 when the version string is empty or is a value Convert.ToInt32 rejects; that
        /// failure is logged.
        /// </summary>
        int ExcelVersion()
        {
            int ver = 0;
            try
            {
                var pVer = Alias.Util.GetExcelVersion();
                if (!string.IsNullOrEmpty(pVer))
                {
                    ver = Convert.ToInt32(pVer);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex.Message + "\r\n" + ex.StackTrace);
            }

            return ver;
        }

        /// <summary>
        /// With no sheet yet, NewSheet creates one at index 0, and "1" is appended to its name.
        /// Otherwise a section begins at the current row and the cursor moves 5 rows down, for
        /// example from row 12 to row 17.
        /// </summary>
        void NewSection()
        {
            if (_currSheetIdx < 0)
            {
                NewSheet("Index");
            }
            else
            {
                _wb.CreateSection(_currSheetIdx, _currRowIdx);
                _currRowIdx = _currRowIdx + 5;
            }
        }

        /// <summary>
        /// The column is shifted by one to match the export layout, so callers pass 0 for the first
        /// data column.
        /// </summary>
        void WriteSingleLine(int nStartColIdx, string strLine, bool bMergeCells, int numCell2BMerged, bool bold)
        {
            nStartColIdx++;
            _wb.WriteSingleLine(_currSheetIdx, _currRowIdx, nStartColIdx, strLine, bMergeCells, numCell2BMerged, bold);
        }

        /// <summary>
        /// Cleans the title through Util.GetValidSheetName and renames the current sheet. A name
        /// already in use gets "Duplicate " prefixed and is cleaned again, without a second
        /// duplicate check. The index entry then uses the sheet index as its row.
        /// </summary>
        void SetCurrSheetTitle(string strTitle)
        {
            string outAcc = string.Empty;
            try
            {
                outAcc = Util.GetValidSheetName(strTitle);
                if (_wb.IsDuplicateSheet(outAcc))
                {
                    outAcc = "Duplicate " + outAcc;
                    outAcc = Util.GetValidSheetName(outAcc);
                    _wb.SetSheetTitle(_currSheetIdx, outAcc);
                }
                else
                {
                    _wb.SetSheetTitle(_currSheetIdx, outAcc);
                }
                WriteIndexItem(outAcc, _currSheetIdx, false, _currSheetIdx);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// The flag makes this a no-op after the first removal or when no Index sheet was created.
        /// </summary>
        internal void RemoveIndexSheet()
        {
            if (_bHasIndexSheet)
            {
                _wb.RemoveIndexSheet();
                _bHasIndexSheet = false;
            }
        }

        /// <summary>
        /// Writes only when an Index sheet exists, passing _currSheetIdx and the current
        /// alternating flag to the workbook.
        /// </summary>
        void WriteIndexItem(string strSheetTitle, int nRowIndex, bool bChild, int nSheetIndex)
        {
            if (_bHasIndexSheet)
            {
                _wb.WriteIndexItem(_currSheetIdx, strSheetTitle, nRowIndex, _bAlt);
            }
        }

    }
}
