/*
 * Holds only read-only string constants and no behaviour. SIRequestResponseIds names one id per
 * kind of request. Each class after it belongs to one request and holds the relative XPath that
 * request reads and the column names it uses. Because every member is a static readonly field,
 * changing a value changes only the string that lookups receive; nothing here checks that an id
 * and its class agree.
 */
namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// Ids of the request templates (Resources.SIRequests) and response templates
    /// (Resources.SIResponsetemplates), and the XPaths and columns each request uses.
    /// </summary>
    internal class SIRequestResponseIds
    {
        /// <summary>
        /// Each id here is the same text as the name of its field, so the field can stand in for
        /// the literal.
        /// </summary>
        public static readonly string GetConfiguration = "GetConfiguration";
        public static readonly string UserRightsCheck = "UserRightsCheck";
        public static readonly string UserRoleCheck = "UserRoleCheck";
        public static readonly string LicenseSearch = "LicenseSearch";
        public static readonly string LookupSearch = "LookupSearch";
        public static readonly string LookupRelationSearch = "LookupRelationSearch";
        public static readonly string CatalogSearch = "CatalogSearch";
    }

    /// <summary>
    /// This class shares its name with the GetConfiguration id field above, but the two are
    /// separate: one holds the id, this one holds its path and column.
    /// </summary>
    internal class GetConfiguration
    {
        public static readonly string xpathKey = "method/GetConfiguration/key";
        public static readonly string COL_GETCONFIGURATION = "Configuration";
    }

    internal class UserRightsCheck
    {
        /// <summary>
        /// This relative path is the same text in UserRightsCheck, UserRoleCheck and Licenses, but
        /// each class has its own field, so editing one leaves the others unchanged.
        /// </summary>
        public static readonly string xpathSearchCondition = "search/condition";
        public static readonly string COL_APPUSERID = "AppUserID";
        public static readonly string COL_MODULEID = "ModuleID";
        public static readonly string COL_CANADD = "CanAdd";
        public static readonly string COL_CANDELETE = "CanDelete";
        public static readonly string COL_CANUPDATE = "CanUpdate";
        public static readonly string COL_CANRUNREPORT = "CanRunReport";
    }

    internal class UserRoleCheck
    {
        public static readonly string xpathSearchCondition = "search/condition";
        public static readonly string COL_USERID = "UserID";
        public static readonly string COL_ROLEID = "RoleID";
    }

    /// <summary>
    /// Unlike its neighbours, this class's name is not its id's text (the id is LicenseSearch).
    /// </summary>
    internal class Licenses
    {
        public static readonly string xpathSearchCondition = "search/condition";
        public static readonly string COL_USERID = "UserID";
    }

    internal class LookupSearch
    {
        public static readonly string xpathLookupIds = "get";
    }

    internal class LookupRelationSearch
    {
        public static readonly string xpathMethod = "method";
    }

    internal class CatalogSearch
    {
        public static readonly string xpathObjects = "catalog";
    }
}
