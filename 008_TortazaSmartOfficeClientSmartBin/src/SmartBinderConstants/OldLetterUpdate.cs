/*
 * XPath strings for the older Letter update request. Each of the six has the same text as the
 * matching LetterUpdate field, and LetterUpdate adds thirteen more.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class OldLetterUpdate
    {
        public OldLetterUpdate() { }

        public static readonly string xpathLetterId = "update/Letter/@id";
        public static readonly string xpathCompressed = "update/Letter/Compressed";
        public static readonly string xpathData = "update/Letter/Data";
        public static readonly string xpathMergeCodes = "update/Letter/LetterSystem/MergeCodes";
        public static readonly string xpathNoOfLabels = "update/Letter/LetterSystem/NumOfLabels";
        public static readonly string xpathUserInputPrompt = "update/Letter/LetterSystem/UserInputPrompt";
    }
}
