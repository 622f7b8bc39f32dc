/*
 * Entry point that reads the .sbpro file named in args[0] and either decrypts it with
 * AESEncryption or uses it as it is. The XML then goes to ClientOpener for a letter or to
 * Correspondence for a batch. Errors are logged, and the log is flushed on every exit.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    static class Program
    {
        /// <summary>
        /// args[0]: a .sbpro file (AES hex or plain XML). &lt;processletter&gt; opens or creates a
        /// letter; &lt;transaction id&gt; elements run a correspondence batch.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                if (args.Length == 0 || !File.Exists(args[0]))
                {
                    Util.LogMessage("No " + Globals.APP_EXTN + " file given.");
                    return;
                }
                string text = File.ReadAllText(args[0]);
                // An empty result is taken to mean the input was not encrypted.
                string xml = new AESEncryption().Decrypt(text.Trim());
                //Handle unencrypted input.
                if (string.IsNullOrEmpty(xml))
                {
                    xml = text;
                }
                XDocument xdoc = XDocument.Parse(xml);
                if (xdoc.Descendants("processletter").Any())
                {
                    // The parsed document is written back out as text, so both paths receive an
                    // XML string.
                    new ClientOpener().Open(xdoc.ToString());
                }
                else
                {
                    Correspondence corr = new Correspondence();
                    // Run happens only if Parse accepts the document.
                    if (corr.Parse(xdoc.ToString()))
                    {
                        corr.Run();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // This also runs on the early return when no file is given.
                Util.LogFlush();
            }
        }
    }
}
