/*
 * Names for Letter searches: XPaths to the searched letter's id attribute and to the search
 * condition element, the column names of letter result rows, and one table name. Column names are
 * exact, case-sensitive strings such as CreatedOn and TypeText.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterSearch
    {
        public LetterSearch() { }

        /// <summary>
        /// Same text as LetterSystemSearch.xpathLetterId, though the two are separate fields.
        /// </summary>
        public static readonly string xpathLetterId = "search/object/Letter/@id";
        /// <summary>
        /// Selects the condition element itself, with no child step below it.
        /// </summary>
        public static readonly string xpathSearchCondition = "search/condition";
        public static readonly string COL_CATEGORY = "Category";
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
        public static readonly string COL_NODELETE="NoDelete";
        public static readonly string COL_EMAILSUBJECT="EmailSubject";
        public static readonly string COL_EXPIRESON="ExpiresOn";
        public static readonly string COL_HIPAA_PROTECTED="HIPAA_Protected";
        public static readonly string COL_PURPOSETEXT="PurposeText";
        /// <summary>
        /// The field is named COL_SOLOCITATION while its value is Solicitation, the same text as
        /// the element in LetterInsert.xpathSolicitation.
        /// </summary>
        public static readonly string COL_SOLOCITATION="Solicitation";
        /// <summary>
        /// A table name rather than a column, matching the LetterSystem element used in the insert
        /// and update paths.
        /// </summary>
        public static readonly string TBL_NAME_LETTERSYSTEM = "LetterSystem";
    }
}
