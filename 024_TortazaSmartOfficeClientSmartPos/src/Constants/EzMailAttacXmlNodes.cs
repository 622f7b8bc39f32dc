using System;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class which represents the xml nodes used in Post for EZMail object.
    /// </summary>
    class EzMailAttacXmlNodes
    {
        #region Fields

        /// <summary>
        /// Represents top Parent XML node in the RequestXML.
        /// </summary>
        public static readonly string ParentNode = "EZMailAttachment";
        /// <summary>
        /// Represents the refid node. Used to identify an EzMail Object uniquely (used in request).
        /// </summary>
        public static readonly string RefId = "@refid";
        /// <summary>
        ///  Representing the attachment file name node.
        /// </summary>
        public static readonly string AttachmentName = "Name";            
        /// <summary>
        /// Representing the attachment file.
        /// </summary>
        public static readonly string Attachment = "Attachment";      
        /// <summary>
        ///  Representing Content Type.
        /// </summary>
        public static readonly string ContentType = "ContentType";      
        /// <summary>
        /// Represents the attachment size.
        /// </summary>
        public static readonly string AttachementSize = "AttachementSize";               
        /// <summary>
        /// Represents the attachment size as text.
        /// </summary>
        public static readonly string AttachementSizeText = "AttachementSizeText";          
        /// <summary>
        /// Represents the attachment file path.
        /// </summary>
        public static readonly string AttachementPath = "AttachementPath";   
        /// <summary>
        ///  Represents the attachment file directory path.
        /// </summary>
        public static readonly string AttachementDirPath = "AttachementDirPath"; 
        /// <summary>
        /// Represents the attachement status node. 
        /// </summary>
        public static readonly string AttachementStatus = "AttachementStatus";    
        /// <summary>
        /// Representing EZMail Attachment Size Node. 
        /// </summary>
        public static readonly string EZMailAttachSize = "EZMailAttachSize"; 

        /// <summary>
        /// Request path for the search condition value of an attachment search. It is the same
        /// string used by several other search classes.
        /// </summary>
        public static readonly string ExprValue = "search/condition/expr/v";








        #endregion
    }
}
