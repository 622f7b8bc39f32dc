/*
 * Describes how one response is turned into records. It records the request id, where the record
 * container lies (rootpath plus an optional containerpath), which child element is a record, and
 * where each record's id sits. It is built from an XmlNode or an XElement, reading the attributes
 * first and then creating one ResponseColumn per child element, keyed by that column's sicol.
 * SIHelper.ParseResponse walks the columns by position through ColumnCount and the indexer, while
 * GetColumn finds a column by name. Exceptions while reading are swallowed, so a bad template
 * produces a partly filled object instead of an error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class ResponseTemplate
    {
        public static readonly string RES_ATTR_REQUESTID = "requestid";
        public static readonly string RES_ATTR_IDPATH = "idpath";
        public static readonly string RES_ATTR_XATTR = "xattr";
        public static readonly string RES_ATTR_ROOTPATH = "rootpath";
        public static readonly string RES_ATTR_RECORDNODE = "recordnode";
        public static readonly string RES_ATTR_CONTAINERPATH = "containerpath";

        private string m_requestid;
        private string m_idpath;
        private string m_xattr;
        private string m_rootpath;
        private string m_recordnode;
        private string m_containerpath;
        /// <summary>
        /// Maps sicol to column. A duplicate key makes Add throw, which ends the reading of the
        /// remaining child elements.
        /// </summary>
        private Dictionary<string, ResponseColumn> m_HTableResponseColumn;
        
        #region Getters
        public int ColumnCount
        {
            get { return m_HTableResponseColumn.Count; }
        }
        public string requestid
        {
            get { return m_requestid; }
        }
        public string idpath
        {
            get { return m_idpath; }
        }
        public string xattr
        {
            get { return m_xattr; }
        }
        public string rootpath
        {
            get { return m_rootpath; }
        }
        public string recordnode
        {
            get { return m_recordnode; }
        }
        public string containerpath
        {
            get { return m_containerpath; }
        }
        #endregion
        /// <summary>
        /// The fields are defaulted before Read, so attributes missing from the element read as
        /// empty rather than null.
        /// </summary>
        public ResponseTemplate(XmlNode nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new Dictionary<string, ResponseColumn>();
            Read(nodemain);
        }


        /// <summary>
        /// Builds the template from an XElement, with the same defaults as the XmlNode constructor.
        /// </summary>
        public ResponseTemplate(XElement nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new Dictionary<string, ResponseColumn>();
            Read(nodemain);
        }

        private void Read(XmlNode nodemain)
        {
            try
            {
                int count;
                if (nodemain.Attributes.Count > 0)
                {
                    XmlAttribute xattr = nodemain.Attributes[RES_ATTR_REQUESTID];
                    m_requestid = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attributes[RES_ATTR_IDPATH];
                    m_idpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attributes[RES_ATTR_ROOTPATH];
                    m_rootpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attributes[RES_ATTR_RECORDNODE];
                    m_recordnode = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attributes[RES_ATTR_CONTAINERPATH];
                    m_containerpath = xattr != null ? xattr.Value : string.Empty;
                }
                // Every element child node becomes a column, and
                // repeated sicol keys throw.
                count = nodemain.ChildNodes.Count;
                ResponseColumn temp;
                for (int i = 0; i < count; i++)
                {
                    if (nodemain.ChildNodes[i].NodeType != XmlNodeType.Element)
                        continue;
                    temp = new ResponseColumn(nodemain.ChildNodes[i]);
                    m_HTableResponseColumn.Add(temp.sicolumn, temp);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the template attributes when any are present, then adds one column per child
        /// element in document order. A repeated sicol throws inside the loop, the empty catch
        /// swallows it, and the columns after the duplicate are never added.
        /// </summary>
        private void Read(XElement nodemain)
        {
            try
            {
                if (nodemain.HasAttributes)
                {
                    var xattr = nodemain.Attribute(RES_ATTR_REQUESTID);
                    m_requestid = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attribute(RES_ATTR_IDPATH);
                    m_idpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attribute(RES_ATTR_XATTR);
                    m_xattr = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attribute(RES_ATTR_ROOTPATH);
                    m_rootpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attribute(RES_ATTR_RECORDNODE);
                    m_recordnode = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodemain.Attribute(RES_ATTR_CONTAINERPATH);
                    m_containerpath = xattr != null ? xattr.Value : string.Empty;
                }

                foreach (XElement sub in nodemain.Elements())
                {
                    ResponseColumn temp = new ResponseColumn(sub);
                    m_HTableResponseColumn.Add(temp.sicolumn, temp);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds a column by its sicol name and returns null when the template has no such column.
        /// </summary>
        public ResponseColumn GetColumn(string SIColumn)
        {
            if (m_HTableResponseColumn.ContainsKey(SIColumn))
            {
                return m_HTableResponseColumn[SIColumn];
            }
            return null;
        }

        /// <summary>
        /// Returns the column at a position by stepping a fresh dictionary enumerator nIndex + 1
        /// times, so each call costs time in proportion to the index. For nIndex 2, the loop calls
        /// MoveNext three times and returns the third entry enumerated.
        /// </summary>
        public ResponseColumn this[int nIndex]
        {
            get
            {
                ResponseColumn result = null;
                try
                {
                    // Out-of-range indexes, negatives included, skip the walk and return null.
                    // This check is what keeps MoveNext from running past the last entry.
                    if (nIndex >= 0 && nIndex < m_HTableResponseColumn.Count)
                    {
                        IDictionaryEnumerator etor = m_HTableResponseColumn.GetEnumerator();
                        while (nIndex >= 0)
                        {
                            etor.MoveNext();
                            nIndex -= 1;
                        }
                        result = etor.Value as ResponseColumn;
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
                return result;
            }
        }
    }
}
