/*
 * Two classes expose fixed key names as static read-only properties. Every FileProp key carries a
 * "__" prefix, while ItemProp's URL key has none.
 */
namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    /// <summary>
    /// Because these are properties and not const fields, their values are read at run time and are
    /// not copied into callers at compile time, so changing one does not require rebuilding code in
    /// other assemblies.
    /// </summary>
    public class FileProp
    {
        public static string AppName { get { return "__AppName"; } }
        public static string Description { get { return "__Description"; } }
        public static string MakeZip { get { return "__MakeZip"; } }
        public static string ZipFilePath { get { return "__ZipFilePath"; } }
        public static string ZipPassword { get { return "__Password"; } }
        public static string LinkOnly { get { return "__LinkOnly"; } }
        public static string Items { get { return "__Items"; } }
        /// <summary>
        /// Differs from Constants.LinkId only by the "__" prefix, so the two cannot be used in
        /// place of each other as keys.
        /// </summary>
        public static string LinkId { get { return "__LinkId"; } }
        public static string LinkTable { get { return "__LinkTable"; } }
        public static string HideContactUI { get { return "__HideContactUI"; } }
        public static string AlwaysZip { get { return "__AlwaysZip"; } }
        public static string EnableCategory { get { return "__EnableCategory"; } }
        public static string EnableKeyword { get { return "__EnableKeyword"; } }
        public static string EnablePrivate { get { return "__EnablePrivate"; } }
        public static string EnableLinkOnly { get { return "__EnableLinkOnly"; } }
        public static string InsertRequest { get { return "__InsertRequest"; } }
        public static string LinkedDirectory { get { return "__LinkedDirectory"; } }
        public static string InvokeFromSO { get { return "__InvokeFromSO"; } }
        public static string CurrentContact { get { return "__CurrentContact"; } }
        public static string CurrentContext { get { return "__CurrentContext"; } }
    }

    public class ItemProp
    {
        public static string URL { get { return "URL"; } }
        public static string IncludeSubDir { get { return "__IncludeSubDir"; } }
    }
}
