/*
 * Single-step names with no prefix, so each selects a child element of whatever node is the
 * context, such as ContactID under a LetterContact node.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class OldLetterContactInsert
    {
        public OldLetterContactInsert() { }

        public static readonly string xpathContactId = "ContactID";
        public static readonly string xpathLinkId = "LinkID";
        public static readonly string xpathLinkTable = "LinkTable";
        public static readonly string xpathLinkOfficeId = "LinkOfficeID";
        public static readonly string xpathMarkFinal = "MarkFinal";
        public static readonly string xpathFinalEnabledOn = "FinalEnabledOn";
    }
}
