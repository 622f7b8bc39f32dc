using System;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// XMLTags Class holds the generic tags that would be applicable to all type of requests.
    /// </summary>
    class XMLTags
    {
        /// <summary>
        ///  represents error tag in response.
        /// </summary>
        public static readonly string error = "error";

        /// <summary>
        /// represents code tag in response.
        /// </summary>
        public static readonly string code = "code";

        /// <summary>
        /// represents _status tag in response.
        /// </summary>
        public static readonly string _status = "_status";

        /// <summary>
        /// represents request tag in request XML.
        /// </summary>
        public static readonly string request = "request";

        /// <summary>
        /// represents response tag in ressponse XML.
        /// </summary>
        public static readonly string response = "response";

        /// <summary>
        /// represents version tag in both response and request XMLS.
        /// </summary>
        public static readonly string version = "version";

        /// <summary>
        /// represents Insert tag in request and response.
        /// </summary>
        public static readonly string insert = "insert";

        /// <summary>
        /// represents XmlVersion.
        /// </summary>
        public static readonly string XmlVersion = "1.0";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string FolderID = "FolderID";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string OfficeID = "OfficeID";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string UserID = "UserID";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string EZMailFolder = "EZMailFolder";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string WebAddress = "WebAddress";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string FullName = "FullName";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string Address = "Address";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string KeyRelation = "KeyRelation";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string Contact = "Contact";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string Method = "method";

       /// <summary>
       /// part of XMLs.
       /// </summary>
        public static readonly string Activity = "Activity";
        /// <summary>
        /// part of XMLs.
        /// </summary>
        public static readonly string Text = "Text";

        /// <summary>
        /// part of XMLs.
        /// </summary>
        public static readonly string Type = "type";
        /// <summary>
        /// part of XMLs.
        /// </summary>
        public static readonly string RefId = "refid";


       
    }
}
