/*
 * Answers role queries for the current user from a comma-separated list in the user roles cache
 * file. Both public methods reload through ReadXml whenever the base class reports the file
 * unloaded or stale. Both then work on the same in-memory list: GetUserRoles joins it back into a
 * string, and HasUserRole tests whether an ID is in it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class UserRoles : CacheFile
    {
        /// <summary>
        /// Holds role IDs in file order, with duplicates kept; refilled on each successful read.
        /// </summary>
        private ArrayList _Roles = new ArrayList();

        /// <summary>
        /// Fetch all user roles
        /// </summary>
        /// <returns>Comma seperated user roles. e.g. AG1,AG2</returns>
        public string GetUserRoles()
        {
            string strReturn = string.Empty;
            try
            {
                bool blnSuccess = true;
                if (!IsFileLoaded)
                {
                    blnSuccess = ReadXml();
                }
                // An empty list and a failed load both return the empty string here; only
                // HasUserRole tells them apart, by returning -1 for the failure.
                if (blnSuccess && _Roles.Count > 0)
                {
                    // Example: a list holding AG1 and AG2 is returned as AG1,AG2, with no spaces.
                    strReturn = string.Join(",", (string[])_Roles.ToArray(typeof(string)));
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return strReturn;
        }

        /// <summary>
        /// whether User has a specific role
        /// </summary>
        /// <param name="RoleId">RoleId e.g. AG1</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasUserRole(string RoleId)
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
                    // Comparison is exact and case-sensitive; -1 is returned only when loading
                    // fails or throws.
                    intReturn = _Roles.Contains(RoleId) ? 1 : 0;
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
                if (LoadFile(Constants.FILE_NAME_USERROLES))
                {
                    _Roles.Clear();
                    XmlNodeList nRoles = Document.GetElementsByTagName(Constants.TAG_USER_ROLES);
                    if (nRoles != null && nRoles.Count > 0)
                    {
                        string roledata = nRoles[0].InnerText;
                        // Empty entries are dropped, but the rest are not trimmed. "AG1,,AG2"
                        // yields AG1 and AG2, while "AG1, AG2" yields " AG2" with a leading space,
                        // which HasUserRole("AG2") will not match.
                        string[] roles = roledata.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        Array ar = Array.CreateInstance(typeof(string), roles.Length);
                        roles.CopyTo(ar, 0);
                        _Roles.AddRange(ar);
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_USERROLES);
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
