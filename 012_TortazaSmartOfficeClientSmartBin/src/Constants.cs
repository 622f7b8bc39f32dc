/*
 * Holds the fixed names and codes the add-in shares: attribute and button key names, registry path
 * and value names, settings file name, string method codes and numbered letter types. Every member
 * is static, and all but Password are readonly.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    class Constants
    {
        public Constants() { }
        /// <summary>
        /// Passed to the SorcHelper constructor in ResourceHelper.GetString; that helper is created
        /// once and reused, so changing this value only affects lookups made by a newly started
        /// process.
        /// </summary>
        internal static readonly int SORC_APPID = 11;
        public static readonly string ZENRELIX_HOME = "https://www.portal.example/login.shtml";
        public static readonly double WORD2007 = 12;
        public static readonly string COMMA = ",";
        public static readonly string SETTINGS_FILE_NAME = "SmartBinderWordPlugin.dat";

        public static readonly string BARNAME = "SmartOffice";
        public static readonly string ACTIVEEXPLORER = "ActiveExplorer";
        public static readonly string COMMANDBARS = "CommandBars";
        /// <summary>
        /// Read from Environment.NewLine when the type is initialised, so it holds the platform's
        /// line break sequence ("\r\n" on Windows) rather than a fixed literal.
        /// </summary>
        public static readonly string NEW_LINE = System.Environment.NewLine;
        public static readonly string TAB = "\t";

        /// <summary>
        /// A relative subkey path with escaped backslashes and no hive prefix, so whoever opens it
        /// has to choose the root key.
        /// </summary>
        internal static readonly string RegPath_SODI = "Software\\Tortaza Inc\\SODI";
        public static readonly string REGKEY_DESCRIPTION = "SmartLink for Correspondence";
        public static readonly string REGKEY_FRIENDLYNAME = "SmartOffice Correspondence Add-in for Word";
        internal static readonly string RegKey_Launch_SBDXO_With_Office = "Launch_SBDXO_With_Office";
        internal static readonly string RegKey_Enable_SmartReportPro = "Enable_SmartReportPro";
        public static readonly string ATTR_EMAILSUBJECT = "EmailSubject";
        public static readonly string ATTR_SIINFO = "SIInfo";

        /// <summary>
        /// These attribute key names are matched by exact text wherever they are compared
        /// case-sensitively. ATTR_LABEL and ATTR_SCREENTIP are lowercase while the rest are Pascal
        /// case, so keep the casing as written.
        /// </summary>
        public static readonly string ATTR_LETTERID = "LetterId";
        public static readonly string ATTR_CONTACTID = "ContactId";
        public static readonly string ATTR_POLICYID = "PolicyId";
        public static readonly string ATTR_TEMPLATEID = "TemplateId";
        public static readonly string ATTR_TITLE = "Title";
        public static readonly string ATTR_TYPE = "Type";
        public static readonly string ATTR_MODULEID = "ModuleId";
        public static readonly string ATTR_SSID = "SSId";
        public static readonly string ATTR_FILEPATH = "FilePath";
        public static readonly string ATTR_CSMERGECODES = "CSMergeCodes";
        public static readonly string ATTR_LABELSCOUNT = "LabelsCount";

        public static readonly string ATTR_OPEN_NEW_DOC = "OpenNewDocument";
        public static readonly string ATTR_DONOT_UPDATE = "DoNotUpdate";
        public static readonly string ATTR_PRIVATE = "Private";
        public static readonly string ATTR_INVOKE_FROMSO = "InvokeFromSO";
        public static readonly string ATTR_MERGECODE = "MergeCode";
        public static readonly string ATTR_MERGECODEVALUE = "MergeCodeValue";
        public static readonly string ATTR_MERGECODEERROR = "Error";
        public static readonly string ATTR_READONLY = "ReadOnly";
        public static readonly string ATTR_LINKID = "LinkID";
        public static readonly string ATTR_LINKTABLE = "LinkTable";
        public static readonly string ATTR_LABEL = "label";
        public static readonly string ATTR_SCREENTIP = "screentip";

        public static readonly string MERGE_CODE_COUNT = "MergeCodeCount";
        public static readonly string FileLocation = "FileLocation";

        public static readonly string BTN_UNDO = "UndoMergeCodes";
        public static readonly string BTN_PRINT_SAVE = "PrintSave";
        public static readonly string BTN_EMAIL_SAVE = "EmailSave";

        public static readonly string ATTR_CALLING_BUTTON = "CallingButton";
        public static readonly string ATTR_NEWTEMPLATE ="NewTemplate"; 

        /// <summary>
        /// ATTR_METHOD names the attribute that carries one of the METHOD_ codes below.
        /// </summary>
        public static readonly string ATTR_METHOD = "Method";
        /// <summary>
        /// The method codes are strings, not numbers, so compare them as strings. They also skip
        /// values (0, 2, then 11 to 14), so no code can be derived from another by arithmetic or by
        /// ordering.
        /// </summary>
        public static readonly string METHOD_PRINT = "0";
        public static readonly string METHOD_EMAIL = "2";
        public static readonly string METHOD_REPRINT = "11";
        public static readonly string METHOD_RESEND = "12";
        public static readonly string METHOD_DRAFT = "13";
        public static readonly string METHOD_UNSENT = "14";

        /// <summary>
        /// The explicit values leave gaps: there is no 7, and TYPE_REPORTLETTER is 100. Casting a
        /// stored integer such as 7 still compiles but gives an unnamed value, so code reading type
        /// numbers cannot assume a named member comes back.
        /// </summary>
        public enum eLetterType
        {
            TYPE_LETTER = 1, TYPE_FORMLETTER = 2, TYPE_ENVELOPE = 3, TYPE_LABEL = 4,
            TYPE_TEMPLATE = 5, TYPE_HEADERFOOTER = 6, TYPE_SIGNATURE = 8, TYPE_REPORTLETTER = 100
        }
        /// <summary>
        /// This is the only static field here without readonly, so any code can reassign it at run
        /// time and every later reader sees the new value.
        /// </summary>
        public static string Password = "YOUR_DOCUMENT_PASSWORD";

        public static readonly string GRP_REPORT_TEMPLATE = "SmartOfficeReportTemplate";
    }   
}
