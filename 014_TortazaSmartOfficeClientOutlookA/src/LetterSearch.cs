/*
 * Shared string constants for letter search: one XPath selecting the id attribute of Letter under
 * search/object, one selecting search/condition, six DataTable column names and one table name.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class LetterSearch
    {
        public static readonly string xpathLetterId = "search/object/Letter/@id";
        public static readonly string xpathSearchCondition = "search/condition";
        //DataTable Column Names
        public static readonly string COL_KEYWORD = "Keyword";
        public static readonly string COL_ORIGINALID = "OriginalID";
        public static readonly string COL_PRIVATE = "Private";
        public static readonly string COL_PURPOSE = "Purpose";
        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_TYPE = "Type";

        //Table Names
        public static readonly string TBL_NAME_LETTERSYSTEM = "LetterSystem";
    }
}
