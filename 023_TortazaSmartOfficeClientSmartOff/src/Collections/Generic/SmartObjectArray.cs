/*
 * Holds an ordered, named list of SmartObject items, which may include nulls and repeats, with
 * lookups by index, Id and attribute value. ToXml writes <SmartObjectArray name=..> with one
 * <SmartObject> per non-null item, and FromXml reads such a string back. Both go through private
 * helpers that mirror SmartObject's helpers for each direction. Unlike SmartObject's helpers,
 * these log exceptions and continue, so a failure yields empty or partial results instead of an
 * exception. Dispose disposes every non-null item still in the list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic
{
    public class SmartObjectArray : IDisposable
    {
        /// <summary>
        /// Items are held by reference. Add(SmartObjectArray) shares them with the source array,
        /// and Dispose here disposes them even if another array or parent still lists them.
        /// </summary>
        private List<SmartObject> _SmartObjectList;
        private String _Name;
        private bool _disposed = false;

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// 使用disposing参数释放此类所使用的非托管资源。
        /// 当 disposing 为 true 时，将释放所有非托管和托管资源。
        /// 当 disposing 为 false 时，只释放非托管资源。
        /// </summary> 
        protected virtual void Dispose(bool disposing)
        {
            // 如果已释放，不执行代码。
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // 释放托管资源。

                foreach (SmartObject item in _SmartObjectList)
                {
                    // Add accepts null, so null entries have to be skipped here.
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }

                _SmartObjectList.Clear();
            }
            _disposed = true;
        }

        public static bool IsNull(SmartObjectArray oArray)
        {
            return (oArray == null);
        }

        public static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            // Empty means Count is zero; the Name plays no part.
            return (oArray == null || oArray.Count == 0);
        }


        /// <summary>
        /// Name defaults to an empty string, which ToXml writes as name="".
        /// </summary>
        public SmartObjectArray(string name = "")
        {
            _SmartObjectList = new List<SmartObject>();
            _Name = name;
        }

        ~SmartObjectArray()
        {
            Dispose(false);
        }

        /// <summary>
        /// 数组中对象的个数.
        /// </summary>
        public int Count
        {
            get
            {
                return _SmartObjectList.Count;
            }
        }

        /// <summary>
        /// 名称.
        /// </summary>
        public String Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// 移除某个对象.
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void Remove(SmartObject oSmartObject)
        {
            // List.Remove drops the first occurrence only, does nothing when the item is absent,
            // and does not dispose it.
            _SmartObjectList.Remove(oSmartObject);
        }

        /// <summary>
        /// 在指定索引处移除一个对象.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Unlike GetAt, an index that is out of range makes List.RemoveAt throw
            // ArgumentOutOfRangeException.
            _SmartObjectList.RemoveAt(index);
        }

        /// <summary>
        /// 移除所有对象.
        /// </summary>
        public void RemoveAll()
        {
            // Clears the references without disposing the items.
            _SmartObjectList.Clear();
        }

        /// <summary>
        /// 增加对象.
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void Add(SmartObject oSmartObject)
        {
            _SmartObjectList.Add(oSmartObject);
        }

        /// <summary>
        /// 增加某个对象数组.
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        public void Add(SmartObjectArray oSmartObjectArray)
        {
            // Appends the other array's items by reference and in order. A null or empty array
            // adds nothing.
            if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
            {
                for (int i = 0; i < oSmartObjectArray.Count; i++)
                {
                    _SmartObjectList.Add(oSmartObjectArray.GetAt(i));
                }
            }
        }

        /// <summary>
        /// 获取在某个索引的对象.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SmartObject GetAt(int index)
        {
            // Negative or too-large indexes give null, and a stored null item also gives null, so
            // callers get null in both cases.
            if (index >= _SmartObjectList.Count || index < 0)
            {
                return null;
            }
            return _SmartObjectList[index];
        }

        /// <summary>
        /// 按照ID.
        /// </summary>
        /// <param name="smartobjectId"></param>
        /// <returns></returns>
        public SmartObject GetById(string smartobjectId)
        {
            SmartObject item = null;
            try
            {
                // Scans the whole list without stopping, so when several items share an Id the
                // last match is returned. string.Equals is ordinal and treats two nulls as equal.
                // A null item makes reading Id throw; the exception is logged, and the match found
                // so far, if any, is returned.
                for (int idx = 0; idx < _SmartObjectList.Count; idx++)
                {
                    string strId = _SmartObjectList[idx].Id;
                    if (string.Equals(smartobjectId, strId))
                    {
                        item = _SmartObjectList[idx];
                    }
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
            return item;
        }

        /// <summary>
        /// 按照属性和属性值
        /// </summary>
        /// <param name="Attr"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public SmartObject GetByAttrValue(string Attr, string Value)
        {
            // Returns the first item whose attribute equals Value. A missing attribute reads as
            // string.Empty, so a Value of "" also matches items that lack Attr.
            for (int idx = 0; idx < _SmartObjectList.Count; idx++)
            {
                String curValue = _SmartObjectList[idx].GetAttrValue(Attr);
                if (string.Equals(Value, curValue))
                {
                    return _SmartObjectList[idx];
                }
            }
            return null;
        }


        #region 使用XML操作

        /// <summary>
        /// 将SmartObject数组 转换成 XML.
        /// </summary>
        /// <returns>SmartObject数组 对应的XML</returns>
        public String ToXml()
        {
            string outputstr = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                // On each item, writes name before id (the reverse of SmartObject's order), then
                // its attributes, child objects and arrays. An exception here is logged, and
                // string.Empty is returned, because outputstr is set only after the whole tree is
                // built.
                XmlNode oNode = doc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                XmlAttribute nameattr = doc.CreateAttribute("name");
                nameattr.Value = this.Name;
                oNode.Attributes.Append(nameattr);


                for (int i = 0; i < this.Count; i++)
                {
                    SmartObject obj = this.GetAt(i);
                    if (obj != null)
                    {
                        XmlNode oObjectNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute nameattr2 = doc.CreateAttribute("name");
                        XmlAttribute idattr = doc.CreateAttribute("id");
                        nameattr2.Value = obj.Name;
                        idattr.Value = obj.Id;
                        oObjectNode.Attributes.Append(nameattr2);
                        oObjectNode.Attributes.Append(idattr);

                        // These helpers log their own exceptions. A failing attribute name stops
                        // the rest of that item's attributes, but the remaining content and items
                        // are still written.
                        this.GetAllAttributes(ref oObjectNode, obj);
                        this.GetAllObjects(ref oObjectNode, obj);
                        this.GetAllObjectArrays(ref oObjectNode, obj);

                        oNode.AppendChild(oObjectNode);
                    }
                }
                outputstr = oNode.OuterXml;
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
            return outputstr;
        }

        /// <summary>
        /// Uses the same layout as SmartObject's writer: the attribute name becomes the element
        /// name and the value its text, pairing GetAttrName(i) with GetAttrValue(i).
        /// </summary>
        private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;

                for (int i = 0; i < oSmartObject.AttrCount; i++)
                {
                    XmlNode oTempNode = doc.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");
                    oTempNode.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(oTempNode);
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        /// <summary>
        /// Writes each child as a &lt;SmartObject&gt; with id, name, attributes and recursive
        /// children; arrays held by those children are not written here.
        /// </summary>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;

                for (int i = 0; i < oSmartObject.ObjectCount; i++)
                {
                    SmartObject obj = oSmartObject.GetObjectAt(i);
                    if (obj != null)
                    {
                        XmlNode oTempNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute nameattr = doc.CreateAttribute("name");
                        XmlAttribute idattr = doc.CreateAttribute("id");
                        nameattr.Value = obj.Name;
                        idattr.Value = obj.Id;
                        oTempNode.Attributes.Append(idattr);
                        oTempNode.Attributes.Append(nameattr);

                        this.GetAllAttributes(ref oTempNode, obj);
                        this.GetAllObjects(ref oTempNode, obj);

                        oNode.AppendChild(oTempNode);
                    }
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }


        /// <summary>
        /// Writes the arrays held by one item. Their items get attributes and child objects, but no
        /// arrays of their own.
        /// </summary>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument doc = oNode.OwnerDocument;

                for (int i = 0; i < oSmartObject.ArrayCount; i++)
                {
                    SmartObjectArray obj = oSmartObject.GetArrayAt(i);
                    if (obj != null)
                    {
                        XmlNode oTempNode = doc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                        XmlAttribute nameattr = doc.CreateAttribute("name");
                        nameattr.Value = obj.Name;
                        oTempNode.Attributes.Append(nameattr);

                        for (int j = 0; j < obj.Count; j++)
                        {
                            SmartObject smartobj = obj.GetAt(j);
                            if (smartobj != null)
                            {
                                XmlNode oObjectNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                                XmlAttribute nameattr2 = doc.CreateAttribute("name");
                                XmlAttribute idattr = doc.CreateAttribute("id");
                                nameattr2.Value = smartobj.Name;
                                idattr.Value = smartobj.Id;
                                oObjectNode.Attributes.Append(idattr);
                                oObjectNode.Attributes.Append(nameattr2);

                                this.GetAllAttributes(ref oObjectNode, smartobj);
                                this.GetAllObjects(ref oObjectNode, smartobj);

                                oTempNode.AppendChild(oObjectNode);
                            }
                        }
                        oNode.AppendChild(oTempNode);
                    }
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodes = oNode.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    // Every child node except SmartObject and SmartObjectArray elements becomes an
                    // attribute, and a repeated element name keeps its last value.
                    if (childNode.Name != "SmartObject" && childNode.Name != "SmartObjectArray")
                    {
                        oSmartObject.SetAttrValue(childNode.Name, childNode.InnerText);
                    }
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                // Takes only direct SmartObject children of the array element; arrays inside those
                // items are not read.
                XmlNodeList childNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode childNode in childNodes)
                {
                    SmartObject objSmartObject = new SmartObject();
                    objSmartObject.Name = GetAttribute(childNode, "name");
                    objSmartObject.Id = GetAttribute(childNode, "id");

                    GetAllAttributes(ref objSmartObject, childNode);
                    GetAllObjects(ref objSmartObject, childNode);

                    oSmartObjectArray.Add(objSmartObject);
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode childNode in childNodes)
                {
                    SmartObject objSmartObject = new SmartObject();
                    objSmartObject.Name = GetAttribute(childNode, "name");
                    objSmartObject.Id = GetAttribute(childNode, "id");

                    GetAllAttributes(ref objSmartObject, childNode);
                    GetAllObjects(ref objSmartObject, childNode);

                    oSmartObject.AppendSmartObject(objSmartObject);
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                // Reads the arrays directly under an item, and their items in turn get attributes
                // and child objects.
                XmlNodeList childNodes = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode childNode in childNodes)
                {
                    SmartObjectArray objSmartObjectArray = new SmartObjectArray();
                    objSmartObjectArray.Name = GetAttribute(childNode, "name");

                    GetAllObjects(ref objSmartObjectArray, childNode);

                    oSmartObject.AppendSmartObjectArray(objSmartObjectArray);
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        /// <summary>
        /// 将XML 转换成SmartObject数组.
        /// </summary>
        /// <param name="xmlstring"></param>
        /// <returns></returns>
        public static SmartObjectArray FromXml(string xmlstring)
        {
            // Returns an array even on failure. Empty or null input, a root not named
            // SmartObjectArray, or a logged parse error all give an empty or partly filled result.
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

                        XmlNodeList objNodeList = oNode.ChildNodes;

                        // 循环取出每个子节点作为对象
                        if (objNodeList != null)
                        {
                            // Every child node of the root becomes an item, not only SmartObject
                            // elements; a text or comment child yields an item with empty name and
                            // id. Each item reads its attributes, child objects and arrays,
                            // matching what ToXml writes.
                            for (int i = 0; i < objNodeList.Count; i++)
                            {
                                XmlNode xn1 = objNodeList.Item(i);
                                if (xn1 != null)
                                {
                                    SmartObject objSmartObject = new SmartObject();
                                    objSmartObject.Name = GetAttribute(xn1, "name");
                                    objSmartObject.Id = GetAttribute(xn1, "id");

                                    GetAllAttributes(ref objSmartObject, xn1);
                                    GetAllObjects(ref objSmartObject, xn1);
                                    GetAllObjectArrays(ref objSmartObject, xn1);

                                    oSmartObjectArray.Add(objSmartObject);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
            return oSmartObjectArray;
        }

        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string strValue = string.Empty;
            try
            {
                // Attributes is null for non-element nodes, so such nodes give string.Empty, and a
                // missing attribute gives string.Empty too.
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                {
                    return strValue;
                }

                XmlNode nameNode = oNode.Attributes.GetNamedItem(attrName);
                if (nameNode != null)
                {
                    strValue = nameNode.InnerText;
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
            return strValue;
        }

        #endregion
    }
}
