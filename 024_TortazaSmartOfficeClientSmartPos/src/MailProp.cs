using System;
using System.Collections.Generic;
using System.Linq;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Property Names for Mail Object
    /// </summary>
    public class MailProp
    {
        /// <summary>
        /// Get App Name
        /// </summary>
        public static string AppName
        {
            // Private key, not taken from EzMailXmlNodes; the leading double underscore keeps it
            // apart from the shared message-format node names, so it must not be renamed to match
            // one of them.
            get { return "__AppName"; }
        }

        /// <summary>
        /// To Address
        /// </summary>
        public static string To
        {
            get { return EzMailXmlNodes.To; }
        }

        /// <summary>
        /// Mail from Address
        /// </summary>
        public static string From
        {
            get { return EzMailXmlNodes.From; }
        }

        public static string FromSelected
        {
            // Second private key, built like AppName with the "__" prefix so it cannot collide
            // with a shared node name such as From.
            get { return "__FromSelected"; }
        }

        /// <summary>
        /// Cc Address
        /// </summary>
        public static string CC
        {
            get { return EzMailXmlNodes.CC; }
        }

        /// <summary>
        /// Bcc Address
        /// </summary>
        public static string BCC
        {
            get { return EzMailXmlNodes.BCC; }
        }
        /// <summary>
        /// Mail Subject
        /// </summary>
        public static string Subject
        {
            get { return EzMailXmlNodes.Subject; }
        }

        /// <summary>
        /// UniqueID of the mail.Can be used to determine if two objects represent the same mail
        /// </summary>
        public static string MailUniqueId
        {
            // Every value here is fixed text, so reading and writing code must use the same
            // property for a field or the value will not be found.
            get { return EzMailXmlNodes.UniqueID; }
        }

        /// <summary>
        /// Mail Priority
        /// </summary>
        public static string MailPriority
        {
            get { return EzMailXmlNodes.Priority; }
        }

        /// <summary>
        /// Mail Body in string
        /// </summary>
        public static string Body
        {
            get { return EzMailXmlNodes.Body; }
        }

        /// <summary>
        /// Body content type (text / Html)
        /// </summary>
        public static string BodyContentType
        {
            get { return EzMailXmlNodes.ContentType; }
        }

        /// <summary>
        /// Mail Sent Date
        /// </summary>
        public static string DateSent
        {
            get { return EzMailXmlNodes.DateSent; }
        }

        /// <summary>
        /// Mail Received Date
        /// </summary>
        public static string DateReceived
        {
            get { return EzMailXmlNodes.DateReceived; }
        }

        /// <summary>
        /// Property for Getting List of Attachments
        /// </summary>
        public static string Attachments
        {
            get { return EzMailXmlNodes.Attachments; }
        }

        /// <summary>
        /// Attachment Name
        /// </summary>
        public static string AttachmentName
        {
            // The attachment keys come from EzMailAttacXmlNodes, not EzMailXmlNodes, so a name
            // like ContentType here can differ from BodyContentType even though both constants are
            // called ContentType.
            get { return EzMailAttacXmlNodes.AttachmentName ; }
        }

        /// <summary>
        /// Attachment Content
        /// </summary>
        public static string AttachmentContent
        {
            get { return EzMailAttacXmlNodes.Attachment; }
        }

        /// <summary>
        /// Content Type of attachment
        /// </summary>
        public static string AttachmentContentType
        {
            get { return EzMailAttacXmlNodes.ContentType; }
        }

        /// <summary>
        /// Attachment Size
        /// </summary>
        public static string AttachementSize
        {
            // The misspelt "Attachement" members are public names; renaming them breaks every
            // caller that uses them as keys.
            get { return EzMailAttacXmlNodes.AttachementSize; }
        }

        /// <summary>
        /// Display for Attachment Size
        /// </summary>
        public static string AttachementSizeText
        {
            get { return EzMailAttacXmlNodes.AttachementSizeText; }
        }

        /// <summary>
        /// Attachment File Path on Disk
        /// </summary>
        public static string AttachementPath
        {
            get { return EzMailAttacXmlNodes.AttachementPath; }
        }

        public static string AttachementDirPath
        {
            get { return EzMailAttacXmlNodes.AttachementDirPath; }
        }
        /// <summary>
        /// Status of attachment if downloaded or not
        /// </summary>
        public static string AttachementStatus
        {
            // Unlike the other attachment keys, this one comes from EzMailXmlNodes, so it follows
            // the message node names, not the attachment node names.
            get { return EzMailXmlNodes.AttachmentStatus; }
        }
        /// <summary>
        /// Type for Selected File Attachmenet. 
        /// (Image/Word doc/ Excel Doc /PowerPoint/Unknown file)
        /// </summary>
        public static string DisplayFileTypeText
        {
            get { return EzMailXmlNodes.DisplayFileTypeText; }
        }

        public static string OptedOption
        {
            get { return EzMailXmlNodes.OptedOption; }
        }
        public static string MessageID
        {
            get { return EzMailXmlNodes.MessageID; }
        }
        public static string MailSize
        {
            get { return EzMailXmlNodes.MailSize; }
        }

        /// <summary>
        /// Every member is static, so an instance carries no state of its own.
        /// </summary>
        public MailProp()
        {

        }
    }
}
