using System;
using System.IO;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;


/// <summary>
/// SmartPost is a external desktop application designed to facilitate the process of archiving EMails with attachments.
/// It receives the EMails which are sent from external applications like EMail exchange client (Outlook),
/// so that the EMails can be archived with all the attachments along with the associated polcies.
/// </summary>
namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for Program.
	/// </summary>
    internal static class Program
    {
        #region XML_TAGS

        static readonly string TAG_APPNAME = "appname";
        static readonly string TAG_UI_OPTION = "ui_option";
        static readonly string TAG_CONTEXT_SEARCH_OPTION = "context_search_option";
        static readonly string TAG_SHOW_UI = "show_ui";
        static readonly string TAG_POSTMAIL_TO_POLICY = "postmail_to_policy";
        static readonly string TAG_MAIL_DETAIL = "mail_detail";
        static readonly string TAG_POST_MULTIPLE_MAILITEMS = "post_multiple_mailitems";
        static readonly string TAG_POST_APPCODE = "app_code";
        #endregion //XML_TAGS
        
        private static string _FilePath = string.Empty;
		private static bool _MailPosting;
        private static bool _CreateZipLogFile;

        /// <summary>
        /// Returned to the add-in, which uses it to decide whether posting succeeded.
        /// </summary>
        static int _ExitCode;

        /// <summary>
        /// Main is the starting entry point for Smartpost application. Main picks the values passed from the send mail add-on and 
        /// posts the mail to target folder.
        /// </summary>
        /// <param name="args">String[] containing the values given by send mail add-on.</param>
        /// <returns>int specifying the result of the posting. This is used by the add-on to determine if posting is successful or failed.</returns>
        [STAThread]
        private static int Main(string[] args)
        {
            try
            {
                SmartUtil.LogMessage("SmartPost started.");
                // Set first so every early return (no arguments, missing file, log-zip run)
                // reports Unknown_Error unless a posting result replaces it.
                _ExitCode = (int)PostingResult.Unknown_Error;

                try
                {
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                }
                catch (System.Exception)
                {
                    //Do nothing. EnableVisualStyles() fails on non .Net Framework. (Ex: Vista platform)
                }

                // With no arguments nothing runs. The finally block still logs the code, ends the
                // progress bar and flushes the log.
                if (!ProcessArguments(args))
                    return _ExitCode;

                if (_CreateZipLogFile)
                {
                    SmartPost smartPost = new SmartPost(0, ResourceHelper.APP_NAME);
                    smartPost.GetZipLogFile();
                    return _ExitCode;
                }

                if (_MailPosting)
                    ProcessPostMail();
                else
                    ProcessPostFile();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _ExitCode = (int)PostingResult.Failed;
            }
            finally
            {
                SmartUtil.LogMessage("Exit Code: " + Convert.ToString(_ExitCode));
                ProgressBar.End();
                SmartUtil.LogFlush();
            }

            return _ExitCode;
        }

        /// <summary>
        /// This routine is used by SmartPost Main method to inspect and accept arguments.
        /// </summary>
        /// <param name="args">String[] containing the values given by send mail add-on.</param>
        /// <returns>bool indicating true - if the parameters are accepted, else false.</returns>
        private static bool ProcessArguments(string[] args)
        {
            bool bProcess = false;

            try
            {
                if (args.Length > 0)
                {
                    // "-l" and "-m" are matched case-insensitively. With two or more arguments the
                    // path is args[1]. With one, args[0] is the path itself, so a single non-flag
                    // argument is sent to ProcessPostFile as an encoded path.
                    _CreateZipLogFile = args[0].Equals("-l", System.StringComparison.OrdinalIgnoreCase);
                    _MailPosting = args[0].Equals("-m", System.StringComparison.OrdinalIgnoreCase);
                    _FilePath = (args.Length > 1) ? args[1] : args[0];
                    bProcess = true;
                }
                SmartUtil.LogMessage("File path in argument: " + _FilePath);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return (bProcess);
        }

        /// <summary>
        /// This routine is used by SmartPost Main method to process mail. In this routine, the mail is read from the xml file which is created by 
        /// send mail add-on. The values in the xml file are pulled and the mail is posted to target folder.
        /// </summary>
        private static void ProcessPostMail()
        {
            try
            {
                // A missing XML file leaves the exit code at Unknown_Error.
                if (File.Exists(_FilePath))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(_FilePath);

                    string appName = SmartUtil.GetNodeValue(ref xmlDoc, TAG_APPNAME);
                    string contextSearchOption = SmartUtil.GetNodeValue(ref xmlDoc, TAG_CONTEXT_SEARCH_OPTION);
                    string uiOption = SmartUtil.GetNodeValue(ref xmlDoc, TAG_UI_OPTION);
                    string showUi = SmartUtil.GetNodeValue(ref xmlDoc, TAG_SHOW_UI);
                    string postMailToPolicy = SmartUtil.GetNodeValue(ref xmlDoc, TAG_POSTMAIL_TO_POLICY);
                    string mailPostingOption = SmartUtil.GetNodeValue(ref xmlDoc, TAG_POST_MULTIPLE_MAILITEMS);
                    string appCode = SmartUtil.GetNodeValue(ref xmlDoc, TAG_POST_APPCODE);
                    string strMail = string.Empty;

                    // Only the first mail_detail element is used, and its text is Base64-encoded.
                    // When it is absent the mail string stays empty.
                    XmlNodeList list = xmlDoc.GetElementsByTagName(TAG_MAIL_DETAIL);
                    if (list.Count > 0)
                        strMail = Converter.Base64ToString(list[0].InnerText);

                    bool bShowUi = Converter.ToBool(showUi);
                    bool bIsPostingMail = Converter.ToBool(postMailToPolicy);
                    int contextOption = SmartUtil.ToInt(contextSearchOption);
                    bool bIsPostingMultipleMail = Converter.ToBool(mailPostingOption);
                    int intuiOption = SmartUtil.ToInt(uiOption);
                    // A missing or unparsable ui_option becomes 0.
                    intuiOption = (intuiOption == SmartUtil.INT_NULL) ? 0 : intuiOption;
                    SmartPost smartPost = null;
                    SmartObject smartObj = null;
                    SmartObjectArray smartObjList = null;

                    // post_multiple_mailitems takes precedence over postmail_to_policy, which is
                    // read only for a single mail.
                    if (bIsPostingMultipleMail)
                        smartObjList = SmartObjectArray.FromXml(strMail);
                    else
                        smartObj = SmartObject.FromXml(strMail);

                    // Without a context_search_option value, the constructor without a context
                    // option is used.
                    if (contextOption == SmartUtil.INT_NULL)
                        smartPost = new SmartPost(intuiOption, appName);
                    else
                        smartPost = new SmartPost(intuiOption, appName, contextOption);

                    if (bIsPostingMultipleMail)
                    {
                        smartPost.PostMultipleMailItems(smartObjList, bShowUi, true);
                    }
                    else
                    {
                        if (bIsPostingMail)
                        {
                            // Static flag, set before the call that posts to the policy.
                            SmartPost.PostMailToPolicy = true;
                            smartPost.PostMailToPolicyPCMNotes(smartObj, true);
                        }
                        else
                            smartPost.PostMail(smartObj, bShowUi, true);
                    }

                    _ExitCode = (int)smartPost.GetPostingResult();
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
                _ExitCode = (int)PostingResult.Failed;
            }
        }

        /// <summary>
        /// This routine is used by SmartPost Main method to process file externally. The file path is encoded and send as value from external application.
        /// This is mostly used for testing tool which is developed for testing SmartPost.
        /// </summary>
        private static void ProcessPostFile()
        {
            try
            {
                // Here the argument is the Base64-encoded file path, not the path itself. An empty
                // argument or a missing decoded file leaves Unknown_Error.
                if (_FilePath.Length > 0)
                {
                    _FilePath = Converter.Base64ToString(_FilePath);
                    if (File.Exists(_FilePath))
                    {
                        SmartUtil.LogMessage("File exist: " + _FilePath);
                        SmartPost smartPost = new SmartPost();
                        smartPost.PostFile(_FilePath);
                        _ExitCode = (int)smartPost.GetPostingResult();
                    }
                    else
                    {
                        SmartUtil.LogMessage("File not exist: " + _FilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _ExitCode = (int)PostingResult.Failed;
            }
        }
    }
}
