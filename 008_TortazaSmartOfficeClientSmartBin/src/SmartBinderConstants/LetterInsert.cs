/*
 * XPath strings for a Letter insert request, all relative paths rooted at insert/Letter.
 * xpathLetter selects that element itself, and fields such as Title sit directly under it. A
 * second group sits one level lower, inside a LetterSystem child element.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterInsert
    {
        public LetterInsert() { }

        public static readonly string xpathLetter = "insert/Letter";
        public static readonly string xpathType = "insert/Letter/Type";
        public static readonly string xpathFormat = "insert/Letter/Format";
        public static readonly string xpathPrivate = "insert/Letter/Private";
        public static readonly string xpathNoDelete = "insert/Letter/NoDelete";
        public static readonly string xpathEmailSubject = "insert/Letter/EmailSubject";
        public static readonly string xpathTitle = "insert/Letter/Title";
        public static readonly string xpathKeyword = "insert/Letter/Keyword";
        public static readonly string xpathCategory = "insert/Letter/Category";
        public static readonly string xpathCompressed = "insert/Letter/Compressed";
        public static readonly string xpathData = "insert/Letter/Data";
        public static readonly string xpathLetterSize = "insert/Letter/LetterSize";
        public static readonly string xpathUsePrintEditor = "insert/Letter/UsePrintEditor";

        /// <summary>
        /// These seven paths go through LetterSystem, so a field placed directly under Letter would
        /// not match them.
        /// </summary>
        public static readonly string xpathSolicitation = "insert/Letter/LetterSystem/Solicitation";
        public static readonly string xpathPurpose = "insert/Letter/LetterSystem/Purpose";
        public static readonly string xpathMergeCodes = "insert/Letter/LetterSystem/MergeCodes";
        /// <summary>
        /// The field is named xpathNoOfLabels, but the element it selects is NumOfLabels.
        /// </summary>
        public static readonly string xpathNoOfLabels = "insert/Letter/LetterSystem/NumOfLabels";
        public static readonly string xpathExpiresOn = "insert/Letter/LetterSystem/ExpiresOn";
        public static readonly string xpathHIPAA_Protected = "insert/Letter/LetterSystem/HIPAA_Protected";
        public static readonly string xpathUserInputPrompt = "insert/Letter/LetterSystem/UserInputPrompt";
    }
}
