using System;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// One column of a response template: the SmartObject attribute (sicol) and the XPath of its
    /// value inside a record (empty: the record's whole text; __NULL: always empty).
    /// Copy of SmartReportPro.ResponseColumn (026).
    /// </summary>
    class ResponseColumn
    {
        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string __NULL = "__NULL";

        private string m_sicolumn = string.Empty;
        private string m_xpath = string.Empty;

        public string sicolumn
        {
            get { return m_sicolumn; }
        }
        public string xpath
        {
            get { return m_xpath; }
        }

        public ResponseColumn(XElement nodecolumn)
        {
            try
            {
                var xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                m_sicolumn = xattr != null ? xattr.Value : string.Empty;
                xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                m_xpath = xattr != null ? xattr.Value : string.Empty;
            }
            catch (Exception)
            {
            }
        }
    }
}
