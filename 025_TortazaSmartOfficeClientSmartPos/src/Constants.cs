/*
 * Holds shared string and number values for log, folder, parameter and registry names, read as
 * static fields by other code.
 */
namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    class Constants
    {
        /// <summary>
        /// The internal members are visible only inside this assembly; the others are public.
        /// </summary>
        internal static readonly string LOGFILE_NAME = "SmartLink for Windows Explorer.log";
        internal static readonly int SORC_APPID = 9;

        public static readonly string DIR_ROOT_PATH = @"Tortaza Inc\SmartPost";
        public static readonly string DIR_LOG_PATH = @"Logs";
        public static readonly string DIR_TEMP_NAME = @"TempFolder";
        public static readonly string PARAM_FILE_NAME = @"SmartPostParam";
        public static readonly string Return = "return";
        public static readonly string LinkId = @"LinkId";
        public static readonly string LinkTable = @"LinkTable";
        public static readonly string AlwaysZip = @"AlwaysZip";
        public static readonly string ShowBrowse = @"ShowBrowse";
        public static readonly string RegKey_TempCleanedOn = @"TempCleanedOn";
        /// <summary>
        /// A registry subkey path with no hive; the code that opens it chooses the root key.
        /// </summary>
        public static readonly string RegPath_Settings = @"SOFTWARE\Tortaza Inc\SODI\Settings";
    }
}
