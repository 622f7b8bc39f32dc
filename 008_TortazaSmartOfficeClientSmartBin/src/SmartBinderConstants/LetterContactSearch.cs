/*
 * Names for a LetterContact search: one XPath to the id attribute of the searched object, plus
 * plain column names that are not paths.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterContactSearch
    {
        public LetterContactSearch() { }

        public static readonly string xpathSearchCondLetterContactId = "search/object/LetterContact/@id";

        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_KEYWORD = "Keyword";
        public static readonly string COL_COMPRESSED = "Compressed";
        public static readonly string COL_CONTACTID = "ContactID";
        public static readonly string COL_DATA = "Data";
        public static readonly string COL_LINKTABLE = "LinkTable";
        public static readonly string COL_LINKID = "LinkID";
        public static readonly string COL_LINKOFFICEID = "LinkOfficeID";
        public static readonly string COL_LINKFORMLETTERID = "LinkFormletterID";
        /// <summary>
        /// LinkHeaderID and LinkFooterID appear only here, not among the LetterContact insert
        /// paths.
        /// </summary>
        public static readonly string COL_LINKHEADERID = "LinkHeaderID";
        public static readonly string COL_LINKFOOTERID = "LinkFooterID";
        public static readonly string COL_PRIVATE = "Private";
        public static readonly string COL_MARKFINAL = "MarkFinal";
    }
}
