/*
 * Holds the fixed names the SmartBinderPro client works with: XML tag text, XPath paths, result
 * column names, server request ids, folder and file names, error texts and timing values. Every
 * member is a static field on a class that has no methods, and each class's fields are initialized
 * when that class is first used. Globals holds the values used across the application.
 * SIRequestResponseIds names the server requests. Each remaining class groups the XPath paths and
 * column names for one request or record type, such as letters, correspondence transactions,
 * images and binary data. No XPath here starts with a slash, so each is read relative to the node
 * a caller selects from. The fields are static readonly rather than const, so none of them can be
 * a switch case label or an attribute argument.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartBinderPro.Constants {
    #region Global Variables
    /// <summary>
    /// Application-wide values. The class has no access modifier, so it is internal, and its public
    /// fields are reachable only inside this assembly.
    /// </summary>
    class Globals
    {
        //Components and application
        public static readonly string APP_NAME = "SmartBinderPro";
        /// <summary>
        /// The extension is stored without a leading dot, so a dot has to be added when it is
        /// appended to a file name.
        /// </summary>
        public static readonly string APP_EXTN = "sbpro";
        static readonly internal int APP_ID = 112;

        //Normal Character Constants
        public static readonly string TAB = "\t";
        public static readonly string QUOTE = "\"";

        //Read Only Text
        public static readonly string WATERMARK_TEXT_READONLY = "Read Only";
               
        //Office
        public static readonly string SMARTBINDER_OL_PLUGIN_PROGID = "SmartOffice.SmartBinderOLPlugin.Connect";
        /// <summary>
        /// These are COM ProgIDs, in the dotted form under which components register.
        /// OUTLOOK_PROGID is the ProgID that Outlook registers for its application object.
        /// </summary>
        public static readonly string SMARTMAIL_OL_PLUGIN_PROGID = "SmartOffice.SmartMailOLPlugin.Connect";
        public static readonly string OUTLOOK_PROGID = "Outlook.Application";

        //Security
        public static readonly string[] Critical_Columns = { "SMTPPassword" };

        //SmartBinder Pro SmartBinder
        public static readonly int SLEEP_TIME = 3000;
        /// <summary>
        /// The name states the value, so if the number changes, the name should change with it.
        /// </summary>
        public static readonly int SLEEP_TIME_500 = 500;
        public static readonly int DELAY_TIME = 15000;
        /// <summary>
        /// Holds a bare file name with no folder part.
        /// </summary>
        public static readonly string ExportFileName = "Export.xml";

        /// <summary>
        /// The NODE_ fields from here on come in pairs: the opening tag text and a closing tag with
        /// the same name after a slash. Concatenating a pair around a value builds one element, for
        /// example NODE_TO + "x" + NODE_TO_END gives "&lt;to&gt;x&lt;/to&gt;". When a tag is
        /// renamed, both halves must change together, or the resulting text is not well-formed XML.
        /// </summary>
        public static readonly string NODE_ATTACH = "<attach>";
        public static readonly string NODE_ATTACH_END = "</attach>";
        public static readonly string NODE_ATTACHMENTS = "<attachments>";
        public static readonly string NODE_ATTACHMENTS_END = "</attachments>";
        public static readonly string NODE_BCC = "<bcc>";
        public static readonly string NODE_BCC_END = "</bcc>";
        public static readonly string NODE_BODY = "<body>";
        public static readonly string NODE_BODY_END = "</body>";
        public static readonly string NODE_BODYFORMAT = "<bodyformat>";
        public static readonly string NODE_BODYFORMAT_END = "</bodyformat>";
        public static readonly string NODE_CC = "<cc>";
        public static readonly string NODE_CC_END = "</cc>";
        public static readonly string NODE_CLSID = "<clsid>";
        public static readonly string NODE_CLSID_END = "</clsid>";
        public static readonly string NODE_COMPOSETYPE = "<composetype>";
        public static readonly string NODE_COMPOSETYPE_END = "</composetype>";
        public static readonly string NODE_MAIL = "<mail>";
        public static readonly string NODE_MAIL_END = "</mail>";
        public static readonly string NODE_PATH = "<path>";
        public static readonly string NODE_PATH_END = "</path>";
        public static readonly string NODE_POST = "<post>";
        public static readonly string NODE_POST_END = "</post>";
        public static readonly string NODE_REPLY = "<reply>";
        public static readonly string NODE_REPLY_END = "</reply>";
        public static readonly string NODE_SUBJECT = "<subject>";
        public static readonly string NODE_SUBJECT_END = "</subject>";
        public static readonly string NODE_TO = "<to>";
        public static readonly string NODE_TO_END = "</to>";
        public static readonly string NODE_FROM = "<from>";
        public static readonly string NODE_FROM_END = "</from>";
        /// <summary>
        /// The tag text is "mailchain", not a form of the field name, so search for the value
        /// rather than the field name when matching it in stored XML.
        /// </summary>
        public static readonly string NODE_ENABLE_MAILCHAIN = "<mailchain>";
        public static readonly string NODE_ENABLE_MAILCHAIN_END = "</mailchain>";
        public static readonly string NODE_MAILDATA = "<maildata>";
        public static readonly string NODE_MAILDATA_END = "</maildata>";
        /// <summary>
        /// The context pair is internal, while the other tag pairs are public. The class is
        /// internal in any case, so both kinds have the same reach.
        /// </summary>
        static internal readonly string NODE_CONTEXT = "<context>";
        static internal readonly string NODE_CONTEXT_END = "</context>";

        //Directory/File Constants
        static internal readonly string DIR_ROOT_NAME = @"Tortaza Inc\" + APP_NAME;
        /// <summary>
        /// Plain folder names with no path separators, so they need combining with a parent folder
        /// before use.
        /// </summary>
        static internal readonly string DIR_LOG_NAME = "Logs";
        /// <summary>
        /// Static readonly fields are initialized in the order they are written. This line and
        /// DIR_ROOT_NAME read APP_NAME, which is why APP_NAME must stay above them. If it were
        /// moved below, APP_NAME would still be null here: this line would give ".log", and
        /// DIR_ROOT_NAME would end with a bare backslash.
        /// </summary>
        static internal readonly string LOGFILE_NAME = APP_NAME + ".log";
        static internal readonly string DIR_TEMP_NAME = "TempFolder";

        //Service Unavailable
        public static readonly string SIERROR_TXT_SERVICE_UNAVAILABLE = "503 Service Temporarily Unavailable";
        /// <summary>
        /// The same code appears at the start of SIERROR_TXT_SERVICE_UNAVAILABLE, so a response can
        /// be recognised by either the number or the text.
        /// </summary>
        public static readonly int SIERROR_CODE_SERVICE_UNAVAILABLE = 503;
        public static readonly int SIERROR_CODE_LOGINFAILED = 2002;

        //Service Unavailable (SmartRF Smart Binder Pro)
        public static readonly string SERVERERROR_TXT_UNAUTHORIZED = "(401) Unauthorized";
        /// <summary>
        /// Both texts start with the HTTP status code in parentheses, followed by a reason phrase.
        /// This matches the shape of the status part of .NET web exception messages, so they suit a
        /// substring test rather than an equality test.
        /// </summary>
        public static readonly string SERVERERROR_TXT_SERVER_UNAVAILABLE = "(503) Server Unavailable.";

        /// <summary>
        /// Field names used when reading error and status details. The names that start with an
        /// underscore are a separate set from the plain names above them.
        /// </summary>
        public static readonly string TXT_ERROR = "error";
        public static readonly string TXT_CODE = "code";
        public static readonly string TXT_ERRORCODE = "ErrorCode";
        public static readonly string TXT_ERRORDESCRIPTION = "ErrorDescription";
        /// <summary>
        /// The leading underscore is part of each name, so a lookup that drops it will not match.
        /// </summary>
        public static readonly string TXT_STATUS = "_status";
        public static readonly string TXT_SYSTIME = "_systime";
        public static readonly string TXT_ERROR_STATUS = "_ErrorStatus";
        public static readonly string TXT_ERROR_VAL = "_ErrorVal";

        //Attributes Tag
        public static readonly string ATTR_TITLE = "Title";
        /// <summary>
        /// Several of these values also occur in the tag and COL_ fields, for example "Type",
        /// "Private" and "EmailSubject". Changing one constant does not change the others.
        /// </summary>
        public static readonly string ATTR_TYPE = "Type";
        public static readonly string ATTR_FILEPATH = "FilePath";
        public static readonly string ATTR_PRIVATE = "Private";
        public static readonly string ATTR_FORMAT = "Format";
        public static readonly string ATTR_CSMERGECODES = "CSMergeCodes";
        public static readonly string ATTR_LABELSCOUNT = "LabelsCount";
        public static readonly string ATTR_EMAILSUBJECT = "EmailSubject";

        /// <summary>
        /// Unlike every other Globals field, this one is not readonly. Any code in the assembly can
        /// reassign it at run time, and because it is static, every later reader sees the new
        /// value.
        /// </summary>
        public static string Password = "<DOCUMENT_PASSWORD>";

        //ProcessOrdDateMergecodes
        public static readonly string ORD_DATE_SPECIFIER = "odd";
        /// <summary>
        /// A 2 by 2 array with one row per merge code: column 0 is the merge code name and column 1
        /// its date format. GetLength(0) gives 2 rows. Each format puts ORD_DATE_SPECIFIER after
        /// the MMMM full-month token. readonly fixes only the array reference, so the elements
        /// themselves can still be assigned.
        /// </summary>
        public static readonly string[,] ORD_DATE_MERGECODES = {
                                                                {"BirthDay", "MMMM odd"},
                                                                {"SBirthDay", "MMMM odd"}
                                                              };

        /// <summary>
        /// Element and attribute names compared as written; XML names are case-sensitive. Note that
        /// tagLinkId holds "LinkID", with a capital D that the field name does not have.
        /// </summary>
        public static readonly string tagSmartObject = "SmartObject";
        public static readonly string tagLetterId = "LetterId";
        public static readonly string tagContactId = "ContactId";
        public static readonly string tagPolicyId = "PolicyId";
        public static readonly string tagTemplateId = "TemplateId";
        public static readonly string tagModuleId = "ModuleId";
        public static readonly string tagSSId = "SSId";
        public static readonly string tagType = "Type";
        public static readonly string tagPrivate = "Private";
        public static readonly string tagReadOnly = "ReadOnly";
        public static readonly string tagFileLocation = "FileLocation";
        public static readonly string tagInvokeFromSO = "InvokeFromSO";
        public static readonly string tagLetterTitle = "LetterTitle";
        public static readonly string tagNewTemplate = "NewTemplate";
        public static readonly string tagLinkTable = "LinkTable";
        public static readonly string tagLinkId = "LinkID";
        public static readonly string tagModuleName = "ModuleName";
        public static readonly string tagEmailSubject = "EmailSubject";
        public static readonly string tagTo = "To";
        public static readonly string tagCc = "Cc";
        public static readonly string tagBcc = "Bcc";
        public static readonly string tagSubject = "Subject";
        public static readonly string tagBody = "Body";
    }
    #endregion Global Variables

    #region SmartOffice Request/Response ids

    /// <summary>
    /// Each value here is the same text as its field name. Keep them identical when adding an id,
    /// because the id text sent in a request is exactly this value.
    /// </summary>
    internal class SIRequestResponseIds
    {
        public static readonly string LETTER_SEARCH = "LETTER_SEARCH";
        public static readonly string LETTER_UPDATE = "LETTER_UPDATE";
        public static readonly string LETTERCONTACT_SEARCH = "LETTERCONTACT_SEARCH";
        public static readonly string LOOKUP_SEARCH = "LOOKUP_SEARCH";
        public static readonly string MERGECODE_VALUE_SEARCH = "MERGECODE_VALUE_SEARCH";
        public static readonly string MERGECODE_CONTACTVALUE_SEARCH = "MERGECODE_CONTACTVALUE_SEARCH";
        public static readonly string USERPROFILE_SEARCH = "USERPROFILE_SEARCH";
        public static readonly string WEBADDRESS_SEARCH = "WEBADDRESS_SEARCH";
        public static readonly string TRANSACTION = "TRANSACTION";
        /// <summary>
        /// A separate request id from LETTER_SEARCH, even though it shares that prefix. A prefix
        /// test would match both.
        /// </summary>
        public static readonly string LETTER_SEARCH_MODIFIED = "LETTER_SEARCH_MODIFIED";
        public static readonly string PREFERRED_WEBADDRESS_SEARCH = "PREFERRED_WEBADDRESS_SEARCH";
        public static readonly string WEBADDRESS_SEARCH2 = "WEBADDRESS_SEARCH2";
        public static readonly string CORRTRANS_SETTINGS_ID_SEARCH = "CORRTRANS_SETTINGS_ID_SEARCH";
        public static readonly string CORRTRANS_SETTINGS_SEARCH = "CORRTRANS_SETTINGS_SEARCH";
        public static readonly string CORRTRANSACTION_SEARCH = "CORRTRANSACTION_SEARCH";
        public static readonly string LETTER_TITLE_SEARCH = "LETTER_TITLE_SEARCH";
        
        /// <summary>
        /// The ids continue below the blank line in the same value-equals-name form.
        /// </summary>
        public static readonly string CORRTRANSACTION_SEARCH_DETAIL = "CORRTRANSACTION_SEARCH_DETAIL";
        public static readonly string LETTER_DATA_SEARCH = "LETTER_DATA_SEARCH";
        public static readonly string CORRTRANSACTION_SEARCH_CONTACT_DETAIL = "CORRTRANSACTION_SEARCH_CONTACT_DETAIL";
        public static readonly string LETTER_SEARCH_LABELCOUNT = "LETTER_SEARCH_LABELCOUNT";
        public static readonly string CORRTRANSACTION_UPDATE = "CORRTRANSACTION_UPDATE";
        public static readonly string CORRTRANS_SETTINGS_STATUS_UPDATE = "CORRTRANS_SETTINGS_STATUS_UPDATE";
        public static readonly string METHOD_PROCESSCORRTRANSDATA = "METHOD_PROCESSCORRTRANSDATA";
        public static readonly string USER_CORRRUNNING_UPDATE = "USER_CORRRUNNING_UPDATE";
        public static readonly string IMAGE_SEARCH = "IMAGE_SEARCH";
        public static readonly string FIDIMAGE_SEARCH = "FIDIMAGE_SEARCH";
        public static readonly string EZMAILATTACHMENT_SEARCH = "EZMAILATTACHMENT_SEARCH";
        public static readonly string EZMAIL_SEARCH = "EZMAIL_SEARCH";
        public static readonly string EZMAILATTACHMENT = "EZMAILATTACHMENT";
        public static readonly string BINARYDATA_SEARCH = "BINARYDATA_SEARCH";
    }

    //Letter Search 
    internal class LetterSearch
    {
        //Search Condition & Search Result mapping
        public static readonly string xpathLetterId = "search/object/Letter/@id";
        /// <summary>
        /// Relative to the document node, this path selects the condition child of a root element
        /// named search. Calling SelectSingleNode on the XmlDocument with this string finds that
        /// element, while calling it on the search element itself would find nothing. The same text
        /// is used in WebaddressSearch and EZMailSearch.
        /// </summary>
        public static readonly string xpathSearchCondition = "search/condition";

        //Search Result mapping
        public static readonly string COL_CATEGORY = "Category";
        /// <summary>
        /// COL_ values name columns in a letter search result. The match is case-sensitive, so the
        /// value must be spelled exactly as the server returns it.
        /// </summary>
        public static readonly string COL_CATEGORYTEXT = "CategoryText";
        public static readonly string COL_COMPRESSED = "Compressed";
        public static readonly string COL_CREATEDON = "CreatedOn";
        public static readonly string COL_DATA = "Data";
        public static readonly string COL_FORMAT = "Format";
        public static readonly string COL_KEYWORD = "Keyword";
        public static readonly string COL_MERGECODES = "MergeCodes";
        public static readonly string COL_MODIFIEDON = "ModifiedOn";
        public static readonly string COL_ORIGINALID = "OriginalID";
        public static readonly string COL_PRIVATE = "Private";
        public static readonly string COL_PURPOSE = "Purpose";
        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_TYPE = "Type";
        public static readonly string COL_CREATEDBYID = "CreatedByID";
        public static readonly string COL_USEPRINTEDITOR = "UsePrintEditor";
        public static readonly string COL_TYPETEXT = "TypeText";
        public static readonly string COL_CREATEDBYTEXT = "CreatedByText";
        public static readonly string COL_MODIFIEDBYTEXT = "ModifiedByText";
        public static readonly string COL_NODELETE = "NoDelete";
        public static readonly string COL_EMAILSUBJECT = "EmailSubject";
        public static readonly string COL_EXPIRESON = "ExpiresOn";
        public static readonly string COL_HIPAA_PROTECTED = "HIPAA_Protected";
        public static readonly string COL_PURPOSETEXT = "PurposeText";
        /// <summary>
        /// The field name is spelled differently from its value, "Solicitation". Refer to the field
        /// by its name as it stands.
        /// </summary>
        public static readonly string COL_SOLOCITATION = "Solicitation";
        public static readonly string COL_NUMOFLABELS = "NumOfLabels";
        /// <summary>
        /// This names a table, not a column, although it sits with the column names.
        /// </summary>
        public static readonly string TBL_NAME_LETTERSYSTEM = "LetterSystem";
    }

    //Letter Update
    internal class LetterUpdate
    {
        //Search Condition & Search Result mapping
        public static readonly string xpathLetterId = "update/Letter/@id";

        public static readonly string xpathCompressed = "update/Letter/Compressed";
        public static readonly string xpathData = "update/Letter/Data";
        public static readonly string xpathLetterSize = "update/Letter/LetterSize";
        public static readonly string xpathLetterFormat = "update/Letter/Format";
        public static readonly string xpathLetterModifiedOn = "update/Letter/ModifiedOn";
    }

    //LetterContact Search 
    internal class LetterContactSearch
    {
        //Search Condition & Search Result mapping
        public static readonly string xpathSearchCondLetterContactId = "search/object/LetterContact/@id";

        /// <summary>
        /// Column names for a letter-contact search result. Some of them repeat the text of
        /// LetterSearch columns, but the two sets are separate fields.
        /// </summary>
        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_KEYWORD = "Keyword";        
        public static readonly string COL_COMPRESSED = "Compressed";
        public static readonly string COL_CONTACTID = "ContactID";
        public static readonly string COL_DATA = "Data";
        public static readonly string COL_LINKTABLE = "LinkTable";
        public static readonly string COL_LINKID = "LinkID";
        public static readonly string COL_LINKOFFICEID = "LinkOfficeID";
        public static readonly string COL_LINKFORMLETTERID = "LinkFormletterID";
        public static readonly string COL_LINKHEADERID = "LinkHeaderID";
        public static readonly string COL_LINKFOOTERID = "LinkFooterID";
        public static readonly string COL_PRIVATE = "Private";
        public static readonly string COL_MARKFINAL = "MarkFinal";
        public static readonly string COL_ENCODING = "Encoding";
        public static readonly string COL_METHOD = "Method";
    }

    //MCValue Search
    internal class MCValueSearch {

        //Search Condition & Search Result mapping
        public static readonly string xpathContactId = "mnemonic/object/Contact/@id";
        /// <summary>
        /// Merge code value paths start at a mnemonic root, not at search, so they do not match a
        /// search request.
        /// </summary>
        public static readonly string xpathPolicyId = "mnemonic/object/Policy/@id";

        /// <summary>
        /// codes is a child of mnemonic, a sibling of object, not a descendant of it.
        /// </summary>
        public static readonly string xpathCodes = "mnemonic/codes";
        public static readonly string COL_MERGECODE = "MergeCode";
        public static readonly string COL_MERGECODEVALUE = "MergeCodeValue";
        public static readonly string COL_ERROR = "Error";
    }

    //UserProfile Search
    internal class UserProfileSearch {
        //Search Condition & Search Result mapping
        public static readonly string xpathUserProfileId = "search/object/UserProfile/@id";
        /// <summary>
        /// This path selects the UserProfile element, while xpathUserProfileId selects its id
        /// attribute.
        /// </summary>
        public static readonly string xpathUserProfile = "search/object/UserProfile";

        public static readonly string COL_TEMPLATEID = "TemplateID";
        public static readonly string COL_ENVELOPEID = "EnvelopeID";
        public static readonly string COL_HEADERID = "HeaderID";
        public static readonly string COL_FOOTERID = "FooterID";
        public static readonly string COL_HFP = "HFP";
        public static readonly string COL_FFP = "FFP";
        public static readonly string COL_WORDEDITOR = "WordEditor";
        /// <summary>
        /// Despite the COL_ prefix, these three values are XPath paths into an update request
        /// rooted at update/User, not column names. COL_USER_ID has the same text as
        /// APPUSER.xpathUpdateUserId.
        /// </summary>
        public static readonly string COL_USER_ID = "update/User/@id";
        public static readonly string COL_USERPROFILE_ID = "update/User/UserProfile/@id";
        public static readonly string COL_UPDATE_TEMPLATEID = "update/User/UserProfile/TemplateID";
        public static readonly string COL_EMAIL_SIGNATURE = "EmailClientSignature";

        /// <summary>
        /// A self-closing, empty element whose name equals COL_EMAIL_SIGNATURE. Inserting it adds
        /// the element with no value.
        /// </summary>
        public static readonly string NODE_EMAIL_SIGNATURE = "<EmailClientSignature/>";
    }

    /// <summary>
    /// Paths for web address lookups, written at two depths.
    /// </summary>
    class WebaddressSearch
    {
        //Search Condition & Search Result mapping
        public static readonly string xpathContactId = "object/Contact/@id";
        /// <summary>
        /// This path has the search/ prefix. xpathContactId above lacks it and so applies when the
        /// current node is already the search element. The same pairing holds for xpathWebAddressId
        /// and xpathSearchWebAddressId.
        /// </summary>
        public static readonly string xpathWebContactId = "search/object/Contact/@id";

        public static readonly string xpathSearchCondition = "search/condition";
        public static readonly string xpathWebAddressId = "object/WebAddress/@id";
        public static readonly string xpathSearchWebAddressId = "search/object/WebAddress/@id";
        public static readonly string COL_WEBADDRES = "Address";
        public static readonly string COL_FULLNAME = "FullName";
        public static readonly string COL_CONTACTID = "ContactID";
        public static readonly string COL_WEBADDRESSTYPE = "WebAddressType";
    }

    /// <summary>
    /// Keys for configuration and version settings.
    /// </summary>
    class SOConfigTags
    {
        public static readonly string RETURN = "return";
        public static readonly string SMARTBINDER = "smartbinder";
        public static readonly string DOC_VIEWER_MSWORD = "MSWord";
        public static readonly string MAKEPRIVATE = "makeprivate";
        public static readonly string NEWSCHEMA = "newschema";
        /// <summary>
        /// The value, "compliance-approval", differs from the field name, so look it up by its
        /// value when reading configuration text.
        /// </summary>
        public static readonly string SOLICITATION = "compliance-approval";
        /// <summary>
        /// The value, "hidemarketing_servicing", also differs from the field name.
        /// </summary>
        public static readonly string HideMarketing = "hidemarketing_servicing";
        public static readonly string Hipaa = "HIPAA";
        public static readonly string HIDEPRIVATE = "hideprivate";
        public static readonly string SMARTOFFICEVERSION = "smartofficeversion";

        //For getting SO version information
        public static readonly string SOCONFIG_VERSIONINFO = "soconfig.versioninfo";

        //For getting Is HIPAA Enabled
        public static readonly string SOCONFIG_HIPAA = "soconfig.HIPAA";
    }

    class CatalogSearch
    {
        /// <summary>
        /// The three plain names match the last step of the paths below. For example,
        /// xpathSortSequence ends in "SortSequence".
        /// </summary>
        public static readonly string CorrTransaction = "CorrTransaction";
        public static readonly string SortSequence = "SortSequence";
        public static readonly string EmailCcList = "EmailCcList";
        public static readonly string xpathSortSequence = "search/object/CorrTransaction/SortSequence";
        public static readonly string xpathEmailCcList = "search/object/CorrTransaction/EmailCcList";
        /// <summary>
        /// There is no plain-name constant for EmailBccList in this class.
        /// </summary>
        public static readonly string xpathEmailBccList = "search/object/CorrTransaction/EmailBccList";
    }

    /// <summary>
    /// Paths and column names for correspondence transaction settings.
    /// </summary>
    class CorrTransSettings
    {
        public static readonly string xpathSearchCondCorrTransSettingsId = "search/object/CorrTransSettings/@id";
        /// <summary>
        /// This has the same text as CorrTransaction.xpathSearchCondTransactionId.
        /// xpathSearchCondTransactionSettingIds below selects the expr element that holds this v
        /// child.
        /// </summary>
        public static readonly string xpathSearchCondTransactionSettingId = "search/condition/expr/v";
        public static readonly string xpathSearchCondTransactionSettingIds = "search/condition/expr";
        public static readonly string xpathUpdateCondCorrTransSettingsId = "update/CorrTransSettings/@id";
        public static readonly string xpathUpdateCondCorrTransSettingStatus = "update/CorrTransSettings/Status";
        public static readonly string xpathUpdateCondCorrTransSettingSelectedPrinter = "update/CorrTransSettings/SelectedPrinter";
        public static readonly string COL_SETTINGSID = "SettingsID";
        public static readonly string COL_TRANSACTIONID = "TransactionID";
        public static readonly string COL_EMAILASHTML = "EmailAsHTML";
        public static readonly string COL_EMAILFROM = "EmailFrom";
        /// <summary>
        /// These use "CC" and "BCC" in capitals, while CorrTransaction and CatalogSearch use "Cc"
        /// and "Bcc". Matching is case-sensitive, so the two sets cannot be swapped.
        /// </summary>
        public static readonly string COL_EMAILCCLIST = "EmailCCList";
        public static readonly string COL_EMAILBCCLIST = "EmailBCCList";
        public static readonly string COL_EMAILSECURE = "EmailSecure";
        public static readonly string COL_EMAILSUBJECT = "EmailSubject";
        public static readonly string COL_EMAILSIGNATURE = "EmailSignature";
        public static readonly string COL_EMAILASPDF = "EmailAsPDF";
        public static readonly string COL_EMAILOPTION = "EmailOption";
        public static readonly string COL_BINARYDATAKEY = "BinaryDataKey";
        public static readonly string COL_IMAGEDATAKEY = "ImageDataKey";
        /// <summary>
        /// Four fixed attachment columns, numbered 1 to 4. A fifth would need its own field.
        /// </summary>
        public static readonly string COL_EMAILATTACHMENT1 = "EmailAttachment1";
        public static readonly string COL_EMAILATTACHMENT2 = "EmailAttachment2";
        public static readonly string COL_EMAILATTACHMENT3 = "EmailAttachment3";
        public static readonly string COL_EMAILATTACHMENT4 = "EmailAttachment4";
        public static readonly string COL_SMTPSERVER = "SMTPServer";
        public static readonly string COL_SMTPPORT = "SMTPPort";
        public static readonly string COL_SMTPUSERNAME = "SMTPUserName";
        /// <summary>
        /// Its value is the single entry of Globals.Critical_Columns.
        /// </summary>
        public static readonly string COL_SMTPPASSWORD = "SMTPPassword";
        public static readonly string COL_SMTPUSESSL = "SMTPUseSSL";
        public static readonly string COL_SMTPTLS = "SMTPTLS";
        public static readonly string COL_DOCREADONLY = "DocReadOnly";
        public static readonly string COL_STATUS = "Status";
        public static readonly string COL_CREATEDON = "CreatedOn";
        public static readonly string COL_MODULE = "Module";
        public static readonly string COL_METHOD = "Method";
        public static readonly string COL_SELECTEDPRINTER = "SelectedPrinter";
    }

    /// <summary>
    /// Paths and column names for individual correspondence transaction records.
    /// </summary>
    class CorrTransaction
    {
        public static readonly string xpathSearchCondCorrTransactionId = "search/object/CorrTransaction/@id";
        public static readonly string xpathSearchCondTransactionId = "search/condition/expr/v";
        public static readonly string xpathUpdateCondCorrTransactionId = "update/CorrTransaction/@id";
        /// <summary>
        /// The two update paths end with the same names as COL_CNTLETTERDOCUPDATED and
        /// COL_CNTLETTEREMAILUPDATED.
        /// </summary>
        public static readonly string xpathUpdateCondTransCntLetterDocUpdated = "update/CorrTransaction/CntLetterDocUpdated";
        public static readonly string xpathUpdateCondTransCntLetterEmailUpdated = "update/CorrTransaction/CntLetterEmailUpdated";
        public static readonly string COL_CORRTRANSACTIONID = "CorrTransactionID";
        public static readonly string COL_SORTSEQUENCE = "SortSequence";
        public static readonly string COL_TRANSACTIONID = "TransactionID";
        public static readonly string COL_CONTACTOFFICEID = "ContactOfficeID";
        public static readonly string COL_CONTACTID = "ContactID";
        public static readonly string COL_CONTACTFULLNAME = "ContactFullName";
        public static readonly string COL_CONTACTCODES = "ContactCodes";
        public static readonly string COL_CONTACTVALS = "ContactVals";
        public static readonly string COL_CONTACTEDITOR = "ContactEditor";
        public static readonly string COL_CONTACTREFOFFICEID = "ContactRefOfficeID";
        public static readonly string COL_CONTACTREFID = "ContactRefID";
        public static readonly string COL_CONTACTREFTABLEID = "ContactRefTableID";
        public static readonly string COL_CONTACTMETHOD = "ContactMethod";
        public static readonly string COL_CONTACTDESTINATION = "ContactDestination";
        public static readonly string COL_LETTEROFFICEID = "LetterOfficeID";
        public static readonly string COL_LETTERID = "LetterID";
        public static readonly string COL_LETTER = "Letter";
        /// <summary>
        /// The columns from here use a "CNT" prefix, while the updated counters further down use
        /// "Cnt". Both must be kept exactly as written.
        /// </summary>
        public static readonly string COL_CNTLETTEROPTOUT = "CNTLetterOptOut";
        public static readonly string COL_CNTLETTERHEADEROFFICEID = "CNTLetterHeaderOfficeID";
        public static readonly string COL_CNTLETTERHEADERID = "CNTLetterHeaderID";
        public static readonly string COL_CNTLETTERFOOTEROFFICEID = "CNTLetterFooterOfficeID";
        public static readonly string COL_CNTLETTERFOOTERID = "CNTLetterFooterID";
        public static readonly string COL_CNTLETTERHPF = "CNTLetterHPF";
        public static readonly string COL_CNTLETTERFFP = "CNTLetterFFP";
        public static readonly string COL_CNTLETTERFORMAT = "CNTLetterFormat";
        public static readonly string COL_CNTLETTERTYPE = "CNTLetterType";
        public static readonly string COL_CNTLETTERDOC = "CNTLetterDoc";
        public static readonly string COL_LETTERUSERCODES = "LetterUserCodes";
        public static readonly string COL_LETTERUSERVALUES = "LetterUserValues";
        public static readonly string COL_LETTERNOCODE = "LetterNoCode";
        public static readonly string COL_LETTERTYPE = "LetterType";
        public static readonly string COL_LETTERTITLE = "LetterTitle";
        public static readonly string COL_LETTERKEYWORD = "LetterKeyWord";
        public static readonly string COL_LETTERFORMAT = "LetterFormat";
        public static readonly string COL_LETTERCOMPRESSED = "LetterCompressed";
        public static readonly string COL_LETTERPRINTUSINGWORD = "LetterPrintUsingWord";
        public static readonly string COL_LETTERDOC = "LetterDoc";
        public static readonly string COL_STATUS = "Status";
        public static readonly string COL_CNTLETTERDOCUPDATED = "CntLetterDocUpdated";
        public static readonly string COL_CNTLETTEREMAILUPDATED = "CntLetterEmailUpdated";
        /// <summary>
        /// These match CatalogSearch.EmailCcList and the EmailBccList path there, not the
        /// CorrTransSettings spellings.
        /// </summary>
        public static readonly string COL_EMAILCCLIST = "EmailCcList";
        public static readonly string COL_EMAILBCCLIST = "EmailBccList";
    }

    /// <summary>
    /// Paths into a method request rooted at method/ProcessCorrTransData. That root is different
    /// from the search and update roots used elsewhere.
    /// </summary>
    class Method_ProcessCorrTransData
    {
        public static readonly string xpathTransactionId = "method/ProcessCorrTransData/TransactionID";
        public static readonly string xpathCorrTransactionID = "method/ProcessCorrTransData/CorrTransactionID";
        /// <summary>
        /// This selects the IsCleanupRequired element next to the transaction ids in the same
        /// request.
        /// </summary>
        public static readonly string xpathIsCleanupRequired = "method/ProcessCorrTransData/IsCleanupRequired";
    }

    /// <summary>
    /// Paths for updating a user record.
    /// </summary>
    class APPUSER
    {
        /// <summary>
        /// This has the same text as UserProfileSearch.COL_USER_ID, held as a separate field.
        /// </summary>
        public static readonly string xpathUpdateUserId = "update/User/@id";
        public static readonly string xpathUpdateCorrRunning = "update/User/CorrRunning";
    }

    /// <summary>
    /// Column names and the search path for image records.
    /// </summary>
    class Image
    {
        public static readonly string xpathSearchImageId = "search/object/Image/@id";
        public static readonly string COL_LINK = "Link";
        public static readonly string COL_MIMETYPE = "MimeType";
        /// <summary>
        /// COL_FILEURL and COL_URL both hold "URL", and COL_FILECONTENT and COL_IMAGEDATA both hold
        /// "ImageData". Changing one does not change its twin.
        /// </summary>
        public static readonly string COL_FILEURL = "URL";
        public static readonly string COL_FILECONTENT = "ImageData";
        public static readonly string COL_CONTACTID = "ContactID";
        /// <summary>
        /// The value ends in "Id", unlike LetterContactSearch.COL_LINKOFFICEID, which ends in "ID".
        /// </summary>
        public static readonly string COL_LINKOFFICEID = "LinkOfficeId";
        public static readonly string COL_CATEGORY = "Category";
        public static readonly string COL_DESCRIPTION = "Description";
        public static readonly string COL_KEYWORD = "Keyword";
        public static readonly string COL_LINKTYPE = "LinkType";
        public static readonly string COL_LINKTABLE = "LinkTable";
        public static readonly string COL_CREATEDBY = "CreatedBy";
        public static readonly string COL_IMAGEDATA = "ImageData";
        /// <summary>
        /// A relative path to the refid attribute of an Image element, not a column name.
        /// </summary>
        public static readonly string COL_REFID = "Image/@refid";
        public static readonly string COL_ATTACHMENTS = "Attachments";
        public static readonly string COL_PRIVATE = "Private";
        public static readonly string COL_IMAGESIZE = "ImageSize";
        public static readonly string COL_ISCOMPRESSED = "IsCompressed";
        public static readonly string COL_URL = "URL";
    }

    /// <summary>
    /// Names for a separate image source. Here COL_FILECONTENT is "ImageData" but COL_IMAGEDATA is
    /// "Data", unlike the Image class, where both are "ImageData".
    /// </summary>
    class FidImage
    {
        public static readonly string xpathSearchImageId = "search/object/FidereportsDocuments/@id";
        /// <summary>
        /// The value is "MIMEType" in capitals, while Image.COL_MIMETYPE is "MimeType".
        /// </summary>
        public static readonly string COL_MIMETYPE = "MIMEType";
        public static readonly string COL_FILENAME = "FileName";
        public static readonly string COL_FILECONTENT = "ImageData";
        public static readonly string COL_IMAGEDATA = "Data";
        
        public static readonly string COL_URL = "URL";
    }

    /// <summary>
    /// Attachment search path and the three columns read from its result.
    /// </summary>
    class EzMailAttachmentSearch
    {
        public static readonly string xpathAttachmentId = "search/object/EZMailAttachment/@id";
        public static readonly string COL_NAME = "Name";
        public static readonly string COL_CONTENTTYPE = "ContentType";
        public static readonly string COL_ATTACHMENT = "Attachment";
    }

    /// <summary>
    /// These two field names have no xpath prefix, although both values are paths.
    /// </summary>
    class EZMailSearch
    {
        public static readonly string EzmailId = "search/object/EZMail/@id";
        public static readonly string SearchCondition = "search/condition";
    }

    /// <summary>
    /// Search path and columns for binary data records.
    /// </summary>
    class BinaryData
    {
        public static readonly string xpathSearchBinaryDataId = "search/object/BinaryData/@id";
        public static readonly string COL_BLOBDATA = "BlobData";
        public static readonly string COL_CONTENTTYPE = "ContentType";
        public static readonly string COL_FILENAME = "FileName";
        /// <summary>
        /// The same text as Image.COL_ISCOMPRESSED, held as a separate field.
        /// </summary>
        public static readonly string COL_ISCOMPRESSED = "IsCompressed";
    }

    #endregion SmartOffice Request/Response ids
}
