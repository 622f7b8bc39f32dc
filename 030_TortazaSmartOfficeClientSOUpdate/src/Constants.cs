/*
 * Holds the string names this updater uses: its folder and log names, one HKCU registry path with
 * its value names, soconfig node names, the cache's file names and tags, and the names of a server
 * response's error.
 */
namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// Names shared with SOCacheLib (files, folders, tags, registry), SmartBridgeDXO and the
    /// soconfig entries of the server configuration (devcpp.soconfig.*).
    /// </summary>
    internal class Constants
    {
        //Application, folders, log
        public static readonly string DIR_PROJECT_NAME = "SOUpdater";
        public static readonly string DIR_ROOT_NAME = "Tortaza Inc";
        /// <summary>
        /// The same text as DIR_PROJECT_NAME, but a separate field, so changing one leaves the
        /// other as it is.
        /// </summary>
        public static readonly string DIR_LOGFILE_NAME = "SOUpdater";
        public static readonly string DIR_SBDXO_CACHEFOLDER_NAME = "SmartBridgeDXOCache";

        //Registry (HKCU)
        public static readonly string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        public static readonly string RegKey_LastCacheDownloadTime = "LastCacheDownloadTime";
        public static readonly string RegKey_SOVersionSBDXO = "SOVersion_SBDXO";
        /// <summary>
        /// The value name is the same string as NODE_SODMUPDATECACHEINTERVAL, and the next one
        /// matches NODE_TEMPFILEEXPIRATIONINMINUTES; renaming only one side makes the registry and
        /// soconfig names differ.
        /// </summary>
        public static readonly string RegKey_UpdateCacheInterval = "SODMUpdateCacheInterval";
        public static readonly string RegKey_TempFileExpirationInMinutes = "TempFileExpirationInMinutes";

        //soconfig nodes
        public static readonly string NODE_SOCONFIG = "soconfig";
        /// <summary>
        /// NODE_SOCONFIG followed by ".versioninfo", written out whole rather than built from that
        /// field.
        /// </summary>
        public static readonly string NODE_SOCONFIG_VERSIONINFO = "soconfig.versioninfo";
        public static readonly string NODE_SMARTOFFICEVERSION = "smartofficeversion";
        public static readonly string NODE_SODMUPDATECACHEINTERVAL = "SODMUpdateCacheInterval";
        public static readonly string NODE_TEMPFILEEXPIRATIONINMINUTES = "TempFileExpirationInMinutes";
        public static readonly string NODE_CACHED_LOOKUPS = "cachedlookups";
        public static readonly string NODE_CACHED_CATALOGS = "cachedcatalogs";

        //Cache files
        public static readonly string FILE_NAME_CONFIG = "config.xml";
        /// <summary>
        /// Each cache file name carries its .xml extension in the constant itself.
        /// </summary>
        public static readonly string FILE_NAME_USERRIGHTS = "userrights.xml";
        public static readonly string FILE_NAME_USERROLES = "userroles.xml";
        public static readonly string FILE_NAME_LICENSES = "licenses.xml";
        public static readonly string FILE_NAME_LOOKUPS = "lookups.xml";
        public static readonly string FILE_NAME_LOOKUPRELATIONS = "lookuprelations.xml";
        public static readonly string FILE_NAME_CATALOGS = "catalogs.xml";

        //Tags
        public static readonly string TAG_USER_RIGHTS = "user_rights";
        /// <summary>
        /// The tag texts use underscores (user_roles), unlike the matching file names above
        /// (userroles.xml).
        /// </summary>
        public static readonly string TAG_USER_ROLES = "user_roles";
        public static readonly string TAG_USER_LICENSES = "user_licenses";

        //SI response
        public static readonly string error = "error";
        /// <summary>
        /// Each field is named by its own lowercase text.
        /// </summary>
        public static readonly string code = "code";
    }
}
