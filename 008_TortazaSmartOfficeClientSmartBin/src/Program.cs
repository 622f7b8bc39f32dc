/*
 * Parses command-line arguments, then either resets the printing status and returns, or decodes a
 * Base64 XML payload, loads SmartOffice info behind a progress bar and passes the decoded text to
 * a mail opener or a general opener. Exceptions are logged through SIHelper, and the finally block
 * ends the progress bar on every path.
 */
using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using System.Xml;
using System.Security.Principal;
using ProgressBar = Tortaza.SmartOffice.Client.SmartBinder.Util.ProgressBar;
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    static class Program
    {
        /// <summary>
        /// Set by ProcessArguments before Main reads them.
        /// </summary>
        private static Boolean _SendMail = false;
        private static string _InParam = string.Empty;
        private static Boolean _ResetPrintingStatus = false;

        

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                //check for the input parameter
                if (!ProcessArguments(args)) return;

                // A lone "-r" also becomes _InParam, but this branch returns before any decoding.
                if (_ResetPrintingStatus)
                {
                    SmartUtil.SetPrintingStatus(false);
                    SmartUtil.CleanLNPassword();
                    return;
                }
				_InParam = SmartUtil.Base64ToString(_InParam);

                oSIHelper.LogMessage("Input params:\r\n" + _InParam);

                XmlDocument oXMLDoc = new XmlDocument();
                // The document is only loaded here, so malformed XML throws into the catch and
                // neither opener runs.
                oXMLDoc.LoadXml(_InParam);

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                if (!oSIHelper.LoadSmartOfficeInfo())
                {                    
                    // The bar is ended before the error dialog appears.
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_LOGIN_FAILED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }                

                ProgressBar.End();
                if (_SendMail)
                {
                    MailClientOpener oMailClientOpener = new MailClientOpener();
                    oMailClientOpener.Open(_InParam);
                }
                else
                {
                    ClientOpener oClientOpener = new ClientOpener();
                    oClientOpener.Open(_InParam);
                }

            }
            catch (Exception exc)
            {
                oSIHelper.LogException(exc);
            }
            finally
            {
                oSIHelper.LogException(string.Empty);                
                ProgressBar.End();
            }
        }

        private static Boolean ProcessArguments(string[] args)
        {
            Boolean retVal = false;
            try
            {
                // With no arguments, false is returned and Main exits without logging.
                if (args.Length > 0)
                {
                    _ResetPrintingStatus = args[0].Equals("-r", StringComparison.OrdinalIgnoreCase);
                    _SendMail = args[0].Equals("-m", StringComparison.OrdinalIgnoreCase);
                    // The payload is the second argument when one exists, otherwise the first:
                    // {"-m","abc"} gives _SendMail true and "abc"; {"abc"} gives both flags false
                    // and "abc".
                    _InParam = args.Length > 1 ? args[1] : args[0];
                    retVal = true;
                }
            }
            catch (Exception exc)
            {
                SIHelper.Instance.LogException(exc);
            }
            return retVal;
        }
    }
}
