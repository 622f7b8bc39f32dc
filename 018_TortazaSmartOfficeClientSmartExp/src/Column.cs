/*
 * Describes one column of an export layout: its caption, source column key, width, order,
 * alignment, type and flags. A new instance starts from constructor defaults, and ReadColumnXml
 * then overwrites most of them from the attributes of the reader's current element, which the
 * caller positions first. Id, Order, ParentSIObject and ColValue are not read from XML and change
 * only through their properties. Parse errors are logged rather than thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Resources;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class Column
    {
        /// <summary>
        /// Enum to represent Column Type
        /// </summary>
        public enum eColumnType : int { TEXT = 0, VALUE = 1, DATE = 2 };
        
        #region Local Variables

        private int m_id;
        private string m_caption;
        private string m_sIcol; 
        private int m_width;
        private int m_order;
        private bool m_visible;
        private string m_parentSIObject;
        private string colValue;
        private bool m_mandatory;
        private int m_align;
        private eColumnType m_columntype;
        private bool m_EnterpriseCheck;
        private bool m_SOEZDCheck;

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults here differ from ReadColumnXml's fallbacks: Visible starts false, yet a parsed
        /// column without a visible attribute becomes visible.
        /// </summary>
        public Column()
        {
            m_id = 0;
            m_order = -1;
            m_visible = false;
            m_mandatory = false;
            m_align = -1;
            m_columntype = eColumnType.TEXT;
            m_EnterpriseCheck = false;
            m_SOEZDCheck = false;
        }

        #endregion


        /// <summary>
        /// Reads attributes only and never advances the reader. Flag attributes count as true only
        /// when they equal 1, so visible="2" gives false. A non-numeric or out-of-range value
        /// throws: fields assigned before that point keep their new values, and later ones keep
        /// their previous values.
        /// </summary>
        public void ReadColumnXml(XmlTextReader oXmlTextReader)
        {
            try
            {
                m_caption = ResourceHelper.GetString(oXmlTextReader.GetAttribute("CaptionId"));
                m_sIcol = oXmlTextReader.GetAttribute("SIcol");
                // A missing Width yields 0, because Convert.ToInt16 returns 0 for a null string;
                // values above 32767 overflow and are logged.
                m_width = Convert.ToInt16(oXmlTextReader.GetAttribute("Width"));
                m_visible = oXmlTextReader.GetAttribute("visible") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("visible")) == 1 : true;
                m_mandatory = oXmlTextReader.GetAttribute("Mandatory") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("Mandatory")) == 1 : false;
                // Without an Align attribute this falls back to -1, the same value the constructor
                // sets.
                m_align = oXmlTextReader.GetAttribute("Align") != null ? Convert.ToInt32(oXmlTextReader.GetAttribute("Align")) : -1;
                m_columntype = oXmlTextReader.GetAttribute("Type") != null ? (eColumnType)Convert.ToInt32(oXmlTextReader.GetAttribute("Type")) : eColumnType.TEXT;
                m_EnterpriseCheck = oXmlTextReader.GetAttribute("EnterpriseCheck") != null ?  Convert.ToInt16(oXmlTextReader.GetAttribute("EnterpriseCheck")) == 1 : false;
                m_SOEZDCheck = oXmlTextReader.GetAttribute("SOEZDCheck") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("SOEZDCheck")) == 1 : false;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a caller cannot tell a partial read
                // from a complete one.
                Util.LogException(ex);
            }
        }

        public string ColValue
        {
            get { return colValue; }
            set { colValue = value; }
        }

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public string SIcol
        {
            get { return m_sIcol; }
            set { m_sIcol = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public int Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public bool Mandatory
        {
            get { return m_mandatory; }
            set { m_mandatory = value; }
        }

        public int Align
        {
            get { return m_align; }
            set { m_align = value; }
        }

        public eColumnType ColumnType
        {
            get { return m_columntype; }
            set { m_columntype = value; }
        }

        public string ParentSIObject
        {
            get { return m_parentSIObject; }
            set { m_parentSIObject = value; }
        }

        public bool EnterpriseCheck
        {
            get { return m_EnterpriseCheck; }
            set { m_EnterpriseCheck = value; }
        }

        public bool SOEZDCheck
        {
            get { return m_SOEZDCheck; }
            set { m_SOEZDCheck = value; }
        }
    }
}
