/*
 * Turns a resource key into display text for the SmartBinder UI by asking two sources in turn.
 * GetString first asks a SorcHelper, built once from the SORC_APPID constant. Only when that
 * returns null or empty does it fall back to the assembly's embedded resources, read through a
 * lazily created ResourceManager. Both helpers live in static fields shared by every caller for
 * the life of the process. The long run of static properties are typed wrappers: each passes a
 * fixed key to GetString on every read, so nothing is cached beyond the two helper objects, and
 * lookup failures are logged rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
using SmartBinderConstants = Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Resource Helper 
    /// Typed class helps local control to fetch from lan localized resource string from resource file
    /// </summary>
    internal class ResourceHelper
    {
        /// <summary>
        /// Shared ResourceManager for the embedded resources. It is null until
        /// DefaultResourceManager is first read, then kept and reused by every fallback lookup.
        /// </summary>
        private static ResourceManager m_DefResource;
        /// <summary>
        /// SorcHelper shared by all GetString calls. It stays null until the first call with a
        /// non-empty key. If its constructor throws, the field is left null and the next call tries
        /// to create it again.
        /// </summary>
        private static SorcHelper _instance = null;

        /// <summary>
        /// Fallback source for GetString, built on first read and returned unchanged afterwards.
        /// ResourceManager.GetString(name) resolves against the current UI culture and falls back
        /// to the neutral resources when a culture-specific entry is absent.
        /// </summary>
        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                // Lazy creation means GetString only builds the manager when a SorcHelper lookup
                // comes back null or empty. A process whose keys all resolve through SorcHelper
                // never constructs it that way.
                if (m_DefResource == null)
                {
                    // The base name must match the manifest name of the embedded .resources file
                    // in the assembly that holds the Resources type. A mismatch does not fail in
                    // this constructor. It surfaces as a MissingManifestResourceException on the
                    // first GetString lookup, which GetString catches and logs.
                    m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartBinder.Resources",
                                                                 typeof(Resources).Assembly);

                }
                return m_DefResource;
            }
        }

        /// <summary>
        /// Returns the SorcHelper value when it is non-empty, otherwise the embedded resource for
        /// the current UI culture. No exception escapes: failures are logged through SIHelper and
        /// the value gathered so far is returned. A null or empty key gives string.Empty. A key
        /// that neither source knows gives null, because ResourceManager.GetString returns null for
        /// an unknown name. A throw from the SorcHelper step gives string.Empty.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            // Starts as string.Empty so that an early return, or an exception thrown before any
            // lookup completes, still yields a non-null string.
            string _resvalue = string.Empty;
            try
            {
                // Rejecting null and empty keys here keeps them away from both sources. It also
                // avoids creating the SorcHelper for a call with nothing to look up.
                if (string.IsNullOrEmpty(resourceid))
                    return _resvalue;

                // Created on first use and then reused. If this constructor throws, the catch logs
                // it, _resvalue is still string.Empty, and the embedded resources are not
                // consulted for this call.
                if (_instance == null)
                    _instance = new SorcHelper(SmartBinderConstants.Constants.SORC_APPID);

                // Primary lookup. Its result overwrites _resvalue, so a null return leaves the
                // variable null until the fallback assigns it.
                _resvalue = _instance.GetStrByResourceId(resourceid);

                // IsNullOrEmpty treats an empty string from SorcHelper the same as a miss.
                // Example: for APP_NAME, if SorcHelper returns an empty string, the text comes
                // from the embedded resources. If SorcHelper returns non-empty text, the embedded
                // resources are not read for that call. If the fallback itself throws, _resvalue
                // keeps whatever SorcHelper returned, empty or null.
                if (string.IsNullOrEmpty(_resvalue))
                    _resvalue = DefaultResourceManager.GetString(resourceid);

            }
            catch (Exception excp)
            {
                // Every exception type is caught here, so code reading these properties does not
                // need its own guard around the lookup. A failed lookup therefore reaches the
                // caller as blank or null text, and only the SIHelper log records why.
                SIHelper.Instance.LogException(excp);
            }
            // The result may be localized text, string.Empty or null. Callers that concatenate,
            // measure or compare it must allow for null.
            return _resvalue;
        }

        /*Start of resource Define*/
        internal static string APP_NAME
        {
            // Each property below has this shape. The quoted literal, not the property name, is
            // the key sent to both sources. Renaming a property leaves the lookup unchanged, but
            // editing the literal changes which entry is fetched. Each read repeats the full
            // lookup, including the SorcHelper call.
            get { return GetString("APP_NAME"); }
        }
        internal static string BTN_SEARCH_ALL
        {
            // The three search-scope button keys are resolved independently. One may come from
            // SorcHelper while another falls back to the embedded resources.
            get { return GetString("BTN_SEARCH_ALL"); }
        }
        internal static string BTN_SEARCH_BUSINESS
        {
            get { return GetString("BTN_SEARCH_BUSINESS"); }
        }
        internal static string BTN_SEARCH_CONTACT
        {
            get { return GetString("BTN_SEARCH_CONTACT"); }
        }
        internal static string CONTACTTYPE
        {
            // Keys are matched exactly as written. This one has no prefix, unlike most of its
            // neighbours, and each source must store it under this same spelling.
            get { return GetString("CONTACTTYPE"); }
        }
        internal static string EMAIL_LOGTRACE_BODY
        {
            // Body and subject text are returned as stored, with no formatting applied. Any
            // placeholders they contain must be filled in by the caller.
            get { return GetString("EMAIL_LOGTRACE_BODY"); }
        }
        internal static string EMAIL_LOGTRACE_SUBJECT
        {
            get { return GetString("EMAIL_LOGTRACE_SUBJECT"); }
        }
        internal static string ERROR_INVALID_EMAILADDRESS
        {
            get { return GetString("ERROR_INVALID_EMAILADDRESS"); }
        }
        internal static string ERROR_SERVICE_UNAVAILABLE
        {
            // A throw from the SorcHelper call skips the embedded fallback. In that case this
            // message reads as string.Empty rather than as the resource-file text.
            get { return GetString("ERROR_SERVICE_UNAVAILABLE"); }
        }
        internal static string FRM_BTN_TXT_CANCEL
        {
            // Button captions. When a key is missing from both sources, the caller receives null
            // here rather than an exception.
            get { return GetString("FRM_BTN_TXT_CANCEL"); }
        }
        internal static string FRM_BTN_TXT_CLOSE
        {
            get { return GetString("FRM_BTN_TXT_CLOSE"); }
        }
        internal static string FRM_BTN_TXT_INSERT
        {
            get { return GetString("FRM_BTN_TXT_INSERT"); }
        }
        internal static string FRM_BTN_TXT_OK
        {
            get { return GetString("FRM_BTN_TXT_OK"); }
        }
        internal static string FRM_BTN_TXT_PREVNEXT
        {
            get { return GetString("FRM_BTN_TXT_PREVNEXT"); }
        }
        internal static string FRM_BTN_TXT_SAVE
        {
            get { return GetString("FRM_BTN_TXT_SAVE"); }
        }
        internal static string FRM_BTN_TXT_SAVE_EMAIL
        {
            get { return GetString("FRM_BTN_TXT_SAVE_EMAIL"); }
        }
        internal static string FRM_BTN_TXT_SAVE_PRINT
        {
            get { return GetString("FRM_BTN_TXT_SAVE_PRINT"); }
        }
        internal static string FRM_BTN_TXT_SEARCH
        {
            get { return GetString("FRM_BTN_TXT_SEARCH"); }
        }
        internal static string FRM_BTN_TXT_SEND
        {
            get { return GetString("FRM_BTN_TXT_SEND"); }
        }
        internal static string FRM_CAPTION_MERGECODE_DLG
        {
            // Dialog captions carry the FRM_CAPTION_ prefix in both the property and the key. The
            // prefix is part of the key and must appear in the stored entry.
            get { return GetString("FRM_CAPTION_MERGECODE_DLG"); }
        }
        internal static string FRM_CAPTION_MERGECODE_SEARCH_DLG
        {
            get { return GetString("FRM_CAPTION_MERGECODE_SEARCH_DLG"); }
        }
        internal static string FRM_CAPTION_SAVE_DLG
        {
            get { return GetString("FRM_CAPTION_SAVE_DLG"); }
        }
        internal static string FRM_CAPTION_SAVE_REPORT_DLG
        {
            get { return GetString("FRM_CAPTION_SAVE_REPORT_DLG"); }
        }
        internal static string FRM_CAPTION_SAVEAS_DLG
        {
            get { return GetString("FRM_CAPTION_SAVEAS_DLG"); }
        }
        internal static string FRM_CAPTION_SEARCH_DLG
        {
            get { return GetString("FRM_CAPTION_SEARCH_DLG"); }
        }
        internal static string FRM_CAPTION_SELECT_DLG
        {
            get { return GetString("FRM_CAPTION_SELECT_DLG"); }
        }
        internal static string FRM_CAPTION_SELECT_POLICY_DLG
        {
            get { return GetString("FRM_CAPTION_SELECT_POLICY_DLG"); }
        }
        internal static string FRM_CAPTION_USERINPUT_DLG
        {
            get { return GetString("FRM_CAPTION_USERINPUT_DLG"); }
        }
        internal static string FRM_CHECKBOX_TXT_MARKFINAL
        {
            // Checkbox labels have no built-in default text, so a key absent from both sources
            // gives null.
            get { return GetString("FRM_CHECKBOX_TXT_MARKFINAL"); }
        }
        internal static string FRM_CHECKBOX_TXT_OPEN_IN_NEW
        {
            get { return GetString("FRM_CHECKBOX_TXT_OPEN_IN_NEW"); }
        }
        internal static string FRM_CHECKBOX_TXT_PRINT_USINGSMARTWORD
        {
            get { return GetString("FRM_CHECKBOX_TXT_PRINT_USINGSMARTWORD"); }
        }
        internal static string FRM_CHECKBOX_TXT_PRINT_USINGWORD
        {
            get { return GetString("FRM_CHECKBOX_TXT_PRINT_USINGWORD"); }
        }
        internal static string FRM_CHECKBOX_TXT_PRIVATE
        {
            get { return GetString("FRM_CHECKBOX_TXT_PRIVATE"); }
        }
        internal static string FRM_CHECKBOX_TXT_SOLICITATION
        {
            get { return GetString("FRM_CHECKBOX_TXT_SOLICITATION"); }
        }
        internal static string FRM_GBOX_TXT_SEARCH
        {
            // Group-box titles. The embedded fallback uses the calling thread's current UI culture
            // at the moment of each read, so the same property read on threads with different
            // cultures can give different text.
            get { return GetString("FRM_GBOX_TXT_SEARCH"); }
        }
        internal static string FRM_GBOX_TXT_SELECT_LETTER
        {
            get { return GetString("FRM_GBOX_TXT_SELECT_LETTER"); }
        }
        internal static string FRM_GBOX_TXT_SELECT_POLICY
        {
            get { return GetString("FRM_GBOX_TXT_SELECT_POLICY"); }
        }
        internal static string FRM_GRPBOX_ADDITIONALINFO
        {
            get { return GetString("FRM_GRPBOX_ADDITIONALINFO"); }
        }
        internal static string FRM_GRPBOX_RUNTIME_USERINPUT
        {
            get { return GetString("FRM_GRPBOX_RUNTIME_USERINPUT"); }
        }
        internal static string FRM_LBL_CREATEDBY
        {
            get { return GetString("FRM_LBL_CREATEDBY"); }
        }
        internal static string FRM_LBL_CREATEDON
        {
            get { return GetString("FRM_LBL_CREATEDON"); }
        }
        internal static string FRM_LBL_EMAIL_SUBJECT
        {
            get { return GetString("FRM_LBL_EMAIL_SUBJECT"); }
        }
        internal static string FRM_LBL_EXPIRESON
        {
            get { return GetString("FRM_LBL_EXPIRESON"); }
        }
        internal static string FRM_LBL_HIPAA_PROCTECTED
        {
            // Lookup uses this exact literal. Changing its spelling requires the same change in
            // every source that stores the entry, or the lookup returns null.
            get { return GetString("FRM_LBL_HIPAA_PROCTECTED"); }
        }
        internal static string FRM_LBL_LETTER_TITLE
        {
            get { return GetString("FRM_LBL_LETTER_TITLE"); }
        }
        internal static string FRM_LBL_LISTCATEGORY
        {
            get { return GetString("FRM_LBL_LISTCATEGORY"); }
        }
        internal static string FRM_LBL_MODIFICATION
        {
            get { return GetString("FRM_LBL_MODIFICATION"); }
        }
        internal static string FRM_LBL_MODIFIEDBY
        {
            get { return GetString("FRM_LBL_MODIFIEDBY"); }
        }
        internal static string FRM_LBL_MODIFIEDON
        {
            get { return GetString("FRM_LBL_MODIFIEDON"); }
        }
        internal static string FRM_LBL_ONLY_MODIFICATIONME
        {
            get { return GetString("FRM_LBL_ONLY_MODIFICATIONME"); }
        }
        internal static string FRM_LBL_ONLY_VIEWABLEME
        {
            get { return GetString("FRM_LBL_ONLY_VIEWABLEME"); }
        }
        internal static string FRM_LBL_PRIVACY
        {
            get { return GetString("FRM_LBL_PRIVACY"); }
        }
        internal static string FRM_LBL_TXT_CATEGORY
        {
            get { return GetString("FRM_LBL_TXT_CATEGORY"); }
        }
        internal static string FRM_LBL_TXT_CONTACT
        {
            get { return GetString("FRM_LBL_TXT_CONTACT"); }
        }
        internal static string FRM_LBL_TXT_KEYWORD
        {
            get { return GetString("FRM_LBL_TXT_KEYWORD"); }
        }
        internal static string FRM_LBL_TXT_LETTER_TYPE
        {
            get { return GetString("FRM_LBL_TXT_LETTER_TYPE"); }
        }
        internal static string FRM_LBL_TXT_LOOKFOR
        {
            get { return GetString("FRM_LBL_TXT_LOOKFOR"); }
        }
        internal static string FRM_LBL_TXT_PURPOSE
        {
            get { return GetString("FRM_LBL_TXT_PURPOSE"); }
        }
        internal static string FRM_LBL_TXT_TITLE
        {
            get { return GetString("FRM_LBL_TXT_TITLE"); }
        }
        internal static string FRM_LBL_TXT_USER_INPUT
        {
            get { return GetString("FRM_LBL_TXT_USER_INPUT"); }
        }
        internal static string FRM_LBL_USERINPUT1
        {
            // Labels for user-input slots 1 to 10. Slots 11 to 20 are declared further down,
            // giving twenty numbered keys in all, and each is fetched separately.
            get { return GetString("FRM_LBL_USERINPUT1"); }
        }
        internal static string FRM_LBL_USERINPUT10
        {
            get { return GetString("FRM_LBL_USERINPUT10"); }
        }
        internal static string FRM_LBL_USERINPUT2
        {
            get { return GetString("FRM_LBL_USERINPUT2"); }
        }
        internal static string FRM_LBL_USERINPUT3
        {
            get { return GetString("FRM_LBL_USERINPUT3"); }
        }
        internal static string FRM_LBL_USERINPUT4
        {
            get { return GetString("FRM_LBL_USERINPUT4"); }
        }
        internal static string FRM_LBL_USERINPUT5
        {
            get { return GetString("FRM_LBL_USERINPUT5"); }
        }
        internal static string FRM_LBL_USERINPUT6
        {
            get { return GetString("FRM_LBL_USERINPUT6"); }
        }
        internal static string FRM_LBL_USERINPUT7
        {
            get { return GetString("FRM_LBL_USERINPUT7"); }
        }
        internal static string FRM_LBL_USERINPUT8
        {
            get { return GetString("FRM_LBL_USERINPUT8"); }
        }
        internal static string FRM_LBL_USERINPUT9
        {
            get { return GetString("FRM_LBL_USERINPUT9"); }
        }
        
        
        internal static string FRM_OPTION_LBL_PAGECOUNT
        {
            // Print-option labels are resolved one by one. If SorcHelper holds only some of them,
            // the same panel mixes SorcHelper text with resource-file text.
            get { return GetString("FRM_OPTION_LBL_PAGECOUNT"); }
        }
        internal static string FRM_OPTION_LBL_SELPRINTER
        {
            get { return GetString("FRM_OPTION_LBL_SELPRINTER"); }
        }
        internal static string FRM_RADIO_MARKETING
        {
            get { return GetString("FRM_RADIO_MARKETING"); }
        }
        internal static string FRM_RADIO_SERVICING
        {
            get { return GetString("FRM_RADIO_SERVICING"); }
        }
        internal static string FRM_RADIO_TXT_MERGE_CODE_LIST
        {
            // FRM_RADIO_TXT_MERGE_CODE_LIST and TXT_MERGE_CODE_LIST further down are separate keys
            // with separate entries. Changing the text of one in a source does not change the
            // other.
            get { return GetString("FRM_RADIO_TXT_MERGE_CODE_LIST"); }
        }
        internal static string FRM_RADIO_TXT_SAVE_AS_FORM_LETTER
        {
            get { return GetString("FRM_RADIO_TXT_SAVE_AS_FORM_LETTER"); }
        }
        internal static string FRM_RADIO_TXT_SAVE_AS_TEMP_LETTER
        {
            get { return GetString("FRM_RADIO_TXT_SAVE_AS_TEMP_LETTER"); }
        }
        internal static string FRM_RADIO_TXT_SAVE_TO_CONTACT_LETTER_LOG
        {
            get { return GetString("FRM_RADIO_TXT_SAVE_TO_CONTACT_LETTER_LOG"); }
        }
        internal static string FRM_RADIO_TXT_TABLE_FIELD_NAMES
        {
            get { return GetString("FRM_RADIO_TXT_TABLE_FIELD_NAMES"); }
        }
        internal static string FRM_TITLE_SEARCHSOCONTACTS
        {
            get { return GetString("FRM_TITLE_SEARCHSOCONTACTS"); }
        }
        internal static string GRPBOX_OPTIONS_TEXT
        {
            // GRPBOX_OPTIONS_TEXT uses a different prefix from the FRM_GRPBOX_ keys above. The
            // literal must be used exactly as shown.
            get { return GetString("GRPBOX_OPTIONS_TEXT"); }
        }
        internal static string LBL_SEARCH_INFO_ALL
        {
            // Search hint and prompt texts come in ALL, BUSINESS and INDIVIDUAL variants, each its
            // own key. The search buttons above use CONTACT rather than INDIVIDUAL, so the two
            // sets do not share a naming pattern.
            get { return GetString("LBL_SEARCH_INFO_ALL"); }
        }
        internal static string LBL_SEARCH_INFO_BUSINESS
        {
            get { return GetString("LBL_SEARCH_INFO_BUSINESS"); }
        }
        internal static string LBL_SEARCH_INFO_INDIVIDUAL
        {
            get { return GetString("LBL_SEARCH_INFO_INDIVIDUAL"); }
        }
        internal static string LBL_SEARCH_WHAT_ALL
        {
            get { return GetString("LBL_SEARCH_WHAT_ALL"); }
        }
        internal static string LBL_SEARCH_WHAT_BUSINESS
        {
            get { return GetString("LBL_SEARCH_WHAT_BUSINESS"); }
        }
        internal static string LBL_SEARCH_WHAT_INDIVIDUAL
        {
            get { return GetString("LBL_SEARCH_WHAT_INDIVIDUAL"); }
        }
        internal static string LBL_SEARCHEDCONTACTS_TOTAL
        {
            // Total labels are returned unformatted. Any count or placeholder is filled in by the
            // caller, not by GetString.
            get { return GetString("LBL_SEARCHEDCONTACTS_TOTAL"); }
        }
        internal static string LBL_SEARCHEDRECORDS_TOTAL
        {
            get { return GetString("LBL_SEARCHEDRECORDS_TOTAL"); }
        }
        internal static string MSG_CONFIRM_PROCESS_STOP
        {
            // Message texts. Because GetString catches and logs its own failures, reading one of
            // these inside an error handler cannot raise a second exception from the lookup.
            get { return GetString("MSG_CONFIRM_PROCESS_STOP"); }
        }
        internal static string MSG_EMAILSECURE
        {
            get { return GetString("MSG_EMAILSECURE"); }
        }
        internal static string MSG_ERROR_SAVING_LETTER_FAILED
        {
            get { return GetString("MSG_ERROR_SAVING_LETTER_FAILED"); }
        }
        internal static string MSG_INVALIDSOINFO
        {
            get { return GetString("MSG_INVALIDSOINFO"); }
        }
        internal static string MSG_LETTER_NOT_FOUND
        {
            get { return GetString("MSG_LETTER_NOT_FOUND"); }
        }
        internal static string MSG_LETTER_TITLE_MANDATORY
        {
            get { return GetString("MSG_LETTER_TITLE_MANDATORY"); }
        }
        internal static string MSG_LETTERUPLOAD_FAILED
        {
            get { return GetString("MSG_LETTERUPLOAD_FAILED"); }
        }
        internal static string MSG_LOGIN_FAILED
        {
            get { return GetString("MSG_LOGIN_FAILED"); }
        }
        internal static string MSG_MARK_DEFAULT
        {
            get { return GetString("MSG_MARK_DEFAULT"); }
        }
        internal static string MSG_NO_HEADERFOOTER_FOUND
        {
            get { return GetString("MSG_NO_HEADERFOOTER_FOUND"); }
        }
        internal static string MSG_NO_RECORD_FOUND
        {
            get { return GetString("MSG_NO_RECORD_FOUND"); }
        }
        internal static string MSG_NO_RECORD_SELECTED
        {
            get { return GetString("MSG_NO_RECORD_SELECTED"); }
        }
        internal static string MSG_NO_USERNAMEANDPWD
        {
            get { return GetString("MSG_NO_USERNAMEANDPWD"); }
        }
        internal static string MSG_NOTES_NOTAVAILABLE
        {
            get { return GetString("MSG_NOTES_NOTAVAILABLE"); }
        }
        internal static string MSG_OFFICE_SECURITY_FILEBLOCKED
        {
            get { return GetString("MSG_OFFICE_SECURITY_FILEBLOCKED"); }
        }
        internal static string MSG_OUTLOOK_NOTAVAILABLE
        {
            get { return GetString("MSG_OUTLOOK_NOTAVAILABLE"); }
        }
        internal static string MSG_PBAR_ARCHIVING
        {
            // Progress-bar status texts. Every read repeats the lookup, so code that reads one of
            // these on each progress update makes a SorcHelper call each time.
            get { return GetString("MSG_PBAR_ARCHIVING"); }
        }
        internal static string MSG_PBAR_CHECKING_SESSION
        {
            get { return GetString("MSG_PBAR_CHECKING_SESSION"); }
        }
        internal static string MSG_PBAR_CONVERTING_TO_HTML
        {
            get { return GetString("MSG_PBAR_CONVERTING_TO_HTML"); }
        }
        internal static string MSG_PBAR_CONVERTING_TO_PDF
        {
            get { return GetString("MSG_PBAR_CONVERTING_TO_PDF"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_FOOTER
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_FOOTER"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_HEADER
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_HEADER"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_HEADERFOOTER
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_HEADERFOOTER"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_LABEL
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_LABEL"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_LETTER
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_LETTER"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_MCODES
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_MCODES"); }
        }
        internal static string MSG_PBAR_DOWNLOADING_TEMPLATE
        {
            get { return GetString("MSG_PBAR_DOWNLOADING_TEMPLATE"); }
        }
        internal static string MSG_PBAR_EMAIL_PROCESS
        {
            get { return GetString("MSG_PBAR_EMAIL_PROCESS"); }
        }
        internal static string MSG_PBAR_INIT_FOR_EMAILING
        {
            get { return GetString("MSG_PBAR_INIT_FOR_EMAILING"); }
        }
        internal static string MSG_PBAR_INIT_MCODES
        {
            get { return GetString("MSG_PBAR_INIT_MCODES"); }
        }
        internal static string MSG_PBAR_INITIALIZING
        {
            get { return GetString("MSG_PBAR_INITIALIZING"); }
        }
        internal static string MSG_PBAR_LAUNCH_WORD
        {
            get { return GetString("MSG_PBAR_LAUNCH_WORD"); }
        }
        internal static string MSG_PBAR_MERGING_FILES
        {
            get { return GetString("MSG_PBAR_MERGING_FILES"); }
        }
        internal static string MSG_PBAR_PRINT_INFO
        {
            get { return GetString("MSG_PBAR_PRINT_INFO"); }
        }
        internal static string MSG_PBAR_PRINT_PROCESS
        {
            get { return GetString("MSG_PBAR_PRINT_PROCESS"); }
        }
        internal static string MSG_PBAR_PROCESSING
        {
            get { return GetString("MSG_PBAR_PROCESSING"); }
        }
        internal static string MSG_PBAR_SAVING_LETTER
        {
            get { return GetString("MSG_PBAR_SAVING_LETTER"); }
        }
        internal static string MSG_PBAR_SEARCHING_LETTER
        {
            get { return GetString("MSG_PBAR_SEARCHING_LETTER"); }
        }
        internal static string MSG_PBAR_SENDING_EMAIL
        {
            get { return GetString("MSG_PBAR_SENDING_EMAIL"); }
        }
        internal static string MSG_PBAR_SENDING_ENV_TO_PRINTER
        {
            get { return GetString("MSG_PBAR_SENDING_ENV_TO_PRINTER"); }
        }
        internal static string MSG_PBAR_SENDING_TO_PRINTER
        {
            get { return GetString("MSG_PBAR_SENDING_TO_PRINTER"); }
        }
        internal static string MSG_PBAR_TO
        {
            get { return GetString("MSG_PBAR_TO"); }
        }
        internal static string MSG_PBAR_UPLOADING_LETTER
        {
            get { return GetString("MSG_PBAR_UPLOADING_LETTER"); }
        }
        internal static string MSG_PROGRESS_SEARCH_CONTACT
        {
            get { return GetString("MSG_PROGRESS_SEARCH_CONTACT"); }
        }
        internal static string MSG_SAVE_SOLICITATION
        {
            get { return GetString("MSG_SAVE_SOLICITATION"); }
        }
        internal static string MSG_SAVE_TITLE
        {
            get { return GetString("MSG_SAVE_TITLE"); }
        }
        internal static string MSG_SEARCH_NOCONDITION
        {
            get { return GetString("MSG_SEARCH_NOCONDITION"); }
        }
        internal static string MSG_SELECT_CONTACT
        {
            get { return GetString("MSG_SELECT_CONTACT"); }
        }
        internal static string MSG_SIERROR_INTERNAL_ERROR
        {
            get { return GetString("MSG_SIERROR_INTERNAL_ERROR"); }
        }
        internal static string MSG_SIERROR_INVALID_SESSION
        {
            get { return GetString("MSG_SIERROR_INVALID_SESSION"); }
        }
        internal static string MSG_SMTPCLIENT_FAILED
        {
            get { return GetString("MSG_SMTPCLIENT_FAILED"); }
        }
        internal static string MSG_TRAY_ABORTED
        {
            // Tray notification texts, in ABORTED and COMPLETED pairs for general, email and print
            // runs, plus PREP_COMPLETED and PROCESSING. Each member of a pair is an independent
            // key.
            get { return GetString("MSG_TRAY_ABORTED"); }
        }
        internal static string MSG_TRAY_COMPLETED
        {
            get { return GetString("MSG_TRAY_COMPLETED"); }
        }
        internal static string MSG_TRAY_EMAIL_ABORTED
        {
            get { return GetString("MSG_TRAY_EMAIL_ABORTED"); }
        }
        internal static string MSG_TRAY_EMAIL_COMPLETED
        {
            get { return GetString("MSG_TRAY_EMAIL_COMPLETED"); }
        }
        internal static string MSG_TRAY_PREP_COMPLETED
        {
            get { return GetString("MSG_TRAY_PREP_COMPLETED"); }
        }
        internal static string MSG_TRAY_PRINT_ABORTED
        {
            get { return GetString("MSG_TRAY_PRINT_ABORTED"); }
        }
        internal static string MSG_TRAY_PRINT_COMPLETED
        {
            get { return GetString("MSG_TRAY_PRINT_COMPLETED"); }
        }
        internal static string MSG_TRAY_PROCESSING
        {
            get { return GetString("MSG_TRAY_PROCESSING"); }
        }
        internal static string SS_CC_ANNPREM
        {
            // Seventeen SS_CC_ keys follow. Each is fetched on its own, so reading all of them
            // performs seventeen separate lookups.
            get { return GetString("SS_CC_ANNPREM"); }
        }
        internal static string SS_CC_CATEGORY
        {
            get { return GetString("SS_CC_CATEGORY"); }
        }
        internal static string SS_CC_CONTACT_BUS_NAME
        {
            get { return GetString("SS_CC_CONTACT_BUS_NAME"); }
        }
        internal static string SS_CC_CREATEDBY
        {
            get { return GetString("SS_CC_CREATEDBY"); }
        }
        internal static string SS_CC_CREATEDON
        {
            get { return GetString("SS_CC_CREATEDON"); }
        }
        internal static string SS_CC_DESCRIPTION
        {
            get { return GetString("SS_CC_DESCRIPTION"); }
        }
        internal static string SS_CC_EMPLOYER
        {
            get { return GetString("SS_CC_EMPLOYER"); }
        }
        internal static string SS_CC_KEYWORD
        {
            get { return GetString("SS_CC_KEYWORD"); }
        }
        internal static string SS_CC_MERGECODE
        {
            get { return GetString("SS_CC_MERGECODE"); }
        }
        internal static string SS_CC_MODIFIEDBY
        {
            get { return GetString("SS_CC_MODIFIEDBY"); }
        }
        internal static string SS_CC_MODIFIEDON
        {
            get { return GetString("SS_CC_MODIFIEDON"); }
        }
        internal static string SS_CC_NAME
        {
            get { return GetString("SS_CC_NAME"); }
        }
        internal static string SS_CC_PLANNAME
        {
            get { return GetString("SS_CC_PLANNAME"); }
        }
        internal static string SS_CC_POLICYNO
        {
            get { return GetString("SS_CC_POLICYNO"); }
        }
        internal static string SS_CC_STATUSTEXT
        {
            get { return GetString("SS_CC_STATUSTEXT"); }
        }
        internal static string SS_CC_TITLE
        {
            get { return GetString("SS_CC_TITLE"); }
        }
        internal static string SS_CC_TYPE
        {
            get { return GetString("SS_CC_TYPE"); }
        }
        internal static string SS_DESC_BUSINESS
        {
            // Six SS_DESC_ keys follow, resolved with the same two-source order as every other
            // property here.
            get { return GetString("SS_DESC_BUSINESS"); }
        }
        internal static string SS_DESC_HEADER_FOOTER
        {
            get { return GetString("SS_DESC_HEADER_FOOTER"); }
        }
        internal static string SS_DESC_INDIVIDUAL
        {
            get { return GetString("SS_DESC_INDIVIDUAL"); }
        }
        internal static string SS_DESC_LETTERS
        {
            get { return GetString("SS_DESC_LETTERS"); }
        }
        internal static string SS_DESC_POLICY
        {
            get { return GetString("SS_DESC_POLICY"); }
        }
        internal static string SS_DESC_SELECTED_CONTACT
        {
            get { return GetString("SS_DESC_SELECTED_CONTACT"); }
        }
        internal static string TXT_MERGE_CODE_LIST
        {
            get { return GetString("TXT_MERGE_CODE_LIST"); }
        }
        internal static string TXT_SELECT_A_MERGECODE
        {
            get { return GetString("TXT_SELECT_A_MERGECODE"); }
        }
        internal static string TXT_SERVICE_UNAVAILABLE
        {
            // TXT_SERVICE_UNAVAILABLE and ERROR_SERVICE_UNAVAILABLE above are distinct keys and
            // can hold different text.
            get { return GetString("TXT_SERVICE_UNAVAILABLE"); }
        }
        internal static string TXT_TABLE_FIELD_NAMES
        {
            get { return GetString("TXT_TABLE_FIELD_NAMES"); }
        }
        internal static string FRM_LBL_USERINPUT11
        {
            // Second block of user-input labels, 11 to 20, declared with 20 before 12. Declaration
            // order has no effect, because each literal selects its own entry.
            get { return GetString("FRM_LBL_USERINPUT11"); }
        }
        internal static string FRM_LBL_USERINPUT20
        {
            get { return GetString("FRM_LBL_USERINPUT20"); }
        }
        internal static string FRM_LBL_USERINPUT12
        {
            get { return GetString("FRM_LBL_USERINPUT12"); }
        }
        internal static string FRM_LBL_USERINPUT13
        {
            get { return GetString("FRM_LBL_USERINPUT13"); }
        }
        
        internal static string FRM_LBL_USERINPUT14
        {
            get { return GetString("FRM_LBL_USERINPUT14"); }
        }
        
        internal static string FRM_LBL_USERINPUT15
        {
            get { return GetString("FRM_LBL_USERINPUT15"); }
        }
        
        internal static string FRM_LBL_USERINPUT16
        {
            get { return GetString("FRM_LBL_USERINPUT16"); }
        }
        
        internal static string FRM_LBL_USERINPUT17
        {
            get { return GetString("FRM_LBL_USERINPUT17"); }
        }
        
        internal static string FRM_LBL_USERINPUT18
        {
            get { return GetString("FRM_LBL_USERINPUT18"); }
        }

        internal static string FRM_LBL_USERINPUT19
        {
            // A new key needs a property of the same shape and an entry in at least one source.
            // Otherwise reads return null, or string.Empty if a lookup throws.
            get { return GetString("FRM_LBL_USERINPUT19"); }
        }
      

        /*End of resource Define*/
    }
}
