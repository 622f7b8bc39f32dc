/*
 * Holds the four attribute values of one response-column element, read once at construction from
 * either an XmlNode or an XElement and exposed through read-only properties. Both constructors set
 * every field to string.Empty before reading, so a missing or unreadable node leaves an empty
 * column rather than nulls.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal class ResponseColumn
    {
        /// <summary>
        /// Attribute names that Read looks up on the element, matched exactly as written.
        /// </summary>
        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string RES_COLUMN_ATTR_XATTR = "xattr";
        public static readonly string RES_COLUMN_ATTR_PKEY = "pkey";

        private string m_sicolumn;
        private string m_xpath;
        private string m_xattr;
        private string m_pkey;

        public ResponseColumn( XmlNode nodecolumn )
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;

            Read( nodecolumn );
        }

        public ResponseColumn(XElement nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;

            Read(nodecolumn);
        }

        /// <summary>
        /// If the node has no attributes, all four values stay string.Empty, including pkey.
        /// Exceptions, such as from a null node or a node whose Attributes is null, are swallowed
        /// and keep whatever fields were already set.
        /// </summary>
        private void Read( XmlNode nodecolumn )
        {
            try
            {
                if ( nodecolumn.Attributes.Count > 0 )
                {
                    XmlAttribute attrval = nodecolumn.Attributes[ RES_COLUMN_ATTR_SICOL ];
                    m_sicolumn = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attributes[ RES_COLUMN_ATTR_XPATH ];
                    m_xpath = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attributes[ RES_COLUMN_ATTR_XATTR ];
                    m_xattr = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attributes[ RES_COLUMN_ATTR_PKEY ];
                    // pkey becomes "0" only when the element has other attributes but no pkey
                    // attribute. An element with no attributes at all leaves pkey as string.Empty.
                    m_pkey = attrval != null ? attrval.Value : "0";
                }
            }
            catch ( Exception )
            {

            }

        }

        private void Read(XElement nodecolumn)
        {
            try
            {
                // HasAttributes plays the role of the Count check in the XmlNode overload, so both
                // overloads apply the same defaults.
                if (nodecolumn.HasAttributes)
                {
                    XAttribute attrval = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                    m_sicolumn = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                    m_xpath = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attribute(RES_COLUMN_ATTR_XATTR);
                    m_xattr = attrval != null ? attrval.Value : string.Empty;

                    attrval = nodecolumn.Attribute(RES_COLUMN_ATTR_PKEY);
                    m_pkey = attrval != null ? attrval.Value : "0";
                }
            }
            catch (Exception)
            {

            }

        }

        public string sicolumn { get { return m_sicolumn; } }
        
        public string xpath { get { return m_xpath; } }
        
        public string xattr { get { return m_xattr; } }
        
        public string pkey { get{ return m_pkey; } }
    }
}
