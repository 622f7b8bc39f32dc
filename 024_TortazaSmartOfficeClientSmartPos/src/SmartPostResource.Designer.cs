namespace Tortaza.SmartOffice.Client.SmartPost {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SmartPostResource {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SmartPostResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SmartPost.SmartPostResource", typeof(SmartPostResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap accounts {
            get {
                object obj = ResourceManager.GetObject("accounts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string APP_NAME {
            get {
                return ResourceManager.GetString("APP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon ascending {
            get {
                object obj = ResourceManager.GetObject("ascending", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap backcolor {
            get {
                object obj = ResourceManager.GetObject("backcolor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon blank {
            get {
                object obj = ResourceManager.GetObject("blank", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bold {
            get {
                object obj = ResourceManager.GetObject("bold", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string BTN_ABORT_TEXT {
            get {
                return ResourceManager.GetString("BTN_ABORT_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_ACCTMASTER_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_ACCTMASTER_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_ACTIVITY_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_ACTIVITY_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_ADDFILES_TEXT {
            get {
                return ResourceManager.GetString("BTN_ADDFILES_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_ADDFILES_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_ADDFILES_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_CANCEL_TEXT {
            get {
                return ResourceManager.GetString("BTN_CANCEL_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_CHANGEMGMT_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_CHANGEMGMT_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_CONTINUE_TEXT {
            get {
                return ResourceManager.GetString("BTN_CONTINUE_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_INVESTMENT_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_INVESTMENT_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_KEYRELATION_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_KEYRELATION_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_NO_TEXT {
            get {
                return ResourceManager.GetString("BTN_NO_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_OK_TEXT {
            get {
                return ResourceManager.GetString("BTN_OK_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_OPPORTUNITY_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_OPPORTUNITY_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_PCM_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_PCM_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_POLICY_CASE_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_POLICY_CASE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_POLICY_CASE_TXT {
            get {
                return ResourceManager.GetString("BTN_POLICY_CASE_TXT", resourceCulture);
            }
        }
        
        internal static string BTN_POLICY_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_POLICY_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_POST_TEXT {
            get {
                return ResourceManager.GetString("BTN_POST_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_PREVIOUSLYPOSTEDTO_TEXT {
            get {
                return ResourceManager.GetString("BTN_PREVIOUSLYPOSTEDTO_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_REMOVEFILE_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_REMOVEFILE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_REMOVEFILE_TXT {
            get {
                return ResourceManager.GetString("BTN_REMOVEFILE_TXT", resourceCulture);
            }
        }
        
        internal static string BTN_RETRY_TEXT {
            get {
                return ResourceManager.GetString("BTN_RETRY_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_SAVE_CLOSE_TEXT {
            get {
                return ResourceManager.GetString("BTN_SAVE_CLOSE_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_SAVE_TEXT {
            get {
                return ResourceManager.GetString("BTN_SAVE_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_SEARCH_ALL {
            get {
                return ResourceManager.GetString("BTN_SEARCH_ALL", resourceCulture);
            }
        }
        
        internal static string BTN_SEARCH_BUSINESS {
            get {
                return ResourceManager.GetString("BTN_SEARCH_BUSINESS", resourceCulture);
            }
        }
        
        internal static string BTN_SEARCH_CONTACT {
            get {
                return ResourceManager.GetString("BTN_SEARCH_CONTACT", resourceCulture);
            }
        }
        
        internal static string BTN_SEARCH_TEXT {
            get {
                return ResourceManager.GetString("BTN_SEARCH_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_SEARCH_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_SEARCH_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_SERVICEREQUEST_TEXT {
            get {
                return ResourceManager.GetString("BTN_SERVICEREQUEST_TEXT", resourceCulture);
            }
        }
        
        internal static string BTN_SERVICEREQUEST_TOOLTIP {
            get {
                return ResourceManager.GetString("BTN_SERVICEREQUEST_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string BTN_TEXT_TAGALL {
            get {
                return ResourceManager.GetString("BTN_TEXT_TAGALL", resourceCulture);
            }
        }
        
        internal static string BTN_TEXT_UNTAGALL {
            get {
                return ResourceManager.GetString("BTN_TEXT_UNTAGALL", resourceCulture);
            }
        }
        
        internal static string BTN_TOOLTIP_TAGALL {
            get {
                return ResourceManager.GetString("BTN_TOOLTIP_TAGALL", resourceCulture);
            }
        }
        
        internal static string BTN_TOOLTIP_UNTAGALL {
            get {
                return ResourceManager.GetString("BTN_TOOLTIP_UNTAGALL", resourceCulture);
            }
        }
        
        internal static string BTN_YES_TEXT {
            get {
                return ResourceManager.GetString("BTN_YES_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnAcctMaster_TEXT {
            get {
                return ResourceManager.GetString("BtnAcctMaster_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnActivity_TEXT {
            get {
                return ResourceManager.GetString("BtnActivity_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnChangeMgmt_TEXT {
            get {
                return ResourceManager.GetString("BtnChangeMgmt_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnCustomize_TEXT {
            get {
                return ResourceManager.GetString("BtnCustomize_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnInvestment_TEXT {
            get {
                return ResourceManager.GetString("BtnInvestment_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnKeyRel_TEXT {
            get {
                return ResourceManager.GetString("BtnKeyRel_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnOpportunity_TEXT {
            get {
                return ResourceManager.GetString("BtnOpportunity_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnPCM_TEXT {
            get {
                return ResourceManager.GetString("BtnPCM_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnPolicy_TEXT {
            get {
                return ResourceManager.GetString("BtnPolicy_TEXT", resourceCulture);
            }
        }
        
        internal static string BtnSearch_TEXT {
            get {
                return ResourceManager.GetString("BtnSearch_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap changemgmt {
            get {
                object obj = ResourceManager.GetObject("changemgmt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CheckBox_DONOTPOST {
            get {
                return ResourceManager.GetString("CheckBox_DONOTPOST", resourceCulture);
            }
        }
        
        internal static string CheckBox_LinkOnly {
            get {
                return ResourceManager.GetString("CheckBox_LinkOnly", resourceCulture);
            }
        }
        
        internal static string CheckBox_MakeZip {
            get {
                return ResourceManager.GetString("CheckBox_MakeZip", resourceCulture);
            }
        }
        
        internal static string CheckBox_ShareDoc {
            get {
                return ResourceManager.GetString("CheckBox_ShareDoc", resourceCulture);
            }
        }
        
        internal static string CheckBox_Untimed {
            get {
                return ResourceManager.GetString("CheckBox_Untimed", resourceCulture);
            }
        }
        
        internal static string CHKBOX_PREFERRED {
            get {
                return ResourceManager.GetString("CHKBOX_PREFERRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cj {
            get {
                object obj = ResourceManager.GetObject("cj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CMBBox_From_ITEM1 {
            get {
                return ResourceManager.GetString("CMBBox_From_ITEM1", resourceCulture);
            }
        }
        
        internal static string CMBBox_From_ITEM2 {
            get {
                return ResourceManager.GetString("CMBBox_From_ITEM2", resourceCulture);
            }
        }
        
        internal static string CMBBox_From_ITEM3 {
            get {
                return ResourceManager.GetString("CMBBox_From_ITEM3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap color {
            get {
                object obj = ResourceManager.GetObject("color", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CONTACT_LINK_OPPORTUNITY {
            get {
                return ResourceManager.GetString("CONTACT_LINK_OPPORTUNITY", resourceCulture);
            }
        }
        
        internal static string CONTACT_MATCH_FAILED {
            get {
                return ResourceManager.GetString("CONTACT_MATCH_FAILED", resourceCulture);
            }
        }
        
        internal static string CONTACTTYPE {
            get {
                return ResourceManager.GetString("CONTACTTYPE", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_TXT_CREATE_CONTACT {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_TXT_CREATE_CONTACT", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_TXT_DELETE {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_TXT_DELETE", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_TXT_FILE_DELETE {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_TXT_FILE_DELETE", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_TXT_REMOVE_LINK {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_TXT_REMOVE_LINK", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_TXT_SEARCH_CONTACT {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_TXT_SEARCH_CONTACT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap customize {
            get {
                object obj = ResourceManager.GetObject("customize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon descending {
            get {
                object obj = ResourceManager.GetObject("descending", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string DLG_NEW_BUSINESS {
            get {
                return ResourceManager.GetString("DLG_NEW_BUSINESS", resourceCulture);
            }
        }
        
        internal static string DLG_NEW_CONTACT {
            get {
                return ResourceManager.GetString("DLG_NEW_CONTACT", resourceCulture);
            }
        }
        
        internal static string ERROR_SERVICE_UNAVAILABLE {
            get {
                return ResourceManager.GetString("ERROR_SERVICE_UNAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon ezlogo {
            get {
                object obj = ResourceManager.GetObject("ezlogo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap fj {
            get {
                object obj = ResourceManager.GetObject("fj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GroupBox_ChooseColumn {
            get {
                return ResourceManager.GetString("GroupBox_ChooseColumn", resourceCulture);
            }
        }
        
        internal static string GroupBox_SearchOptions {
            get {
                return ResourceManager.GetString("GroupBox_SearchOptions", resourceCulture);
            }
        }
        
        internal static string GROUPBOX_SELECT_CONTACT {
            get {
                return ResourceManager.GetString("GROUPBOX_SELECT_CONTACT", resourceCulture);
            }
        }
        
        internal static string GRPBOX_BATCHPOST {
            get {
                return ResourceManager.GetString("GRPBOX_BATCHPOST", resourceCulture);
            }
        }
        
        internal static string GRPBOX_LABEL_TXT {
            get {
                return ResourceManager.GetString("GRPBOX_LABEL_TXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap indent {
            get {
                object obj = ResourceManager.GetObject("indent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap invest {
            get {
                object obj = ResourceManager.GetObject("invest", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap italic {
            get {
                object obj = ResourceManager.GetObject("italic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap KeyRel {
            get {
                object obj = ResourceManager.GetObject("KeyRel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LBL_ACTIVITY {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_ENDTIME {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_ENDTIME", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_FROM {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_FROM", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_REMINDER {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_REMINDER", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_SEARCH_DLG {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_SEARCH_DLG", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_SEARCH_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_SEARCH_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_STARTTIME {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_STARTTIME", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_STATUS {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_STATUS", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_SUBTYPE {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_SUBTYPE", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_TIP {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_TIP", resourceCulture);
            }
        }
        
        internal static string LBL_ACTIVITY_TYPE {
            get {
                return ResourceManager.GetString("LBL_ACTIVITY_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS {
            get {
                return ResourceManager.GetString("LBL_ADDRESS", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_CITY {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_CITY", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_COUNTRY {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_COUNTRY", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_LINE1 {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_LINE1", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_LINE2 {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_LINE2", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_STATE {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_STATE", resourceCulture);
            }
        }
        
        internal static string LBL_ADDRESS_ZIP {
            get {
                return ResourceManager.GetString("LBL_ADDRESS_ZIP", resourceCulture);
            }
        }
        
        internal static string LBL_ADVICE {
            get {
                return ResourceManager.GetString("LBL_ADVICE", resourceCulture);
            }
        }
        
        internal static string LBL_AERACODE {
            get {
                return ResourceManager.GetString("LBL_AERACODE", resourceCulture);
            }
        }
        
        internal static string LBL_ALREADY_POSTED {
            get {
                return ResourceManager.GetString("LBL_ALREADY_POSTED", resourceCulture);
            }
        }
        
        internal static string LBL_BUSINESS_NAME {
            get {
                return ResourceManager.GetString("LBL_BUSINESS_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_BUSINESS_PHONE {
            get {
                return ResourceManager.GetString("LBL_BUSINESS_PHONE", resourceCulture);
            }
        }
        
        internal static string LBL_CATEGORY {
            get {
                return ResourceManager.GetString("LBL_CATEGORY", resourceCulture);
            }
        }
        
        internal static string LBL_CONFIRMATION_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_CONFIRMATION_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_CONTACT_NOTFOUND_TEXT {
            get {
                return ResourceManager.GetString("LBL_CONTACT_NOTFOUND_TEXT", resourceCulture);
            }
        }
        
        internal static string LBL_CONTACT_SMARTOFFICE_TEXT {
            get {
                return ResourceManager.GetString("LBL_CONTACT_SMARTOFFICE_TEXT", resourceCulture);
            }
        }
        
        internal static string LBL_CREATE_CONTACT {
            get {
                return ResourceManager.GetString("LBL_CREATE_CONTACT", resourceCulture);
            }
        }
        
        internal static string LBL_DATERANGE_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_DATERANGE_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LBL_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LBL_DISCLOSURE_DATE {
            get {
                return ResourceManager.GetString("LBL_DISCLOSURE_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL {
            get {
                return ResourceManager.GetString("LBL_EMAIL", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_MARK_PRIVATE {
            get {
                return ResourceManager.GetString("LBL_FILE_MARK_PRIVATE", resourceCulture);
            }
        }
        
        internal static string LBL_FIRSTNAME {
            get {
                return ResourceManager.GetString("LBL_FIRSTNAME", resourceCulture);
            }
        }
        
        internal static string LBL_FROM {
            get {
                return ResourceManager.GetString("LBL_FROM", resourceCulture);
            }
        }
        
        internal static string LBL_GREETING {
            get {
                return ResourceManager.GetString("LBL_GREETING", resourceCulture);
            }
        }
        
        internal static string LBL_GRPBOX_POLICYPCM_SEARCH {
            get {
                return ResourceManager.GetString("LBL_GRPBOX_POLICYPCM_SEARCH", resourceCulture);
            }
        }
        
        internal static string LBL_GRPBOX_POLICYPCM_TYPE {
            get {
                return ResourceManager.GetString("LBL_GRPBOX_POLICYPCM_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_KEYWORD {
            get {
                return ResourceManager.GetString("LBL_KEYWORD", resourceCulture);
            }
        }
        
        internal static string LBL_LASTNAME {
            get {
                return ResourceManager.GetString("LBL_LASTNAME", resourceCulture);
            }
        }
        
        internal static string LBL_MAIL_MARK_PRIVATE {
            get {
                return ResourceManager.GetString("LBL_MAIL_MARK_PRIVATE", resourceCulture);
            }
        }
        
        internal static string LBL_MOBILE_PHONE {
            get {
                return ResourceManager.GetString("LBL_MOBILE_PHONE", resourceCulture);
            }
        }
        
        internal static string LBL_PERSONAL_INFO {
            get {
                return ResourceManager.GetString("LBL_PERSONAL_INFO", resourceCulture);
            }
        }
        
        internal static string LBL_PHONE {
            get {
                return ResourceManager.GetString("LBL_PHONE", resourceCulture);
            }
        }
        
        internal static string LBL_PHONENO {
            get {
                return ResourceManager.GetString("LBL_PHONENO", resourceCulture);
            }
        }
        
        internal static string LBL_POLICYCASE_SEARCH_DLG {
            get {
                return ResourceManager.GetString("LBL_POLICYCASE_SEARCH_DLG", resourceCulture);
            }
        }
        
        internal static string LBL_POLICYPCM_CONTACTNAME {
            get {
                return ResourceManager.GetString("LBL_POLICYPCM_CONTACTNAME", resourceCulture);
            }
        }
        
        internal static string LBL_POLICYPCM_NUMBER {
            get {
                return ResourceManager.GetString("LBL_POLICYPCM_NUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_POSTING {
            get {
                return ResourceManager.GetString("LBL_POSTING", resourceCulture);
            }
        }
        
        internal static string LBL_POSTING_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_POSTING_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_POSTING_TIP {
            get {
                return ResourceManager.GetString("LBL_POSTING_TIP", resourceCulture);
            }
        }
        
        internal static string LBL_PREF {
            get {
                return ResourceManager.GetString("LBL_PREF", resourceCulture);
            }
        }
        
        internal static string LBL_PRIMARY_CONTACT {
            get {
                return ResourceManager.GetString("LBL_PRIMARY_CONTACT", resourceCulture);
            }
        }
        
        internal static string LBL_PRIORITY {
            get {
                return ResourceManager.GetString("LBL_PRIORITY", resourceCulture);
            }
        }
        
        internal static string LBL_PRIVATE_ACTIVITY {
            get {
                return ResourceManager.GetString("LBL_PRIVATE_ACTIVITY", resourceCulture);
            }
        }
        
        internal static string LBL_PROCESSING {
            get {
                return ResourceManager.GetString("LBL_PROCESSING", resourceCulture);
            }
        }
        
        internal static string LBL_RDO_PCM {
            get {
                return ResourceManager.GetString("LBL_RDO_PCM", resourceCulture);
            }
        }
        
        internal static string LBL_RDO_POLICY {
            get {
                return ResourceManager.GetString("LBL_RDO_POLICY", resourceCulture);
            }
        }
        
        internal static string LBL_RECOMMENDATION {
            get {
                return ResourceManager.GetString("LBL_RECOMMENDATION", resourceCulture);
            }
        }
        
        internal static string LBL_RECOMMENDATION_DATE {
            get {
                return ResourceManager.GetString("LBL_RECOMMENDATION_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_RECORD_TYPE {
            get {
                return ResourceManager.GetString("LBL_RECORD_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_RECORDTAGS {
            get {
                return ResourceManager.GetString("LBL_RECORDTAGS", resourceCulture);
            }
        }
        
        internal static string LBL_RESIDENCE_PHONE {
            get {
                return ResourceManager.GetString("LBL_RESIDENCE_PHONE", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_INFO_ALL {
            get {
                return ResourceManager.GetString("LBL_SEARCH_INFO_ALL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_INFO_BUSINESS {
            get {
                return ResourceManager.GetString("LBL_SEARCH_INFO_BUSINESS", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_INFO_INDIVIDUAL {
            get {
                return ResourceManager.GetString("LBL_SEARCH_INFO_INDIVIDUAL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_INFO_POLICY {
            get {
                return ResourceManager.GetString("LBL_SEARCH_INFO_POLICY", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_WHAT_ALL {
            get {
                return ResourceManager.GetString("LBL_SEARCH_WHAT_ALL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_WHAT_BUSINESS {
            get {
                return ResourceManager.GetString("LBL_SEARCH_WHAT_BUSINESS", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_WHAT_INDIVIDUAL {
            get {
                return ResourceManager.GetString("LBL_SEARCH_WHAT_INDIVIDUAL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCH_WHAT_POLICY {
            get {
                return ResourceManager.GetString("LBL_SEARCH_WHAT_POLICY", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCHEDCONTACTS_TOTAL {
            get {
                return ResourceManager.GetString("LBL_SEARCHEDCONTACTS_TOTAL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCHEDRECORDS_TOTAL {
            get {
                return ResourceManager.GetString("LBL_SEARCHEDRECORDS_TOTAL", resourceCulture);
            }
        }
        
        internal static string LBL_SEARCHOPTIONS_GRPBOX {
            get {
                return ResourceManager.GetString("LBL_SEARCHOPTIONS_GRPBOX", resourceCulture);
            }
        }
        
        internal static string LBL_SUBJECT {
            get {
                return ResourceManager.GetString("LBL_SUBJECT", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_ALREADYPOSTED {
            get {
                return ResourceManager.GetString("LBL_TEXT_ALREADYPOSTED", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_POSTINGDETAILS {
            get {
                return ResourceManager.GetString("LBL_TEXT_POSTINGDETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_SELECTED_CONTACTS {
            get {
                return ResourceManager.GetString("LBL_TEXT_SELECTED_CONTACTS", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_SELECTEDFILES {
            get {
                return ResourceManager.GetString("LBL_TEXT_SELECTEDFILES", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_SELECTEDFOLDER {
            get {
                return ResourceManager.GetString("LBL_TEXT_SELECTEDFOLDER", resourceCulture);
            }
        }
        
        internal static string LBL_TEXT_STATUS {
            get {
                return ResourceManager.GetString("LBL_TEXT_STATUS", resourceCulture);
            }
        }
        
        internal static string LBL_THROUGH {
            get {
                return ResourceManager.GetString("LBL_THROUGH", resourceCulture);
            }
        }
        
        internal static string LinkMap {
            get {
                return ResourceManager.GetString("LinkMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lj {
            get {
                object obj = ResourceManager.GetObject("lj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap modify {
            get {
                object obj = ResourceManager.GetObject("modify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MSG_ACTADD_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_ACTADD_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITIES_MERGE {
            get {
                return ResourceManager.GetString("MSG_ACTIVITIES_MERGE", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_ADD {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_ADD", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_INSERTIONFAILED {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_INSERTIONFAILED", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_MATCHFOUND {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_MATCHFOUND", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_MERGE {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_MERGE", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_SEARCH {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_SEARCH", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_UPDATE {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_UPDATE", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVITY_UPDATIONFAILED {
            get {
                return ResourceManager.GetString("MSG_ACTIVITY_UPDATIONFAILED", resourceCulture);
            }
        }
        
        internal static string MSG_ACTUPDATE_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_ACTUPDATE_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_ADVICENOTE_OR_DATES_EMPTY {
            get {
                return ResourceManager.GetString("MSG_ADVICENOTE_OR_DATES_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_ALREADY_EXIST {
            get {
                return ResourceManager.GetString("MSG_ALREADY_EXIST", resourceCulture);
            }
        }
        
        internal static string MSG_ALREADY_POSTED {
            get {
                return ResourceManager.GetString("MSG_ALREADY_POSTED", resourceCulture);
            }
        }
        
        internal static string MSG_BLOCKEDFILE {
            get {
                return ResourceManager.GetString("MSG_BLOCKEDFILE", resourceCulture);
            }
        }
        
        internal static string MSG_BLOCKEDFILES {
            get {
                return ResourceManager.GetString("MSG_BLOCKEDFILES", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_ADD {
            get {
                return ResourceManager.GetString("MSG_CONTACT_ADD", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_CHILDOFFICE {
            get {
                return ResourceManager.GetString("MSG_CONTACT_CHILDOFFICE", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_INSERTIONFAILED {
            get {
                return ResourceManager.GetString("MSG_CONTACT_INSERTIONFAILED", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_KEYRELSEARCHNOTALLOWED {
            get {
                return ResourceManager.GetString("MSG_CONTACT_KEYRELSEARCHNOTALLOWED", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_MATCH {
            get {
                return ResourceManager.GetString("MSG_CONTACT_MATCH", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_MERGE {
            get {
                return ResourceManager.GetString("MSG_CONTACT_MERGE", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_NOCHANGEMGMT {
            get {
                return ResourceManager.GetString("MSG_CONTACT_NOCHANGEMGMT", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_NOCONTACTFOUND {
            get {
                return ResourceManager.GetString("MSG_CONTACT_NOCONTACTFOUND", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_NOCONTACTFOUND_MP {
            get {
                return ResourceManager.GetString("MSG_CONTACT_NOCONTACTFOUND_MP", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_NOSELCONTACTS {
            get {
                return ResourceManager.GetString("MSG_CONTACT_NOSELCONTACTS", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_NOSERVICEREQUEST {
            get {
                return ResourceManager.GetString("MSG_CONTACT_NOSERVICEREQUEST", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_REMOVE {
            get {
                return ResourceManager.GetString("MSG_CONTACT_REMOVE", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_UPDATION {
            get {
                return ResourceManager.GetString("MSG_CONTACT_UPDATION", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACT_UPDATIONFAILED {
            get {
                return ResourceManager.GetString("MSG_CONTACT_UPDATIONFAILED", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTADD_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_CONTACTADD_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_MERGE {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_MERGE", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOACCTMASTER {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOACCTMASTER", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOACTIVITY {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOACTIVITY", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOINVESTMENT {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOINVESTMENT", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOOPPORTUNITY {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOOPPORTUNITY", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOPCM {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOPCM", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTS_NOPOLICY {
            get {
                return ResourceManager.GetString("MSG_CONTACTS_NOPOLICY", resourceCulture);
            }
        }
        
        internal static string MSG_CONTACTUPDATE_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_CONTACTUPDATE_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_CONTEXTID_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_CONTEXTID_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_CREATE_NEW_CONTACT {
            get {
                return ResourceManager.GetString("MSG_CREATE_NEW_CONTACT", resourceCulture);
            }
        }
        
        internal static string MSG_DATE_OCCURANCE {
            get {
                return ResourceManager.GetString("MSG_DATE_OCCURANCE", resourceCulture);
            }
        }
        
        internal static string MSG_DATES_EMPTY {
            get {
                return ResourceManager.GetString("MSG_DATES_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_DESCRIPTION_NOTBLANK {
            get {
                return ResourceManager.GetString("MSG_DESCRIPTION_NOTBLANK", resourceCulture);
            }
        }
        
        internal static string MSG_EMAIL_SKIPPED {
            get {
                return ResourceManager.GetString("MSG_EMAIL_SKIPPED", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_BUSINESS_NAME {
            get {
                return ResourceManager.GetString("MSG_ENTER_BUSINESS_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_LAST_NAME {
            get {
                return ResourceManager.GetString("MSG_ENTER_LAST_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_FILE_ACCESS_ERROR {
            get {
                return ResourceManager.GetString("MSG_FILE_ACCESS_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_FILE_NOSELECTION {
            get {
                return ResourceManager.GetString("MSG_FILE_NOSELECTION", resourceCulture);
            }
        }
        
        internal static string MSG_FILE_SIZE {
            get {
                return ResourceManager.GetString("MSG_FILE_SIZE", resourceCulture);
            }
        }
        
        internal static string MSG_FILEPOSTING_FAILED {
            get {
                return ResourceManager.GetString("MSG_FILEPOSTING_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_FILEPOSTING_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_FILEPOSTING_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_FILEPOSTING_SUCCESS_FROMSO {
            get {
                return ResourceManager.GetString("MSG_FILEPOSTING_SUCCESS_FROMSO", resourceCulture);
            }
        }
        
        internal static string MSG_FILES_SIZE {
            get {
                return ResourceManager.GetString("MSG_FILES_SIZE", resourceCulture);
            }
        }
        
        internal static string MSG_HIDE_ERROR_DETAILS {
            get {
                return ResourceManager.GetString("MSG_HIDE_ERROR_DETAILS", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_CONTEXTID {
            get {
                return ResourceManager.GetString("MSG_INVALID_CONTEXTID", resourceCulture);
            }
        }
        
        internal static string MSG_KEYREL_NOKERALTIONS {
            get {
                return ResourceManager.GetString("MSG_KEYREL_NOKERALTIONS", resourceCulture);
            }
        }
        
        internal static string MSG_LOGINTOSO {
            get {
                return ResourceManager.GetString("MSG_LOGINTOSO", resourceCulture);
            }
        }
        
        internal static string MSG_MAILPOSTING_FAILED {
            get {
                return ResourceManager.GetString("MSG_MAILPOSTING_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_MESSAGE_SIZE {
            get {
                return ResourceManager.GetString("MSG_MESSAGE_SIZE", resourceCulture);
            }
        }
        
        internal static string MSG_MULITPLE_POST_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_MULITPLE_POST_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_MULTIPLE_OFFICE {
            get {
                return ResourceManager.GetString("MSG_MULTIPLE_OFFICE", resourceCulture);
            }
        }
        
        internal static string MSG_NEEDS_MACHINE_RESTART {
            get {
                return ResourceManager.GetString("MSG_NEEDS_MACHINE_RESTART", resourceCulture);
            }
        }
        
        internal static string MSG_NO_ADDSMARTPADRIGHT {
            get {
                return ResourceManager.GetString("MSG_NO_ADDSMARTPADRIGHT", resourceCulture);
            }
        }
        
        internal static string MSG_NO_DESCRIPTION {
            get {
                return ResourceManager.GetString("MSG_NO_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string MSG_NO_PCM_RIGHT {
            get {
                return ResourceManager.GetString("MSG_NO_PCM_RIGHT", resourceCulture);
            }
        }
        
        internal static string MSG_NO_POLICY_RIGHT {
            get {
                return ResourceManager.GetString("MSG_NO_POLICY_RIGHT", resourceCulture);
            }
        }
        
        internal static string MSG_NOCONTACTS_SELECTED {
            get {
                return ResourceManager.GetString("MSG_NOCONTACTS_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_NOPOLICY_NOPCM_FOUND {
            get {
                return ResourceManager.GetString("MSG_NOPOLICY_NOPCM_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_NOSELCONTACTS {
            get {
                return ResourceManager.GetString("MSG_NOSELCONTACTS", resourceCulture);
            }
        }
        
        internal static string MSG_OBOUSER_EMPTY {
            get {
                return ResourceManager.GetString("MSG_OBOUSER_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_OPPORTUNITY_FOR {
            get {
                return ResourceManager.GetString("MSG_OPPORTUNITY_FOR", resourceCulture);
            }
        }
        
        internal static string MSG_POLICY_PCM_CONTACTS {
            get {
                return ResourceManager.GetString("MSG_POLICY_PCM_CONTACTS", resourceCulture);
            }
        }
        
        internal static string MSG_POLICY_PCM_FOR {
            get {
                return ResourceManager.GetString("MSG_POLICY_PCM_FOR", resourceCulture);
            }
        }
        
        internal static string MSG_POLICYPCM_FOR {
            get {
                return ResourceManager.GetString("MSG_POLICYPCM_FOR", resourceCulture);
            }
        }
        
        internal static string MSG_POST_FAILED {
            get {
                return ResourceManager.GetString("MSG_POST_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_POST_SUCCESSFULL {
            get {
                return ResourceManager.GetString("MSG_POST_SUCCESSFULL", resourceCulture);
            }
        }
        
        internal static string MSG_POSTMAIL_FOLDERNOTFOUND {
            get {
                return ResourceManager.GetString("MSG_POSTMAIL_FOLDERNOTFOUND", resourceCulture);
            }
        }
        
        internal static string MSG_POSTMAIL_INVALIDSOINFO {
            get {
                return ResourceManager.GetString("MSG_POSTMAIL_INVALIDSOINFO", resourceCulture);
            }
        }
        
        internal static string MSG_POSTMAIL_UNEXPECTED {
            get {
                return ResourceManager.GetString("MSG_POSTMAIL_UNEXPECTED", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_INITIALIZING {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_INITIALIZING", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_POSTING_FILE {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_POSTING_FILE", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_POSTING_MAIL {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_POSTING_MAIL", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_RETRIEVE_ATTACHMENT {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_RETRIEVE_ATTACHMENT", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_ACCTMASTER {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_ACCTMASTER", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_ACTIVITY {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_ACTIVITY", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_CHANGEMGMT {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_CHANGEMGMT", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_CONTACT {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_CONTACT", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_INVSTMENT {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_INVSTMENT", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_KEYREL {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_KEYREL", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_OPPORTUNITY {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_OPPORTUNITY", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_PCM {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_PCM", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_POLICY {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_POLICY", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_PREF_EMAIL {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_PREF_EMAIL", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_SEARCH_SERVICEREQUEST {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_SEARCH_SERVICEREQUEST", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_VERIFY_POSTING_RIGHTS {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_VERIFY_POSTING_RIGHTS", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRESS_VERIFY_SESSION {
            get {
                return ResourceManager.GetString("MSG_PROGRESS_VERIFY_SESSION", resourceCulture);
            }
        }
        
        internal static string MSG_QUERY_USERPROFILE {
            get {
                return ResourceManager.GetString("MSG_QUERY_USERPROFILE", resourceCulture);
            }
        }
        
        internal static string MSG_RETRIEVE_MAIL_INFO {
            get {
                return ResourceManager.GetString("MSG_RETRIEVE_MAIL_INFO", resourceCulture);
            }
        }
        
        internal static string MSG_SEARCH_NOCONDITION {
            get {
                return ResourceManager.GetString("MSG_SEARCH_NOCONDITION", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_CONTACT {
            get {
                return ResourceManager.GetString("MSG_SELECT_CONTACT", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_CONTACTS {
            get {
                return ResourceManager.GetString("MSG_SELECT_CONTACTS", resourceCulture);
            }
        }
        
        internal static string MSG_SHOW_ERROR_DETAILS {
            get {
                return ResourceManager.GetString("MSG_SHOW_ERROR_DETAILS", resourceCulture);
            }
        }
        
        internal static string MSG_SIERROR_INTERNAL_ERROR {
            get {
                return ResourceManager.GetString("MSG_SIERROR_INTERNAL_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_SIERROR_INVALID_SESSION {
            get {
                return ResourceManager.GetString("MSG_SIERROR_INVALID_SESSION", resourceCulture);
            }
        }
        
        internal static string MSG_SOCONTACTS_NOSELCONTACTS {
            get {
                return ResourceManager.GetString("MSG_SOCONTACTS_NOSELCONTACTS", resourceCulture);
            }
        }
        
        internal static string MSG_UNCHECK_COMPRESS {
            get {
                return ResourceManager.GetString("MSG_UNCHECK_COMPRESS", resourceCulture);
            }
        }
        
        internal static string MSG_ZIP_FILE_SIZE {
            get {
                return ResourceManager.GetString("MSG_ZIP_FILE_SIZE", resourceCulture);
            }
        }
        
        internal static string MSG_ZIP_FILES_SIZE {
            get {
                return ResourceManager.GetString("MSG_ZIP_FILES_SIZE", resourceCulture);
            }
        }
        
        internal static string MULTIPLE_MAILS_SELECTED {
            get {
                return ResourceManager.GetString("MULTIPLE_MAILS_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap newbus {
            get {
                object obj = ResourceManager.GetObject("newbus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ol {
            get {
                object obj = ResourceManager.GetObject("ol", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap opportunity {
            get {
                object obj = ResourceManager.GetObject("opportunity", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap outdent {
            get {
                object obj = ResourceManager.GetObject("outdent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap policy {
            get {
                object obj = ResourceManager.GetObject("policy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RDO_BUSINESS_ADDRESS {
            get {
                return ResourceManager.GetString("RDO_BUSINESS_ADDRESS", resourceCulture);
            }
        }
        
        internal static string RDO_BUSINESS_TEXT {
            get {
                return ResourceManager.GetString("RDO_BUSINESS_TEXT", resourceCulture);
            }
        }
        
        internal static string RDO_CONTACT_TEXT {
            get {
                return ResourceManager.GetString("RDO_CONTACT_TEXT", resourceCulture);
            }
        }
        
        internal static string RDO_RESIDENCE_ADDRESS {
            get {
                return ResourceManager.GetString("RDO_RESIDENCE_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap rj {
            get {
                object obj = ResourceManager.GetObject("rj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap showrequest {
            get {
                object obj = ResourceManager.GetObject("showrequest", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SIRequests {
            get {
                return ResourceManager.GetString("SIRequests", resourceCulture);
            }
        }
        
        internal static string SIResponseTemplates {
            get {
                return ResourceManager.GetString("SIResponseTemplates", resourceCulture);
            }
        }
        
        internal static string SmartPostDefault {
            get {
                return ResourceManager.GetString("SmartPostDefault", resourceCulture);
            }
        }
        
        internal static string SOURCE_BCC {
            get {
                return ResourceManager.GetString("SOURCE_BCC", resourceCulture);
            }
        }
        
        internal static string SOURCE_CC {
            get {
                return ResourceManager.GetString("SOURCE_CC", resourceCulture);
            }
        }
        
        internal static string SOURCE_FROM {
            get {
                return ResourceManager.GetString("SOURCE_FROM", resourceCulture);
            }
        }
        
        internal static string SOURCE_TO {
            get {
                return ResourceManager.GetString("SOURCE_TO", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACCOUNT_NAME {
            get {
                return ResourceManager.GetString("SS_CC_ACCOUNT_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACCOUNT_NO {
            get {
                return ResourceManager.GetString("SS_CC_ACCOUNT_NO", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_KEYWORD {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_KEYWORD", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_SHOWTIMEAS {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_SHOWTIMEAS", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_STARTDATE {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_STARTDATE", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_STATUS {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_STATUS", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_SUBJECT {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_SUBJECT", resourceCulture);
            }
        }
        
        internal static string SS_CC_ACTIVITY_TYPE {
            get {
                return ResourceManager.GetString("SS_CC_ACTIVITY_TYPE", resourceCulture);
            }
        }
        
        internal static string SS_CC_ANNUAL_PREMIUM {
            get {
                return ResourceManager.GetString("SS_CC_ANNUAL_PREMIUM", resourceCulture);
            }
        }
        
        internal static string SS_CC_ATTACHMENTFILENAME {
            get {
                return ResourceManager.GetString("SS_CC_ATTACHMENTFILENAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_CAMPAIGN_NAME {
            get {
                return ResourceManager.GetString("SS_CC_CAMPAIGN_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_CARRIER_NAME {
            get {
                return ResourceManager.GetString("SS_CC_CARRIER_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_CHANGEMGMT_DESCRIPTION {
            get {
                return ResourceManager.GetString("SS_CC_CHANGEMGMT_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string SS_CC_CHANGEMGMT_RESOLUTION {
            get {
                return ResourceManager.GetString("SS_CC_CHANGEMGMT_RESOLUTION", resourceCulture);
            }
        }
        
        internal static string SS_CC_CHANGEMGMT_STATUS {
            get {
                return ResourceManager.GetString("SS_CC_CHANGEMGMT_STATUS", resourceCulture);
            }
        }
        
        internal static string SS_CC_CHANGEMGMT_TICKETID {
            get {
                return ResourceManager.GetString("SS_CC_CHANGEMGMT_TICKETID", resourceCulture);
            }
        }
        
        internal static string SS_CC_CHANGEMGMT_TITLE {
            get {
                return ResourceManager.GetString("SS_CC_CHANGEMGMT_TITLE", resourceCulture);
            }
        }
        
        internal static string SS_CC_CONTACT_BUS_NAME {
            get {
                return ResourceManager.GetString("SS_CC_CONTACT_BUS_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_CONTACT_NAME {
            get {
                return ResourceManager.GetString("SS_CC_CONTACT_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_CURRENTUSER {
            get {
                return ResourceManager.GetString("SS_CC_CURRENTUSER", resourceCulture);
            }
        }
        
        internal static string SS_CC_DATE_MODIFIED {
            get {
                return ResourceManager.GetString("SS_CC_DATE_MODIFIED", resourceCulture);
            }
        }
        
        internal static string SS_CC_DATERECEIVED {
            get {
                return ResourceManager.GetString("SS_CC_DATERECEIVED", resourceCulture);
            }
        }
        
        internal static string SS_CC_DBA {
            get {
                return ResourceManager.GetString("SS_CC_DBA", resourceCulture);
            }
        }
        
        internal static string SS_CC_DESCRIPTION {
            get {
                return ResourceManager.GetString("SS_CC_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string SS_CC_DOB {
            get {
                return ResourceManager.GetString("SS_CC_DOB", resourceCulture);
            }
        }
        
        internal static string SS_CC_EMAIL_ADDRESS {
            get {
                return ResourceManager.GetString("SS_CC_EMAIL_ADDRESS", resourceCulture);
            }
        }
        
        internal static string SS_CC_EMAILSUBJECT {
            get {
                return ResourceManager.GetString("SS_CC_EMAILSUBJECT", resourceCulture);
            }
        }
        
        internal static string SS_CC_EMPLOYER {
            get {
                return ResourceManager.GetString("SS_CC_EMPLOYER", resourceCulture);
            }
        }
        
        internal static string SS_CC_FILENAME {
            get {
                return ResourceManager.GetString("SS_CC_FILENAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_FROM {
            get {
                return ResourceManager.GetString("SS_CC_FROM", resourceCulture);
            }
        }
        
        internal static string SS_CC_GREETING {
            get {
                return ResourceManager.GetString("SS_CC_GREETING", resourceCulture);
            }
        }
        
        internal static string SS_CC_IN_FOLDER {
            get {
                return ResourceManager.GetString("SS_CC_IN_FOLDER", resourceCulture);
            }
        }
        
        internal static string SS_CC_INSURED_NAME {
            get {
                return ResourceManager.GetString("SS_CC_INSURED_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_INVESTMENT_NAME {
            get {
                return ResourceManager.GetString("SS_CC_INVESTMENT_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_JOB {
            get {
                return ResourceManager.GetString("SS_CC_JOB", resourceCulture);
            }
        }
        
        internal static string SS_CC_KEYWORD {
            get {
                return ResourceManager.GetString("SS_CC_KEYWORD", resourceCulture);
            }
        }
        
        internal static string SS_CC_LINK_FOLDERNAME {
            get {
                return ResourceManager.GetString("SS_CC_LINK_FOLDERNAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_LINK_FOLDERPATH {
            get {
                return ResourceManager.GetString("SS_CC_LINK_FOLDERPATH", resourceCulture);
            }
        }
        
        internal static string SS_CC_LINKED_ACTIVITY {
            get {
                return ResourceManager.GetString("SS_CC_LINKED_ACTIVITY", resourceCulture);
            }
        }
        
        internal static string SS_CC_LINKED_WITH {
            get {
                return ResourceManager.GetString("SS_CC_LINKED_WITH", resourceCulture);
            }
        }
        
        internal static string SS_CC_NAICS_NO {
            get {
                return ResourceManager.GetString("SS_CC_NAICS_NO", resourceCulture);
            }
        }
        
        internal static string SS_CC_OCCUPATION {
            get {
                return ResourceManager.GetString("SS_CC_OCCUPATION", resourceCulture);
            }
        }
        
        internal static string SS_CC_OFFICENAME {
            get {
                return ResourceManager.GetString("SS_CC_OFFICENAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_OPEN_ATTACHMENT {
            get {
                return ResourceManager.GetString("SS_CC_OPEN_ATTACHMENT", resourceCulture);
            }
        }
        
        internal static string SS_CC_OPEN_DATE {
            get {
                return ResourceManager.GetString("SS_CC_OPEN_DATE", resourceCulture);
            }
        }
        
        internal static string SS_CC_OPPORTUNITY_NAME {
            get {
                return ResourceManager.GetString("SS_CC_OPPORTUNITY_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_PHONE {
            get {
                return ResourceManager.GetString("SS_CC_PHONE", resourceCulture);
            }
        }
        
        internal static string SS_CC_PLAN_NAME {
            get {
                return ResourceManager.GetString("SS_CC_PLAN_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_POLICY_NO {
            get {
                return ResourceManager.GetString("SS_CC_POLICY_NO", resourceCulture);
            }
        }
        
        internal static string SS_CC_POSTED_TO {
            get {
                return ResourceManager.GetString("SS_CC_POSTED_TO", resourceCulture);
            }
        }
        
        internal static string SS_CC_POSTEDBY {
            get {
                return ResourceManager.GetString("SS_CC_POSTEDBY", resourceCulture);
            }
        }
        
        internal static string SS_CC_PREF_ADDRESS {
            get {
                return ResourceManager.GetString("SS_CC_PREF_ADDRESS", resourceCulture);
            }
        }
        
        internal static string SS_CC_PREF_EMAIL {
            get {
                return ResourceManager.GetString("SS_CC_PREF_EMAIL", resourceCulture);
            }
        }
        
        internal static string SS_CC_PREF_PHONE {
            get {
                return ResourceManager.GetString("SS_CC_PREF_PHONE", resourceCulture);
            }
        }
        
        internal static string SS_CC_PRIMARY_CONTACT {
            get {
                return ResourceManager.GetString("SS_CC_PRIMARY_CONTACT", resourceCulture);
            }
        }
        
        internal static string SS_CC_PRIMARYOWNER {
            get {
                return ResourceManager.GetString("SS_CC_PRIMARYOWNER", resourceCulture);
            }
        }
        
        internal static string SS_CC_PRODUCT {
            get {
                return ResourceManager.GetString("SS_CC_PRODUCT", resourceCulture);
            }
        }
        
        internal static string SS_CC_RECEIVED_DATE {
            get {
                return ResourceManager.GetString("SS_CC_RECEIVED_DATE", resourceCulture);
            }
        }
        
        internal static string SS_CC_RELATION {
            get {
                return ResourceManager.GetString("SS_CC_RELATION", resourceCulture);
            }
        }
        
        internal static string SS_CC_ROLE {
            get {
                return ResourceManager.GetString("SS_CC_ROLE", resourceCulture);
            }
        }
        
        internal static string SS_CC_SENT_DATE {
            get {
                return ResourceManager.GetString("SS_CC_SENT_DATE", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_CASENO {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_CASENO", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_CATEGORY {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_CATEGORY", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_ISSUECODE {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_ISSUECODE", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_NAME {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_NAME", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_SEVERITY {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_SEVERITY", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_STATUS {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_STATUS", resourceCulture);
            }
        }
        
        internal static string SS_CC_SERVICEREQUEST_SUBCATEGORY {
            get {
                return ResourceManager.GetString("SS_CC_SERVICEREQUEST_SUBCATEGORY", resourceCulture);
            }
        }
        
        internal static string SS_CC_SHARE {
            get {
                return ResourceManager.GetString("SS_CC_SHARE", resourceCulture);
            }
        }
        
        internal static string SS_CC_SIZE {
            get {
                return ResourceManager.GetString("SS_CC_SIZE", resourceCulture);
            }
        }
        
        internal static string SS_CC_SOURCE {
            get {
                return ResourceManager.GetString("SS_CC_SOURCE", resourceCulture);
            }
        }
        
        internal static string SS_CC_STAGE {
            get {
                return ResourceManager.GetString("SS_CC_STAGE", resourceCulture);
            }
        }
        
        internal static string SS_CC_STATUS {
            get {
                return ResourceManager.GetString("SS_CC_STATUS", resourceCulture);
            }
        }
        
        internal static string SS_CC_SUBJECT {
            get {
                return ResourceManager.GetString("SS_CC_SUBJECT", resourceCulture);
            }
        }
        
        internal static string SS_CC_SYMBOL {
            get {
                return ResourceManager.GetString("SS_CC_SYMBOL", resourceCulture);
            }
        }
        
        internal static string SS_CC_TOTAL_VALUE {
            get {
                return ResourceManager.GetString("SS_CC_TOTAL_VALUE", resourceCulture);
            }
        }
        
        internal static string SS_CC_TYPE {
            get {
                return ResourceManager.GetString("SS_CC_TYPE", resourceCulture);
            }
        }
        
        internal static string SS_CC_UNIQUE_CASE_ID {
            get {
                return ResourceManager.GetString("SS_CC_UNIQUE_CASE_ID", resourceCulture);
            }
        }
        
        internal static string SS_CC_USER {
            get {
                return ResourceManager.GetString("SS_CC_USER", resourceCulture);
            }
        }
        
        internal static string SS_CC_VALUE {
            get {
                return ResourceManager.GetString("SS_CC_VALUE", resourceCulture);
            }
        }
        
        internal static string SS_DESC_ACCTMASTER {
            get {
                return ResourceManager.GetString("SS_DESC_ACCTMASTER", resourceCulture);
            }
        }
        
        internal static string SS_DESC_ACTIVITY {
            get {
                return ResourceManager.GetString("SS_DESC_ACTIVITY", resourceCulture);
            }
        }
        
        internal static string SS_DESC_ADVISOR {
            get {
                return ResourceManager.GetString("SS_DESC_ADVISOR", resourceCulture);
            }
        }
        
        internal static string SS_DESC_ALREADYPOSTED {
            get {
                return ResourceManager.GetString("SS_DESC_ALREADYPOSTED", resourceCulture);
            }
        }
        
        internal static string SS_DESC_BUSINESS {
            get {
                return ResourceManager.GetString("SS_DESC_BUSINESS", resourceCulture);
            }
        }
        
        internal static string SS_DESC_CHANGEMGMT {
            get {
                return ResourceManager.GetString("SS_DESC_CHANGEMGMT", resourceCulture);
            }
        }
        
        internal static string SS_DESC_CONTACTS {
            get {
                return ResourceManager.GetString("SS_DESC_CONTACTS", resourceCulture);
            }
        }
        
        internal static string SS_DESC_DIRECTORYDETAIL {
            get {
                return ResourceManager.GetString("SS_DESC_DIRECTORYDETAIL", resourceCulture);
            }
        }
        
        internal static string SS_DESC_FILESDETAIL {
            get {
                return ResourceManager.GetString("SS_DESC_FILESDETAIL", resourceCulture);
            }
        }
        
        internal static string SS_DESC_INDIVIDUAL {
            get {
                return ResourceManager.GetString("SS_DESC_INDIVIDUAL", resourceCulture);
            }
        }
        
        internal static string SS_DESC_INVESTMENTS {
            get {
                return ResourceManager.GetString("SS_DESC_INVESTMENTS", resourceCulture);
            }
        }
        
        internal static string SS_DESC_KEYRELATIONS_BUS {
            get {
                return ResourceManager.GetString("SS_DESC_KEYRELATIONS_BUS", resourceCulture);
            }
        }
        
        internal static string SS_DESC_KEYRELATIONS_INDV {
            get {
                return ResourceManager.GetString("SS_DESC_KEYRELATIONS_INDV", resourceCulture);
            }
        }
        
        internal static string SS_DESC_OPPORTUNITY {
            get {
                return ResourceManager.GetString("SS_DESC_OPPORTUNITY", resourceCulture);
            }
        }
        
        internal static string SS_DESC_PCM_RECORD {
            get {
                return ResourceManager.GetString("SS_DESC_PCM_RECORD", resourceCulture);
            }
        }
        
        internal static string SS_DESC_PENDINGCASES {
            get {
                return ResourceManager.GetString("SS_DESC_PENDINGCASES", resourceCulture);
            }
        }
        
        internal static string SS_DESC_POLICY {
            get {
                return ResourceManager.GetString("SS_DESC_POLICY", resourceCulture);
            }
        }
        
        internal static string SS_DESC_POLICY_PCM {
            get {
                return ResourceManager.GetString("SS_DESC_POLICY_PCM", resourceCulture);
            }
        }
        
        internal static string SS_DESC_POLICY_RECORD {
            get {
                return ResourceManager.GetString("SS_DESC_POLICY_RECORD", resourceCulture);
            }
        }
        
        internal static string SS_DESC_SELECTED_ATTACHMENTS {
            get {
                return ResourceManager.GetString("SS_DESC_SELECTED_ATTACHMENTS", resourceCulture);
            }
        }
        
        internal static string SS_DESC_SERVICEREQUEST {
            get {
                return ResourceManager.GetString("SS_DESC_SERVICEREQUEST", resourceCulture);
            }
        }
        
        internal static string SS_DESC_SOCONTACTS {
            get {
                return ResourceManager.GetString("SS_DESC_SOCONTACTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tagall {
            get {
                object obj = ResourceManager.GetObject("tagall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TITLE_FILE_POST_OPTION {
            get {
                return ResourceManager.GetString("TITLE_FILE_POST_OPTION", resourceCulture);
            }
        }
        
        internal static string TITLE_FORM_NEW_CONTACT {
            get {
                return ResourceManager.GetString("TITLE_FORM_NEW_CONTACT", resourceCulture);
            }
        }
        
        internal static string Title_FormColumnCustomize {
            get {
                return ResourceManager.GetString("Title_FormColumnCustomize", resourceCulture);
            }
        }
        
        internal static string TITLE_SEARCH_SEARCHSOCONTACTS {
            get {
                return ResourceManager.GetString("TITLE_SEARCH_SEARCHSOCONTACTS", resourceCulture);
            }
        }
        
        internal static string TITLE_SEARCH_SEARCHSOPOLICY_PCM {
            get {
                return ResourceManager.GetString("TITLE_SEARCH_SEARCHSOPOLICY_PCM", resourceCulture);
            }
        }
        
        internal static string TITLE_SELECT_FILES {
            get {
                return ResourceManager.GetString("TITLE_SELECT_FILES", resourceCulture);
            }
        }
        
        internal static string TXT_ALL {
            get {
                return ResourceManager.GetString("TXT_ALL", resourceCulture);
            }
        }
        
        internal static string TXT_DONOTSHOWMSG {
            get {
                return ResourceManager.GetString("TXT_DONOTSHOWMSG", resourceCulture);
            }
        }
        
        internal static string TXT_ENTERNUM {
            get {
                return ResourceManager.GetString("TXT_ENTERNUM", resourceCulture);
            }
        }
        
        internal static string TXT_FULLNAME {
            get {
                return ResourceManager.GetString("TXT_FULLNAME", resourceCulture);
            }
        }
        
        internal static string TXT_NONE {
            get {
                return ResourceManager.GetString("TXT_NONE", resourceCulture);
            }
        }
        
        internal static string TXT_RECORDTAGNOTE {
            get {
                return ResourceManager.GetString("TXT_RECORDTAGNOTE", resourceCulture);
            }
        }
        
        internal static string TXT_SERVICE_UNAVAILABLE {
            get {
                return ResourceManager.GetString("TXT_SERVICE_UNAVAILABLE", resourceCulture);
            }
        }
        
        internal static string TXT_USERNAME {
            get {
                return ResourceManager.GetString("TXT_USERNAME", resourceCulture);
            }
        }
        
        internal static string TXT_USERROLE {
            get {
                return ResourceManager.GetString("TXT_USERROLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap uncheck {
            get {
                object obj = ResourceManager.GetObject("uncheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap underscore {
            get {
                object obj = ResourceManager.GetObject("underscore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap unknown_bmp {
            get {
                object obj = ResourceManager.GetObject("unknown_bmp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap untagall {
            get {
                object obj = ResourceManager.GetObject("untagall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap uol {
            get {
                object obj = ResourceManager.GetObject("uol", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap view_activity_details {
            get {
                object obj = ResourceManager.GetObject("view_activity_details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap view_posting_details {
            get {
                object obj = ResourceManager.GetObject("view_posting_details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
