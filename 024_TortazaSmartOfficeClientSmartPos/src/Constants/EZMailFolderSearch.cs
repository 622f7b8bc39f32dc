namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// EZMailFolderSearch, class holds the request method related data.
    /// </summary>
   class EZMailFolderSearch
    {
        // Request XPath
        /// <summary>
        /// Condition.
        /// </summary>
       public static readonly string SearchCondition = "search/condition";


    }
}
