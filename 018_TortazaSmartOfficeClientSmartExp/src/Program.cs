/*
 * Starts the export tool from one input file: ProcessArguments reads the file named by the first
 * argument, decrypts it when that gives text and parses it as XML. A label file is written to a
 * temporary file and run by the label runner during argument processing. Other files set a process
 * type from the first element under 'soxls' and keep that element's XML. Main opens the main form
 * with these two static values only when a process type was set, and ends the progress bar and
 * flushes the log however it exits.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    internal static class Program
    {
        /// <summary>
        /// Set only by ProcessArguments; NONE means no form is opened.
        /// </summary>
        private static EnumInfo.eProcessType _ProcessType = EnumInfo.eProcessType.NONE;
        private static string _InputXml = string.Empty;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main (string[] args)
        {
            try
            {
                // Log information about the current instance of application
                Util.LogMessage("SmartExportPro started.");
                
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // Process application arguments
                if (!ProcessArguments(args) || _ProcessType == EnumInfo.eProcessType.NONE)
                {
                    // Unknown root names and label files both leave the type NONE, so Main returns
                    // here, after any label work is done.
                    return;
                }

                // Launch the application
                System.Windows.Forms.Application.Run(new Form_Main()
                {
                    ProcessType = _ProcessType,
                    InputXml = _InputXml
                });
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }
            finally
            {
                // Runs after a normal return, the early return and a logged exception alike.
                Util.ProgressBar.End();
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Process application arguments
        /// </summary>
        /// <param name="args">Argument list from Main.</param>
        /// <returns>True if input file contains expected values else False.</returns>
        private static bool ProcessArguments(string[] args)
        {
            bool hasValidParams = false;
            try
            {
                // Input need to be a file
                if (args.Length > 0 && System.IO.File.Exists(args[0]))
                {
                    FileInfo fi = new FileInfo(args[0]);
                    // Only the two configured extensions, compared without case, are processed;
                    // any other file returns false.
                    if (fi.Extension.Equals("." + Globals.APP_EXTN, StringComparison.OrdinalIgnoreCase) ||
                        fi.Extension.Equals("." + Globals.APP_EXTN_ELB, StringComparison.OrdinalIgnoreCase))
                    {
                        string contents;

                        // Get the contents of the file.
                        using (StreamReader sr = new StreamReader(fi.FullName))
                        {
                            // Read till the end of file.
                            contents = sr.ReadToEnd();
                        }

                        // Input file stream may be encrypted
                        AESEncryption aesEncryption = new AESEncryption();
                        // The trimmed content is tried as AES ciphertext; an empty result falls
                        // back to the untrimmed raw content as plain XML.
                        string encryptedData = aesEncryption.Decrypt(contents.Trim());

                        // If decryption didnt help, take the file content as-is
                        if (String.IsNullOrEmpty(encryptedData))
                        {
                            encryptedData = contents;
                        }

                        Util.LogMessage(String.Format("Input file: {0}", args[0]));
                        
                        bool isLabel = fi.Extension.Equals("." + Globals.APP_EXTN_ELB, StringComparison.OrdinalIgnoreCase);

                        // Parse it as an xml document
                        XDocument doc = XDocument.Parse(encryptedData);
                        if(!isLabel)
                        {
                            // Only the first child node of 'soxls' is read; when it is not an
                            // element the cast gives null and the name access throws, and a
                            // missing 'soxls' element throws too, both logged with false returned.
                            XElement rootNode = doc.Element("soxls").FirstNode as XElement;

                            // Unknown names leave the process type NONE but still count as valid
                            // parameters.
                            switch (rootNode.Name.LocalName)
                            {
                                case "dynamicreport":
                                    _ProcessType = EnumInfo.eProcessType.DYNAMIC_REPORT;
                                    _InputXml = rootNode.ToString();
                                    break;

                                case "export":
                                    _ProcessType = EnumInfo.eProcessType.EXPORT_LIST;
                                    _InputXml = rootNode.ToString();
                                    break;

                                case "upload":
                                    _ProcessType = EnumInfo.eProcessType.UPLOAD_TEMPLATE;
                                    _InputXml = rootNode.ToString();
                                    break;
                            }
                        }
                        else
                        {
                            // The label content is saved in the export temp directory under a name
                            // from GetUniqueString(5) with the .elb extension before the runner
                            // reads that file.
                            string filePath = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.EXPORT), SmartOfficeClientLib.Util.GetUniqueString(5) + ".elb");
                            File.WriteAllText(filePath, encryptedData);
                            DymoLabels dymoLabels = new DymoLabels();
                            dymoLabels.Run(filePath);
                        }

                        // Reached in both branches once parsing succeeds, so true does not mean a
                        // process type was set.
                        hasValidParams = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }
            finally
            {
                Util.ProgressBar.End();
                Util.LogFlush();
            }

            return hasValidParams;
        }
    }
}
