/*
 * An Outlook COM add-in that registers itself for Outlook under HKLM and, once connected, keeps
 * the Outlook application, its MAPI namespace and the Drafts folder for later calls.
 * StartMailProcess reads the .eml files in a folder and hands each one to CreateNSendMail. That
 * method turns the file into a .msg template, creates an Outlook item from it, tags the item with
 * user properties and sends it. Files that fail twice are collected into a text report, which is
 * then opened. ValidateMailItem fills the current mail item from a base64-wrapped XML file, and
 * Open_MailItemEvent later writes the body it set aside. EmailAddressMapping converts
 * Exchange-style addresses to SMTP using an XML file in the profile folder.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Outlook;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using Tortaza.SmartOffice.Client.AsposeLibEx;

namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
    [Guid("B5D9EAF6-BF6C-49f2-A462-13D475FC7FA0"), ProgId("SmartOffice.SmartBinderOLPlugin.Connect")]
    public partial class Connect : IDTExtensibility2
    {
        private Microsoft.Office.Interop.Outlook.Application _ApplicationObject;
        private object _AddInInstance;
        private Inspectors _InspectorsObject;
        /// <summary>
        /// ValidateMailItem and Open_MailItemEvent both read and write this item, so it must be set
        /// before either one runs.
        /// </summary>
        private MailItem _MailItemObject;
        private NameSpace _MapiNameSpace;
        private MAPIFolder _MapiFolder;
        /// <summary>
        /// Holds the decoded body between ValidateMailItem and Open_MailItemEvent. It is cleared
        /// once applied, so the body is written only once.
        /// </summary>
        private string m_Body;
        /// <summary>
        /// Empty by default. CreateNSendMail adds the ContextId user property only when this is not
        /// empty.
        /// </summary>
        private string m_ContexId = string.Empty;
        
        delegate void SingleParamDelegate(string EntryId);

        public Connect()
        {
            // Failures are logged rather than thrown, so the add-in can still be created.
            // SetCompatibleTextRenderingDefault throws if a window already exists in the process.
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        [ComRegisterFunction()]
        public static void CustomRegister(System.Type t)
        {
            try
            {
                // HKLM needed as plugin needs to be available for all the users using the machine.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins", true);
                rk = rk.CreateSubKey("SmartOffice.SmartBinderOLPlugin.Connect");
                rk.SetValue("FriendlyName", "SmartOffice E-Mail Correspondence Add-in for Outlook");
                rk.SetValue("Description", "SmartBinderOLPlugin Post E-mails from SmartOffice.");
                // LoadBehavior 3 tells Office the add-in is connected and should load at startup.
                rk.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                rk.Close();

            }
            catch (System.Exception)
            { }
        }

        [ComUnregisterFunction()]
        public static void CustomUnregister(System.Type t)
        {
            try
            {
                // Util.CleanRegistry runs before the Outlook key is deleted. An error in either
                // step is ignored.
                Util.CleanRegistry(t);
                // HKLM needed as plugin needs to be available for all the users using the machine.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins", true);
                rk.DeleteSubKeyTree("SmartOffice.SmartBinderOLPlugin.Connect");
                rk.Close();
            }
            catch (System.Exception)
            { }

        }

        /// <summary>
        /// Called by Outlook when the add-in loads. Caches the host objects that the mail methods
        /// use later.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            try
            {
                _ApplicationObject = (Microsoft.Office.Interop.Outlook.Application)application;
                _AddInInstance = addInInst;
                _MapiNameSpace = _ApplicationObject.GetNamespace("MAPI");
                _MapiFolder = _MapiNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDrafts);
                // The host raises OnStartupComplete on its own only for loads at startup. For a
                // load made later, such as from the COM Add-ins dialog, it is called here by hand.
                if (connectMode != ext_ConnectMode.ext_cm_Startup)
                {
                    this.OnStartupComplete(ref custom);
                }

                // Runs after the namespace and folder fields are set.
                AttachEventHandlers();
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // OnBeginShutdown is raised by the host only when it is shutting down. For any other
            // unload, such as the user turning the add-in off, it is called here instead.
            if ((disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown))
            {
                OnBeginShutdown(ref custom);
            }
        }

        public void OnAddInsUpdate(ref Array custom)
        {

        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>
        /// Maps the numeric text from the bodyformat node to an OlBodyFormat value. Examples: "2"
        /// gives olFormatHTML. null converts to 0, which gives Unspecified. "" or "abc" throw in
        /// Convert.ToInt32, which is logged, and the method returns Unspecified.
        /// </summary>
        private OlBodyFormat GetOLBodyFormat(string bodyformat)
        {
            OlBodyFormat format = OlBodyFormat.olFormatUnspecified;
            try
            {
                if (bodyformat == "0")
                    format = OlBodyFormat.olFormatUnspecified;
                else
                    format = (OlBodyFormat)(Convert.ToInt32(bodyformat));
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
            return format;
        }

        private void ValidateMailItem(string filepath)
        {
            // when we enter this function, we have a open mailitem, check to see if it's empty...
            try
            {
                string sender = string.Empty;
                string sendto = string.Empty;
                string sendcc = string.Empty;
                string sendbcc = string.Empty;
                string subject = string.Empty;
                string body = string.Empty;
                string bodyformat = string.Empty;
                string[] attachments = null;
                string[] replyto = null;

                XDocument xmlmail = XDocument.Load(filepath);
                // Takes the text of the first mail element, decodes it from base64 and wraps it in
                // a mail root so the decoded fragment parses as one document. If the file has no
                // mail element, FirstOrDefault returns null, and the exception is caught and
                // logged below.
                string mailData = xmlmail.Descendants(Constants.NODE_MAIL).FirstOrDefault().Value;
                string sXml = "<mail>" + Util.Base64ToString(mailData) + "</mail>";
                XDocument xDoc = XDocument.Parse(sXml);
                sender = Util.GetXElementValue(xDoc, Constants.NODE_FROM);
                sendto = Util.GetXElementValue(xDoc, Constants.NODE_TO);
                sendcc = Util.GetXElementValue(xDoc, Constants.NODE_CC);
                sendbcc = Util.GetXElementValue(xDoc, Constants.NODE_BCC);
                subject = Util.GetXElementValue(xDoc, Constants.NODE_SUBJECT);
                body = Util.GetXElementValue(xDoc, Constants.NODE_BODY);
                bodyformat = Util.GetXElementValue(xDoc, Constants.NODE_BODYFORMAT);
                // Subject, body and the attachment list are base64-encoded inside the payload, but
                // the address fields are used as they are.
                string nodeattachments = Util.Base64ToString(Util.GetXElementValue(xDoc, Constants.NODE_ATTACH));
                // Entries are separated by semicolons and empty parts are dropped. For example,
                // "a.txt;;b.txt" gives two attachments.
                attachments = nodeattachments.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                string nodereplyto = Util.GetXElementValue(xDoc, Constants.NODE_REPLY);
                replyto = nodereplyto.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                string currentuseraddress = _MapiNameSpace.CurrentUser.Address;
                // An address containing /o is treated as an Exchange-style address and looked up
                // in the mapping file. An unmapped address comes back empty, and the
                // sent-on-behalf step below is then skipped.
                if (currentuseraddress.Contains("/o") || currentuseraddress.Contains("/O"))
                {
                    EmailAddressMapping mapper = new EmailAddressMapping();
                    currentuseraddress = mapper.Get(currentuseraddress);
                }
                // use send on behalf only of the current user is not the same as the person sending the email...
                if (!string.IsNullOrEmpty(currentuseraddress) && !sender.Contains(currentuseraddress))
                {
                    if (!string.IsNullOrEmpty(sender))
                        _MailItemObject.SentOnBehalfOfName = sender;
                }
                _MailItemObject.To = sendto;
                _MailItemObject.CC = sendcc;
                _MailItemObject.BCC = sendbcc;
                _MailItemObject.Subject = Util.Base64ToString(subject);
                // body contents...
                _MailItemObject.BodyFormat = GetOLBodyFormat(bodyformat);
                
                foreach (string reply in replyto)
                {
                    _MailItemObject.ReplyRecipients.Add(reply);
                }

                // The body is held here rather than assigned now. It is applied in the open
                // handler, where it replaces HTMLBody, or Body when the format is not HTML.
                m_Body = string.Empty;
                // Both branches decode the body the same way. Only the format check in
                // Open_MailItemEvent decides whether it goes to HTMLBody or Body.
                if (_MailItemObject.BodyFormat == OlBodyFormat.olFormatHTML)
                {
                    m_Body = Util.Base64ToString(body);
                }
                else
                {
                    m_Body = Util.Base64ToString(body); 
                }
                // add the attachments...
                if (attachments != null)
                {
                    foreach (string file in attachments)
                        _MailItemObject.Attachments.Add(file, Type.Missing, Type.Missing, Type.Missing);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception stops the filling at that step. The item keeps the fields set so
                // far, and the error is only logged.
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Handles the item's Open event. Writes the body held by ValidateMailItem, then sets ret
        /// to false so the open is not cancelled.
        /// </summary>
        private void Open_MailItemEvent(ref bool ret)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_Body))
                {
                    if (_MailItemObject.BodyFormat == OlBodyFormat.olFormatHTML)
                    {
                        // HTMLBody is emptied first and then set to the held body.
                        _MailItemObject.HTMLBody = string.Empty;
                        _MailItemObject.HTMLBody = m_Body;
                    }
                    else
                        _MailItemObject.Body = m_Body;
                    m_Body = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                // If the body cannot be written, the recipients are cleared.
                _MailItemObject.To = string.Empty;
                Util.LogException(ex);
            }
            ret = false;
        }

        private void ShowException(System.Exception ex)
        {

        }

        /// <summary>
        /// Start processing of emails
        /// </summary>
        /// <param name="sDirPath">Processing directory path</param>
        public void StartMailProcess(object sDirPath)
        {
            try
            {
                string sEmlFile = string.Empty;
                // The path arrives as an object and is read through ToString. Only .eml files
                // directly in this folder are processed, and subfolders are not searched.
                DirectoryInfo objFolder = new DirectoryInfo(sDirPath.ToString());
                FileInfo[] flObj = objFolder.GetFiles("*.eml", SearchOption.TopDirectoryOnly);
                bool hasfailedcontacts = false;
                StringBuilder data = new StringBuilder();
                for (int i = 0; i < flObj.GetLength(0); i++)
                {
                    sEmlFile = flObj[i].FullName;
                    string sEntryId = string.Empty;
                    // Each file gets at most two tries, one second apart. A file is logged as
                    // failed only after the second try fails.
                    if (!CreateNSendMail(sEmlFile, sDirPath, flObj[i].Name))
                    {
                        Util.LogException("Failed to create and send email: " + sEmlFile + Environment.NewLine + "Trying once again.....");
                        Thread.Sleep(1000);
                        if(!CreateNSendMail(sEmlFile, sDirPath, flObj[i].Name))
                        {
                            Util.LogException("Retry failed to create and send email: " + sEmlFile);
                            // hasfailedcontacts is passed before it is set, so the report header
                            // is written only for the first file that fails. For example, if the
                            // second and third of three files fail, the report has one header
                            // followed by the To line of each of those two files.
                            LogFailedContacts(sEmlFile, hasfailedcontacts, ref data);
                            hasfailedcontacts = true;
                        }
                    }
                }
                // The report is written and opened only when at least one file failed both tries.
                if(hasfailedcontacts)
                    OpenUnprocessedItemLog(objFolder, data);
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Create and send email
        /// </summary>
        /// <param name="sEmlFile">Eml email file path</param>
        /// <param name="sDirPath">Processing directory path</param>
        private bool CreateNSendMail(string sEmlFile, object sDirPath, string FileName)
        {
            bool rslt = false;
            try
            {
                // open the *.eml file for managing and changing the contents
                EMailMessage msgEML = new EMailMessage();
                msgEML.Load(sEmlFile, EMailMessage.eMessageFormat.EML);
                DirectoryInfo abc = Directory.GetParent(sEmlFile);
                // The .msg file goes into a subfolder of the temp directory named after the .eml
                // file's parent folder. For example, Batch1\a.eml becomes <temp>\Batch1\a.msg.
                string strTempDir = Path.Combine(Util.GetTempDirectory(true, false), abc.Name);
                if (!Directory.Exists(strTempDir))
                    Directory.CreateDirectory(strTempDir);
                string sMsgFile = Path.Combine(strTempDir, Path.GetFileNameWithoutExtension(sEmlFile) + ".msg");

                // open the file for spoofing the sender...
                string sender = msgEML.From;
                // Outlook collections are 1-based, so this is the first configured account. If it
                // has no SMTP address, the .eml file's own From address is used for both the
                // address and the display name.
                Microsoft.Office.Interop.Outlook.Account acc = _ApplicationObject.Session.Accounts[1];
                if(acc != null && !string.IsNullOrEmpty(acc.SmtpAddress))
                {
                    // LogException is also used here to log plain information, not only errors.
                    Util.LogException(string.Format("Send using default account Smtp address. - {0}", acc.SmtpAddress));
                    msgEML.SendUsing(acc.SmtpAddress, acc.DisplayName);
                }
                else
                {
                    Util.LogException(string.Format("Empty SmtpAddress. Trying to send using current user email address - {0}", sender));
                    msgEML.SendUsing(sender, sender);
                }
                // save the file for later loading as an MSG item
                msgEML.Save(sMsgFile, EMailMessage.eMessageFormat.MSG);

                // create a MAPI item...
                MailItem newMail = (MailItem)_ApplicationObject.CreateItemFromTemplate(sMsgFile, Type.Missing);
                string currentuseraddress = _MapiNameSpace.CurrentUser.Address;
                Util.LogException(string.Format("Current User Email - {0}", currentuseraddress));
                // Same Exchange-to-SMTP address conversion as in ValidateMailItem. Sent-on-behalf
                // is set only when the sender does not contain the current user's address.
                if (currentuseraddress.Contains("/o") || currentuseraddress.Contains("/O"))
                {
                    EmailAddressMapping mapper = new EmailAddressMapping();
                    currentuseraddress = mapper.Get(currentuseraddress);
                }
                // use send on behalf only of the current user is not the same as the person sending the email...
                if (!string.IsNullOrEmpty(sender))
                {
                    if (!string.IsNullOrEmpty(currentuseraddress) && !sender.Contains(currentuseraddress))
                        newMail.SentOnBehalfOfName = sender;
                }
                // Add user property to track sender...
                object missingValue = System.Reflection.Missing.Value;
                // user props only for the text type...
                UserProperty userProperty = null;
                // Marks the item as sent by this add-in with a yes/no user property set to true.
                userProperty = newMail.UserProperties.Add(Constants.USERPROP_FROMSO, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olYesNo, missingValue, missingValue);
                userProperty.Value = true;
                if(!string.IsNullOrEmpty(m_ContexId))
                {
                    UserProperty userProperty2 = null;
                    userProperty2 = newMail.UserProperties.Add(Constants.USERPROP_CONTEXTID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, missingValue, missingValue);
                    userProperty2.Value = m_ContexId;
                }
                // The item is saved before it is sent.
                newMail.Save();
                newMail.Send();
                rslt = true;
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
            return rslt;
        }

        /// <summary>
        /// Loads the .eml file again to read its subject and recipients. The header and subject are
        /// written only when hasfailuers is false, so the report shows only the first failed file's
        /// subject, followed by the To line of every failed file.
        /// </summary>
        private void LogFailedContacts(string sEmlFile, bool hasfailuers, ref StringBuilder faildata)
        {
            try
            {
                Util.LogException("Logging failed contact.");
                EMailMessage msgEML = new EMailMessage();
                msgEML.Load(sEmlFile, EMailMessage.eMessageFormat.EML);

                if(!hasfailuers)
                {
                    faildata.AppendLine("Below recipients email were not processed from Outlook due to one or more reasons.");
                    faildata.AppendLine();
                    faildata.AppendLine("Subject:");
                    faildata.AppendLine(msgEML.Subject);
                    faildata.AppendLine();
                    faildata.AppendLine("Recipients:");
                }
                faildata.AppendLine(msgEML.To);
            }
            catch(System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void OpenUnprocessedItemLog(DirectoryInfo dirInfo, StringBuilder faildata)
        {
            try
            {
                // The report is written into the processed folder. FileInfo.Create replaces any
                // report already there, and the text is encoded as UTF-8.
                string failLogPath = Path.Combine(dirInfo.FullName, "UnprocessedEmails.txt");
                FileInfo failFileInfo = new FileInfo(failLogPath);
                FileStream fsLog = failFileInfo.Create();
                byte[] failLogData = System.Text.Encoding.UTF8.GetBytes(faildata.ToString());
                fsLog.Write(failLogData, 0, failLogData.Length);
                fsLog.Close();

                if (File.Exists(failLogPath))
                {
                    // Process.Start with a file path opens the report in the program associated
                    // with .txt files.
                    Process.Start(failLogPath);
                }
            }
            catch(System.Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }

    /// <summary>
    /// Holds the XML node names, folder names and user-property names used by the add-in. The
    /// private constructor prevents instances.
    /// </summary>
    internal class Constants
    {
        private Constants()
        { }

        public static readonly string NEW_LINE = Environment.NewLine;
        public static readonly string TAB = "\t";
        public static readonly string QUOTE = "\"";

        public static readonly String AppName = "SmartLink for Outlook Add-in";

        public static readonly String ExportFileName = "Export.xml";

        public static readonly String DIR_ROOT_NAME = "Tortaza Inc";
        public static readonly String DIR_LOG_NAME = "SmartBinder";
        public static readonly String DIR_TEMP_NAME = "TempFolder";
        public static readonly String DIR_DOWNLOAD_NAME = "Download";
        public static readonly String DIR_UPLOAD_NAME = "Upload";

        public static readonly String NODE_ATTACH = "attach";
        public static readonly String NODE_BCC = "bcc";
        public static readonly String NODE_BODY = "body";
        public static readonly String NODE_BODYFORMAT = "bodyformat";
        public static readonly String NODE_CC = "cc";
        public static readonly String NODE_CLSID = "clsid";
        public static readonly String NODE_MAIL = "mail";
        public static readonly String NODE_PATH = "path";
        public static readonly String NODE_POST = "post";
        public static readonly String NODE_REPLY = "reply";
        public static readonly String NODE_SUBJECT = "subject";
        public static readonly String NODE_TO = "to";
        public static readonly String NODE_FROM = "from";
        public static readonly String NODE_CONTEXT = "context";

        public static readonly string USERPROP_FROMSO = "PostedFromSmartOffice";
        internal static readonly string USERPROP_CONTEXTID = "ContextId";

        public static readonly String DIR_PROFILE_NAME = @"Tortaza Inc\SmartPost";
        public static readonly String MAPPINGS_FILE_NAME = @"AddressMappings.xml";

        public static readonly String USERPROP_SCHEMA = @"http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/";

        public static readonly double OUTLOOK2007 = 12.0D;
    }

    /// <summary>
    /// Loads a table that maps Exchange-style addresses to SMTP addresses. The table is read once
    /// when an instance is created.
    /// </summary>
    class EmailAddressMapping
    {
        private const string NODE_ADDRESSMAPPING = "addressmapping";
        private const string NODE_ADDRESS = "address";
        private const string NODE_X400 = "x400";
        private const string NODE_SMTP = "smtp";

        private System.Collections.Hashtable _MappingTable = null;

        public EmailAddressMapping()
        {
            _MappingTable = new System.Collections.Hashtable();
            Load();
        }

        /// <summary>
        /// Reads each address element's x400 and smtp children from the mappings file. If the file
        /// does not exist, the table stays empty. A duplicate x400 key or a missing child throws,
        /// which ends loading at that entry, and the error is logged.
        /// </summary>
        private void Load()
        {
            try
            {
                string mappingFilePath = GetMappingsFilePath();
                if (System.IO.File.Exists(mappingFilePath))
                {
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.Load(mappingFilePath);
                    System.Xml.XmlNodeList nodelist = xmlDoc.GetElementsByTagName(NODE_ADDRESS);
                    foreach (System.Xml.XmlNode node in nodelist)
                    {
                        string x400 = node.SelectSingleNode(NODE_X400).InnerText;
                        string smtp = node.SelectSingleNode(NODE_SMTP).InnerText;
                        _MappingTable.Add(x400, smtp);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Creates the profile folder if it is missing. On any error this returns an empty string,
        /// and File.Exists is then false, so Load adds nothing.
        /// </summary>
        private string GetMappingsFilePath()
        {
            string mappingFilePath = string.Empty;
            try
            {
                string configFolder = Util.GetProfileDirPath();
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(configFolder);

                if (!directoryInfo.Exists)
                    System.IO.Directory.CreateDirectory(directoryInfo.FullName);

                mappingFilePath = configFolder + "\\" + Constants.MAPPINGS_FILE_NAME;
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }

            return mappingFilePath;
        }

        /// <summary>
        /// Returns the mapped SMTP address. It returns an empty string both for an empty key and
        /// for an unknown one, so callers cannot tell those cases apart.
        /// </summary>
        public string Get(string key)
        {
            string val = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(key))
                    return val;

                if (_MappingTable != null && _MappingTable.ContainsKey(key))
                {
                    val = (string)_MappingTable[key];
                }
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
            return val;
        }

        /// <summary>
        /// Stores the value under the lowercased key, replacing any existing entry. The change is
        /// kept in memory only.
        /// </summary>
        public void Set(string key, string value)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                    return;

                if (_MappingTable != null)
                {
                    key = key.ToLower();
                    if (_MappingTable.ContainsKey(key))
                    {
                        _MappingTable.Remove(key);
                    }
                    _MappingTable.Add(key, value);
                }
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }

    /// <summary>
    /// RunInstaller makes setup tools run this installer. After install or uninstall, it calls the
    /// same registration methods as COM registration, so the Outlook Addins key is written or
    /// removed.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public Installer1()
        {
            InitializeComponent();

            AfterInstall += new InstallEventHandler(AfterInstallEventHandler);
            AfterUninstall += new InstallEventHandler(AfterUninstallEventHandler);
        }

        private void AfterInstallEventHandler(object sender, InstallEventArgs e)
        {
            Connect.CustomRegister(e.GetType());
        }

        private void AfterUninstallEventHandler(object sender, InstallEventArgs e)
        {
            Connect.CustomUnregister(e.GetType());
        }

        /// <summary>
        /// Standard designer pattern. Disposes the component container only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
