/*
 * XPath strings for a Letter update request, rooted at update/Letter. The @id path identifies the
 * letter, and direct children such as Keyword and Data sit under Letter. MergeCodes, NumOfLabels,
 * UserInputPrompt, Purpose, ExpiresOn, HIPAA_Protected and Solicitation sit one level lower, under
 * LetterSystem.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterUpdate
    {
        public LetterUpdate() { }

        /// <summary>
        /// Unlike LetterInsert, this set has no Type or Title paths, and ModifiedOn appears only
        /// here.
        /// </summary>
        public static readonly string xpathLetterId = "update/Letter/@id";
        public static readonly string xpathCompressed = "update/Letter/Compressed";
        public static readonly string xpathData = "update/Letter/Data";
        public static readonly string xpathLetterSize = "update/Letter/LetterSize";
        public static readonly string xpathMergeCodes = "update/Letter/LetterSystem/MergeCodes";
        public static readonly string xpathNoOfLabels = "update/Letter/LetterSystem/NumOfLabels";
        public static readonly string xpathUserInputPrompt = "update/Letter/LetterSystem/UserInputPrompt";
        public static readonly string xpathKeyword = "update/Letter/Keyword";
        public static readonly string xpathCategory = "update/Letter/Category";
        public static readonly string xpathPurpose = "update/Letter/LetterSystem/Purpose";
        public static readonly string xpathExpiresOn = "update/Letter/LetterSystem/ExpiresOn";
        public static readonly string xpathHIPAA_Protected = "update/Letter/LetterSystem/HIPAA_Protected";
        public static readonly string xpathPrivate = "update/Letter/Private";
        public static readonly string xpathNoDelete = "update/Letter/NoDelete";
        public static readonly string xpathEmailSubject = "update/Letter/EmailSubject";
        public static readonly string xpathSolicitation = "update/Letter/LetterSystem/Solicitation";
        public static readonly string xpathUsePrintEditor = "update/Letter/UsePrintEditor";
        public static readonly string xpathFormat = "update/Letter/Format";
        public static readonly string xpathModifiedOn = "update/Letter/ModifiedOn";
    }
}
