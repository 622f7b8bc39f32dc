/*
 * Holds a tree of named records. Each node has Name, Id, Status and several flags, a string-keyed
 * attribute map, an ordered list of child SmartObjects and a list of SmartObjectArray groups.
 * Callers build a tree with AddNewSmartObject, AppendSmartObject and AppendSmartObjectArray. They
 * query direct children by index, Id, Name, Parent or selection, and can flatten attributes into
 * another object with GetAllFields. ToXml walks the tree through the instance helpers taking (ref
 * XmlNode, SmartObject), and FromXml rebuilds it through the static overloads taking (ref
 * SmartObject, XmlNode); both use the same element layout. Dispose passes disposal down to the
 * child objects and arrays held in the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic
{
    /// <summary>
    /// Children are held by reference, and Dispose on a parent disposes whatever is in its lists,
    /// including instances attached with AppendSmartObject. A child attached to two parents is
    /// therefore disposed by whichever parent is disposed first.
    /// </summary>
    public class SmartObject : IDisposable
    {
        /// <summary>
        /// The attribute store uses the default case-sensitive string comparer, and each name maps
        /// to one value, so setting an existing name replaces its value. The index-based accessors
        /// GetAttrName and GetAttrValue(int) walk this map in its enumeration order, which is not
        /// sorted.
        /// </summary>
        private Dictionary<string, string> _AttrHashtable = new Dictionary<string, string>(10);
        /// <summary>
        /// Keeps child objects in insertion order. ObjectCount, GetObjectAt and the lookups by Id,
        /// Name, Parent or selection scan this list, and each lookup returns the first match.
        /// </summary>
        private List<SmartObject> _SmartObjectList = new List<SmartObject>(10);
        /// <summary>
        /// Holds named groups of objects. GetAllFields does not descend into these groups, so their
        /// items' attributes are never flattened.
        /// </summary>
        private List<SmartObjectArray> _SmartObjectArrayList = new List<SmartObjectArray>(10);
        /// <summary>
        /// Set once disposal has run, so later Dispose calls return at once.
        /// </summary>
        private bool _disposed = false;

        private string _Name = string.Empty;
        private string _Id = string.Empty;
        private string _Status = string.Empty;
        private bool _IsArray = false;
        /// <summary>
        /// Holds a parent's Name as a plain string, not as a reference. GetObjectByParent compares
        /// against it, and this class only changes it through the setter.
        /// </summary>
        private string _Parent = string.Empty;
        /// <summary>
        /// GetSelectedObject returns the first child with this flag set. Setting the flag on
        /// several children is allowed, and the earliest of them wins.
        /// </summary>
        private bool _IsSelected = false;
        private bool _IsTopObject = false;

        #region IDisposable 成员

        public void Dispose()
        {
            // Dispose(true) releases the children first. SuppressFinalize then stops the
            // finalizer, whose Dispose(false) path would only set the flag.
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

            // Only the explicit Dispose path touches the child lists. When the finalizer runs, the
            // other managed objects may already be finalized, so that path only marks this
            // instance.
            if (disposing)
            {
                // 释放托管资源。

                foreach (SmartObjectArray item in _SmartObjectArrayList)
                {
                    // Arrays are disposed before child objects, and each SmartObjectArray in turn
                    // disposes its own non-null items.
                    item.Dispose();
                }

                foreach (SmartObject item in _SmartObjectList)
                {
                    item.Dispose();
                }

                // Clearing after disposal leaves all counts at zero. A disposed object still
                // serializes, as a bare element with name and id, and its lookups return null or
                // false.
                _AttrHashtable.Clear();
                _SmartObjectArrayList.Clear();
                _SmartObjectList.Clear();
            }
            _disposed = true;
        }

        public SmartObject() { }
        ~SmartObject()
        {
            Dispose(false);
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
        /// ID.
        /// </summary>
        public String Id
        {
            get
            {
                return _Id;
            }

            set
            {
                _Id = value;
            }
        }

        /// <summary>
        /// 状态.
        /// </summary>
        public String Status
        {
            get
            {
                return _Status;
            }

            set
            {
                _Status = value;
            }
        }

        /// <summary>
        /// 是否为数组.
        /// </summary>
        public bool IsArray
        {
            get
            {
                return _IsArray;
            }

            set
            {
                _IsArray = value;
            }
        }

        /// <summary>
        /// 父对象的Name.
        /// </summary>
        public String Parent
        {
            get
            {
                return _Parent;
            }

            set
            {
                _Parent = value;
            }
        }

        /// <summary>
        /// 是否被选中.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }

            set
            {
                _IsSelected = value;
            }
        }

        /// <summary>
        /// 是否顶级对象.
        /// </summary>
        public bool IsTopObject
        {
            get
            {
                return _IsTopObject;
            }

            set
            {
                _IsTopObject = value;
            }
        }

        /// <summary>
        /// 获取 对象属性 到所指向对象中
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void GetFields(SmartObject oSmartObject)
        {
            // Copies this object's attributes into the target through SetAttrValue. Names already
            // on the target are overwritten, and its other attributes are kept. A null target does
            // nothing. Any exception is logged and swallowed, which can leave the target partly
            // filled.
            try
            {
                if (oSmartObject == null)
                {
                    return;
                }

                IEnumerator enumerator = _AttrHashtable.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string attrName = (String)enumerator.Current;
                    String attrValue = (String)_AttrHashtable[attrName];
                    oSmartObject.SetAttrValue(attrName, attrValue);
                }
            }
            catch (Exception ee)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ee);
            }
        }

        /// <summary>
        /// 获取全部 对象属性 到所指向对象中
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void GetAllFields(SmartObject oSmartObject)
        {
            //获取对象自身属性
            this.GetFields(oSmartObject);

            // Flattens depth-first into one target: this object's own attributes first, then for
            // each child its attributes and, if it has children, a recursive pass over them. Later
            // writes win; for example, root A=1 and child A=2 leave A=2 on the target. A child
            // that has both attributes and children gets GetFields twice (here and at the start of
            // its own pass), which writes the same values again.
            for (int i = 0; i < ObjectCount; i++)
            {
                SmartObject obj = this.GetObjectAt(i);
                //获取子对象自身属性
                if (obj.AttrCount > 0)
                {
                    obj.GetFields(oSmartObject);
                }
                //如果对象还有子对象，进行递归
                if (obj.ObjectCount > 0)
                {
                    obj.GetAllFields(oSmartObject);
                }
            }
        }

        /// <summary>
        /// 对象属性个数.
        /// </summary>
        public int AttrCount
        {
            get
            {
                return _AttrHashtable.Count;
            }
        }

        /// <summary>
        /// 设置或增加 对象属性.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        public void SetAttrValue(string Name, string Value)
        {
            // Removing first and then assigning gives one entry per name holding the newest value.
            // A null Name makes ContainsKey throw ArgumentNullException.
            if (_AttrHashtable.ContainsKey(Name))
            {
                this.RemoveAttr(Name);
            }
            _AttrHashtable[Name] = Value;
        }

        /// <summary>
        /// 移除指定属性名
        /// </summary>
        /// <param name="Name"></param>
        public void RemoveAttr(string Name)
        {
            // Absent names are ignored, so removing a missing attribute does nothing.
            if (_AttrHashtable.ContainsKey(Name))
            {
                _AttrHashtable.Remove(Name);
            }
        }

        /// <summary>
        /// 得到指定属性名的属性值.
        /// </summary>
        /// <param name="AttrName"></param>
        /// <returns></returns>
        public string GetAttrValue(string AttrName)
        {
            // A missing attribute reads as string.Empty, so an absent attribute and one set to an
            // empty string return the same value here.
            if (!_AttrHashtable.ContainsKey(AttrName))
            {
                return string.Empty;
            }
            return _AttrHashtable[AttrName];
        }

        /// <summary>
        /// 按索引返回 对象属性名.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string GetAttrName(int Index)
        {
            // Returns null for an Index at or past AttrCount. A negative Index matches no position
            // and also yields null. Otherwise the key enumeration is walked to its end, and the
            // key seen at position Index is kept; for example, with three keys, Index 1 gives the
            // second key in enumeration order.
            if (Index >= _AttrHashtable.Count)
            {
                return null;
            }

            int idx = 0;
            string strKey = null;
            IEnumerator enumerator = _AttrHashtable.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (idx == Index)
                {
                    strKey = (string)enumerator.Current;
                }
                idx++;
            }
            return strKey;
        }

        /// <summary>
        /// 按索引返回 对象属性值.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string GetAttrValue(int Index)
        {
            // Walks Values the same way GetAttrName walks Keys. Dictionary enumerates Keys and
            // Values in matching order, so GetAttrName(i) and GetAttrValue(i) describe the same
            // entry as long as the map does not change between the calls. The XML writers rely on
            // this pairing.
            if (Index >= _AttrHashtable.Count)
            {
                return null;
            }

            int idx = 0;
            string strValue = null;
            IEnumerator enumerator = _AttrHashtable.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (idx == Index)
                {
                    strValue = (string)enumerator.Current;
                }
                idx++;
            }
            return strValue;
        }

        /// <summary>
        /// 对象中所包含对象的个数.
        /// </summary>
        public int ObjectCount
        {
            get
            {
                return _SmartObjectList.Count;
            }
        }

        /// <summary>
        /// 对象中对象数组的个数.
        /// </summary>
        public int ArrayCount
        {
            get
            {
                return _SmartObjectArrayList.Count;
            }
        }

        /// <summary>
        /// 按索引获取对象对应实例.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public SmartObject GetObjectAt(int Index)
        {
            // An Index at or past ObjectCount yields null instead of throwing.
            if (_SmartObjectList.Count > Index)
            {
                return _SmartObjectList[Index];
            }
            return null;
        }

        /// <summary>
        /// 按索引获取数组对象对应实例.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public SmartObjectArray GetArrayAt(int Index)
        {
            if (_SmartObjectArrayList.Count > Index)
            {
                return _SmartObjectArrayList[Index];
            }
            return null;
        }

        /// <summary>
        /// 增加一个新对象.
        /// </summary>
        /// <returns></returns>
        public SmartObject AddNewSmartObject()
        {
            // The new child is created empty and already attached, so callers fill it through the
            // returned reference.
            SmartObject obj = new SmartObject();
            _SmartObjectList.Add(obj);
            return obj;
        }

        /// <summary>
        /// 增加一个对象.
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void AppendSmartObject(SmartObject oSmartObject)
        {
            // Null is ignored. The same instance may be appended more than once; it then appears
            // twice in lookups, serialization and disposal, and its disposed flag makes the second
            // Dispose return at once.
            if (oSmartObject == null)
            {
                return;
            }
            _SmartObjectList.Add(oSmartObject);
        }

        /// <summary>
        /// 增加一个对象数组.
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        public void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            if (oSmartObjectArray == null)
            {
                return;
            }
            _SmartObjectArrayList.Add(oSmartObjectArray);
        }

        /// <summary>
        /// 移除指定的对象.
        /// </summary>
        /// <param name="oSmartObject"></param>
        public void RemoveSmartObject(SmartObject oSmartObject)
        {
            // List.Remove drops only the first occurrence and does nothing if the object is
            // absent. The removed child is not disposed.
            _SmartObjectList.Remove(oSmartObject);
        }

        /// <summary>
        /// 移除指定的对象数组.
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        public void RemoveSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            _SmartObjectArrayList.Remove(oSmartObjectArray);
        }

        /// <summary>
        /// 判断是否包含指定ID的对象.
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        public bool IsContains(String ObjectId)
        {
            bool isContained = false;
            int ObjectCount = _SmartObjectList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObject FollowObj = _SmartObjectList[idx];
                // Compares each child's Id with an ordinal, case-sensitive string comparison and
                // stops at the first hit. Only direct children are checked; grandchildren are not
                // searched.
                if (ObjectId.Equals(FollowObj.Id))
                {
                    isContained = true;
                    break;
                }
            }
            return isContained;
        }

        /// <summary>
        /// 获取当前选中的子对象.
        /// </summary>
        /// <returns></returns>
        public SmartObject GetSelectedObject()
        {
            SmartObject item = null;
            int ObjectCount = _SmartObjectList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObject FollowObj = _SmartObjectList[idx];
                if (FollowObj.IsSelected)
                {
                    item = FollowObj;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 获取指定Id的子对象.
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        public SmartObject GetObject(String ObjectId)
        {
            SmartObject item = null;
            int ObjectCount = _SmartObjectList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObject FollowObj = _SmartObjectList[idx];
                // Returns the first direct child whose Id matches, or null when none match. Deeper
                // descendants are not searched.
                if (ObjectId.Equals(FollowObj.Id))
                {
                    item = FollowObj;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 获取指定Name的子对象.
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <returns></returns>
        public SmartObject GetObjectByName(string ObjectName)
        {
            SmartObject item = null;
            int ObjectCount = _SmartObjectList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObject FollowObj = _SmartObjectList[idx];
                // Uses the same exact, first-match scan as GetObject, but compares Name instead of
                // Id.
                if (ObjectName.Equals(FollowObj.Name))
                {
                    item = FollowObj;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 获取指定Name的子对象数组.
        /// </summary>
        /// <param name="ArrayName"></param>
        /// <returns></returns>
        public SmartObjectArray GetArrayByName(string ArrayName)
        {
            SmartObjectArray item = null;
            int ObjectCount = _SmartObjectArrayList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObjectArray FollowObj = _SmartObjectArrayList[idx];

                // Names are compared exactly, and the first matching array is returned, so a later
                // array with the same name is never found by this method.
                if (ArrayName.Equals(FollowObj.Name))
                {
                    item = FollowObj;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 获取父对象为指定Name的子对象.
        /// </summary>
        /// <param name="Parent"></param>
        /// <returns></returns>
        public SmartObject GetObjectByParent(string Parent)
        {
            SmartObject item = null;
            int ObjectCount = _SmartObjectList.Count;
            for (int idx = 0; idx < ObjectCount; idx++)
            {
                SmartObject obj = _SmartObjectList[idx];
                // Matches on the child's Parent string, not on where the child sits in the tree.
                // The first hit is returned.
                if (Parent.Equals(obj.Parent))
                {
                    item = obj;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 判断实例 SmartObject 对象是否为空
        /// </summary>
        public static bool IsNull(SmartObject obj)
        {
            if (obj != null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 判断实例 SmartObject 对象是否为空或者没有任何子对象
        /// </summary>
        public static bool IsNullOrEmpty(SmartObject obj)
        {
            // Only child objects count. An instance with attributes or arrays but no child objects
            // still reports true.
            if (obj != null && obj.ObjectCount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 判断实例 SmartObject 对象是否正确 true-正确 false-不正确
        /// </summary>
        public static bool IsStatusOK(SmartObject obj)
        {
            // Status is compared with Constants.error ignoring case. Any other value, including
            // the default empty string, counts as OK, while a null object counts as not OK.
            if (obj != null && String.Compare(obj.Status, Constants.error, true) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region XML 处理

        /// <summary>
        /// Writes each attribute as a child element named after the attribute, with its value as
        /// text; for example, Title=Plan becomes &lt;Title&gt;Plan&lt;/Title&gt;. Names are read by
        /// index, relying on GetAttrName and GetAttrValue(int) describing the same entry. A name
        /// that is not a valid XML element name makes CreateNode throw, and the exception is
        /// rethrown up to ToXml's caller.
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
                throw ee;
            }
        }

        /// <summary>
        /// Emits one &lt;SmartObject id=.. name=..&gt; element per child, filled first with the
        /// child's attributes and then, recursively, with its own children. This recursion does not
        /// write arrays held by those children.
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
                throw ee;
            }
        }

        /// <summary>
        /// Each group becomes &lt;SmartObjectArray name=..&gt; holding one &lt;SmartObject&gt; per
        /// non-null item. Each item gets its attributes and child objects, while arrays inside
        /// items are not written at this level.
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
                throw ee;
            }
        }

        /// <summary>
        /// 将SmartObject 转换为XML
        /// </summary>
        /// <returns>SmartObject 的XML 字符串</returns>
        public String ToXml()
        {
            string outputstr = string.Empty;

            try
            {
                XmlDocument doc = new XmlDocument();
                // Builds a detached element on a new XmlDocument and returns its OuterXml; the
                // element is never appended to the document itself. Content goes in this order:
                // attributes, child objects, then arrays. For example: <SmartObject id="7"
                // name="Doc"><Title>Plan</Title><SmartObject id="8" name="Row" /><SmartObjectArray
                // name="Files">...</SmartObjectArray></SmartObject>. Status, IsArray, Parent,
                // IsSelected and IsTopObject are not written.
                XmlNode oNode = doc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                XmlAttribute nameattr = doc.CreateAttribute("name");
                XmlAttribute idattr = doc.CreateAttribute("id");
                nameattr.Value = this.Name;
                idattr.Value = this.Id;
                oNode.Attributes.Append(idattr);
                oNode.Attributes.Append(nameattr);

                this.GetAllAttributes(ref oNode, this);
                this.GetAllObjects(ref oNode, this);
                this.GetAllObjectArrays(ref oNode, this);

                outputstr = oNode.OuterXml;
            }
            catch (Exception ee)
            {
                throw ee;
            }

            return outputstr;
        }

        /// <summary>
        /// Reverses the attribute writer. Every child node except SmartObject and SmartObjectArray
        /// elements becomes an attribute named by its node name, with its InnerText as the value.
        /// Non-element children such as text nodes are not filtered and are stored under names like
        /// #text. When an element name repeats, the last value is kept.
        /// </summary>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodes = oNode.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    if (childNode.Name != "SmartObject" && childNode.Name != "SmartObjectArray")
                    {
                        oSmartObject.SetAttrValue(childNode.Name, childNode.InnerText);
                    }
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        /// <summary>
        /// Reads the items of one &lt;SmartObjectArray&gt;. SelectNodes with a relative name takes
        /// only direct SmartObject children, and each one gets its name, id, attributes and nested
        /// objects. SmartObjectArray elements inside an item are not read here.
        /// </summary>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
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

                    oSmartObjectArray.Add(objSmartObject);
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        /// <summary>
        /// Reads plain children. Each parsed child is attached through AppendSmartObject, and the
        /// method then descends into that child's SmartObject elements, but not into its arrays.
        /// </summary>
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
                throw ee;
            }
        }

        /// <summary>
        /// Reads only the arrays directly under the given node; FromXml calls it for the root
        /// alone, matching the shape ToXml writes.
        /// </summary>
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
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
                throw ee;
            }
        }

        /// <summary>
        /// 将xml 转换成 SmartObject.
        /// </summary>
        /// <param name="xmlstring"></param>
        /// <returns></returns>
        public static SmartObject FromXml(String xmlstring)
        {
            // Returns a new instance whenever no exception occurs. Null or empty input, or a
            // document whose root element is not named SmartObject, gives an empty object, because
            // SelectSingleNode on the document matches only the root element. Malformed XML makes
            // LoadXml throw, and the exception is rethrown. Status and the flags keep their
            // defaults.
            SmartObject oSmartObject = new SmartObject();
            try
            {
                if (!string.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlstring);
                    XmlNode oNode = doc.SelectSingleNode("SmartObject");

                    if (oNode != null)
                    {
                        oSmartObject.Name = GetAttribute(oNode, "name");
                        oSmartObject.Id = GetAttribute(oNode, "id");
                        GetAllAttributes(ref oSmartObject, oNode);
                        GetAllObjects(ref oSmartObject, oNode);
                        GetAllObjectArrays(ref oSmartObject, oNode);
                    }
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return oSmartObject;
        }

        /// <summary>
        /// Returns string.Empty when the node has no attributes (Attributes is null for non-element
        /// nodes) or lacks the named one. Errors are logged and also give string.Empty.
        /// </summary>
        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string strValue = string.Empty;
            try
            {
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
