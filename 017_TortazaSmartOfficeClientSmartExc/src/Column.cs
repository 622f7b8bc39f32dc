/*
 * Holds one report column's settings, filled from XML in one of two ways. ReadColumnXml reads a
 * streaming reader's current element, taking caption, width, visibility, mandatory flag, alignment
 * and type and supplying defaults when optional attributes are absent. ReadColumns reads an
 * XElement carrying index, socol, dbcol and type instead. Both readers log and swallow any error,
 * so fields assigned before the failure keep their new values and the rest keep whatever they
 * held. The properties expose each field for reading and writing, and ColValue is not set by
 * either reader.
 */
using System;
using System.Xml;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal class Column
    {
        /// <summary>
        /// The constructor leaves Order and Align at -1 and Visible at false, while ReadColumnXml
        /// defaults an absent visible attribute to true.
        /// </summary>
        internal Column()
        {
            m_id = 0;
            m_order = -1;
            m_visible = false;
            m_mandatory = false;
            m_align = -1;
            m_columntype = eColumnType.TEXT;
        }

        private int m_id;
        private string m_caption;
        private string m_dbcol;
        private string m_sicol;
        private int m_width;
        private int m_order;
        private bool m_visible;
        private string colValue;
        private bool m_mandatory;
        private int m_align;
        private eColumnType m_columntype;

        /// <summary>
        /// Expects the reader to be positioned on an element so that GetAttribute reads that
        /// element's attributes.
        /// </summary>
        internal void ReadColumnXml(XmlTextReader oXmlTextReader)
        {
            try
            {
                m_caption = oXmlTextReader.GetAttribute("CaptionId");
                m_sicol = oXmlTextReader.GetAttribute("SIcol");
                // A missing Width gives 0, because Convert.ToInt16 returns 0 for a null string,
                // and a non-numeric value throws, leaving every later field unread.
                m_width = Convert.ToInt16(oXmlTextReader.GetAttribute("Width"));
                // Only the value 1 means visible, so "0" or "2" give false, and an absent
                // attribute gives true.
                m_visible = (oXmlTextReader.GetAttribute("visible") != null) ? Convert.ToInt16(oXmlTextReader.GetAttribute("visible")) == 1 : true;
                m_mandatory = (oXmlTextReader.GetAttribute("Mandatory") != null) ? Convert.ToInt16(oXmlTextReader.GetAttribute("Mandatory")) == 1 : false;
                m_align = (oXmlTextReader.GetAttribute("Align") != null) ? Convert.ToInt32(oXmlTextReader.GetAttribute("Align")) : -1;
                // The number is cast without a range check, e.g. "2" gives DATE, and an absent
                // Type gives TEXT.
                m_columntype = (eColumnType)((oXmlTextReader.GetAttribute("Type") != null) ? Convert.ToInt32(oXmlTextReader.GetAttribute("Type")) : (int)eColumnType.TEXT);
            }
            catch (Exception e)
            {
                SmartUtil.LogException(e);
            }
        }

        /// <summary>
        /// Every attribute is required here: a missing one makes .Value throw, which is logged, and
        /// the fields after it stay unchanged.
        /// </summary>
        internal void ReadColumns(XElement xNode)
        {
            try
            {
                m_id = Convert.ToInt32(xNode.Attribute("index").Value);
                m_sicol = xNode.Attribute("socol").Value;
                m_dbcol = xNode.Attribute("dbcol").Value;
                m_columntype = (eColumnType)Convert.ToInt32(xNode.Attribute("type").Value);
            }
            catch (Exception e)
            {
                SmartUtil.LogException(e);
            }
        }

        internal string ColValue
        {
            // Not filled by either reader, so it stays null until a caller sets it.
            get { return colValue; }
            set { colValue = value; }
        }

        internal int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        internal string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        internal string DBcol
        {
            get { return m_dbcol; }
            set { m_dbcol = value; }
        }
        internal string SIcol
        {
            get { return m_sicol; }
            set { m_sicol = value; }
        }
        internal int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        internal int Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        internal bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        internal bool Mandatory
        {
            get { return m_mandatory; }
            set { m_mandatory = value; }
        }

        internal int Align
        {
            get { return m_align; }
            set { m_align = value; }
        }

        internal eColumnType ColumnType
        {
            get { return m_columntype; }
            set { m_columntype = value; }
        }

        /// <summary>
        /// The numeric values must match the integers stored in the XML Type and type attributes,
        /// since both readers cast those integers directly.
        /// </summary>
        internal enum eColumnType
        {
            TEXT = 0,
            VALUE = 1,
            DATE = 2,
            INT = 3
        }
    }
}
