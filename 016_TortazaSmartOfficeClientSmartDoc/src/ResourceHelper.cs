/*
 * Resolves user-facing strings by resource id. When the SorcHelper singleton reports IsInit, the
 * lookup goes through it; otherwise it goes through the assembly's embedded Resources table, which
 * is loaded lazily once. The named properties look their id up again on every read, so a change in
 * SorcHelper's state takes effect immediately.
 */
using System.Resources;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Provides accessors to the application's resource file
    /// </summary>
    internal class ResourceHelper
    {
        /// <summary>
        /// Stays null until the first read of DefaultResourceManager, which then caches and reuses
        /// the instance.
        /// </summary>
        private static ResourceManager m_DefResource = null;

        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                if (m_DefResource == null)
                {
                    // The base name must match the embedded .resources name (namespace plus
                    // Resources) inside the assembly that defines the Resources class. If it does
                    // not, GetString throws MissingManifestResourceException rather than returning
                    // null.
                    m_DefResource = new ResourceManager(
                        "Tortaza.SmartOffice.Client.SmartDocumentViewer.Resources",
                         typeof(Resources).Assembly);
                }
                return m_DefResource;
            }
        }


        internal static string GetString(string resourceid)
        {
            // Null or empty ids return an empty string before either lookup. A missing id
            // otherwise yields whatever the chosen source returns, which for ResourceManager is
            // null.
            if (string.IsNullOrEmpty(resourceid))
                return string.Empty;
            else if (SorcHelper.Instance.IsInit)
                return SorcHelper.Instance.GetStrByResourceId(resourceid);
            return DefaultResourceManager.GetString(resourceid);
        }

        internal static string MSG_FILE_ALREADY_OPEN { get { return GetString("MSG_FILE_ALREADY_OPEN"); } }

        internal static string MSG_FILE_NOT_FOUND { get { return GetString("MSG_FILE_NOT_FOUND"); } }
        
        internal static string MSG_FILE_READONLY { get { return GetString("MSG_FILE_READONLY"); } }
        
        internal static string MSG_FILE_SAVE_CONFIRMATION { get { return GetString("MSG_FILE_SAVE_CONFIRMATION"); } }
        
        internal static string MSG_FILE_SAVE_ERROR { get { return GetString("MSG_FILE_SAVE_ERROR"); } }
        
        internal static string MSG_FILESIZE_EXCEED_LIMIT { get { return GetString("MSG_FILESIZE_EXCEED_LIMIT"); } }
        
        internal static string MSG_NO_APP_ASSOCIATED { get { return GetString("MSG_NO_APP_ASSOCIATED"); } }
        
        internal static string MSG_PBAR_ARCHIVING { get { return GetString("MSG_PBAR_ARCHIVING"); } }
        
        internal static string MSG_PBAR_CHECKING_FILESIZE { get { return GetString("MSG_PBAR_CHECKING_FILESIZE"); } }
        
        internal static string MSG_PBAR_DOWNLOADING { get { return GetString("MSG_PBAR_DOWNLOADING"); } }
        
        internal static string MSG_PBAR_UPLOADING { get { return GetString("MSG_PBAR_UPLOADING"); } }
        
        internal static string MSG_SAVE_FILE_NOW { get { return GetString("MSG_SAVE_FILE_NOW"); } }
        
        internal static string MSG_SIERROR_INTERNAL_ERROR { get { return GetString("MSG_SIERROR_INTERNAL_ERROR"); } }
        
        internal static string MSG_SIERROR_INVALID_SESSION { get { return GetString("MSG_SIERROR_INVALID_SESSION"); } }
    }
}
