/*
 * Builds SmartOffice mail objects from a mail client through COM and posts them, and also reads
 * back mail data exported by SmartOffice. The script creates a helper with AddMail, then the
 * property setters push attributes into that helper; setting Id tags the helper and caches it in
 * _hMailItems. AutoPostToECP gathers a SmartObject from every cached helper and posts one or
 * several through SmartPostHelper. ApplyPostingOptions should run first because it sets the dialog
 * and sent-from flags that posting reads. SetSmartMailProperties takes the other direction: it
 * parses the one-shot export file into fields that the getters then return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

using Aspose = Tortaza.SmartOffice.Client.AsposeLibEx;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// The same Guid string is what SetSmartMailProperties searches for in the export file, so a
    /// change here has to be matched there.
    /// </summary>
    [Guid("55B82066-9255-4f0e-BF13-46D851C8F261")]
    [ProgId("SmartOffice.SmartMailLNPlugin.Post")]
    public class Post
    {
        #region Constants
        /// <summary>
        /// Used only by the BodyText setter to turn tabs and double spaces into single spaces.
        /// </summary>
        public static readonly string TAB = "\t";
        public static readonly string SINGLE_SPACE = " ";
        public static readonly string DBL_SPACE = "  ";
        #endregion

        #region Private variables
        /// <summary>
        /// Helper for the mail currently being built; AddMail replaces it, and earlier helpers stay
        /// reachable only through _hMailItems once their Id has been set.
        /// </summary>
        private LNHelper lnHelper;
        /// <summary>
        /// Filled by ParseInputXml and read back through the To getter; the To setter does not
        /// write it.
        /// </summary>
        private string m_sTo;
        private string m_sSubject;
        private string m_sBcc;
        private string m_sMailData;
        private string m_sComposeType;
        /// <summary>
        /// Holds full paths; null until ParseInputXml finds attachments, which makes
        /// AttachmentCount return 0.
        /// </summary>
        private string[] m_sAttachments;
        /// <summary>
        /// Only helpers added here by the Id setter are posted by AutoPostToECP.
        /// </summary>
        private Hashtable _hMailItems;             // key - mail item id, value - agent object

        #endregion

        #region Profile/Registry Functions - Register/Unregister
        /// <summary>
        /// Remove our CLSID and ProgID from the registry.
        /// </summary>
        /// <param name="t">The class to register as a COM object</param>
        [ComUnregisterFunction]
        public static void CustomUnregister(Type t)
        {
            // Any exception ends the remaining steps and is discarded, so COM unregistration
            // itself does not report a failure.
            try
            {
                Util.CleanRegistry(t);
                Util.ClearProfile();
                string sKey = "SOFTWARE\\Tortaza Inc\\SmartMail\\PostingOptions";
                // Runs last, so a throw in CleanRegistry or ClearProfile leaves the posting
                // options key in place.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(sKey);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Register function to add custom keys.
        /// </summary>
        /// <param name="t"></param>
        [ComRegisterFunction]
        public static void CustomRegister(Type t)
        {
        }
        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Passed to SmartPostHelper as the show-dialog flag; ApplyPostingOptions and the context
        /// confirmation in AutoPostToECP change it, and the value carries over to later posts on
        /// this instance.
        /// </summary>
        private bool m_EnablePostingDialog = true;
        /// <summary>
        /// Set by ApplyPostingOptions or by a successful SetSmartMailProperties; when true,
        /// AutoPostToECP posts a context mail without asking for confirmation.
        /// </summary>
        private bool m_bSentFromSO = false;
        /// <summary>
        /// Cleared by CurrentSOContextId before parsing and written by the ContextID setter.
        /// </summary>
        private string m_ContextId = string.Empty;
        private string m_sCc = string.Empty;
        private string m_sBody = string.Empty;

        /// <summary>
        /// All setup errors are swallowed, so construction never fails for the COM caller.
        /// </summary>
        public Post()
        {
            try
            {
                _hMailItems = new Hashtable();
                
                // SetCompatibleTextRenderingDefault throws if a Windows Forms window already
                // exists in the process; the catch then also skips CheckAndSetDefaults.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Writes default posting options the first time, so later reads through
                // Util.GetPostingOption find values.
                CheckAndSetDefaults();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Check if default settings exists in registry,
        /// if not the set the default settings in registry
        /// </summary>
        private void CheckAndSetDefaults()
        {
            try
            {
                string sKey = "SOFTWARE\\Tortaza Inc\\SmartMail\\PostingOptions";
                // The key is opened read-only only to test whether it exists; the handle is closed
                // at once when it does.
                RegistryKey key = 
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser).OpenSubKey(sKey, false);

                // A missing key means options were never written, so all defaults are written in
                // one go.
                if(key == null)
                    Setting.SetDefaultSettings();
                else
                    key.Close();
            }
            catch( Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Add the SmartOffice mail capabilities to an existing Notes mail object.
        /// </summary>
        public void AddMail()
        {
            try
            {
                // A new helper for each mail; every setter below dereferences lnHelper, so AddMail
                // must be called before any of them.
                lnHelper = new LNHelper();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }   
        }

        /// <summary>
        /// Launches the SmartOffice Options dialog
        /// </summary>
        public void PostingOptions()
        {
            try
            {
                // Refreshes server info only while the server is active, so the dialog shows
                // current settings.
                if(SIManager.Instance.IsServerActive)
                    SIManager.Instance.LoadSmartOfficeInfo();
                
                PostingOption postingOption = new PostingOption();
                // Modal; the call returns only after the user closes the options dialog.
                postingOption.ShowDialog();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Sets the unique id for each mail file.
        /// Adds the agent object instance to the hashtable for
        /// future reference
        /// </summary>
        public string Id
        {
            // A repeated id is ignored: the current helper is neither tagged nor cached, so a
            // second AddMail with id "A" leaves that new helper out of posting.
            set
            {
                if (!_hMailItems.ContainsKey(value))
                {
                    // The same value is stored as both the unique id and the message id.
                    lnHelper.AddAttrToSOObject(MailProp.MailUniqueId, value);
                    lnHelper.AddAttrToSOObject(MailProp.MessageID, value);
                    //Cache out the mail items. This will be requied for customer using multiple attachments
                    _hMailItems.Add(value, lnHelper);
                }
            }
        }

        /// <summary>
        /// Sets the subject of the mail
        /// </summary>
        public string Subject
        {
            // Returns the subject parsed by SetSmartMailProperties, not a value passed to the
            // setter.
            get
            {
                return m_sSubject;
            }
            set
            {
                string subject = value;
                // Stored as Base64; SetBody decodes it with Util.Base64ToString before appending
                // to it, so the two must stay symmetric.
                subject = Util.String2Base64(subject);
                lnHelper.AddAttrToSOObject(MailProp.Subject, subject);
            }
        }

        /// <summary>
        /// Sets the from in the mail
        /// </summary>
        public string From
        {
            set
            {
                // Passed through unchanged, with no splitting or encoding.
                lnHelper.AddAttrToSOObject(MailProp.From, value);
            }
        }

        /// <summary>
        /// Sets the recipient's list in the 'TO' address
        /// </summary>
        public string To
        {
            get
            {
                return m_sTo;
            }
            set
            {
                string temp = value;
                // The whole string goes to the helper as one TO value, unlike CC and BCC, which
                // are split on ';'.
                lnHelper.AddRecipient(ADDRESSTYPE.TO, temp);
            }
        }

        /// <summary>
        /// Sets the CC addrress
        /// </summary>
        public string CC
        {
            get
            {
                return m_sCc;
            }
            set
            {
                string temp = value;
                // RemoveEmptyEntries drops blanks: "a;;b;" adds two CC recipients, a and b. A null
                // value throws here, and the exception reaches the COM caller because the setter
                // has no catch.
                string[] split = temp.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                foreach(string str in split)
                    lnHelper.AddRecipient(ADDRESSTYPE.CC, str);
            }
        }

        /// <summary>
        /// Sets the BCC addrress
        /// </summary>
        public string BCC
        {
            get
            {
                return m_sBcc;
            }
            set
            {
                string temp = value;
                // Same splitting rule as CC: "x;y" adds two BCC recipients.
                string[] split = temp.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                foreach(string str in split)
                    lnHelper.AddRecipient(ADDRESSTYPE.BCC, str);
            }
        }

        /// <summary>
        /// The body of the mail. Set only the text part of the mail body.
        /// </summary>
        public string BodyText
        {
            get
            {
                return m_sBody;
            }
            set
            {
                string body = value;
                // An empty or null body becomes one space, so the attribute is never empty.
                if (string.IsNullOrEmpty(body))
                    body = " ";

                // Tabs become spaces first, so a tab next to a space collapses further. Replace
                // makes a single pass, so four spaces become two, not one.
                body = body.Replace(TAB, SINGLE_SPACE);
                body = body.Replace(DBL_SPACE, SINGLE_SPACE);

                lnHelper.AddAttrToSOObject(MailProp.Body, body);
            }
        }

        /// <summary>
        /// The setter takes a file path, not text, and hands it to SetBody; the getter returns the
        /// body parsed by SetSmartMailProperties.
        /// </summary>
        public string Body
        {
            get
            {
                return m_sBody;
            }

            set
            {
                SetBody(value);
            }
        }

        /// <summary>
        /// Sets the importance of the mail
        /// </summary>
        public string Importance
        {
            set
            {
                string temp = value;
                // Int32.Parse throws on non-numeric text, and the exception reaches the caller.
                int priority_LN = Int32.Parse(temp);
                int priority_SO = 1;//1-Low, 3-Normal, 5-High

                // Maps client priority 1, 2, 3 to SmartOffice 1, 3, 5; any other number, for
                // example 7, keeps the initial 1 (Low).
                switch (priority_LN)
                {
                    case 1:
                        priority_SO = 1;
                        break;
                    case 2:
                        priority_SO = 3;
                        break;
                    case 3:
                        priority_SO = 5;
                        break;
                    default:
                        break;
                }
                lnHelper.AddAttrToSOObject(MailProp.MailPriority, priority_SO.ToString());
            }
        }

        /// <summary>
        /// Sets the posted date
        /// </summary>
        public string SentOn
        {
            set
            {
                // DateTime.Parse uses the current culture. The value is converted to UTC and
                // formatted without zero padding, so 9:05:07 is written as "9:5:7".
                DateTime dt = DateTime.Parse(value);
                dt = dt.ToUniversalTime();
                string date = string.Format("{0}-{1}-{2} {3}:{4}:{5}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                lnHelper.AddAttrToSOObject(MailProp.DateSent, date);
            }
        }

        /// <summary>
        /// Sets the receive date
        /// </summary>
        public string RecievedOn
        {
            set
            {
                // Same parsing, UTC conversion and unpadded format as SentOn.
                DateTime dt = DateTime.Parse(value);
                dt = dt.ToUniversalTime();
                string date = string.Format("{0}-{1}-{2} {3}:{4}:{5}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                lnHelper.AddAttrToSOObject(MailProp.DateReceived, date);
            }
        }

        /// <summary>
        /// Sets the size of the mail in bytes
        /// </summary>
        public long MailSize
        {
            set
            {
                // The byte count is turned into display text by Util.GetFileSizeText before it is
                // stored.
                string temp = Util.GetFileSizeText(value);
                lnHelper.AddAttrToSOObject(MailProp.MailSize, temp);
            }
        }

        /// <summary>
        /// Flag indicating whether a mail has originated from 
        /// SmartOffice or Application
        /// True - mail sent from SO
        /// False - mail sent from Application
        /// </summary>
        public bool SentFromSO
        {
            get
            {
                return m_bSentFromSO;
            }
        }

        /// <summary>
        /// Gets the mail attachments prepared from SmartOffice
        /// </summary>
        public string[] Attachments
        {
            get
            {
                return m_sAttachments;
            }
        }

        /// <summary>
        /// Returns the number of attachments sent in the mail
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                // GetLength(0) of a one-dimensional array is its element count.
                if (m_sAttachments != null)
                    return m_sAttachments.GetLength(0);
                else
                    return 0;
            }
        }

        /// <summary>
        /// The setter stores the id both locally and on the helper under the literal "ContextId",
        /// the attribute name AutoPostToECP reads.
        /// </summary>
        public string ContextID
        {
            get
            {
                return m_ContextId;
            }
            set
            {
                m_ContextId = value;
                lnHelper.AddAttrToSOObject("ContextId", m_ContextId);
            }
        }

        #endregion

        /// <summary>
        /// Extracts the body from the mail file and sets it on the mail object
        /// </summary>
        /// <param name="filepath">Absolute Path of MailData.xml</param>
        private void SetBody(string filepath)
        {
            // Chooses a converter by extension: .eml goes through EMailMessage, any other file is
            // converted to HTML by Word, and a missing path gives a one-space body.
            try
            {
                string data = string.Empty;

                
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    FileInfo info = new FileInfo(filepath);
                    // The extension comparison ignores case, so ".EML" also takes this branch.
                    if(info.Extension.Equals(".eml", StringComparison.OrdinalIgnoreCase))
                    {
                        Aspose.EMailMessage eMail = new Aspose.EMailMessage();
                        // RemoveEncoding returns the path of a rewritten copy, or empty when no
                        // change was made, in which case the original file is loaded.
                        string newFilePath = RemoveEncoding(filepath);
                        
                        if(!string.IsNullOrEmpty(newFilePath))
                            eMail.Load(newFilePath, Aspose.EMailMessage.eMessageFormat.EML);
                        else
                            eMail.Load(filepath, Aspose.EMailMessage.eMessageFormat.EML);

                        // The HTML body is preferred, and the text body is used only when the HTML
                        // body is empty.
                        data = eMail.HtmlBody;

                        //For MIME type messages. The HTML conversion by aspose does not seem to work well.
                        //Hence, as a second level of failsafe, we fetch the text if Body is unavailable
                        if(string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(eMail.TextBody))
                        {
                            // For a text-only mail the stored Base64 subject is decoded, suffixed
                            // and re-encoded. It assumes Subject was set before Body so the suffix
                            // joins the real subject.
                            data = eMail.TextBody;
                            string subject = Util.Base64ToString(lnHelper.GetAttrValue(MailProp.Subject));
                            subject = subject + " " + Resource.TXT_ENCRYPTED_EMAIL;
                            lnHelper.AddAttrToSOObject(MailProp.Subject, Util.String2Base64(subject));
                        }

                        // Informational line written through the exception log.
                        Util.LogException("Body FilePath: " + filepath + "\r\nAttachments Count:" + Convert.ToString(eMail.AttachmentCount));
                    }
                    else
                    {
                        // A random subfolder next to the source file. Removing the dot from
                        // GetRandomFileName keeps the folder name free of an extension-like part.
                        string folder = info.DirectoryName + "\\" + Path.GetRandomFileName().Replace(".","");

                        string tempFile = folder + "\\Email.html";
                        try
                        {
                            // Errors are ignored; if the folder cannot be created, SaveAs below
                            // fails and the outer catch logs it.
                            if(Directory.Exists(folder))
                                Directory.Delete(folder, true);
                            
                            Directory.CreateDirectory(folder);
                        }
                        catch(Exception)
                        {
                        }

                        // Word writes the HTML plus any companion files, such as images, into the
                        // same folder.
                        Aspose.Word word = new Aspose.Word();
                        word.SetSaveFormat = Aspose.Word.eSaveFormat.HTML;
                        word.SetViewType = Aspose.Word.eViewType.PageLayout;
                        word.SaveAs(filepath, tempFile);

                        if (File.Exists(tempFile))
                        {
                            // The whole file is read into memory in one buffer.
                            FileStream fs = File.Open(tempFile, FileMode.Open, FileAccess.Read);
                            byte[] b = new byte[fs.Length];
                            fs.Read(b, 0, b.Length);
                            fs.Close();
                            // Decoded as UTF-8, then the first character is dropped; on an empty
                            // file Remove throws and the outer catch leaves the body unset.
                            data = Encoding.UTF8.GetString(b);
                            //Remove initial \uFEFF that got appended when aspose converts to HTML
                            data = data.Remove(0, 1);
                        }

                        // Every file except the HTML itself is copied, overwriting, into the Notes
                        // attach folder and registered by its name only.
                        string[] files = Directory.GetFiles(folder, "*.*", SearchOption.TopDirectoryOnly);
                        foreach (string attachment in files)
                        {
                            if (attachment.Equals(tempFile, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            FileInfo temp = new FileInfo(attachment);
                            string newPath = Util.GetTempNotesAttachFolder() + temp.Name;
                            File.Copy(attachment, newPath, true);
                            lnHelper.AddMailAttachment(temp.Name);
                        }
                    }
                }
                else
                    data = " ";

                // Stored as plain text, unlike Subject, which is Base64.
                lnHelper.AddAttrToSOObject(MailProp.Body, data);
            }
            catch (Exception ex)
            {
                Util.LogException("Body FilePath : " + filepath);
                Util.LogException(ex);
            }

        }

        /// <summary>
        /// Ends the mail message and commits to SmartOffice
        /// </summary>
        public void AutoPostToECP()
        {
            // Posts every cached mail, or posts nothing when a count limit or a context rule
            // blocks it.
            try
            {
                if (_hMailItems != null)
                {
                    SmartObjectArray arMails = new SmartObjectArray();

                    // Hashtable order is not defined, so multiple mails reach
                    // PostMultipleMailItems in no fixed order.
                    System.Collections.IEnumerator myEnumerator = _hMailItems.Keys.GetEnumerator();
                    while (myEnumerator.MoveNext())
                    {
                        LNHelper objAgent = (LNHelper)_hMailItems[myEnumerator.Current];

                        if (objAgent == null)
                            continue;

                        // Helpers that return no SmartObject are skipped and do not count toward
                        // the limit.
                        SmartObject mail = objAgent.GetSmartObject();
                        if (mail != null)
                            arMails.Add(mail);
                    }

                    int count = arMails.Count;
                    if (count > 0)
                    {
                        // The server's limit is loaded with the SmartOffice info, as 021 does.
                        SIManager.Instance.LoadSmartOfficeInfo();
                        int maxMailPostingCount = SIManager.Instance.MultipleEmailPostingSize;
                        // With a limit of 10 and 12 cached mails, the user sees the limit message
                        // and none of them is posted.
                        if (count > maxMailPostingCount)
                        {
                            string msg = string.Format(ResourceHelper.MSG_MAIL_POSTING_COUNT, maxMailPostingCount);
                            EzMessageBox.ShowMessage(msg, ResourceHelper.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            return;
                        }

                        // Bit flags built from the registry options; see GetAdvancedOptions.
                        int option = GetAdvancedOptions();
                        SmartPostHelper helper = new SmartPostHelper();
                        // A single mail without a context id is posted at once with the current
                        // dialog flag.
                        if (count == 1)
                        {
                            //Get smart object
                            SmartObject mail = arMails.GetAt(0);
                            string contextId = mail.GetAttrValue("ContextId");
                            if (string.IsNullOrEmpty(contextId))
                                helper.PostMail(mail, m_EnablePostingDialog, option, 0);
                            else
                            {
                                // Mails that came from SmartOffice skip the prompt. Yes posts
                                // silently into the context; No clears ContextId and posts with
                                // the dialog shown.
                                if (!m_bSentFromSO)
                                {
                                    DialogResult result = 
                                        EzMessageBox.ShowMessage(ResourceHelper.Msg_Context_Post_Confirmation, ResourceHelper.AppName, 
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                    if (result == DialogResult.Yes)
                                        m_EnablePostingDialog = false;
                                    else
                                    {
                                        m_EnablePostingDialog = true;
                                        mail.SetAttrValue("ContextId", string.Empty);
                                    }
                                }

                                helper.PostMail(mail, m_EnablePostingDialog, option, 0);
                            }
                        }
                        else if (count > 1)
                        {
                            //If multi-select, check if any mail item has context id. If yes, then post could happen only for the first one. 
                            for (int i = 0, n = arMails.Count; i < n; i++)
                            {
                                string contId = arMails.GetAt(i).GetAttrValue("ContextId");
                                if (!string.IsNullOrEmpty(contId))
                                {
                                    EzMessageBox.ShowMessage(ResourceHelper.Msg_MultiMailSelect_ContextPosting, ResourceHelper.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                            // Reached only when no mail in the batch carries a context id.
                            helper.PostMultipleMailItems(arMails, m_EnablePostingDialog, option, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Adds the mail attachment
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Size"></param>
        public void AddAttachment(string FileName, uint Size)
        {
            // Only the file name goes to the helper; the Size argument is not used.
            lnHelper.AddMailAttachment(FileName);
        }
        
        /// <summary>
        /// Embedded images are registered through the same call as ordinary attachments.
        /// </summary>
        public void AddEmbeddedImage(string FileName)
        {
            lnHelper.AddMailAttachment(FileName);
        }

        /// <summary>
        /// Apply posting options which is set by SmartOffice Admin..
        /// </summary>
        /// <returns>Returns value indicating to post the current mail file to SO</returns>
        public int ApplyPostingOptions(bool bSentFromSO)
        {
            // Returns 1 to post and 0 not to post. An unrecognised option such as 3, or any
            // exception, returns 0 and leaves the dialog flag unchanged.
            int boolPost = 0;
            try
            {
                // Set before the options are read, so the flag holds even if reading fails.
                m_bSentFromSO = bSentFromSO;
                int option = GetPostingOption(bSentFromSO);

                switch (option)
                {
                    case 1:     //Prompt
                        // The default button is the second one (No), so pressing Enter declines
                        // posting.
                        DialogResult dialog = EzMessageBox.ShowMessage(ResourceHelper.Msg_Confirmation, 
                            string.Empty, ResourceHelper.AppName, MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                        boolPost = (dialog == DialogResult.Yes) ? 1 : 0;
                        m_EnablePostingDialog = true;
                        break;
                    case 2:     //Automatic
                        boolPost = 1;
                        m_EnablePostingDialog = false;
                        break;
                    // The Profile option returns 0 and leaves m_EnablePostingDialog as it was.
                    case 4:     //Profile
                        boolPost = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return boolPost;
        }

        /// <summary>
        /// Returns the temporary folder that holds the mail attachments
        /// </summary>
        /// <returns></returns>
        public string TempFolder()
        {
            // The folder that SetBody copies converted companion files into.
            return Util.GetTempNotesAttachFolder();
        }

        /// <summary>
        /// Method to check whether the user is logged in to SmartOffice
        /// </summary>
        /// <returns></returns>
        public bool GetSODetails()
        {
            // Returns false only when Util.IsUserLoggedIn(true) says so; an exception is logged
            // and treated as logged in.
            try
            {
                if (!Util.IsUserLoggedIn(true))
                    return false;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return true; 
        }

        /// <summary>
        /// Method to parse the input xml from SmartOffice and 
        /// dump all required mail properties to the mail
        /// </summary>
        /// <returns></returns>
        public bool SetSmartMailProperties()
        {
            // A one-shot handoff: the export file is read, deleted, checked for this class's Guid,
            // then parsed.
            try
            {
                string exportFileData = string.Empty;
                string exportFilePath = GetExportFilePath();

                // No export file means nothing was exported, which returns false.
                if (!File.Exists(exportFilePath))
                    return false;

                FileStream fs = new FileStream(exportFilePath, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                exportFileData = sr.ReadToEnd();

                sr.Close();
                // Deleted after reading whatever it holds, so a second call returns false until a
                // new export is written.
                File.Delete(exportFilePath);

                if (string.IsNullOrEmpty(exportFileData))
                    return false;
                else
                {
                    // Only exports that carry this class's Guid are accepted; any other content
                    // returns false.
                    if (!exportFileData.Contains("55B82066-9255-4f0e-BF13-46D851C8F261"))
                        return false;
                }

                // Clears the context id first, so ParseInputXml looks up the context subject with
                // an empty id.
                CurrentSOContextId();
                ParseInputXml(exportFileData);
                // Set only after a successful parse; a rethrown parse error reaches the catch and
                // returns false.
                m_bSentFromSO = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                return false;
            }
            return true;
        }

        #region private methods

        #region Mail-properties

        /// <summary>
        /// The reader SetSmartMailProperties and the writer CreateEmailLogExportFile share this
        /// path, so the log mail passes through the same file.
        /// </summary>
        private string GetExportFilePath()
        {
            string filePath = string.Empty;
            try
            {
                filePath = Util.GetExportDirectory() + "\\" + Constants.ExportFilename;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                throw ex;
            }
            return filePath;
        }

        /// <summary>
        /// Parses the input XML
        /// </summary>
        /// <param name="sInputXml"></param>
        private void ParseInputXml(string sInputXml)
        {
            try
            {
                XDocument xDocView1 = null, xDocViewMain = null;
                xDocViewMain = XDocument.Parse(sInputXml);

                // A missing mail tag gives "", which decodes to an empty array; "<mail></mail>"
                // still parses, and the mail is treated as NEW with empty fields.
                string strMail = GetXElementValue(xDocViewMain, Constants.TAG_MAIL);
                // The mail element holds Base64 text. It is decoded as UTF-8 and wrapped in a
                // single mail root so that several sibling elements parse as one document.
                string sMail = "<mail>" + Encoding.UTF8.GetString(Convert.FromBase64String(strMail)) + "</mail>";
                xDocView1 = XDocument.Parse(sMail);
                // An empty compose type means NEW; non-numeric text throws FormatException, which
                // is rethrown below.
                m_sComposeType = GetXElementValue(xDocView1, Constants.TAG_COMPOSETYPE);
                eMailComposeType composeType = eMailComposeType.NEW;
                if (!string.IsNullOrEmpty(m_sComposeType))
                    composeType = (eMailComposeType)Convert.ToInt32(m_sComposeType);
                string strEnableMailChain = string.Empty;
                string postText = string.Empty;
                // Looked up once for all compose types, but used only by the NEW branch.
                string strContextSubject = Util.GetSubjectFromContextID(m_ContextId);
                //Mail Body in base64 format
                switch (composeType)
                {
                    case eMailComposeType.NEW:
                        // The body keeps its inner markup, while the other tags give plain text
                        // values.
                        m_sBody = GetXElementXml(xDocView1, Constants.TAG_MAILDATA);
                        m_sTo = GetXElementValue(xDocView1, Constants.TAG_TO);
                        m_sCc = GetXElementValue(xDocView1, Constants.TAG_CC);
                        m_sBcc = GetXElementValue(xDocView1, Constants.TAG_BCC);
                        m_sSubject = GetXElementValue(xDocView1, Constants.TAG_SUBJECT);
                        strEnableMailChain = GetXElementValue(xDocView1, Constants.TAG_ENABLE_MAILCHAIN);
                        // Only the exact value "1" turns on chaining: subject "Budget" with
                        // context subject "Plan X" becomes "Budget; Plan X".
                        if (!string.IsNullOrEmpty(strEnableMailChain) && strEnableMailChain.Equals("1") && !string.IsNullOrEmpty(strContextSubject))
                        {
                            m_sSubject = m_sSubject + "; " + strContextSubject;
                        }
                        string filePaths = GetXElementValue(xDocView1, Constants.TAG_ATTACHMENTS);
                        // Blank entries between separators are dropped, and the result replaces
                        // m_sAttachments.
                        if (!string.IsNullOrEmpty(filePaths))
                            m_sAttachments = filePaths.Split(new string[] { Constants.Separator }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    case eMailComposeType.REPLY:
                        m_sMailData = GetXElementXml(xDocView1, Constants.TAG_MAILDATA);
                        // In the reply branches maildata holds a serialized SmartObject of the
                        // original mail; a null result leaves all fields unchanged.
                        SmartObject mailsrc1 = SmartObject.FromXml(m_sMailData);
                        if (mailsrc1 != null)
                        {
                            // A reply goes to the original sender only.
                            m_sTo = mailsrc1.GetAttrValue(EzMail.From);
                            postText = mailsrc1.GetAttrValue(EzMail.Subject);
                            if (!string.IsNullOrEmpty(postText))
                            {
                                // Every forward and reply marker followed by ":" is removed
                                // wherever it appears, then one reply marker is added. If the
                                // reply text were "RE", "RE: RE: Plan" would become "RE: Plan".
                                postText = postText.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", "");
                                if (!string.IsNullOrEmpty(postText))
                                    postText = postText.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", "");
                            }
                            if (!string.IsNullOrEmpty(postText))
                                postText = postText.Trim();
                            postText = ResourceHelper.MAIL_REPLY_TEXT + ": " + postText;
                            m_sSubject = postText;
                            // The stored body is Base64 and is decoded by GetMailBody.
                            m_sBody = GetMailBody(mailsrc1.GetAttrValue(EzMail.Body));
                        }
                        break;
                    case eMailComposeType.REPLYALL:
                        m_sMailData = GetXElementXml(xDocView1, Constants.TAG_MAILDATA);
                        SmartObject mailsrc2 = SmartObject.FromXml(m_sMailData);
                        if (mailsrc2 != null)
                        {
                            // Reply-all addresses the original sender plus the original To list,
                            // joined by a comma.
                            string mailToValue = mailsrc2.GetAttrValue(EzMail.From);
                            string ccToValue = mailsrc2.GetAttrValue(EzMail.To);

                            if (!string.IsNullOrEmpty(ccToValue))
                            {
                                mailToValue = mailToValue + "," + ccToValue;
                            }
                            m_sTo = mailToValue;

                            // The original Cc is copied only when it is non-empty; otherwise m_sCc
                            // keeps its previous value.
                            string ccValue = mailsrc2.GetAttrValue(EzMail.Cc);
                            if (!string.IsNullOrEmpty(ccValue))
                            {
                                m_sCc = ccValue;
                            }

                            postText = mailsrc2.GetAttrValue(EzMail.Subject);
                            if (!string.IsNullOrEmpty(postText))
                            {
                                postText = postText.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", "");
                                if (!string.IsNullOrEmpty(postText))
                                    postText = postText.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", "");
                            }
                            if (!string.IsNullOrEmpty(postText))
                                postText = postText.Trim();
                            postText = ResourceHelper.MAIL_REPLY_TEXT + ": " + postText;
                            m_sSubject = postText;
                            m_sBody = GetMailBody(mailsrc2.GetAttrValue(EzMail.Body));
                        }
                        break;
                    // A forward sets no recipients, only the subject, the body and the
                    // attachments.
                    case eMailComposeType.FORWARD:
                        m_sMailData = GetXElementXml(xDocView1, Constants.TAG_MAILDATA);
                        SmartObject mailsrc3 = SmartObject.FromXml(m_sMailData);
                        if (mailsrc3 != null)
                        {
                            postText = mailsrc3.GetAttrValue(EzMail.Subject);
                            if (!string.IsNullOrEmpty(postText))
                            {
                                postText = postText.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", "");
                                if (!string.IsNullOrEmpty(postText))
                                    postText = postText.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", "");
                            }
                            if (!string.IsNullOrEmpty(postText))
                                postText = postText.Trim();
                            postText = ResourceHelper.MAIL_FORWARD_TEXT + ": " + postText;
                            m_sSubject = postText;
                            m_sBody = GetMailBody(mailsrc3.GetAttrValue(EzMail.Body));
                            
                            SmartObjectArray arrAttachments = mailsrc3.GetArrayByName(EzMail.EZMailAttachments);
                            if (arrAttachments != null)
                            {
                                // The folder name comes from local time without padding, so two
                                // forwards within the same second share a folder, and same-named
                                // files are overwritten because File.Create truncates.
                                DateTime dtNow = DateTime.Now;
                                string tempfoldername = string.Format("{0}{1}{2}_{3}{4}{5}",dtNow.Month,dtNow.Day,dtNow.Year,dtNow.Hour,dtNow.Minute,dtNow.Second);
                                string tempPath = Path.GetTempPath() + "Tortaza Inc\\SmartPost" + "\\TempFolder" + "\\" + tempfoldername;
                                if (!Directory.Exists(tempPath))
                                            Directory.CreateDirectory(tempPath);

                                int attachCount = arrAttachments.Count;
                                string[] arrPaths = new string[attachCount];
                                for (int i = 0; i < attachCount; i++)
                                {
                                    SmartObject obj = arrAttachments.GetAt(i);
                                    // GetFileName strips any directory part of the stored name, so
                                    // the file lands inside tempPath.
                                    string fileName = Path.GetFileName(obj.GetAttrValue("Name"));
                                    string filepath = tempPath + "\\" + fileName;
                                    
                                    // The attachment content is stored as Base64 under
                                    // "Attachment".
                                    byte[] data = Convert.FromBase64String(obj.GetAttrValue("Attachment"));
                                    FileStream fs = File.Create(filepath);
                                    fs.Write(data, 0, data.GetLength(0));
                                    fs.Close();

                                    arrPaths[i] = filepath;
                                }
                                // Replaces any earlier list with the full paths just written.
                                m_sAttachments = arrPaths;
                            }
                        }
                        break;
                    default:
                        break;                   
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                // Rethrown so SetSmartMailProperties returns false on parse errors.
                throw ex;
            }
        }

        /// <summary>
        /// Method to get string of an xelement value
        /// </summary>
        /// <param name="xdoc"></param>
        /// <param name="elementTagName"></param>
        /// <returns></returns>
        private string GetXElementValue(XDocument xdoc, string elementTagName)
        {
            string strXElementValue = string.Empty;
            try
            {
                // Takes the first element with this name at any depth. Value joins the text of all
                // its descendants and drops the markup; a missing element gives an empty string.
                XElement element = xdoc.Descendants(elementTagName).FirstOrDefault();
                if (element != null)
                {
                    strXElementValue =  element.Value;
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
            return strXElementValue;
        }

        /// <summary>
        /// Method to get an Xelement Xml
        /// </summary>
        /// <param name="xDoc"></param>
        /// <param name="elementTagName"></param>
        /// <returns></returns>
        private string GetXElementXml(XDocument xDoc, string elementTagName)
        {
            string strXElementValue = string.Empty;      
            try
            {
                XElement element = xDoc.Descendants(elementTagName).FirstOrDefault();
                if (element != null)
                {
                    // MoveToContent places the reader on the element, so ReadInnerXml returns its
                    // children's markup without the element's own tags.
                    XmlReader xmlReader = element.CreateReader();
                    xmlReader.MoveToContent();
                    strXElementValue = xmlReader.ReadInnerXml();
                    xmlReader.Close();
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
            return strXElementValue;
        }

        #endregion

        /// <summary>
        /// Gets the option the current mail is to be posted
        /// </summary>
        /// <param name="bSentFromSmartOffice"></param>
        /// <returns></returns>
        private int GetPostingOption(bool bSentFromSmartOffice)
        {
            // Prompt is used whenever a setting is missing or cannot be read.
            int option = (int) PostOption.Prompt;
            try
            {
                int SoN_option = (int) PostOption.Prompt;
                int SoSo_option = (int) PostOption.Prompt;

                //Get the options for SO to N 
                string value = Util.GetPostingOption(Setting.key_SENT_FROM_SO);
                // Convert.ToInt32 on non-numeric text throws before the choice below, so option
                // stays Prompt.
                if (!string.IsNullOrEmpty(value))
                    SoSo_option = Convert.ToInt32(value);

                //Get the options for N to SO 
                value = Util.GetPostingOption(Setting.key_SENT_FROM_LN);
                if (!string.IsNullOrEmpty(value))
                    SoN_option = Convert.ToInt32(value);

                // Mails from SmartOffice use the SENT_FROM_SO setting, and all others use
                // SENT_FROM_LN.
                option = bSentFromSmartOffice ? SoSo_option : SoN_option;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return option;

        }


        /// <summary>
        /// Get the current context going on in SmartOffice
        /// </summary>
        private void CurrentSOContextId()
        {
            try
            {
                // Only clears the id; no context is read here.
                m_ContextId = string.Empty;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Combines the display and confirmation settings into None, ShowContactForm,
        /// ShowConfirmation or ShowBoth, then may add SaveToContact.
        /// </summary>
        private int GetAdvancedOptions()
        {
            int option = 0;

            try
            {
                bool bDisplay = false;
                bool bConfirmation = false;
                bool bEmailContact = false;
                bool bDisableEmailContact = false;

                bDisplay = Util.ToBool(Util.GetPostingOption(Setting.key_TAG_CONTACTS)); 
                bConfirmation = Util.ToBool(Util.GetPostingOption(Setting.key_CONFIRMATION_MSG));
                bEmailContact = Util.ToBool(Util.GetPostingOption(Setting.key_AddEmailToSOContact));
                bDisableEmailContact = Util.ToBool(Util.GetPostingOption(Setting.key_DisableAddEmailToSOContact));

                // With neither setting on, no branch matches and option stays 0 (None).
                if (bDisplay && !bConfirmation)
                    option = (int)PostOptionAttribute.ShowContactForm;
                else if (!bDisplay & bConfirmation)
                    option = (int)PostOptionAttribute.ShowConfirmation;
                else if (bDisplay & bConfirmation)
                    option = (int)PostOptionAttribute.ShowBoth;
                //Default section option will be None

                if (!bDisableEmailContact & bEmailContact)
                    option += (int)PostOptionAttribute.SaveToContact;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            // An exception while reading the settings returns 0.
            return option;
        }

        /// <summary>
        /// Returns true only when the user answers Yes; any other answer or an exception gives
        /// false.
        /// </summary>
        public bool AllowFirstTobePosted() 
        {
            bool result = false; 
            try
            {
                DialogResult dialog = EzMessageBox.ShowMessage(ResourceHelper.Msg_MultipleSelection, ResourceHelper.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialog == DialogResult.Yes)
                    result = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Method to get mail body from base64 to html format
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string GetMailBody(string data)
        {
            string html = string.Empty;
            try
            {
                // The decoded text is returned as is; a decoding failure returns an empty string.
                string body = Util.Base64ToString(data);
                html = body;               
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return html;
        }

        public string TempDirPath()
        {
            string tempFilePath = string.Empty;
            try
            {
                // Any error returns an empty string.
                tempFilePath = Util.GetTempNotesDirPath();
            }
            catch (Exception)
            {
            }
            return tempFilePath;
        }

        public void EmailLog()
        {
            // Zips the logs, writes an export file that sends the zip as an attachment, then opens
            // a compose window in notes.exe.
            string filepath = string.Empty;
            try
            {
                SmartPostHelper postHelper = new SmartPostHelper();
                string logFilepath = postHelper.GetZipLogFile();

                Util.LogException("E-mail log file path: " + logFilepath);

                // An empty path means no zip was produced, so nothing happens.
                if (string.IsNullOrEmpty(logFilepath))
                    return;

                FileInfo nfo = new FileInfo(logFilepath);
                if (nfo.Exists)
                {
                    // Notes is started only when the export file was written, in the same format
                    // that SetSmartMailProperties parses.
                    if (CreateEmailLogExportFile(logFilepath))
                    {
                        Process _nDReminder = new Process();

                        // No Exited event is raised, and the call does not wait for the process.
                        _nDReminder.EnableRaisingEvents = false;

                        _nDReminder.StartInfo.FileName = "notes.exe";
                        _nDReminder.StartInfo.Arguments = "mailto:";
                        _nDReminder.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                        _nDReminder.StartInfo.UseShellExecute = true;
                        _nDReminder.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public void ViewLog()
        {
            try
            {
                // Opens the parent of the log folder in Explorer, found through the WINDIR
                // variable.
                string folderPath = Util.GetLogDirPath();
                folderPath = Directory.GetParent(folderPath).FullName;

                if (Directory.Exists(folderPath))
                {
                    Process explorer = new Process();
                    string winDir = System.Environment.GetEnvironmentVariable("WINDIR");
                    explorer.StartInfo.FileName = winDir + "\\explorer.exe";
                    explorer.StartInfo.Arguments = folderPath;
                    explorer.StartInfo.UseShellExecute = true;
                    explorer.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Returns true only when the whole export file was written.
        /// </summary>
        private bool CreateEmailLogExportFile(string logFilePath)
        {
            bool result = false;
            FileStream fs = null;
            try
            {
                string path = string.Empty;
                path = GetExportFilePath();
                // FileMode.Create overwrites any export that is still waiting.
                fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);

                // Post, clsid and mail wrappers, as checked by SetSmartMailProperties.
                string xmlData = Constants.NODE_POST;
                xmlData += Constants.NODE_CLSID;
                xmlData += Constants.MAILPLUGIN_LN_CLSID;
                xmlData += Constants.NODE_CLSID_END;
                xmlData += Constants.NODE_MAIL;

                // No compose-type tag is written, so ParseInputXml treats the export as NEW and
                // reads maildata, subject and attachments.
                string mailData = string.Empty;
                mailData = mailData + Constants.NODE_MAILDATA + ResourceHelper.TXT_EMAIL_LOG_BODY + Constants.NODE_MAILDATA_END;
                mailData = mailData + Constants.NODE_SUBJECT + ResourceHelper.TXT_EMAIL_LOG_SUBJECT + Constants.NODE_SUBJECT_END;
                mailData = mailData + Constants.NODE_ATTACHMENTS + logFilePath + Constants.NODE_ATTACHMENTS_END;

                UTF8Encoding encoding = new UTF8Encoding();
                // The inner data is UTF-8 and then Base64, mirroring the decode in ParseInputXml.
                xmlData += Convert.ToBase64String(encoding.GetBytes(mailData));

                xmlData += Constants.NODE_MAIL_END;
                xmlData += Constants.NODE_POST_END;
                fs.Write(encoding.GetBytes(xmlData), 0, xmlData.Length);

                // Any write failure is caught and returns false; the stream is flushed and closed
                // in either case.
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Removes the quoted-printable transfer encoding header from the html part
        /// of the mail file and saves the result as a new file.
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private string RemoveEncoding(string filepath)
        {
            // Returns the path of a rewritten Email.eml in the same folder, or empty when a marker
            // is missing or out of order.
            string newPath = string.Empty;
            FileStream fs = null;
            FileStream fsCopy = null;

            try
            {
                fs = File.Open(filepath, FileMode.Open, FileAccess.ReadWrite);
                byte[] b = new byte[fs.Length];
                fs.Read(b, 0, b.Length);
                fs.Close();
                fs = null;

                // Read with the system's default ANSI code page; the same encoding writes the
                // copy, so bytes round-trip.
                string data = Encoding.Default.GetString(b);

                if (!string.IsNullOrEmpty(data))
                {
                    //Content-Transfer-Encoding:  quoted-printable
                    string strTransEnc = "Content-Transfer-Encoding:  quoted-printable";

                    int start = data.IndexOf("Content-Type: text/html", 0, StringComparison.OrdinalIgnoreCase);
                    // Index 0 is rejected along with not found, so the HTML part must start after
                    // the file's first character.
                    if (start <= 0)
                        return newPath;

                    int end = data.IndexOf("<html>", start, StringComparison.OrdinalIgnoreCase);
                    if (end <= 0 || end < start)
                        return newPath;

                    int transIndex = data.IndexOf(strTransEnc, start, StringComparison.OrdinalIgnoreCase);
                    // The header must fall between the HTML part header and "<html>". With the
                    // part at 100 and "<html>" at 400, a header at 150 is removed, but one at 450
                    // returns empty.
                    if (transIndex <= start || !(transIndex < end))
                        return newPath;

                    data = data.Remove(transIndex, strTransEnc.Length);
                    byte[] b1 = Encoding.Default.GetBytes(data);

                    FileInfo temp = new FileInfo(filepath);
                    // Always the same name, so each call overwrites the copy from the previous
                    // one.
                    newPath = temp.DirectoryName + "\\\\Email.eml";

                    fsCopy = File.Create(newPath);
                    fsCopy.Write(b1, 0, b1.Length);
                    fsCopy.Close();
                    fsCopy = null;
                }
            }
            catch (Exception ex)
            {
                newPath = string.Empty;
                Util.LogException(ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();

                if (fsCopy != null)
                    fsCopy.Close();
            }

            return newPath;
        }

        /// <summary>
        /// Writes free text to the log; any logging error is swallowed.
        /// </summary>
        public void LogMessage(string logtext)
        {
            try
            {
                Util.LogException(logtext);
            }
            catch (Exception)
            {               
            }
        }

    }
}
