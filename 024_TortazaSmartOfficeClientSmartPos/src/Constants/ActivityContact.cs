namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class representing the xml nodes used for addition of activity contact.
    /// </summary>
    class ActivityContact
    {
        /// <summary>
        /// To get the specified node.
        /// </summary>
        /// <param name="Node">Node</param>
        /// <returns>string</returns>
        public static string GetXPath(string Node)
        {
            // GetXPath("ActivityID") gives InsertActivityContact/ActivityID. This depends on
            // ParentNode being initialised first.
            return string.Format("{0}/{1}", ParentNode, Node);
        }

        /// <summary>
        /// Represents the xmlpath of insertactivitycontact node.
        /// </summary>
        public static readonly string ParentNode = "InsertActivityContact";

        /// <summary>
        /// Represents the xmlpath of the contactid node.
        /// </summary>
        public static readonly string ContactID = GetXPath("ContactID");

        /// <summary>
        /// Represents the xmlpath of the activityid node.
        /// </summary>
        public static readonly string ActivityID = GetXPath("ActivityID");

        /// <summary>
        /// Represents the xmlpath of the primarycontact node.
        /// </summary>
        public static readonly string PrimaryContact = GetXPath("PrimaryContact");
    }
}
