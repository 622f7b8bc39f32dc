// Stand-in for the Microsoft Excel object model (Microsoft.Office.Interop.Excel). Excel is a host
// program and is not rebuilt: this plain stand-in keeps workbooks in memory (sheets, cell values,
// the formatting the parts set), raises the workbook events when the host (examples/OfficeHost)
// asks, and opens/saves real .xlsx/.xltx files through ClosedXML (.csv as text). Only the members
// the suite's parts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Workbook data lives in plain objects: each Worksheet keeps a dictionary of Cell records
    /// keyed by (row, column), and a Range is only a sheet plus 1-based corner coordinates, so
    /// reading or formatting through any Range works directly on that dictionary. The Workbooks and
    /// Sheets lists own the objects, Application raises the open, activate, sheet-activate and
    /// before-close events, and Book converts the whole model to and from ClosedXML or CSV only
    /// when a file is opened or saved.
    /// </summary>
    public enum XlFileFormat { xlCSV = 6, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52, xlOpenXMLTemplate = 54, xlExcel8 = 56, xlWorkbookDefault = 51, xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlHAlign { xlHAlignGeneral = 1, xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlVAlign { xlVAlignCenter = -4108, xlVAlignTop = -4160, xlVAlignBottom = -4107 }
    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2 }
    public enum XlCellType { xlCellTypeConstants = 2, xlCellTypeBlanks = 4, xlCellTypeLastCell = 11 }
    public enum XlDirection { xlUp = -4162, xlDown = -4121, xlToLeft = -4159, xlToRight = -4161 }
    public enum XlFormatConditionType { xlCellValue = 1, xlExpression = 2 }
    public enum XlFormatConditionOperator { xlBetween = 1, xlEqual = 3 }
    public enum XlSheetType { xlWorksheet = -4167 }

    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public interface AppEvents_Event
    {
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_SheetActivateEventHandler SheetActivate;
    }

    /// <summary>The Excel application: its workbooks and the active one.</summary>
    public class _Application
    {
        internal Workbook active;
        public _Application() { Workbooks = new Workbooks((Application)this); }
        public string Name => "Microsoft Excel";
        public string Version { get; set; } = "16.0";
        /// <summary>
        /// Always 0 here, while Excel returns the handle of its main window.
        /// </summary>
        public int Hwnd => 0;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public Workbooks Workbooks { get; }
        /// <summary>Command bars of the window; the host hands in the object it keeps for them.</summary>
        public dynamic CommandBars { get; set; }
        public Workbook ActiveWorkbook => active;
        public dynamic ActiveSheet => active?.ActiveSheet;
        public Application Application => (Application)this;
        /// <summary>
        /// Closes each workbook without saving and without any prompt, though a WorkbookBeforeClose
        /// handler can still cancel each close; Excel asks about unsaved workbooks when
        /// DisplayAlerts is true and then exits.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook wb in Workbooks.list.ToList()) wb.Close(false);
        }
    }

    public class Application : _Application, AppEvents_Event
    {
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        internal void OnOpen(Workbook wb, bool isNew) { if (isNew) NewWorkbook?.Invoke(wb); else WorkbookOpen?.Invoke(wb); Activate(wb); }
        internal bool OnBeforeClose(Workbook wb) { bool cancel = false; WorkbookBeforeClose?.Invoke(wb, ref cancel); return !cancel; }
        internal void Activate(Workbook wb) { if (active == wb) return; active = wb; if (wb != null) WorkbookActivate?.Invoke(wb); }
        internal void OnSheetActivate(Worksheet sh) => SheetActivate?.Invoke(sh);
    }

    public class ApplicationClass : Application { }

    public class Workbooks : IEnumerable
    {
        readonly Application app;
        internal readonly List<Workbook> list = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }
        public int Count => list.Count;
        public Workbook this[object Index] => Index is string s ? list.First(w => w.Name == s) : list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

        /// <summary>A new workbook: one empty sheet, or a copy of the template file's sheets.</summary>
        public Workbook Add(object Template = null)
        {
            var wb = new Workbook(app) { FullName = "Book" + (list.Count + 1) };
            string t = Template as string;
            if (!string.IsNullOrEmpty(t) && File.Exists(t)) { Book.Load(wb, t); wb.FullName = Path.GetFileNameWithoutExtension(t) + "1"; }
            else wb.Sheets.Add();
            wb.Saved = false;
            list.Add(wb);
            app.OnOpen(wb, true);
            return wb;
        }

        /// <summary>
        /// Only Filename and ReadOnly are used, and Password, Format, Delimiter and the other
        /// arguments are ignored, whereas Excel applies them and needs Password to open a protected
        /// file.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string path = Path.GetFullPath(Filename);
            if (!File.Exists(path)) throw new FileNotFoundException("Excel cannot find the file.", path);
            var wb = new Workbook(app) { FullName = path, ReadOnly = ReadOnly is bool ro && ro };
            Book.Load(wb, path);
            if (wb.Sheets.Count == 0) wb.Sheets.Add();
            wb.Saved = true;
            list.Add(wb);
            app.OnOpen(wb, false);
            return wb;
        }
        internal void Remove(Workbook wb)
        {
            list.Remove(wb);
            if (app.active == wb) app.Activate(list.LastOrDefault());
        }
    }

    public class _Workbook
    {
        internal readonly Application app;
        internal Worksheet activeSheet;
        internal _Workbook(Application app) { this.app = app; Sheets = new Sheets((Workbook)this); }
        public Application Application => app;
        public string FullName { get; internal set; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => FullName.IndexOfAny(new[] { '/', '\\' }) >= 0 ? System.IO.Path.GetDirectoryName(FullName) : string.Empty;
        public bool Saved { get; set; }
        public bool ReadOnly { get; internal set; }
        public bool EnableAutoRecover { get; set; } = true;
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        public dynamic ActiveSheet => activeSheet;
        public void Activate() => app.Activate((Workbook)this);
        public void Save() { Book.Save((Workbook)this, FullName, null); Saved = true; }
        public void SaveCopyAs(object Filename) => Book.Save((Workbook)this, System.IO.Path.GetFullPath(Convert.ToString(Filename)), null);
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = System.IO.Path.GetFullPath(Convert.ToString(Filename));
            XlFileFormat? f = FileFormat == null || FileFormat == Type.Missing ? (XlFileFormat?)null : (XlFileFormat)Convert.ToInt32(FileFormat);
            Book.Save((Workbook)this, path, f);
            FullName = path; Saved = true;
        }
        /// <summary>WorkbookBeforeClose first (an add-in may cancel), then saves if asked, then closes.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // An omitted SaveChanges drops unsaved changes silently here, where Excel prompts
            // while DisplayAlerts is true.
            if (!app.OnBeforeClose((Workbook)this)) return;
            if (SaveChanges is bool b && b)
            {
                if (Filename is string f && f.Length > 0) SaveAs(f); else Save();
            }
            app.Workbooks.Remove((Workbook)this);
        }
        public override string ToString() => Name;
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application app) : base(app) { }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook wb;
        internal readonly List<Worksheet> list = new List<Worksheet>();
        internal Sheets(Workbook wb) { this.wb = wb; }
        public int Count => list.Count;
        /// <summary>By name or 1-based index; an unknown name throws, as in Excel.</summary>
        public dynamic this[object Index] => Index is string s
            ? list.FirstOrDefault(w => string.Equals(w.Name, s, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Invalid index: " + s)
            : list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
        /// <summary>Adds sheets before/after the given one (default: before the active one) and activates the new sheet.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = Count == null || Count == System.Type.Missing ? 1 : Convert.ToInt32(Count);
            int at = Before is Worksheet b ? list.IndexOf(b) : After is Worksheet a ? list.IndexOf(a) + 1 : wb.activeSheet != null ? list.IndexOf(wb.activeSheet) : list.Count;
            Worksheet sheet = null;
            for (int i = 0; i < n; i++)
            {
                int k = list.Count + 1;
                while (list.Any(w => w.Name == "Sheet" + k)) k++;
                sheet = new Worksheet(wb, "Sheet" + k);
                list.Insert(at + i, sheet);
            }
            sheet.Activate();
            return sheet;
        }
        internal Worksheet AddNamed(string name) { var s = new Worksheet(wb, name); list.Add(s); if (wb.activeSheet == null) wb.activeSheet = s; return s; }
    }

    /// <summary>One cell's value and the formatting the parts set.</summary>
    internal class Cell
    {
        public object Value;
        public string NumberFormat;
        public bool Bold;
        public double? FontSize;
        public int? FontColor, InteriorColor;
        public object HAlign, VAlign;
    }

    public class _Worksheet
    {
        internal readonly Workbook wb;
        internal readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();
        internal readonly HashSet<int> hiddenColumns = new HashSet<int>();
        internal readonly Dictionary<int, string> columnFormats = new Dictionary<int, string>();
        internal readonly List<(int, int, int, int)> merges = new List<(int, int, int, int)>();
        internal (int, int, int, int)? autoFilter;
        internal readonly List<FormatCondition> conditions = new List<FormatCondition>();
        internal _Worksheet(Workbook wb, string name) { this.wb = wb; this.name = name; }
        string name;
        public string Name
        {
            get => name;
            set
            {
                if (wb.Sheets.list.Any(w => w != this && string.Equals(w.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("That name is already taken.");
                name = value;
            }
        }
        public int Index => wb.Sheets.list.IndexOf((Worksheet)this) + 1;
        public Workbook Parent => wb;
        public Application Application => wb.app;
        public Range Cells => new Range((Worksheet)this, 1, 1, Range.MaxRows, Range.MaxCols);
        public Range Rows => Cells;
        public Range Columns => Cells;
        /// <summary>From A1 to the last used cell, as Excel's UsedRange (A1 alone when empty).</summary>
        public Range UsedRange
        {
            get
            {
                var used = cells.Where(c => c.Value.Value != null).Select(c => c.Key).ToList();
                if (used.Count == 0) return new Range((Worksheet)this, 1, 1, 1, 1);
                return new Range((Worksheet)this, used.Min(k => k.Item1), used.Min(k => k.Item2), used.Max(k => k.Item1), used.Max(k => k.Item2));
            }
        }
        public Range get_Range(object Cell1, object Cell2 = null) => Cells.get_Range(Cell1, Cell2);
        public void Activate()
        {
            wb.activeSheet = (Worksheet)this;
            wb.Activate();
            wb.app.OnSheetActivate((Worksheet)this);
        }
        /// <summary>
        /// Removes the sheet at once, with no confirmation even when DisplayAlerts is true and even
        /// when it is the last sheet, which Excel refuses to delete.
        /// </summary>
        public void Delete() { wb.Sheets.list.Remove((Worksheet)this); if (wb.activeSheet == this) wb.activeSheet = wb.Sheets.list.FirstOrDefault(); }
        internal Cell At(int r, int c, bool create)
        {
            if (!cells.TryGetValue((r, c), out var cell) && create) cells[(r, c)] = cell = new Cell();
            return cell;
        }
        public override string ToString() => Name;
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(Workbook wb, string name) : base(wb, name) { }
    }

    /// <summary>A rectangle of cells of a sheet (1-based rows and columns).</summary>
    public class Range : IEnumerable
    {
        internal const int MaxRows = 1048576, MaxCols = 16384;
        internal readonly Worksheet sheet;
        internal readonly int r1, c1, r2, c2;
        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2) { this.sheet = sheet; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; }
        IEnumerable<(int, int)> Each() { for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) yield return (r, c); }
        IEnumerable<Cell> Stored() => sheet.cells.Where(k => k.Key.Item1 >= r1 && k.Key.Item1 <= r2 && k.Key.Item2 >= c1 && k.Key.Item2 <= c2).Select(k => k.Value).ToList();
        void Format(Action<Cell> set)
        {
            if ((long)(r2 - r1 + 1) * (c2 - c1 + 1) > 100000) { foreach (var c in Stored()) set(c); return; }
            foreach (var (r, c) in Each()) set(sheet.At(r, c, true));
        }

        public Worksheet Worksheet => sheet;
        public Application Application => sheet.Application;
        public int Row => r1;
        public int Column => c1;
        public virtual int Count => (r2 - r1 + 1) * (c2 - c1 + 1);
        public string Address => Name(r1, c1) + (r1 == r2 && c1 == c2 ? "" : ":" + Name(r2, c2));
        public Range Rows => new Rows(sheet, r1, c1, r2, c2, true);
        public Range Columns => new Rows(sheet, r1, c1, r2, c2, false);
        public Range Cells => this;
        public Range EntireColumn => new Range(sheet, 1, c1, MaxRows, c2);
        public Range EntireRow => new Range(sheet, r1, 1, r2, MaxCols);

        /// <summary>The cell at (row, column) relative to this range; setting it sets the value.</summary>
        public virtual dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (ColumnIndex == null || ColumnIndex == Type.Missing)
                {
                    int i = Convert.ToInt32(RowIndex) - 1, w = c2 - c1 + 1;
                    return new Range(sheet, r1 + i / w, c1 + i % w, r1 + i / w, c1 + i % w);
                }
                int r = r1 + Convert.ToInt32(RowIndex) - 1, c = c1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, r, c, r, c);
            }
            set { Range cell = this[RowIndex, ColumnIndex]; cell.Value2 = value is Range src ? src.Value2 : value; }
        }

        /// <summary>One cell: its value; several: a 1-based [rows, columns] array.</summary>
        public object Value2
        {
            get
            {
                if (r1 == r2 && c1 == c2) return sheet.At(r1, c1, false)?.Value;
                var a = (object[,])Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
                foreach (var (r, c) in Each()) a[r - r1 + 1, c - c1 + 1] = sheet.At(r, c, false)?.Value;
                return a;
            }
            set
            {
                if (value is Array arr && arr.Rank == 2)
                {
                    int lr = arr.GetLowerBound(0), lc = arr.GetLowerBound(1);
                    foreach (var (r, c) in Each())
                        if (r - r1 < arr.GetLength(0) && c - c1 < arr.GetLength(1)) Put(r, c, arr.GetValue(lr + r - r1, lc + c - c1));
                }
                else if (value is Array one && one.Rank == 1)
                {
                    int l = one.GetLowerBound(0);
                    foreach (var (r, c) in Each()) if (c - c1 < one.Length) Put(r, c, one.GetValue(l + c - c1));
                }
                else foreach (var (r, c) in Each()) Put(r, c, value);
                sheet.wb.Saved = false;
            }
        }
        void Put(int r, int c, object v)
        {
            if (v is DateTime d) v = d.ToOADate();
            else if (v is string s && s.Length == 0) v = null;
            if (v == null && !sheet.cells.ContainsKey((r, c))) return;
            sheet.At(r, c, true).Value = v;
        }
        /// <summary>
        /// Same as Value2 here, so a date set through Put reads back as its serial number, while
        /// Excel's Value gives dates as DateTime.
        /// </summary>
        public object Value { get => Value2; set => Value2 = value; }
        /// <summary>
        /// The raw value turned to a string with the current culture; NumberFormat is not applied,
        /// unlike the displayed text Excel returns.
        /// </summary>
        public object Text => Convert.ToString(r1 == r2 && c1 == c2 ? sheet.At(r1, c1, false)?.Value : null, CultureInfo.CurrentCulture);
        /// <summary>
        /// A formula string set here stays the cell's plain value and is never calculated, so
        /// Value2 then reads "=A1+1" where Excel would give the result.
        /// </summary>
        public object Formula { get => Value2; set => Value2 = value; }

        /// <summary>A1 references relative to this range's top-left cell.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var a = Parse(Convert.ToString(Cell1));
            if (Cell2 != null && Cell2 != Type.Missing)
            {
                var b = Cell2 is Range rb ? (rb.r1 - r1 + 1, rb.c1 - c1 + 1, rb.r2 - r1 + 1, rb.c2 - c1 + 1) : Parse(Convert.ToString(Cell2));
                a = (Math.Min(a.Item1, b.Item1), Math.Min(a.Item2, b.Item2), Math.Max(a.Item3, b.Item3), Math.Max(a.Item4, b.Item4));
            }
            return new Range(sheet, r1 + a.Item1 - 1, c1 + a.Item2 - 1, r1 + a.Item3 - 1, c1 + a.Item4 - 1);
        }
        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = RowSize == null || RowSize == Type.Missing ? r2 - r1 + 1 : Convert.ToInt32(RowSize);
            int cols = ColumnSize == null || ColumnSize == Type.Missing ? c2 - c1 + 1 : Convert.ToInt32(ColumnSize);
            return new Range(sheet, r1, c1, r1 + rows - 1, c1 + cols - 1);
        }
        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = RowOffset == null || RowOffset == Type.Missing ? 0 : Convert.ToInt32(RowOffset);
            int dc = ColumnOffset == null || ColumnOffset == Type.Missing ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(sheet, r1 + dr, c1 + dc, r2 + dr, c2 + dc);
        }
        /// <summary>Ctrl+arrow from the top-left cell: the edge of the current block of filled (or empty) cells.</summary>
        public Range get_End(XlDirection Direction)
        {
            int dr = Direction == XlDirection.xlUp ? -1 : Direction == XlDirection.xlDown ? 1 : 0;
            int dc = Direction == XlDirection.xlToLeft ? -1 : Direction == XlDirection.xlToRight ? 1 : 0;
            bool Filled(int rr, int cc) => sheet.At(rr, cc, false)?.Value != null;
            int r = r1, c = c1;
            bool inBlock = Filled(r, c) && Filled(r + dr, c + dc);
            while (r + dr >= 1 && c + dc >= 1 && r + dr <= MaxRows && c + dc <= MaxCols)
            {
                if (inBlock ? !Filled(r + dr, c + dc) : Filled(r + dr, c + dc)) { if (!inBlock) { r += dr; c += dc; } break; }
                r += dr; c += dc;
                if (!inBlock && sheet.cells.Keys.All(k => dr < 0 ? k.Item1 >= r || k.Item2 != c : dr > 0 ? k.Item1 <= r || k.Item2 != c : dc < 0 ? k.Item2 >= c || k.Item1 != r : k.Item2 <= c || k.Item1 != r))
                { if (dr < 0) r = 1; else if (dc < 0) c = 1; else if (dr > 0) r = MaxRows; else c = MaxCols; break; }
            }
            return new Range(sheet, r, c, r, c);
        }
        /// <summary>
        /// Only xlCellTypeLastCell is honoured: any other type returns UsedRange and Value is
        /// ignored, where Excel returns just the matching cells and raises an error when none
        /// match.
        /// </summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            if (Type == XlCellType.xlCellTypeLastCell)
            {
                var used = sheet.cells.Keys.ToList();
                return used.Count == 0 ? new Range(sheet, 1, 1, 1, 1) : new Range(sheet, used.Max(k => k.Item1), used.Max(k => k.Item2), used.Max(k => k.Item1), used.Max(k => k.Item2));
            }
            return sheet.UsedRange;
        }

        public Interior Interior => new Interior(this);
        public Font Font => new Font(this);
        public object HorizontalAlignment { get => sheet.At(r1, c1, false)?.HAlign; set => Format(c => c.HAlign = value); }
        public object VerticalAlignment { get => sheet.At(r1, c1, false)?.VAlign; set => Format(c => c.VAlign = value); }
        public object NumberFormat
        {
            get => r1 == 1 && r2 == MaxRows && sheet.columnFormats.TryGetValue(c1, out var f) ? f : sheet.At(r1, c1, false)?.NumberFormat ?? "General";
            set
            {
                if (r1 == 1 && r2 == MaxRows) for (int c = c1; c <= c2; c++) sheet.columnFormats[c] = Convert.ToString(value);
                Format(c => c.NumberFormat = Convert.ToString(value));
            }
        }
        /// <summary>
        /// Only column hiding exists: setting it marks every column from c1 to c2 even for a row
        /// range, and the getter checks just the first column, whereas Excel hides the rows of a
        /// row range.
        /// </summary>
        public object Hidden
        {
            get => sheet.hiddenColumns.Contains(c1);
            set { for (int c = c1; c <= c2; c++) if (Convert.ToBoolean(value)) sheet.hiddenColumns.Add(c); else sheet.hiddenColumns.Remove(c); }
        }
        /// <summary>
        /// Kept only on this Range object and never written to the file, and AutoFit below does
        /// nothing, where Excel resizes the columns.
        /// </summary>
        public object ColumnWidth { get; set; }
        public object AutoFit() => true;
        public object MergeCells
        {
            get => sheet.merges.Contains((r1, c1, r2, c2));
            set { sheet.merges.RemoveAll(m => m == (r1, c1, r2, c2)); if (Convert.ToBoolean(value) && (r1 != r2 || c1 != c2)) sheet.merges.Add((r1, c1, r2, c2)); }
        }
        public void Merge(object Across = null) => MergeCells = true;
        public object ClearContents() { foreach (var c in Stored()) c.Value = null; return true; }
        public object ClearFormats()
        {
            foreach (var c in Stored()) { c.NumberFormat = null; c.Bold = false; c.FontSize = null; c.FontColor = c.InteriorColor = null; c.HAlign = c.VAlign = null; }
            sheet.merges.RemoveAll(m => m.Item1 >= r1 && m.Item3 <= r2 && m.Item2 >= c1 && m.Item4 <= c2);
            return true;
        }
        public object Clear()
        {
            foreach (var k in sheet.cells.Keys.Where(k => k.Item1 >= r1 && k.Item1 <= r2 && k.Item2 >= c1 && k.Item2 <= c2).ToList()) sheet.cells.Remove(k);
            return ClearFormats();
        }
        public object Select() { sheet.Activate(); return true; }
        /// <summary>
        /// Records only the filter area, from this range down to the last used row; Field and the
        /// criteria are ignored, so no rows are hidden as Excel would hide them.
        /// </summary>
        public object AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd, object Criteria2 = null, object VisibleDropDown = null)
        {
            var used = sheet.UsedRange;
            sheet.autoFilter = (r1, c1, Math.Max(r2, used.r2), c2);
            return true;
        }
        public FormatConditions FormatConditions => new FormatConditions(this);

        /// <summary>Sorts the rows of the range by the column of Key1.</summary>
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            object Header = null, object OrderCustom = null, object MatchCase = null, object Orientation = null, object SortMethod = null,
            object DataOption1 = null, object DataOption2 = null, object DataOption3 = null)
        {
            // Only Key1 and Order1 take effect, and Key2, Key3, Header and the other options are
            // ignored, so a header row is sorted with the data, where Excel keeps it in place when
            // Header is xlYes.
            int key = Key1 is Range k ? k.c1 : c1;
            var rows = Enumerable.Range(r1, r2 - r1 + 1).Select(r => Enumerable.Range(c1, c2 - c1 + 1).Select(c => sheet.At(r, c, false)).ToArray()).ToList();
            Func<Cell[], object> by = row => row[key - c1]?.Value;
            var cmp = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : 1) : b == null ? -1 : a is double da && b is double db ? da.CompareTo(db) : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase));
            rows = (Order1 == XlSortOrder.xlDescending ? rows.OrderByDescending(by, cmp) : rows.OrderBy(by, cmp)).ToList();
            for (int i = 0; i < rows.Count; i++)
                for (int c = c1; c <= c2; c++)
                {
                    var cell = rows[i][c - c1];
                    if (cell == null) sheet.cells.Remove((r1 + i, c)); else sheet.cells[(r1 + i, c)] = cell;
                }
            return true;
        }

        public IEnumerator GetEnumerator() { foreach (var (r, c) in Each()) yield return new Range(sheet, r, c, r, c); }

        internal static string Name(int r, int c)
        {
            string s = "";
            for (int n = c; n > 0; n = (n - 1) / 26) s = (char)('A' + (n - 1) % 26) + s;
            return s + r;
        }
        static (int, int, int, int) Parse(string a1)
        {
            var parts = a1.Replace("$", "").Split(':');
            var m1 = Regex.Match(parts[0], "^([A-Za-z]*)(\\d*)$");
            var m2 = Regex.Match(parts.Length > 1 ? parts[1] : parts[0], "^([A-Za-z]*)(\\d*)$");
            if (!m1.Success || !m2.Success) throw new ArgumentException("Bad cell reference: " + a1);
            int Col(string s) => s.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            int ra = m1.Groups[2].Value.Length > 0 ? int.Parse(m1.Groups[2].Value) : 1, rb = m2.Groups[2].Value.Length > 0 ? int.Parse(m2.Groups[2].Value) : MaxRows;
            int ca = m1.Groups[1].Value.Length > 0 ? Col(m1.Groups[1].Value) : 1, cb = m2.Groups[1].Value.Length > 0 ? Col(m2.Groups[1].Value) : MaxCols;
            return (ra, ca, rb, cb);
        }
    }

    /// <summary>Rows or Columns of a range: Count counts rows or columns; an index picks one.</summary>
    internal class Rows : Range
    {
        readonly bool rows;
        internal Rows(Worksheet sheet, int r1, int c1, int r2, int c2, bool rows) : base(sheet, r1, c1, r2, c2) { this.rows = rows; }
        public override int Count => rows ? r2 - r1 + 1 : c2 - c1 + 1;
        public override dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (ColumnIndex != null && ColumnIndex != Type.Missing) return base[RowIndex, ColumnIndex];
                int i = Convert.ToInt32(RowIndex) - 1;
                return rows ? new Range(sheet, r1 + i, c1, r1 + i, c2) : new Range(sheet, r1, c1 + i, r2, c1 + i);
            }
            set => base[RowIndex, ColumnIndex] = value;
        }
    }

    public class Interior
    {
        readonly Range range;
        internal Interior(Range range) { this.range = range; }
        public object Color { get => range.sheet.At(range.r1, range.c1, false)?.InteriorColor; set => Set(c => c.InteriorColor = Convert.ToInt32(value)); }
        void Set(Action<Cell> a) { foreach (Range cell in range) a(range.sheet.At(cell.r1, cell.c1, true)); }
    }

    public class Font
    {
        readonly Range range;
        internal Font(Range range) { this.range = range; }
        Cell First => range.sheet.At(range.r1, range.c1, false);
        void Set(Action<Cell> a) { foreach (Range cell in range) a(range.sheet.At(cell.r1, cell.c1, true)); }
        public object Bold { get => First?.Bold ?? false; set => Set(c => c.Bold = Convert.ToBoolean(value)); }
        public object Size { get => First?.FontSize ?? 11d; set => Set(c => c.FontSize = Convert.ToDouble(value)); }
        public object Color { get => First?.FontColor ?? 0; set => Set(c => c.FontColor = Convert.ToInt32(value)); }
    }

    public class FormatConditions
    {
        readonly Range range;
        internal FormatConditions(Range range) { this.range = range; }
        public int Count => range.sheet.conditions.Count(f => f.range.Address == range.Address);
        /// <summary>
        /// Operator and Formula2 are ignored, and Book.Save writes no conditions to the file,
        /// unlike Excel, which saves them with the workbook.
        /// </summary>
        public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            var f = new FormatCondition(range) { Type = Type, Formula1 = Convert.ToString(Formula1) };
            range.sheet.conditions.Add(f);
            return f;
        }
    }

    public class FormatCondition
    {
        internal readonly Range range;
        internal FormatCondition(Range range) { this.range = range; }
        public XlFormatConditionType Type { get; internal set; }
        public string Formula1 { get; internal set; }
        public ConditionInterior Interior { get; } = new ConditionInterior();
    }
    public class ConditionInterior { public object Color { get; set; } }

    /// <summary>Reading and writing workbook files.</summary>
    static class Book
    {
        static ClosedXML.Excel.XLColor Win32(int bgr) => ClosedXML.Excel.XLColor.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);

        public static void Load(Workbook wb, string path)
        {
            if (Path.GetExtension(path).Equals(".csv", StringComparison.OrdinalIgnoreCase))
            {
                var s = wb.Sheets.AddNamed(Path.GetFileNameWithoutExtension(path));
                var lines = File.ReadAllLines(path);
                for (int r = 0; r < lines.Length; r++)
                {
                    // Splits on every comma with no quote handling, so a quoted field holding a
                    // comma becomes several cells, where Excel reads it as one.
                    var vals = lines[r].Split(',');
                    for (int c = 0; c < vals.Length; c++)
                        if (vals[c].Length > 0) s.At(r + 1, c + 1, true).Value = double.TryParse(vals[c], NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? (object)d : vals[c].Trim('"');
                }
                return;
            }
            using (var x = new ClosedXML.Excel.XLWorkbook(path))
                foreach (var ws in x.Worksheets)
                {
                    var s = wb.Sheets.AddNamed(ws.Name);
                    foreach (var cell in ws.CellsUsed())
                    {
                        var v = cell.Value;
                        object o = v.IsBlank ? null : v.IsNumber ? v.GetNumber() : v.IsBoolean ? v.GetBoolean() : v.IsDateTime ? v.GetDateTime().ToOADate() : (object)v.ToString();
                        var c = s.At(cell.Address.RowNumber, cell.Address.ColumnNumber, true);
                        c.Value = o;
                        // Only the value and bold survive loading; number formats, font sizes,
                        // colours, alignment and merges in the file are dropped, which Excel would
                        // keep.
                        c.Bold = cell.Style.Font.Bold;
                    }
                    foreach (var col in ws.ColumnsUsed()) if (col.IsHidden) s.hiddenColumns.Add(col.ColumnNumber());
                    if (ws.TabActive) wb.activeSheet = s; // opened on the sheet saved as active
                }
        }

        public static void Save(Workbook wb, string path, XlFileFormat? format)
        {
            if (format == XlFileFormat.xlCSV || (format == null && Path.GetExtension(path).Equals(".csv", StringComparison.OrdinalIgnoreCase)))
            {
                var s = wb.activeSheet ?? wb.Sheets.list[0];
                var keys = s.cells.Keys.ToList();
                int rows = keys.Count == 0 ? 0 : keys.Max(k => k.Item1), cols = keys.Count == 0 ? 0 : keys.Max(k => k.Item2);
                File.WriteAllLines(path, Enumerable.Range(1, rows).Select(r => string.Join(",", Enumerable.Range(1, cols).Select(c =>
                {
                    string v = Convert.ToString(s.At(r, c, false)?.Value, CultureInfo.InvariantCulture) ?? "";
                    return v.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v;
                }))));
                return;
            }
            // Any format other than xlCSV, xlExcel8 included, is written as an Open XML workbook
            // by ClosedXML, while Excel writes the older binary format for xlExcel8.
            using (var x = new ClosedXML.Excel.XLWorkbook())
            {
                foreach (Worksheet s in wb.Sheets)
                {
                    var ws = x.Worksheets.Add(s.Name);
                    foreach (var kv in s.cells)
                    {
                        var cell = ws.Cell(kv.Key.Item1, kv.Key.Item2);
                        var v = kv.Value;
                        if (v.Value is double d) cell.Value = d;
                        else if (v.Value is int i) cell.Value = i;
                        else if (v.Value is decimal m) cell.Value = m;
                        else if (v.Value is bool b) cell.Value = b;
                        else if (v.Value != null) cell.Value = Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                        if (v.Bold) cell.Style.Font.Bold = true;
                        if (v.FontSize.HasValue) cell.Style.Font.FontSize = v.FontSize.Value;
                        if (v.FontColor.HasValue) cell.Style.Font.FontColor = Win32(v.FontColor.Value);
                        if (v.InteriorColor.HasValue) cell.Style.Fill.BackgroundColor = Win32(v.InteriorColor.Value);
                        if (!string.IsNullOrEmpty(v.NumberFormat) && v.NumberFormat != "General") cell.Style.NumberFormat.Format = v.NumberFormat;
                        if (v.HAlign != null && Convert.ToInt32(v.HAlign) == (int)XlHAlign.xlHAlignCenter) cell.Style.Alignment.Horizontal = ClosedXML.Excel.XLAlignmentHorizontalValues.Center;
                        if (v.VAlign != null && Convert.ToInt32(v.VAlign) == (int)XlVAlign.xlVAlignCenter) cell.Style.Alignment.Vertical = ClosedXML.Excel.XLAlignmentVerticalValues.Center;
                    }
                    foreach (var c in s.hiddenColumns) ws.Column(c).Hide();
                    foreach (var m in s.merges) ws.Range(m.Item1, m.Item2, m.Item3, m.Item4).Merge();
                    if (s.autoFilter is (int, int, int, int) f) ws.Range(f.Item1, f.Item2, f.Item3, f.Item4).SetAutoFilter();
                }
                if (x.Worksheets.Count == 0) x.Worksheets.Add("Sheet1");
                if (wb.activeSheet != null) x.Worksheet(wb.activeSheet.Name).SetTabActive();
                x.SaveAs(path);
            }
        }
    }
}
