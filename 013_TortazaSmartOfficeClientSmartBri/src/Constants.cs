/*
 * Gathers the program's fixed names and values in one static class: enums with matching
 * display-string arrays for locations and server types, profile node names, registry paths and
 * value names, request IDs, configuration node names and login-lookup URL templates. It also holds
 * a few mutable static fields that serve as shared login and session state for the rest of the
 * program, read and written directly rather than through methods.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO {
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
    using System.Security;

    #region VARIABLE NAMES
    class Constants {
        /// <summary>
        /// defines Locations IDs
        /// </summary>
        public enum eLocation {
            /// <summary>
            /// Each member's numeric value doubles as an index into the Location array below, so
            /// NONE (0) maps to the "-- Select --" prompt and ASIA_PACIFIC (5) maps to "ASIA
            /// PACIFIC"; adding or reordering members means changing both together.
            /// </summary>
            NONE,
            USA,
            CANADA,
            JAPAN,
            BRAZIL,
            ASIA_PACIFIC
        }

        /// <summary>
        /// DXO Server
        /// </summary>
        public enum eDXOServerID {
            /// <summary>
            /// Unlike eDXOServerType, this list has no matching display array here and carries
            /// extra regional entries, so its values are not interchangeable with the server-type
            /// indexes.
            /// </summary>
            NONE,
            PROD,
            QA,
            DEV,
            CANADA,
            MS,
            DEMO,
            ASIA_PROD,
            ASIA_QA
        }

        /// <summary>
        /// DXO Server Type
        /// </summary>
        public enum eDXOServerType {
            /// <summary>
            /// Values 0 to 4 index the DXOServerType array in the same order, with NONE standing
            /// for the "-- Select --" prompt.
            /// </summary>
            NONE,
            PROD,
            QA,
            DEV,
            DEMO
        }

        //
        // Location strings as they appear in UI
        //
        public static string[] Location = {
            "-- Select --",
            "USA",
            "CANADA",
            "JAPAN",
            "BRAZIL",
            "ASIA PACIFIC"
        };

        //
        // DXO Server Type
        //
        public static string[] DXOServerType = {
            "-- Select --",
            "PROD",
            "QA",
            "DEV",
            "DEMO"
        };

        /// <summary>
        /// Passed to SorcHelper in ResourceHelper to select this program's localized strings.
        /// </summary>
        static internal readonly int APP_ID = 111;
        static internal readonly string APP_EXTN = "sbdxo";
        static internal readonly string NODE_OFFICEKNOWN = "OfficeKnown";
        static internal readonly string NODE_DXOSERVERTYPE = "DxoServerType";
        static internal readonly string NODE_LOCATION = "Location";
        static internal readonly string NODE_CORPID = "CorpId";
        static internal readonly string NODE_APPLIST = "applist";

        //
        // DXO helper constants
        //
        static internal readonly string DIR_ROOT_NAME = "Tortaza Inc\\SmartBridgeDXO";
        static internal readonly string DIR_LOG_NAME = "Logs";
        static internal readonly string LOGFILE_NAME = "SmartBridgeDXO.log";
        static internal readonly string PROFILE = "DXOSmartBridgeProfile.xml";
        static internal readonly string DIR_TEMP_NAME = "TempFolder";

        //
        // Request related constants
        //
        static internal readonly string REQUEST_APP_NAME = "SmartBridgeDXO";
        static internal readonly string REQUESTID_DXO_TEMPLATE = "DXO_TEMPLATE";
        static internal readonly string REQUESTID_SOUserAthentication = "SOUserAthentication";
        static internal readonly string REQUESTID_EmptyRequest = "EmptyRequest";
        static internal readonly string REQUESTID_UserDetailSearch = "UserDetailSearch";
        static internal readonly string REQUESTID_GetSiteDetails = "GetSiteDetails";
        static internal readonly string REQUESTID_GetConfiguration = "GetConfiguration";
        static internal readonly string REQUESTID_UserRoleSearch = "UserRoleSearch";
        static internal readonly string REQUESTID_UserLicenseSearch = "UserLicenseSearch";
        static internal readonly string REQUESTID_GetSessionTimeOut = "GetSessionTimeOut";

        //
        // Error related constants
        //
        static internal readonly string SIERROR_TXT_SERVICE_UNAVAILABLE = "503 Service Temporarily Unavailable";
        static internal readonly string TXT_ERROR = "error";
        static internal readonly string TXT_ERRORCODE = "ErrorCode";


        //
        // default session timeout
        static internal readonly int DefaultSessionTimeout = 240;
        static internal readonly int DefaultLoginTimeout = 60;

        //
        // config nodes
        //
        static internal readonly string ConfigNode_devcpp_smartbridgedxo = "devcpp.smartbridgedxo";
        static internal readonly string ConfigNode_devcpp_smartbridgedxo_session_timeout = "devcpp.smartbridgedxo.session_timeout";
        static internal readonly string ConfigNode_devcpp_smartbridgedxo_login_timeout = "devcpp.smartbridgedxo.login_timeout";
        static internal readonly string ConfigNode_devcpp_soconfig_versioninfo = "devcpp.soconfig.versioninfo";
        static internal readonly string ConfigNode_devcpp_soconfig_versioninfo_smartofficeversion = "devcpp.soconfig.versioninfo.smartofficeversion";

        static internal readonly string WIN_STARTUP_FILENAME = "SmartOffice Desktop Integrations – Login";

        /// <summary>
        /// Templates for string.Format in which {0} takes the office name; the _CA variant points
        /// at a separate host with the same query.
        /// </summary>
        static internal readonly string URL_SingleLoginApp = "https://login.example/SLConfiguration/singleLoginApp?_action=findserver&officename={0}&_subaction=dxo";
        static internal readonly string URL_SingleLoginApp_CA = "https://login-ca.example/SLConfiguration/singleLoginApp?_action=findserver&officename={0}&_subaction=dxo";
        static internal readonly string URL_LearnMore = "http://help.example/msplugin/help/en/index.htm#signing_in.htm";

        /// <summary>
        /// Registry subkey paths relative to a hive chosen by the reader; RegPath_Geo is the
        /// Windows per-user location key, whose Nation value holds the user's geographic ID.
        /// </summary>
        static internal readonly string RegPath_SODI = "Software\\Tortaza Inc\\SODI";
        static internal readonly string RegPath_ClickOnceNode = "Software\\Tortaza Inc\\ClickOnce Deployment";
        static internal readonly string RegPath_Geo = "Control Panel\\International\\Geo";

        static internal readonly string RegKey_SOVersionSBDXO = "SOVersion_SBDXO";
        static internal readonly string RegKey_Launch_SBDXO_With_Office = "Launch_SBDXO_With_Office";
        static internal readonly string RegKey_LastLoginOfficeSBDXO = "LastLoginOffice_SBDXO";
        static internal readonly string RegKey_LastLoginUserSBDXO = "LastLoginUser_SBDXO";
        static internal readonly string RegKey_LoginTimeoutSBDXO = "LoginTimeout_SBDXO";
        static internal readonly string RegKey_ClickOnceInstallationURL = "SDIInstallationURL";
        static internal readonly string RegKey_DefaultSOCorpKey = "DefaultSOCorpKey";
        static internal readonly string RegKey_IsSSOEnabled = "IsSSOEnabled";
        static internal readonly string RegKey_Nation = "Nation";

        static internal readonly string SYNC_PROFILE_PATH = "Tortaza Inc\\SmartOffice Sync\\Profiles.xml";

        /// <summary>
        /// Shared login and session state held as plain static fields, so every reader and writer
        /// in the program sees the same values; _credential starts null and _sessionTimeout starts
        /// at DefaultSessionTimeout (240).
        /// </summary>
        static internal SecureString _credential = null;
        static internal bool _HasLoginDetail = false;

        static internal string _sessionDetail = string.Empty;
        static internal int _sessionTimeout = DefaultSessionTimeout;
        static internal int _sessionTimeoutWarning = 5;

        static internal bool _IsDXOLogin = false;
        static internal int FileCreationTimeOut = 2;

        public static readonly string[] Critical_Columns = { "siteName", "DXOUserName", "password" };
        /// <summary>
        /// Windows geographic IDs for Canada and the USA, comparable with the Nation value under
        /// RegPath_Geo.
        /// </summary>
        static internal int GEOID_CANADA = 39;
        static internal int GEOID_USA = 244;

        public enum eOfficeKnown {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 of an unassigned eOfficeKnown matches
            /// neither YES nor NO.
            /// </summary>
            YES = 1,
            NO = 2
        }
    }
    #endregion
}
