/*
 * Two fixed key strings; URL has no leading underscores, unlike IncludeSubDir and the FileProp
 * keys.
 */
namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    public class ItemProp
    {
        public static string URL
        {
            get { return "URL"; }
        }
        public static string IncludeSubDir
        {
            get { return "__IncludeSubDir"; }
        }
        public ItemProp()
        {
        }
    }
}
