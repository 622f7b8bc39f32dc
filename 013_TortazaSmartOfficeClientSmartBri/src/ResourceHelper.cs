/*
 * Supplies localized UI text by resource ID, trying a SorcHelper source first and the assembly's
 * built-in resource table second. Both sources are created lazily on first use and kept in static
 * fields for later calls. Each entry property is a thin accessor that passes its own name as the
 * ID to GetString on every read, so nothing is cached per string.
 */
using System;
using System.Text;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO {
    class ResourceHelper {

        #region Members

        /// <summary>
        /// Built once by DefaultResourceManager and reused afterwards; stays null if that creation
        /// fails.
        /// </summary>
        private static ResourceManager m_DefResource;
        /// <summary>
        /// Created on the first GetString call with this program's APP_ID and reused afterwards.
        /// </summary>
        private static SorcHelper _instance;

        #endregion

        #region Properties
        static internal ResourceManager DefaultResourceManager {
            get {
                try {
                    // Only the manager is created here; ResourceManager loads its resource set on
                    // the first lookup, so a missing resource set surfaces later as an exception
                    // from GetString, not from this getter.
                    if (m_DefResource == null)
                        m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartBridgeDXO.Resources",
                                                           typeof(Resources).Assembly);
                } catch (Exception ex) {
                    Util.LogException(ex);
                }
                return m_DefResource;
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// A null or empty result from SorcHelper falls back to the built-in resources. Any
        /// exception is logged and the built-in resources are still tried; a key they lack gives
        /// null.
        /// </summary>
        static internal string GetString(string resourceid) {
            string str = string.Empty;
            try {
                // If the SorcHelper constructor throws, the field stays null and the next
                // GetString call tries again, while this call falls through to the catch and the
                // built-in resources.
                if (_instance == null)
                    _instance = new SorcHelper(Constants.APP_ID);

                str = _instance.GetStrByResourceId(resourceid);
                // Both null and "" from SorcHelper count as not found, so an ID mapped to empty
                // text there still takes the built-in value.
                if (string.IsNullOrEmpty(str))
                    str = DefaultResourceManager.GetString(resourceid);
            } catch (Exception ex) {
                Util.LogException(ex);
                // The fallback has its own try, so a second failure, such as a null manager, is
                // swallowed and str keeps string.Empty or the null or empty value SorcHelper
                // returned.
                try {
                    str = DefaultResourceManager.GetString(resourceid);
                } catch (Exception) { }
            }
            return str;
        }
        #endregion

        #region Entries

        /// <summary>
        /// The string key must match the resource ID exactly; a mismatch is not caught at compile
        /// time and gives the fallback result described on GetString.
        /// </summary>
        static internal string APP_NAME {
            get { return GetString("APP_NAME"); }
        }

        static internal string BALLOON_TXT_CORPID_HELP {
            get { return GetString("BALLOON_TXT_CORPID_HELP"); }
        }

        static internal string BALLOON_TXT_LOGIN {
            get { return GetString("BALLOON_TXT_LOGIN"); }
        }

        static internal string BALLOON_TXT_LOGOUT {
            get { return GetString("BALLOON_TXT_LOGOUT"); }
        }

        static internal string BALLOON_TXT_STARTED {
            get { return GetString("BALLOON_TXT_STARTED"); }
        }

        static internal string BTN_TXT_CANCEL {
            get { return GetString("BTN_TXT_CANCEL"); }
        }

        static internal string BTN_TXT_LOGIN {
            get { return GetString("BTN_TXT_LOGIN"); }
        }

        static internal string BTN_TXT_SAVE {
            get { return GetString("BTN_TXT_SAVE"); }
        }

        static internal string CheckBoxText_OfficeStartup {
            get { return GetString("CheckBoxText_OfficeStartup"); }
        }

        static internal string CheckBoxText_WindowsStartup {
            get { return GetString("CheckBoxText_WindowsStartup"); }
        }

        static internal string LBL_SDILogin {
            get { return GetString("LBL_SDILogin"); }
        }

        static internal string LBL_TXT_LEARNMORE {
            get { return GetString("LBL_TXT_LEARNMORE"); }
        }

        static internal string LBL_TXT_NEWVERSION_AVAILABLE {
            get { return GetString("LBL_TXT_NEWVERSION_AVAILABLE"); }
        }

        static internal string LBL_TXT_OFFICENAME {
            get { return GetString("LBL_TXT_OFFICENAME"); }
        }

        static internal string LBL_TXT_OPTIONS {
            get { return GetString("LBL_TXT_OPTIONS"); }
        }

        static internal string LBL_TXT_PASSWORD {
            get { return GetString("LBL_TXT_PASSWORD"); }
        }

        static internal string LBL_TXT_REMEMBERME {
            get { return GetString("LBL_TXT_REMEMBERME"); }
        }

        static internal string LBL_TXT_TITLE {
            get { return GetString("LBL_TXT_TITLE"); }
        }

        static internal string LBL_TXT_USERNAME {
            get { return GetString("LBL_TXT_USERNAME"); }
        }

        /// <summary>
        /// Every read repeats the full lookup, including a SorcHelper call, so code that shows this
        /// text repeatedly can hold the result instead of reading the property each time.
        /// </summary>
        static internal string MSG_AUTOLOGOFF_REMINDER {
            get { return GetString("MSG_AUTOLOGOFF_REMINDER"); }
        }

        static internal string MSG_CORPID_INVALID {
            get { return GetString("MSG_CORPID_INVALID"); }
        }

        static internal string MSG_LOGIN_FAILED {
            get { return GetString("MSG_LOGIN_FAILED"); }
        }

        static internal string MSG_PROCESSING {
            get { return GetString("MSG_PROCESSING"); }
        }

        static internal string MSG_SERVER_EMPTY {
            get { return GetString("MSG_SERVER_EMPTY"); }
        }

        static internal string MSG_SSO_ENABLED {
            get { return GetString("MSG_SSO_ENABLED"); }
        }

        static internal string MSG_VERIFYING_CORPID {
            get { return GetString("MSG_VERIFYING_CORPID"); }
        }

        static internal string RADIO_TXT_IDONTKNOW {
            get { return GetString("RADIO_TXT_IDONTKNOW"); }
        }

        static internal string RADIO_TXT_IKNOW {
            get { return GetString("RADIO_TXT_IKNOW"); }
        }

        static internal string TITLE_FORM_LOGIN {
            get { return GetString("TITLE_FORM_LOGIN"); }
        }

        static internal string TITLE_FORM_OPTIONS {
            get { return GetString("TITLE_FORM_OPTIONS"); }
        }

        /// <summary>
        /// The tray captions below are fetched at read time, so a menu built once keeps the strings
        /// returned at that moment.
        /// </summary>
        static internal string TRAY_MENU_ITEM_EXIT {
            get { return GetString("TRAY_MENU_ITEM_EXIT"); }
        }

        static internal string TRAY_MENU_ITEM_LOGIN {
            get { return GetString("TRAY_MENU_ITEM_LOGIN"); }
        }

        static internal string TRAY_MENU_ITEM_LOGOUT {
            get { return GetString("TRAY_MENU_ITEM_LOGOUT"); }
        }

        static internal string TRAY_MENU_ITEM_OPTIONS {
            get { return GetString("TRAY_MENU_ITEM_OPTIONS"); }
        }

        static internal string TRAY_MENU_ITEM_STARTWITH {
            get { return GetString("TRAY_MENU_ITEM_STARTWITH"); }
        }

        static internal string TRAY_MENU_ITEM_STARTWITH_MSO {
            get { return GetString("TRAY_MENU_ITEM_STARTWITH_MSO"); }
        }

        static internal string TRAY_MENU_ITEM_STARTWITH_WINDOWS {
            get { return GetString("TRAY_MENU_ITEM_STARTWITH_WINDOWS"); }
        }

        static internal string TRAY_MENU_ITEM_VIEWLOG {
            get { return GetString("TRAY_MENU_ITEM_VIEWLOG"); }
        }

        static internal string TRAY_TXT_ACTIVE_SESSION {
            get { return GetString("TRAY_TXT_ACTIVE_SESSION"); }
        }

        /// <summary>
        /// Like every entry here, this returns null when SorcHelper gives null or empty and the
        /// built-in table lacks the key, so callers that set control text get null rather than the
        /// key name.
        /// </summary>
        static internal string TRAY_TXT_INACTIVE_SESSION {
            get { return GetString("TRAY_TXT_INACTIVE_SESSION"); }
        }

        #endregion
    }
}
