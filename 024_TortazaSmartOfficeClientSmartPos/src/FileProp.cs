/*
 * Two sets of fixed string names, one for file-level properties and one for item-level properties.
 * Each getter returns the same literal on every call, and each literal written here starts with a
 * double underscore.
 */
namespace Tortaza.SmartOffice.Client.SmartPost
{
    public class FileProp
    {
        public static string AppName { get { return "__AppName"; } }
        public static string AppCode { get { return "__AppCode"; } }
        public static string Description { get { return "__Description"; } }
        public static string MakeZip { get { return "__MakeZip"; } }
        public static string ZipFilePath { get { return "__ZipFilePath"; } }
        /// <summary>
        /// The name is "__Password", not "__ZipPassword", so code matching on the text must use
        /// that.
        /// </summary>
        public static string ZipPassword { get { return "__Password"; } }
        public static string LinkOnly { get { return "__LinkOnly"; } }
        public static string Items { get { return "__Items"; } }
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
        /// <summary>
        /// Returns a constant defined elsewhere, so changing Constants.Image.FileURL also changes
        /// this name.
        /// </summary>
        public static string URL { get { return Constants.Image.FileURL; } }
        public static string IncludeSubDir { get { return "__IncludeSubDir"; } }
    }
}
