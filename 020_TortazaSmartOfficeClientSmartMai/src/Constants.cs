/*
 * Holds the fixed strings and a few defaults used across the mail plugin: XML element names and
 * literal tags, folder and registry paths, file names, configuration node names, option keys and
 * XPath queries. Every member is a static readonly field, so nothing needs to be set up before
 * use. Unlike const values, these are read at run time rather than copied into calling code. The
 * classes have no access modifier and are therefore internal, so their public fields are visible
 * only inside this assembly.
 */
using System;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    class Constants
    {
        internal static readonly string APP_NAME = "SmartMail Options";
        internal static readonly int SORC_APPID = 8; // Hard-coded value for Notes
        public static readonly string MAILPLUGIN_LN_CLSID = "55B82066-9255-4f0e-BF13-46D851C8F261";
        public static readonly string TAG_MAIL = "mail";
        public static readonly string TAG_COMPOSETYPE = "composetype";
        public static readonly string TAG_MAILDATA = "maildata";
        public static readonly string TAG_TO = "to";
        public static readonly string TAG_BCC = "bcc";
        public static readonly string TAG_CC = "cc";
        public static readonly string TAG_SUBJECT = "subject";
        public static readonly string TAG_ATTACHMENTS = "attachments";
        public static readonly string TAG_ENABLE_MAILCHAIN = "mailchain";
        public static readonly string Separator = "|";
        /// <summary>
        /// These folder names are relative, with no drive or leading backslash, so they must be
        /// combined with a base directory. DIR_TEMP_NAME repeats DIR_PROFILE_NAME and adds
        /// TempFolder, so the two must be changed together to keep the temp folder inside the
        /// profile folder.
        /// </summary>
        public static readonly string DIR_PROFILE_NAME = @"Tortaza Inc\SmartPost";
        public static readonly string DIR_ATTACHMENT = @"NotesAttachments";
        public static readonly string DIR_TEMP_NAME = @"Tortaza Inc\SmartPost\TempFolder";
        public static readonly string DIR_LOG_NAME = @"Logs\SmartMailLN";
        /// <summary>
        /// Relative registry paths that must be opened under a hive. The content-type path is the
        /// standard Windows key under which each MIME type can list its file extension.
        /// RegPath_SODI starts with SOFTWARE, so it names a key below a hive root.
        /// </summary>
        public static readonly string RegPath_MIME_ContentType = @"MIME\Database\Content Type";
        public static readonly string RegKey_SOVersion = @"SOVersion";
        public static readonly string RegPath_SODI = @"SOFTWARE\Tortaza Inc\SODI";
        public static readonly string ExportFilename = "SmartPostExport.xml";
        public static readonly string PARAM_FILE_NAME = "SmartPostParam";
        public static readonly string ZIP_LOGFILE_NAME = "SmartPost.zip";

        /// <summary>
        /// Opening and closing tags come in pairs. Mail, subject, maildata and attachments use the
        /// same names as the TAG_ constants above, so a rename should be made in both places. Post
        /// and clsid have no TAG_ counterpart.
        /// </summary>
        public static readonly string NODE_MAIL = @"<mail>";
        public static readonly string NODE_MAIL_END = @"</mail>";
        public static readonly string NODE_POST = @"<post>";
        public static readonly string NODE_POST_END = @"</post>";
        public static readonly string NODE_CLSID = @"<clsid>";
        public static readonly string NODE_CLSID_END = @"</clsid>";
        public static readonly string NODE_SUBJECT = @"<subject>";
        public static readonly string NODE_SUBJECT_END = @"</subject>";
        public static readonly string NODE_MAILDATA = @"<maildata>";
        public static readonly string NODE_MAILDATA_END = @"</maildata>";
        public static readonly string NODE_ATTACHMENTS = @"<attachments>";
        public static readonly string NODE_ATTACHMENTS_END = @"</attachments>";

        public static readonly string CONFIG_NODE_SMARTMAIL = "smartmail";
        public static readonly string CONFIG_NODE_MULTIPLE_MAIL_SIZE = "multiple_emails";
        /// <summary>
        /// This holds the same string as DefaultPostingOptions.DisableAddEmailToSOContact, and
        /// DefVal_DisableAddEmailToSOContact below gives false as its default.
        /// </summary>
        public static readonly string CONFIG_NODE_DISABLE_ADD_EMAIL = "DisableAddEmailToSOContact";
        
        public static readonly string NODE_SMARTOFFICEVERSION = "smartofficeversion";
        public static readonly string NODE_SOCONFIG_VERSIONINFO = "soconfig.versioninfo";
        public static readonly bool DefVal_DisableAddEmailToSOContact = false;
    }

    class DefaultPostingOptions
    {
        /// <summary>
        /// To, Cc, Bcc and From repeat the values in EzMail but are separate fields, so changing
        /// one class leaves the other as it is.
        /// </summary>
        public static readonly string To = "To";
        public static readonly string Cc = "Cc";
        public static readonly string Bcc = "Bcc";
        public static readonly string From = "From";
        public static readonly string SentFromLN = "SentFromLN";
        public static readonly string SentFromSO = "SentFromSO";
        public static readonly string TagContacts = "TagContacts";
        public static readonly string ConfirmationMsg = "ConfirmationMsg";
        public static readonly string RefreshChoiceMap = "RefreshChoiceMap";
        public static readonly string AddEmailToSOContact = "AddEmailToSOContact";
        public static readonly string DisableAddEmailToSOContact = "DisableAddEmailToSOContact";
    }

    class EzMail
    {
        public static readonly string UniqueID = "UniqueID";
        public static readonly string From = "From";
        public static readonly string To = "To";
        public static readonly string Cc = "Cc";
        public static readonly string Bcc = "Bcc";
        public static readonly string Subject = "Subject";
        public static readonly string Body = "Body";
        public static readonly string NumAttach = "NumAttach";
        public static readonly string MessageID = "MessageID";
        public static readonly string EZMailAttachments = "EZMailAttachments";
    }

    class SmartPostParamTags
    {
        /// <summary>
        /// Relative XPath expressions, each selecting a child of a root element named smartpost.
        /// They match only when evaluated from the document node of a document with that root.
        /// </summary>
        public static readonly string XPATH_APPNAME = "smartpost/appname";
        public static readonly string XPATH_UI_OPTION = "smartpost/ui_option";
        public static readonly string XPATH_CONTEXT_SEARCH_OPTION = "smartpost/context_search_option";
        public static readonly string XPATH_SHOW_UI = "smartpost/show_ui";
        public static readonly string XPATH_POSTMAIL_TO_POLICY = "smartpost/postmail_to_policy";
        public static readonly string XPATH_MAIL_DETAIL = "smartpost/mail_detail";
        public static readonly string XPATH_POST_MULTIPLE_MAILITEMS = "smartpost/post_multiple_mailitems";
    }
}
