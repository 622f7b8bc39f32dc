using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    /// <summary>
    /// Lookups keyed by the id attribute of each child of the first lookups element, optionally
    /// filtered through lookuprelations.xml.
    /// </summary>
    class Lookups : CacheFile
    {
        /// <summary>
        /// Owns its own LookupRelation cache, which decides on reloads independently of this one.
        /// </summary>
        private LookupRelation _LookupRelation = new LookupRelation();

        private Hashtable _Lookups = new Hashtable();

        public string GetLookup(string LookupId)
        {
            string strReturn = string.Empty;
            try
            {
                bool blnSuccess = true;
                if (!IsFileLoaded)
                {                    
                    blnSuccess = ReadXml();
                }
                if (blnSuccess)
                {
                    // A null id throws in ContainsKey; the exception is logged and an empty string
                    // is returned.
                    if (_Lookups.ContainsKey(LookupId))
                    {
                        strReturn = (string)_Lookups[LookupId];
                    }
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return strReturn;
        }

        /// <summary>
        /// Get Lookup Relation
        /// </summary>
        /// <param name="LookupId">Lookup id e.g. CLTIDTYPECD</param>
        /// <param name="ParentLookupIndex">Parent lookup id index</param>
        /// <returns>Returns Lookup InnerXML</returns>
        public string GetLookup(string LookupId, string ParentLookupIndex)
        {
            // The relation filter applies only when both the lookup text and the parent index are
            // non-empty. Otherwise the lookup comes back unfiltered.
            string strReturn = string.Empty;
            try
            {
                string strlookup = GetLookup(LookupId);
                //store lookup
                if (!string.IsNullOrEmpty(strlookup) &&
                    !string.IsNullOrEmpty(ParentLookupIndex))
                {
                    /* Check for lookuprelation
                         :
                   <lookup_relations name="lookup relations">
                         :
                     <relation id="CLT0412CD">
                        <parent index="AUTH">
                           <value index="P">
                              <xml_txt>Prospect</xml_txt>
                              <sql_txt>P</sql_txt>
                           </value>
                        </parent>
                     </relation>
                      :
                   </lookup_relations>
                     */
                    string strLookupRelation = _LookupRelation.GetLookupRelation(LookupId, ParentLookupIndex);                  
                    if (!string.IsNullOrEmpty(strLookupRelation))
                    {
                        // The relation is found under the key "<LookupId>_<ParentLookupIndex>",
                        // for example "CLT0412CD_AUTH".
                        MergeLookupRelation(ref strlookup, strLookupRelation);            
                    }
                }
                // If the merge throws, it logs internally and strlookup keeps the unfiltered text.
                strReturn = strlookup;
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return strReturn;
        }

        private bool ReadXml()
        {
            bool blnSuccess = false;
            try
            {
                if (LoadFile(Constants.FILE_NAME_LOOKUPS))
                {
                    _Lookups.Clear();
                    XmlNodeList nlookups = Document.GetElementsByTagName(Constants.TAG_LOOKUPS);
                    if (nlookups != null && nlookups.Count > 0)
                    {
                        foreach (XmlNode lookup in nlookups[0].ChildNodes)
                        {
                            string xmldata = lookup.OuterXml;
                            // Every child needs an id attribute. A child without one, or a comment
                            // node, throws here, and the read reports failure.
                            string strID = lookup.Attributes.GetNamedItem("id").InnerText;
                            //if lookup already exists , replace it.
                            if (_Lookups.ContainsKey(strID))
                            {
                                _Lookups.Remove(strID);
                            }
                            _Lookups.Add(strID, xmldata);
                        }
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_LOOKUPS);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return blnSuccess;
        }

        private static List<XmlNode> ToNodeList(XmlNodeList nodes)
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (XmlNode node in nodes)
            {
                list.Add(node);
            }
            return list;
        }

         /// <summary>
        /// Merge Lookup Data with Lookup relation data.
        /// </summary>
        /// <param name="xmlLookupData">Reference of original lookup data</param>
        /// <param name="xmlRelationData">Relations dat</param>
        private void MergeLookupRelation(ref string xmlLookupData, string xmlRelationData)
        {
            try
            {
                XmlDocument relxmldoc = new XmlDocument();
                relxmldoc.LoadXml(xmlRelationData);
                // The relation text is a single parent element's OuterXml, so "parent" selects its
                // root. That element must carry an exclude attribute read by ToBool ("true",
                // "false" or an integer). Without it the dereference throws and the lookup is
                // returned unfiltered.
                XmlNode nParent = relxmldoc.SelectSingleNode(Constants.TAG_PARENT);

                //exclude = true means filter means we have to exxclude these indices from lookups.
                bool bExcludeFilter = Util.ToBool(nParent.Attributes.GetNamedItem("exclude").InnerText);

                Hashtable htValueIndices = new Hashtable();
                /* process data
                 * <parent exclude="true">
                 *      <value index="P">
                 *         <xml_txt>Prospect</xml_txt>
                 *         <sql_txt>P</sql_txt>
                 *      </value>
                 *       <value index="C">
                 *          <xml_txt>Customer</xml_txt>
                 *          <sql_txt>C</sql_txt>
                 *       </value>
                 *       <value index="T">
                 *          <xml_txt>Third Party</xml_txt>
                 *          <sql_txt>T</sql_txt>
                 *       </value>
                 *  </parent>
                 *       exclude = true lookup = P,C,T
                 *       exclude = false lookup = rest but P,C,T
                 */
                foreach (XmlNode nValue in nParent.ChildNodes)
                {
                    // Every value element needs an index attribute, otherwise the merge is
                    // abandoned.
                    XmlNode nAttr = nValue.Attributes.GetNamedItem("index");
                    string indextext = nAttr.InnerText;
                    string valuetext = nValue.InnerText;
                    // For duplicate indices the first is kept; only the keys are used below.
                    if (!htValueIndices.ContainsKey(indextext))
                    {
                        htValueIndices.Add(indextext, valuetext);
                    }                
                }

                //Process lookups.xml

                XmlDocument llookupxmldoc = new XmlDocument();
                llookupxmldoc.LoadXml(xmlLookupData);
                // Values are removed from FirstChild, which is the lookup element because the text
                // is one element's OuterXml. For a lookup with P, C, T, X and a relation listing
                // P, C: exclude keeps T and X, include keeps P and C.
                if (bExcludeFilter)
                {
                    //exclued means remove all lookups which are in the hashtable
                    foreach (XmlNode nLookupValue in ToNodeList(llookupxmldoc.SelectNodes("lookup/value")))
                    {
                        string indexval = nLookupValue.Attributes.GetNamedItem("index").InnerText;
                        if (htValueIndices.ContainsKey(indexval))
                        {
                            //this value is there in the elements which we have to remove from lookup.
                            llookupxmldoc.FirstChild.RemoveChild(nLookupValue);
                        }
                    }
                }
                else
                {
                    //a.k.a include
                    //remove anything which is NOT in the hashtable
                    foreach (XmlNode nLookupValue in ToNodeList(llookupxmldoc.SelectNodes("lookup/value")))
                    {
                        string indexval = nLookupValue.Attributes.GetNamedItem("index").InnerText;
                        if (!htValueIndices.ContainsKey(indexval))
                        {
                            //this value is not in the lookup relation but in lookup remove it
                            llookupxmldoc.FirstChild.RemoveChild(nLookupValue);
                        }
                    }
                }
                //save lookup xml
                xmlLookupData = llookupxmldoc.OuterXml;                
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }
    }
}
