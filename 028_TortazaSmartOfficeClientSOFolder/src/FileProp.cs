/*
 * Holds a fixed set of key names as read-only static string properties, each returning a constant
 * literal. Most of the keys start with two underscores. The class has no logic or state.
 */
namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    public class FileProp
    {
        public static string AppName
        {
            get { return "__AppName"; }
        }
        public static string Description
        {
            get { return "__Description"; }
        }
        public static string MakeZip
        {
            get { return "__MakeZip"; }
        }
        public static string ZipFilePath
        {
            get { return "__ZipFilePath"; }
        }
        /// <summary>
        /// The key text is "__Password", not "__ZipPassword", so these values cannot be built by
        /// adding the prefix to a property name.
        /// </summary>
        public static string ZipPassword
        {
            get { return "__Password"; }
        }
        public static string LinkOnly
        {
            get { return "__LinkOnly"; }
        }
        public static string Items
        {
            get { return "__Items"; }
        }
        public static string LinkId
        {
            get { return "__LinkId"; }
        }
        public static string LinkTable
        {
            get { return "__LinkTable"; }
        }
        public static string HideContactUI
        {
            get { return "__HideContactUI"; }
        }
        public static string AlwaysZip
        {
            get { return "__AlwaysZip"; }
        }
        public static string EnableCategory
        {
            get { return "__EnableCategory"; }
        }
        public static string EnableKeyword
        {
            get { return "__EnableKeyword"; }
        }
        public static string EnablePrivate
        {
            get { return "__EnablePrivate"; }
        }
        public static string EnableLinkOnly
        {
            get { return "__EnableLinkOnly"; }
        }
        public static string InsertRequest
        {
            get { return "__InsertRequest"; }
        }
        /// <summary>
        /// Every member is static, so an instance carries no data.
        /// </summary>
        public FileProp()
        {
        }
    }
}
