namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// UserSearch, class holds the request method related data.
    /// </summary>
    class UserSearch
    {
        // Request XPath
        /// <summary>
        /// User Id request path.
        /// </summary>
        public static readonly string UserId = "object/User/@id";
    }
}
