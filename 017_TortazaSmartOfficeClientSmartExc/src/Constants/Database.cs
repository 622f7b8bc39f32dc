/*
 * String names used for database access: two OLE DB provider identifiers, then the tables and
 * columns of a local database. That database has a profile table, which records office, user, last
 * access and an active flag, and a report cache table, which holds each report's identity,
 * category, authorship, dates, filter data, keywords and image reference.
 */
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants
{
    class Database
    {
        #region Data Provider

        /// <summary>
        /// A provider string goes into an OLE DB connection string: JET 4.0 is the older engine and
        /// ACE 12.0 its successor.
        /// </summary>
        internal static readonly string OLEDB_4 = "Microsoft.JET.OLEDB.4.0";
        internal static readonly string OLEDB_12 = "Microsoft.ACE.OLEDB.12.0";

        #endregion Data Provider

        #region  Constants for SmartOffice database

        // Table Profile
        internal static readonly string TABLE_PROFILE = "Profile";
        internal static readonly string COL_OFFICEID = "OfficeId";
        internal static readonly string COL_OFFICENAME = "OfficeName";
        internal static readonly string COL_USERID = "UserId";
        internal static readonly string COL_USERNAME = "UserName";
        /// <summary>
        /// The field is named for last login but holds the column name LastAccess, so queries must
        /// use the value, not the field name.
        /// </summary>
        internal static readonly string COL_LASTLOGIN = "LastAccess";
        internal static readonly string COL_ACTIVE = "Active";

        /// <summary>
        /// Columns of the report cache table follow, from ReportId to ImageID.
        /// </summary>
        internal static readonly string TABLE_REPORTCACHE = "ReportCache";
        internal static readonly string COL_REPORTID = "ReportId";
        internal static readonly string COL_NAME = "Name";
        internal static readonly string COL_CATEGORY = "Category";
        internal static readonly string COL_CATEGORY_NAME = "CategoryName";
        internal static readonly string COL_CREATEDON = "CreatedOn";
        internal static readonly string COL_CREATEDBY_TEXT = "CreatedByText";
        internal static readonly string COL_DESCRIPTION = "Description";
        internal static readonly string COL_FAVOURITE_COUNT = "FavouriteCount";
        internal static readonly string COL_FILTERDATA = "FilterData";
        internal static readonly string COL_KEYWORD = "Keyword";
        internal static readonly string COL_MODIFIEDON = "ModifiedOn";
        internal static readonly string COL_ORPHAN = "Orphan";
        internal static readonly string COL_REALFAMILYNAME = "RealFamilyName";
        internal static readonly string COL_RTOPTION = "RTOption";
        internal static readonly string COL_IMGID = "ImageID";

        #endregion Constants for SmartOffice database
    }
}
