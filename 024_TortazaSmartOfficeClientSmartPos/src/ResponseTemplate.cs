using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// One template of SmartPostResource.SIResponseTemplates: where the records of a response are
    /// (rootpath/containerpath, recordnode), the XPath of their id, and their columns in order.
    /// </summary>
    class ResponseTemplate
    {
        private string m_requestid = string.Empty;
        private string m_idpath = string.Empty;
        private string m_xattr = string.Empty;
        private string m_rootpath = string.Empty;
        private string m_recordnode = string.Empty;
        private string m_containerpath = string.Empty;
        private List<ResponseColumn> m_Columns = new List<ResponseColumn>();

        public ResponseTemplate(XElement nodemain)
        {
            m_requestid = Attr(nodemain, "requestid");
            m_idpath = Attr(nodemain, "idpath");
            m_xattr = Attr(nodemain, "xattr");
            m_rootpath = Attr(nodemain, "rootpath");
            m_recordnode = Attr(nodemain, "recordnode");
            m_containerpath = Attr(nodemain, "containerpath");
            foreach (XElement sub in nodemain.Elements())
                m_Columns.Add(new ResponseColumn(sub));
        }

        private static string Attr(XElement node, string name)
        {
            XAttribute attr = node.Attribute(name);
            return attr != null ? attr.Value : string.Empty;
        }

        public string requestid { get { return m_requestid; } }
        public string idpath { get { return m_idpath; } }
        public string xattr { get { return m_xattr; } }
        public string rootpath { get { return m_rootpath; } }
        public string recordnode { get { return m_recordnode; } }
        public string containerpath { get { return m_containerpath; } }
        public int ColumnCount { get { return m_Columns.Count; } }

        public ResponseColumn this[int index]
        {
            get { return m_Columns[index]; }
        }
    }
}
