/*
 * Exposes a COM-registered object that a host application calls to open a merge-code browser,
 * fetch merge-code values, download and upload letters and header/footers, search contacts, email
 * documents, and manage the local log and template cache. Most public methods wrap a call to a new
 * DataHelper or to the shared SIHelper singleton in try/catch. They log any exception through
 * SIHelper and return a default (false, null, FAILED or empty) instead of throwing. Many of them
 * bracket their work with Util.ProgressBar.Start and End, and check login or server state before
 * doing anything else. The browser form is kept in a field with a closed flag, so repeated open
 * calls reuse the open form, and its selection event is relayed to COM clients through
 * OnSelectMergeCode. Contact search runs two modal dialogs in turn: a search form that builds the
 * expressions, then a result form that returns the chosen id.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// The fixed Guid and ProgId are the COM identity that clients use to create this object, so
    /// changing either breaks existing registrations and any caller that creates it by ProgId.
    /// </summary>
    [Guid("1D441D64-5EC3-4820-B346-1F52F9454CAA")]
    [ProgId("SmartOffice.SmartBinder.SmartBinderConnect")]
    public class SmartBinderConnect : IObjectSafety
    {
        #region IObjectSafety
        /// <summary>
        /// Bit flags from the IObjectSafety contract; GetInterfaceSafetyOptions ORs the two
        /// together, giving 1 | 2 = 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;
        /// <summary>
        /// The COM success HRESULT, returned by both interface methods on every call.
        /// </summary>
        private const int S_OK = 0;

        /// <summary>
        /// Ignores riid and reports both flags as supported and enabled, so both out parameters are
        /// set to 3 for any interface asked about.
        /// </summary>
        int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        /// Accepts any mask and options and returns success without storing them, so a later
        /// GetInterfaceSafetyOptions call still reports 3.
        /// </summary>
        int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return S_OK;
        }
        #endregion IObjectSafety

        #region COM Registration
        /// <summary>
        /// Called when the assembly is registered for COM; its body is empty, so only the default
        /// registration entries are written.
        /// </summary>
        [ComRegisterFunction]
        public static void CustomRegister(Type t)
        {
        }

        /// <summary>
        /// Runs at COM unregistration and hands the registered type to
        /// Util.SmartUtil.CleanRegistry.
        /// </summary>
        [ComUnregisterFunction]
        public static void CustomUnregister(Type t)
        {
            Util.SmartUtil.CleanRegistry(t);
        }
        #endregion COM Registration

        #region Events/Delegates
        // Event delegate declaration
        public delegate void MergeCodeHandler(object sender, SmartBinderEventArgs e);

        /// <summary>
        /// Raised from FrmMergeCode_OnSelect_Handler whenever the browser form reports a selection;
        /// the args carry the chosen merge code text.
        /// </summary>
        public event MergeCodeHandler OnSelectMergeCode;
        #endregion Events/Delegates

        #region Properties
        public bool SendEmailUsingClient
        {
            get
            {
                return _SendUsingClient;
            }
            set
            {
                _SendUsingClient = value;
            }
        }

        /// <summary>
        /// Read through SIHelper on every access; nothing is cached here.
        /// </summary>
        public string SOVersion
        {
            get
            {
                return _SIHelper.GetSOVersion();
            }
        }

        public string EMailOption
        {
            get
            {
                return _emailOption;
            }
        }
        #endregion Properties

        #region Fields
        /// <summary>
        /// Holds the single browser form instance; it is created in InitMergeCodeBrowser and is not
        /// cleared when the form closes.
        /// </summary>
        private FormMergeCodeBrowser _FormMergeCodeBrowser = null;
        /// <summary>
        /// Starts true so the first OpenMergeCodeBrowser builds the form; set false after Show and
        /// back to true by the Disposed handler.
        /// </summary>
        private bool _MergeCodeBrowserClosed = true;
        private string _Printer = string.Empty;
        /// <summary>
        /// The shared SIHelper singleton, taken at construction; logging, login checks and server
        /// calls all go through it.
        /// </summary>
        private SIHelper _SIHelper = SIHelper.Instance;
        private string _emailOption = string.Empty;
        private System.Collections.ArrayList _contactlist = new System.Collections.ArrayList();
        private bool _SendUsingClient = false;
        private string _PreviewedContactId = string.Empty;
        #endregion Fields

        #region Constructors
        public SmartBinderConnect()
        {
        }

        public SmartBinderConnect(string AppName)
        {
        }

        ~SmartBinderConnect()
        {
        }
        #endregion Constructors

        #region Merge Code Browser
        /// <summary>
        /// Builds a fresh form and subscribes to its selection and Disposed events. Disposed is
        /// used as the close signal because a modeless form shown with Show is disposed when it
        /// closes.
        /// </summary>
        private void InitMergeCodeBrowser()
        {
            try
            {
                _FormMergeCodeBrowser = new FormMergeCodeBrowser();
                _FormMergeCodeBrowser.OnSelectFormMergeCode += new FormMergeCodeBrowser.FormMergeCodeHandler(FrmMergeCode_OnSelect_Handler);
                _FormMergeCodeBrowser.Disposed += new EventHandler(FrmMergeCode_OnClose_Handler);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Copies the event to a local before the null check, so a subscriber removed between the
        /// check and the call cannot cause a null invocation. A subscriber's exception is logged
        /// here and never reaches the form.
        /// </summary>
        private void FrmMergeCode_OnSelect_Handler(object sender, SmartBinderEventArgs e)
        {
            try
            {
                MergeCodeHandler handler = OnSelectMergeCode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Resetting the flag makes the next OpenMergeCodeBrowser create a new form instead of
        /// calling Activate on a disposed one.
        /// </summary>
        private void FrmMergeCode_OnClose_Handler(object sender, EventArgs e)
        {
            _MergeCodeBrowserClosed = true;
        }

        /// <summary>
        /// If the server is inactive, the progress bar is ended before the message box so it does
        /// not sit over the dialog. The finally block then calls End again on that path, and on
        /// every other path.
        /// </summary>
        public void OpenMergeCodeBrowser()
        {
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                if (!_SIHelper.IsServerActive)
                {
                    Util.ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(_SIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The first call, or a call after the form was closed, builds and shows a new
                // form; otherwise the already open form is brought to the front.
                if (_MergeCodeBrowserClosed)
                {
                    InitMergeCodeBrowser();
                    _FormMergeCodeBrowser.Show();
                    _MergeCodeBrowserClosed = false;
                }
                else
                {
                    _FormMergeCodeBrowser.Activate();
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                Util.ProgressBar.End();
            }
        }

        /// <summary>
        /// Closing the form leads to its disposal, which fires FrmMergeCode_OnClose_Handler and
        /// sets the closed flag. The field still references the closed form, but the flag keeps it
        /// from being reused.
        /// </summary>
        public void CloseMergeCodeBrowser()
        {
            try
            {
                if (_FormMergeCodeBrowser != null)
                    _FormMergeCodeBrowser.Close();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }
        #endregion Merge Code Browser

        #region Merge Code Values
        /// <summary>
        /// Fills oMergeCodes for a contact and a policy. ContactId and PolicyId are ref parameters,
        /// so values resolved here are passed back to the caller. For example, with an empty
        /// ContactId the current contact is used. If PolicyId is empty, SearchPolicy is true, no
        /// policy is found and SOOfficeId is "12", PolicyId becomes "Policy.12.0".
        /// </summary>
        public bool GetMergeCodesValues(ref SmartObjectArray oMergeCodes, ref string ContactId, ref string PolicyId, bool SearchPolicy)
        {
            bool result = true;
            try
            {
                DataHelper dataHelper = new DataHelper();
                if (string.IsNullOrEmpty(ContactId))
                {
                    ContactId = _SIHelper.GetSOCurContactId();
                    // The throw goes to the catch below, which logs it and returns false, leaving
                    // oMergeCodes as it was passed in.
                    if (string.IsNullOrEmpty(ContactId))
                        throw new Exception("'ContactId' can not be null.");
                }

                if (string.IsNullOrEmpty(PolicyId))
                {
                    // When SearchPolicy is false, an empty PolicyId is passed on to DataHelper
                    // unchanged.
                    if (SearchPolicy)
                    {
                        PolicyId = dataHelper.GetPolicy(ContactId);
                        if (string.IsNullOrEmpty(PolicyId))
                        {
                            PolicyId = "Policy." + _SIHelper.SOOfficeId + ".0";
                        }
                    }
                }

                result = dataHelper.GetMergeCodeValues(ref oMergeCodes, ContactId, PolicyId);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
                result = false;
            }
            return result;
        }

        public bool GetUserMergeCodesValues(ref SmartObjectArray oMergeCodes)
        {
            bool result = true;
            try
            {
                DataHelper dataHelper = new DataHelper();
                result = dataHelper.GetUserMergeCodeValues(ref oMergeCodes);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }
        #endregion Merge Code Values

        #region Letters
        /// <summary>
        /// Returns null if the user is not logged in after the prompt or if the download throws.
        /// UserLoggedIn starts and ends its own progress bar, and the finally here ends it once
        /// more.
        /// </summary>
        public SmartObject DownloadLetter(bool modeinsert, bool IsDownloadNeeded = true, bool isReportLetter = false)
        {
            SmartObject letter = null;
            try
            {
                if (!UserLoggedIn(true))
                    return letter;

                DataHelper dataHelper = new DataHelper();
                letter = dataHelper.DownloadLetter(modeinsert, IsDownloadNeeded, isReportLetter);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                _SIHelper.LogException(string.Empty);
                Util.ProgressBar.End();
            }
            return letter;
        }

        /// <summary>
        /// Starts the progress bar and loads the session info. If nothing is loaded and bPrompt is
        /// set, it ends the bar and calls OpenSBDXO. loggedIn is not read again after that call, so
        /// the return value reflects the state before the prompt.
        /// </summary>
        public bool UserLoggedIn(bool bPrompt)
        {
            bool loggedIn = false;
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                loggedIn = _SIHelper.LoadSmartOfficeInfo();
                if (bPrompt && !loggedIn)
                {
                    Util.ProgressBar.End();
                    SmartOfficeClientLib.SBDXOHelper.OpenSBDXO();
                }
                Util.ProgressBar.End();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                Util.ProgressBar.End();
            }
            return loggedIn;
        }

        /// <summary>
        /// Unlike its neighbours, this has no login check and no try/catch, so exceptions from
        /// DataHelper reach the caller.
        /// </summary>
        public SmartObject GetLetterDetails(string sLetterType, string sLetterId)
        {
            DataHelper dataHelper = new DataHelper();
            return dataHelper.GetLetterDetails(sLetterType, sLetterId);
        }

        /// <summary>
        /// Returns FAILED when session info cannot be loaded (after showing SIHelper's last error)
        /// or when the upload throws. letterobject is passed by ref so DataHelper can update the
        /// caller's object.
        /// </summary>
        public Util.SmartBinderResult UploadLetter(ref SmartObject letterobject)
        {
            Util.SmartBinderResult result = Util.SmartBinderResult.FAILED;
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                if (!_SIHelper.LoadSmartOfficeInfo())
                {
                    Util.ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(_SIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return result;
                }

                DataHelper dataHelper = new DataHelper();
                result = dataHelper.UploadLetter(ref letterobject);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                _SIHelper.LogException(string.Empty);
                Util.ProgressBar.End();
            }
            return result;
        }

        /// <summary>
        /// Uses the same load-then-delegate pattern as UploadLetter, returning null instead of
        /// FAILED when loading fails or an exception occurs.
        /// </summary>
        public SmartObject DownloadHeaderFooter(string LetterId, bool IsDownloadNeeded = true)
        {
            SmartObject headerFooter = null;
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                if (!_SIHelper.LoadSmartOfficeInfo())
                {
                    Util.ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(_SIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return headerFooter;
                }

                DataHelper dataHelper = new DataHelper();
                headerFooter = dataHelper.DownloadHeaderFooter(LetterId, IsDownloadNeeded);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                Util.ProgressBar.End();
            }
            return headerFooter;
        }
        #endregion Letters

        #region Logs and Local Content
        /// <summary>
        /// Opens the log file with the shell's default handler for its extension (UseShellExecute),
        /// in a maximized window. Nothing happens if the file does not exist.
        /// </summary>
        public void OpenLogTrace()
        {
            try
            {
                _SIHelper.LogException(string.Empty);
                string logFilePath = _SIHelper.GetLogFilePath();
                FileInfo logFile = new FileInfo(logFilePath);
                if (logFile.Exists)
                {
                    Process process = new Process();
                    process.EnableRaisingEvents = false;
                    process.StartInfo.FileName = logFilePath;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Deletes the MasterFiles cache in two places: under the temp directory, and under a
        /// second path made by swapping the log/temp segment of that directory. For example,
        /// X\&lt;DIR_LOG_NAME&gt;\&lt;DIR_TEMP_NAME&gt; becomes X\SmartBinderPro\Logs\TempFolder.
        /// If the segment is absent, Replace leaves the path unchanged, and the second Exists check
        /// finds the folder already deleted.
        /// </summary>
        public void CleanLocalContent()
        {
            try
            {
                string tempDirectory = Util.SmartUtil.GetTempDirectory();
                string masterFilesDirectory = Path.Combine(tempDirectory, "MasterFiles");
                if (Directory.Exists(masterFilesDirectory))
                    Directory.Delete(masterFilesDirectory, true);

                // The segment is built with a backslash separator, so it only matches a temp path
                // that uses backslashes.
                tempDirectory = tempDirectory.Replace(SmartBinderConstants.Constants.DIR_LOG_NAME + "\\" + SmartBinderConstants.Constants.DIR_TEMP_NAME, "SmartBinderPro\\Logs\\TempFolder");
                masterFilesDirectory = Path.Combine(tempDirectory, "MasterFiles");
                _SIHelper.LogMessage("deleting SBPRO Template cache  " + tempDirectory);
                if (Directory.Exists(masterFilesDirectory))
                    Directory.Delete(masterFilesDirectory, true);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Attaches the current log file to a plain-text message and sends it; if no log file
        /// exists, no mail is created.
        /// </summary>
        public void EmailLogFile()
        {
            try
            {
                _SIHelper.LogException(string.Empty);
                string logFilePath = _SIHelper.GetLogFilePath();
                FileInfo logFile = new FileInfo(logFilePath);
                if (logFile.Exists)
                {
                    SmartMailer mailer = new SmartMailer();
                    mailer.AddAttachment(logFile.FullName);
                    mailer.Subject = ResourceHelper.EMAIL_LOGTRACE_SUBJECT;
                    mailer.Body = ResourceHelper.EMAIL_LOGTRACE_BODY;
                    mailer.BodyFormat = SmartMailer.eBodyFormat.FormatPlain;
                    mailer.SendMail(true);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }
        #endregion Logs and Local Content

        #region Email
        /// <summary>
        /// The signature is inserted into the document before SaveAsHtml, so it appears in the HTML
        /// body. The exported HTML is read as UTF-8 and becomes the message body, and the files it
        /// references are attached afterwards.
        /// </summary>
        public void EmailThisDoc(string sFilePath, string ContactId, string EmailSubject)
        {
            try
            {
                AsposeLibEx.Word word = new AsposeLibEx.Word();
                SmartMailer mailer = new SmartMailer();
                if (_SIHelper.ClientEmailSignature)
                {
                    AppendProfileSignature(word, sFilePath);
                }

                string htmlFilePath = word.SaveAsHtml(sFilePath);
                string htmlBody = File.ReadAllText(htmlFilePath, Encoding.UTF8);
                mailer.BodyFormat = SmartMailer.eBodyFormat.FormatHTML;
                mailer.Body = htmlBody;
                mailer.Subject = EmailSubject;

                string emailAddress = string.Empty;
                // The contact is resolved in this order: the given id, then the current contact,
                // then an interactive search. If the search is cancelled, ContactId stays empty
                // and the empty id is passed to GetPreferredWebAddr.
                if (string.IsNullOrEmpty(ContactId))
                {
                    ContactId = _SIHelper.GetSOCurContactId();
                    if (string.IsNullOrEmpty(ContactId))
                        SearchContact(ref ContactId);
                }
                emailAddress = _SIHelper.GetPreferredWebAddr(ContactId);
                mailer.AddRecipient(emailAddress, SmartMailer.eRecipientType.TO);

                // ExportFileFolder is set to the HTML file's folder before the embedded files
                // beside it are attached.
                FileInfo htmlFile = new FileInfo(htmlFilePath);
                mailer.ExportFileFolder = htmlFile.DirectoryName;
                AttachEmbeddedObjects(ref mailer, htmlFilePath);
                mailer.SendMail();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Returns 1 when the default mail client's open command names one of two executables,
        /// otherwise 0. The client name is the default value of Clients\Mail, read from the current
        /// user first. It falls back to the local machine when that key is missing or its value is
        /// empty. The local machine is then queried for that client's shell\open\command.
        /// </summary>
        public int HasDefaultMailClient()
        {
            int result = 0;
            try
            {
                string mailClient = string.Empty;
                Microsoft.Win32.RegistryKey key = null;
                key = SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser).OpenSubKey("SOFTWARE\\Clients\\Mail", false);
                if (key == null)
                {
                    key = SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.LocalMachine).OpenSubKey("SOFTWARE\\Clients\\Mail", false);
                    // A missing local-machine key leaves key null, so GetValue throws; the catch
                    // logs it and 0 is returned.
                    mailClient = (string)key.GetValue("", string.Empty);
                }
                else
                {
                    mailClient = (string)key.GetValue("", string.Empty);
                    if (string.IsNullOrEmpty(mailClient))
                    {
                        key.Close();
                        key = SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.LocalMachine).OpenSubKey("SOFTWARE\\Clients\\Mail", false);
                        mailClient = (string)key.GetValue("", string.Empty);
                    }
                }

                if (string.IsNullOrEmpty(mailClient))
                    return result;

                // For example, a default value of "X" gives
                // SOFTWARE\Clients\Mail\X\shell\open\command, and that key's default value is the
                // command line that gets tested.
                string commandKeyPath = "SOFTWARE\\Clients\\Mail\\" + mailClient + "\\shell\\open\\command";
                key = SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.LocalMachine).OpenSubKey(commandKeyPath, false);
                mailClient = (string)key.GetValue("", string.Empty);
                key.Close();

                // ToUpper makes the match case-insensitive, and Contains allows the executable to
                // appear anywhere in a quoted path with arguments.
                if (mailClient.ToUpper().Contains("OUTLOOK.EXE") || mailClient.ToUpper().Contains("NOTES.EXE"))
                    result = 1;
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }
        #endregion Email

        #region Utility
        public string GetTempDirectory()
        {
            return Util.SmartUtil.GetTempDirectory();
        }

        /// <summary>
        /// Delegates to GetTempDirectoryEx with both flags; what they do is decided there.
        /// </summary>
        public string GetTempDirectory(bool bUpload, bool bClean)
        {
            return Util.SmartUtil.GetTempDirectoryEx(bUpload, bClean);
        }

        public void LogMessage(string msg)
        {
            _SIHelper.LogMessage(msg);
        }

        public void LogException(Exception ex)
        {
            _SIHelper.LogException(ex);
        }

        /// <summary>
        /// Sends the exception to ErrorTracker instead of the SIHelper log that LogException uses.
        /// </summary>
        public void LogErrorTrackingInfo(Exception ex)
        {
            ErrorTracker.Instance.LogException(ex);
        }
        #endregion Utility

        #region Signature
        /// <summary>
        /// Deletes any existing master file, then copies the original over it only for .htm, .html,
        /// .rtf or .txt. Any other extension leaves no master file but still returns true; false
        /// comes only from an exception.
        /// </summary>
        private bool CreateMasterSignatureFile(string OriginalSignatureFile, Util.FileExtension fileExt)
        {
            bool result = true;
            try
            {
                string masterSignatureFile = Util.SmartUtil.GetMasterSignatureFile(fileExt);
                if (File.Exists(masterSignatureFile))
                    File.Delete(masterSignatureFile);

                FileInfo originalFile = new FileInfo(OriginalSignatureFile);
                if (originalFile.Extension.Equals(".htm", StringComparison.OrdinalIgnoreCase) || originalFile.Extension.Equals(".html", StringComparison.OrdinalIgnoreCase))
                {
                    originalFile.CopyTo(masterSignatureFile, true);
                }
                if (originalFile.Extension.Equals(".rtf", StringComparison.OrdinalIgnoreCase) || originalFile.Extension.Equals(".txt", StringComparison.OrdinalIgnoreCase))
                {
                    originalFile.CopyTo(masterSignatureFile, true);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns different things by type: for RTF, the path of the master file; for HTML and
        /// TXT, its contents read with Encoding.Default, the system ANSI code page. An existing
        /// local copy is used first, otherwise one is created. If both fail, or reading throws, the
        /// result is an empty string.
        /// </summary>
        private string GetSignature(string OriginalSignatureFile, Util.FileExtension fileExt)
        {
            string signature = string.Empty;
            try
            {
                string masterSignatureFile = Util.SmartUtil.GetMasterSignatureFile(fileExt);
                if (Util.SmartUtil.IsLocalSignatureAvailable(OriginalSignatureFile, fileExt))
                {
                    if (fileExt == Util.FileExtension.RTF)
                    {
                        _SIHelper.LogMessage("Using RTF Signature from Mail Client...");
                        signature = masterSignatureFile;
                    }
                    else
                    {
                        signature = File.ReadAllText(masterSignatureFile, Encoding.Default);
                    }
                }
                else if (CreateMasterSignatureFile(OriginalSignatureFile, fileExt))
                {
                    if (fileExt == Util.FileExtension.RTF)
                    {
                        _SIHelper.LogMessage("Using RTF Signature from Mail Client...");
                        signature = masterSignatureFile;
                    }
                    else
                    {
                        signature = File.ReadAllText(masterSignatureFile, Encoding.Default);
                    }
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return signature;
        }

        /// <summary>
        /// The signature file's extension chooses how it is added, always at the end of the
        /// document: HTML content is inserted, an RTF file is appended as a document, and text is
        /// inserted. An existing file with any other extension adds nothing.
        /// </summary>
        private void AppendProfileSignature(AsposeLibEx.Word word, string docFileName)
        {
            try
            {
                SmartMailer mailer = new SmartMailer();
                string profileSignature = mailer.GetProfileSignature();
                if (File.Exists(profileSignature))
                {
                    FileInfo signatureFile = new FileInfo(profileSignature);
                    string signature = string.Empty;
                    if (signatureFile.Extension.Equals(".htm", StringComparison.OrdinalIgnoreCase) || signatureFile.Extension.Equals(".html", StringComparison.OrdinalIgnoreCase))
                    {
                        signature = GetSignature(profileSignature, Util.FileExtension.HTML);
                        word.InsertHtmlInDoc(docFileName, signature, AsposeLibEx.Word.eInsert_Position.END);
                    }
                    else if (signatureFile.Extension.Equals(".rtf", StringComparison.OrdinalIgnoreCase))
                    {
                        signature = GetSignature(profileSignature, Util.FileExtension.RTF);
                        word.AppendDocument(signature, docFileName);
                    }
                    else if (signatureFile.Extension.Equals(".txt", StringComparison.OrdinalIgnoreCase))
                    {
                        signature = GetSignature(profileSignature, Util.FileExtension.TXT);
                        word.InsertText(docFileName, signature, AsposeLibEx.Word.eInsert_Position.END);
                    }
                }
                else if (!string.IsNullOrEmpty(profileSignature))
                {
                    _SIHelper.LogMessage("Using text signature from mail client...");
                    word.InsertText(docFileName, profileSignature, AsposeLibEx.Word.eInsert_Position.END);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// The HTML export keeps its images in a sibling folder named after the file with "_files"
        /// in place of ".html". Each file there is attached, and the folder prefix is removed from
        /// the body so references match the attachment names. For example, C:\t\doc.html gives
        /// C:\t\doc_files, and "doc_files\img1.png" in the body becomes "img1.png".
        /// </summary>
        private void AttachEmbeddedObjects(ref SmartMailer mailer, string htmlfilename)
        {
            try
            {
                FileInfo htmlFile = new FileInfo(htmlfilename);
                // Only a name containing ".html" yields a different path; otherwise Replace
                // returns the file's own path, Directory.Exists is false and nothing is attached.
                string filesDirectory = htmlFile.FullName.Replace(".html", "_files");
                if (Directory.Exists(filesDirectory))
                {
                    DirectoryInfo directory = new DirectoryInfo(filesDirectory);
                    FileInfo[] files = directory.GetFiles();
                    string relativePath;
                    foreach (FileInfo file in files)
                    {
                        mailer.AddAttachment(file.FullName);
                    }
                    relativePath = directory.Name + "\\";
                    mailer.Body = mailer.Body.Replace(relativePath, "");
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }
        #endregion Signature

        #region Contact Search
        /// <summary>
        /// Returns true only when the user confirms a row in the result form, and in that case
        /// sContactID is set to the selected record id. Cancelling either dialog, or finding
        /// nothing, returns false and leaves sContactID unchanged.
        /// </summary>
        public bool SearchContact(ref string sContactID)
        {
            bool result = false;
            try
            {
                SmartObjectArray contacts = SearchSOContact();
                if (!SmartObjectArray.IsNullOrEmpty(contacts))
                {
                    SSInfo ssInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.Contacts);
                    result = ShowSOContacts(contacts, ssInfo, ref sContactID);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty array when the dialog is cancelled and null when the search yields
        /// nothing, and callers treat both as no result. GoForContactSearch also returns null after
        /// a server error, so on that path the no-record box follows the error box.
        /// </summary>
        private SmartObjectArray SearchSOContact()
        {
            SmartObjectArray contacts = new SmartObjectArray();
            try
            {
                FormSearchContacts searchForm = new FormSearchContacts();
                if (searchForm.ShowDialog() == DialogResult.OK)
                {
                    string searchExpr = searchForm.SIExpr;
                    string searchExprBusiness = searchForm.SIExpr_Business;
                    contacts = GoForContactSearch(searchExpr, searchExprBusiness, searchForm);
                    if (contacts == null)
                        UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_RECORD_FOUND, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return contacts;
        }

        /// <summary>
        /// Works the same as SearchContact but also hands back the search dialog's result, so a
        /// caller can tell a cancelled search from one that matched nothing.
        /// </summary>
        public bool SearchContactEx(ref string sContactID, ref DialogResult dlgresult)
        {
            bool result = false;
            try
            {
                SmartObjectArray contacts = SearchSOContact(ref dlgresult);
                if (!SmartObjectArray.IsNullOrEmpty(contacts))
                {
                    SSInfo ssInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.Contacts);
                    result = ShowSOContacts(contacts, ssInfo, ref sContactID);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }

        private SmartObjectArray SearchSOContact(ref DialogResult dlgresult)
        {
            SmartObjectArray contacts = new SmartObjectArray();
            try
            {
                FormSearchContacts searchForm = new FormSearchContacts();
                dlgresult = searchForm.ShowDialog();
                if (dlgresult == DialogResult.OK)
                {
                    string searchExpr = searchForm.SIExpr;
                    string searchExprBusiness = searchForm.SIExpr_Business;
                    contacts = GoForContactSearch(searchExpr, searchExprBusiness, searchForm);
                    if (contacts == null)
                        UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_RECORD_FOUND, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return contacts;
        }

        /// <summary>
        /// Returns false without showing anything if the array is empty or SSInfo is null. Reading
        /// showForm.Handle creates the window handle before ShowDialog, so focus can be set on it
        /// for the contacts view.
        /// </summary>
        private bool ShowSOContacts(SmartObjectArray oContactArray, SSInfo SSInfo, ref string sContactID)
        {
            bool result = false;
            try
            {
                if (SmartObjectArray.IsNullOrEmpty(oContactArray) || SSInfo == null)
                    return result;

                FormShowContacts showForm = new FormShowContacts(oContactArray, SSInfo);
                if (SSInfo.Id.Equals(SmartBinderConstants.SSInfoIds.Contacts))
                    Util.SmartUtil.SetFocus(showForm.Handle);

                if (showForm.ShowDialog() == DialogResult.OK)
                {
                    sContactID = showForm.SelectedRecordID;
                    result = true;
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Packs the results into one SmartObject holding arrays named "Contacts" and/or
        /// "Businesses", returned inside a one-element array. The search type decides which
        /// expressions are used, and BOTH needs both expressions to be non-empty. Any other
        /// combination leaves both arrays null, so the method returns null.
        /// </summary>
        private SmartObjectArray GoForContactSearch(string SearchExpr, string SearchExpr1, FormSearchContacts oSOContacts)
        {
            SmartObjectArray result = new SmartObjectArray();
            try
            {
                SIHelper siHelper = SIHelper.Instance;
                SmartObjectArray contacts = null;
                SmartObjectArray businesses = null;
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                if (oSOContacts.ContactSearchType == eContactSearchType.CONTACT && !string.IsNullOrEmpty(SearchExpr))
                {
                    contacts = SearchSOContacts(SearchExpr);
                    if (!SmartObjectArray.IsNullOrEmpty(contacts))
                        contacts.Name = "Contacts";
                    if (!siHelper.IsResponseStatusOK)
                    {
                        Util.ProgressBar.End();
                        MessageBox.Show(null, siHelper.GetLastErrorMessage(), UIHelper.Instance.AppName);
                        return null;
                    }
                }
                else if (oSOContacts.ContactSearchType == eContactSearchType.BUSINESS && !string.IsNullOrEmpty(SearchExpr))
                {
                    businesses = SearchSOContacts(SearchExpr);
                    if (!SmartObjectArray.IsNullOrEmpty(businesses))
                        businesses.Name = "Businesses";
                    if (!siHelper.IsResponseStatusOK)
                    {
                        Util.ProgressBar.End();
                        MessageBox.Show(null, siHelper.GetLastErrorMessage(), UIHelper.Instance.AppName);
                        return null;
                    }
                }
                else if (oSOContacts.ContactSearchType == eContactSearchType.BOTH && !string.IsNullOrEmpty(SearchExpr1) && !string.IsNullOrEmpty(SearchExpr))
                {
                    contacts = SearchSOContacts(SearchExpr);
                    if (!SmartObjectArray.IsNullOrEmpty(contacts))
                        contacts.Name = "Contacts";
                    businesses = SearchSOContacts(SearchExpr1);
                    if (!SmartObjectArray.IsNullOrEmpty(businesses))
                        businesses.Name = "Businesses";
                    // For BOTH, the response status is checked only once, after the second search,
                    // so a failure in the first search shows up only if the status is still not OK
                    // at this point.
                    if (!siHelper.IsResponseStatusOK)
                    {
                        Util.ProgressBar.End();
                        MessageBox.Show(null, siHelper.GetLastErrorMessage(), UIHelper.Instance.AppName);
                        return null;
                    }
                }

                // Returns null when both arrays are null or empty; callers turn this into the
                // no-record message.
                if (SmartObjectArray.IsNullOrEmpty(contacts) && SmartObjectArray.IsNullOrEmpty(businesses))
                {
                    Util.ProgressBar.End();
                    return null;
                }

                SmartObject searchResult = new SmartObject();
                searchResult.AppendSmartObjectArray(contacts);
                searchResult.AppendSmartObjectArray(businesses);
                result.Add(searchResult);
                Util.ProgressBar.End();
            }
            catch (Exception ex)
            {
                // The bar is ended here as well, because an exception skips the End calls in the
                // try block.
                Util.ProgressBar.End();
                _SIHelper.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Takes the search request template and appends the condition to the search-expression
        /// node's InnerXml, then sends the request. InnerXml parses the combined text as XML, so
        /// markup characters in the condition become markup. If the text is not well-formed, the
        /// exception is logged and null is returned.
        /// </summary>
        private SmartObjectArray SearchSOContacts(string condition)
        {
            SmartObjectArray result = null;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode request = siHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.SEARCHCONTACTS);
                XmlNode searchExprNode = request.SelectSingleNode(SmartBinderConstants.ContactSearch.SearchExpr);
                searchExprNode.InnerXml += condition;
                result = siHelper.ProcessRequest(request, SmartBinderConstants.SIRequestResponseIds.SEARCHCONTACTS);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return result;
        }
        #endregion Contact Search

        #region Server
        public bool IsServerActive()
        {
            return _SIHelper.IsServerActive;
        }

        /// <summary>
        /// Returns an empty string instead of throwing when the SIHelper lookup fails.
        /// </summary>
        public string GetPreferredWebAddr(string ContactID)
        {
            string webAddress = string.Empty;
            try
            {
                webAddress = _SIHelper.GetPreferredWebAddr(ContactID);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            return webAddress;
        }
        #endregion Server
    }

    #region Events/Delegates
    // Event argument class declaration
    public class SmartBinderEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the chosen merge code from the browser form to OnSelectMergeCode subscribers;
        /// the value is fixed at construction and exposed read-only.
        /// </summary>
        public  SmartBinderEventArgs(string MergeCode)
        {
            _SelectedMergeCode = MergeCode;
        }

        private string _SelectedMergeCode = string.Empty;
        public string SelectedMergeCode
        {
            get
            {
                return _SelectedMergeCode;
            }
        }
    }
    #endregion Events/Delegates
}
