// Stand-in for the Microsoft Word object model (Microsoft.Office.Interop.Word). Word is a host
// program and is not rebuilt: this plain stand-in keeps documents in memory (text of the main
// story, headers and footers, fields, bookmarks, custom properties), raises the application events
// the add-ins hook when the host (examples/OfficeHost) asks, and opens/saves real files: .docx/.dotx
// through DocumentFormat.OpenXml, flat OPC XML, RTF, HTML and plain text. Only the members the
// suite's parts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Imitates part of the Word object model: an Application owns Documents, and each document
    /// keeps its text in memory as stories with fields, reached through Range, Selection, Find,
    /// Fields and MailMerge objects built on demand. Documents.Open and Add create a Document and
    /// load it through DocFile, which sniffs the file's first bytes. They then raise NewDocument or
    /// DocumentOpen with the document briefly active, before Activate fires DocumentChange and
    /// WindowActivate. Save and SaveAs raise DocumentBeforeSave, and Close raises
    /// DocumentBeforeClose; either handler can cancel. DocFile writes the main text as docx, flat
    /// XML, RTF, HTML, plain text or a one-page PDF.
    /// </summary>
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatRTF = 6, wdFormatHTML = 8, wdFormatWebArchive = 9, wdFormatFilteredHTML = 10, wdFormatXML = 11, wdFormatXMLDocument = 12, wdFormatXMLTemplate = 14, wdFormatDocumentDefault = 16, wdFormatPDF = 17, wdFormatFlatXML = 19 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0, wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3 }
    public enum WdMailMergeMainDocType { wdNotAMergeDocument = -1, wdFormLetters = 0, wdMailingLabels = 1, wdEnvelopes = 2, wdCatalog = 3, wdEMail = 4, wdFax = 5 }
    public enum WdPaperTray { wdPrinterDefaultBin = 0, wdPrinterUpperBin = 1, wdPrinterLowerBin = 2, wdPrinterManualFeed = 4, wdPrinterEnvelopeFeed = 5, wdPrinterManualEnvelopeFeed = 6 }
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdAlertLevel { wdAlertsNone = 0, wdAlertsMessageBox = -2, wdAlertsAll = -1 }
    public enum WdOrientation { wdOrientPortrait = 0, wdOrientLandscape = 1 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldMergeField = 59, wdFieldNext = 41, wdFieldPage = 33, wdFieldDate = 31 }
    public enum WdTableFieldSeparator { wdSeparateByParagraphs = 0, wdSeparateByTabs = 1, wdSeparateByCommas = 2, wdSeparateByDefaultListSeparator = 3 }
    public enum WdStoryType { wdMainTextStory = 1, wdEvenPagesHeaderStory = 6, wdPrimaryHeaderStory = 7, wdEvenPagesFooterStory = 8, wdPrimaryFooterStory = 9, wdFirstPageHeaderStory = 10, wdFirstPageFooterStory = 11 }
    public enum WdTriState { wdFalse = 0, wdTrue = -1, wdToggle = 9999998, wdUndefined = 9999999 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdPromptToSaveChanges = -2, wdSaveChanges = -1 }

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
    public delegate void ApplicationEvents4_QuitEventHandler();

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        event ApplicationEvents4_QuitEventHandler Quit;
    }

    /// <summary>The Word application: its open documents, the active one and the selection.</summary>
    public class _Application
    {
        internal Document active;
        internal string clipboard;
        public _Application()
        {
            Documents = new Documents((Application)this);
            Selection = new Selection((Application)this);
        }
        public string Name => "Microsoft Word";
        public string Version { get; set; } = "16.0";
        public bool Visible { get; set; }
        public string Caption { get; set; } = "Microsoft Word";
        public string StatusBar { get; set; }
        public WdAlertLevel DisplayAlerts { get; set; } = WdAlertLevel.wdAlertsAll;
        public WdWindowState WindowState { get; set; }
        /// <summary>
        /// This is a fixed name here, whereas Word returns the name of the system's active printer.
        /// </summary>
        public string ActivePrinter { get; set; } = "Stand-in Printer";
        public int BackgroundPrintingStatus => 0;
        public bool PrintPreview { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public Template NormalTemplate { get; } = new Template { Name = "Normal.dotm", Saved = true };
        public Documents Documents { get; }
        public Selection Selection { get; }
        public CommandBars CommandBars { get; } = new CommandBars("Envelope", "Standard", "Formatting");
        public Application Application => (Application)this;
        /// <summary>
        /// With no document open this throws InvalidOperationException, where Word raises a
        /// COMException with the same message.
        /// </summary>
        public Document ActiveDocument => active ?? throw new InvalidOperationException("This command is not available because no document is open.");
        public Window ActiveWindow => ActiveDocument.ActiveWindow;
        /// <summary>Closes every document (firing DocumentBeforeClose) and raises Quit.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (Document d in Documents.list.ToList()) { object s = SaveChanges, m = null; d.Close(ref s, ref m, ref m); }
            ((Application)this).OnQuit();
        }
        public void Quit() { object m = null; Quit(ref m, ref m, ref m); }
    }

    public class Application : _Application, ApplicationEvents4_Event
    {
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        ApplicationEvents4_QuitEventHandler quit;
        event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit { add { quit += value; } remove { quit -= value; } }

        internal void OnQuit() => quit?.Invoke();
        internal bool OnBeforeClose(Document d) { bool cancel = false; DocumentBeforeClose?.Invoke(d, ref cancel); return !cancel; }
        internal bool OnBeforeSave(Document d) { bool ui = false, cancel = false; DocumentBeforeSave?.Invoke(d, ref ui, ref cancel); return !cancel; }
        internal void OnOpen(Document d, bool isNew)
        {
            // Word shows the document before it raises DocumentOpen/NewDocument: it is the active one in the handlers.
            var before = active;
            active = d;
            if (isNew) NewDocument?.Invoke(d); else DocumentOpen?.Invoke(d);
            if (active == d) active = before;
            Activate(d);
        }
        internal void Activate(Document d)
        {
            if (d == active) return;
            active = d;
            Selection.SetRange(d == null ? null : d.main, 0, 0);
            DocumentChange?.Invoke();
            if (d != null) WindowActivate?.Invoke(d, d.ActiveWindow);
        }
    }

    public class ApplicationClass : Application { }

    public class Template
    {
        public string Name { get; set; }
        public bool Saved { get; set; }
    }

    public class Documents : IEnumerable
    {
        readonly Application app;
        internal readonly List<Document> list = new List<Document>();
        internal Documents(Application app) { this.app = app; }
        public int Count => list.Count;
        /// <summary>
        /// A name that matches no document makes First throw InvalidOperationException, where Word
        /// raises a COMException.
        /// </summary>
        public Document this[object Index] => Index is string s ? list.First(d => d.Name == s || d.FullName == s) : list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Path.GetFullPath(Convert.ToString(FileName));
            if (!File.Exists(path)) throw new FileNotFoundException("Word cannot find the file.", path);
            // Only FileName and ReadOnly are used, and passwords, format, encoding, Visible and
            // the other arguments are ignored, unlike Word, which honours them.
            var doc = new Document(app) { FullName = path, ReadOnly = ReadOnly is bool ro && ro };
            DocFile.Load(doc, path);
            doc.Saved = true;
            list.Add(doc);
            app.OnOpen(doc, false);
            return doc;
        }
        public Document Open(object FileName)
        {
            object f = FileName, m = Type.Missing;
            return Open(ref f, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }

        /// <summary>A new document, empty or from a template file.</summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var doc = new Document(app) { FullName = "Document" + (list.Count + 1) };
            string t = Template as string;
            // A template path that does not exist gives an empty document here, where Word raises
            // an error.
            if (!string.IsNullOrEmpty(t) && File.Exists(t)) DocFile.Load(doc, t);
            list.Add(doc);
            app.OnOpen(doc, true);
            return doc;
        }
        public Document Add() { object m = Type.Missing; return Add(ref m, ref m, ref m, ref m); }
        internal void Remove(Document d)
        {
            list.Remove(d);
            if (app.active == d) app.Activate(list.LastOrDefault());
        }
    }

    /// <summary>One piece of text of a document (main text, a header, a footer) with its fields.</summary>
    internal class Story
    {
        public readonly Document doc;
        public readonly WdStoryType type;
        public readonly StringBuilder text = new StringBuilder();
        public readonly List<Field> fields = new List<Field>();
        public Story(Document doc, WdStoryType type) { this.doc = doc; this.type = type; }

        /// <summary>Replaces [start,end) with text; fields inside go, fields after move.</summary>
        public void Replace(int start, int end, string value)
        {
            value = value ?? "";
            text.Remove(start, end - start).Insert(start, value);
            int delta = value.Length - (end - start);
            fields.RemoveAll(f => f.start >= start && f.start + f.length <= end && end > start);
            foreach (var f in fields) if (f.start >= end || (f.start >= start && end == start)) f.start += delta;
            if (doc != null) doc.Saved = false;
        }
        public Field AddField(int at, string code, WdFieldType type, string result)
        {
            Replace(at, at, result);
            var f = new Field(this) { start = at, length = result.Length, code = code, type = type };
            fields.Add(f);
            fields.Sort((a, b) => a.start.CompareTo(b.start));
            return f;
        }
    }

    public class Document
    {
        readonly Application app;
        internal readonly Story main;
        internal readonly Dictionary<WdStoryType, Story> stories = new Dictionary<WdStoryType, Story>();
        internal Document(Application app)
        {
            this.app = app;
            main = Story(WdStoryType.wdMainTextStory);
            Sections = new Sections(this);
            MailMerge = new MailMerge(this);
            ActiveWindow = new Window(this);
        }
        internal Story Story(WdStoryType type)
        {
            if (!stories.TryGetValue(type, out var s)) stories[type] = s = new Story(this, type);
            return s;
        }
        public Application Application => app;
        public string FullName { get; internal set; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => FullName.Contains(System.IO.Path.DirectorySeparatorChar.ToString()) ? System.IO.Path.GetDirectoryName(FullName) : string.Empty;
        public bool Saved { get; set; } = true;
        public bool ReadOnly { get; internal set; }
        public Window ActiveWindow { get; }
        public Sections Sections { get; }
        public MailMerge MailMerge { get; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public WebOptions WebOptions { get; } = new WebOptions();
        public object CustomDocumentProperties { get; } = new DocumentProperties();
        public Bookmarks Bookmarks { get; } = new Bookmarks();
        public Shapes Shapes { get; } = new Shapes();
        /// <summary>
        /// Only the stored text is counted, so an empty document gives 0; in Word every story ends
        /// with a paragraph mark, so an empty document's Characters.Count is 1.
        /// </summary>
        public Characters Characters => new Characters { Count = main.text.Length };
        public Range Content => new Range(main, 0, main.text.Length);
        public Range Range(ref object Start, ref object End)
        {
            int s = Start == null || Start == Type.Missing ? 0 : Convert.ToInt32(Start);
            int e = End == null || End == Type.Missing ? main.text.Length : Convert.ToInt32(End);
            return new Range(main, Math.Min(s, main.text.Length), Math.Min(e, main.text.Length));
        }
        public Fields Fields => Content.Fields;
        /// <summary>Main text first, then each header/footer story that has been created.</summary>
        public StoryRanges StoryRanges => new StoryRanges(stories.Values.OrderBy(s => (int)s.type).Select(s => new Range(s, 0, s.text.Length)).ToList());

        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
        string password;
        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null, object UseIRM = null, object EnforceStyleLock = null)
        {
            if (ProtectionType != WdProtectionType.wdNoProtection) throw new InvalidOperationException("The document is already protected.");
            // Protection is only recorded, so edits through Range and Selection still go through,
            // whereas Word refuses changes that the protection type does not allow.
            ProtectionType = Type; password = Password as string;
        }
        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock) => Protect(Type, NoReset, Password, UseIRM, EnforceStyleLock);
        public void Unprotect(ref object Password)
        {
            if (!string.IsNullOrEmpty(this.password) && !Equals(Password, this.password)) throw new UnauthorizedAccessException("The password is incorrect.");
            ProtectionType = WdProtectionType.wdNoProtection;
        }
        public void Unprotect(object Password = null) => Unprotect(ref Password);

        readonly Stack<Tuple<string, List<Field>>> undo = new Stack<Tuple<string, List<Field>>>();
        internal void Snapshot() => undo.Push(Tuple.Create(main.text.ToString(), main.fields.Select(f => new Field(main) { start = f.start, length = f.length, code = f.code, type = f.type }).ToList()));
        /// <summary>Takes back the last text changes (and the fields they replaced) made through ranges or the selection.</summary>
        public bool Undo(ref object Times)
        {
            int n = Times == null || Times == Type.Missing ? 1 : Convert.ToInt32(Times);
            bool any = false;
            for (int i = 0; i < n && undo.Count > 0; i++)
            {
                var t = undo.Pop();
                main.fields.Clear();
                main.fields.AddRange(t.Item2);
                main.text.Clear().Append(t.Item1);
                any = true;
            }
            return any;
        }
        public bool Undo() { object t = 1; return Undo(ref t); }

        public void Activate() => app.Activate(this);
        public void Save()
        {
            if (!app.OnBeforeSave(this)) return;
            // A document that was never saved throws here, where Word opens its Save As dialog.
            if (!File.Exists(FullName) && !System.IO.Path.IsPathRooted(FullName)) throw new InvalidOperationException("The document has no file yet; use SaveAs.");
            DocFile.Save(this, FullName, null);
            Saved = true;
        }
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            if (!app.OnBeforeSave(this)) return;
            string path = System.IO.Path.GetFullPath(Convert.ToString(FileName));
            WdSaveFormat? fmt = FileFormat == null || FileFormat == Type.Missing ? (WdSaveFormat?)null : (WdSaveFormat)Convert.ToInt32(FileFormat);
            DocFile.Save(this, path, fmt);
            if (fmt != WdSaveFormat.wdFormatPDF) { FullName = path; Saved = true; }
        }
        public void SaveAs(object FileName, object FileFormat = null)
        {
            object f = FileName, t = FileFormat ?? Type.Missing, m = Type.Missing;
            SaveAs(ref f, ref t, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
        }
        public void SaveAs2(object FileName, object FileFormat = null) => SaveAs(FileName, FileFormat);

        /// <summary>DocumentBeforeClose first (an add-in may cancel), then saves if asked, then closes.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (!app.OnBeforeClose(this)) return;
            // A missing SaveChanges, or wdPromptToSaveChanges, closes without saving, whereas Word
            // asks the user when the document has unsaved changes.
            if (SaveChanges is WdSaveOptions o ? o == WdSaveOptions.wdSaveChanges : SaveChanges is bool b && b) Save();
            app.Documents.Remove(this);
        }
        public void Close() { object m = Type.Missing; Close(ref m, ref m, ref m); }

        /// <summary>Prints to a text file in the temp folder (named by the active printer) and, unless an output file is given, sends it to the CUPS printer of that name.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            string file = OutputFileName as string;
            // OutputFileName alone sends the output to that file, but Word writes to it only when
            // PrintToFile is true; Copies, Range, From, To and Background are ignored here.
            if (string.IsNullOrEmpty(file)) file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(FullName) + ".prn.txt");
            File.WriteAllText(file, "Printer: " + app.ActivePrinter + "\r\nTray: " + PageSetup.FirstPageTray + "\r\n\r\n" + main.text);
            LastPrintFile = file;
            if (string.IsNullOrEmpty(OutputFileName as string))
                try { System.Diagnostics.Process.Start("lp", "-d \"" + app.ActivePrinter + "\" \"" + file + "\"").WaitForExit(10000); } catch (Exception) { }
        }
        public void PrintOut(object Background, object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
            => PrintOut(ref Background, ref Append, ref Range, ref OutputFileName, ref From, ref To, ref Item, ref Copies, ref Pages, ref PageType, ref PrintToFile, ref Collate, ref ActivePrinterMacGX, ref ManualDuplexPrint, ref PrintZoomColumn, ref PrintZoomRow, ref PrintZoomPaperWidth, ref PrintZoomPaperHeight);
        public void PrintOut() { object m = Type.Missing; PrintOut(ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m); }
        /// <summary>Host side: where the last PrintOut went.</summary>
        public string LastPrintFile { get; private set; }
        public override string ToString() => Name;
    }

    public class Window
    {
        internal Window(Document doc) { Document = doc; }
        public Document Document { get; }
        public string Caption { get => caption ?? Document.Name + " - Word"; set => caption = value; }
        string caption;
        /// <summary>
        /// A new Pane, View and Zoom come back on each call, so a Zoom.Percentage set through them
        /// is lost, unlike Word, where the window keeps its zoom.
        /// </summary>
        public Pane ActivePane => new Pane();
        public WdWindowState WindowState { get; set; }
        public void Activate() => Document.Activate();
    }
    public class Pane { public int Index => 1; public View View { get; } = new View(); }
    public class View { public Zoom Zoom { get; } = new Zoom(); }
    public class Zoom { public int Percentage { get; set; } = 100; }

    public class Characters { public int Count { get; internal set; } }
    /// <summary>
    /// This is always 0 because shapes are neither loaded nor added, unlike Word, which counts the
    /// document's shapes.
    /// </summary>
    public class Shapes { public int Count => 0; }
    public class WebOptions
    {
        public MsoEncoding Encoding { get; set; } = MsoEncoding.msoEncodingWestern;
        public bool AllowPNG { get; set; }
    }
    public class PageSetup
    {
        public WdOrientation Orientation { get; set; }
        public WdPaperTray FirstPageTray { get; set; }
        public WdPaperTray OtherPagesTray { get; set; }
        public int DifferentFirstPageHeaderFooter { get; set; }
    }

    public class Sections : IEnumerable
    {
        readonly Section only;
        internal Sections(Document doc) { only = new Section(doc); }
        /// <summary>
        /// There is always exactly one section and any index but 1 throws, whereas a Word document
        /// can have several sections.
        /// </summary>
        public int Count => 1;
        public Section this[int Index] => Index == 1 ? only : throw new ArgumentOutOfRangeException(nameof(Index));
        public Section First => only;
        public IEnumerator GetEnumerator() { yield return only; }
    }

    public class Section
    {
        internal Section(Document doc) { Headers = new HeadersFooters(doc, true); Footers = new HeadersFooters(doc, false); }
        public HeadersFooters Headers { get; }
        public HeadersFooters Footers { get; }
        public int Index => 1;
    }

    public class HeadersFooters : IEnumerable
    {
        readonly Document doc; readonly bool header;
        internal HeadersFooters(Document doc, bool header) { this.doc = doc; this.header = header; }
        internal static WdStoryType StoryOf(bool header, WdHeaderFooterIndex i) =>
            i == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? (header ? WdStoryType.wdFirstPageHeaderStory : WdStoryType.wdFirstPageFooterStory)
            : i == WdHeaderFooterIndex.wdHeaderFooterEvenPages ? (header ? WdStoryType.wdEvenPagesHeaderStory : WdStoryType.wdEvenPagesFooterStory)
            : (header ? WdStoryType.wdPrimaryHeaderStory : WdStoryType.wdPrimaryFooterStory);
        public HeaderFooter this[WdHeaderFooterIndex Index] => new HeaderFooter(doc.Story(StoryOf(header, Index)), header, Index);
        public int Count => 3;
        public IEnumerator GetEnumerator() { foreach (WdHeaderFooterIndex i in Enum.GetValues(typeof(WdHeaderFooterIndex))) yield return this[i]; }
    }

    public class HeaderFooter
    {
        readonly Story story;
        internal HeaderFooter(Story story, bool isHeader, WdHeaderFooterIndex index) { this.story = story; IsHeader = isHeader; Index = index; }
        public bool IsHeader { get; }
        public WdHeaderFooterIndex Index { get; }
        /// <summary>
        /// This is true only when the story has text, whereas Word reports Exists as true for the
        /// primary header and footer in every case.
        /// </summary>
        public bool Exists => story.text.Length > 0;
        public Range Range => new Range(story, 0, story.text.Length);
    }

    public class StoryRanges : IEnumerable
    {
        readonly List<Range> list;
        internal StoryRanges(List<Range> list) { this.list = list; }
        public int Count => list.Count;
        public Range this[WdStoryType Index] => list.FirstOrDefault(r => r.StoryType == Index);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Range
    {
        internal readonly Story story;
        internal int start, end;
        /// <summary>
        /// start and end stay fixed when text before them changes, unlike Word, whose Range objects
        /// shift with edits; bookmarks hold such ranges, so they stay fixed too.
        /// </summary>
        internal Range(Story story, int start, int end) { this.story = story; this.start = start; this.end = end; }
        /// <summary>
        /// A Start set past End leaves End where it is, whereas Word moves End up to the new Start.
        /// </summary>
        public int Start { get => start; set => start = Math.Max(0, Math.Min(value, story.text.Length)); }
        public int End { get => end; set => end = Math.Max(start, Math.Min(value, story.text.Length)); }
        public WdStoryType StoryType => story.type;
        public Document Document => story.doc;
        public Application Application => story.doc.Application;
        public string Text
        {
            get => story.text.ToString(start, Math.Min(end, story.text.Length) - start);
            set { story.doc?.Snapshot(); story.Replace(start, end, value); end = start + (value ?? "").Length; }
        }
        public Fields Fields => new Fields(story, story.fields.Where(f => f.start >= start && f.start + f.length <= end).ToList());
        public Bookmarks Bookmarks => story.doc.Bookmarks;
        /// <summary>The next story of the same kind: one section here, so none.</summary>
        public Range NextStoryRange => null;
        public Tables Tables => new Tables();
        public Find Find => new Find(this);
        public void Select() => Application.Selection.SetRange(story, start, end);
        public void Copy() => Application.clipboard = Text;
        public void Paste() { Text = Application.clipboard ?? ""; }
        public void InsertAfter(string Text) { story.doc?.Snapshot(); story.Replace(end, end, Text); end += Text.Length; }
        public void InsertBefore(string Text) { story.doc?.Snapshot(); story.Replace(start, start, Text); end += Text.Length; }
        public void Delete() => Text = "";
        /// <summary>Inserts the text of a WordprocessingML / flat OPC document in place of the range.</summary>
        public void InsertXML(string XML, ref object Transform) => Text = DocFile.TextOfXml(XML);
        public void InsertXML(string XML) { object m = null; InsertXML(XML, ref m); }
        /// <summary>The range as a flat OPC (WordprocessingML) package.</summary>
        public string get_XML(bool DataOnly = false) => DocFile.FlatOpc(Text, story.fields.Where(f => f.start >= start && f.start + f.length <= end).Select(f => Tuple.Create(f.start - start, f.length, f.code)).ToList());
        public string XML => get_XML(false);
        /// <summary>Inserts another document's main text at the range.</summary>
        public void InsertFile(string FileName, ref object Range, ref object ConfirmConversions, ref object Link, ref object Attachment)
        {
            var tmp = new Document(Application);
            DocFile.Load(tmp, FileName);
            int at = start;
            Text = tmp.main.text.ToString();
            foreach (var f in tmp.main.fields) { story.fields.Add(new Field(story) { start = at + f.start, length = f.length, code = f.code, type = f.type }); }
        }
        public void InsertFile(string FileName) { object m = Type.Missing; InsertFile(FileName, ref m, ref m, ref m, ref m); }
    }

    public class Tables : IEnumerable
    {
        public int Count => 0;
        public IEnumerator GetEnumerator() { yield break; }
    }

    public class Selection
    {
        readonly Application app;
        Story story;
        internal Selection(Application app) { this.app = app; }
        internal void SetRange(Story s, int start, int end) { story = s; Start = start; End = end; }
        Story Current => story ?? app.ActiveDocument.main;
        public int Start { get; set; }
        public int End { get; set; }
        public Range Range => new Range(Current, Math.Min(Start, Current.text.Length), Math.Min(End, Current.text.Length));
        public string Text { get => Range.Text; set => Range.Text = value; }
        public Document Document => Current.doc;
        public Find Find => new Find(Range);
        public void SetRange(int Start, int End) { story = Current; this.Start = Start; this.End = End; }
        /// <summary>Replaces the selection (a selected field goes with it) and leaves the cursor after the text.</summary>
        public void TypeText(string Text)
        {
            var r = Range;
            r.Text = Text;
            Start = End = r.Start + (Text ?? "").Length;
        }
        public void TypeParagraph() => TypeText("\r");
        /// <summary>Turns the tab-separated lines of the selection into a table: kept as tab/paragraph text here.</summary>
        public Table ConvertToTableOld(ref object Separator, ref object NumRows, ref object NumColumns, ref object InitialColumnWidth,
            ref object Format, ref object ApplyBorders, ref object ApplyShading, ref object ApplyFont, ref object ApplyColor,
            ref object ApplyHeadingRows, ref object ApplyLastRow, ref object ApplyFirstColumn, ref object ApplyLastColumn, ref object AutoFit)
        {
            // The selection's text is left as it is and only the counts come back, whereas Word
            // replaces the text with a real table; Range.Tables here never lists one.
            var rows = Text.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
            return new Table { Rows = rows.Length, Columns = rows.Length == 0 ? 0 : rows.Max(r => r.Split('\t').Length) };
        }
    }

    public class Table { public int Rows { get; internal set; } public int Columns { get; internal set; } }

    public class Find
    {
        readonly Range range;
        internal Find(Range range) { this.range = range; }
        public string Text { get; set; }
        public Replacement Replacement { get; } = new Replacement();
        public bool MatchCase { get; set; }
        public bool Found { get; private set; }
        public void ClearFormatting() { }
        /// <summary>Finds FindText in the range; with wdReplaceAll/One replaces it by ReplaceWith.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            // MatchWholeWord, MatchWildcards, Forward, Wrap and Format are ignored, so the search
            // is always a plain forward substring search inside the range, unlike Word, which
            // honours these options.
            string what = FindText as string ?? Text;
            if (string.IsNullOrEmpty(what)) return Found = false;
            string with = ReplaceWith as string ?? Replacement.Text ?? "";
            var cmp = MatchCase is bool mc && mc || this.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var mode = Replace == null || Replace == Type.Missing ? WdReplace.wdReplaceNone : (WdReplace)Convert.ToInt32(Replace);
            Found = false;
            int pos = range.Start;
            while (true)
            {
                string t = range.story.text.ToString();
                int i = t.IndexOf(what, pos, Math.Max(0, range.End - pos), cmp);
                if (i < 0) break;
                Found = true;
                if (mode == WdReplace.wdReplaceNone) { range.start = i; range.end = i + what.Length; break; }
                new Range(range.story, i, i + what.Length).Text = with;
                range.end += with.Length - what.Length;
                pos = i + with.Length;
                if (mode == WdReplace.wdReplaceOne) break;
            }
            return Found;
        }
        public bool Execute(object FindText = null, object ReplaceWith = null, object Replace = null)
        {
            object f = FindText, r = ReplaceWith, rp = Replace, m = Type.Missing;
            return Execute(ref f, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref r, ref rp, ref m, ref m, ref m, ref m);
        }
    }
    public class Replacement { public string Text { get; set; } public void ClearFormatting() { } }

    public class Fields : IEnumerable
    {
        readonly Story story; readonly List<Field> list;
        internal Fields(Story story, List<Field> list) { this.story = story; this.list = list; }
        public int Count => list.Count;
        public Field this[int Index] => list[Index - 1];
        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
        {
            var t = Type == null || Type == System.Type.Missing ? WdFieldType.wdFieldEmpty : (WdFieldType)Convert.ToInt32(Type);
            string code = Text as string ?? "";
            Range.Text = "";
            // Only merge fields get a visible result; other field types start with an empty result
            // that Update never fills, whereas Word computes it.
            var f = story.AddField(Range.Start, " " + code.Trim() + " ", t, t == WdFieldType.wdFieldMergeField ? "«" + code.Trim() + "»" : "");
            list.Add(f);
            return f;
        }
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Field
    {
        internal readonly Story story;
        internal int start, length;
        internal string code;
        internal WdFieldType type;
        internal Field(Story story) { this.story = story; }
        public WdFieldType Type => type;
        /// <summary>The field code, such as " MERGEFIELD Name ".</summary>
        public Range Code { get { var s = new Story(null, WdStoryType.wdMainTextStory); s.text.Append(code); return new Range(s, 0, code.Length); } }
        public Range Result => new Range(story, start, start + length);
        public Application Application => story.doc.Application;
        /// <summary>Selects the field so that typing replaces it.</summary>
        public void Select() => Application.Selection.SetRange(story, start, start + length);
        public void Delete() => story.Replace(start, start + length, "");
        /// <summary>
        /// This returns true without recomputing the result, whereas Word re-evaluates the field
        /// code.
        /// </summary>
        public bool Update() => true;
    }

    public class MailMerge
    {
        readonly Document doc;
        internal MailMerge(Document doc) { this.doc = doc; }
        public WdMailMergeMainDocType MainDocumentType { get; set; } = WdMailMergeMainDocType.wdNotAMergeDocument;
        public MailMergeFields Fields => new MailMergeFields(doc);
    }

    /// <summary>The merge fields of the main text.</summary>
    public class MailMergeFields : IEnumerable
    {
        readonly Document doc;
        internal MailMergeFields(Document doc) { this.doc = doc; }
        List<Field> Merge => doc.main.fields.Where(f => f.type == WdFieldType.wdFieldMergeField || f.type == WdFieldType.wdFieldNext).ToList();
        public int Count => Merge.Count;
        public MailMergeField this[int Index] => new MailMergeField(Merge[Index - 1]);
        /// <summary>Inserts a MERGEFIELD at the range, shown as «Name» as Word does.</summary>
        public MailMergeField Add(Range Range, string Name)
        {
            doc.Snapshot();
            Range.story.Replace(Range.Start, Range.End, "");
            return new MailMergeField(Range.story.AddField(Range.Start, " MERGEFIELD " + Name + " ", WdFieldType.wdFieldMergeField, "«" + Name + "»"));
        }
        public IEnumerator GetEnumerator() => Merge.Select(f => new MailMergeField(f)).ToList().GetEnumerator();
    }

    public class MailMergeField
    {
        readonly Field target;
        internal MailMergeField(Field field) { target = field; }
        public Range Code => target.Code;
        public WdFieldType Type => target.Type;
        public Application Application => target.Application;
        public void Select() => target.Select();
        public void Delete() => target.Delete();
    }

    public class Bookmarks : IEnumerable
    {
        readonly Dictionary<string, Range> map = new Dictionary<string, Range>(StringComparer.OrdinalIgnoreCase);
        public int Count => map.Count;
        public Bookmark this[object Index] => map.TryGetValue(Convert.ToString(Index), out var r) ? new Bookmark(Convert.ToString(Index), r) : throw new ArgumentException("The requested member of the collection does not exist.");
        public bool Exists(string Name) => map.ContainsKey(Name);
        /// <summary>
        /// Names are not checked, so spaces or a leading digit are accepted, where Word rejects
        /// such bookmark names.
        /// </summary>
        public Bookmark Add(string Name, ref object Range) { var r = (Range)Range; map[Name] = r; return new Bookmark(Name, r); }
        public IEnumerator GetEnumerator() => map.Select(kv => new Bookmark(kv.Key, kv.Value)).ToList().GetEnumerator();
    }
    public class Bookmark
    {
        internal Bookmark(string name, Range range) { Name = name; Range = range; }
        public string Name { get; }
        public Range Range { get; }
    }

    /// <summary>Reading and writing the document files.</summary>
    static class DocFile
    {
        const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        static readonly Regex MergeCode = new Regex("^\\s*MERGEFIELD\\s+\"?([^\\s\"\\\\]+)", RegexOptions.IgnoreCase);

        public static void Load(Document doc, string path)
        {
            byte[] head = new byte[5];
            using (var fs = File.OpenRead(path)) fs.Read(head, 0, 5);
            if (head[0] == 'P' && head[1] == 'K') LoadPackage(doc, path);
            else
            {
                string text = File.ReadAllText(path);
                if (text.StartsWith("{\\rtf")) doc.main.Replace(0, 0, Rtf(text));
                else if (text.TrimStart().StartsWith("<")) LoadXml(doc, text);
                else doc.main.Replace(0, 0, text.Replace("\r\n", "\r").Replace('\n', '\r'));
            }
        }

        static void LoadPackage(Document doc, string path)
        {
            using (var pkg = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                var part = pkg.MainDocumentPart;
                ReadParts(doc.main, XDocument.Load(part.GetStream()));
                // Every header part is appended to the primary header story and every footer part
                // to the primary footer story, whereas Word keeps first-page and even-page headers
                // and footers apart.
                foreach (var h in part.HeaderParts) ReadParts(doc.Story(WdStoryType.wdPrimaryHeaderStory), XDocument.Load(h.GetStream()));
                foreach (var f in part.FooterParts) ReadParts(doc.Story(WdStoryType.wdPrimaryFooterStory), XDocument.Load(f.GetStream()));
                var custom = pkg.CustomFilePropertiesPart;
                if (custom != null)
                    foreach (var p in XDocument.Load(custom.GetStream()).Root.Elements())
                        ((DocumentProperties)doc.CustomDocumentProperties).Add((string)p.Attribute("name"), false, MsoDocProperties.msoPropertyTypeString, p.Elements().FirstOrDefault()?.Value);
            }
        }

        static void LoadXml(Document doc, string xml)
        {
            var x = XDocument.Parse(xml);
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
            var parts = x.Root.Name == pkg + "package" ? x.Root.Elements(pkg + "part").ToList() : null;
            if (parts == null) { ReadParts(doc.main, x); return; }
            foreach (var p in parts)
            {
                string name = (string)p.Attribute(pkg + "name") ?? "";
                var data = p.Element(pkg + "xmlData")?.Elements().FirstOrDefault();
                if (data == null) continue;
                if (name.EndsWith("/document.xml")) ReadParts(doc.main, new XDocument(data));
                else if (name.Contains("/header")) ReadParts(doc.Story(WdStoryType.wdPrimaryHeaderStory), new XDocument(data));
                else if (name.Contains("/footer")) ReadParts(doc.Story(WdStoryType.wdPrimaryFooterStory), new XDocument(data));
            }
        }

        /// <summary>Paragraph text and fields (simple and complex) of a WordprocessingML part.</summary>
        static void ReadParts(Story story, XDocument x)
        {
            XNamespace w = W;
            bool first = story.text.Length == 0;
            foreach (var p in x.Descendants(w + "p"))
            {
                if (!first) story.Replace(story.text.Length, story.text.Length, "\r");
                first = false;
                string code = null; int depth = 0; var result = new StringBuilder(); bool inResult = false;
                foreach (var e in p.Descendants())
                {
                    if (e.Name == w + "fldSimple")
                    {
                        string c = (string)e.Attribute(w + "instr");
                        string r = string.Concat(e.Descendants(w + "t").Select(t => t.Value));
                        AddField(story, c, r);
                    }
                    else if (e.Name == w + "fldChar")
                    {
                        string kind = (string)e.Attribute(w + "fldCharType");
                        if (kind == "begin") { depth++; code = ""; result.Clear(); inResult = false; }
                        else if (kind == "separate") inResult = true;
                        else if (kind == "end") { depth--; AddField(story, code, result.ToString()); code = null; inResult = false; }
                    }
                    else if (e.Name == w + "instrText" && code != null) code += e.Value;
                    else if (e.Name == w + "t" && !e.Ancestors(w + "fldSimple").Any())
                    {
                        if (code != null) { if (inResult) result.Append(e.Value); }
                        else story.Replace(story.text.Length, story.text.Length, e.Value);
                    }
                    else if (e.Name == w + "tab" && code == null) story.Replace(story.text.Length, story.text.Length, "\t");
                }
            }
        }

        static void AddField(Story story, string code, string result)
        {
            code = code ?? "";
            var m = MergeCode.Match(code);
            var type = m.Success ? WdFieldType.wdFieldMergeField : code.Trim().StartsWith("NEXT", StringComparison.OrdinalIgnoreCase) ? WdFieldType.wdFieldNext : WdFieldType.wdFieldEmpty;
            story.AddField(story.text.Length, code, type, result);
        }

        public static string TextOfXml(string xml)
        {
            var d = new Document(new Application());
            LoadXml(d, xml);
            return d.main.text.ToString();
        }

        static XElement Body(string text, IList<Tuple<int, int, string>> fields)
        {
            XNamespace w = W;
            var body = new XElement(w + "body");
            int pos = 0;
            foreach (var para in text.Split('\r'))
            {
                var p = new XElement(w + "p");
                int end = pos + para.Length, at = pos;
                foreach (var f in fields.Where(f => f.Item1 >= pos && f.Item1 + f.Item2 <= end).OrderBy(f => f.Item1))
                {
                    if (f.Item1 > at) p.Add(Run(text.Substring(at, f.Item1 - at)));
                    p.Add(new XElement(w + "fldSimple", new XAttribute(w + "instr", f.Item3), Run(text.Substring(f.Item1, f.Item2))));
                    at = f.Item1 + f.Item2;
                }
                if (end > at) p.Add(Run(text.Substring(at, end - at)));
                body.Add(p);
                pos = end + 1;
            }
            return body;
        }
        static XElement Run(string t) { XNamespace w = W; return new XElement(w + "r", new XElement(w + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), t)); }
        static List<Tuple<int, int, string>> FieldsOf(Story s) => s.fields.Select(f => Tuple.Create(f.start, f.length, f.code)).ToList();

        public static string FlatOpc(string text, IList<Tuple<int, int, string>> fields)
        {
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
            XNamespace w = W;
            var docx = new XElement(w + "document", new XAttribute(XNamespace.Xmlns + "w", W), Body(text, fields));
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement(pkg + "package", new XAttribute(XNamespace.Xmlns + "pkg", pkg.NamespaceName),
                    new XElement(pkg + "part", new XAttribute(pkg + "name", "/word/document.xml"), new XAttribute(pkg + "contentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"),
                        new XElement(pkg + "xmlData", docx)))).ToString();
        }

        public static void Save(Document doc, string path, WdSaveFormat? format)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            var f = format ?? (ext == ".rtf" ? WdSaveFormat.wdFormatRTF : ext == ".txt" ? WdSaveFormat.wdFormatText : ext == ".htm" || ext == ".html" ? WdSaveFormat.wdFormatFilteredHTML
                : ext == ".pdf" ? WdSaveFormat.wdFormatPDF : ext == ".xml" ? WdSaveFormat.wdFormatFlatXML : WdSaveFormat.wdFormatXMLDocument);
            string text = doc.main.text.ToString();
            switch (f)
            {
                case WdSaveFormat.wdFormatText: File.WriteAllText(path, text.Replace("\r", "\r\n")); break;
                case WdSaveFormat.wdFormatRTF:
                    File.WriteAllText(path, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Calibri;}}\\f0 " + string.Concat(text.Select(c => c == '\r' ? "\\par\r\n" : c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (int)c + "?" : c.ToString())) + "}");
                    break;
                case WdSaveFormat.wdFormatHTML:
                case WdSaveFormat.wdFormatFilteredHTML:
                case WdSaveFormat.wdFormatWebArchive:
                    File.WriteAllText(path, "<html><head><meta charset=\"utf-8\"></head><body>" + string.Concat(text.Split('\r').Select(p => "<p>" + System.Net.WebUtility.HtmlEncode(p) + "</p>")) + "</body></html>", Encoding.UTF8);
                    break;
                case WdSaveFormat.wdFormatPDF: File.WriteAllBytes(path, Pdf(text)); break;
                case WdSaveFormat.wdFormatFlatXML:
                case WdSaveFormat.wdFormatXML: File.WriteAllText(path, FlatOpc(text, FieldsOf(doc.main))); break;
                default: SavePackage(doc, path, f == WdSaveFormat.wdFormatTemplate || f == WdSaveFormat.wdFormatXMLTemplate || ext == ".dotx"); break;
            }
        }

        static void SavePackage(Document doc, string path, bool template)
        {
            using (var pkg = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(path, template ? DocumentFormat.OpenXml.WordprocessingDocumentType.Template : DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                XNamespace w = W;
                XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                var main = pkg.AddMainDocumentPart();
                var sect = new XElement(w + "sectPr");
                var parts = new List<Tuple<WdStoryType, string, string>>();
                foreach (var s in doc.stories.Values.Where(s => s.type != WdStoryType.wdMainTextStory && s.text.Length > 0))
                {
                    bool header = s.type == WdStoryType.wdPrimaryHeaderStory || s.type == WdStoryType.wdFirstPageHeaderStory || s.type == WdStoryType.wdEvenPagesHeaderStory;
                    var root = new XElement(w + (header ? "hdr" : "ftr"), new XAttribute(XNamespace.Xmlns + "w", W), Body(s.text.ToString(), FieldsOf(s)).Elements());
                    DocumentFormat.OpenXml.Packaging.OpenXmlPart part = header ? (DocumentFormat.OpenXml.Packaging.OpenXmlPart)main.AddNewPart<DocumentFormat.OpenXml.Packaging.HeaderPart>() : main.AddNewPart<DocumentFormat.OpenXml.Packaging.FooterPart>();
                    using (var st = part.GetStream(FileMode.Create)) new XDocument(root).Save(st);
                    string kind = s.type == WdStoryType.wdFirstPageHeaderStory || s.type == WdStoryType.wdFirstPageFooterStory ? "first" : s.type == WdStoryType.wdEvenPagesHeaderStory || s.type == WdStoryType.wdEvenPagesFooterStory ? "even" : "default";
                    sect.Add(new XElement(w + (header ? "headerReference" : "footerReference"), new XAttribute(w + "type", kind), new XAttribute(r + "id", main.GetIdOfPart(part))));
                }
                var body = Body(doc.main.text.ToString(), FieldsOf(doc.main));
                body.Add(sect);
                var document = new XElement(w + "document", new XAttribute(XNamespace.Xmlns + "w", W), new XAttribute(XNamespace.Xmlns + "r", r.NamespaceName), body);
                using (var st = main.GetStream(FileMode.Create)) new XDocument(document).Save(st);
                var props = (DocumentProperties)doc.CustomDocumentProperties;
                if (props.Count > 0)
                {
                    XNamespace cp = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
                    XNamespace vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
                    var custom = pkg.AddCustomFilePropertiesPart();
                    int pid = 2;
                    var root = new XElement(cp + "Properties", new XAttribute(XNamespace.Xmlns + "vt", vt.NamespaceName),
                        props.Cast<DocumentProperty>().Select(p => new XElement(cp + "property", new XAttribute("fmtid", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"), new XAttribute("pid", pid++), new XAttribute("name", p.Name), new XElement(vt + "lpwstr", Convert.ToString(p.Value)))));
                    using (var st = custom.GetStream(FileMode.Create)) new XDocument(root).Save(st);
                }
            }
        }

        static string Rtf(string rtf)
        {
            string s = Regex.Replace(rtf, "\\{\\\\(fonttbl|colortbl|stylesheet|info|\\*)[^{}]*(\\{[^{}]*\\}[^{}]*)*\\}", "");
            s = Regex.Replace(s, "\\\\par[d]?\\b ?", "\r");
            s = Regex.Replace(s, "\\\\u(-?\\d+)\\??", m => ((char)(int.Parse(m.Groups[1].Value) & 0xFFFF)).ToString());
            s = Regex.Replace(s, "\\\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            s = Regex.Replace(s, "\\\\[a-zA-Z]+-?\\d* ?", "");
            s = s.Replace("\\{", "\u0001").Replace("\\}", "\u0002").Replace("{", "").Replace("}", "").Replace("\u0001", "{").Replace("\u0002", "}").Replace("\\\\", "\\");
            return s.Replace("\r\n", "").Replace("\n", "").Trim();
        }

        /// <summary>A one-page PDF with the text in Helvetica (no renderer here; the text is what counts).</summary>
        static byte[] Pdf(string text)
        {
            // Only the first 50 paragraphs go into the PDF, without line wrapping, on a single
            // page, whereas Word lays the whole document out across as many pages as it needs.
            var lines = text.Split('\r').Take(50).Select(l => l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)"));
            string content = "BT /F1 11 Tf 50 790 Td 14 TL " + string.Concat(lines.Select(l => "(" + l + ") Tj T* ")) + "ET";
            var objs = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + Encoding.GetEncoding(28591).GetByteCount(content) + " >>\nstream\n" + content + "\nendstream",
            };
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++) { offsets.Add(sb.Length); sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = sb.Length;
            sb.Append("xref\n0 ").Append(objs.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objs.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(28591).GetBytes(sb.ToString());
        }
    }
}
