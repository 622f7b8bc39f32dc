/*
 * Holds the shared fixed values of the SmartBinder client: application identity for activity
 * logging, folder and file names, registry paths and value names, tag and attribute names, literal
 * XML tag text for mail requests, timing values, method codes and two enums of record codes. All
 * fields are static, so callers read them through the class name and need no instance. Most are
 * static readonly rather than const, so they are set when the type initializes and callers read
 * the current value at run time instead of a copy compiled into their own assembly. A few fields
 * lack readonly and can be reassigned by any code that can see them.
 */
using System.Collections.Generic;


namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
  /// <summary>
  /// Declared without an access modifier, so as a top-level class it is internal and visible only
  /// inside this assembly.
  /// </summary>
  class Constants
  {
    /// <summary>
    /// A public constructor exists, but every field is static, so an instance carries no state of
    /// its own.
    /// </summary>
    public Constants()
    {
    }

        /// <summary>
        /// Define Application name for activity logging
        /// </summary>
        internal static readonly string APP_NAME = "SmartLink for Word";
        /// <summary>
        /// Starts empty and is shared for the life of the process, since it is static and not
        /// readonly. Dictionary.Add throws ArgumentException for a key already present, while
        /// indexer assignment replaces that key's value. String keys compare case-sensitively by
        /// default.
        /// </summary>
        internal static Dictionary<string, ExceptionType> UnprocessContacts = new Dictionary<string, ExceptionType>();
        /// <summary>
        /// Define Application Id for activity logging
        /// </summary>
        internal static readonly int SORC_APPID = 10;

        /// <summary>
        /// Stored as a double, so it compares with a fractional version number such as 12.0 or 14.0
        /// without a cast.
        /// </summary>
        public static readonly double WORD2007 = 12;
        public static readonly int MARGIN_OFFSET = 3; //default offset value
        public static readonly string SETTINGS_FILE_NAME = "SmartBinder.dat";
        /// <summary>
        /// Read from Environment.NewLine at type initialization, so it is carriage return plus line
        /// feed on Windows and line feed alone on Unix-like systems.
        /// </summary>
        public static readonly string NEW_LINE = System.Environment.NewLine;

        public static readonly string TAB = "\t";
        public static readonly string QUOTE = "\"";
        public static readonly string WATERMARK_TEXT_READONLY = "Read Only";
        /// <summary>
        /// ProgId strings are the names COM uses to find a registered class, for example through
        /// Type.GetTypeFromProgID.
        /// </summary>
        public static readonly string SMARTBINDER_OL_PLUGIN_PROGID = "SmartOffice.SmartBinderOLPlugin.Connect";
        public static readonly string OUTLOOK_PROGID = "Outlook.Application";

        /// <summary>
        /// Bare folder names with no separators, so Path.Combine or similar joining has to supply
        /// them.
        /// </summary>
        public static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        public static readonly string DIR_LOG_NAME = "SmartBinder";
        public static readonly string DIR_TEMP_NAME = "TempFolder";
        public static readonly string DIR_DOWNLOAD_NAME = "Download";
        public static readonly string DIR_UPLOAD_NAME = "Upload";
        public static readonly string DIR_EXPORT_NAME = "ExportFile";
        public static readonly string DIR_CACHE_NAME = "cache";
        
        /// <summary>
        /// Several tag names hold the same text as an ATTR_ field below; for example, tagLetterId
        /// and ATTR_LETTERID are both LetterId. They are separate fields, so editing one leaves the
        /// other unchanged.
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
        public static readonly string tagAppCode = "AppCode";

        public static readonly string tagTo = "To";
        public static readonly string tagCc = "Cc";
        public static readonly string tagBcc = "Bcc";
        public static readonly string tagSubject = "Subject";
        public static readonly string tagBody = "Body";

        public static readonly string ATTR_EMAILSUBJECT = "EmailSubject";
        public static readonly string ATTR_SIINFO = "SIInfo";
        public static readonly string ATTR_LETTERID = "LetterId";
        public static readonly string ATTR_CONTACTID = "ContactId";
        public static readonly string ATTR_POLICYID = "PolicyId";
        public static readonly string ATTR_TEMPLATEID = "TemplateId";
        public static readonly string ATTR_MODULEID = "ModuleId";
        public static readonly string ATTR_SSID = "SSId";
        public static readonly string ATTR_TITLE = "Title";
        public static readonly string ATTR_TYPE = "Type";
        public static readonly string ATTR_FILEPATH = "FilePath";
        public static readonly string ATTR_CSMERGECODES = "CSMergeCodes";
        public static readonly string ATTR_LABELSCOUNT = "LabelsCount";
        public static readonly string ATTR_OPEN_NEW_DOC = "OpenNewDocument";
        public static readonly string ATTR_DONOT_UPDATE = "DoNotUpdate";
        public static readonly string ATTR_READONLY = "ReadOnly";
        public static readonly string ATTR_LINKID = "LinkID";
        public static readonly string ATTR_LINKTABLE = "LinkTable";
        public static readonly string ATTR_PRIVATE = "Private";
        public static readonly string ATTR_MODIFIEDON = "ModifiedOn";
        public static readonly string ATTR_CALLING_BUTTON = "CallingButton";
        public static readonly string ATTR_METHOD = "Method";

        /// <summary>
        /// Lowercase names whose values match them; _status keeps its leading underscore in the
        /// value as well.
        /// </summary>
        public static readonly string error = "error";
        public static readonly string code = "code";
        public static readonly string _status = "_status";

        public static string Password = "<document-password>";

        /// <summary>
        /// Not readonly, so any code that can see the class can reassign these two at run time.
        /// </summary>
        public static string USERINPUT = "UserInput";
        public static string USERINPUTPROMPT = "UserInputPrompt";

        /// <summary>
        /// Begins and ends with a backslash, so plain concatenation between a base folder and a
        /// file name yields a path with no missing separator. It is also not readonly.
        /// </summary>
        public static string PRINTJOBS_DIR = @"\PrintJobs\";
        public static readonly string RegKey_PrintingStatus = "PrintingStatus";
        public static readonly string RegKey_LNPassword = "LNPWD";
        public static readonly string RegKey_RtfFiles = "RtfFiles";
        public static readonly string RegPath_SmartOffice_Binder = @"SOFTWARE\Tortaza Inc\SmartOffice Binder";
        /// <summary>
        /// {0} is a composite-format placeholder, so the string is only a complete key path after
        /// string.Format fills that segment. For example,
        /// string.Format(RegPath_Word_Security_FileBlock, "A") gives
        /// SOFTWARE\Microsoft\Office\A\Word\Security\FileBlock.
        /// </summary>
        public static readonly string RegPath_Word_Security_FileBlock = @"SOFTWARE\Microsoft\Office\{0}\Word\Security\FileBlock";
        /// <summary>
        /// Starts with Software rather than SOFTWARE; Windows registry key names are
        /// case-insensitive, so this alone does not point at a different key.
        /// </summary>
        internal static readonly string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        internal static readonly string RegKey_Enable_SmartReportPro = "Enable_SmartReportPro";

        public static readonly string ORD_DATE_SPECIFIER = "odd";
        /// <summary>
        /// A 2-by-2 array in which each row pairs a name with a date format. Both formats contain
        /// the text of ORD_DATE_SPECIFIER, and ORD_DATE_MERGECODES[0, 1] is "MMMM odd".
        /// </summary>
        public static readonly string[,] ORD_DATE_MERGECODES = { { "BirthDay", "MMMM odd" }, { "SBirthDay", "MMMM odd" } };

        public static readonly int SLEEP_TIME = 3000;
        /// <summary>
        /// The name carries the value, so changing 500 here would leave the name stating the old
        /// number.
        /// </summary>
        public static readonly int SLEEP_TIME_500 = 500;
        public static readonly int DELAY_TIME = 15000;

        public static readonly string ExportFileName = "Export.xml";

        /// <summary>
        /// Full tag text with angle brackets, in open and close pairs: NODE_TO + "x" + NODE_TO_END
        /// gives &lt;to&gt;x&lt;/to&gt;.
        /// </summary>
        public static readonly string NODE_ATTACH = "<attach>";
        public static readonly string NODE_ATTACH_END = "</attach>";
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
        /// The codes are strings, not numbers, so matching is textual: "11" equals METHOD_REPRINT
        /// but "011" does not. The values skip 1 and 3 through 10.
        /// </summary>
        public static readonly string METHOD_PRINT = "0";
        public static readonly string METHOD_EMAIL = "2";
        public static readonly string METHOD_REPRINT = "11";
        public static readonly string METHOD_RESEND = "12";

        /// <summary>
        /// Letter type codes of the letter records (the same numbers as eLetterType).
        /// </summary>
        public enum LetterTypes
        {
            /// <summary>
            /// The values are not contiguous. Casting an int such as 2 to LetterTypes still
            /// succeeds but yields a value equal to no member, and Enum.IsDefined returns false for
            /// it.
            /// </summary>
            LETTER = 1,
            LABLES = 4,
            HEADERFOOTER = 6,
            SIGNATURE = 8,
            REPORT = 100
        }

        /// <summary>
        /// Link table codes sent with a letter-contact record (the SmartOffice table ids).
        /// </summary>
        public enum LinkTables
        {
            /// <summary>
            /// As with LetterTypes, only 1, 40, 41 and 303 name members; any other int casts
            /// without error but matches none.
            /// </summary>
            ClientId = 1,
            OfficeId = 40,
            QuotesId = 41,
            CompanyID = 303
        }
    }
}
