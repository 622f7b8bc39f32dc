/*
 * Holds one column description read from the attributes of an XML element, given either as a DOM
 * XmlNode or as a LINQ XElement. Both constructors first set every field to an empty string and
 * then call the matching Read overload. Read copies six named attributes into private fields, and
 * read-only properties expose them afterwards. A missing attribute becomes an empty string, except
 * pkey, which becomes "0". Any exception during reading is swallowed, so the object is still built
 * with whatever fields were set.
 */
using System;


namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// This will create a column to plot date in respcols collection
    /// </summary>
    class ResponseColumn
    {
        /// <summary>
        /// Each field keeps the raw attribute text unparsed and unchecked, including pkey, which is
        /// stored as a string.
        /// </summary>
        private string m_sicolumn;
        private string m_xpath;
        private string m_xattr;
        private string m_pkey;
        private string m_type;
        private string m_responseid;

        /// <summary>
        /// constructor to read the responseColumn information from xmlnode
        /// </summary>
        /// <param name="nodecolumn"></param>
        public ResponseColumn(System.Xml.XmlNode nodecolumn)
        {
            // Blanking the fields before Read means any attribute that Read skips, or never
            // reaches after an exception, reads back as an empty string rather than null.
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            m_type = string.Empty;
            m_responseid = string.Empty;

            Read(nodecolumn);
        }
        /// <summary>
        /// Constructor to read the responseColumn from XElement Node
        /// </summary>
        /// <param name="nodecolumn"></param>
        public ResponseColumn(System.Xml.Linq.XElement nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            m_type = string.Empty;
            m_responseid = string.Empty;

            Read(nodecolumn);
        }
        public static readonly string TypeObjs = "objs";

        /// <summary>
        /// These are the attribute names that both Read overloads look up, matched by exact,
        /// case-sensitive name, so "XPath" would not match "xpath".
        /// </summary>
        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string RES_COLUMN_ATTR_XATTR = "xattr";
        public static readonly string RES_COLUMN_ATTR_PKEY = "pkey";
        public static readonly string RES_COLUMN_ATTR_TYPE = "type";
        public static readonly string RES_COLUMN_ATTR_RESPONSEID = "responseid";
        /// <summary>
        /// this method will read the xmlnode attributes
        /// </summary>
        /// <param name="nodecolumn"></param>
        void Read(System.Xml.XmlNode nodecolumn)
        {
            // If an exception is raised partway through, fields assigned before it keep their
            // values and later ones stay empty, and nothing is logged or rethrown.
            try
            {
                // When the node has no attributes at all, the whole block is skipped and pkey
                // keeps the constructor's empty string instead of "0".
                if (nodecolumn.Attributes.Count > 0)
                {
                    System.Xml.XmlAttribute oAttr;

                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_SICOL];
                    m_sicolumn = (oAttr != null) ? oAttr.Value : string.Empty;

                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_XPATH];
                    m_xpath = (oAttr != null) ? oAttr.Value : string.Empty;

                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_XATTR];
                    m_xattr = (oAttr != null) ? oAttr.Value : string.Empty;
                    // Primary key
                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_PKEY];
                    // The "0" default applies only inside this branch: <col sicol="A"/> gives pkey
                    // "0", while <col/> gives pkey "".
                    m_pkey = (oAttr != null) ? oAttr.Value : "0";

                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_TYPE];
                    m_type = (oAttr != null) ? oAttr.Value : string.Empty;

                    oAttr = nodecolumn.Attributes[RES_COLUMN_ATTR_RESPONSEID];
                    m_responseid = (oAttr != null) ? oAttr.Value : string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method will read the attribute values from the xnode
        /// </summary>
        /// <param name="nodecolumn"></param>
        void Read(System.Xml.Linq.XElement nodecolumn)
        {
            try
            {
                // Same rule as the XmlNode overload: an element with no attributes leaves every
                // field empty, pkey included, while any attribute present turns a missing pkey
                // into "0".
                if (nodecolumn.HasAttributes)
                {
                    System.Xml.Linq.XAttribute oAttr;

                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                    m_sicolumn = (oAttr != null) ? oAttr.Value : string.Empty;

                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                    m_xpath = (oAttr != null) ? oAttr.Value : string.Empty;
                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_XATTR);
                    m_xattr = (oAttr != null) ? oAttr.Value : string.Empty;
                    // Primary key
                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_PKEY);
                    // Reading stays in the same order as the XmlNode overload, so both inputs
                    // produce the same field values for the same markup.
                    m_pkey = (oAttr != null) ? oAttr.Value : "0";

                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_TYPE);
                    m_type = (oAttr != null) ? oAttr.Value : string.Empty;

                    oAttr = nodecolumn.Attribute(RES_COLUMN_ATTR_RESPONSEID);
                    m_responseid = (oAttr != null) ? oAttr.Value : string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Proeprty to get the sicolumn name
        /// </summary>
        public string sicolumn
        {
            // All properties are read-only and return what Read stored at construction; nothing in
            // this class changes the fields afterwards.
            get { return m_sicolumn; }
        }

        /// <summary>
        /// Property to get the xpath 
        /// </summary>
        public string xpath
        {
            get
            {
                return m_xpath;
            }
        }

        /// <summary>
        /// Property to get xattr
        /// </summary>
        public string xattr
        {
            get
            {
                return m_xattr;
            }
        }

        /// <summary>
        /// return the pkey
        /// </summary>
        public string pkey
        {
            get
            {
                return m_pkey;
            }
        }

        /// <summary>
        /// Property to get the type
        /// </summary>
        public string Type
        {
            get
            {
                return m_type;
            }
        }

        /// <summary>
        /// Return the ResponseId
        /// </summary>
        public string ResponseId
        {
            get
            {
                return m_responseid;
            }
        }

    }
}
