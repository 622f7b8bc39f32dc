/*
 * Holds one group read from an XML element: its id, a description looked up from a resource key,
 * and a display order that the reader assigns afterwards.
 */
using System;
using System.Text;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class Group
    {
        private int m_order;
        private string m_id;
        private string m_desc;

        /// <summary>
        /// Order starts at -1 to mark a group that has not been placed yet; SSInfo.ReadFormXml
        /// later sets it to 0, 1, 2 in document order.
        /// </summary>
        public Group()
        {
            this.m_order = -1;
            this.m_id = string.Empty;
            this.m_desc = string.Empty;
        }

        public int Order
        {
            set
            {
                this.m_order = value;
            }
            get
            {
                return this.m_order;
            }
        }

        public string Id
        {
            get
            {
                return this.m_id;
            }
            set
            {
                this.m_id = value;
            }
        }

        public string Desc
        {
            get
            {
                return this.m_desc;
            }
            set
            {
                this.m_desc = value;
            }
        }

        public void ReadeGroupAttr(XmlTextReader oXmlReader)
        {
            try
            {
                // GetAttribute gives null for a missing attribute, and that null replaces the
                // empty-string default.
                this.m_id = oXmlReader.GetAttribute("id");
                this.m_desc = ResourceHelper.GetString(oXmlReader.GetAttribute("DescId"));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
