/*
 * XPath strings for filling an insert request for a LetterContact record. Each is a relative path
 * from the document node through the insert root and its LetterContact child to one field element.
 * For example, given <insert><LetterContact><Title>x</Title></LetterContact></insert>, xpathTitle
 * selects the Title element holding x.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterContactInsert
    {
        public LetterContactInsert() { }

        public static readonly string xpathTitle = "insert/LetterContact/Title";
        public static readonly string xpathKeyword = "insert/LetterContact/Keyword";
        public static readonly string xpathCategory = "insert/LetterContact/Category";
        public static readonly string xpathCompressed = "insert/LetterContact/Compressed";
        public static readonly string xpathPrivate = "insert/LetterContact/Private";
        public static readonly string xpathData = "insert/LetterContact/Data";
        public static readonly string xpathContactId = "insert/LetterContact/ContactID";
        /// <summary>
        /// The element name keeps its own casing, LinkFormletterID with a lowercase l, and XPath
        /// name tests are case-sensitive.
        /// </summary>
        public static readonly string xpathLinkFormLetterId = "insert/LetterContact/LinkFormletterID";
        public static readonly string xpathLinkId = "insert/LetterContact/LinkID";
        public static readonly string xpathLinkTable = "insert/LetterContact/LinkTable";
        public static readonly string xpathLinkOfficeId = "insert/LetterContact/LinkOfficeID";
        public static readonly string xpathMarkFinal = "insert/LetterContact/MarkFinal";
        public static readonly string xpathFinalEnabledOn = "insert/LetterContact/FinalEnabledOn";
        public static readonly string xpathMethod = "insert/LetterContact/Method";
    }
}
