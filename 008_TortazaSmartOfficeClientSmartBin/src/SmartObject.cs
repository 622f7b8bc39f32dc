/*
 * Models a tree of named records: each SmartObject keeps string attributes in a hashtable, an
 * ordered list of child SmartObjects and a list of named SmartObjectArray collections. Callers
 * build the tree with AddNewSmartObject, AppendSmartObject and AppendSmartObjectArray. They then
 * look up direct children by id, name, parent string or selection flag; each lookup scans one
 * level only and returns the first match. GetFields and GetAllFields flatten attributes from this
 * object and its descendants into another object, and later writes replace earlier ones.
 * Attributes can also be read by position, which SmartObjectArray relies on when it writes an
 * object to XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public class SmartObject
    {

        //---------------------------------------------------------------
        //1. Member variables of SmartObject

        private Hashtable m_AttrHashtable;
        /// <summary>
        /// Direct child objects in insertion order; the lookups and GetAllFields walk only this
        /// list, never the arrays.
        /// </summary>
        private ArrayList m_SmartObjectList;
        /// <summary>
        /// Named SmartObjectArray collections held by this object. ArrayCount, GetArrayAt and
        /// GetArrayByName read them, and GetAllFields never descends into them.
        /// </summary>
        private ArrayList m_SmartObjectArrayList;

        private string m_Name;
        private string m_Id;
        private string m_Status;

        /// <summary>
        /// Plain string compared by GetObjectByParent; nothing in this class links it to the object
        /// that actually holds this one.
        /// </summary>
        private string m_Parent;

        private bool m_IsArray;
        private bool m_IsSelected;
        private bool m_IsTopObject; //whether this object is topobject or if it happens to be under any other complex object
        
        //---------------------------------------------------------------
        //2. Constructor of SmartObject
        public SmartObject():base()
        {
            // Strings start as String.Empty, not null, so an unset Name or Id reads back as "" and
            // a lookup for "" matches it.
            m_AttrHashtable = new Hashtable(10);
            m_SmartObjectList = new ArrayList(10);
            m_SmartObjectArrayList = new ArrayList(10);
            m_IsSelected = false; //default
            m_IsTopObject = false; //default
            m_Name = String.Empty;
            m_Status = String.Empty;
            m_IsArray = false;
            m_Parent = String.Empty;
            m_Status = String.Empty;
            m_Id = String.Empty;
        }//end of constructor SmartObject

        //---------------------------------------------------------------
        //3. Properties of SmartObject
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
        }//end of Name
        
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
        }//end of Id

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
        }//end of Status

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
        }//end of IsArray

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
        }//end of Parent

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
        }//end of  IsSelected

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
        }//end of TopObject
        
        //------------------------------------------------------------
        //4. Method GetFields()
        public void GetFields(SmartObject oSmartObject)
        {
            // A null target is ignored. Otherwise each attribute is copied through SetAttrValue,
            // so a key the target already has is overwritten and the target's other keys are kept.
            if (oSmartObject == null)
                return;
            IEnumerator keys = m_AttrHashtable.Keys.GetEnumerator();
            while(keys.MoveNext())
            {
                string key = (string)keys.Current;
                string val = (string)m_AttrHashtable[key];
                oSmartObject.SetAttrValue(key, val);
            }
        }//end of GetFields

        //------------------------------------------------------------
        //5. Method GetAllFields()
        public void GetAllFields(SmartObject oSmartObject)
        {
            //get all the fields from the current object that match with the object execpt for complex types.
            this.GetFields(oSmartObject);
            
            //now look inside the object to see if there are any complex type objects.
            for(int i = 0;i < ObjectCount;i++)
            {
                // Children are visited in list order, depth first, and each write replaces an
                // earlier one with the same key; e.g. this object with A=1 and a child with A=2
                // leave A=2 in the target. A child that has children of its own gets its
                // attributes copied twice, once here and again inside its own GetAllFields call,
                // with the same values both times. Arrays are not visited.
                SmartObject oInnerSmartObject = this.GetObjectAt(i);
                if(oInnerSmartObject.AttrCount > 0)
                    oInnerSmartObject.GetFields(oSmartObject);
                // Recursion goes as deep as the tree, so the children must not include an
                // ancestor, or the walk never ends.
                if(oInnerSmartObject.ObjectCount > 0)
                    oInnerSmartObject.GetAllFields(oSmartObject);
            }//end of for loop 
        }//end of GetALLFields

        //------------------------------------------------------------
        //6. Method AttrCount
        public int AttrCount
        {
            get  
            {
                return m_AttrHashtable.Count;
            }
        }//end of AttrCount  

        public int ArrayCount
        {
            get  
            {
                return m_SmartObjectArrayList.Count;
            }
        }//end of ArrayCount
        
        //------------------------------------------------------------
        //7. Method SetAttrValue
        public void SetAttrValue(string Name, string Value)
        {
            // Removing first gives the same end state as the plain assignment: the key holds the
            // new value and the count is unchanged. A null Name makes the Hashtable throw
            // ArgumentNullException.
            if (m_AttrHashtable.ContainsKey(Name))
                this.RemoveAttr(Name);
            m_AttrHashtable[Name] = Value;
        }//end of SetAttrValue

        //------------------------------------------------------------
        //8. Method HasAttribute
        public bool HasAttribute(string attrname)
        {
            return(m_AttrHashtable.ContainsKey(attrname));
        }//end of HasAttribute
        
        //------------------------------------------------------------
        //8. Method RemoveAttr
        public void RemoveAttr(string Name)
        {
            if (m_AttrHashtable.ContainsKey(Name))
                m_AttrHashtable.Remove(Name);
        }//end of RemoveAttr

        //------------------------------------------------------------
        //9. Method GetAttrValue
        public string GetAttrValue(string AttrName)
        {
            // A missing attribute and one stored with an empty value both yield String.Empty, so
            // callers cannot tell them apart from the result.
            if (!m_AttrHashtable.ContainsKey(AttrName))
                return String.Empty;
            else
                return (string)m_AttrHashtable[AttrName];
            
        }//end of GetAttrValue

        //------------------------------------------------------------
        //10. Method GetAttrName
        public string GetAttrName(int Index)
        {
            // Positions follow the Hashtable's enumeration order. That order is unspecified but
            // stable while the table is unchanged, and Keys and Values enumerate in matching
            // order, so GetAttrName(i) and GetAttrValue(i) describe the same pair. A negative
            // Index passes the check, matches no position and also returns null. Each call
            // enumerates the whole table, so reading every position costs time quadratic in
            // AttrCount.
            if (Index >= m_AttrHashtable.Count)
                return null;
            int iLoop = 0;
            string strName = null;
            IEnumerator enumAttributeName = m_AttrHashtable.Keys.GetEnumerator();
            while (enumAttributeName.MoveNext())
            {
                if (iLoop == Index)
                    strName = (string)enumAttributeName.Current;
                ++iLoop;
            }
            return strName;
        }//end of GetAttrName

        //------------------------------------------------------------
        //11. Method GetAttrValue
        public string GetAttrValue(int Index)
        {
            // Same walk as GetAttrName but over Values. The loop keeps running after the match, so
            // each call enumerates the whole table.
            if (Index >= m_AttrHashtable.Count)
                return null;
            int iLoop = 0;
            string strName = null;
            IEnumerator enumAttributeName = m_AttrHashtable.Values.GetEnumerator();
            while (enumAttributeName.MoveNext())
            {
                if (iLoop == Index)
                    strName = (string)enumAttributeName.Current;
                ++iLoop;
            }
            return strName;
        }//end of GetAttrValue

        //------------------------------------------------------------
        //12. Method ObjectCount
        public int ObjectCount
        {
            get 
            {
                return m_SmartObjectList.Count;
            }
        }//end of ObjectCount

        //------------------------------------------------------------
        //13. Method GetObjectAt
        public SmartObject GetObjectAt(int Index)
        {
            // Only the upper bound is checked: an index at or past Count returns null, but a
            // negative index reaches the ArrayList indexer, which throws
            // ArgumentOutOfRangeException.
            if (m_SmartObjectList.Count > Index)
                return (SmartObject)m_SmartObjectList[Index];
            return null;
        }//end of GetObjectAt

        //------------------------------------------------------------
        //14. Method AddNewSmartObject
        public SmartObject AddNewSmartObject()
        {
            // The new child starts empty and is already in the list, so callers fill it in through
            // the returned reference.
            SmartObject obj = new SmartObject();
            m_SmartObjectList.Add(obj);
            return obj;
        }//end of AddNewSmartObject

        //------------------------------------------------------------
        //15. Method AppendSmartObject
        public void AppendSmartObject(SmartObject oSmartObject)
        {
            // Null is dropped here, and AddNewSmartObject only adds new instances, so the child
            // list never holds null; GetAllFields reads children without a null check on that
            // basis.
            if (oSmartObject == null)
                return;
            m_SmartObjectList.Add(oSmartObject);
        }//end of AppendSmartObject

        //------------------------------------------------------------
        //16. Method RemoveSmartObject
        public void RemoveSmartObject(SmartObject oSmartObject)
        {
            // Removes the first occurrence only. SmartObject does not override Equals, so the
            // match is by reference, and an object not in the list leaves it unchanged.
            m_SmartObjectList.Remove(oSmartObject);
        }//end of RemoveSmartobject

        //------------------------------------------------------------
        //17. Method IsContains
        public bool IsContains(string ObjectId)
        {
            // Searches direct children only and stops at the first whose Id equals ObjectId.
            // ObjectId must not be null, because Equals is called on it.
            bool blnResult = false;
            int i = 0;
            int count = m_SmartObjectList.Count;
            SmartObject oTempObject;
            while (i < count)
            {
                oTempObject = (SmartObject)m_SmartObjectList[i];
                if (ObjectId.Equals(oTempObject.Id))
                {
                    blnResult = true;
                    break;
                }
                i++;
            }//end of while

            return blnResult;
        }//end of method IsContains

        //------------------------------------------------------------
        //18. Method GetSelectedObject
        public SmartObject GetSelectedObject()
        {
            // Returns the first child whose IsSelected is true, or null. The flag on the other
            // children is neither read nor cleared.
            SmartObject oResult = null;
            int i = 0;
            int count = m_SmartObjectList.Count;
            SmartObject oTempObject;
            while (i < count)
            {
                oTempObject = (SmartObject)m_SmartObjectList[i];
                if (oTempObject.IsSelected)
                {
                    oResult = oTempObject;
                    break;
                }
                i++;
            }//end of while

            return oResult;
        }//end of method GetSelectedObject

        //------------------------------------------------------------
        //19. Method GetObject
        public SmartObject GetObject(string ObjectId)
        {
            // Same scan as IsContains but returns the matching child; with duplicate Ids the
            // earlier child wins.
            SmartObject oResult = null;
            int i = 0;
            int count = m_SmartObjectList.Count;
            SmartObject oTempObject;
            while (i < count)
            {
                oTempObject = (SmartObject)m_SmartObjectList[i];
                if (ObjectId.Equals(oTempObject.Id))
                {
                    oResult = oTempObject;
                    break;
                }
                i++;
            }//end of while

            return oResult;
        }//end of method GetObject

        //------------------------------------------------------------
        //20. Method GetObjectByName
        public SmartObject GetObjectByName(string ObjectName)
        {
            // string.Equals here is ordinal and case-sensitive, and a null ObjectName throws.
            SmartObject oResult = null;
            int i = 0;
            int count = m_SmartObjectList.Count;
            SmartObject oTempObject;
            while (i < count)
            {
                oTempObject = (SmartObject)m_SmartObjectList[i];
                if (ObjectName.Equals(oTempObject.Name))
                {
                    oResult = oTempObject;
                    break;
                }
                i++;
            }//end of while

            return oResult;
        }//end of method GetObjectByName

        //------------------------------------------------------------
        //21. Method GetObjectByParent
        public SmartObject GetObjectByParent(string Parent)
        {
            SmartObject oResult = null;
            int i = 0;
            int count = m_SmartObjectList.Count;
            SmartObject oTempObject;
            while (i < count)
            {
                oTempObject = (SmartObject)m_SmartObjectList[i];
                if (Parent.Equals(oTempObject.Parent))
                {
                    oResult = oTempObject;
                    break;
                }
                i++;
            }//end of while

            return oResult;
        }//end of method GetObjectByParent

        //------------------------------------
        //22. Method GetArrayByName
        public SmartObjectArray GetArrayByName(string ArrayName)
        {
            // Scans arrays in append order and returns the first whose Name equals ArrayName; a
            // null ArrayName throws.
            SmartObjectArray oResult = null;
            int i = 0;
            int count = m_SmartObjectArrayList.Count;
            SmartObjectArray  oTempObjectArray;
            while (i < count)
            {
                oTempObjectArray = (SmartObjectArray )m_SmartObjectArrayList[i];
                if (ArrayName.Equals(oTempObjectArray.Name))
                {
                    oResult = oTempObjectArray ;
                    break;
                }
                i++;
            }//end of while
            return oResult;
        }//end of method GetArrayByName

        //------------------------------------------------------------
        //24. Method IsNull
        public static bool IsNull(SmartObject obj)
        {
            return (obj == null);
        }//end of IsNull

        //------------------------------------------------------------
        //25. Method IsNullOrEmpty
        public static bool IsNullOrEmpty(SmartObject obj)
        {
            // Only child objects are counted, so an object with attributes or arrays but no
            // children still counts as empty.
            return ((obj == null) || (obj.ObjectCount == 0));
        }//end of IsNullOrEmpty

        //------------------------------------------------------------
        //26. Method IsStatusOK
        public static bool IsStatusOK(SmartObject obj)
        {
            // Status is compared case-insensitively with the error constant, and any other value
            // counts as OK; a null obj is never OK.
            return (obj != null && string.Compare(obj.Status,  SmartBinderConstants.Constants.error, true) != 0 );
        }//end of IsStatusOK

        //------------------------------------------
        //9. Method GetArrayAt
        public SmartObjectArray GetArrayAt(int Index)
        {
            // Same upper-bound-only check as GetObjectAt.
            if (m_SmartObjectArrayList.Count > Index)
                return (SmartObjectArray)m_SmartObjectArrayList[Index];
            return null;
        }//end of method GetArrayAt


        //------------------------------------------------------------
        //17. Method AppendSmartObjectArray
        public void AppendSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            if (oSmartObjectArray == null)
                return;
            // Null arrays are dropped, so GetArrayAt returns null only for an index past the end.
            m_SmartObjectArrayList.Add(oSmartObjectArray);
        }//end of method AppendSmartObjectArray

        //------------------------------------------------------------
        //18. Method RemoveSmartObjectArray
        public void RemoveSmartObjectArray(SmartObjectArray oSmartObjectArray)
        {
            m_SmartObjectArrayList.Remove(oSmartObjectArray);
        }//end of method RemoveSmartObjectArray
    }//end of class SmartObject
}
