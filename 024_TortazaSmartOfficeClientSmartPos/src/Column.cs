/*
 * Describes one list column read from the attributes of an XML element: its caption, SI column
 * name, width, alignment, visibility, type and several flags. ReadColumnXml reads the attributes
 * of the element the reader is positioned on. For each optional attribute that is absent it falls
 * back to a default. The column type enum is what ListViewSorter reads from a list header's Tag to
 * choose text, numeric or date comparison.
 */
using System;
using System.Text;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class Column
    {
        private Int32 m_id;
        private string m_caption;
        private string m_sIcol;
        private Int32 m_width;
        private Int32 m_order;
        private Boolean m_visible;
        private string m_parentSIObject;
        private string colValue;
        private Boolean m_mandatory;
        private Int32 m_align;
        private eColumnType m_columntype;
        private Boolean m_EnterpriseCheck;
        private Boolean m_SOEZDCheck;
        private Boolean m_ChangeBackground;

        /// <summary>
        /// ReadColumnXml casts the numeric Type attribute straight to this enum, and ListViewSorter
        /// casts a header's Tag to it, so the values 0, 1 and 2 are what those numbers match.
        /// </summary>
        public enum eColumnType
        {
            TEXT = 0,
            VALUE = 1,
            DATE = 2
        }

        /// <summary>
        /// These defaults differ from ReadColumnXml's. A new Column is not visible until read,
        /// while ReadColumnXml treats a missing visible attribute as visible. Order and Align start
        /// at -1. ReadColumnXml never sets Order, Id, ParentSIObject or ColValue.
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
            m_ChangeBackground = false;
        }

        public void ReadColumnXml(XmlTextReader oXmlTextReader)
        {
            try
            {
                // CaptionId is a resource key; the caption is the resolved resource string, not
                // the attribute text.
                m_caption = ResourceHelper.GetString(oXmlTextReader.GetAttribute("CaptionId"));
                m_sIcol = oXmlTextReader.GetAttribute("SIcol");
                // Convert.ToInt16 returns 0 for a missing attribute, so Width becomes 0. A value
                // outside the Int16 range, such as 40000, throws OverflowException.
                m_width = Convert.ToInt16(oXmlTextReader.GetAttribute("Width"));
                // A flag attribute counts as true only when it parses to 1, so visible="0" or "2"
                // gives false. A missing visible gives true, while the flags below default to
                // false when missing. A non-numeric value such as "true" throws FormatException.
                m_visible = oXmlTextReader.GetAttribute("visible") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("visible")) == 1 : true;
                m_mandatory = oXmlTextReader.GetAttribute("Mandatory") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("Mandatory")) == 1 : false;
                m_align = oXmlTextReader.GetAttribute("Align") != null ? Convert.ToInt32(oXmlTextReader.GetAttribute("Align")) : -1;
                // Type is cast without a range check, so a value such as 5 is kept as an
                // eColumnType outside TEXT, VALUE and DATE.
                m_columntype = (eColumnType)(oXmlTextReader.GetAttribute("Type") != null ? Convert.ToInt32(oXmlTextReader.GetAttribute("Type")) : 0);
                m_EnterpriseCheck = oXmlTextReader.GetAttribute("EnterpriseCheck") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("EnterpriseCheck")) == 1 : false;
                m_SOEZDCheck = oXmlTextReader.GetAttribute("SOEZDCheck") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("SOEZDCheck")) == 1 : false;
                m_ChangeBackground = oXmlTextReader.GetAttribute("ChangeBackground") != null ? Convert.ToInt16(oXmlTextReader.GetAttribute("ChangeBackground")) == 1 : false;
            }
            catch (Exception exception)
            {
                // A failure stops reading at that attribute. Fields assigned before it keep their
                // new values, the rest keep their previous ones, and the exception is only logged.
                SmartUtil.LogException(exception);
            }
        }
        #region Properties

        public string ColValue
        {
            get
            {
                return colValue;
            }
            set
            {
                colValue = value;
            }
        }

        public Int32 Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                m_caption = value;
            }
        }

        public string SIcol
        {
            get
            {
                return m_sIcol;
            }
            set
            {
                m_sIcol = value;
            }
        }

        public Int32 Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        public Int32 Order
        {
            get
            {
                return m_order;
            }
            set
            {
                m_order = value;
            }
        }

        public Boolean Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }
        public Boolean Mandatory
        {
            get
            {
                return m_mandatory;
            }
            set
            {
                m_mandatory = value;
            }
        }

        public Int32 Align
        {
            get
            {
                return m_align;
            }
            set
            {
                m_align = value;
            }
        }

        public eColumnType ColumnType
        {
            get
            {
                return m_columntype;
            }
            set
            {
                m_columntype = value;
            }
        }

        public string ParentSIObject
        {
            get
            {
                return m_parentSIObject;
            }
            set
            {
                m_parentSIObject = value;
            }
        }

        public Boolean EnterpriseCheck
        {
            get
            {
                return m_EnterpriseCheck;
            }
            set
            {
                m_EnterpriseCheck = value;
            }
        }

        public Boolean SOEZDCheck
        {
            get
            {
                return m_SOEZDCheck;
            }
            set
            {
                m_SOEZDCheck = value;
            }
        }

        public Boolean ChangeBackground
        {
            get { return m_ChangeBackground; }
            set { m_ChangeBackground = value; }
        }
        #endregion
    }
}
