/*
 * Holds an ordered, named list of SmartObject items, offers lookup by position, id or attribute
 * value, and converts the list to and from an XML string. ToXml writes a SmartObjectArray element
 * whose SmartObject children carry name and id attributes, one child element per object attribute,
 * and nested SmartObject and SmartObjectArray elements. FromXml reads the same shape back through
 * static helpers that mirror the writers. Both directions log exceptions through
 * SmartUtil.LogException instead of throwing, so a failure yields an empty string or a partly
 * filled result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Linq;
using System.Runtime;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    public class SmartObjectArray
    {
        public static bool IsNull(SmartObjectArray oArray)
        {
            return oArray == null;
        }

        /// <summary>
        /// Treats null and a list with zero items alike; Add(SmartObjectArray) uses this to skip
        /// copying.
        /// </summary>
        public static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            return oArray == null ||
                   oArray.Count == 0;
        }

        #region Private Members
        /// <summary>
        /// Untyped list; Add only accepts SmartObject, and every read casts back to SmartObject, so
        /// entries are SmartObject references or null.
        /// </summary>
        private ArrayList m_SmartObjectArray;
        private string m_Name;
        #endregion

        #region Public Methods
        public SmartObjectArray()
        {
            m_SmartObjectArray = new ArrayList();
            m_Name = string.Empty;
        }

        public int Count
        {
            get { return m_SmartObjectArray.Count; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Removes only the first entry equal to the argument; nothing happens if it is absent.
        /// </summary>
        public void Remove(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Remove(oSmartObject);
        }

        /// <summary>
        /// Unlike GetAt, an index outside the list throws ArgumentOutOfRangeException from
        /// ArrayList.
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
        /// Appends the other list's items in order by reference, so both lists share the same
        /// objects afterwards; null or empty input adds nothing.
        /// </summary>
        public void Add(SmartObjectArray oSmartObjectArray)
        {
            if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
            {
                for (int index = 0; index < oSmartObjectArray.Count; index++)
                    m_SmartObjectArray.Add(oSmartObjectArray.GetAt(index));
            }
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside 0..Count-1, e.g. GetAt(3) on a
        /// three-item list; ToXml and Add(SmartObjectArray) loop within Count, so they get null
        /// only for stored null entries.
        /// </summary>
        public SmartObject GetAt(int index)
        {
            if (index < 0 || index >= m_SmartObjectArray.Count)
                return null;
            return (SmartObject)m_SmartObjectArray[index];
        }

        /// <summary>
        /// Scans the whole list without stopping, so with duplicate ids the last match wins.
        /// string.Equals is ordinal and case-sensitive, and a null id matches only an entry whose
        /// Id is null. A null entry makes the Id read throw; the exception is logged and the match
        /// found before it, or null, is returned.
        /// </summary>
        public SmartObject GetById(string smartobjectId)
        {
            SmartObject oSmartobject = null;
            try
            {
                for (int index = 0; index < m_SmartObjectArray.Count; index++)
                {
                    string id = ((SmartObject)m_SmartObjectArray[index]).Id;
                    if (string.Equals(smartobjectId, id))
                        oSmartobject = (SmartObject)m_SmartObjectArray[index];
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
            return oSmartobject;
        }

        /// <summary>
        /// Returns the first item whose attribute Attr equals Value, or null. Unlike GetById there
        /// is no try block, so exceptions from a null entry or from GetAttrValue reach the caller.
        /// </summary>
        public SmartObject GetByAttrValue(string Attr, string Value)
        {
            for (int index = 0; index < m_SmartObjectArray.Count; index++)
            {
                string strValue = ((SmartObject)m_SmartObjectArray[index]).GetAttrValue(Attr);
                if (string.Equals(Value, strValue))
                    return (SmartObject)m_SmartObjectArray[index];
            }
            return null;
        }

        #endregion

        #region Reading/Writing SmatObject Xml
        /// <summary>
        /// Builds the element on a fresh XmlDocument without attaching it and returns its OuterXml.
        /// Example: a list named Docs holding object A with id 1 and attribute Title=X gives
        /// &lt;SmartObjectArray name="Docs"&gt;&lt;SmartObject name="A"
        /// id="1"&gt;&lt;Title&gt;X&lt;/Title&gt;&lt;/SmartObject&gt;&lt;/SmartObjectArray&gt;. Any
        /// exception yields an empty string.
        /// </summary>
        public string ToXml()
        {
            string strXml = string.Empty;
            try
            {
                XmlDocument oXmlDoc = new XmlDocument();
                XmlNode oSmartObjectArrayNode =
                                oXmlDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                XmlAttribute oAttr = oXmlDoc.CreateAttribute("name");
                oAttr.Value = this.Name;
                oSmartObjectArrayNode.Attributes.Append(oAttr);
                for (int index = 0; index < this.Count; index++)
                {
                    SmartObject oSmartObject = this.GetAt(index);
                    // Stored null entries are left out of the XML rather than written as empty
                    // elements.
                    if (oSmartObject == null)
                        continue;
                    XmlNode oNode = oXmlDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                    XmlAttribute oSmartObjectNodeAttribute = oXmlDoc.CreateAttribute("name");
                    XmlAttribute oSmartObjectIdAttribute = oXmlDoc.CreateAttribute("id");
                    oSmartObjectNodeAttribute.Value = oSmartObject.Name;
                    oSmartObjectIdAttribute.Value = oSmartObject.Id;
                    oNode.Attributes.Append(oSmartObjectNodeAttribute);
                    oNode.Attributes.Append(oSmartObjectIdAttribute);
                    // Children are written as attribute elements, then child objects, then child
                    // arrays; FromXml selects each kind by element name, so reading does not
                    // depend on this order.
                    GetAllAttributes(ref oNode, oSmartObject);
                    GetAllObjects(ref oNode, oSmartObject);
                    GetAllObjectArrays(ref oNode, oSmartObject);
                    oSmartObjectArrayNode.AppendChild(oNode);
                }
                strXml = oSmartObjectArrayNode.OuterXml;
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
            return strXml;
        }

        /// <summary>
        /// Writes each attribute as a child element named after the attribute, with its value as
        /// text. An attribute name that is not a valid XML name makes CreateNode throw; the
        /// exception is logged, the remaining attributes of that object are dropped, and the caller
        /// still appends the node.
        /// </summary>
        private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oXmlDoc = oNode.OwnerDocument;
                for (int index = 0; index < oSmartObject.AttrCount; index++)
                {
                    XmlNode oTempNode = oXmlDoc.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(index), "");
                    oTempNode.InnerText = oSmartObject.GetAttrValue(index);
                    oNode.AppendChild(oTempNode);
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Recurses through child objects at any depth, but objects written here get only
        /// attributes and further child objects, not their arrays. Their attributes go id first,
        /// then name, the reverse of the top level; attribute order has no effect when read back.
        /// </summary>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oXmlDoc = oNode.OwnerDocument;
                for (int index = 0; index < oSmartObject.ObjectCount; index++)
                {
                    SmartObject oTempSmartObject = oSmartObject.GetObjectAt(index);
                    if (oTempSmartObject != null)
                    {
                        XmlNode oTempNode = oXmlDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute oSmartObjectNameAttribute =
                                        oXmlDoc.CreateAttribute("name");
                        XmlAttribute oSmartObjectIdAttribute = oXmlDoc.CreateAttribute("id");
                        oSmartObjectNameAttribute.Value = oTempSmartObject.Name;
                        oSmartObjectIdAttribute.Value = oTempSmartObject.Id;
                        oTempNode.Attributes.Append(oSmartObjectIdAttribute);
                        oTempNode.Attributes.Append(oSmartObjectNameAttribute);
                        GetAllAttributes(ref oTempNode, oTempSmartObject);
                        GetAllObjects(ref oTempNode, oTempSmartObject);
                        oNode.AppendChild(oTempNode);
                    }
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Writes each child array as a SmartObjectArray element with a name attribute, holding its
        /// items as SmartObject elements with attributes and child objects only. Null arrays and
        /// null items are skipped.
        /// </summary>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oXmlDoc = oNode.OwnerDocument;
                for (int index = 0; index < oSmartObject.ArrayCount; index++)
                {
                    SmartObjectArray oTempSmartObjectArray = oSmartObject.GetArrayAt(index);
                    if (oTempSmartObjectArray != null)
                    {
                        XmlNode oTempNode = oXmlDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                        XmlAttribute oSmartObjectNodeAttribute =
                                        oXmlDoc.CreateAttribute("name");
                        oSmartObjectNodeAttribute.Value = oTempSmartObjectArray.Name;
                        oTempNode.Attributes.Append(oSmartObjectNodeAttribute);
                        for (int count = 0; count < oTempSmartObjectArray.Count; count++)
                        {
                            SmartObject oTempSmartObject = oTempSmartObjectArray.GetAt(count);
                            if (oTempSmartObject != null)
                            {
                                XmlNode oTempNode1 = oXmlDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                                XmlAttribute oSmartObjectNameAttribute =
                                                oXmlDoc.CreateAttribute("name");
                                XmlAttribute oSmartObjectIdAttribute =
                                                oXmlDoc.CreateAttribute("id");
                                oSmartObjectNameAttribute.Value = oTempSmartObject.Name;
                                oSmartObjectIdAttribute.Value = oTempSmartObject.Id;
                                oTempNode1.Attributes.Append(oSmartObjectIdAttribute);
                                oTempNode1.Attributes.Append(oSmartObjectNameAttribute);
                                GetAllAttributes(ref oTempNode1, oTempSmartObject);
                                GetAllObjects(ref oTempNode1, oTempSmartObject);
                                oTempNode.AppendChild(oTempNode1);
                            }
                        }
                        oNode.AppendChild(oTempNode);
                    }
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Reader counterpart of the attribute writer: every child node except SmartObject and
        /// SmartObjectArray elements becomes an attribute keyed by node name with its inner text as
        /// value, so &lt;Title&gt;X&lt;/Title&gt; becomes Title=X.
        /// </summary>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList attrlist = oNode.ChildNodes;
                foreach (XmlNode oAttrNode in attrlist)
                {
                    if (oAttrNode.Name != "SmartObject" && oAttrNode.Name != "SmartObjectArray")
                        oSmartObject.SetAttrValue(oAttrNode.Name, oAttrNode.InnerText);
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the items of a child array. SelectNodes with a bare name picks only direct
        /// children, and each becomes a new SmartObject with name, id, attributes and child objects
        /// before it is added.
        /// </summary>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                XmlNodeList oChildList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oChildNode in oChildList)
                {
                    SmartObject oChildSmartObject = new SmartObject();
                    oChildSmartObject.Name = GetAttribute(oChildNode, "name");
                    oChildSmartObject.Id = GetAttribute(oChildNode, "id");
                    GetAllAttributes(ref oChildSmartObject, oChildNode);
                    GetAllObjects(ref oChildSmartObject, oChildNode);
                    oSmartObjectArray.Add(oChildSmartObject);
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds nested child objects recursively; like the writer, it reads no arrays below the
        /// top level. An exception ends the loop but keeps children already appended.
        /// </summary>
        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList oChildList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oChildNode in oChildList)
                {
                    SmartObject oChildSmartObject = new SmartObject();
                    oChildSmartObject.Name = GetAttribute(oChildNode, "name");
                    oChildSmartObject.Id = GetAttribute(oChildNode, "id");
                    GetAllAttributes(ref oChildSmartObject, oChildNode);
                    GetAllObjects(ref oChildSmartObject, oChildNode);
                    oSmartObject.AppendSmartObject(oChildSmartObject);
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Reads each direct SmartObjectArray child into a new named array and attaches it to the
        /// object.
        /// </summary>
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList oChildList = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode oChildNode in oChildList)
                {
                    SmartObjectArray oChildSmartObjectArray = new SmartObjectArray();
                    oChildSmartObjectArray.Name = GetAttribute(oChildNode, "name");
                    GetAllObjects(ref oChildSmartObjectArray, oChildNode);
                    oSmartObject.AppendSmartObjectArray(oChildSmartObjectArray);
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Never returns null. Null or empty input, malformed XML, or a root element not named
        /// SmartObjectArray gives an empty array with an empty name; an exception after parsing
        /// leaves the items read so far. Top-level items get attributes, child objects and child
        /// arrays, matching what ToXml writes.
        /// </summary>
        public static SmartObjectArray FromXml(string xmlstring)
        {
            SmartObjectArray oNewSmartObjectArray = new SmartObjectArray();
            try
            {
                if (!string.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument oXmlDoc = new XmlDocument();
                    oXmlDoc.LoadXml(xmlstring);
                    XmlNode oNode = oXmlDoc.SelectSingleNode("SmartObjectArray");
                    if (oNode != null)
                    {
                        oNewSmartObjectArray.Name = GetAttribute(oNode, "name");
                        XmlNodeList oSmartObjectList = oNode.SelectNodes("SmartObject");
                        if (oSmartObjectList != null)
                        {
                            for (int index = 0; index < oSmartObjectList.Count; index++)
                            {
                                XmlNode oSmartObjectNode = oSmartObjectList.Item(index);
                                if (oSmartObjectNode == null)
                                    continue;
                                SmartObject oSmartObject = new SmartObject();
                                oSmartObject.Name = GetAttribute(oSmartObjectNode, "name");
                                oSmartObject.Id = GetAttribute(oSmartObjectNode, "id");

                                GetAllAttributes(ref oSmartObject, oSmartObjectNode); //Read all Attributes of a smartobject
                                GetAllObjects(ref oSmartObject, oSmartObjectNode);  //Read all smartobjects of a smartobject
                                GetAllObjectArrays(ref oSmartObject, oSmartObjectNode);  //Read all child smartobjectarrays of a smartOBject
                                oNewSmartObjectArray.Add(oSmartObject);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
            return oNewSmartObjectArray;
        }
        /// <summary>
        /// Returns the attribute's text, or an empty string when the node has no attributes or none
        /// with this name, so a missing name or id is read as empty rather than null.
        /// </summary>
        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string strAttrValue = string.Empty;
            try
            {
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                    return strAttrValue;
                XmlNode oAttrValueNode = oNode.Attributes.GetNamedItem(attrName);
                if (oAttrValueNode != null)
                    strAttrValue = oAttrValueNode.InnerText;
            }
            catch (Exception ex)
            {SmartUtil.LogException(ex);
            }
            return strAttrValue;
        }
        #endregion

    }
}
