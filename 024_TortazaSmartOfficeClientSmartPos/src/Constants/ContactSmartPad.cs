namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class representing the xml nodes used for addition of contact smartpad.
    /// </summary>
    class ContactSmartPad
    {
        /// <summary>
        /// Path of smartpad node 
        /// </summary>
        /// <param name="Node">Node</param>
        /// <returns>node</returns>
        public static string GetXPath(string Node)
        {
            // Returns the name unchanged, so these paths are relative to whatever node the caller
            // has selected. ParentNode is not prefixed; OfficeID stays just "OfficeID".
            return Node;
        }
        /// <summary>
        /// Represents the xmlpath of smartpad node.
        /// </summary>
        public static readonly string ParentNode = "SmartPad";
        /// <summary>
        /// Represents the xmlpath of officeid node.
        /// </summary>
        public static readonly string OfficeID = GetXPath("OfficeID");
        /// <summary>
        /// Represents the xmlpath of linkid node.
        /// </summary>
        public static readonly string LinkID = GetXPath("LinkID");
        /// <summary>
        /// Represents the xmlpath of keywords node.
        /// </summary>
        public static readonly string Keywords = GetXPath("Keywords");
        /// <summary>
        /// Represents the xmlpath of note node.
        /// </summary>
        public static readonly string Note = GetXPath("Note");
        /// <summary>
        /// Represents the xmlpath of contactid node.
        /// </summary>
        public static readonly string ContactID = GetXPath("ContactID");
        /// <summary>
        /// Represents the xmlpath of linkstate node.
        /// </summary>
        public static readonly string LinkState = GetXPath("LinkState");
        /// <summary>
        /// Represents the xmlpath of smartpadtype node.
        /// </summary>
        public static readonly string SmartPadType = GetXPath("SmartPadType");
        /// <summary>
        /// Represents the xmlpath of linktable node.
        /// </summary>
        public static readonly string LinkTable = GetXPath("LinkTable");
        /// <summary>
        /// Represents the xmlpath of parentlinktable node.
        /// </summary>
        public static readonly string ParentLinkTable = GetXPath("ParentLinkTable");
        /// <summary>
        /// Represents the xmlpath of parentlinkid node.
        /// </summary>
        public static readonly string ParentLinkID = GetXPath("ParentLinkID");
        /// <summary>
        /// Represents the xmlpath of spppost node.
        /// </summary>
        public static readonly string SPPost = GetXPath("SPPost");
        /// <summary>
        /// Represents the xmlpath of private node.
        /// </summary>
        public static readonly string Private = GetXPath("Private");
        /// <summary>
        /// Represents the xmlpath of createdbyid node.
        /// </summary>
        public static readonly string CreatedByID = GetXPath("CreatedByID");
        /// <summary>
        /// Represents the xmlpath of date node.
        /// </summary>
        public static readonly string Date = GetXPath("Date");
        /// <summary>
        /// Represents the xmlpath of isdoladvice node.
        /// </summary>
        public static readonly string IsDolAdvice = GetXPath("SmartPadIsDolAdvice");
        /// <summary>
        /// Represents the xmlpath of smartpaddoladvicenotes node.
        /// </summary>
        public static readonly string SmartPadDolAdviceNotes = GetXPath("SmartPadDolAdviceNotes");
    }
}
