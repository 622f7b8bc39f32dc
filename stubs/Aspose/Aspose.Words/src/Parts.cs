// Stand-in for the paid Aspose.Words library: tables, fields, shapes, custom properties and mail
// merge, over WordprocessingML elements of the served DocumentFormat.OpenXml package.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Aspose.Words.Fields;
using Aspose.Words.MailMerging;

namespace Aspose.Words.Tables
{
    public class Table : CompositeNode
    {
        internal Table(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Table; } }
        public RowCollection Rows { get { return new RowCollection(this); } }
        public Row FirstRow { get { return Rows.Count > 0 ? Rows[0] : null; } }
        public Row LastRow { get { return Rows.Count > 0 ? Rows[Rows.Count - 1] : null; } }
        public int IndexOf(Node child) { return El.Elements<W.TableRow>().ToList().IndexOf(child.El as W.TableRow); }
    }

    public class RowCollection : IEnumerable
    {
        private readonly Table _table;
        internal RowCollection(Table table) { _table = table; }
        private List<Row> List() { return _table.El.Elements<W.TableRow>().Select(r => (Row)Node.Wrap(_table.Doc, r)).ToList(); }
        public int Count { get { return List().Count; } }
        public Row this[int index] { get { return List()[index]; } }
        public void RemoveAt(int index) { List()[index].Remove(); }
        public void Add(Row row) { Insert(Count, row); }

        public void Insert(int index, Row row)
        {
            if (row.El.Parent != null) row.El.Remove();
            List<Row> rows = List();
            if (index < rows.Count) rows[index].El.InsertBeforeSelf(row.El);
            else if (rows.Count > 0) rows[rows.Count - 1].El.InsertAfterSelf(row.El);
            else _table.El.AppendChild(row.El);
        }
        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }

    public class Row : CompositeNode
    {
        internal Row(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Row; } }
        public CellCollection Cells { get { return new CellCollection(this); } }
        public Table ParentTable { get { return (Table)Wrap(Doc, El.Parent); } }
        public Cell FirstCell { get { return (Cell)Wrap(Doc, El.Elements<W.TableCell>().FirstOrDefault()); } }
        public Cell LastCell { get { return (Cell)Wrap(Doc, El.Elements<W.TableCell>().LastOrDefault()); } }
        public bool IsFirstRow { get { return El.Parent != null && El.Parent.Elements<W.TableRow>().First() == El; } }
        public bool IsLastRow { get { return El.Parent != null && El.Parent.Elements<W.TableRow>().Last() == El; } }
        public int IndexOf(Node child) { return El.Elements<W.TableCell>().ToList().IndexOf(child.El as W.TableCell); }
    }

    public class CellCollection : IEnumerable
    {
        private readonly Row _row;
        internal CellCollection(Row row) { _row = row; }
        private List<Cell> List() { return _row.El.Elements<W.TableCell>().Select(c => (Cell)Node.Wrap(_row.Doc, c)).ToList(); }
        public int Count { get { return List().Count; } }
        public Cell this[int index] { get { return List()[index]; } }
        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }

    public class Cell : CompositeNode
    {
        internal Cell(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.Cell; } }
        public CellFormat CellFormat { get { return new CellFormat((W.TableCell)El); } }
        public Row ParentRow { get { return (Row)Wrap(Doc, El.Parent); } }
        public Paragraph LastParagraph { get { return (Paragraph)Wrap(Doc, El.Elements<W.Paragraph>().LastOrDefault()); } }
        public bool IsLastCell { get { return El.Parent != null && El.Parent.Elements<W.TableCell>().Last() == El; } }
        public Paragraph FirstParagraph { get { return (Paragraph)Wrap(Doc, El.Elements<W.Paragraph>().FirstOrDefault()); } }
    }

    public class RowFormat
    {
        public RowAlignment Alignment { get; set; }
        public bool AllowAutoFit { get; set; } = true;
        public double CellSpacing { get; set; }
        public HeightRule HeightRule { get; set; } = HeightRule.Auto;
        public bool HeadingFormat { get; set; }
        public void ClearFormatting() { Alignment = RowAlignment.Left; AllowAutoFit = true; CellSpacing = 0; HeightRule = HeightRule.Auto; HeadingFormat = false; }
    }

    /// <summary>Cell formatting. Bound to a cell it writes the cell's properties; the builder's copy is applied to new cells.</summary>
    public class CellFormat
    {
        private readonly W.TableCell _cell;
        private double _width;
        internal CellFormat(W.TableCell cell) { _cell = cell; }
        internal CellFormat() { }

        internal W.TableCellProperties Props
        {
            get { return _cell.GetFirstChild<W.TableCellProperties>() ?? _cell.PrependChild(new W.TableCellProperties()); }
        }

        /// <summary>
        /// FitText and WrapText are only stored in this stub and never written to the cell's
        /// properties, whereas Aspose applies them to the cell.
        /// </summary>
        public bool FitText { get; set; }
        public bool WrapText { get; set; } = true;

        public double Width
        {
            get { if (_cell == null) return _width; W.TableCellWidth w = Props.TableCellWidth; return w == null ? 0 : double.Parse(w.Width.Value) / 20; }
            set { _width = value; if (_cell != null) Props.TableCellWidth = new W.TableCellWidth { Width = ((int)(value * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }; }
        }

        public BorderCollection Borders { get { return new BorderCollection(this, _cell); } }
        public Shading Shading { get { return new Shading(this, _cell); } }

        public void ClearFormatting()
        {
            _width = 0; FitText = false; WrapText = true;
            if (_cell != null) Props.RemoveAllChildren();
        }
    }

    public class BorderCollection
    {
        private readonly CellFormat _format;
        private readonly W.TableCell _cell;
        internal BorderCollection(CellFormat format, W.TableCell cell) { _format = format; _cell = cell; }
        public Border Left { get { return new Border(_format, _cell, "left"); } }
        public Border Right { get { return new Border(_format, _cell, "right"); } }
        public Border Top { get { return new Border(_format, _cell, "top"); } }
        public Border Bottom { get { return new Border(_format, _cell, "bottom"); } }
    }

    public class Border
    {
        private readonly CellFormat _format;
        private readonly W.TableCell _cell;
        private readonly string _side;
        internal Border(CellFormat format, W.TableCell cell, string side) { _format = format; _cell = cell; _side = side; }

        private W.BorderType Element
        {
            get
            {
                // With no bound cell, each access returns a fresh border element, so border
                // settings on a builder's format are lost; Aspose keeps them and applies them to
                // the cells it builds.
                if (_cell == null) return new W.TopBorder();
                W.TableCellBorders borders = _format.Props.TableCellBorders ?? (_format.Props.TableCellBorders = new W.TableCellBorders());
                switch (_side)
                {
                    case "left": return borders.LeftBorder ?? (borders.LeftBorder = new W.LeftBorder { Val = W.BorderValues.Nil });
                    case "right": return borders.RightBorder ?? (borders.RightBorder = new W.RightBorder { Val = W.BorderValues.Nil });
                    case "top": return borders.TopBorder ?? (borders.TopBorder = new W.TopBorder { Val = W.BorderValues.Nil });
                    default: return borders.BottomBorder ?? (borders.BottomBorder = new W.BottomBorder { Val = W.BorderValues.Nil });
                }
            }
        }

        public LineStyle LineStyle
        {
            // A thick border reads back as Single here, because only Nil, Dotted and Double are
            // told apart; Aspose reports LineStyle.Thick.
            get { W.BorderType b = Element; return b.Val == null || b.Val.Value == W.BorderValues.Nil ? LineStyle.None : b.Val.Value == W.BorderValues.Dotted ? LineStyle.Dot : b.Val.Value == W.BorderValues.Double ? LineStyle.Double : LineStyle.Single; }
            // Every style other than None, Dot, Double and Thick is written as a single line in
            // this stub, while Aspose writes the chosen style.
            set { Element.Val = value == LineStyle.None ? W.BorderValues.Nil : value == LineStyle.Dot ? W.BorderValues.Dotted : value == LineStyle.Double ? W.BorderValues.Double : value == LineStyle.Thick ? W.BorderValues.Thick : W.BorderValues.Single; }
        }

        public double LineWidth
        {
            get { W.BorderType b = Element; return b.Size == null ? 0 : b.Size.Value / 8.0; }
            set { Element.Size = (uint)(value * 8); }
        }

        public double DistanceFromText
        {
            get { W.BorderType b = Element; return b.Space == null ? 0 : b.Space.Value; }
            set { Element.Space = (uint)value; }
        }

        public Color Color
        {
            get { W.BorderType b = Element; return b.Color == null || b.Color.Value == "auto" ? Color.Empty : ColorTranslator.FromHtml("#" + b.Color.Value); }
            set { Element.Color = Font.ColorHex(value); }
        }
    }

    public class Shading
    {
        private readonly CellFormat _format;
        private readonly W.TableCell _cell;
        internal Shading(CellFormat format, W.TableCell cell) { _format = format; _cell = cell; }

        public Color BackgroundPatternColor
        {
            get { W.Shading s = _cell == null ? null : _format.Props.Shading; return s == null || s.Fill == null || s.Fill.Value == "auto" ? Color.Empty : ColorTranslator.FromHtml("#" + s.Fill.Value); }
            // With no bound cell, the colour is ignored and reads back as Color.Empty; Aspose
            // keeps it on the builder's format for later cells.
            set { if (_cell != null) _format.Props.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = Font.ColorHex(value) }; }
        }
    }
}

