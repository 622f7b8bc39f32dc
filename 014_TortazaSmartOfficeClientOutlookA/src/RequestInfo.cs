/*
 * Carries the parameters and results of one request: the request string and its arguments, a table
 * name, header and node names, flags, a DataTable, a response DataSet and a list of table names to
 * merge. Callers fill the properties and can call Reset to reuse the same object for the next
 * request.
 */
using System.Collections.Generic;
using System.Data;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class RequestInfo
    {
        #region "Properties"
        private string _Request = string.Empty;
        internal string Request
        {
            get { return _Request; }
            set { _Request = value; }
        }
        /// <summary>
        /// Null until set, and Reset puts it back to null rather than an empty array.
        /// </summary>
        private object[] _args;
        internal object[] Args
        {
            get { return _args; }
            set { _args = value; }
        }
        private string _TableName = string.Empty;
        internal string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        private string _HeaderTextNode = string.Empty;
        internal string HeaderTextNode
        {
            get { return _HeaderTextNode; }
            set { _HeaderTextNode = value; }
        }
        private bool _DeleteID = false;
        internal bool DeleteID
        {
            get { return _DeleteID; }
            set { _DeleteID = value; }
        }
        private DataTable _dt;
        internal DataTable dt
        {
            get { return _dt; }
            set { _dt = value; }
        }
        private DataSet _ResponseDataset;
        internal DataSet ResponseDataset
        {
            get { return _ResponseDataset; }
            set { _ResponseDataset = value; }
        }
        private List<string> _TablestoMerge = new List<string>();
        internal List<string> TablestoMerge
        {
            get { return _TablestoMerge; }
            set { _TablestoMerge = value; }
        }
        /// <summary>
        /// Not cleared by Reset, so its value carries over to the next request unless the caller
        /// sets it again.
        /// </summary>
        internal bool IsDatasetNeeded { get; set; }
        private string _NodetoRemove = string.Empty;
        internal string NodeToRemove
        {
            get { return _NodetoRemove; }
            set { _NodetoRemove = value; }
        }
        private bool _SkipMoreRecords = false;
        internal bool SkipMoreRecords
        {
            get { return _SkipMoreRecords; }
            set { _SkipMoreRecords = value; }
        }
        #endregion
        /// <summary>
        /// Returns every other field to its initial value; TablestoMerge gets a new list instead of
        /// being cleared, so a list reference taken earlier keeps its old entries.
        /// </summary>
        internal void Reset()
        {
            Request = string.Empty;
            _args = null;
            _TableName = string.Empty;
            _HeaderTextNode = string.Empty;
            _DeleteID = false;
            _dt = null;
            _ResponseDataset = null;
            _TablestoMerge = new List<string>();
            _NodetoRemove = string.Empty;
            _SkipMoreRecords = false;
        }
    }
}
