/*
 * Holds the display settings of one column, filled from the attributes of an XML node. The
 * constructor sets defaults, and ReadColumnXml then overwrites each field whose attribute it
 * reads, resolving the caption text through ResourceHelper from a caption id. Attributes are
 * fetched by name through GetAttributeValue, which returns an empty string when one is absent.
 * Exceptions are logged through SIHelper and not rethrown.
 */
using System;
using System.Text;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal class Column
    {
        #region Enums
        /// <summary>
        /// The values start at zero, so TEXT is 0, VALUE 1 and DATE 2, and the numeric Type
        /// attribute is cast straight to this enum, so "2" gives DATE.
        /// </summary>
        public enum eColumnType
        {
            TEXT = 0,
            VALUE,
            DATE
        }
        #endregion

        #region Attributes
        private int _id;
        private string _caption;
        private string _sicol;
        private int _width;
        private int _order;
        private bool _visible;
        private string _colvalue;
        private bool _mandatory;
        private int _align;
        private eColumnType _columntype;
        #endregion

        #region Properties
        public int Id { get { return _id; } set { _id = value; } }
        public string Caption { get { return _caption; } set { _caption = value; } }
        public string SIcol { get { return _sicol; } set { _sicol = value; } }
        public int Width { get { return _width; } set { _width = value; } }
        public int Order { get { return _order; } set { _order = value; } }
        public bool Visible { get { return _visible; } set { _visible = value; } }
        public bool Mandatory { get { return _mandatory; } set { _mandatory = value; } }
        public int Align { get { return _align; } set { _align = value; } }
        public eColumnType ColumnType { get { return _columntype; } set { _columntype = value; } }
        
        #endregion

        #region Constructor
        public Column()
        {
            _id = 0;
            _caption = string.Empty;
            _sicol = string.Empty;
            _width = 0;
            // ReadColumnXml never sets the order, so it stays -1 unless it is assigned through the
            // property.
            _order = -1;
            _visible = true;
            _mandatory = false;
            // This matches the value ReadColumnXml uses when the Align attribute is missing or
            // empty.
            _align = -1;
            _columntype = eColumnType.TEXT;
        }
        #endregion

        #region Private Member Methods
        private static readonly string ATTR_CaptionId = "CaptionId";
        private static readonly string ATTR_SIcol = "SIcol";
        private static readonly string ATTR_Width = "Width";
        private static readonly string ATTR_Visible = "Visible";
        private static readonly string ATTR_Mandatory = "Mandatory";
        private static readonly string ATTR_Align = "Align";
        private static readonly string ATTR_Type = "Type";

        /// <summary>
        /// If the node has no attribute collection or the lookup throws, the exception is logged
        /// and the empty string is still returned.
        /// </summary>
        private string GetAttributeValue(ref XmlNode oXmlNode, string attrName)
        {
            string att = string.Empty;
            try
            {
                XmlNode oXmlNodeDetail = oXmlNode.Attributes.GetNamedItem(attrName);

                if (oXmlNodeDetail != null)
                    att = oXmlNodeDetail.InnerText;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return att;
        }
        #endregion

        #region Public Member Methods
        public void ReadColumnXml(XmlNode oXmlNode)
        {
            try
            {
                string val = string.Empty;

                // A missing CaptionId passes an empty string to ResourceHelper.GetString.
                _caption = ResourceHelper.GetString(GetAttributeValue(ref oXmlNode, ATTR_CaptionId));
                _sicol = GetAttributeValue(ref oXmlNode, ATTR_SIcol);
                // A missing or non-numeric Width attribute leaves the width at its earlier value,
                // and the attributes after Width are still read.
                int width;
                if (int.TryParse(GetAttributeValue(ref oXmlNode, ATTR_Width), out width))
                    _width = width;

                val = GetAttributeValue(ref oXmlNode, ATTR_Visible);
                // An absent Visible attribute means visible, while an absent Mandatory attribute
                // below means not mandatory.
                _visible = string.IsNullOrEmpty(val) ? true : SmartUtil.ToBool(val);

                val = GetAttributeValue(ref oXmlNode, ATTR_Mandatory);
                _mandatory = string.IsNullOrEmpty(val) ? false : SmartUtil.ToBool(val);

                val = GetAttributeValue(ref oXmlNode, ATTR_Align);
                // Convert.ToInt32 throws on non-numeric text, so an Align of "left" jumps to the
                // catch, and the Type attribute is then never read, leaving ColumnType unchanged.
                _align = string.IsNullOrEmpty(val) ? -1 : Convert.ToInt32(val);

                val = GetAttributeValue(ref oXmlNode, ATTR_Type);
                _columntype = string.IsNullOrEmpty(val) ? eColumnType.TEXT : (eColumnType)Convert.ToInt32(val);
            }
            catch (Exception ex)
            {
                // Fields assigned before the failing step keep their new values, so a partly
                // failed read leaves a mix of new and earlier settings.
                SIHelper.Instance.LogException(ex);
            }
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Neither the constructor nor ReadColumnXml sets this value, so it stays null until
        /// assigned.
        /// </summary>
        public string ColValue
        {
            get { return _colvalue; }
            set { _colvalue = value; }
        }
        #endregion
    }
}
