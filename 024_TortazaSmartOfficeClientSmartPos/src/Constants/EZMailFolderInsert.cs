namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// EZMailFolderInsert, class holds the request method related data.
    /// </summary>
   class EZMailFolderInsert
    {
        // Request XPath
       /// <summary>
       /// Folder ID.
       /// </summary>
       public static readonly string TopObject = string.Empty;

       /// <summary>
       /// User ID.
       /// </summary>
       public static readonly string UserId = "insert/EZMailFolder/UserID";
       /// <summary>
       /// Office ID.
       /// </summary>
       public static readonly string OfficeId = "insert/EZMailFolder/OfficeID"; 

    }
}
