/*
 * Entry point that turns the first command-line argument into an input XML string and hands it to
 * SOProLauncher. The argument is either the path of an existing .sopro file, whose text is
 * decrypted or used as is, or a protocol link whose payload must decrypt. Main runs the launcher
 * only when some XML was obtained. It deletes the source .sopro file only when Run reports
 * success, and it flushes the log on every exit.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    static class Program
    {
        /// <summary>
        /// Shared between ProcessArguments and Main. It stays empty when no argument yields
        /// parseable XML, and then Main skips the launcher.
        /// </summary>
        private static string _InputXml = string.Empty;
        /// <summary>
        /// Set only for file input. For a link, File.Exists sees an empty path and nothing is
        /// deleted.
        /// </summary>
        private static string _SOPROFilePath = string.Empty;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SOProLauncher started.");
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                ProcessArguments(args);
                if (!string.IsNullOrEmpty(_InputXml))
                {
                    SOProLauncher platform = new SOProLauncher { InputXml = _InputXml };
                    if (platform.Run())
                    {
                        if (File.Exists(_SOPROFilePath))
                        {
                            File.Delete(_SOPROFilePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                Util.LogFlush();
            }
        }

        static void ProcessArguments(string[] args)
        {
            try
            {
                if (args.Length != 0)
                {
                    // Only an existing path with the sopro extension is read. An existing file
                    // with any other extension leaves the input empty, and a string that is not an
                    // existing path is treated as a link.
                    if (File.Exists(args[0]))
                    {
                        FileInfo fi = new FileInfo(args[0]);
                        if (fi.Extension.Equals("."+Constants.APP_EXTN,StringComparison.OrdinalIgnoreCase))
                        {
                            _SOPROFilePath = fi.FullName;
                            string tempFile = File.ReadAllText(fi.FullName);
                            Util.LogMessage(tempFile);
                            string sDXOFile = new AESEncryption().Decrypt(tempFile.Trim());
                            //Handle unencrypted input.
                            if (string.IsNullOrEmpty(sDXOFile))
                            {
                                sDXOFile = tempFile;
                            }
                            // Parsing and serializing again validates the XML. Malformed text
                            // throws, the exception is logged below, and _InputXml stays empty.
                            _InputXml = XDocument.Parse(sDXOFile).ToString();
                        }
                    }
                    else
                    {
                        string dynamicreport = args[0];
                        Util.LogMessage("Input param: " + dynamicreport);
                        dynamicreport = dynamicreport.Replace("sopro:", "").Replace("/", "").Replace("\\", "");
                        string sDXOFile = new AESEncryption().Decrypt(dynamicreport.Trim());
                        //Unencrypted link input is not accepted.
                        if (string.IsNullOrEmpty(sDXOFile))
                        {
                            return;
                        }
                        _InputXml = XDocument.Parse(sDXOFile).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
