/*
 * Gives names for the fields of a mail record as static string properties. Most of them return
 * element names held in EzMailXmlNodes, for the mail as a whole, or in EzMailAttacXmlNodes, for
 * each attachment. A value changed in one of those classes therefore changes here as well. AppName
 * and FromSelected are literals with a double-underscore prefix that neither node class holds. The
 * two node classes keep their names in static readonly fields and have no access modifier, so they
 * are internal and only this assembly reaches them directly.
 */
namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
   public class MailProp
   {
      public MailProp()
      {

      }

      #region "Mail properties"

      /// <summary>
      /// A literal rather than a node-class field; no entry in EzMailXmlNodes or
      /// EzMailAttacXmlNodes has this value, so it names nothing in the node sets.
      /// </summary>
      public static string AppName
      {
         get { return "__AppName"; }
      }
      public static string To
      {
         get { return EzMailXmlNodes.To; }
      }
      public static string From
      {
         get { return EzMailXmlNodes.From; }
      }
      public static string FromSelected
      {
         get { return "__FromSelected"; }
      }
      /// <summary>
      /// Returns "Cc", not "CC", and BCC below returns "Bcc"; XML element names are case-sensitive,
      /// so lookups must use exactly this casing.
      /// </summary>
      public static string CC
      {
         get { return EzMailXmlNodes.CC; }
      }
      public static string BCC
      {
         get { return EzMailXmlNodes.BCC; }
      }
      public static string Subject
      {
         get { return EzMailXmlNodes.Subject; }
      }
      public static string MailUniqueId
      {
         get { return EzMailXmlNodes.UniqueID; }
      }
      public static string MailPriority
      {
         get { return EzMailXmlNodes.Priority; }
      }
      public static string Body
      {
         get { return EzMailXmlNodes.Body; }
      }
      public static string BodyContentType
      {
         get { return EzMailXmlNodes.ContentType; }
      }
      public static string DateSent
      {
         get { return EzMailXmlNodes.DateSent; }
      }
      public static string DateReceived
      {
         get { return EzMailXmlNodes.DateReceived; }
      }
      public static string Attachments
      {
         get { return EzMailXmlNodes.Attachments; }
      }
      /// <summary>
      /// Returns the attachment-level "Name", not a mail-level element.
      /// </summary>
      public static string AttachmentName
      {
         get { return EzMailAttacXmlNodes.AttachmentName; }
      }
      /// <summary>
      /// Maps to the attachment element "Attachment", so the returned string differs from the
      /// property name.
      /// </summary>
      public static string AttachmentContent
      {
         get { return EzMailAttacXmlNodes.Attachment; }
      }
      public static string AttachmentContentType
      {
         get { return EzMailAttacXmlNodes.ContentType; }
      }
      public static string AttachementSize
      {
         get { return EzMailAttacXmlNodes.AttachementSize; }
      }

      public static string AttachementSizeText
      {
         get { return EzMailAttacXmlNodes.AttachementSizeText; }
      }

      public static string AttachementPath
      {
         get { return EzMailAttacXmlNodes.AttachementPath; }
      }

      public static string AttachementDirPath
      {
         get { return EzMailAttacXmlNodes.AttachementDirPath; }
      }
      /// <summary>
      /// Reads the mail-level field, whose value "AttachmentStatus" is spelled differently from the
      /// attachment-level "AttachementStatus"; the two strings are not equal.
      /// </summary>
      public static string AttachementStatus
      {
         get { return EzMailXmlNodes.AttachmentStatus; }
      }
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
      #endregion
   }

   class EzMailXmlNodes
   {
      //Nodes
      public static readonly string ParentNode = "EZMail";

      //Attributes
      public static readonly string RefId = "@refid";
      /// <summary>
      /// Element names of the mail record. OfficeID, FolderID, the three LinkedTable fields and
      /// NumAttach are not returned by any MailProp property, so callers reach them through this
      /// class directly.
      /// </summary>
      public static readonly string OfficeID = "OfficeID";
      public static readonly string UniqueID = "UniqueID";
      public static readonly string Priority = "Priority";
      public static readonly string FolderID = "FolderID";
      public static readonly string From = "From";
      public static readonly string To = "To";
      public static readonly string CC = "Cc";
      public static readonly string BCC = "Bcc";
      public static readonly string Subject = "Subject";
      public static readonly string ContentType = "ContentType";
      public static readonly string DateSent = "DateSent";
      public static readonly string DateReceived = "DateReceived";
      public static readonly string LinkedTableID = "LinkedTableID";
      public static readonly string LinkedTableOfficeId = "LinkedTableOfficeId";
      public static readonly string LinkedTablePKey = "LinkedTablePKey";
      public static readonly string Body = "Body";
      public static readonly string NumAttach = "NumAttach";
      public static readonly string Attachments = "Attachments";
      public static readonly string OptedOption = "OptedOption";
      public static readonly string AttachmentStatus = "AttachmentStatus";
      public static readonly string DisplayFileTypeText = "DisplayFileTypeText";
      public static readonly string MessageID = "MessageID";
      public static readonly string MailSize = "MailSize";

      public EzMailXmlNodes()
      {

      }
   }

   class EzMailAttacXmlNodes
   {
      //Nodes
      public static readonly string ParentNode = "EZMailAttachment";

      //Attributes
      public static readonly string RefId = "@refid";

      /// <summary>
      /// Attachment element names. ContentType has the same value, "ContentType", as the mail-level
      /// field of that name.
      /// </summary>
      public static readonly string AttachmentName = "Name";
      public static readonly string Attachment = "Attachment";
      public static readonly string ContentType = "ContentType";
      public static readonly string AttachementSize = "AttachementSize";
      public static readonly string AttachementSizeText = "AttachementSizeText";
      public static readonly string AttachementPath = "AttachementPath";
      public static readonly string AttachementDirPath = "AttachementDirPath";
      public static readonly string AttachementStatus = "AttachementStatus";

      /// <summary>
      /// Unlike the single element names above, this is a relative XPath that selects a v element
      /// nested under search, condition and expr.
      /// </summary>
      public static readonly string ExprValue = "search/condition/expr/v";

      public EzMailAttacXmlNodes()
      {

      }
   }
}
