using System;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// Interface texts by resource id: the SORC language file (Constants.SORC_APPID) first, then
    /// the embedded Resource.resx.
    /// </summary>
    internal class ResourceHelper
    {
        /// <summary>
        /// Created on the first lookup and reused afterwards. If its constructor throws, the field
        /// stays null and the next call tries again.
        /// </summary>
        private static SorcHelper _instance;

        internal static string GetString(string resourceid)
        {
            string text = string.Empty;
            try
            {
                // A null or empty id gives an empty string without touching either source.
                if (string.IsNullOrEmpty(resourceid))
                    return text;

                if (_instance == null)
                    _instance = new SorcHelper(Constants.SORC_APPID);

                // The SORC language file takes precedence. An empty result there falls back to the
                // embedded resx.
                text = _instance.GetStrByResourceId(resourceid);
                if (string.IsNullOrEmpty(text))
                    text = Resource.ResourceManager.GetString(resourceid, Resource.Culture);
            }
            catch (Exception)
            {
            }
            return text;
        }

        /// <summary>
        /// Each property passes its own name as the resource id. Renaming a property needs the same
        /// id in the SORC file and in Resource.resx. The resx lookup is case-sensitive.
        /// </summary>
        internal static string AdavancedOptionsPageTitle
        {
            get { return GetString("AdavancedOptionsPageTitle"); }
        }

        internal static string AppName
        {
            get { return GetString("AppName"); }
        }

        /// <summary>
        /// Every read repeats the lookup; only the SorcHelper is kept between calls.
        /// </summary>
        internal static string BTN_ABORT_TEXT
        {
            get { return GetString("BTN_ABORT_TEXT"); }
        }

        internal static string BTN_APPLY_TEXT
        {
            get { return GetString("BTN_APPLY_TEXT"); }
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

        internal static string BtnAdvancedOptions_Text
        {
            get { return GetString("BtnAdvancedOptions_Text"); }
        }

        internal static string BtnCancel_Text
        {
            get { return GetString("BtnCancel_Text"); }
        }

        internal static string BtnOK_Text
        {
            get { return GetString("BtnOK_Text"); }
        }

        internal static string CheckBoxText_Bcc
        {
            get { return GetString("CheckBoxText_Bcc"); }
        }

        internal static string CheckBoxText_Cc
        {
            get { return GetString("CheckBoxText_Cc"); }
        }

        internal static string CheckBoxText_ConfirmationMsg
        {
            get { return GetString("CheckBoxText_ConfirmationMsg"); }
        }

        internal static string CheckBoxText_From
        {
            get { return GetString("CheckBoxText_From"); }
        }

        /// <summary>
        /// The id starts with a lower-case "c" and must stay that way to match the resx key.
        /// </summary>
        internal static string checkBoxText_RefreshMap
        {
            get { return GetString("checkBoxText_RefreshMap"); }
        }

        internal static string CheckBoxText_TagContacts
        {
            get { return GetString("CheckBoxText_TagContacts"); }
        }

        internal static string CheckBoxText_To
        {
            get { return GetString("CheckBoxText_To"); }
        }

        internal static string GRPBOX_POSTING_DLG
        {
            get { return GetString("GRPBOX_POSTING_DLG"); }
        }

        internal static string MAIL_FORWARD_TEXT
        {
            get { return GetString("MAIL_FORWARD_TEXT"); }
        }

        internal static string MAIL_REPLY_TEXT
        {
            get { return GetString("MAIL_REPLY_TEXT"); }
        }

        internal static string MSG_ADD_EMAIL_SOCONTACT
        {
            get { return GetString("MSG_ADD_EMAIL_SOCONTACT"); }
        }

        internal static string Msg_Confirmation
        {
            get { return GetString("Msg_Confirmation"); }
        }

        internal static string Msg_Context_Post_Confirmation
        {
            get { return GetString("Msg_Context_Post_Confirmation"); }
        }

        internal static string MSG_HIDE_ERROR_DETAILS
        {
            get { return GetString("MSG_HIDE_ERROR_DETAILS"); }
        }

        internal static string MSG_MAIL_POSTING_COUNT
        {
            get { return GetString("MSG_MAIL_POSTING_COUNT"); }
        }

        internal static string Msg_MultiMailSelect_ContextPosting
        {
            get { return GetString("Msg_MultiMailSelect_ContextPosting"); }
        }

        internal static string Msg_MultipleSelection
        {
            get { return GetString("Msg_MultipleSelection"); }
        }

        internal static string MSG_SHOW_ERROR_DETAILS
        {
            get { return GetString("MSG_SHOW_ERROR_DETAILS"); }
        }

        internal static string RadioText1
        {
            get { return GetString("RadioText1"); }
        }

        internal static string RadioText2
        {
            get { return GetString("RadioText2"); }
        }

        internal static string RadioText3
        {
            get { return GetString("RadioText3"); }
        }

        internal static string STR_GroupBoxText
        {
            get { return GetString("STR_GroupBoxText"); }
        }

        internal static string STR_MATCH_LABEL
        {
            get { return GetString("STR_MATCH_LABEL"); }
        }

        internal static string STR_OptionPageTitle
        {
            get { return GetString("STR_OptionPageTitle"); }
        }

        internal static string STR_SELECT_LABEL
        {
            get { return GetString("STR_SELECT_LABEL"); }
        }

        internal static string STR_SENT_FROM_LN
        {
            get { return GetString("STR_SENT_FROM_LN"); }
        }

        internal static string STR_SENT_FROM_SO
        {
            get { return GetString("STR_SENT_FROM_SO"); }
        }

        internal static string TXT_EMAIL_LOG_BODY
        {
            get { return GetString("TXT_EMAIL_LOG_BODY"); }
        }

        internal static string TXT_EMAIL_LOG_SUBJECT
        {
            get { return GetString("TXT_EMAIL_LOG_SUBJECT"); }
        }
    }
}
