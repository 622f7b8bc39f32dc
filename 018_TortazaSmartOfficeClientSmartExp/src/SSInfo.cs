/*
 * Loads one form definition from XML into a set of flags and two tables, one of Column objects and
 * one of Group objects, and answers width and column lookups on them. ReadFormXml reads the form
 * element's attributes, then walks the following elements, numbering columns and groups from 0 in
 * document order until an SS element is met. Column keys equal the Column Id, and the lookups and
 * DeleteSIColumn rely on this. Errors are logged rather than thrown, so a failed read keeps
 * whatever was loaded before the failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class SSInfo
    {
        private string m_id;
        private string m_desc;
        private int m_sortColIndex;
        private bool m_singleCheck;
        private bool m_hasCheckListView;
        private bool m_selectLast;
        private bool m_sortable;
        private bool m_InsertAtTop;

        /// <summary>
        /// Keyed by column Id as an int. A Hashtable does not enumerate in insertion order, so the
        /// lookups below scan all values.
        /// </summary>
        private Hashtable HTableColumn;
        /// <summary>
        /// Keyed by a group number counted from 0; the Group's own id attribute is a separate
        /// string.
        /// </summary>
        private Hashtable HTableGroup;

        /// <summary>
        /// m_desc starts as null, and the flags and sort index start at their defaults of false and
        /// 0.
        /// </summary>
        public SSInfo()
        {
            this.m_id = string.Empty;
            HTableColumn = new Hashtable();
            HTableGroup = new Hashtable();
        }

        public int ColumnCount
        {
            get
            {
                return this.HTableColumn.Count;
            }
        }

        public int GroupCount
        {
            get
            {
                return this.HTableGroup.Count;
            }
        }

        public int LastColumnIndex
        {
            get
            {
                // The keys are scanned for the largest because the table is unordered. An empty
                // table and a table holding only column 0 both give 0.
                int nLastColumnIndex = 0;

                try
                {
                    //Note: column Id = Index 
                    IEnumerator ie = this.HTableColumn.Keys.GetEnumerator();
                    while (ie.MoveNext())
                    {
                        nLastColumnIndex = nLastColumnIndex > (int)ie.Current ? nLastColumnIndex : (int)ie.Current;
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }

                return nLastColumnIndex;
            }
        }

        public int GetSSWidth()
        {
            int nWidth = 0;

            try
            {
                IEnumerator ie = this.HTableColumn.Values.GetEnumerator();
                while (ie.MoveNext())
                {
                    Column olumn = (Column)ie.Current;

                    // Hidden columns add nothing; for example, visible widths 100 and 50 plus a
                    // hidden 80 give 150.
                    if (olumn.Visible)
                        nWidth += olumn.Width;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return nWidth;
        }
        public Column GetSIColumn(string SICol)
        {
            Column RetColumn = null;

            try
            {
                IEnumerator ie = HTableColumn.Values.GetEnumerator();
                while (ie.MoveNext())
                {
                    Column ssColumn = (Column)ie.Current;

                    // The first match in table order is returned, so if two columns share a SIcol
                    // either may come back; the result is null when none matches.
                    if (ssColumn.SIcol == SICol)
                    {
                        RetColumn = ssColumn;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return RetColumn;
        }

        public Column GetSIColumn(int Id)
        {
            Column RetColumn = null;

            try
            {
                IEnumerator ie = HTableColumn.Values.GetEnumerator();
                while (ie.MoveNext())
                {
                    Column ssColumn = (Column)ie.Current;

                    // Matches on Column.Id rather than the key; in tables filled by ReadFormXml
                    // the two are equal.
                    if (ssColumn.Id == Id)
                    {
                        RetColumn = ssColumn;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return RetColumn;
        }

        public void DeleteSIColumn(int Id)
        {
            try
            {
                IEnumerator ie = HTableColumn.Values.GetEnumerator();
                while (ie.MoveNext())
                {
                    if (((Column)ie.Current).Id == Id)
                    {
                        // Removes by key, which relies on each key being equal to its Id. The
                        // break must follow the removal, because enumerating a Hashtable after it
                        // is modified throws.
                        HTableColumn.Remove(Id);
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        public Column this[int nIndex]
        {
            get
            {
                if (!HTableColumn.ContainsKey(nIndex))
                    return null;

                return (Column)HTableColumn[nIndex];
            }
        }


        internal delegate void IsTrue(Column oColumn);
        private void ReadeFormAttr(XmlTextReader oXmlReader)
        {
            try
            {

                this.m_id = oXmlReader.GetAttribute("id");
                this.m_desc = ResourceHelper.GetString(oXmlReader.GetAttribute("DescId"));
                // Attributes are read in sequence, so a value that fails to convert stops the
                // method and leaves the later flags unset. Convert.ToInt16 turns a missing
                // attribute (null) into 0 and throws on non-numeric text.
                this.m_sortColIndex = Convert.ToInt16(oXmlReader.GetAttribute("SortColIndex"));
                this.m_singleCheck = Converter.ToBool(oXmlReader.GetAttribute("SingleCheck"));
                this.m_hasCheckListView = Converter.ToBool(oXmlReader.GetAttribute("HasCheckListView"));
                this.m_selectLast = Converter.ToBool(oXmlReader.GetAttribute("SelectLastRecord"));
                this.m_sortable = Converter.ToBool(oXmlReader.GetAttribute("Sortable"));
                this.m_InsertAtTop = Converter.ToBool(oXmlReader.GetAttribute("InsertItemAtTop"));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        public void ReadFormXml(XmlTextReader oXmlReader)
        {
            try
            {
                // Attributes must be read first, while the reader is still on the form element;
                // moving the reader would change what GetAttribute sees.
                this.ReadeFormAttr(oXmlReader);

                //First read down the element <SI>, the position following <SI>
                oXmlReader.Read();

                int nColumnId = -1;
                int nColumnOrder = -1;
                int nGroupId = -1;
                int nGroupOrder = -1;

                while (oXmlReader.Read())
                {
                    // Only elements that carry attributes are considered, so an SS element with no
                    // attributes does not end the loop.
                    if (oXmlReader.NodeType != XmlNodeType.Element || oXmlReader.AttributeCount == 0)
                        continue;

                    if (oXmlReader.Name.CompareTo("Column") == 0)
                    {
                        // Columns get Ids 0, 1, 2 in document order, and only visible ones get an
                        // Order, counted separately. For example, columns that are visible, hidden
                        // and visible get Ids 0, 1, 2 and Orders 0 and 1.
                        Column oColumn = new Column();
                        //ColoumnId increment

                        oColumn.Id = ++nColumnId;

                        oColumn.ReadColumnXml(oXmlReader);

                        //Column Order increment
                        if (oColumn.Visible)
                            oColumn.Order = ++nColumnOrder;

                        // Hashtable.Add throws on a repeated key, so a second ReadFormXml on the
                        // same instance fails at the first column because the counters restart at
                        // -1; the error is logged and loading stops.
                        HTableColumn.Add(oColumn.Id, oColumn);
                    }

                    // Checked separately from Column; a Column element matches neither Group nor
                    // SS, so it falls through.
                    if (oXmlReader.Name.CompareTo("Group") == 0)
                    {
                        // Group keys and Orders advance together, so each group's key equals its
                        // Order.
                        Group oGroup = new Group();

                        oGroup.ReadeGroupAttr(oXmlReader);

                        //Group Order increment
                        oGroup.Order = ++nGroupOrder;

                        //GroupId increment
                        HTableGroup.Add(++nGroupId, oGroup);
                    }
                    else if (oXmlReader.Name.CompareTo("SS") == 0)
                    {
                        // Reading stops at the first SS element that has attributes, and the
                        // reader is left positioned on it for the caller.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #region Properties
        public string Id
        {
            get
            {
                return this.m_id;
            }

            set
            {
                this.m_id = value;
            }
        }

        public string Desc
        {
            get
            {
                return this.m_desc;
            }

            set
            {
                this.m_desc = value;
            }
        }

        public int SortColIndex
        {
            get
            {
                return this.m_sortColIndex;
            }

            set
            {
                this.m_sortColIndex = value;
            }
        }

        public bool SingleCheck
        {
            get
            {
                return this.m_singleCheck;
            }

            set
            {
                this.m_singleCheck = value;
            }
        }

        public bool HasCheckListView
        {
            get
            {
                return this.m_hasCheckListView;
            }

            set
            {
                this.m_hasCheckListView = value;
            }
        }

        public bool HasSelectLastRecord
        {
            get
            {
                return this.m_selectLast;
            }

            set
            {
                this.m_selectLast = value;
            }
        }

        public bool Sortable
        {
            get
            {
                return this.m_sortable;
            }

            set
            {
                this.m_sortable = value;
            }
        }

        public bool InsertItemAtTopOfList
        {
            get
            {
                return this.m_InsertAtTop;
            }

            set
            {
                this.m_InsertAtTop = value;
            }
        }
        #endregion Properties
    }
}
