/*
 * Base class for every cache reader here. It finds an XML file in a per-version folder under the
 * roaming application-data folder, loads it into one XmlDocument that the subclass parses, and
 * records when the load happened. Subclasses check IsFileLoaded before each lookup and reload
 * through their own parse step when it is false. IsFileLoaded turns false again once the current
 * user's registry records a download later than the last load, so the next lookup after a new
 * download reloads and reparses.
 */
using System;
using System.Xml;
using System.IO;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class CacheFile
    {
        private bool _FileLoaded;
        private XmlDocument _Doc;
        public XmlDocument Document
        {
            get { return _Doc; }
        }

        /// <summary>
        /// False until a load has succeeded; after that, true only while NeedsReload reports no
        /// newer download.
        /// </summary>
        public bool IsFileLoaded
        {
            get 
            {
                if (!_FileLoaded)
                    return _FileLoaded;
                return !NeedsReload(); 
            }
        }

        /// <summary>
        /// Stays MinValue until the first successful load, and NeedsReload treats MinValue as
        /// needing a load.
        /// </summary>
        DateTime _LastLoadTime = DateTime.MinValue;

        /// <summary>
        /// Returns false when the file is missing or loading throws, and the exception is logged,
        /// not rethrown; the earlier document, flag and time stay as they were.
        /// </summary>
        public bool LoadFile(string FileName)
        {
            bool blnSuccess = false;
            try
            {
                string soversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSOVersion();              
                // For example, the config file resolves to <AppData>\Tortaza
                // Inc\SmartBridgeDXOCache\<version>\config.xml.
                string filepath = string.Format(@"{0}\{1}\{2}\{3}\{4}",
                                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    Constants.DIR_ROOT_NAME,
                                    Constants.DIR_SBDXO_CACHEFOLDER_NAME, 
                                    soversion,
                                    FileName);
                if (File.Exists(filepath))
                {
                    _Doc = new XmlDocument();
                    _Doc.Load(filepath);
                    _LastLoadTime = DateTime.Now;
                    blnSuccess = _FileLoaded = true;
                    Util.LogMessage("Cache file loaded " + filepath);
                }
                else
                {
                    Util.LogMessage("File not found " + filepath);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return blnSuccess;
        }

        private bool NeedsReload()
        {
            bool blnReload = false;
            try
            {
                if (_LastLoadTime == DateTime.MinValue)
                    blnReload = true;
                else
                {
                    string soversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSOVersion();
                    string regpath = Constants.RegPath_SODI + "\\" + soversion;
                    string strLastDownload = 
                        Util.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, Constants.RegKey_LastCacheDownloadTime);
                    if (!String.IsNullOrEmpty(strLastDownload))
                    {
                        // Example: a download recorded at 10:05 after a load at 10:00 gives true.
                        // A missing or empty value gives false, and an unparsable one throws, is
                        // logged, and also gives false.
                        blnReload = DateTime.Parse(strLastDownload) > _LastLoadTime;
                    }
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return blnReload;
        }
    }
}
