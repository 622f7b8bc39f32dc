/*
 * Holds an ordered, named list of SmartObject references, with lookup helpers and conversion to
 * and from XML. ToXml writes a root SmartObjectArray element with a name attribute. Each object
 * becomes a SmartObject element with name and id attributes, one child element per attribute
 * (element name = attribute name, text = value), nested SmartObject elements for child objects,
 * and SmartObjectArray elements for child arrays. FromXml reads that shape back through static
 * overloads that mirror the writers. Object arrays are written and read only on top-level objects,
 * so nested objects carry only attributes and child objects. Errors are logged and swallowed, so
 * callers get partial or empty results instead of exceptions.
 */
namespace Tortaza.SmartOffice.Client.SmartPost
{
    #region NameSpaces
    using System;
    using System.Xml;
    using System.Collections;
    using System.Windows.Forms;
    using Tortaza.SmartOffice.Client;
    #endregion

    public class SmartObjectArray
    {
        #region Private member
        /// <summary>
        /// Holds only what the Add overloads put in, which are SmartObject references or null.
        /// </summary>
        private ArrayList m_SmartObjectArray;
        private string m_Name;
        #endregion

        #region Constructor
        public static bool IsNull(SmartObjectArray  oArray)
        {
            return (oArray == null);
        }

        public static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            return ((oArray == null) || (oArray.Count == 0));
        }

        public SmartObjectArray()
        {
            m_SmartObjectArray = new ArrayList();
            m_Name = String.Empty;
        }
        #endregion

        #region Properties
        public int Count
        {
            get
            {
                return m_SmartObjectArray.Count;
            }
        }
        
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        #endregion

        #region Interface methods

        /// <summary>
        /// Removes the first entry equal to the argument, and does nothing if there is none.
        /// </summary>
        public void Remove(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Remove(oSmartObject); 
        }

