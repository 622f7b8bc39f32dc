/*
 * Serves catalog XML fragments by object name from the catalogs cache file. GetCatalog reloads
 * through ReadXml whenever the base class reports the file unloaded or stale. It then looks the
 * name up in a table that ReadXml fills with the outer XML of each child of the first catalogs
 * element, keyed by that child's element name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{ 
    internal class Catalog : CacheFile
    {
        /// <summary>
        /// Maps an element name to that element's outer XML string; rebuilt only when a load
        /// succeeds and the file holds a catalogs element.
        /// </summary>
        private Hashtable _Catalogs = new Hashtable();

        /// <summary>
        /// Get Catalog OuterXml for a specific Object
        /// </summary>
        /// <param name="ObjectName">ObjectName for the catalogs</param>
        /// <returns>returns Empty string if any error</returns>
        public string GetCatalog(string ObjectName)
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
                    // An unknown name, a failed load or an exception all return the empty string.
                    if (_Catalogs.ContainsKey(ObjectName))
                    {
                        strReturn = (string)_Catalogs[ObjectName];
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
        /// Read all Catalogs and store them in Hashtable
        /// </summary>
        private bool ReadXml()
        {
            bool blnSuccess = false;
            try
            {
                if (LoadFile(Constants.FILE_NAME_CATALOGS))
                {
                    XmlNodeList catalogs = Document.GetElementsByTagName(Constants.TAG_CATALOGS);
                    if (catalogs != null && catalogs.Count > 0)
                    {
                        // The table is cleared only here, so a loaded file without a catalogs
                        // element keeps the previous read's entries while still reporting success.
                        _Catalogs.Clear();
                        foreach (XmlNode catalog in catalogs[0].ChildNodes)
                        {
                            string xmldata = catalog.OuterXml;
                            string objectname = catalog.Name;
                            //if object already exists , replace it.
                            if (_Catalogs.ContainsKey(objectname))
                            {
                                _Catalogs.Remove(objectname);
                            }
                            _Catalogs.Add(objectname, xmldata);
                        }
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_CATALOGS);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return blnSuccess;
        }
    }
}
