using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
 
namespace Tortaza.SmartOffice.Client.SmartExportPro.Constants
{
    #region --------Application GLOBAL Constants -> Globals--------
    /// <summary>
    /// This class is use to define all Application level Global
    /// constants values,SmartOffice Application  Id and versions.
    /// </summary>
    class Globals
    {
        public Globals()
        {
        }
        internal static readonly string APP_NAME = "SmartExportPro";
        /// <summary>
        /// Extension given to exported workbooks that are bound to SmartOffice. The soelb extension
        /// below is handled separately.
        /// </summary>
        internal static readonly string APP_EXTN = "soxls";
        internal static readonly string APP_EXTN_ELB = "soelb";

        /// <summary>
        /// Application id sent to the server to identify this add-in. SORC_APPID currently carries
        /// the same value.
        /// </summary>
        internal static readonly int APP_ID = 113;

        internal static readonly int SORC_APPID = 113;

        /// <summary>
        /// Relative path with a backslash separator. It is joined under a base folder to form the
        /// application root, and Logs and TempFolder sit beneath it.
        /// </summary>
        internal static readonly string DIR_ROOT_NAME = @"Tortaza Inc\" + APP_NAME;
        internal static readonly string DIR_LOG_NAME = "Logs";
        /// <summary>
        /// Gives "SmartExportPro.log" and follows APP_NAME if that changes.
        /// </summary>
        internal static readonly string LOGFILE_NAME = APP_NAME + ".log";
        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        internal static readonly string DOCUMENTS_FOR_SMARTOFFICE = "Documents for SmartOffice";
        
        //*** SI ERROR RESPONSE CODES AND DESCRIPTION
        internal static readonly string SIERROR_TXT_SERVICE_UNAVAILABLE = "503 Service Temporarily Unavailable";
        /// <summary>
        /// Numeric form of the text above. Error checks may match on either the code or the text,
        /// so keep the two consistent.
        /// </summary>
        internal static readonly int SIERROR_CODE_SERVICE_UNAVAILABLE = 503;

        /// <summary>
        /// Service error code that marks a failed login, as opposed to an unavailable service.
        /// </summary>
        internal static readonly int SIERROR_CODE_LOGINFAILED = 2002;

        /// <summary>
        /// These texts are matched against exception messages from web requests, so they must stay
        /// exactly as written, including the parentheses.
        /// </summary>
        internal static readonly string SERVERERROR_TXT_UNAUTHORIZED = "(401) Unauthorized";
        internal static readonly string SERVERERROR_TXT_SERVER_UNAVAILABLE = "(503) Server Unavailable.";

        /// <summary>
        /// Element and attribute names looked for in response XML. The match is case-sensitive, so
        /// "error" and "ErrorCode" are different keys.
        /// </summary>
        internal static readonly string TXT_ERROR = "error";
        internal static readonly string TXT_CODE = "code";
        internal static readonly string TXT_ERRORCODE = "ErrorCode";
        internal static readonly string TXT_ERRORDESCRIPTION = "ErrorDescription";

        /// <summary>
        /// Status fields carry a leading underscore, which must be kept.
        /// </summary>
        internal static readonly string TXT_STATUS = "_status";
        internal static readonly string TXT_SYSTIME = "_systime";
        internal static readonly string TXT_ERROR_STATUS = "_ErrorStatus";
        internal static readonly string TXT_ERROR_VAL = "_ErrorVal";
        /// <summary>
        /// Holds the same lookup id as LookupSearch.Keywords; if one value changes, the other must
        /// change with it or keyword lookups will disagree.
        /// </summary>
        internal static readonly string Lookup_Keywords = "353";

    }
    #endregion --------Application GLOBAL Constants -> Globals--------


    #region --------Request and Response GLOBAL Constants -> SIRequestResponseIds--------
    /// <summary>
    /// This Class contains all the Request Response Constant ids.
    /// </summary>
    class SIRequestResponseIds
    {
        public SIRequestResponseIds()
        {
        }
        //-----------CONTACTS-------------------

        internal static readonly string CONTACT_ADDRESS_SEARCH = "CONTACT_ADDRESS_SEARCH";
        /// <summary>
        /// This Request id is used for relation search.
        /// </summary>
        public static readonly string RELATION_SEARCH = "RELATION_SEARCH";
        /// <summary>
        /// This Request id is used for interested party search.
        /// </summary>
        public static readonly string INTERESTPARTY_SEARCH = "INTERESTPARTY_SEARCH";
        /// <summary>
        /// This Request id is used for office country search.
        /// </summary>
        public static readonly string OFFICE_COUNTRY_SEARCH = "OFFICE_COUNTRY_SEARCH";
       #region Image and LOOKUP

        //-----------IMAGE-------------------
        /// <summary>
        /// This Request id is used for Image Search Request
        /// </summary>
        public static readonly string ImageSearch = "IMAGE_SEARCH";

