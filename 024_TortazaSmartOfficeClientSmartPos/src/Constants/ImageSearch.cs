namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// ImageSearch, class holds the request xml data.
    /// </summary>
    class ImageSearch
    {
        // Request XPath
        /// <summary>
        /// Insert request xml.
        /// </summary>
        public static readonly string Image = "insert/Image";
        /// <summary>
        /// Contact id node.
        /// </summary>
        public static readonly string ContactID = "ContactID";

    }
}
