/*
 * Entry point: logs startup and sets WinForms rendering defaults. It then either runs SmartDocPost
 * when called with "/u" and one value, or joins all arguments with "|" and passes them to
 * Connect.PostToSO. With no arguments it only logs. Exceptions are logged, and the log is flushed
 * in a finally block before exit.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SmartPostEXPlugin started.");
                // Both calls must come before any window is created;
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args != null && args.Length > 0)
                {
                    // Only exactly two arguments take this path; {"/u","x","y"} fails the count
                    // and is posted as the three items "/u|x|y".
                    if (args.Length == 2 && args[0].Equals("/u", StringComparison.OrdinalIgnoreCase))
                    {
                        SmartDocPost clsDocPost = new SmartDocPost();
                        clsDocPost.Run(args[1]);
                    }
                    else
                    {
                        //If there is more than one item multiple items are separated by "|"
                        try
                        {
                            // Rebuilds the "|" format that Connect.PostToSO splits, e.g.
                            // {"C:\a.txt","C:\b.txt"} becomes "C:\a.txt|C:\b.txt".
                            string multiFiles = string.Join("|", args);
                            Connect clsConnectPost = new Connect();
                            clsConnectPost.PostToSO(multiFiles);
                        }
                        catch (Exception ex)
                        {
                            Util.LogException(ex);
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
    }
}
