/*
 * Holds the shared names used to build cache and log paths, the registry location checked for
 * newer downloads, and the XML tag names each reader searches for.
 */
namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class Constants
    {
        //Files
        public static readonly string FILE_NAME_USERROLES = "userroles.xml";
        public static readonly string FILE_NAME_USERRIGHTS = "userrights.xml";
        public static readonly string FILE_NAME_CONFIG = "config.xml";
        public static readonly string FILE_NAME_LOOKUPS = "lookups.xml";
        public static readonly string FILE_NAME_LOOKUPRELATIONS = "lookuprelations.xml";
        public static readonly string FILE_NAME_CATALOGS = "catalogs.xml";
        public static readonly string FILE_NAME_LICENSES = "licenses.xml";
        public static readonly string FILE_NAME_SODOWNLOADS = "sodownloads.xml";

        //folders
        public static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        /// <summary>
        /// In the shown code this is used only for the log folder under the temp path, not for the
        /// cache files.
        /// </summary>
        public static readonly string DIR_APP_NAME = "SOCacheLib";
        public static readonly string DIR_SBDXO_CACHEFOLDER_NAME = "SmartBridgeDXOCache";

        //Registry
        public static readonly string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        public static readonly string RegKey_LastCacheDownloadTime = "LastCacheDownloadTime";

        //Tags
        public static readonly string TAG_USER_ROLES = "user_roles";
        public static readonly string TAG_USER_RIGHTS = "user_rights";
        public static readonly string TAG_LOOKUPS = "lookups";
        /// <summary>
        /// Relation and parent are matched as element names, and parent is also used as a relative
        /// XPath.
        /// </summary>
        public static readonly string TAG_RELATION = "relation";
        public static readonly string TAG_PARENT = "parent";
        public static readonly string TAG_CATALOGS = "catalogs";
        public static readonly string TAG_USER_LICENSES = "user_licenses";
    }
}
