namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class which holds the method name and xml request paths
    /// of the request that checks an image post.
    /// </summary>
    class PostImage
    {       
        /// <summary>
        /// Request XPath.
        /// </summary>
        /// <param name="stringNode">stringNode.</param>
        /// <returns>string.</returns>
        public static string GetXPath(string stringNode)
        {
            // Same join as in ContactsFromEMailId. GetXPath("linkTable") gives
            // method/CheckPostImage/linkTable. ParentNode must stay above linkTable and linkOffId.
            return string.Format("{0}/{1}", ParentNode, stringNode);
        }
       
        /// <summary>
        /// Method name.
        /// </summary>
        public static readonly string ParentNode = "method/CheckPostImage";
        /// <summary>
        /// Link table.
        /// </summary>
        public static readonly string linkTable = GetXPath("linkTable");
        /// <summary>
        /// Link office id.
        /// </summary>
        public static readonly string linkOffId = GetXPath("linkOffId");
    }
}
