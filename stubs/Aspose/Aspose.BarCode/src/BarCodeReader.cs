// Stand-in for Aspose.BarCode.BarCodeRecognition (the paid barcode reader): reads the barcodes
// of an image file through the served ZXing.Net package.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.BarCode.BarCodeRecognition
{
    public sealed class DecodeType
    {
        public static readonly DecodeType Code128 = new DecodeType(ZXing.BarcodeFormat.CODE_128);

        internal readonly ZXing.BarcodeFormat Format;
        private DecodeType(ZXing.BarcodeFormat format) { Format = format; }
    }

    public class BarCodeReader
    {
        private readonly List<string> _codes = new List<string>();
        private int _index = -1;

        public BarCodeReader(string imagePath, DecodeType type)
        {
            using (Bitmap bitmap = new Bitmap(imagePath))
            {
                ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
                reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { type.Format };
                reader.Options.TryHarder = true;
                ZXing.Result[] results = reader.DecodeMultiple(bitmap);
                if (results != null)
                    _codes.AddRange(results.Select(r => r.Text));
            }
        }

        public bool Read()
        {
            if (_index + 1 >= _codes.Count) return false;
            _index++;
            return true;
        }

        public string GetCodeText()
        {
            return _index >= 0 && _index < _codes.Count ? _codes[_index] : null;
        }

        /// <summary>
        /// Empty in this stub, since the image is decoded and its bitmap disposed inside the
        /// constructor; Aspose's Close frees the reader's resources.
        /// </summary>
        public void Close() { }
    }
}
