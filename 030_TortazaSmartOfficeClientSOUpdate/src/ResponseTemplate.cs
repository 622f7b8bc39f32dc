using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// One SIResponse element of Resources.SIResponsetemplates: where the records of a response
    /// are (rootpath/containerpath/recordnode), the XPath of their id, and their columns.
    /// Copy of SmartReportPro.ResponseTemplate (026), which is internal to SmartReportPro.exe.
    /// </summary>
    class ResponseTemplate
    {
        public static readonly string RES_ATTR_REQUESTID = "requestid";
        public static readonly string RES_ATTR_IDPATH = "idpath";
        public static readonly string RES_ATTR_ROOTPATH = "rootpath";
        public static readonly string RES_ATTR_RECORDNODE = "recordnode";
        public static readonly string RES_ATTR_CONTAINERPATH = "containerpath";

        private string m_requestid = string.Empty;
        private string m_idpath = string.Empty;
        private string m_rootpath = string.Empty;
        private string m_recordnode = string.Empty;
        private string m_containerpath = string.Empty;
        private Dictionary<string, ResponseColumn> m_HTableResponseColumn = new Dictionary<string, ResponseColumn>();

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

        public ResponseTemplate(XElement nodemain)
        {
            try
            {
                var xattr = nodemain.Attribute(RES_ATTR_REQUESTID);
                m_requestid = xattr != null ? xattr.Value : string.Empty;
                xattr = nodemain.Attribute(RES_ATTR_IDPATH);
                m_idpath = xattr != null ? xattr.Value : string.Empty;
                xattr = nodemain.Attribute(RES_ATTR_ROOTPATH);
                m_rootpath = xattr != null ? xattr.Value : string.Empty;
                xattr = nodemain.Attribute(RES_ATTR_RECORDNODE);
                m_recordnode = xattr != null ? xattr.Value : string.Empty;
                xattr = nodemain.Attribute(RES_ATTR_CONTAINERPATH);
                m_containerpath = xattr != null ? xattr.Value : string.Empty;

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
        /// Column n in the order of the template.
        /// </summary>
        public ResponseColumn this[int nIndex]
        {
            get
            {
                ResponseColumn result = null;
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
                return result;
            }
        }
    }
}
