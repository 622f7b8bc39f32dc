/*
 * Holds the constants shared by the analyzer: folder and file names, request ids, SmartAnalyzer
 * column names, and the config node names and container used for the log upload. Every field is
 * static readonly, so callers read them without creating an instance.
 */
namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    class Constants
    {
        public Constants()
        {
        }

        #region File/Folder Names, AppName, AppVersion

        internal static readonly string APP_NAME = "SmartOfficeAnalyzer";

        /// <summary>
        /// Contains a backslash, so it names two nested folders when combined into a path.
        /// </summary>
        internal static readonly string DIR_ROOT_NAME = @"Tortaza Inc\SmartOfficeAnalyzer";

        internal static readonly string DIR_LOG_NAME = "Logs";
        internal static readonly string LOGFILE_NAME = "SmartOfficeAnalyzer.log";

        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        internal static readonly string DIR_CACHE_NAME = "cache";
        /// <summary>
        /// Temp subfolder where CloudHelper.CreateZip writes the archive; it is separate from the
        /// COMPANY_NAME folder that gets zipped.
        /// </summary>
        internal static readonly string DIR_ZIPLOG_FOLDER_NAME = @"Tortaza Inc Logs";

        #endregion File/Folder Names

        #region RequestIds

        /// <summary>
        /// Request id strings; REQUESTID_SEARCH_OFFICE_SETTING is passed to Util.GetRequestByID,
        /// and the result is used as a format string that receives the office id.
        /// </summary>
        internal static readonly string REQUESTID_SMARTANALYZER_SEARCH = "SMARTANALYZER_SEARCH";
        internal static readonly string REQUESTID_SMARTANALYZER_SEARCH_COUNT = "SMARTANALYZER_SEARCH_COUNT";
        internal static readonly string REQUESTID_SMARTANALYZER_DELETE = "SMARTANALYZER_DELETE";
        internal static readonly string REQUESTID_SMARTANALYZER_UPDATE = "SMARTANALYZER_UPDATE";
        internal static readonly string REQUESTID_SMARTANALYZER_INSERT = "SMARTANALYZER_INSERT";
        internal static readonly string REQUESTID_SEARCH_OFFICE_SETTING = "SEARCH_OFFICE_SETTING";

        #endregion RequestIds

        #region Other Constants

        /// <summary>
        /// Used by CloudHelper both as the temp folder that gets zipped and as the zip and blob
        /// file name.
        /// </summary>
        internal static readonly string COMPANY_NAME = "Tortaza Inc";
        internal static readonly string OUTLOOK_PROGID = "Outlook.Application";
        internal static readonly int SLEEP_TIME = 3000;
        internal static readonly int SLEEP_TIME_500 = 500;
        internal static readonly int DELAY_TIME = 15000;

        #endregion Other Constants

        #region SmartAnalyzer Columns

        /// <summary>
        /// Nested static class, so column names read as Constants.SMARTANALYZER.COL_x.
        /// </summary>
        public static class SMARTANALYZER
        {
            public static readonly string COL_AnalyzerID = "AnalyzerID";
            public static readonly string COL_OfficeID = "OfficeID";
            public static readonly string COL_UserID = "UserID";
            public static readonly string COL_ReportDate = "ReportDate";
            public static readonly string COL_OperatingSystem = "OperatingSystem";
            public static readonly string COL_MSDotNetFWVersion = "MSDotNetFWVersion";
            public static readonly string COL_MSWordVersion = "MSWordVersion";
            public static readonly string COL_MSWordPath = "MSWordPath";
            public static readonly string COL_MSExcelVersion = "MSExcelVersion";
            public static readonly string COL_MSExcelPath = "MSExcelPath";
            public static readonly string COL_OutLookVersion = "OutLookVersion";
            public static readonly string COL_OutLookPath = "OutLookPath";
            public static readonly string COL_SOUtilityVersion = "SOUtilityVersion";
            public static readonly string COL_IEVersion = "IEVersion";
            public static readonly string COL_IsIEDefault = "IsIEDefault";
            public static readonly string COL_WindowsAdminRight = "WindowsAdminRight";
            public static readonly string COL_AlphaNum1 = "AlphaNum01";
            public static readonly string COL_AlphaNum2 = "AlphaNum02";
            public static readonly string COL_ComputerName = "ComputerName";
            public static readonly string COL_MonitorResolution = "MonitorResolution";
        }

        #endregion SmartAnalyzer Columns


        #region Azure-for-Sdi-logs

        /// <summary>
        /// Config node requested through SIHelper.GetSOConfigInfo; CloudHelper parses the reply as
        /// XML and reads the three nodes below from it to build the storage connection string.
        /// </summary>
        internal static readonly string SOCONFIG_AZURE_SDI_LOGS = "azure_sdi_logs";
        internal static readonly string SOCONFIG_NODE_END_POINT = "end_point";
        internal static readonly string SOCONFIG_NODE_ACCOUNT_NAME = "account_name";
        internal static readonly string SOCONFIG_NODE_ACCOUNT_KEY = "account_key";

        /// <summary>
        /// Blob container for uploaded logs, which CloudHelper creates if it does not exist yet.
        /// Azure container names must be lowercase.
        /// </summary>
        internal static readonly string AZURE_CONTAINER_NAME = "sdilogs";
        #endregion

    }
}
