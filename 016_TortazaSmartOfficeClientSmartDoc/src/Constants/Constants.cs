using System;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Names, folders and message placeholders of the document viewer.
    /// </summary>
    internal class Constants
    {
        internal static readonly string APPNAME = "SmartDocumentViewer";
        internal static readonly string CAPTION_PREFIX = "SmartOffice - ";
        internal static readonly string LOGFILE_NAME = APPNAME + ".log";
        internal static readonly string DIR_ROOT_NAME = "Tortaza Inc\\" + APPNAME;
        internal static readonly string DIR_LOG_NAME = "Logs";
        internal static readonly string DIR_TEMP_NAME = "TempFolder";
        internal static readonly string DIR_UPLOAD_NAME = "Upload";
        internal static readonly string DIR_DOWNLOAD_NAME = "Download";

        /// <summary>
        /// Placeholders in the MSG_ texts, replaced by a file name and a folder.
        /// </summary>
        internal static readonly string USERINPUT_1 = "%1";
        internal static readonly string USERINPUT_2 = "%2";
        internal static readonly string NEW_LINE = Environment.NewLine;

        /// <summary>
        /// First server major version that answers the ImageSearch request.
        /// </summary>
        internal static readonly int SOVersion_7 = 7;
    }
}
