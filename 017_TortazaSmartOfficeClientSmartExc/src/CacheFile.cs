/*
 * Loads an XML file from a per-version cache folder under the user's application data and reports
 * whether that loaded copy is still current. LoadFile builds the path from a version string read
 * from the current user's registry, parses the file and records the load time. IsFileLoaded then
 * calls NeedsReload, which compares that time with a cache download time kept in the registry
 * under a subkey named after the same version. LoadFile must succeed before IsFileLoaded can
 * report true, and a newer download time in the registry turns it back to false until LoadFile
 * runs again.
 */
using System;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using System.IO;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal class CacheFile
    {
        private bool _FileLoaded = false;
        private XmlDocument _Doc;
        /// <summary>
        /// MinValue marks that no successful load has happened yet; NeedsReload treats it as stale.
        /// </summary>
        private DateTime _LastLoadTime = DateTime.MinValue;
        internal XmlDocument Document { get { return _Doc; } }

        internal CacheFile()
        {
            
        }

        internal bool LoadFile(string FileName)
        {
            bool retVal = false;
            try
            {
                // The version value names a subfolder, so each version gets its own cache
                // directory.
                string ver = SmartUtil.GetRegValue(Registry.CurrentUser, Globals.RegPath_SODI, Globals.RegKey_SOVersion);
                string fullpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\"
                              + Globals.DIR_ROOT_NAME + "\\"
                              + Globals.DIR_CACHEFOLDER_NAME + "\\"
                              + ver + "\\"
                              + FileName;
                if (File.Exists(fullpath))
                {
                    _Doc = new XmlDocument();
                    _Doc.Load(fullpath);
					_LastLoadTime = DateTime.Now;
                    retVal = _FileLoaded = true;
                }
                else
                {
                    // A missing file is only logged: the result is false, and any earlier document
                    // and loaded flag are left as they were.
                    SmartUtil.LogMessage("File not found " + fullpath);
                }
            }
            catch (Exception e)
            {
                // Parse or registry errors are logged and swallowed, so callers see only the false
                // result.
                SmartUtil.LogException(e);
            }
            return retVal;
        }
        internal bool IsFileLoaded 
        { 
            get 
            {
                // A file that was never loaded gives false; otherwise it is current unless the
                // registry shows a newer download, e.g. loaded at 10:00 and downloaded at 10:05
                // gives false.
                return _FileLoaded ? !NeedsReload() : _FileLoaded;
            }
        }
        private bool NeedsReload()
        {
            bool retVal = false;
            try
            {
                if (_LastLoadTime == DateTime.MinValue)
                {
                    retVal = true;
                }
                else
                {
                    string oSOVersion = SmartUtil.GetRegValue(Registry.CurrentUser, Globals.RegPath_SODI, Globals.RegKey_SOVersion);
                    string KeyToCheck = Globals.RegPath_SODI + "\\" + oSOVersion;
                    string strLastCacheDownloadTimeonChanged = SmartUtil.GetRegValue(Registry.CurrentUser, KeyToCheck, Globals.RegKey_LastCacheDownloadTime);
                    // With no recorded download time the loaded copy counts as current.
                    if (!string.IsNullOrEmpty(strLastCacheDownloadTimeonChanged))
                    {
                        retVal = (DateTime.Parse(strLastCacheDownloadTimeonChanged) > _LastLoadTime);
                    }
                }
            }
            catch (Exception e)
            {
                // An unparsable date is logged and treated as current, since the result stays
                // false.
                SmartUtil.LogException(e);
            }
            return retVal;
        }
    }

}
