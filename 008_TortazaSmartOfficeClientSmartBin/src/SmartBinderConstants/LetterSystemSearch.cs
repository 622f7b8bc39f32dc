/*
 * Names for a LetterSystem search: the XPath to the letter's id attribute and eleven user input
 * prompt columns.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LetterSystemSearch
    {
        public LetterSystemSearch() { }

        public static readonly string xpathLetterId = "search/object/Letter/@id";

        /// <summary>
        /// The columns are numbered 1 through 11, with no 0 or 12. Each field's number matches the
        /// number at the end of its value, so COL_USERINPUT7 is UserInputPrompt7.
        /// </summary>
        public static readonly string COL_USERINPUT1 = "UserInputPrompt1";
        public static readonly string COL_USERINPUT2 = "UserInputPrompt2";
        public static readonly string COL_USERINPUT3 = "UserInputPrompt3";
        public static readonly string COL_USERINPUT4 = "UserInputPrompt4";
        public static readonly string COL_USERINPUT5 = "UserInputPrompt5";
        public static readonly string COL_USERINPUT6 = "UserInputPrompt6";
        public static readonly string COL_USERINPUT7 = "UserInputPrompt7";
        public static readonly string COL_USERINPUT8 = "UserInputPrompt8";
        public static readonly string COL_USERINPUT9 = "UserInputPrompt9";
        public static readonly string COL_USERINPUT10 = "UserInputPrompt10";
        public static readonly string COL_USERINPUT11 = "UserInputPrompt11";
    }
}
