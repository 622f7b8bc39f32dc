using System;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Names and values shared by the library's classes.
    /// </summary>
    public static class Constants
    {
        //Components and application
        public static readonly string APP_NAME = "SmartOfficeClientLib";

        //Directory/File Constants
        public static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        public static readonly string DIR_TEMP_NAME = "TempFolder";
        public static readonly string DIR_MYDOCUMENTS_ROOT = "Documents for SmartOffice";

        //Registry
        public static readonly string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        public static readonly string RegKey_SOVersion = "SOVersion";
        public static readonly string RegKey_IsTrayRunning = "IsTrayRunning";
        public static readonly string RegKey_TempFileExpirationInMinutes = "TempFileExpirationInMinutes";

        //SI response
        public static readonly string TXT_ERROR = "error";
        public static readonly string TXT_CODE = "code";
        public static readonly string TXT_ERRORCODE = "ErrorCode";
        public static readonly string TXT_ERRORDESCRIPTION = "ErrorDescription";
        public static readonly string error = "error";

        //*** SI ERROR RESPONSE CODES AND DESCRIPTION
        public static readonly string SIERROR_TXT_SERVICE_UNAVAILABLE = "503 Service Temporarily Unavailable";
        public static readonly int SIERROR_CODE_SERVICE_UNAVAILABLE = 503;
        public static readonly int SIERROR_CODE_LOGINFAILED = 2002;
        public static readonly int SIERROR_CODE_ACCTLOCKED = 2003;

        //Placeholders in the request templates (Resources.Request), replaced before sending
        public static readonly string User_Input1 = "USER_INPUT1";
        public static readonly string User_Input3 = "USER_INPUT3";

        /// <summary>
        /// Lookup list ids of the server (SBDXOLinkHelper.GetLookup).
        /// </summary>
        public enum eLookupId
        {
            ACTIVITYSUBTYPE = 20
        }

        /// <summary>
        /// Module ids of the server, sent as numbers (the ModuleID of the user's ModuleACL records)
        /// when module rights are asked.
        /// </summary>
        public enum eSOModuleID
        {
            PCM = 1,
            POLICY = 2,
            ECPGroupEmail = 3,
            ActivityManagement = 4,
            ChangeManagement = 5,
            CaseManagement = 6,
            Testing = 7
        }
    }
}
