namespace Tortaza.SmartOffice.Client.SmartBinderPro {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
    using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
    using Microsoft.Win32;

    using TortazaAsposeEmail = Tortaza.SmartOffice.Client.AsposeLibEx;
    using Mapi32Ex = Tortaza.SmartOffice.Client.SmartBinder.Mapi32Ex;

    /// <summary>
    /// This class combines all mail related operations for SmartBinder 
    /// </summary>
    internal class SmartMailer {
        #region Enum
        /// <summary>
        /// Enum defines the possible Body formats for Outlook Mail
        /// </summary>
        public enum eBodyFormat {
            /// <summary>
            /// No preference or the procedure couldn't determine the preference. 
            /// </summary>
            FormatUnspecified = 0,
            /// <summary>
            /// Send message in plain text format. 
            /// </summary>
            FormatPlain = 1,
            /// <summary>
            /// Send message in HTML format. 
            /// </summary>
            FormatHTML = 2,
            /// <summary>
            /// Send message in RTF format. 
            /// </summary>
            FormatRichText = 3
        };

        /// <summary>
        /// Enum defines the possible Mail Recipient types
        /// </summary>
        public enum eRecipientType {
            /// <summary>
            /// Originator
            /// </summary>
            ORIG = 0,
            /// <summary>
            /// To Recipient
            /// </summary>
            TO = 1,
            /// <summary>
            /// CC Recipient
            /// </summary>
            CC = 2,
            /// <summary>
            /// BCC Recipient
            /// </summary>
            BCC = 3,
            /// <summary>
            /// ReplyTo
            /// </summary>
            REPLY = 4,
            /// <summary>
            /// From Recipient
            /// </summary>
            FROM = 5,
        } // enum - eRecipientType

        /// <summary>
        /// Enum defnes the different mail clients supported in SB
        /// </summary>
        public enum eMailClient {
            /// <summary>
            /// Indicates a MS Outlook client
            /// </summary>
            Microsoft_Outlook = 0,
            /// <summary>
            /// Indicates a Lotus Notes client
            /// </summary>
            Lotus_Notes,
            /// <summary>
            /// Indicates an unknown client
            /// </summary>
            Unknown
        } // enum - eMailClient

        public enum OLPluginType {
            SmartBinder,
            SmartMail
        } // enum - OLPluginType

        #endregion

        #region Private Declarations
        /// <summary>
        /// This is never set within this class, so SendUsingMapi always takes the direct-send
        /// branch.
        /// </summary>
        private bool _OpenComposeUI = false;
        private OLPluginType _OLPluginType;
        
        /// <summary>
        /// Subject of the mail being sent
        /// </summary>
        private string _Subject = string.Empty;
        
        /// <summary>
        /// Body of the mail
        /// </summary>
        private string _Body = string.Empty;

        private string _GUID = string.Empty;
        private int _ComposeType = 1;
        private eBodyFormat _BodyFormat = eBodyFormat.FormatHTML;
        private string _EnableMailChain = string.Empty;
        /// <summary>
        /// List of recipients for the mail being sent, it is a Dictionary list
        /// which stores the each type(To, From, cc, bcc) of recipients and the
        /// list of people corresponding to each recipient type
        /// </summary>
        private Dictionary<eRecipientType, List<string>> _Recipient = new Dictionary<eRecipientType, List<string>>();

        /// <summary>
        /// List of attachemnts for the mail being sent
        /// </summary>
        private List<string> _Attachments = new List<string>();

        private List<string> _LinkedResource = new List<string>();
        private string _exportFileFolder = string.Empty;
        private bool _SendBatchEmail = false;
        private bool _PreviewAndSend = false;
        private eMailClient _DefaultMailClient = eMailClient.Unknown;
        private SIHelper _SIHelper = SIHelper.Instance;

        private string _lnExportFileName = string.Empty;
        private NotesMail _NotesMail = null;
        private string _MailData = string.Empty;
        private string _CurrentContext = string.Empty;
        #endregion


        #region Public Declarations
        /// <summary>
        /// Gets or sets mail subject
        /// </summary>
        public string Subject {
            get { return _Subject; }
            set { _Subject = value; }
        }

        /// <summary>
        /// Gets or sets mail body
        /// </summary>
        public string Body {
            get { return _Body; }
            set { _Body = value; }
        }

        public int ComposeType {
            get { return _ComposeType; }
            set { _ComposeType = value; }
        }

        public string EnableMailChain {
            get { return _EnableMailChain; }
            set { _EnableMailChain = value; }
        }

        /// <summary>
        /// Gets or sets the mail body format
        /// </summary>
        public eBodyFormat BodyFormat {
            get { return _BodyFormat; }
            set { _BodyFormat = value; }
        }

        public bool SendBatchEmail {
            get { return _SendBatchEmail; }
            set { _SendBatchEmail = value; }
        }

        /// <summary>
        /// Gets the Default Mail Client
        /// </summary>
        public eMailClient DefaultMailClient {
            get { return _DefaultMailClient; }
        }

        public bool PreviewAndSend {
            set { _PreviewAndSend = value; }
        }

        public string ExportFileFolder {
            get { return _exportFileFolder; }
            set { _exportFileFolder = value; }
        }

        public string LNExportFileName {
            set { _lnExportFileName = value; }
        }

        public string MailData {
            set { _MailData = value; }
        }

