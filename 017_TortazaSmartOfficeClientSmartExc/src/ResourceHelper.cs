using System.Resources;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Supplies interface texts by key, asking the central text service first and falling back to
    /// the built-in resources. Each property below repeats the lookup on every read, so nothing is
    /// cached here and a changed service text shows up on the next access.
    /// </summary>
    class ResourceHelper
    {
        #region Default Resource Manager
        /// <summary>
        /// Created on first use and kept for the life of the process. The check is not locked, so
        /// two threads reaching it together may each build one; the later assignment wins.
        /// </summary>
        private static ResourceManager m_DefResource;
        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                if (m_DefResource == null)
                {
                    // The fallback resource set is bound to the type's resource manifest, so a key
                    // missing from both the service and these built-in resources yields null from
                    // this manager.
                    m_DefResource = new ResourceManager(typeof(Resources.SmartReportResource));

                }

                return m_DefResource;
            }
        }
        #endregion

        /// <summary>
        /// One text service client shared by all lookups, created lazily on the first call. Like
        /// the resource manager it is not guarded against concurrent first use.
        /// </summary>
        private static SorcHelper _instance = null;

        /// <summary>
        /// Returns the text for a key. The order is service first, built-in resource second, and an
        /// exception at any step is logged and swallowed. On a service failure the built-in resource
        /// text is tried; if that also fails, the result is an empty string. If the service returns nothing and the
        /// key is absent from the resources, null can come back, so callers should not assume a
        /// non-null value.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string _ResourceString = string.Empty;

            try
            {

                if (_instance == null)
                {

                    // If this constructor throws, the field stays null and the next call tries
                    // again, so a temporarily unreachable service is retried rather than
                    // remembered as failed.
                    _instance = new SorcHelper(ExcelBarConstants.SORC_APPID);

                }

                _ResourceString = _instance.GetStrByResourceId(resourceid);

                // Both null and empty service answers count as missing. A key deliberately set to
                // an empty text on the service therefore shows the built-in text instead.
                if (string.IsNullOrEmpty(_ResourceString))
                {
                    // A missing key here gives null rather than an exception, and the null is
                    // returned as is.
                    _ResourceString = DefaultResourceManager.GetString(resourceid);

                }


            }
            catch (System.Exception exp)
            {
                // Logging replaces rethrowing, so a failing lookup never interrupts the interface.
                // The built-in resource text is used instead where it can be found.
                Util.SmartUtil.LogException(exp);
                try
                {
                    _ResourceString = DefaultResourceManager.GetString(resourceid);
                }
                catch (System.Exception resExp)
                {
                    Util.SmartUtil.LogException(resExp);
                }

            }

            return _ResourceString;

        }
        #region resources

        /// <summary>
        /// The properties below only fix key names. Renaming a property is harmless, but changing
        /// the string literal changes which text is looked up on both the service and the
        /// resources.
        /// </summary>
        internal static string APPNAME
        {
            get
            {
                return GetString("APPNAME");

            }
        }
        internal static string BTN_CANCEL_TEXT
        {
            get
            {
                return GetString("BTN_CANCEL_TEXT");

            }
        }
        internal static string BTN_CLOSE_TEXT
        {
            get
            {
                return GetString("BTN_CLOSE_TEXT");

            }
        }
        internal static string BTN_HIDE_FAVOURITE
        {
            get
            {
                return GetString("BTN_HIDE_FAVOURITE");

            }
        }
        /// <summary>
        /// Email as Log
        /// </summary>
        internal static string BTN_LOGEMAIL_NAME
        {
            get
            {
                return GetString("BTN_LOGEMAIL_NAME");

            }
        }
        /// <summary>
        /// Email as Log
        /// </summary>
        internal static string BTN_LOGEMAIL_TOOLTIP
        {
            get
            {
                return GetString("BTN_LOGEMAIL_TOOLTIP");

            }
        }
        /// <summary>
        /// Log as Activity
        /// </summary>
        internal static string BTN_LOGTRACE_NAME
        {
            get
            {
                return GetString("BTN_LOGTRACE_NAME");

            }
        }
        /// <summary>
        /// Log the current report as an activity.
        /// </summary>
        internal static string BTN_LOGTRACE_TOOLTIP
        {
            get
            {
                return GetString("BTN_LOGTRACE_TOOLTIP");

            }
        }
        internal static string BTN_OK_TEXT
        {
            get
            {
                return GetString("BTN_OK_TEXT");

            }
        }
        internal static string BTN_POSTTOSO_NAME
        {
            get
            {
                return GetString("BTN_POSTTOSO_NAME");

            }
        }
        internal static string BTN_POSTTOSO_TOOLTIP
        {
            get
            {
                return GetString("BTN_POSTTOSO_TOOLTIP");

            }
        }
        internal static string BTN_REFRESH_CACHE
        {
            get
            {
                return GetString("BTN_REFRESH_CACHE");

            }
        }
        /// <summary>
        /// Customize Excel BAR
        /// </summary>
        internal static string BTN_REPORT_NAME
        {
            get
            {
                return GetString("BTN_REPORT_NAME");

            }
        }
        /// <summary>
        /// Customize the Excel BAR
        /// </summary>
        internal static string BTN_REPORT_TOOLTIP
        {
            get
            {
                return GetString("BTN_REPORT_TOOLTIP");

            }
        }
        internal static string BTN_RUN_REPORT
        {
            get
            {
                return GetString("BTN_RUN_REPORT");

            }
        }
        /// <summary>
        /// Search Reports
        /// </summary>
        internal static string BTN_SEARCH_ALL
        {
            get
            {
                return GetString("BTN_SEARCH_ALL");

            }
        }
        /// <summary>
        /// Search Reports
        /// </summary>
        internal static string BTN_SEARCH_BUSINESS
        {
            get
            {
                return GetString("BTN_SEARCH_BUSINESS");

            }
        }
        /// <summary>
        /// Search Reports
        /// </summary>
        internal static string BTN_SEARCH_CONTACT
        {
            get
            {
                return GetString("BTN_SEARCH_CONTACT");

            }
        }
        /// <summary>
        /// Search the report using the keyword
        /// </summary>
        internal static string BTN_SEARCH_TOOLTIP
        {
            get
            {
                return GetString("BTN_SEARCH_TOOLTIP");

            }
        }
        internal static string BTN_SHOW_FAVOURITE
        {
            get
            {
                return GetString("BTN_SHOW_FAVOURITE");

            }
        }
        /// <summary>
        /// Tag ALL
        /// </summary>
        internal static string BTN_TEXT_TAGALL
        {
            get
            {
                return GetString("BTN_TEXT_TAGALL");

            }
        }
        /// <summary>
        /// Untag ALL
        /// </summary>
        internal static string BTN_TEXT_UNTAGALL
        {
            get
            {
                return GetString("BTN_TEXT_UNTAGALL");

            }
        }
        /// <summary>
        /// Tag All the fields, you can also specify the fields you want.
        /// </summary>
        internal static string BTN_TOOLTIP_TAGALL
        {
            get
            {
                return GetString("BTN_TOOLTIP_TAGALL");

            }
        }
        /// <summary>
        /// Untag All the tagged fields
        /// </summary>
        internal static string BTN_TOOLTIP_UNTAGALL
        {
            get
            {
                return GetString("BTN_TOOLTIP_UNTAGALL");

            }
        }
        internal static string BtnCustomize_TEXT
        {
            get
            {
                return GetString("BtnCustomize_TEXT");

            }
        }
        internal static string CHKBOX_FORMATTEDREPORT
        {
            get
            {
                return GetString("CHKBOX_FORMATTEDREPORT");

            }
        }
        internal static string CONTACTTYPE
        {
            get
            {
                return GetString("CONTACTTYPE");

            }
        }
        internal static string EMAIL_LOGTRACE_BODY
        {
            get
            {
                return GetString("EMAIL_LOGTRACE_BODY");

            }
        }
        /// <summary>
        /// Smart Office
        /// </summary>
        internal static string EMAIL_LOGTRACE_SUBJECT
        {
            get
            {
                return GetString("EMAIL_LOGTRACE_SUBJECT");

            }
        }
        internal static string ERROR_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("ERROR_SERVICE_UNAVAILABLE");

            }
        }
        internal static string FRM_TITLE_SEARCHSOCONTACTS
        {
            get
            {
                return GetString("FRM_TITLE_SEARCHSOCONTACTS");

            }
        }
        /// <summary>
        /// Include the filter you specify in report as a footer
        /// </summary>
        internal static string GROUP_FILTER_DETAILS_HELP
        {
            get
            {
                return GetString("GROUP_FILTER_DETAILS_HELP");

            }
        }
        /// <summary>
        /// Event date - gets pasted
        /// </summary>
        internal static string LBL_ADV_FILETER_PASTEVENT
        {
            get
            {
                return GetString("LBL_ADV_FILETER_PASTEVENT");

            }
        }
        /// <summary>
        /// After
        /// </summary>
        internal static string LBL_ADV_FILTER_AFTER
        {
            get
            {
                return GetString("LBL_ADV_FILTER_AFTER");

            }
        }
        /// <summary>
        /// Before
        /// </summary>
        internal static string LBL_ADV_FILTER_BEFORE
        {
            get
            {
                return GetString("LBL_ADV_FILTER_BEFORE");

            }
        }
        /// <summary>
        /// Between
        /// </summary>
        internal static string LBL_ADV_FILTER_DATERANGE
        {
            get
            {
                return GetString("LBL_ADV_FILTER_DATERANGE");

            }
        }
        /// <summary>
        /// Equal
        /// </summary>
        internal static string LBL_ADV_FILTER_EQUAL
        {
            get
            {
                return GetString("LBL_ADV_FILTER_EQUAL");

            }
        }
        /// <summary>
        /// Event date
        /// </summary>
        internal static string LBL_ADV_FILTER_EVENT
        {
            get
            {
                return GetString("LBL_ADV_FILTER_EVENT");

            }
        }
        /// <summary>
        /// Event date - gets pushed
        /// </summary>
        internal static string LBL_ADV_FILTER_FUTEREVENT
        {
            get
            {
                return GetString("LBL_ADV_FILTER_FUTEREVENT");

            }
        }
        /// <summary>
        /// Next
        /// </summary>
        internal static string LBL_ADV_FILTER_NEXT
        {
            get
            {
                return GetString("LBL_ADV_FILTER_NEXT");

            }
        }
        /// <summary>
        /// Number
        /// </summary>
        internal static string LBL_ADV_FILTER_NUMBER
        {
            get
            {
                return GetString("LBL_ADV_FILTER_NUMBER");

            }
        }
        /// <summary>
        /// Operation
        /// </summary>
        internal static string LBL_ADV_FILTER_OPERATION
        {
            get
            {
                return GetString("LBL_ADV_FILTER_OPERATION");

            }
        }
        /// <summary>
        /// Previous
        /// </summary>
        internal static string LBL_ADV_FILTER_PREVIOUS
        {
            get
            {
                return GetString("LBL_ADV_FILTER_PREVIOUS");

            }
        }
        /// <summary>
        /// Day's 
        /// </summary>
        internal static string LBL_ADV_FILTER_RELATIVETO_DAY
        {
            get
            {
                return GetString("LBL_ADV_FILTER_RELATIVETO_DAY");

            }
        }
        /// <summary>
        /// Month's
        /// </summary>
        internal static string LBL_ADV_FILTER_RELATIVETO_MONTH
        {
            get
            {
                return GetString("LBL_ADV_FILTER_RELATIVETO_MONTH");

            }
        }
        /// <summary>
        /// Unit's
        /// </summary>
        internal static string LBL_ADV_FILTER_RELATIVETO_UNIT
        {
            get
            {
                return GetString("LBL_ADV_FILTER_RELATIVETO_UNIT");

            }
        }
        /// <summary>
        /// Today
        /// </summary>
        internal static string LBL_ADV_FILTER_RELATIVETO_VALUE
        {
            get
            {
                return GetString("LBL_ADV_FILTER_RELATIVETO_VALUE");

            }
        }
        /// <summary>
        /// Year's
        /// </summary>
        internal static string LBL_ADV_FILTER_RELATIVETO_YEAR
        {
            get
            {
                return GetString("LBL_ADV_FILTER_RELATIVETO_YEAR");

            }
        }
        /// <summary>
        /// The specified rage
        /// </summary>
        internal static string LBL_ADV_FILTER_SPAN
        {
            get
            {
                return GetString("LBL_ADV_FILTER_SPAN");

            }
        }
        /// <summary>
        /// Particular Date
        /// </summary>
        internal static string LBL_ADV_FILTER_SPECIFIC_DATE
        {
            get
            {
                return GetString("LBL_ADV_FILTER_SPECIFIC_DATE");

            }
        }
        /// <summary>
        /// Filter Condition :
        /// </summary>
        internal static string LBL_FILTER_CRITERIA
        {
            get
            {
                return GetString("LBL_FILTER_CRITERIA");

            }
        }
        /// <summary>
        /// Column Name
        /// </summary>
        internal static string LBL_FILTER_DETAILS_COLNAME
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_COLNAME");

            }
        }
        /// <summary>
        /// From
        /// </summary>
        internal static string LBL_FILTER_DETAILS_FROM
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_FROM");

            }
        }
        /// <summary>
        /// Include this with Report - Displays the filter conditions you have set
        /// </summary>
        internal static string LBL_FILTER_DETAILS_HELP
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_HELP");

            }
        }
        /// <summary>
        /// Ignore year while filtering
        /// </summary>
        internal static string LBL_FILTER_DETAILS_IGNOREYEAR
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_IGNOREYEAR");

            }
        }
        /// <summary>
        /// Operator
        /// </summary>
        internal static string LBL_FILTER_DETAILS_OPERATOR
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_OPERATOR");

            }
        }
        /// <summary>
        /// Table Name
        /// </summary>
        internal static string LBL_FILTER_DETAILS_TABLE
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_TABLE");

            }
        }
        /// <summary>
        /// To
        /// </summary>
        internal static string LBL_FILTER_DETAILS_TO
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_TO");

            }
        }
        /// <summary>
        /// Value
        /// </summary>
        internal static string LBL_FILTER_DETAILS_VALUE
        {
            get
            {
                return GetString("LBL_FILTER_DETAILS_VALUE");

            }
        }
        internal static string LBL_FILTER_MESSAGE
        {
            get
            {
                return GetString("LBL_FILTER_MESSAGE");

            }
        }
        /// <summary>
        /// [Processing...]
        /// </summary>
        internal static string LBL_PROCESSING
        {
            get
            {
                return GetString("LBL_PROCESSING");

            }
        }
        /// <summary>
        /// Report Category
        /// </summary>
        internal static string LBL_REPORT_SEARCH_CATEGORY
        {
            get
            {
                return GetString("LBL_REPORT_SEARCH_CATEGORY");

            }
        }
        /// <summary>
        /// Applies to
        /// </summary>
        internal static string LBL_REPORT_SEARCH_FAMILY
        {
            get
            {
                return GetString("LBL_REPORT_SEARCH_FAMILY");

            }
        }
        /// <summary>
        /// Keyword
        /// </summary>
        internal static string LBL_REPORT_SEARCH_KEYWORD
        {
            get
            {
                return GetString("LBL_REPORT_SEARCH_KEYWORD");

            }
        }
        /// <summary>
        /// Report Name
        /// </summary>
        internal static string LBL_REPORT_SEARCH_REPORTNAME
        {
            get
            {
                return GetString("LBL_REPORT_SEARCH_REPORTNAME");

            }
        }
        /// <summary>
        /// Title
        /// </summary>
        internal static string LBL_REPORT_TITLE
        {
            get
            {
                return GetString("LBL_REPORT_TITLE");

            }
        }
        /// <summary>
        /// Advanced information
        /// </summary>
        internal static string LBL_SEARCH_INFO_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_ALL");

            }
        }
        /// <summary>
        /// Business Details
        /// </summary>
        internal static string LBL_SEARCH_INFO_BUSINESS
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_BUSINESS");

            }
        }
        /// <summary>
        /// Advanced information
        /// </summary>
        internal static string LBL_SEARCH_INFO_INDIVIDUAL
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_INDIVIDUAL");

            }
        }
        /// <summary>
        /// Earlier use
        /// </summary>
        internal static string LBL_SEARCH_WHAT_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_ALL");

            }
        }
        /// <summary>
        /// Earlier use
        /// </summary>
        internal static string LBL_SEARCH_WHAT_BUSINESS
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_BUSINESS");

            }
        }
        /// <summary>
        /// Earlier use
        /// </summary>
        internal static string LBL_SEARCH_WHAT_INDIVIDUAL
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_INDIVIDUAL");

            }
        }
        /// <summary>
        /// Total records : 
        /// </summary>
        internal static string LBL_SEARCHEDRECORDS_TOTAL
        {
            get
            {
                return GetString("LBL_SEARCHEDRECORDS_TOTAL");

            }
        }
        internal static string MSG_ABORT
        {
            get
            {
                return GetString("MSG_ABORT");

            }
        }
        internal static string MSG_CACHE_UPDATED_SUCCESSFULLY
        {
            get
            {
                return GetString("MSG_CACHE_UPDATED_SUCCESSFULLY");

            }
        }
        /// <summary>
        /// Checking Account Status
        /// </summary>
        internal static string MSG_CHECKING_SESSION
        {
            get
            {
                return GetString("MSG_CHECKING_SESSION");

            }
        }
        /// <summary>
        /// Download SmartExportXL
        /// </summary>
        internal static string MSG_DOWNLOAD_REPORT
        {
            get
            {
                return GetString("MSG_DOWNLOAD_REPORT");

            }
        }
        /// <summary>
        /// Downloading
        /// </summary>
        internal static string MSG_DOWNLOADING
        {
            get
            {
                return GetString("MSG_DOWNLOADING");

            }
        }
        /// <summary>
        /// Downloading SOC Data.
        /// </summary>
        internal static string MSG_DYNREPORTRUN
        {
            get
            {
                return GetString("MSG_DYNREPORTRUN");

            }
        }
        /// <summary>
        /// Populating data onto the sheet
        /// </summary>
        internal static string MSG_FILLING_SHEET
        {
            get
            {
                return GetString("MSG_FILLING_SHEET");

            }
        }
        /// <summary>
        /// Login Failed. Please login again.
        /// </summary>
        internal static string MSG_LOGIN_FAILED
        {
            get
            {
                return GetString("MSG_LOGIN_FAILED");

            }
        }
        internal static string MSG_NO_DATAEXPORT_RIGHT
        {
            get
            {
                return GetString("MSG_NO_DATAEXPORT_RIGHT");

            }
        }
        /// <summary>
        /// You don&#39;t have the right to create dynamic reports. Please contact your System Administrator. 
        /// </summary>
        internal static string MSG_NO_DYNAMICREPORT_RIGHT
        {
            get
            {
                return GetString("MSG_NO_DYNAMICREPORT_RIGHT");

            }
        }
        internal static string MSG_NO_FAVREPORTS_FOUND
        {
            get
            {
                return GetString("MSG_NO_FAVREPORTS_FOUND");

            }
        }
        internal static string MSG_NO_REPORTS_FOUND
        {
            get
            {
                return GetString("MSG_NO_REPORTS_FOUND");

            }
        }
        internal static string MSG_NO_SMARTEXPORT_CONFIG
        {
            get
            {
                return GetString("MSG_NO_SMARTEXPORT_CONFIG");

            }
        }
        internal static string MSG_RECORDCOUNT
        {
            get
            {
                return GetString("MSG_RECORDCOUNT");

            }
        }
        internal static string MSG_REFRESH_REPORT_CACHE
        {
            get
            {
                return GetString("MSG_REFRESH_REPORT_CACHE");

            }
        }
        internal static string MSG_REPORT_DWLDERROR
        {
            get
            {
                return GetString("MSG_REPORT_DWLDERROR");

            }
        }
        /// <summary>
        /// No condition given. If you search without condition all the reports with the same family will be displayed.
        /// </summary>
        internal static string MSG_SEARCH_NOCONDITION
        {
            get
            {
                return GetString("MSG_SEARCH_NOCONDITION");

            }
        }
        /// <summary>
        /// Searching Reports
        /// </summary>
        internal static string MSG_SEARCH_REPORTS
        {
            get
            {
                return GetString("MSG_SEARCH_REPORTS");

            }
        }
        /// <summary>
        /// Please select a record
        /// </summary>
        internal static string MSG_SELECT_RECORD
        {
            get
            {
                return GetString("MSG_SELECT_RECORD");

            }
        }
        internal static string MSG_SESSION_CHANGED
        {
            get
            {
                return GetString("MSG_SESSION_CHANGED");

            }
        }
        internal static string MSG_SHEET_NAME
        {
            get
            {
                return GetString("MSG_SHEET_NAME");

            }
        }
        /// <summary>
        /// The requested sheet could not be found
        /// </summary>
        internal static string MSG_SHEETNOTFOUND
        {
            get
            {
                return GetString("MSG_SHEETNOTFOUND");

            }
        }
        /// <summary>
        /// Internal Error. Action could not be performed.
        /// </summary>
        internal static string MSG_SIERROR_INTERNAL_ERROR
        {
            get
            {
                return GetString("MSG_SIERROR_INTERNAL_ERROR");

            }
        }
        /// <summary>
        ///        Invalid session
        /// </summary>
        internal static string MSG_SIERROR_INVALID_SESSION
        {
            get
            {
                return GetString("MSG_SIERROR_INVALID_SESSION");

            }
        }
        internal static string MSG_UPDATE_CACHE
        {
            get
            {
                return GetString("MSG_UPDATE_CACHE");

            }
        }
        /// <summary>
        /// The service is temporarily down for maintenance. Please check back in 30 minutes.
        /// </summary>
        internal static string TXT_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("TXT_SERVICE_UNAVAILABLE");

            }
        }

        #endregion //
    }
}
