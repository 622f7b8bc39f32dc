/*
 * Application-wide constants: request and search identifiers, setting and registry key names,
 * folder and file names, date and currency formats, enums of numeric codes, and format templates
 * for XML fragments and command lines. Every member is static. The Hashtable, the XmlDocument, the
 * two SmartPad type dictionaries, the AdapterTypes list and the non-readonly strings are
 * process-wide state that any caller can change and every other caller then sees. Templates
 * containing {n} placeholders are filled with string.Format, so each needs at least as many
 * arguments as its highest index plus one.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Net.NetworkInformation;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The constructor does nothing and all members are static, so instances carry no state; inside
    /// this class the field names InsertSmartPad, UpdateSmartPad and InsertMessage hide the classes
    /// of the same name, which must be reached by qualifying them with the namespace.
    /// </summary>
    internal class Constants
    {
        #region Constants CLASS
        /// <summary>
        /// An untyped Hashtable shared by the whole process and empty at start; keys and values are
        /// object, so readers must cast, and Hashtable supports many concurrent readers with one
        /// writer but not several writers at once.
        /// </summary>
        internal static Hashtable ht_username = new Hashtable();
        public Constants()
        {
        }
        /// <summary>
        /// Starts as an empty document with no root element, so reading it before something loads
        /// it finds no nodes.
        /// </summary>
        internal static XmlDocument HeaderTextDoc = new XmlDocument();
        /// <summary>
        /// Both dictionaries start empty and are shared by all callers; Add throws on a key already
        /// present while the indexer replaces the value, and string keys compare case-sensitively
        /// by default.
        /// </summary>
        internal static Dictionary<string, string> SmartPadTypes = new Dictionary<string, string>();
        /// <summary>
        /// Each key maps to a list, so under a new key a caller must create and store the list
        /// before adding entries to it.
        /// </summary>
        internal static Dictionary<string, List<string>> SmartPadTypesMapping = new Dictionary<string, List<string>>();
        #region Declaration
        /// <summary>
        /// Identifiers of requests and searches, used as text; INSERT_CONTACT, UPDATE_SMARTPAD and
        /// INSERT_ACTIVITY are the same text as ids inside SIRequestXMLIds paths, while
        /// InsertMessage here differs from the INSERT_MESSAGE id used there.
        /// </summary>
        internal static readonly string SmartpadSearch = "SMARTPAD_LIST";
        internal static readonly string GetContactidforEmail_BusContact = "ContactIDfromEmail_BusContact";
        internal static readonly string GetContactidforEmail_NormalContact = "ContactIDfromEmail_NormalContact";
        internal static readonly string GetContactidforEmail = "ContactIDfromEmail";
        internal static readonly string PendingCaseList = "PendingCaseList";
        internal static readonly string DocumentList = "DocumentList";
        internal static readonly string ContactBenefit = "ContactBenefit";
        internal static readonly string DeleteRecord = "DELETERECORD";
        internal static readonly string InsertSmartPad = "INSERT_SMARTPAD";
        internal static readonly string UpdateSmartPad = "UPDATE_SMARTPAD";
        internal static readonly string GetLookupvalues = "GetLookupvalues";
        internal static readonly string CalendarActivities = "CalendarActivities";
        internal static readonly string APPUSER_SEARCH = "APPUSER_SEARCH";
        internal static readonly string Account = "Account";
        internal static readonly string Oppotunity = "Oppotunity";
        
        internal static readonly string OpportunityProcess = "OpportunityProcess";
        internal static readonly string ActivityLog = "ActivityLog";
        internal static readonly string UpdateActStatus = "UpdateActStatus";
        internal static readonly string InsertContact = "INSERT_CONTACT";
        internal static readonly string PolicyIDList = "PolicyIDList";
        internal static readonly string ProtectCommHistory = "GetProtectCommHistory";
        internal static readonly string Insert_Activity = "INSERT_ACTIVITY";
        internal static readonly string GetDefaultReminderTime = "GetDefaultReminderTime";
        internal static readonly string SEARCHCONTACTS = "SEARCHCONTACTS";
        internal static readonly string AgentHierarchy = "AgentHierarchy";
        internal static readonly string AgentLicense = "AgentLicense";
        internal static readonly string AgentContract = "AgentContract";
        internal static readonly string PolicyList_Advisor = "PolicyList_Advisor";
        internal static readonly string AdvisorProdData = "AdvisorProdData";
        internal static readonly string LobList = "LobList";
        internal static readonly string ValidateContactBenefit = "ValidateContactBenefit";
        internal static readonly string ActivityFromGuid = "ActivityFromGuid";
        internal static readonly string ActivityNotes = "ActivityNotes";
        internal static readonly string ActivityHistory = "ActivityHistory";
        internal static readonly string Insert_ActivityNote = "INSERT_ACTIVITYNOTE";
        internal static readonly string UserList = "UserList";
        internal static readonly string InsertMessage = "InsertMessage";
        internal static readonly string LetterContact = "LetterContact";
        internal static readonly string Position = "Position";
        internal static readonly string InterestPartySearch = "InterestPartySearch";
        internal static readonly string ContactRMA = "RMACONTACT";
        internal static readonly string Presales = "ProposalTracking";
        /// <summary>
        /// These setting names are not readonly, unlike the request identifiers above, so any code
        /// can reassign one and every later lookup uses the new name.
        /// </summary>
        public static string key_ShowRegioninEmailPreview = "ShowRegioninEmailPreview";
        public static string key_ShowFloatingPane = "ShowFloatingPane";

        public static string key_ShowRegioninEmailDetailView = "ShowRegioninEmailDetailView";
        public static string key_ShowRegioninContactPreview = "ShowRegioninContactPreview";
        public static string key_ShowRegioninCalendarPreview = "ShowRegioninCalendarPreview";
        internal static string key_ActivityPrevDays = "ActivityPrevDays";
        internal static string key_ActivityNextDays = "ActivityNextDays";
        internal static string key_SmartpadPrevDays = "SmartpadPrevDays";
        internal static string key_LettersDocumentsPrevDays = "LettersDocumentsPrevDays";
        internal static string key_SearchByDateRange = "SearchByDateRange";
        /// <summary>
        /// Verbatim strings, so each backslash is a literal path separator; no registry hive is
        /// part of the path, so the code that opens the key chooses it.
        /// </summary>
        internal static readonly string RegPath_SOASetupUrl = @"Software\Tortaza Inc\ApplicationUrls";
        internal static readonly string RegPath_SORunOnceNode = @"Software\Tortaza Inc\SmartOffice\Runonce";
        internal static readonly string RegKey_SOASetupUrl = "soa_setup_url";
        internal static readonly string RegPath_ShowOpportunites = @"Software\Tortaza Inc\ClickOnce Deployment";
        internal static readonly string RegKey_ShowOpportunites = "show_opportunities";
        /// <summary>
        /// Holds only a path: a scheme and host must be put before it, and since it ends with
        /// /list/, whatever is appended lands in that last segment.
        /// </summary>
        internal static readonly string OpportunityUrl = "/soanywhere/pages/dashboard/Opportunities_dyn.jsp#!/list/";
        /// <summary>
        /// Text labels for lines of business; the PolicyType enum below holds numeric codes under
        /// similar but not identical names (HomeOwner here, Homeowner there), and a case-sensitive
        /// match between the two fails.
        /// </summary>
        internal static readonly string LTC = "LTC";
        internal static readonly string Life = "Life";
        internal static readonly string Annuity = "Annuity";
        internal static readonly string Disability = "DI";
        internal static readonly string Auto = "Auto";
        internal static readonly string HomeOwner = "HomeOwner";
        internal static readonly string InsertActHistory = "InsertActHistory";
        internal static readonly string UpdateActivity_OutCome = "UpdateActivity_OutCome";
        internal static readonly string ContactPersonalInfo = "ContactPersonalInfo";
        internal static readonly string KeyRelSearch = "Relation";
        internal static readonly string KeyRelSearch_Business = "Relation_Business";
        internal static readonly string ActivityOpportunity = "ActivityOpportunity";
        internal static readonly string OpportunityStages = "OpportunityStages";
        internal static readonly string UpdateOpportunity = "UpdateOpportunity";
        internal static readonly string InsertKeyRelation = "InsertKeyRelation";
        internal static readonly string CalendarRMA = "CalendarRMA";
        internal static readonly string UpdateActivityContact = "UPDATE_ACTIVITYCONTACT";
        internal static readonly string DeleteParticipant = "DELETE_PARTICIPANT";
        internal static readonly string POLICY_REQUIREMENTS = "Policy_Requirements";
        internal static readonly string GetActivityParticipants = "GetActivityParticipants";
        internal static readonly string GetValidRelations = "GetValidRelations";
        internal static readonly string InsertBusinessRelation = "InsertBusinessRelation";
        internal static readonly string GetAdapterDetails = "GetAdapterDetails";
        internal static readonly string GetAdapterTransfDetails = "GetAdapterTransfDetails";
        internal static readonly string SearchSet = "SearchSet";
        internal static readonly string SearchSetMember = "SearchSetMember";
        internal static readonly string GetSiteName = "GetSiteName";
        internal static readonly string LETTERSEARCHALL = "LETTER_SEARCH_ALL";
        internal static readonly string GroupPolicyDetails = "GroupPolicyDetails";
        internal static readonly string GetGroupPolicyList = "GetGroupPolicyList";
        internal static readonly string GroupPolicyDetails_Business = "GroupPolicyDetails_Business";
        internal static readonly string GroupPolicyDetails_Advisor = "GroupPolicyDetails_Advisor";
        internal static readonly string GRPPOLICYRENEWALDATE = "GRPPOLICYRENEWALDATE";
        internal static readonly string EZMAIL_SEARCH = "EZMAIL_SEARCH";
        internal static readonly string DolAdvice_Search = "DOLADVICE_SEARCH";
        internal static readonly string DolAdviceLink_Insert = "INSERT_DOLADVICELINK";
        internal static readonly string DolAdviceConfigInfo = "DOLADVICECONFIGINFO";
        internal static readonly string DolAdviceLicense = "DOLADVICELICENSE";
        internal static readonly string SELECTEDADVICES = "SELECTEDADVICES";
        internal static readonly string SOANYWHERECONFIGINFO = "SOANYWHERECONFIGINFO";
        internal static readonly string SendAlertMessage = "SendAlertMessage";
        internal static readonly int SORCAPP_ID = 110;
        internal static readonly string AppName = "SmartClient OLPlugin";
        /// <summary>
        /// System.Environment.NewLine
        /// </summary>
        internal static readonly string NEW_LINE = System.Environment.NewLine;
        internal static readonly string TAB = "\t";
        /// <summary>
        ///  "Tortaza Inc\\SmartClientOLPlugin";
        /// </summary>
        internal static readonly string DIR_ROOT_NAME = @"Tortaza Inc\SmartClientOLPlugin";
        /// <summary>
        /// Logs
        /// </summary>
        internal static readonly string DIR_LOG_NAME = "Logs";
        /// <summary>
        /// SmartClientOLPlugin.log
        /// </summary>
        internal static readonly string DIR_LOG_FILENAME = "SmartClientOLPlugin.log";
        /// <summary>
        /// "TempFolder";
        /// </summary>
        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        /// <summary>
        /// "cache";
        /// </summary>
        internal static readonly string DIR_CACHE_NAME = "cache";
        /// <summary>
        /// SmartPostParam
        /// </summary>
        internal static readonly string PARAM_FILE_NAME = "SmartPostParam";
        /// <summary>
        /// Name of the Outlook user property that tells SmartPost from where the item is invoked from.
        /// </summary>
        internal static readonly string USERPROP_INVOKEFROM = "InvokeFrom";

        /// <summary>
        /// Name of the Outlook user property value String that tells SmartPost is invoked from Outlook.
        /// </summary>
        internal static readonly string USERPROP_INVOKEFROMVALUE = "OLP";

        /// <summary>
        /// Name of the Outlook user property that tells you which contact linked to the Contact item.
        /// </summary>
        internal static readonly string USERPROP_LINKEDCONTACT = "LinkedContact";

        /// <summary>
        /// This property is for other SmartOffice applications to give a list of all the Sender and Recipient email IDs they want to link the email to. Not to be visible to the Client. 
        /// </summary>
        internal static readonly string USERPROP_PARTICIPANTLIST = "ParticipantList";

        /// <summary>
        /// "Tortaza Inc"
        /// </summary>
        internal static readonly string Company_Name = "Tortaza Inc";

        /// <summary>
        /// "Profiles.xml";
        /// </summary>
        internal static readonly string SyncProfileFileName = "Profiles.xml";

        /// <summary>
        /// "SmartOffice Sync";
        /// </summary>
        internal static readonly string SyncApp_Name = "SmartOffice Sync";
        /// <summary>
        /// A path from a response root that selects the UniqueID of every Policy under every
        /// InterestParty of the search element, so SelectNodes on it can return several ids or
        /// none.
        /// </summary>
        internal static readonly string POLICY_IDXPATH = "response/search/InterestParty/Policy/UniqueID";

        /// <summary>
        /// Explicit, non-contiguous codes; a cast gives the number directly, e.g.
        /// (int)OutComes.CONTACTMADE is 700, and the gaps mean the values cannot be walked by
        /// incrementing.
        /// </summary>
        internal enum OutComes
        {
            FACTFINDER = 300,
            CASEOPENED = 350,
            CASECLOSED = 400,
            CLOSINGINTERVIEW = 450,
            REJECT = 610,
            INACTIVE = 620,
            CONTACTMADE = 700,
            CONTACTNOTMADE = 710,
            SCHEDULE_NEW_APPOINTMENT_ACTIVITY = 1041,
            SCHEDULE_NEW_CALL_ACTIVITY = 1042,
            SALEMADE = 1049,
            SALELOST = 1050,
            SCHEDULE_NEW_TODO_ACTIVITY = 1054,
            RESCHEDULE_ACTIVITY = 1055,
            RESCHEDULE_FOR_TOMORROW = 1056,
            RESCHEDULE_FOR_LATER_DATE = 1058
        }

        /// <summary>
        /// Custom numeric format: $ is literal, the comma between digit placeholders turns on
        /// grouping and .00 fixes two decimals, so 1234.5 formats as $1,234.50 under an en-US
        /// culture; group and decimal marks follow the formatting culture, and the field is not
        /// readonly.
        /// </summary>
        internal static string DefaultCurrencyFormat = "$0,0.00";
        /// <summary>
        /// In a custom date pattern the slash stands for the culture's date separator, so the
        /// output can use a different character than a slash.
        /// </summary>
        internal static readonly string ShortDateFormat = "MM/dd/yyyy";
        /// <summary>
        /// A composite format for string.Format, not a bare pattern for DateTime.ToString;
        /// string.Format(ShortDBDateformat, value) gives a four-digit year, two-digit month and
        /// two-digit day joined by hyphens.
        /// </summary>
        internal static readonly string ShortDBDateformat = "{0:yyyy-MM-dd}";
        /// <summary>
        /// hh is the 12-hour clock with tt for AM or PM, so 14:05 shows as 02:05 PM under en-US;
        /// UTCDBDateFormat uses HH, the 24-hour clock, and gives 14:05:00 for the same time.
        /// </summary>
        internal static readonly string LongDateFormat = "MM/dd/yyyy hh:mm tt";
        internal static readonly string UTCDBDateFormat = "yyyy-MM-dd HH:mm:ss";
        internal static string HelpURL = "http://help-prod.example/sodi/help/en/";
        internal static string SettingsRegPath = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";
        /// <summary>
        /// Quick Sync Export File Name
        /// </summary>
        internal static readonly string QuickSyncExportFile = "QuickSyncExport";

        #region Application wide Types
        /// <summary>
        /// Enumeration Values for Policy Stage
        /// </summary>
        internal enum PolicyStage
        {
            /// <summary>
            /// Numbering starts at 1, so default(PolicyStage), which is 0, names no stage;
            /// PolicyType below follows the same rule.
            /// </summary>
            Proposed = 1,
            Underwriting = 2,
            Active = 3,
            Inactive = 4,
            Await_Approval = 5,
            Approved = 6,
            Issued = 7,
            Underwriting_All = 8,
            Informal_Application = 9
        }
        /// <summary>
        /// Enumeration values for Application Wide PolicyTypes
        /// </summary>
        internal enum PolicyType
        {
            Life = 1,
            DI = 2,
            Annuity = 3,
            LTC = 4,
            Medical = 5,
            Homeowner = 6,
            Auto = 7,
            Umbrella = 8,
            Other = 9
        }
        /// <summary>
        /// Codes skip 2, 3 and 5 through 8; ALL is 0, which is also the value of
        /// default(RequirementType).
        /// </summary>
        internal enum RequirementType
        {
            ALL = 0,
            UnderWritingRequirement = 1,
            POS = 4,
            GROUP = 9
        }
        #endregion
        #region Application wide Lookup Ids
        /// <summary>
        /// Each member is a numeric lookup id, listed out of numeric order, so the order of members
        /// carries no meaning.
        /// </summary>
        internal enum eLookupId
        {
            ACTIVITYTYPE = 19,
            ACTIVITYSUBTYPE = 20,
            HOLDINGTYPE = 33,
            LICENSESTATUS = 94,
            AGENTSTATUS = 97,
            SMARTPADTYPE = 140,
            STATECODE = 376,
            IMAGECATEGORY = 456,
            PRODUCTIONTREND = 1574,
            ACTIVITYOUTCOME = 64,
            USERROLE = 28,
            CONTACTTYPE = 4,
            PRIVATE = 2,
            ADDRESSOPTION = 301,
            LETTERSENTMETHOD = 2224,
            ACCOUNTTYPE = 47,
            KEYWORDSLOOKUPID = 353,
            ACTIVITYSUBJECTLOOKUPID = 2195,
            POSITIONSTATUS = 298,
            GENDER = 7,
            ACTIONSTATUS = 2201,
            PREMIUMMODE = 38,
            COVERAGESELECTION = 250,
            TAXTYPE = 251,
            LANGUAGE = 151,
            TOBACCO = 10,
            REQUIREMENTPROCESSEDBY = 390,
            PURPOSE = 370,
            /// <summary>
            /// Alias of ACTIVITYSUBJECTLOOKUPID, both 2195; because two names share one value,
            /// ToString or Enum.GetName on 2195 may return either name.
            /// </summary>
            CALENDARSUBJECT = ACTIVITYSUBJECTLOOKUPID

        }
        #endregion

        /// <summary>
        /// Activities and Tasks alias CALENDAR and TASK, so they compare equal to them, and
        /// ToString on 2 or 3 may give either name.
        /// </summary>
        internal enum eModule
        {
            NONE = 0,
            CONTACT = 1,
            CALENDAR = 2,
            TASK = 3,
            Activities = CALENDAR,
            Tasks = TASK
        }

        internal enum eLetterType
        {
            /// <summary>
            /// Starts at 1, so default(eLetterType) is 0 and names no letter type.
            /// </summary>
            LETTER = 1,
            FORM_LETTER = 2,
            ENVELOP = 3,
            LABEL = 4,
            TEMPLATE = 5,
            HEADER_FOOTER = 6
        }
        /// <summary>
        /// Consecutive values 1 to 17, not powers of two, so several completed stages cannot be
        /// held in one value by combining them with |.
        /// </summary>
        internal enum eStageCompleted
        {
            PERSONALINFO = 1,
            SMARTPAD = 2,
            ACTIVITYLOG = 3,
            DOCLIST = 4,
            LETTERLOG = 5,
            BENEFITS = 6,
            POLICY = 7,
            GRPPOLICY = 8,
            OPPURTUNITY = 9,
            ACCOUNT = 10,
            POSITION = 11,
            HIERARCHY = 12,
            LICENSE = 13,
            CONTRACTAPPNT = 14,
            PRODUCTION = 15,
            PRESALEACTIVITIES = 16,
            RELATIONS = 17


        }
        /// <summary>
        /// Module keys of the user's rights (SBDXOLinkHelper.HasUserRights).
        /// </summary>
        internal enum eSOModuleID
        {
            /// <summary>
            /// SOACTIVITY and ACTIVITIES share the value 4, so either name yields the same module
            /// key.
            /// </summary>
            SOACTIVITY = 4,
            ACTIVITIES = 4,
            CASE = 6,
            SOACTIVITY_CHAIN = 10,
            eSONOTESMODULE = 11
        }
        /// <summary>
        /// The activity's ToDo value: a calendar entry or a to-do.
        /// </summary>
        internal enum OutToDoFields
        {
            AppointmentItem = 0,
            TaskItem = 1
        }
        internal enum eSOTableIds
        {
            ACTIVITY_TABLE = 11,
            SMARTPAD_TABLE = 17

        }

        /// <summary>
        /// Table_SmartPad is a bare name, while SMARTPAD and the other prefixes below end in a
        /// slash so a child name can be appended directly: SMARTPAD + "Note" gives SmartPad/Note.
        /// </summary>
        internal static readonly string Table_SmartPad = "SmartPad";
        /// <summary>
        /// A string rather than a number, and not readonly, so it is passed along as text and any
        /// caller can change it for all others.
        /// </summary>
        internal static string PageSize = "50";

        internal static readonly string SMARTPAD = "SmartPad/";
        internal static readonly string PENDINGCASE = "PendingCase/";
        internal static readonly string DOCUMENTS = "DocumentList/";
        internal static readonly string CONTACTBENEFIT = "ContactBenefit/";
        internal static readonly string XPATH_USERLIST = "UserList/";
        #endregion
        #region Settings things
        internal static string AdapterContext_None = "None";
        internal static string AdapterContext_Contact = "Contact";
        internal static string AdapterContext_Policy = "Policy";
        internal static string AdapterContext_Investment = "Investment";
        internal static string AdapterContext_Opportunity = "Opportunity";
        internal static string AdapterContext_ProposalTracking = "ProposalTracking";
        internal static string AdapterContext_Requirement = "Requirement";
        internal static string AdapterContext_LicenseList = "LicenseList";
        internal static string AdapterContext_ContractList = "ContractList";
        internal static string AdapterContext_AppointementList = "AppointementList";

        /// <summary>
        /// Filled by the static initializer after the fields above it, so it holds their values in
        /// this order with None at index 0; reassigning an AdapterContext_ field later leaves the
        /// list unchanged, and any caller can add to or remove from the shared list.
        /// </summary>
        internal static List<string> AdapterTypes = new List<string>()
        {
            AdapterContext_None,
            AdapterContext_Contact,
            AdapterContext_Policy,
            AdapterContext_Investment,
            AdapterContext_Opportunity,
            AdapterContext_ProposalTracking,
            AdapterContext_Requirement,
            AdapterContext_LicenseList ,
            AdapterContext_ContractList,
            AdapterContext_AppointementList 
        };
        #endregion
        #region Companion applications
        /// <summary>
        /// Holds the same text as PROGID_OLDBINDER below, but the two are separate fields, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public static readonly string SmartBinder_ProgId = "SmartOffice.SmartBinder.SmartBinderConnect";
        internal static readonly string PROGID_SMARTLINK_ENGINE = "SmartOffice.SmartOfficeSync.SmartLink";
        /// <summary>
        /// Composite format with one placeholder, {0}, for the link id; the argument is inserted
        /// as-is, so it must already be XML-escaped, and any literal brace added to this template
        /// must be doubled for string.Format.
        /// </summary>
        internal static string strPostParam = "<SmartObject id=\"\" name=\"File\"><__LinkId>{0}</__LinkId><__HideContactUI>1</__HideContactUI><__AppName>SmartLink for Windows Explorer</__AppName><__LinkOnly>0</__LinkOnly><__MakeZip>1</__MakeZip><__Description></__Description><__ZipFilePath></__ZipFilePath><__LinkedDirectory>0</__LinkedDirectory><__LinkTable>1</__LinkTable><__AlwaysZip></__AlwaysZip><__Password></__Password><__UIOptions>224</__UIOptions><__InvokeFromSO>false</__InvokeFromSO><SmartObjectArray name=\"__Items\"><SmartObject id=\"\" name=\"\"><__IncludeSubDir>0</__IncludeSubDir><URL></URL></SmartObject></SmartObjectArray></SmartObject>";
        /// <summary>
        /// Placeholders are {0} LetterId, {1} ContactId, {2} ReadOnly and {3} Method; string.Format
        /// throws FormatException if fewer than four arguments are given.
        /// </summary>
        internal static string strOpenLetterLog = "<SmartObject><LetterId>{0}</LetterId><ContactId>{1}</ContactId><PolicyId></PolicyId><TemplateId></TemplateId><Type>1</Type><ModuleId></ModuleId><SSId></SSId><FileLocation></FileLocation><InvokeFromSO>False</InvokeFromSO><ReadOnly>{2}</ReadOnly><NewTemplate>False</NewTemplate><Method>{3}</Method></SmartObject>";
        /// <summary>
        /// uid and createdon are quoted with single quotes and imageids with double quotes, so a
        /// value containing its attribute's quote character ends that attribute early.
        /// </summary>
        internal static string strEmailDocument = "<sbpro uid='{0}' createdon='{1}'><processmail composetype=\"1\" emailchain=\"0\" imageids=\"{2}\"/></sbpro>";
        /// <summary>
        /// Five placeholders, {0} to {4}; the template itself holds no double quote, so its output
        /// can sit inside the quoted -param value of CLArgs_QuickSync as long as the inserted
        /// values contain none either.
        /// </summary>
        internal static readonly string Param_QuickSync = "<param><caller>{0}</caller><action>{1}</action><module>{2}</module><manualpost>{3}</manualpost><record_ids>{4}</record_ids></param>";
        /// <summary>
        /// Yields one argument string, e.g. formatting with a, b and c gives -appcall=a -client=b
        /// -param="c"; a double quote inside the third value would end the quoted parameter early.
        /// </summary>
        internal static readonly string CLArgs_QuickSync = "-appcall={0} -client={1} -param=\"{2}\"";
        /// <summary>
        /// Same first two switches as CLArgs_QuickSync, but it ends with -ui=1 instead of a -param
        /// block, so it takes only two arguments.
        /// </summary>
        internal static readonly string CLArgs_Syncsetup = "-appcall={0} -client={1} -ui=1";
        /// <summary>
        /// string.Format(Expr_GreaterorEqual, "Age", "30") gives &lt;expr prop='Age'
        /// op='ge'&gt;&lt;v&gt;30&lt;/v&gt;&lt;/expr&gt;; Expr_LessorEqual differs only in op='le',
        /// so one of each can bound a range on the same property.
        /// </summary>
        internal static string Expr_GreaterorEqual = "<expr prop='{0}' op='ge'><v>{1}</v></expr>";
        internal static string Expr_LessorEqual = "<expr prop='{0}' op='le'><v>{1}</v></expr>";
        /// <summary>
        /// Has no placeholders: it is a finished expression matching EMailPrivacy equal to 0.
        /// </summary>
        internal static string Expr_EmailPrivacy = "<expr prop=\"EMailPrivacy\" op=\"eq\"><v>0</v></expr>";
        internal static string TAG_SBDXO = "LAUNCHSBDXO";
        internal static string PROGID_OLDBINDER = "SmartOffice.SmartBinder.SmartBinderConnect";
        internal static string PROGID_BINDERPRO = "SmartOffice.SmartBinderPro";
        #endregion
        #endregion

    }
}
