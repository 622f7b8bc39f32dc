// Stand-in for the paid Aspose.Words library: its document object model (nodes, sections,
// headers/footers, tables, fields) laid over the WordprocessingML elements of the served
// DocumentFormat.OpenXml package. Each node wraps the OpenXML element it stands for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;

namespace Aspose.Words
{
    public abstract class Node
    {
        internal OpenXmlElement El;
        internal Document Doc;

        internal Node(Document doc, OpenXmlElement el) { Doc = doc; El = el; }

        public abstract NodeType NodeType { get; }
        public Document Document { get { return Doc; } }
        public Range Range { get { return new Range(this); } }

        public Node Clone(bool isCloneChildren)
        {
            return Wrap(Doc, El.CloneNode(isCloneChildren));
        }

        public virtual void Remove() { El.Remove(); }

        public string GetText() { return Range.Text; }

        /// <summary>One wrapper per element, so a node read twice is the same object.</summary>
        internal static Node Wrap(Document doc, OpenXmlElement el)
        {
            if (el == null) return null;
            Node node;
            if (doc != null && doc.Wrappers.TryGetValue(el, out node)) return node;
            node = Create(doc, el);
            if (doc != null) doc.Wrappers.Add(el, node);
            return node;
        }

        private static Node Create(Document doc, OpenXmlElement el)
        {
            if (el is W.Paragraph) return new Paragraph(doc, el);
            if (el is W.Table) return new Table(doc, el);
            if (el is W.TableRow) return new Row(doc, el);
            if (el is W.TableCell) return new Cell(doc, el);
            if (el is W.Body) return new Body(doc, el);
            if (el is W.SimpleField) return new FieldStart(doc, el);
            if (el is W.Run && el.GetFirstChild<W.FieldChar>() != null && el.GetFirstChild<W.FieldChar>().FieldCharType.Value == W.FieldCharValues.Begin) return new FieldStart(doc, el);
            if (el is W.Run) return new Run(doc, el);
            if (el is W.Header || el is W.Footer) return new HeaderFooter(doc, el, HeaderFooter.TypeOf(doc, el), null);
            return new OtherNode(doc, el);
        }

        internal static bool Is(OpenXmlElement el, NodeType type)
        {
            switch (type)
            {
                case NodeType.Any: return true;
                case NodeType.Paragraph: return el is W.Paragraph;
                case NodeType.Table: return el is W.Table;
                case NodeType.Row: return el is W.TableRow;
                case NodeType.Cell: return el is W.TableCell;
                case NodeType.Run: return el is W.Run && el.GetFirstChild<W.FieldChar>() == null && el.GetFirstChild<W.FieldCode>() == null;
                case NodeType.FieldStart: return el is W.SimpleField || (el is W.Run && el.GetFirstChild<W.FieldChar>() != null && el.GetFirstChild<W.FieldChar>().FieldCharType.Value == W.FieldCharValues.Begin);
                case NodeType.Shape: return el is W.Drawing || el is W.Picture;
                default: return false;
            }
        }
    }

