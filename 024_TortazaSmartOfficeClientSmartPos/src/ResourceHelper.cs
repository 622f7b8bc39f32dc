/*
 * Supplies the client's user-facing text: button captions, tooltips, labels, messages, progress
 * texts and column captions. Each static property passes one fixed key to GetString, which asks a
 * SorcHelper built with Globals.SORC_APPID for the text and falls back to a ResourceManager over
 * the assembly that holds SmartPostResource. Both sources sit in static fields that are created on
 * first use and then shared by every later lookup, so callers can read any property at once
 * without setting anything up. No per-key result is stored here, so each property read repeats the
 * whole lookup against both sources.
 */
namespace Tortaza.SmartOffice.Client.SmartPost
{
    using System;
    using System.Resources;
    using Tortaza.SmartOffice.Client.SmartPost.Constants;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

    /// <summary>
    /// Has only static members and is never instantiated in this code. It has no access modifier,
    /// so it is internal and its text is reachable only inside this assembly.
    /// </summary>
    class ResourceHelper
    {
        /// <summary>
        /// Backing field for DefaultResourceManager. It stays null until the first read of that
        /// property and holds the same manager for the rest of the process.
        /// </summary>
        private static ResourceManager m_DefResource;
        /// <summary>
        /// Built-in text source that GetString falls back to. Callers reach it only through
        /// GetString, which catches whatever its lookups throw.
        /// </summary>
        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                // The manager is built once and then reused, so the resource sets it loads per
                // culture stay cached inside it instead of being reopened on each lookup.
                if (m_DefResource == null)
                {
                    // The base name must match the manifest name of the embedded resources in the
                    // assembly of SmartPostResource. The constructor does not check that such
                    // resources exist. A wrong name only shows up later as a
                    // MissingManifestResourceException from GetString, and the outer catch in
                    // GetString absorbs it.
                    m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartPost.SmartPostResource",
                                                        typeof(SmartPostResource).Assembly);                    
                }
                // Always non-null here, because the branch above assigns it whenever it was null.
                return m_DefResource;
            }
        }

        /// <summary>
        /// One SorcHelper is shared by every key lookup. It is created lazily inside GetString's
        /// inner try, so a constructor failure leaves it null and the next lookup tries to build it
        /// again.
        /// </summary>
        private static SorcHelper _instance;
        /// <summary>
        /// Looks up the display text for a key. It tries the central text service first and then
        /// the built-in resources. Every exception is swallowed, so this method never throws. What
        /// it returns depends on where a failure happens: string.Empty if the built-in resources
        /// cannot be read after the service gave no text, null if the text is missing in both places, and
        /// otherwise the text that was found.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string resourcestr = string.Empty;
            // The outer try wraps the resource read and anything else outside the inner try, so
            // nothing from either text source reaches property callers.
            try
            {
                // Both null and "" return string.Empty without touching either source. A key made
                // only of spaces, such as " ", is not caught here and goes through the normal
                // lookup.
                if (string.IsNullOrEmpty(resourceid))
                    return resourcestr;
                // The inner try keeps service failures apart from resource failures. Without it,
                // an exception from the service would jump straight to the outer catch and skip
                // the fallback read, and the caller would get string.Empty even when the built-in
                // file has the text.
                try
                {
                    // The helper is built only when a real key is asked for, so a null or empty
                    // key never triggers its creation.
                    if (_instance == null)
                        _instance = new SorcHelper(Globals.SORC_APPID);
                    // The text service is asked first, so any non-empty text it holds always wins over
                    // the built-in text. The built-in resource file is read when the service
                    // gives back null or an empty string, or cannot be reached.
                    resourcestr = _instance.GetStrByResourceId(resourceid);
                }
                catch (Exception)
                {
                }
                // IsNullOrEmpty decides the fallback. A service answer of a single space counts as
                // text and is returned as is, while null or "" sends the lookup to the built-in
                // resources. ResourceManager.GetString itself returns null when the current UI
                // culture and its fallbacks have no entry for the key.
                if (string.IsNullOrEmpty(resourcestr))
                    resourcestr = DefaultResourceManager.GetString(resourceid);
            }
            catch(Exception)
            {
            }
            // Returns whatever resourcestr last held. Traces: service throws and the file lacks
            // the key gives null, from ResourceManager; service returns "" and the resource read
            // throws gives ""; service returns null and the resource read throws gives null;
            // service throws and the resource read throws gives string.Empty. Callers should
            // therefore be ready for null as well as "".
            return resourcestr;
        }

        /// <summary>
        /// Every property below has the same shape: its getter calls GetString with a fixed key and
        /// stores nothing. Reading a property twice performs two full lookups, so text changed at
        /// the service between the reads can give two different results.
        /// </summary>
        internal static string APP_NAME
        {
            get { return GetString("APP_NAME"); }
        }

        /// <summary>
        /// The quoted string is the lookup key in both sources. Changing it, even just its spelling
        /// or casing, changes which entry is found. If neither source has the new key, the property
        /// returns null.
        /// </summary>
        internal static string BTN_ABORT_TEXT
        {
            get
            {
                return GetString("BTN_ABORT_TEXT");
            }
        }

        /// <summary>
        /// A control's _TEXT and _TOOLTIP keys are separate lookups. One of them can come from the
        /// service while the other comes from the built-in file, or one can be null while the other
        /// has text.
        /// </summary>
        internal static string BTN_ACCTMASTER_TOOLTIP
        {
            get
            {
                return GetString("BTN_ACCTMASTER_TOOLTIP");
            }
        }

        internal static string BTN_ACTIVITY_TOOLTIP
        {
            get
            {
                return GetString("BTN_ACTIVITY_TOOLTIP");
            }
        }

        internal static string BTN_ADDFILES_TEXT
        {
            get
            {
                return GetString("BTN_ADDFILES_TEXT");
            }
        }

        internal static string BTN_ADDFILES_TOOLTIP
        {
            get
            {
                return GetString("BTN_ADDFILES_TOOLTIP");
            }
        }

        internal static string BTN_CANCEL_TEXT
        {
            get
            {
                return GetString("BTN_CANCEL_TEXT");
            }
        }

        internal static string BTN_CHANGEMGMT_TOOLTIP
        {
            get
            {
                return GetString("BTN_CHANGEMGMT_TOOLTIP");
            }
        }

        internal static string BTN_CONTINUE_TEXT
        {
            get
            {
                return GetString("BTN_CONTINUE_TEXT");
            }
        }

        internal static string BTN_INVESTMENT_TOOLTIP
        {
            get
            {
                return GetString("BTN_INVESTMENT_TOOLTIP");
            }
        }

        internal static string BTN_KEYRELATION_TOOLTIP
        {
            get
            {
                return GetString("BTN_KEYRELATION_TOOLTIP");
            }
        }

        /// <summary>
        /// BTN_NO_TEXT, BTN_OK_TEXT and BTN_YES_TEXT are looked up one at a time, so a dialog that
        /// reads several of them makes one service call per caption.
        /// </summary>
        internal static string BTN_NO_TEXT
        {
            get
            {
                return GetString("BTN_NO_TEXT");
            }
        }

        internal static string BTN_OK_TEXT
        {
            get
            {
                return GetString("BTN_OK_TEXT");
            }
        }

        internal static string BTN_OPPORTUNITY_TOOLTIP
        {
            get
            {
                return GetString("BTN_OPPORTUNITY_TOOLTIP");
            }
        }

        internal static string BTN_PCM_TOOLTIP
        {
            get
            {
                return GetString("BTN_PCM_TOOLTIP");
            }
        }

        internal static string BTN_POLICY_CASE_TOOLTIP
        {
            get
            {
                return GetString("BTN_POLICY_CASE_TOOLTIP");
            }
        }

        /// <summary>
        /// This key ends in _TXT rather than _TEXT. The suffix is part of the key and must stay
        /// exactly as written to match its entry.
        /// </summary>
        internal static string BTN_POLICY_CASE_TXT
        {
            get
            {
                return GetString("BTN_POLICY_CASE_TXT");
            }
        }

        internal static string BTN_POLICY_TOOLTIP
        {
            get
            {
                return GetString("BTN_POLICY_TOOLTIP");
            }
        }

        internal static string BTN_POST_TEXT
        {
            get
            {
                return GetString("BTN_POST_TEXT");
            }
        }

        internal static string BTN_PREVIOUSLYPOSTEDTO_TEXT
        {
            get
            {
                return GetString("BTN_PREVIOUSLYPOSTEDTO_TEXT");
            }
        }

        internal static string BTN_REMOVEFILE_TOOLTIP
        {
            get
            {
                return GetString("BTN_REMOVEFILE_TOOLTIP");
            }
        }

        internal static string BTN_REMOVEFILE_TXT
        {
            get
            {
                return GetString("BTN_REMOVEFILE_TXT");
            }
        }

        internal static string BTN_RETRY_TEXT
        {
            get
            {
                return GetString("BTN_RETRY_TEXT");
            }
        }

        internal static string BTN_SAVE_CLOSE_TEXT
        {
            get
            {
                return GetString("BTN_SAVE_CLOSE_TEXT");
            }
        }

        internal static string BTN_SAVE_TEXT
        {
            get
            {
                return GetString("BTN_SAVE_TEXT");
            }
        }

        /// <summary>
        /// The search captions use four distinct keys: BTN_SEARCH_ALL, BTN_SEARCH_BUSINESS,
        /// BTN_SEARCH_CONTACT and BTN_SEARCH_TEXT. None of them falls back to another; each
        /// resolves on its own.
        /// </summary>
        internal static string BTN_SEARCH_ALL
        {
            get
            {
                return GetString("BTN_SEARCH_ALL");
            }
        }

        internal static string BTN_SEARCH_BUSINESS
        {
            get
            {
                return GetString("BTN_SEARCH_BUSINESS");
            }
        }

        internal static string BTN_SEARCH_CONTACT
        {
            get
            {
                return GetString("BTN_SEARCH_CONTACT");
            }
        }

        internal static string BTN_SEARCH_TEXT
        {
            get
            {
                return GetString("BTN_SEARCH_TEXT");
            }
        }

        internal static string BTN_SEARCH_TOOLTIP
        {
            get
            {
                return GetString("BTN_SEARCH_TOOLTIP");
            }
        }

        internal static string BTN_SERVICEREQUEST_TEXT
        {
            get
            {
                return GetString("BTN_SERVICEREQUEST_TEXT");
            }
        }

        internal static string BTN_SERVICEREQUEST_TOOLTIP
        {
            get
            {
                return GetString("BTN_SERVICEREQUEST_TOOLTIP");
            }
        }

        /// <summary>
        /// The tag-all and untag-all pairs each have a text key and a tooltip key. All four are
        /// resolved separately, so any one can be null while the others have text.
        /// </summary>
        internal static string BTN_TEXT_TAGALL
        {
            get
            {
                return GetString("BTN_TEXT_TAGALL");
            }
        }

        internal static string BTN_TEXT_UNTAGALL
        {
            get
            {
                return GetString("BTN_TEXT_UNTAGALL");
            }
        }

        internal static string BTN_TOOLTIP_TAGALL
        {
            get
            {
                return GetString("BTN_TOOLTIP_TAGALL");
            }
        }

        internal static string BTN_TOOLTIP_UNTAGALL
        {
            get
            {
                return GetString("BTN_TOOLTIP_UNTAGALL");
            }
        }

        internal static string BTN_YES_TEXT
        {
            get
            {
                return GetString("BTN_YES_TEXT");
            }
        }

        /// <summary>
        /// These keys mix cases, for example BtnAcctMaster_TEXT, while the matching tooltip key
        /// BTN_ACCTMASTER_TOOLTIP is all upper case. ResourceManager matches names case-sensitively
        /// by default, so each key must keep its exact casing.
        /// </summary>
        internal static string BtnAcctMaster_TEXT
        {
            get
            {
                return GetString("BtnAcctMaster_TEXT");
            }
        }

        internal static string BtnActivity_TEXT
        {
            get
            {
                return GetString("BtnActivity_TEXT");
            }
        }

        internal static string BtnChangeMgmt_TEXT
        {
            get
            {
                return GetString("BtnChangeMgmt_TEXT");
            }
        }

        /// <summary>
        /// BtnCustomize_TEXT has no tooltip key in this class; only its caption goes through
        /// GetString.
        /// </summary>
        internal static string BtnCustomize_TEXT
        {
            get
            {
                return GetString("BtnCustomize_TEXT");
            }
        }

        internal static string BtnInvestment_TEXT
        {
            get
            {
                return GetString("BtnInvestment_TEXT");
            }
        }

        internal static string BtnKeyRel_TEXT
        {
            get
            {
                return GetString("BtnKeyRel_TEXT");
            }
        }

        internal static string BtnOpportunity_TEXT
        {
            get
            {
                return GetString("BtnOpportunity_TEXT");
            }
        }

        internal static string BtnPCM_TEXT
        {
            get
            {
                return GetString("BtnPCM_TEXT");
            }
        }

        internal static string BtnPolicy_TEXT
        {
            get
            {
                return GetString("BtnPolicy_TEXT");
            }
        }

        /// <summary>
        /// BtnSearch_TEXT and BTN_SEARCH_TEXT are two different keys because casing differs.
        /// Editing the text for one entry leaves the other unchanged.
        /// </summary>
        internal static string BtnSearch_TEXT
        {
            get
            {
                return GetString("BtnSearch_TEXT");
            }
        }

        /// <summary>
        /// The check box keys use yet another casing pattern, such as CheckBox_DONOTPOST, next to
        /// the all-upper CHKBOX_PREFERRED further down. Both forms are passed through unchanged.
        /// </summary>
        internal static string CheckBox_DONOTPOST
        {
            get
            {
                return GetString("CheckBox_DONOTPOST");
            }
        }

        internal static string CheckBox_LinkOnly
        {
            get
            {
                return GetString("CheckBox_LinkOnly");
            }
        }

        internal static string CheckBox_MakeZip
        {
            get
            {
                return GetString("CheckBox_MakeZip");
            }
        }

        internal static string CheckBox_ShareDoc
        {
            get
            {
                return GetString("CheckBox_ShareDoc");
            }
        }

        internal static string CheckBox_Untimed
        {
            get
            {
                return GetString("CheckBox_Untimed");
            }
        }

        internal static string CHKBOX_PREFERRED
        {
            get
            {
                return GetString("CHKBOX_PREFERRED");
            }
        }

        /// <summary>
        /// Three numbered keys, each resolved alone. If one is missing in both sources, only that
        /// property returns null while the other two still return text.
        /// </summary>
        internal static string CMBBox_From_ITEM1
        {
            get
            {
                return GetString("CMBBox_From_ITEM1");
            }
        }

        internal static string CMBBox_From_ITEM2
        {
            get
            {
                return GetString("CMBBox_From_ITEM2");
            }
        }

        internal static string CMBBox_From_ITEM3
        {
            get
            {
                return GetString("CMBBox_From_ITEM3");
            }
        }

        /// <summary>
        /// Like every key, this one goes to the service first. Text edited there replaces the
        /// built-in text without rebuilding the assembly, because the service answer wins whenever
        /// it is non-empty.
        /// </summary>
        internal static string CONTACT_LINK_OPPORTUNITY
        {
            get
            {
                return GetString("CONTACT_LINK_OPPORTUNITY");
            }
        }

        internal static string CONTACT_MATCH_FAILED
        {
            get
            {
                return GetString("CONTACT_MATCH_FAILED");
            }
        }

        internal static string CONTACTTYPE
        {
            get
            {
                return GetString("CONTACTTYPE");
            }
        }

        /// <summary>
        /// The context menu keys share the CONTEXT_MENU_TXT_ prefix only by convention. GetString
        /// treats each key as an opaque string and does no prefix or group lookup.
        /// </summary>
        internal static string CONTEXT_MENU_TXT_CREATE_CONTACT
        {
            get
            {
                return GetString("CONTEXT_MENU_TXT_CREATE_CONTACT");
            }
        }

        internal static string CONTEXT_MENU_TXT_DELETE
        {
            get
            {
                return GetString("CONTEXT_MENU_TXT_DELETE");
            }
        }

        internal static string CONTEXT_MENU_TXT_FILE_DELETE
        {
            get
            {
                return GetString("CONTEXT_MENU_TXT_FILE_DELETE");
            }
        }

        internal static string CONTEXT_MENU_TXT_REMOVE_LINK
        {
            get
            {
                return GetString("CONTEXT_MENU_TXT_REMOVE_LINK");
            }
        }

        internal static string CONTEXT_MENU_TXT_SEARCH_CONTACT
        {
            get
            {
                return GetString("CONTEXT_MENU_TXT_SEARCH_CONTACT");
            }
        }

        /// <summary>
        /// DLG_NEW_BUSINESS and DLG_NEW_CONTACT are separate from TITLE_FORM_NEW_CONTACT further
        /// down. Each is its own entry, and changing one leaves the others as they are.
        /// </summary>
        internal static string DLG_NEW_BUSINESS
        {
            get
            {
                return GetString("DLG_NEW_BUSINESS");
            }
        }

        internal static string DLG_NEW_CONTACT
        {
            get
            {
                return GetString("DLG_NEW_CONTACT");
            }
        }

        /// <summary>
        /// This text is looked up through the same service-first path as every other key. When the
        /// service call throws, it can only come from the built-in resources, so it is null if the
        /// file lacks the entry.
        /// </summary>
        internal static string ERROR_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("ERROR_SERVICE_UNAVAILABLE");
            }
        }

        /// <summary>
        /// GroupBox_ChooseColumn and GroupBox_SearchOptions mix cases, unlike
        /// GROUPBOX_SELECT_CONTACT and GRPBOX_BATCHPOST below. Each key must match its entry
        /// exactly as written.
        /// </summary>
        internal static string GroupBox_ChooseColumn
        {
            get
            {
                return GetString("GroupBox_ChooseColumn");
            }
        }

        internal static string GroupBox_SearchOptions
        {
            get
            {
                return GetString("GroupBox_SearchOptions");
            }
        }

        internal static string GROUPBOX_SELECT_CONTACT
        {
            get
            {
                return GetString("GROUPBOX_SELECT_CONTACT");
            }
        }

        internal static string GRPBOX_BATCHPOST
        {
            get
            {
                return GetString("GRPBOX_BATCHPOST");
            }
        }

        internal static string GRPBOX_LABEL_TXT
        {
            get
            {
                return GetString("GRPBOX_LABEL_TXT");
            }
        }

        /// <summary>
        /// The LBL_ACTIVITY keys form a family by prefix only. Each property makes its own
        /// GetString call, so a form filling every activity label makes one service call per label.
        /// </summary>
        internal static string LBL_ACTIVITY
        {
            get
            {
                return GetString("LBL_ACTIVITY");
            }
        }

        internal static string LBL_ACTIVITY_ENDTIME
        {
            get
            {
                return GetString("LBL_ACTIVITY_ENDTIME");
            }
        }

        internal static string LBL_ACTIVITY_FROM
        {
            get
            {
                return GetString("LBL_ACTIVITY_FROM");
            }
        }

        internal static string LBL_ACTIVITY_GRPBOX
        {
            get
            {
                return GetString("LBL_ACTIVITY_GRPBOX");
            }
        }

        internal static string LBL_ACTIVITY_REMINDER
        {
            get
            {
                return GetString("LBL_ACTIVITY_REMINDER");
            }
        }

        internal static string LBL_ACTIVITY_SEARCH_DLG
        {
            get
            {
                return GetString("LBL_ACTIVITY_SEARCH_DLG");
            }
        }

        internal static string LBL_ACTIVITY_SEARCH_GRPBOX
        {
            get
            {
                return GetString("LBL_ACTIVITY_SEARCH_GRPBOX");
            }
        }

        internal static string LBL_ACTIVITY_STARTTIME
        {
            get
            {
                return GetString("LBL_ACTIVITY_STARTTIME");
            }
        }

        internal static string LBL_ACTIVITY_STATUS
        {
            get
            {
                return GetString("LBL_ACTIVITY_STATUS");
            }
        }

        internal static string LBL_ACTIVITY_SUBTYPE
        {
            get
            {
                return GetString("LBL_ACTIVITY_SUBTYPE");
            }
        }

        internal static string LBL_ACTIVITY_TIP
        {
            get
            {
                return GetString("LBL_ACTIVITY_TIP");
            }
        }

        internal static string LBL_ACTIVITY_TYPE
        {
            get
            {
                return GetString("LBL_ACTIVITY_TYPE");
            }
        }

        /// <summary>
        /// The address label keys are resolved one by one. A missing entry makes only that label's
        /// property null, not the whole group.
        /// </summary>
        internal static string LBL_ADDRESS
        {
            get
            {
                return GetString("LBL_ADDRESS");
            }
        }

        internal static string LBL_ADDRESS_CITY
        {
            get
            {
                return GetString("LBL_ADDRESS_CITY");
            }
        }

        internal static string LBL_ADDRESS_COUNTRY
        {
            get
            {
                return GetString("LBL_ADDRESS_COUNTRY");
            }
        }

        internal static string LBL_ADDRESS_LINE1
        {
            get
            {
                return GetString("LBL_ADDRESS_LINE1");
            }
        }

        internal static string LBL_ADDRESS_LINE2
        {
            get
            {
                return GetString("LBL_ADDRESS_LINE2");
            }
        }

        internal static string LBL_ADDRESS_STATE
        {
            get
            {
                return GetString("LBL_ADDRESS_STATE");
            }
        }

        internal static string LBL_ADDRESS_ZIP
        {
            get
            {
                return GetString("LBL_ADDRESS_ZIP");
            }
        }

        /// <summary>
        /// As with every key here, a null or empty answer from the service falls through to the
        /// built-in resources, and a missing built-in entry then yields null.
        /// </summary>
        internal static string LBL_ADVICE
        {
            get
            {
                return GetString("LBL_ADVICE");
            }
        }

        internal static string LBL_AERACODE
        {
            get
            {
                return GetString("LBL_AERACODE");
            }
        }

        /// <summary>
        /// LBL_ALREADY_POSTED is one of several distinct keys in this class with ALREADY and POSTED
        /// in the name; the others are LBL_TEXT_ALREADYPOSTED, MSG_ALREADY_POSTED and
        /// SS_DESC_ALREADYPOSTED. They are unrelated lookups, so editing the text for one does not
        /// change the others.
        /// </summary>
        internal static string LBL_ALREADY_POSTED
        {
            get
            {
                return GetString("LBL_ALREADY_POSTED");
            }
        }

        internal static string LBL_BUSINESS_NAME
        {
            get
            {
                return GetString("LBL_BUSINESS_NAME");
            }
        }

        internal static string LBL_BUSINESS_PHONE
        {
            get
            {
                return GetString("LBL_BUSINESS_PHONE");
            }
        }

        internal static string LBL_CATEGORY
        {
            get
            {
                return GetString("LBL_CATEGORY");
            }
        }

        internal static string LBL_CONFIRMATION_GRPBOX
        {
            get
            {
                return GetString("LBL_CONFIRMATION_GRPBOX");
            }
        }

        internal static string LBL_CONTACT_NOTFOUND_TEXT
        {
            get
            {
                return GetString("LBL_CONTACT_NOTFOUND_TEXT");
            }
        }

        internal static string LBL_CONTACT_SMARTOFFICE_TEXT
        {
            get
            {
                return GetString("LBL_CONTACT_SMARTOFFICE_TEXT");
            }
        }

        internal static string LBL_CREATE_CONTACT
        {
            get
            {
                return GetString("LBL_CREATE_CONTACT");
            }
        }

        internal static string LBL_DATERANGE_GRPBOX
        {
            get
            {
                return GetString("LBL_DATERANGE_GRPBOX");
            }
        }

        internal static string LBL_DESCRIPTION
        {
            get
            {
                return GetString("LBL_DESCRIPTION");
            }
        }

        internal static string LBL_DISCLOSURE_DATE
        {
            get
            {
                return GetString("LBL_DISCLOSURE_DATE");
            }
        }

        internal static string LBL_EMAIL
        {
            get
            {
                return GetString("LBL_EMAIL");
            }
        }

        internal static string LBL_FILE_MARK_PRIVATE
        {
            get
            {
                return GetString("LBL_FILE_MARK_PRIVATE");
            }
        }

        internal static string LBL_FIRSTNAME
        {
            get
            {
                return GetString("LBL_FIRSTNAME");
            }
        }

        internal static string LBL_FROM
        {
            get
            {
                return GetString("LBL_FROM");
            }
        }

        internal static string LBL_GREETING
        {
            get
            {
                return GetString("LBL_GREETING");
            }
        }

        internal static string LBL_GRPBOX_POLICYPCM_SEARCH
        {
            get
            {
                return GetString("LBL_GRPBOX_POLICYPCM_SEARCH");
            }
        }

        internal static string LBL_GRPBOX_POLICYPCM_TYPE
        {
            get
            {
                return GetString("LBL_GRPBOX_POLICYPCM_TYPE");
            }
        }

        internal static string LBL_KEYWORD
        {
            get
            {
                return GetString("LBL_KEYWORD");
            }
        }

        internal static string LBL_LASTNAME
        {
            get
            {
                return GetString("LBL_LASTNAME");
            }
        }

        internal static string LBL_MAIL_MARK_PRIVATE
        {
            get
            {
                return GetString("LBL_MAIL_MARK_PRIVATE");
            }
        }

        internal static string LBL_MOBILE_PHONE
        {
            get
            {
                return GetString("LBL_MOBILE_PHONE");
            }
        }

        internal static string LBL_PERSONAL_INFO
        {
            get
            {
                return GetString("LBL_PERSONAL_INFO");
            }
        }

        /// <summary>
        /// LBL_PHONE and LBL_PHONENO are different keys. Each is resolved independently of the
        /// other.
        /// </summary>
        internal static string LBL_PHONE
        {
            get
            {
                return GetString("LBL_PHONE");
            }
        }

        internal static string LBL_PHONENO
        {
            get
            {
                return GetString("LBL_PHONENO");
            }
        }

        internal static string LBL_POLICYCASE_SEARCH_DLG
        {
            get
            {
                return GetString("LBL_POLICYCASE_SEARCH_DLG");
            }
        }

        internal static string LBL_POLICYPCM_CONTACTNAME
        {
            get
            {
                return GetString("LBL_POLICYPCM_CONTACTNAME");
            }
        }

        internal static string LBL_POLICYPCM_NUMBER
        {
            get
            {
                return GetString("LBL_POLICYPCM_NUMBER");
            }
        }

        internal static string LBL_POSTING
        {
            get
            {
                return GetString("LBL_POSTING");
            }
        }

        internal static string LBL_POSTING_GRPBOX
        {
            get
            {
                return GetString("LBL_POSTING_GRPBOX");
            }
        }

        internal static string LBL_POSTING_TIP
        {
            get
            {
                return GetString("LBL_POSTING_TIP");
            }
        }

        internal static string LBL_PREF
        {
            get
            {
                return GetString("LBL_PREF");
            }
        }

        internal static string LBL_PRIMARY_CONTACT
        {
            get
            {
                return GetString("LBL_PRIMARY_CONTACT");
            }
        }

        internal static string LBL_PRIORITY
        {
            get
            {
                return GetString("LBL_PRIORITY");
            }
        }

        internal static string LBL_PRIVATE_ACTIVITY
        {
            get
            {
                return GetString("LBL_PRIVATE_ACTIVITY");
            }
        }

        internal static string LBL_PROCESSING
        {
            get
            {
                return GetString("LBL_PROCESSING");
            }
        }

        /// <summary>
        /// LBL_RDO_PCM and LBL_RDO_POLICY use the LBL_ prefix, while the RDO_ properties near the
        /// end use bare RDO_ keys. Both are passed through unchanged.
        /// </summary>
        internal static string LBL_RDO_PCM
        {
            get
            {
                return GetString("LBL_RDO_PCM");
            }
        }

        internal static string LBL_RDO_POLICY
        {
            get
            {
                return GetString("LBL_RDO_POLICY");
            }
        }

        internal static string LBL_RECOMMENDATION
        {
            get
            {
                return GetString("LBL_RECOMMENDATION");
            }
        }

        internal static string LBL_RECOMMENDATION_DATE
        {
            get
            {
                return GetString("LBL_RECOMMENDATION_DATE");
            }
        }

        internal static string LBL_RECORD_TYPE
        {
            get
            {
                return GetString("LBL_RECORD_TYPE");
            }
        }

        internal static string LBL_RECORDTAGS
        {
            get
            {
                return GetString("LBL_RECORDTAGS");
            }
        }

        internal static string LBL_RESIDENCE_PHONE
        {
            get
            {
                return GetString("LBL_RESIDENCE_PHONE");
            }
        }

        /// <summary>
        /// The SEARCH_INFO and SEARCH_WHAT keys come in two sets of four, ending in ALL, BUSINESS,
        /// INDIVIDUAL and POLICY. All eight are separate lookups with no shared fallback between
        /// them.
        /// </summary>
        internal static string LBL_SEARCH_INFO_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_ALL");
            }
        }

        internal static string LBL_SEARCH_INFO_BUSINESS
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_BUSINESS");
            }
        }

        internal static string LBL_SEARCH_INFO_INDIVIDUAL
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_INDIVIDUAL");
            }
        }

        internal static string LBL_SEARCH_INFO_POLICY
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_POLICY");
            }
        }

        internal static string LBL_SEARCH_WHAT_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_ALL");
            }
        }

        internal static string LBL_SEARCH_WHAT_BUSINESS
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_BUSINESS");
            }
        }

        internal static string LBL_SEARCH_WHAT_INDIVIDUAL
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_INDIVIDUAL");
            }
        }

        internal static string LBL_SEARCH_WHAT_POLICY
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_POLICY");
            }
        }

        /// <summary>
        /// The _TOTAL keys are returned exactly as found; this class does no formatting or
        /// substitution on any text it returns.
        /// </summary>
        internal static string LBL_SEARCHEDCONTACTS_TOTAL
        {
            get
            {
                return GetString("LBL_SEARCHEDCONTACTS_TOTAL");
            }
        }

        internal static string LBL_SEARCHEDRECORDS_TOTAL
        {
            get
            {
                return GetString("LBL_SEARCHEDRECORDS_TOTAL");
            }
        }

        /// <summary>
        /// LBL_SEARCHOPTIONS_GRPBOX and GroupBox_SearchOptions are two different keys. Each
        /// property sees only its own entry.
        /// </summary>
        internal static string LBL_SEARCHOPTIONS_GRPBOX
        {
            get
            {
                return GetString("LBL_SEARCHOPTIONS_GRPBOX");
            }
        }

        internal static string LBL_SUBJECT
        {
            get
            {
                return GetString("LBL_SUBJECT");
            }
        }

        internal static string LBL_TEXT_ALREADYPOSTED
        {
            get
            {
                return GetString("LBL_TEXT_ALREADYPOSTED");
            }
        }

        internal static string LBL_TEXT_POSTINGDETAILS
        {
            get
            {
                return GetString("LBL_TEXT_POSTINGDETAILS");
            }
        }

        internal static string LBL_TEXT_SELECTED_CONTACTS
        {
            get
            {
                return GetString("LBL_TEXT_SELECTED_CONTACTS");
            }
        }

        internal static string LBL_TEXT_SELECTEDFILES
        {
            get
            {
                return GetString("LBL_TEXT_SELECTEDFILES");
            }
        }

        internal static string LBL_TEXT_SELECTEDFOLDER
        {
            get
            {
                return GetString("LBL_TEXT_SELECTEDFOLDER");
            }
        }

        internal static string LBL_TEXT_STATUS
        {
            get
            {
                return GetString("LBL_TEXT_STATUS");
            }
        }

        internal static string LBL_THROUGH
        {
            get
            {
                return GetString("LBL_THROUGH");
            }
        }

        /// <summary>
        /// Message texts go through the same lookup as labels. A message whose key is missing in
        /// both sources comes back as null, and a message whose resource read throws after an empty
        /// service answer comes back as "".
        /// </summary>
        internal static string MSG_ACTADD_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_ACTADD_SUCCESSFULL");
            }
        }

        /// <summary>
        /// MSG_ACTIVITIES_MERGE and MSG_ACTIVITY_MERGE differ only in the plural form. They are
        /// distinct keys and can carry different text.
        /// </summary>
        internal static string MSG_ACTIVITIES_MERGE
        {
            get
            {
                return GetString("MSG_ACTIVITIES_MERGE");
            }
        }

        internal static string MSG_ACTIVITY_ADD
        {
            get
            {
                return GetString("MSG_ACTIVITY_ADD");
            }
        }

        internal static string MSG_ACTIVITY_INSERTIONFAILED
        {
            get
            {
                return GetString("MSG_ACTIVITY_INSERTIONFAILED");
            }
        }

        internal static string MSG_ACTIVITY_MATCHFOUND
        {
            get
            {
                return GetString("MSG_ACTIVITY_MATCHFOUND");
            }
        }

        internal static string MSG_ACTIVITY_MERGE
        {
            get
            {
                return GetString("MSG_ACTIVITY_MERGE");
            }
        }

        internal static string MSG_ACTIVITY_SEARCH
        {
            get
            {
                return GetString("MSG_ACTIVITY_SEARCH");
            }
        }

        internal static string MSG_ACTIVITY_UPDATE
        {
            get
            {
                return GetString("MSG_ACTIVITY_UPDATE");
            }
        }

        internal static string MSG_ACTIVITY_UPDATIONFAILED
        {
            get
            {
                return GetString("MSG_ACTIVITY_UPDATIONFAILED");
            }
        }

        internal static string MSG_ACTUPDATE_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_ACTUPDATE_SUCCESSFULL");
            }
        }

        internal static string MSG_ADVICENOTE_OR_DATES_EMPTY
        {
            get
            {
                return GetString("MSG_ADVICENOTE_OR_DATES_EMPTY");
            }
        }

        internal static string MSG_ALREADY_EXIST
        {
            get
            {
                return GetString("MSG_ALREADY_EXIST");
            }
        }

        internal static string MSG_ALREADY_POSTED
        {
            get
            {
                return GetString("MSG_ALREADY_POSTED");
            }
        }

        /// <summary>
        /// MSG_BLOCKEDFILE and MSG_BLOCKEDFILES are separate keys. Each resolves on its own, so
        /// either can be present while the other is missing.
        /// </summary>
        internal static string MSG_BLOCKEDFILE
        {
            get
            {
                return GetString("MSG_BLOCKEDFILE");
            }
        }

        internal static string MSG_BLOCKEDFILES
        {
            get
            {
                return GetString("MSG_BLOCKEDFILES");
            }
        }

        internal static string MSG_CONTACT_ADD
        {
            get
            {
                return GetString("MSG_CONTACT_ADD");
            }
        }

        internal static string MSG_CONTACT_CHILDOFFICE
        {
            get
            {
                return GetString("MSG_CONTACT_CHILDOFFICE");
            }
        }

        internal static string MSG_CONTACT_INSERTIONFAILED
        {
            get
            {
                return GetString("MSG_CONTACT_INSERTIONFAILED");
            }
        }

        internal static string MSG_CONTACT_KEYRELSEARCHNOTALLOWED
        {
            get
            {
                return GetString("MSG_CONTACT_KEYRELSEARCHNOTALLOWED");
            }
        }

        internal static string MSG_CONTACT_MATCH
        {
            get
            {
                return GetString("MSG_CONTACT_MATCH");
            }
        }

        internal static string MSG_CONTACT_MERGE
        {
            get
            {
                return GetString("MSG_CONTACT_MERGE");
            }
        }

        internal static string MSG_CONTACT_NOCHANGEMGMT
        {
            get
            {
                return GetString("MSG_CONTACT_NOCHANGEMGMT");
            }
        }

        internal static string MSG_CONTACT_NOCONTACTFOUND
        {
            get
            {
                return GetString("MSG_CONTACT_NOCONTACTFOUND");
            }
        }

        /// <summary>
        /// MSG_CONTACT_NOCONTACTFOUND_MP is separate from MSG_CONTACT_NOCONTACTFOUND. The suffix is
        /// part of the key, so the two are found and edited independently.
        /// </summary>
        internal static string MSG_CONTACT_NOCONTACTFOUND_MP
        {
            get
            {
                return GetString("MSG_CONTACT_NOCONTACTFOUND_MP");
            }
        }

        /// <summary>
        /// MSG_CONTACT_NOSELCONTACTS, MSG_NOCONTACTS_SELECTED, MSG_NOSELCONTACTS and
        /// MSG_SOCONTACTS_NOSELCONTACTS are four distinct keys in this class. None of them stands
        /// in for another when one is missing.
        /// </summary>
        internal static string MSG_CONTACT_NOSELCONTACTS
        {
            get
            {
                return GetString("MSG_CONTACT_NOSELCONTACTS");
            }
        }

        internal static string MSG_CONTACT_NOSERVICEREQUEST
        {
            get
            {
                return GetString("MSG_CONTACT_NOSERVICEREQUEST");
            }
        }

        internal static string MSG_CONTACT_REMOVE
        {
            get
            {
                return GetString("MSG_CONTACT_REMOVE");
            }
        }

        internal static string MSG_CONTACT_UPDATION
        {
            get
            {
                return GetString("MSG_CONTACT_UPDATION");
            }
        }

        internal static string MSG_CONTACT_UPDATIONFAILED
        {
            get
            {
                return GetString("MSG_CONTACT_UPDATIONFAILED");
            }
        }

        internal static string MSG_CONTACTADD_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_CONTACTADD_SUCCESSFULL");
            }
        }

        /// <summary>
        /// MSG_CONTACTS_MERGE and MSG_CONTACT_MERGE are distinct, just as the activity merge pair
        /// above is.
        /// </summary>
        internal static string MSG_CONTACTS_MERGE
        {
            get
            {
                return GetString("MSG_CONTACTS_MERGE");
            }
        }

        internal static string MSG_CONTACTS_NOACCTMASTER
        {
            get
            {
                return GetString("MSG_CONTACTS_NOACCTMASTER");
            }
        }

        internal static string MSG_CONTACTS_NOACTIVITY
        {
            get
            {
                return GetString("MSG_CONTACTS_NOACTIVITY");
            }
        }

        internal static string MSG_CONTACTS_NOINVESTMENT
        {
            get
            {
                return GetString("MSG_CONTACTS_NOINVESTMENT");
            }
        }

        internal static string MSG_CONTACTS_NOOPPORTUNITY
        {
            get
            {
                return GetString("MSG_CONTACTS_NOOPPORTUNITY");
            }
        }

        internal static string MSG_CONTACTS_NOPCM
        {
            get
            {
                return GetString("MSG_CONTACTS_NOPCM");
            }
        }

        internal static string MSG_CONTACTS_NOPOLICY
        {
            get
            {
                return GetString("MSG_CONTACTS_NOPOLICY");
            }
        }

        internal static string MSG_CONTACTUPDATE_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_CONTACTUPDATE_SUCCESSFULL");
            }
        }

        internal static string MSG_CONTEXTID_NOT_FOUND
        {
            get
            {
                return GetString("MSG_CONTEXTID_NOT_FOUND");
            }
        }

        internal static string MSG_CREATE_NEW_CONTACT
        {
            get
            {
                return GetString("MSG_CREATE_NEW_CONTACT");
            }
        }

        internal static string MSG_DATE_OCCURANCE
        {
            get
            {
                return GetString("MSG_DATE_OCCURANCE");
            }
        }

        internal static string MSG_DATES_EMPTY
        {
            get
            {
                return GetString("MSG_DATES_EMPTY");
            }
        }

        internal static string MSG_DESCRIPTION_NOTBLANK
        {
            get
            {
                return GetString("MSG_DESCRIPTION_NOTBLANK");
            }
        }

        internal static string MSG_EMAIL_SKIPPED
        {
            get
            {
                return GetString("MSG_EMAIL_SKIPPED");
            }
        }

        internal static string MSG_ENTER_BUSINESS_NAME
        {
            get
            {
                return GetString("MSG_ENTER_BUSINESS_NAME");
            }
        }

        internal static string MSG_ENTER_LAST_NAME
        {
            get
            {
                return GetString("MSG_ENTER_LAST_NAME");
            }
        }

        internal static string MSG_FILE_ACCESS_ERROR
        {
            get
            {
                return GetString("MSG_FILE_ACCESS_ERROR");
            }
        }

        internal static string MSG_FILE_NOSELECTION
        {
            get
            {
                return GetString("MSG_FILE_NOSELECTION");
            }
        }

        /// <summary>
        /// MSG_FILE_SIZE, MSG_FILES_SIZE, MSG_ZIP_FILE_SIZE and MSG_ZIP_FILES_SIZE are four
        /// separate keys. The returned text is handed back unchanged, with no values put into it
        /// here.
        /// </summary>
        internal static string MSG_FILE_SIZE
        {
            get
            {
                return GetString("MSG_FILE_SIZE");
            }
        }

        internal static string MSG_FILEPOSTING_FAILED
        {
            get
            {
                return GetString("MSG_FILEPOSTING_FAILED");
            }
        }

        internal static string MSG_FILEPOSTING_SUCCESS
        {
            get
            {
                return GetString("MSG_FILEPOSTING_SUCCESS");
            }
        }

        internal static string MSG_FILEPOSTING_SUCCESS_FROMSO
        {
            get
            {
                return GetString("MSG_FILEPOSTING_SUCCESS_FROMSO");
            }
        }

        internal static string MSG_FILES_SIZE
        {
            get
            {
                return GetString("MSG_FILES_SIZE");
            }
        }

        internal static string MSG_HIDE_ERROR_DETAILS
        {
            get
            {
                return GetString("MSG_HIDE_ERROR_DETAILS");
            }
        }

        internal static string MSG_INVALID_CONTEXTID
        {
            get
            {
                return GetString("MSG_INVALID_CONTEXTID");
            }
        }

        internal static string MSG_KEYREL_NOKERALTIONS
        {
            get
            {
                return GetString("MSG_KEYREL_NOKERALTIONS");
            }
        }

        /// <summary>
        /// This message is also fetched service-first. If the service call throws, only the
        /// built-in resources can supply it.
        /// </summary>
        internal static string MSG_LOGINTOSO
        {
            get
            {
                return GetString("MSG_LOGINTOSO");
            }
        }

        internal static string MSG_MAILPOSTING_FAILED
        {
            get
            {
                return GetString("MSG_MAILPOSTING_FAILED");
            }
        }

        internal static string MSG_MESSAGE_SIZE
        {
            get
            {
                return GetString("MSG_MESSAGE_SIZE");
            }
        }

        internal static string MSG_MULITPLE_POST_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_MULITPLE_POST_SUCCESSFULL");
            }
        }

        internal static string MSG_MULTIPLE_OFFICE
        {
            get
            {
                return GetString("MSG_MULTIPLE_OFFICE");
            }
        }

        internal static string MSG_NEEDS_MACHINE_RESTART
        {
            get
            {
                return GetString("MSG_NEEDS_MACHINE_RESTART");
            }
        }

        internal static string MSG_NO_ADDSMARTPADRIGHT
        {
            get
            {
                return GetString("MSG_NO_ADDSMARTPADRIGHT");
            }
        }

        internal static string MSG_NO_DESCRIPTION
        {
            get
            {
                return GetString("MSG_NO_DESCRIPTION");
            }
        }

        internal static string MSG_NO_PCM_RIGHT
        {
            get
            {
                return GetString("MSG_NO_PCM_RIGHT");
            }
        }

        internal static string MSG_NO_POLICY_RIGHT
        {
            get
            {
                return GetString("MSG_NO_POLICY_RIGHT");
            }
        }

        internal static string MSG_NOCONTACTS_SELECTED
        {
            get
            {
                return GetString("MSG_NOCONTACTS_SELECTED");
            }
        }

        internal static string MSG_NOPOLICY_NOPCM_FOUND
        {
            get
            {
                return GetString("MSG_NOPOLICY_NOPCM_FOUND");
            }
        }

        internal static string MSG_NOSELCONTACTS
        {
            get
            {
                return GetString("MSG_NOSELCONTACTS");
            }
        }

        internal static string MSG_OBOUSER_EMPTY
        {
            get
            {
                return GetString("MSG_OBOUSER_EMPTY");
            }
        }

        internal static string MSG_OPPORTUNITY_FOR
        {
            get
            {
                return GetString("MSG_OPPORTUNITY_FOR");
            }
        }

        internal static string MSG_POLICY_PCM_CONTACTS
        {
            get
            {
                return GetString("MSG_POLICY_PCM_CONTACTS");
            }
        }

        /// <summary>
        /// MSG_POLICY_PCM_FOR and MSG_POLICYPCM_FOR differ by one underscore. They are two separate
        /// keys, so a change made under one name does not reach the other.
        /// </summary>
        internal static string MSG_POLICY_PCM_FOR
        {
            get
            {
                return GetString("MSG_POLICY_PCM_FOR");
            }
        }

        internal static string MSG_POLICYPCM_FOR
        {
            get
            {
                return GetString("MSG_POLICYPCM_FOR");
            }
        }

        internal static string MSG_POST_FAILED
        {
            get
            {
                return GetString("MSG_POST_FAILED");
            }
        }

        internal static string MSG_POST_SUCCESSFULL
        {
            get
            {
                return GetString("MSG_POST_SUCCESSFULL");
            }
        }

        internal static string MSG_POSTMAIL_FOLDERNOTFOUND
        {
            get
            {
                return GetString("MSG_POSTMAIL_FOLDERNOTFOUND");
            }
        }

        internal static string MSG_POSTMAIL_INVALIDSOINFO
        {
            get
            {
                return GetString("MSG_POSTMAIL_INVALIDSOINFO");
            }
        }

        internal static string MSG_POSTMAIL_UNEXPECTED
        {
            get
            {
                return GetString("MSG_POSTMAIL_UNEXPECTED");
            }
        }

        /// <summary>
        /// Each progress text is fetched fresh when its property is read. Showing the same progress
        /// text repeatedly repeats the lookup, and this class caches nothing between reads.
        /// </summary>
        internal static string MSG_PROGRESS_INITIALIZING
        {
            get
            {
                return GetString("MSG_PROGRESS_INITIALIZING");
            }
        }

        internal static string MSG_PROGRESS_POSTING_FILE
        {
            get
            {
                return GetString("MSG_PROGRESS_POSTING_FILE");
            }
        }

        internal static string MSG_PROGRESS_POSTING_MAIL
        {
            get
            {
                return GetString("MSG_PROGRESS_POSTING_MAIL");
            }
        }

        internal static string MSG_PROGRESS_RETRIEVE_ATTACHMENT
        {
            get
            {
                return GetString("MSG_PROGRESS_RETRIEVE_ATTACHMENT");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_ACCTMASTER
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_ACCTMASTER");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_ACTIVITY
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_ACTIVITY");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_CHANGEMGMT
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_CHANGEMGMT");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_CONTACT
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_CONTACT");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_INVSTMENT
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_INVSTMENT");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_KEYREL
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_KEYREL");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_OPPORTUNITY
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_OPPORTUNITY");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_PCM
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_PCM");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_POLICY
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_POLICY");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_PREF_EMAIL
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_PREF_EMAIL");
            }
        }

        internal static string MSG_PROGRESS_SEARCH_SERVICEREQUEST
        {
            get
            {
                return GetString("MSG_PROGRESS_SEARCH_SERVICEREQUEST");
            }
        }

        internal static string MSG_PROGRESS_VERIFY_POSTING_RIGHTS
        {
            get
            {
                return GetString("MSG_PROGRESS_VERIFY_POSTING_RIGHTS");
            }
        }

        internal static string MSG_PROGRESS_VERIFY_SESSION
        {
            get
            {
                return GetString("MSG_PROGRESS_VERIFY_SESSION");
            }
        }

        internal static string MSG_QUERY_USERPROFILE
        {
            get
            {
                return GetString("MSG_QUERY_USERPROFILE");
            }
        }

        internal static string MSG_RETRIEVE_MAIL_INFO
        {
            get
            {
                return GetString("MSG_RETRIEVE_MAIL_INFO");
            }
        }

        internal static string MSG_SEARCH_NOCONDITION
        {
            get
            {
                return GetString("MSG_SEARCH_NOCONDITION");
            }
        }

        internal static string MSG_SELECT_CONTACT
        {
            get
            {
                return GetString("MSG_SELECT_CONTACT");
            }
        }

        internal static string MSG_SELECT_CONTACTS
        {
            get
            {
                return GetString("MSG_SELECT_CONTACTS");
            }
        }

        internal static string MSG_SHOW_ERROR_DETAILS
        {
            get
            {
                return GetString("MSG_SHOW_ERROR_DETAILS");
            }
        }

        /// <summary>
        /// The session and internal-error texts use the same fallback path as every other key. When
        /// the service call throws, only the built-in entry can supply them.
        /// </summary>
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

        internal static string MSG_SOCONTACTS_NOSELCONTACTS
        {
            get
            {
                return GetString("MSG_SOCONTACTS_NOSELCONTACTS");
            }
        }

        internal static string MSG_UNCHECK_COMPRESS
        {
            get
            {
                return GetString("MSG_UNCHECK_COMPRESS");
            }
        }

        internal static string MSG_ZIP_FILE_SIZE
        {
            get
            {
                return GetString("MSG_ZIP_FILE_SIZE");
            }
        }

        internal static string MSG_ZIP_FILES_SIZE
        {
            get
            {
                return GetString("MSG_ZIP_FILES_SIZE");
            }
        }

        internal static string MULTIPLE_MAILS_SELECTED
        {
            get
            {
                return GetString("MULTIPLE_MAILS_SELECTED");
            }
        }

        /// <summary>
        /// RDO_BUSINESS_TEXT and RDO_CONTACT_TEXT are distinct from the SEARCH and BTN keys with
        /// similar words. Each is its own entry.
        /// </summary>
        internal static string RDO_BUSINESS_ADDRESS
        {
            get
            {
                return GetString("RDO_BUSINESS_ADDRESS");
            }
        }

        internal static string RDO_BUSINESS_TEXT
        {
            get
            {
                return GetString("RDO_BUSINESS_TEXT");
            }
        }

        internal static string RDO_CONTACT_TEXT
        {
            get
            {
                return GetString("RDO_CONTACT_TEXT");
            }
        }

        internal static string RDO_RESIDENCE_ADDRESS
        {
            get
            {
                return GetString("RDO_RESIDENCE_ADDRESS");
            }
        }

        /// <summary>
        /// The four SOURCE_ keys are resolved separately. Any one can be null while the rest have
        /// text.
        /// </summary>
        internal static string SOURCE_BCC
        {
            get
            {
                return GetString("SOURCE_BCC");
            }
        }

        internal static string SOURCE_CC
        {
            get
            {
                return GetString("SOURCE_CC");
            }
        }

        internal static string SOURCE_FROM
        {
            get
            {
                return GetString("SOURCE_FROM");
            }
        }

        internal static string SOURCE_TO
        {
            get
            {
                return GetString("SOURCE_TO");
            }
        }

        /// <summary>
        /// The SS_CC_ keys are ordinary lookups like all the others. Their order in this class has
        /// no effect, since each property passes only its own key.
        /// </summary>
        internal static string SS_CC_ACCOUNT_NAME
        {
            get
            {
                return GetString("SS_CC_ACCOUNT_NAME");
            }
        }

        internal static string SS_CC_ACCOUNT_NO
        {
            get
            {
                return GetString("SS_CC_ACCOUNT_NO");
            }
        }

        internal static string SS_CC_ACTIVITY_KEYWORD
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_KEYWORD");
            }
        }

        internal static string SS_CC_ACTIVITY_SHOWTIMEAS
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_SHOWTIMEAS");
            }
        }

        internal static string SS_CC_ACTIVITY_STARTDATE
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_STARTDATE");
            }
        }

        internal static string SS_CC_ACTIVITY_STATUS
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_STATUS");
            }
        }

        internal static string SS_CC_ACTIVITY_SUBJECT
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_SUBJECT");
            }
        }

        internal static string SS_CC_ACTIVITY_TYPE
        {
            get
            {
                return GetString("SS_CC_ACTIVITY_TYPE");
            }
        }

        internal static string SS_CC_ANNUAL_PREMIUM
        {
            get
            {
                return GetString("SS_CC_ANNUAL_PREMIUM");
            }
        }

        internal static string SS_CC_ATTACHMENTFILENAME
        {
            get
            {
                return GetString("SS_CC_ATTACHMENTFILENAME");
            }
        }

        internal static string SS_CC_CAMPAIGN_NAME
        {
            get
            {
                return GetString("SS_CC_CAMPAIGN_NAME");
            }
        }

        internal static string SS_CC_CARRIER_NAME
        {
            get
            {
                return GetString("SS_CC_CARRIER_NAME");
            }
        }

        internal static string SS_CC_CHANGEMGMT_DESCRIPTION
        {
            get
            {
                return GetString("SS_CC_CHANGEMGMT_DESCRIPTION");
            }
        }

        internal static string SS_CC_CHANGEMGMT_RESOLUTION
        {
            get
            {
                return GetString("SS_CC_CHANGEMGMT_RESOLUTION");
            }
        }

        internal static string SS_CC_CHANGEMGMT_STATUS
        {
            get
            {
                return GetString("SS_CC_CHANGEMGMT_STATUS");
            }
        }

        internal static string SS_CC_CHANGEMGMT_TICKETID
        {
            get
            {
                return GetString("SS_CC_CHANGEMGMT_TICKETID");
            }
        }

        internal static string SS_CC_CHANGEMGMT_TITLE
        {
            get
            {
                return GetString("SS_CC_CHANGEMGMT_TITLE");
            }
        }

        internal static string SS_CC_CONTACT_BUS_NAME
        {
            get
            {
                return GetString("SS_CC_CONTACT_BUS_NAME");
            }
        }

        internal static string SS_CC_CONTACT_NAME
        {
            get
            {
                return GetString("SS_CC_CONTACT_NAME");
            }
        }

        internal static string SS_CC_CURRENTUSER
        {
            get
            {
                return GetString("SS_CC_CURRENTUSER");
            }
        }

        internal static string SS_CC_DATE_MODIFIED
        {
            get
            {
                return GetString("SS_CC_DATE_MODIFIED");
            }
        }

        /// <summary>
        /// SS_CC_DATERECEIVED and SS_CC_RECEIVED_DATE are two different keys, and each is looked up
        /// independently.
        /// </summary>
        internal static string SS_CC_DATERECEIVED
        {
            get
            {
                return GetString("SS_CC_DATERECEIVED");
            }
        }

        internal static string SS_CC_DBA
        {
            get
            {
                return GetString("SS_CC_DBA");
            }
        }

        internal static string SS_CC_DESCRIPTION
        {
            get
            {
                return GetString("SS_CC_DESCRIPTION");
            }
        }

        internal static string SS_CC_DOB
        {
            get
            {
                return GetString("SS_CC_DOB");
            }
        }

        internal static string SS_CC_EMAIL_ADDRESS
        {
            get
            {
                return GetString("SS_CC_EMAIL_ADDRESS");
            }
        }

        internal static string SS_CC_EMAILSUBJECT
        {
            get
            {
                return GetString("SS_CC_EMAILSUBJECT");
            }
        }

        internal static string SS_CC_EMPLOYER
        {
            get
            {
                return GetString("SS_CC_EMPLOYER");
            }
        }

        /// <summary>
        /// SS_CC_FILENAME and SS_CC_ATTACHMENTFILENAME are separate keys. Neither serves as a
        /// fallback for the other.
        /// </summary>
        internal static string SS_CC_FILENAME
        {
            get
            {
                return GetString("SS_CC_FILENAME");
            }
        }

        internal static string SS_CC_FROM
        {
            get
            {
                return GetString("SS_CC_FROM");
            }
        }

        internal static string SS_CC_GREETING
        {
            get
            {
                return GetString("SS_CC_GREETING");
            }
        }

        internal static string SS_CC_IN_FOLDER
        {
            get
            {
                return GetString("SS_CC_IN_FOLDER");
            }
        }

        internal static string SS_CC_INSURED_NAME
        {
            get
            {
                return GetString("SS_CC_INSURED_NAME");
            }
        }

        internal static string SS_CC_INVESTMENT_NAME
        {
            get
            {
                return GetString("SS_CC_INVESTMENT_NAME");
            }
        }

        internal static string SS_CC_JOB
        {
            get
            {
                return GetString("SS_CC_JOB");
            }
        }

        internal static string SS_CC_KEYWORD
        {
            get
            {
                return GetString("SS_CC_KEYWORD");
            }
        }

        internal static string SS_CC_LINK_FOLDERNAME
        {
            get
            {
                return GetString("SS_CC_LINK_FOLDERNAME");
            }
        }

        internal static string SS_CC_LINK_FOLDERPATH
        {
            get
            {
                return GetString("SS_CC_LINK_FOLDERPATH");
            }
        }

        internal static string SS_CC_LINKED_ACTIVITY
        {
            get
            {
                return GetString("SS_CC_LINKED_ACTIVITY");
            }
        }

        internal static string SS_CC_LINKED_WITH
        {
            get
            {
                return GetString("SS_CC_LINKED_WITH");
            }
        }

        internal static string SS_CC_NAICS_NO
        {
            get
            {
                return GetString("SS_CC_NAICS_NO");
            }
        }

        internal static string SS_CC_OCCUPATION
        {
            get
            {
                return GetString("SS_CC_OCCUPATION");
            }
        }

        internal static string SS_CC_OFFICENAME
        {
            get
            {
                return GetString("SS_CC_OFFICENAME");
            }
        }

        internal static string SS_CC_OPEN_ATTACHMENT
        {
            get
            {
                return GetString("SS_CC_OPEN_ATTACHMENT");
            }
        }

        internal static string SS_CC_OPEN_DATE
        {
            get
            {
                return GetString("SS_CC_OPEN_DATE");
            }
        }

        internal static string SS_CC_OPPORTUNITY_NAME
        {
            get
            {
                return GetString("SS_CC_OPPORTUNITY_NAME");
            }
        }

        internal static string SS_CC_PHONE
        {
            get
            {
                return GetString("SS_CC_PHONE");
            }
        }

        internal static string SS_CC_PLAN_NAME
        {
            get
            {
                return GetString("SS_CC_PLAN_NAME");
            }
        }

        internal static string SS_CC_POLICY_NO
        {
            get
            {
                return GetString("SS_CC_POLICY_NO");
            }
        }

        internal static string SS_CC_POSTED_TO
        {
            get
            {
                return GetString("SS_CC_POSTED_TO");
            }
        }

        internal static string SS_CC_POSTEDBY
        {
            get
            {
                return GetString("SS_CC_POSTEDBY");
            }
        }

        internal static string SS_CC_PREF_ADDRESS
        {
            get
            {
                return GetString("SS_CC_PREF_ADDRESS");
            }
        }

        internal static string SS_CC_PREF_EMAIL
        {
            get
            {
                return GetString("SS_CC_PREF_EMAIL");
            }
        }

        internal static string SS_CC_PREF_PHONE
        {
            get
            {
                return GetString("SS_CC_PREF_PHONE");
            }
        }

        internal static string SS_CC_PRIMARY_CONTACT
        {
            get
            {
                return GetString("SS_CC_PRIMARY_CONTACT");
            }
        }

        internal static string SS_CC_PRIMARYOWNER
        {
            get
            {
                return GetString("SS_CC_PRIMARYOWNER");
            }
        }

        internal static string SS_CC_PRODUCT
        {
            get
            {
                return GetString("SS_CC_PRODUCT");
            }
        }

        internal static string SS_CC_RECEIVED_DATE
        {
            get
            {
                return GetString("SS_CC_RECEIVED_DATE");
            }
        }

        internal static string SS_CC_RELATION
        {
            get
            {
                return GetString("SS_CC_RELATION");
            }
        }

        internal static string SS_CC_ROLE
        {
            get
            {
                return GetString("SS_CC_ROLE");
            }
        }

        internal static string SS_CC_SENT_DATE
        {
            get
            {
                return GetString("SS_CC_SENT_DATE");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_CASENO
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_CASENO");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_CATEGORY
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_CATEGORY");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_ISSUECODE
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_ISSUECODE");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_NAME
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_NAME");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_SEVERITY
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_SEVERITY");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_STATUS
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_STATUS");
            }
        }

        internal static string SS_CC_SERVICEREQUEST_SUBCATEGORY
        {
            get
            {
                return GetString("SS_CC_SERVICEREQUEST_SUBCATEGORY");
            }
        }

        internal static string SS_CC_SHARE
        {
            get
            {
                return GetString("SS_CC_SHARE");
            }
        }

        internal static string SS_CC_SIZE
        {
            get
            {
                return GetString("SS_CC_SIZE");
            }
        }

        internal static string SS_CC_SOURCE
        {
            get
            {
                return GetString("SS_CC_SOURCE");
            }
        }

        internal static string SS_CC_STAGE
        {
            get
            {
                return GetString("SS_CC_STAGE");
            }
        }

        /// <summary>
        /// SS_CC_STATUS is separate from the status keys with ACTIVITY_, CHANGEMGMT_ and
        /// SERVICEREQUEST_ in their names. Each returns only its own entry.
        /// </summary>
        internal static string SS_CC_STATUS
        {
            get
            {
                return GetString("SS_CC_STATUS");
            }
        }

        internal static string SS_CC_SUBJECT
        {
            get
            {
                return GetString("SS_CC_SUBJECT");
            }
        }

        internal static string SS_CC_SYMBOL
        {
            get
            {
                return GetString("SS_CC_SYMBOL");
            }
        }

        internal static string SS_CC_TOTAL_VALUE
        {
            get
            {
                return GetString("SS_CC_TOTAL_VALUE");
            }
        }

        internal static string SS_CC_TYPE
        {
            get
            {
                return GetString("SS_CC_TYPE");
            }
        }

        internal static string SS_CC_UNIQUE_CASE_ID
        {
            get
            {
                return GetString("SS_CC_UNIQUE_CASE_ID");
            }
        }

        internal static string SS_CC_USER
        {
            get
            {
                return GetString("SS_CC_USER");
            }
        }

        internal static string SS_CC_VALUE
        {
            get
            {
                return GetString("SS_CC_VALUE");
            }
        }

        /// <summary>
        /// The SS_DESC_ keys go through the same service-then-resources path. A missing entry
        /// yields null for that property alone.
        /// </summary>
        internal static string SS_DESC_ACCTMASTER
        {
            get
            {
                return GetString("SS_DESC_ACCTMASTER");
            }
        }

        internal static string SS_DESC_ACTIVITY
        {
            get
            {
                return GetString("SS_DESC_ACTIVITY");
            }
        }

        internal static string SS_DESC_ADVISOR
        {
            get
            {
                return GetString("SS_DESC_ADVISOR");
            }
        }

        internal static string SS_DESC_ALREADYPOSTED
        {
            get
            {
                return GetString("SS_DESC_ALREADYPOSTED");
            }
        }

        internal static string SS_DESC_BUSINESS
        {
            get
            {
                return GetString("SS_DESC_BUSINESS");
            }
        }

        internal static string SS_DESC_CHANGEMGMT
        {
            get
            {
                return GetString("SS_DESC_CHANGEMGMT");
            }
        }

        internal static string SS_DESC_CONTACTS
        {
            get
            {
                return GetString("SS_DESC_CONTACTS");
            }
        }

        internal static string SS_DESC_DIRECTORYDETAIL
        {
            get
            {
                return GetString("SS_DESC_DIRECTORYDETAIL");
            }
        }

        internal static string SS_DESC_FILESDETAIL
        {
            get
            {
                return GetString("SS_DESC_FILESDETAIL");
            }
        }

        internal static string SS_DESC_INDIVIDUAL
        {
            get
            {
                return GetString("SS_DESC_INDIVIDUAL");
            }
        }

        internal static string SS_DESC_INVESTMENTS
        {
            get
            {
                return GetString("SS_DESC_INVESTMENTS");
            }
        }

        /// <summary>
        /// SS_DESC_KEYRELATIONS_BUS and SS_DESC_KEYRELATIONS_INDV are two keys with no link between
        /// them. Each one must exist in at least one source to return text.
        /// </summary>
        internal static string SS_DESC_KEYRELATIONS_BUS
        {
            get
            {
                return GetString("SS_DESC_KEYRELATIONS_BUS");
            }
        }

        internal static string SS_DESC_KEYRELATIONS_INDV
        {
            get
            {
                return GetString("SS_DESC_KEYRELATIONS_INDV");
            }
        }

        internal static string SS_DESC_OPPORTUNITY
        {
            get
            {
                return GetString("SS_DESC_OPPORTUNITY");
            }
        }

        internal static string SS_DESC_PCM_RECORD
        {
            get
            {
                return GetString("SS_DESC_PCM_RECORD");
            }
        }

        internal static string SS_DESC_PENDINGCASES
        {
            get
            {
                return GetString("SS_DESC_PENDINGCASES");
            }
        }

        internal static string SS_DESC_POLICY
        {
            get
            {
                return GetString("SS_DESC_POLICY");
            }
        }

        internal static string SS_DESC_POLICY_PCM
        {
            get
            {
                return GetString("SS_DESC_POLICY_PCM");
            }
        }

        internal static string SS_DESC_POLICY_RECORD
        {
            get
            {
                return GetString("SS_DESC_POLICY_RECORD");
            }
        }

        internal static string SS_DESC_SELECTED_ATTACHMENTS
        {
            get
            {
                return GetString("SS_DESC_SELECTED_ATTACHMENTS");
            }
        }

        internal static string SS_DESC_SERVICEREQUEST
        {
            get
            {
                return GetString("SS_DESC_SERVICEREQUEST");
            }
        }

        internal static string SS_DESC_SOCONTACTS
        {
            get
            {
                return GetString("SS_DESC_SOCONTACTS");
            }
        }

        /// <summary>
        /// The TITLE_ keys are plain lookups. Title_FormColumnCustomize below uses a different
        /// casing that must be kept exactly.
        /// </summary>
        internal static string TITLE_FILE_POST_OPTION
        {
            get
            {
                return GetString("TITLE_FILE_POST_OPTION");
            }
        }

        internal static string TITLE_FORM_NEW_CONTACT
        {
            get
            {
                return GetString("TITLE_FORM_NEW_CONTACT");
            }
        }

        internal static string Title_FormColumnCustomize
        {
            get
            {
                return GetString("Title_FormColumnCustomize");
            }
        }

        internal static string TITLE_SEARCH_SEARCHSOCONTACTS
        {
            get
            {
                return GetString("TITLE_SEARCH_SEARCHSOCONTACTS");
            }
        }

        internal static string TITLE_SEARCH_SEARCHSOPOLICY_PCM
        {
            get
            {
                return GetString("TITLE_SEARCH_SEARCHSOPOLICY_PCM");
            }
        }

        internal static string TITLE_SELECT_FILES
        {
            get
            {
                return GetString("TITLE_SELECT_FILES");
            }
        }

        /// <summary>
        /// The TXT_ keys end the list. As with every property, an empty or null answer from the
        /// service sends the lookup on to the built-in resources.
        /// </summary>
        internal static string TXT_ALL
        {
            get
            {
                return GetString("TXT_ALL");
            }
        }

        internal static string TXT_DONOTSHOWMSG
        {
            get
            {
                return GetString("TXT_DONOTSHOWMSG");
            }
        }

        internal static string TXT_ENTERNUM
        {
            get
            {
                return GetString("TXT_ENTERNUM");
            }
        }

        internal static string TXT_FULLNAME
        {
            get
            {
                return GetString("TXT_FULLNAME");
            }
        }

        internal static string TXT_NONE
        {
            get
            {
                return GetString("TXT_NONE");
            }
        }

        internal static string TXT_RECORDTAGNOTE
        {
            get
            {
                return GetString("TXT_RECORDTAGNOTE");
            }
        }

        /// <summary>
        /// TXT_SERVICE_UNAVAILABLE and ERROR_SERVICE_UNAVAILABLE are two separate keys. Both are
        /// fetched service-first, so when the service call throws, only the built-in resources can
        /// supply either text.
        /// </summary>
        internal static string TXT_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("TXT_SERVICE_UNAVAILABLE");
            }
        }

        internal static string TXT_USERNAME
        {
            get
            {
                return GetString("TXT_USERNAME");
            }
        }

        internal static string TXT_USERROLE
        {
            get
            {
                return GetString("TXT_USERROLE");
            }
        }
    }
}
