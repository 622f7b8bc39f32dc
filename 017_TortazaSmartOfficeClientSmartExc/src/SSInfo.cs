/*
 * Holds the layout of one list read from an SS element in an XML configuration: its flags, its
 * columns and its list-view groups. ReadFormXml parses the element's attributes, then reads the
 * Column and Group elements that follow into two hashtables. Column ids and group keys count up
 * from 0 in document order. List setup walks column ids from 0 to LastColumnIndex through the
 * indexer and group keys from 0 below GroupCount through GetListViewGroup, so it depends on that
 * numbering. Errors are logged through SmartUtil.LogException and not rethrown.
 */
using System;
using System.Collections;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal class SSInfo
    {
        #region Inner classes

        public delegate void IsTrue(Column oColumn);

        #endregion

        #region member variables

        private string m_id;
        private string m_desc;
        private int m_sortColIndex;
        private bool m_singleCheck;
        private bool m_hasCheckListView;
        private bool m_selectLast;
        private bool m_sortable;
        private bool m_InsertAtTop;

        /// <summary>
        /// Maps each column's int id to its Column. ReadFormXml adds ids 0, 1, 2… in the order the
        /// Column elements appear, so each key equals the Id it stores.
        /// </summary>
        private Hashtable HTableColumn;
        /// <summary>
        /// Maps a 0-based counter to each Group in document order. The same count is stored as the
        /// group's Order, so key and Order match.
        /// </summary>
        private Hashtable HTableGroup;

        #endregion

        #region Constructors

        /// <summary>
        /// Only the id and the tables are set here. The flags start false, SortColIndex starts at 0
        /// and Desc is null until ReadFormXml runs.
        /// </summary>
        public SSInfo()
        {
            m_id = string.Empty;
            HTableColumn = new Hashtable();
            HTableGroup = new Hashtable();
        }

        #endregion

        #region Read Configuration

        public int ColumnCount
        {
            get
            {
                return HTableColumn.Count;
            }
        }

        public int GroupCount
        {
            get
            {
                return HTableGroup.Count;
            }
        }

        /// <summary>
        /// This property returns the highest column id
        /// </summary>
        public int LastColumnIndex
        {
            get
            {
                // Starts at 0, so an empty table also reports 0, and the indexer then returns null
                // for id 0. Example: keys 0, 1 and 4 give 4.
                int nMaxCount = 0;
                try
                {
                    IEnumerator oEnum = HTableColumn.Keys.GetEnumerator();
                    while (oEnum.MoveNext())
                    {
                        // Keeps the larger of the running maximum and the current key. The
                        // unboxing to int holds because ReadFormXml only adds int keys.
                        nMaxCount = nMaxCount > ((int)oEnum.Current) ? nMaxCount : ((int)oEnum.Current);
                    }
                }
                catch (Exception oException)
                {
                    SmartUtil.LogException(oException);
                }
                return nMaxCount;
            }
        }

        /// <summary>
        /// This method returns the total width of the columns that are Visible
        /// </summary>
        public int GetSSWidth()
        {
            // Hidden columns add nothing. Example: widths 100 (visible), 50 (hidden) and 80
            // (visible) give 180, and an empty table gives 0.
            int nWidth = 0;
            try
            {
                IEnumerator oEnum = HTableColumn.Values.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    Column oColumn = (Column)oEnum.Current;
                    if (oColumn.Visible)
                        nWidth += oColumn.Width;
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return nWidth;
        }

        /// <summary>
        /// Finds a column by its SIcol name with a linear scan and returns null when none matches.
        /// Hashtable order is not document order, so if two columns share a name, either one may be
        /// returned.
        /// </summary>
        public Column GetSIColumn(string SICol)
        {
            Column oColumn = null;
            try
            {
                IEnumerator oEnum = HTableColumn.Values.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    Column c = (Column)oEnum.Current;
                    if (c.SIcol == SICol)
                    {
                        oColumn = c;
                        break;
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oColumn;
        }

        /// <summary>
        /// Linear scan comparing each Column's Id property, returning null when none matches.
        /// </summary>
        public Column GetSIColumn(int Id)
        {
            Column oColumn = null;
            try
            {
                IEnumerator oEnum = HTableColumn.Values.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    Column c = (Column)oEnum.Current;
                    if (c.Id == Id)
                    {
                        oColumn = c;
                        break;
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oColumn;
        }

        /// <summary>
        /// Removes the entry keyed by Id once a column carrying that Id is found. If no column has
        /// that Id, nothing changes.
        /// </summary>
        public void DeleteSIColumn(int Id)
        {
            try
            {
                IEnumerator oEnum = HTableColumn.Values.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    Column c = (Column)oEnum.Current;
                    if (c.Id == Id)
                    {
                        HTableColumn.Remove(Id);
                        // Leaving the loop right after Remove matters, because a Hashtable
                        // enumerator cannot continue once the table has changed.
                        break;
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// This indexer returns the column with the specified id, or null if there is none.
        /// Column ids are assigned in the order the columns appear in the xml file, starting at 0.
        /// </summary>
        public Column this[int nIndex]
        {
            get
            {
                // Ids with no entry, such as gaps left by DeleteSIColumn, come back as null
                // instead of failing.
                if (!HTableColumn.ContainsKey(nIndex))
                    return null;
                return (Column)HTableColumn[nIndex];
            }
        }

        /// <summary>
        /// This method reads the SS node and sets the member variables
        /// </summary>
        private void ReadeFormAttr(XmlTextReader oXmlReader)
        {
            try
            {
                // GetAttribute returns null for a missing attribute, so Id and Desc can become
                // null.
                m_id = oXmlReader.GetAttribute("id");
                m_desc = oXmlReader.GetAttribute("DescId");
                // A missing SortColIndex converts to 0. A non-numeric value throws, and then the
                // flags after it are not read, because the catch ends the method.
                m_sortColIndex = Convert.ToInt16(oXmlReader.GetAttribute("SortColIndex"));
                m_singleCheck = SmartUtil.ToBool(oXmlReader.GetAttribute("SingleCheck"));
                m_hasCheckListView = SmartUtil.ToBool(oXmlReader.GetAttribute("HasCheckListView"));
                m_selectLast = SmartUtil.ToBool(oXmlReader.GetAttribute("SelectLastRecord"));
                m_sortable = SmartUtil.ToBool(oXmlReader.GetAttribute("Sortable"));
                m_InsertAtTop =SmartUtil.ToBool( oXmlReader.GetAttribute("InsertItemAtTop"));
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Expects the reader to be on an SS element. Afterwards the tables hold every attributed
        /// Column and Group element read up to the next SS start element or the end of input.
        /// </summary>
        public void ReadFormXml(XmlTextReader oXmlReader)
        {
            try
            {
                ReadeFormAttr(oXmlReader);
                // Keeps the reader on the SS element so the loop's first Read lands on its first child.
                oXmlReader.MoveToElement();
                // The counters start at -1 and are pre-incremented, so the first column, the first
                // visible column and the first group each get 0.
                int nColCount = -1;
                int nOrder = -1;
                
                int nGroupCount = -1;
                int nGroupOrder = -1;
                
                while (oXmlReader.Read())
                {
                    if (oXmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Elements with no attributes are skipped without touching any counter.
                        if (oXmlReader.AttributeCount == 0)
                            continue;
                        if (oXmlReader.Name.CompareTo("Column") == 0)
                        {
                            Column oColumn = new Column();
                            // Every column gets an id, visible or not, but only visible columns
                            // get an Order. Example: visible, hidden, visible give ids 0, 1 and 2,
                            // and orders 0 and 1 for the first and third.
                            oColumn.Id = ++nColCount;
                            oColumn.ReadColumnXml(oXmlReader);
                            // Visible is tested after ReadColumnXml, because that call parses the
                            // attributes it comes from.
                            if (oColumn.Visible)
                                oColumn.Order = ++nOrder;
                            HTableColumn.Add(oColumn.Id, oColumn);
                        }
                        // A Column element also reaches this test. Its name matches neither Group
                        // nor SS, so nothing more happens for it.
                        if (oXmlReader.Name.CompareTo("Group") == 0)
                        {
                            Group oGroup = new Group();
                            oGroup.ReadeGroupAttr(oXmlReader);
                            oGroup.Order = ++nGroupOrder;
                            HTableGroup.Add(++nGroupCount, oGroup);
                        }
                        else if (oXmlReader.Name.CompareTo("SS") == 0)
                        {
                            // Stops at the next SS start element, leaving the following content
                            // unread.
                            break;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        #endregion

        #region Utility functions

        public Group GetListViewGroup(int Id)
        {
            Group oGroup = null;
            try
            {
                // Hashtable's indexer returns null for an absent key, so a missing group gives
                // null without an exception.
                oGroup = (Group)HTableGroup[Id];
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oGroup;
        }

        #endregion

        #region Properties
        public string Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Desc
        {
            get { return m_desc; }
            set { m_desc = value; }
        }
        public int SortColIndex
        {
            get { return m_sortColIndex; }
            set { m_sortColIndex = value; }
        }
        public bool SingleCheck
        {
            get { return m_singleCheck; }
            set { m_singleCheck = value; }
        }
        public bool HasCheckListView
        {
            get { return m_hasCheckListView; }
            set { m_hasCheckListView = value; }
        }


        public bool HasSelectLastRecord
        {
            get { return m_selectLast; }
            set { m_selectLast = value; }
        }

        public bool Sortable
        {
            get { return m_sortable; }
            set { m_sortable = value; }
        }

        public bool InsertItemAtTopOfList
        {
            get { return m_InsertAtTop; }
            set { m_InsertAtTop = value; }
        }
        #endregion
    }
}