    internal class OtherNode : Node
    {
        internal OtherNode(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Any; } }
    }

    public class CompositeNode : Node, IEnumerable
    {
        internal CompositeNode(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Any; } }

        public virtual NodeCollection ChildNodes
        {
            get { return new NodeCollection(El.ChildElements.Where(e => !(e is W.ParagraphProperties || e is W.TableProperties || e is W.TableRowProperties || e is W.TableCellProperties || e is W.TableGrid || e is W.SectionProperties)).Select(e => Wrap(Doc, e))); }
        }

        public virtual Node AppendChild(Node newChild)
        {
            if (newChild.El.Parent != null) newChild.El.Remove();
            OpenXmlElement last = El.LastChild;
            if (last is W.SectionProperties) last.InsertBeforeSelf(newChild.El); else El.AppendChild(newChild.El);
            return newChild;
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            IEnumerable<OpenXmlElement> els = isDeep ? Roots().SelectMany(r => r.Descendants()) : Roots().SelectMany(r => r.ChildElements);
            return new NodeCollection(els.Where(e => Is(e, nodeType)).Select(e => Wrap(Doc, e)));
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep, bool isLive)
        {
            // isLive is ignored: the collection is built once at the call and does not follow
            // later inserts or removals. Aspose.Words returns a live collection when isLive is
            // true.
            return GetChildNodes(nodeType, isDeep);
        }

        internal virtual IEnumerable<OpenXmlElement> Roots() { yield return El; }

        public IEnumerator GetEnumerator() { return ChildNodes.GetEnumerator(); }
    }

    public class NodeCollection : IEnumerable
    {
        private readonly List<Node> _nodes;
        internal NodeCollection(IEnumerable<Node> nodes) { _nodes = nodes.ToList(); }
        public int Count { get { return _nodes.Count; } }
        /// <summary>
        /// An index out of range throws here, a negative one too. Aspose.Words' NodeCollection
        /// counts negative indexes from the end, so -1 gives the last node.
        /// </summary>
        public Node this[int index] { get { return _nodes[index]; } }
        public IEnumerator GetEnumerator() { return _nodes.GetEnumerator(); }
    }

    public class Range
    {
        private readonly Node _node;
        internal Range(Node node) { _node = node; }

        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                Append(_node.El, sb);
                return sb.ToString();
            }
        }

        internal static void Append(OpenXmlElement el, StringBuilder sb)
        {
            if (el is W.Text) { sb.Append(el.InnerText); return; }
            if (el is W.TabChar) { sb.Append('\t'); return; }
            if (el is W.Break) { sb.Append(((W.Break)el).Type != null && ((W.Break)el).Type.Value == W.BreakValues.Page ? '\f' : '\v'); return; }
            // Field codes are left out of the text here. In Aspose.Words, GetText and Range.Text
            // include each field code between the field start, separator and end characters.
            if (el is W.FieldCode || el is W.ParagraphProperties || el is W.RunProperties) return;
            foreach (OpenXmlElement child in el.ChildElements) Append(child, sb);
            if (el is W.Paragraph) sb.Append('\r');
            if (el is W.TableCell || el is W.TableRow) sb.Append('\a');
        }
    }

    public class Body : CompositeNode
    {
        internal Body(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Body; } }

        /// <summary>Removes the body's content; the section's own settings stay.</summary>
        public override void Remove()
        {
            // Aspose.Words' Remove on a Body takes the Body node itself out of its section rather
            // than emptying it.
            foreach (OpenXmlElement child in El.ChildElements.Where(c => !(c is W.SectionProperties)).ToList()) child.Remove();
        }
    }

    public class Paragraph : CompositeNode
    {
        internal Paragraph(Document doc, OpenXmlElement el) : base(doc, el) { }
        public Paragraph(Document doc) : base(doc, new W.Paragraph()) { }
        public override NodeType NodeType { get { return NodeType.Paragraph; } }
        public bool IsInCell { get { return El.Ancestors<W.TableCell>().Any(); } }
        public NodeCollection Runs { get { return GetChildNodes(NodeType.Run, false); } }
    }

    public class Run : Node
    {
        internal Run(Document doc, OpenXmlElement el) : base(doc, el) { }
        public Run(Document doc, string text) : base(doc, new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve })) { }
        public override NodeType NodeType { get { return NodeType.Run; } }
        public string Text
        {
            // Only w:t elements count, so tabs and breaks in the run are missing from Text. The
            // setter leaves those elements in place ahead of the new text. In Aspose.Words a run's
            // tab is part of its Text, and setting Text replaces all of it.
            get { return string.Concat(El.Elements<W.Text>().Select(t => t.Text)); }
            set { foreach (W.Text t in El.Elements<W.Text>().ToList()) t.Remove(); El.AppendChild(new W.Text(value) { Space = SpaceProcessingModeValues.Preserve }); }
        }
        /// <summary>
        /// Each read gives a new Font that is tied to the run only for Size. Name, Bold and the
        /// other properties start empty instead of showing the run's formatting, and nothing set
        /// here changes the run or the next Font read. In Aspose.Words, Run.Font reads and writes
        /// the run's own formatting.
        /// </summary>
        public Font Font { get { return new Font((W.Run)El); } }
    }

    public class Font
    {
        private readonly W.Run _run;
        internal Font() { }
        internal Font(W.Run run) { _run = run; }

        private double _size = 12;
        public string Name { get; set; }
        public string NameFarEast { get; set; }
        public string NameAscii { get; set; }
        public int LocaleId { get; set; }
        public int LocaleIdFarEast { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public int Scaling { get; set; } = 100;
        public bool AllCaps { get; set; }
        public Style Style { get; set; }
        public Underline Underline { get; set; }
        public Color UnderlineColor { get; set; } = Color.Empty;
        public bool Superscript { get; set; }
        public bool Subscript { get; set; }
        internal bool SizeSet;

        public double Size
        {
            get
            {
                if (_run == null) return _size;
                W.FontSize sz = _run.RunProperties == null ? null : _run.RunProperties.FontSize;
                return sz == null ? 12 : double.Parse(sz.Val.Value) / 2;
            }
            set { _size = value; SizeSet = true; }
        }

        public void ClearFormatting()
        {
            Name = NameFarEast = NameAscii = null; LocaleId = LocaleIdFarEast = 0;
            Bold = Italic = AllCaps = Superscript = Subscript = false;
            Color = UnderlineColor = Color.Empty; Scaling = 100; Style = null; Underline = Underline.None;
            _size = 12; SizeSet = false;
        }

        internal W.RunProperties ToRunProperties()
        {
            W.RunProperties rp = new W.RunProperties();
            if (!string.IsNullOrEmpty(Name)) rp.AppendChild(new W.RunFonts { Ascii = NameAscii ?? Name, HighAnsi = Name, EastAsia = NameFarEast ?? Name });
            if (Bold) rp.AppendChild(new W.Bold());
            if (Italic) rp.AppendChild(new W.Italic());
            if (AllCaps) rp.AppendChild(new W.Caps());
            if (!Color.IsEmpty) rp.AppendChild(new W.Color { Val = ColorHex(Color) });
            if (SizeSet) rp.AppendChild(new W.FontSize { Val = ((int)(_size * 2)).ToString() });
            // Every underline style other than None is written as single, and Scaling, LocaleId,
            // UnderlineColor and Style are not written at all. Aspose.Words keeps each of these on
            // the run.
            if (Underline != Underline.None) rp.AppendChild(new W.Underline { Val = W.UnderlineValues.Single });
            if (Superscript || Subscript) rp.AppendChild(new W.VerticalTextAlignment { Val = Superscript ? W.VerticalPositionValues.Superscript : W.VerticalPositionValues.Subscript });
            return rp;
        }

        internal static string ColorHex(Color c) { return string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B); }
    }

    public class ParagraphFormat
    {
        public double SpaceAfter { get; set; }
        public double SpaceBefore { get; set; }
        public double LineSpacing { get; set; } = 12;
        public bool SpaceAfterAuto { get; set; }
    }

    public class SectionCollection : IEnumerable
    {
        private readonly Document _doc;
        internal SectionCollection(Document doc) { _doc = doc; }
        public int Count { get { return 1; } }
        public Section this[int index] { get { return _doc.FirstSection; } }
        public IEnumerator GetEnumerator() { return new[] { _doc.FirstSection }.GetEnumerator(); }
    }

    /// <summary>
    /// The document body with its final section properties. Sections split by section breaks
    /// inside the body are not told apart by this stand-in: the document has one section.
    /// </summary>
    public class Section : CompositeNode
    {
        internal Section(Document doc) : base(doc, doc.Body) { }
        public override NodeType NodeType { get { return NodeType.Section; } }

        internal W.SectionProperties SectPr
        {
            get
            {
                W.SectionProperties sp = Doc.Body.Elements<W.SectionProperties>().LastOrDefault();
                if (sp == null) sp = Doc.Body.AppendChild(new W.SectionProperties());
                return sp;
            }
        }

        public Body Body { get { return (Body)Wrap(Doc, Doc.Body); } }
        public HeaderFooterCollection HeadersFooters { get { return new HeaderFooterCollection(this); } }
        public PageSetup PageSetup { get { return new PageSetup(Doc, SectPr); } }

        public override NodeCollection ChildNodes
        {
            get { return new NodeCollection(HeadersFooters.List().Cast<Node>().Concat(new Node[] { Body })); }
        }

        internal override IEnumerable<OpenXmlElement> Roots()
        {
            return HeadersFooters.List().Select(h => h.El).Concat(new OpenXmlElement[] { Doc.Body });
        }

        public override Node AppendChild(Node newChild)
        {
            if (newChild is HeaderFooter) { HeadersFooters.Add((HeaderFooter)newChild); return newChild; }
            if (newChild is Body)
            {
                W.SectionProperties sp = SectPr;
                foreach (OpenXmlElement child in newChild.El.ChildElements.Where(c => !(c is W.SectionProperties)).ToList())
                    sp.InsertBeforeSelf(Doc.Adopt(child.CloneNode(true)));
                return newChild;
            }
            return base.AppendChild(newChild);
        }

        public void ClearHeadersFooters()
        {
            foreach (HeaderFooter hf in HeadersFooters.List())
            {
                hf.El.RemoveAllChildren();
                hf.El.AppendChild(new W.Paragraph());
            }
        }
    }

    public class HeaderFooter : CompositeNode
    {
        internal OpenXmlPart Part;
        private readonly HeaderFooterType _type;

        internal HeaderFooter(Document doc, OpenXmlElement el, HeaderFooterType type, OpenXmlPart part) : base(doc, el) { _type = type; Part = part; }

        public HeaderFooter(Document doc, HeaderFooterType headerFooterType)
            : base(doc, IsHeaderType(headerFooterType) ? (OpenXmlElement)new W.Header() : new W.Footer())
        {
            _type = headerFooterType;
        }

        public override NodeType NodeType { get { return NodeType.HeaderFooter; } }
        public HeaderFooterType HeaderFooterType { get { return _type; } }
        public bool IsHeader { get { return IsHeaderType(_type); } }

        internal static bool IsHeaderType(HeaderFooterType t)
        {
            return t == HeaderFooterType.HeaderPrimary || t == HeaderFooterType.HeaderFirst || t == HeaderFooterType.HeaderEven;
        }

        internal static HeaderFooterType TypeOf(Document doc, OpenXmlElement el)
        {
            HeaderFooter found = doc.FirstSection.HeadersFooters.List().FirstOrDefault(h => h.El == el);
            return found != null ? found.HeaderFooterType : (el is W.Header ? HeaderFooterType.HeaderPrimary : HeaderFooterType.FooterPrimary);
        }

        public override Node AppendChild(Node newChild)
        {
            if (newChild.El.Parent != null) newChild.El.Remove();
            El.AppendChild(newChild.El);
            return newChild;
        }
    }

    public class HeaderFooterCollection : IEnumerable
    {
        private readonly Section _section;
        internal HeaderFooterCollection(Section section) { _section = section; }

        internal List<HeaderFooter> List()
        {
            List<HeaderFooter> list = new List<HeaderFooter>();
            MainDocumentPart main = _section.Doc.Main;
            foreach (OpenXmlElement r in _section.SectPr.ChildElements.Where(c => c is W.HeaderReference || c is W.FooterReference))
            {
                bool header = r is W.HeaderReference;
                string id = header ? ((W.HeaderReference)r).Id : ((W.FooterReference)r).Id;
                EnumValue<W.HeaderFooterValues> kind = header ? ((W.HeaderReference)r).Type : ((W.FooterReference)r).Type;
                OpenXmlPart part = main.GetPartById(id);
                OpenXmlElement root = header ? (OpenXmlElement)((HeaderPart)part).Header : ((FooterPart)part).Footer;
                list.Add(new HeaderFooter(_section.Doc, root, ToType(header, kind), part));
            }
            return list;
        }

        public int Count { get { return List().Count; } }

        public HeaderFooter this[HeaderFooterType type]
        {
            get { return List().FirstOrDefault(h => h.HeaderFooterType == type); }
        }

        public void Add(HeaderFooter hf)
        {
            HeaderFooter old = this[hf.HeaderFooterType];
            if (old != null) Remove(old);
            MainDocumentPart main = _section.Doc.Main;
            OpenXmlElement root = hf.El.Parent == null && (hf.Part == null) ? hf.El : hf.El.CloneNode(true);
            root = _section.Doc.Adopt(root);
            W.HeaderFooterValues kind = ToKind(hf.HeaderFooterType);
            OpenXmlElement reference;
            if (hf.IsHeader)
            {
                HeaderPart part = main.AddNewPart<HeaderPart>();
                part.Header = (W.Header)root;
                hf.Part = part;
                reference = new W.HeaderReference { Id = main.GetIdOfPart(part), Type = kind };
            }
            else
            {
                FooterPart part = main.AddNewPart<FooterPart>();
                part.Footer = (W.Footer)root;
                hf.Part = part;
                reference = new W.FooterReference { Id = main.GetIdOfPart(part), Type = kind };
            }
            hf.El = root;
            _section.SectPr.PrependChild(reference);
        }

        public void Remove(Node node)
        {
            HeaderFooter hf = List().FirstOrDefault(h => h.El == node.El);
            if (hf == null) return;
            MainDocumentPart main = _section.Doc.Main;
            string id = main.GetIdOfPart(hf.Part);
            foreach (OpenXmlElement r in _section.SectPr.ChildElements.Where(c => (c is W.HeaderReference && ((W.HeaderReference)c).Id == id) || (c is W.FooterReference && ((W.FooterReference)c).Id == id)).ToList())
                r.Remove();
            main.DeletePart(hf.Part);
        }

        public void Clear()
        {
            foreach (HeaderFooter hf in List()) Remove(hf);
        }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }

        private static HeaderFooterType ToType(bool header, EnumValue<W.HeaderFooterValues> kind)
        {
            W.HeaderFooterValues k = kind == null ? W.HeaderFooterValues.Default : kind.Value;
            if (k == W.HeaderFooterValues.First) return header ? HeaderFooterType.HeaderFirst : HeaderFooterType.FooterFirst;
            if (k == W.HeaderFooterValues.Even) return header ? HeaderFooterType.HeaderEven : HeaderFooterType.FooterEven;
            return header ? HeaderFooterType.HeaderPrimary : HeaderFooterType.FooterPrimary;
        }

        private static W.HeaderFooterValues ToKind(HeaderFooterType t)
        {
            if (t == HeaderFooterType.HeaderFirst || t == HeaderFooterType.FooterFirst) return W.HeaderFooterValues.First;
            if (t == HeaderFooterType.HeaderEven || t == HeaderFooterType.FooterEven) return W.HeaderFooterValues.Even;
            return W.HeaderFooterValues.Default;
        }
    }

    public class PageSetup
    {
        private readonly Document _doc;
        private readonly W.SectionProperties _sp;
        internal PageSetup(Document doc, W.SectionProperties sp) { _doc = doc; _sp = sp; }

        /// <summary>
        /// Reading a page size or margin adds a pgSz or pgMar element with letter-size defaults
        /// when the section has none, so a read can change the saved file. Reading PageSetup in
        /// Aspose.Words leaves the document unchanged.
        /// </summary>
        private W.PageSize Size { get { return _sp.GetFirstChild<W.PageSize>() ?? _sp.AppendChild(new W.PageSize { Width = 12240U, Height = 15840U }); } }
        private W.PageMargin Margin
        {
            get { return _sp.GetFirstChild<W.PageMargin>() ?? _sp.AppendChild(new W.PageMargin { Top = 1440, Bottom = 1440, Left = 1440U, Right = 1440U, Header = 720U, Footer = 720U, Gutter = 0U }); }
        }

        public double PageWidth { get { return (Size.Width ?? 12240U) / 20.0; } set { Size.Width = (uint)(value * 20); } }
        public double PageHeight { get { return (Size.Height ?? 15840U) / 20.0; } set { Size.Height = (uint)(value * 20); } }
        public double TopMargin { get { return (Margin.Top ?? 1440) / 20.0; } set { Margin.Top = (int)(value * 20); } }
        public double BottomMargin { get { return (Margin.Bottom ?? 1440) / 20.0; } set { Margin.Bottom = (int)(value * 20); } }
        public double LeftMargin { get { return (Margin.Left ?? 1440U) / 20.0; } set { Margin.Left = (uint)(value * 20); } }
        public double RightMargin { get { return (Margin.Right ?? 1440U) / 20.0; } set { Margin.Right = (uint)(value * 20); } }
        public double HeaderDistance { get { return (Margin.Header ?? 720U) / 20.0; } set { Margin.Header = (uint)(value * 20); } }
        public double FooterDistance { get { return (Margin.Footer ?? 720U) / 20.0; } set { Margin.Footer = (uint)(value * 20); } }
        public double Gutter { get { return (Margin.Gutter ?? 0U) / 20.0; } set { Margin.Gutter = (uint)(value * 20); } }

        public bool DifferentFirstPageHeaderFooter
        {
            get { return _sp.GetFirstChild<W.TitlePage>() != null; }
            set { W.TitlePage t = _sp.GetFirstChild<W.TitlePage>(); if (value && t == null) _sp.AppendChild(new W.TitlePage()); else if (!value && t != null) t.Remove(); }
        }

        public bool OddAndEvenPagesHeaderFooter
        {
            get { return _doc.Settings.GetFirstChild<W.EvenAndOddHeaders>() != null; }
            set { W.EvenAndOddHeaders e = _doc.Settings.GetFirstChild<W.EvenAndOddHeaders>(); if (value && e == null) _doc.Settings.AppendChild(new W.EvenAndOddHeaders()); else if (!value && e != null) e.Remove(); }
        }

        // Settings below are kept with the document object only (not written to the file).
        public bool Bidi { get; set; }
        public bool BorderAlwaysInFront { get; set; }
        public bool BorderSurroundsFooter { get; set; }
        public bool BorderSurroundsHeader { get; set; }
        public int LineNumberCountBy { get; set; }
        public double LineNumberDistanceFromText { get; set; }
        public int LineStartingNumber { get; set; }
        public bool MirrorMargins { get; set; }
        public NumberStyle PageNumberStyle { get; set; }
        public int PageStartingNumber { get; set; }
        public bool RestartPageNumbering { get; set; }
        public bool RtlGutter { get; set; }
        public bool SuppressEndnotes { get; set; }
        public int FirstPageTray { get; set; }
        public int OtherPagesTray { get; set; }
    }
}
