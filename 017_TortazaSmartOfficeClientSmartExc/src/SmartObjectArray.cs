using System;
using System.Collections;
using System.Xml;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;


namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// An ordered, named list of SmartObject entries. The same instance may appear more than once,
    /// and the order of entries is kept through ToXml and FromXml.
    /// </summary>
    public class SmartObjectArray
    {
        private ArrayList m_SmartObjectArray;
        private string m_Name;

        /// <summary>
        /// Constructor
        /// </summary>
        internal SmartObjectArray()
        {
            // Initialize member objects.
            m_SmartObjectArray = new ArrayList();   
            m_Name=string.Empty; 
         }

        /// <summary>
        /// This method test whether the smartobject array is null or not
        /// </summary>
        /// <param name="oArray"></param>
        /// <returns></returns>
        internal static bool IsNull(SmartObjectArray oArray)
        {
            if (null == oArray)
                return true;
            else
                return false;
            
        }

        /// <summary>
        /// This method test whether the smart object array is null or empty
        /// </summary>
        /// <param name="oArray"></param>
        /// <returns></returns>
        internal static bool IsNullOrEmpty(SmartObjectArray oArray)
        {
            if ((null == oArray) || (0 == oArray.Count))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Proptery to get smartobject array count
        /// </summary>
        internal int Count
        {
            get { return m_SmartObjectArray.Count; }
        }

        /// <summary>
        /// Proptery to get/set the smartobject arrayname
        /// </summary>
        internal string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// This method removes the smartobject from array list based on smartobject
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void Remove(SmartObject oSmartObject)
        {
            // Removes only the first occurrence of that instance, compared with Equals. Nothing
            // happens when it is absent.
            m_SmartObjectArray.Remove(oSmartObject);
        }

        /// <summary>
        /// this method removes the smartobject from arraylist based on index
        /// </summary>
        /// <param name="index"></param>
        internal void RemoveAt(int index)
        {
            // An index that is out of range throws from ArrayList, unlike GetAt.
            m_SmartObjectArray.RemoveAt(index);
        }

        /// <summary>
        /// this method can be used to remove all smartobject from arraylist
        /// </summary>
        internal void RemoveAll()
        {
            m_SmartObjectArray.Clear();
        }

        /// <summary>
        /// Adds the smartobject to Arraylist
        /// </summary>
        /// <param name="oSmartObject"></param>
        internal void Add(SmartObject oSmartObject)
        {
            m_SmartObjectArray.Add(oSmartObject);
        }

        /// <summary>
        /// Adds the smartobject array to arraylist
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        internal void Add(SmartObjectArray oSmartObjectArray)
        {
            if (false==IsNullOrEmpty(oSmartObjectArray))
            {
                for (int i = 0, nCount = oSmartObjectArray.Count; i < nCount; i++)
                {
                    m_SmartObjectArray.Add(oSmartObjectArray.GetAt(i));
                }
            }
        }

        /// <summary>
        /// This Method Returns The Object In the Array a Ti index Specified
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal SmartObject GetAt(int index)
        {
            // Out-of-range indexes, negative ones included, give null instead of throwing.
            if ((index < 0) || (index >= m_SmartObjectArray.Count))
                return null;
            else
                return (SmartObject)m_SmartObjectArray[index];

        }

        /// <summary>
        /// This Methods Gets The Object By Its Id Id With Which The Object  is Stored in th SmartObject 
        /// </summary>
        /// <param name="smartobjectId"></param>
        /// <returns></returns>
        internal SmartObject GetById(string smartobjectId)
        {
            SmartObject oResultObj = null;
            try
            {



                for (int i = 0; i < m_SmartObjectArray.Count; i++)
                {
                    string strId = ((SmartObject)m_SmartObjectArray[i]).Id;
                    if (true == string.Equals(smartobjectId, strId))
                    {
                        oResultObj = (SmartObject)m_SmartObjectArray[i];
                    }
                }
            }
            catch (Exception exc1)
            {

                SmartUtil.LogException(exc1);
            }

            return oResultObj;

        }

        /// <summary>
        /// This method gets the smart object by its attribute value of the smart object
        /// </summary>
        /// <param name="Attr"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        internal SmartObject GetByAttrValue(string Attr, string Value)
        {
            int nCount = m_SmartObjectArray.Count;
            
            for (int i = 0; i < nCount; i++)
            {
                string strValue = ((SmartObject)m_SmartObjectArray[i]).GetAttrValue(Attr); ;
                if (true == string.Equals(Value, strValue))
                {
                    return (SmartObject)m_SmartObjectArray[i];
                }
            }

            return null;
        }


        /// <summary>
        /// This method gets all object from arraylist and convert to XmlString
        /// </summary>
        /// <returns></returns>
        internal string ToXml()
        {
            string result = string.Empty;
            try
            {
                XmlDocument oDom = new XmlDocument();
                XmlNode newParemtNode = oDom.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");                
                XmlAttribute nameAttr = oDom.CreateAttribute("name");
              
                nameAttr.Value = Name;
                newParemtNode.Attributes.Append(nameAttr);
              
                for (int i = 0; i < this.Count; i++)
                {
                    SmartObject oSmartObject = GetAt(i);
                    if (null != oSmartObject)
                    {
                        XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");

                        XmlAttribute objNameAttr = oDom.CreateAttribute("name");
                        XmlAttribute objIdAttr = oDom.CreateAttribute("id");

                        objNameAttr.Value = oSmartObject.Name;
                        objIdAttr.Value = oSmartObject.Id;
                        // Name is written before id here, while SmartObject writes id first.
                        // Readers look attributes up by name, so either order reads back the same.
                        newNode.Attributes.Append(objNameAttr);
                        newNode.Attributes.Append(objIdAttr);

                        GetAllAttributes(ref newNode, oSmartObject);
                        GetAllObjects(ref newNode, oSmartObject);

                        GetAllObjectArrays(ref newNode, oSmartObject);

                        newParemtNode.AppendChild(newNode);
                    }

                }

                result = newParemtNode.OuterXml;
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
            return result;
        }

        /// <summary>
        /// This method appends the attributes of the smartobject as child nodes of the xmlnode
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
                SmartUtil.LogException(exc1);
            }
        }
        /// <summary>
        /// This method appends all the child objects of the smartobject into the xmlnode
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oSmartObject"></param>
        private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
        {
            // Child objects are written recursively with their fields only. Arrays under child
            // objects are not written.
            try
            {
                XmlDocument oDom = oNode.OwnerDocument;
                int nObjCount = oSmartObject.ObjectCount;

                for (int i = 0; i < nObjCount; i++)
                {
                    SmartObject oChildObj = oSmartObject.GetObjectAt(i);
                    if (oChildObj != null)
                    {
                        XmlNode newNode = oDom.CreateNode(XmlNodeType.Element, "SmartObject", "");
                        XmlAttribute nameAttr = oDom.CreateAttribute("name");
                        XmlAttribute idAttr = oDom.CreateAttribute("id");

                        nameAttr.Value = oChildObj.Name;
                        idAttr.Value = oChildObj.Id;
                        newNode.Attributes.Append(idAttr);
                        newNode.Attributes.Append(nameAttr);

                        GetAllAttributes(ref newNode, oChildObj);
                        GetAllObjects(ref newNode, oChildObj);
                        oNode.AppendChild(newNode);
                    }
                }
             }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method appends all child object arrays of the smartobject into the xmlnode
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oSmartObject"></param>
        private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
        {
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

                                newNode.AppendChild(childNode);
                            }
                        }
                        oNode.AppendChild(newNode);
                    }
                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method gets all attributes of the smartobject and appends into it
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oNode"></param>
        private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
        {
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
                SmartUtil.LogException(exc1); ;
            }
        }

        /// <summary>
        /// This method gets all child objects of the xmlnode into the smartobject array
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        /// <param name="oNode"></param>
        private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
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
                    oSmartObjectArray.Add(newObect);
                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method gets all child objects of the xmlnode into the smartobject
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

                    oSmartObject.AppendSmartObject(newObect);
                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method gets all smartobject arrays of the xmlnode into the smartobject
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
                SmartUtil.LogException(exc1);
            }
        }

        /// <summary>
        /// This method gets the smartobject array node and create smartobject array object
        /// basing on nodes
        /// </summary>
        /// <param name="xmlstring"></param>
        /// <returns></returns>
        internal static SmartObjectArray FromXml(string xmlstring)
        {
            SmartObjectArray oReturnObject = new SmartObjectArray();
            try
            {
                if (string.IsNullOrEmpty(xmlstring) == false)
                {

                    XmlDocument oDom = new XmlDocument();
                    // Resolving external entities is disabled while loading.
                    oDom.XmlResolver = null;
                    oDom.LoadXml(xmlstring);

                    XmlNode SmartObjArrayNode = oDom.SelectSingleNode("SmartObjectArray");
                    if (SmartObjArrayNode != null)
                    {

                        oReturnObject.Name = GetAttribute(SmartObjArrayNode, "name");

                        // Every child node becomes an entry, whatever its name. Only elements
                        // whose name is SmartObject get the SmartObject writer's meaning.
                        XmlNodeList ChildNodeList = SmartObjArrayNode.ChildNodes;
                        if (ChildNodeList != null)
                        {
                            for (int i = 0; i < ChildNodeList.Count; i++)
                            {
                                XmlNode oNodeRequest = ChildNodeList.Item(i);
                                if (oNodeRequest != null)
                                {
                                    SmartObject oObj = new SmartObject();

                                    oObj.Name = GetAttribute(oNodeRequest, "name");
                                    oObj.Id = GetAttribute(oNodeRequest, "id");
                                    GetAllAttributes(ref oObj, oNodeRequest);
                                    GetAllObjects(ref oObj, oNodeRequest);
                                    // Nested arrays are read for entries at this level only,
                                    // matching what ToXml writes.
                                    GetAllObjectArrays(ref oObj, oNodeRequest);

                                    oReturnObject.Add(oObj);

                                }
                            }
                        }

                    }

                }
            }
            catch (Exception exc1)
            {
                SmartUtil.LogException(exc1);
            }

            return oReturnObject;
        }

        /// <summary>
        /// This method gets the value of the named attribute of the xml node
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
                SmartUtil.LogException(exc1); ;
            }
            return result;
        }

    }

 }
