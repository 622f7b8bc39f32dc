/*
 * Holds the add-in's fixed names and values: ribbon control ids and attribute names, HKCU registry
 * paths and value names, folder and file names, element names of the SmartOffice compose request
 * and mail record, and server configuration node names. All fields are static readonly, so nothing
 * here changes at run time and no call order applies. ePostingOptions gives the posting choices
 * stored for each sent-from option, and EzMail gives the capitalized element names of a mail
 * record.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    /// <summary>
    /// Names, registry locations and ribbon ids of the add-in. The ribbon ids must match the ids
    /// in Resource.RibbonUI and Resource.RibbonMailReadUI.
    /// </summary>
    class Constants
    {
        internal static readonly string APP_NAME = "SmartMail Options";
        internal static readonly int SORC_APPID = 7;
        internal static readonly double OUTLOOK2007 = 12.0D;
        internal static readonly string COMMA = ",";
        internal static readonly string Separator = "|";
        internal static readonly string WINDIR = "WINDIR";
        internal static readonly string DELETED_ITEMS = "Deleted Items";
        internal static readonly string HELP_URL = "https://www.example.com/smartmail/help";

        // Ribbon
        internal static readonly string ATTR_LABEL = "label";
        internal static readonly string ATTR_SCREENTIP = "screentip";
        internal static readonly string TAB_SMARTOFFICE = "TabSmartOffice";
        internal static readonly string TAB_SMARTOFFICECONTACTPLUGIN = "TabSmartOfficeContactPlugin";
        internal static readonly string BTN_POSTEMAILTOPOLICY = "SmartMailPolicyPCMButton";
        internal static readonly string BTN_SETUPWIZARD = "SmartMailSetupWizardButton";
        internal static readonly string SetupWizardSeperator = "SetupWizardSeperator";
        internal static readonly string Separator1 = "Separator1";

        // Registry (HKCU)
        internal static readonly string RegPath_SODI = @"SOFTWARE\Tortaza Inc\SODI";
        /// <summary>
        /// RegPath_SODI above differs from the library's Software\Tortaza Inc\SODI only in letter
        /// case. Registry key names ignore case, so both open the same key.
        /// </summary>
        internal static readonly string RegKey_Launch_SBDXO_With_Office = "Launch_SBDXO_With_Office";
        internal static readonly string RegPath_System = @"SOFTWARE\Tortaza Inc\SmartMail\System";
        internal static readonly string RegKey_OLDefaultEmailAddress = "OLDefaultEmailAddress";
        internal static readonly string RegKey_EmailType = "EmailType";
        /// <summary>
        /// The mixed case of Software here does not make this a different key from the paths
        /// written with SOFTWARE.
        /// </summary>
        internal static readonly string RegPath_SOASetupUrl = @"Software\Tortaza Inc\ApplicationUrls";
        internal static readonly string RegKey_SOASetupUrl = "soa_setup_url";

        // Folders and files
        internal static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        /// <summary>
        /// These are relative paths, each nested in the one before: DIR_TEMP_NAME lies under
        /// DIR_PROFILE_NAME, which lies under DIR_ROOT_NAME. They must be combined with a base
        /// folder, and renaming the root means changing all three strings.
        /// </summary>
        internal static readonly string DIR_PROFILE_NAME = @"Tortaza Inc\SmartPost";
        internal static readonly string DIR_TEMP_NAME = @"Tortaza Inc\SmartPost\TempFolder";
        internal static readonly string DIR_ATTACHMENT = "OutlookAttachments";
        /// <summary>
        /// This name is relative and has no root prefix, unlike the two paths above it.
        /// </summary>
        internal static readonly string DIR_LOG_NAME = @"Logs\SmartMailOL";
        internal static readonly string LOG_FILE_NAME = "SmartMailOLPlugin.log";
        /// <summary>
        /// PARAM_FILE_NAME and MSG_FILE_NAME carry no extension.
        /// </summary>
        internal static readonly string PARAM_FILE_NAME = "SmartPostParam";
        internal static readonly string MSG_FILE_NAME = "SmartMail";
        internal static readonly string MAPPINGS_FILE_NAME = "AddressMappings.xml";
        internal static readonly string ZIP_LOGFILE_NAME = "SmartPost.zip";

        // Compose request of SmartOffice (export file)
        internal static readonly string TAG_MAIL = "mail";
        /// <summary>
        /// These lower-case names belong to the compose request and differ from EzMail's
        /// capitalized names for the same fields, such as to against To. Element lookups are
        /// case-sensitive, so the two sets cannot be swapped.
        /// </summary>
        internal static readonly string TAG_COMPOSETYPE = "composetype";
        internal static readonly string TAG_MAILDATA = "maildata";
        internal static readonly string TAG_TO = "to";
        internal static readonly string TAG_CC = "cc";
        internal static readonly string TAG_BCC = "bcc";
        internal static readonly string TAG_SUBJECT = "subject";
        internal static readonly string TAG_ATTACHMENTS = "attachments";
        internal static readonly string TAG_ENABLE_MAILCHAIN = "mailchain";
        internal static readonly string TAG_CONTEXT = "context";

        // Mail record
        internal static readonly string USERPROP_FROMSO = "PostedFromSmartOffice";
        internal static readonly string USERPROP_CONTEXTID = "ContextId";
        internal static readonly string TAG_MSG_PATH = "Message_File_Path";

        // Server configuration
        internal static readonly string CONFIG_NODE_SMARTMAIL = "smartmail";
        internal static readonly string CONFIG_NODE_MULTIPLE_MAIL_SIZE = "multiple_emails";
        internal static readonly string CONFIG_NODE_DISABLE_ADD_EMAIL = "DisableAddEmailToSOContact";
        /// <summary>
        /// This is the boolean default paired with CONFIG_NODE_DISABLE_ADD_EMAIL, whose text equals
        /// Setting.key_DisableAddEmailToSOContact.
        /// </summary>
        internal static readonly bool DefVal_DisableAddEmailToSOContact = false;
    }

    /// <summary>
    /// Posting option for sent mails, stored under SENT_FROM_OUTLOOK / SENT_FROM_SMARTOFFICE; each
    /// is one bit, as the option page stores it.
    /// </summary>
    enum ePostingOptions
    {
        /// <summary>
        /// Each value is one bit and matches PostOption's Prompt, Auto and Manual, so a stored
        /// option can be tested with a bitwise AND. For example, a stored 4 gives 4 &amp; 1 = 0,
        /// meaning not PROMPT, and 4 &amp; 4 = 4, meaning NOPOSTING.
        /// </summary>
        PROMPT = 1,
        NOPROMPT = 2,
        NOPOSTING = 4
    }

    /// <summary>
    /// Element names of a SmartOffice mail record (the compose request's maildata).
    /// </summary>
    class EzMail
    {
        /// <summary>
        /// These are matched case-sensitively as element names of the maildata record.
        /// </summary>
        public static readonly string UniqueID = "UniqueID";
        public static readonly string From = "From";
        public static readonly string To = "To";
        public static readonly string Cc = "Cc";
        public static readonly string Bcc = "Bcc";
        public static readonly string Subject = "Subject";
        public static readonly string Body = "Body";
        public static readonly string MessageID = "MessageID";
        public static readonly string MailType = "MailType";
        public static readonly string EZMailAttachments = "EZMailAttachments";
    }
}
