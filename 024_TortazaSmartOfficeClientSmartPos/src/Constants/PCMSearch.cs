namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
   /// <summary>
    /// PCMSearch, class holds the request method related data.
   /// </summary>
    class PCMSearch
    {
        // Response XPath
        /// <summary>
        /// Pcm  search resoponse path.
        /// </summary>
       public static readonly string ResTopObject = "response/search/Contact/NewBusinesses";
        /// <summary>
        /// Pcm search top object.
        /// </summary>
       public static readonly string TopObject = "NewBusiness";
        // Reuqest XPath
        /// <summary>
        /// Contact id.
        /// </summary>
       public static readonly string ContactId = "search/object/Contact/@id";
        /// <summary>
        /// EXPR value.
        /// </summary>
       public static readonly string ExprValue = "condition/expr/v";


    }
}
