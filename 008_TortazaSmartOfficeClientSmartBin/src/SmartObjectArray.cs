/*
 * Holds a named, ordered list of SmartObject references and converts it to and from an XML string.
 * ToXml writes a SmartObjectArray element with one SmartObject element per non-null item: each
 * item's attributes become child elements named after the attribute, its child objects become
 * nested SmartObject elements, and its arrays become nested SmartObjectArray elements. FromXml
 * reads the same shape back through the static helpers, which mirror the private instance writers.
 * Arrays are written and read only for the direct items of the outer array and not for objects
 * nested below them, so deeper arrays are lost on a round trip. Errors in any step are logged
 * through SIHelper and swallowed, leaving a partial or empty result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public   class SmartObjectArray
    {
        //1. Member variables
        private ArrayList m_SmartObjectArray;
        private string m_Name;

        //------------------------------------------------------------
        //2. Static Method IsNull
        public static bool IsNull(SmartObjectArray oArray)
        {
            return (oArray == null);
        }//end of method IsNull

        //------------------------------------------------------------
        //3. Static Method IsNullOrEmpty
        public static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            // A list holding only null entries is not empty by this test.
            return ((oArray == null) || (oArray.Count == 0));
        }//end of method IsNullOrEmpty 


        //------------------------------------------------------------
        //4. Constructor
        public SmartObjectArray()
        {
            m_SmartObjectArray = new ArrayList();
            m_Name = String.Empty;
        }

        //5. Method Count
        public int Count
        {
            get
            {
                return (m_SmartObjectArray.Count);
            }
        }//end of method Count


        //------------------------------------------------------------
        //6. Property Name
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
        }//end of property Name

        //--------------------------------------------------
        //9. Method Remove
        public void Remove(SmartObject oSmartObject)
        {
            // Removes the first reference-equal occurrence; an object not in the list leaves it
            // unchanged.
            m_SmartObjectArray.Remove(oSmartObject);
        }//end of method Remove

        //12. Method RemoveAt
        public void RemoveAt(int index)
        {
            // Unlike GetAt there is no bounds check, so an out-of-range index makes ArrayList
            // throw ArgumentOutOfRangeException.
            m_SmartObjectArray.RemoveAt(index);
        }//end of method RemoveAt

        //13. Method RemoveAll
        public void RemoveAll()
        {
            m_SmartObjectArray.Clear();
        }//end of method RemoveAll    

        //------------------------------------------------------------
        //7. Method Add
        public void Add(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Add(oSmartObject);
        }//end of method Add

        //------------------------------------------------------------
        //8. Method Add
        public void Add(SmartObjectArray oSmartObjectArray)
        {
            // Copies item references, not the objects, so both arrays then share the same
            // SmartObject instances. Null items in the source are copied as null, and a null or
            // empty source adds nothing.
            if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
            {
                for (int i = 0; i < oSmartObjectArray.Count; i++)
                    m_SmartObjectArray.Add (oSmartObjectArray.GetAt(i));
            }
        }//end of method Add


        //------------------------------------------------------------
        //10. Method GetAt
        public SmartObject GetAt(int index)
        {
            // Out of range in either direction returns null, which callers cannot tell from a
            // stored null item.
            if ((index < 0) || (index >= m_SmartObjectArray.Count))
                return null;
            else
                return (SmartObject)m_SmartObjectArray[index];
        }//end of method GetAt

        //------------------------------------------------------------
        //11. Method GetById
        public SmartObject GetById(string smartobjectId)
        {
            // The first item whose Id is exactly equal wins. The static String.Equals accepts a
            // null smartobjectId, which matches only an item whose Id was set to null.
            for (int i = 0; i < m_SmartObjectArray.Count; i++)
            {
                if (m_SmartObjectArray[i] == null)
                    continue;
                string strId = ((SmartObject)m_SmartObjectArray[i]).Id;
                if (String.Equals(smartobjectId, strId))
                    return (SmartObject)m_SmartObjectArray[i];
            }
            return null;                
        }//end of method GetById

        //------------------------------------------------------------
        //14. Method GetByAttrValue
        public SmartObject GetByAttrValue(string Attr, string Value)
        {
            for(int i = 0; i< m_SmartObjectArray.Count; i++)
            {
                if (m_SmartObjectArray[i] == null)
                    continue;
                // GetAttrValue returns String.Empty for a missing attribute, so a search with
                // Value "" also matches items that lack Attr entirely; e.g. Attr "Color" with
                // Value "" returns the first item that has no Color.
                string strName = ((SmartObject)m_SmartObjectArray[i]).GetAttrValue(Attr);
                if (String.Equals(Value, strName))
                    return (SmartObject)m_SmartObjectArray[i];
            }
            return null;
        }//end of method GetByAttrValue

        //------------------------------------
        #region Conversion methods

        //------------------------------------------------------------
        //15. Method GetAllAttributes
        private  void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.AttrCount; i++)
                {
                    // Each attribute becomes an element named after its key, with the value as
                    // text, in the Hashtable's order. A key that is not a valid XML name makes
                    // CreateNode throw; the catch then ends the loop, so that object's remaining
                    // attributes are not written while the caller goes on. A key named SmartObject
                    // or SmartObjectArray is written like any other, but FromXml reads it back as
                    // a nested object or array.
                    XmlNode oChildNode = oDom.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");
                    oChildNode.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(oChildNode);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

        }//end of method GetAllAttributes

        //------------------------------------------------------------
        //16. Method GetAllObjects
        private  void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ObjectCount; i++)
                {
                    SmartObject oTempSmartObject = oSmartObject.GetObjectAt(i);
                    if (oTempSmartObject != null)
                    {
                        // Nested children get id, name, attributes and their own children
                        // recursively, but not their arrays.
                        XmlNode oChildNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute oAttrName = oDom.CreateAttribute("name");
                        XmlAttribute oAttrId = oDom.CreateAttribute("id");
                        oAttrName.Value = oTempSmartObject.Name;
                        oAttrId.Value = oTempSmartObject.Id;
                        // The order of the id and name attributes does not matter to the reader,
                        // which looks them up by name.
                        oChildNode.Attributes.Append(oAttrId);
                        oChildNode.Attributes.Append(oAttrName);
                        GetAllAttributes(ref oChildNode, oTempSmartObject);
                        GetAllObjects(ref oChildNode, oTempSmartObject);
                        oNode.AppendChild(oChildNode);
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllObjects

        //------------------------------------
        //10. Method GetAllObjectArrays
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ArrayCount; i++)
                {
                    SmartObjectArray oTempSmartObjectArray = oSmartObject.GetArrayAt(i);
                    if (oTempSmartObjectArray != null)
                    {
                        // Items inside an array get attributes and child objects but no arrays of
                        // their own.
                        XmlNode oArrayNode = oDom.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                        XmlAttribute oAttrName = oDom.CreateAttribute("name");
                        oAttrName.Value = oTempSmartObjectArray.Name;
                        oArrayNode.Attributes.Append(oAttrName);
                        for (int j = 0; j < oTempSmartObjectArray.Count; j++)
                        {
                            SmartObject oTempSmartObject = oTempSmartObjectArray.GetAt(j);
                            if (oTempSmartObject != null)
                            {
                                XmlNode oChildNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                                XmlAttribute oAttrName1 = oDom.CreateAttribute("name");
                                XmlAttribute oAttrId = oDom.CreateAttribute("id");
                                oAttrName1.Value = oTempSmartObject.Name;
                                oAttrId.Value = oTempSmartObject.Id;
                                oChildNode.Attributes.Append(oAttrId);
                                oChildNode.Attributes.Append(oAttrName1);
                                GetAllAttributes(ref oChildNode, oTempSmartObject);
                                GetAllObjects(ref oChildNode, oTempSmartObject);
                                oArrayNode.AppendChild(oChildNode);
                            }
                        }
                        // The array element is appended only after all its items. An exception
                        // raised in this method's own steps skips this append and every later
                        // array.
                        oNode.AppendChild(oArrayNode);
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllObjectArrays


        //------------------------------------------------------------
        //17. Method GetAllAttributes
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                // Every child node other than SmartObject and SmartObjectArray elements is stored
                // as an attribute with its InnerText. An element with children of its own
                // therefore becomes one attribute holding their concatenated text, and a repeated
                // name keeps the last value.
                XmlNodeList arrNodes = oNode.ChildNodes;
                foreach (XmlNode oTempNode in arrNodes)
                {
                    // the below condition checks for complex type object which may be inside 
                    //current object , if YES no need to add this to the attribute collection
                    //coz this will be added seperatly as an object
                    if (oTempNode.Name != "SmartObject" && oTempNode.Name != "SmartObjectArray")
                        oSmartObject.SetAttrValue(oTempNode.Name, oTempNode.InnerText);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllAttributes

        //------------------------------------------------------------
        //18. Method GetAllObjects
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                // SelectNodes("SmartObject") matches only direct child elements of that name.
                // Items read here get attributes and child objects but no arrays, matching what
                // GetAllObjectArrays writes.
                XmlNodeList arrNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oSONode in arrNodes)
                {
                    SmartObject oSmartObject = new SmartObject();
                    oSmartObject.Name = SmartObjectArray.GetAttribute(oSONode, "name");
                    oSmartObject.Id = SmartObjectArray.GetAttribute(oSONode, "id");
                    SmartObjectArray.GetAllAttributes(ref oSmartObject, oSONode);
                    SmartObjectArray.GetAllObjects(ref oSmartObject, oSONode);
                    oSmartObjectArray.Add(oSmartObject);
                }//end of foreach 
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllObjects

        //------------------------------------------------------------
        //19. Method GetAllObjects
        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                // Recursion follows nested SmartObject elements to any depth, adding children at
                // each level in document order.
                XmlNodeList arrNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oSONode in arrNodes)
                {
                    SmartObject oTempSmartObject = new SmartObject();
                    oTempSmartObject.Name = SmartObjectArray.GetAttribute(oSONode, "name");
                    oTempSmartObject.Id = SmartObjectArray.GetAttribute(oSONode, "id");
                    SmartObjectArray.GetAllAttributes(ref oTempSmartObject, oSONode);
                    SmartObjectArray.GetAllObjects(ref oTempSmartObject, oSONode);
                    oSmartObject.AppendSmartObject(oTempSmartObject);
                }//end of foreach 
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllObjects

        //------------------------------------
        //10. Method GetAllObjectArrays
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                // Each direct SmartObjectArray child element becomes a named array appended to the
                // object; the array overload of GetAllObjects reads its items.
                XmlNodeList arrNodes = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode oSmartObjectArrayNode in arrNodes)
                {
                    SmartObjectArray oTempSmartObjectArray = new SmartObjectArray();
                    oTempSmartObjectArray.Name = SmartObjectArray.GetAttribute(oSmartObjectArrayNode, "name");
                    SmartObjectArray.GetAllObjects(ref oTempSmartObjectArray, oSmartObjectArrayNode);
                    oSmartObject.AppendSmartObjectArray(oTempSmartObjectArray);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }//end of method GetAllObjectArrays

        //------------------------------------------------------------
        //20. Method ToXml
        public string ToXml()
        {
            // An exception in this method's own steps returns String.Empty. Exceptions inside the
            // helpers are logged there and only leave that part out of the XML.
            string strResult = String.Empty;
            try
            {
                XmlDocument oDom = new XmlDocument();
                // The element is never appended to oDom, and OuterXml reads it directly, so the
                // result has no XML declaration. E.g. an array "Orders" with one item named "A",
                // id "7" and attribute Qty=2 gives <SmartObjectArray name="Orders"><SmartObject
                // name="A" id="7"><Qty>2</Qty></SmartObject></SmartObjectArray>.
                XmlNode oNode = oDom.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                XmlAttribute oAttrName = oDom.CreateAttribute("name");
                oAttrName.Value = this.Name;
                oNode.Attributes.Append(oAttrName);
                for (int i = 0; i < this.Count; i++)
                {
                    SmartObject oSmartObject = this.GetAt(i);
                    if (oSmartObject == null)
                        continue;
                    XmlNode oSONode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                    XmlAttribute oAttrName1 = oDom.CreateAttribute("name");
                    XmlAttribute oAttrId = oDom.CreateAttribute("id");
                    oAttrName1.Value = oSmartObject.Name;
                    oAttrId.Value = oSmartObject.Id;
                    oSONode.Attributes.Append(oAttrName1);
                    oSONode.Attributes.Append(oAttrId);
                    // Within each item the order is attribute elements, then child objects, then
                    // arrays.
                    this.GetAllAttributes(ref oSONode, oSmartObject);
                    this.GetAllObjects(ref oSONode, oSmartObject);
                    this.GetAllObjectArrays(ref oSONode, oSmartObject);
                    oNode.AppendChild(oSONode);
                }
                strResult = oNode.OuterXml;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

            return strResult;
        }//end of method ToXml

        //------------------------------------------------------------
        //21. Method FromXml

        public static SmartObjectArray FromXml(string xmlstring)
        {
            // The array is created before parsing, so every path returns a non-null array. Null or
            // empty input, a root not named SmartObjectArray, or malformed XML (LoadXml throws,
            // caught below) all give an empty array with an empty Name. An exception after some
            // items were added returns those items.
            SmartObjectArray oSmartObjectArray = new SmartObjectArray();
            try
            {
                if (!string.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument oXMLDom = new XmlDocument();
                    oXMLDom.LoadXml(xmlstring);
                    // SelectSingleNode on the document matches only a root element named
                    // SmartObjectArray.
                    XmlNode oSmartObjectArrayNode = oXMLDom.SelectSingleNode("SmartObjectArray");
                    #region Main if
                    if (oSmartObjectArrayNode != null)
                    {
                        oSmartObjectArray.Name = SmartObjectArray.GetAttribute(oSmartObjectArrayNode, "name");
                        System.Xml.XmlNodeList arrNodes = oSmartObjectArrayNode.ChildNodes;
                        if (arrNodes != null)
                        {
                            // Every child node of the root becomes an item whatever its name,
                            // unlike the nested readers, which select only SmartObject elements. A
                            // comment or a differently named element yields an item with empty
                            // name and id.
                            for (int i = 0; i < arrNodes.Count; i++)
                            {
                                XmlNode oSONode = arrNodes.Item(i);
                                if (oSONode == null)
                                    continue;

                                SmartObject oSmartObject = new SmartObject();
                                oSmartObject.Name = SmartObjectArray.GetAttribute(oSONode, "name");
                                oSmartObject.Id = SmartObjectArray.GetAttribute(oSONode, "id");
                                SmartObjectArray.GetAllAttributes(ref oSmartObject, oSONode);
                                SmartObjectArray.GetAllObjects(ref oSmartObject, oSONode);
                                SmartObjectArray.GetAllObjectArrays(ref oSmartObject, oSONode);
                                oSmartObjectArray.Add(oSmartObject);
                            }//end of for loop
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return oSmartObjectArray;
        }//end of method FromXml

        //------------------------------------------------------------
        //22. Method GetAttribute
        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string strResult = String.Empty;
            try
            {
                // Nodes without attributes, such as text or comment nodes, give String.Empty, and
                // so does a missing attribute; an absent id and id="" therefore read the same.
                if ((oNode.Attributes == null) || (oNode.Attributes.Count == 0))
                    return strResult;
                System.Xml.XmlNode oNameAttr = oNode.Attributes.GetNamedItem(attrName);
                if (oNameAttr != null)
                    strResult = oNameAttr.InnerText;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return strResult;
        }//end of method GetAttribute

        #endregion
    }//end of class SmartObjectArray
}
