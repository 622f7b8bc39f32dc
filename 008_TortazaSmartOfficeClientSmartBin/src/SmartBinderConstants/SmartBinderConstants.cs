/*
 * Gathers shared constants that hold no state: XPath expressions and column names for contact,
 * web-address and office search results, configuration tag names, interface colours, and enums for
 * button, return, viewer, mail-merge, table, letter and exception codes. The search classes pair
 * one XPath that selects record ids with the column names read from each record.
 */
using System;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    internal class ContactSearch
    {
        /// <summary>
        /// A relative path that starts at a search element and picks each Contact's id attribute.
        /// The WebaddressSearch version starts one step lower, at object, so the two expect
        /// different context nodes.
        /// </summary>
        public static readonly string xpathContactId = "search/object/Contact/@id";
        public static readonly string COL_NAME = "Name";
        public static readonly string COL_LASTNAME = "LastName";
        public static readonly string COL_FIRSTNAME = "FirstName";
        public static readonly string COL_GREETING = "Greeting";
        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_TYPE = "Type";
        public static readonly string SearchExpr = "search/condition";
    }
    internal class WebaddressSearch
    {
        public static readonly string xpathContactId = "object/Contact/@id";
        public static readonly string COL_PREFFEREDWEBADDRES = "Address";
        public static readonly string COL_FIRSTNAME = "FirstName";
        public static readonly string COL_MIDDLENAME = "MiddleName";
        public static readonly string COL_LASTNAME = "LastName";
    }
    internal class OfficeSearch
    {
        public static readonly string xpathOfficeId = "search/object/Office/@id";
        public static readonly string COL_OFFICENAME = "OfficeName";
        public static readonly string COL_SECWORMCOMP = "SecWormCompliance";
    }
    public enum ExceptionType
    {
        NULLVALUE=0,
        FILENOTACCESSIBLE=1,
        UNKNOWNFILEFORMAT=2,
        PARSINGERROR=3
    }
    internal class SmartBinderColor
    {
        public static Color Blue = Color.Blue;
        public static Color RecordHighlight = System.Drawing.SystemColors.GradientInactiveCaption;
        public static Color SystemHotTrack = System.Drawing.SystemColors.HotTrack;
        /// <summary>
        /// Despite its name, this takes the menu bar system colour, not SystemColors.Window.
        /// </summary>
        public static Color SystemWindow = System.Drawing.SystemColors.MenuBar;
        public static Color SystemWindowText = System.Drawing.SystemColors.WindowText;
        public static Color SystemGrayText = System.Drawing.SystemColors.GrayText;
        /// <summary>
        /// Despite its name, this is opaque Magenta, not Color.Transparent.
        /// </summary>
        public static Color Transparent = Color.Magenta;
        /// <summary>
        /// FromHtml parses the hex string once, when the class is first initialized.
        /// </summary>
        public static Color LightSkyBlue = System.Drawing.ColorTranslator.FromHtml("#d2dfff");
    }
    public enum eButtonType
    {
        SAVE=0,
        SAVEAS=1,
        SAVEANDCLOSE=2,
        PRINTANDSAVE=3,
        EMAILANDSAVE=4
    }
    public enum eReturnType
    {
        PREVIEWNEXT=0,
        SENDANDPRINT=1,
        CANCEL=2
    }
    internal class SOConfigTags
    {
        public static readonly string RETURN = "return";
        public static readonly string SMARTBINDER = "smartbinder";
        public static readonly string DOC_VIEWER_MSWORD = "MSWord";
        public static readonly string MAKEPRIVATE = "makeprivate";
        public static readonly string NEWSCHEMA = "newschema";
        public static readonly string SOLICITATION = "compliance-approval";
        public static readonly string HideMarketing = "hidemarketing_servicing";
        public static readonly string Hipaa = "HIPAA";
        public static readonly string HIDEPRIVATE = "hideprivate";
        public static readonly string SMARTOFFICEVERSION = "smartofficeversion";
        public static readonly string SOCONFIG_VERSIONINFO = "soconfig.versioninfo";
        public static readonly string SOCONFIG_HIPAA = "soconfig.HIPAA";

    }
    /// <summary>
    /// Numbering starts at 1, so default(eDocumentViewer), which is 0, matches no named member.
    /// </summary>
    internal enum eDocumentViewer
    {
        MicrosoftWord=1,
        SmartWordTX=2
    }
    // Mail merge document type
    internal enum eMailMergeDocType
    {
        /// <summary>
        /// -1 marks an ordinary document. The values 0 through 5 name the merge kinds.
        /// </summary>
        NOTAMERGEDOCUMENT = -1,
        FORMLETTERS = 0,
        MAILINGLABELS = 1,
        ENVELOPES = 2,
        DIRECTORY = 3,
        /// <summary>
        /// CATALOG shares 3 with DIRECTORY. ToString on 3 may therefore return either name, and
        /// code that switches on the value can't tell them apart.
        /// </summary>
        CATALOG = eMailMergeDocType.DIRECTORY,
        EMAIL = 4,
        FAX = 5
    }
    internal class CatalogSearch
    {
        public static readonly string CatalogLetterContact = "LetterContact";
        public static readonly string CatalogLetter = "Letter";
        public static readonly string CatalogLetterSystem = "LetterSystem";
    }
    /// <summary>
    /// The values are explicit and non-contiguous. Casting any other int still compiles and gives
    /// an unnamed value, and 0 is not a member.
    /// </summary>
    internal enum eSOTableIds
    {
        CONTACT_TABLE = 1,
        HOLDING_TABLE = 23,
        ACCMASTER_TABLE=40,
        OPPORTUNITY_TABLE = 303
    }
    public enum eLetterType
    {
        LETTER = 1,
        FORM_LETTER = 2,
        ENVELOP = 3,
        LABEL = 4,
        TEMPLATE = 5,
        HEADER_FOOTER = 6,
        /// <summary>
        /// Code 7 has no name in this first block. Text supplies it at the end, and REPORT jumps to
        /// 100.
        /// </summary>
        SIGNATURE = 8,
        REPORT = 100,
        // The names ClientOpener uses for the same codes.
        Contact = LETTER,
        /// <summary>
        /// Letter aliases FORM_LETTER (2), not LETTER (1), which is aliased by Contact. So ToString
        /// on 2 may print either Letter or FORM_LETTER.
        /// </summary>
        Letter = FORM_LETTER,
        Envelope = ENVELOP,
        Label = LABEL,
        Template = TEMPLATE,
        Header_Footer = HEADER_FOOTER,
        // The text (SMS) template: 012's DocumentHelper saves it as no merge document.
        Text = 7
    }
}
