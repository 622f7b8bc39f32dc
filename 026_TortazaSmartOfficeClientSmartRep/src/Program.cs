using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    static class Program
    {
        /// <summary>
        /// The fixed name makes every running instance share this mutex, and it is held until the
        /// finally block closes it.
        /// </summary>
        private static System.Threading.Mutex _Mutex = new System.Threading.Mutex(true, "BCEAB69E-057F-4F1E-828E-C159F66D57CB");

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                //if the application is run again but is not yet closed or in memory  exit inmediately
                if (!_Mutex.WaitOne(TimeSpan.Zero, true))
                {
                    // A zero timeout means a second instance never waits; it leaves here, and the
                    // finally block still flushes the log.
                    return;
                }

                //if app use disabled, show message and quit
                if (!IsAppEnable())
                {
                    Util.LogMessage("SmartReportPro is not enabled.");
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Login to SmartOffice
                SBDXOSession lSession = new SBDXOSession();
                SBDXOSession.eSessionStatus lSessionStatus = lSession.CheckSession();
                Util.LogException("Started");

                // Only a valid session opens the main window; any other status ends the process
                // without a message.
                if (lSessionStatus == SBDXOSession.eSessionStatus.SESSION_VALID)
                {
                    Application.Run(new Form_Main());
                }
            }
            catch (Exception lException)
            {
                Util.LogException(lException);
            }
            finally
            {
                // Runs on every exit path, including both early returns, so buffered log lines
                // reach the file.
                Util.LogFlush();
                _Mutex.Close();
            }
        }

        /// <summary>
        /// Function to check whether the app is enable or not
        /// </summary>
        /// <returns>true if enable false otherwise</returns>
        private static bool IsAppEnable()
        {
            // Starts as disabled, so a missing value or a failed read keeps the app from starting.
            bool lisEnable = false;

            try
            {
                object lRegValue = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Tortaza Inc\\SODI", "Enable_SmartReportPro");

                if (lRegValue != null)
                {
                   // The cast throws if the registry value is not a string; the catch logs it and
                   // the app stays disabled.
                   lisEnable = Converter.ToBool((string)lRegValue);
                }
            }
            catch (Exception l_Exception)
            {
                Util.LogException(l_Exception);
            }
            return lisEnable;
        }
    }
}
