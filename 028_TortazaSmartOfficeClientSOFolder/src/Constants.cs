/*
 * Holds shared read-only settings: a numeric application id, relative root and log folder paths,
 * and names for the temporary folder, the parameter file, and the upload and document-view
 * folders.
 */
namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	class Constants
	{
		public Constants()
		{
			
		}
		internal static readonly int SORC_APPID = 4;
		internal static readonly string DIR_ROOT_PATH = "Tortaza Inc\\SmartPost";
		internal static readonly string DIR_LOG_PATH = "Logs\\SmartOffice Folder Watch";
		internal static readonly string DIR_TEMP_NAME = "TempFolder";
		internal static readonly string PARAM_FILE_NAME = "SmartPostParam";
		internal static readonly string DEFAULT_UPLOAD_FOLDER = "Upload Documents To SmartOffice";
		internal static readonly string DOCUMENT_VIEW_FOLDER = "Documents for SmartOffice";
	}
}
