/*
 * Caches lookup relation fragments from the lookup relations file, keyed by relation ID and parent
 * index. GetLookupRelation reloads through ReadXml whenever the base class reports the file
 * unloaded or stale. It builds the same composite key with GetKey and returns the stored parent
 * element's outer XML, or an empty string when nothing matches or loading failed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class LookupRelation : CacheFile
    {
        /// <summary>
        /// Each value is the full outer XML of one parent element, with its attributes and value
        /// children.
        /// </summary>
        private Hashtable _LookupRelations = new Hashtable();

        public string GetLookupRelation(string LookupId, string ParentLookupIndex)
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
                    string keyindex = GetKey(LookupId, ParentLookupIndex);
                    if (_LookupRelations.ContainsKey(keyindex))
                    {
                        strReturn = (string)_LookupRelations[keyindex];
                    }
                }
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
                if (LoadFile(Constants.FILE_NAME_LOOKUPRELATIONS))
                {
                    _LookupRelations.Clear();
                    // GetElementsByTagName searches the whole document, so relation elements at
                    // any depth are read; only their direct parent children are stored.
                    XmlNodeList nRelations = Document.GetElementsByTagName(Constants.TAG_RELATION);
                    foreach (XmlNode nRelation in nRelations)
                    {
                        // A relation without an id attribute, or a parent without an index, throws
                        // here. The read then ends with false, and the table keeps whatever was
                        // added before that point.
                        string relationid = nRelation.Attributes.GetNamedItem("id").InnerText;
                        XmlNodeList nRelationsParents = nRelation.SelectNodes(Constants.TAG_PARENT);
                        foreach (XmlNode nParent in nRelationsParents)
                        {
                            string parentlookupindex = nParent.Attributes.GetNamedItem("index").InnerText;
                            //store this, replacing any earlier entry
                            string key = GetKey(relationid, parentlookupindex);
                            if (_LookupRelations.ContainsKey(key))
                            {
                                _LookupRelations.Remove(key);
                            }
                            _LookupRelations.Add(key, nParent.OuterXml);
                        }
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_LOOKUPRELATIONS);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return blnSuccess;
        }

        /// <summary>
        /// Example: lookup ID CLT0412CD and parent index AUTH give the key CLT0412CD_AUTH.
        /// </summary>
        private string GetKey(string lookupid, string parentlookupindex)
        {
            return String.Format("{0}_{1}", lookupid, parentlookupindex);
        }
    }
}
