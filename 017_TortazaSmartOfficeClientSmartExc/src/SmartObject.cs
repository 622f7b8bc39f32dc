using System;
using System.Collections;
using System.Xml;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// This class defines a smartobject 
    /// </summary>
    public class SmartObject
    {
        private System.Collections.Hashtable m_AttrHashtable;
        private System.Collections.ArrayList m_SmartObjectList;
        private System.Collections.ArrayList m_SmartObjectArrayList;
        private string m_Name;
        private string m_Id;
        private string m_Status;
        private string m_Parent;
        private bool m_IsArray;
        private bool m_IsSelected;
        private bool m_IsTopObject;

        /// <summary>
        ///Constructor
        /// </summary>
        internal SmartObject()
        {
            // Initialize member objects.
            m_AttrHashtable   = new System.Collections.Hashtable(10);
            m_SmartObjectList = new System.Collections.ArrayList(10);
            m_SmartObjectArrayList = new System.Collections.ArrayList(10);
            m_IsSelected = false;
            m_IsTopObject = false;            
            m_Name = string.Empty;                      
            m_Status = string.Empty;
            m_IsArray = false;
            m_Parent = string.Empty;
            m_Status = string.Empty;
            m_Id = string.Empty;
        }

        /// <summary>
        /// Property To get/Set strname, name of smartobject
        /// </summary>
        internal string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Property To get/Set string Id
        /// </summary>
        internal string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        ///  Property To get/Set string  Status
        /// </summary>
        internal string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Property To get/Set isArray, bt default false
        /// </summary>
        internal bool IsArray
        {
            get { return m_IsArray; }
            set { m_IsArray = value; }
        }

        /// <summary>
        /// Property To get/Set parent, parent object name
        /// </summary>
        internal string Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        /// <summary>
        /// Property To get/Set boolean IsSelected
        /// </summary>
        internal bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }
        /// <summary>
        /// Property To get/Set boolean IsTopObject
        /// </summary>
        internal bool IsTopObject
        {
            get { return m_IsTopObject; }
            set { m_IsTopObject = value; }
        }
        /// <summary>
        /// This method gets the field values of the current object into the oSmartObject object
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void GetFields(SmartObject oSmartObject)
        {
            try
            {
                if (null == oSmartObject)
                    return;

                IEnumerator oEnumerator =m_AttrHashtable.Keys.GetEnumerator();
                while (oEnumerator.MoveNext())
                {
                    string strKey = (string)oEnumerator.Current;
                    string strValue= (string)m_AttrHashtable[strKey];

                    oSmartObject.SetAttrValue(strKey, strValue);
                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method gets all the field values of the current object & its child objects into the oSmartObject object
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void GetAllFields(SmartObject oSmartObject)
        {
            GetFields(oSmartObject);

            int nCount = this.ObjectCount;
            
            for (int i = 0; i < nCount; i++)
            {
                SmartObject oSmartChildObj = this.GetObjectAt(i);

                // Children with no fields of their own are skipped here, but their own children
                // are still visited below.
                if (0 < oSmartChildObj.AttrCount)
                {
                    oSmartChildObj.GetFields(oSmartObject);                
                }

                if (0 < oSmartChildObj.ObjectCount)
                {
                    oSmartChildObj.GetAllFields(oSmartObject);
                }
            }
        }

        /// <summary>
        /// Property to get the attribute count in the current object
        /// </summary>
        internal int AttrCount
        {
            get { return m_AttrHashtable.Count; }
        }

        /// <summary>
        /// This Method To Set Attribute value in the attribute map
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        internal void SetAttrValue(string Name, string Value)
        {
            // A name holds one value. Setting it again replaces the earlier value, so attribute
            // names stay unique.
            if(m_AttrHashtable.ContainsKey(Name) == true)
                RemoveAttr(Name);
            
            m_AttrHashtable[Name] = Value;        
        }


        /// <summary>
        /// This Method To Remove Attribute value from the attribute map
        /// </summary>
        /// <param name="Name"></param>
        internal void RemoveAttr(string Name)
        {
            if (m_AttrHashtable.ContainsKey(Name) == true)
                m_AttrHashtable.Remove(Name);            
        }

        /// <summary>
        /// this method is used to get attribute valuye by giving attribute name
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        internal string GetAttrValue(string AttrName)
        {
            if (m_AttrHashtable.ContainsKey(AttrName) == false)
            {
                return string.Empty;
            }
            else           
                return (string)(m_AttrHashtable[AttrName]); 
        }

        /// <summary>
        /// This method is used to get attribute name by index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        internal string GetAttrName(int Index)
        {
            if (Index >= m_AttrHashtable.Count)
                return null;

            int nCount=0;            
            string strName=null;

            IEnumerator oEnumaetor = m_AttrHashtable.Keys.GetEnumerator();
            while (oEnumaetor.MoveNext())
            {
                
                // The loop runs to the end rather than stopping at the match, so every lookup
                // costs a full pass.
                if(nCount == Index)
                {
                    strName = (string)oEnumaetor.Current;                    
                }
                nCount++;
            }
            return strName;
        }

        /// <summary>
        /// this method is used to get Attribute Value by Index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        internal string GetAttrValue(int Index)
        {
            if (Index >= m_AttrHashtable.Count)
                return null;

            int nCount = 0;
            string strValue = null;

            IEnumerator oEnumaetor = m_AttrHashtable.Values.GetEnumerator();
            while (oEnumaetor.MoveNext())
            {

                if (nCount == Index)
                {
                    strValue = (string)oEnumaetor.Current;
                }
                nCount++;
            }
            return strValue;

        }
        /// <summary>
        /// Property To get the smartobject count in current object
        /// </summary>
        internal int ObjectCount
        {
            get { return m_SmartObjectList.Count; }
        }

        /// <summary>
        /// Property to get the smartobject array counts
        /// </summary>
        internal int ArrayCount
        {
            get { return m_SmartObjectArrayList.Count; }
        }

        /// <summary>
        /// This method returns the smartobject at specific index 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        internal SmartObject GetObjectAt(int Index)
        {
            if (m_SmartObjectList.Count > Index)
                return (SmartObject)m_SmartObjectList[Index];
            else
                return null;
        }

        /// <summary>
        /// This method returns the smartobjectarray at specific index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        internal SmartObjectArray GetArrayAt(int Index)
        {
            if (m_SmartObjectArrayList.Count > Index)
                return (SmartObjectArray)m_SmartObjectArrayList[Index];
            else
                return null;
        }

        /// <summary>
        /// This method adds the smartobject to the current object
        /// </summary>
        /// <returns></returns>
        internal SmartObject AddNewSmartObject()
        {
            SmartObject oSmartObject = new SmartObject();
            m_SmartObjectList.Add(oSmartObject);
            return oSmartObject;
        }

        /// <summary>
        /// This method adds the smartobject to the current object
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void AppendSmartObject(SmartObject oSmartObject)
        {
            if (null == oSmartObject)
                return;

            m_SmartObjectList.Add(oSmartObject);
        }

        /// <summary>
        /// This method adds the smartobject array to the current object 
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        internal void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            if (null == oSmartObjectArray)
                return;

            m_SmartObjectArrayList.Add(oSmartObjectArray);
        }

        /// <summary>
        /// This method removes the smartobject from the current object
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void RemoveSmartObject(SmartObject oSmartObject)
        {
            m_SmartObjectList.Remove(oSmartObject);
        }

        /// <summary>
        /// This method removes the smartobject array from the current object
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        internal void RemoveSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            m_SmartObjectArrayList.Remove(oSmartObjectArray);
        }

        /// <summary>
        /// This method checks whether the smartobject is already added to current object or not,by checking the object id
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        internal bool IsContains(string ObjectId)
        {
            bool bResult = false;
            int nCount = m_SmartObjectList.Count;
            for (int i = 0; i < nCount; i++)
            {
                SmartObject oObj = (SmartObject)m_SmartObjectList[i];
                if (true == ObjectId.Equals(oObj.Id))
                {
                    bResult = true;
                    break;
                }
            }

          return bResult;

        }

        /// <summary>
        /// This method returns the smartobject which has been selected 
        /// </summary>
        /// <returns></returns>
        internal SmartObject GetSelectedObject()
        {
            SmartObject oResultObject = null;
            int nCount = m_SmartObjectList.Count;
            for(int i=0;i < nCount;i++)
            {
                SmartObject oObj = (SmartObject)m_SmartObjectList[i];
                if (true == oObj.IsSelected)
                {
                    oResultObject= oObj;
                    break;
                }
            }

            return oResultObject;
        }


        /// <summary>
        /// Method To Get ObjectFrom current object, with Object Id of the object
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        internal SmartObject GetObject(string ObjectId)
        {

            SmartObject oResultObject = null;
            int nCount = m_SmartObjectList.Count;
            for (int i = 0; i < nCount; i++)
            {
                SmartObject oObj = (SmartObject)m_SmartObjectList[i];
                if (true == ObjectId.Equals(oObj.Id))
                {
                    oResultObject = oObj;
                    break;
                }
            }

            return oResultObject;
        }

        /// <summary>
        /// This method returns object with specified objectname.
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <returns></returns>
        internal SmartObject GetObjectByName(string ObjectName)
        {

            SmartObject oResultObject = null;
            int nCount = m_SmartObjectList.Count;
            for (int i = 0; i < nCount; i++)
            {
                SmartObject oObj = (SmartObject)m_SmartObjectList[i];
                if (true == ObjectName.Equals(oObj.Name))
                {
                    oResultObject = oObj;
                    break;
                }
            }

            return oResultObject;

        }

        /// <summary>
        /// This method returns arrayobject with specified arrayname.
        /// </summary>
        /// <param name="ArrayName"></param>
        /// <returns></returns>
        internal SmartObjectArray GetArrayByName(string ArrayName)
        {

            SmartObjectArray oResultObject = null;
            int nCount = m_SmartObjectArrayList.Count;
            for (int i = 0; i < nCount; i++)
            {
                SmartObjectArray oObj = (SmartObjectArray)m_SmartObjectArrayList[i];
                if (true == ArrayName.Equals(oObj.Name))
                {
                    oResultObject = oObj;
                    break;
                }
            }

            return oResultObject;
        }


        /// <summary>
        /// Method To Get Object From current object, with the parent name of the object
        /// </summary>
        /// <param name="Parent"></param>
        /// <returns></returns>
        internal SmartObject GetObjectByParent(string Parent)
        {

            SmartObject oResultObject = null;
            int nCount = m_SmartObjectList.Count;
            for (int i = 0; i < nCount; i++)
            {
                SmartObject oObj = (SmartObject)m_SmartObjectList[i];
                if (oObj.Parent != null)
                {
                    if (Parent.Equals(oObj.Parent))
                    {
                        oResultObject = oObj;
                        break;
                    }
                }
            }

            return oResultObject;
        }

        /// <summary>
        /// To check whether the Current object is null or not
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static bool IsNull(SmartObject obj)
        {
            if (null == obj)
                return true;
            else
                return false;
        }

        /// <summary>
        /// to check whether the current object is null or empty by checking the no.of object count
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static bool IsNullOrEmpty(SmartObject obj)
        {
            // Empty means no child objects. Fields and arrays are not counted, so an object
            // holding only fields is still empty.
            if ((null == obj) || (0 == obj.ObjectCount))
                return true;
            else
                return false;
        }

        /// <summary>
        /// This method to check whether the smartobject reply status is ok or not
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static bool IsStatusOK(SmartObject obj)
        {
            // Any status other than the error tag counts as OK, compared ignoring case. An empty
            // status is therefore OK, and only a null object fails.
            if (obj == null)
                return false;
            else if (string.Compare(obj.Status, XMLTags.error, true) != 0)
                return true;
            else
                return false;

            
        }



        /// <summary>
        /// This Method Gets All Attributes And Append Into The Oode, this is Recursive Method
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oSmartObject"></param>
        private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                int nAttrCount = oSmartObject.AttrCount;
                for (int i = 0; i < nAttrCount; i++)
                {
                    XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(i), "");                    
                    newNode.InnerText = oSmartObject.GetAttrValue(i);
                    oNode.AppendChild(newNode);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }
        /// <summary>
        /// This method gets all child objects attributes and object push into the xmlnode
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oSmartObject"></param>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                int nObjCount = oSmartObject.ObjectCount;
                for (int i = 0; i < nObjCount; i++)
                {
                    SmartObject oChildObj = oSmartObject.GetObjectAt(i);
                    if (oChildObj != null)
                    {
                        // The element names SmartObject and SmartObjectArray are what the readers
                        // below use to tell children apart from fields.
                        XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute nameAttr = oDom.CreateAttribute("name");
                        XmlAttribute idAttr = oDom.CreateAttribute("id");

                        nameAttr.Value = oChildObj.Name;
                        idAttr.Value = oChildObj.Id;
                        newNode.Attributes.Append(idAttr);
                        newNode.Attributes.Append(nameAttr);

                        GetAllAttributes(ref newNode, oChildObj);
                        GetAllObjects(ref newNode, oChildObj);
                        GetAllObjectArrays(ref newNode, oChildObj);
                        oNode.AppendChild(newNode);
                    }
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
         }

        /// <summary>
        /// This method gets all child objects that are stored in the objectarray and push into xmlnode
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oSmartObject"></param>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
            // Each array becomes one SmartObjectArray element holding a SmartObject element per
            // entry. Null entries are left out.
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                int nArrCount = oSmartObject.ArrayCount;
                for (int i = 0; i < nArrCount; i++)
                {
                    SmartObjectArray oChildArray = oSmartObject.GetArrayAt(i);
                    if (oChildArray != null)
                    {
                        XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
                        XmlAttribute nameAttr = oDom.CreateAttribute("name");
                        nameAttr.Value = oChildArray.Name;
                        newNode.Attributes.Append(nameAttr);

                        int nCount = oChildArray.Count;
                        for (int j = 0; j < nCount; j++)
                        {
                            SmartObject oChildObj = oChildArray.GetAt(j);
                            if (oChildObj != null)
                            {
                                XmlNode childNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                                XmlAttribute childNodeName = oDom.CreateAttribute("name");
                                XmlAttribute childNodeId = oDom.CreateAttribute("id");

                                childNodeName.Value = oChildObj.Name;
                                childNodeId.Value = oChildObj.Id;
                                childNode.Attributes.Append(childNodeId);
                                childNode.Attributes.Append(childNodeName);

                                GetAllAttributes(ref childNode, oChildObj);
                                GetAllObjects(ref childNode, oChildObj);
                                GetAllObjectArrays(ref childNode, oChildObj);

                                newNode.AppendChild(childNode);
                            }
                        }
                        oNode.AppendChild(newNode);
                    }
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }


        /// <summary>
        /// This method convert the smartobject into XML string
        /// </summary>
        /// <returns></returns>
        internal string ToXml()
        {
            string strResult = string.Empty;
            try
            {
                XmlDocument oDom = new XmlDocument();
                // The element must be built on a document, because OwnerDocument is what the
                // helpers use to create child nodes.
                XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                XmlAttribute nameAttr = oDom.CreateAttribute("name");
                XmlAttribute idAttr = oDom.CreateAttribute("id");

                nameAttr.Value = this.Name;
                idAttr.Value = this.Id;
                newNode.Attributes.Append(idAttr);
                newNode.Attributes.Append(nameAttr);

                // The order fields, then objects, then arrays decides the order of child elements
                // in the output. Readers select by name, so they do not depend on it.
                GetAllAttributes(ref newNode, this);
                GetAllObjects(ref newNode, this);
                GetAllObjectArrays(ref newNode, this);

                strResult = newNode.OuterXml;
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
            return strResult;
        }


        /// <summary>
        /// This method retrieves and sets all the childnodes in the xmlnode as smartobject attribute
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oNode"></param>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
            // Every child node that is not named SmartObject or SmartObjectArray becomes a field.
            // A field that was saved under one of those two names would therefore be read back as
            // a child instead. Repeated names keep the last value.
            try
            {
                foreach (XmlNode node in oNode.ChildNodes)
                {
                    if (node.Name != "SmartObject" && node.Name != "SmartObjectArray")
                        oSmartObject.SetAttrValue(node.Name, node.InnerText);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }

        /// <summary>
        /// This method gets all the childobjects in the xmlnode by appending childnode as smartobject
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        /// <param name="oNode"></param>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
        {
            try
            {
                // A relative XPath, so it matches direct SmartObject children only. Deeper ones
                // are handled by the recursion.
                XmlNodeList newNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode node in newNodes)
                {
                    SmartObject newObect = new SmartObject();

                    newObect.Name = GetAttribute(node, "name");
                    newObect.Id = GetAttribute(node, "id");
                    GetAllAttributes(ref newObect, node);
                    GetAllObjects(ref newObect, node);
                    GetAllObjectArrays(ref newObect, node);
                    oSmartObjectArray.Add(newObect);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }

        /// <summary>
        /// This method retrives the childobjects in the xmlnode
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oNode"></param>
        private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList newNodes = oNode.SelectNodes("SmartObject");
                foreach (XmlNode node in newNodes)
                {
                    SmartObject newObect = new SmartObject();
                    newObect.Name = GetAttribute(node, "name");
                    newObect.Id = GetAttribute(node, "id");
                    GetAllAttributes(ref newObect, node);
                    GetAllObjects(ref newObect, node);
                    GetAllObjectArrays(ref newObect, node);

                    oSmartObject.AppendSmartObject(newObect);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }

        /// <summary>
        /// This method to get all childobjects which has been arrayed
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oNode"></param>
        private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
        {
            try
            {
                XmlNodeList newNodesList = oNode.SelectNodes("SmartObjectArray");
                foreach (XmlNode node in newNodesList)
                {
                    SmartObjectArray newSmartObjectArray = new SmartObjectArray();

                    newSmartObjectArray.Name = GetAttribute(node, "name");
                    GetAllObjects(ref newSmartObjectArray, node);

                    oSmartObject.AppendSmartObjectArray(newSmartObjectArray);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }
        }

        /// <summary>
        /// This method convert the xml string to smartobject
        /// </summary>
        /// <param name="xmlstring"></param>
        /// <returns></returns>
        internal static SmartObject FromXml(string xmlstring)
        {
           SmartObject oSmartStringObject = new SmartObject();
            try
            {
                if (string.IsNullOrEmpty(xmlstring) == false)
                {


                    XmlDocument oDom = new XmlDocument();
                    // Having no resolver means external entities and DTDs are never fetched while
                    // loading.
                    oDom.XmlResolver = null;
                    oDom.LoadXml(xmlstring);

                    // The path is relative to the document, so it matches only when the root
                    // element is named SmartObject.
                    XmlNode SmartObjNode = oDom.SelectSingleNode("SmartObject");
                    if (SmartObjNode != null)
                    {
                        oSmartStringObject.Name = GetAttribute(SmartObjNode, "name");
                        oSmartStringObject.Id = GetAttribute(SmartObjNode, "id");



                        GetAllAttributes(ref oSmartStringObject, SmartObjNode);
                        GetAllObjects(ref oSmartStringObject, SmartObjNode);
                        GetAllObjectArrays(ref oSmartStringObject, SmartObjNode);
                    }
                }

            }
            catch (Exception exc1)
            {
                throw exc1;
            }
            return oSmartStringObject;
        }

        /// <summary>
        /// This method retireves the attribute values from an xmlnode
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="attrName"></param>
        /// <returns></returns>
        private static string GetAttribute(XmlNode oNode, string attrName)
        {
            string result = string.Empty;
            try
            {
                if (oNode.Attributes == null || oNode.Attributes.Count == 0)
                    return result;

                XmlNode attrNode = oNode.Attributes.GetNamedItem(attrName);
                if (attrNode != null)
                {
                    result = attrNode.InnerText;
                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
            return result;
        }
    }
}
