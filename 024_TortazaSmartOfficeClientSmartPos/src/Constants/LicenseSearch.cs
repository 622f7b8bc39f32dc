namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// LicenseSearch, class holds the request xml data.
    /// </summary>
    class LicenseSearch
    {
        // ExprPropCol = Child Node
        /// <summary>
        /// User ID.
        /// </summary>
        public static readonly string UserId = "search/condition/expr/v";
        
    }
}
