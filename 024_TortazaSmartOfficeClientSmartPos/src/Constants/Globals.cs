using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Globals class, contains all the global constants and variables.
    /// </summary>
    internal class Globals
    {
        #region Fields

        ///<summary>Stores the application name
        ///</summary>
        internal static readonly string APP_NAME = "SmartPost";

        ///<summary>Stores the application id
        ///</summary>
        internal static readonly int SORC_APPID = 3;

        ///<summary>Stores the user id for the superuser
        ///</summary>
        public static readonly string ADMIN_USERID = "2";

        ///<summary>
        /// When a response comes which says new business was inserted, so based on this string,Policy Info panel needs to be shown.
        ///</summary>
        public static readonly string PCM = "PCM";

        ///<summary>
        /// Contact folder name inside smartadvisor server
        ///</summary>
        public static readonly string Contact = "Contact";

        ///<summary>
        /// Policy folder name inside smartadvisor server
        ///</summary>
        public static readonly string Policy = "Policy";

        ///<summary>
        /// KeyRelations folder name inside smartadvisor server
        ///</summary>
        public static readonly string KeyRelations = "KeyRelations";

        ///<summary>
        /// NewBusinesses folder name inside smartadvisor server
        ///</summary>
        public static readonly string NewBusinesses = "NewBusinesses";

        ///<summary>
        /// NewBusiness folder name inside smartadvisor server
        ///</summary>
        public static readonly string NewBusiness = "NewBusiness";

        ///<summary>
        /// Represents the root node of the response from the SmartAdvisor
        ///</summary>
        public static readonly string response = "response";

        ///<summary>
        /// Stores the root directory name
        ///</summary>
        public static readonly string DIR_ROOT_NAME = "Tortaza Inc\\SmartPost";

        ///<summary>
        /// Stores the log directory name for the application
        ///</summary>
        public static readonly string DIR_LOG_PATH = "Logs";

        ///<summary>
        /// File name for the log file
        ///</summary>
        public static readonly string LOGFILE_NAME = "SmartPost.log";

        ///<summary>
        /// Stores the log directory name for the application
        ///</summary>
        public static readonly string DIR_LOG_NAME = "Tortaza Inc\\SmartPost\\Logs\\SmartPost";
        
        ///<summary>
        /// Stores the temp directory name for the application
        ///</summary>
        public static readonly string DIR_TEMP_NAME = "TempFolder";

        ///<summary>
        /// Stores the Zip file name for the log file
        ///</summary>
        public static readonly string ZIP_LOGFILE_NAME = "SmartPost.zip";

        ///<summary>
        /// Cache directory in the local directory
        ///</summary>
        public static readonly string DIR_CACHE_NAME="cache";

    
        ///<summary>
        /// Registry key string for the Printing Status
        ///</summary> 
        public static readonly string RegKey_PrintingStatus = "PrintingStatus";

        /// <summary>
        /// Registry services path for SmartOffice Binder
        /// </summary>
        public static readonly string RegPath_SmartOffice_Binder = "SOFTWARE\\Tortaza Inc\\SmartOffice Binder";

        /// <summary>
        /// Sleep time in Milli seconds
        /// </summary>
        public static readonly int SLEEP_TIME = 3000;
        /// <summary>
        /// 5 Seconds in Milli seconds
        /// </summary>
        public static readonly int SLEEP_TIME_5SEC = 5000;
        /// <summary>
        /// Delay time in Milli seconds (15 secs)
        /// </summary>
        public static readonly int DELAY_TIME = 15000;

        /// <summary>
        /// Zero-based ListView column index, so 5 is the sixth column of the attachment and image
        /// list.
        /// </summary>
        public static readonly int Attachment_Image_LVColumnIndex = 5;
        /// <summary>
        /// Link table id for contacts, kept as a string to compare with ids read from XML.
        /// </summary>
        public static readonly string ContactTable = "1";

        /// <summary>
        /// Captured once from the current culture when Globals is first touched. A later change of
        /// CurrentCulture is not reflected.
        /// </summary>
        public static readonly string ShortDateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        #endregion

        /// <summary>
        /// Setting name under which the chosen contact search type is stored.
        /// </summary>
        internal static readonly string DialogSetting_ContactSearchType = "ContactSearchType";


        /// <summary>
        /// Corporate name for which the negative contact search is hidden.
        /// </summary>
        internal static readonly string CORP_NAME_GUARDIAN = "Guardian";
    }
}
