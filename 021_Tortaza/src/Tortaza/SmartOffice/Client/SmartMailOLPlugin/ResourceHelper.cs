/*
 * Looks up display strings by key. GetString first asks a SorcHelper, created on first use with
 * Constants.SORC_APPID and then kept in a static field. If that yields nothing, it falls back to
 * the assembly's embedded resource set through a ResourceManager that is also created on first
 * use. Each named property below is a thin wrapper that passes its own name as the key, so the
 * property name and the resource key must stay identical. Nothing is cached per key, so every
 * property read runs GetString and GetStrByResourceId again.
 */
using System;
using System.Resources;
using System.Reflection;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;


namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
   internal class ResourceHelper
	{
      /// <summary>
      /// Created by DefaultResourceManager on first access and reused; null until a lookup first
      /// needs the embedded fallback.
      /// </summary>
      private static ResourceManager m_DefResource;
      #region "Constant Variables"
      
      /// <summary>
      /// The SorcHelper shared by every lookup. It stays null if its constructor throws, so
      /// construction is tried again on the next GetString call.
      /// </summary>
      static SorcHelper _instance;
      
      #endregion

      internal static ResourceManager DefaultResourceManager
      {
         get
         {
            // Built only on first access; later reads return the same instance.
            if (m_DefResource == null)
            {
               // The base name is the namespace plus "Resource", searched in the assembly that
               // holds the Resource type, so the embedded .resources data must carry that name in
               // that assembly.
               m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartMailOLPlugin.Resource", typeof(Resource).Assembly);
            }
            return m_DefResource;
         }
      }

      #region "Resources"
      
      /// <summary>
      /// Returns the server string for resourceid, or the embedded default when the server gives
      /// null or empty, or empty when the key itself is null or empty. ResourceManager.GetString
      /// returns null for a key missing from the embedded set, so a key found in neither source
      /// yields null rather than an empty string.
      /// </summary>
      internal static string GetString(string resourceid)
      {
         string _Label = string.Empty;

         try
         {
            // A null or empty key returns before any SorcHelper is created, so no server call is
            // made for it.
            if (string.IsNullOrEmpty(resourceid))
               return _Label;

            try
            {
               if (_instance == null)
                  _instance = new SorcHelper(Constants.SORC_APPID);

               // Any exception here is swallowed so the embedded fallback below still runs. For
               // example, if the constructor or this call throws, _Label keeps its empty value and
               // the local string is used instead.
               _Label = _instance.GetStrByResourceId(resourceid);
            }
            catch (Exception) { }

            // If could not get string from sorc server then get it from local default.
            if (string.IsNullOrEmpty(_Label))
               _Label = DefaultResourceManager.GetString(resourceid);

         }
         catch (Exception) { };

         // If the fallback lookup itself throws, the outer catch leaves whatever the server step
         // produced, which is empty or null at that point.
         return _Label;
      }

      #endregion

      #region "Resource variables"

      /// <summary>
      /// The key is this property name exactly as spelled, so the entry in both the server and the
      /// embedded set must carry the same spelling for the lookup to find it.
      /// </summary>
      internal static string AdavancedOptionsPageTitle
      {
         get
         {
            return GetString("AdavancedOptionsPageTitle");
         }
      }

      internal static string AddButtonName
      {
         get
         {
            return GetString("AddButtonName");
         }
      }

      /// <summary>
      /// SmartPostHelper also reads this to fill the application-name node of its parameter file,
      /// so the value reaches the external executable as well as the UI.
      /// </summary>
      internal static string AppName
      {
         get
         {
            return GetString("AppName");
         }
      }

      /// <summary>
      /// The BTN_ keys are resolved one by one; each read sends a separate lookup through the
      /// server-first path.
      /// </summary>
      internal static string BTN_ABORT_TEXT
      {
         get
         {
            return GetString("BTN_ABORT_TEXT");
         }
      }

      /// <summary>
      /// A different key from GoToContactButtonName further down; the two are looked up
      /// independently and can hold different text.
      /// </summary>
      internal static string BTN_GOTOCONTACT_NAME
      {
         get
         {
            return GetString("BTN_GOTOCONTACT_NAME");
         }
      }

      internal static string BTN_GOTOCONTACT_TOOLTIP
      {
         get
         {
            return GetString("BTN_GOTOCONTACT_TOOLTIP");
         }
      }

      internal static string BTN_HELP_NAME
      {
         get
         {
            return GetString("BTN_HELP_NAME");
         }
      }

      internal static string BTN_HELP_TOOLTIP
      {
         get
         {
            return GetString("BTN_HELP_TOOLTIP");
         }
      }

      internal static string BTN_LOGEMAIL_NAME
      {
         get
         {
            return GetString("BTN_LOGEMAIL_NAME");
         }
      }

      internal static string BTN_LOGEMAIL_TOOLTIP
      {
         get
         {
            return GetString("BTN_LOGEMAIL_TOOLTIP");
         }
      }

      internal static string BTN_LOGTRACE_NAME
      {
         get
         {
            return GetString("BTN_LOGTRACE_NAME");
         }
      }

      internal static string BTN_LOGTRACE_TOOLTIP
      {
         get
         {
            return GetString("BTN_LOGTRACE_TOOLTIP");
         }
      }

      internal static string BTN_NO_TEXT
      {
         get
         {
            return GetString("BTN_NO_TEXT");
         }
      }

      internal static string BTN_POST_EMAIL_NAME
      {
         get
         {
            return GetString("BTN_POST_EMAIL_NAME");
         }
      }

      internal static string BTN_POST_EMAIL_TOOLTIP
      {
         get
         {
            return GetString("BTN_POST_EMAIL_TOOLTIP");
         }
      }

      internal static string BTN_POST_OPTIONS_NAME
      {
         get
         {
            return GetString("BTN_POST_OPTIONS_NAME");
         }
      }

      internal static string BTN_POST_OPTIONS_TOOLTIP
      {
         get
         {
            return GetString("BTN_POST_OPTIONS_TOOLTIP");
         }
      }

      internal static string BTN_POSTPOLICY_EMAIL_NAME
      {
         get
         {
            return GetString("BTN_POSTPOLICY_EMAIL_NAME");
         }
      }

      internal static string BTN_POSTPOLICY_EMAIL_TOOLTIP
      {
         get
         {
            return GetString("BTN_POSTPOLICY_EMAIL_TOOLTIP");
         }
      }

      internal static string BTN_REFRESH_NAME
      {
         get
         {
            return GetString("BTN_REFRESH_NAME");
         }
      }

      internal static string BTN_REFRESH_TOOLTIP
      {
         get
         {
            return GetString("BTN_REFRESH_TOOLTIP");
         }
      }

      internal static string BTN_RETRY_TEXT
      {
         get
         {
            return GetString("BTN_RETRY_TEXT");
         }
      }

      internal static string BTN_YES_TEXT
      {
         get
         {
            return GetString("BTN_YES_TEXT");
         }
      }

      internal static string BtnAdvancedOptions_Text
      {
         get
         {
            return GetString("BtnAdvancedOptions_Text");
         }
      }

      internal static string BtnApply_Text
      {
         get
         {
            return GetString("BtnApply_Text");
         }
      }

      internal static string BtnCancel_Text
      {
         get
         {
            return GetString("BtnCancel_Text");
         }
      }

      internal static string BtnOK_Text
      {
         get
         {
            return GetString("BtnOK_Text");
         }
      }

      internal static string CheckBox_HidePolicyButton
      {
         get
         {
            return GetString("CheckBox_HidePolicyButton");
         }
      }

      internal static string CheckBox_PolicyPCM
      {
         get
         {
            return GetString("CheckBox_PolicyPCM");
         }
      }

      internal static string CheckBoxText_Bcc
      {
         get
         {
            return GetString("CheckBoxText_Bcc");
         }
      }

      internal static string CheckBoxText_Cc
      {
         get
         {
            return GetString("CheckBoxText_Cc");
         }
      }

      internal static string CheckBoxText_ConfirmationMsg
      {
         get
         {
            return GetString("CheckBoxText_ConfirmationMsg");
         }
      }

      internal static string CheckBoxText_Contact
      {
         get
         {
            return GetString("CheckBoxText_Contact");
         }
      }

      internal static string CheckBoxText_EnableActivityPosting
      {
         get
         {
            return GetString("CheckBoxText_EnableActivityPosting");
         }
      }

      internal static string CheckBoxText_EnableContactPosting
      {
         get
         {
            return GetString("CheckBoxText_EnableContactPosting");
         }
      }

      internal static string CheckBoxText_From
      {
         get
         {
            return GetString("CheckBoxText_From");
         }
      }

      internal static string CheckBoxText_Opportunity
      {
         get
         {
            return GetString("CheckBoxText_Opportunity");
         }
      }

      /// <summary>
      /// The key starts with a lowercase c, unlike its neighbours. ResourceManager lookups are
      /// case-sensitive by default, so the embedded entry must match this casing.
      /// </summary>
      internal static string checkBoxText_RefreshMap
      {
         get
         {
            return GetString("checkBoxText_RefreshMap");
         }
      }

      internal static string CheckBoxText_TagContacts
      {
         get
         {
            return GetString("CheckBoxText_TagContacts");
         }
      }

      internal static string CheckBoxText_To
      {
         get
         {
            return GetString("CheckBoxText_To");
         }
      }

      internal static string EmailLogBody
      {
         get
         {
            return GetString("EmailLogBody");
         }
      }

      /// <summary>
      /// Spelled "EMail", while the tooltip key below is spelled "Email"; each key is used exactly
      /// as written.
      /// </summary>
      internal static string EMailLogButtonName
      {
         get
         {
            return GetString("EMailLogButtonName");
         }
      }

      internal static string EmailLogButtonToolTip
      {
         get
         {
            return GetString("EmailLogButtonToolTip");
         }
      }

      internal static string EmailLogSubject
      {
         get
         {
            return GetString("EmailLogSubject");
         }
      }

      /// <summary>
      /// Comes through the same server-first lookup as every other key. When the server call
      /// throws, this text is taken from the embedded set.
      /// </summary>
      internal static string ERROR_SERVICE_UNAVAILABLE
      {
         get
         {
            return GetString("ERROR_SERVICE_UNAVAILABLE");
         }
      }

      internal static string GoToContactButtonName
      {
         get
         {
            return GetString("GoToContactButtonName");
         }
      }

      internal static string GoToContactButtonToolTip
      {
         get
         {
            return GetString("GoToContactButtonToolTip");
         }
      }

      internal static string GROUP_LOG_LABEL
      {
         get
         {
            return GetString("GROUP_LOG_LABEL");
         }
      }

      internal static string GROUP_POSTTOSMARTOFFICE_LABEL
      {
         get
         {
            return GetString("GROUP_POSTTOSMARTOFFICE_LABEL");
         }
      }

      internal static string GROUP_SMARTMAIL_LABEL
      {
         get
         {
            return GetString("GROUP_SMARTMAIL_LABEL");
         }
      }

      internal static string GROUP_TAB_LABEL
      {
         get
         {
            return GetString("GROUP_TAB_LABEL");
         }
      }

      internal static string GroupBox_Search
      {
         get
         {
            return GetString("GroupBox_Search");
         }
      }

      internal static string GRPBOX_POSTING_DLG
      {
         get
         {
            return GetString("GRPBOX_POSTING_DLG");
         }
      }

      /// <summary>
      /// Begins with a lowercase l, and the embedded entry must match that case.
      /// </summary>
      internal static string label_Display
      {
         get
         {
            return GetString("label_Display");
         }
      }

      internal static string LBL_MatchEmailAdds
      {
         get
         {
            return GetString("LBL_MatchEmailAdds");
         }
      }

      internal static string LBL_SelectFields
      {
         get
         {
            return GetString("LBL_SelectFields");
         }
      }

      internal static string LBL_SentFromOL
      {
         get
         {
            return GetString("LBL_SentFromOL");
         }
      }

      internal static string LBL_SentFromSO
      {
         get
         {
            return GetString("LBL_SentFromSO");
         }
      }

      internal static string MAIL_FORWARD_TEXT
      {
         get
         {
            return GetString("MAIL_FORWARD_TEXT");
         }
      }

      internal static string MAIL_REPLY_TEXT
      {
         get
         {
            return GetString("MAIL_REPLY_TEXT");
         }
      }

      internal static string MSG_ADD_EMAIL_SOCONTACT
      {
         get
         {
            return GetString("MSG_ADD_EMAIL_SOCONTACT");
         }
      }

      internal static string Msg_Confirmation
      {
         get
         {
            return GetString("Msg_Confirmation");
         }
      }

      internal static string Msg_Context_Post_Confirmation
      {
         get
         {
            return GetString("Msg_Context_Post_Confirmation");
         }
      }

      internal static string Msg_EnableActPosting
      {
         get
         {
            return GetString("Msg_EnableActPosting");
         }
      }

      internal static string Msg_EnableContactPosting
      {
         get
         {
            return GetString("Msg_EnableContactPosting");
         }
      }

      internal static string MSG_ERROR_CREATING_MAIL_OBJECT
      {
         get
         {
            return GetString("MSG_ERROR_CREATING_MAIL_OBJECT");
         }
      }

      internal static string MSG_HIDE_ERROR_DETAILS
      {
         get
         {
            return GetString("MSG_HIDE_ERROR_DETAILS");
         }
      }

      internal static string MSG_INSUFFICIENT_DATA
      {
         get
         {
            return GetString("MSG_INSUFFICIENT_DATA");
         }
      }

      internal static string Msg_LoginToSO
      {
         get
         {
            return GetString("Msg_LoginToSO");
         }
      }

      /// <summary>
      /// GetString returns the stored text unformatted; nothing here substitutes values into it.
      /// </summary>
      internal static string MSG_MAIL_POSTING_COUNT
      {
         get
         {
            return GetString("MSG_MAIL_POSTING_COUNT");
         }
      }

      internal static string Msg_MailNotFound
      {
         get
         {
            return GetString("Msg_MailNotFound");
         }
      }

      internal static string Msg_MultiMailSelect_ContextPosting
      {
         get
         {
            return GetString("Msg_MultiMailSelect_ContextPosting");
         }
      }

      internal static string Msg_MultipleCalSelection
      {
         get
         {
            return GetString("Msg_MultipleCalSelection");
         }
      }

      internal static string Msg_MultipleContactSelection
      {
         get
         {
            return GetString("Msg_MultipleContactSelection");
         }
      }

      internal static string Msg_MultipleSelection
      {
         get
         {
            return GetString("Msg_MultipleSelection");
         }
      }

      internal static string MSG_NeedsMachineRestart
      {
         get
         {
            return GetString("MSG_NeedsMachineRestart");
         }
      }

      internal static string Msg_NoCalendarPostingRight
      {
         get
         {
            return GetString("Msg_NoCalendarPostingRight");
         }
      }

      internal static string Msg_NoCalSelected
      {
         get
         {
            return GetString("Msg_NoCalSelected");
         }
      }

      internal static string Msg_NoContactPostingRight
      {
         get
         {
            return GetString("Msg_NoContactPostingRight");
         }
      }

      internal static string Msg_NoPostingRights
      {
         get
         {
            return GetString("Msg_NoPostingRights");
         }
      }

      internal static string Msg_NoRecordSelected
      {
         get
         {
            return GetString("Msg_NoRecordSelected");
         }
      }

      internal static string Msg_NoTaskPostingRight
      {
         get
         {
            return GetString("Msg_NoTaskPostingRight");
         }
      }

      internal static string MSG_PROGRESS_RETRIEVE_MAIL_INFO
      {
         get
         {
            return GetString("MSG_PROGRESS_RETRIEVE_MAIL_INFO");
         }
      }

      internal static string MSG_PROGRESS_VERIFY_SESSION
      {
         get
         {
            return GetString("MSG_PROGRESS_VERIFY_SESSION");
         }
      }

      internal static string MSG_SENTFROMSO
      {
         get
         {
            return GetString("MSG_SENTFROMSO");
         }
      }

      internal static string MSG_SHOW_ERROR_DETAILS
      {
         get
         {
            return GetString("MSG_SHOW_ERROR_DETAILS");
         }
      }

      internal static string MSG_SIERROR_INTERNAL_ERROR
      {
         get
         {
            return GetString("MSG_SIERROR_INTERNAL_ERROR");
         }
      }

      internal static string MSG_SIERROR_INVALID_SESSION
      {
         get
         {
            return GetString("MSG_SIERROR_INVALID_SESSION");
         }
      }

      internal static string OptionButtonName
      {
         get
         {
            return GetString("OptionButtonName");
         }
      }

      internal static string OptionButtonToolTip
      {
         get
         {
            return GetString("OptionButtonToolTip");
         }
      }

      internal static string OptionPageTitle
      {
         get
         {
            return GetString("OptionPageTitle");
         }
      }

      internal static string OptionPopupName
      {
         get
         {
            return GetString("OptionPopupName");
         }
      }

      internal static string PolicyPCMButtonName
      {
         get
         {
            return GetString("PolicyPCMButtonName");
         }
      }

      internal static string PolicyPCMButtonToolTip
      {
         get
         {
            return GetString("PolicyPCMButtonToolTip");
         }
      }

      internal static string PostButtonName
      {
         get
         {
            return GetString("PostButtonName");
         }
      }

      internal static string PostButtonToolTip
      {
         get
         {
            return GetString("PostButtonToolTip");
         }
      }

      /// <summary>
      /// RadioText1 to RadioText3 are three separate keys, each fetched on its own read.
      /// </summary>
      internal static string RadioText1
      {
         get
         {
            return GetString("RadioText1");
         }
      }

      internal static string RadioText2
      {
         get
         {
            return GetString("RadioText2");
         }
      }

      internal static string RadioText3
      {
         get
         {
            return GetString("RadioText3");
         }
      }

      internal static string STR_GroupBoxText
      {
         get
         {
            return GetString("STR_GroupBoxText");
         }
      }

      internal static string STR_OptionPage
      {
         get
         {
            return GetString("STR_OptionPage");
         }
      }

      internal static string ViewLogButtonName
      {
         get
         {
            return GetString("ViewLogButtonName");
         }
      }

      /// <summary>
      /// To add a string, give it an entry in the embedded set and add a wrapper here whose name
      /// equals the key.
      /// </summary>
      internal static string ViewLogButtonToolTip
      {
         get
         {
            return GetString("ViewLogButtonToolTip");
         }
      }

      #endregion
   }
}
