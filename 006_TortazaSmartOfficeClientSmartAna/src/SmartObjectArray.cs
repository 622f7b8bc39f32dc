/*
 * Holds a named, ordered list of SmartObject references and converts it to and from a
 * SmartObjectArray XML element. Items are stored by reference, may include null, and are found by
 * position, by Id or by attribute value. ToXml writes one SmartObject element per non-null item
 * through private writers shaped like SmartObject's, and FromXml reads the direct SmartObject
 * children back through matching static readers. Arrays are written and read only for the direct
 * items. Objects nested deeper keep their attributes and children but not their arrays.
 */
using System;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
	public class SmartObjectArray
	{
		#region Public Methods
		public static bool IsNull(SmartObjectArray oArray)
		{
			return (oArray == null);
		}
		/// <summary>
		/// Empty means no items at all; a list that holds only null entries still counts as
		/// non-empty.
		/// </summary>
		public static bool IsNullOrEmpty(SmartObjectArray oArray)
		{
			return (oArray == null || oArray.Count == 0 );
		}
		#endregion Public Methods

		public SmartObjectArray()
		{
			m_SmartObjectArray = new ArrayList();
			m_Name = string.Empty;
		}

		public int Count
		{
			get
			{
				return m_SmartObjectArray.Count;
			}
		}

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

		/// <summary>
		/// Removes the first entry equal to oSmartObject, which for SmartObject means the same
		/// instance. An absent item leaves the list unchanged.
		/// </summary>
		public void Remove(SmartObject oSmartObject)
		{
			m_SmartObjectArray.Remove(oSmartObject);
		}

		/// <summary>
		/// Unlike GetAt, this does not check the index; an index outside 0 to Count-1 makes the
		/// ArrayList throw ArgumentOutOfRangeException.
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
		/// Stores the reference as given, null included. GetAt then returns null for that position,
		/// and ToXml skips it.
		/// </summary>
		public void Add(SmartObject oSmartObject)
		{
			m_SmartObjectArray.Add(oSmartObject);
		}

		/// <summary>
		/// Appends the other array's items without copying them, so both arrays then share those
		/// SmartObject instances. The other array's Name is not taken, and a null or empty array
		/// adds nothing.
		/// </summary>
		public void Add(SmartObjectArray oSmartObjectArray)
		{
			if(!IsNullOrEmpty(oSmartObjectArray))
			{
				for(int i=0; i<oSmartObjectArray.Count; i++)
				{
					m_SmartObjectArray.Add(oSmartObjectArray.GetAt(i));
				}
			}		
		}

		/// <summary>
		/// Checked in both directions: an index of -1 or of Count returns null instead of throwing.
		/// </summary>
		public SmartObject GetAt(int index)
		{
			if( (index <0) || (index >= m_SmartObjectArray.Count) )
			{
				return null;
			}
			return (SmartObject) m_SmartObjectArray[index];
		}

		/// <summary>
		/// Scans the whole list without stopping, so when several items share an Id the last one
		/// wins; the comparison is ordinal and case-sensitive. A null item throws on .Id, and the
		/// catch logs it and returns any match found before that item.
		/// </summary>
		public SmartObject GetById(string smartobjectId)
		{
			SmartObject oSelectedObject = null;
			try 
			{
				for( int i=0; i<m_SmartObjectArray.Count; i++)
				{
					string strId = (((SmartObject) m_SmartObjectArray[i]).Id);
					if(string.Equals(smartobjectId, strId))
					{
						oSelectedObject = (SmartObject) m_SmartObjectArray[i];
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
		/// Returns the first item whose attribute equals Value exactly. GetAttrValue gives an empty
		/// string for a missing attribute, so an empty Value also matches items that lack Attr.
		/// With items {x=1} and {}, asking for x equal to "" returns the second item.
		/// </summary>
		public SmartObject GetByAttrValue(string Attr, string Value)
		{
			for( int i=0; i<m_SmartObjectArray.Count; i++)
			{
				string strValue = (((SmartObject) m_SmartObjectArray[i]).GetAttrValue(Attr));
				if(string.Equals(Value, strValue))
				{
					return (SmartObject) m_SmartObjectArray[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The root element is created in a new document but never attached, and its OuterXml is
		/// returned. An exception here returns the empty string.
		/// </summary>
		public string ToXml()
		{
			string strXmlReturn = string.Empty;
			try
			{
				XmlDocument oCreateDoc = new XmlDocument();
				XmlNode oNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObjectArray", "");
				XmlAttribute nameAttr = oCreateDoc.CreateAttribute("name");
				nameAttr.Value = Name;
				oNode.Attributes.Append(nameAttr);
				for(int i=0; i<Count; i++)
				{
					SmartObject oObject= GetAt(i);
					if(oObject != null)
					{
						XmlNode oObjectNode = oCreateDoc.CreateNode(XmlNodeType.Element, "SmartObject", "");
						XmlAttribute objectNameAttr = oCreateDoc.CreateAttribute("name");
						XmlAttribute objectIdAttr = oCreateDoc.CreateAttribute("id");
						objectNameAttr.Value = oObject.Name;
						objectIdAttr.Value = oObject.Id;
						// Writes name before id, the reverse of SmartObject's writers; the readers
						// use GetNamedItem, so parsing is unaffected.
						oObjectNode.Attributes.Append(objectNameAttr);
						oObjectNode.Attributes.Append(objectIdAttr);
						GetAllAttributes(ref oObjectNode, oObject);
						GetAllObjects(ref oObjectNode,oObject);
						GetAllObjectArrays(ref oObjectNode,oObject);
						oNode.AppendChild(oObjectNode);
					}
				}
				strXmlReturn =  oNode.OuterXml;
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return strXmlReturn;
		}

		#region Xml Transformations private Methodss
		/// <summary>
		/// Same rule as in SmartObject: one element per attribute, named by its key and paired with
		/// its value by enumeration position. An invalid element name stops the rest of that
		/// object's attributes.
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
			}		
		}

		/// <summary>
		/// Writes each child's attributes and its own children recursively. It does not call
		/// GetAllObjectArrays, so arrays held by these children are not written.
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
						oObjectNode.Attributes.Append(idAttr);
						oObjectNode.Attributes.Append(nameAttr);
						GetAllAttributes(ref oObjectNode, oObject);
						GetAllObjects(ref oObjectNode, oObject);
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
		/// Writes the arrays of a direct item. Their items get attributes and child objects, but
		/// not arrays of their own.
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
								XmlAttribute objectIdAttr= oCreateDoc.CreateAttribute("id");
								objectNameAttr.Value = oObject.Name;
								objectIdAttr.Value = oObject.Id;
								oObjectsNode.Attributes.Append(objectIdAttr);
								oObjectsNode.Attributes.Append(objectNameAttr);
								GetAllAttributes(ref oObjectsNode, oObject);
								GetAllObjects(ref oObjectsNode, oObject);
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
		/// Any child node not named SmartObject or SmartObjectArray becomes an attribute. Attribute
		/// keys with those two names therefore come back as nested elements instead.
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
		/// Reads direct SmartObject children in document order, with their attributes and child
		/// objects, into the array. SmartObjectArray elements under them are not read, which
		/// matches the writers above.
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
					oSmartObjectArray.Add(oNewObject);
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// Same as the array overload, but the rebuilt children are appended to oSmartObject.
		/// Nested SmartObjectArray elements are not read at this depth.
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
					oSmartObject.AppendSmartObject(oNewObject);
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
		}

		/// <summary>
		/// Called only for the direct items of the root array. Each nested array gets its name and
		/// its items.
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
		/// Returns a new array in every case. Null or empty input, a root element other than
		/// SmartObjectArray, or a parse failure (logged) gives an empty array with an empty Name.
		/// </summary>
		public static SmartObjectArray FromXml(string xmlstring)
		{
			SmartObjectArray oResultArray = new SmartObjectArray();

			try
			{
				if(!string.IsNullOrEmpty(xmlstring))
				{
					XmlDocument oXmlDoc = new XmlDocument();
					// Clearing the resolver keeps LoadXml from fetching external resources such as
					// an external DTD.
					oXmlDoc.XmlResolver = null;
					oXmlDoc.LoadXml(xmlstring);
					XmlNode oNode = oXmlDoc.SelectSingleNode("SmartObjectArray");
					if(oNode != null)
					{
						oResultArray.Name  = GetAttribute(oNode, "name");
						// Only direct SmartObject children become items; nested objects are
						// built inside their parents.
						XmlNodeList oObjectList = oNode.SelectNodes("SmartObject");
						if(oObjectList !=null)
						{
							for(int i=0; i<oObjectList.Count; i++)
							{
								XmlNode oObjectNode = oObjectList.Item(i);
								if(oObjectNode != null)
								{
									SmartObject oResultObject = new SmartObject();
									oResultObject.Name = GetAttribute(oObjectNode,"name");
									oResultObject.Id = GetAttribute(oObjectNode,"id");
									GetAllAttributes(ref oResultObject, oObjectNode);
									GetAllObjects(ref oResultObject, oObjectNode);
									GetAllObjectArrays(ref oResultObject, oObjectNode);
									oResultArray.Add(oResultObject);
								}
								
							}
						}
					}
				}
			}
			catch(Exception Err)
			{
				Util.LogException(Err);
			}
			return oResultArray;
		}

		/// <summary>
		/// Returns an empty string when the node has no attributes or lacks attrName, so a missing
		/// name or id reads back as empty.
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
		/// Items in insertion order, held by reference; null entries are allowed.
		/// </summary>
		private ArrayList m_SmartObjectArray;
		private string m_Name;
		#endregion Private Data

	}
}
