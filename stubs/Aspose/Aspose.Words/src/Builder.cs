// Stand-in for the paid Aspose.Words library: DocumentBuilder, a cursor that writes runs,
// paragraphs, tables, pictures, links and simple HTML into the WordprocessingML body.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace Aspose.Words
{
    public class DocumentBuilder
    {
        private OpenXmlElement _container;
        private OpenXmlElement _before;
        private W.Table _table;
        private W.TableRow _row;
        private W.Paragraph _afterTable;

        public DocumentBuilder() : this(new Document()) { }

        public DocumentBuilder(Document doc)
        {
            Document = doc;
            MoveToDocumentStart();
        }

        public Document Document { get; private set; }
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public RowFormat RowFormat { get; } = new RowFormat();
        public CellFormat CellFormat { get; } = new CellFormat();
        /// <summary>
        /// CurrentSection, and PageSetup through it, is always the document's first section in this
        /// stub, whatever section the cursor is in; Aspose.Words returns the section that holds the
        /// cursor.
        /// </summary>
        public Section CurrentSection { get { return Document.FirstSection; } }
        public PageSetup PageSetup { get { return CurrentSection.PageSetup; } }

        public Paragraph CurrentParagraph
        {
            get
            {
                W.Paragraph p = _container as W.Paragraph ?? _container.Ancestors<W.Paragraph>().FirstOrDefault();
                return (Paragraph)Node.Wrap(Document, p);
            }
        }

        private void MoveInto(OpenXmlElement container, OpenXmlElement before)
        {
            _container = container;
            _before = before;
        }

        private static OpenXmlElement FirstContent(W.Paragraph p)
        {
            return p.ChildElements.FirstOrDefault(c => !(c is W.ParagraphProperties));
        }

        public void MoveToDocumentStart()
        {
            W.Body body = Document.Body;
            W.Paragraph p = body.Descendants<W.Paragraph>().FirstOrDefault();
            if (p == null) { p = new W.Paragraph(); W.SectionProperties sp = body.Elements<W.SectionProperties>().LastOrDefault(); if (sp != null) sp.InsertBeforeSelf(p); else body.AppendChild(p); }
            MoveInto(p, FirstContent(p));
        }

        public void MoveToDocumentEnd()
        {
            W.Body body = Document.Body;
            W.Paragraph p = body.Elements<W.Paragraph>().LastOrDefault();
            if (p == null) { p = new W.Paragraph(); W.SectionProperties sp = body.Elements<W.SectionProperties>().LastOrDefault(); if (sp != null) sp.InsertBeforeSelf(p); else body.AppendChild(p); }
            MoveInto(p, null);
        }

        public void MoveTo(Node node)
        {
            OpenXmlElement el = node.El;
            if (el is W.Paragraph) MoveInto(el, null);
            else if (el is W.Run) MoveInto(el.Parent, el.NextSibling());
            else
            {
                W.Paragraph p = el.Descendants<W.Paragraph>().FirstOrDefault();
                if (p != null) MoveInto(p, null);
            }
        }

        /// <summary>
        /// Moves to the next merge field of that name after the cursor (body, then headers and
        /// footers), removing the field.
        /// </summary>
        public bool MoveToMergeField(string fieldName)
        {
            List<OpenXmlElement> order = Document.StoryRoots().SelectMany(r => r.Descendants()).ToList();
            int from = _before != null ? order.IndexOf(_before) : order.IndexOf(_container.Descendants().LastOrDefault() ?? _container) + 1;
            if (from < 0) from = 0;
            FieldInfo field = FieldInfo.All(Document, Document.StoryRoots())
                .FirstOrDefault(f => f.Type == FieldType.FieldMergeField && string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase) && order.IndexOf(f.Start) >= from);
            if (field == null) return false;
            KeyValuePair<OpenXmlElement, OpenXmlElement> place = field.RemoveAndGetPlace();
            MoveInto(place.Key, place.Value);
            return true;
        }

        /// <summary>Moves to just after the field's end (isAfter) or just before its start.</summary>
        public void MoveToField(Field field, bool isAfter)
        {
            OpenXmlElement at = isAfter ? field.Info.Elements.Last() : field.Info.Start;
            MoveInto(at.Parent, isAfter ? at.NextSibling() : at);
        }

        private void Insert(OpenXmlElement el)
        {
            if (_before != null && _before.Parent == _container) _before.InsertBeforeSelf(el);
            else _container.AppendChild(el);
        }

        public void Write(string text)
        {
            string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            W.Run run = new W.Run(Font.ToRunProperties());
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) run.AppendChild(new W.Break());
                run.AppendChild(new W.Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
            Insert(run);
        }

        public void Writeln(string text) { Write(text); InsertParagraph(); }
        public void Writeln() { InsertParagraph(); }

        /// <summary>Splits the current paragraph at the cursor; the cursor goes to the start of the second part.</summary>
        public Paragraph InsertParagraph()
        {
            W.Paragraph para = CurrentParagraph != null ? (W.Paragraph)CurrentParagraph.El : null;
            if (para == null) return null;
            W.Paragraph next = new W.Paragraph();
            if (para.ParagraphProperties != null)
            {
                W.ParagraphProperties pp = (W.ParagraphProperties)para.ParagraphProperties.CloneNode(true);
                pp.RemoveAllChildren<W.SectionProperties>();
                next.AppendChild(pp);
            }
            OpenXmlElement from = _container == para ? _before : _container.NextSibling();
            OpenXmlElement moving = from != null && from.Parent == para ? from : null;
            while (moving != null)
            {
                OpenXmlElement following = moving.NextSibling();
                moving.Remove();
                next.AppendChild(moving);
                moving = following;
            }
            para.InsertAfterSelf(next);
            MoveInto(next, FirstContent(next));
            return (Paragraph)Node.Wrap(Document, next);
        }

        public void InsertBreak(BreakType breakType)
        {
            if (breakType == BreakType.ParagraphBreak) { InsertParagraph(); return; }
            // Every break type other than paragraph, line and column breaks, section breaks
            // included, becomes a plain page-break run here; Aspose.Words starts a new section for
            // the section break types.
            Insert(new W.Run(new W.Break { Type = breakType == BreakType.LineBreak ? W.BreakValues.TextWrapping : breakType == BreakType.ColumnBreak ? W.BreakValues.Column : W.BreakValues.Page }));
        }

        /// <summary>
        /// Writes a w:hyperlink element and adds a fixed blue, single-underline style to the
        /// current font, where Aspose.Words inserts a HYPERLINK field formatted only by the
        /// builder's font; this stub also takes no isBookmark argument and returns no field.
        /// </summary>
        public void InsertHyperlink(string text, string url)
        {
            MainDocumentPart main = Document.Main;
            HyperlinkRelationship rel = main.AddHyperlinkRelationship(new Uri(url, UriKind.RelativeOrAbsolute), true);
            W.RunProperties rp = Font.ToRunProperties();
            rp.AppendChild(new W.Color { Val = "0000FF" });
            rp.AppendChild(new W.Underline { Val = W.UnderlineValues.Single });
            Insert(new W.Hyperlink(new W.Run(rp, new W.Text(text) { Space = SpaceProcessingModeValues.Preserve })) { Id = rel.Id });
        }

        /// <summary>Plain HTML import: text, paragraphs and line breaks, bold/italic, and links.</summary>
        public void InsertHtml(string html)
        {
            Match body = Regex.Match(html ?? string.Empty, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            string content = body.Success ? body.Groups[1].Value : Regex.Replace(html ?? string.Empty, @"<head.*?</head>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            bool bold = Font.Bold, italic = Font.Italic, started = false;
            string href = null;
            foreach (Match m in Regex.Matches(content, @"<[^>]+>|[^<]+"))
            {
                string token = m.Value;
                if (!token.StartsWith("<"))
                {
                    string text = WebUtility.HtmlDecode(Regex.Replace(token, @"\s+", " "));
                    if (text.Trim().Length == 0 && (!started || token.Contains("\n"))) continue;
                    started = true;
                    if (href != null) InsertHyperlink(text, href); else Write(text);
                    continue;
                }
                string tag = Regex.Match(token, @"^</?\s*([a-zA-Z0-9]+)").Groups[1].Value.ToLowerInvariant();
                bool closing = token.StartsWith("</");
                switch (tag)
                {
                    case "b": case "strong": Font.Bold = !closing || bold; break;
                    case "i": case "em": Font.Italic = !closing || italic; break;
                    case "a":
                        if (closing) href = null;
                        else { Match h = Regex.Match(token, @"href\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase); href = h.Success ? h.Groups[2].Value + h.Groups[3].Value + h.Groups[4].Value : null; }
                        break;
                    case "br": InsertBreak(BreakType.LineBreak); break;
                    // Heading tags only close a paragraph here and get no heading style, and tags
                    // such as img, table or ul are skipped, unlike Aspose.Words, which imports
                    // them.
                    case "p": case "div": case "li": case "tr": case "h1": case "h2": case "h3": case "h4":
                        if (closing && started) InsertParagraph();
                        break;
                }
            }
            Font.Bold = bold; Font.Italic = italic;
        }

        public Shape InsertImage(string fileName)
        {
            MainDocumentPart main = Document.Main;
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            // The content type comes only from the extension, and any extension other than .png,
            // .gif or .bmp is stored as JPEG; Aspose.Words reads the image format from the file's
            // bytes.
            string type = ext == ".png" ? "image/png" : ext == ".gif" ? "image/gif" : ext == ".bmp" ? "image/bmp" : "image/jpeg";
            ImagePart part = main.AddImagePart(type);
            using (FileStream fs = File.OpenRead(fileName)) part.FeedData(fs);
            long cx, cy;
            using (Image img = Image.FromFile(fileName)) { cx = (long)(img.Width * 9525L * 96 / img.HorizontalResolution); cy = (long)(img.Height * 9525L * 96 / img.VerticalResolution); }
            uint id = (uint)(Document.Body.Descendants<DW.DocProperties>().Count() + 1);
            string name = Path.GetFileName(fileName);
            W.Drawing drawing = new W.Drawing(new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = id, Name = name },
                new A.Graphic(new A.GraphicData(
                    new PIC.Picture(
                        new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = name }, new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(part) }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" })));
            Insert(new W.Run(drawing));
            return new Shape(Document, drawing);
        }

        public Table StartTable()
        {
            W.Paragraph para = (W.Paragraph)CurrentParagraph.El;
            bool empty = !para.ChildElements.Any(c => !(c is W.ParagraphProperties));
            if (!empty) InsertParagraph();
            _afterTable = (W.Paragraph)CurrentParagraph.El;
            _table = new W.Table(new W.TableProperties(new W.TableBorders(
                new W.TopBorder { Val = W.BorderValues.Single, Size = 4U }, new W.LeftBorder { Val = W.BorderValues.Single, Size = 4U },
                new W.BottomBorder { Val = W.BorderValues.Single, Size = 4U }, new W.RightBorder { Val = W.BorderValues.Single, Size = 4U },
                new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4U }, new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4U })));
            _afterTable.InsertBeforeSelf(_table);
            _row = null;
            return (Table)Node.Wrap(Document, _table);
        }

        public Cell InsertCell()
        {
            if (_table == null) StartTable();
            if (_row == null)
            {
                _row = new W.TableRow();
                W.TableRowProperties trp = new W.TableRowProperties();
                if (RowFormat.HeadingFormat) trp.AppendChild(new W.TableHeader());
                if (RowFormat.Alignment != RowAlignment.Left) trp.AppendChild(new W.TableJustification { Val = RowFormat.Alignment == RowAlignment.Center ? W.TableRowAlignmentValues.Center : W.TableRowAlignmentValues.Right });
                if (trp.HasChildren) _row.AppendChild(trp);
                _table.AppendChild(_row);
            }
            W.Paragraph p = new W.Paragraph();
            W.TableCell cell = new W.TableCell(new W.TableCellProperties(new W.TableCellWidth { Width = CellFormat.Width > 0 ? ((int)(CellFormat.Width * 20)).ToString() : "0", Type = CellFormat.Width > 0 ? W.TableWidthUnitValues.Dxa : W.TableWidthUnitValues.Auto }), p);
            _row.AppendChild(cell);
            MoveInto(p, null);
            return (Cell)Node.Wrap(Document, cell);
        }

        public Row EndRow()
        {
            W.TableRow row = _row;
            _row = null;
            return (Row)Node.Wrap(Document, row);
        }

        public Table EndTable()
        {
            W.Table table = _table;
            _table = null;
            _row = null;
            if (table != null && !table.Elements<W.TableGrid>().Any())
            {
                int cols = table.Elements<W.TableRow>().Select(r => r.Elements<W.TableCell>().Count()).DefaultIfEmpty(0).Max();
                W.TableGrid grid = new W.TableGrid();
                for (int i = 0; i < cols; i++) grid.AppendChild(new W.GridColumn());
                table.TableProperties.InsertAfterSelf(grid);
            }
            if (_afterTable != null) MoveInto(_afterTable, FirstContent(_afterTable));
            return (Table)Node.Wrap(Document, table);
        }
    }
}
