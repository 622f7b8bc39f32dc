/*
 * Models a tree node that holds string attributes keyed by name, an ordered list of child objects
 * and a list of named arrays of further objects, with lookups over the direct children. ToXml
 * writes the node as a SmartObject element with id and name attributes, one child element per
 * attribute, then nested SmartObject and SmartObjectArray elements, recursing through the private
 * writers. FromXml reads that shape back through static readers of the same names. Status, Parent
 * and the three flags are not written to XML. Every walker logs and swallows its errors, so a
 * failed conversion yields partial or empty output.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    public class SmartObject
    {
        /// <summary>
        /// The Status value that IsStatusOK treats as a failure, compared without regard to case.
        /// </summary>
        public static readonly string error = "error";

        /// <summary>
        /// Maps attribute names to values. Hashtable order is unspecified and is not insertion
        /// order, so GetAttrName and GetAttrValue(int) follow the table's current order.
        /// </summary>
        private Hashtable m_AttrHashtable;
        /// <summary>
        /// Direct child objects in insertion order; the Id, Name, Parent and IsSelected lookups
        /// scan only this list, never the arrays.
        /// </summary>
        private ArrayList m_SmartObjectList;
        /// <summary>
        /// Named SmartObjectArray instances owned by this node, searched by GetArrayByName and
        /// written as SmartObjectArray elements.
        /// </summary>
        private ArrayList m_SmartObjectArrayList;
        private string m_Name;
        private string m_Id;
        private string m_Status;
        private string m_Parent;
        private bool m_IsArray;
        private bool m_IsSelected;
        private bool m_IsTopObject;

        /// <summary>
        /// The capacities of 10 are only sizing hints; the collections grow as needed.
        /// </summary>
        public SmartObject()
        {
            m_AttrHashtable = new Hashtable(10);
            m_SmartObjectList = new ArrayList(10);
            m_SmartObjectArrayList = new ArrayList(10);
            m_IsSelected = false;
            m_IsTopObject = false;
            m_Name = string.Empty;
            m_Status = string.Empty;
            m_IsArray = false;
            m_Parent = string.Empty;
            m_Status = string.Empty;
            m_Id = string.Empty;
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public bool IsArray
        {
            get { return m_IsArray; }
            set { m_IsArray = value; }
        }

        public string Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }

        public bool IsTopObject
        {
            get { return m_IsTopObject; }
            set { m_IsTopObject = value; }
        }

        /// <summary>
        /// Copies every attribute of this node into the target, replacing values stored under the
        /// same names and keeping the target's other attributes; a null target does nothing.
        /// </summary>
        public void GetFields(SmartObject oSmartObject)
        {
            try
            {
                if (oSmartObject == null)
                {
                    return;
                }

                IEnumerator oAttrNameEnum = m_AttrHashtable.Keys.GetEnumerator();

                while (oAttrNameEnum.MoveNext())
                {
                    string name = (string)oAttrNameEnum.Current;
                    string value = (string)m_AttrHashtable[name];
                    oSmartObject.SetAttrValue(name, value);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Flattens the attributes of this node and of every descendant reached through child
        /// objects into one target, depth first, so deeper values overwrite shallower ones with the
        /// same name. Example: this {a=1} with a child {a=2, b=3} leaves the target with a=2 and
        /// b=3. Objects held only in arrays are not visited.
        /// </summary>
        public void GetAllFields(SmartObject oSmartObject)
        {	//This is a Recursive function
            try
            {
                this.GetFields(oSmartObject);

                for (int i = 0; i < this.ObjectCount; i++)
                {
                    SmartObject oObject = this.GetObjectAt(i);
                    if (oObject.AttrCount > 0)
                    {
                        oObject.GetFields(oSmartObject);
                    }
                    if (oObject.ObjectCount > 0)
                    {
                        oObject.GetAllFields(oSmartObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public int AttrCount
        {
            get { return m_AttrHashtable.Count; }
        }

        /// <summary>
        /// The net effect is insert or replace. A null name makes the Hashtable throw
        /// ArgumentNullException, which is not caught here.
        /// </summary>
        public void SetAttrValue(string Name, string Value)
        {
            if (m_AttrHashtable.ContainsKey(Name))
            {
                this.RemoveAttr(Name);
            }

            m_AttrHashtable[Name] = Value;
        }

        public void RemoveAttr(string Name)
        {
            if (m_AttrHashtable.ContainsKey(Name))
            {
                m_AttrHashtable.Remove(Name);
            }
        }


        /// <summary>
        /// A missing name returns an empty string, so an absent attribute cannot be told apart from
        /// one set to empty.
        /// </summary>
        public string GetAttrValue(string AttrName)
        {
            if (!m_AttrHashtable.ContainsKey(AttrName))
            {
                return string.Empty;
            }

            return (string)(m_AttrHashtable[AttrName]);
        }

        /// <summary>
        /// Walks the key enumeration up to position Index, so each call costs O(n). Hashtable
        /// enumerates Keys and Values in matching order, so GetAttrValue(int) with the same index
        /// returns this name's value as long as the table does not change between the calls. A
        /// negative index never matches and returns null.
        /// </summary>
        public string GetAttrName(int Index)
        {
            string sRet = null;
            try
            {
                if (Index >= m_AttrHashtable.Count)
                {
                    return null;
                }

                int i = 0;
                IEnumerator oAttrNameEnum = m_AttrHashtable.Keys.GetEnumerator();

                while (oAttrNameEnum.MoveNext())
                {
                    if (i == Index)
                    {
                        sRet = (string)oAttrNameEnum.Current;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sRet;
        }

        /// <summary>
        /// The counterpart of GetAttrName(int) over the Values collection; the XML writer pairs the
        /// two by index to build each attribute element.
        /// </summary>
        public string GetAttrValue(int Index)
        {
            string sRet = null;
            try
            {
                if (Index >= m_AttrHashtable.Count)
                {
                    return null;
                }

                int i = 0;
                IEnumerator oAttrNameEnum = m_AttrHashtable.Values.GetEnumerator();

                while (oAttrNameEnum.MoveNext())
                {
                    if (i == Index)
                    {
                        sRet = (string)oAttrNameEnum.Current;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return sRet;
        }

        // Methods for SmartObject & SmartObjectArray
        public int ObjectCount
        {
            get { return m_SmartObjectList.Count; }
        }

        public int ArrayCount
        {
            get { return m_SmartObjectArrayList.Count; }
        }

        /// <summary>
        /// An index at or past the end returns null, but a negative index passes the check, and the
        /// ArrayList indexer then throws ArgumentOutOfRangeException to the caller.
        /// </summary>
        public SmartObject GetObjectAt(int Index)
        {
            if (m_SmartObjectList.Count > Index)
            {
                return (SmartObject)m_SmartObjectList[Index];
            }

            return null;
        }

        public SmartObjectArray GetArrayAt(int Index)
        {
            if (m_SmartObjectArrayList.Count > Index)
            {
                return (SmartObjectArray)m_SmartObjectArrayList[Index];
            }

            return null;
        }

        /// <summary>
        /// Creates an empty child, appends it and returns it so the caller can fill it in place.
        /// </summary>
        public SmartObject AddNewSmartObject()
        {
            SmartObject sObject = new SmartObject();
            m_SmartObjectList.Add(sObject);

            return sObject;
        }

        /// <summary>
        /// Null is ignored. Nothing checks uniqueness, so the same instance or a repeated Id can be
        /// appended more than once.
        /// </summary>
        public void AppendSmartObject(SmartObject oSmartObject)
        {
            if (oSmartObject == null)
            {
                return;
            }

            m_SmartObjectList.Add(oSmartObject);
        }

        public void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            if (oSmartObjectArray == null)
            {
                return;
            }

            m_SmartObjectArrayList.Add(oSmartObjectArray);
        }
        /// <summary>
        /// Removes the first reference-equal entry, since SmartObject does not override Equals
        /// here; an object that is not in the list is ignored.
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
        /// Scans the direct children by Id. A null ObjectId throws on the first comparison, and
        /// that exception is logged and yields false; with no children the method returns false
        /// without touching ObjectId.
        /// </summary>
        public bool IsContains(string ObjectId)
        {
            bool bRet = false;
            try
            {
                int nCount = m_SmartObjectList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObject sObject = (SmartObject)m_SmartObjectList[i];
                    if (ObjectId.Equals(sObject.Id))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRet;
        }

        /// <summary>
        /// Returns the first direct child with IsSelected set, or null when none has it set.
        /// </summary>
        public SmartObject GetSelectedObject()
        {
            SmartObject sRet = null;

            try
            {
                int nCount = m_SmartObjectList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObject sObject = (SmartObject)m_SmartObjectList[i];
                    if (sObject.IsSelected)
                    {
                        sRet = sObject;
                        break;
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
        /// Returns the first direct child whose Id equals ObjectId, compared ordinally and
        /// case-sensitively, or null when there is none.
        /// </summary>
        public SmartObject GetObject(string ObjectId)
        {
            SmartObject sRet = null;

            try
            {
                int nCount = m_SmartObjectList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObject sObject = (SmartObject)m_SmartObjectList[i];
                    if (ObjectId.Equals(sObject.Id))
                    {
                        sRet = sObject;
                        break;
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
        /// The same first-match scan as GetObject, keyed on Name.
        /// </summary>
        public SmartObject GetObjectByName(string ObjectName)
        {
            SmartObject sRet = null;

            try
            {
                int nCount = m_SmartObjectList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObject sObject = (SmartObject)m_SmartObjectList[i];
                    if (ObjectName.Equals(sObject.Name))
                    {
                        sRet = sObject;
                        break;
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
        /// Scans only the named arrays and returns the first one whose Name matches.
        /// </summary>
        public SmartObjectArray GetArrayByName(string ArrayName)
        {
            SmartObjectArray sRet = null;

            try
            {
                int nCount = m_SmartObjectArrayList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObjectArray sObjectArray = (SmartObjectArray)m_SmartObjectArrayList[i];
                    if (ArrayName.Equals(sObjectArray.Name))
                    {
                        sRet = sObjectArray;
                        break;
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
        /// Parent is set only by callers and FromXml leaves it empty, so on a parsed tree
        /// GetObjectByParent("") returns the first child.
        /// </summary>
        public SmartObject GetObjectByParent(string Parent)
        {
            SmartObject sRet = null;

            try
            {
                int nCount = m_SmartObjectList.Count;
                for (int i = 0; i < nCount; i++)
                {
                    SmartObject sObject = (SmartObject)m_SmartObjectList[i];
                    if (Parent.Equals(sObject.Parent))
                    {
                        sRet = sObject;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return sRet;
        }
        public static bool IsNull(SmartObject obj)
        {
            if (obj == null)
                return true;
            return false;
        }
        /// <summary>
        /// Empty here means no child objects; attributes and arrays are not counted.
        /// </summary>
        public static bool IsNullOrEmpty(SmartObject obj)
        {
            if (obj == null || obj.ObjectCount == 0)
                return true;
            return false;
        }

        /// <summary>
        /// True for a non-null object whose Status is anything other than "error" in any letter
        /// case, so "ERROR" fails and an empty Status passes.
        /// </summary>
        public static bool IsStatusOK(SmartObject obj)
        {
            if (obj != null && System.String.Compare(obj.Status, error, true) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Writes each attribute as a child element named by its key, with the value as text, e.g.
        /// Title=Report becomes &lt;Title&gt;Report&lt;/Title&gt;. A key that is not a valid XML
        /// name makes CreateNode throw, and the catch ends the loop, so that attribute and any that
        /// follow it are left out.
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
        /// Nested objects written here include their attributes, child objects and arrays.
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

                    // id is appended before name, so these elements read <SmartObject id=".."
                    // name="..">.
                    node.Attributes.Append(oId);
                    node.Attributes.Append(oName);

                    GetAllAttributes(ref node, sObject);
                    GetAllObjects(ref node, sObject);
                    GetAllObjectArrays(ref node, sObject);

                    // The child node is attached only after its own subtree has been built.
                    oNode.AppendChild(node);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Each array becomes a SmartObjectArray element with a name attribute. Every non-null
        /// member is written as a full SmartObject element, including its own arrays, so nesting
        /// can go to any depth.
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
                        GetAllObjectArrays(ref node, sObject);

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
        /// Builds a detached element in a fresh XmlDocument and returns its OuterXml; the element
        /// is never made the document root. Example: Name="Req", Id="1" with attribute A=x gives
        /// &lt;SmartObject id="1" name="Req"&gt;&lt;A&gt;x&lt;/A&gt;&lt;/SmartObject&gt;. The
        /// writers catch their own errors, so a failure inside one usually drops part of the output
        /// instead of emptying it.
        /// </summary>
        public string ToXml()
        {
            string sRet = string.Empty;
            try
            {
                XmlDocument oDoc = new XmlDocument();
                XmlNode oNode = oDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");

                XmlAttribute oName = oDoc.CreateAttribute("name");
                XmlAttribute oId = oDoc.CreateAttribute("id");

                oName.Value = this.Name;
                oId.Value = this.Id;

                oNode.Attributes.Append(oId);
                oNode.Attributes.Append(oName);

                GetAllAttributes(ref oNode, this);
                GetAllObjects(ref oNode, this);
                GetAllObjectArrays(ref oNode, this);

                sRet = oNode.OuterXml;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sRet;
        }

        /// <summary>
        /// Every child node not named SmartObject or SmartObjectArray becomes an attribute under
        /// its node name, including text and comment nodes, which are named #text and #comment. A
        /// repeated element name keeps the last value, and an attribute written under the key
        /// SmartObject or SmartObjectArray is read back as a nested element instead.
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

        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                // The relative XPath selects only direct SmartObject children, so deeper ones are
                // reached through the recursive calls.
                foreach (XmlNode node in oNode.SelectNodes("SmartObject"))
                {
                    SmartObject so = new SmartObject();

                    so.Name = GetAttribute(node, "name");
                    so.Id = GetAttribute(node, "id");

                    GetAllAttributes(ref so, node);
                    GetAllObjects(ref so, node);
                    GetAllObjectArrays(ref so, node);

                    oSmartObjectArray.Add(so);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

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
                    GetAllObjectArrays(ref so, node);

                    oSmartObject.AppendSmartObject(so);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Each direct SmartObjectArray child becomes a named array filled by the array overload of
        /// GetAllObjects; elements inside it other than SmartObject are ignored.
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
        /// Null or empty input, XML whose root is not SmartObject, and malformed XML all return an
        /// empty object; for malformed XML, LoadXml throws and the exception is logged. Callers
        /// therefore cannot tell a failure from an empty node. The method reads the same element
        /// shape that ToXml writes.
        /// </summary>
        public static SmartObject FromXml(string xmlstring)
        {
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
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return oSmartObject;
        }

        /// <summary>
        /// Returns the named attribute's text, or an empty string when the node lacks it, so a
        /// missing id or name loads as empty.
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
