/*
 * Holds the fixed values the launcher shares: the sopro extension and protocol name, the temp
 * folder names for logs and generated files, the 120-second default validity window for input, and
 * the request id and target used when fetching stored sopro data.
 */
namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    class Constants
    {
        internal static readonly int APP_ID = 116;
        /// <summary>
        /// Used as the file extension, the URL protocol and the XML element name that ReadInputInfo
        /// searches for.
        /// </summary>
        internal static readonly string APP_EXTN = "sopro";

        internal static readonly string DIR_ROOT_NAME = @"Tortaza Inc\SOProLauncher";
        internal static readonly string DIR_LOG_NAME = "Logs";
        internal static readonly string DIR_TEMP_NAME = "TempFolder";

        internal static readonly string LOGFILE_NAME = "SOProLauncher.log";

        internal static readonly string RegPath_SOPro_soxls = @"Software\Tortaza Inc\SOPro\soxls";
        internal static readonly string RegKey_SOPro_soxls_dynamicreport = "dynamicreport";

        internal static readonly int SOPRO_FILE_EXPIRATION_TIME = 120; //In seconds

        internal static readonly string REQUEST_APP_NAME = "SmartBridgeDXO";
        internal static readonly string REQUESTID_GET_SOPRODATA = "GET_SOPRODATA";
    }
}
