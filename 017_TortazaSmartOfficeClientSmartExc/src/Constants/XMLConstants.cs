/*
 * Holds the names used to build and read request and response XML. XMLTags lists element and
 * attribute names, plus the XML declaration version. SIRequestXMLIds builds, once at type
 * initialization, XPath expressions that select a SIRequest element by its id attribute in a
 * request template document.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    /// <summary>
    /// In this we create the variable of Strings which ae used to create the
    /// nodes of xml object.
    /// </summary>
    internal class XMLTags
    {
        /// <summary>
        /// XML names are case sensitive, so each value must match the document's spelling exactly,
        /// whatever the field's casing; Export, for example, holds export.
        /// </summary>
        internal static readonly string error = "error";
        internal static readonly string code = "code";
        internal static readonly string _status = "_status";
        internal static readonly string search = "search";
        internal static readonly string Export = "export";
        internal static readonly string request = "request";
        internal static readonly string response = "response";
        internal static readonly string version = "version";
        internal static readonly string insert = "insert";
        /// <summary>
        /// This is the version written in an XML declaration, not an element name.
        /// </summary>
        internal static readonly string XmlVersion = "1.0";
        internal static readonly string FolderID = "FolderID";
        internal static readonly string OfficeID = "OfficeID";
        internal static readonly string UserID = "UserID";
        internal static readonly string EZMailFolder = "EZMailFolder";
        internal static readonly string WebAddress = "WebAddress";
        internal static readonly string FullName = "FullName";
        internal static readonly string Address = "Address";
        internal static readonly string KeyRelation = "KeyRelation";
        internal static readonly string Contact = "Contact";
        internal static readonly string Method = "method";
        internal static readonly string Activity = "Activity";
        internal static readonly string Text = "Text";
        internal static readonly string Type = "type";
        internal static readonly string RefId = "refid";
        public static readonly string ImageData = "ImageData";
        public static readonly string Description = "Description";

    }

    internal class SIRequestXMLIds
    {
        internal static readonly string ParentNode = "SIRequests/SIRequest";
        internal static string GetXPath(string stringNode)
        {
            return string.Concat(ParentNode, @"[@id=""", stringNode, @"""]");
        }        

        /// <summary>
        /// These fields are computed once, in textual order, so ParentNode must stay declared above
        /// them; otherwise string.Concat would see null and build paths without the parent prefix.
        /// </summary>
        internal static readonly string ReportSearch =
            GetXPath("REPORT_SEARCH");
        internal static readonly string ReportSearchUsingID =
            GetXPath("REPORT_SEARCH_USING_ID");
        internal static readonly string ReportFilterDetails =
            GetXPath("GET_FILTER_DETAILS");
        internal static readonly string GET_IMAGEBYID =
            GetXPath("GET_IMAGEBYID");
        internal static readonly string SEARCHCONTACTS =
            GetXPath("SEARCHCONTACTS");
        internal static readonly string SearchSet =
            GetXPath("SearchSet");
        internal static readonly string SearchSetMember =
            GetXPath("SearchSetMember");
        internal static readonly string UPDATE_PHONE =
            GetXPath("UPDATE_PHONE");
        internal static readonly string TRANSACTION =
            GetXPath("TRANSACTION");
    }
}
