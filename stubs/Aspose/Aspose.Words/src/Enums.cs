// Stand-in for the paid Aspose.Words library: the enums and option classes its callers use.
using System;
using System.Drawing;
using System.Text;

namespace Aspose.Words
{
    public enum SaveFormat { Unknown = 0, Doc = 10, Dot = 11, Docx = 20, Docm = 21, Dotx = 22, Dotm = 23, FlatOpc = 24, Rtf = 30, WordML = 31, Pdf = 40, Xps = 41, Html = 50, Mhtml = 51, Odt = 60, Text = 70 }
    public enum LoadFormat { Auto = 0, Doc = 10, Dot = 11, Docx = 20, Docm = 21, Dotx = 22, Dotm = 23, FlatOpc = 24, Rtf = 30, WordML = 31, Html = 50, Mhtml = 51, Odt = 60, Ott = 61, Text = 62, Unknown = 255 }
    public enum ViewType { Reading = 0, PageLayout = 1, Outline = 3, Normal = 4, WebLayout = 5 }
    public enum ProtectionType { NoProtection = -1, AllowOnlyRevisions = 0, AllowOnlyComments = 1, AllowOnlyFormFields = 2, ReadOnly = 3 }
    public enum ImportFormatMode { UseDestinationStyles = 0, KeepSourceFormatting = 1, KeepDifferentStyles = 2 }
    public enum HeaderFooterType { HeaderEven = 0, HeaderPrimary = 1, FooterEven = 2, FooterPrimary = 3, HeaderFirst = 4, FooterFirst = 5 }
    public enum NodeType { Any = 0, Document = 1, Section = 2, Body = 3, HeaderFooter = 4, Table = 5, Row = 6, Cell = 7, Paragraph = 8, Run = 21, FieldStart = 22, Shape = 18 }
    public enum BreakType { ParagraphBreak = 0, PageBreak = 1, ColumnBreak = 2, SectionBreakNewPage = 4, LineBreak = 6 }
    public enum LineStyle { None = 0, Single = 1, Thick = 2, Double = 3, Hairline = 5, Dot = 6 }
    public enum Underline { None = 0, Single = 1, Words = 2, Double = 3, Dotted = 4 }
    public enum NumberStyle { Arabic = 0, UppercaseRoman = 1, LowercaseRoman = 2, UppercaseLetter = 3, LowercaseLetter = 4 }

    public class Style { }

    public class ViewOptions
    {
        public ViewType ViewType { get; set; } = ViewType.PageLayout;
    }

    public class FileCorruptedException : Exception
    {
        public FileCorruptedException(string message, Exception inner) : base(message, inner) { }
    }

    public class LoadOptions
    {
        public LoadOptions() { }
        public LoadOptions(string password) { Password = password; }
        public string Password { get; set; }
        public LoadFormat LoadFormat { get; set; } = LoadFormat.Auto;
        public Encoding Encoding { get; set; }
    }

    public class FileFormatInfo
    {
        public LoadFormat LoadFormat { get; internal set; }
        public Encoding Encoding { get; internal set; }
    }

    public static class FileFormatUtil
    {
        public static FileFormatInfo DetectFileFormat(string fileName)
        {
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            return Detect(data);
        }

