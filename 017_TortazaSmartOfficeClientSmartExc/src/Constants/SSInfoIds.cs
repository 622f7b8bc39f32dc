/*
 * Holds one string identifier whose value equals its field name.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    class SSInfoIds
    {
        internal static readonly string SearchAllReports = "SearchAllReports";
    }
}
