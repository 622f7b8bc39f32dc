namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
   /// <summary>
    /// EZMailSearch, class holds the request method related data.
   /// </summary>
    class EZMailSearch
    {
      
        // Request XPath
       /// <summary>
       /// EZMail id.
       /// </summary>
       public static readonly string EzmailId = "search/object/EZMail/@id";
       /// <summary>
       /// Condition.
       /// </summary>
       public static readonly string SearchCondition = "search/condition";

    }
}
