/*
 * Looks up display strings by resource key. It first asks a SorcHelper built with
 * Constants.SORC_APPID, then falls back to the assembly's embedded Resources table when that
 * returns nothing or throws. GetString holds the whole lookup; each static property just passes
 * its own name as the key, so every property read costs a full lookup. Both sources are created
 * lazily and kept in static fields shared by every caller in the process. Failures are logged
 * through LogWriter and never reach the caller, which may get string.Empty or null instead.
 */
using System;
using System.Text;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
	internal class ResourceHelper
    {
		/// <summary>
		/// Stays null until DefaultResourceManager is first read, then holds the same
		/// ResourceManager for the rest of the process.
		/// </summary>
		private static ResourceManager m_DefResource;
        /// <summary>
        /// Created on the first GetString call with a non-empty key. If its constructor throws, the
        /// field stays null, so the next call tries again and logs again.
        /// </summary>
        private static SorcHelper _instance;
		/// <summary>
		/// GetString uses this only as the fallback source, after SorcHelper gives nothing back.
		/// </summary>
		internal static ResourceManager DefaultResourceManager
		{
			get
			{
				if(m_DefResource == null)
				{
					// The base name must match the embedded resource name in the assembly that
					// contains the Resources class. If it does not, ResourceManager.GetString
					// throws MissingManifestResourceException, which GetString's outer catch logs.
					m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartBinderWordPlugin.Resources",typeof(Resources).Assembly);
				}
				return m_DefResource;
			}
		}

        /// <summary>
        /// Works in order: reject an empty key, ask SorcHelper, then use the embedded resources
        /// only if that gave null or "". For example, when SorcHelper returns "" for "APP_NAME" and
        /// the resources hold the key, the resource text is returned.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string preference = string.Empty;
            try
            {
                // Both null and "" return string.Empty at once, without creating SorcHelper or
                // touching the resources.
                if (string.IsNullOrEmpty(resourceid))
                    return preference;

                // This inner try keeps a SorcHelper failure, whether in construction or lookup,
                // from skipping the resource fallback below. Its exception is logged and
                // preference stays string.Empty.
                try
                {
                    if (_instance == null)
                        _instance = new SorcHelper(Constants.SORC_APPID);
                    preference = _instance.GetStrByResourceId(resourceid);
                }
                catch (Exception ex)
                {
                    LogWriter.Instance.LogException(ex);
                }
                // IsNullOrEmpty covers both a null and an empty answer from SorcHelper, so either
                // one sends the lookup to the embedded resources.
                if (string.IsNullOrEmpty(preference))
                    preference = DefaultResourceManager.GetString(resourceid);
            }
            catch (Exception ex)
            {
                // When the resource lookup throws, preference keeps whatever it held before the
                // failing call (string.Empty or SorcHelper's value) and that is returned.
                LogWriter.Instance.LogException(ex);
            }
            return preference;  
        }

        /// <summary>
        /// WMessageBox uses this as the caption of every message box it shows.
        /// </summary>
        internal static string APP_NAME
        {
            get
            {
                return GetString("APP_NAME");
            }
        }
        /// <summary>
        /// Like every property below, this calls GetString on each read with no caching of its own,
        /// so it can return null or "" when neither source has the key.
        /// </summary>
        internal static string BTN_CREATE_LETTER_NAME
        {
            get
            {
                return GetString("BTN_CREATE_LETTER_NAME");
            }
        }

        /// <summary>
        /// The 03 variants use keys of their own. A missing 03 key does not fall back to the key
        /// without the suffix; it goes through the same two-source lookup and can come back null.
        /// </summary>
        internal static string BTN_CREATE_LETTER_NAME03
        {
            get
            {
                return GetString("BTN_CREATE_LETTER_NAME03");
            }
        }

        /// <summary>
        /// Tooltip keys are looked up independently of their button name keys, so a button can get
        /// its name while its tooltip comes back empty.
        /// </summary>
        internal static string BTN_CREATE_LETTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_CREATE_LETTER_TOOLTIP");
            }
        }

        internal static string BTN_EDIT_REPORT_LETTER_NAME
        {
            get
            {
                return GetString("BTN_EDIT_REPORT_LETTER_NAME");
            }
        }

        internal static string BTN_EDIT_REPORT_LETTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_EDIT_REPORT_LETTER_TOOLTIP");
            }
        }

        internal static string BTN_EMAILSAVE_NAME
        {
            get
            {
                return GetString("BTN_EMAILSAVE_NAME");
            }
        }

        internal static string BTN_EMAILSAVE_TOOLTIP
        {
            get
            {
                return GetString("BTN_EMAILSAVE_TOOLTIP");
            }
        }

        internal static string BTN_EXPAND_NAME
        {
            get
            {
                return GetString("BTN_EXPAND_NAME");
            }
        }

        internal static string BTN_EXPAND_NAME03
        {
            get
            {
                return GetString("BTN_EXPAND_NAME03");
            }
        }

        internal static string BTN_EXPAND_TOOLTIP
        {
            get
            {
                return GetString("BTN_EXPAND_TOOLTIP");
            }
        }

        internal static string BTN_EZD_NAME
        {
            get
            {
                return GetString("BTN_EZD_NAME");
            }
        }

        internal static string BTN_EZD_TOOLTIP
        {
            get
            {
                return GetString("BTN_EZD_TOOLTIP");
            }
        }

        internal static string BTN_HEADERFOOTER_NAME
        {
            get
            {
                return GetString("BTN_HEADERFOOTER_NAME");
            }
        }

        internal static string BTN_HEADERFOOTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_HEADERFOOTER_TOOLTIP");
            }
        }

        internal static string BTN_INSERT_LETTER_NAME
        {
            get
            {
                return GetString("BTN_INSERT_LETTER_NAME");
            }
        }

        internal static string BTN_INSERT_LETTER_NAME03
        {
            get
            {
                return GetString("BTN_INSERT_LETTER_NAME03");
            }
        }

        internal static string BTN_INSERT_LETTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_INSERT_LETTER_TOOLTIP");
            }
        }

        internal static string BTN_INSERT_MC_NAME
        {
            get
            {
                return GetString("BTN_INSERT_MC_NAME");
            }
        }

        internal static string BTN_INSERT_MC_NAME03
        {
            get
            {
                return GetString("BTN_INSERT_MC_NAME03");
            }
        }

        internal static string BTN_INSERT_MC_TOOLTIP
        {
            get
            {
                return GetString("BTN_INSERT_MC_TOOLTIP");
            }
        }

        internal static string BTN_LOGEMAIL_NAME
        {
            get
            {
                return GetString("BTN_LOGEMAIL_NAME");
            }
        }

        internal static string BTN_LOGEMAIL_NAME03
        {
            get
            {
                return GetString("BTN_LOGEMAIL_NAME03");
            }
        }

        /// <summary>
        /// The popup name properties follow the same pattern: one key per property, looked up on
        /// every read.
        /// </summary>
        internal static string BTN_LOGEMAIL_POPUP_NAME
        {
            get
            {
                return GetString("BTN_LOGEMAIL_POPUP_NAME");
            }
        }

        internal static string BTN_LOGEMAIL_TOOLTIP
        {
            get
            {
                return GetString("BTN_LOGEMAIL_TOOLTIP");
            }
        }

        internal static string BTN_LOGEMAIL_TOOLTIP03
        {
            get
            {
                return GetString("BTN_LOGEMAIL_TOOLTIP03");
            }
        }

        internal static string BTN_LOGTRACE_NAME
        {
            get
            {
                return GetString("BTN_LOGTRACE_NAME");
            }
        }

        internal static string BTN_LOGTRACE_NAME03
        {
            get
            {
                return GetString("BTN_LOGTRACE_NAME03");
            }
        }

        internal static string BTN_LOGTRACE_TOOLTIP
        {
            get
            {
                return GetString("BTN_LOGTRACE_TOOLTIP");
            }
        }

        internal static string BTN_LOGTRACE_TOOLTIP03
        {
            get
            {
                return GetString("BTN_LOGTRACE_TOOLTIP03");
            }
        }

        internal static string BTN_MODIFY_LETTER_NAME
        {
            get
            {
                return GetString("BTN_MODIFY_LETTER_NAME");
            }
        }

        internal static string BTN_MODIFY_LETTER_NAME03
        {
            get
            {
                return GetString("BTN_MODIFY_LETTER_NAME03");
            }
        }

        internal static string BTN_MODIFY_LETTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_MODIFY_LETTER_TOOLTIP");
            }
        }

        /// <summary>
        /// The report-related button properties below differ only in the key string they pass.
        /// </summary>
        internal static string BTN_NEW_REPORT_FROM_LOCAL_NAME
        {
            get
            {
                return GetString("BTN_NEW_REPORT_FROM_LOCAL_NAME");
            }
        }

        internal static string BTN_NEW_REPORT_FROM_LOCAL_TOOLTIP
        {
            get
            {
                return GetString("BTN_NEW_REPORT_FROM_LOCAL_TOOLTIP");
            }
        }

        internal static string BTN_NEW_REPORT_LETTER_NAME
        {
            get
            {
                return GetString("BTN_NEW_REPORT_LETTER_NAME");
            }
        }

        internal static string BTN_NEW_REPORT_LETTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_NEW_REPORT_LETTER_TOOLTIP");
            }
        }

        internal static string BTN_PRINTSAVE_NAME
        {
            get
            {
                return GetString("BTN_PRINTSAVE_NAME");
            }
        }

        internal static string BTN_PRINTSAVE_TOOLTIP
        {
            get
            {
                return GetString("BTN_PRINTSAVE_TOOLTIP");
            }
        }

        /// <summary>
        /// If GetString logs an exception, this property still returns normally, with string.Empty
        /// or null.
        /// </summary>
        internal static string BTN_RECIPIENT_POPUP_NAME
        {
            get
            {
                return GetString("BTN_RECIPIENT_POPUP_NAME");
            }
        }

        internal static string BTN_REFRESH_NAME
        {
            get
            {
                return GetString("BTN_REFRESH_NAME");
            }
        }

        internal static string BTN_REFRESH_NAME03
        {
            get
            {
                return GetString("BTN_REFRESH_NAME03");
            }
        }

        internal static string BTN_REFRESH_TOOLTIP
        {
            get
            {
                return GetString("BTN_REFRESH_TOOLTIP");
            }
        }

        internal static string BTN_REFRESH_TOOLTIP03
        {
            get
            {
                return GetString("BTN_REFRESH_TOOLTIP03");
            }
        }

        internal static string BTN_RUN_REPORT_NAME
        {
            get
            {
                return GetString("BTN_RUN_REPORT_NAME");
            }
        }

        internal static string BTN_RUN_REPORT_TOOLTIP
        {
            get
            {
                return GetString("BTN_RUN_REPORT_TOOLTIP");
            }
        }

        internal static string BTN_SAVE_NAME
        {
            get
            {
                return GetString("BTN_SAVE_NAME");
            }
        }

        internal static string BTN_SAVE_POPUP_NAME
        {
            get
            {
                return GetString("BTN_SAVE_POPUP_NAME");
            }
        }

        internal static string BTN_SAVE_TOOLTIP
        {
            get
            {
                return GetString("BTN_SAVE_TOOLTIP");
            }
        }

        internal static string BTN_SAVEAS_NAME
        {
            get
            {
                return GetString("BTN_SAVEAS_NAME");
            }
        }

        internal static string BTN_SAVEAS_TOOLTIP
        {
            get
            {
                return GetString("BTN_SAVEAS_TOOLTIP");
            }
        }

        internal static string BTN_SAVECLOSE_NAME
        {
            get
            {
                return GetString("BTN_SAVECLOSE_NAME");
            }
        }

        internal static string BTN_SAVECLOSE_TOOLTIP
        {
            get
            {
                return GetString("BTN_SAVECLOSE_TOOLTIP");
            }
        }

        internal static string BTN_UNDO_NAME
        {
            get
            {
                return GetString("BTN_UNDO_NAME");
            }
        }

        internal static string BTN_UNDO_NAME03
        {
            get
            {
                return GetString("BTN_UNDO_NAME03");
            }
        }

        internal static string BTN_UNDO_TOOLTIP
        {
            get
            {
                return GetString("BTN_UNDO_TOOLTIP");
            }
        }

        /// <summary>
        /// The GROUP_ properties supply group and tab labels through the same lookup. A missing key
        /// gives null, so callers that set a label directly may need to handle that.
        /// </summary>
        internal static string GROUP_LOG_LABEL
        {
            get
            {
                return GetString("GROUP_LOG_LABEL");
            }
        }

        internal static string GROUP_MERGECODE_LABEL
        {
            get
            {
                return GetString("GROUP_MERGECODE_LABEL");
            }
        }

        internal static string GROUP_REPORT_TEMPLATE_LABEL
        {
            get
            {
                return GetString("GROUP_REPORT_TEMPLATE_LABEL");
            }
        }

        internal static string GROUP_SAVE_LABEL
        {
            get
            {
                return GetString("GROUP_SAVE_LABEL");
            }
        }

        internal static string GROUP_SEND_LABEL
        {
            get
            {
                return GetString("GROUP_SEND_LABEL");
            }
        }

        internal static string GROUP_TAB_LABEL
        {
            get
            {
                return GetString("GROUP_TAB_LABEL");
            }
        }

        internal static string GROUP_TEMPLATE_LABEL
        {
            get
            {
                return GetString("GROUP_TEMPLATE_LABEL");
            }
        }

        /// <summary>
        /// The MSG_ properties return message text as stored; any placeholders in the text are left
        /// for the caller to fill.
        /// </summary>
        internal static string MSG_AFTER_SAVE_NOTIFY
        {
            get
            {
                return GetString("MSG_AFTER_SAVE_NOTIFY");
            }
        }

        internal static string MSG_BEFORE_CLOSE
        {
            get
            {
                return GetString("MSG_BEFORE_CLOSE");
            }
        }

        internal static string MSG_BEFORE_INSERT_DOC
        {
            get
            {
                return GetString("MSG_BEFORE_INSERT_DOC");
            }
        }

        internal static string MSG_BEFORE_INSERT_HEADERFOOTER
        {
            get
            {
                return GetString("MSG_BEFORE_INSERT_HEADERFOOTER");
            }
        }

        internal static string MSG_EXPAND_MERGECODE
        {
            get
            {
                return GetString("MSG_EXPAND_MERGECODE");
            }
        }

        internal static string MSG_MULTISESSION_FOUND
        {
            get
            {
                return GetString("MSG_MULTISESSION_FOUND");
            }
        }

        internal static string MSG_OPEN_NEW_WINDOW
        {
            get
            {
                return GetString("MSG_OPEN_NEW_WINDOW");
            }
        }

        /// <summary>
        /// The MSG_SBAR_ keys are separate from the MSG_ keys above, even where the names look
        /// alike.
        /// </summary>
        internal static string MSG_SBAR_HEADER_ADDED
        {
            get
            {
                return GetString("MSG_SBAR_HEADER_ADDED");
            }
        }

        internal static string MSG_SBAR_MCODE_EXPANDED
        {
            get
            {
                return GetString("MSG_SBAR_MCODE_EXPANDED");
            }
        }

        internal static string MSG_SBAR_MCODE_EXPANDING
        {
            get
            {
                return GetString("MSG_SBAR_MCODE_EXPANDING");
            }
        }

        internal static string MSG_SBAR_OPENED
        {
            get
            {
                return GetString("MSG_SBAR_OPENED");
            }
        }

        internal static string MSG_SBAR_SAVED
        {
            get
            {
                return GetString("MSG_SBAR_SAVED");
            }
        }

        /// <summary>
        /// The last lookup property; it behaves exactly like the others, with a fresh two-source
        /// lookup on every read.
        /// </summary>
        internal static string TXT_OPEN_LOCAL_REPORT_TITLE
        {
            get
            {
                return GetString("TXT_OPEN_LOCAL_REPORT_TITLE");
            }
        }
	}
}
