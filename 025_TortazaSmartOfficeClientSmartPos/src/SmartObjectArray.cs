/*
 * Holds an ordered, named list of SmartObject references with lookups by index, Id and attribute
 * value, plus its own XML writer and reader for a SmartObjectArray root element. Its private
 * writers and readers follow SmartObject's, except that nested objects are handled without their
 * arrays: arrays are written and read only when they belong directly to a top-level item. Both
 * directions keep the same limit, so FromXml reads what ToXml writes to the same depth. As in
 * SmartObject, errors are logged and swallowed, which gives partial or empty results.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    public class SmartObjectArray
    {
        /// <summary>
        /// Holds references and may contain null or the same object more than once; ToXml skips
        /// null entries.
        /// </summary>
        private ArrayList m_SmartObjectArray;
        private string m_Name;

        public static bool IsNull(SmartObjectArray oArray)
        {
            if (oArray == null)
                return true;
            return false;
        }

        /// <summary>
        /// Empty here means zero entries; null entries still count toward Count.
        /// </summary>
        public static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            if (oArray == null)
                return true;
            if (oArray.Count == 0)
                return true;
            return false;
        }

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
        /// Removes the first reference-equal entry; an object that is not present is ignored.
        /// </summary>
        public void Remove(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Remove(oSmartObject);
        }

        /// <summary>
        /// An out-of-range index makes ArrayList throw ArgumentOutOfRangeException, whereas GetAt
        /// returns null in that case.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_SmartObjectArray.RemoveAt(index);
        }

        public void RemoveAll()
        {
            m_SmartObjectArray.Clear();
        }

        /// <summary>
        /// Accepts null and duplicates without any check.
        /// </summary>
        public void Add(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Add(oSmartObject);
        }

        /// <summary>
        /// Appends the source's references, not copies, so both arrays then share the same
        /// SmartObject instances; a null or empty source does nothing.
        /// </summary>
        public void Add(SmartObjectArray oSmartObjectArray)
        {
            if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
            {
                for (int i = 0; i < oSmartObjectArray.Count; i++)
                {
                    m_SmartObjectArray.Add(oSmartObjectArray.GetAt(i));
                }
            }
        }

        /// <summary>
        /// Checked on both sides: any index outside 0 to Count-1 returns null.
        /// </summary>
        public SmartObject GetAt(int index)
        {
            if (index >= m_SmartObjectArray.Count || index < 0)
            {
                return null;
            }

            return (SmartObject)m_SmartObjectArray[index];
        }

        /// <summary>
        /// The loop does not stop at a match, so the last item with the Id wins; items with Id "7"
        /// at positions 0 and 3 return position 3. The static String.Equals accepts null on either
        /// side. A null entry throws, and that exception is logged, after which the method returns
        /// the match found before it.
        /// </summary>
        public SmartObject GetById(string smartobjectId)
        {
            SmartObject sRet = null;

            try
            {
                int nCount = m_SmartObjectArray.Count;
                for (int i = 0; i < nCount; i++)
                {
                    string data = ((SmartObject)m_SmartObjectArray[i]).Id;
                    if (String.Equals(smartobjectId, data))
                    {
                        sRet = ((SmartObject)m_SmartObjectArray[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return sRet;
        }

        /// <summary>
        /// Returns the first item whose attribute equals Value. A missing attribute reads as empty,
        /// so Value "" also matches items that lack Attr. Exceptions, such as one from a null
        /// entry, are not caught here.
        /// </summary>
        public SmartObject GetByAttrValue(string Attr, string Value)
        {
            int nCount = m_SmartObjectArray.Count;
            for (int i = 0; i < nCount; i++)
            {
                string data = ((SmartObject)m_SmartObjectArray[i]).GetAttrValue(Attr);
                if (String.Equals(Value, data))
                {
                    return ((SmartObject)m_SmartObjectArray[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes a root SmartObjectArray element with a name attribute, then one SmartObject
        /// element per non-null item in list order. Example: Name "Files" holding an item with Name
        /// "a" and Id "1" gives &lt;SmartObjectArray name="Files"&gt;&lt;SmartObject name="a"
        /// id="1" /&gt;&lt;/SmartObjectArray&gt;. Top-level items get name before id, and nested
        /// items get id before name.
        /// </summary>
        public string ToXml()
        {
            string sRet = string.Empty;
            try
            {
                XmlDocument oDoc = new XmlDocument();
                XmlNode oNode = oDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                XmlAttribute oName = oDoc.CreateAttribute("name");
                oName.Value = this.Name;
                oNode.Attributes.Append(oName);

                for (int i = 0; i < this.Count; i++)
                {
                    SmartObject sObject = this.GetAt(i);
                    if (sObject == null)
                    {
                        continue;
                    }

                    XmlNode node = oDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");

                    XmlAttribute soname = oDoc.CreateAttribute("name");
                    XmlAttribute soid = oDoc.CreateAttribute("id");

                    soname.Value = sObject.Name;
                    soid.Value = sObject.Id;

                    node.Attributes.Append(soname);
                    node.Attributes.Append(soid);

                    GetAllAttributes(ref node, sObject);
                    GetAllObjects(ref node, sObject);
                    GetAllObjectArrays(ref node, sObject);

                    oNode.AppendChild(node);
                }

                sRet = oNode.OuterXml;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sRet;
        }

        /// <summary>
        /// Uses the same element-per-attribute writing as SmartObject; an invalid XML name ends the
        /// loop, so the rest of this item's attributes are dropped.
        /// </summary>
        private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDoc = oNode.OwnerDocument;

                for (int i = 0; i < oSmartObject.AttrCount; i++)
                {
                    XmlNode node = oDoc.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");
                    node.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(node);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Writes nested children at any depth with their attributes and their own children, but
        /// without their arrays; a child holding an array loses it here, while SmartObject.ToXml
        /// would keep it.
        /// </summary>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDoc = oNode.OwnerDocument;

                for (int i = 0; i < oSmartObject.ObjectCount; i++)
                {
                    SmartObject sObject = oSmartObject.GetObjectAt(i);
                    if (sObject == null)
                    {
                        continue;
                    }

                    XmlNode node = oDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");

                    XmlAttribute oName = oDoc.CreateAttribute("name");
                    XmlAttribute oId = oDoc.CreateAttribute("id");

                    oName.Value = sObject.Name;
                    oId.Value = sObject.Id;

                    node.Attributes.Append(oId);
                    node.Attributes.Append(oName);

                    GetAllAttributes(ref node, sObject);
                    GetAllObjects(ref node, sObject);

                    oNode.AppendChild(node);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the arrays of a top-level item; each member gets its attributes and child objects
        /// but no arrays of its own.
        /// </summary>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDoc = oNode.OwnerDocument;

                for (int nArray = 0; nArray < oSmartObject.ArrayCount; nArray++)
                {
                    SmartObjectArray Array = oSmartObject.GetArrayAt(nArray);
                    if (Array == null)
                    {
                        continue;
                    }

                    XmlNode ArrayNode = oDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                    XmlAttribute oArrayName = oDoc.CreateAttribute("name");
                    oArrayName.Value = Array.Name;
                    ArrayNode.Attributes.Append(oArrayName);

                    for (int i = 0; i < Array.Count; i++)
                    {
                        SmartObject sObject = Array.GetAt(i);
                        if (sObject == null)
                        {
                            continue;
                        }

                        XmlNode node = oDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");

                        XmlAttribute oName = oDoc.CreateAttribute("name");
                        XmlAttribute oId = oDoc.CreateAttribute("id");

                        oName.Value = sObject.Name;
                        oId.Value = sObject.Id;

                        node.Attributes.Append(oId);
                        node.Attributes.Append(oName);

                        GetAllAttributes(ref node, sObject);
                        GetAllObjects(ref node, sObject);

                        ArrayNode.AppendChild(node);
                    }
                    oNode.AppendChild(ArrayNode);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Child nodes other than object and array elements, including text and comment nodes,
        /// become attributes under their node names; a repeated name keeps the last value.
        /// </summary>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                foreach (XmlNode node in oNode.ChildNodes)
                {
                    if ((!String.Equals("SmartObject", node.Name)) && (!String.Equals("SmartObjectArray", node.Name)))
                    {
                        oSmartObject.SetAttrValue(node.Name, node.InnerText);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }

        /// <summary>
        /// Fills an array from its direct SmartObject children; arrays below these members are not
        /// read.
        /// </summary>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                foreach (XmlNode node in oNode.SelectNodes("SmartObject"))
                {
                    SmartObject so = new SmartObject();

                    so.Name = GetAttribute(node, "name");
                    so.Id = GetAttribute(node, "id");

                    GetAllAttributes(ref so, node);
                    GetAllObjects(ref so, node);

                    oSmartObjectArray.Add(so);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reads nested children recursively without their arrays, matching the writer above.
        /// </summary>
        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                foreach (XmlNode node in oNode.SelectNodes("SmartObject"))
                {
                    SmartObject so = new SmartObject();

                    so.Name = GetAttribute(node, "name");
                    so.Id = GetAttribute(node, "id");

                    GetAllAttributes(ref so, node);
                    GetAllObjects(ref so, node);

                    oSmartObject.AppendSmartObject(so);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reads arrays only for the node it is given, and FromXml calls it only on top-level
        /// items.
        /// </summary>
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                foreach (XmlNode node in oNode.SelectNodes("SmartObjectArray"))
                {
                    SmartObjectArray Array = new SmartObjectArray();

                    Array.Name = GetAttribute(node, "name");

                    GetAllObjects(ref Array, node);
                    oSmartObject.AppendSmartObjectArray(Array);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Null or empty input, malformed XML (which is logged), and a root other than
        /// SmartObjectArray all return an empty array whose Name is empty.
        /// </summary>
        public static SmartObjectArray FromXml(string xmlstring)
        {
            SmartObjectArray oSmartObjectArray = new SmartObjectArray();

            try
            {
                if (!string.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlstring);

                    XmlNode oNode = doc.SelectSingleNode("SmartObjectArray");

                    if (oNode != null)
                    {
                        oSmartObjectArray.Name = GetAttribute(oNode, "name");

                        // Only direct SmartObject children become top-level items; nested objects
                        // are loaded under their parent.
                        XmlNodeList nodes = oNode.SelectNodes("SmartObject");

                        if (nodes != null)
                        {
                            for (int i = 0; i < nodes.Count; i++)
                            {
                                XmlNode node = nodes.Item(i);

                                if (node != null)
                                {
                                    SmartObject oSmartObject = new SmartObject();

                                    oSmartObject.Name = GetAttribute(node, "name");
                                    oSmartObject.Id = GetAttribute(node, "id");

                                    GetAllAttributes(ref oSmartObject, node);
                                    GetAllObjects(ref oSmartObject, node);
                                    GetAllObjectArrays(ref oSmartObject, node);

                                    // Items are appended in document order, so they keep the
                                    // positions they were written in.
                                    oSmartObjectArray.Add(oSmartObject);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return oSmartObjectArray;
        }

        /// <summary>
        /// A node with no attributes, or without the named one, gives an empty string.
        /// </summary>
        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string sRet = string.Empty;
            try
            {
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                {
                    return sRet;
                }

                XmlNode namednode = oNode.Attributes.GetNamedItem(attrName);
                if (namednode != null)
                {
                    sRet = namednode.InnerText;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sRet;
        }
    }
}