namespace Aspose.Words.Fields
{
    /// <summary>The start of a field: a run holding a begin field character, or a simple field.</summary>
    public class FieldStart : Node
    {
        internal FieldStart(Document doc, OpenXmlElement el) : base(doc, el) { }
        public override NodeType NodeType { get { return NodeType.FieldStart; } }
        public FieldType FieldType { get { return FieldInfo.TypeOf(FieldInfo.Of(this).Code); } }

        /// <summary>
        /// Only merge fields get their own class here; every other field comes back as a plain
        /// Field, while Aspose returns the subclass matching the field type.
        /// </summary>
        public Field GetField()
        {
            FieldInfo info = FieldInfo.Of(this);
            return info.Type == FieldType.FieldMergeField ? new FieldMergeField(info) : new Field(info);
        }
    }

    public class Field
    {
        internal readonly FieldInfo Info;
        internal Field(FieldInfo info) { Info = info; }
        public FieldType Type { get { return Info.Type; } }
        public string GetFieldCode() { return Info.Code; }
        public FieldStart Start { get { return (FieldStart)Node.Wrap(Info.Doc, Info.Start); } }

        /// <summary>Removes the field's elements from the document.</summary>
        public void Remove() { Info.RemoveAndGetPlace(); }
    }

    public class FieldMergeField : Field
    {
        internal FieldMergeField(FieldInfo info) : base(info) { }

