using System;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class which represents the xml nodes which are used during request formation for EZMail object.
    /// </summary>
    class EzMailXmlNodes
    {
        #region Fields

        /// <summary>
        /// Represents top Parent XML node in the RequestXML.
        /// </summary>
        public static readonly string ParentNode = "EZMail";

        /// <summary>
        /// Represents the refid node. Used to identify an EzMail Object uniquely (used in request).
        /// </summary>
        public static readonly string RefId = "@refid";
        /// <summary>
        /// represents EZMail Office Id Node.
        /// </summary>
        public static readonly string OfficeID = "OfficeID";                            
        /// <summary>
        /// Represents EZMail application User Id node.
        /// </summary>
        public static readonly string AppUserID = "AppUserID";                        
        /// <summary>
        ///  represents the  EZmail Unique Id  node.
        /// </summary>
        public static readonly string UniqueID = "UniqueID";                       
        /// <summary>
        /// Represents the EZMail is important or not check option node.
        /// </summary>
        public static readonly string Priority = "Priority";                    
        /// <summary>
        /// Represents the EZMail Folder Id node.
        /// </summary>
        public static readonly string FolderID = "FolderID";                  
        /// <summary>
        /// represents the EZMail From node.
        /// </summary>
        public static readonly string From = "From";                         
        /// <summary>
        /// Represents the EZMail to sender whom the mail is sent.
        /// </summary>
        public static readonly string To = "To";                          
        /// <summary>
        /// Represents the EZMail CC node.
        /// </summary>
        public static readonly string CC = "Cc";                   
        /// <summary>
        /// Represents the EZMail BCC node.
        /// </summary>
        public static readonly string BCC = "Bcc";                   
        /// <summary>
        /// Represents the EZMail Mail Subject.
        /// </summary>
        public static readonly string Subject = "Subject";            
        /// <summary>
        /// Represents the EZMail Content Type.
        /// </summary>
        public static readonly string ContentType = "ContentType";               
        /// <summary>
        /// Represents the EZMail Date Sent node.
        /// </summary>
        public static readonly string DateSent = "DateSent";              
        /// <summary>
        /// Represents the EZMail DateReceived Node.
        /// </summary>
        public static readonly string DateReceived = "DateReceived";       
        /// <summary>
        /// represents the EZMail LinkedTableID Node.
        /// </summary>
        public static readonly string LinkedTableID = "LinkedTableID";             
        /// <summary>
        /// represents the EZMail OfficeLinkedTableId node.
        /// </summary>
        public static readonly string LinkedTableOfficeId = "LinkedTableOfficeId";       
        /// <summary>
        /// Represents the EZMail PKeyLinkedTableID node.
        /// </summary>
        public static readonly string LinkedTablePKey = "LinkedTablePKey";            
        /// <summary>
        /// Represents the EZMail Body Node.
        /// </summary>
        public static readonly string Body = "Body"; 
        /// <summary>
        /// Represents the EZMail number of attachments node.
        /// </summary>
        public static readonly string NumAttach = "NumAttach";         
        /// <summary>
        /// Represents the EZMail Attachments Node.
        /// </summary>
        public static readonly string Attachments = "Attachments";              
        /// <summary>
        /// Represents the EZMail Post Size node.
        /// </summary>
        public static readonly string EZMailSize = "EZMailSize";           
        /// <summary>
        /// Represents the EZMail Opted option node. 
        /// </summary>
        public static readonly string OptedOption = "OptedOption";
        /// <summary>
        /// Represents the EZMail attachments Status node.
        /// </summary>
        public static readonly string AttachmentStatus = "AttachmentStatus";
        /// <summary>
        /// Represents the EZMail AttachmentenDisplay Text type node.
        /// </summary>
        public static readonly string DisplayFileTypeText = "DisplayFileTypeText";
        /// <summary>
        /// Represents the EZMail message id.
        /// </summary>
        public static readonly string MessageID = "MessageID";
        /// <summary>
        /// Represents the EZMail message size.
        /// </summary>
        public static readonly string MailSize = "MailSize";
        /// <summary>
        /// Represents the EZMail Mail
        /// </summary>
        public static readonly string Mail = "Mail";
        /// <summary>
        /// Represents the EZMail old format
        /// </summary>
        public static readonly string MailType = "MailType";
     
        #endregion
    }
}
