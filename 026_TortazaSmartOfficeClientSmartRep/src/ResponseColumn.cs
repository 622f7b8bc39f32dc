/*
 * Holds one response column mapping, read from the sicol, xpath, xattr and pkey attributes of an
 * XmlNode or an XElement. Both constructors reset every field to empty before reading, so a failed
 * read leaves empty strings rather than nulls. An absent attribute reads as empty, except pkey,
 * which falls back to "0". An element with no attributes at all skips reading entirely, so its
 * pkey also stays empty.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class ResponseColumn
    {
        /// <summary>
        /// These attribute names are looked up on the column element, and both Read overloads use
        /// them.
        /// </summary>
        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string RES_COLUMN_ATTR_XATTR = "xattr";
        public static readonly string RES_COLUMN_ATTR_PKEY = "pkey";
        // The xpath that keeps a column with an empty value (read by SOUpdater's SIHelper).
        public static readonly string __NULL = "__NULL";

        private string m_sicolumn;
        private string m_xpath;
        private string m_xattr;
        private string m_pkey;

        #region Getters

        public string sicolumn
        {
            get { return m_sicolumn; }
        }
        public string xpath
        {
            get { return m_xpath; }
        }
        public string xattr
        {
            get { return m_xattr; }
        }
        public string pkey
        {
            get { return m_pkey; }
        }
        #endregion
        public ResponseColumn(XmlNode nodecolumn)
        {
            // The defaults are set before Read because Read swallows its exceptions and may leave
            // any field unassigned.
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            Read(nodecolumn);
        }

        public ResponseColumn(XElement nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            Read(nodecolumn);
        }

        private void Read(XmlNode nodecolumn)
        {
            try
            {
                // On a null node this line throws, and the empty catch swallows it, so the
                // constructor defaults remain.
                if (nodecolumn.Attributes.Count > 0)
                {
                    XmlAttribute xattr = nodecolumn.Attributes[RES_COLUMN_ATTR_SICOL];
                    m_sicolumn = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attributes[RES_COLUMN_ATTR_XPATH];
                    m_xpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attributes[RES_COLUMN_ATTR_XATTR];
                    m_xattr = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attributes[RES_COLUMN_ATTR_PKEY];
                    // pkey defaults to "0" rather than empty. For example, <col sicol="A"/> yields
                    // sicolumn "A", empty xpath and xattr, and pkey "0".
                    m_pkey = xattr != null ? xattr.Value : "0";
                }
            }
            catch (Exception)
            {
            }
        }

        private void Read(XElement nodecolumn)
        {
            try
            {
                // Follows the same rules as the XmlNode overload: when HasAttributes is false,
                // nothing is read and pkey stays empty.
                if (nodecolumn.HasAttributes)
                {

                    var xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                    m_sicolumn = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                    m_xpath = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_XATTR);
                    m_xattr = xattr != null ? xattr.Value : string.Empty;

                    xattr = nodecolumn.Attribute(RES_COLUMN_ATTR_PKEY);
                    m_pkey = xattr != null ? xattr.Value : "0";
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
