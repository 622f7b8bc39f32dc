// Stand-in for the paid Aspose.Words library: the document (a .docx package held in memory by
// the served DocumentFormat.OpenXml package) and its builder. Saving writes .docx through
// OpenXML; HTML, MHTML, plain text and a plain RTF are written here. What no served package
// does gets a plain stand-in: binary .doc is written as .docx content, PDF as a text-only PDF,
// printing does nothing, and RTF/HTML input is read as text.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace Aspose.Words
{
    public class Document : CompositeNode
    {
        private MemoryStream _stream;
        internal WordprocessingDocument Package;

        public Document() : base(null, null)
        {
            Doc = this;
            CreateBlank();
        }

        public Document(string fileName) : this(fileName, new LoadOptions()) { }

        public Document(string fileName, LoadOptions loadOptions) : base(null, null)
        {
            Doc = this;
            Load(File.ReadAllBytes(fileName), loadOptions);
        }

        public Document(Stream stream, LoadOptions loadOptions) : base(null, null)
        {
            Doc = this;
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            Load(ms.ToArray(), loadOptions);
        }

        private void CreateBlank()
        {
            _stream = new MemoryStream();
            Package = WordprocessingDocument.Create(_stream, WordprocessingDocumentType.Document);
            MainDocumentPart main = Package.AddMainDocumentPart();
            main.Document = new W.Document(new W.Body(new W.Paragraph(),
                new W.SectionProperties(new W.PageSize { Width = 12240U, Height = 15840U },
                    new W.PageMargin { Top = 1440, Bottom = 1440, Left = 1440U, Right = 1440U, Header = 720U, Footer = 720U, Gutter = 0U })));
            main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings();
            El = main.Document.Body;
        }

        private void Load(byte[] data, LoadOptions options)
        {
            LoadFormat format = options.LoadFormat == LoadFormat.Auto ? FileFormatUtil.Detect(data).LoadFormat : options.LoadFormat;
            Encoding enc = options.Encoding ?? Encoding.UTF8;
            switch (format)
            {
                case LoadFormat.Docx: case LoadFormat.Docm: case LoadFormat.Dotx: case LoadFormat.Dotm:
                case LoadFormat.Doc: case LoadFormat.Dot:
                    // Binary .doc and .dot files are not ZIP packages, so they fail this check and
                    // throw FileCorruptedException in this stub; Aspose.Words reads the binary
                    // format, while here only OpenXML content under those extensions loads.
                    if (data.Length < 2 || data[0] != 'P' || data[1] != 'K')
                        throw new FileCorruptedException("The document appears to be corrupted and cannot be loaded.", null);
                    try
                    {
                        _stream = new MemoryStream();
                        _stream.Write(data, 0, data.Length);
                        _stream.Position = 0;
                        Package = WordprocessingDocument.Open(_stream, true);
                        El = Package.MainDocumentPart.Document.Body;
                    }
                    catch (Exception e) when (!(e is FileCorruptedException))
                    {
                        throw new FileCorruptedException("The document appears to be corrupted and cannot be loaded.", e);
                    }
                    if (Main.DocumentSettingsPart == null) Main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings();
                    break;
                case LoadFormat.Html:
                    CreateBlank();
                    new DocumentBuilder(this).InsertHtml(enc.GetString(data));
                    break;
                case LoadFormat.Mhtml:
                    CreateBlank();
                    string mime = enc.GetString(data);
                    int start = mime.IndexOf("<html", StringComparison.OrdinalIgnoreCase);
                    int end = mime.LastIndexOf("</html>", StringComparison.OrdinalIgnoreCase);
                    if (start >= 0) new DocumentBuilder(this).InsertHtml(end > start ? mime.Substring(start, end - start + 7) : mime.Substring(start));
                    break;
                case LoadFormat.Rtf:
                    CreateBlank();
                    WriteLines(RtfToText(Encoding.Default.GetString(data)));
                    break;
                default:
                    CreateBlank();
                    WriteLines(enc.GetString(data).TrimStart('\uFEFF'));
                    break;
            }
        }

        private void WriteLines(string text)
        {
            DocumentBuilder b = new DocumentBuilder(this);
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++) { if (i > 0) b.Writeln(); b.Write(lines[i]); }
        }

        private static string RtfToText(string rtf)
        {
            string s = Regex.Replace(rtf, @"\{\\\*[^{}]*\}|\{\\fonttbl[^}]*\}+|\{\\colortbl[^}]*\}", string.Empty);
            s = Regex.Replace(s, @"\\par[d]?\b ?", "\n");
            s = Regex.Replace(s, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            s = Regex.Replace(s, @"\\[a-zA-Z]+-?\d* ?", string.Empty);
            return s.Replace("{", string.Empty).Replace("}", string.Empty).Trim('\r', '\n');
        }

        internal readonly System.Runtime.CompilerServices.ConditionalWeakTable<OpenXmlElement, Node> Wrappers = new System.Runtime.CompilerServices.ConditionalWeakTable<OpenXmlElement, Node>();

        internal MainDocumentPart Main { get { return Package.MainDocumentPart; } }
        internal W.Body Body { get { return Main.Document.Body; } }
        internal W.Settings Settings
        {
            get { DocumentSettingsPart p = Main.DocumentSettingsPart ?? Main.AddNewPart<DocumentSettingsPart>(); if (p.Settings == null) p.Settings = new W.Settings(); return p.Settings; }
        }

        internal IEnumerable<OpenXmlElement> StoryRoots()
        {
            return new OpenXmlElement[] { Body }.Concat(FirstSection.HeadersFooters.List().Select(h => h.El));
        }

        internal override IEnumerable<OpenXmlElement> Roots() { return StoryRoots(); }

        /// <summary>Brings an element from another package in: pictures it shows are copied over.</summary>
        internal OpenXmlElement Adopt(OpenXmlElement el)
        {
            foreach (DocumentFormat.OpenXml.Drawing.Blip blip in el.Descendants<DocumentFormat.OpenXml.Drawing.Blip>())
            {
                ImagePart src = blip.Embed == null ? null : FindImage(blip.Embed);
                if (src == null || Main.Parts.Any(p => p.OpenXmlPart == src)) continue;
                ImagePart copy = Main.AddImagePart(src.ContentType);
                using (Stream s = src.GetStream()) copy.FeedData(s);
                blip.Embed = Main.GetIdOfPart(copy);
            }
            if (_lastImport != null)
                foreach (W.Hyperlink link in el.Descendants<W.Hyperlink>().Concat(el is W.Hyperlink ? new[] { (W.Hyperlink)el } : new W.Hyperlink[0]))
                {
                    HyperlinkRelationship rel = link.Id == null ? null : _lastImport.Main.HyperlinkRelationships.FirstOrDefault(r => r.Id == link.Id);
                    if (rel != null) link.Id = Main.AddHyperlinkRelationship(rel.Uri, rel.IsExternal).Id;
                }
            return el;
        }

        private ImagePart FindImage(string id) { return _lastImport != null ? _lastImport.Main.GetPartById(id) as ImagePart : null; }
        private Document _lastImport;

        public override NodeType NodeType { get { return NodeType.Document; } }
        public ViewOptions ViewOptions { get; } = new ViewOptions();
        public SectionCollection Sections { get { return new SectionCollection(this); } }
        public Section FirstSection { get { return new Section(this); } }
        public MailMerge MailMerge { get { return _mailMerge ?? (_mailMerge = new MailMerge(this)); } }
        private MailMerge _mailMerge;
        public Properties.CustomDocumentProperties CustomDocumentProperties { get { return new Properties.CustomDocumentProperties(this); } }

        /// <summary>Pages counted from explicit page and section breaks (no layout engine here).</summary>
        public int PageCount
        {
            get
            {
                return 1 + Body.Descendants<W.Break>().Count(b => b.Type != null && b.Type.Value == W.BreakValues.Page)
                    + Body.Descendants<W.ParagraphProperties>().Count(p => p.SectionProperties != null)
                    + Body.Descendants<W.ParagraphProperties>().Count(p => p.PageBreakBefore != null);
            }
        }

        /// <summary>
        /// importFormatMode is ignored in this stub: nothing is done with styles, and only pictures
        /// and hyperlink targets are carried over by Adopt; Aspose.Words uses the mode to resolve
        /// clashing styles.
        /// </summary>
        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            _lastImport = srcNode.Doc;
            OpenXmlElement copy = Adopt(srcNode.El.CloneNode(isImportChildren));
            _lastImport = null;
            if (srcNode is HeaderFooter) return new HeaderFooter(this, copy, ((HeaderFooter)srcNode).HeaderFooterType, null);
            return Wrap(this, copy);
        }

        /// <summary>
        /// The source's own section properties, headers and footers are dropped here: its body
        /// content lands before this document's final section properties, so it takes this
        /// document's page setup, and importFormatMode is ignored; Aspose.Words appends the source
        /// sections with their own setup.
        /// </summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            W.SectionProperties sp = FirstSection.SectPr;
            W.Paragraph brk = new W.Paragraph(new W.ParagraphProperties((W.SectionProperties)sp.CloneNode(true)));
            sp.InsertBeforeSelf(brk);
            _lastImport = srcDoc;
            foreach (OpenXmlElement e in srcDoc.Body.ChildElements.Where(c => !(c is W.SectionProperties)))
                sp.InsertBeforeSelf(Adopt(e.CloneNode(true)));
            _lastImport = null;
        }

        /// <summary>
        /// Empty body in this stub: no table widths are recalculated, whereas Aspose.Words updates
        /// the table layout here.
        /// </summary>
        public void UpdateTableLayout() { }

        /// <summary>Printer stand-in: there is no print spooler here; the call returns.</summary>
        public void Print(PrinterSettings printerSettings) { }

        /// <summary>
        /// The password is ignored here, so protection is set without any stored hash, unlike
        /// Aspose.Words, which stores a hash of the password.
        /// </summary>
        public void Protect(ProtectionType type, string password)
        {
            W.Settings s = Settings;
            foreach (W.DocumentProtection old in s.Elements<W.DocumentProtection>().ToList()) old.Remove();
            if (type == ProtectionType.NoProtection) return;
            W.DocumentProtectionValues edit = type == ProtectionType.AllowOnlyFormFields ? W.DocumentProtectionValues.Forms
                : type == ProtectionType.AllowOnlyComments ? W.DocumentProtectionValues.Comments
                : type == ProtectionType.AllowOnlyRevisions ? W.DocumentProtectionValues.TrackedChanges : W.DocumentProtectionValues.ReadOnly;
            s.PrependChild(new W.DocumentProtection { Edit = edit, Enforcement = true });
        }

        public ProtectionType ProtectionType
        {
            get
            {
                W.DocumentProtection p = Settings.GetFirstChild<W.DocumentProtection>();
                if (p == null || p.Edit == null) return ProtectionType.NoProtection;
                return p.Edit.Value == W.DocumentProtectionValues.Forms ? ProtectionType.AllowOnlyFormFields : p.Edit.Value == W.DocumentProtectionValues.Comments ? ProtectionType.AllowOnlyComments : p.Edit.Value == W.DocumentProtectionValues.TrackedChanges ? ProtectionType.AllowOnlyRevisions : ProtectionType.ReadOnly;
            }
        }

        public void Save(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            // Extensions not listed, such as .xps, .odt or .dotx, fall back to DOCX in this stub,
            // where Aspose.Words picks the format that matches the extension.
            SaveFormat f = ext == ".doc" ? SaveFormat.Doc : ext == ".rtf" ? SaveFormat.Rtf : ext == ".html" || ext == ".htm" ? SaveFormat.Html
                : ext == ".mht" || ext == ".mhtml" ? SaveFormat.Mhtml : ext == ".txt" ? SaveFormat.Text : ext == ".pdf" ? SaveFormat.Pdf : SaveFormat.Docx;
            Save(fileName, f);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            Save(fileName, SaveOptions.CreateSaveOptions(saveFormat));
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            if (saveOptions.SaveFormat == SaveFormat.Html)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
                string html = Exporter.Html(this, (HtmlSaveOptions)saveOptions, (name, data) => File.WriteAllBytes(Path.Combine(dir, Path.GetFileNameWithoutExtension(fileName) + name), data), Path.GetFileNameWithoutExtension(fileName));
                File.WriteAllText(fileName, html, Encoding.UTF8);
                return;
            }
            using (FileStream fs = File.Create(fileName)) Save(fs, saveOptions);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            Save(stream, SaveOptions.CreateSaveOptions(saveFormat));
        }

        private void Save(Stream stream, SaveOptions options)
        {
            byte[] bytes;
            switch (options.SaveFormat)
            {
                case SaveFormat.Text: bytes = Encoding.UTF8.GetBytes(Exporter.Text(this)); break;
                case SaveFormat.Rtf: bytes = Encoding.Default.GetBytes(Exporter.Rtf(this)); break;
                case SaveFormat.Html: bytes = Encoding.UTF8.GetBytes(Exporter.Html(this, (HtmlSaveOptions)options, null, "document")); break;
                case SaveFormat.Mhtml: bytes = Exporter.Mhtml(this, options as HtmlSaveOptions ?? new HtmlSaveOptions(SaveFormat.Mhtml)); break;
                // XPS gets the same text-only PDF bytes as PDF in this stub, unlike Aspose.Words,
                // which writes a real XPS package.
                case SaveFormat.Pdf: case SaveFormat.Xps: bytes = Exporter.Pdf(this); break;
                default:
                    Settings.RemoveAllChildren<W.View>();
                    Settings.PrependChild(new W.View { Val = ViewOptions.ViewType == ViewType.Normal ? W.ViewValues.Normal : ViewOptions.ViewType == ViewType.WebLayout ? W.ViewValues.Web : ViewOptions.ViewType == ViewType.Outline ? W.ViewValues.Outline : W.ViewValues.Print });
                    Package.Save();
                    bytes = SnapshotBytes();
                    break;
            }
            stream.Write(bytes, 0, bytes.Length);
        }

        private byte[] SnapshotBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (OpenXmlPackage copy = Package.Clone(ms)) { }
                return ms.ToArray();
            }
        }
    }
}
