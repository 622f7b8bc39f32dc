/*
 * Looks up display strings by key, first from a SorcHelper created with Constants.SORC_APPID and
 * then from the assembly's embedded resources when that gives nothing. GetString builds the helper
 * on first use and remembers a failed construction so it is not tried again.
 * DefaultResourceManager is created lazily once and then reused. Each named property passes its
 * own name as the key on every read, so no string is cached. Exceptions from both sources are
 * swallowed, so callers get text, an empty string or null instead of an error.
 */
using System;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class ResourceHelper
    {

        /// <summary>
        /// Built on the first read of DefaultResourceManager and kept for the life of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager m_DefResource;
        /// <summary>
        /// Stays null until a construction succeeds. After a failed one it stays null for good,
        /// because _sorcFailed blocks any retry.
        /// </summary>
        private static SorcHelper _instance;
        /// <summary>
        /// True only when the SorcHelper constructor threw. Once it is set, GetString stops trying
        /// the helper and goes straight to the embedded resources.
        /// </summary>
        private static bool _sorcFailed;

        /// <summary>
        /// GetString uses this only as the fallback; reading it directly skips the helper.
        /// </summary>
        internal static global::System.Resources.ResourceManager DefaultResourceManager
        {
            get
            {
                if ((m_DefResource == null))
                {
                    // The base name is looked up in the assembly that holds the Resources type. A
                    // missing resource set only shows up when GetString is called, not here.
                    m_DefResource = new global::System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SOFolderWatch.Resources", typeof(Resources).Assembly);
                }
                return m_DefResource;
            }
        }

        /// <summary>
        /// Worked case for "STR_OK": if the helper returns "OK", that is the result. If it returns
        /// null or "", the embedded resources are asked instead, and a key absent there gives null.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string resStr = string.Empty;
            try
            {
                // A null or empty key returns string.Empty before any helper is created.
                if (string.IsNullOrEmpty(resourceid)) return resStr;
                try
                {
                    if (_instance == null && !_sorcFailed)
                    {
                        // The flag is raised before the constructor call and lowered only after
                        // the call returns. A constructor that throws therefore leaves it true,
                        // the catch below swallows the error, and later calls skip construction.
                        _sorcFailed = true;
                        _instance = new SorcHelper(Constants.SORC_APPID);
                        _sorcFailed = false;
                    }
                    // A null result from GetStrByResourceId is handled the same as an empty one by
                    // the IsNullOrEmpty check that follows.
                    if (_instance != null) resStr = _instance.GetStrByResourceId(resourceid);
                }
                catch (Exception) { }
                // ResourceManager.GetString gives null for a key it does not hold, so the result
                // can be null even though it started as string.Empty.
                if (string.IsNullOrEmpty(resStr)) resStr = DefaultResourceManager.GetString(resourceid);
            }
            catch (Exception) { }
            // If the helper's constructor or lookup throws, the embedded resources are still tried.
            // If the fallback throws, this is whatever the SORC lookup returned.
            return resStr;
        }

        /// <summary>
        /// Each property below follows the same pattern: the key is the property's own name,
        /// spelled exactly. Every read repeats the full lookup, including a call into the helper
        /// when one exists.
        /// </summary>
        internal static string STR_ABOUT_COPYRIGHT
        {
            get
            {
                return GetString("STR_ABOUT_COPYRIGHT");
            }
        }

        internal static string STR_ABOUT_DESC
        {
            get
            {
                return GetString("STR_ABOUT_DESC");
            }
        }

        internal static string STR_ABOUT_VERSION
        {
            get
            {
                return GetString("STR_ABOUT_VERSION");
            }
        }

        internal static string STR_ABOUT_WARNING
        {
            get
            {
                return GetString("STR_ABOUT_WARNING");
            }
        }

        internal static string STR_ABOUTDIALOG_TITLE
        {
            get
            {
                return GetString("STR_ABOUTDIALOG_TITLE");
            }
        }

        internal static string STR_ACCESS_SETUP
        {
            get
            {
                return GetString("STR_ACCESS_SETUP");
            }
        }

        internal static string STR_APP_PAUSED
        {
            get
            {
                return GetString("STR_APP_PAUSED");
            }
        }

        internal static string STR_APPLY
        {
            get
            {
                return GetString("STR_APPLY");
            }
        }

        internal static string STR_APPNAME
        {
            get
            {
                return GetString("STR_APPNAME");
            }
        }

        internal static string STR_CANCEL
        {
            get
            {
                return GetString("STR_CANCEL");
            }
        }

        internal static string STR_CLOSE
        {
            get
            {
                return GetString("STR_CLOSE");
            }
        }

        internal static string STR_CLOSE_PENDING
        {
            get
            {
                return GetString("STR_CLOSE_PENDING");
            }
        }

        internal static string STR_DIR_ALREADY_MONITORED
        {
            get
            {
                return GetString("STR_DIR_ALREADY_MONITORED");
            }
        }

        internal static string STR_DIR_CONFIRM
        {
            get
            {
                return GetString("STR_DIR_CONFIRM");
            }
        }

        internal static string STR_DIR_REM
        {
            get
            {
                return GetString("STR_DIR_REM");
            }
        }

        internal static string STR_EXIT
        {
            get
            {
                return GetString("STR_EXIT");
            }
        }

        internal static string STR_FILETYPE_HEADER
        {
            get
            {
                return GetString("STR_FILETYPE_HEADER");
            }
        }

        internal static string STR_FILETYPE_INVALID
        {
            get
            {
                return GetString("STR_FILETYPE_INVALID");
            }
        }

        internal static string STR_FILETYPE_TEXT
        {
            get
            {
                return GetString("STR_FILETYPE_TEXT");
            }
        }

        internal static string STR_FOLDER_SELECT_DESC
        {
            get
            {
                return GetString("STR_FOLDER_SELECT_DESC");
            }
        }

        /// <summary>
        /// The embedded ResourceManager matches keys case-sensitively by default. The literal
        /// passed to GetString is what counts, so renaming a property without changing its literal
        /// keeps the old key.
        /// </summary>
        internal static string STR_MAX_WATCH
        {
            get
            {
                return GetString("STR_MAX_WATCH");
            }
        }

        internal static string STR_MENU_ABOUT
        {
            get
            {
                return GetString("STR_MENU_ABOUT");
            }
        }

        internal static string STR_MENU_EXIT
        {
            get
            {
                return GetString("STR_MENU_EXIT");
            }
        }

        internal static string STR_MENU_PAUSE
        {
            get
            {
                return GetString("STR_MENU_PAUSE");
            }
        }

        internal static string STR_MENU_PENDING
        {
            get
            {
                return GetString("STR_MENU_PENDING");
            }
        }

        internal static string STR_MENU_POSTALL_PENDING
        {
            get
            {
                return GetString("STR_MENU_POSTALL_PENDING");
            }
        }

        internal static string STR_MENU_RESUME
        {
            get
            {
                return GetString("STR_MENU_RESUME");
            }
        }

        internal static string STR_MENU_SETUP
        {
            get
            {
                return GetString("STR_MENU_SETUP");
            }
        }

        internal static string STR_NOSETUP
        {
            get
            {
                return GetString("STR_NOSETUP");
            }
        }

        internal static string STR_OK
        {
            get
            {
                return GetString("STR_OK");
            }
        }

        internal static string STR_PAUSE_HEADER
        {
            get
            {
                return GetString("STR_PAUSE_HEADER");
            }
        }

        internal static string STR_PAUSE_HOUR
        {
            get
            {
                return GetString("STR_PAUSE_HOUR");
            }
        }

        internal static string STR_PAUSE_MINUTES
        {
            get
            {
                return GetString("STR_PAUSE_MINUTES");
            }
        }

        internal static string STR_PAUSE_SELECT
        {
            get
            {
                return GetString("STR_PAUSE_SELECT");
            }
        }

        internal static string STR_PAUSE_TEXT
        {
            get
            {
                return GetString("STR_PAUSE_TEXT");
            }
        }

        internal static string STR_PAUSE_TITLE
        {
            get
            {
                return GetString("STR_PAUSE_TITLE");
            }
        }

        /// <summary>
        /// No value is stored per property, so each read reflects whatever the helper returns at
        /// that moment.
        /// </summary>
        internal static string STR_POPUP_MESSAGE
        {
            get
            {
                return GetString("STR_POPUP_MESSAGE");
            }
        }

        internal static string STR_POPUP_POST
        {
            get
            {
                return GetString("STR_POPUP_POST");
            }
        }

        internal static string STR_POPUP_POSTCLICK_MSG
        {
            get
            {
                return GetString("STR_POPUP_POSTCLICK_MSG");
            }
        }

        internal static string STR_POSTLIST_ERRFILE
        {
            get
            {
                return GetString("STR_POSTLIST_ERRFILE");
            }
        }

        internal static string STR_POSTLIST_GROUPBOX_LABEL
        {
            get
            {
                return GetString("STR_POSTLIST_GROUPBOX_LABEL");
            }
        }

        internal static string STR_POSTLIST_LABELMSG
        {
            get
            {
                return GetString("STR_POSTLIST_LABELMSG");
            }
        }

        internal static string STR_POSTLIST_NAME
        {
            get
            {
                return GetString("STR_POSTLIST_NAME");
            }
        }

        internal static string STR_POSTLIST_NOFILES
        {
            get
            {
                return GetString("STR_POSTLIST_NOFILES");
            }
        }

        internal static string STR_POSTLIST_PATH
        {
            get
            {
                return GetString("STR_POSTLIST_PATH");
            }
        }

        internal static string STR_POSTLIST_POST
        {
            get
            {
                return GetString("STR_POSTLIST_POST");
            }
        }

        internal static string STR_POSTLIST_POSTMSG
        {
            get
            {
                return GetString("STR_POSTLIST_POSTMSG");
            }
        }

        internal static string STR_POSTLIST_REMMSG
        {
            get
            {
                return GetString("STR_POSTLIST_REMMSG");
            }
        }

        internal static string STR_POSTLIST_REMOVE
        {
            get
            {
                return GetString("STR_POSTLIST_REMOVE");
            }
        }

        internal static string STR_POSTLIST_TITLE
        {
            get
            {
                return GetString("STR_POSTLIST_TITLE");
            }
        }

        internal static string STR_PROMPT_HEADER
        {
            get
            {
                return GetString("STR_PROMPT_HEADER");
            }
        }

        internal static string STR_PROMPT_PAUSE
        {
            get
            {
                return GetString("STR_PROMPT_PAUSE");
            }
        }

        internal static string STR_PROMPT_PENDING
        {
            get
            {
                return GetString("STR_PROMPT_PENDING");
            }
        }

        internal static string STR_PROMPT_POST
        {
            get
            {
                return GetString("STR_PROMPT_POST");
            }
        }

        internal static string STR_PROMPT_TEXT
        {
            get
            {
                return GetString("STR_PROMPT_TEXT");
            }
        }

        internal static string STR_PROMPT_TITLE
        {
            get
            {
                return GetString("STR_PROMPT_TITLE");
            }
        }

        /// <summary>
        /// When neither source knows the key, this yields null rather than text, so callers that
        /// format it or read its Length will meet that case too.
        /// </summary>
        internal static string STR_RUNNING
        {
            get
            {
                return GetString("STR_RUNNING");
            }
        }

        internal static string STR_SELECT_FOLDER
        {
            get
            {
                return GetString("STR_SELECT_FOLDER");
            }
        }

        internal static string STR_SELECT_PENDING
        {
            get
            {
                return GetString("STR_SELECT_PENDING");
            }
        }

        internal static string STR_SELECT_TYPE
        {
            get
            {
                return GetString("STR_SELECT_TYPE");
            }
        }

        internal static string STR_SETUP_ADDDIR
        {
            get
            {
                return GetString("STR_SETUP_ADDDIR");
            }
        }

        internal static string STR_SETUP_ADDTYPE
        {
            get
            {
                return GetString("STR_SETUP_ADDTYPE");
            }
        }

        internal static string STR_SETUP_ALERTTEXT
        {
            get
            {
                return GetString("STR_SETUP_ALERTTEXT");
            }
        }

        internal static string STR_SETUP_BOTH
        {
            get
            {
                return GetString("STR_SETUP_BOTH");
            }
        }

        internal static string STR_SETUP_DESCRIPTION
        {
            get
            {
                return GetString("STR_SETUP_DESCRIPTION");
            }
        }

        internal static string STR_SETUP_GRPALERT
        {
            get
            {
                return GetString("STR_SETUP_GRPALERT");
            }
        }

        internal static string STR_SETUP_GRPSTARTUP
        {
            get
            {
                return GetString("STR_SETUP_GRPSTARTUP");
            }
        }

        internal static string STR_SETUP_GRPTYPE
        {
            get
            {
                return GetString("STR_SETUP_GRPTYPE");
            }
        }

        internal static string STR_SETUP_POPUP
        {
            get
            {
                return GetString("STR_SETUP_POPUP");
            }
        }

        internal static string STR_SETUP_PROMPT
        {
            get
            {
                return GetString("STR_SETUP_PROMPT");
            }
        }

        internal static string STR_SETUP_REMDIR
        {
            get
            {
                return GetString("STR_SETUP_REMDIR");
            }
        }

        internal static string STR_SETUP_REMTYPE
        {
            get
            {
                return GetString("STR_SETUP_REMTYPE");
            }
        }

        internal static string STR_SETUP_STARTUP
        {
            get
            {
                return GetString("STR_SETUP_STARTUP");
            }
        }

        internal static string STR_SETUP_SUBDIR
        {
            get
            {
                return GetString("STR_SETUP_SUBDIR");
            }
        }

        internal static string STR_SETUP_TAGALL_TOOLTIP
        {
            get
            {
                return GetString("STR_SETUP_TAGALL_TOOLTIP");
            }
        }

        internal static string STR_SETUP_WATCHLIST
        {
            get
            {
                return GetString("STR_SETUP_WATCHLIST");
            }
        }

        internal static string STR_TYPE_CONFIRM
        {
            get
            {
                return GetString("STR_TYPE_CONFIRM");
            }
        }

        internal static string STR_TYPE_REM
        {
            get
            {
                return GetString("STR_TYPE_REM");
            }
        }

        /// <summary>
        /// Every member is static, so creating an instance neither runs GetString nor builds either
        /// source.
        /// </summary>
        public ResourceHelper()
        {
        }
    }
}