        public string CurrentContext {
            get { return _CurrentContext; }
            set { _CurrentContext = value; }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SmartMailer(OLPluginType plugintype) {
            try {
                this._OLPluginType = plugintype;
                // The plug-in type fixes which ProgID is resolved in SendUsingOutlook for the life
                // of this instance.
                this._GUID = plugintype == OLPluginType.SmartBinder ? Constants.Globals.SMARTBINDER_OL_PLUGIN_PROGID : Constants.Globals.SMARTMAIL_OL_PLUGIN_PROGID;  
                this._Recipient = new Dictionary<eRecipientType, List<string>>();
                this._Attachments = new List<string>();

                // Set the Default Mail Client
                this._DefaultMailClient = GetDefaultMailClient();
            }
            catch(Exception ex) {
                Util.LogException(ex);
            }
        } // SmartMailer()
        #endregion


        #region Public Methods
        /// <summary>
        /// Adds a recipient to the list of recipeints
        /// </summary>
        /// <param name="address">recipient mail address</param>
        /// <param name="type">type of the recipient(can be To, Cc, Bcc, From,ReplyTo)</param>
        public void AddRecipient(string address, eRecipientType type) {
            try {
                // If the recipient type does not exist add a List<> corresponding to the type
                if(!this._Recipient.ContainsKey(type)) {
                    // Lists are created lazily, so a recipient type with no entries has no key at
                    // all. Readers check ContainsKey before indexing.
                    this._Recipient.Add(type, new List<string>());
                }
                // Add the recipient to the list corresponding to the recipient type
                this._Recipient[type].Add(address);
            }
            catch(Exception ex) {
                Util.LogException(ex);
            }
        } // AddRecipient()


        /// <summary>
        /// Adds an attachment to the list of attachments
        /// </summary>
        /// <param name="filename">Fully qualified file name of the attachment(should be a file)</param>
        public void AddAttachment(string filename) {
            try {
                // Paths are upper-cased before the duplicate check, so the same file given in
                // different letter cases is added only once. Stored attachment paths are always
                // upper case.
                filename = filename.ToUpper();
                // Add the attachment to the List
                if(File.Exists(filename) && !this._Attachments.Contains(filename)) {
                    this._Attachments.Add(filename);
                }
            }
            catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }

        public void AddLinkedResource(string filename) {
            try {
                // The duplicate check here is case-sensitive, unlike attachments, and file
                // existence is not checked.
                if(!this._LinkedResource.Contains(filename)) {
                    this._LinkedResource.Add(filename);
                }
            }
            catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }//AddLinkedResource


        /// <summary>
        /// Gets the signature configured for the default mail client
        /// </summary>
        /// <returns>the signature, empty if not available</returns>
        public string GetProfileSignature()
        {
            string sFile = string.Empty;
            try
            {
                if (this._DefaultMailClient == eMailClient.Lotus_Notes)
                {
                    if (this.InitializeNotesLib())
                    {
                        //34497:Signature is not appearing for Lotus Notes
                        sFile = this._NotesMail.GetSignature();
                    }
                }

                if (this._DefaultMailClient == eMailClient.Microsoft_Outlook)
                {
                    sFile = GetOutlookSignature();

                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFile;
        }

        /// <summary>
        /// Checks whether the Default mail client configured on the user machine is running
        /// </summary>
        /// <returns>true if the mail client is running, false otherwise</returns>
        public bool IsMailClientAvailable() {
           // Starts as true, so an Unknown client is always reported as available.
           bool bAvailable = true;
            try {
                if(this._DefaultMailClient == eMailClient.Lotus_Notes) {
                    bAvailable = SmartOfficeClientLib.Util.IsProcessRunning("nlnotes");
                }
                if(this._DefaultMailClient == eMailClient.Microsoft_Outlook) {
                    bAvailable = SmartOfficeClientLib.Util.IsProcessRunning("outlook");
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return bAvailable;
        } // IsMailClientAvailable()


        public bool InitMailClient() {
            bool bRetVal = true;
            // Only Lotus Notes needs initialization. For every other client, this returns true.
            try {
                if(this._DefaultMailClient == eMailClient.Lotus_Notes) {
                    bRetVal = this.InitializeNotesLib();
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return bRetVal;
        } // InitMailClient()

        /// <summary>
        /// Sends the email based on the Default mail client configured on the user machine
        /// </summary>
        /// <returns>true if successfully sent, false if failure</returns>
        public bool SendMail() {
            bool bRetVal = false;
            try {
                switch(this._DefaultMailClient) {
                    case eMailClient.Microsoft_Outlook:
                        bRetVal = this.SendUsingOutlook();
                        break;

                    case eMailClient.Lotus_Notes:
                        if(this._SendBatchEmail) {
                            bRetVal = this.BatchSendviaLotusNotes(false);
                        }
                        else {
                            bRetVal = this.SendUsingLotusNotes(true);
                        }
                        return bRetVal;

                    default:
                        break;
                }

                // sending email using MAPI failed.  
                // If the compose type is Mail compose, create an EML file and 
                //send it using 'mailto' URI scheme to support IE
                if (!bRetVal && !(this._SendBatchEmail) && (this._ComposeType == 1)) {
                    bRetVal = SendEMLUsingOutlook();

                    if (!bRetVal) {
                        // sending email using "mailto' also failed, send email using 'mailto'
                        bRetVal = SendMailUsingMailToProtocol();
                    }
                }

            } catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return bRetVal;
        } // SendMail()
        #endregion


        #region Private Methods
        /// <summary>
        /// Reads the default mail client configured on the machine from the registry
        /// </summary>
        /// <returns>the default mail client</returns>
        private eMailClient GetDefaultMailClient() {
            eMailClient mailClient = eMailClient.Unknown;
            try {
                string sClientName = string.Empty;
                RegistryKey mailKey = null;
                mailKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Clients\Mail", false);
                // The current-user setting takes priority. The machine-wide key is used when the
                // user key is missing or its default value is empty.
                if(mailKey == null) {
                    mailKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\Mail", false);
                    sClientName = (string) mailKey.GetValue("", string.Empty);
                }
                else {
                    sClientName = (string) mailKey.GetValue("", string.Empty);
                    if(string.IsNullOrEmpty(sClientName)) {
                        mailKey.Close();
                        mailKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\Mail", false);
                        sClientName = (string) mailKey.GetValue("", string.Empty);
                    }
                }

                if(string.IsNullOrEmpty(sClientName)) {
                    return mailClient;
                }

                // Read the command used to open the mail client
                string commandPath = @"SOFTWARE\Clients\Mail\" + sClientName + @"\shell\open\command";
                mailKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(commandPath, false);
                sClientName = (string) mailKey.GetValue("", string.Empty);
                if(sClientName.ToUpper().Contains("OUTLOOK.EXE")) {
                    mailClient = eMailClient.Microsoft_Outlook;
                }
                else if(sClientName.ToUpper().Contains("NOTES.EXE")) {
                    mailClient = eMailClient.Lotus_Notes;
                }
                else {
                    mailClient = eMailClient.Unknown;
                }
                mailKey.Close();
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return mailClient;
        } // GetDefaultMailClient()

        /// <summary>
        /// Creates EML file with Outlook style mail headers and send it using "mailto"
        /// the original EML created by Aspose,the encoding is not supported by outlook.
        /// the reason for Outlook header style EML is to abtract user from seeing implementation step of 
        /// using that EML. Or get around the Lotus issue.
        /// </summary>
        /// <returns></returns>
        private bool SendEMLUsingOutlook() {
            bool retVal = false;
            Util.LogMessage("Sending EML using Outlook.");
            try {
                String sProgPath = SmartOfficeClientLib.Registry.GetPathFromProgid(Globals.OUTLOOK_PROGID);

                if (File.Exists(sProgPath)) {
                    // create EML message
                    String emlPath = CreateEmlMessage();

                    // make the message staying in the Draft not in the Outbox
                    System.Text.StringBuilder sEmlContent = new System.Text.StringBuilder();
                    // The X-Unsent header must be the first line so that Outlook opens the EML as
                    // an editable draft instead of a received message. The file is rewritten in
                    // place with the header prepended.
                    sEmlContent.AppendLine("X-Unsent: 1");
                    sEmlContent.Append(File.ReadAllText(emlPath));
                    File.WriteAllText(emlPath, sEmlContent.ToString());

                    // MailParams
                    String MailParam = String.Format("/eml \"{0}\"", emlPath);
                    retVal = this.OpenOutlook(MailParam);
                } else {
                    Util.LogMessage("Outlook not installed.");
                }
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }

            return retVal;
        } // SendEMLUsingOutlook()

        /// <summary>
        /// Sends the mail using the 'mailto' URI scheme
        /// </summary>
        /// <returns>true if the mail client was started, false otherwise</returns>
        private bool SendMailUsingMailToProtocol() {
            bool retVal = false;
            Util.LogMessage("Sending mail using MailTo protocol.");
            try {
                string mailtoURI = "";

                eRecipientType recType = eRecipientType.TO;
                List<string> mails = new List<string>();
                if (this._Recipient.ContainsKey(recType)) {
                    foreach (string rec in this._Recipient[recType]) {
                        string strName = string.Empty;
                        string strAddress = string.Empty;
                        Util.GetMailAddress(rec, ref strAddress, ref strName) ;
                        mails.Add(strAddress);
                    }
                }

                // Recipients are the addresses from GetMailAddress, joined with ';'. Subject
                // and body are percent-encoded before being inserted into the URI.
                mailtoURI = String.Format("mailto:{0} ?Subject={1} &Body={2}", String.Join(";", mails), Uri.EscapeDataString(this._Subject ?? string.Empty), Uri.EscapeDataString(this._Body ?? string.Empty));
                Process myProcess = new Process();
                myProcess.EnableRaisingEvents = false;
                myProcess.StartInfo.FileName = mailtoURI;
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                myProcess.StartInfo.UseShellExecute = true;
                // With UseShellExecute, the mailto URI is handed to the shell, which opens
                // whatever handler is registered for mailto.
                retVal = myProcess.Start();
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
            return retVal;
        } // SendMailUsingMailToProtocol()

        /// <summary>
        /// Sends the mail using lotus notes client 
        /// </summary>
        /// <param name="bComposeUI">true to open the Notes compose window, false otherwise</param>
        /// <returns>true if successfully sent ,false otherwise</returns>
        private bool SendUsingLotusNotes(bool bComposeUI) {
            bool bRetVal = false;
            try {
                if(!this.InitializeNotesLib()) {
                    return bRetVal;
                }
                string FileName = this.CreateExportFile(string.Empty);
                bRetVal = this._NotesMail.SendMail(FileName, bComposeUI);
                if(!bRetVal) {
                    Util.LogException(this._NotesMail.GetLastError());
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            finally {
                // The Notes library stack trace is logged after every send attempt, whether it
                // succeeded or failed.
                if(this._NotesMail != null) {
                    Util.LogException(this._NotesMail.StackTrace());
                }
            }
            return bRetVal;
        } // SendUsingLotusNotes()

        private bool BatchSendviaLotusNotes(bool bComposeUI)
        {
            bool bRetVal = false;
            try
            {
                if (!this.InitializeNotesLib())
                {
                    return bRetVal;
                }

                DirectoryInfo objDirInfo = new DirectoryInfo(this._exportFileFolder.ToString());
                FileInfo[] objFiles = objDirInfo.GetFiles();

                if (objFiles.GetLength(0) > 0)
                {
                    for (int i = 0; i < objFiles.GetLength(0); i++)
                    {
                        string FileName = objFiles[i].FullName;

                        // Any file whose full path contains ".xml" is sent. The return value
                        // reflects only the last file sent, and is false if the folder holds none.
                        if (FileName.Contains(".xml"))
                        {
                            bRetVal = this._NotesMail.SendMail(FileName, bComposeUI);

                            if (!bRetVal)
                            {
                                Util.LogException(this._NotesMail.GetLastError());
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }
            finally
            {
                if (this._NotesMail != null)
                {
                    Util.LogException(this._NotesMail.StackTrace());
                }
            }
            return bRetVal;
        } // BatchSendviaLotusNotes()


        /// <summary>
        /// Sends the mail using Ms Outlook client 
        /// </summary>
        /// <returns></returns>
        private bool SendUsingOutlook() {
            bool bRetVal = false;
            try {
                // Returns null when the plug-in ProgID is not registered. In that case Outlook is
                // never started, and SendMail may fall back to EML or mailto.
                Type guidtype = Type.GetTypeFromProgID(this._GUID);
                
                if (guidtype == null) {
                    Util.LogMessage("\n\tCould not find the SmartBinder Outlook Plugin");
                    return bRetVal;
                }

                // The class GUID registered for the plug-in ProgID is sent in upper case inside
                // the CLSID node. The plug-in is expected to match on it.
                String guid = guidtype.GUID.ToString().ToUpper();
                guidtype = null;
                string MailParam = string.Empty;
                if (this._OLPluginType == OLPluginType.SmartBinder) {
                    MailParam = this.GetMailParamForSmartBinder(guid);
                } else {
                    MailParam = GetMailParamForSmartMail(guid);
                }
                // The parameter is Base64 encoded so that quotes and markup survive as a single /m
                // argument after "/c ipm.note".
                MailParam = Converter.String2Base64(MailParam);
                string sCmdLine = "/c ipm.note /m " + MailParam;
                bRetVal = this.OpenOutlook(sCmdLine);
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
            return bRetVal;
        } // SendUsingOutlook()

        /// <summary>
        /// Open Outlook with the given parameters
        /// </summary>
        /// <param name="MailParam"></param>
        /// <returns>mail compose window is opened or not</returns>
        private bool OpenOutlook(string MailParam) {
            bool retVal = false;
            try {
                bool bIsRunning = false;

                // Check if outlook is alreay running or not, if running then don't
                // count the wait time for outlook to load, else count
                try {
                    // GetActiveObject throws COMException when no Outlook instance is registered
                    // as running. In that case, the process list is scanned by name instead.
                    if(Marshal.GetActiveObject(Globals.OUTLOOK_PROGID) != null) {
                        bIsRunning = true;
                    }
                }
                catch(COMException) {
                    foreach(System.Diagnostics.Process proc in Process.GetProcesses()) {
                        if(proc.ProcessName.Equals("OUTLOOK", StringComparison.OrdinalIgnoreCase) || proc.ProcessName.Equals("OUTLOOK.EXE", StringComparison.OrdinalIgnoreCase)) {
                            bIsRunning = true;
                            break;
                        }
                    }
                }


                string progPath = SmartOfficeClientLib.Registry.GetPathFromProgid(Globals.OUTLOOK_PROGID);
                if (string.IsNullOrEmpty(progPath)) {
                    Util.LogMessage("\n\tCould not find the Outlook Application Path");
                    return retVal;
                }
                // The working directory is everything before the last backslash. A path with no
                // backslash makes Substring throw, and this method then returns false.
                string progDir = progPath.Substring(0, progPath.LastIndexOf("\\"));
                if(!bIsRunning) {
                    // Start outlook minimized & then check if the process is loaded
                    // Once the process is loaded, wait for few more secs to avoid the 
                    // problem caused due to the auto developer outlook security.
                    Process OutlookInstance = new Process();
                    OutlookInstance.EnableRaisingEvents = false;
                    OutlookInstance.StartInfo.FileName = progPath;
                    OutlookInstance.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    OutlookInstance.StartInfo.WorkingDirectory = progDir;
                    OutlookInstance.StartInfo.UseShellExecute = true;
                    OutlookInstance.Start();
                    // The poll count is DELAY_TIME divided by SLEEP_TIME. For instance, 10000 and
                    // 500 would give at most 20 sleeps before giving up and continuing anyway.
                    int timer = Globals.DELAY_TIME/Globals.SLEEP_TIME;
                    do {
                        System.Threading.Thread.Sleep(Globals.SLEEP_TIME);
                        try {
                            OutlookInstance.Refresh();
                            // Reading Modules throws until the new process is far enough along to
                            // be inspected. The first successful read sets timer to 0 and ends the
                            // wait.
                            ProcessModuleCollection ModuleCollection = OutlookInstance.Modules;
                            timer = 0;
                        }
                        catch(System.Exception) {
                            timer--;
                        }
                    } while(timer > 0);
                }

                // A second Outlook launch carries the command-line arguments. It is sent to the
                // instance that was already running or was just started above.
                Process Login = new Process();
                Login.EnableRaisingEvents = false;
                Login.StartInfo.FileName = progPath;
                Login.StartInfo.Arguments = MailParam;
                //If application runs in background mode outlook email does not work, so running one instance of outlook till the 
                //we get email window after that outlook will come in proper state.
                Login.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                Login.StartInfo.WorkingDirectory = progDir;
                Login.StartInfo.UseShellExecute = true;
                Login.Start();
                retVal = true;
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
            return retVal;
        } // OpenOutlook()

        private string GetMailParamForSmartMail(string guid) {
            string sMailParam = string.Empty;
            FileStream ExportFileHandle = null;
            try {
                string ExportFileName = this.GetExportFileName();
                if(string.IsNullOrEmpty(ExportFileName)) {
                    ExportFileName = Constants.Globals.ExportFileName;
                }
                if(!string.IsNullOrEmpty(this._exportFileFolder)) {
                    sMailParam = Path.Combine(this._exportFileFolder, ExportFileName);
                }
                else {
                    sMailParam = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.EXPORT), ExportFileName);
                }

                // Delete the existing by the name
                if(File.Exists(sMailParam)) {
                    File.Delete(sMailParam);
                }

                // Create the new File
                ExportFileHandle = new FileStream(sMailParam, FileMode.Create, FileAccess.ReadWrite);

                // Binder Archive CLSID
                string strExportFileContent = Constants.Globals.NODE_POST;

                strExportFileContent += Constants.Globals.NODE_CLSID;
                strExportFileContent += guid;
                strExportFileContent += Constants.Globals.NODE_CLSID_END;
                strExportFileContent += Constants.Globals.NODE_MAIL;

                System.Text.StringBuilder mailDataInfo = new System.Text.StringBuilder();
                // Compose type, mail data, mail-chain flag and context are inserted without XML
                // escaping. Recipients and subject go through ToValidXmlString.
                mailDataInfo.Append(Constants.Globals.NODE_COMPOSETYPE + this._ComposeType + Constants.Globals.NODE_COMPOSETYPE_END);
                mailDataInfo.Append(Constants.Globals.NODE_MAILDATA + _MailData + Constants.Globals.NODE_MAILDATA_END);
                mailDataInfo.Append(Constants.Globals.NODE_TO + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.TO)) + Constants.Globals.NODE_TO_END);
                mailDataInfo.Append(Constants.Globals.NODE_CC + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.CC)) + Constants.Globals.NODE_CC_END);
                mailDataInfo.Append(Constants.Globals.NODE_BCC + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.BCC)) + Constants.Globals.NODE_BCC_END);
                mailDataInfo.Append(Constants.Globals.NODE_SUBJECT + Converter.ToValidXmlString(this._Subject) + Constants.Globals.NODE_SUBJECT_END);
                mailDataInfo.Append(Constants.Globals.NODE_ENABLE_MAILCHAIN + this._EnableMailChain + Constants.Globals.NODE_ENABLE_MAILCHAIN_END);
                mailDataInfo.Append(Constants.Globals.NODE_CONTEXT + this._CurrentContext + Constants.Globals.NODE_CONTEXT_END);

                string AttachmentData = string.Empty;
                foreach(string file in this._Attachments) {
                    // Attachment paths are separated by '|' and always end with a trailing '|'.
                    // For example, "A.PDF|B.DOC|".
                    AttachmentData = AttachmentData + file + "|";
                }
                mailDataInfo.Append(Constants.Globals.NODE_ATTACHMENTS + AttachmentData + Constants.Globals.NODE_ATTACHMENTS_END);

                System.Text.UTF8Encoding objEncoder = new System.Text.UTF8Encoding();

                // The inner mail data is UTF-8 encoded and then Base64 encoded, which keeps its
                // markup from clashing with the outer nodes.
                strExportFileContent += Convert.ToBase64String(objEncoder.GetBytes(mailDataInfo.ToString()));

                strExportFileContent += Constants.Globals.NODE_MAIL_END;
                strExportFileContent += Constants.Globals.NODE_POST_END;
                ExportFileHandle.Write(objEncoder.GetBytes(strExportFileContent), 0, strExportFileContent.Length);
            } catch(Exception Ex) {
                Util.LogException(Ex);
            }
            finally {
                if(ExportFileHandle != null) {
                    ExportFileHandle.Flush();
                    ExportFileHandle.Close();
                }
            }
            return sMailParam;
        } // GetMailParamForSmartMail()

        /// <summary>
        /// Builds the quoted mail parameter for the SmartBinder Outlook plugin
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        private string GetMailParamForSmartBinder(string guid) {
            // If anything throws, the whole parameter becomes empty, and Outlook is then started
            // with only a Base64 of the empty string.
            string MailParam = string.Empty;
            try {
                MailParam = Constants.Globals.QUOTE;

                MailParam += Constants.Globals.NODE_POST;
                MailParam += Constants.Globals.NODE_CLSID;
                MailParam += guid;
                MailParam += Constants.Globals.NODE_CLSID_END;
                MailParam += Constants.Globals.NODE_PATH;
                // In batch mode, the plug-in receives the export folder instead of one freshly
                // written file.
                if(this._SendBatchEmail) {
                    MailParam += this._exportFileFolder;
                }
                else {
                    MailParam += this.CreateExportFile(guid);
                }
                MailParam += Constants.Globals.NODE_PATH_END;
                MailParam += Constants.Globals.NODE_CONTEXT;
                MailParam += this._CurrentContext;
                MailParam += Constants.Globals.NODE_CONTEXT_END;
                MailParam += Constants.Globals.NODE_POST_END;

                MailParam += Constants.Globals.QUOTE;
            } catch (Exception) {
                MailParam = string.Empty;
            }
            return MailParam;
        } // GetMailParamForSmartBinder()


        /// <summary>
        /// Serializes the mail data into an XML file and returns the path for the XML file
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public string CreateExportFile(string guid) {
            string completeExportFilePath = string.Empty;
            FileStream ExportFileHandle = null;
            try {

                string ExportFileName = string.Empty;

                if(this._PreviewAndSend) {
                    // For preview-and-send, the name is built from the Notes export name, so
                    // repeated runs overwrite the same file instead of getting a unique one.
                    ExportFileName = this._lnExportFileName + "_" + Constants.Globals.ExportFileName;
                }
                else {
                    ExportFileName = this.GetExportFileName();

                    if(string.IsNullOrEmpty(ExportFileName)) {
                        ExportFileName = Constants.Globals.ExportFileName;
                    }
                }

                if(!string.IsNullOrEmpty(this._exportFileFolder)) {
                    completeExportFilePath = Path.Combine(this._exportFileFolder, ExportFileName);
                }
                else {
                    completeExportFilePath = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.EXPORT), ExportFileName);
                }
                // Delete the existing by the name
                if(File.Exists(completeExportFilePath)) {
                    File.Delete(completeExportFilePath);
                }

                // Create the new File
                ExportFileHandle = new FileStream(completeExportFilePath, FileMode.Create, FileAccess.ReadWrite);

                // Binder Archive CLSID
                string strExportFileContent = Constants.Globals.NODE_MAIL;

                string strMessageBody = this._Body;

                // The entity and tag normalization also rewrites the stored body, so later EML or
                // MAPI sends use the normalized text.
                if(!string.IsNullOrEmpty(strMessageBody)) {
                    strMessageBody = strMessageBody.Replace("&#xa0;", "&nbsp;");
                    strMessageBody = strMessageBody.Replace("<br/>", "<br />");
                    this._Body = strMessageBody;
                }

                System.Text.StringBuilder mailDataInfo = new System.Text.StringBuilder();
                string strAttachments = string.Empty;
                mailDataInfo.Append(Constants.Globals.NODE_FROM + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.FROM)) + Constants.Globals.NODE_FROM_END);
                mailDataInfo.Append(Constants.Globals.NODE_TO + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.TO)) + Constants.Globals.NODE_TO_END);
                mailDataInfo.Append(Constants.Globals.NODE_CC + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.CC)) + Constants.Globals.NODE_CC_END);
                mailDataInfo.Append(Constants.Globals.NODE_BCC + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.BCC)) + Constants.Globals.NODE_BCC_END);
                mailDataInfo.Append(Constants.Globals.NODE_REPLY + Converter.ToValidXmlString(GetOutlookRecipients(eRecipientType.REPLY)) + Constants.Globals.NODE_REPLY_END);
                // Subject, body and attachment list are each Base64 encoded, and then the whole
                // block is encoded again at 866.
                mailDataInfo.Append(Constants.Globals.NODE_SUBJECT + Converter.String2Base64(this._Subject) + Constants.Globals.NODE_SUBJECT_END);
                mailDataInfo.Append(Constants.Globals.NODE_BODY + Converter.String2Base64(this._Body) + Constants.Globals.NODE_BODY_END);
                // The body format is written as its numeric value: 0 to 3, matching eBodyFormat.
                mailDataInfo.Append(Constants.Globals.NODE_BODYFORMAT + Convert.ToString((int) this._BodyFormat) + Constants.Globals.NODE_BODYFORMAT_END);

                foreach(string file in this._Attachments) {
                    // Attachment paths are separated by ';' and always end with a trailing ';'.
                    strAttachments = strAttachments + file + ";";
                }
                mailDataInfo.Append(Constants.Globals.NODE_ATTACH + Converter.String2Base64(strAttachments) + Constants.Globals.NODE_ATTACH_END);
                mailDataInfo.Append(Constants.Globals.NODE_CLSID);
                mailDataInfo.Append(guid);
                mailDataInfo.Append(Constants.Globals.NODE_CLSID_END);

                strExportFileContent += Converter.String2Base64(mailDataInfo.ToString());
                strExportFileContent += Constants.Globals.NODE_MAIL_END;
                    ExportFileHandle.Write(Encoding.UTF8.GetBytes(strExportFileContent), 0, strExportFileContent.Length);
            } catch(Exception Ex) {
                Util.LogException(Ex);
            }
            finally {
                if(ExportFileHandle != null) {
                    ExportFileHandle.Flush();
                    ExportFileHandle.Close();
                }
            }
            return completeExportFilePath;
        } // CreateExportFile()


