namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class which holds the method name and xml request paths
    /// of the request that looks up contacts for email addresses.
    /// </summary>
    class ContactsFromEMailId
    {       
        /// <summary>
        /// Request XPath.
        /// </summary>
        /// <param name="stringNode">stringNode.</param>
        /// <returns>string.</returns>
        public static string GetXPath(string stringNode)
        {
            // Joins ParentNode and a child step with "/". ParentNode is declared after this method
            // but before the fields that call it, so it is set by then. For example,
            // GetXPath("@UniqueID") gives method/GetContactsForEmail/@UniqueID.
            return string.Format("{0}/{1}", ParentNode, stringNode);
        }

        /// <summary>
        /// Represents the ResponseheadTop. 
        /// </summary>
        public static readonly string TopObject = "WebAddress";
        /// <summary>
        /// Method name.
        /// </summary>
        public static readonly string ParentNode = "method/GetContactsForEmail";
        /// <summary>
        /// Unique id attribute.
        /// </summary>
        public static readonly string propUniqueID = GetXPath("@UniqueID");
        /// <summary>
        /// Unique id.
        /// </summary>
        public static readonly string UniqueID = GetXPath("UniqueID");
        /// <summary>
        /// Email addresses.
        /// </summary>
        public static readonly string EmailAddresses = GetXPath("EmailAddresses");


    }
}
