/*
 * Fixed names for the bridge: the file extension that is also the input's root element name, the
 * log file name, and the folder names Util joins under the temp path.
 */
namespace Tortaza.SmartOffice.Client.SmartDocumentBridge
{
    class Constants
    {

        internal static readonly string APP_NAME = "SmartDocumentBridge";
        internal static readonly string APP_EXTN = "sodoc";
        internal static readonly string LOGFILE_NAME = APP_NAME + ".log";
        internal static readonly string DIR_ROOT_NAME = "Tortaza Inc\\" + APP_NAME;
        internal static readonly string DIR_LOG_NAME = "Logs";
        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        internal static readonly string TEMP_PARAM_FILE = "param.xml";
    }
}
