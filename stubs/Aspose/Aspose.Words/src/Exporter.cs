// Stand-in for the paid Aspose.Words library: its writers for plain text, HTML and MHTML (done
// here from the WordprocessingML), and plain stand-ins for RTF and PDF (text only; no served
// package renders Word layout).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    internal static class Exporter
    {
        internal static string Text(Document doc)
        {
            StringBuilder sb = new StringBuilder();
            Range.Append(doc.Body, sb);
            return sb.ToString().Replace("\a\a", "\r\n").Replace('\a', '\t').Replace("\r", "\r\n").Replace('\v', '\n').Replace('\f', '\n');
        }

        internal static string Rtf(Document doc)
        {
            StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Times New Roman;}}\f0\fs24 ");
            foreach (string line in Text(doc).Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
            {
                foreach (char c in line)
                {
                    if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                    else if (c > 127) sb.Append(@"\u").Append((int)c).Append('?');
                    else sb.Append(c);
                }
                sb.Append(@"\par ");
            }
            return sb.Append('}').ToString();
        }

        /// <summary>HTML of the body (and, by the options, the first header and last footer). Pictures go to save(name, bytes).</summary>
        internal static string Html(Document doc, HtmlSaveOptions options, Action<string, byte[]> save, string baseName)
        {
            StringBuilder sb = new StringBuilder("<!DOCTYPE html>\r\n<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title></title></head><body>\r\n");
            int images = 0;
            Func<OpenXmlPart, string, string> image = (part, id) =>
            {
                ImagePart ip = part.GetPartById(id) as ImagePart;
                if (ip == null) return string.Empty;
                images++;
                string name = "." + images.ToString("000") + (ip.ContentType == "image/png" ? ".png" : ip.ContentType == "image/gif" ? ".gif" : ".jpeg");
                using (Stream s = ip.GetStream()) using (MemoryStream ms = new MemoryStream()) { s.CopyTo(ms); if (save != null) save(name, ms.ToArray()); }
                return baseName + name;
            };
            // Only the first section's primary header and primary footer are written, once around
            // the body, and every mode but None acts the same here. Aspose.Words writes the
            // headers and footers that the chosen mode names.
            bool headers = options == null || options.ExportHeadersFootersMode != ExportHeadersFootersMode.None;
            List<HeaderFooter> hfs = doc.FirstSection.HeadersFooters.List();
            HeaderFooter header = hfs.FirstOrDefault(h => h.HeaderFooterType == HeaderFooterType.HeaderPrimary);
            HeaderFooter footer = hfs.FirstOrDefault(h => h.HeaderFooterType == HeaderFooterType.FooterPrimary);
            if (headers && header != null) { sb.Append("<div>"); Blocks(header.El, header.Part, sb, image); sb.Append("</div>\r\n"); }
            Blocks(doc.Body, doc.Main, sb, image);
            if (headers && footer != null) { sb.Append("<div>"); Blocks(footer.El, footer.Part, sb, image); sb.Append("</div>\r\n"); }
            return sb.Append("</body></html>").ToString();
        }

        private static void Blocks(OpenXmlElement parent, OpenXmlPart part, StringBuilder sb, Func<OpenXmlPart, string, string> image)
        {
            // Paragraphs keep no style, alignment, spacing or numbering, and every table cell gets
            // the same fixed border. Aspose.Words writes such formatting as CSS.
            foreach (OpenXmlElement el in parent.ChildElements)
            {
                if (el is W.Paragraph)
                {
                    sb.Append("<p style=\"margin:0pt\">");
                    int len = sb.Length;
                    Inline(el, part, sb, image);
                    if (sb.Length == len) sb.Append("&#xa0;");
                    sb.Append("</p>\r\n");
                }
                else if (el is W.Table)
                {
                    sb.Append("<table style=\"border-collapse:collapse\">\r\n");
                    foreach (W.TableRow row in el.Elements<W.TableRow>())
                    {
                        sb.Append("<tr>");
                        foreach (W.TableCell cell in row.Elements<W.TableCell>()) { sb.Append("<td style=\"border:0.75pt solid #000000\">"); Blocks(cell, part, sb, image); sb.Append("</td>"); }
                        sb.Append("</tr>\r\n");
                    }
                    sb.Append("</table>\r\n");
                }
                else if (el is W.SdtBlock) Blocks(el.GetFirstChild<W.SdtContentBlock>() ?? el, part, sb, image);
            }
        }

        private static void Inline(OpenXmlElement parent, OpenXmlPart part, StringBuilder sb, Func<OpenXmlPart, string, string> image)
        {
            foreach (OpenXmlElement el in parent.ChildElements)
            {
                if (el is W.Run)
                {
                    // Of a run's formatting only bold and italic reach the HTML; font, size,
                    // colour and underline are dropped, all of which Aspose.Words keeps.
                    W.RunProperties rp = ((W.Run)el).RunProperties;
                    bool b = rp != null && rp.Bold != null, i = rp != null && rp.Italic != null;
                    if (b) sb.Append("<b>");
                    if (i) sb.Append("<i>");
                    foreach (OpenXmlElement c in el.ChildElements)
                    {
                        if (c is W.Text) sb.Append(WebUtility.HtmlEncode(((W.Text)c).Text).Replace("  ", " &#xa0;"));
                        else if (c is W.TabChar) sb.Append("&#xa0;&#xa0;&#xa0;&#xa0;");
                        else if (c is W.Break) sb.Append("<br />");
                        else if (c is W.Drawing)
                            foreach (DocumentFormat.OpenXml.Drawing.Blip blip in c.Descendants<DocumentFormat.OpenXml.Drawing.Blip>())
                                sb.Append("<img src=\"").Append(image(part, blip.Embed)).Append("\" alt=\"\" />");
                    }
                    if (i) sb.Append("</i>");
                    if (b) sb.Append("</b>");
                }
                else if (el is W.Hyperlink)
                {
                    W.Hyperlink h = (W.Hyperlink)el;
                    HyperlinkRelationship rel = h.Id == null ? null : part.HyperlinkRelationships.FirstOrDefault(r => r.Id == h.Id);
                    sb.Append("<a href=\"").Append(rel == null ? "#" + h.Anchor : WebUtility.HtmlEncode(rel.Uri.OriginalString)).Append("\">");
                    Inline(el, part, sb, image);
                    sb.Append("</a>");
                }
                else if (el is W.SimpleField || el is W.SdtRun || el is W.InsertedRun) Inline(el, part, sb, image);
            }
        }

        internal static byte[] Mhtml(Document doc, HtmlSaveOptions options)
        {
            List<KeyValuePair<string, byte[]>> parts = new List<KeyValuePair<string, byte[]>>();
            string html = Html(doc, options, (name, data) => parts.Add(new KeyValuePair<string, byte[]>("document" + name, data)), "document");
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            StringBuilder sb = new StringBuilder();
            sb.Append("MIME-Version: 1.0\r\nContent-Type: multipart/related; type=\"text/html\"; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
            sb.Append("--").Append(boundary).Append("\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: 8bit\r\nContent-Location: document.html\r\n\r\n").Append(html).Append("\r\n");
            foreach (KeyValuePair<string, byte[]> p in parts)
            {
                sb.Append("--").Append(boundary).Append("\r\nContent-Type: image/").Append(Path.GetExtension(p.Key).TrimStart('.'))
                  .Append("\r\nContent-Transfer-Encoding: base64\r\nContent-Location: ").Append(p.Key).Append("\r\n\r\n")
                  .Append(Convert.ToBase64String(p.Value, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            sb.Append("--").Append(boundary).Append("--\r\n");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>PDF stand-in: the document's text on letter pages in Helvetica, no layout.</summary>
        internal static byte[] Pdf(Document doc)
        {
            List<string> lines = Text(doc).Replace("\r\n", "\n").TrimEnd('\n').Split('\n').ToList();
            List<List<string>> pages = new List<List<string>>();
            // Each page holds 50 lines and lines are not wrapped, so a long line runs past the
            // right edge. Aspose.Words wraps text at the page margins.
            for (int i = 0; i < Math.Max(lines.Count, 1); i += 50) pages.Add(lines.Skip(i).Take(50).ToList());
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<int> kids = new List<int>();
            foreach (List<string> page in pages)
            {
                StringBuilder content = new StringBuilder("BT /F1 11 Tf 72 720 Td 14 TL\n");
                foreach (string line in page)
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ")).Append(") '\n");
                content.Append("ET");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>";
            // Text is encoded in code page 1252 for the built-in Helvetica, so characters outside
            // that code page are not kept. Aspose.Words embeds fonts and keeps such characters.
            Encoding enc = Encoding.GetEncoding(1252);
            MemoryStream ms = new MemoryStream();
            List<long> offsets = new List<long>();
            Action<string> write = s => { byte[] b = enc.GetBytes(s); ms.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++) { offsets.Add(ms.Length); write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n"); }
            long xref = ms.Length;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) write(o.ToString("0000000000") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return ms.ToArray();
        }
    }
}
