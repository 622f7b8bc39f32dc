/*
 * Resolves user-facing text by resource id. Each property calls GetString, which first asks a
 * SorcHelper created for Globals.SORC_APPID. When that returns nothing, GetString falls back to
 * the assembly's embedded resources. Both sources are created lazily on first use and kept in
 * static fields. Strings themselves are never cached, so every property read repeats the lookup.
 */
namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
    using System;
    using System.Resources;

    internal class ResourceHelper
    {
        /// <summary>
        /// Created on the first DefaultResourceManager access and reused after that.
        /// </summary>
        private static ResourceManager m_DefResource;
        /// <summary>
        /// Created on the first GetString call; if its constructor throws, the field stays null and
        /// the next call tries again.
        /// </summary>
        private static SorcHelper _instance;

        /// <summary>
        /// Looks up the embedded resources under the base name
        /// Tortaza.SmartOffice.Client.SmartExportPro.Resources in the assembly that defines the
        /// Resources type.
        /// </summary>
        internal static ResourceManager DefaultResourceManager =>
            m_DefResource ??= new ResourceManager("Tortaza.SmartOffice.Client.SmartExportPro.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Returns the SORC text when it is non-empty, otherwise the embedded resource. It returns
        /// an empty string when an exception occurs. It can return null when the fallback has no
        /// entry, because ResourceManager.GetString returns null for a missing name.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string str = string.Empty;
            try
            {
                // Any exception from this point on, including from GetStrByResourceId, skips the
                // fallback below and returns the empty string.
                _instance ??= new SorcHelper(Tortaza.SmartOffice.Client.SmartExportPro.Constants.Globals.SORC_APPID);
                str = _instance.GetStrByResourceId(resourceid);
                // Both null and empty SORC results count as missing, so an id defined as empty
                // text in SORC still gets the embedded value.
                if (string.IsNullOrEmpty(str))
                {
                    // ResourceManager.GetString uses the current UI culture and falls back through
                    // parent cultures to the neutral resources.
                    str = DefaultResourceManager.GetString(resourceid);
                }
            }
            catch (Exception exception)
            {
                // Failures are logged rather than rethrown, so property readers never see an
                // exception from here.
                Util.LogException(exception);
            }
            return str;
        }

        /// <summary>
        /// ExportList.Run joins APPNAME and APPNAME_EXPORT into its message box captions, so both
        /// lookups run for every dialog.
        /// </summary>
        internal static string APPNAME => GetString("APPNAME");

        internal static string APPNAME_DYNAMIC_REPORT => GetString("APPNAME_DYNAMIC_REPORT");

        internal static string APPNAME_EXCEL_TEMPLATE => GetString("APPNAME_EXCEL_TEMPLATE");

        internal static string APPNAME_EXPORT => GetString("APPNAME_EXPORT");

        internal static string BTN_CANCEL_TEXT => GetString("BTN_CANCEL_TEXT");

        internal static string BTN_CLOSE_TEXT => GetString("BTN_CLOSE_TEXT");

        internal static string BTN_OK_TEXT => GetString("BTN_OK_TEXT");

        internal static string BTN_PRINT_TEXT => GetString("BTN_PRINT_TEXT");

        internal static string CHK_EMPLOYER_TEXT => GetString("CHK_EMPLOYER_TEXT");

        internal static string CHK_SPOUSE_TEXT => GetString("CHK_SPOUSE_TEXT");

        internal static string CONTACT_DETAIL_DLG_TEXT => GetString("CONTACT_DETAIL_DLG_TEXT");

        internal static string DYMO_INSTALL_URL => GetString("DYMO_INSTALL_URL");

        internal static string GROUP_FILTER_DETAILS_HELP => GetString("GROUP_FILTER_DETAILS_HELP");

        internal static string GROUPBOX_UPLOAD_MAIN => GetString("GROUPBOX_UPLOAD_MAIN");

        internal static string INTEREST_PARTY_DLG_TEXT => GetString("INTEREST_PARTY_DLG_TEXT");

        internal static string LBL_ADV_FILETER_PASTEVENT => GetString("LBL_ADV_FILETER_PASTEVENT");

        internal static string LBL_ADV_FILTER_AFTER => GetString("LBL_ADV_FILTER_AFTER");

        internal static string LBL_ADV_FILTER_BEFORE => GetString("LBL_ADV_FILTER_BEFORE");

        internal static string LBL_ADV_FILTER_DATERANGE => GetString("LBL_ADV_FILTER_DATERANGE");

        internal static string LBL_ADV_FILTER_EQUAL => GetString("LBL_ADV_FILTER_EQUAL");

        internal static string LBL_ADV_FILTER_EVENT => GetString("LBL_ADV_FILTER_EVENT");

        internal static string LBL_ADV_FILTER_FUTEREVENT => GetString("LBL_ADV_FILTER_FUTEREVENT");

        internal static string LBL_ADV_FILTER_NEXT => GetString("LBL_ADV_FILTER_NEXT");

        internal static string LBL_ADV_FILTER_NUMBER => GetString("LBL_ADV_FILTER_NUMBER");

        internal static string LBL_ADV_FILTER_OPERATION => GetString("LBL_ADV_FILTER_OPERATION");

        internal static string LBL_ADV_FILTER_PREVIOUS => GetString("LBL_ADV_FILTER_PREVIOUS");

        internal static string LBL_ADV_FILTER_RELATIVETO_DAY => GetString("LBL_ADV_FILTER_RELATIVETO_DAY");

        internal static string LBL_ADV_FILTER_RELATIVETO_MONTH => GetString("LBL_ADV_FILTER_RELATIVETO_MONTH");

        internal static string LBL_ADV_FILTER_RELATIVETO_UNIT => GetString("LBL_ADV_FILTER_RELATIVETO_UNIT");

        internal static string LBL_ADV_FILTER_RELATIVETO_VALUE => GetString("LBL_ADV_FILTER_RELATIVETO_VALUE");

        internal static string LBL_ADV_FILTER_RELATIVETO_YEAR => GetString("LBL_ADV_FILTER_RELATIVETO_YEAR");

        internal static string LBL_ADV_FILTER_SPECIFIC_DATE => GetString("LBL_ADV_FILTER_SPECIFIC_DATE");

        internal static string LBL_CASE => GetString("LBL_CASE");

        internal static string LBL_FILTER_CRITERIA => GetString("LBL_FILTER_CRITERIA");

        internal static string LBL_FILTER_DETAILS_COLNAME => GetString("LBL_FILTER_DETAILS_COLNAME");

        internal static string LBL_FILTER_DETAILS_FROM => GetString("LBL_FILTER_DETAILS_FROM");

        internal static string LBL_FILTER_DETAILS_HELP => GetString("LBL_FILTER_DETAILS_HELP");

        internal static string LBL_FILTER_DETAILS_IGNOREYEAR => GetString("LBL_FILTER_DETAILS_IGNOREYEAR");

        internal static string LBL_FILTER_DETAILS_OPERATOR => GetString("LBL_FILTER_DETAILS_OPERATOR");

        internal static string LBL_FILTER_DETAILS_TABLE => GetString("LBL_FILTER_DETAILS_TABLE");

        internal static string LBL_FILTER_DETAILS_TO => GetString("LBL_FILTER_DETAILS_TO");

        internal static string LBL_FILTER_DETAILS_VALUE => GetString("LBL_FILTER_DETAILS_VALUE");

        internal static string LBL_FILTER_MESSAGE => GetString("LBL_FILTER_MESSAGE");

        internal static string LBL_OFFICE => GetString("LBL_OFFICE");

        internal static string LBL_PLAN => GetString("LBL_PLAN");

        internal static string LBL_POLICY => GetString("LBL_POLICY");

        internal static string LBL_REPORT_TITLE => GetString("LBL_REPORT_TITLE");

        internal static string LBL_SELECTION => GetString("LBL_SELECTION");

        internal static string LBL_UPLOAD_DESCRIPTION => GetString("LBL_UPLOAD_DESCRIPTION");

        internal static string LBL_UPLOAD_FILE_PATH => GetString("LBL_UPLOAD_FILE_PATH");

        internal static string LBL_UPLOAD_KEYWORD => GetString("LBL_UPLOAD_KEYWORD");

        internal static string MSG_DYMO_PRINTER_NOT_FOUND => GetString("MSG_DYMO_PRINTER_NOT_FOUND");

        internal static string MSG_DYMO_SETUP_NOT_FOUND => GetString("MSG_DYMO_SETUP_NOT_FOUND");

        internal static string MSG_INVALID_FILE_FORMAT => GetString("MSG_INVALID_FILE_FORMAT");

        /// <summary>
        /// Shown by ExportList.Run when no report data could be downloaded.
        /// </summary>
        internal static string MSG_INVALID_SSEXPORT => GetString("MSG_INVALID_SSEXPORT");

        /// <summary>
        /// Text of the Yes/No question in ExportList.Run; Yes keeps all sheets merged.
        /// </summary>
        internal static string MSG_MULTIPLESHEET => GetString("MSG_MULTIPLESHEET");

        internal static string MSG_NO_ADDRESS => GetString("MSG_NO_ADDRESS");

        internal static string MSG_NO_POLICY => GetString("MSG_NO_POLICY");

        /// <summary>
        /// Progress bar text set while DownloadReportData waits for the server.
        /// </summary>
        internal static string MSG_PBAR_DOWNLOADING_DATA => GetString("MSG_PBAR_DOWNLOADING_DATA");

        internal static string MSG_PBAR_DOWNLOADING_DETAILS => GetString("MSG_PBAR_DOWNLOADING_DETAILS");

        internal static string MSG_PBAR_DOWNLOADING_FILTER => GetString("MSG_PBAR_DOWNLOADING_FILTER");

        internal static string MSG_PBAR_DOWNLOADING_TEMPLATE => GetString("MSG_PBAR_DOWNLOADING_TEMPLATE");

        /// <summary>
        /// Progress bar text shown while ExcelHelper fills the workbook.
        /// </summary>
        internal static string MSG_PBAR_GENERATING_EXCEL => GetString("MSG_PBAR_GENERATING_EXCEL");

        internal static string MSG_PROGRESSING => GetString("MSG_PROGRESSING");

        internal static string MSG_REQUESTING_SO => GetString("MSG_REQUESTING_SO");

        internal static string MSG_SELECT_CONTACT => GetString("MSG_SELECT_CONTACT");

        internal static string MSG_SELECT_FILE => GetString("MSG_SELECT_FILE");

        internal static string MSG_TEMPLATE_DESCRIPTION_EMPTY => GetString("MSG_TEMPLATE_DESCRIPTION_EMPTY");

        internal static string MSG_TEMPLATE_FILEPATH_EMPTY => GetString("MSG_TEMPLATE_FILEPATH_EMPTY");

        internal static string MSG_UPLOAD_FAIL => GetString("MSG_UPLOAD_FAIL");

        internal static string MSG_UPLOAD_SUCCESSFUL => GetString("MSG_UPLOAD_SUCCESSFUL");

        internal static string MSG_UPOLADING_TEMPLATE => GetString("MSG_UPOLADING_TEMPLATE");

        internal static string SS_ADDRESS => GetString("SS_ADDRESS");

        internal static string SS_CONTACTNAME => GetString("SS_CONTACTNAME");

        internal static string SS_ROLE => GetString("SS_ROLE");

        /// <summary>
        /// Like every property above, this one simply forwards its own name as the resource id, so
        /// a renamed property must keep the id string matching the resource entry.
        /// </summary>
        internal static string SS_TYPE => GetString("SS_TYPE");
    }
}
