using System;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class which represents the xml nodes used in Post for Image object.
    /// </summary>
    class Image
    {
        /// <summary>
        /// Represents image Parent XML node in the RequestXML and ResponseXML.
        /// </summary>
        public static readonly string ParentNode = "Image";

        /// <summary>
        /// Represents the refid node. Used to identify an EzMail Attachment Object uniquely (used in request).
        /// Image Id.
        /// </summary>
        public static readonly string ImageId = "search/object/Image/@id";
        /// <summary>
        /// represents Image Office Id Node.
        /// </summary>
        public static readonly string OfficeID = "OfficeID";
        /// <summary>
        /// Represents EZ Link link.
        /// </summary>
        public static readonly string Link = "Link";
        /// <summary>
        /// represents MimType Node.
        /// </summary>
        public static readonly string MimeType = "MimeType";
        /// <summary>
        /// represents FileURL Node.
        /// </summary>
        public static readonly string FileURL = "URL";
        /// <summary>
        /// represents FilePath Node.
        /// </summary>
        public static readonly string FileContent = "ImageData";
        /// <summary>
        /// represents ContactId Node.
        /// </summary>
        public static readonly string ContactID = "ContactID";
        /// <summary>
        /// represents Link Office Id node.
        /// </summary>
        public static readonly string LinkOfficeID = "LinkOfficeId";
        /// <summary>
        /// represents Image Category Node.
        /// </summary>
        public static readonly string Category = "Category";
        /// <summary>
        /// represents Image description node.
        /// </summary>
        public static readonly string Description = "Description";
        /// <summary>
        /// represents Keyword node.
        /// </summary>
        public static readonly string Keyword = "Keyword";
        /// <summary>
        /// represents LinkType node.
        /// </summary>
        public static readonly string LinkType = "LinkType";
        /// <summary>
        /// represents the LinkTable node.
        /// </summary>
        public static readonly string LinkTable = "LinkTable";
        /// <summary>
        /// represents the CreatedBy node.
        /// </summary>
        public static readonly string CreatedBy = "CreatedBy";
        /// <summary>
        /// represents the Image data node.
        /// </summary>
        public static readonly string ImageData = "ImageData";
        /// <summary>
        /// represents RefId node attribute.
        /// </summary>
        public static readonly string RefId = "Image/@refid";
        /// <summary>
        /// Node name for the attachment collection under an Image. It is the same text as
        /// EzMailXmlNodes.Attachments.
        /// </summary>
        public static readonly string Attachments = "Attachments";
        /// <summary>
        /// private node attribute.
        /// </summary>
        public static readonly string Private = "Private";
        /// Represents ImageSize node.
        public static readonly string ImageSize = "ImageSize";
        /// Represents postimagepopup exclusive node.
        public static readonly string Exclusive = "Exclusive";

        /// <summary>
        /// represents isdoladvice node attribute.
        /// </summary>
        public static readonly string IsDolAdvice = "ImageIsDolAdvice";

        /// <summary>
        /// represents isdoladvicenotes node attribute.
        /// </summary>
        public static readonly string ImageDolAdviceNotes = "ImageDolAdviceNotes";
        /// <summary>
        /// represents OBOUserID node attribute.
        /// </summary>
        public static readonly string OboUserID = "OBOUserId";
        /// <summary>
        /// represents RecommendationDate node attribute.
        /// </summary>
        public static readonly string RecommendationDate = "RecommendationDate";
        /// <summary>
        /// represents DisclosureDate node attribute.
        /// </summary>
        public static readonly string DisclosureDate = "DisclosureDate";
        /// <summary>
        /// represents DOLAdviceCreatedById node attribute.
        /// </summary>
        public static readonly string DOLAdviceCreatedByOfficeId = "DOLAdviceCreatedByOfficeId";
        /// <summary>
        /// represents DOLAdviceCreatedById node attribute.
        /// </summary>
        public static readonly string DOLAdviceCreatedById = "DOLAdviceCreatedById";

        /// <summary>
        /// represents ParentLinkTable node attribute.
        /// </summary>
        public static readonly string ParentLinkTable = "ParentLinkTable";

        /// <summary>
        /// represents ParentLinkID node attribute.
        /// </summary>
        public static readonly string ParentLinkID = "ParentLinkID";

        /// <summary>
        /// //represents ParentLinkOffID node attribute.
        /// </summary>
        public static readonly string ParentLinkOffID = "ParentLinkOffID";
    }
    
}
