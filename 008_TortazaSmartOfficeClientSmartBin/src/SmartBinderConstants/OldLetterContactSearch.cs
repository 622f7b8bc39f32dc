/*
 * Names for the older LetterContact search. xpathSearchCondLetterId selects every v element under
 * search/condition/expr, and a single-node select returns only the first. It holds the same text
 * as PolicySearch.xpathSearchCondContactId.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class OldLetterContactSearch
    {
        public OldLetterContactSearch() { }

        public static readonly string xpathSearchCondLetterContactId = "search/object/LetterContact/@id";
        public static readonly string xpathSearchCondLetterId = "search/condition/expr/v";

        public static readonly string COL_LETTERID = "LetterID";
        public static readonly string COL_LINKFORMLETTERID = "LinkFormletterID";
        public static readonly string COL_LINKHEADERID = "LinkHeaderID";
        public static readonly string COL_LINKFOOTERID = "LinkFooterID";
        public static readonly string COL_CONTACTID = "ContactID";
        public static readonly string COL_MARKFINAL = "MarkFinal";
    }
}
