using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    /// <summary>
    /// Per-module add, update, delete and report flags from userrights.xml, plus the whole
    /// user_rights element as text.
    /// </summary>
    internal class UserRights : CacheFile
    {
        private const string MODULEID = "ModuleID";
        private const string CAN_ADD = "CanAdd";
        private const string CAN_UPDATE = "CanUpdate";
        private const string CAN_DELETE = "CanDelete";
        private const string CAN_RUNREPORT = "CanRunReport";

        /// <summary>
        /// Stays empty until a file containing a user_rights element loads.
        /// </summary>
        string _AllRights = string.Empty;
        Hashtable _ModuleRights = new Hashtable();

        /// <summary>
        /// Get all User Rights for the logged in user
        /// </summary>
        /// <returns>
        /// Returns an xml with all the modules that user has rights to. e.g.
        /// <user_rights>
        ///    <module>
        ///        <ModuleID>AGT</ModuleID> <!--Module ID e.g. Accounting-->
        ///        <CanAdd>false</CanAdd>    <!--Right is Enable or Disable-->
        ///        <CanUpdate>false</CanUpdate>
        ///        <CanDelete>false</CanDelete>
        ///        <CanRunReport>true</CanRunReport>
        ///    </module>
        /// </user_rights>
        /// </returns>
        public string GetUserRights()
        {
            // There is no try block here; ReadXml and IsFileLoaded catch their own exceptions.
            bool blnSuccess = true;
            if (!IsFileLoaded)
            {
                blnSuccess = ReadXml();
            }
            if (!blnSuccess)
            {
                // A failed load gives an empty string rather than the text from an earlier load.
                return string.Empty;
            }
            return _AllRights;
        }

        /// <summary>
        /// Whether User has Add right for a module
        /// </summary>
        /// <param name="ModuleId"> Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasAddRight(string ModuleId)
        {
            return GetModuleRight(ModuleId, CAN_ADD);
        }

        /// <summary>
        /// Whether User has Modify right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasModifyRight(string ModuleId)
        {
            return GetModuleRight(ModuleId, CAN_UPDATE);
        }

        /// <summary>
        /// Whether User has Delete right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasDeleteRight(string ModuleId)
        {
            return GetModuleRight(ModuleId, CAN_DELETE);
        }

        /// <summary>
        /// Whether User has Run Report right for a module
        /// </summary>
        /// <param name="ModuleId">Module ID</param>
        /// <returns>
        /// 0 - Denied
        /// 1 - Yes
        /// -1 - unknown
        /// </returns>
        public int HasRunReportRight(string ModuleId)
        {
            return GetModuleRight(ModuleId, CAN_RUNREPORT);
        }

        private int GetModuleRight(string ModuleId, string AccessRole)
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
                    // A null id throws and gives -1. For a listed module the flag goes through
                    // ToBool, so "true" or a positive integer allows; anything else, including a
                    // missing key, denies. An unlisted module is allowed run report only.
                    if (_ModuleRights.ContainsKey(ModuleId))
                    {
                        //false implies denied
                        intReturn = Util.ToBool((string)((Hashtable)_ModuleRights[ModuleId])[AccessRole]) ? 1 : 0;
                    }
                    else
                    {
                        //if data not found.. then its an external module with Run Report only access
                        intReturn = AccessRole == CAN_RUNREPORT ? 1 : 0;
                    }
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return intReturn;
        }

        /// <summary>
        /// Read all userrights in module rights hashtable
        /// </summary>
        private bool ReadXml()
        {
            bool blnSuccess = false;
            try
            {
                if (LoadFile(Constants.FILE_NAME_USERRIGHTS))
                {
                    _ModuleRights.Clear();
                    XmlNodeList nRights = Document.GetElementsByTagName(Constants.TAG_USER_RIGHTS);
                    if (nRights != null && nRights.Count > 0)
                    {
                        // The whole element is kept as text for GetUserRights.
                        _AllRights = nRights[0].OuterXml;
                        foreach (XmlNode nRight in nRights[0].ChildNodes)
                        {
                            // Each module needs all five child elements. A missing one makes
                            // SelectSingleNode return null, which throws and ends the read with
                            // failure.
                            string moduleid = nRight.SelectSingleNode(MODULEID).InnerText;
                            string canadd = nRight.SelectSingleNode(CAN_ADD).InnerText;
                            string candelete = nRight.SelectSingleNode(CAN_DELETE).InnerText;
                            string canupdate = nRight.SelectSingleNode(CAN_UPDATE).InnerText;
                            string canreport = nRight.SelectSingleNode(CAN_RUNREPORT).InnerText;
                            //store
                            Hashtable ht = new Hashtable(4);
                            // Keys are the same constants GetModuleRight looks up with; ModuleID
                            // itself is the outer key.
                            ht.Add(CAN_ADD, canadd);
                            ht.Add(CAN_DELETE, candelete);
                            ht.Add(CAN_UPDATE, canupdate);
                            ht.Add(CAN_RUNREPORT, canreport);
                            //if data already exits replace incase file is outdated
                            if (_ModuleRights.ContainsKey(moduleid))
                            {
                                // When a module repeats, the last entry in the file wins.
                                _ModuleRights.Remove(moduleid);
                            }
                            _ModuleRights.Add(moduleid, ht);
                        }
                    }
                    blnSuccess = true;
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_USERRIGHTS);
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
