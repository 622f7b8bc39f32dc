/*
 * Entry point run with a path to a .sodoc file. The file is read, decrypted when possible and
 * parsed, and the first image, ezmail or upload element is extracted along with a user id. That
 * element is saved to a uniquely named param file in the temp folder. The file is then handed
 * either to the SmartPostEx plugin, for upload, or to SmartDocumentViewer.exe after a session
 * check. The static fields carry ProcessArguments' results to the later steps, so it must run
 * first, and the log is flushed on every exit from Main.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartDocumentBridge
{
    internal static class Program
    {
        /// <summary>
        /// Set by ProcessArguments: the extracted element's XML, the user id whose session is
        /// checked, and whether an upload element was chosen, which picks the launch target.
        /// </summary>
        static string _InputXml = string.Empty;
        static string _UserID = string.Empty;
        static bool _IsFileUpload = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SmartDocumentBridge launched.");

                // False means no usable input, so nothing else runs, though the finally block
                // still flushes the log.
                if (!ProcessArguments(args))
                    return;

                Util.LogMessage("Input data:" + Environment.NewLine + _InputXml);

                // If the write fails the returned path may name no file; both launchers check
                // File.Exists(param) and return quietly.
                string param = CreateParamFile();

                if (_IsFileUpload)
                    OpenSmartPostExPlugin(param);
                else
                    OpenSmartDocViewer(param);
            }
            catch (Exception error)
            {
                Util.LogException(error);
            }
            finally
            {
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Process the startup arguments
        /// </summary>
        /// <param name="args"></param>
        static bool ProcessArguments(string[] args)
        {
            bool retval = false;

            try
            {
                // Only the first argument is read, and it must be an existing file whose extension
                // matches .sodoc ignoring case: Order.SODOC passes, Order.xml does not.
                if (args.Length > 0 && File.Exists(args[0]))
                {
                    FileInfo fi = new FileInfo(args[0]);

                    if (fi.Extension.Equals("." + Constants.APP_EXTN, StringComparison.OrdinalIgnoreCase))
                    {
                        string input = File.ReadAllText(fi.FullName);

                        // Content is first treated as encrypted; when decryption yields null or
                        // empty, the raw untrimmed text is parsed as plain XML instead.
                        string decrypted_input = new SmartOfficeClientLib.Cryptography.AESEncryption().Decrypt(input.Trim());

                        if (string.IsNullOrEmpty(decrypted_input))
                            decrypted_input = input;

                        Util.LogMessage($"Input file: {args[0]}" +
                                        $"{Environment.NewLine}Content: {decrypted_input}");

                        XDocument xd = XDocument.Parse(decrypted_input);

                        // The root must be named sodoc, or Element returns null and the
                        // dereference throws, which is caught and logged. xel is the root's first
                        // child, and a non-element first node ends with false.
                        XElement xel = xd.Element(XName.Get(Constants.APP_EXTN)).FirstNode as XElement;

                        if (xel != null)
                        {
                            // The search order is image, then ezmail, then upload, across the
                            // whole document rather than only under xel. Only an upload match sets
                            // _IsFileUpload, so a file with both image and upload goes to the
                            // viewer.
                            XElement element = xd.Descendants("image").FirstOrDefault();

                            if (element == null)
                                element = xd.Descendants("ezmail").FirstOrDefault();

                            if (element == null)
                            {
                                element = xd.Descendants("upload").FirstOrDefault();
                                _IsFileUpload = (element != null);
                            }

                            if (element != null)
                            {
                                XAttribute attr = element.Attribute("currentcontact");

                                // Any value that contains the text null, e.g. "null" or
                                // "nullable", is blanked.
                                if (attr != null && attr.Value.Contains("null"))
                                    attr.SetValue(string.Empty);

                                attr = element.Attribute("currentcontext");

                                if (attr != null && attr.Value.Contains("null"))
                                    attr.SetValue(string.Empty);

                                _InputXml = element.ToString();
                                // uid is read from the root's first child first and taken from the
                                // chosen element only when that is empty.
                                _UserID = SmartOfficeClientLib.Xml.GetAttributeValue(xel, "", "uid");

                                if (string.IsNullOrEmpty(_UserID))
                                    _UserID = SmartOfficeClientLib.Xml.GetAttributeValue(element, "", "uid");

                                retval = true;
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Util.LogException(error);
            }

            return retval;
        }

        static string CreateParamFile()
        {
            string paramfile = string.Empty;

            try
            {
                // GetUniqueString(4) varies the file name between runs; a file that already has
                // that name is deleted and replaced.
                string filename = $"param_{SmartOfficeClientLib.Util.GetUniqueString(4)}.xml";

                paramfile = Path.Combine(Util.GetTempDirectory(), filename);

                if (File.Exists(paramfile))
                    File.Delete(paramfile);

                FileStream fs = File.Create(paramfile);

                byte[] data = Encoding.UTF8.GetBytes(_InputXml);

                fs.Write(data, 0, data.Length);

                fs.Close();
                fs.Dispose();
            }
            catch (Exception /*ex*/)
            {
            }

            return paramfile;
        }

        static void OpenSmartDocViewer(string param)
        {
            try
            {
                if (!File.Exists(param))
                    return;

                // NOT_FOUND and NOT_VALID show the credential error, HAS_ROT_ISSUE returns with no
                // message here, and any other status goes on to the launch.
                SBDXOHelper.eSessionStatus status = new SBDXOHelper().CheckUserSession(_UserID, true);

                if (status == SBDXOHelper.eSessionStatus.SESSION_NOT_FOUND || status == SBDXOHelper.eSessionStatus.SESSION_NOT_VALID)
                {
                    MessageBox.Show(Resources.MSG_SDI_WRONG_CREDENTIAL, Constants.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (status == SBDXOHelper.eSessionStatus.HAS_ROT_ISSUE)
                {
                    //other responsibility is to display appropriate message
                    return;
                }

                // The viewer must be in the same folder as this assembly; if it is absent, nothing
                // is launched or logged.
                string filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName), "SmartDocumentViewer.exe");

                if (File.Exists(filepath))
                {
                    Process process = new Process()
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = filepath,
                            Arguments = $"\"{param}\"",
                            WindowStyle = ProcessWindowStyle.Normal,
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                }
            }
            catch (Exception error)
            {
                Util.LogException(error);
            }
        }

        /// <summary>
        /// Used for upload input and skips the session check; the plugin's path comes from its
        /// ProgId, and it gets /u followed by the quoted param path.
        /// </summary>
        static void OpenSmartPostExPlugin(string param)
        {
            try
            {
                if (!File.Exists(param))
                    return;

                string filepath = Registry.GetPathFromProgid("SmartOffice.SmartPostEXPlugin.SmartDocPost");

                if (File.Exists(filepath))
                {
                    Process process = new Process()
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = filepath,
                            Arguments = $"/u \"{param}\"",
                            WindowStyle = ProcessWindowStyle.Normal,
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                }
            }
            catch (Exception error)
            {
                Util.LogException(error);
            }
        }
    }
}
