// Stand-in for Aspose.Cells (the paid spreadsheet library): workbooks, sheets, cells and styles
// kept and saved through the served ClosedXML package (.xlsx); CSV and tab-delimited text are
// read and written here. Indexes are zero-based as in Aspose; ClosedXML's are one-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum LoadFormat { Auto = 0, CSV = 1, Excel97To2003 = 5, Xlsx = 6, TabDelimited = 11, ODS = 14, SpreadsheetML = 15, Xlsb = 16, Unknown = 255 }
    public enum SaveFormat { Auto = 0, CSV = 1, Excel97To2003 = 5, Xlsx = 6, Xlsm = 7, Xltx = 8, Xltm = 9, TabDelimited = 11, Html = 12, Pdf = 13, ODS = 14, SpreadsheetML = 15, Xlsb = 16, XPS = 20, TIFF = 21, Unknown = 255 }
    public enum SheetType { Worksheet = 0, Chart = 2 }
    public enum CellBorderType { None = 0, Thin = 1, Medium = 2, Dashed = 3, Dotted = 4, Thick = 5, Double = 6, Hair = 7 }
    public enum TextAlignmentType { General = 0, Left = 7, Center = 1, Right = 8, Justify = 5, Top = 9, Bottom = 2 }
    public enum BackgroundType { None = 0, Solid = 1, Gray50 = 2 }
    public enum FontUnderlineType { None = 0, Single = 1, Double = 2 }

    public class LoadOptions
    {
        public LoadFormat LoadFormat { get; private set; }
        public LoadOptions(LoadFormat loadFormat) { LoadFormat = loadFormat; }
    }

    public class Workbook
    {
        internal XLWorkbook Book;
        public WorksheetCollection Worksheets { get; private set; }

        public Workbook()
        {
            Book = new XLWorkbook();
            Book.Worksheets.Add("Sheet1");
            Worksheets = new WorksheetCollection(this);
        }

        public Workbook(string fileName) : this(fileName, new LoadOptions(LoadFormat.Auto)) { }

        public Workbook(string fileName, LoadOptions options)
        {
            LoadFormat format = options.LoadFormat;
            if (format == LoadFormat.Auto)
            {
                string ext = Path.GetExtension(fileName).ToLowerInvariant();
                // Auto picks the format from the extension alone, so an .xls or .ods file goes to
                // the xlsx reader; Aspose detects the format from the file's content.
                format = ext == ".csv" ? LoadFormat.CSV : ext == ".txt" || ext == ".tab" ? LoadFormat.TabDelimited : LoadFormat.Xlsx;
            }
            if (format == LoadFormat.CSV || format == LoadFormat.TabDelimited)
            {
                Book = new XLWorkbook();
                IXLWorksheet ws = Book.Worksheets.Add(Path.GetFileNameWithoutExtension(fileName));
                char sep = format == LoadFormat.CSV ? ',' : '\t';
                string[] lines = File.ReadAllLines(fileName);
                for (int r = 0; r < lines.Length; r++)
                {
                    // Lines are split on every separator and only outer quotes are trimmed, so a
                    // quoted field holding a comma becomes several cells, unlike Aspose's CSV
                    // reader.
                    string[] values = lines[r].Split(sep);
                    for (int c = 0; c < values.Length; c++)
                        ws.Cell(r + 1, c + 1).Value = values[c].Trim('"');
                }
            }
            else
            {
                // Every other format, Excel97To2003, ODS and Xlsb included, goes to ClosedXML's
                // xlsx reader, where Aspose reads each of them.
                Book = new XLWorkbook(fileName);
            }
            Worksheets = new WorksheetCollection(this);
        }

        public void Save(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            Save(fileName, ext == ".csv" ? SaveFormat.CSV : ext == ".txt" ? SaveFormat.TabDelimited : ext == ".html" || ext == ".htm" ? SaveFormat.Html : SaveFormat.Xlsx);
        }

        public void Save(string fileName, SaveFormat format)
        {
            IXLWorksheet active = Book.Worksheets.Worksheet(Worksheets.ActiveSheetIndex + 1);
            switch (format)
            {
                case SaveFormat.CSV:
                case SaveFormat.TabDelimited:
                    string sep = format == SaveFormat.CSV ? "," : "\t";
                    File.WriteAllLines(fileName, Rows(active).Select(r => string.Join(sep, r)));
                    break;
                case SaveFormat.Html:
                    // Only cell text goes into the table, with no styles, merges or widths, unlike
                    // Aspose's HTML export.
                    StringBuilder html = new StringBuilder("<html><body><table>");
                    foreach (string[] row in Rows(active))
                        html.Append("<tr>").Append(string.Concat(row.Select(v => "<td>" + System.Net.WebUtility.HtmlEncode(v) + "</td>"))).Append("</tr>");
                    File.WriteAllText(fileName, html.Append("</table></body></html>").ToString());
                    break;
                // Aspose renders the workbook to these formats; this stub throws instead.
                case SaveFormat.Pdf:
                case SaveFormat.XPS:
                case SaveFormat.TIFF:
                    throw new NotSupportedException("Rendering to " + format + " is not available in this stand-in.");
                // Any other format, Excel97To2003, ODS, Xlsb or SpreadsheetML included, is written
                // as xlsx whatever the name, while Aspose writes the format asked for.
                default:
                    using (FileStream fs = File.Create(fileName))
                        Book.SaveAs(fs);
                    break;
            }
        }

        private static IEnumerable<string[]> Rows(IXLWorksheet ws)
        {
            IXLRange used = ws.RangeUsed();
            if (used == null) yield break;
            int lastCol = used.LastColumn().ColumnNumber();
            foreach (IXLRangeRow row in ws.Range(1, 1, used.LastRow().RowNumber(), lastCol).Rows())
                yield return row.Cells().Select(c => c.GetFormattedString()).ToArray();
        }
    }

    public class WorksheetCollection : IEnumerable
    {
        private readonly Workbook _wb;
        private int _active;

        internal WorksheetCollection(Workbook wb) { _wb = wb; }

        public bool IsRefreshAllConnections { get; set; }
        public int Count { get { return _wb.Book.Worksheets.Count; } }

        public Worksheet this[int index]
        {
            get { return new Worksheet(_wb.Book.Worksheets.Worksheet(index + 1)); }
        }

        public Worksheet this[string name]
        {
            get
            {
                IXLWorksheet ws;
                return _wb.Book.Worksheets.TryGetWorksheet(name, out ws) ? new Worksheet(ws) : null;
            }
        }

        public int ActiveSheetIndex
        {
            get { return Math.Min(_active, Math.Max(Count - 1, 0)); }
            set
            {
                _active = value;
                foreach (IXLWorksheet ws in _wb.Book.Worksheets) ws.SetTabActive(false);
                _wb.Book.Worksheets.Worksheet(value + 1).SetTabActive(true);
            }
        }

        /// <summary>
        /// The sheet type is ignored, so a Chart sheet comes out as an ordinary worksheet, where
        /// Aspose makes a chart sheet.
        /// </summary>
        public int Add(SheetType type)
        {
            int n = Count + 1;
            while (_wb.Book.Worksheets.Contains("Sheet" + n)) n++;
            _wb.Book.Worksheets.Add("Sheet" + n);
            return Count - 1;
        }

        public void RemoveAt(int index)
        {
            _wb.Book.Worksheets.Worksheet(index + 1).Delete();
        }

        public void Clear()
        {
            foreach (IXLWorksheet ws in _wb.Book.Worksheets.ToList()) ws.Delete();
            _active = 0;
        }

        public IEnumerator GetEnumerator()
        {
            return _wb.Book.Worksheets.Select(ws => new Worksheet(ws)).ToList().GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal Worksheet(IXLWorksheet sheet) { Sheet = sheet; }

        public Cells Cells { get { return new Cells(Sheet); } }
        public int Index { get { return Sheet.Position - 1; } }
        public string Name { get { return Sheet.Name; } set { Sheet.Name = value; } }
        public bool IsGridlinesVisible { get { return Sheet.ShowGridLines; } set { Sheet.ShowGridLines = value; } }
        public VerticalPageBreakCollection VerticalPageBreaks { get { return new VerticalPageBreakCollection(Sheet); } }
        public AutoFilter AutoFilter { get { return new AutoFilter(Sheet); } }
        public HyperlinkCollection Hyperlinks { get { return new HyperlinkCollection(Sheet); } }

        public void AutoFitColumn(int column) { Sheet.Column(column + 1).AdjustToContents(); }
        public void AutoFitColumns() { Sheet.Columns().AdjustToContents(); }
        public void AutoFitRows() { Sheet.Rows().AdjustToContents(); }
    }

    public class VerticalPageBreakCollection
    {
        private readonly IXLWorksheet _ws;
        internal VerticalPageBreakCollection(IXLWorksheet ws) { _ws = ws; }

        public int Add(int row, int column)
        {
            _ws.PageSetup.AddVerticalPageBreak(column);
            return _ws.PageSetup.ColumnBreaks.Count - 1;
        }
    }

    public class AutoFilter
    {
        private readonly IXLWorksheet _ws;
        internal AutoFilter(IXLWorksheet ws) { _ws = ws; }

        public void SetRange(int row, int startColumn, int endColumn)
        {
            _ws.Range(row + 1, startColumn + 1, row + 1, endColumn + 1).SetAutoFilter();
        }
    }

    public class Hyperlink
    {
        private readonly XLHyperlink _link;
        internal Hyperlink(XLHyperlink link) { _link = link; }
        public string ScreenTip { get { return _link.Tooltip; } set { _link.Tooltip = value; } }
    }

    public class HyperlinkCollection
    {
        private readonly IXLWorksheet _ws;
        internal HyperlinkCollection(IXLWorksheet ws) { _ws = ws; }

        public int Count { get { return _ws.Hyperlinks.Count(); } }
        public Hyperlink this[int index] { get { return new Hyperlink(_ws.Hyperlinks.ElementAt(index)); } }

        /// <summary>
        /// Only the first cell gets the link; totalRows and totalColumns are ignored, whereas
        /// Aspose links the whole area.
        /// </summary>
        public int Add(int firstRow, int firstColumn, int totalRows, int totalColumns, string address)
        {
            XLHyperlink link = address.Contains("!") ? new XLHyperlink(address) : new XLHyperlink(new Uri(address, UriKind.RelativeOrAbsolute));
            _ws.Cell(firstRow + 1, firstColumn + 1).SetHyperlink(link);
            return Count - 1;
        }
    }

    public class Cells
    {
        private readonly IXLWorksheet _ws;
        internal Cells(IXLWorksheet ws) { _ws = ws; }

        public Cell this[int row, int column] { get { return new Cell(_ws.Cell(row + 1, column + 1)); } }

        public int MaxRow
        {
            get { IXLCell c = _ws.LastCellUsed(XLCellsUsedOptions.Contents); return c == null ? -1 : _ws.LastRowUsed(XLCellsUsedOptions.Contents).RowNumber() - 1; }
        }

        public int MaxColumn
        {
            get { IXLCell c = _ws.LastCellUsed(XLCellsUsedOptions.Contents); return c == null ? -1 : _ws.LastColumnUsed(XLCellsUsedOptions.Contents).ColumnNumber() - 1; }
        }

        public void ClearContents(int startRow, int startColumn, int endRow, int endColumn)
        {
            _ws.Range(startRow + 1, startColumn + 1, endRow + 1, endColumn + 1).Clear(XLClearOptions.Contents);
        }

        public void ClearFormats(int startRow, int startColumn, int endRow, int endColumn)
        {
            _ws.Range(startRow + 1, startColumn + 1, endRow + 1, endColumn + 1).Clear(XLClearOptions.NormalFormats);
        }

        public void SetColumnWidthPixel(int column, int pixels)
        {
            // Excel's width unit is about 7 pixels of the default font, plus 5 pixels of padding.
            _ws.Column(column + 1).Width = Math.Max(0, (pixels - 5) / 7.0);
        }

        public void SetRowHeight(int row, double height)
        {
            _ws.Row(row + 1).Height = height;
        }

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            _ws.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns).Merge();
        }
    }

    public class Cell
    {
        private readonly IXLCell _cell;
        internal Cell(IXLCell cell) { _cell = cell; }

        public string Name { get { return _cell.Address.ToString(); } }
        public string StringValue { get { return _cell.GetFormattedString(); } }
        /// <summary>
        /// Always a string here, numbers, booleans and dates included; Aspose gives the typed
        /// value.
        /// </summary>
        public object Value { get { return _cell.Value.ToString(); } }

        public void PutValue(string value) { _cell.Value = value; }
        public void PutValue(int value) { _cell.Value = value; }
        public void PutValue(double value) { _cell.Value = value; }
        public void PutValue(decimal value) { _cell.Value = value; }
        public void PutValue(bool value) { _cell.Value = value; }
        public void PutValue(DateTime value) { _cell.Value = value; }
        public void PutValue(object value) { _cell.Value = XLCellValue.FromObject(value); }

        /// <summary>
        /// Font colour, borders and double underline are not read back (the font comes back black
        /// and any underline as Single), unlike Aspose's GetStyle.
        /// </summary>
        public Style GetStyle() { return Style.From(_cell.Style); }
        public void SetStyle(Style style) { style.ApplyTo(_cell.Style); }
        public void SetStyle(Style style, bool explicitFlag) { style.ApplyTo(_cell.Style); }
    }

    public class Font
    {
        public Color Color { get; set; } = Color.Black;
        public bool IsBold { get; set; }
        public double Size { get; set; } = 11;
        public FontUnderlineType Underline { get; set; }
    }

    public class Borders
    {
        internal CellBorderType Line = CellBorderType.None;
        internal Color LineColor = Color.Black;
        /// <summary>
        /// Stored but never used by ApplyTo, so no diagonal border is drawn, unlike Aspose.
        /// </summary>
        public CellBorderType DiagonalStyle { get; set; }
        public void SetStyle(CellBorderType style) { Line = style; }
        public void SetColor(Color color) { LineColor = color; }
    }

    public class Style
    {
        public Borders Borders { get; } = new Borders();
        public Font Font { get; } = new Font();
        public Color ForegroundColor { get; set; }
        public BackgroundType Pattern { get; set; }
        public TextAlignmentType HorizontalAlignment { get; set; }
        public bool IsTextWrapped { get; set; }
        public int Number { get; set; }
        public string Custom { get; set; }
        public bool IsDateTime
        {
            get { return (Number >= 14 && Number <= 22) || (Number >= 45 && Number <= 47) || (!string.IsNullOrEmpty(Custom) && Custom.IndexOfAny("dmyhs".ToCharArray()) >= 0 && !Custom.Contains("0")); }
        }

        internal static Style From(IXLStyle s)
        {
            Style st = new Style();
            st.Number = s.NumberFormat.NumberFormatId < 0 ? 0 : s.NumberFormat.NumberFormatId;
            st.Custom = s.NumberFormat.Format;
            st.IsTextWrapped = s.Alignment.WrapText;
            st.Font.IsBold = s.Font.Bold;
            st.Font.Size = s.Font.FontSize;
            st.Font.Underline = s.Font.Underline == XLFontUnderlineValues.None ? FontUnderlineType.None : FontUnderlineType.Single;
            if (s.Fill.PatternType == XLFillPatternValues.Solid)
            {
                st.Pattern = BackgroundType.Solid;
                if (s.Fill.BackgroundColor.ColorType == XLColorType.Color) st.ForegroundColor = s.Fill.BackgroundColor.Color;
            }
            st.HorizontalAlignment = s.Alignment.Horizontal == XLAlignmentHorizontalValues.Center ? TextAlignmentType.Center
                : s.Alignment.Horizontal == XLAlignmentHorizontalValues.Left ? TextAlignmentType.Left
                : s.Alignment.Horizontal == XLAlignmentHorizontalValues.Right ? TextAlignmentType.Right : TextAlignmentType.General;
            return st;
        }

        internal void ApplyTo(IXLStyle s)
        {
            if (!string.IsNullOrEmpty(Custom)) s.NumberFormat.Format = Custom;
            else s.NumberFormat.NumberFormatId = Number;
            s.Alignment.WrapText = IsTextWrapped;
            s.Font.Bold = Font.IsBold;
            s.Font.FontSize = Font.Size;
            s.Font.FontColor = XLColor.FromColor(Font.Color);
            s.Font.Underline = Font.Underline == FontUnderlineType.None ? XLFontUnderlineValues.None : Font.Underline == FontUnderlineType.Double ? XLFontUnderlineValues.Double : XLFontUnderlineValues.Single;
            // Only Solid fills are written; Gray50 is dropped, where Aspose draws the pattern.
            if (Pattern == BackgroundType.Solid)
                s.Fill.SetBackgroundColor(XLColor.FromColor(ForegroundColor));
            // Justify falls through to General here, where Aspose justifies the text.
            s.Alignment.Horizontal = HorizontalAlignment == TextAlignmentType.Center ? XLAlignmentHorizontalValues.Center
                : HorizontalAlignment == TextAlignmentType.Left ? XLAlignmentHorizontalValues.Left
                : HorizontalAlignment == TextAlignmentType.Right ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.General;
            if (Borders.Line != CellBorderType.None)
            {
                // Dashed, Dotted and Hair are drawn as Thin here; Aspose draws each in its own
                // style.
                XLBorderStyleValues line = Borders.Line == CellBorderType.Double ? XLBorderStyleValues.Double
                    : Borders.Line == CellBorderType.Thick ? XLBorderStyleValues.Thick
                    : Borders.Line == CellBorderType.Medium ? XLBorderStyleValues.Medium : XLBorderStyleValues.Thin;
                s.Border.OutsideBorder = line;
                s.Border.OutsideBorderColor = XLColor.FromColor(Borders.LineColor);
            }
        }
    }
}
