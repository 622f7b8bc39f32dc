/*
 * Holds settings loaded from one XML node: the node's own attributes, its Column children and its
 * Group children. ReadFormXml is the entry point. It reads the attributes, then fills two
 * Hashtables keyed by 0-based position in document order, one of Column objects and one of Group
 * objects. Afterwards, callers fetch columns by key through the indexer or by SIcol through
 * GetSIColumn, and fetch groups through GetListViewGroup; GetSSWidth totals the widths of visible
 * columns. Every method catches and logs its exceptions through SIHelper instead of throwing, so
 * failures show up as defaults, null or partly filled tables.
 */
using System;
using System.Xml;
using System.Collections;

using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal class SSInfo
    {
        #region Data Members

        private static readonly string ATTR_Id = "id";
        public delegate void IsTrue(Column oColumn);

        private string _id;
        private string _desc;
        private int _sortColIndex;
        private bool _singleCheck;
        private bool _hasCheckListView;
        private bool _selectLast;
        private bool _sortable;
        private bool _customizable;
        /// <summary>
        /// Column objects keyed by the run-time Id given in ReadFormXml, which counts 0, 1, 2 in
        /// document order.
        /// </summary>
        private Hashtable _HTableColumn;
        /// <summary>
        /// Group objects keyed by their 0-based position among the Group child nodes.
        /// </summary>
        private Hashtable _HTableGroup;

        private static readonly string ATTR_DescId				= "DescId";
        private static readonly string ATTR_Sortable			= "Sortable";
        private static readonly string ATTR_SingleCheck			= "SingleCheck";
        private static readonly string ATTR_SortColIndex		= "SortColIndex";
        private static readonly string ATTR_HasCheckListView	= "HasCheckListView";
        private static readonly string ATTR_SelectLastRecord	= "SelectLastRecord";        		
        private static readonly string ATTR_Customizable        = "Customizable";

        private static readonly string NODE_Column				= "Column";
        private static readonly string NODE_Group				= "Group";


        #endregion

        #region Properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }


        public int SortColIndex
        {
            get { return _sortColIndex; }
            set { _sortColIndex = value; }
        }

        public bool SingleCheck
        {
            get { return _singleCheck; }
            set { _singleCheck = value; }
        }

        public bool HasCheckListView
        {
            get { return _hasCheckListView; }
            set { _hasCheckListView = value; }
        }

        public bool HasSelectLastRecord
        {
            get { return _selectLast; }
            set { _selectLast = value; }
        }

        public bool Sortable
        {
            get { return _sortable; }
            set { _sortable = value; }
        }

        public bool Customizable
        {
            get { return _customizable; }
            set { _customizable = value; }
        }


        public int GroupCount { get { return _HTableGroup.Count; } }

        #endregion

        #region Init

        public SSInfo()
        {
            _id = String.Empty;
            _desc = String.Empty;
            _sortColIndex = 0;
            _singleCheck = false;
            _hasCheckListView = false;
            // These defaults, such as _selectLast being true, hold only until ReadSSAttributes
            // runs. It overwrites every flag with SmartUtil.ToBool of the attribute text, whether
            // or not the attribute is present.
            _selectLast = true;
            _sortable = false;
            _customizable = false;
            _HTableColumn = new Hashtable();
            _HTableGroup = new Hashtable();
        }

        #endregion

        #region Methods

        public int ColumnCount { get { return _HTableColumn.Count; } }


        public int GetSSWidth()
        {
           int nSSWidth = 0;
            try
            {
                System.Collections.IEnumerator oTabEnum = _HTableColumn.Values.GetEnumerator();
                while (oTabEnum.MoveNext())
                {
                    Column oColumn = (Column)oTabEnum.Current;
                    // Hidden columns add nothing: widths 100 (visible), 50 (hidden) and 80
                    // (visible) give 180.
                    if (oColumn.Visible) nSSWidth = nSSWidth + oColumn.Width;
                }
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
            return nSSWidth;
        }


        public Column GetSIColumn(string SICol)
        {
            Column colObj = null;
            try
            {
                // Hashtable enumeration order is not document order. If several columns share the
                // same SIcol, which of them is returned is not fixed. Null is returned when none
                // match.
                System.Collections.IEnumerator oTabEnum = _HTableColumn.Values.GetEnumerator();
                while (oTabEnum.MoveNext())
                {
                    Column oColumn = (Column)oTabEnum.Current;
                    if (oColumn.SIcol == SICol)
                    {
                        colObj = oColumn;
                        break;
                    }
                }
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
            return colObj;
        }

        public Column this[int nIndex]
        {
            get
            {
                // nIndex is the column Id given in ReadFormXml, not the visible Order; an unknown
                // index gives null.
                if (_HTableColumn == null || !_HTableColumn.ContainsKey(nIndex)) return null;
                return (Column)_HTableColumn[nIndex];
            }
        }

        /// <summary>
        /// Read attribute value from specified XML Node
        /// </summary>
        /// <param name="oXmlNode">XML Node which contains those attribute</param>
        /// <param name="attrName">Name of attribute needs to be read</param>
        /// <returns>Passed Attribute Value</returns>
        private string GetAttributeValue(ref XmlNode oXmlNode, string attrName)
        {
            string attrValue = String.Empty;
            try
            {
                // A missing attribute gives an empty string, and so does a node whose Attributes
                // is null, once the exception is caught and logged below.
                XmlNode oAttribute = oXmlNode.Attributes.GetNamedItem(attrName);
                if (oAttribute != null) attrValue = oAttribute.InnerText;
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
            return attrValue;
        }

        private void ReadSSAttributes(ref XmlNode oXmlNode)
        {
            try
            {
                _id = GetAttributeValue(ref oXmlNode, ATTR_Id);
                _desc = ResourceHelper.GetString(GetAttributeValue(ref oXmlNode, ATTR_DescId));
                // A missing SortColIndex gives an empty string, which leaves the current value in
                // place so that the flags read after it are still read.
                string sortColIndex = GetAttributeValue(ref oXmlNode, ATTR_SortColIndex);
                // Text that is not a valid integer makes Convert.ToInt32 throw. The catch below
                // then skips every flag after this line, and those flags keep their earlier
                // values.
                if (sortColIndex.Length > 0) _sortColIndex = Convert.ToInt32(sortColIndex);
                _singleCheck = SmartUtil.ToBool(GetAttributeValue(ref oXmlNode, ATTR_SingleCheck));
                _hasCheckListView = SmartUtil.ToBool(GetAttributeValue(ref oXmlNode, ATTR_HasCheckListView));
                _selectLast = SmartUtil.ToBool(GetAttributeValue(ref oXmlNode, ATTR_SelectLastRecord));
                _sortable = SmartUtil.ToBool(GetAttributeValue(ref oXmlNode, ATTR_Sortable));
                _customizable = SmartUtil.ToBool(GetAttributeValue(ref oXmlNode, ATTR_Customizable));
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
        }

        public void ReadFormXml(XmlNode oXmlNode)
        {
            try
            {
                ReadSSAttributes(ref oXmlNode);
                int nColId = -1, nColOrder = -1, nGrpId = -1, nGrpOrder = -1;

                XmlNodeList oColumnList = oXmlNode.SelectNodes(NODE_Column);
                foreach (XmlNode oChildNode in oColumnList)
                {
                    Column oColumn = new Column();
                    oColumn.Id = ++nColId;		// Give an ID to each column at run time.
                    oColumn.ReadColumnXml(oChildNode);
                    // Order counts visible columns only and is set after ReadColumnXml has
                    // processed the node. For example, columns that are visible, hidden and
                    // visible get Ids 0, 1 and 2 and Orders 0 and 1; the hidden column is given no
                    // Order here.
                    if (oColumn.Visible) oColumn.Order = ++nColOrder;
                    // Hashtable.Add throws on a duplicate key. A second ReadFormXml call on the
                    // same instance therefore stops at its first column, the exception is logged,
                    // and the tables keep their earlier contents.
                    _HTableColumn.Add(oColumn.Id, oColumn);
                }

                oColumnList = oXmlNode.SelectNodes(NODE_Group);
                foreach (XmlNode oChildNode in oColumnList)
                {
                    Group oGroup = new Group();
                    oGroup.ReadGroupXml(oChildNode);
                    // Both counters start at -1 and advance once per group, so each group's Order
                    // equals its key: 0, 1, 2 and so on.
                    oGroup.Order = ++nGrpOrder;
                    _HTableGroup.Add(++nGrpId, oGroup);
                }
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
        }

        public Group GetListViewGroup(int Id)
        {
            Group oGroup = null;
            try
            {
                // The Hashtable indexer returns null for a missing key rather than throwing, so an
                // unknown Id gives null.
                oGroup = (Group)_HTableGroup[Id];
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
            return oGroup;
        }


        #endregion

    }
}
