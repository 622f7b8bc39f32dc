/*
 * Turns one response-template XML element, given either as an XmlNode or as an XElement, into six
 * string settings and a table of ResponseColumn objects, one per child element. Each constructor
 * sets every field to empty and then calls the matching Read overload. Read copies the six named
 * attributes and adds a column for each child element, keyed by its sicolumn value. Any error
 * while reading is swallowed, so a template can be left partly filled. Callers then look up
 * columns by key through GetColumn, or by position through the indexer together with ColumnCount.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    class ResponseTemplate
    {
        string m_requestid;
        string m_idpath;
        string m_xattr;
        string m_rootpath;
        string m_recordnode;
        string m_containerpath;
        /// <summary>
        /// Maps each ResponseColumn.sicolumn value to its ResponseColumn.
        /// </summary>
        Hashtable m_HTableResponseColumn;

        /// <summary>
        /// Fields start as empty strings so that attributes that are absent, or not reached because
        /// Read failed, read back as "" rather than null.
        /// </summary>
        public ResponseTemplate(XmlNode nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new Hashtable();

            Read(nodemain);
        }
        public ResponseTemplate(XElement nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new Hashtable();

            Read(nodemain);
        }

        /// <summary>
        /// Attribute names looked up on the template element itself; each one that is missing
        /// leaves its field empty.
        /// </summary>
        public static readonly String RES_ATTR_REQUESTID = "requestid";
        public static readonly String RES_ATTR_IDPATH = "idpath";
        public static readonly String RES_ATTR_XATTR = "xattr";
        public static readonly String RES_ATTR_ROOTPATH = "rootpath";
        public static readonly String RES_ATTR_RECORDNODE = "recordnode";
        public static readonly String RES_ATTR_CONTAINERPATH = "containerpath";

        void Read(XmlNode nodemain)
        {
            try
            {
                // With no attributes at all, every string field keeps its empty value and only the
                // columns are read.
                if (nodemain.Attributes.Count > 0)
                {
                    XmlAttribute attr = nodemain.Attributes[RES_ATTR_REQUESTID];
                    m_requestid = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attributes[RES_ATTR_IDPATH];
                    m_idpath = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attributes[RES_ATTR_XATTR];
                    m_xattr = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attributes[RES_ATTR_ROOTPATH];
                    m_rootpath = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attributes[RES_ATTR_RECORDNODE];
                    m_recordnode = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attributes[RES_ATTR_CONTAINERPATH];
                    m_containerpath = (attr != null) ? attr.Value : string.Empty;
                }

                // Every child element becomes a column; comment and text nodes are skipped.
                int nCount = nodemain.ChildNodes.Count;
                for (int i = 0; i < nCount; i++)
                {
                    XmlNode node = nodemain.ChildNodes[i];
                    // Comments, text and whitespace children yield no column.
                    if (node.NodeType != XmlNodeType.Element)
                        continue;
                    ResponseColumn resColumn = new ResponseColumn(node);

                    // A duplicate or null sicolumn makes Hashtable.Add throw; the catch below ends
                    // the loop there, keeping the attributes and the columns added so far.
                    m_HTableResponseColumn.Add(resColumn.sicolumn, resColumn);
                }
            }
            catch(Exception)
            {//Error occured while reading response template.
            }
        }
        void Read(XElement nodemain)
        {
            try
            {
                if (nodemain.HasAttributes)
                {
                    XAttribute attr = nodemain.Attribute(RES_ATTR_REQUESTID);
                    m_requestid = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attribute(RES_ATTR_IDPATH);
                    m_idpath = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attribute(RES_ATTR_XATTR);
                    m_xattr = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attribute(RES_ATTR_ROOTPATH);
                    m_rootpath = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attribute(RES_ATTR_RECORDNODE);
                    m_recordnode = (attr != null) ? attr.Value : string.Empty;

                    attr = nodemain.Attribute(RES_ATTR_CONTAINERPATH);
                    m_containerpath = (attr != null) ? attr.Value : string.Empty;
                }

                // Elements() yields only child elements, so this overload needs no node-type
                // check.
                var XResNodes = nodemain.Elements();
                foreach (XElement node in XResNodes)
                {
                    ResponseColumn resColumn = new ResponseColumn(node);

                    m_HTableResponseColumn.Add(resColumn.sicolumn, resColumn);
                }
            }
            catch (Exception)
            { //Error occured while reading response template.
            }
        }


        /// <summary>
        /// Returns null when no column has this key; keys compare with the Hashtable's default
        /// string equality, which is case-sensitive.
        /// </summary>
        public ResponseColumn GetColumn(string SIColumn)
        {
            if (m_HTableResponseColumn.ContainsKey(SIColumn))
                return (ResponseColumn)m_HTableResponseColumn[SIColumn];
            else
                return null;
        }

        public ResponseColumn this[int nIndex]
        {
            get
            {
                ResponseColumn resColumn = null;
                try
                {
                    // An index outside 0 to ColumnCount-1 returns null.
                    if ((nIndex >= 0) && (nIndex < m_HTableResponseColumn.Count))
                    {
                        IDictionaryEnumerator SortedEmployee = m_HTableResponseColumn.GetEnumerator();
                        // The enumerator starts before the first entry, so MoveNext runs nIndex+1
                        // times: index 0 takes one step, index 2 takes three. Positions follow
                        // Hashtable enumeration order, not document order, and each lookup walks
                        // from the start.
                        while (nIndex >= 0)
                        {
                            SortedEmployee.MoveNext();
                            nIndex--;
                        }
                        resColumn = (ResponseColumn)SortedEmployee.Value;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the getter returns null.
                    SIHelper.Instance.LogException(ex);
                }
                return resColumn;
            }
        }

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
    }
}
