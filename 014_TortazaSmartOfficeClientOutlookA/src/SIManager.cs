/*
 * Holds the add-in's shared session state and sends every XML request to the server through an
 * SBDXOLinkHelper file exchange. Each response is checked into shared last-error fields and a
 * status flag that callers read right after SendFile. Reading CheckSession calls Initialize. On
 * the first live session, Initialize loads request templates, header texts and DOL settings at
 * once, then fills licenses, lookups, smart pad types, user details, adapters, site name and
 * telemetry on a background task before raising OnInitializeEvent. Lazily filled caches for roles,
 * CRUD rights, exposed columns and user names spare repeated helper calls. Display options come
 * from the current user's registry and application settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Class <b>SIManager</b>.
    /// </summary>
    /// <remarks>SI Manager Singleton class</remarks>
    internal sealed class SIManager
    {
        /// <summary>
        /// Created by the static initializer, so the private constructor runs once, the first time
        /// the type is used.
        /// </summary>
        private static readonly SIManager instance = new SIManager();

        /// <summary>
        /// Receives the current _IsSOInitialized value: true from the background initialization
        /// task, false when a lost session resets the state.
        /// </summary>
        internal delegate void OnInitialize(bool session);

        /// <summary>
        /// Raised from Initialize. On success it is raised inside the background task; on session
        /// loss it is raised on the thread that read CheckSession.
        /// </summary>
        internal event OnInitialize OnInitializeEvent;

        /// <summary>
        /// Filled by PopulateLicenseInfo during background initialization. Until then it holds the
        /// default values of a new LicenseInfo.
        /// </summary>
        private LicenseInfo _licenseInfo = new LicenseInfo();

        private string m_ResFirstNode = string.Empty;
        private string m_SOSmartMailFolderID = string.Empty;
        /// <summary>
        /// Created in the constructor. Session, user, office, license, role, rights, catalog,
        /// lookup and file-transfer calls all go through this helper.
        /// </summary>
        private SBDXOLinkHelper _SBDXOLinkHelper;
        private bool m_bSOInfoLoaded;
        /// <summary>
        /// Holds the text and code of the first error element in the latest validated response, or
        /// the service-unavailable text. ValidateResponse clears both before each check, so they
        /// never carry over from an earlier request.
        /// </summary>
        private string m_LastErrorText = string.Empty;
        private string m_LastErrorCode = string.Empty;
        private bool m_HasNewSchema;
        /// <summary>
        /// Starts true, so IsResponseStatusOK reports success before any request. SendFile
        /// overwrites it only when its file exchange and read finish without an exception.
        /// </summary>
        private bool m_IsResponseStatusOK = true;
        /// <summary>
        /// Set by GetLookupValues even when the cached settings were fresh enough and no request
        /// was sent. CheckSettingLoaded skips loading once it is true.
        /// </summary>
        private bool m_IsSettingLoaded;

        private LogWriter m_logwriter;

        /// <summary>
        /// Maps each SIRequest id attribute to its XmlNode from the embedded request resource.
        /// ReadRequestTemplates fills it once, and GetRequestxml hands out the stored nodes
        /// themselves.
        /// </summary>
        private Hashtable _htSIRequestsMap;
        /// <summary>
        /// Created empty in the constructor and exposed through ContactEmailMap; no member of this
        /// class writes to it.
        /// </summary>
        private Hashtable _htContactEmailMap;

        private Dictionary<string, string> _ContactNameMap;
        private Dictionary<string, ActivityInfo> _ActivityMap;
        /// <summary>
        /// Maps a header-text section id to the localized names of its visible columns.
        /// LoadVisibleColumnsList builds it.
        /// </summary>
        private Dictionary<string, List<string>> _VisibleColumns;
        /// <summary>
        /// The AdvisorList setter appends to this list rather than replacing it.
        /// </summary>
        private List<string> _AdvisorList = new List<string>();
        private bool m_IsPluginInitialized;
        /// <summary>
        /// Maps an adapter type to a dictionary of AdapterInfo keyed by AdapterID. LoadAdapters
        /// builds it, and a lost session clears it.
        /// </summary>
        private Dictionary<string, Dictionary<string, AdapterInfo>> _AdapterTypeMap = new Dictionary<string, Dictionary<string, AdapterInfo>>();
        /// <summary>
        /// Points at the per-type dictionary LoadAdapters built most recently; every type in the
        /// loop gets a new instance.
        /// </summary>
        Dictionary<string, AdapterInfo> _AdapterMap;
        /// <summary>
        /// Caches IsColumnExposed answers keyed by column name alone. The catalog item is not part
        /// of the key, so the first answer for a name is reused for every catalog item.
        /// </summary>
        private Dictionary<string, bool> _ColumnMap = new Dictionary<string, bool>();

        /// <summary>
        /// Every Initialize call sets this to true. It is read and written through
        /// IsCatalogUpdated.
        /// </summary>
        private bool _IsNewCatalog;
        private string _UserEmailAddress = string.Empty;
        private string _SiteName = string.Empty;
        /// <summary>
        /// Caches answers for each module and access role, filled lazily by ShowAddButton,
        /// ShowModifyButton and ShowDeleteButton. HasModifyRight reads it too.
        /// </summary>
        Dictionary<Constants.eSOModuleID, Dictionary<ModuleAccessRole, bool>> _CRUDRightsDictionary = new Dictionary<Constants.eSOModuleID, Dictionary<ModuleAccessRole, bool>>();
        Dictionary<ModuleAccessRole, bool> _RightsDictionary = new Dictionary<ModuleAccessRole, bool>();
        /// <summary>
        /// Caches HasUserRole answers per role id for the life of the process. A lost session does
        /// not clear it.
        /// </summary>
        Dictionary<string, bool> _RoleList = new Dictionary<string, bool>();

        /// <summary>
        /// These three lists stay null until GetComponentHeading parses a response that contains a
        /// User element.
        /// </summary>
        List<string> _list_PolicyUIPreference;
        List<string> _list_InvestmentUIPreference;
        List<string> _list_GrpPolicyUIPreference;
        private bool _HideAdvicechkbox;
        private bool _HideDolNotes;
        private bool _HasDolLicense;
        private bool _ShowAlertChkbox;
        /// <summary>
        /// Initialize's background task sets this at its start, and a session loss clears it. It
        /// decides whether the one-time setup branches in Initialize run.
        /// </summary>
        private bool _IsSOInitialized;

        /// <summary>
        /// Constructor SIManager()
        /// </summary>
        private SIManager()
        {
            // Any exception during setup is swallowed, so the singleton still exists. Fields
            // assigned after the failing step keep their defaults.
            try
            {
                // The log file path is the log directory, a backslash and the configured log file
                // name.
                m_logwriter = LogWriterFactory.GetLogWriter(Util.GetLogDirPath() + "\\" + Constants.DIR_LOG_FILENAME);
                _htSIRequestsMap = new Hashtable();
                _htContactEmailMap = new Hashtable();
                _ContactNameMap = new Dictionary<string, string>();
                _ActivityMap = new Dictionary<string, ActivityInfo>();
                _VisibleColumns = new Dictionary<string, List<string>>();
                _SBDXOLinkHelper = new SBDXOLinkHelper(Constants.AppName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get SIManager instance Property <b> Instance</b>
        /// </summary>
        internal static SIManager Instance
        {
            get { return instance; }
        }

        #region Properties

        internal string ResFirstNode
        {
            get { return m_ResFirstNode; }
            set { m_ResFirstNode = value; }
        }

        internal string GetLastErrorCode
        {
            get { return m_LastErrorCode; }
        }

        internal string LastErrorText
        {
            get { return m_LastErrorText; }
            set { m_LastErrorText = value; }
        }

        internal string SOOfficeId
        {
            get { return _SBDXOLinkHelper.GetOfficeID(); }
        }

        internal string SOUserIdStr
        {
            get { return _SBDXOLinkHelper.GetUserIDStr(); }
        }

        internal string SOUserIdInt
        {
            get { return _SBDXOLinkHelper.GetUserID(); }
        }

        internal string SOUserName
        {
            get { return _SBDXOLinkHelper.GetUserName(); }
        }

        internal string OfficeName
        {
            get { return _SBDXOLinkHelper.GetOfficeName(); }
        }


        internal string SiteName
        {
            get { return _SiteName; }
        }

        internal bool IsSOInitialized
        {
            get { return _IsSOInitialized; }
            set { _IsSOInitialized = value; }
        }

        internal bool HasNewSchema
        {
            get { return m_HasNewSchema; }
        }

        internal bool IsResponseStatusOK
        {
            get { return m_IsResponseStatusOK; }
        }

        /// <summary> 
        /// Property to Get Plugin InitializeStatus
        /// </summary>
        internal bool IsPluginInitialized
        {
            get { return m_IsPluginInitialized; }
            set { m_IsPluginInitialized = value; }
        }

        internal Hashtable ContactEmailMap
        {
            get { return _htContactEmailMap; }
        }

        internal Dictionary<string, string> ContactNameMap
        {
            get { return _ContactNameMap; }
        }

        internal Dictionary<string, ActivityInfo> ActivityMap
        {
            get { return _ActivityMap; }
        }

        internal Dictionary<string, List<string>> VisibleColumns
        {
            get { return _VisibleColumns; }
        }

        internal LicenseInfo LicenseInfo
        {
            get { return _licenseInfo; }
        }

        internal Dictionary<string, Dictionary<string, AdapterInfo>> AdapterTypeMap
        {
            get { return _AdapterTypeMap; }
        }

        internal string ConnectionInfo { get; set; }

        internal bool IsCatalogUpdated
        {
            get { return _IsNewCatalog; }
            set { _IsNewCatalog = value; }
        }

        internal string UserEmailAddress
        {
            get { return _UserEmailAddress; }
        }

        internal List<string> PolicyUIPreference
        {
            get { return _list_PolicyUIPreference; }
        }

        internal List<string> InvestmentUIPreference
        {
            get { return _list_InvestmentUIPreference; }
        }

        internal List<string> GrpPolicyUIPreference
        {
            get { return _list_GrpPolicyUIPreference; }
        }

        internal bool DisableRibbonBtn { get; set; }

        internal bool HideAdvicechkbox
        {
            get { return _HideAdvicechkbox; }
        }

        internal bool HideDolNotes
        {
            get { return _HideDolNotes; }
        }

        internal bool HasDolLicense
        {
            get { return _HasDolLicense; }
        }

        internal bool ShowAlertChkbox
        {
            get { return _ShowAlertChkbox; }
        }

        #endregion


        /// <summary>
        /// Log Exception using <b>SOLogWriter</b>
        /// </summary>
        internal void LogException(Exception ex)
        {
            // The Exception overload flushes after writing. The string overload below does not
            // flush.
            m_logwriter.LogException(ex);
            m_logwriter.Flush();
        }

        /// <summary>
        /// Log Exception using <b>SOLogWriter</b> with Message
        /// </summary>
        internal void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        /// <summary>
        /// Log Message using <b>SOLogWriter</b>
        /// </summary>
        internal void LogMessage(string logtext)
        {
            // The single-argument overload passes true for XML reformatting and does not flush;
            // the two-argument overload flushes after writing.
            m_logwriter.LogMessage(logtext, true);
        }

        /// <summary>
        /// Log Message using <b>SOLogWriter</b> with Reformat xml parameter
        /// </summary>
        internal void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
            m_logwriter.Flush();
        }

        /// <summary>
        /// Method <b>GetLastErrorMessage().</b> 
        /// </summary>
        internal string GetLastErrorMessage()
        {
            // Stays empty if converting the code throws, so the caller then gets an empty message.
            string lastErrorMsg = string.Empty;
            try
            {
                // Error text from the response, or the service-unavailable text, takes priority
                // over any mapping by code.
                if (!string.IsNullOrEmpty(m_LastErrorText))
                {
                    return m_LastErrorText;
                }

                // Converting an empty code string throws FormatException, which the catch logs.
                // Example: code "2003" with no text gives the invalid-session message, while code
                // "42" falls to the internal-error message.
                int intLastErrorCode = Convert.ToInt32(m_LastErrorCode);
                switch (intLastErrorCode)
                {
                    case 503:
                        lastErrorMsg = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                        break;
                    case 2003:
                        lastErrorMsg = ResourceHelper.MSG_SIERROR_INVALID_SESSION;
                        break;

                    default:
                        lastErrorMsg = ResourceHelper.MSG_SIERROR_INTERNAL_ERROR;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return lastErrorMsg;
        }

        /// <summary>
        /// Method <b>ValidateResponse().</b> 
        /// Description   : Validate the SBDXOLink response. If Error, will fill the error code.
        /// </summary>
        private bool ValidateResponse(string xmlresponse)
        {
            bool bRetval = true;
            try
            {
                // Both fields are reset first, so a failed check reports only this response's
                // error.
                m_LastErrorCode = string.Empty;
                m_LastErrorText = string.Empty;
                // An empty response counts as a failure but sets no code or text.
                if (string.IsNullOrEmpty(xmlresponse))
                {
                    return false;
                }

                // The raw response is searched for the resource text before any XML parsing, so a
                // service-unavailable reply that is not XML is still caught. The empty check
                // matters because Contains with an empty string would match every response.
                string sServiceUnavil = ResourceHelper.TXT_SERVICE_UNAVAILABLE;

                if (!string.IsNullOrEmpty(sServiceUnavil)
                    && xmlresponse.Contains(sServiceUnavil))
                {
                    this.m_LastErrorCode = "503";
                    this.m_LastErrorText = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                    return false;
                }

                // This finds error elements that are children of any element in the document, so
                // an error nested at any depth counts. Text that is not XML throws and ends in the
                // catch, which returns false.
                IEnumerable<XElement> xelErrors = XDocument.Parse(xmlresponse).Descendants().Elements(XMLTags.error);
                if (xelErrors.Count() > 0)
                {
                    bRetval = false;
                    // Only the first error is recorded. If it has no code attribute, the
                    // dereference throws and the catch still returns false, with the code left
                    // empty.
                    XElement xelError = xelErrors.ElementAt(0);
                    m_LastErrorCode = xelError.Attribute(XMLTags.code).Value;
                    m_LastErrorText = xelError.Value;
                }
            }
            catch (Exception ex)
            {
                bRetval = false;
                this.LogException(ex);
            }
            return bRetval;
        }

        /// <summary>
        /// Property CheckSession to check for Session.
        /// Calls SBDXOLink.CheckSession and initializes according to the result.
        /// </summary>
        internal bool CheckSession
        {
            // Reading this property has side effects: each read asks the helper for the session
            // state and runs Initialize with the answer.
            get
            {
                // The lock serializes concurrent reads. The background task that Initialize starts
                // runs after the lock is released.
                lock (this)
                {
                    LogMessage("Checksession Start");
                    bool bRetval = _SBDXOLinkHelper.CheckSession();
                    LogMessage("Checksession >> Return from SBDXO CHECK");
                    Initialize(bRetval);
                    LogMessage("Checksession END");
                    return bRetval;
                }
            }
        }

        internal bool ShowEmailRegioninPreview
        {
            // This and the other registry-backed properties below read the registry on each access
            // and convert the value; nothing is cached.
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ShowRegioninEmailPreview)); }
        }

        /// <summary>
        /// Property to Get Floating Pane option Registry
        /// </summary>
        internal bool ShowFloatingPane
        {
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ShowFloatingPane)); }
        }
        internal bool ShowRegioninEmailDetailView
        {
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ShowRegioninEmailDetailView)); }
        }

        internal bool ShowRegioninContactPreview
        {
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ShowRegioninContactPreview)); }
        }

        internal bool ShowRegioninCalendarPreview
        {
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ShowRegioninCalendarPreview)); }
        }

        /// <summary>
        /// Property to Read Activity Previous Days Registry
        /// </summary>
        internal int ActivityPreviousDays
        {
            get
            {
                // The day-range properties convert the stored registry value to an int on each
                // read.
                return Converter.ToInt(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ActivityPrevDays));
            }
        }

        /// <summary>
        /// Property to Read Activity Next Days Registry
        /// </summary>
        internal int ActivityNextDays
        {
            get
            {
                return Converter.ToInt(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_ActivityNextDays));
            }
        }

        /// <summary>
        /// Property to Read SmartPad Previous Days Registry
        /// </summary>
        internal int SmartPadPrevDays
        {
            get
            {
                return Converter.ToInt(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_SmartpadPrevDays));
            }
        }

        /// <summary>
        /// Property to Read Documents/Letters Previous Days Registry
        /// </summary>
        internal int DocumentsnLetterPrevDays
        {
            get
            {
                return Converter.ToInt(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_LettersDocumentsPrevDays));
            }
        }

        /// <summary>
        /// Property to Read Search By Date Range Registry
        /// </summary>
        internal bool SearchByDateRange
        {
            get { return Converter.ToBool(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, Constants.key_SearchByDateRange)); }
        }

        /// <summary>
        /// Method <b>PopulateLicenseInfo().</b>
        /// Description   : Fills the license info of the current user and logs it.
        /// </summary>
        private void PopulateLicenseInfo()
        {
            try
            {
                // Each license is asked of the helper separately. The presale flag goes through
                // HasUserRole, so its answer joins the role cache.
                _licenseInfo.HasPolicy = GetUserLicenses(Licenses.POLICY);
                _licenseInfo.HasPCM = GetUserLicenses(Licenses.PCM);
                _licenseInfo.HasOppotunity = GetUserLicenses(Licenses.OPPORTUNITY);
                _licenseInfo.HasInvestement = GetUserLicenses(Licenses.INVESTMENT);
                _licenseInfo.HasContractLicense = GetUserLicenses(Licenses.Advisor_Contract_License);
                _licenseInfo.HasProdDashBoard = GetUserLicenses(Licenses.PRODDASHBOARD);
                _licenseInfo.HasPresaleRole = HasUserRole(UserRoles.PRESALEACTIVITY);
                // All flags are written as one log entry, one line per flag.
                StringBuilder lisenseLog = new StringBuilder();
                lisenseLog.Append("HasPolicyLicense::  " + _licenseInfo.HasPolicy.ToString() + Environment.NewLine);
                lisenseLog.Append("HasPCMLicense::  " + _licenseInfo.HasPCM.ToString() + Environment.NewLine);
                lisenseLog.Append("HasOpportunityLicense::  " + _licenseInfo.HasOppotunity.ToString() + Environment.NewLine);
                lisenseLog.Append("HasInvestementLicense::  " + _licenseInfo.HasInvestement.ToString() + Environment.NewLine);
                lisenseLog.Append("HasContractLicense::  " + _licenseInfo.HasContractLicense.ToString() + Environment.NewLine);
                lisenseLog.Append("HasProdDashBoardLicense::  " + _licenseInfo.HasProdDashBoard.ToString() + Environment.NewLine);
                lisenseLog.Append("HasPresaleRole::  " + _licenseInfo.HasPresaleRole.ToString() + Environment.NewLine);
                LogMessage(lisenseLog.ToString());
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        internal List<string> AdvisorList
        {
            get { return _AdvisorList; }
            // Assigning a list appends its items to the existing list, so assigning the same list
            // twice leaves duplicates. Assigning null makes AddRange throw ArgumentNullException.
            set { _AdvisorList.AddRange(value); }
        }

        /// <summary>
        /// Method <b>LoadXMLTemplate().</b> 
        /// Description   : Load XML template into XML Document.
        /// </summary>
        internal XmlNode LoadXMLTemplate(string RequestXmlId)
        {
            XmlNode oXMLNode = null;
            try
            {
                // The whole request resource is parsed into a new document on each call, so the
                // node returned belongs to that document alone and edits to it do not reach other
                // callers or the template map.
                XmlDocument oXMLDocResp = new XmlDocument();
                oXMLDocResp.LoadXml(SmartClientResources.SIRequest);
                // RequestXmlId is used as an XPath expression, not as a key into the template map.
                XmlNodeList oXMLNodes = oXMLDocResp.SelectNodes(RequestXmlId);
                if (oXMLNodes.Count > 0)
                {
                    // Returns the first child of the first matching node, or null when nothing
                    // matches or parsing fails.
                    oXMLNode = oXMLNodes.Item(0).ChildNodes.Item(0);
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return oXMLNode;
        }

        /// <summary>
        /// Method <b>SetNodeValue().</b> 
        /// Description   : Sets the text of the first node matching the XPath.
        /// </summary>
        internal void SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
        {
            try
            {
                // Only the first node matching the XPath gets the value. If nothing matches, the
                // node is left unchanged. A null node throws, and the catch logs it.
                XmlNodeList oXMLNodes = oXMLNode.SelectNodes(XPath);
                if (oXMLNodes != null && oXMLNodes.Count > 0)
                {
                    oXMLNodes.Item(0).InnerText = Value;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Method <b>SendFile().</b> 
        /// Description   : Sends the request to SOXMLEngine and reads the response.
        /// </summary>
        internal string SendFile(string RequestXml)
        {
            string strResponse = string.Empty;
            try
            {
                // Util writes the request text to a request file and supplies the response file
                // path. The helper then exchanges the two files.
                string RequestPath = Util.GetRequestFile(RequestXml);
                string ResponsePath = Util.GetResponseFile();
                LogMessage(RequestXml, true);
                _SBDXOLinkHelper.SendFile(RequestPath, ResponsePath);
                //Reads the file sent by the XO in the Response folder.
                FileStream fsResp = new FileStream(ResponsePath, FileMode.Open, FileAccess.Read);
                // The whole response file is read at once and decoded as UTF-8.
                if (fsResp.CanRead == true)
                {
                    byte[] ResponseData = new byte[fsResp.Length];
                    fsResp.Read(ResponseData, 0, (int)fsResp.Length);
                    strResponse = Encoding.UTF8.GetString(ResponseData);
                }
                fsResp.Close();
                LogMessage(strResponse, true);
                // The validation result becomes the shared status read through IsResponseStatusOK.
                // If an earlier step throws, this line is skipped, the previous status stays, and
                // an empty string is returned.
                m_IsResponseStatusOK = ValidateResponse(strResponse);

            }
            catch (Exception ex)
            {
                this.LogException(ex);

            }
            return strResponse;
        }

        /// <summary>
        /// Method <b>GetRequestxml().</b> 
        /// Description   : Will get the request template with the given id from the request map
        /// </summary>
        internal XmlNode GetRequestxml(string RequestId)
        {
            try
            {
                // The node returned is the instance stored in the map, not a copy. Edits made by a
                // caller stay for later callers; GetContactByID overwrites the contact id on each
                // call for this reason. An unknown id returns null.
                if (_htSIRequestsMap.ContainsKey(RequestId))
                {
                    return (XmlNode)_htSIRequestsMap[RequestId];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                return null; ;
            }
        }

        /// <summary>
        /// Method <b>GetSIExpr().</b> 
        /// Description   : Will get the Search Condition from the Parameters
        /// </summary>
        internal string GetSIExpr(string Prop, string value, string Op)
        {
            string sRetVal = string.Empty;
            // The comparison is case-sensitive, and only an exact "isnull" leaves out the value
            // element. Example: GetSIExpr("Status", "A", "eq") returns <expr prop="Status"
            // op="eq"><v>A</v></expr>.
            if (Op.Equals("isnull"))
            {
                sRetVal = string.Format("<expr prop=\"{0}\" op=\"{1}\"></expr>", Prop, Op);
            }
            else
            {
                sRetVal = string.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);
            }
            return sRetVal;
        }

        /// <summary>
        /// Method <b>GetSIAnd().</b> 
        /// Description   : Will get the AND Condition Template
        /// </summary>
        internal string GetSIAnd()
        {
            // Returns a fixed empty element that joins search expressions with AND; GetSIOr does
            // the same for OR.
            return "<and/>";
        }

        /// <summary>
        /// Method <b>GetSIOr().</b> 
        /// Description   : Will get the OR Condition Template
        /// </summary>
        internal string GetSIOr()
        {
            return "<or/>";
        }

        /// <summary>
        /// Method <b>Initialize().</b> 
        /// Description   : This method will fetch the common data for further use from different input forms.
        /// </summary>
        private void Initialize(bool session)
        {
            try
            {

                // The numbered log lines mark how far initialization got.
                LogMessage("#1");

                _IsNewCatalog = true;

                // The non-short-circuit & evaluates both operands, which makes no difference for
                // two bools. These steps run on the calling thread before the role check, so
                // templates and DOL settings are ready even for users without the plugin role.
                // They repeat on every session check until the background task sets the flag.
                // Template and column loading return early once filled, while the header text and
                // both DOL requests run each time.
                if (!_IsSOInitialized & session)
                {
                    ReadRequestTemplates();
                    ReadHeadertextTemplate();
                    this.LoadVisibleColumnsList();
                    //HIDE ADVICE SETTINGS
                    GetDolAdviceConfigInfo();
                    CheckDolLicense();
                }

                // A user without the plugin role gets only the request templates. No background
                // setup runs, no event is raised, and the session-loss reset below is never
                // reached. The role answer is cached, so this outcome holds for the process
                // lifetime.
                if (!HasUserRole(UserRoles.ROLE_OLPLUGIN))
                {
                    ReadRequestTemplates();
                    return;
                }

                LogMessage("#2");

                // The flag is checked again, because a background task started by an earlier call
                // may have set it in the meantime.
                if (!_IsSOInitialized & session)
                {
                    Task.Factory.StartNew(() =>
                   {
                       // The flag is set when the task starts rather than when it ends, so session
                       // checks made while it runs skip this branch. The outer try covers only the
                       // synchronous steps; an exception thrown directly inside this lambda is not
                       // handled by it.
                       _IsSOInitialized = true;

                       LogMessage("#3");

                       // Templates and header text are loaded again here. The template load does
                       // nothing if the map is already filled.
                       ReadRequestTemplates();
                       ReadHeadertextTemplate();

                       // fills up license info.
                       PopulateLicenseInfo();
                       // Lookup loading sends requests built from the template map, so it must
                       // come after the templates are read.
                       this.GetLookupValues();
                       // The smart pad dictionaries in Constants are added to, never cleared.
                       // After a session reset, running this again hits existing keys, and the
                       // first duplicate key throws and ends the loop inside its own catch.
                       FillSmartPadTypes();


                       
                       //Get the list of Visible Columns
                       this.LoadVisibleColumnsList();

                       // fills adapter info
                       ConnectionInfo = this.GetComponentHeading();
                       // Adapter and site name requests also depend on the loaded templates.
                       // ConnectionInfo was already set by GetComponentHeading itself, so the
                       // assignment above writes the same value again.
                       this.LoadAdapters();
                       this.GetSiteName();

                       ShowAlertCheckbox();

                       // The config value is itself XML. Telemetry starts only when a
                       // devcpp.app_insights_key element contains an olplugin element, and the
                       // first such element's text is the key.
                       string insightKey = _SBDXOLinkHelper.GetSOConfigInfo("app_insights_key");
                       if (!string.IsNullOrEmpty(insightKey))
                       {
                           var doc = System.Xml.Linq.XDocument.Parse(insightKey);
                           if (doc.Descendants("devcpp.app_insights_key").Descendants("olplugin").Any())
                           {

                               TelemetryHelper.Instance.Initialize(doc.Descendants("devcpp.app_insights_key").Descendants("olplugin").FirstOrDefault().Value);
                           }
                       }

                       // The event carries true and is raised on the thread running this task, not
                       // on the thread that read CheckSession.
                       if (OnInitializeEvent != null)
                       {
                           OnInitializeEvent(_IsSOInitialized);
                       }
                       LogMessage("#4");
                   });
                }
                else if (_IsSOInitialized && !session)
                {
                    // On session loss the flag is cleared, listeners are told, and the adapter
                    // maps are emptied. Role, rights, column and template caches are left as they
                    // are.
                    _IsSOInitialized = false;
                    if (OnInitializeEvent != null)
                    {
                        OnInitializeEvent(_IsSOInitialized);
                    }
                    _AdapterMap.Clear();
                    _AdapterTypeMap.Clear();
                }

            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Method <b>ReadRequestTemplates().</b> 
        /// Description   : Read all requests from the TemplateFile into the requestMap.
        /// </summary>
        private void ReadRequestTemplates()
        {
            try
            {
                // The map is filled only once. Later calls return right away.
                if (_htSIRequestsMap.Keys.Count > 0)
                {
                    return;
                }
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(SmartClientResources.SIRequest);
                foreach (XmlNode xmlnode in xmldoc.GetElementsByTagName("SIRequest"))
                {
                    if (xmlnode != null)
                    {
                        // Each SIRequest needs an id attribute. If one is missing, the null
                        // dereference ends loading through the catch and leaves the map partly
                        // filled.
                        string sID = xmlnode.Attributes.GetNamedItem("id").InnerText;
                        // If two templates share an id, the first one is kept.
                        if (!_htSIRequestsMap.ContainsKey(sID))
                        {
                            _htSIRequestsMap.Add(sID, xmlnode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Method <b>ReadHeadertextTemplate().</b> 
        /// Description   : Read all HeaderText from the TemplateFile into the HeaderText document.
        /// </summary>
        private void ReadHeadertextTemplate()
        {
            try
            {
                // LoadXml replaces the whole content of the shared static document each time this
                // runs.
                Constants.HeaderTextDoc.LoadXml(SmartClientResources.HeaderText);
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        private void FillSmartPadTypes()
        {
            try
            {
                var doc = XDocument.Parse(SmartClientResources.SmartPadTypeMapping);
                foreach (var item in doc.Descendants("SmartPadType"))
                {
                    // Only types whose visible attribute converts to true are added. An element
                    // without that attribute throws and stops the loop.
                    if (Converter.ToBool(item.Attribute("visible").Value))
                    {
                        var subitem = item.Descendants("value");
                        List<string> keys = new List<string>();
                        foreach (XElement item2 in subitem)

                        {
                            var value = (string)item2;
                            keys.Add(value);
                        }
                        // Each visible type's id maps to the text of its value elements, in
                        // document order.
                        Constants.SmartPadTypesMapping.Add(item.Attribute("id").Value, keys);
                        // The Text attribute is a resource key, and the localized string is stored
                        // as the display name.
                        Constants.SmartPadTypes.Add(item.Attribute("id").Value, ResourceHelper.GetString(item.Attribute("Text").Value));
                    }
                    else
                        continue;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);

            }

        }

        /// <summary>
        /// Method to get LookupValues only once when the Addin Starts.
        /// </summary>
        private void GetLookupValues()
        {
            try
            {
                string response = string.Empty;
                // The per-user configuration file decides whether to refresh: Save writes that
                // file, so its last write time marks the latest refresh.
                FileInfo file = new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
                // The lookup template is sent as it stands, with no values formatted into it.
                XmlNode node = (XmlNode)_htSIRequestsMap[Constants.GetLookupvalues];
                // If no settings file exists yet, the values are always fetched and saved.
                if (!file.Exists)
                {
                    response = this.SendFile(node.InnerXml);
                    // The lookup document is replaced only on a valid response. The two other
                    // settings are fetched and saved either way.
                    if (this.IsResponseStatusOK)
                    {
                        Properties.Settings.Default.LookUpDocument = new XmlDocument();
                        Properties.Settings.Default.LookUpDocument.LoadXml(response);
                    }
                    Properties.Settings.Default.ProtectCommHistory = this.ChkCommHistorySetting();
                    Properties.Settings.Default.DefaultReminderTime = this.GetDefaultReminderTime();
                    Properties.Settings.Default.Save();
                }
                else
                {
                    DateTime dt = DateTime.UtcNow;
                    DateTime dtfile = file.LastWriteTimeUtc;
                    // TimeSpan.Days counts whole days only. Example: 47 hours gives 1, so nothing
                    // is fetched, while 48 hours gives 2 and triggers a refresh.
                    if (dt.Subtract(dtfile).Days > 1)
                    {
                        response = this.SendFile(node.InnerXml);
                        if (this.IsResponseStatusOK)
                        {
                            Properties.Settings.Default.LookUpDocument = new XmlDocument();
                            Properties.Settings.Default.LookUpDocument.LoadXml(response);
                        }
                        Properties.Settings.Default.ProtectCommHistory = this.ChkCommHistorySetting();
                        Properties.Settings.Default.DefaultReminderTime = this.GetDefaultReminderTime();
                        Properties.Settings.Default.Save();
                    }
                }
                // Set even when no request was needed. It stays false only if something above
                // throws.
                m_IsSettingLoaded = true;
                this.LogMessage("PCH: " + Properties.Settings.Default.ProtectCommHistory);
                this.LogMessage("DefaultReminderTime: " + Properties.Settings.Default.DefaultReminderTime);
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Loads the LookupValues if they were not loaded yet.
        /// </summary>
        internal void CheckSettingLoaded()
        {
            try
            {
                if (!m_IsSettingLoaded)
                {
                    this.GetLookupValues();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Method <b>ChkCommHistorySetting().</b> 
        /// Description   : Checks the value of ProtectCommunicationHistory. If it's 1 then disable Update/Delete in Activity
        /// </summary>
        private string ChkCommHistorySetting()
        {
            // The default "1" is returned when the request fails or throws. ShowModifyButton and
            // ShowDeleteButton treat a true value as turning off change and delete for activities.
            string strCommHistorySetting = "1";
            try
            {
                XmlNode oxmlreq = (XmlNode)_htSIRequestsMap[Constants.ProtectCommHistory];
                // The template's inner XML is a format string whose {0} receives the office id.
                string strResponse = this.SendFile(string.Format(oxmlreq.InnerXml, this.SOOfficeId));
                if (this.IsResponseStatusOK)
                {
                    // If the response has no SecWormCompliance element, First throws and the
                    // default "1" stays.
                    XElement value = XDocument.Parse(strResponse).Descendants("SecWormCompliance").First();
                    strCommHistorySetting = value.Value;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return strCommHistorySetting;
        }

        private string GetDefaultReminderTime()
        {
            // Returns empty when the request fails or the response lacks an AlarmBeforeAppt
            // element.
            string defRemTime = string.Empty;
            try
            {
                XmlNode node = (XmlNode)_htSIRequestsMap[Constants.GetDefaultReminderTime];
                string strResponse = this.SendFile(string.Format(node.InnerXml, this.SOUserIdStr));
                if (this.IsResponseStatusOK)
                {
                    XElement value = XDocument.Parse(strResponse).Descendants("AlarmBeforeAppt").First();
                    defRemTime = value.Value;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return defRemTime;
        }

        /// <summary> 
        /// Method <b>GetComponentHeading().</b> 
        /// Description   : Returns the UserName&OfficeName.
        /// </summary>
        internal string GetComponentHeading()
        {
            string componentHeading = string.Empty;
            try
            {
                // With no user id, no request is sent and the heading stays empty.
                if (!string.IsNullOrEmpty(_SBDXOLinkHelper.GetUserIDStr()))
                {
                    // The user-search template gets the user id. Only an empty response is
                    // rejected here; the shared status flag is not checked.
                    string strResponse = SendFile(string.Format(GetRequestxml(Constants.APPUSER_SEARCH).InnerXml, _SBDXOLinkHelper.GetUserIDStr()));
                    if (!string.IsNullOrEmpty(strResponse))
                    {
                        XDocument xDocResponse = XDocument.Parse(strResponse);
                        if (xDocResponse.Descendants("User").Any())
                        {
                            // Example: FullName "A. User" with office "North" gives "A. User
                            // (North)".
                            componentHeading = xDocResponse.Descendants("User").Descendants("FullName").First().Value + " (" + _SBDXOLinkHelper.GetOfficeName() + ")";
                            // An EMail element under UserProfile is required. If it is missing,
                            // First throws after the heading was set, so the heading is kept but
                            // the email and preference lists are not filled.
                            _UserEmailAddress = xDocResponse.Descendants("UserProfile").Descendants("EMail").First().Value;

                            var PolicyTypes = xDocResponse.Descendants("UserProfile").Descendants("ShowPolicyTypes").Any() ? xDocResponse.Descendants("UserProfile").Descendants("ShowPolicyTypes").FirstOrDefault().Value : string.Empty;
                            var GroupPolicyTypes = xDocResponse.Descendants("UserProfile").Descendants("ShowGrpPolTypes").Any() ? xDocResponse.Descendants("UserProfile").Descendants("ShowGrpPolTypes").FirstOrDefault().Value : string.Empty;
                            var InvestmentTypes = xDocResponse.Descendants("UserProfile").Descendants("ShowInvestTypes").Any() ? xDocResponse.Descendants("UserProfile").Descendants("ShowInvestTypes").FirstOrDefault().Value : string.Empty;

                            // Lists are split on commas with empty entries dropped. Example:
                            // "1,,3," gives ["1", "3"]; a missing element gives an empty list.
                            _list_PolicyUIPreference = new List<string>(PolicyTypes.Split(',').Where(s => !string.IsNullOrEmpty(s)));
                            _list_InvestmentUIPreference = new List<string>(InvestmentTypes.Split(',').Where(s => !string.IsNullOrEmpty(s)));
                            _list_GrpPolicyUIPreference = new List<string>(GroupPolicyTypes.Split(',').Where(s => !string.IsNullOrEmpty(s)));
                        }
                    }
                }




            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            // ConnectionInfo is written even when the lookup failed, which then leaves it empty.
            ConnectionInfo = componentHeading;
            return componentHeading;
        }

        /// <summary>
        /// Method <b>GetUserName().</b> 
        /// Description   : Returns the UserName.
        /// </summary>
        internal string GetUserName(string UserIDStr)
        {
            string username = string.Empty;
            try
            {
                UserInfo info = new UserInfo();
                // Constants.ht_username is a cache of UserInfo keyed by user id string and shared
                // across callers.
                if (!Constants.ht_username.ContainsKey(UserIDStr))
                {
                    string strResponse = this.SendFile(string.Format(this.GetRequestxml(Constants.APPUSER_SEARCH).InnerXml, UserIDStr));
                    if (this.IsResponseStatusOK)
                    {
                        var userXml = XDocument.Parse(strResponse);
                        username = userXml.Descendants("User").Descendants("FullName").First().Value;

                        info.UserFullName = username;
                        info.UserID = UserIDStr;
                        // The email is read after the name. If it is missing, the throw happens
                        // after username was set, so the name is returned but not cached.
                        info.Email = userXml.Descendants("User").Descendants("UserProfile").Descendants("EMail").First().Value;

                        // Only non-empty names are cached, so an empty name is requested again on
                        // the next call.
                        if (!string.IsNullOrEmpty(username))
                        {
                            Constants.ht_username.Add(UserIDStr, info);
                        }
                    }
                }
                else
                {
                    info = (UserInfo)Constants.ht_username[UserIDStr];
                    username = info.UserFullName;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return username;
        }

        /// <summary>
        /// Method <b>GetContactByID().</b> 
        /// Description   : Returns the contact's first and last name.
        /// </summary>
        internal string GetContactByID(string ContactID)
        {
            string contact = string.Empty;
            string firstname = string.Empty;
            string lastname = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(ContactID))
                {
                    XmlNode xmlRequest = null;
                    // This edits the shared template node. The id attribute is overwritten before
                    // every send, so the previous contact id never leaks into the request.
                    xmlRequest = SIManager.Instance.GetRequestxml(Constants.SEARCHCONTACTS);
                    xmlRequest.SelectSingleNode("request/search/object/Contact").Attributes["id"].Value = ContactID;
                    // The status flag is not checked. An error response parses without name
                    // elements and gives a single space.
                    string strResponse = SIManager.Instance.SendFile(xmlRequest.InnerXml);
                    XDocument doc = XDocument.Parse(strResponse);
                    if (doc.Descendants("FirstName").Any())
                    {
                        firstname = doc.Descendants("FirstName").First().Value;
                    }
                    if (doc.Descendants("LastName").Any())
                    {
                        lastname = doc.Descendants("LastName").First().Value;
                    }
                    // The result always has a space between the names. Example: first name "Ann"
                    // with no last name gives "Ann ". An empty ContactID returns an empty string.
                    contact = firstname + " " + lastname;
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return contact;
        }

        /// <summary>
        /// Method <b>GetUserLicenses().</b> 
        /// Description   : Check if the license is assigned to the login user
        /// Input         : string LicenseKey
        /// Output        : Returns true or false
        /// </summary>
        internal bool GetUserLicenses(string licenseId)
        {
            // Not cached; each call asks the helper.
            return _SBDXOLinkHelper.HasUserLicense(licenseId);
        }

        /// <summary>
        /// Method <b>HasUserRole().</b> 
        /// Description   : Checks whether the current user has the passed role.
        /// </summary>
        internal bool HasUserRole(string RoleId)
        {
            bool hasRole = false;
            // The first answer for each role id is kept and served from the cache afterwards.
            if (_RoleList.ContainsKey(RoleId))
            {
                hasRole = _RoleList[RoleId];
            }
            else
            {
                hasRole = _SBDXOLinkHelper.HasUserRole(RoleId);
                _RoleList.Add(RoleId, hasRole);
            }
            return hasRole;
        }

        /// <summary>
        /// Method <b>GetActivityMap().</b> 
        /// Description   : Get ActivityType-Activity mapping
        /// </summary>
        internal Dictionary<int, Dictionary<string, string>> GetActivityMap(out Dictionary<string, string> acttype)
        {
            Dictionary<int, Dictionary<string, string>> activityList = new Dictionary<int, Dictionary<string, string>>();
            acttype = new Dictionary<string, string>();
            try
            {
                // Reads lookup 19 from the cached lookup document, so GetLookupValues must have
                // loaded it. A null document or a missing node throws, and the method returns what
                // it had built so far.
                XmlNode response = Properties.Settings.Default.LookUpDocument.SelectSingleNode("/response/get/lookup [@id=19]");

                foreach (XmlNode node in response.ChildNodes)
                {
                    // Each child's index attribute is the activity type key. A repeated index
                    // makes Add throw and ends the loop.
                    acttype.Add(node.Attributes["index"].Value, node.InnerText);
                    // For each activity type, the helper's relation lookup with "20" and that
                    // type's index returns XML whose value elements are the activities under the
                    // type.
                    IEnumerable<XElement> subitem = XDocument.Parse(_SBDXOLinkHelper.GetLookupRelation("20", node.Attributes["index"].Value)).Descendants("value");
                    Dictionary<string, string> actlist = new Dictionary<string, string>();
                    foreach (XElement item in subitem)
                    {
                        actlist.Add(item.Attribute("index").Value, item.Value);
                    }
                    // The same index becomes an int key. A non-numeric index throws after acttype
                    // already received its entry, so the two maps can differ by one type.
                    activityList.Add(Convert.ToInt32(node.Attributes["index"].Value), actlist);
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return activityList;
        }

        /// <summary>
        /// Method <b>LoadVisibleColumnsList().</b> 
        /// Description   : Populates the ViewColumns Dictionary with the column names
        /// </summary>
        internal void LoadVisibleColumnsList()
        {
            try
            {
                // Built only while empty, so header text loaded later does not change the columns.
                if (_VisibleColumns.Count <= 0)
                {
                    foreach (XmlNode node in Constants.HeaderTextDoc.DocumentElement)
                    {
                        List<string> cols = new List<string>();
                        // The ContactBenefit section is skipped and gets no entry.
                        if (node.Name != "ContactBenefit")
                        {
                            foreach (XmlNode child in node)
                            {
                                // A child counts only when it has a visible attribute that
                                // converts to true. Its text is a resource key, and repeated
                                // localized names are added once.
                                if ((child.Attributes["visible"] != null) && (Converter.ToBool(child.Attributes["visible"].Value)))
                                {
                                    string col = ResourceHelper.GetString(child.InnerText);
                                    if (!cols.Contains(col))
                                    {
                                        cols.Add(col);
                                    }
                                }
                            }
                            // The first section wins when two share an id.
                            if (!_VisibleColumns.ContainsKey(node.Attributes["id"].Value))
                            {
                                _VisibleColumns.Add(node.Attributes["id"].Value, cols);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        /// <summary>
        /// Method <b>HasModifyRight().</b> 
        /// Description   : Checks for the user access -> To Modify given a Modulekey
        /// </summary>
        public bool HasModifyRight(Constants.eSOModuleID SOModuleID)
        {
            bool hasRight = false;
            try
            {
                // Reads the cache but never writes to it, so on a miss the helper is asked on each
                // call. A false value cached by ShowModifyButton for protected activities is
                // returned here as well.
                if (_CRUDRightsDictionary.ContainsKey(SOModuleID) && _CRUDRightsDictionary[SOModuleID].ContainsKey(ModuleAccessRole.MODIFY_ACCESS))
                {
                    hasRight = _CRUDRightsDictionary[SOModuleID][ModuleAccessRole.MODIFY_ACCESS];
                }
                else
                {
                    string moduleKey = Convert.ToString((int)SOModuleID);
                    hasRight = _SBDXOLinkHelper.HasUserRights(moduleKey, ModuleAccessRole.MODIFY_ACCESS);
                }
            }
            catch (Exception e)
            {
                this.LogException(e);
            }
            return hasRight;
        }

        /// <summary>
        /// Method <b>ShowAddButton().</b> 
        /// Description   : Checks for the user access -> Add given a Modulekey
        /// </summary>
        internal bool ShowAddButton(Constants.eSOModuleID SOModuleID)
        {
            bool bShowButton = false;
            try
            {
                if (_CRUDRightsDictionary.ContainsKey(SOModuleID) && _CRUDRightsDictionary[SOModuleID].ContainsKey(ModuleAccessRole.ADD_ACCESS))
                {
                    bShowButton = _CRUDRightsDictionary[SOModuleID][ModuleAccessRole.ADD_ACCESS];
                }
                else
                {
                    string moduleKey = Convert.ToString((int)SOModuleID);
                    bShowButton = _SBDXOLinkHelper.HasUserRights(moduleKey, ModuleAccessRole.ADD_ACCESS);
                    // The answer is cached under the module. If the module already has other
                    // rights cached, ADD_ACCESS is added to its inner dictionary.
                    if (!_CRUDRightsDictionary.ContainsKey(SOModuleID))
                    {
                        _CRUDRightsDictionary.Add(SOModuleID, new Dictionary<ModuleAccessRole, bool>() { { ModuleAccessRole.ADD_ACCESS, bShowButton } });
                    }
                    else
                    {
                        Dictionary<ModuleAccessRole, bool> CRUDRightsDict = this._CRUDRightsDictionary[SOModuleID];
                        CRUDRightsDict.Add(ModuleAccessRole.ADD_ACCESS, bShowButton);
                        _CRUDRightsDictionary[SOModuleID] = CRUDRightsDict;
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return bShowButton;
        }

        /// <summary>
        /// Method <b>ShowModifyButton().</b> 
        /// Description   : Checks for the user access -> Modify given a Modulekey
        /// </summary>
        internal bool ShowModifyButton(Constants.eSOModuleID SOModuleID)
        {
            bool bShowButton = false;
            try
            {
                if (_CRUDRightsDictionary.ContainsKey(SOModuleID) && _CRUDRightsDictionary[SOModuleID].ContainsKey(ModuleAccessRole.MODIFY_ACCESS))
                {
                    bShowButton = _CRUDRightsDictionary[SOModuleID][ModuleAccessRole.MODIFY_ACCESS];
                }
                else
                {
                    string moduleKey = Convert.ToString((int)SOModuleID);
                    bShowButton = _SBDXOLinkHelper.HasUserRights(moduleKey, ModuleAccessRole.MODIFY_ACCESS);
                    if (bShowButton)
                    {
                        // For activities and activity chains, a true ProtectCommHistory setting
                        // turns off a granted right. Example: helper says true and the setting is
                        // "1", so false is returned and cached.
                        if (SOModuleID == Constants.eSOModuleID.SOACTIVITY || SOModuleID == Constants.eSOModuleID.SOACTIVITY_CHAIN)
                        {
                            if (Converter.ToBool(Properties.Settings.Default.ProtectCommHistory))
                            {
                                bShowButton = false;
                            }
                        }
                    }
                    // The adjusted value is what gets cached, so later calls and HasModifyRight
                    // see the protected result.
                    if (!_CRUDRightsDictionary.ContainsKey(SOModuleID))
                    {
                        _CRUDRightsDictionary.Add(SOModuleID, new Dictionary<ModuleAccessRole, bool>() { { ModuleAccessRole.MODIFY_ACCESS, bShowButton } });
                    }
                    else
                    {
                        Dictionary<ModuleAccessRole, bool> CRUDRightsDict = this._CRUDRightsDictionary[SOModuleID];
                        CRUDRightsDict.Add(ModuleAccessRole.MODIFY_ACCESS, bShowButton);
                        _CRUDRightsDictionary[SOModuleID] = CRUDRightsDict;
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return bShowButton;
        }

        /// <summary>
        /// Method <b>ShowDeleteButton().</b> 
        /// Description   : Checks for the user access -> Delete given a Modulekey
        /// </summary>
        internal bool ShowDeleteButton(Constants.eSOModuleID SOModuleID)
        {
            bool bShowButton = false;
            try
            {
                if (_CRUDRightsDictionary.ContainsKey(SOModuleID) && _CRUDRightsDictionary[SOModuleID].ContainsKey(ModuleAccessRole.DELETE_ACCESS))
                {
                    bShowButton = _CRUDRightsDictionary[SOModuleID][ModuleAccessRole.DELETE_ACCESS];
                }
                else
                {
                    string moduleKey = Convert.ToString((int)SOModuleID);
                    bShowButton = _SBDXOLinkHelper.HasUserRights(moduleKey, ModuleAccessRole.DELETE_ACCESS);
                    if (bShowButton)
                    {
                        // Delete follows the same activity protection rule and caching as modify.
                        if (SOModuleID == Constants.eSOModuleID.SOACTIVITY || SOModuleID == Constants.eSOModuleID.SOACTIVITY_CHAIN)
                        {
                            if (Converter.ToBool(Properties.Settings.Default.ProtectCommHistory))
                            {
                                bShowButton = false;
                            }
                        }
                    }
                    if (!_CRUDRightsDictionary.ContainsKey(SOModuleID))
                    {
                        _CRUDRightsDictionary.Add(SOModuleID, new Dictionary<ModuleAccessRole, bool>() { { ModuleAccessRole.DELETE_ACCESS, bShowButton } });
                    }
                    else
                    {
                        Dictionary<ModuleAccessRole, bool> CRUDRightsDict = this._CRUDRightsDictionary[SOModuleID];
                        CRUDRightsDict.Add(ModuleAccessRole.DELETE_ACCESS, bShowButton);
                        _CRUDRightsDictionary[SOModuleID] = CRUDRightsDict;
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return bShowButton;
        }

        internal string GetLookup(string LookupId)
        {
            string response = string.Empty;
            try
            {
                // Returns the helper's raw lookup string, or empty if the call throws.
                response = _SBDXOLinkHelper.GetLookup(LookupId);
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return response;
        }

        /// <summary>
        /// Method <b>IsColumnSearchable().</b> 
        /// Description   : Checks if the column is searchable
        /// </summary>
        internal bool IsColumnSearchable(string CatalogItem, string Column)
        {
            bool isSearchable = false;
            try
            {
                // Not cached; the catalog is fetched and parsed on each call. A missing column or
                // search attribute makes the dereference throw, and the method returns false.
                isSearchable = Converter.ToBool(XDocument.Parse(this._SBDXOLinkHelper.GetCatalog(CatalogItem)).Descendants("prop").Where(x => x.Attribute("name").Value == Column).FirstOrDefault().Attribute("search").Value);
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return isSearchable;
        }

        /// <summary>
        /// Method <b>IsColumnExposed().</b> 
        /// Description   : Checks if the column is exposed
        /// </summary>
        internal bool IsColumnExposed(string CatalogItem, string Column)
        {
            bool isExposed = false;
            try
            {
                // A cached answer is returned before any catalog request.
                if (_ColumnMap.ContainsKey(Column))
                {
                    return _ColumnMap[Column];
                }
                string strresponse = _SBDXOLinkHelper.GetCatalog(CatalogItem);
                // An empty catalog gives false without caching it, so the next call tries again.
                if (string.IsNullOrEmpty(strresponse))
                {
                    return isExposed;
                }
                // A column is exposed when any prop element has that name. A prop without a name
                // attribute throws, and false is returned uncached.
                isExposed = XDocument.Parse(strresponse).Descendants("prop").Where(x => x.Attribute("name").Value == Column).FirstOrDefault() != null;
                _ColumnMap.Add(Column, isExposed);
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
            return isExposed;
        }

        internal void LoadAdapters()
        {
            try
            {
                // One request is sent per type in Constants.AdapterTypes, and each type gets its
                // own dictionary.
                foreach (string type in Constants.AdapterTypes)
                {
                    // Adapters loaded under the "None" type are marked global.
                    bool IsGlobalAdapter = string.Equals("None", type) ? true : false;
                    string strresponse = this.SendFile(string.Format(this.GetRequestxml(Constants.GetAdapterDetails).InnerXml, type));
                    if (this.IsResponseStatusOK)
                    {
                        XDocument xdoc = XDocument.Parse(strresponse);
                        _AdapterMap = new Dictionary<string, AdapterInfo>();
                        // The text of the GetAdapterDetails element is itself an XML document, so
                        // it is parsed a second time to reach the SIAdapter elements.
                        foreach (var item in XDocument.Parse(xdoc.Descendants("GetAdapterDetails").FirstOrDefault().Value).Descendants("SIAdapterList").Descendants("SIAdapter"))
                        {
                            AdapterInfo _currentAdapter = new AdapterInfo();

                            // Each field falls back to an empty string when its element is
                            // missing.
                            _currentAdapter.AdapterID = item.Descendants("AdapterID").Any() ? item.Descendants("AdapterID").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.AdapterName = item.Descendants("AdapterName").Any() ? item.Descendants("AdapterName").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.ButtonName = item.Descendants("ButtonName").Any() ? item.Descendants("ButtonName").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.ButtonToolTipName = item.Descendants("ButtonToolTipName").Any() ? item.Descendants("ButtonToolTipName").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.AdapterType = item.Descendants("AdapterType").Any() ? item.Descendants("AdapterType").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.WebSiteURL = item.Descendants("WebSiteURL").Any() ? item.Descendants("WebSiteURL").FirstOrDefault().Value : string.Empty;

                            _currentAdapter.IsGlobalAdapter = IsGlobalAdapter;

                            // Repeated AdapterIDs keep the first adapter. Adapters without an id
                            // all share the empty key, so only the first of them is kept.
                            if (!_AdapterMap.ContainsKey(_currentAdapter.AdapterID))
                            {
                                _AdapterMap.Add(_currentAdapter.AdapterID, _currentAdapter);
                            }
                        }
                        // A type that is already present keeps its older dictionary. After a
                        // session-loss clear, the types are added again. A failed response skips
                        // the type.
                        if (!_AdapterTypeMap.ContainsKey(type))
                        {
                            _AdapterTypeMap.Add(type, _AdapterMap);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        internal void GetSiteName()
        {
            try
            {
                // String.Format is called without arguments, so the template text is sent as it
                // stands.
                string strresponse = this.SendFile(string.Format(this.GetRequestxml(Constants.GetSiteName).InnerXml));
                if (this.IsResponseStatusOK)
                {
                    // The whole response is HTML-decoded before parsing. The first Name under
                    // GetSiteName becomes the site name; if none exists, the null dereference is
                    // caught and the name stays as before.
                    strresponse = WebUtility.HtmlDecode(strresponse);
                    XDocument xdoc = XDocument.Parse(strresponse);
                    _SiteName = (from p in xdoc.Descendants("GetSiteName").Descendants("Name") select p).FirstOrDefault().Value.ToString();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        internal void GetDolAdviceConfigInfo()
        {
            try
            {
                string strresponse = Instance.SendFile(Instance.GetRequestxml(Constants.DolAdviceConfigInfo).InnerXml);
                if (Instance.IsResponseStatusOK)
                {
                    // The configuration value holds two elements as text, and splitting on "><"
                    // separates them. Example:
                    // "<doladvice.hideDolCheckbox>true</doladvice.hideDolCheckbox><doladvice.hideDolNotes>false</doladvice.hideDolNotes>"
                    // gives "<doladvice.hideDolCheckbox>true</doladvice.hideDolCheckbox" and
                    // "doladvice.hideDolNotes>false</doladvice.hideDolNotes>".
                    string[] response = (XDocument.Parse(strresponse).Descendants("GetConfiguration").FirstOrDefault().Value).Split(new[] { "><" }, StringSplitOptions.RemoveEmptyEntries);
                    // Any count other than two leaves both flags unchanged. The checkbox element
                    // must come first.
                    if (response.Length == 2)
                    {
                        // Stripping the opening tag and then the closing fragment leaves "true" in
                        // the example.
                        response[0] = response[0].Replace("<doladvice.hideDolCheckbox>", "");
                        response[0] = response[0].Replace("</doladvice.hideDolCheckbox", "");
                        _HideAdvicechkbox = Converter.ToBool(response[0]);
                        LogMessage("HideAdvicechkbox " + _HideAdvicechkbox.ToString());
                        // This Replace also removes the name inside the closing tag, so the
                        // example becomes "false</". The later Replace of "</" strips that rest,
                        // and the Replace between them no longer finds a match.
                        response[1] = response[1].Replace("doladvice.hideDolNotes>", "");
                        response[1] = response[1].Replace("</doladvice.hideDolNotes>", "");
                        response[1] = response[1].Replace("</", "");
                        _HideDolNotes = Converter.ToBool(response[1]);
                        LogMessage("HideDolNotes " + _HideDolNotes.ToString());

                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        internal void CheckDolLicense()
        {
            try
            {
                // The literal item value goes into the template's {0} placeholder.
                string licenseItem = "67";
                string strreq = string.Format(Instance.GetRequestxml(Constants.DolAdviceLicense).InnerXml, licenseItem);
                string strresponse = Instance.SendFile(strreq);
                if (Instance.IsResponseStatusOK)
                {
                    XDocument xdResp = XDocument.Parse(strresponse);
                    if (xdResp.Descendants("search").Any())
                    {
                        // The total attribute of the first search element gives the match count,
                        // and any count above zero sets the flag. A response without a search
                        // element leaves the flag unchanged.
                        int cnt = Convert.ToInt32(xdResp.Descendants("search").FirstOrDefault().Attribute("total").Value);
                        _HasDolLicense = cnt > 0 ? true : false;
                        LogMessage("HasDolLicense " + _HasDolLicense.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        private void ShowAlertCheckbox()
        {
            try
            {
                // The template is stripped of every element under its first SendAlertMessage
                // element, so the request calls the method with no parameters and the reply shows
                // whether the server knows it.
                XDocument xdoc = XDocument.Parse(Instance.GetRequestxml(Constants.SendAlertMessage).InnerXml);
                xdoc.Descendants("SendAlertMessage").First().Descendants().Remove();

                string strreq = xdoc.ToString();
                // The reply is parsed directly without ValidateResponse's result being checked, so
                // error replies are inspected here.
                string strresponse = instance.SendFile(strreq);
                xdoc = XDocument.Parse(strresponse);
                if (xdoc.Descendants("SendAlertMessage").Any())
                {
                    // The checkbox is hidden only when the first error has code 7001 and its text
                    // contains "Method  is not found", with two spaces, compared
                    // case-insensitively. Any other error shows it. A reply with no error element
                    // makes the dereference throw, so the flag keeps its previous value.
                    if (Convert.ToInt32(xdoc.Descendants("error").FirstOrDefault().Attribute("code").Value) == 7001 && xdoc.Descendants("error").FirstOrDefault().Value.IndexOf("Method  is not found", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        _ShowAlertChkbox = false;
                    }
                    else
                    {
                        _ShowAlertChkbox = true;
                    }

                    LogMessage("_ShowAlertChkbox " + _ShowAlertChkbox.ToString());
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }
    }
}
