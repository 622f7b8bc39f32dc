/*
 * Exposes a COM-creatable object that posts files and mail items to the SO workspace and answers
 * session and rights queries. Each posting method resets _PostingResult, may show a progress bar
 * and run CheckSession, then passes the work to a new PostFile or PostMail object and stores the
 * outcome that GetPostingResult returns. CheckSession confirms the SIManager session and then
 * loads SO info. On failure it either shows UI or records SIManager.LastErrorText, depending on
 * bNotify. Most methods log exceptions and turn them into RESULT_ERROR, false or an empty string.
 * State is shared through the SIManager.Instance and ConfigManager.Instance singletons, so
 * settings made through one SmartPost are seen by every other.
 */
using System;
using System.IO;

using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;



namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// The Guid and ProgId fix the COM identity that clients use to create this class, so changing
    /// either breaks existing registrations.
    /// </summary>
    [
        Guid("346A8003-D5CA-46a6-AC51-456002CD1437"),
        ProgId("SmartOffice.SmartPost.SmartPostClass")
    ]
    public class SmartPost
    {
        /// <summary>
        /// This static property is used to identify if the user is posting mails to Policy PCMNotes
        /// This property is used in SIManager class to set subject &amp; body for the default SO outlook mail template
        /// </summary>
        public static bool PostMailToPolicy { get; set; }
        /// <summary>
        /// Runs when the assembly is unregistered from COM. It deletes the current user's settings
        /// subtree and ignores any failure, such as a missing key, so unregistration never fails
        /// here.
        /// </summary>
        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {
            try
            {
                string keyName = "SOFTWARE\\Tortaza Inc\\SmartMail";
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(keyName);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// UI option flags passed to every PostFile and PostMail created here. Constructors set it,
        /// and PostFile(string) overwrites it from the file's "__UIOptions" attribute.
        /// </summary>
        private int m_UIOption = 0;
        /// <summary>
        /// Context search option passed to PostMail. It stays 0 unless the four-argument
        /// constructor is used.
        /// </summary>
        private int m_ContextOption = 0;
        /// <summary>
        /// Outcome of the latest posting call on this instance. Each posting method resets it to
        /// RESULT_NONE first, so a result from an earlier call never carries over.
        /// </summary>
        private ePostingResult _PostingResult = ePostingResult.RESULT_NONE;
        /// <summary>
        /// Holds the singleton, so ShowUI and session state set through this field are shared with
        /// all other SmartPost instances.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;

        /// <summary>
        /// Parameterless constructor, needed for COM creation; UI option 0.
        /// </summary>
        public SmartPost()
        {
            m_UIOption = 0;
        }

        public SmartPost(int eUIOption)
        {
            m_UIOption = eUIOption;
        }

        /// <summary>
        /// AppName goes to the shared ConfigManager and becomes the caption of message boxes for
        /// every instance, not just this one.
        /// </summary>
        public SmartPost(int eUIOption, string AppName)
        {
            m_UIOption = eUIOption;
            ConfigManager.Instance.AppName = AppName;
        }

        public SmartPost(int eUIOption, string AppName, int eContextSearchOption)
        {
            m_UIOption = eUIOption;
            ConfigManager.Instance.AppName = AppName;
            m_ContextOption = eContextSearchOption;
        }

        /// <summary>
        /// Returns RESULT_NONE if no posting call has run on this instance yet.
        /// </summary>
        public Constants.ePostingResult GetPostingResult()
        {
            return this._PostingResult;
        }

        //Calls the native method PostFileToSO to start the file posting process
        public bool PostFile(SmartObject oSmartObject)
        {
            // The bool result only says whether the session check passed and no exception
            // occurred. The posting outcome itself, including a user cancel, is kept in
            // _PostingResult.
            _PostingResult = ePostingResult.RESULT_NONE;
            try
            {
                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_SESSION);
                // CheckSession(true) has already closed the progress bar and shown UI on failure.
                // _PostingResult stays RESULT_NONE here, whereas the PostMail overloads set
                // RESULT_CANCEL.
                if (!CheckSession(true))
                {
                    SmartUtil.LogMessage("CheckSession fails from PostFile");
                    return false;
                }

                PostFile postFile = new PostFile(m_UIOption);
                _PostingResult = postFile.PostFileToSO(oSmartObject);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _PostingResult = ePostingResult.RESULT_ERROR;
                return false;
            }
            finally
            {
                // The finally block also runs on the early return, so the progress bar is closed
                // on every path. After a failed check this means End is called twice.
                ProgressBar.End();
            }
            return true;
        }
        //Calls the native method PostMailToSO to start the email posting process // with the UI
        public ePostingResult PostMail(SmartObject oSmartObject, bool bShowUI)
        {
            // Defaults to running the progress bar and session check.
            return PostMail(oSmartObject, bShowUI, true);
        }

        //Calls the native method PostMailToSO to start the email posting process // with the UI
        public ePostingResult PostMail(SmartObject oSmartObject, bool bShowUI, bool bCheckSessionAndRights)
        {
            _PostingResult = ePostingResult.RESULT_NONE;
            // ShowUI is set on the shared SIManager before any check and keeps this value after
            // the call returns.
            _SIManager.ShowUI = bShowUI;

            try
            {
                // Callers that validated earlier can pass false to skip the progress bar and
                // session check. Despite the parameter name, only the session is checked here,
                // never rights.
                if (bCheckSessionAndRights)
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_SESSION);
                    if (!CheckSession(true))
                    {
                        _PostingResult = ePostingResult.RESULT_CANCEL;
                        return _PostingResult;
                    }
                }

                PostMail postMail = new PostMail(m_UIOption, m_ContextOption);
                postMail.ShowPostingUI = bShowUI;
                _PostingResult = postMail.PostMailToSO(oSmartObject);
                // Handles a silent post that found no contact. If SmartUtil.CheckPrintingStatus()
                // is true, the mail is skipped and logged with its To value, with no prompt.
                // Otherwise the user is asked, and OK reposts the same object with the posting UI
                // shown so contacts can be chosen. Cancel leaves RESULT_NOCONTACT_SELECTED as the
                // result.
                if (_PostingResult == ePostingResult.RESULT_NOCONTACT_SELECTED && !bShowUI)
                {
                    // Closes the progress bar before any prompt so it cannot sit over the message
                    // box. The finally block calls End again.
                    ProgressBar.End();
                    if (SmartUtil.CheckPrintingStatus())
                    {
                        string sLogMsg = ResourceHelper.MSG_EMAIL_SKIPPED + " " + oSmartObject.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.MailProp.To);
                        SmartUtil.LogMessage(sLogMsg);
                    }
                    else
                    {
                        DialogResult result = EzMessageBox.ShowMessage(ResourceHelper.MSG_NOCONTACTS_SELECTED,
                                           ConfigManager.Instance.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.OK)
                        {
                            postMail.ShowPostingUI = true;
                            _PostingResult = postMail.PostMailToSO(oSmartObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _PostingResult = ePostingResult.RESULT_ERROR;
            }
            finally
            {
                ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }
            return _PostingResult;
        }
        //Calls the native method PostMailToSO to start the email posting process // without the posting UI
        public ePostingResult PostMail(SmartObject oSmartObject)
        {
            // This overload always posts silently. It clears ShowUI on SIManager, ShowPostingUI on
            // PostMail and IsUIMode on ConfigManager, and IsUIMode is not restored afterwards. It
            // always checks the session and never offers the no-contact prompt.
            _PostingResult = ePostingResult.RESULT_NONE;
            SIManager.Instance.ShowUI = false;
            try
            {
                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_SESSION);
                if (!CheckSession(true))
                {
                    _PostingResult = ePostingResult.RESULT_CANCEL;
                    return _PostingResult;
                }
                PostMail postMail = new PostMail(m_UIOption, m_ContextOption);
                postMail.ShowPostingUI = false;
                ConfigManager.Instance.IsUIMode = false;
                _PostingResult = postMail.PostMailToSO(oSmartObject);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _PostingResult = ePostingResult.RESULT_ERROR;
            }
            finally
            {
                ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }
            return _PostingResult;
        }
        //Validate if the user is logged in to the SO workspace and established the session
        public bool IsUserLoggedIn(bool bNotify)
        {
            // Runs the same two steps as CheckSession: session, then LoadSmartOfficeInfo. An
            // inactive session shows a login message instead of opening SBDXO, LastErrorText is
            // never set, and an exception yields false.
            bool bLogin = false;
            try
            {
                bLogin = _SIManager.CheckSession;
                if (bLogin)
                {
                    bLogin = SIManager.Instance.LoadSmartOfficeInfo();
                    if (!bLogin)
                    {
                        SmartUtil.LogException(ResourceHelper.MSG_POSTMAIL_INVALIDSOINFO);
                        if (bNotify)
                        {
                            ProgressBar.End();
                            EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_INVALIDSOINFO, string.Empty, ConfigManager.Instance.AppName);
                        }
                    }
                }
                else
                {
                    // The inactive-session case is not logged, unlike a failed SO info load.
                    if(bNotify)
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_LOGINTOSO, string.Empty, ConfigManager.Instance.AppName);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return bLogin;
        }
        //Validate if the user has the posting rights in the SO
        public bool HasPostingRights()
        {
            // Passes 0. When that matches SR_NONE, the session-checking private overload below is
            // used.
            return HasPostingRights(0);
        }

        public bool HasPostingRights(int nSORights)
        {
            bool bRet = false;
            try
            {
                // SR_NONE is routed to the private overload, which checks the session under a
                // progress bar and tests only posting rights. Every other value reads flags
                // straight from SIManager with no session check.
                if (nSORights == (int)eSORights.SR_NONE)
                   return  HasPostingRights(true);

                // nSORights is read as a combination of eSORights flags, but only the exact
                // combinations listed below are recognised, and any other value falls through and
                // returns false. For example, SR_POSTING | SR_OUTLOOKMAIL needs both
                // HasOLMailRights and HasPostingRights to be true.
                switch(nSORights)
                {
                    case (int)eSORights.SR_OUTLOOKMAIL:
                        bRet = _SIManager.HasOLMailRights;
                        break;
                    case (int)eSORights.SR_LOTUSNOTESMAIL:
                        bRet = _SIManager.HasLNMailRights;
                        break;
                    case (int)eSORights.SR_POSTING:
                        bRet = _SIManager.HasPostingRights;
                        break;
                    case (int)(eSORights.SR_POSTING | eSORights.SR_OUTLOOKMAIL):
                        bRet = (_SIManager.HasOLMailRights && _SIManager.HasPostingRights);
                        break;
                    case (int)(eSORights.SR_POSTING | eSORights.SR_LOTUSNOTESMAIL):
                        bRet = (_SIManager.HasLNMailRights && _SIManager.HasPostingRights);
                        break;
                    case (int)(eSORights.SR_OUTLOOKMAIL | eSORights.SR_LOTUSNOTESMAIL):
                        bRet = (_SIManager.HasOLMailRights && _SIManager.HasLNMailRights);
                        break;
                    case (int)(eSORights.SR_POSTING | eSORights.SR_OUTLOOKMAIL | eSORights.SR_LOTUSNOTESMAIL):
                        bRet = (_SIManager.HasOLMailRights && _SIManager.HasLNMailRights && _SIManager.HasPostingRights);
                        break;
                    case (int)(eSORights.SR_ADD_CONTACTS | eSORights.SR_OUTLOOKMAIL):
                        bRet = (_SIManager.HasOLMailRights && _SIManager.HasContactAddRights);
                        break;
                    case (int)(eSORights.SR_ADD_ACTIVITY | eSORights.SR_OUTLOOKMAIL):
                        bRet = (_SIManager.HasOLMailRights && _SIManager.HasActivityAddRights);
                        break;



                }
            }
            catch (Exception ex)
            {
                    SmartUtil.LogException(ex);
            }
            finally
            {
                SmartUtil.LogException(string.Empty);
            }
            return bRet;
        }

        /// <summary>
        /// bShowUI controls only the progress bar. CheckSession(false) never shows dialogs and
        /// records a failure in LastErrorText instead.
        /// </summary>
        private bool HasPostingRights(bool bShowUI)
        {
            bool bRet = false;
            bool bValidSOInfo = false;
            try
            {
                if(bShowUI)
                    ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_POSTING_RIGHTS);
                if (CheckSession(false))
                {
                    bValidSOInfo = true;
                    bRet = _SIManager.HasPostingRights;
                }
                

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                bRet = false;
            }
            finally
            {
                if (bShowUI)
                    ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }

            // bValidSOInfo separates a session failure from missing rights, so the no-rights line
            // is logged only when the session and SO info were valid.
            if (bValidSOInfo && !bRet)
                SmartUtil.LogMessage("User does not have E-Mail Posting rights.");

            return bRet;
        }

        /// <summary>
        /// Returns an empty string when the session is invalid, without showing UI. ezmailId must
        /// not be null, because Contains is called on it directly.
        /// </summary>
        public string GetUniqueIdForMail(string ezmailId)
        {
            if (!CheckSession(false))
            {
                return string.Empty;
            }

            // Ids without the "EZMail." marker get the marker and the office id as a prefix. For
            // example, SOOfficeId "12" and id "abc" give "EZMail.12.abc". An id that contains the
            // marker anywhere passes through unchanged.
            if (!ezmailId.Contains("EZMail."))
                ezmailId = "EZMail." + _SIManager.SOOfficeId + "." + ezmailId;

            return _SIManager.GetUniqueIdForMail(ezmailId);
        }

        //Verify if the SO session is active and is not expired
        private bool CheckSession(bool bNotify)
        {

            //Note: In the case of error handling, for a few cases we are using the message string 
            //in the argument to the function SmartUtilLogException(string vsMessageDetails)
            //This is to log the notes to the SmartPost logs that can be accessed by the user through the Log dialog
            //We don't want to create new set of resource strings for every possible cases
            try
            {
                // The session must be active before LoadSmartOfficeInfo is tried. With bNotify,
                // the progress bar is closed and SBDXOHelper.OpenSBDXO is called. Without it, only
                // LastErrorText on the shared SIManager is set.
                if (!_SIManager.CheckSession)
                {
                    if (bNotify)
                    {
                        ProgressBar.End();
                        SBDXOHelper.OpenSBDXO();
                    }
                    else
                        _SIManager.LastErrorText = ResourceHelper.MSG_LOGINTOSO;
                    return false;
                }

                // LoadSmartOfficeInfo is called on every successful session check, so each checked
                // posting call runs it again.
                bool retVal = _SIManager.LoadSmartOfficeInfo();
                if (!retVal)
                {
                    SmartUtil.LogException(ResourceHelper.MSG_POSTMAIL_INVALIDSOINFO);
                    // Failure of the load is logged in both modes; the message box appears only
                    // with bNotify.
                    if (bNotify)
                    {
                        ProgressBar.End();
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_INVALIDSOINFO, string.Empty, ConfigManager.Instance.AppName);
                    }
                    else
                        _SIManager.LastErrorText = ResourceHelper.MSG_POSTMAIL_INVALIDSOINFO;
                        
                    return false;

                }
            }
            catch (Exception ex)
            {
                // An exception during the check counts as an invalid session.
                SmartUtil.LogException(ex);
                return false;
            }
            finally
            {
                SmartUtil.LogException(string.Empty);
            }
            return true;
        }
        //Gets the current context (policy) Id from SO workspace that is active.
        public string GetCurrentContextId()
        {
            // Returns an empty string if the lookup throws. The value found is logged with a
            // leading tab.
            string sContextId = string.Empty;
            try
            {

                sContextId = _SIManager.GetSOCurContextId();
                SmartUtil.LogMessage("\tSmartOffice Context ID : " + sContextId, true);

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return sContextId;
        }

        public void SetUIOptions(int UIOptions)
        {

        }
        public string GetLogFile()
        {
            return SmartUtil.GetLogFilePath();
        }
        public string GetLogFolder()
        {
            // The folder is taken as the parent directory of the log file path, not from a
            // separate setting.
            return Directory.GetParent(SmartUtil.GetLogFilePath()).FullName;
        }
        public string GetZipLogFile()
        {
            return _SIManager.GetZipLogFilePath();
        }

        public void SetOulookVerison(Constants.eOutlookVersion eOlVersion)
        {
            // Sets the version on the shared SIManager singleton. Exceptions are logged and not
            // rethrown.
            SIManager _SIManager = SIManager.Instance;

            try
            {
                SIManager.Instance.OutlookVersion = eOlVersion;
            }
            catch (Exception e)
            {
                SmartUtil.LogException(e);
            }
        }

        public string GetLastErrorMessage()
        {
            // Returns an empty string if retrieving the message throws.
            string sMessage = string.Empty;
            SIManager _SIManager = SIManager.Instance;
            try
            {
                sMessage = _SIManager.GetLastErrorMessage();
            }
            catch (Exception e)
            {
                SmartUtil.LogException(e);
            }


            return sMessage;
        }

        public int GetMaxUploadFileSize()
        {
            // The default CONFIG_NODE_FILESIZE_DEF is returned when SO info cannot be loaded or an
            // exception occurs. SO info is loaded on demand only if not yet loaded, and no session
            // check is made first.
            int iRetVal = Attributes.CONFIG_NODE_FILESIZE_DEF;
            try
            {
                if (!_SIManager.IsSOInfoLoaded)
                {

                    if (_SIManager.LoadSmartOfficeInfo())
                        iRetVal = _SIManager.UploadFileSize;
                }
                else
                {
                    iRetVal = _SIManager.UploadFileSize;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                SmartUtil.LogException(string.Empty);
            }
            return iRetVal;
        }

        #region Multi posting

        public ePostingResult PostMultipleMailItems(SmartObjectArray oSmartObjectArray, bool bShowUI)
        {
            // Defaults to running the progress bar and session check.
            return PostMultipleMailItems(oSmartObjectArray, bShowUI, true);
        }

        /// <summary>
        /// Follows the same steps as the bShowUI PostMail overload but without the no-contact
        /// retry. The whole array goes to PostMultipleMailToSO, which produces one result for the
        /// batch.
        /// </summary>
        public ePostingResult PostMultipleMailItems(SmartObjectArray oSmartObjectArray, bool bShowUI, bool bCheckSessionAndRights)
        {
            _PostingResult = ePostingResult.RESULT_NONE;
            // ShowUI stays set on the shared SIManager after the call.
            _SIManager.ShowUI = bShowUI;
            try
            {
                if (bCheckSessionAndRights)
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_SESSION);
                    if (!CheckSession(true))
                    {
                        _PostingResult = ePostingResult.RESULT_CANCEL;
                        return _PostingResult;
                    }
                }

                PostMail postMail = new PostMail(m_UIOption, m_ContextOption);
                postMail.ShowPostingUI = bShowUI;
                _PostingResult = postMail.PostMultipleMailToSO(oSmartObjectArray);
            }
            catch (Exception ex)
            {
                _PostingResult = ePostingResult.RESULT_ERROR;
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }
            return _PostingResult;
        }



        #endregion







        #region IPostingObject Members


        public ePostingResult PostMailToPolicyPCMNotes(SmartObject oSmartObject)
        {
            // Defaults to running the progress bar and session check.
            return PostMailToPolicyPCMNotes(oSmartObject, true);
        }

        /// <summary>
        /// Unlike the other mail paths, this sets neither ShowPostingUI nor SIManager.ShowUI, so
        /// the current shared ShowUI value applies. The static PostMailToPolicy property is not
        /// changed here.
        /// </summary>
        public ePostingResult PostMailToPolicyPCMNotes(SmartObject oSmartObject, bool bCheckSessionAndRights)
        {
            _PostingResult = ePostingResult.RESULT_NONE;
            try
            {
                if (bCheckSessionAndRights)
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROGRESS_VERIFY_SESSION);
                    if (!CheckSession(true))
                    {
                        _PostingResult = ePostingResult.RESULT_CANCEL;
                        return _PostingResult;
                    }
                }
                PostMail postMail = new PostMail(m_UIOption, m_ContextOption);
                _PostingResult = postMail.PostMailToPolicyPCMNotes(oSmartObject);

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _PostingResult = ePostingResult.RESULT_ERROR;
            }
            finally
            {
                ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }
            return _PostingResult;
        }


        #endregion
        #region SmartPostLauncher
        /// <summary>
        /// Entry point for posting from a file. It reads the whole file as UTF-8 XML, builds a
        /// SmartObject and logs the content. It then copies the contact, context, app name and UI
        /// options into shared state and this instance, and posts through PostFile(SmartObject).
        /// The method returns void; the posting outcome is read through GetPostingResult.
        /// </summary>
        public void PostFile(string filepath)
        {
            try
            {
                SmartObject oSmartObject = null;
                FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);
                if (stream != null)
                {
                    byte[] obj = new byte[stream.Length];
                    stream.Read(obj, 0, obj.Length);
                    stream.Close();
                    oSmartObject = SmartObject.FromXml(Encoding.UTF8.GetString(obj));
                    SmartUtil.LogMessage("File content: ");
                    SmartUtil.LogMessage(Encoding.UTF8.GetString(obj), true);
                }
                if (oSmartObject != null)
                {
                    _SIManager.SetCurrentContact(oSmartObject.GetAttrValue(FileProp.CurrentContact));
                    _SIManager.SetCurrentContext(oSmartObject.GetAttrValue(FileProp.CurrentContext));

                    string sAppName = oSmartObject.GetAttrValue(FileProp.AppName);
                    string sAppCode = oSmartObject.GetAttrValue(FileProp.AppCode);
                    string uiOptions = oSmartObject.GetAttrValue("__UIOptions");
                    // Convert.ToInt32 returns 0 for a null attribute, but throws on non-numeric
                    // text. The throw jumps to the outer catch, which skips the file deletion.
                    int iUIOptions = Convert.ToInt32(uiOptions);
                    bool bInvokeFromSO = Converter.ToBool(oSmartObject.GetAttrValue(FileProp.InvokeFromSO));
                    
                    // Overwrites this instance's UI option, so later calls on the same instance
                    // also use the file's value.
                    m_UIOption = iUIOptions;
                    // Changes the caption for all instances through the shared ConfigManager.
                    ConfigManager.Instance.AppName = sAppName;

                    this.PostFile(oSmartObject);
                }
                else
                    SmartUtil.LogMessage("File content error.");
                // The file is deleted whether posting succeeded or not, and a failed delete is
                // ignored.
                try
                {
                    File.Delete(filepath);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                // Errors while reading, parsing or posting are only logged; the caller gets no
                // signal.
                SmartUtil.LogException(ex);

            }
        }

        #endregion
    }
}
