/*
 * Reports whether the current user holds a given license ID, using a comma-separated list from the
 * licenses cache file. HasUserLicense reloads the list through ReadXml whenever the base class
 * reports the file unloaded or stale, then checks whether the ID is in it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class License : CacheFile
    {
        private ArrayList _Licenses = new ArrayList();

        /// <summary>
        /// Whether User has User License
        /// </summary>
        /// <param name="LicenseId">License ID e.g. SOAG0</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasUserLicense(string LicenseId)
        {
            int intReturn = -1;
            try
            {
                bool blnSuccess = true;
                if (!IsFileLoaded)
                {
                    blnSuccess = ReadXml();
                }
                if (blnSuccess)
                {
                    // Matching is exact and case-sensitive; -1 is returned only when the load
                    // failed or threw.
                    intReturn = _Licenses.Contains(LicenseId) ? 1 : 0;
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return intReturn;
        }

        private bool ReadXml()
        {
            bool blnSuccess = false;
            try
            {
                if (LoadFile(Constants.FILE_NAME_LICENSES))
                {
                    // The list is cleared before the tag check, so a loaded file without
                    // user_licenses gives an empty list and every ID answers 0.
                    _Licenses.Clear();
                    XmlNodeList nLicense = Document.GetElementsByTagName(Constants.TAG_USER_LICENSES);
                    if (nLicense != null && nLicense.Count > 0)
                    {
                        string roledata = nLicense[0].InnerText;
                        // Example: "SOAG0,,SOAG1" gives SOAG0 and SOAG1. Entries are not trimmed,
                        // so "SOAG0, SOAG1" stores " SOAG1" with its leading space.
                        string[] roles = roledata.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        Array ar = Array.CreateInstance(typeof(string), roles.Length);
                        roles.CopyTo(ar, 0);
                        _Licenses.AddRange(ar);
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_LICENSES);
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
