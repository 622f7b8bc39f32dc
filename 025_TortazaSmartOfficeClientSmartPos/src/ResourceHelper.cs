/*
 * Resolves display text by key. Each property passes a fixed key to GetString, which first asks a
 * lazily created SorcHelper and then, if that gives null or empty text or throws, reads the same
 * key from the assembly's embedded resource set. The helper and the ResourceManager are each built
 * on first use and kept in static fields, so later lookups reuse them. Errors from either source
 * are caught and logged through Util.LogException, and the caller gets whatever text was found,
 * possibly empty or null.
 */
using System;
using System.Text;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    class ResourceHelper
    {
        private static System.Resources.ResourceManager m_DefResource = null;
        /// <summary>
        /// Built once with Constants.SORC_APPID. If its constructor throws, the field stays null
        /// and construction is tried again on the next call.
        /// </summary>
        private static Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC.SorcHelper _instance;

        /// <summary>
        /// Gets the default resource file.
        /// We should never access the resource file directly, if not nesesarry, so stating this as internal.
        /// </summary>
        internal static System.Resources.ResourceManager DefaultResourceManager
        {
            get
            {
                // The base name plus the assembly that holds the Resources type locate the
                // embedded resource set.
                if (m_DefResource == null)
                {
                    m_DefResource = new System.Resources.ResourceManager(
                        "Tortaza.SmartOffice.Client.SmartPostEXPlugin.Resources",
                        typeof(Resources).Assembly);
                }
                return m_DefResource;
            }
        }

        /// <summary>
        /// A null or empty key returns an empty string without touching either source. Otherwise
        /// the result can be null, because ResourceManager.GetString returns null for a name it
        /// lacks. For example, if the helper returns "" for "BTN_YES_TEXT", the value comes from
        /// the resource file instead.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string result = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(resourceid))
                    return result;

                try
                {
                    // Construction sits inside the inner try, so a constructor failure is logged
                    // and the lookup still falls through to the resource file.
                    if (_instance == null)
                        _instance =
                            new SmartOfficeClientLib.SORC.SorcHelper(Constants.SORC_APPID);

                    // The string service is asked first; its text wins whenever it is non-empty, so
                    // the built-in resources only fill gaps, also when the service fails.
                    result = _instance.GetStrByResourceId(resourceid);
                }
                catch (Exception ex)
                {
                    // Swallowing the exception here is what lets the resource-file fallback below
                    // run.
                    Util.LogException(ex);
                }
                // SORC has failed, falling back on default resource.
                if (string.IsNullOrEmpty(result))
                    result = DefaultResourceManager.GetString(resourceid);
            }
            catch (Exception ex)
            {
                // This catches failures of the resource-file lookup, such as a missing manifest
                // resource; result then keeps its earlier value.
                Util.LogException(ex);
            }

            return result;
        }

        #region String Property

        /// <summary>
        /// Each property does a fresh lookup on every read, so the text is not cached here. A key
        /// must match its resource entry exactly, so APP_NAME and APPNAME are separate entries.
        /// </summary>
        internal static string APP_NAME
        {
            get { return GetString("APP_NAME"); }
        }

        internal static string APPNAME
        {
            get { return GetString("APPNAME"); }
        }

        internal static string BTN_ABORT_TEXT
        {
            get { return GetString("BTN_ABORT_TEXT"); }
        }

        internal static string BTN_NO_TEXT
        {
            get { return GetString("BTN_NO_TEXT"); }
        }

        internal static string BTN_RETRY_TEXT
        {
            get { return GetString("BTN_RETRY_TEXT"); }
        }

        internal static string BTN_YES_TEXT
        {
            get { return GetString("BTN_YES_TEXT"); }
        }

        internal static string BtnCancel_Text
        {
            get { return GetString("BtnCancel_Text"); }
        }

        internal static string BtnOK_Text
        {
            get { return GetString("BtnOK_Text"); }
        }

        internal static string DESCRIPTION
        {
            get { return GetString("DESCRIPTION"); }
        }

        internal static string MENUITEM_POST_LINK_TO_SO
        {
            get { return GetString("MENUITEM_POST_LINK_TO_SO"); }
        }

        internal static string MENUITEM_POST_TO_SO
        {
            get { return GetString("MENUITEM_POST_TO_SO"); }
        }

        internal static string MENUITEM_SMARTPOST_RUNNING
        {
            get { return GetString("MENUITEM_SMARTPOST_RUNNING"); }
        }

        internal static string MENUITEM_VIEW_LOG
        {
            get { return GetString("MENUITEM_VIEW_LOG"); }
        }

        internal static string MSG_ERROR_IN_PARAM
        {
            get { return GetString("MSG_ERROR_IN_PARAM"); }
        }

        internal static string MSG_HIDE_ERROR_DETAILS
        {
            get { return GetString("MSG_HIDE_ERROR_DETAILS"); }
        }

        internal static string MSG_SHOW_ERROR_DETAILS
        {
            get { return GetString("MSG_SHOW_ERROR_DETAILS"); }
        }

        internal static string MSG_SMARTPOST_RUNNING
        {
            get { return GetString("MSG_SMARTPOST_RUNNING"); }
        }

        internal static string SEL_FILE2POST
        {
            get { return GetString("SEL_FILE2POST"); }
        }

        internal static string SEL_FOLDER2POST
        {
            get { return GetString("SEL_FOLDER2POST"); }
        }

        /// <summary>
        /// Like every property above, this returns empty or null text instead of throwing when
        /// neither source has the key.
        /// </summary>
        internal static string SMARTDOCPOST_NAME
        {
            get { return GetString("SMARTDOCPOST_NAME"); }
        }

        #endregion
    }
}
