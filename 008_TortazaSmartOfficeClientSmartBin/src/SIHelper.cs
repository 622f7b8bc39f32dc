using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Xml.XPath;

using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Constants = Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	/// <summary>
	/// Wrapper Class to SmartOffice Content Management Services
	/// Helper methods for bulk of the Service layer request execution and response
	/// </summary>
	sealed internal class SIHelper
	{
		#region Private Variables
		private LogWriter _logwriter = null;
		private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Constants.APP_NAME);
		private string _MAINURL = null;
        private string _LastErrorText = string.Empty;
		private string _LastErrorCode = string.Empty;
		private bool _bSOInfoLoaded = false;
        private bool _ProgressInTray = false;
        private bool _HasCol_LetterContact_Private = false;
		private bool _HasCol_Letter_UsePrintEditor = false;
        private bool _HasCol_LetterSystem_UserInput11 = false;
        private bool _StopCorrespondence = false;
        private bool _InitMergeCodes = false;

        private Hashtable _HTableResquests = null;
		private Hashtable _HTableResponses = null;
		private Hashtable _HTableLookUps = null;
		private Hashtable _HTableMergeCodeList = null;
		private Hashtable _HTableFieldCodeList = null;
		private string _SOVersion = string.Empty;
        private bool _ClientEmailSignature = false;
		private bool _EmailUsingClient = false;

		private List<string> _UpdatedLetters = new List<string>();
		#endregion

		#region Public Variables and Properties
		/// <summary>
		/// This is a single shared instance created on first use of the type. The fields are not
		/// locked, so concurrent callers share the caches and the last-error state.
		/// </summary>
		static readonly SIHelper instance = new SIHelper();
		#region Instance returns instance of the SIHelper
		/// <summary>
		/// method to get instance of the class
		/// </summary>
		public static SIHelper Instance
		{
			get
			{
				return instance;
			}
		}
		#endregion	Instance returns instance of the SIHelper

		#region IsServerActive
		/// <summary>
		/// method to check if server is active
		/// </summary>
		public bool IsServerActive
		{
			get
			{
				return CheckSession();
			}
		}
		#endregion	IsServerActive
		
		#region IsSOInfoLoaded
		/// <summary>
		/// method to get 
		/// </summary>
		public bool IsSOInfoLoaded
		{
			get
			{
				return _bSOInfoLoaded;
			}
		}
		#endregion	IsSOInfoLoaded
		
		#region SOOfficeId
		/// <summary>
		/// method to get SOOfficeId
		/// </summary>
		public string SOOfficeId
		{
			get
			{
				// Each read performs a full session check and three catalog requests before
				// returning the id.
				LoadSmartOfficeInfo();
				return _SBDXOLinkHelper.GetOfficeID();
			}
		}
		#endregion	SOOfficeId
		
		#region SOOfficeIdTxt
		/// <summary>
		/// method to get SOOfficeIdTxt
		/// </summary>
		public string SOOfficeIdTxt
		{
			get
			{
				return _SBDXOLinkHelper.GetOfficeIDStr();
			}
		}
		#endregion	SOOfficeIdTxt
		
		#region SOUserId
		/// <summary>
		/// method to get SOUserId
		/// </summary>
		public string SOUserId
		{
			get
			{
				return _SBDXOLinkHelper.GetUserID();
			}
		}
		#endregion	SOUserId
		
		#region SOUserIdTxt
		/// <summary>
		/// method to get SOUserIdTxt
		/// </summary>
		public string SOUserIdTxt
		{
			get
			{
				return _SBDXOLinkHelper.GetUserIDStr();
			}
		}
		#endregion	SOUserIdTxt
		
		#region SOUserName
		/// <summary>
		/// method to get SOUserName
		/// </summary>
		public string SOUserName
		{
			get
			{
				return _SBDXOLinkHelper.GetUserName();
			}
		}
		#endregion	SOUserName
		
		#region SOURL
		/// <summary>
		/// method to get SOURL
		/// </summary>
		public string SOURL
		{
			get
			{
				return _SBDXOLinkHelper.GetSOURL();
			}
		}
		#endregion	SOURL

		#region SOUserProfileIdTxt
		/// <summary>
		/// method to get SOUserProfileIdTxt
		/// </summary>
		public string SOUserProfileIdTxt
		{
			get
			{
				// This builds the profile id "UserProfile.<officeId>.<userId>". For example,
				// office 7 and user 42 give "UserProfile.7.42".
				return "UserProfile." + _SBDXOLinkHelper.GetOfficeID() + "." + _SBDXOLinkHelper.GetUserID() ;
			}
		}
		#endregion	SOUserProfileIdTxt
        
        #region ProgressInTray
		/// <summary>
		/// method to determine whether the application should be the tray item or the Splash page
		/// </summary>
        public bool ProgressInTray
        {
            get
            {
                return _ProgressInTray;
            }
            set
            {
                _ProgressInTray = value;
            }
        }
        #endregion ProgressInTray
		
		// CatalogueLetter - <Fld n="Private"> - Available in Properties browser
		#region HasCol_LetterContactPrivate
		/// <summary>
		/// method to check if current LetterContact Catalog containes Private column
		/// </summary>
		public bool HasCol_LetterContactPrivate
		{
			get
			{
				return _HasCol_LetterContact_Private;
			}
		}
		#endregion	HasCol_LetterContactPrivate

		// Catalogue Letter - <Fld n="UsePrintEditor"> - Available in Properties browser
		#region HasCol_Letter_UsePrintEditor
		/// <summary>
		/// method to check if current Letter Catalog containes UsePrintEditor column
		/// </summary>
		public bool HasCol_Letter_UsePrintEditor
		{
			get
			{
				return _HasCol_Letter_UsePrintEditor;
			}
		}
        #endregion HasCol_Letter_UsePrintEditor

        // Catalogue LetterSystem - <Fld n="UserInput11"> - Available in Properties browser
		#region HasCol_LetterSystem_UserInput11
		/// <summary>
		/// method to check if current LetterSystem Catalog containes UserLnput11 column
		/// </summary>
		public bool HasCol_LetterSystem_UserInput11
		{
			get
			{
				return _HasCol_LetterSystem_UserInput11;
			}
		}
		#endregion	HasCol_LetterSystem_UserInput11
		/// <summary>
		/// Updated Letter list maintained in the helper so that multiple times each letter will not be processed by Thread
		/// </summary>
		internal List<string> UpdatedLetterIDs
		{
			get
			{
				return _UpdatedLetters;
			}
		}

        #region StopCorrespondence
		/// <summary>
		/// method to check if correspondence api call should be stopped and proceed with the registry call
		/// </summary>
        public bool StopCorrespondence
        {
            get { return _StopCorrespondence; }
            set { _StopCorrespondence = value; }
        }
		#endregion StopCorrespondence
		
		#region SOVersion
		public string SOVersion
		{
			get
			{
				return GetSOVersion();
			}
		}
		#endregion SOVersion
        #region ClientEmailSignature

        public bool ClientEmailSignature
        {
            get
            {
                return _ClientEmailSignature;
            }
        }
        #endregion ClientEmailSignature

		#region EmailUsingClient
		public bool EmailUsingClient
		{
			get
			{
				return _EmailUsingClient;
			}
			set
			{
				_EmailUsingClient = value;
			}
		}
		#endregion EmailUsingClient

		#region MergeCodeList
		public Hashtable MergeCodeList
		{
			get
			{
				return _HTableMergeCodeList;
			}
		}
		#endregion MergeCodeList
		#region FieldCodeList
		public Hashtable FieldCodeList
		{
			get
			{
				return _HTableFieldCodeList;
			}
		}
		#endregion FieldCodeList
		#endregion


		#region Constructor and Destructor
		#region SIHelper();
		/// <summary>
		/// default constructor instantiations
		/// </summary>
		private SIHelper()
		{
            // Construction never throws. If a template fails to load, the failure shows up later
            // as null lookups in GetRequestXML or ParseResponse. The log writer must be created
            // first because later failures are logged through it.
            try
            {
                // SIHelper class variables initialization
                _logwriter = new LogWriter();
                _HTableResquests = new Hashtable();
                _HTableResponses = new Hashtable();
                _HTableLookUps = new Hashtable();
                _HTableMergeCodeList = new Hashtable();
                _HTableFieldCodeList = new Hashtable();
				_InitMergeCodes = false;
                // read the SI Requests and the Response templates
                ReadRequestTemplate();
                ReadResponseTemplate();
            }
            catch (Exception)
            {

            }
		}
		#endregion SIHelper();

		#region ~SIHelper();
		/// <summary>
		/// destructor implementations
		/// <remarks>ensures that any resources are cleared</remarks>
		/// </summary>
		~SIHelper()
		{
            // The finalizer flushes the log on a best-effort basis, and any error is swallowed
            // because it runs on the finalizer thread.
            try
            {
                _logwriter.Flush();
            }
            catch (Exception)
            {

            }
		}
		#endregion ~SIHelper();
		#endregion Constructor and Destructor
		
		#region Logging Methods
		#region Logging Methods LogException(Exception ex)
		/// <summary>
		/// method to write/log exception information
		/// <remarks>write method on Logging class is called which logs information to a logfile</remarks>
		/// </summary>
		/// <param name="ex", description="uses Exception object to log message into log file">the Exception object</param>
		public void LogException(Exception ex)
		{
            try
            {
                // Message and stack trace are joined with the app newline so the entry spans
                // several lines in the log.
                string errorstring = string.Format("Exception:{0}{1}{2}{3}", Constants.NEW_LINE, ex.Message, Constants.NEW_LINE, ex.StackTrace);
                LogException(errorstring);
            }
            catch (Exception ex2)
            {
                // If logging itself fails, the error falls back to the message path, which
                // swallows any further error so logging cannot throw to the caller.
                LogMessage(ex2.Message + " " + ex2.StackTrace);
            }
		}
		#endregion Logging Methods LogException(Exception ex)

		#region Logging Methods LogException(string logtext)
		/// <summary>
		/// method to write/log exception information
		/// <remarks>Flush method on Logging class is called which logs information to a logfile</remarks>
		/// </summary>
		/// <param name="logtext", description="uses string object to log message into log file">the string object</param>
		public void LogException(string logtext)
		{
            try
            {
                // The log is flushed even when the text is empty, so this call can serve as a
                // plain flush.
                if (!String.IsNullOrEmpty(logtext))
                    _logwriter.WriteToLog(logtext);
                _logwriter.Flush();
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message + " " + ex.StackTrace);
            }
		}
		#endregion Logging Methods LogException(string logtext)

		#region Logging Methods LogMessage(string logtext)
		/// <summary>
		/// method to log a message
		/// <remarks>write method on Logging class is called which logs information to a logfile</remarks>
		/// </summary>
		/// <param name="logtext", description="uses Exception object to log message into log file">the Exception object</param>
		public void LogMessage(string logtext)
		{
			LogMessage(logtext, false);
		}
		#endregion Logging Methods LogMessage(string logtext)

		#region Logging Methods LogMessage(string logtext, bool reformatXml)
		/// <summary>
		/// method to log a message
		/// <remarks>write method on Logging class is called which logs information to a logfile</remarks>
		/// </summary>
		/// <param name="logtext">logtext containing an xml message</param>
		/// <param name="reformatXml">indicated whether we want the xml message logged to be reformatted for meaningful log</param>
		public void LogMessage(string logtext, bool reformatXml)
		{
            try
            {
                _logwriter.WriteToLog(logtext, reformatXml);
            }
            catch (Exception)
            {

            }
        }
        #endregion Logging Methods LogMessage(string logtext)
        #region Logging Methods GetLogFilePath()
		/// <summary>
		/// method to get the log file path
		/// </summary>
		/// <returns>log file path</returns>
		public String GetLogFilePath()
		{
			return _logwriter.GetLogFilePath();
		}
		#endregion Logging Methods GetLogFilePath()
		#endregion Logging Methods
		
		#region SI Metadata Management Methods
		#region SI Metadata Management Methods GetSIExpr(string Prop, string value, string Op);
		/// <summary>
		/// method to format the expression string
		/// </summary>
		/// <param name="Prop">Metadata property</param>
		/// <param name="value">value of property to be applied for the expression</param>
		/// <param name="Op">operator</param>
		/// <returns>expression string</returns>
		public string GetSIExpr(string Prop, string value, string Op)
		{
			string expr = string.Empty;
			// For "isnull" the value is ignored and no <v> child is written. The value is inserted
			// as given: callers escape user text (SmartUtil.ReplaceSpeclCharsByEntityRef).
			if(Op.Equals("isnull"))
				expr = String.Format("<expr prop=\"{0}\" op=\"{1}\"></expr>", Prop, Op);
			else
				expr = String.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);

			return expr;
		}
		#endregion SI Metadata Management Methods GetSIExpr(string Prop, string value, string Op);

		#region SI Metadata Management Methods GetSIAnd();
		/// <summary>
		/// method to retrieve the metadata "AND" string
		/// </summary>
		/// <returns>metadata "AND" string</returns>
		public string GetSIAnd()
		{
			return "<and/>";
		}
		#endregion SI Metadata Management Methods GetSIAnd();

		#region SI Metadata Management Methods GetSIOr();
		/// <summary>
		/// method to retrieve the metadata "OR" string
		/// </summary>
		/// <returns>metadata "OR" string</returns>
		public string GetSIOr()
		{
			return "<or/>";
		}
		#endregion SI Metadata Management Methods GetSIOr();
		#endregion SI Metadata Management Methods

		#region Smart Office Utiltity Methods
		#region Smart Office Utiltity Methods LoadSmartOfficeInfo()
		/// <summary>
		/// method to loads if all the basic user profile information
		/// </summary>
		public bool LoadSmartOfficeInfo()
		{
            try
            {
                // The catalog flags are refreshed only while a session is active. Otherwise they
                // keep whatever values the last successful load gave them.
                _bSOInfoLoaded = _SBDXOLinkHelper.CheckSession();
                if (_bSOInfoLoaded == true)
                {
                    // Load the Catalog to know about the fields exposed for Letter
                    string CatalogResponse = _SBDXOLinkHelper.GetCatalog(SmartBinderConstants.CatalogSearch.CatalogLetter);

                    ParseLetterCatalog(ParseResponse(CatalogResponse, SmartBinderConstants.SIRequestResponseIds.CatalogLetter));

                    // Load the Catalog to know about the fields exposed for LetterContact
                    string CatalogResponse1 = _SBDXOLinkHelper.GetCatalog(SmartBinderConstants.CatalogSearch.CatalogLetterContact);

                    ParseContactLetterCatalog(ParseResponse(CatalogResponse1, SmartBinderConstants.SIRequestResponseIds.CatalogLetterContact));

                    // Unlike the other two flags, this one is assigned unconditionally, so an
                    // empty catalog response resets it to false.
                    _HasCol_LetterSystem_UserInput11 = this.IsColumnExposed(SmartBinderConstants.CatalogSearch.CatalogLetterSystem, SmartBinderConstants.LetterSystemSearch.COL_USERINPUT11);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return _bSOInfoLoaded;
		}
		#endregion Smart Office Utiltity Methods LoadSmartOfficeInfo()
		
		#region Smart Office Utiltity Methods IsResponseStatusOK
		/// <summary>
		/// methods to determine the success/failure status of last service call
		/// </summary>
		public bool IsResponseStatusOK
		{
			get
			{
				// Status counts as OK only when both the code and the text are empty.
				// LastErrorText has a public setter, so callers can force or clear a failure.
				return (String.IsNullOrEmpty(_LastErrorCode) && String.IsNullOrEmpty(_LastErrorText));
			}
		}
		#endregion Smart Office Utiltity Methods IsResponseStatusOK

		#region Smart Office Utiltity Methods GetLastErrorCode
		/// <summary>
		/// methods to get the erroe code of last service call
		/// </summary>
		public string GetLastErrorCode
		{
			get
			{
				return _LastErrorCode;
			}
		}
		#endregion Smart Office Utiltity Methods GetLastErrorCode

		#region Smart Office Utiltity Methods LastErrorText
		/// <summary>
		/// methods to get the error text of last service call
		/// </summary>
		public string LastErrorText
		{
			get
			{
				return _LastErrorText;
			}
			set
			{
				_LastErrorText = value;
			}
		}
		#endregion Smart Office Utiltity Methods LastErrorText

		#region Smart Office Utiltity Methods GetLastErrorMessage()
		/// <summary>
		/// methods to get the error text of last service call
		/// </summary>
		public string GetLastErrorMessage()
		{
				return _LastErrorText;
		}
		#endregion Smart Office Utiltity Methods GetLastErrorMessage()

		#region Smart Office Utiltity Methods ValidateResponse(string xmlresponse)
		/// <summary>
		/// methods validate Xml Response for errors and updates corresponding code and description
		/// </summary>
		/// <param name="xmlresponse">response content in xml format returned by the web service</param>
		/// <returns>true if no errors, else false</returns>
		private bool ValidateResponse(string xmlresponse)
		{
			bool bValid = true;
            try
            {
                // Both error fields are reset on every call, so IsResponseStatusOK always
                // describes only the most recent validated response.
                _LastErrorCode = string.Empty;
                _LastErrorText = string.Empty;

                // response returns service is not available, since the string is otuside the XML, returning error gracefully by comparing the text
                if (!String.IsNullOrEmpty(xmlresponse))
                {
                    string strServiceUnavailable = ResourceHelper.TXT_SERVICE_UNAVAILABLE;
                    if (!string.IsNullOrEmpty(strServiceUnavailable))
                    {
                        if (xmlresponse.Contains(strServiceUnavailable))
                        {
                            // The code 503 is set here by this method, not read from the response.
                            _LastErrorCode = "503";
                            _LastErrorText = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                            return false;
                        }
                    }
                }

                // An empty or null response reaches this point and fails to parse. The exception
                // is caught, bValid stays true and both error fields stay empty, so an empty reply
                // counts as success.
                XDocument doc = XDocument.Parse(xmlresponse);
                // Only the first error element is reported. Its text becomes the error text and
                // its code attribute, when present, becomes the error code.
                IEnumerable<XElement> ErrorElements = doc.Descendants().Elements(Constants.error);
                if (ErrorElements.Count() > 0)
                {
                    bValid = false;
                    XElement ErrorElement = ErrorElements.ElementAt(0);
                    if (ErrorElement != null)
                    {
                        _LastErrorText = ErrorElement.Value;
                        XAttribute ErrorCodeElement = ErrorElement.Attribute(Constants.code);
                        if (ErrorCodeElement != null)
                            _LastErrorCode = ErrorCodeElement.Value;

                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }


			return bValid;
		}
		#endregion Smart Office Utiltity Methods ValidateResponse(string xmlresponse)

		#region Smart Office Utiltity Methods CheckSession();
		/// <summary>
		/// method to check if there is an active SmartOffice session
		/// </summary>
		/// <returns>boolean value true if there is an active session or not</returns>
		public bool CheckSession()
		{
			return _SBDXOLinkHelper.CheckSession();
		}
		#endregion Smart Office Utiltity Methods CheckSession();

		#region Smart Office Utiltity Methods GetSOCurContactId();
		/// <summary>
		/// method to get id of the current profile in SmartOffice
		/// </summary>
		/// <returns>profile id of the open profile in SmartOffice</returns>
		public string GetSOCurContactId()
		{
			return string.Empty;
		}
		#endregion Smart Office Utiltity Methods GetSOCurContactId();

		#region Smart Office Utiltity Methods GetSOCurContextId();
		/// <summary>
		/// method to get current context(client) in SmartOffice
		/// </summary>
		/// <returns>CE, SmartOffice, SS or SDI</returns>
		public String GetSOCurContextId()
		{
			return string.Empty;
		}
		#endregion Smart Office Utiltity Methods GetSOCurContextId();

		#region Smart Office Utiltity Methods LoadMergeCode(ref Hashtable HTable, SmartObject oMergeCode)
		/// <summary>
		/// method to Load MergeCode
		/// </summary>
		private void LoadMergeCode(ref Hashtable HTable, SmartObject oMergeCode)
		{
            try
            {
                // Codes are grouped by category into one SmartObjectArray per key. The array is
                // removed and added back rather than updated in place, and the result is the same.
                string sCategory = oMergeCode.GetAttrValue(SmartBinderConstants.MCSearchAll.COL_CATEGORY);
                SmartObjectArray arrmergeCodes = null;
                if (HTable.ContainsKey(sCategory))
                {
                    arrmergeCodes = (SmartObjectArray)HTable[sCategory];
                    HTable.Remove(sCategory);
                }
                else
                    arrmergeCodes = new SmartObjectArray();


                arrmergeCodes.Add(oMergeCode);
                HTable.Add(sCategory, arrmergeCodes);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
		}
		#endregion Smart Office Utiltity Methods LoadMergeCode(ref Hashtable HTable, SmartObject oMergeCode)

		#region Smart Office Utiltity Methods LoadMergeCodes()
		/// <summary>
		/// method to Load MergeCodes And Field Codes
		/// </summary>
		public void LoadMergeCodes()
		{
            try
            {
                // After the first successful load the server is not asked again. Only the
                // registry-driven Report category is re-evaluated, so turning the setting on or
                // off takes effect on the next call.
                if (_InitMergeCodes)
                {
                    GetSetReportMergeCodes(ref _HTableMergeCodeList);
                    return;
                }

                _HTableMergeCodeList.Clear();
                _HTableFieldCodeList.Clear();

                SmartObjectArray MergeCodes = new SmartObjectArray();
                XmlNode requestnode = GetRequestXML(SmartBinderConstants.SIRequestResponseIds.MCSearchAll);
                SetNodeValue(requestnode, SmartBinderConstants.MCSearchAll.xpathLocale, SmartUtil.GetLocaleId());
                MergeCodes = ProcessRequest(requestnode, SmartBinderConstants.SIRequestResponseIds.MCSearchAll);

                // On a service error the flag stays false, so the next call retries the full load.
                // The tables were already cleared above, so they stay empty until then.
                if (IsResponseStatusOK == false)
                {
                    Util.ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(this.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // An empty result also leaves the flag unset, and the Report codes are not added
                // in this case.
                if (SmartObjectArray.IsNullOrEmpty(MergeCodes))
                    return;

                int count = MergeCodes.Count;
                for (int i = 0; i < count; i++)
                {
                    SmartObject currMergeCode = MergeCodes.GetAt(i);
                    string sType = currMergeCode.GetAttrValue(SmartBinderConstants.MCSearchAll.COL_TYPE);
                    // Only a type of exactly "field", case-sensitive, goes to the field-code
                    // table. Anything else, including an empty type, is a merge code.
                    if (!string.IsNullOrEmpty(sType) && sType.Equals("field"))
                        LoadMergeCode(ref _HTableFieldCodeList, currMergeCode);
                    else
                        LoadMergeCode(ref _HTableMergeCodeList, currMergeCode);
                }
                GetSetReportMergeCodes(ref _HTableMergeCodeList);
				_InitMergeCodes = true;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
		}
		#endregion Smart Office Utiltity Methods LoadMergeCodes()

		#region Smart Office Utiltity Methods GetSetRportMergeCodes(ref Hashtable HTable)
		/// <summary>
		/// method to find if report merge codes are enabled in regitsry and add it to MergeCodesList
		/// </summary>
		/// <param name="HTable">Merge Code Hashtable to add/remove Report Codes</param>
		private void GetSetReportMergeCodes(ref Hashtable HTable)
		{
            try
            {
                // The value is cast to string, so a registry value of any other type throws
                // InvalidCastException. That is logged and leaves the table unchanged.
                Object objValue = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Enable_SmartReportPro);
                // When enabled, four codes are appended under the "Report" category. Calling this
                // again while enabled leaves them as they are once they are present.
                if (objValue != null && Converter.ToBool((string)objValue) == true)
                {
                    if (HasReportMergeCodes(HTable))
                        return;
                    SmartObject currMergeCode = new SmartObject();
                    // Report Merge Codes

                    // Total - Report
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CODE, "TOTAL");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_NAME, "TOTAL");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HELP, "Total of all the row values for this column");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CATEGORY, "Report");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HEADER, "false");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_TYPE, "");
                    LoadMergeCode(ref HTable, currMergeCode);

                    // SubTotal 1 - Report
                    currMergeCode = new SmartObject();
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CODE, "SUBTOTAL_1");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_NAME, "SUBTOTAL_1");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HELP, "Subtotal of all the 1st item value");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CATEGORY, "Report");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HEADER, "false");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_TYPE, "");
                    LoadMergeCode(ref HTable, currMergeCode);

                    // SubTotal 2 - Report
                    currMergeCode = new SmartObject();
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CODE, "SUBTOTAL_2");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_NAME, "SUBTOTAL_2");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HELP, "Subtotal of all the 2nd item value");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CATEGORY, "Report");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HEADER, "false");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_TYPE, "");
                    LoadMergeCode(ref HTable, currMergeCode);

                    // SubTotal 3 - Report
                    currMergeCode = new SmartObject();
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CODE, "SUBTOTAL_3");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_NAME, "SUBTOTAL_3");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HELP, "Subtotal of all the 3rd item value");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_CATEGORY, "Report");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_HEADER, "false");
                    currMergeCode.SetAttrValue(SmartBinderConstants.MCSearchAll.COL_TYPE, "");
                    LoadMergeCode(ref HTable, currMergeCode);
                }
                else
                {
                    // When disabled, the whole Report category is dropped, including any
                    // server-supplied codes that carry that category.
                    if (HTable.ContainsKey("Report"))
                        HTable.Remove("Report");
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
		}
		#endregion Smart Office Utiltity Methods GetSetRportMergeCodes(ref Hashtable HTable)

		private bool HasReportMergeCodes(Hashtable HTable)
		{
			SmartObjectArray arrReport = HTable["Report"] as SmartObjectArray;
			if (arrReport == null)
				return false;
			for (int i = 0; i < arrReport.Count; i++)
			{
				if ("TOTAL".Equals(arrReport.GetAt(i).GetAttrValue(SmartBinderConstants.MCSearchAll.COL_CODE)))
					return true;
			}
			return false;
		}

		#region Smart Office Utiltity Methods OldGetUserProfile()
		/// <summary>
		/// method to get the user profile information from SmartOffice
		/// </summary>
		public SmartObject OldGetUserProfile()
		{
			SmartObject oUserProfile = null;
            try
            {
                XmlNode requestnode = GetRequestXML(SmartBinderConstants.SIRequestResponseIds.OldUserProfileSearch);
                SetNodeValue(requestnode, SmartBinderConstants.OldUserProfileSearch.xpathUserProfileId, this.SOUserProfileIdTxt);
                SmartObjectArray arrUserProfile = ProcessRequest(requestnode, SmartBinderConstants.SIRequestResponseIds.OldUserProfileSearch);
                if (!SmartObjectArray.IsNullOrEmpty(arrUserProfile))
                    oUserProfile = arrUserProfile.GetAt(0);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return oUserProfile;
		}
		#endregion Smart Office Utiltity Methods OldGetUserProfile()

		#region Smart Office Utiltity Methods GetUserProfile()
		/// <summary>
		/// method to get the user profile information from SmartOffice
		/// </summary>
		public SmartObject GetUserProfile()
		{
            SmartObject oUserProfile = null;
			try
			{
				XmlNode requestnode = GetRequestXML(SmartBinderConstants.SIRequestResponseIds.UserProfileSearch);
                // The email-signature node is appended to the existing user-profile content rather
                // than replacing it, so the template's own children are kept.
                SetNodeInnerXml(requestnode, SmartBinderConstants.UserProfileSearch.xpathUserProfile, SmartBinderConstants.UserProfileSearch.NODE_EMAIL_SIGNATURE, true);
				SetNodeValue(requestnode, SmartBinderConstants.UserProfileSearch.xpathUserProfileId, this.SOUserProfileIdTxt);
				SmartObjectArray	arrUserProfile = ProcessRequest(requestnode, SmartBinderConstants.SIRequestResponseIds.UserProfileSearch);
				if (!SmartObjectArray.IsNullOrEmpty(arrUserProfile))
				{
					oUserProfile = arrUserProfile.GetAt(0);
					// The signature flag is updated only when a profile is returned; otherwise it
					// keeps its previous value.
					_ClientEmailSignature = SmartUtil.ToBool(oUserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_EMAIL_SIGNATURE));
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return oUserProfile;
		}
		#endregion Smart Office Utiltity Methods GetUserProfile()

		#region Smart Office Utiltity Methods GetStoredLookupValues(string lookupid)
		/// <summary>
		/// method to get lookup of stored lookups
		/// </summary>
		/// <param name="lookupid">lookup ID happens to be same as catalog Name</param>
		/// <returns>arraylist of lookup values</returns>
		public SmartObjectArray GetStoredLookupValues(string lookupid)
		{
            SmartObjectArray lookupValues = null;
            try
            {
                if (String.IsNullOrEmpty(lookupid)) return lookupValues;
                // This serves as a cache. A missing id is fetched once; if the fetch throws before
                // being stored, the id stays absent and is fetched again next time.
                if (!_HTableLookUps.ContainsKey(lookupid)) GetLookupValues(lookupid);
                if (_HTableLookUps.ContainsKey(lookupid)) lookupValues = (SmartObjectArray)_HTableLookUps[lookupid];
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return lookupValues;
		}
		#endregion

		#region Smart Office Utiltity Methods GetLookupValues(string lookupid)
		/// <summary>
		/// This always refetches, replacing any cached entry for the id. It caches the parsed
		/// result even when it is empty.
		/// </summary>
		public SmartObjectArray GetLookupValues(string lookupid)
		{
            SmartObjectArray lookupValues = null;
            try
            {
                if (String.IsNullOrEmpty(lookupid)) return lookupValues;
                if (_HTableLookUps.ContainsKey(lookupid))
                    _HTableLookUps.Remove(lookupid);
                string responsexml = _SBDXOLinkHelper.GetLookup(lookupid);
                lookupValues = ParseResponse(responsexml, SmartBinderConstants.SIRequestResponseIds.LookupSearch);
                _HTableLookUps.Add(lookupid, lookupValues);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return lookupValues;
		}
		#endregion Smart Office Utiltity Methods GetLookupValues(string lookupid)
		#endregion Smart Office Utiltity Methods

		#region Request Response Processing Methods
		#region Request Response Processing Methods SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
		/// <summary>
		/// method to set Node value for XmlNodes
		/// </summary>
		/// <param name="oXMLNode">xml node</param>
		/// <param name="XPath">xpath to locate information</param>
		/// <param name="Value">value to be applied on the located node</param>
        public void SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
		{
			// Only the first node the XPath matches is set. A non-matching XPath is silently
			// ignored, so a misspelt template path leaves the template's own value in place.
			XmlNodeList oXMLNodeList = oXMLNode.SelectNodes(XPath);
			if (oXMLNodeList != null && oXMLNodeList.Count > 0)
			{
				XmlNode oXMLNode1 = oXMLNodeList.Item(0);
				oXMLNode1.InnerText = Value;
			}
		}
		#endregion Request Response Processing Methods SetNodeValue(XmlNode oXMLNode, string XPath, string Value)

        #region RemoveNode(XmlNode oRequestNode)
        /// <summary>
        /// RemoveNode(XmlNode oRequestnode, string NodeXPath)
        /// </summary>
        /// <param name="oRequestNode"></param>
        public void RemoveNode(ref XmlNode oRequestNode, string NodeXPath)
        {
            try
            {
                XmlNode currNode = oRequestNode.SelectSingleNode(NodeXPath);
                if (currNode != null)
                {
                    XmlNode parentNode = currNode.ParentNode;
                    // A match that is the document root has no parent element, so the removal
                    // throws. That is logged, and the node is left as it was.
                    parentNode.RemoveChild(currNode);
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }
        #endregion

        #region Request Response Processing Methods SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value)
        /// <summary>
        /// method to set Node value for XmlNodes
        /// </summary>
        /// <param name="oXMLNode">xml node</param>
        /// <param name="XPath">xpath to locate information</param>
        /// <param name="Value">value to be applied on the located node</param>
        public void SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value)
        {
            this.SetNodeInnerXml(oXMLNode, XPath, Value, false);
        }

        #region Request Response Processing Methods SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value, bool append)
        /// <summary>
        /// method to set Node value for XmlNodes
        /// </summary>
        /// <param name="oXMLNode">xml node</param>
        /// <param name="XPath">xpath to locate information</param>
        /// <param name="Value">value to be applied on the located node</param>
        /// <param name="append">append the result rather than overwrite</param>
        public void SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value, bool append)
        {
            // Only the first match is changed. In append mode the value is added after the
            // existing InnerXml, and the value must be well-formed XML or the assignment throws.
            XmlNodeList oXMLNodeList = oXMLNode.SelectNodes(XPath);
            if (oXMLNodeList != null && oXMLNodeList.Count > 0)
            {
                XmlNode oXMLNode1 = oXMLNodeList.Item(0);
                if (append)
                    oXMLNode1.InnerXml += Value;
                else
                    oXMLNode1.InnerXml = Value;
            }
        }
        #endregion Request Response Processing Methods SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value, bool append)
        #endregion Request Response Processing Methods SetNodeInnerXml(XmlNode oXMLNode, string XPath, string Value)

		#region Request Response Processing Methods GetRequestXML(string RequestId)
		/// <summary>
		/// method to get the request XML based on the request
		/// </summary>
		/// <param name="RequestId">request identifier</param>
		/// <returns>request xml for the corresponding request id</returns>
		public XmlNode GetRequestXML(string RequestId)
		{
            XmlNode response = null;
            try
            {
                XmlNode requestnode = GetRequestNode(RequestId);
                // GetRequestNode wraps the element in an XmlDocument, so the first child is the
                // request element itself, not the document.
                response = requestnode.ChildNodes.Item(0);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			// If the lookup or the first child fails, response stays null and Clone throws
			// NullReferenceException after the log entry. Every request id used must exist in
			// SIRequests. The clone keeps callers from writing into the cached template node.
			return response.Clone();
		}
		#endregion Request Response Processing Methods GetRequestXML(string RequestId)

		#region Request Response Processing ProcessRequest(string RequestResponseId)
		/// <summary>
		/// method to get process the (empty) request xml and get corresponding result in corresponding return object.
		/// </summary>
		/// <param name="RequestResponseId">request/resonse identifier. This parameter also determines the response type expected</param>
		/// <returns>SmartObjectArray representing results from the response</returns>
        public SmartObjectArray ProcessRequest(string RequestResponseId)
        {
            return ProcessRequest(GetRequestXML(RequestResponseId), RequestResponseId, true);
        }
		#endregion Request Response Processing ProcessRequest(string RequestResponseId)

		#region Request Response Processing ProcessRequest(string RequestXml, string RequestResponseId)
		/// <summary>
		/// method to get process the request xml and get corresponding result in corresponding return object.
		/// The expectation is that the RequestXml comes from a request xml pre-popuated with values in the 
		/// right nodes. This function makes the service request and parses the return, validates and returns 
		/// the result in SmartObjectArray
		/// </summary>
        /// <param name="requestnode">pre-populated request xml</param>
		/// <param name="RequestResponseId">request/resonse identifier. This parameter also determines the response type expected</param>
		/// <returns>SmartObjectArray representing results from the response</returns>
        public SmartObjectArray ProcessRequest(XmlNode requestnode, string RequestResponseId)
        {
            return (ProcessRequest(requestnode, RequestResponseId, true));
        }
        #endregion Request Response Processing ProcessRequest(string RequestXml, string RequestResponseId)

        #region Request Response Processing ProcessRequest(string requestnode, string RequestResponseId, bool bSendFile)
        /// <summary>
        /// method to get process the request xml and get corresponding result in corresponding return object.
        /// The expectation is that the RequestXml comes from a request xml pre-popuated with values in the 
        /// right nodes. This function makes the service request and parses the return, validates and returns 
        /// the result in SmartObjectArray
        /// </summary>
        /// <param name="requestnode">pre-populated request xml</param>
        /// <param name="RequestResponseId">request/resonse identifier. This parameter also determines the response type expected</param>
        /// <param name="bSendFile">should this call send a file or not</param>
        /// <returns>SmartObjectArray representing results from the response</returns>
        public SmartObjectArray ProcessRequest(XmlNode requestnode, string RequestResponseId, bool bSendFile)
        {
            string ResponseXml = string.Empty;
            XDocument requestXML;
            try
            {
                requestXML = XDocument.Parse(requestnode.OuterXml);
                // A failure while trimming fields is logged and the request is still sent
                // untrimmed, so one bad node does not block the whole call.
                try
                {
                    // The flag is set only by LoadSmartOfficeInfo; until that has run it stays
                    // false, so fields 11 to 20 are always stripped before the first load.
                    if (requestXML.Descendants("LetterSystem").Any() && !_HasCol_LetterSystem_UserInput11)
                    {
                        LogMessage("_HasCol_LetterSystem_UserInput11 ::" + _HasCol_LetterSystem_UserInput11.ToString());
                        LogMessage("Removing UserInput fields 11-20");
                        // Template requests carry up to twenty UserInput children under
                        // LetterSystem; when the catalog does not expose UserInput11, every
                        // UserInput element after the first ten is dropped. For example, 20
                        // UserInput elements become 10. Skip(10) counts in document order, so the
                        // template must list UserInput1 to UserInput10 first.
                        var LetterSystemNode = from x in requestXML.Descendants("LetterSystem").Elements().Where(x => x.Name.LocalName.Contains("UserInput")).Skip(10)
                                               select x;
                        LetterSystemNode.Remove();
                    }
                }
                catch (Exception exLS)
                {
                    LogMessage("exception removing userinput fields.");
                    LogException(exLS);
                }

                LogMessage(requestXML.ToString(), true);
                string requestFile = SmartUtil.GetRequestFile(requestXML.ToString());
                string responseFile = SmartUtil.GetResponseFile();

                if (SendFile(requestFile, responseFile))
                {
                    // Get the response from the file
                    FileEx fileEx = new FileEx();
                    fileEx.Read(responseFile, ref ResponseXml);
                }

                LogMessage(ResponseXml, true);
                // A validation failure returns null rather than an empty array, while every other
                // path returns an array from ParseResponse. Callers must check IsResponseStatusOK
                // or test for null, not only for empty.
                if (ValidateResponse(ResponseXml) == false)
                    return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            // When the send fails or throws, ResponseXml stays empty. ParseResponse then returns
            // an empty array rather than null, so an empty result does not always mean the server
            // found nothing.
            if (!String.IsNullOrEmpty(RequestResponseId))
                return ParseResponse(ResponseXml, RequestResponseId);
            else
                return null;
        }
        #endregion Request Response Processing ProcessRequest(string requestnode, string RequestResponseId, bool bSendFile)
        #region Request Response Processing SendRequest(string RequestId)
        /// <summary>
		/// method to get send a webservice request
		/// </summary>
		/// <param name="RequestId">request identifier</param>
		/// <returns>results from the webservice call in text</returns>
		public string SendRequest(string RequestId)
		{
			string ResponseXml = string.Empty;
            try
            {
                XmlNode response = GetRequestXML(RequestId);
                LogMessage(response.OuterXml, true);
                string requestFile = SmartUtil.GetRequestFile(response.OuterXml);
                string responseFile = SmartUtil.GetResponseFile();

                // Unlike ProcessRequest, this method performs no validation. Callers get the raw
                // response text and must check it for errors themselves.
                if (SendFile(requestFile, responseFile))
                {
                    // Get the response from the file
                    FileEx fileEx = new FileEx();
                    fileEx.Read(responseFile, ref ResponseXml);
                }

                LogMessage(ResponseXml, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return ResponseXml;
		}
		#endregion Request Response Processing SendRequest(string RequestId)

        #region Request Response Processing ParseResponse(string ResponseXml, string RequestResponseId)
        /// <summary>
		/// method to convert response xml to corresponding SmartObjectArray representing result set
		/// </summary>
		/// <param name="ResponseXml">response xml content</param>
		/// <param name="RequestResponseId">request/response identifier</param>
		/// <returns>SmartObjectArray representing result set of response xml</returns>
		public SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
		{
			SmartObjectArray returnObjects = null;
            try
            {
                returnObjects = new SmartObjectArray();
                if (String.IsNullOrEmpty(ResponseXml)) return returnObjects;

                // For an unknown id this is null, and reading rootpath throws. The exception is
                // caught and an empty array is returned, so every id passed in needs an SIResponse
                // template.
                ResponseTemplate currResponseTemplate = GetResponseTemplate(RequestResponseId);

                XDocument response = XDocument.Parse(ResponseXml);
                // The container path is made absolute by prefixing "/". Through GetContainerXPath,
                // a rootpath of "SmartInterface" with containerpath "SmartSegment" gives
                // "/SmartInterface/SmartSegment".
                XElement containerElement = response.Root.XPathSelectElement("/" + GetContainerXPath(currResponseTemplate.rootpath, currResponseTemplate.containerpath));
                if (containerElement == null)
                    return returnObjects;
                // The container is reparsed as its own document, so the column XPaths in the
                // template are evaluated against records cut loose from the rest of the response.
                XDocument doc = XDocument.Parse(containerElement.ToString());

                XElement root = doc.Descendants().FirstOrDefault();
                IEnumerable<XElement> childrens = root.Elements(currResponseTemplate.recordnode);
                if (childrens == null)
                    return returnObjects;

                int count = childrens.Count();
                // iterate through every record which is iterated by recordnode
                foreach (XElement record in childrens)
                {
                    SmartObject so = new SmartObject();

                    // retrieve id attribute information
                    XPathNavigator xpathNavigator = record.CreateNavigator();
                    // The id path is relative to the record. When it matches nothing, the object
                    // keeps its default Id.
                    XPathNodeIterator idIterator = xpathNavigator.Select(currResponseTemplate.idpath);
                    idIterator.MoveNext();
                    if (idIterator.Count > 0)
                        so.Id = idIterator.Current.Value;

                    // let us iterate and capture all the columns as described in Response Template
                    int cols = currResponseTemplate.ColumnCount;
                    for (int idx = 0; idx < cols; idx++)
                    {
                        ResponseColumn currResponseColumn = currResponseTemplate[idx];
                        string valueText = string.Empty;
                        string scolumn = string.Empty;

                        // A column with neither an xpath nor an attribute takes the record's whole
                        // text value.
                        if (String.IsNullOrEmpty(currResponseColumn.xpath) && String.IsNullOrEmpty(currResponseColumn.xattr))
                        {
                            valueText = record.Value;
                            scolumn = currResponseColumn.sicolumn;
                        }
                        else
                        {
                            // in case of properties in the childrens we need to parse the results and locate the corresponding xxs column
                            // using string and key for comparison
                            // eg: <s>Fld n 'FirstName'>programming</s>
                            // to identify corresponding column in XXS

                            XElement xid = null;
                            XAttribute xmatch = null;

                            if (!String.IsNullOrEmpty(currResponseColumn.xpath))
                                xid = record.XPathSelectElement(currResponseColumn.xpath);

                            // The attribute is read from the xpath match when there is one,
                            // otherwise from the record itself. An xpath that matches nothing
                            // therefore falls back to the record's own attribute.
                            if (!String.IsNullOrEmpty(currResponseColumn.xattr))
                            {
                                if (xid != null)
                                    xmatch = xid.Attribute(currResponseColumn.xattr);
                                else
                                    xmatch = record.Attribute(currResponseColumn.xattr);
                            }

                            scolumn = currResponseColumn.sicolumn;
                            // An attribute value wins over element text. A column that matches
                            // neither is still set, with an empty string, so every template column
                            // is present on each object.
                            if (xmatch != null)
                                valueText = xmatch.Value;
                            else
                                valueText = (xid == null) ? string.Empty : xid.Value;
                        }
                        so.SetAttrValue(scolumn, valueText);
                    }
                    returnObjects.Add(so);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            finally
            {
                
            }
            return returnObjects;
		}
		#endregion Request Response Processing ParseResponse(string ResponseXml, string RequestResponseId)

        #region Request Response Processing GetContainerXPath(string rootpath, string containerpath)
        /// <summary>
		/// method to construct the XPath based on componets of rootpath and containerpath
		/// </summary>
		/// <param name="rootpath">root path, usually would be SmartInterface</param>
		/// <param name="containerpath">container path, usually would be SmartInterface or SmartSegment</param>
		/// <returns>constructed XPath</returns>
		private string GetContainerXPath(string rootpath, string containerpath)
		{
			if (!String.IsNullOrEmpty(containerpath))
				return rootpath + "/" + containerpath;
			else
				return rootpath;
		}
        #endregion Request Response Processing GetContainerXPath(string rootpath, string containerpath)

		#region Request Response Processing ReadRequestTemplate()
		/// <summary>
		/// method to read the request templates from SIRequests.xml
		/// </summary>
		private void ReadRequestTemplate()
		{
            try
            {
                // Request templates are keyed by their id attribute. A duplicate id makes
                // Hashtable.Add throw, and the catch then stops loading every template after it.
                XDocument doc = XDocument.Parse(Resources.SIRequests);
                IEnumerable<XElement> templates = doc.Root.Elements("SIRequest");

                foreach (XElement template in templates)
                {
                    string id = template.Attribute("id").Value;
                    _HTableResquests.Add(id, template);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
		}
		#endregion Request Response Processing ReadRequestTemplate()

        #region Request Response Processing ReadResponseTemplate()
        /// <summary>
		/// method to read the request templates from SIResponseTemplates.xml
		/// </summary>
		private void ReadResponseTemplate()
		{
            try
            {
                // A duplicate requestid throws in the same way, and the templates after it are not
                // loaded.
                XDocument doc = XDocument.Parse(Resources.SIResponseTemplates);
                IEnumerable<XElement> templates = doc.Root.Elements("SIResponse");

                foreach (XElement template in templates)
                {
                    ResponseTemplate currResponseTemplate = new ResponseTemplate(template);
                    _HTableResponses.Add(currResponseTemplate.requestid, currResponseTemplate);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
		}
		#endregion Request Response Processing ReadResponseTemplate()

		#region Request Response Processing GetRequestNode(string RequestId)
		/// <summary>
		/// method to retrieve the <SIReuest> node from SIRequests.xml for corresponding RequestId
		/// </summary>
		/// <param name="RequestId">request identifier</param>
		/// <returns>XmlNode representinf the SIRequest</returns>
		private XmlNode GetRequestNode(string RequestId)
		{
			if (_HTableResquests.ContainsKey(RequestId))
			{
				XElement requestElement = (XElement) _HTableResquests[RequestId];
				// The stored value is the SIRequest wrapper. Its first descendant is taken as the
				// request body, so each SIRequest must contain a single root request element.
				return GetXmlNode(requestElement.Descendants().FirstOrDefault());
			}
			else return null;
		}
        #endregion Request Response Processing GetRequestNode(string RequestId)

        #region Request Response Processing GetXmlNode(XElement element)
        /// <summary>
		/// method to convert XLinq element to an XmlNode
		/// </summary>
		/// <param name="element">XLinq element</param>
		/// <returns>XmlNode</returns>
		private XmlNode GetXmlNode(XElement element)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(element.ToString());
			return doc;
		}
        #endregion Request Response Processing GetXmlNode(XElement element)

        #region Request Response Processing GetResponseTemplate(string templateId)
        /// <summary>
		/// method to get the response Template for corresponing template id.
		/// </summary>
		/// <param name="templateId">Response Template Id</param>
		/// <returns>corresponding ResponseTemplate object</returns>
		private ResponseTemplate GetResponseTemplate(string templateId)
		{
			if (_HTableResponses.ContainsKey(templateId))
				return (ResponseTemplate)_HTableResponses[templateId];
			else return null;
		}
		#endregion Request Response Processing GetResponseTemplate(string templateId)
		#endregion Request Response Processing Methods

		#region Request File, Response File Exchange Methods
        #region Request File, Response File Exchange Methods SetSmartOfficeURL(string url)
        /// <summary>
		/// method to set SmartOffice URL
		/// </summary>
		/// <param name="url">url of the SmartOffice webservice/webserver</param>
		public void SetSmartOfficeURL(string url)
		{
			_MAINURL = url;
		}
		#endregion Request File, Response File Exchange Methods SetSmartOfficeURL(string url)

		#region Request File, Response File Exchange Methods GetSmartOfficeURL()
		/// <summary>
		/// method to get SmartOffice URL
		/// </summary>
		/// <returns>url of the SmartOffice webservice/webserver</returns>
		public string GetSmartOfficeURL()
		{
			return _MAINURL;
		}
		#endregion Request File, Response File Exchange Methods GetSmartOfficeURL()

		#region Request File, Response File Exchange Methods SendFile(string reqFile, string resFile)
		/// <summary>
		/// method to send request, response file information to SmartOffice by using the interface
		/// to write request, response information for later consumption by SmartOffice
		/// </summary>
		/// <param name="reqFile">request file path and name</param>
		/// <param name="resFile">response file path and name</param>
		/// <returns>boolean value indicating success/ fail</returns>
		public bool SendFile(string reqFile, string resFile)
		{
            bool bRet = true;
            try
            {
                SIRequestStatus status = _SBDXOLinkHelper.SendFile(reqFile, resFile);
                // Only the OK status counts as success. Any other status leaves the response
                // empty, and the caller then sees an empty, unvalidated result.
                bRet = (status.Status == SIRequestStatus.eStatus.OK) ? true : false;
            }
            catch (Exception ex)
            {
                LogException(ex);
                bRet = false;
            }


			return bRet;
		}
		#endregion Request File, Response File Exchange Methods SendFile(string reqFile, string resFile)
		#endregion Request File, Response File Exchange Methods

		#region SmartOffice Interactive Methods
		#region SmartOffice Interactive Methods GetSOConfigInfo(string nodename)
		/// <summary>
		/// method to get SmartOffice configuration information
		/// </summary>
		/// <param name="nodename">name of the node starts with '/' to get that node info if exists</param>
		/// <returns>returns requested information, empty string if no information or requested node exists</returns>
		public string GetSOConfigInfo(string nodename)
		{
			string ConfigInfo = string.Empty;
            try
            {
                ConfigInfo = _SBDXOLinkHelper.GetSOConfigInfo(nodename);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return ConfigInfo;
		}
		#endregion SmartOffice Interactive Methods GetSOConfigInfo(string nodename)

		#region SmartOffice Interactive Methods GetDocumentViewerOpted()
		/// <summary>
		/// method to retrieve document viewer opted by user
		/// </summary>
		/// <returns>eDocumentViewer.MicrosoftWord always returns MS Word as document viewer as of now</returns>
        public Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants.eDocumentViewer GetDocumentViewerOpted()
		{
			return SmartBinderConstants.eDocumentViewer.MicrosoftWord;
		}
		#endregion SmartOffice Interactive Methods GetDocumentViewerOpted()
        #endregion SmartOffice Interactive Methods

        #region Catalog functions
        #region Catalog functions ParseContactLetterCatalog(SmartObjectArray CatalogArray)
        /// <summary>
		/// method to parse catalogue response for LetterContact, to determine if certain columns exists
		/// </summary>
		/// <param name="CatalogArray">SmartObjectArray response</param>
        private void ParseContactLetterCatalog(SmartObjectArray CatalogArray)
        {
            try
            {
                // With an empty or null catalog the flag is left unchanged rather than cleared.
                if (!SmartObjectArray.IsNullOrEmpty(CatalogArray))
                {
                    SmartObject currCatalogObject = CatalogArray.GetById(SmartBinderConstants.LetterContactSearch.COL_PRIVATE);
                    _HasCol_LetterContact_Private = (currCatalogObject != null) ? true : false;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
		#endregion Catalog functions ParseContactLetterCatalog(SmartObjectArray CatalogArray)

        #region Catalog functions ParseLetterCatalog(SmartObjectArray CatalogArray)
        /// <summary>
		/// method to parse catalogue response for Letter, to determine if certain columns exists
		/// </summary>
		/// <param name="CatalogArray">SmartObjectArray response</param>
        private void ParseLetterCatalog(SmartObjectArray CatalogArray)
        {
            try
            {
                // With an empty or null catalog the flag is left unchanged rather than cleared.
                if (!SmartObjectArray.IsNullOrEmpty(CatalogArray))
                {
                    SmartObject currCatalogObject = CatalogArray.GetById(SmartBinderConstants.LetterSearch.COL_USEPRINTEDITOR);
                    _HasCol_Letter_UsePrintEditor = (currCatalogObject != null) ? true : false;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        #endregion Catalog functions ParseLetterCatalog(SmartObjectArray CatalogArray)
        #endregion Catalog functions

        #region UpdateUserDefaultTemplate(string sLetterID)
        public bool UpdateUserDefaultTemplate(string sLetterID)
        {
            // This returns false on every path shown, including success, so the result cannot be
            // used to tell success from failure; check IsResponseStatusOK instead.
            bool bRet = false;
            try
            {
                string[] letterID = null;
                if (!string.IsNullOrEmpty(sLetterID))
                {
                    // A dotted id with at least three non-empty parts is rewritten from its second
                    // and third parts. For example, "Letter.12.34" becomes "12_34"; ids with fewer
                    // parts are sent unchanged.
                    letterID = sLetterID.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    if (letterID.Length > 2)
                        sLetterID = letterID[1] + "_" + letterID[2];
                }
                XmlNode requestnode = GetRequestXML(SmartBinderConstants.SIRequestResponseIds.UpdateUserTemplate);
                SetNodeValue(requestnode, SmartBinderConstants.UserProfileSearch.COL_USER_ID, this.SOUserIdTxt);
                SetNodeValue(requestnode, SmartBinderConstants.UserProfileSearch.COL_USERPROFILE_ID, this.SOUserProfileIdTxt);
                SetNodeValue(requestnode, SmartBinderConstants.UserProfileSearch.COL_UPDATE_TEMPLATEID, sLetterID);

                // The request is built from the UpdateUserTemplate template but parsed with the
                // LetterUpdate response template.
                SmartObjectArray arrProcessData = ProcessRequest(requestnode, SmartBinderConstants.SIRequestResponseIds.LetterUpdate);
                if (IsResponseStatusOK == false)
                {
                    Util.ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(this.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return bRet;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return bRet;
        }
        #endregion

		#region GetSOVersion()
		public string GetSOVersion()
		{
			try
			{
				// The version is cached once it is non-empty. A failed or empty lookup leaves it
				// empty, so the next call queries again.
				if (!String.IsNullOrEmpty(_SOVersion))
					return _SOVersion;

				string sConfigInfo = SIHelper.Instance.GetSOConfigInfo(SmartBinderConstants.SOConfigTags.SOCONFIG_VERSIONINFO);
				XmlDocument xml = new XmlDocument();
				// An empty config string makes LoadXml throw, which is logged, and an empty
				// version is returned.
				xml.LoadXml(sConfigInfo);
				XmlNodeList nodes = xml.GetElementsByTagName(SmartBinderConstants.SOConfigTags.SMARTOFFICEVERSION);
				if (nodes != null && nodes.Count > 0)
					_SOVersion = nodes[0].InnerText;
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return _SOVersion;
		}
		#endregion GetSOVersion()

		#region GetPreferredWebAddr(string ContactId)
		public string GetPreferredWebAddr(string ContactId)
		{
            string sWebAddr = string.Empty;
            try
            {
                if (String.IsNullOrEmpty(ContactId))
                    return sWebAddr;

                XmlNode requestnode = GetRequestXML(SmartBinderConstants.SIRequestResponseIds.PreferredEmailSearch);
                SetNodeValue(requestnode, SmartBinderConstants.ContactSearch.xpathContactId, ContactId);
                SmartObjectArray arrContacts = ProcessRequest(requestnode, SmartBinderConstants.SIRequestResponseIds.PreferredEmailSearch);
                if (!SmartObjectArray.IsNullOrEmpty(arrContacts))
                {
                    SmartObject oWebAddrContact = arrContacts.GetAt(0);
                    sWebAddr = oWebAddrContact.GetAttrValue(SmartBinderConstants.WebaddressSearch.COL_PREFFEREDWEBADDRES);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return sWebAddr;
		}
		#endregion GetPreferredWebAddr(string ContactId)

		#region IsColumnExposed(string CatalogItem, string Column)
		public bool IsColumnExposed(string CatalogItem, string Column) //"LetterSystem", "UserInput11"
		{
			bool IscolumnExposed = false;
            try
            {
                string CatalogResponse = _SBDXOLinkHelper.GetCatalog(CatalogItem);
                if (String.IsNullOrEmpty(CatalogResponse))
                    return IscolumnExposed;

                XDocument doc = XDocument.Parse(CatalogResponse);
                IEnumerable<XElement> props = doc.Descendants("prop");
                // A prop element without a name attribute throws here. That is logged, and the
                // column is reported as not exposed.
                XElement colmatch = props.Where(x => x.Attribute("name").Value == Column).FirstOrDefault();
                IscolumnExposed = colmatch != null ? true : false;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
			return IscolumnExposed;
		}
		#endregion IsColumnExposed(string CatalogItem, string Column)
		
	}
}
