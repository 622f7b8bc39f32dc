/*
 * Holds one list-view group read from a Group element: its id, its description text and its
 * position. ReadeGroupAttr fills Id and Desc from the element's attributes. Order is not read from
 * the XML and is set by the caller.
 */
using System;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal class Group
    {
        #region member variables
        private int m_order;
        private string m_id;
        private string m_desc;


        #endregion

        #region Constructors

        public Group()
        {
            // -1 marks an order that has not been assigned yet.
            m_order = -1;
            m_id = string.Empty;
            m_desc = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property will return the order of the group
        /// </summary>
        public int Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        public string Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Desc
        {
            get { return m_desc; }
            set { m_desc = value; }
        }
       
        #endregion
        /// <summary>
        /// This function reads the Group node and sets the member variables
        /// </summary>
        public void ReadeGroupAttr(XmlTextReader oXmlReader)
        {
            try
            {
                // GetAttribute returns null for a missing attribute, so Id or Desc can become null
                // here.
                m_id = oXmlReader.GetAttribute("id");
                m_desc = oXmlReader.GetAttribute("DescId");
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        
    }
}
