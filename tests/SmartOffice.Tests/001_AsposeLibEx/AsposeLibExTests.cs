/*
 * Checks the barcode reader and how the wrapper classes react to a licence refusal. Each barcode
 * test writes its own file under a random name in the temp folder. One writes a CODE_128 image
 * with ZXing and expects the same text back. The other passes text saved as .png and expects an
 * empty string, not an exception. The last test expects four constructors to throw
 * FileNotFoundException.
 */
using System;
using System.IO;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using Xunit;

namespace SmartOffice.Tests.AsposeLibEx
{
    public class AsposeLibExTests
    {
        private static string TempFile(string ext)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call yields a new name
            // such as "<32 hex>.png" and tests never share a file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }

        [Fact]
        public void BarCode_ReadsCode128FromImage()
        {
            string png = TempFile(".png");
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.CODE_128,
                Options = new ZXing.Common.EncodingOptions { Width = 400, Height = 100 }
            };
            // The using block disposes the bitmap once it has been saved, which releases its hold
            // on the image before the reader opens the file.
            using (System.Drawing.Bitmap bmp = writer.Write("LTR-20931"))
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);

            Assert.Equal("LTR-20931", new BarCode().GetCodeTextFromBarCode(png));
        }

        [Fact]
        public void BarCode_GivesEmptyTextForFileThatIsNoImage()
        {
            // The .png extension does not make this an image, so any failure has to come from the
            // file's content.
            string txt = TempFile(".png");
            File.WriteAllText(txt, "not an image");

            Assert.Equal(string.Empty, new BarCode().GetCodeTextFromBarCode(txt));
        }

        [Fact]
        public void LicenceRefusal_StopsWordWorkbookAndMailClasses()
        {
            // No licence file ships, and the licence check stays in force: these classes
            // re-throw the refusal from their constructors (BarCode swallows it, above).
            Assert.Throws<System.IO.FileNotFoundException>(() => new Word());
            Assert.Throws<System.IO.FileNotFoundException>(() => new Workbook());
            Assert.Throws<System.IO.FileNotFoundException>(() => new EMailMessage());
            Assert.Throws<System.IO.FileNotFoundException>(() => new SMTPMail("127.0.0.1", 25, "", ""));
        }
    }
}
