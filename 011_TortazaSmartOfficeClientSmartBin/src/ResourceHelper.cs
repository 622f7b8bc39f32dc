using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using System.Resources;
using System.Reflection;
using System;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Static lookup of on-screen text. Each property passes its key to GetString, which prefers
    /// text set up on the server and falls back to the text built into the program.
    /// </summary>
    internal class ResourceHelper
    {
        #region PRIVATE MEMBERS
        /// <summary>
        /// Filled on first read of DefaultResourceManager. Do not read this field directly, because
        /// it may still be null.
        /// </summary>
        private static ResourceManager m_DefResource;
        /// <summary>
        /// The server-side text source, shared by all lookups and created on the first call to
        /// GetString.
        /// </summary>
        private static SorcHelper _instance;
        #endregion

        #region PROPERTIES

        /// <summary>
        /// to get the resource manager object
        /// </summary>
        internal static System.Resources.ResourceManager DefaultResourceManager
        {
            get
            {
                // Only the creation of the manager is guarded here. Lookups on the returned
                // manager are guarded by GetString.
                try
                {
                    if (m_DefResource == null)
                    {
                        // The base name must match the name of the embedded resources in the
                        // assembly that holds the Resources type. If it doesn't, the manager is
                        // still created, but GetString throws MissingManifestResourceException on
                        // first use, which GetString logs.
                        m_DefResource = new System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SmartBinderPro.Resources", typeof(Resources).Assembly);
                    }
                }
                catch (Exception ex)
                {
                    // If creation fails, the field stays null and null is returned. The next read
                    // tries to create it again.
                    Util.LogException(ex);
                }
                // Created on first read and kept for the life of the process, so every label
                // shares one resource manager.
                return m_DefResource;
            }
        }
        #endregion
        
        #region METHODS

        /// <summary>
        /// To fetch desired string associated with resourceid from appropriate resource file.
        /// checks 1st in SORCResources
        /// then in respective locale specific resources
        /// then in respective language resources
        /// finally in default resources
        /// </summary>
        /// <param name="resourceid">for which string need to fetch</param>
        /// <returns>returns desired string</returns>
        internal static string GetString(string resourceid)
        {
            // Starts empty so that if the server lookup throws before any value is set, callers
            // get an empty string rather than null.
            string strvalue = string.Empty;
            try
            {
                // 1st find label in database
                if (_instance == null)
                {
                    // The helper is built once with the application id and then reused for every
                    // lookup. If its constructor throws, the field stays null and the next call
                    // tries again.
                    _instance = new SorcHelper(Globals.APP_ID);
                }
                // Text from the server always wins, even when the resource file also has the key.
                // Only a null or empty result falls through to the built-in text. A value of only
                // spaces counts as found and is shown.
                strvalue = _instance.GetStrByResourceId(resourceid);
                // The fallback uses ResourceManager.GetString, which looks in the current UI
                // culture first, then its parent language, then the default resources. If no level
                // has the key, it returns null, so callers can get null back.
                if (String.IsNullOrEmpty(strvalue))
                {
                    // find label or string in resource file
                    strvalue = DefaultResourceManager.GetString(resourceid);
                }
            }
            catch (Exception ex)
            {
                // Any failure from either source is logged and swallowed, so reading a label never
                // throws into the UI code.
                Util.LogException(ex);
            }
            // Can return the server text, the resource text, null when neither source has the key,
            // or empty after an exception. Callers should be ready for null or empty.
            return strvalue;
        }
        #endregion

        #region RESOURCE STRING

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string APP_NAME
        {
            get
            {
                // The key string must match both the server resource id and the resource file
                // entry exactly. Renaming the property does not rename the key. Each read does a
                // fresh lookup and nothing is cached here.
                return ResourceHelper.GetString("APP_NAME");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_CANCEL
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_CANCEL");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_CANCEL_PREVIEW_ALL
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_CANCEL_PREVIEW_ALL");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_PREVIEW
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_PREVIEW");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_PREVIEW_ALL
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_PREVIEW_ALL");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_PREVIEW_EDIT
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_PREVIEW_EDIT");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_PREVIEW_SEND
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_PREVIEW_SEND");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_PRINT
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_PRINT");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string BTN_TXT_SEND
        {
            get
            {
                return ResourceHelper.GetString("BTN_TXT_SEND");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string LBL_TXT_CONTACTS
        {
            get
            {
                return ResourceHelper.GetString("LBL_TXT_CONTACTS");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string LBL_TXT_NO_OF_PAGES
        {
            get
            {
                return ResourceHelper.GetString("LBL_TXT_NO_OF_PAGES");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string LBL_TXT_PRINTERS
        {
            get
            {
                return ResourceHelper.GetString("LBL_TXT_PRINTERS");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string LBL_TXT_TEMPLATE_NAME
        {
            get
            {
                return ResourceHelper.GetString("LBL_TXT_TEMPLATE_NAME");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string LBL_TXT_TOTAL_CONTACTS
        {
            get
            {
                return ResourceHelper.GetString("LBL_TXT_TOTAL_CONTACTS");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_BOX_CAPTION
        {
            get
            {
                return ResourceHelper.GetString("MSG_BOX_CAPTION");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_CONFIRM_CORR_STOP
        {
            get
            {
                return ResourceHelper.GetString("MSG_CONFIRM_CORR_STOP");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_CORR_ALREADY_DONE
        {
            get
            {
                return ResourceHelper.GetString("MSG_CORR_ALREADY_DONE");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_CORR_SUCCESSFULLY_DONE
        {
            get
            {
                return ResourceHelper.GetString("MSG_CORR_SUCCESSFULLY_DONE");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_ERROR_DOWNLOADING_DATA
        {
            get
            {
                return ResourceHelper.GetString("MSG_ERROR_DOWNLOADING_DATA");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_INITIALIZING
        {
            get
            {
                return ResourceHelper.GetString("MSG_INITIALIZING");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_INITIALIZING_CORR
        {
            get
            {
                return ResourceHelper.GetString("MSG_INITIALIZING_CORR");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_INVALID_CORR
        {
            get
            {
                return ResourceHelper.GetString("MSG_INVALID_CORR");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_LETTER_NOT_FOUND
        {
            get
            {
                return ResourceHelper.GetString("MSG_LETTER_NOT_FOUND");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_NOSESSION_BEFORE_WORKFLOW
        {
            get
            {
                return ResourceHelper.GetString("MSG_NOSESSION_BEFORE_WORKFLOW");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_NOSESSION_INBETWEEN_WORKFLOW
        {
            get
            {
                return ResourceHelper.GetString("MSG_NOSESSION_INBETWEEN_WORKFLOW");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_NOSESSION_TIMER_UP
        {
            get
            {
                return ResourceHelper.GetString("MSG_NOSESSION_TIMER_UP");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_PREPARING_CORR
        {
            get
            {
                return ResourceHelper.GetString("MSG_PREPARING_CORR");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_RETRIEVING_CORR_DETAIL
        {
            get
            {
                return ResourceHelper.GetString("MSG_RETRIEVING_CORR_DETAIL");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_SDI_WRONG_CREDENTIAL
        {
            get
            {
                return ResourceHelper.GetString("MSG_SDI_WRONG_CREDENTIAL");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_UPDATING_CORR_STATUS
        {
            get
            {
                return ResourceHelper.GetString("MSG_UPDATING_CORR_STATUS");
            }
        }

        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_VERIFYING_SO_SESSION
        {
            get
            {
                return ResourceHelper.GetString("MSG_VERIFYING_SO_SESSION");
            }
        }
        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_RELOADPRINTERS
        {
            get
            {
                return ResourceHelper.GetString("MSG_RELOADPRINTERS");
            }
        }
        ///<summary>
        /// This property returns value from resource file
        ///</summary>
        internal static string MSG_PROCESSING
        {
            get
            {
                return ResourceHelper.GetString("MSG_PROCESSING");
            }
        }

        /// <summary>
        /// This property returns value from resource file
        /// </summary>
        internal static string TXT_DONOTSHOWMSG
        {
            get
            {
                return ResourceHelper.GetString("TXT_DONOTSHOWMSG");
            }
        }

        /// <summary>
        /// This property returns value from resource file
        /// </summary>
        internal static string LBL_PRINTONBOTHSIDE
        {
            get
            {
                return ResourceHelper.GetString("LBL_PRINTONBOTHSIDE");
            }
        }

        #endregion

    }
}
