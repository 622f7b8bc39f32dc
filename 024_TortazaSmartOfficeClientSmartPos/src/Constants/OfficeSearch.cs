namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// OfficeSearch, class holds the request method related data.
    /// </summary>
    class OfficeSearch
    {
        // Request XPath
        /// <summary>
        /// Office id search request.
        /// </summary>
        public static readonly string OfficeId = "search/object/Office/@id";
    }
}
