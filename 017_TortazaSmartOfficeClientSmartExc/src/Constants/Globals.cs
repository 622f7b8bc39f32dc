/*
 * Shared names used across the plugin: registry key paths and value names, folder names for cache,
 * temp, log and export locations, command bar and ribbon attribute names, and role identifiers
 * kept as strings. Most fields are static readonly. CMDBAR_POSITION and COMMA are plain static
 * fields, so any code can reassign them at run time.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    internal class Globals
    {
        internal static readonly string response = "response";
        internal static readonly string DIR_CACHEFOLDER_NAME = "SODI Cache";

        // Registry
        internal static readonly string RegPath_SODI = "Software\\Tortaza Inc\\SODI";
        /// <summary>
        /// The value names below are read under RegPath_SODI, not under the soxls key declared
        /// further down.
        /// </summary>
        internal static readonly string RegKey_SOVersion = "SOVersion";
        internal static readonly string RegKey_TempFileExpirationInMinutes = "TempFileExpirationInMinutes";
        internal static readonly string RegKey_SODMUpdateCacheInterval = "SODMUpdateCacheInterval";
        internal static readonly string RegKey_LastCacheDownloadTime = "LastCacheDownloadTime";
        internal static readonly string RegKey_Launch_SBDXO_With_Office = "Launch_SBDXO_With_Office";

        internal static readonly string RegPath_SOPro_soxls = "Software\\Tortaza Inc\\SOPro\\soxls";
        internal static readonly string RegKey_SOPro_soxls_dynamicreport = "dynamicreport";

        /// <summary>
        /// These two timing values are plain ints; the code that uses them sets their unit.
        /// </summary>
        public static readonly int SLEEP_TIME = 2000;
        public static readonly int DELAY_TIME = 15000;

        internal static readonly string DIR_SAFEDIRECTORY_SMARTEXPORT = "Documents for SmartOffice\\SmartExport";
        internal static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        /// <summary>
        /// The log folder is a subfolder of DIR_ROOT_NAME; SmartLog.GetLogDirPath adds it to the
        /// temp path.
        /// </summary>
        internal static readonly string DIR_LOG_NAME = "Tortaza Inc\\SmartExcelReportPlugin";
        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        internal static readonly string DIR_CACHE_NAME = "cache";

        internal static readonly string APPNAME = "SmartExcelReportPlugin";
        internal static readonly string WINDIR = "WINDIR";

        /// <summary>
        /// Static initializers run in textual order, so APPNAME must stay above this line; the
        /// value here is SmartExcelReportPlugin.zip.
        /// </summary>
        internal static readonly string ZIP_LOGFILE_NAME = APPNAME + ".zip";

        internal static readonly string ATTR_LABEL = "label";

        internal static readonly string ATTR_SCREENTIP = "screentip";

        internal static readonly string BARNAME = "SmartBar";

        internal static readonly string ACTIVEEXPLORER = "ActiveExplorer";

        internal static readonly string COMMANDBARS = "CommandBars";

        internal static readonly string CONTEXT_MENU = "Context Menu";

        /// <summary>
        /// This field is not readonly, so a change made at run time is seen by every later reader.
        /// </summary>
        internal static string CMDBAR_POSITION = "POSITION";

        internal static string COMMA = ",";
        internal static readonly string SmartOffice = "SmartOffice";
        internal static readonly string FILE_NAME_DYNREPORT = "DynamicReport.xml";
        internal static readonly int SHOW_FAVOURITE_COUNT = 10;
        /// <summary>
        /// Role identifiers are kept as strings so they can be compared directly with values read
        /// from text or XML.
        /// </summary>
        internal static readonly string DATAEXPORT_ROLE = "157";
        internal static readonly string RUNDYNREPORT_ROLE = "158";
        internal static readonly string DYNAMICREPORT_ROLE = "81";
        internal static readonly string CONFIG_CLIENTMODULES_SMARTEXPORT = "soconfig.clientmodules.SmartExport";
    }
}
