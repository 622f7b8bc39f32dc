using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    /// <summary>
    /// COM entry point. Each instance owns its own cache objects, so files are loaded and reloaded
    /// per instance. Failures caught below surface as an empty string or -1, never as an exception.
    /// </summary>
    [ProgId("SmartOffice.SOCacheLib.Instance")]
    [Guid("B7580E1B-2DAB-4642-B991-2BD58E7BADBF")]
    public class Instance
    {
        /// <summary>
        /// Initilize cachefile objects
        /// </summary>
        private Config _Config;
        private UserRights _UserRights;
        private UserRoles _UserRoles;
        private Lookups _Lookups;
        private Catalog _Catalog;
        private License _License;

        /// <summary>
        /// Construction reads no files; each file loads on its first query. If a constructor
        /// throws, the error is logged and the remaining fields stay null.
        /// </summary>
        public Instance()
        {
            try
            {
                _Config = new Config();
                _UserRights = new UserRights();
                _UserRoles = new UserRoles();
                _Lookups = new Lookups();
                _Catalog = new Catalog();
                _License = new License();
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        /// <summary>
        /// Get SOConfig application settings e.g. cachetimes
        /// </summary>
        /// <param name="Node">Node Name e.g. Node =  tracking.functionlevelloging will return
        ///                     <return><devcpp.tracking.functionlevelloging>Node InnerXml</devcpp.tracking.functionlevelloging></return>
        /// </param>
        /// <returns>Returns string.Empty if error</returns>
        public string GetSOConfig(string Node)
        {
           // Node uses the dotted form described in Config.GetSOConfig.
           return _Config.GetSOConfig(Node);
        }

        /// <summary>
        /// Get all User rights for the logged in user
        /// </summary>
        /// <returns>
        /// Returns an xml with all the modules that user has rights to. e.g.
        /// <user_rights>
        ///    <module>
        ///        <ModuleID>AGT</ModuleID> <!--Module ID e.g. Accounting-->
        ///        <CanAdd>false</CanAdd>    <!--Right is Enable or Disable-->
        ///        <CanUpdate>false</CanUpdate>
        ///        <CanDelete>false</CanDelete>
        ///        <CanRunReport>true</CanRunReport>
        ///    </module>
        /// </user_rights>
        /// </returns>
        public string GetUserRights()
        {
            return _UserRights.GetUserRights();        
        }

        /// <summary>
        /// Whether User has Add right for a module
        /// </summary>
        /// <param name="ModuleId"> Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasAddRight(string ModuleId)
        {
            // -1 means the rights file could not be read. A module absent from the file gives 0
            // here.
            return _UserRights.HasAddRight(ModuleId);     
        }

        /// <summary>
        /// Whether User has Modify right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasModifyRight(string ModuleId)
        {
            return _UserRights.HasModifyRight(ModuleId);     
        }

        /// <summary>
        /// Whether User has Delete right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasDeleteRight(string ModuleId)
        {
            return _UserRights.HasDeleteRight(ModuleId);     
        }

        /// <summary>
        /// Whether User has Run Report right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasRunReportRight(string ModuleId)
        {
            // A module absent from the rights file gives 1 for run report only.
            return _UserRights.HasRunReportRight(ModuleId);     
        }

        /// <summary>
        /// Fetch all user roles for the logged in user
        /// </summary>
        /// <returns>Comma seperated user roles. e.g AG1,AG2</returns>
        public string GetUserRoles()
        {
            return _UserRoles.GetUserRoles();  
        }

        /// <summary>
        /// whether User has a specific role
        /// </summary>
        /// <param name="RoleId">RoleId e.g. AG1</param>
        /// <returns> 1 - true
        ///              0 - false
        ///              -1 - unknown
        /// </returns>
        public int HasUserRole(string RoleId)
        {
            // Matching against the role list is exact and case-sensitive.
            return _UserRoles.HasUserRole(RoleId);
        }

        /// <summary>
        /// Get lookup for the lookupid
        /// </summary>
        /// <param name="LookupId">LookupID e.g. CLTIDTYPECD</param>
        /// <returns>lookup result as string, if error returns empty</returns>
        public string GetLookup(string LookupId)
        {
            // Returns the stored lookup element's OuterXml, or empty when the id is unknown or the
            // file failed to load.
            return _Lookups.GetLookup(LookupId);
        }

        /// <summary>
        /// Get lookup Relations for the LookupID and specific parent index.
        /// </summary>
        /// <param name="LookupId">LookupID e.g. CLTIDTYPECD</param>
        /// <param name="ParentLookupIndex">Parent lookup index for which we need the relation</param>
        /// <returns>lookup relation result as string, returns empty string if any error</returns>
        public string GetLookupRelation(string LookupId, string ParentLookupIndex)
        {
            //check if its in Lookup Relation Cachefile
            string strResult = _Lookups.GetLookup(LookupId, ParentLookupIndex);
            // The plain lookup is returned when no relation exists for the pair; an unknown lookup
            // gives an empty string.
            return strResult;
        }

        /// <summary>
        /// Get Catalog XML for an object
        /// </summary>
        /// <param name="ObjectName">ObjectName for the catalog</param>
        /// <returns>returns Empty string if any error</returns>
        public string GetCatalog(string ObjectName)
        {
            return _Catalog.GetCatalog(ObjectName);
        }

        /// <summary>
        /// Whether User has User License
        /// </summary>
        /// <param name="LicenseId">License ID e.g. SOAG0</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasUserLicense(string LicenseId)
        {
            // Licence IDs are matched exactly and case-sensitively.
            return _License.HasUserLicense(LicenseId);
        }
    
    }
}
