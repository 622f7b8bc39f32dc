/*
 * Holds one group entry read from an XML node: its id attribute, and a description obtained by
 * passing the DescId attribute through ResourceHelper.GetString. SSInfo.ReadFormXml creates one
 * Group for each Group child node, calls ReadGroupXml and then sets Order, so Order stays at -1
 * only until that point.
 */
using System;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal class Group
    {
        #region Data Members

        private int         _order;
        private String      _id;
        private String      _desc;

        #endregion

        #region Properties

        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public String Id
        {
            get { return _id; }
            set { _id = value;}
        }

        public String Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        #endregion

        #region Init

        public Group()
        {
            _order = -1;
            _id = String.Empty;
            _desc = String.Empty;
        }

        #endregion

        #region Members

        /// <summary>
        /// Init members by reading Values from specified XML Node 
        /// </summary>
        /// <param name="oXmlNode">XML Node which contains those attribute</param>
        public void ReadGroupXml(XmlNode oXmlNode)
        {
            try
            {
                _id = GetAttributeValue(ref oXmlNode, "id");
                _desc = GetAttributeValue(ref oXmlNode, "DescId");

                // Until this line _desc holds the raw DescId text; if the lookup throws, the
                // exception is logged, _id is already set and _desc keeps that raw text.
                _desc = ResourceHelper.GetString(_desc);
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
        }

        private String GetAttributeValue(ref XmlNode oXmlNode, String attrName)
        {
            String attrValue = String.Empty;
            try
            {
                // Attributes is null for nodes that are not elements; the resulting exception is
                // caught and logged, and an empty string is returned, the same as for a missing
                // attribute.
                System.Xml.XmlNode oAttribute = oXmlNode.Attributes.GetNamedItem(attrName);
                if ( oAttribute != null )
                    attrValue = oAttribute.InnerText;
            }
            catch (Exception ee)
            {
                SIHelper.Instance.LogException(ee);
            }
            return attrValue;
        }

        #endregion
    }
}