        public string FieldName
        {
            get { return Info.Name; }
            // Only the field code text is rewritten, so the displayed result between the separator
            // and the end still shows the old name; Aspose also updates the result.
            set { Info.SetCode(Info.Code.Replace(Info.NameToken, value.Contains(" ") ? "\"" + value + "\"" : value)); }
        }
    }

    /// <summary>One field found in the WordprocessingML: its elements, its code and its name.</summary>
    internal class FieldInfo
    {
        internal Document Doc;
        internal OpenXmlElement Start;
        internal List<OpenXmlElement> Elements = new List<OpenXmlElement>();
        internal string Code = string.Empty;

        internal FieldType Type { get { return TypeOf(Code); } }

        internal string NameToken
        {
            get
            {
                string rest = Code.Trim();
                int sp = rest.IndexOf(' ');
                rest = sp < 0 ? string.Empty : rest.Substring(sp + 1).TrimStart();
                if (rest.StartsWith("\"")) { int q = rest.IndexOf('"', 1); return q < 0 ? rest : rest.Substring(0, q + 1); }
                int end = rest.IndexOf(' ');
                return end < 0 ? rest : rest.Substring(0, end);
            }
        }

        internal string Name { get { return NameToken.Trim('"'); } }

        internal static FieldType TypeOf(string code)
        {
            string word = code.Trim().Split(' ')[0].ToUpperInvariant();
            switch (word)
            {
                case "MERGEFIELD": return FieldType.FieldMergeField;
                case "NEXT": return FieldType.FieldNext;
                case "NEXTIF": return FieldType.FieldNextIf;
                case "IF": return FieldType.FieldIf;
                case "": return FieldType.FieldNone;
                default: return FieldType.FieldOther;
            }
        }

        internal void SetCode(string code)
        {
            if (Start is W.SimpleField) { ((W.SimpleField)Start).Instruction = code; Code = code; return; }
            List<W.FieldCode> codes = Elements.SelectMany(e => e.Descendants<W.FieldCode>()).ToList();
            for (int i = 0; i < codes.Count; i++) codes[i].Text = i == 0 ? code : string.Empty;
            Code = code;
        }

        internal static FieldInfo Of(FieldStart start)
        {
            return All(start.Doc, new[] { start.El.Parent ?? start.El }).FirstOrDefault(f => f.Start == start.El) ?? new FieldInfo { Doc = start.Doc, Start = start.El };
        }

