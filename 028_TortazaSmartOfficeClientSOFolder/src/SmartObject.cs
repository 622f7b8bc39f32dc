/*
 * Holds a tree of string attributes, child objects and named arrays of objects, and converts that
 * tree to and from an XML string. Callers build it with AddNewSmartObject, AppendSmartObject,
 * AppendSmartObjectArray and SetAttrValue. They then query direct children by id, name, parent or
 * selection, or flatten every attribute in a subtree into one object with GetAllFields. ToXml
 * writes a SmartObject element with id and name attributes, one child element per attribute,
 * nested SmartObject elements for children and SmartObjectArray elements for the root's arrays,
 * and FromXml reads the same shape back through the static overloads. Most methods log exceptions
 * through SmartUtil and return a default value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{ 
	/// <summary>
	/// Status, Parent, IsArray, IsSelected and IsTopObject exist only in memory: ToXml writes just
	/// name, id, attributes, children and arrays, so these values are lost in an XML round trip.
	/// </summary>
	public class SmartObject
	{
        /// <summary>
        /// IsStatusOK treats a Status equal to this value, compared without regard to case, as a
        /// failure.
        /// </summary>
        public static readonly string error = "error";

        /// <summary>
        /// Attribute name to value, filled only through SetAttrValue, so every key and value is a
        /// string; enumeration order is unspecified but stays stable while the table is unchanged,
        /// which the index-based getters rely on.
        /// </summary>
        private Hashtable m_AttrHashtable       =   null;
        /// <summary>
        /// Direct child objects in insertion order; the same instance may appear more than once.
        /// </summary>
        private ArrayList m_SmartObjectList     =   null;
        /// <summary>
        /// Named SmartObjectArray groups kept beside the plain children; ToXml writes them after
        /// the children.
        /// </summary>
        private ArrayList m_SmartObjectArrayList=   null;        
        private String    m_Name;
        private String    m_Id;
        private String    m_Status;
        private String    m_Parent;
        private bool      m_IsArray;
        private bool      m_IsSelected;
        private bool      m_IsTopObject;
        /// <summary>
        /// Strings start empty rather than null, so ToXml writes empty id and name attributes for
        /// objects that were never given them.
        /// </summary>
        public SmartObject()
        {
            m_AttrHashtable = new Hashtable(10);
            m_SmartObjectList = new ArrayList(10);
            m_SmartObjectArrayList = new ArrayList(10);
            m_IsSelected = false;
            m_IsTopObject = false;
            m_Name = String.Empty;
            m_Status = String.Empty;
            m_IsArray = false;
            m_Parent = String.Empty;
            m_Status = String.Empty;
            m_Id = String.Empty;
        }
        public String Name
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
        public String Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }
        public String Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }
        public bool IsArray
        {
            set
            {
                m_IsArray = value;
            }
            get
            {
                return m_IsArray;
            }
        }
        public String Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }
        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;
            }
        }
        public bool IsTopObject
        {
            get
            {
                return m_IsTopObject;
            }
            set
            {
                m_IsTopObject = value;
            }
        }
        /// <summary>
        /// Copies this object's own attributes into the target, overwriting keys the target already
        /// has; a null target is ignored and child objects are not visited.
        /// </summary>
        public void GetFields(SmartObject oSmartObject)
        {
            try
            {
                if (oSmartObject == null)
                    return;
                IEnumerator oEnumerator = m_AttrHashtable.Keys.GetEnumerator();
                while (oEnumerator.MoveNext())
                {
                    string sKeyName = (string)oEnumerator.Current;
                    string sValue = (string)m_AttrHashtable[sKeyName];
                    oSmartObject.SetAttrValue(sKeyName, sValue);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Flattens the attributes of this object and its whole subtree of child objects into the
        /// target, depth first in child order; arrays are not visited. On a key collision the value
        /// written last wins: if this object has Code=1 and its first child has Code=2, the target
        /// ends with Code=2.
        /// </summary>
        public void GetAllFields(SmartObject oSmartObject)
        {
            try
            {
                GetFields(oSmartObject);
                for (int i = 0; i < ObjectCount; i++)
                {
                    SmartObject oTempSmartObject = GetObjectAt(i);
                    // A child that has sub-objects is copied again by its own GetAllFields call;
                    // writing the same values twice leaves the result unchanged.
                    if (oTempSmartObject.AttrCount > 0)
                        oTempSmartObject.GetFields(oSmartObject);
                    if (oTempSmartObject.ObjectCount > 0)
                        oTempSmartObject.GetAllFields(oSmartObject);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        public int AttrCount
        {
            get
            {
                return m_AttrHashtable.Count;
            }
        }
        /// <summary>
        /// Each name is stored once, and a later value replaces the earlier one. A null name is not
        /// caught here and throws from the Hashtable.
        /// </summary>
        public void SetAttrValue(String Name, String Value)
        {
            if (m_AttrHashtable.ContainsKey(Name))
                RemoveAttr(Name);
            m_AttrHashtable[Name] = Value;
        }
        public void RemoveAttr(String Name)
        {
            if (m_AttrHashtable.ContainsKey(Name))
                m_AttrHashtable.Remove(Name);
        }
        /// <summary>
        /// A missing name gives an empty string, so callers cannot tell a missing attribute from
        /// one set to empty.
        /// </summary>
        public String GetAttrValue(String AttrName)
        {
            if (m_AttrHashtable.ContainsKey(AttrName))
                return (string)m_AttrHashtable[AttrName];
            else
                return String.Empty;

        }
        /// <summary>
        /// Walks the key enumeration up to the given position, so each call is linear and reading
        /// all attributes by index is quadratic. An index past the end returns null, and a negative
        /// index never matches and also yields null. The loop runs to the end instead of stopping
        /// at the match.
        /// </summary>
        public String GetAttrName(int Index)
        {
            string sAttrName = null;
            try
            {
                if (Index >= m_AttrHashtable.Count)
                    return null;
                int iPos = 0;
                IEnumerator oEnumerator = m_AttrHashtable.Keys.GetEnumerator();
                while (oEnumerator.MoveNext())
                {
                    if (iPos == Index)
                        sAttrName = (string)oEnumerator.Current;
                    iPos++;
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return sAttrName;
            
        }
        /// <summary>
        /// Uses the Values enumeration, which Hashtable keeps in the same order as Keys.
        /// GetAttrName(i) and GetAttrValue(i) therefore form a pair as long as the table is not
        /// changed between the two calls.
        /// </summary>
        public String GetAttrValue(int Index)
        {
            string sAttrValue = null;
            try
            {
                if (Index >= m_AttrHashtable.Count)
                    return null;
                int iPos = 0;
                IEnumerator oEnumerator = m_AttrHashtable.Values.GetEnumerator();
                while (oEnumerator.MoveNext())
                {
                    if (iPos == Index)
                        sAttrValue = (string)oEnumerator.Current;
                    iPos++;
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return sAttrValue;
            
        }
        public int ObjectCount
        {
            get
            {
                return m_SmartObjectList.Count;
            }
        }
        public int ArrayCount
        {
            get
            {
                return m_SmartObjectArrayList.Count;
            }
        }
        /// <summary>
        /// Index must be non-negative; only the upper bound is checked, and an index at or past the
        /// end returns null.
        /// </summary>
        public SmartObject GetObjectAt(int Index)
        {
            if (m_SmartObjectList.Count > Index)
                return (SmartObject)m_SmartObjectList[Index];
            return null;
        }
        public SmartObjectArray GetArrayAt(int Index)
        {
            if (m_SmartObjectArrayList.Count > Index)
                return (SmartObjectArray)m_SmartObjectArrayList[Index];
            return null;
        }
        /// <summary>
        /// Creates an empty child, adds it at the end and returns it so the caller can fill it in
        /// place.
        /// </summary>
        public SmartObject AddNewSmartObject()
        {
            SmartObject oSmartObject = new SmartObject();
            m_SmartObjectList.Add(oSmartObject);
            return oSmartObject;
        }
        /// <summary>
        /// Null is ignored; no duplicate check is made.
        /// </summary>
        public void AppendSmartObject(SmartObject oSmartObject)
        {
            if (oSmartObject == null)
                return;
            m_SmartObjectList.Add(oSmartObject);
        }
        public void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            if (oSmartObjectArray == null)
                return;
            m_SmartObjectArrayList.Add(oSmartObjectArray);
        }
        /// <summary>
        /// Removes only the first occurrence and does nothing if the object is absent; SmartObject
        /// does not override Equals, so matching is by reference.
        /// </summary>
        public void RemoveSmartObject(SmartObject oSmartObject)
        {
            m_SmartObjectList.Remove(oSmartObject);
        }
        public void RemoveSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            m_SmartObjectArrayList.Remove(oSmartObjectArray);
        }
        /// <summary>
        /// Searches direct children only, not deeper levels. A null id throws inside the try, is
        /// logged and gives false.
        /// </summary>
        public bool IsContains(String ObjectId)
        {
            bool bIscontains = false;
            try
            {
                int iCount = m_SmartObjectList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObject oSmartObject = (SmartObject)m_SmartObjectList[i];
                    // The argument is the receiver of Equals, so a child with a null Id simply
                    // does not match.
                    if (ObjectId.Equals(oSmartObject.Id))
                    {
                        bIscontains = true;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return bIscontains;
        }
        /// <summary>
        /// Returns the first direct child whose IsSelected flag is set, or null; any further
        /// selected children are ignored.
        /// </summary>
        public SmartObject GetSelectedObject()
        {
            
            SmartObject oSmartObject = null;           
            try
            {
                int iCount = m_SmartObjectList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObject oTempSmartObject = (SmartObject)m_SmartObjectList[i];
                    if (oTempSmartObject.IsSelected)
                    {
                        oSmartObject = oTempSmartObject;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oSmartObject;
        }
        /// <summary>
        /// Returns the first direct child with an equal, case-sensitive Id, or null; a null
        /// argument is logged and also gives null.
        /// </summary>
        public SmartObject GetObject(string ObjectId)
        {
            SmartObject oSmartObject = null;
            try
            {
                int iCount = m_SmartObjectList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObject oTempSmartObject = (SmartObject)m_SmartObjectList[i];
                    if (ObjectId.Equals(oTempSmartObject.Id))
                    {
                        oSmartObject = oTempSmartObject;
                        break;
                    }                
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oSmartObject;
        }
        /// <summary>
        /// Same first-match linear search as GetObject, comparing Name instead of Id.
        /// </summary>
        public SmartObject GetObjectByName(string ObjectName)
        {
            SmartObject oSmartObject = null;
            try
            {
                int iCount = m_SmartObjectList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObject oTempSmartObject = (SmartObject)m_SmartObjectList[i];
                    if (ObjectName.Equals(oTempSmartObject.Name))
                    {
                        oSmartObject = oTempSmartObject;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oSmartObject;
        }
        /// <summary>
        /// Same first-match linear search, over the arrays and by array Name.
        /// </summary>
        public SmartObjectArray GetArrayByName(String ArrayName)
        {
            SmartObjectArray oArray = null;
            try
            {
                int iCount = m_SmartObjectArrayList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObjectArray oTempArray = (SmartObjectArray)m_SmartObjectArrayList[i];
                    if (ArrayName.Equals(oTempArray.Name))
                    {
                        oArray = oTempArray;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oArray;
        }
        /// <summary>
        /// Matches the Parent string stored on each child; adding a child never sets that string,
        /// so callers must have set it themselves.
        /// </summary>
        public SmartObject GetObjectByParent(String Parent)
        {
            SmartObject oSmartObject = null;
            try
            {
                int iCount = m_SmartObjectList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    SmartObject oTempSmartObject = (SmartObject)m_SmartObjectList[i];
                    if (Parent.Equals(oTempSmartObject.Parent))
                    {
                        oSmartObject = oTempSmartObject;
                        break;
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oSmartObject;
        }
        public static bool IsNull(SmartObject obj)
        {
            return (obj != null ? false : true);
        }
        /// <summary>
        /// True when obj is null or has no child objects; attributes and arrays do not count, so an
        /// object with three attributes and no children still counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty(SmartObject obj)
        {
            return (obj != null && obj.ObjectCount > 0 ? false : true);
        }
        /// <summary>
        /// False for null or when Status equals error in any case, such as ERROR; any other status,
        /// including an empty one, counts as OK.
        /// </summary>
        public static bool IsStatusOK(SmartObject obj)
        {
            return (obj != null && string.Compare(obj.Status, error, true) != 0 ? true : false);
        }
        /// <summary>
        /// Writes one child element per attribute, named after the attribute and holding its value
        /// as text. A name that is not a valid XML name makes CreateNode throw. The exception is
        /// logged and the attributes after it are skipped, leaving a partial list.
        /// </summary>
        private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                // New nodes must be created by the document that owns the node they are appended
                // to.
                XmlDocument oDocument = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.AttrCount; i++)
                {
                    XmlNode child = oDocument.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");
                    child.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(child);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }

        /// <summary>
        /// Writes each direct child as a SmartObject element with id then name attributes, followed
        /// by its attributes and, recursively, its own children. Arrays held by children are not
        /// written by this method.
        /// </summary>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDocument = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ObjectCount; i++)
                {
                    SmartObject oTempSmartObject = oSmartObject.GetObjectAt(i);
                    if (oTempSmartObject != null)
                    {
                        XmlNode child = oDocument.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute oAttr = oDocument.CreateAttribute("name");
                        XmlAttribute oAttrname = oDocument.CreateAttribute("id");
                        oAttr.Value = oTempSmartObject.Name;
                        oAttrname.Value = oTempSmartObject.Id;
                        child.Attributes.Append(oAttrname);
                        child.Attributes.Append(oAttr);
                        GetAllAttributes(ref child, oTempSmartObject);
                        GetAllObjects(ref child, oTempSmartObject);
                        oNode.AppendChild(child);
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Writes each array as a SmartObjectArray element that carries only a name attribute, with
        /// one SmartObject element per member built the same way as plain children; null arrays and
        /// null members are skipped.
        /// </summary>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDocument = oNode.OwnerDocument;
                for (int i = 0; i < oSmartObject.ArrayCount; i++)
                {
                    SmartObjectArray oTempSmartObjectArray = oSmartObject.GetArrayAt(i);
                    
                    if (oTempSmartObjectArray != null)
                    {
                        XmlNode arrayNode = oDocument.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                        XmlAttribute oAttr = oDocument.CreateAttribute("name");
                        oAttr.Value = oTempSmartObjectArray.Name;
                        
                        arrayNode.Attributes.Append(oAttr);

                        for (int j = 0; j < oTempSmartObjectArray.Count; j++)
                            {
                                SmartObject oTempSmartObject = oTempSmartObjectArray.GetAt(j);
                                if (oTempSmartObject != null)
                                {
                                    XmlNode child = oDocument.CreateNode(XmlNodeType.Element, "SmartObject", "");
                                    XmlAttribute oAttrN = oDocument.CreateAttribute("name");
                                    XmlAttribute oAttrname = oDocument.CreateAttribute("id");
                                    oAttrN.Value = oTempSmartObject.Name;
                                    oAttrname.Value = oTempSmartObject.Id;
                                    child.Attributes.Append(oAttrname);
                                    child.Attributes.Append(oAttrN);
                                    GetAllAttributes(ref child, oTempSmartObject);
                                    GetAllObjects(ref child, oTempSmartObject);
                                    arrayNode.AppendChild(child);
                                }
                            }
                        
                        oNode.AppendChild(arrayNode);                       
                        }
                }              
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
   	    
		/// <summary>
		/// Builds the root element in a fresh document and returns its OuterXml. The content comes
		/// in the order attributes, children, arrays; FromXml does not depend on that order because
		/// it selects each kind by element name. An empty string is returned only if the steps here
		/// throw; failures inside the helpers are logged and leave a partial tree.
		/// </summary>
		public String ToXml()
		{
            String sXml = String.Empty;
            try
            {
                XmlDocument oXmldoc = new XmlDocument();
                // The root node is never appended to the document; OuterXml still serializes it
                // with all its descendants.
                XmlNode gvcusrKrnlInfo = oXmldoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
                XmlAttribute oAttrXml = oXmldoc.CreateAttribute("name");
                XmlAttribute oAttrXmlId = oXmldoc.CreateAttribute("id");
                oAttrXml.Value =    Name;
                oAttrXmlId.Value =  Id;
                gvcusrKrnlInfo.Attributes.Append(oAttrXmlId);
                gvcusrKrnlInfo.Attributes.Append(oAttrXml);
                this.GetAllAttributes(ref gvcusrKrnlInfo, this);
                this.GetAllObjects(ref gvcusrKrnlInfo, this);
                this.GetAllObjectArrays(ref gvcusrKrnlInfo, this);
                // OuterXml of the detached node holds only the element itself, with no XML
                // declaration.
                sXml = gvcusrKrnlInfo.OuterXml;
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return sXml;
		}
        /// <summary>
        /// Reading counterpart of the writer above, chosen by overload through its parameter order.
        /// Every child node not named SmartObject or SmartObjectArray becomes an attribute holding
        /// its inner text, so an attribute written under either of those names would be read back
        /// as a child instead.
        /// </summary>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.ChildNodes;
                foreach (XmlNode oChildNode in childNodeList)
                {
                    if (oChildNode.Name != "SmartObject" && oChildNode.Name != "SmartObjectArray")
                        oSmartObject.SetAttrValue(oChildNode.Name, oChildNode.InnerText);
                }            
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Reads the SmartObject elements inside a SmartObjectArray element into the array, each
        /// with its name, id, attributes and nested children.
        /// </summary>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                // A bare name in SelectNodes returns only the direct child elements with that
                // name, in document order.
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oChildNode in childNodeList)
                {
                    SmartObject oTempSmartObject = new SmartObject();
                    oTempSmartObject.Name = GetAttribute(oChildNode, "name");
                    oTempSmartObject.Id = GetAttribute(oChildNode, "id");
                    GetAllAttributes(ref oTempSmartObject, oChildNode);
                    GetAllObjects(ref oTempSmartObject, oChildNode);
                    oSmartObjectArray.Add(oTempSmartObject);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Rebuilds the direct SmartObject children recursively; SmartObjectArray elements below
        /// the root are not read, which matches what ToXml writes.
        /// </summary>
        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObject");
                foreach (XmlNode oChildNode in childNodeList)
                {
                    SmartObject oTempSmartObject = new SmartObject();
                    oTempSmartObject.Name = GetAttribute(oChildNode, "name");
                    oTempSmartObject.Id = GetAttribute(oChildNode, "id");
                    GetAllAttributes(ref oTempSmartObject, oChildNode);
                    GetAllObjects(ref oTempSmartObject, oChildNode);
                    oSmartObject.AppendSmartObject(oTempSmartObject);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Reads the root's SmartObjectArray elements; a missing name attribute gives an empty
        /// array name.
        /// </summary>
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList childNodeList = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode oChildNode in childNodeList)
                {
                    SmartObjectArray oTempSmartObjectArray = new SmartObjectArray();
                    oTempSmartObjectArray.Name = GetAttribute(oChildNode, "name");
                    GetAllObjects(ref oTempSmartObjectArray, oChildNode);
                    oSmartObject.AppendSmartObjectArray(oTempSmartObjectArray);
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        /// <summary>
        /// Always returns a new object. It stays empty for a null or empty string, for XML whose
        /// root element is not SmartObject, and for malformed XML, where LoadXml throws and the
        /// exception is logged. Status, Parent and the flags keep their defaults.
        /// </summary>
        public static SmartObject FromXml(String xmlstring)
        {
            
            SmartObject oSmartObject = new SmartObject();
            try
            {
                if (!String.IsNullOrEmpty(xmlstring))
                {
                    XmlDocument oXmldoc = new XmlDocument();
                    oXmldoc.LoadXml(xmlstring);
                    // Evaluated on the document, a path with no slash matches only a root element
                    // named SmartObject.
                    XmlNode oNode = oXmldoc.SelectSingleNode("SmartObject");
                    if (oNode != null)
                    {
                        oSmartObject.Name = GetAttribute(oNode, "name");
                        oSmartObject.Id = GetAttribute (oNode,"id");
                        GetAllAttributes(ref oSmartObject, oNode);
                        GetAllObjects(ref oSmartObject, oNode);
                        GetAllObjectArrays(ref oSmartObject, oNode);
                    }
                }
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return oSmartObject;
        }
        /// <summary>
        /// Returns the attribute's text, or an empty string when the node has no attributes or
        /// lacks this one, so missing names and ids read back as empty.
        /// </summary>
        private static String GetAttribute(XmlNode oNode,String attrName)
        {
            String attrValue = String.Empty;
            try
            {
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                    return attrValue;
                XmlNode oTempNode = oNode.Attributes.GetNamedItem(attrName);
                if (oTempNode != null)
                    attrValue = oTempNode.InnerText;
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return attrValue;
        }
	}
}
