namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// WebaddressSearch, class holds the request xml data.
    /// </summary>
    class WebaddressSearch
    {
        // ExprPropCol = Child Node
        /// <summary>
        /// Contact id node.
        /// </summary>
        public static readonly string ContactId = "object/Contact/@id";
        /// <summary>
        /// Webaddress node.
        /// </summary>
        public static readonly string PrefferedWebAddres = "Address";
        /// <summary>
        /// First Name node.
        /// </summary>
        public static readonly string FirstName = "FirstName";
        /// <summary>
        /// Middle Name node.
        /// </summary>
        public static readonly string MiddleName = "MiddleName";
        /// <summary>
        /// Last Name node.
        /// </summary>
        public static readonly string LastName = "LastName";
    }
}