        /// <summary>
        /// Unlike GetAt, an out-of-range index throws here.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_SmartObjectArray.RemoveAt(index);
        }
        
        public void RemoveAll()
        {
            m_SmartObjectArray.Clear();
        }

        public void Add(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Add(oSmartObject);
        }

        /// <summary>
        /// Appends the other array's items in order as the same references; a null or empty array
        /// adds nothing.
        /// </summary>
        public void Add(SmartObjectArray oSmartObjectArray)
        {
            if (!IsNullOrEmpty(oSmartObjectArray))
            {
                for (int i = 0 ; i < oSmartObjectArray.Count; i++)
				    m_SmartObjectArray.Add(oSmartObjectArray.GetAt(i));
            }
        }

        /// <summary>
        /// Returns null for any index outside 0..Count-1 instead of throwing.
        /// </summary>
        public SmartObject GetAt(int index)
        {
            if ((index < 0) || (!(index  < m_SmartObjectArray.Count)))
                return null;
            else
                return ((SmartObject)m_SmartObjectArray[index]);
        }

        /// <summary>
        /// The loop does not stop at a match, so the last object with the Id wins. Example: ids
        /// "a", "b", "a" return the third entry. If an error occurs partway, it is logged and the
        /// match found so far is returned.
        /// </summary>
        public SmartObject GetById(string smartobjectId)
        {
            SmartObject retval = null;
            
            try
            {
                for (int i=0; i<m_SmartObjectArray.Count; i++)
                {
                    string sId = (((SmartObject)m_SmartObjectArray[i]).Id);
                    if(String.Equals(smartobjectId, sId))
                    {
                        retval = (SmartObject)m_SmartObjectArray[i];   
                    }
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            return retval;
        }

        /// <summary>
        /// Returns the first object whose attribute equals Value, or null if none does. It has no
        /// catch, so any exception reaches the caller.
        /// </summary>
        public SmartObject GetByAttrValue(string Attr, string Value)
        {
            for (int i=0; i < m_SmartObjectArray.Count; i++)
            {
                string sAttrValue = (((SmartObject)m_SmartObjectArray[i]).GetAttrValue(Attr));
                if(String.Equals(Value, sAttrValue))
                {
                    return ((SmartObject)m_SmartObjectArray[i]);
                }
            }
            return null;
        }
        #endregion

        #region Conversion from and to Xml

        /// <summary>
        /// Returns the root element's markup, or an empty string if anything throws. Null entries
        /// are left out.
        /// </summary>
        public string ToXml()
        {
            string sRetVal = String.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                //Create root node
                XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                XmlAttribute attr = xmlDoc.CreateAttribute("name");
                attr.Value = Name;
                root.Attributes.Append(attr);
                for (int i = 0; i < Count; i++)
                {
                    SmartObject oSmartObject = GetAt(i);
                    if (oSmartObject == null)
                        continue;

                    XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                    XmlAttribute attrNodeType = xmlDoc.CreateAttribute("name");
                    XmlAttribute attrid = xmlDoc.CreateAttribute("id");
                    attrNodeType.Value = oSmartObject.Name;
                    attrid.Value = oSmartObject.Id;
                    node.Attributes.Append(attrNodeType);
                    node.Attributes.Append(attrid);

                    GetAllAttributes(ref node, oSmartObject);
                    GetAllObjects(ref node, oSmartObject);
                    GetAllObjectArrays(ref node, oSmartObject);

                    root.AppendChild(node);
                }

                sRetVal = root.OuterXml;
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            return sRetVal;
        }

        /// <summary>
        /// Each attribute name becomes an element name, so a name that is not valid in XML throws.
        /// The catch then drops the rest of that object's attributes.
        /// </summary>
        void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.AttrCount; i++)
                {
                    XmlNode attrNode = doc.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");
                    attrNode.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(attrNode);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Recurses through child objects but does not write their arrays.
        /// </summary>
        void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ObjectCount; i++)
                {
                    SmartObject oChildObject = oSmartObject.GetObjectAt(i);
                    if (oChildObject == null)
                        continue;

                    XmlNode objNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                    XmlAttribute attrNodeType = doc.CreateAttribute("name");
                    XmlAttribute attrNodeValue = doc.CreateAttribute("id");
                    attrNodeType.Value = oChildObject.Name;
                    attrNodeValue.Value = oChildObject.Id;
                    objNode.Attributes.Append(attrNodeValue);
                    objNode.Attributes.Append(attrNodeType);
                    GetAllAttributes(ref objNode, oChildObject);
                    GetAllObjects(ref objNode, oChildObject);
                    oNode.AppendChild(objNode);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }

        }

        /// <summary>
        /// Writes each child array as a SmartObjectArray element that holds its SmartObject
        /// elements, one level deep.
        /// </summary>
        void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ArrayCount; i++)
                {
                    SmartObjectArray oChildArray = oSmartObject.GetArrayAt(i);
                    if (oChildArray == null)
                        continue;

                    XmlNode objNode = doc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                    XmlAttribute attrNodeType = doc.CreateAttribute("name");
                    attrNodeType.Value = oChildArray.Name;
                    objNode.Attributes.Append(attrNodeType);
                    for (int j = 0; j < oChildArray.Count; j++)
                    {
                        SmartObject oChildObject = oChildArray.GetAt(j);
                        if (oChildObject == null) continue;
                        XmlNode childNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", ""); ;
                        XmlAttribute attrObjNodeType = doc.CreateAttribute("name");
                        XmlAttribute attrObjNodeValue = doc.CreateAttribute("id");
                        attrObjNodeType.Value = oChildObject.Name;
                        attrObjNodeValue.Value = oChildObject.Id;
                        childNode.Attributes.Append(attrObjNodeValue);
                        childNode.Attributes.Append(attrObjNodeType);                        
                        GetAllAttributes(ref childNode, oChildObject);
                        GetAllObjects(ref childNode, oChildObject);
                        objNode.AppendChild(childNode);
                    }
                    oNode.AppendChild(objNode);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Every child element other than SmartObject and SmartObjectArray is read back as an
        /// attribute, using its name and text.
        /// </summary>
        static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList attrList = oNode.ChildNodes;
                foreach (XmlNode attr in attrList)
                {
                    if (attr.Name != "SmartObject" && attr.Name != "SmartObjectArray")
                        oSmartObject.SetAttrValue(attr.Name, attr.InnerText);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Fills an array from SmartObject children only; their own arrays are not read.
        /// </summary>
        static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode node in childNodeList)
                {
                    SmartObject oSmartObject = new SmartObject();
                    oSmartObject.Name = GetAttribute(node, "name");
                    oSmartObject.Id = GetAttribute(node, "id");
                    GetAllAttributes(ref oSmartObject, node);
                    GetAllObjects(ref oSmartObject, node);
                    oSmartObjectArray.Add(oSmartObject);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode node in childNodeList)
                {
                    SmartObject child = new SmartObject();
                    child.Name = GetAttribute(node, "name");
                    child.Id = GetAttribute(node, "id");
                    GetAllAttributes(ref child, node);
                    GetAllObjects(ref child, node);
                    oSmartObject.AppendSmartObject(child);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Reads each SmartObjectArray child into a new named array and appends it to the object.
        /// </summary>
        static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode node in childNodeList)
                {
                    SmartObjectArray child = new SmartObjectArray();
                    child.Name = GetAttribute(node, "name");
                    GetAllObjects(ref child, node);
                    oSmartObject.AppendSmartObjectArray(child);
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Null or empty input returns an empty array with an empty name. Malformed XML is logged
        /// and also gives an empty array. Every child of the root is read as an object.
        /// </summary>
        public static SmartObjectArray FromXml(string xmlstring)
        {
            SmartObjectArray oSmartObjectArray = new SmartObjectArray();

            try
            {
                if (!string.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver set, external resources such as DTDs are not fetched while
                    // loading.
                    doc.XmlResolver = null;
                    doc.LoadXml(xmlstring);
                    // A match is found only when the document element is named SmartObjectArray;
                    // otherwise the result stays empty.
                    XmlNode rootnode = doc.SelectSingleNode("SmartObjectArray");
                    if (rootnode != null)
                    {
                        oSmartObjectArray.Name = GetAttribute(rootnode, "name");
                        XmlNodeList childNodes = rootnode.ChildNodes;
                        if (childNodes != null)
                        {
                            for (int i = 0; i < childNodes.Count; i++)
                            {
                                XmlNode node = childNodes.Item(i);
                                if (node == null) continue;
                                SmartObject child = new SmartObject();
                                child.Name = GetAttribute(node, "name");
                                child.Id = GetAttribute(node, "id");
                                GetAllAttributes(ref child, node);
                                GetAllObjects(ref child, node);
                                GetAllObjectArrays(ref child, node);
                                oSmartObjectArray.Add(child);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            return oSmartObjectArray;
        }

        /// <summary>
        /// Returns an empty string when the node has no attributes or lacks the named one.
        /// </summary>
        static string GetAttribute(XmlNode oNode, string attrName)
        {
            string sRetVal = string.Empty;
            try
            {
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                    return sRetVal;
                XmlNode attrNode = oNode.Attributes.GetNamedItem(attrName);
                if (attrNode != null)
                    sRetVal = attrNode.InnerText;
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            return sRetVal;
        }
        #endregion
    }
}
