/*
 * Settings for the Excel toolbar: application and bar names, the button caption, a numeric app id,
 * and the user messages shown when a restart is pending or no session can be made.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    internal class ExcelBarConstants
    {
        internal static readonly int SORC_APPID = 21;
        /// <summary>
        /// Excel 2007 reports its version as 12, so this is compared against the host's numeric
        /// version.
        /// </summary>
        internal static readonly double EXCEL2007 = 12;
        internal static readonly string AppName = "SmartOffice Report";
        internal static readonly string BARNAME = "SmartOfficeReport";
        internal static readonly string COMMANDBARS = "CommandBars";
        internal static readonly string ACTIVEEXPLORER = "ActiveExplorer";

        internal static readonly string BTN_REPORT = "Dynamic Reports";

        internal static readonly string MSG_NeedsMachineRestart =
            "Your SmartOffice Desktop Integrations were recently upgraded. You must restart your computer before using this SmartOffice feature.";

        internal static readonly string MSG_SIERROR_INVALID_SESSION =
            "A valid session could not be established with SmartOffice.\n\r" +
            "Please re-login into SmartOffice to continue the process.";
    }
}
