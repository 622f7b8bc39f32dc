/*
 * XPath strings for the older Letter insert request, each with the same text as the matching field
 * of LetterInsert. This set lacks NoDelete, EmailSubject, LetterSize and UsePrintEditor under
 * Letter, and ExpiresOn and HIPAA_Protected under LetterSystem, so those fields get no path in a
 * request built from it.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class OldLetterInsert
    {
        public OldLetterInsert() { }

        public static readonly string xpathLetter = "insert/Letter";
        public static readonly string xpathType = "insert/Letter/Type";
        public static readonly string xpathFormat = "insert/Letter/Format";
        public static readonly string xpathPrivate = "insert/Letter/Private";
        public static readonly string xpathTitle = "insert/Letter/Title";
        public static readonly string xpathKeyword = "insert/Letter/Keyword";
        public static readonly string xpathCategory = "insert/Letter/Category";
        public static readonly string xpathCompressed = "insert/Letter/Compressed";
        public static readonly string xpathData = "insert/Letter/Data";

        public static readonly string xpathSolicitation = "insert/Letter/LetterSystem/Solicitation";
        public static readonly string xpathPurpose = "insert/Letter/LetterSystem/Purpose";
        public static readonly string xpathMergeCodes = "insert/Letter/LetterSystem/MergeCodes";
        public static readonly string xpathNoOfLabels = "insert/Letter/LetterSystem/NumOfLabels";
        public static readonly string xpathUserInputPrompt = "insert/Letter/LetterSystem/UserInputPrompt";
    }
}
