/*
 * Keeps the plugin's report cache and office profiles in an in-memory DataSet that is saved as XML
 * with schema to a file under the user's application-data folder. A single shared instance loads
 * that file when first created, building the two tables and writing a fresh file when none exists,
 * and writes the whole DataSet back on CloseDB or finalization; every change in between lives only
 * in memory. Reads and writes use DataTable.Select filter expressions built from the current
 * office id held by SIManager, and rows come back as SmartObject arrays shaped by
 * SIManager.ColumnMap. Favourite counts survive a cache rebuild through SIManager.Favourite:
 * DeleteRecords fills that map before removing the office's rows, InsertRecord takes and removes
 * each entry it uses, and InsertOrphanRecords adds the leftover entries as orphan rows. Exceptions
 * are caught inside each method and mostly logged, so callers get false, null, an empty result or
 * 0 rather than an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using System.Collections.Generic;
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// DB Helper class.
    /// </summary>
    internal sealed class DBHelper
    {
        #region Member Variables

        /// <summary>
        /// The whole database. DeSerializeDataset replaces this reference with the DataSet read
        /// from disk, so a reference taken before loading would point at the discarded set.
        /// </summary>
        private DataSet _Recordset;
        /// <summary>
        /// Set after the first load attempt even if reading failed, because DeSerializeDataset
        /// handles its own errors; the file is therefore read at most once per instance.
        /// </summary>
        private bool _isdatasetLoaded = false;
        /// <summary>
        /// SIManager instance.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;

        /// <summary>
        /// Xml file name
        /// </summary>
        private readonly string _XMLFileName = "ExcelReport.bin";

        private string _ConnStr = string.Empty;

        /// <summary>
        /// Single DBHelper instance.
        /// </summary>
        private static readonly DBHelper instance = new DBHelper();

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Constructor to initialize and open database
        /// </summary>
        private DBHelper()
        {
            // The DataSet must exist before OpenDB runs, because CreateTables adds tables to it
            // and the deserialize error path checks its table count.
            _Recordset = new DataSet();
            OpenDB();
        }
        #endregion Constructors

        #region Finalizer Methods
        /// <summary>
        /// Cleanup function
        /// </summary>
        ~DBHelper()
        {
            // Saving here writes out any in-memory changes made after the last CloseDB. Every
            // failure is ignored so that no exception leaves the finalizer.
            try
            {
                this.CloseDB();
                this._Recordset.Clear();
                this._Recordset = null;
            }
            catch (Exception)
            {
            }
        }
        #endregion Finalizer Methods

        #region public Methods

        /// <summary>
        /// Handle to DBHelper instance to access all public/private functions/properties
        /// </summary>
        internal static DBHelper DBInstance
        {
            get
            {
                // The instance is built by the static field initializer, so first use constructs
                // it and loads or creates the file; all callers then share the same data.
                return instance;
            }
        }

        /// <summary>
        /// Opens database if its exits. If not create/open new db file
        /// </summary>
        /// <returns></returns>
        private bool OpenDB()
        {
            bool bResult = false;
            try
            {
                // Creation is tried only when the file is missing; if it is missing and cannot be
                // created, the method returns false without loading anything. After a successful
                // create, the file just written is read straight back below.
                if (!this.IsDBFileExists() && !this.CreateDB())
                {
                    SmartUtil.LogException("Unable to create SmartExcelReport.mdb");
                    return bResult;
                }

                // Load failures are swallowed here, so an existing file that cannot be read still
                // leaves this method returning true.
                try
                {
                    if (!_isdatasetLoaded)
                    {
                        this.DeSerializeDataset();
                        _isdatasetLoaded = true;
                    }
                }
                catch (Exception)
                {
                }

                bResult = true;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return bResult;
        }


        /// <summary>
        /// Closes the database.
        /// </summary>
        internal void CloseDB()
        {
            try
            {
                // Only saves: the DataSet stays loaded and usable, so this can be called
                // repeatedly, each call rewriting the whole file.
                this.SerializeDataset();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the database file and its tables.
        /// </summary>
        private bool CreateDB()
        {
            bool bResult = false;

            try
            {
                // When the file exists, its entire folder is removed recursively, taking any other
                // files kept there with it; a failed delete is ignored and creation continues.
                // OpenDB calls this only when the file is missing, so this branch does not run
                // from there.
                if (this.IsDBFileExists())
                {
                    try
                    {
                        //If file already exists delete all files and subdirectories.
                        //and the root directory.Because multi - level deletion(specifying true)
                        //is needed to remove files or subdirectories.
                        //--------------------------------------
                        //Delete SIDB folder and the files under
                        //--------------------------------------
                        string sDir = Path.GetDirectoryName(this.GetDBFilePath());
                        // Clears attributes such as read-only on the folder before the recursive
                        // delete.
                        File.SetAttributes(sDir, System.IO.FileAttributes.Normal);
                        Directory.Delete(sDir, true);
                    }
                    catch (Exception)
                    {
                        bResult = false;
                    }
                }

                // Called for its side effect: it recreates the folder deleted above, so the save
                // below has somewhere to write.
                this.GetDBFilePath();

                // The result reflects only table creation; a failed save is logged inside
                // SerializeDataset and does not change it.
                bResult = this.CreateTables();
                //Serialize datatable and write to xml
                this.SerializeDataset();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return bResult;
        }

        /// <summary>
        /// Adds tables to the SIDB.
        /// </summary>
        private bool CreateTables()
        {
            bool bResult = false;

            try
            {
                DataTable oDataTable = null;
                //Create ReportCacheColumns table
                oDataTable = new DataTable(Constants.Database.TABLE_REPORTCACHE);
                // All columns are String except COL_RTOPTION, COL_FAVOURITE_COUNT and COL_ORPHAN,
                // which are Int32; dates are kept as text and parsed on read in CreateSmartArray.
                // This table has no primary key, so duplicate report ids are not rejected.
                oDataTable.Columns.Add(Constants.Database.COL_REPORTID, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_OFFICEID, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_NAME, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_KEYWORD, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_CATEGORY, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_CATEGORY_NAME, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_DESCRIPTION, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_FILTERDATA, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_RTOPTION, System.Type.GetType("System.Int32"));
                oDataTable.Columns.Add(Constants.Database.COL_CREATEDON, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_CREATEDBY_TEXT, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_MODIFIEDON, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_REALFAMILYNAME, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_FAVOURITE_COUNT, System.Type.GetType("System.Int32"));
                oDataTable.Columns.Add(Constants.Database.COL_ORPHAN, System.Type.GetType("System.Int32"));
                oDataTable.Columns.Add(Constants.Database.COL_IMGID, System.Type.GetType("System.String"));
                // Adding a table whose name is already in the DataSet throws, which lands in the
                // catch and returns false; the deserialize error path calls this only when the set
                // has no tables.
                this._Recordset.Tables.Add(oDataTable);

                //Create profile table
                oDataTable = new DataTable(Constants.Database.TABLE_PROFILE);
                DataColumn oColumn;
                oColumn = new DataColumn(Constants.Database.COL_OFFICEID, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(oColumn);
                oDataTable.Columns.Add(Constants.Database.COL_OFFICENAME, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_USERID, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_USERNAME, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_LASTLOGIN, System.Type.GetType("System.String"));
                oDataTable.Columns.Add(Constants.Database.COL_ACTIVE, System.Type.GetType("System.Int32"));
                // Office id is the profile table's primary key, so each office has at most one row
                // and a second insert for the same office throws a ConstraintException, which
                // InsertRecord logs.
                oDataTable.PrimaryKey = new DataColumn[] { oColumn };
                this._Recordset.Tables.Add(oDataTable);

                bResult = true;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return bResult;
        }
        /// <summary>
        /// Check for SIDB file exists in the directory
        /// </summary>
        /// <returns></returns>
        private bool IsDBFileExists()
        {
            bool bResult = false;
            try
            {
                // If the path could not be built it is empty, and File.Exists returns false for
                // it, so errors count as a missing file.
                if (File.Exists(this.GetDBFilePath()))
                {
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return bResult;
        }

        /// <summary>
        /// Returns SIDB file path
        /// </summary>
        /// <returns></returns>
        private string GetDBFilePath()
        {
            string sDBFilePath = string.Empty;
            try
            {
                // The path is the application-data folder, then Globals.DIR_LOG_NAME, then
                // ExcelReport.bin, joined with Windows backslashes.
                string sSIFilePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Globals.DIR_LOG_NAME);
                if (!Directory.Exists(sSIFilePath))
                {
                    // Each call creates the folder when needed, so callers such as CreateDB and
                    // SerializeDataset can rely on it existing afterwards.
                    System.IO.Directory.CreateDirectory(sSIFilePath);
                }
                sDBFilePath = sSIFilePath + @"\" + _XMLFileName;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return sDBFilePath;
        }

        /// <summary>
        /// Executes specified query using the specified table name
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        private DataTable CmdExecuteQuery(string sql, string TableName)
        {
            DataTable oTable = null;
            try
            {
                // Select takes a DataColumn filter expression, not SQL. An unknown table name
                // gives a null table, the call throws, and the method returns null instead of a
                // table.
                DataRow[] drExisting = this._Recordset.Tables[TableName].Select(sql);
                oTable = new DataTable();
                // CopyToDataTable throws on an empty row set, so no match returns a new table with
                // no columns and no rows; callers reading Rows.Count see 0.
                if (drExisting != null && drExisting.Length != 0)
                {
                    //Copy to new datatable
                    oTable = drExisting.CopyToDataTable();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oTable;
        }

        /// <summary>
        /// Reads the report cache records of the current office matching the condition
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        internal SmartObjectArray ReadReportCacheTable(string condition)
        {
            SmartObjectArray oSmartArray = null;
            try
            {
                string TableName = Constants.Database.TABLE_REPORTCACHE;
                string sql = string.Empty;
                if (string.IsNullOrEmpty(condition))
                {
                    // Rows with ORPHAN = 1 hold favourites that have no cached report and are
                    // excluded from this read. The office id is placed inside single quotes in the
                    // filter.
                    sql = Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "' AND ORPHAN <> 1";
                }
                else
                {
                    // The caller's condition must be a valid filter expression and is joined with
                    // AND ahead of the office test; because AND binds tighter than OR, a condition
                    // using OR needs its own parentheses to stay limited to the office.
                    sql = condition + " AND " + Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "' AND ORPHAN <> 1";
                }
                DataTable oTable = null;
                // Same select-and-copy as CmdExecuteQuery but inline, so a missing table throws
                // here and the method returns null rather than an empty array.
                DataRow[] drExisting = this._Recordset.Tables[TableName].Select(sql);
                oTable = new DataTable();
                if (drExisting != null && drExisting.Length != 0)
                {
                    //Copy to new datatable
                    oTable = drExisting.CopyToDataTable();
                }

                //Create SmartObjects
                oSmartArray = CreateSmartArray(oTable, TableName);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oSmartArray;
        }

        /// <summary>
        /// Reads the active profile
        /// </summary>
        /// <returns></returns>
        internal SmartObjectArray GetActiveProfile()
        {
            SmartObjectArray oSmartArray = null;
            try
            {
                string TableName = Constants.Database.TABLE_PROFILE;
                // UpdateProfile clears every ACTIVE flag before setting one, so one row normally
                // matches, though the filter itself does not limit the count.
                string sql = Constants.Database.COL_ACTIVE + " = 1";
                DataTable oTable = null;
                oTable = CmdExecuteQuery(sql, TableName);
                //Create SmartObjects
                oSmartArray = CreateSmartArray(oTable, TableName);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oSmartArray;
        }

        #region Update Methods

        /// <summary>
        /// Updates one or more tables with specific data.
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColVal_Collection"></param>
        /// <param name="Filter"></param>
        internal void Update(string TableName, Dictionary<string, string> ColVal_Collection, string Filter)
        {
            try
            {
                // An empty Filter selects every row, which UpdateProfile uses to reset all
                // profiles. Values are strings that the DataColumn converts to its type, so "0"
                // becomes 0 in an Int32 column; a key that is not a column throws after earlier
                // assignments have already been made.
                DataRow[] drExisting = this._Recordset.Tables[TableName].Select(Filter);
                foreach (DataRow dr in drExisting)
                {
                    foreach (string keys in ColVal_Collection.Keys)
                    {
                        dr[keys] = ColVal_Collection[keys];
                    }
                }
                // AcceptChanges only marks the rows unchanged in memory; nothing reaches the file
                // until SerializeDataset runs.
                this._Recordset.Tables[TableName].AcceptChanges();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Makes the current office's profile the only active one: every row is set inactive first,
        /// then the office's row is reactivated with a new last-login time, or a new active row is
        /// inserted when the office has none.
        /// </summary>
        internal void UpdateProfile()
        {
            try
            {
                string TableName = Constants.Database.TABLE_PROFILE;
                string sql = "UPDATE " + Constants.Database.TABLE_PROFILE + " SET " + Constants.Database.COL_ACTIVE + " = 0";

                //--------------------------------------------------------
                //Resetting the Profile table
                //--------------------------------------------------------
                Dictionary<string, string> collection = new Dictionary<string, string>();
                collection.Add(Constants.Database.COL_ACTIVE, "0");
                Update(Constants.Database.TABLE_PROFILE, collection, string.Empty);
                //--------------------------------------------------------
                //Resetting the Profile table
                //--------------------------------------------------------

                sql = Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'";
                // The existing row is looked up first because office id is the primary key and a
                // second insert for it would fail.
                if (CmdExecuteQuery(sql, TableName).Rows.Count > 0)
                {
                    collection = new Dictionary<string, string>();
                    collection.Add(Constants.Database.COL_ACTIVE, "1");
                    // Last login is stored as text in "yyyy-M-d hh:mm:ss" form: month and day
                    // unpadded, hours on a 12-hour clock.
                    collection.Add(Constants.Database.COL_LASTLOGIN, DateTime.Now.ToString("yyyy-M-d hh:mm:ss"));
                    Update(Constants.Database.TABLE_PROFILE, collection, Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'");
                }
                else
                {
                    // The new row takes office, user and names from SIManager; InsertRecord fills
                    // each mapped column from these attributes and writes the office id from its
                    // third argument.
                    SmartObject oSO = new SmartObject();
                    //OfficeId
                    oSO.SetAttrValue(Constants.Database.COL_OFFICEID, _SIManager.SOOfficeId);
                    //officeName
                    oSO.SetAttrValue(Constants.Database.COL_OFFICENAME, _SIManager.SOOfficeName);
                    //UserId
                    oSO.SetAttrValue(Constants.Database.COL_USERID, _SIManager.SOUserIdStr);
                    //UserName
                    oSO.SetAttrValue(Constants.Database.COL_USERNAME, _SIManager.SOUserName);
                    //LastLogIn
                    oSO.SetAttrValue(Constants.Database.COL_LASTLOGIN, DateTime.Now.ToString("yyyy-M-d hh:mm:ss"));
                    //Status
                    oSO.SetAttrValue(Constants.Database.COL_ACTIVE, "1");
                    //Insert the information
                    InsertRecord(Constants.Database.TABLE_PROFILE, oSO, _SIManager.SOOfficeId);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion Update Methods

        /// <summary>
        /// Turns each row into a SmartObject whose Id is the report id and whose attributes are the
        /// columns in SIManager.ColumnMap for the table; for the report-cache table it also records
        /// positive favourite counts in SIManager.Favourite. An empty table gives an empty array,
        /// and a failure partway returns the objects completed so far.
        /// </summary>
        private SmartObjectArray CreateSmartArray(DataTable oTable, string TableName)
        {
            SmartObjectArray oSA = new SmartObjectArray();
            try
            {
                // A table with no ColumnMap entry throws here and yields an empty array; every
                // mapped column must exist in oTable or reading dr[column.DBcol] throws. The
                // column-less table CmdExecuteQuery returns on no match has no rows, so it never
                // reaches those reads.
                Dictionary<int, Column> columnMap = _SIManager.ColumnMap[TableName];
                foreach (DataRow dr in oTable.Rows)
                {
                    if (oTable.Rows.Count == 0)
                    {
                        break;
                    }
                    SmartObject oSO = new SmartObject();
                    // Each pass of this loop sets the same attributes to the same values, so the
                    // object ends up as after a single pass; the favourite map is guarded against
                    // repeats.
                    for (int i = 0; i < oTable.Columns.Count; i++)
                    {
                        int favCount = 0;

                        foreach (Column column in columnMap.Values)
                        {
                            string strValue = dr[column.DBcol].ToString().Trim();
                            // Undoes the quote doubling done by InsertRecord: a stored "it''s"
                            // comes back as "it's".
                            if (strValue.Contains("''"))
                            {
                                strValue = strValue.Replace("''", "'");
                            }
                            //Report Id
                            if (column.DBcol.CompareTo(Constants.Database.COL_REPORTID) == 0)
                            {
                                oSO.Id = strValue;
                            }
                            //Created Date and Modified Date
                            if ((column.DBcol.CompareTo(Constants.Database.COL_CREATEDON) == 0) ||
                                (column.DBcol.CompareTo(Constants.Database.COL_MODIFIEDON) == 0))
                            {
                                if (!string.IsNullOrEmpty(strValue))
                                {
                                    // Stored date text is parsed with the current culture and
                                    // returned as "M/d/yyyy" with unpadded month and day; text
                                    // that does not parse throws and ends the whole read.
                                    strValue = Convert.ToDateTime(strValue).ToString("M/d/yyyy");
                                }
                            }
                            //Favourite Count
                            oSO.SetAttrValue(column.DBcol.Trim(), strValue);
                            if (column.DBcol.CompareTo(Constants.Database.COL_FAVOURITE_COUNT) == 0)
                            {
                                // An empty count, which is what a DBNull value gives after
                                // ToString, makes Convert.ToInt32 throw and ends the read.
                                favCount = Convert.ToInt32(strValue);
                            }
                        }
                        if ((TableName.CompareTo(Constants.Database.TABLE_REPORTCACHE) == 0) && (favCount > 0))
                        {
                            // The first count seen for a report id wins; later rows with the same
                            // id leave the map unchanged.
                            if (!_SIManager.Favourite.ContainsKey(oSO.Id))
                            {
                                _SIManager.Favourite.Add(oSO.Id, favCount);
                            }
                        }

                    }
                    oSA.Add(oSO);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oSA;
        }

        /// <summary>
        /// Performs DB row insertion. Accepts the record to be inserted and the office id.
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="oRecord"></param>
        /// <param name="OfficeID"></param>
        internal void InsertRecord(string TableName, SmartObject oRecord, string OfficeID)
        {
            // Builds a new row for every column in ColumnMap and adds it in memory. Report id
            // comes from oRecord.Id, office id from OfficeID, the orphan flag is always 0, and the
            // favourite count is taken from SIManager.Favourite, removing that entry, or 0 when
            // absent; other columns take oRecord's attribute values.
            try
            {
                // get all the attributes
                IEnumerator<Column> attrEnum = _SIManager.ColumnMap[TableName].Values.GetEnumerator();
                string columns = string.Empty;
                string values = string.Empty;

                // NewRow creates a detached row that joins the table only at Rows.Add, so a
                // failure on any column discards the whole row.
                DataRow dr = this._Recordset.Tables[TableName].NewRow();
                while (attrEnum.MoveNext())
                {
                    if (!string.IsNullOrEmpty(columns))
                    {
                        columns += ",";
                    }
                    if (!string.IsNullOrEmpty(values))
                    {
                        values += ",";
                    }

                    Column column = attrEnum.Current;
                    string val = string.Empty;
                    string strValue = oRecord.GetAttrValue(column.DBcol);
                    //Removing leading characters if exists
                    strValue = strValue.TrimStart();

                    //Report ID
                    if (column.DBcol.CompareTo(Constants.Database.COL_REPORTID) == 0)
                    {
                        val = oRecord.Id;
                    }
                        //Favourite Count
                    else if (column.DBcol.CompareTo(Constants.Database.COL_FAVOURITE_COUNT) == 0)
                    {                        
                        if (_SIManager.Favourite.ContainsKey(oRecord.Id))
                        {                            
                            val = Convert.ToString(_SIManager.Favourite[oRecord.Id]);
                            // Removing the entry marks this favourite as matched; whatever remains
                            // after all inserts is what InsertOrphanRecords writes as orphan rows.
                            _SIManager.Favourite.Remove(oRecord.Id);
                        }
                        else
                        {
                            //For the orphan records not found in favourite, default with 0.
                            val = "0";
                        }
                    }
                        //For Orphan insert 0
                    else if (column.DBcol.CompareTo(Constants.Database.COL_ORPHAN) == 0)
                    {
                        val = "0";
                    }
                    else if (column.DBcol.CompareTo(Constants.Database.COL_RTOPTION) == 0)
                    {
                        // An empty option becomes 0 because the column is Int32 and empty text
                        // cannot be stored in it.
                        val = string.IsNullOrEmpty(strValue) ? "0" : strValue;
                    }
                        //Office Id
                    else if (column.DBcol.CompareTo(Constants.Database.COL_OFFICEID) == 0)
                    {
                        val = OfficeID;
                    }
                    else
                    {
                        val = strValue;
                    }

                    // Single quotes are stored doubled, "it's" as "it''s"; CreateSmartArray
                    // reverses this on read.
                    if (val.Contains("'"))
                    {
                        val = val.Replace("'", "''");
                    }
                    columns += column.DBcol;
                    if (column.DBcol.CompareTo(Constants.Database.COL_FILTERDATA) != 0)
                    {
                        // Every column but the filter data is capped after quote doubling: a value
                        // longer than 255 characters keeps its first 254, so 300 becomes 254 while
                        // exactly 255 stays whole.
                        val = val.Length > 255 ? val.Substring(0, 254) : val;
                    }

                    //Append val in case of text and without in case of integer
                    values += (column.ColumnType == Column.eColumnType.INT) ? val.Trim() : "'" + val.Trim() + "'";
                    // Text assigned to an Int32 column is converted; non-numeric text there throws
                    // and the row is not added.
                    dr[column.DBcol] = val;
                }
                //Insert row to respective table
                this._Recordset.Tables[TableName].Rows.Add(dr);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Deletes the records of the current office.
        /// </summary>
        /// <param name="TableName"></param>
        internal void DeleteRecords(string TableName)
        {
            try
            {
                //Populate favourite count map
                this.PopulateFavouriteMap(TableName);
                string sql = "DELETE FROM " + TableName + " WHERE "+  Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'";
                // Only the current office's rows are removed. PopulateFavouriteMap above has
                // already copied their favourite counts, so rebuilt rows can get them back through
                // InsertRecord.
                DataRow[] drExisting = this._Recordset.Tables[TableName].Select(Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'");
                foreach (DataRow dr in drExisting)
                {
                    // Delete followed by AcceptChanges removes the rows from the table outright
                    // instead of leaving them marked deleted.
                    dr.Delete();
                }
                this._Recordset.Tables[TableName].AcceptChanges();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Counts the records of the current office.
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        internal int RecordCount(string TableName)
        {
            int Count = 0;
            try
            {
                // Counts every row carrying the current office id, whatever its orphan flag.
                string sql = Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'";
                DataRow[] drExisting = this._Recordset.Tables[TableName].Select(sql);
                if (drExisting != null)
                {
                    Count = drExisting.Length;
                }
                return Count;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                return Count;
            }
        }

        /// <summary>
        /// Rebuilds SIManager.Favourite from the current office's rows whose favourite count is
        /// above zero. The map is cleared even when TableName is empty, and stays empty when the
        /// query fails, because a null table makes the loop throw into the catch.
        /// </summary>
        internal void PopulateFavouriteMap(string TableName)
        {
            try
            {
                _SIManager.Favourite.Clear();
                if (string.IsNullOrEmpty(TableName))
                {
                    return;
                }
                string sql = Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "' AND " + Constants.Database.COL_FAVOURITE_COUNT + " > 0";
                DataTable oTable = null;
                oTable = CmdExecuteQuery(sql, TableName);
                foreach (DataRow dr in oTable.Rows)
                {

                    if (oTable.Rows.Count == 0)
                    {
                        break;
                    }
                    for (int i = 0; i < oTable.Columns.Count; i++)
                    {
                        // The column loop repeats the same lookup for each column; the ContainsKey
                        // check below keeps the repeats from adding anything.
                        string ReportId = dr[Constants.Database.COL_REPORTID].ToString();
                        ReportId = ReportId.Trim();
                        int fav = Convert.ToInt32(dr[Constants.Database.COL_FAVOURITE_COUNT]);

                        // When an office has the same report id twice, the first row's count is
                        // kept.
                        if (!_SIManager.Favourite.ContainsKey(ReportId))
                        {
                            _SIManager.Favourite.Add(ReportId, fav);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Inserts the favourites not found in the cache as orphan records.
        /// </summary>
        /// <param name="TableName"></param>
        internal void InsertOrphanRecords(string TableName)
        {
            try
            {
                SmartUtil.LogMessage("Inserting Orphan Records");
                // Each report id still in the map has no cached report, so it is added as an
                // orphan row that keeps its favourite count. The map is not changed here, so a
                // second call adds the same rows again.
                IEnumerator<string> enumKeys = _SIManager.Favourite.Keys.GetEnumerator();

                while (enumKeys.MoveNext())
                {
                    DataRow dr = this._Recordset.Tables[TableName].NewRow();
                    string formNumber = enumKeys.Current;
                    string strfavCount = _SIManager.Favourite[formNumber].ToString();
                    // get all the attributes
                    IEnumerator<Column> attrEnum = _SIManager.ColumnMap[TableName].Values.GetEnumerator();
                    string columns = string.Empty;
                    string values = string.Empty;

                    while (attrEnum.MoveNext())
                    {
                        if (!string.IsNullOrEmpty(columns))
                        {
                            columns += ",";
                        }
                        if (!string.IsNullOrEmpty(values))
                        {
                            values += ",";
                        }

                        Column column = attrEnum.Current;
                        string val = string.Empty;

                        //Report ID
                        if (column.DBcol.CompareTo(Constants.Database.COL_REPORTID) == 0)
                        {
                            val = formNumber;
                        }
                            //Favourite Count
                        else if (column.DBcol.CompareTo(Constants.Database.COL_FAVOURITE_COUNT) == 0)
                        {
                            val = strfavCount;
                        }
                        else if (column.DBcol.CompareTo(Constants.Database.COL_ORPHAN) == 0)
                        {
                            // ORPHAN = 1 keeps these rows out of ReadReportCacheTable and
                            // GetFavouriteRecords, which both filter on ORPHAN <> 1.
                            val = "1";
                        }
                        else
                        {
                            // Int32 columns such as RTOPTION get 0, as InsertRecord does for an
                            // empty value; text columns stay empty.
                            val = (dr.Table.Columns[column.DBcol].DataType == typeof(string)) ? string.Empty : "0";
                        }

                        columns += column.DBcol;
                        //Append val in case of text and without in case of integer
                        values += (column.ColumnType == Column.eColumnType.INT) ? val : "'" + val + "'";
                        // String values are converted by the column type, so "0" is stored as an
                        // integer in Int32 columns.
                        dr[column.DBcol] = val;
                    }
                    //Insert row to respective table
                    this._Recordset.Tables[TableName].Rows.Add(dr);
                }
                SmartUtil.LogMessage("COMPLETED Inserting Orphan Records");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the favourite counts to the report cache.
        /// </summary>
        internal void UpdateFavouriteInDB()
        {
            try
            {
                // Writes each count in SIManager.Favourite to the matching report-cache row of the
                // current office; ids with no such row are skipped.
                IEnumerator<string> enumKeys = _SIManager.Favourite.Keys.GetEnumerator();
                string sql = string.Empty;
                string officeId = this._SIManager.SOOfficeId;
                while (enumKeys.MoveNext())
                {
                    string ReportId = enumKeys.Current;
                    string favCount = _SIManager.Favourite[ReportId].ToString();
                    //Create Update Script
                    sql = "UPDATE " + Constants.Database.TABLE_REPORTCACHE + " SET " + Constants.Database.COL_FAVOURITE_COUNT + "= " + favCount + " WHERE " + Constants.Database.COL_REPORTID + " = '" + ReportId + "' AND " + Constants.Database.COL_OFFICEID + " = '" + officeId + "'";
                    //Update the dataset
                    DataRow[] drExisting = this._Recordset.Tables[Constants.Database.TABLE_REPORTCACHE].Select(Constants.Database.COL_REPORTID + " = '" + ReportId + "' AND " + Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "'");
                    if (drExisting != null && drExisting.Length != 0)
                    {
                        // Only the first matching row is updated if the office holds the report
                        // more than once; the count text is converted to Int32 by the column.
                        drExisting[0][Constants.Database.COL_FAVOURITE_COUNT] = favCount;
                    }
                    // Runs once per entry; the changes stay in memory until the next save.
                    this._Recordset.Tables[Constants.Database.TABLE_REPORTCACHE].AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        internal SmartObjectArray GetFavouriteRecords()
        {
            SmartObjectArray oSmartArray = null;
            try
            {
                string sql = Constants.Database.COL_OFFICEID + " = '" + _SIManager.SOOfficeId + "' AND " + Constants.Database.COL_FAVOURITE_COUNT + " > 0 AND ORPHAN <> 1 ";
                DataTable oTable = null;
                oTable = CmdExecuteQuery(sql, Constants.Database.TABLE_REPORTCACHE);
                if (oTable.Rows.Count > 0)
                {
                    // Sorting is done only when rows exist because the empty result from
                    // CmdExecuteQuery has no columns, and sorting on a missing column would throw.
                    // DefaultView.ToTable returns a new table in descending count order, so the
                    // rows kept below are the highest counts.
                    oTable.DefaultView.Sort = Constants.Database.COL_FAVOURITE_COUNT + " DESC";
                    oTable = oTable.DefaultView.ToTable();
                }
                // With 8 matching rows and a limit of 5, the 5 highest counts are kept; with 3
                // rows, all 3 are.
                oTable = GetTopNRows(oTable, Constants.Globals.SHOW_FAVOURITE_COUNT);
                //Create SmartObjects
                oSmartArray = CreateSmartArray(oTable, Constants.Database.TABLE_REPORTCACHE);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oSmartArray;
        }

        /// <summary>
        /// Returns the first n rows of the table.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private DataTable GetTopNRows(DataTable dt, int n)
        {
            // Clone copies the columns but no rows, so the result keeps the schema even when
            // nothing is imported.
            DataTable oTable = dt.Clone();
            try
            {
                // n is clamped to the row count, so asking for more rows than exist returns all of
                // them; zero or a negative n returns an empty table.
                if (dt.Rows.Count < n)
                {
                    n = dt.Rows.Count;
                }
                for (int i = 0; i < n; i++)
                {
                    oTable.ImportRow(dt.Rows[i]);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oTable;
        }

        private void SerializeDataset()
        {
            try
            {
                // FileMode.Create replaces any existing file, so each save rewrites the whole
                // database.
                FileStream fsOut = new FileStream(GetDBFilePath(), FileMode.Create);
                // Writing the schema with the data lets ReadSchema restore column types such as
                // the Int32 columns on load; the file holds XML whatever its extension.
                this._Recordset.WriteXml(fsOut, XmlWriteMode.WriteSchema);
                fsOut.Close();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void DeSerializeDataset()
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader refuses DTDs and resolves no external resources, so a file containing
                // a DOCTYPE fails to load and goes to the catch below.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (FileStream fsIn = new FileStream(GetDBFilePath(), FileMode.Open))
                using (XmlReader xmlReader = XmlReader.Create(fsIn, settings))
                {
                    // Reading into a separate DataSet means a failed read leaves the current one
                    // unchanged.
                    DataSet oDataSet = new DataSet();
                    oDataSet.ReadXml(xmlReader, XmlReadMode.ReadSchema);
                    // The previous set's rows are cleared before the new set takes its place.
                    this._Recordset.Clear();
                    this._Recordset = oDataSet;
                    //Adding column IMGID
                    if (this._Recordset != null)
                    {
                        if (this._Recordset.Tables[Constants.Database.TABLE_REPORTCACHE] != null)
                        {
                            // A file saved without the image-id column gets that column added,
                            // with no values, so later reads and inserts that map it find it.
                            if (!(this._Recordset.Tables[Constants.Database.TABLE_REPORTCACHE].Columns.Contains(Constants.Database.COL_IMGID)))
                            {
                                this._Recordset.Tables[Constants.Database.TABLE_REPORTCACHE].Columns.Add(Constants.Database.COL_IMGID, System.Type.GetType("System.String"));
                                this._Recordset.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                //An unreadable cache file is rebuilt
                if (this._Recordset.Tables.Count == 0)
                {
                    // Runs only when no tables are loaded; since a failed read leaves the previous
                    // DataSet in place, a populated set is kept as is. The next save then writes
                    // the new empty tables over the unreadable file.
                    this.CreateTables();
                }
            }
        }
        #endregion Public Methods
    }
}
