/*
 * Holds a tree of named records in memory and converts it to and from XML. Each SmartObject keeps
 * string attributes in a hashtable, an ordered list of child SmartObjects and an ordered list of
 * named SmartObjectArray groups. The lookup methods search only the direct children. ToXml walks
 * the tree through the private instance writers: a SmartObject element with id and name
 * attributes, then one element per attribute, then the child objects, then the arrays. FromXml
 * rebuilds the tree through the static readers of the same names. Only Name, Id, attributes,
 * children and arrays go through XML; Status, Parent and the three flags stay in memory.
 */
using System;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
	public class SmartObject
	{
		public SmartObject()
		{
			// A capacity of 10 is only an initial size; all three collections grow as needed.
			m_AttrHashtable = new Hashtable(10);
			m_SmartObjectList = new ArrayList(10);
			m_SmartObjectArrayList = new ArrayList(10);

			// Strings start empty rather than null, so a new object serializes with name="" and
			// id="" and reads back with the same empty values.
			m_IsSelected = false;
            m_IsTopObject = false;
			m_Name = string.Empty;
			m_Status = string.Empty;
			m_IsArray = false;
            m_Parent = string.Empty;
			m_Status = string.Empty;
            m_Id = string.Empty;
            
		}

        #region Public Properties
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

		public string Id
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

		public string Status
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
			get
			{
				return m_IsArray;
			}
			set
			{
				m_IsArray = value;
			}
		}

        public string Parent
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
        /// The Status value that IsStatusOK treats as failure; it is compared ignoring case.
        /// </summary>
        public static readonly string error = "error";
        #endregion Public Properties

        #region Public Methods
		/// <summary>
		/// Copies every attribute of this object into oSmartObject through SetAttrValue. A name the
		/// target already has is overwritten, and the target's other attributes stay. A null target
		/// is a no-op, and any exception is logged rather than thrown.
		/// </summary>
		public void GetFields(SmartObject oSmartObject)
		{	
			try 
			{
				if(oSmartObject == null)
				{
					return;
				}

				IEnumerator Keys = m_AttrHashtable.Keys.GetEnumerator();
				
				while(Keys.MoveNext())
				{
					string Name = (string)Keys.Current;
					string Value = (string)m_AttrHashtable[Name];
					oSmartObject.SetAttrValue(Name,Value);
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// Flattens the attributes of this object and of every descendant child object into one
		/// target, depth first in child order, so a name that occurs more than once keeps the value
		/// copied last. Example: root {a=1} with child {a=2, b=3} gives the target a=2, b=3. A
		/// child that has children of its own gets its attributes copied twice, once by GetFields
		/// and again inside its GetAllFields, with the same result. Objects held in arrays are not
		/// visited.
		/// </summary>
		public void GetAllFields(SmartObject oSmartObject)
		{	
			try 
			{
				GetFields(oSmartObject);
				
				//Then all the underlying Objects
				for(int i=0; i < ObjectCount; i++)
				{
					SmartObject oSubObject = GetObjectAt(i);
						
					if(oSubObject.AttrCount > 0)
					{
						oSubObject.GetFields(oSmartObject);
					}
					if(oSubObject.ObjectCount > 0)
					{
						oSubObject.GetAllFields(oSmartObject);
					}
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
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
		/// Stores Value under Name; each name holds at most one value, and setting it again
		/// replaces the old one.
		/// </summary>
		public void SetAttrValue(string Name, string Value)
		{
			if(m_AttrHashtable.ContainsKey(Name))
			{
				RemoveAttr(Name);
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
		/// Returns an empty string for a missing name, so a caller cannot tell a missing attribute
		/// from one set to empty text.
		/// </summary>
		public string  GetAttrValue(string AttrName)
		{
			if(!m_AttrHashtable.ContainsKey(AttrName))
			{
				return string.Empty;
			}
			return (string)m_AttrHashtable[AttrName];
		}

		/// <summary>
		/// Maps a position to a key by walking the whole key enumerator and counting, so each call
		/// is one pass over all keys. Positions follow the hashtable's enumeration order, not
		/// insertion order, and hold only while the table is unchanged. GetAttrValue(int) walks
		/// Values the same way, and a Hashtable enumerates Keys and Values in matching order, so
		/// the same index gives a name and its value. A negative index, or one at or above
		/// AttrCount, yields null.
		/// </summary>
		public string  GetAttrName(int Index)
		{
			string Name = null;
			try 
			{
				if(Index >= m_AttrHashtable.Count)
				{
					return null;
				}

				int iCount = 0;
				IEnumerator Keys = (m_AttrHashtable.Keys).GetEnumerator();
				while(Keys.MoveNext())
				{
					if(iCount == Index)
					{
						Name = (string)Keys.Current;
					}
					iCount++;
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}

			return Name;
		}

		/// <summary>
		/// Value counterpart of GetAttrName(int): the same counted walk, here over Values, with the
		/// same null result for an index outside 0 to AttrCount-1.
		/// </summary>
		public string  GetAttrValue(int Index)
		{
			string Value = null;
			try 
			{
				if(Index >= m_AttrHashtable.Count)
				{
					return null;
				}

				int iCount = 0;
				IEnumerator Values = (m_AttrHashtable.Values).GetEnumerator();
				while(Values.MoveNext())
				{
					if(iCount == Index)
					{
						Value = (string)Values.Current;
					}
					iCount++;
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return Value;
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
		/// Returns null when Index is ObjectCount or more, so callers looping up to ObjectCount
		/// never see null from this check.
		/// </summary>
		public SmartObject GetObjectAt(int Index)
		{
			if(m_SmartObjectList.Count > Index)
			{
				return (SmartObject)m_SmartObjectList[Index];
			}
			return null;
		}

		public SmartObjectArray GetArrayAt(int Index)
		{
			if(m_SmartObjectArrayList.Count > Index)
			{
				return (SmartObjectArray) m_SmartObjectArrayList[Index];
			}
			return null;
		}

		/// <summary>
		/// Creates an empty child, appends it last and returns that same instance so the caller can
		/// fill it in place.
		/// </summary>
		public SmartObject AddNewSmartObject()
		{
			SmartObject oNewObject  = new SmartObject();
			m_SmartObjectList.Add(oNewObject);
			return oNewObject;
		}	

		/// <summary>
		/// Appends the given instance itself, so later changes to it show under this parent. Null
		/// is ignored, but appending the same object twice keeps two entries.
		/// </summary>
		public void AppendSmartObject(SmartObject oSmartObject)
		{
			if(oSmartObject == null)
			{
				return ;
			}
			m_SmartObjectList.Add(oSmartObject);
		}

		public void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
		{
			if(oSmartObjectArray == null)
			{
				return ;
			}
			m_SmartObjectArrayList.Add(oSmartObjectArray);
		}

        /// <summary>
        /// Removes the first entry equal to oSmartObject. SmartObject does not override Equals, so
        /// that means the same instance. An absent object leaves the list unchanged.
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
        /// Linear search of the direct children for an exact, case-sensitive Id match;
        /// grandchildren and array items are not searched. A null ObjectId throws inside the loop,
        /// and the catch logs it and returns false.
        /// </summary>
        public bool IsContains(string ObjectId)
        {
            bool bStatus = false;
            try
            {
                int loopCount = 0;
                for (loopCount = 0; loopCount < m_SmartObjectList.Count; loopCount++)
                {
                    SmartObject oSmartObject = (SmartObject)m_SmartObjectList[loopCount];
                    if ((ObjectId.Equals(oSmartObject.Id)))
                    {
                        bStatus = true;
                        break;
                    }
                }
            }
            catch (Exception Err)
            {
                Util.LogException(Err);
            }
            return bStatus;

        }

        /// <summary>
        /// Returns the first direct child with IsSelected set, or null. Nothing here clears the
        /// flag on the other children, so later selected children are never returned.
        /// </summary>
        public SmartObject GetSelectedObject()
        {
            SmartObject oSelectedObject = null;
            try
            {
                int loopCount = 0;
                for (loopCount = 0; loopCount < m_SmartObjectList.Count; loopCount++)
                {
                    SmartObject oSmartObject = (SmartObject)m_SmartObjectList[loopCount];
                    if (oSmartObject.IsSelected)
                    {
                        oSelectedObject = oSmartObject;
                        break;
                    }
                }
            }
            catch (Exception Err)
            {
                Util.LogException(Err);
            }
            return oSelectedObject;
        }

		/// <summary>
		/// Same search as IsContains, but it returns the first matching child. It returns null when
		/// no child matches or when ObjectId is null.
		/// </summary>
		public SmartObject GetObject(string ObjectId)
		{
			SmartObject oSelectedObject = null;
			try 
			{
				int loopCount = 0 ;
				for (loopCount = 0; loopCount < m_SmartObjectList.Count; loopCount++)
				{
                    SmartObject oSmartObject = (SmartObject)m_SmartObjectList[loopCount];
                    if ((ObjectId.Equals(oSmartObject.Id)) )
                    {
                        oSelectedObject = oSmartObject ;
						break;
					}
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oSelectedObject;
		}

		/// <summary>
		/// Returns the first direct child whose Name matches exactly. Names need not be unique, so
		/// later children with the same name are not reachable here.
		/// </summary>
		public SmartObject GetObjectByName(string ObjectName)
		{
			SmartObject oSelectedObject = null;
			try 
			{
				int loopCount = 0 ;
				for (loopCount = 0; loopCount < m_SmartObjectList.Count; loopCount++)
				{
					SmartObject oSmartObject = (SmartObject) m_SmartObjectList[loopCount];
					if((ObjectName.Equals(oSmartObject.Name)) )
					{
						oSelectedObject = oSmartObject ;
						break;
					}
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oSelectedObject;
		}

		/// <summary>
		/// Searches only this object's own arrays, not those of its children, and returns the first
		/// array whose Name matches exactly.
		/// </summary>
		public SmartObjectArray GetArrayByName(string ArrayName)
		{
			SmartObjectArray oSelectedObject = null;
			try 
			{
				int loopCount = 0 ;
				for (loopCount = 0; loopCount < m_SmartObjectArrayList.Count; loopCount++)
				{
					SmartObjectArray oSmartObject = (SmartObjectArray) m_SmartObjectArrayList[loopCount];
					if((ArrayName.Equals(oSmartObject.Name)) )
					{
						oSelectedObject = oSmartObject ;
						break;
					}
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oSelectedObject;
		}

		/// <summary>
		/// Parent is only ever set by callers and is not written to XML. Objects built by FromXml
		/// therefore have an empty Parent and match only an empty argument.
		/// </summary>
		public SmartObject GetObjectByParent(string Parent)
		{
			SmartObject oSelectedObject = null;
			try 
			{
				int loopCount = 0 ;
				for (loopCount = 0; loopCount < m_SmartObjectList.Count; loopCount++)
				{
					SmartObject oSmartObject = (SmartObject) m_SmartObjectList[loopCount];
					if((Parent.Equals(oSmartObject.Parent)) )
					{
						oSelectedObject = oSmartObject ;
						break;
					}
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oSelectedObject;
        }

        public static bool IsNull(SmartObject obj)
        {
            if (obj == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when obj is null or has no child objects. Attributes and arrays are not counted, so
        /// an object with three attributes and no children is treated as empty.
        /// </summary>
        public static bool IsNullOrEmpty(SmartObject obj)
        {
            if (obj != null 
                && obj.ObjectCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A status is OK unless it equals "error" ignoring case. "ERROR" gives false, while the
        /// default empty status gives true. A null obj is never OK.
        /// </summary>
        public static bool IsStatusOK(SmartObject obj)
        {
            if( obj != null && 
                string.Compare(obj.Status, error, true) != 0)
            {
                return true;
            }
            return false;
        }
        #endregion Public Methods

		#region Xml Transformations private Methodss
		/// <summary>
		/// Writes each attribute as a child element named by its key, with the value as text,
		/// pairing GetAttrName(j) with GetAttrValue(j) by position. A key that is not a valid XML
		/// element name makes CreateNode throw. The catch logs it, and that object's remaining
		/// attributes are not written while the rest of the document still is.
		/// </summary>
		private void GetAllAttributes(ref XmlNode oNode, SmartObject oSmartObject)
		{
			try
			{
				XmlDocument oCreateDoc = oNode.OwnerDocument;
				for(int j=0;j<oSmartObject.AttrCount;j++)
				{
					XmlNode oAttr = oCreateDoc.CreateNode(XmlNodeType.Element, oSmartObject.GetAttrName(j), "");
					oAttr.InnerText = oSmartObject.GetAttrValue(j);
					oNode.AppendChild(oAttr);
				} // Attribute Loop
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}		}

		/// <summary>
		/// Writes child objects recursively, together with the arrays held by those children.
		/// </summary>
		private void GetAllObjects(ref XmlNode oNode, SmartObject oSmartObject)
		{
			try
			{
				XmlDocument oCreateDoc = oNode.OwnerDocument;
				for(int j=0; j<oSmartObject.ObjectCount; j++)
				{
					SmartObject oObject = oSmartObject.GetObjectAt(j);
					if(oObject != null)
					{
					
						XmlNode oObjectNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
						XmlAttribute nameAttr = oCreateDoc.CreateAttribute("name");
						XmlAttribute idAttr= oCreateDoc.CreateAttribute("id");
						nameAttr.Value = oObject.Name;
						idAttr.Value = oObject.Id;
						// Writes id before name; the readers look attributes up by name, so the
						// order does not affect FromXml.
						oObjectNode.Attributes.Append(idAttr);
						oObjectNode.Attributes.Append(nameAttr);

						// Each child node is filled completely, with its attributes, children and
						// arrays, before it is attached, and the recursion follows the whole tree.
						GetAllAttributes(ref oObjectNode, oObject);
						GetAllObjects(ref oObjectNode, oObject);
						GetAllObjectArrays(ref oObjectNode, oObject);
						oNode.AppendChild(oObjectNode);
					}
				}//Sub Object Loop
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}			
		}

		/// <summary>
		/// Writes each array as a SmartObjectArray element that has only a name attribute and holds
		/// one SmartObject element per non-null item. Each item is written in full, including its
		/// own children and arrays. Skipped null items make the element count lower than Count.
		/// </summary>
		private void GetAllObjectArrays(ref XmlNode oNode, SmartObject oSmartObject)
		{
			try
			{
				XmlDocument oCreateDoc = oNode.OwnerDocument;
				for(int j=0; j<oSmartObject.ArrayCount; j++)
				{
					SmartObjectArray oObjectArray = oSmartObject.GetArrayAt(j);
					if(oObjectArray != null)
					{
						XmlNode oObjectNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
						XmlAttribute nameAttr = oCreateDoc.CreateAttribute("name");
						nameAttr.Value = oObjectArray.Name;
						oObjectNode.Attributes.Append(nameAttr);
						for(int i=0; i<oObjectArray.Count; i++)
						{
							SmartObject oObject = oObjectArray.GetAt(i);
							if(oObject !=null)
							{
								XmlNode oObjectsNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
								XmlAttribute objectNameAttr = oCreateDoc.CreateAttribute("name");
								XmlAttribute objectIdAttr = oCreateDoc.CreateAttribute("id");
								objectNameAttr.Value = oObject.Name;
								objectIdAttr.Value = oObject.Id;
								oObjectsNode.Attributes.Append(objectIdAttr);
								oObjectsNode.Attributes.Append(objectNameAttr);
								GetAllAttributes(ref oObjectsNode, oObject);
								GetAllObjects(ref oObjectsNode, oObject);
								GetAllObjectArrays(ref oObjectsNode, oObject);
								oObjectNode.AppendChild(oObjectsNode);
							}
						}
						oNode.AppendChild(oObjectNode);
					}
				}//Sub Object Loop
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}			
		}

		/// <summary>
		/// The root element is created in a new document but never attached to it, and its OuterXml
		/// gives the markup without an XML declaration. An exception in these steps returns the
		/// empty string; a failure inside a helper drops only that helper's part.
		/// </summary>
		public string ToXml()
		{
			string strXmlReturn = string.Empty;
			try
			{
				XmlDocument oCreateDoc = new XmlDocument();
				XmlNode oNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
				XmlAttribute nameAttr = oCreateDoc.CreateAttribute("name");
				XmlAttribute idAttr= oCreateDoc.CreateAttribute("id");
				nameAttr.Value = Name;
				idAttr.Value = Id;
				oNode.Attributes.Append(idAttr);
				oNode.Attributes.Append(nameAttr);
				GetAllAttributes(ref oNode, this);
				GetAllObjects(ref oNode,this);
				GetAllObjectArrays(ref oNode,this);
				strXmlReturn =  oNode.OuterXml;
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return strXmlReturn;
		}

		/// <summary>
		/// Every child node not named SmartObject or SmartObjectArray becomes an attribute, with
		/// the node's Name as key and its InnerText as value. Because of that name test, an
		/// attribute keyed SmartObject or SmartObjectArray comes back as a child object or array. A
		/// repeated element name keeps its last value.
		/// </summary>
		private static void GetAllAttributes(ref SmartObject oSmartObject, XmlNode oNode)
		{
			try
			{
				foreach(XmlNode oChildNode in oNode.ChildNodes)
				{
					if((oChildNode.Name != "SmartObject") && (oChildNode.Name != "SmartObjectArray"))
					{
						oSmartObject.SetAttrValue(oChildNode.Name,oChildNode.InnerText);
					}
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// The relative XPath selects only direct SmartObject children, and deeper ones are left to
		/// the recursion. Each match becomes a new object, added to the array in document order.
		/// </summary>
		private static void GetAllObjects(ref SmartObjectArray oSmartObjectArray, XmlNode oNode)
		{
			try
			{
				XmlNodeList oChildNodes = oNode.SelectNodes("SmartObject");
				foreach(XmlNode oChildNode in oChildNodes)
				{
					SmartObject oNewObject = new SmartObject();
					oNewObject.Name = GetAttribute(oChildNode,"name");
					oNewObject.Id = GetAttribute(oChildNode, "id");
					GetAllAttributes(ref oNewObject, oChildNode);
					GetAllObjects(ref oNewObject, oChildNode);
					GetAllObjectArrays(ref oNewObject, oChildNode);
					oSmartObjectArray.Add(oNewObject);
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// Same as the array overload, but each rebuilt child is appended to oSmartObject in
		/// document order, and AppendSmartObject keeps the same order.
		/// </summary>
		private static void GetAllObjects(ref SmartObject oSmartObject, XmlNode oNode)
		{
			try
			{
				XmlNodeList oChildNodes = oNode.SelectNodes("SmartObject");
				foreach(XmlNode oChildNode in oChildNodes)
				{
					SmartObject oNewObject = new SmartObject();
					oNewObject.Name = GetAttribute(oChildNode,"name");
					oNewObject.Id = GetAttribute(oChildNode, "id");
					GetAllAttributes(ref oNewObject, oChildNode);
					GetAllObjects(ref oNewObject, oChildNode);
					GetAllObjectArrays(ref oNewObject, oChildNode);
					oSmartObject.AppendSmartObject(oNewObject);
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}
		
		/// <summary>
		/// Each SmartObjectArray child becomes a new array with its name attribute, filled by the
		/// array overload of GetAllObjects. Arrays with the same name stay separate entries.
		/// </summary>
		private static void GetAllObjectArrays(ref SmartObject oSmartObject, XmlNode oNode)
		{
			try
			{
				XmlNodeList oChildNodes = oNode.SelectNodes("SmartObjectArray");
				foreach(XmlNode oChildNode in oChildNodes)
				{
					SmartObjectArray oNewObject = new SmartObjectArray();
					oNewObject.Name = GetAttribute(oChildNode,"name");
					GetAllObjects(ref oNewObject, oChildNode);
					oSmartObject.AppendSmartObjectArray(oNewObject);
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// Always returns an object, never null. A null or empty string, a root element other than
		/// SmartObject, and XML that fails to parse (logged) all give an empty SmartObject, so
		/// callers cannot tell these from an empty stored object.
		/// </summary>
		public static SmartObject FromXml(string xmlstring)
		{
			SmartObject oResultObject = new SmartObject();
			try
			{
				if(!string.IsNullOrEmpty(xmlstring))
				{
					XmlDocument oXmlDoc = new XmlDocument();
					// Clearing the resolver keeps LoadXml from fetching external resources such as
					// an external DTD.
					oXmlDoc.XmlResolver = null;
					oXmlDoc.LoadXml(xmlstring);
					// Selecting from the document node matches only a root element named
					// SmartObject.
					XmlNode oNode = oXmlDoc.SelectSingleNode("SmartObject");
					if(oNode != null)
					{
						oResultObject.Name = GetAttribute(oNode, "name");
						oResultObject.Id = GetAttribute(oNode, "id");
						GetAllAttributes(ref oResultObject,oNode);
						GetAllObjects(ref oResultObject, oNode);
						GetAllObjectArrays(ref oResultObject, oNode);
					}
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oResultObject;
		}

		/// <summary>
		/// Returns the attribute's text, or empty when the node has no attributes or lacks this
		/// one. That is why a missing name or id reads back as an empty string rather than null.
		/// </summary>
		private static string GetAttribute(XmlNode oNode, string attrName)
		{
			string strAttrVal = string.Empty;
			try 
			{
				if(oNode.Attributes == null ||
					oNode.Attributes.Count == 0)
				{
					return strAttrVal;
				}
				XmlNode oAttr = oNode.Attributes.GetNamedItem(attrName);
				if(oAttr != null)
				{
					strAttrVal = oAttr.InnerText;
				}
			} 
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return strAttrVal;
		}
		#endregion Xml Transformations private Methodss

		#region Private Data
        /// <summary>
        /// Maps attribute names to string values. Keys are unique, and the hashtable's enumeration
        /// order, not insertion order, gives the positions used by the index-based accessors.
        /// </summary>
        private Hashtable m_AttrHashtable;
        /// <summary>
        /// Child SmartObjects in insertion order; ObjectCount and GetObjectAt index this list.
        /// </summary>
        private ArrayList m_SmartObjectList;
        /// <summary>
        /// SmartObjectArray groups in insertion order, indexed by GetArrayAt and searched by
        /// GetArrayByName.
        /// </summary>
        private ArrayList m_SmartObjectArrayList;
        private string m_Name;
        private string m_Id;
        /// <summary>
        /// Status, Parent and the flags below are set only by callers and are not written by ToXml.
        /// </summary>
        private string m_Status;
        private string m_Parent;
        private bool m_IsArray;
        private bool m_IsSelected;
        private bool m_IsTopObject;
        #endregion

    }
}
