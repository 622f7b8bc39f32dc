using System;
using System.Collections;

using System.Linq;
using Aspose.Cells;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    /// <summary>
    /// Wraps a single Aspose.Cells workbook held in _wb. Every public method works on whatever
    /// workbook the last constructor or Open call left there, so opening a file replaces the
    /// current one and discards any unsaved changes.
    /// </summary>
    public class Workbook
    {
        #region Private Members


        //Create a workbook
        Aspose.Cells.Workbook _wb;


        #endregion

        #region Construction And Destruction

        /// <summary>
        /// Default constructor
        /// </summary>
        public Workbook()
        {
            // The license must be set before the first workbook is created, so this order is
            // required. If the license file cannot be found, the exception propagates and no
            // workbook is created.
            try
            {
                //instantiate the Aspose.Cells.License class
                Aspose.Cells.License lic = new Aspose.Cells.License();

                //set the license of the Aspose.Cells.License class using the license file at its default location
                lic.SetLicense("Aspose.Total_New.lic");


                //initialize the workbook property
                _wb = new Aspose.Cells.Workbook();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
 
        #endregion

        /// <summary>
        /// An enum that specifies the file type or format of the file to be loaded
        /// </summary>
        public enum eLoadFormat
        {
            /// <summary>
            /// Spreadsheet format is automatically identified and extracted
            /// </summary>
            Auto = 0,


            /// <summary>
            /// CSV format
            /// </summary>
            CSV = 1,

            /// <summary>
            /// Excel 97 or 2003 format
            /// </summary>
            Excel97To2003 = 5,

            /// <summary>
            /// Excel 2007 or 2010 OOXM format
            /// </summary>
            Xlsx = 6,

            /// <summary>
            /// tab delimited text format
            /// </summary>
            TabDelimited = 11,

            /// <summary>
            /// Load values are cast straight to Aspose.Cells.LoadFormat by number. Each value here
            /// must equal the matching library value, or Open loads the file as a different format.
            /// </summary>
            ODS = 14,

            SpreadsheetML = 15,
            /// <summary>
            /// Excel 2007 BIFF12 Binary spreadsheet format
            /// </summary>
            Xlsb = 16,

            /// <summary>
            /// Unknown is passed through as 255 with no check. Only numbers the library recognises
            /// give a usable load.
            /// </summary>
            Unknown = 255
        }

        /// <summary>
        /// An enum that specifies the filetype/format of the file being saved
        /// </summary>
        public enum eSaveFormat
        {
            /// <summary>
            /// Format is automatically identified from the supplied file name
            /// </summary>

            Auto = 0,

            /// <summary>
            /// CSV spreadsheet format
            /// </summary>
            CSV = 1,

            /// <summary>
            /// Excel 97 or 2003 format
            /// </summary>
            Excel97To2003 = 5,

            /// <summary>
            /// Excel XLSX format
            /// </summary>
            Xlsx = 6,

            /// <summary>
            /// Excel XLSM format
            /// </summary>
            Xlsm = 7,

            /// <summary>
            /// Excel XLTX format (template)
            /// </summary>
            Xltx = 8,

            /// <summary>
            /// Excel XLTM format (macro template)
            /// </summary>
            Xltm = 9,

            /// <summary>
            /// TAB format
            /// </summary>
            TabDelimited = 11,

            /// <summary>
            /// HTML format
            /// </summary>
            Html = 12,

            /// <summary>
            /// PDF format
            /// </summary>
            Pdf = 13,

            /// <summary>
            /// OpenOffice XLS format (ODS)
            /// </summary>
            ODS = 14,

            /// <summary>
            /// XML Spreadsheet format
            /// </summary>
            SpreadsheetML = 15,

            /// <summary>
            /// Excel 2007 BIFF12 Binary spreadsheet format
            /// </summary>
            Xlsb = 16,

            /// <summary>
            /// XPS format
            /// </summary>
            XPS = 20,

            /// <summary>
            /// TIFF format
            /// </summary>
            TIFF = 21,

            /// <summary>
            /// File format is unknown
            /// </summary>
            Unknown = 255
        }


        #region Public Methods
        /// <summary>
        /// Auto determines the file format and opens the document contained in the specified file
        /// </summary>
        /// <param name="fileName">File name</param>
        public void Open(string fileName)
        {
            // The format is taken from the file itself. A file that cannot be opened raises the
            // library's exception, and _wb stays as it was because the assignment never runs.
            try
            {
                //initialize the workbook property
                _wb = new Aspose.Cells.Workbook(fileName);

                //we are going to manipulate the data contained in the Worksheets, we don't 
                //want to refresh the external data of the worksheets, that's why we set this proeperty to false
                _wb.Worksheets.IsRefreshAllConnections = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the Workbook contained in the specified file for the specified format
        /// </summary>
        /// <param name="fileName">Search file</param>
        public void Open(string fileName, eLoadFormat fileFormatType)
        {
            // The format value is cast by number to Aspose.Cells.LoadFormat. Auto (0) leaves
            // format detection to the library.
            try
            {
                //initialize the workbook property
                _wb = new Aspose.Cells.Workbook(fileName, new Aspose.Cells.LoadOptions((Aspose.Cells.LoadFormat)fileFormatType));

                //we are going to manipulate the data contained in the Worksheets, we don't 
                //want to refresh the external data of the worksheets, that's why we set this proeperty to false
                _wb.Worksheets.IsRefreshAllConnections = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves the document to the specified file
        /// </summary>
        ///<remarks>
        ///If the file type is not specified , the type will be determined by file extension.
        ///</remarks>
        /// <param name="fileName">File name that you want to save your workbook with.</param>
        public void Save(string fileName)
        {
            try
            {
                // Without a format, the library picks one from the file name's extension.
                _wb.Save(fileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Save values are cast by number to Aspose.Cells.SaveFormat, so each member must keep the
        /// library's numeric value.
        /// </summary>
        public void Save(string fileName, Tortaza.SmartOffice.Client.AsposeLibEx.Workbook.eSaveFormat fileFormatType)
        {
            try
            {
                _wb.Save(fileName, (Aspose.Cells.SaveFormat)fileFormatType);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Determines if a specified worksheet exists.
        /// In the case that a specified sheet doesn't exist, if bCreateIfNotExist option is true, the currently active sheet is used instead
        /// </summary>
        /// <param name="strSheetName">The name of the given worksheet to search</param>
        /// <param name="bCreateIfNotExist">Specifies whether to use the curr worksheet in the case that the given sheet is not found</param>
        /// <returns>true if a specifed sheet exists, or the active sheet is used. false otherwise.</returns>
        public Boolean HasActivateSheet(string strSheetName, bool bCreateIfNotExist)
        {
            // Returns true when the named sheet exists. When bCreateIfNotExist is true, it also
            // returns true when the active sheet can stand in for it. No sheet is ever created,
            // whatever the parameter name says.
            bool bHasSheet = false;
            try
            {
                // Worksheet object of which non-empty cell string is to be written.
                Aspose.Cells.Worksheet ws = null;
                Aspose.Cells.WorksheetCollection wsCol = _wb.Worksheets;
                if (!String.IsNullOrEmpty(strSheetName))
                {
                    // A name that matches no sheet gives null here rather than an exception, which
                    // the null check below relies on.
                    ws = wsCol[strSheetName];
                }
                // The single & evaluates both operands, but both are plain bools, so the result
                // equals that of &&.
                if ((ws == null) & bCreateIfNotExist)
                {
                    ws = wsCol[wsCol.ActiveSheetIndex];
                }
                bHasSheet = (ws != null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bHasSheet;
        }
        /// <summary>
        /// Determines Index of worksheet contained in input Excel file from the sheet name 
        /// </summary>
        /// <param name="strSheetName">The name of the worksheet for which the index is needed</param>
        /// <returns>index, if the workbook contains the worksheet name; -1, otherwise </returns>
        public Int32 GetSheetIndx(string strSheetName)
        {
            // -1 is returned for a null or empty name and for a name that no sheet has.
            Int32 sheetIdx = -1;
            try
            {
                // Worksheet object of which non-empty cell string is to be written.
                Aspose.Cells.Worksheet ws = null;
                Aspose.Cells.WorksheetCollection wsCol = _wb.Worksheets;

                if (!String.IsNullOrEmpty(strSheetName))
                {
                    ws = wsCol[strSheetName];
                }

                sheetIdx = (ws != null) ? ws.Index : sheetIdx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sheetIdx;
        }

        /// <summary>
        /// Activate sheet by index.
        /// </summary>
        /// <param name="sheetIndex">The zero based index of the worksheet.
        /// </param>
        public void SetActiveSheet(int sheetIndex)
        {
            try
            {
                // An index outside 0..Count-1 is ignored silently and leaves the active sheet
                // unchanged.
                if (sheetIndex >= 0 && sheetIndex < _wb.Worksheets.Count)
                {
                    _wb.Worksheets.ActiveSheetIndex = sheetIndex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes delimited text into a sheet, starting at A1. Rows are split on strRowSeparator
        /// and cells on strColSeparator. For example, "1;2|a;b" with "|" and ";" fills A1, B1, A2
        /// and B2. A missing or empty sheet name falls back to the active sheet. Returns false only
        /// when no sheet can be found.
        /// </summary>
        public bool ShowInExcel(string strExcelData,
                                string strXLSheetName, string strRowSeparator, string strColSeparator
            )
        {
            bool bRet = false;
            try
            {
                Aspose.Cells.Worksheet ws = GetActivateSheet(strXLSheetName, true);
                if (ws == null)
                {
                    return bRet;
                }

                // StringSplitOptions.None keeps empty fields, so column positions stay aligned
                // with the source text even when some fields are blank.
                string[] astrRows = strExcelData.Split(new string[] { strRowSeparator }, StringSplitOptions.None);
                for (int nRow = 0; nRow < astrRows.Length; nRow++)
                {
                    string[] astrExcelRow = astrRows[nRow].Split(new string[] { strColSeparator }, StringSplitOptions.None);
                    for (int nCol = 0; nCol < astrExcelRow.Length; nCol++)
                    {
                        // Cells that are empty after trimming are skipped, not cleared. Any
                        // existing value in that cell stays.
                        string strXlCell = astrExcelRow[nCol].Trim();
                        Aspose.Cells.Cell xlCell = ws.Cells[nRow, nCol];
                        
                        if (string.IsNullOrEmpty(strXlCell))
                        {
                            continue;
                        }
                        WriteInXLCell(xlCell, strXlCell);
                    }
                }
                bRet = true;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            return bRet;
        }

        /// <summary>
        /// Unlike ShowInExcel, this overload does not fall back to the active sheet. An unknown or
        /// empty name writes nothing and raises no error.
        /// </summary>
        public void WriteInXLCell(string sheetName, int rowIndex, int colIndex, string cellString)
        {
            try
            {
                Aspose.Cells.Worksheet ws = GetActivateSheet(sheetName, false);
                if (ws == null)
                {
                    return;
                }

                Aspose.Cells.Cell xlCell = ws.Cells[rowIndex, colIndex];
                string strCellName = xlCell.Name;
                WriteInXLCell(xlCell, cellString);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the string values of the first row of a given sheetname
        /// </summary>
        /// <param name="sheetName">The name of the sheet to read</param>
        public ArrayList GetSSHeadStrings(string sheetName)
        {
            // Returns one string per column, from A up to the last used column in row 1. Empty
            // header cells come back as empty strings, so list positions match column indexes.
            ArrayList arList = new ArrayList();
            try
            {
                // The active sheet is used when the name is not found. The result is null only if
                // that lookup fails too, and then ws.Cells throws.
                Aspose.Cells.Worksheet ws = GetActivateSheet(sheetName, true);
                // MaxColumn is zero-based, so one is added to get a count. On an empty sheet this
                // gives 0 or fewer columns and an empty list.
                Int32 colCount = ws.Cells.MaxColumn + 1;
                string strCell = string.Empty;
                
                for (int colIdx = 0; colIdx < colCount; colIdx++)
                {
                    strCell = string.Empty;
                    Aspose.Cells.Cell xlCell = ws.Cells[0, colIdx];
                    string strCellName = xlCell.Name;
                    string strVal = (string)xlCell.StringValue;
                    arList.Add(strVal);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return arList;
        }

        /// <summary>
        /// Clears data in current sheet, except the ones inside the specified sheet
        /// </summary>
        /// <param name="sheetName">the name of the sheet to clear</param>
        /// <param name="ssHeadMap">hashtable of positions of the strings which should not be deleted
        /// , key:string, value:index</param>
        /// <returns>true if data cleared successfully; false otherwise</returns>
        public bool ClearDataSheet(string sheetName, Hashtable ssHeadMap)
        {
            // The sheet lookup runs outside the try block, so an unknown name returns false rather
            // than throwing.
            Aspose.Cells.Worksheet ws = GetActivateSheet(sheetName, false);
            if (ws == null)
            {
                return false;
            }

            try
            {
                Int32 colCount = ws.Cells.MaxColumn + 1;
                Int32 rowCount = ws.Cells.MaxRow + 1;
                Int32 numCell2Ignore = 0;
                Int32 numCell2Delete = 0;

                #region get the position of the columns whose index != -1
                // Only the count of -1 values in ssHeadMap matters here. Their keys and the other
                // indexes are not used.
                foreach (object colIdx in ssHeadMap.Values)
                {
                    if ((int)colIdx == -1)
                    {
                        numCell2Ignore++;
                    }
                }
                // For example, with 8 used columns and 3 header entries mapped to -1,
                // numCell2Ignore is 3 and numCell2Delete is 5.
                numCell2Delete = colCount - numCell2Ignore;
                #endregion

                if (numCell2Ignore != 0)
                {
                    // Clears the values of every used row in the first numCell2Ignore columns.
                    ws.Cells.ClearContents(0, 0, rowCount, numCell2Ignore - 1);
                }

                // Convert.ToByte throws OverflowException when numCell2Delete is above 255 or
                // below 0. That exception reaches the caller through the catch below.
                ws.Cells.ClearFormats(0, Convert.ToByte(numCell2Delete), rowCount, colCount);
                return true;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes entire Workbook contents.
        /// </summary>
        public void ClearWorkBook()
        {
            // Removes every worksheet. Methods that index sheets directly will fail until a new
            // sheet is added.
            _wb.Worksheets.Clear();
        }

        /// <summary>
        /// Creates Column header in the cell of the given indexes of the specified sheet
        /// </summary>
        /// <param name="currSheetIdx">The index of the worksheet to be modifeid</param>
        /// <param name="currRowIdx">Row index</param>
        /// <param name="currColIdx">Column Index</param>
        /// <param name="colWidth">Width of the cell</param>
        /// <param name="header">The header string to be displayed</param>
        /// <param name="autofit">auto fit </param>
        public void CreateColHeader(Int32 currSheetIdx, Int32 currRowIdx, Int32 currColIdx, Int32 colWidth, string header, bool autofit = false)
        {
            try
            {
                // currSheetIdx must be a valid zero-based sheet index. The collection indexer
                // raises an exception otherwise.
                Aspose.Cells.Worksheet currWorksheet = _wb.Worksheets[currSheetIdx];
                Aspose.Cells.Cell mCell = currWorksheet.Cells[currRowIdx, currColIdx];
                Style style = mCell.GetStyle();

                // The style is copied from the cell, changed, and written back with SetStyle.
                // Changing it alone does not affect the cell.
                style.Borders.SetStyle(CellBorderType.Double);
                style.Borders.SetColor(Color.FromArgb(0, 0, 128));
                style.Borders.DiagonalStyle = CellBorderType.None;
                // Sets the width in pixels, not character units, and adds a fixed 70 pixels to the
                // requested width. AutoFitColumn below, when asked for, overrides this width.
                currWorksheet.Cells.SetColumnWidthPixel(currColIdx, colWidth + 70);
                currWorksheet.Cells.SetRowHeight(currRowIdx, 20.25);

                // ForegroundColor shows as the cell fill only because Pattern is set to Solid.
                style.ForegroundColor = Color.FromArgb(128, 128, 128);
                style.HorizontalAlignment = TextAlignmentType.Center;
                style.Pattern = BackgroundType.Solid;
                style.Font.Color = Color.White;
                style.Font.IsBold = true;

                mCell.SetStyle(style);
                mCell.PutValue(header);
                if (autofit)
                {
                    currWorksheet.AutoFitColumn(currColIdx);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes data in the cell of given indeces in the worksheet the given index
        /// </summary>
        /// <param name="currSheetIdx">The index of the worksheet whose cell we want to set value</param>
        /// <param name="currRowIdx">Row index</param>
        /// <param name="currColIdx">Column index</param>
        /// <param name="bAlternate">if true, Color the background in white, grey otherwise</param>
        /// <param name="hasStyle">bool style</param>
        /// <param name="nStyle">The strle to be applied</param>
        /// <param name="data">The data to be written in the given worksheet</param>
        public void WriteData(Int32 currSheetIdx, Int32 currRowIdx, Int32 currColIdx, bool bAlternate, bool hasStyle, Int32 nStyle, object data)
        {
            try
            {
                Aspose.Cells.Cell mCell = _wb.Worksheets[currSheetIdx].Cells[currRowIdx, currColIdx];

                // Every call sets thin black borders, wrapped text and a 10-point font. bAlternate
                // true gives a white fill and false gives a grey fill (192, 192, 192).
                Style style = mCell.GetStyle();
                style.Borders.SetStyle(CellBorderType.Thin);
                style.Borders.SetColor(Color.Black);
                style.Borders.DiagonalStyle = CellBorderType.None;
                style.IsTextWrapped = true;

                if (bAlternate)
                {
                    style.ForegroundColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    style.ForegroundColor = Color.FromArgb(192, 192, 192);
                }
                style.Pattern = BackgroundType.Solid;
                style.Font.Size = 10;
                if (hasStyle)
                {
                    // nStyle -1 selects a custom four-decimal format. Any other value is treated
                    // as a built-in number format index.
                    if (nStyle == -1)
                    {
                       
                        style.Custom = "0.0000";
                    }
                    else
                    {
                        style.Number = nStyle;
                    }
                }
                // A null value returns before SetStyle. The cell keeps both its old style and its
                // old value.
                if (data == null)
                {
                    return;
                }
                mCell.SetStyle(style);
                mCell.PutValue(data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

          /// <summary>
          /// Writes a banner row: a dark fill, a 14-point white font and a row height of 31.5
          /// points. When bMergeCells is true, the cell is merged across numCell2BMerged columns
          /// and centred.
          /// </summary>
          public void WriteSingleLine(Int32 currSheetIdx, Int32 currRowIdx, Int32 currColIdx, string data, bool bMergeCells, Int32 numCell2BMerged, bool bold)
        {
            try
            {
                Aspose.Cells.Worksheet currWorksheet = _wb.Worksheets[currSheetIdx];
                Aspose.Cells.Cell mCell = currWorksheet.Cells[currRowIdx, currColIdx];
                Style style = mCell.GetStyle();
                style.ForegroundColor = Color.FromArgb(0, 51, 102);
                style.Pattern = BackgroundType.Solid;
                currWorksheet.Cells.SetRowHeight(currRowIdx, 31.5);

                // The value is written before the style is finished. Order does not matter here,
                // because the final SetStyle applies the whole style at once.
                mCell.PutValue(data);
                 style.Font.IsBold= bold;
                
                style.Font.Color = Color.White;
                style.Font.Size = 14;

                if (bMergeCells)
                {
                    currWorksheet.Cells.Merge(currRowIdx, currColIdx, 1, numCell2BMerged);
                    style.HorizontalAlignment = TextAlignmentType.Center;
                }

                // The style is applied after Merge, so the merged area shows this banner style.
                mCell.SetStyle(style,true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Save the Excel file in a specified path
        /// </summary>
        /// <param name="filepath">The (full) path of the file to be saved</param>
        /// <param name="autofitRows">auto fit rows</param>
        /// <param name="autofitColumns">auto fit columns</param>
        /// <param name="sheetname">the name of the sheet on which you want to apply the autosize.
        /// If sheetname is empty, autoSize method is applied on all sheets of the workbook.</param>
        public void SaveExcel(string filepath, bool autofitRows = true, bool autofitColumns = false, String sheetname = "")
        {
            // An empty sheetname autofits every sheet. Otherwise only the sheet whose name
            // matches, ignoring case, is autofitted. A name that matches nothing still saves, with
            // no autofit.
            try
            {
                foreach (Worksheet currWorksheet in _wb.Worksheets)
                {
                    if (String.IsNullOrEmpty(sheetname))
                    {
                        if (autofitRows)
                            currWorksheet.AutoFitRows();
                        if (autofitColumns)
                            currWorksheet.AutoFitColumns();
                    }
                    else
                    {
                        if (currWorksheet.Name.Equals(sheetname, StringComparison.OrdinalIgnoreCase))
                        {

                            if (autofitRows)
                                currWorksheet.AutoFitRows();
                            if (autofitColumns)
                                currWorksheet.AutoFitColumns();
                        }

                    }
                }
                // The format comes from the extension of filepath.
                _wb.Save(filepath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the number of sheets in the current workbook
        /// </summary>
        public Int32 SheetCount()
        {
            return (Int32)_wb.Worksheets.Count;
        }

        /// <summary>
        /// Adds a new worksheet to the current workbook
        /// and sets the name of the worksheet at the specified index position
        /// </summary>
        /// <param name="Name">Worksheet name</param>
        public void CreateSheet(Int32 currSheetIdx, string Name, bool IsGridlinesVisible)
        {
            try
            {
                // Add appends the new sheet at the end. The sheet that gets renamed and activated
                // is the one at currSheetIdx, which is the new sheet only when currSheetIdx equals
                // the previous count.
                _wb.Worksheets.Add(SheetType.Worksheet);
                Worksheet currWorksheet = _wb.Worksheets[currSheetIdx];
                // Setting a name that another sheet already uses makes the library throw.
                // IsDuplicateSheet can be used to check first.
                currWorksheet.Name = Name;
                currWorksheet.IsGridlinesVisible = IsGridlinesVisible;
                _wb.Worksheets.ActiveSheetIndex = currSheetIdx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds a vertical page break to the given worksheet at the specified row index
        /// </summary>
        /// <param name="currSheetIdx">The index of the worksheet to be splitted</param>
        /// <param name="currRowIdx">The row index of the page break</param>
        public void CreateSection(Int32 currSheetIdx, Int32 currRowIdx)
        {
            try
            {
                // The row index is passed as the first argument of VerticalPageBreaks.Add, with 1
                // as the second.
                _wb.Worksheets[currSheetIdx].VerticalPageBreaks.Add(currRowIdx, 1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets filter range of a given worksheet
        /// </summary>
        /// <param name="currSheetIdx">The index of the worksheet</param>
        /// <param name="currRowIdx">The row index whose beginning column we want to sample</param>
        /// <param name="colCount">The total number of columns from the beginning one</param>
        public void SetFilterRange(Int32 currSheetIdx, Int32 currRowIdx, Int32 colCount)
        {
            try
            {
                // The filter range starts at column index 1 (column B) in row currRowIdx and spans
                // colCount columns.
                _wb.Worksheets[currSheetIdx].AutoFilter.SetRange(currRowIdx, 1, colCount);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Determines if a worksheet by a specified title exists
        /// </summary>
        /// <param name="title">The title of the worksheet we want to search for</param>
        public bool IsDuplicateSheet(string title)
        {
            bool result = false;
            try
            {
                // Compares names ignoring case. The loop does not stop at the first match, but the
                // result is the same.
                foreach (Worksheet currWorksheet in _wb.Worksheets)
                {
                    if (currWorksheet.Name.Equals(title, StringComparison.OrdinalIgnoreCase))
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Removes a worksheet
        /// </summary>
        public void RemoveIndexSheet()
        {
            // The sheet at index 0 is always treated as the index sheet. Removing it shifts every
            // other sheet's index down by one.
            _wb.Worksheets.RemoveAt(0);
        }

        /// <summary>
        /// Writes a row of a worksheet and sets a link
        /// </summary>
        /// <param name="currSheetIdx">The index of the worksheet</param>
        /// <param name="title">The title of the given worksheet</param>
        /// <param name="rowIndex">The row index whose cell we want to link to</param>
        public void WriteIndexItem(int currSheetIdx, string title, int rowIndex, bool bIndexAlt)
        {
            try
            {
                // Write to the table of contents in sheet 1
                Worksheet indexWorksheet = _wb.Worksheets[0];
                // Index entries start ten rows down on sheet 0, in column E (index 4). For
                // example, rowIndex 0 writes to E11 and rowIndex 3 writes to E14.
                Cell mCell = indexWorksheet.Cells[rowIndex + 10, 4];
                Aspose.Cells.Style style = mCell.GetStyle();

                if (bIndexAlt)
                {
                    style.ForegroundColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    style.ForegroundColor = Color.FromArgb(192, 192, 192);
                }

                style.Pattern = BackgroundType.Solid;

                mCell.PutValue(title);
                // The sheet name is wrapped in single quotes so that names with spaces still form
                // a valid link. The link targets cell B1 of that sheet.
                int num = indexWorksheet.Hyperlinks.Add(rowIndex + 10, 4, 1, 1, "'" + _wb.Worksheets[currSheetIdx].Name + "'!B1");
                indexWorksheet.Hyperlinks[num].ScreenTip = "Link to " + _wb.Worksheets[currSheetIdx].Name + " spreadsheet.";

                // The entry is merged over six columns, E to J, so the link text has room to show.
                indexWorksheet.Cells.Merge(rowIndex + 10, 4, 1, 6);
                style.HorizontalAlignment = TextAlignmentType.Left;
                style.Font.Underline   = FontUnderlineType.Single;
                style.Font.Color = Color.Blue;
                mCell.SetStyle(style);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets the name of the worksheet at the given index.
        /// </summary>
        /// <param name="currSheetIdx"></param>
        /// <param name="title"></param>
        public void SetSheetTitle(Int32 currSheetIdx, string title)
        {
            try
            {
                _wb.Worksheets[currSheetIdx].Name = title;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a specified(if exists) or currently active(in the case that bCreateIfNotExist == true and a specified one doesn't exist)
        /// worksheet object
        /// </summary>
        /// <param name="strSheetName">The name of the worksheet to locate</param>
        /// <param name="bCreateIfNotExist">Specifies whether to use the curr worksheet in the case that the given sheet is not found</param>
        /// <returns>the specified worksheet if it exists;
        ///          or the currently active worksheet, otherwise
        /// <p> null if cannot locate both the specified worksheet(non existent) 
        ///    and currently active worksheet(bCreateIfNotExist is false or non existent as well) </p>
        ///  </returns>
        /// 
        private Worksheet GetActivateSheet(string strSheetName, bool bCreateIfNotExist)
        {
            Worksheet ws = null;
            try
            {
                Aspose.Cells.WorksheetCollection wsCol = _wb.Worksheets;
                if (!String.IsNullOrEmpty(strSheetName))
                {
                    // A name that matches no sheet gives null, which is what lets the fallback
                    // below run.
                    ws = wsCol[strSheetName];
                }
                if ((ws == null) && bCreateIfNotExist)
                {
                    // Falls back to the active sheet only when asked. Otherwise null goes back to
                    // the caller.
                    ws = wsCol[wsCol.ActiveSheetIndex];
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ws;
        }

        /// <summary>
        /// Write a cell string in a searc file
        /// </summary>
        /// <param name="xlCell">The cell to write to</param>
        /// <param name="cellString">The string to write</param>
        private void WriteInXLCell(Aspose.Cells.Cell xlCell, string cellString)
        {
            try
            {
                string strCellName = xlCell.Name;

                #region remove the excel identifier, any apostrophy that signifies a non-numeric field
                // Leading apostrophes, which mark a value as text, are stripped before the number
                // tests run. For example, "'123" is treated as 123.
                cellString = cellString.TrimStart(new char[] { '\'' });
                #endregion
                if (Util.IsNumber(cellString))
                {
                    #region Number / Currency
                    if (Util.IsDouble(cellString))
                    {
                        try
                        {
                            // The decimal count picks the format. "12.345" keeps ".345" (4
                            // characters), so four decimals are shown. "12.5" keeps ".5" (2
                            // characters), so built-in format 4 is used.
                            if ((cellString.Contains(".")))
                            {
                                Aspose.Cells.Style numStyle = xlCell.GetStyle();
                                if (cellString.Substring(cellString.IndexOf('.')).Length > 3)
                                {
                                    numStyle.Custom = @"0.0000";
                                }
                                else
                                {
                                    numStyle.Number = 4;
                                }
                                xlCell.SetStyle(numStyle);
                                // Convert.ToDecimal uses the invariant culture, so "." is always
                                // read as the decimal point. Text that fails to parse goes through
                                // the catch on to the date or string handling.
                                xlCell.PutValue(Convert.ToDecimal(cellString, System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else if ((cellString.StartsWith("0") == false))
                            {
                                xlCell.PutValue(Convert.ToDouble(cellString));
                            }
                            else
                            {
                                xlCell.PutValue(cellString);
                            }
                            return;
                        }
                        catch (FormatException)
                        {
                            // not convertible, written as date / string below
                        }
                        catch (InvalidCastException)
                        {
                            // not convertible, written as date / string below
                        }
                    }
                    #endregion

                    #region integer
                    else
                    {

                        try
                        {
                            // A value beyond the Int32 range throws OverflowException and is
                            // written as text instead.
                            int nNum = Convert.ToInt32(cellString);
                            if (cellString.Length > 0)
                            {
                                if ((cellString.StartsWith("0") == false))
                                {
                                    xlCell.PutValue(nNum);
                                }
                                else
                                {
                                    xlCell.PutValue(cellString);
                                }
                                return;
                            }
                        }
                        catch (FormatException)
                        {
                            // not convertible, written as date / string below
                        }
                        catch (OverflowException)
                        {
                            // not convertible, written as date / string below
                        }
                    }
                    #endregion
                }
                #region date / string
                DateTime dateVal;

                // Text is parsed as a date only when the cell's existing style is a date format.
                // Otherwise the text is stored unchanged.
                if (xlCell.GetStyle().IsDateTime)
                {
                    if (DateTime.TryParse(cellString, out dateVal))
                    {
                        xlCell.PutValue(dateVal);
                    }
                    else
                    {
                        xlCell.PutValue(cellString);
                    }
                }
                else
                {
                    xlCell.PutValue(cellString);
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

    }
}
