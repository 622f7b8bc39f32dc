namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class representing the xml nodes used for addition of pcmsmartpad.
    /// </summary>
    class PCMSmartPad
    {
        /// <summary>
        /// Path of the node.
        /// </summary>
        /// <param name="Node">Node</param>
        /// <returns>string</returns>
        public static string GetXPath(string Node)
        {
            // Paths sit under Policy/PolicyNotes/SmartPad; GetXPath("LinkID") gives
            // Policy/PolicyNotes/SmartPad/LinkID. An argument that starts with "/" yields a "//"
            // step, which XPath reads as the descendant axis.
            return string.Format("{0}/{1}", ParentNode, Node);
        }
        /// <summary>
        /// Represents the xmlpath of smartpad node.
        /// </summary>
        public static readonly string ParentNode = "Policy/PolicyNotes/SmartPad";  
        /// <summary>
        /// Represents the xmlpath of policy node.
        /// </summary>
        public static readonly string PolicyId = "Policy/@id";  
        /// <summary>
        /// Represents the xmlpath of policynotes node.
        /// </summary>        
        public static readonly string PolicyNotes = "Policy/PolicyNotes";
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
        public static readonly string Note = GetXPath("/Note");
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
