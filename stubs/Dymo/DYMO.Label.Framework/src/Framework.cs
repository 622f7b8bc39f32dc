// Stand-in for the DYMO Label Framework SDK (DYMO.Label.Framework.dll) and its LabelWriter printer.
// The real SDK drives the DYMO Label software and a USB printer; neither exists here.
// The "DYMO Label software" counts as installed when the environment variable DYMO_PRINTER_DIR
// is set (else GetPrinters throws, as the SDK does without its software). The folder it names is
// the one LabelWriter: connected when the folder exists. Print writes the filled label (the
// label XML with its Address/Barcode texts) to a file in that folder and names it on stdout.
// Only the members SmartExportPro calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace DYMO.Label.Framework
{
    /// <summary>
    /// Framework.Open loads the label file into a Label, and GetObjectByName wraps the matching
    /// child element under ObjectInfo in a LabelObject that reads and writes its Text, Type, Size
    /// and other child elements in place, so values set before Print are the ones it saves.
    /// BarcodeObject.Validate checks text by type: a character set for the Code 39 kinds, digits
    /// for the numeric kinds with an exact length or one more, and an even length for Code128C.
    /// </summary>
    public enum BarcodeType
    {
        Code39 = 1, Code39CS = 2, Code128Auto = 3, Code128A = 4, Code128B = 5, Code128C = 6, Code2of5 = 7,
        UpcA = 8, UpcE = 9, Ean8 = 10, Ean13 = 11, Codabar = 12, Code39LibR = 14, Code39LibL = 15,
        CodabarLibR = 16, CodabarLibL = 17, Code128Ean = 18, Itf14 = 19, Pdf417 = 21
    }

    public enum BarcodeSize { Small = 0, Medium = 1, Large = 2 }
    public enum BarcodeTextPosition { None = 0, Top = 1, Bottom = 2 }
    public enum HorizontalAlignment { Center, Left, Right }
    public enum RollSelection { Auto, Left, Right, Both }
    public enum BarcodeError { None = 0, EmptyText, InvalidCharacter, InvalidLength }

    public interface IPrinter
    {
        string Name { get; }
        bool IsConnected { get; }
    }

    public interface ILabelWriterPrinter : IPrinter
    {
        bool IsTwinTurbo { get; }
    }

    public interface IPrinters : IEnumerable<IPrinter> { }

    public interface ILabelWriterPrintParams
    {
        RollSelection RollSelection { get; set; }
    }

    public class LabelWriterPrintParams : ILabelWriterPrintParams
    {
        public RollSelection RollSelection { get; set; }
    }

    public interface ILabelObject
    {
        string Name { get; }
    }

    public interface ITextObject : ILabelObject
    {
        string Text { get; set; }
    }

    public interface IBarcodeObject : ILabelObject
    {
        BarcodeType BarcodeType { get; set; }
        BarcodeSize BarcodeSize { get; set; }
        BarcodeTextPosition TextPosition { get; set; }
        HorizontalAlignment HorizontalAlignment { get; set; }
        string BarcodeText { get; set; }
    }

    public interface ILabel
    {
        string[] ObjectNames { get; }
        ILabelObject GetObjectByName(string name);
        void Print(IPrinter printer);
        void Print(IPrinter printer, ILabelWriterPrintParams printParams);
    }

    public static class Framework
    {
        public static IPrinters GetPrinters()
        {
            string dir = Environment.GetEnvironmentVariable("DYMO_PRINTER_DIR");
            if (string.IsNullOrEmpty(dir))
                throw new InvalidOperationException("DYMO Label software is not installed.");
            return new Printers(new IPrinter[] { new LabelWriterPrinter("DYMO LabelWriter 450", dir) });
        }

        public static ILabel Open(string fileName)
        {
            return new Label(XDocument.Load(fileName));
        }
    }

    internal class Printers : IPrinters
    {
        private readonly IEnumerable<IPrinter> _printers;
        internal Printers(IEnumerable<IPrinter> printers) { _printers = printers; }
        public IEnumerator<IPrinter> GetEnumerator() { return _printers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    internal class LabelWriterPrinter : ILabelWriterPrinter
    {
        internal LabelWriterPrinter(string name, string folder) { Name = name; Folder = folder; }
        public string Name { get; }
        internal string Folder { get; }
        public bool IsConnected { get { return Directory.Exists(Folder); } }
        public bool IsTwinTurbo { get { return false; } }
    }

    /// <summary>A label object of the label file: its element under ObjectInfo.</summary>
    internal class LabelObject : ITextObject, IBarcodeObject
    {
        private readonly XElement _e;
        internal LabelObject(XElement e) { _e = e; }
        private string Get(string n) { return (string)_e.Element(n) ?? string.Empty; }
        private void Set(string n, object v) { _e.SetElementValue(n, v.ToString()); }
        private T GetEnum<T>(string n) where T : struct { T v; Enum.TryParse(Get(n), out v); return v; }
        public string Name { get { return Get("Name"); } }
        public string Text { get { return Get("Text"); } set { Set("Text", value ?? string.Empty); } }
        public string BarcodeText { get { return Get("Text"); } set { Set("Text", value ?? string.Empty); } }
        public BarcodeType BarcodeType { get { return GetEnum<BarcodeType>("Type"); } set { Set("Type", value); } }
        public BarcodeSize BarcodeSize { get { return GetEnum<BarcodeSize>("Size"); } set { Set("Size", value); } }
        public BarcodeTextPosition TextPosition { get { return GetEnum<BarcodeTextPosition>("TextPosition"); } set { Set("TextPosition", value); } }
        public HorizontalAlignment HorizontalAlignment { get { return GetEnum<HorizontalAlignment>("HorizontalAlignment"); } set { Set("HorizontalAlignment", value); } }
    }

    internal class Label : ILabel
    {
        private readonly XDocument _doc;
        internal Label(XDocument doc) { _doc = doc; }

        private IEnumerable<XElement> Objects
        {
            get { return _doc.Root.Elements("ObjectInfo").SelectMany(o => o.Elements()).Where(e => e.Element("Name") != null); }
        }

        public string[] ObjectNames { get { return Objects.Select(e => (string)e.Element("Name")).ToArray(); } }

        public ILabelObject GetObjectByName(string name)
        {
            XElement e = Objects.FirstOrDefault(o => (string)o.Element("Name") == name);
            if (e == null)
                throw new ArgumentException("No object named " + name);
            return new LabelObject(e);
        }

        public void Print(IPrinter printer) { Print(printer, null); }

        /// <summary>
        /// printParams is ignored, so RollSelection has no effect, while the real SDK uses it to
        /// choose the roll of a Twin Turbo printer.
        /// </summary>
        public void Print(IPrinter printer, ILabelWriterPrintParams printParams)
        {
            LabelWriterPrinter lw = printer as LabelWriterPrinter;
            if (lw == null || !lw.IsConnected)
                throw new InvalidOperationException("Printer is not connected.");
            string file = Path.Combine(lw.Folder, "label_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".label");
            _doc.Save(file);
            Console.WriteLine("DYMO stand-in: printed label to " + file);
            foreach (LabelObject o in Objects.Select(e => new LabelObject(e)))
                Console.WriteLine("  " + o.Name + ": " + o.Text.Replace("\n", " | "));
        }
    }

    /// <summary>A free barcode object, used to check barcode text before printing.</summary>
    public class BarcodeObject
    {
        public BarcodeType BarcodeType { get; set; }
        public string BarcodeText { get; set; }

        public BarcodeError Validate()
        {
            string t = BarcodeText ?? string.Empty;
            if (t.Length == 0)
                return BarcodeError.EmptyText;
            switch (BarcodeType)
            {
                case BarcodeType.Code39:
                case BarcodeType.Code39LibL:
                case BarcodeType.Code39LibR:
                    return Regex.IsMatch(t, @"^[0-9A-Z \-.$/+%]+$") ? BarcodeError.None : BarcodeError.InvalidCharacter;
                case BarcodeType.Code128C:
                case BarcodeType.Code2of5:
                case BarcodeType.Itf14:
                case BarcodeType.UpcA:
                case BarcodeType.UpcE:
                case BarcodeType.Ean8:
                case BarcodeType.Ean13:
                    if (!Regex.IsMatch(t, @"^[0-9]+$"))
                        return BarcodeError.InvalidCharacter;
                    int n = BarcodeType == BarcodeType.UpcA ? 11 : BarcodeType == BarcodeType.UpcE ? 6 :
                            BarcodeType == BarcodeType.Ean8 ? 7 : BarcodeType == BarcodeType.Ean13 ? 12 :
                            BarcodeType == BarcodeType.Itf14 ? 13 : 0;
                    if (n > 0 && t.Length != n && t.Length != n + 1)
                        return BarcodeError.InvalidLength;
                    if (BarcodeType == BarcodeType.Code128C && t.Length % 2 != 0)
                        return BarcodeError.InvalidLength;
                    return BarcodeError.None;
                default:
                    return t.Any(c => c > 127) ? BarcodeError.InvalidCharacter : BarcodeError.None;
            }
        }
    }
}