        private string GetExportFileName() {
            string ExportFileName = string.Empty;
            try {
                // A new unique number on every call means each send writes a separate export file.
                string sUniqueNo = SmartOfficeClientLib.Util.GetUniqueNo();
                ExportFileName = "SmartBinderExport" + sUniqueNo + ".xml";
            } catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return ExportFileName;
        } // GetExportFileName()


        /// <summary>
        /// Form all the Outlook recipients as a semicolon seperated values for a given type(From, To, Cc, Bcc, Reply)
        /// </summary>
        /// <returns></returns>
        private string GetOutlookRecipients(eRecipientType type) {
            string strRecipients = string.Empty;
            try {
                // Check if the recipient list contains a particular type of recipients(To/cc/bcc/from/reply)
                if(this._Recipient.ContainsKey(type)) {
                    foreach(string rec in this._Recipient[type]) {
                        string strName = string.Empty;
                        string strAddress = string.Empty;
                        Util.GetMailAddress(rec, ref strAddress, ref strName);
                        // Each recipient becomes "name (address);". When the name is empty, the
                        // address is used, or the raw input string if there is no address either. The
                        // result always ends with ';' unless it is empty.
                        if(string.IsNullOrEmpty(strName)) {
                            if(strAddress.Length > 0) {
                                strRecipients = strRecipients + strAddress + ";";
                            }
                            else {
                                strRecipients = strRecipients + rec + ";";
                            }
                        }
                        else {
                            strRecipients = strRecipients + strName + " (" + strAddress + ");";
                        }
                    }
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return strRecipients;
        } // GetOutlookRecipients()

        /// <summary>
        /// Sends the mailusing MAPI_32
        /// </summary>
        /// <returns></returns>
        private bool SendUsingMapi() {
            bool retVal = false;
            try {
                Mapi32Ex objMapi = new Mapi32Ex();

                // Add the recipeints
                AddMapiRecipient(ref objMapi, eRecipientType.ORIG);
                AddMapiRecipient(ref objMapi, eRecipientType.TO);
                AddMapiRecipient(ref objMapi, eRecipientType.CC);
                AddMapiRecipient(ref objMapi, eRecipientType.BCC);

                // Add the attachments
                foreach(string strFile in this._Attachments) {
                    objMapi.AddAttachment(strFile);
                }

                string strMessageBody = this._Body;

                if(!string.IsNullOrEmpty(strMessageBody)) {
                    strMessageBody = strMessageBody.Replace("&#xa0;", "&nbsp;");
                    strMessageBody = strMessageBody.Replace("<br/>", "<br />");
                    this._Body = strMessageBody;
                }

                // Send the Mail
                int nRetVal = this._OpenComposeUI ? objMapi.SendMailPopup(this._Subject, this._Body) : objMapi.SendMailDirect(this._Subject, this._Body);
                // Any positive MAPI result code counts as failure. Zero or negative counts as
                // success.
                if(nRetVal > 0) {
                    Util.LogException(objMapi.GetLastError());
                }
                else {
                    retVal = true;
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return retVal;
        } // SendUsingMapi()


        /// <summary>
        /// Add Mapi recipient from the list of recpeints
        /// </summary>
        /// <param name="mapi"></param>
        /// <param name="type"></param>
        private void AddMapiRecipient(ref Mapi32Ex mapi, eRecipientType type) {
            try {
                if(this._Recipient.ContainsKey(type)) {
                    foreach(string rec in this._Recipient[type]) {
                        string strName = string.Empty;
                        string strAddress = string.Empty;
                        Util.GetMailAddress(rec, ref strAddress, ref strName);
                        // Types that have no MAPI match, such as REPLY and FROM, default to
                        // MAPI_TO.
                        Mapi32Ex.RecipientType recType = Mapi32Ex.RecipientType.MAPI_TO;
                        switch(type) {
                            case eRecipientType.ORIG:
                                recType = Mapi32Ex.RecipientType.MAPI_ORIG;
                                break;
                            case eRecipientType.TO:
                                recType = Mapi32Ex.RecipientType.MAPI_TO;
                                break;
                            case eRecipientType.CC:
                                recType = Mapi32Ex.RecipientType.MAPI_CC;
                                break;
                            case eRecipientType.BCC:
                                recType = Mapi32Ex.RecipientType.MAPI_BCC;
                                break;
                            default:
                                break;
                        }
                        mapi.AddRecipient(strName, strAddress, recType);
                    }
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
        } // AddMapiRecipient()


        private bool InitializeNotesLib() {
            bool bIsInitialized = true;
            try {
                // The Notes library object is created and initialized only on the first call.
                // Later calls reuse it without calling Initialize again.
                if(this._NotesMail == null) {
                    this._NotesMail = new NotesMail();
                    bIsInitialized = this._NotesMail.Initialize();
                    if(!bIsInitialized) {
                        Util.LogException(this._NotesMail.GetLastError());
                    }
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
                bIsInitialized = false;
            }
            return bIsInitialized;
        } // InitializeNotesLib()


        private string ReadSignatureKeys(RegistryKey SubKey) {
            string sKeyValue = string.Empty;
            try {
                // The signature name can be stored either as a binary value or as a string. Both
                // forms are read here; any other type gives an empty result.
                if(SubKey.GetValue("New Signature") is byte[]) {
                    // Implies this is a Outlook 2010 key, Signature value would be in byte
                    byte[] bSignature = (byte[]) SubKey.GetValue("New Signature");
                    if(bSignature != null && bSignature.Length > 0) {
                        // The binary form is decoded as UTF-16 little-endian, so every two bytes
                        // make one character.
                        sKeyValue = Encoding.Unicode.GetString(bSignature);
                    }
                    // Get rid of the trailing garbage values.
                    if(!string.IsNullOrEmpty(sKeyValue)) {
                        // Cuts the text at the first NUL character. A NUL at index 0 gives term ==
                        // 0, which leaves the string untouched rather than emptying it.
                        int term = sKeyValue.IndexOf('\0');
                        if(term > 0) {
                            sKeyValue = sKeyValue.Substring(0, term);
                        }
                    }
                }
                else if(SubKey.GetValue("New Signature") is string
                    && !string.IsNullOrEmpty(Convert.ToString(SubKey.GetValue("New Signature")))) {
                    sKeyValue = Convert.ToString(SubKey.GetValue("New Signature")).Trim();
                }
            }
            catch(Exception Ex) {
                Util.LogException(Ex);
            }
            return sKeyValue;
        } // ReadSignatureKeys()


        private string GetOutlookSignature() {

            string retFilePath = string.Empty;
            RegistryKey registry = null;
            RegistryKey registry1 = null;
            RegistryKey iniLocation = SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser);
            try {
                //Defect - Error while fetching signatures
                bool bNonDefaultProf = false;
                RegistryKey regOptionKey = iniLocation.OpenSubKey(@"Software\Microsoft\Exchange\Client\Options", false);
                if (regOptionKey == null) {
                    bNonDefaultProf = true;
                }
                else {
                    string stPickLogon = string.Empty;
                    stPickLogon = (string)regOptionKey.GetValue("PickLogonProfile");
                    // The lookup continues only when PickLogonProfile is missing, empty or "0",
                    // which means no profile prompt at logon. Any other value returns an empty
                    // path.
                    if (string.IsNullOrEmpty(stPickLogon) || stPickLogon.Equals("0", StringComparison.OrdinalIgnoreCase)) {
                        bNonDefaultProf = true;    
                    }
                    regOptionKey.Close();
                }
                if (!bNonDefaultProf) {
                    Util.LogMessage("Default Profile not selected for Signature retrieval");
                    return retFilePath;
                }

                //SmartBinder:: Improper signature appearing with email
                string stDefProfile = string.Empty;
                string subKeyPath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
                // Convert.ToInt32 throws on a non-numeric version string. The catch below then
                // returns an empty path.
                int officeVersion = Convert.ToInt32(SmartOfficeClientLib.Util.GetOutlookVersion());
                
                //For MSOffice 2013 & 2016 we do not have Default Profile under below path, we get it from another path
               if(officeVersion > 14) //office 2013 -> version 15 ; Office 2016 -> Version 16
                {
                    Util.LogMessage("for office above 2010(v14) looking at alternative path for Signature retrieval");
                    subKeyPath = @"Software\Microsoft\Office\" + officeVersion + ".0\\Outlook";
                    regOptionKey = iniLocation.OpenSubKey(subKeyPath, false);
                    if (regOptionKey != null) {
                        stDefProfile = Convert.ToString(regOptionKey.GetValue("DefaultProfile"));
                        subKeyPath = subKeyPath + @"\Profiles";
                        regOptionKey.Close();
                    }
                }

                // If the Default Profile Field is not there (Earlier versions of Outlook may fail here) then Go for below
                if (string.IsNullOrEmpty(stDefProfile))
                {
                    subKeyPath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
                    Util.LogMessage("Looking at Path:" + subKeyPath);
                    regOptionKey = iniLocation.OpenSubKey(subKeyPath, false);

                    if (regOptionKey != null)
                    {
                        stDefProfile = (string)regOptionKey.GetValue("DefaultProfile");
                        regOptionKey.Close();
                    }
                    else
                    {
                        Util.LogMessage("Profile key not available for Signature retrieval");
                    }
                }

                if (string.IsNullOrEmpty(stDefProfile)) {
                    Util.LogMessage("Default Profile name not available for Signature retrieval");
                    return retFilePath;
                }

                //Different Email Signature is being configured for different emails
                string fileName = string.Empty;

                //9375CFF0413111d3B88A00104B2A6676 -> E-Mail \Signatures regarded as predefined constant GUID.,
                //eventhough it is not guaranteed by Microsoft and similarly other keys EF234000AFE1101A9BB908002B2A56C2-> POP3
                string keyPath = subKeyPath + "\\" + stDefProfile + "\\" + "9375CFF0413111d3B88A00104B2A6676";
                registry = iniLocation.OpenSubKey(keyPath, false);
                //There could be more than one e-mail signature configured, later on which one to be picked unclear.

                //First we will try to get a key by using the logic (Key first registry value starts with {0A0D0200-0000-0000-C000-000000000046})
                //If not found then iterate through the all keys and checks if the key subtype matches to the specified Type like (e-mail subkey)
                // Get the Name Value, if not found thne get the New Signature value

                //To avoid null exception when registry contains only one e-mail entry. - Defect #14447
                if (registry != null) 
                {
                    List<string> List_DefProfileSubstr = new List<string>();
                    //This registry reference GUID is dynamic

                    List<string> SortedValueNames = registry.GetValueNames().ToList();
                    // Sorting the value names fixes the order of the list, so index 0 below always
                    // comes from the lowest-sorted name that starts with "{", whatever order the
                    // registry enumerates them in.
                    SortedValueNames.Sort();

                    for (int count = 0; count < SortedValueNames.Count(); count++)
                    {
                        if (SortedValueNames[count].StartsWith("{"))
                        {
                            byte[] bDefaultAccount = (byte[])registry.GetValue(SortedValueNames[count]);
                            if (bDefaultAccount != null && bDefaultAccount.Length > 0)
                            {
                                //Take the first byte
                                List_DefProfileSubstr.Add(BitConverter.ToString(new Byte[]{bDefaultAccount[0]}).ToLower());
                            }
                        }
                    }
                  
                    string[] subKeys = registry.GetSubKeyNames();
                    bool bFoundDefAccnt = false;
                    // Only the first collected byte picks the preferred account subkey: the first
                    // subkey whose name ends with that two-digit hex string wins.
                    var keys = subKeys.Where(x => x.EndsWith(List_DefProfileSubstr[0]));

                    if (keys != null && keys.Count() > 0)
                    {
                        string signatureName = keys.FirstOrDefault();
                        Util.LogMessage("Default accnt key :" + signatureName);
                        // Use the name of the first subkey to get the .rtf file to include
                        registry1 = registry.OpenSubKey(signatureName, false);
                        fileName = ReadSignatureKeys(registry1);
                        Util.LogMessage("FileName using Default accnt key : : " + fileName);
                        bFoundDefAccnt = true;
                    }

                    //StackOverFlow	Accessing profile information with Outlook 2010
                    //Also if you only have one account in the MAPI profile you still can get N subkeys, as Outlook will keep stale signature
                    //information after an account has been removed.
                    //http://stackoverflow.com/questions/6618246/accessing-profile-information-with-outlook-2010

                    if (string.IsNullOrEmpty(fileName) && !bFoundDefAccnt)
                    {
                        Util.LogMessage("Signature not found using default accnt key. Iterating all keys");
                        for (int count = 0; count < subKeys.Length; count++)
                        {
                            registry1 = registry.OpenSubKey(subKeys[count], false);
                            // The key's full path ends with the subkey name, so its last two
                            // characters are the same suffix that was compared above.
                            if (registry1 != null && List_DefProfileSubstr.Contains(registry1.Name.Substring(registry1.Name.Length - 2)))
                            {
                                //We need only Default E-mail account
                                fileName = ReadSignatureKeys(registry1);
                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    Util.LogMessage("FileName using string value : " + fileName);
                                    break;
                                }
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(fileName)) {
                    Util.LogMessage("File not available for Signature retrieval");
                    return retFilePath;
                }

                string sigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Signatures\");

                if (!Directory.Exists(sigPath)) {
                    Util.LogMessage("Directory not available for Signature retrieval");
                    return retFilePath;
                }

                // Check wheather the .rtf file exists
                string sigFile = Path.Combine(sigPath, fileName + ".rtf");
                if(!File.Exists(sigFile)) {
                    // Get the .htm version
                    sigFile = Path.Combine(sigPath, fileName + ".htm");
                    if(!File.Exists(sigFile)) {
                        // Else use the .txt version
                        sigFile = Path.Combine(sigPath, fileName + ".txt");
                        if(!File.Exists(sigFile)) {
                            sigFile = string.Empty;
                        }
                    }
                }
                retFilePath = sigFile;
            } catch (Exception Ex) {
                Util.LogException(Ex);
            } finally {
                if (registry1 != null) {
                    registry1.Close();
                }

                if (registry != null) {
                    registry.Close();
                }

                if (iniLocation != null) {
                    iniLocation.Close();
                }
            }
            Util.LogMessage("retval from find signature :: " + retFilePath);
            return retFilePath;
        } // GetOutlookSignature()
        #endregion


        #region Public Methods
        public string CreateEmlMessage() {
            string retPath = string.Empty;

            try {
                TortazaAsposeEmail.EMailMessage email = new TortazaAsposeEmail.EMailMessage();

                if (this._Recipient.ContainsKey(eRecipientType.TO)) {
                    email.AddRecipients(TortazaAsposeEmail.EMailMessage.eRecipientType.TO, new System.Collections.ArrayList(this._Recipient[eRecipientType.TO]));
                }
                if (this._Recipient.ContainsKey(eRecipientType.CC)) {
                    email.AddRecipients(TortazaAsposeEmail.EMailMessage.eRecipientType.CC, new System.Collections.ArrayList(this._Recipient[eRecipientType.CC]));
                }
                if (this._Recipient.ContainsKey(eRecipientType.BCC)) {
                    email.AddRecipients(TortazaAsposeEmail.EMailMessage.eRecipientType.BCC, new System.Collections.ArrayList(this._Recipient[eRecipientType.BCC]));
                }
                if (this._Recipient.ContainsKey(eRecipientType.REPLY)) {
                    email.AddRecipients(TortazaAsposeEmail.EMailMessage.eRecipientType.REPLY, new System.Collections.ArrayList(this._Recipient[eRecipientType.REPLY]));
                }
                if (this._Recipient.ContainsKey(eRecipientType.FROM)) {
                    email.AddRecipients(TortazaAsposeEmail.EMailMessage.eRecipientType.FROM, new System.Collections.ArrayList(this._Recipient[eRecipientType.FROM]));
                }

                email.Subject = _Subject;
                email.HtmlBody = _Body;
                // The body is always assigned to HtmlBody. It is flagged as HTML only for
                // FormatHTML; every other format leaves the flag at its default.
                if (this._BodyFormat == eBodyFormat.FormatHTML) {
                    email.IsHtmlBody = true;
                }

                email.Attachments = new System.Collections.ArrayList(this._Attachments);
                foreach (string filename in this._LinkedResource) {
                    email.AddLinkedResource(filename);
                }

                // Returns the path of the EML file written by the wrapper, or an empty string if
                // anything above throws.
                retPath = email.CreateEmlMessage();
            } catch (Exception ex) {
                Util.LogException(ex);
                retPath = string.Empty;
            }

            return retPath;
        } // CreateEMLMessage()
        #endregion
    }
} // SmartMailer.cs
