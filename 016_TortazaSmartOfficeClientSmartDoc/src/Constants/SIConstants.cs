/*
 * Request ids, XPath locations in the request XML, column names in the answers, and keys of the
 * per-document object are kept here as string constants. Each request id picks a template, and the
 * XPath fields inside the class of the same name say where a value is written before the request
 * is sent. The COL_ fields name columns read back from a search answer.
 */
namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Ids of the request templates (Resources.SIRequests) and of their response templates
    /// (Resources.SIResponseTemplates).
    /// </summary>
    internal class SIRequestResponseIds
    {
        /// <summary>
        /// Each value matches its field name, so the key of a template is the same text as the
        /// constant's name.
        /// </summary>
        internal static readonly string ImageSearch = "ImageSearch";
        internal static readonly string ImageSearchOld = "ImageSearchOld";
        internal static readonly string ImageUpdate = "ImageUpdate";
        internal static readonly string EzMailSearch = "EzMailSearch";
        internal static readonly string EzMailAttachmentSearch = "EzMailAttachmentSearch";
        internal static readonly string EzMailAttachmentUpdate = "EzMailAttachmentUpdate";
    }

    /// <summary>
    /// ImageSearch / ImageSearchOld: the id to set in the request and the columns of the answer.
    /// </summary>
    internal class ImageSearch
    {
        /// <summary>
        /// The path has no leading slash, so it is read relative to the request's root.
        /// EzMailSearch and EzMailAttachmentSearch use the same path, so all three search templates
        /// take their id in the same v element.
        /// </summary>
        internal static readonly string xpathImageId = "search/condition/expr/v";
        internal static readonly string COL_ISCOMPRESSED = "IsCompressed";
        internal static readonly string COL_MIMETYPE = "MimeType";
        internal static readonly string COL_DESCRIPTION = "Description";
        internal static readonly string COL_KEYWORD = "Keyword";
        internal static readonly string COL_LINK = "Link";
        internal static readonly string COL_LINKTYPE = "LinkType";
        internal static readonly string COL_URL = "URL";
        internal static readonly string COL_IMAGEDATA = "ImageData";
    }

    /// <summary>
    /// Where the ImageUpdate request takes the image id, keyword, description and data.
    /// </summary>
    internal class ImageUpdate
    {
        /// <summary>
        /// The id goes into the id attribute of Image, not into element text as in the search
        /// requests.
        /// </summary>
        internal static readonly string xpathImageId = "update/Image/@id";
        internal static readonly string xpathKeyword = "update/Image/Keyword";
        internal static readonly string xpathDescription = "update/Image/Description";
        internal static readonly string xpathImageData = "update/Image/ImageData";
    }

    internal class EzMailSearch
    {
        internal static readonly string xpathEzmailId = "search/condition/expr/v";
        internal static readonly string COL_SUBJECT = "Subject";
        internal static readonly string COL_MAIL = "Mail";
        internal static readonly string COL_MAILTYPE = "MailType";
    }

    internal class EzMailAttachmentSearch
    {
        internal static readonly string xpathAttachmentId = "search/condition/expr/v";
        internal static readonly string COL_NAME = "Name";
        internal static readonly string COL_CONTENTTYPE = "ContentType";
        internal static readonly string COL_ATTACHMENT = "Attachment";
    }

    internal class EzMailAttachmentUpdate
    {
        /// <summary>
        /// As in ImageUpdate, the id is written to an attribute of EZMailAttachment.
        /// </summary>
        internal static readonly string xpathAttachmentId = "update/EZMailAttachment/@id";
        internal static readonly string xpathAttachment = "update/EZMailAttachment/Attachment";
    }

    /// <summary>
    /// Keys of the SmartObject kept for each watched document.
    /// </summary>
    internal class ImageObject
    {
        /// <summary>
        /// Most keys have the same text as an ImageSearch column. FileToWatch, IsArchiveFile and
        /// FilesInArchive have no matching column, and ImageData has no key.
        /// </summary>
        internal static readonly string FILETOWATCH = "FileToWatch";
        internal static readonly string URL = "URL";
        internal static readonly string DESCRIPTION = "Description";
        internal static readonly string KEYWORD = "Keyword";
        internal static readonly string MIMETYPE = "MimeType";
        internal static readonly string ISCOMPRESSED = "IsCompressed";
        internal static readonly string ISARCHIVEFILE = "IsArchiveFile";
        internal static readonly string FILESINARCHIVE = "FilesInArchive";
        internal static readonly string LINK = "Link";
        internal static readonly string LINKTYPE = "LinkType";
    }
}