        internal static FileFormatInfo Detect(byte[] data)
        {
            FileFormatInfo info = new FileFormatInfo { LoadFormat = LoadFormat.Unknown };
            // Any data starting with 'P','K' is reported as Docx here, so ODT, DOCM, DOTX and
            // other zip packages all come back as Docx. Aspose.Words looks inside the package and
            // tells these formats apart.
            if (data.Length >= 4 && data[0] == 'P' && data[1] == 'K') { info.LoadFormat = LoadFormat.Docx; return info; }
            if (data.Length >= 4 && data[0] == 0xD0 && data[1] == 0xCF && data[2] == 0x11 && data[3] == 0xE0) { info.LoadFormat = LoadFormat.Doc; return info; }
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) info.Encoding = Encoding.UTF8;
            else if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE) info.Encoding = Encoding.Unicode;
            string head = (info.Encoding ?? Encoding.UTF8).GetString(data, 0, Math.Min(data.Length, 4096)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            if (head.StartsWith("{\\rt")) info.LoadFormat = LoadFormat.Rtf;
            else if (head.IndexOf("MIME-Version", StringComparison.OrdinalIgnoreCase) >= 0 && head.IndexOf("multipart/related", StringComparison.OrdinalIgnoreCase) >= 0) info.LoadFormat = LoadFormat.Mhtml;
            else if (head.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0 || head.StartsWith("<!DOCTYPE html", StringComparison.OrdinalIgnoreCase)) info.LoadFormat = LoadFormat.Html;
            else if (head.StartsWith("<?xml") && head.Contains("pkg:package")) info.LoadFormat = LoadFormat.FlatOpc;
            else if (data.Length > 0 && Array.IndexOf(data, (byte)0, 0, Math.Min(data.Length, 4096)) < 0 || info.Encoding != null) info.LoadFormat = LoadFormat.Text;
            return info;
        }
    }
}

namespace Aspose.Words.Saving
{
    public enum PdfTextCompression { None = 0, Flate = 1 }
    public enum ExportHeadersFootersMode { None = 0, PerSection = 1, FirstSectionHeaderLastSectionFooter = 2, FirstPageHeaderFooterPerSection = 3 }

    public class SaveOptions
    {
        public virtual SaveFormat SaveFormat { get; set; }

        public static SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            if (saveFormat == SaveFormat.Html || saveFormat == SaveFormat.Mhtml) return new HtmlSaveOptions(saveFormat);
            if (saveFormat == SaveFormat.Pdf) return new PdfSaveOptions();
            // Formats other than HTML, MHTML and PDF get a plain SaveOptions here, with only
            // SaveFormat set. Aspose.Words returns a subclass for each such format, for example
            // OoxmlSaveOptions for Docx or TxtSaveOptions for Text.
            return new SaveOptions { SaveFormat = saveFormat };
        }
    }

    public class HtmlSaveOptions : SaveOptions
    {
        public HtmlSaveOptions() : this(SaveFormat.Html) { }
        public HtmlSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
        public bool ScaleImageToShapeSize { get; set; } = true;
        public ExportHeadersFootersMode ExportHeadersFootersMode { get; set; } = ExportHeadersFootersMode.PerSection;
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
        public int ExpandedOutlineLevels { get; set; }
        public PdfTextCompression TextCompression { get; set; } = PdfTextCompression.Flate;
        public int PageIndex { get; set; }
        public int PageCount { get; set; } = int.MaxValue;
        public OutlineOptions OutlineOptions { get; } = new OutlineOptions();
    }

    public class OutlineOptions
    {
        public int ExpandedOutlineLevels { get; set; }
    }
}

namespace Aspose.Words.Drawing
{
    public enum ShapeType { Image = 75, TextPlainText = 136 }
    public enum RelativeHorizontalPosition { Margin = 0, Page = 1, Column = 2 }
    public enum RelativeVerticalPosition { Margin = 0, Page = 1, Paragraph = 2 }
    public enum WrapType { None = 3, Inline = 0, TopBottom = 1, Square = 2 }
    public enum VerticalAlignment { None = 0, Top = 1, Center = 2, Bottom = 3 }
    public enum HorizontalAlignment { None = 0, Left = 1, Center = 2, Right = 3 }
}

namespace Aspose.Words.Tables
{
    public enum RowAlignment { Left = 0, Center = 1, Right = 2 }
    public enum HeightRule { AtLeast = 0, Exactly = 1, Auto = 2 }
}

namespace Aspose.Words.Fields
{
    public enum FieldType { FieldNone = 0, FieldIf = 7, FieldNext = 41, FieldNextIf = 42, FieldMergeField = 59, FieldOther = 1000 }
}
