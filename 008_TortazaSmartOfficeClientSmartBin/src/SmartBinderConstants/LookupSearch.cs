/*
 * XPath to a lookup's id attribute plus two lowercase column names, distinct from the capitalized
 * Keyword used elsewhere.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LookupSearch
    {
        public LookupSearch() { }

        public static readonly string xpathLookupId = "get/lookup/@id";
        public static readonly string COL_INDEX = "index";
        public static readonly string COL_KEYWORD = "keyword";
    }
}
