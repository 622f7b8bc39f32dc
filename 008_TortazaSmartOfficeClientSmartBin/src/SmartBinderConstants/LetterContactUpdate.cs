/*
 * XPath strings for an update request on a LetterContact record. The @id path marks which record
 * to change, and the other five select the fields that can be set, all under the update root
 * rather than insert.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterContactUpdate
    {
        public LetterContactUpdate() { }

        public static readonly string xpathLetterContactId = "update/LetterContact/@id";
        public static readonly string xpathKeyword = "update/LetterContact/Keyword";
        public static readonly string xpathCategory = "update/LetterContact/Category";
        public static readonly string xpathPrivate = "update/LetterContact/Private";
        public static readonly string xpathMarkFinal = "update/LetterContact/MarkFinal";
        public static readonly string xpathFinalEnabledOn = "update/LetterContact/FinalEnabledOn";
    }
}
