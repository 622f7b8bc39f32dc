/*
 * Entry point that runs one of three tasks, chosen by the first command-line argument: /a records
 * analyzer details, /u uploads zipped logs through CloudHelper, and /d deletes a cached dialog
 * settings file. ProcessArguments sets the flags before Main checks them in that order, and the
 * first two tasks need a live session from SIHelper. Exceptions are logged, and the log is flushed
 * on exit.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    static class Program
    {
        /// <summary>
        /// At most one flag can be true, since all three are compared against the same first
        /// argument.
        /// </summary>
        private static bool _Analyze = false;//default value..
        private static bool _UploadLog = false;
        private static bool _DeleteDialogSettings = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SmartOfficeAnalyzer started.");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                ProcessArguments(args);

                // With no argument or an unrecognized one, no branch runs and the program just
                // exits.
                if (_Analyze == true)
                {
                    if (SIHelper.Instance.CheckSession() == true)
                    {
                        Util.InsertUpdateSADetails();
                    }
                }
                else if (_UploadLog == true)
                {
                    // If the session has expired, no upload is tried and SBDXOHelper.OpenSBDXO is
                    // called instead.
                    if (SIHelper.Instance.CheckSession() == true)
                    {
                        // UploadtoCloud ends the progress bar itself, and the finally below calls
                        // ProgressBar.End again.
                        ProgressBar.Start("Processing...");
                        CloudHelper ch = new CloudHelper();
                        ch.UploadtoCloud();
                    }
                    else
                    {
                        // User not logged-in as session expired
                        SBDXOHelper.OpenSBDXO();
                    }
                }
                else if (_DeleteDialogSettings == true)
                {
                    //Delete-DialogSettings file
                    string dialogsettingsfilepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc", "SODI Cache", "DialogSettings.xml");
                    // If the file does not exist, no message is shown and nothing is logged.
                    if (File.Exists(dialogsettingsfilepath))
                    {
                        File.Delete(dialogsettingsfilepath);
                        MessageBox.Show(ResourceHelper.MSG_RESETSETTINGS, "SmartOffice Desktop Integration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Util.LogMessage("DialogSettings deleted.");
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
                Util.LogMessage("SmartOfficeAnalyzer exited.");
                Util.LogFlush();
            }
        }

        private static void ProcessArguments(string[] args)
        {
            try
            {
                _Analyze = false;
                if (args.Length > 0)
                {
                    // The comparison trims whitespace and ignores case, so " /U " selects upload.
                    // Only args[0] is read; any further arguments are ignored.
                    _Analyze = (args[0].Trim().Equals("/a", StringComparison.OrdinalIgnoreCase)) ? true : false;
                    _UploadLog = (args[0].Trim().Equals("/u", StringComparison.OrdinalIgnoreCase)) ? true : false;
                    _DeleteDialogSettings = (args[0].Trim().Equals("/d", StringComparison.OrdinalIgnoreCase)) ? true : false;
                }
                else
                {
                    Util.LogMessage("SmartOfficeAnalyzer called without params");
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