        /// <summary>Top-level fields in document order. A field is taken to end in the paragraph where it starts.</summary>
        internal static List<FieldInfo> All(Document doc, IEnumerable<OpenXmlElement> roots)
        {
            List<FieldInfo> found = new List<FieldInfo>();
            foreach (OpenXmlElement root in roots)
            {
                FieldInfo current = null;
                int depth = 0;
                foreach (OpenXmlElement el in root.Descendants().Where(e => e is W.SimpleField || e is W.Run).ToList())
                {
                    if (el is W.SimpleField)
                    {
                        if (current == null) found.Add(new FieldInfo { Doc = doc, Start = el, Elements = { el }, Code = ((W.SimpleField)el).Instruction ?? string.Empty });
                        continue;
                    }
                    if (el.Parent is W.SimpleField && current == null) continue;
                    W.FieldChar fc = el.GetFirstChild<W.FieldChar>();
                    if (fc != null && fc.FieldCharType.Value == W.FieldCharValues.Begin)
                    {
                        depth++;
                        if (depth == 1) { current = new FieldInfo { Doc = doc, Start = el }; found.Add(current); }
                    }
                    if (current != null)
                    {
                        current.Elements.Add(el);
                        if (depth == 1 && !current.Separated)
                            foreach (W.FieldCode code in el.Elements<W.FieldCode>()) current.Code += code.Text;
                        if (fc != null && fc.FieldCharType.Value == W.FieldCharValues.Separate && depth == 1) current.Separated = true;
                        if (fc != null && fc.FieldCharType.Value == W.FieldCharValues.End) { depth--; if (depth == 0) current = null; }
                    }
                }
            }
            return found;
        }

        internal bool Separated;

        internal bool Attached { get { return Start.Parent != null; } }

        /// <summary>Removes the field; returns the place where it stood (container, element before which to insert).</summary>
        internal KeyValuePair<OpenXmlElement, OpenXmlElement> RemoveAndGetPlace()
        {
            OpenXmlElement last = Elements.Last();
            OpenXmlElement container = Start.Parent;
            OpenXmlElement next = last.NextSibling();
            while (next != null && Elements.Contains(next)) next = next.NextSibling();
            foreach (OpenXmlElement e in Elements) e.Remove();
            return new KeyValuePair<OpenXmlElement, OpenXmlElement>(container, next);
        }
    }
}

namespace Aspose.Words.Drawing
{
    public class TextPath
    {
        private readonly Shape _shape;
        private string _text;
        internal TextPath(Shape shape) { _shape = shape; }
        public string Text { get { return _text; } set { _text = value; _shape.Refresh(); } }
        public string FontFamily { get; set; }
    }

    public class Fill
    {
        private readonly Shape _shape;
        private Color _color;
        internal Fill(Shape shape) { _shape = shape; }
        public Color Color { get { return _color; } set { _color = value; _shape.Refresh(); } }
    }

    /// <summary>
    /// A shape. Pictures are real drawings; a text-art shape (watermark) is written as a run of
    /// its text in its fill colour, since no served package lays out WordArt.
    /// </summary>
    public class Shape : Node
    {
        internal Shape(Document doc, OpenXmlElement el) : base(doc, el) { }

        public Shape(Document doc, ShapeType shapeType) : base(doc, new W.Run())
        {
            ShapeType = shapeType;
            TextPath = new TextPath(this);
            Fill = new Fill(this);
        }

