namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// LookupSearch, class holds the request xml data.
    /// </summary>
    class LookupSearch
    {
        // ExprPropCol = Child Node
        /// <summary>
        /// Lookupid request path.
        /// </summary>
        public static readonly string LookupId = "get/lookup/@id";
        
    }
}