        /// <summary>
        /// This Request id is used for  LOOKUP Search Request.
        /// </summary>
        public static readonly string LookupSearch = "LOOKUP_SEARCH";

        //-----------IMAGE INSERT-------------------
        /// <summary>
        /// This Request id is used for Creating new Image.
        /// </summary>
        public static readonly string ImageInsert = "IMAGE_INSERT";
        #endregion
       #region UserRoleRequests

        //-----------USERROLE-------------------
        /// <summary>
        /// This Request id is used for checking the user role.
        /// </summary>
        public static readonly string UserRoleCheck = "USERROLE_CHECK";        
        #endregion

       #region TemplateRequests

        //-----------TEMPLATE SEARCH-------------------
        /// <summary>
        /// This Request id is used for Template Search
        /// </summary>
        public static readonly string TemplateSearch = "TEMPLATE_SEARCH";
        /// <summary>
        /// This Request id is used for Check TemplateModifiedOn
        /// </summary>
        public static readonly string TemplateSearchModified = "TEMPLATE_SEARCH_MODIFIEDON";
        #endregion

        internal static readonly string SEARCH_REPORT = "SEARCH_REPORT";
        internal static readonly string GET_REPORT_DATA = "GET_REPORT_DATA";
        internal static readonly string GET_FILTER_DETAILS = "GET_FILTER_DETAILS";
        internal static readonly string GET_IMAGE_DATA = "GET_IMAGE_DATA";

        #region Add-in specific Requests and Response
        /// <summary>
        /// Same text as LookupSearch in this class. Both fields send the same request id, so
        /// changing one and not the other splits the requests.
        /// </summary>
        internal static readonly string LOOKUP_SEARCH = "LOOKUP_SEARCH";

        //For Image Add-in type
        internal static readonly string IMAGE_INSERT = "IMAGE_INSERT";

        //For SmartExport Add-in type
        internal static readonly string SSEXPORT_SEARCH = "SSEXPORT_SEARCH";
        internal static readonly string DELETE_SSEXPORT = "DELETE_SSEXPORT";
        #endregion
    }
    #endregion --------Request and Response GLOBAL Constants -> SIRequestResponseIds--------

    #region--------Xml GLOBAL Constants -> XMLTags--------
    /// <summary>
    /// This class provides the constant value for xml tags.
    /// </summary>

    class XMLTags
    {
        public XMLTags()
        {

        }

        // Image Tags
        public static readonly string URL = "URL";
        public static readonly string MimeType = "MimeType";
        public static readonly string ImageData = "ImageData";
        public static readonly string Description = "Description";
    }
    #endregion--------Xml GLOBAL Constants -> XMLTags--------

    #region--------Report GLOBAL Constants -> Report--------
    /// <summary>
    /// This class provides the constant values used for reports.
    /// </summary>

    class Report
    {
        public Report()
        {
        }
        internal static readonly string RTOPTION = "RTOption";
        internal static readonly string FILTERDATA = "FilterData";
        /// <summary>
        /// A const rather than a static readonly field, so its value is compiled into every caller.
        /// Callers must be rebuilt if it changes.
        /// </summary>
        internal const string DATASHEET_NAME = "data";
    }

    #endregion--------Report GLOBAL Constants -> Report--------

    #region--------Module GLOBAL Constants -> Module--------
    class Module
    {
        public Module()
        {

        }
        /// <summary>
        /// Module names used as upload keywords and template selectors. They must match the
        /// server's spelling exactly.
        /// </summary>
        public static readonly string MODULE_CONTACT = "Contact";
        public static readonly string MODULE_POLICY = "Policy";
        public static readonly string MODULE_AGENT = "Agent";
        public static readonly string MODULE_NEWBUS = "Newbus";
    }
    #endregion--------Module GLOBAL Constants -> Module--------

    #region--------LookupSearch GLOBAL Constants -> LookupSearch--------
    class LookupSearch
    {
        public LookupSearch()
        {
        }

        public static readonly string xpathLookupId = "get/lookup/@id";
        /// <summary>
        /// Lookup id sent in a LOOKUP_SEARCH request for address types. The server defines it, so
        /// it is kept as a string and matched by exact text.
        /// </summary>
        public static readonly string AddressType = "16";
        public static readonly string Keywords = "353";

    }
    #endregion--------LookupSearch GLOBAL Constants -> LookupSearch--------

    #region--------SSInfoIds GLOBAL Constants -> SSInfoIds--------
    // This class is used to represent ID for Address and Interested Parties
    class SSInfoIds
    {
        public SSInfoIds()
        {
        }

        /// <summary>
        /// Keys that distinguish address data from interested-party data, matching the text of the
        /// SS_ADDRESS resource and the interested-party dialog.
        /// </summary>
        public static readonly string Address = "Address";
        public static readonly string InterestedParties = "InterestedParties";

    }
    #endregion--------SSInfoIds GLOBAL Constants -> SSInfoIds--------
}
