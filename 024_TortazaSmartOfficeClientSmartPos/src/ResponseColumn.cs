using System;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// One column of a response template (SmartPostResource.SIResponseTemplates): the SmartObject
    /// attribute it fills (sicol), where its value is in a record (xpath, xattr), and for a column
    /// of type "objs" the template (responseid) its child records are read with.
    /// </summary>
    class ResponseColumn
    {
        public static readonly string TypeObjs = "objs";

        private string m_sicolumn = string.Empty;
        private string m_xpath = string.Empty;
        private string m_xattr = string.Empty;
        private string m_pkey = string.Empty;
        private string m_type = string.Empty;
        private string m_responseid = string.Empty;

        public ResponseColumn(XElement nodecolumn)
        {
            m_sicolumn = Attr(nodecolumn, "sicol");
            m_xpath = Attr(nodecolumn, "xpath");
            m_xattr = Attr(nodecolumn, "xattr");
            m_pkey = nodecolumn.Attribute("pkey") != null ? nodecolumn.Attribute("pkey").Value : "0";
            m_type = Attr(nodecolumn, "type");
            m_responseid = Attr(nodecolumn, "responseid");
        }

        private static string Attr(XElement node, string name)
        {
            XAttribute attr = node.Attribute(name);
            return attr != null ? attr.Value : string.Empty;
        }

        public string sicolumn { get { return m_sicolumn; } }
        public string xpath { get { return m_xpath; } }
        public string xattr { get { return m_xattr; } }
        public string pkey { get { return m_pkey; } }
        public string Type { get { return m_type; } }
        public string ResponseId { get { return m_responseid; } }
    }
}