        public override NodeType NodeType { get { return NodeType.Shape; } }
        public ShapeType ShapeType { get; private set; }
        public TextPath TextPath { get; private set; }
        public Fill Fill { get; private set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public Color StrokeColor { get; set; }
        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public WrapType WrapType { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }

        internal void Refresh()
        {
            El.RemoveAllChildren();
            W.RunProperties rp = new W.RunProperties();
            if (TextPath != null && !string.IsNullOrEmpty(TextPath.FontFamily)) rp.AppendChild(new W.RunFonts { Ascii = TextPath.FontFamily, HighAnsi = TextPath.FontFamily });
            // Fill.Color is written only as the run's text colour; Aspose keeps it as the shape's
            // fill.
            if (Fill != null && !Fill.Color.IsEmpty) rp.AppendChild(new W.Color { Val = Font.ColorHex(Fill.Color) });
            El.AppendChild(rp);
            El.AppendChild(new W.Text(TextPath == null ? string.Empty : TextPath.Text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
        }
    }
}

namespace Aspose.Words.Properties
{
    public class DocumentProperty
    {
        public string Name { get; internal set; }
        /// <summary>
        /// This stub always holds a string, taken from the element's inner text when enumerated;
        /// Aspose holds the property's typed value.
        /// </summary>
        public object Value { get; internal set; }
    }

    /// <summary>Custom document properties, kept in the package's custom properties part.</summary>
    public class CustomDocumentProperties : IEnumerable
    {
        private readonly Document _doc;
        internal CustomDocumentProperties(Document doc) { _doc = doc; }

        private DocumentFormat.OpenXml.CustomProperties.Properties Root
        {
            get
            {
                CustomFilePropertiesPart part = _doc.Package.CustomFilePropertiesPart ?? _doc.Package.AddCustomFilePropertiesPart();
                if (part.Properties == null) part.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                return part.Properties;
            }
        }

        private IEnumerable<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty> Items
        {
            get { return Root.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>(); }
        }

        public int Count { get { return Items.Count(); } }
        public bool Contains(string name) { return Items.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }

        public void Remove(string name)
        {
            foreach (var p in Items.Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).ToList()) p.Remove();
        }

        public DocumentProperty Add(string name, string value)
        {
            var props = Root;
            int pid = Items.Select(p => p.PropertyId == null ? 1 : p.PropertyId.Value).DefaultIfEmpty(1).Max() + 1;
            props.AppendChild(new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(value))
            {
                FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = pid, Name = name
            });
            return new DocumentProperty { Name = name, Value = value };
        }

        public IEnumerator GetEnumerator()
        {
            return Items.Select(p => new DocumentProperty { Name = p.Name, Value = p.InnerText }).ToList().GetEnumerator();
        }
    }
}

namespace Aspose.Words.MailMerging
{
    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);
        void ImageFieldMerging(ImageFieldMergingArgs args);
    }

    public class FieldMergingArgs
    {
        public Document Document { get; internal set; }
        public string FieldName { get; internal set; }
        public string DocumentFieldName { get; internal set; }
        public object FieldValue { get; set; }
        public int RecordIndex { get; internal set; }
        public string Text { get; set; }
    }

    public class ImageFieldMergingArgs : FieldMergingArgs { }
}

namespace Aspose.Words
{
    public class MailMerge
    {
        private readonly Document _doc;
        internal MailMerge(Document doc) { _doc = doc; }

        public IFieldMergingCallback FieldMergingCallback { get; set; }

        internal List<FieldInfo> MergeFields()
        {
            return FieldInfo.All(_doc, _doc.StoryRoots()).Where(f => f.Type == FieldType.FieldMergeField).ToList();
        }

        public string[] GetFieldNames()
        {
            return MergeFields().Select(f => f.Name).ToArray();
        }

        public void DeleteFields()
        {
            foreach (FieldInfo f in MergeFields()) f.RemoveAndGetPlace();
        }

        /// <summary>Each row fills a copy of the body; copies after the first start on a new page.</summary>
        public void Execute(DataTable table)
        {
            if (table.Rows.Count == 0) return;
            W.Body body = _doc.Body;
            List<OpenXmlElement> template = body.ChildElements.Where(c => !(c is W.SectionProperties)).Select(c => c.CloneNode(true)).ToList();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (i > 0)
                {
                    W.SectionProperties sp = body.Elements<W.SectionProperties>().Last();
                    sp.InsertBeforeSelf(new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page })));
                    foreach (OpenXmlElement e in template) sp.InsertBeforeSelf(e.CloneNode(true));
                }
                DataRow row = table.Rows[i];
                foreach (FieldInfo f in MergeFields())
                {
                    if (!table.Columns.Contains(f.Name)) continue;
                    object value = row[f.Name] == DBNull.Value ? null : row[f.Name];
                    FieldMergingArgs args = new FieldMergingArgs { Document = _doc, FieldName = f.Name, DocumentFieldName = f.Name, FieldValue = value, RecordIndex = i };
                    if (FieldMergingCallback != null) FieldMergingCallback.FieldMerging(args);
                    if (!f.Attached) continue;
                    string text = args.Text ?? (args.FieldValue == null ? string.Empty : args.FieldValue.ToString());
                    KeyValuePair<OpenXmlElement, OpenXmlElement> place = f.RemoveAndGetPlace();
                    W.Run run = new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
                    if (place.Value != null) place.Value.InsertBeforeSelf(run); else place.Key.AppendChild(run);
                }
            }
        }
    }
}
