/*
 * Keeps a local cache of remote data as XML files in a folder named after the version, and copies
 * a few settings into the current user's registry. The single instance loads request and response
 * templates from embedded resources when it is built. Each download clones a request template and
 * fills in its condition by XPath. It then sends the request through SBDXOLinkHelper as a pair of
 * files and either maps the reply into a SmartObjectArray using a response template or reads the
 * raw XML. UpdateLocalCache runs the downloads in a fixed order, records the download time and
 * then calls PostStartUp. Most methods log exceptions and return an empty or partial result
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Windows.Forms;
using Microsoft.Win32;
using Util = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;
using SIRequestStatus = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIRequestStatus;
using FileEx = Tortaza.SmartOffice.Client.SmartOfficeClientLib.FileEx;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;


namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// SOUpdater
    /// </summary>
    internal sealed class SIHelper
    {
        #region Singleton

        /// <summary>
        /// The constructor runs once, through the static field initializer below. The log writer is
        /// created first so that later failures can be logged.
        /// </summary>
        private SIHelper()
        {
            try
            {
                //Initialize Log Writer
                _logwriter = SmartOfficeClientLib.LogWriterFactory.GetLogWriter(GetLogFilePath());

                // The tables must exist before the two Read methods run, because those methods add
                // entries to them; if creating the log writer throws, none of this runs and the
                // tables stay null.
                _HTableResquests = new Hashtable();
                _HTableResponses = new Hashtable();
                _HTableLookUps = new Hashtable();

                //Reading and initializing Request templates
                ReadRequestTemplate();
                //Reading and initializing Response templates
                ReadResponseTemplate();
            }
            catch (Exception ex)
            {
                // The log writer is null here when GetLogWriter itself threw, so that failure is
                // swallowed without being logged.
                if (_logwriter != null)
                    _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// The instance is built eagerly when the type is initialized. Field initializers such as
        /// _SBDXOLinkHelper and _configMap run before the constructor body and outside its try
        /// block.
        /// </summary>
        private static readonly SIHelper _instance = new SIHelper();

        public static SIHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Destructor 
        /// </summary>
        ~SIHelper()
        {
            // Flushes buffered log output when the object is finalized; any exception is
            // discarded, since a finalizer must not let one escape.
            try
            {
                _logwriter.Flush();
            }
            catch (Exception)
            {
            }
        }

        #endregion Singleton

        #region Copy Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIHelper

        #region Properties and fields

        private Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriter _logwriter;
        /// <summary>
        /// Every office, user and URL property below, the session check, config reads and request
        /// sending go through this helper, which is built with the project directory name.
        /// </summary>
        private Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper _SBDXOLinkHelper = new SmartOfficeClientLib.SBDXOLinkHelper(Constants.DIR_PROJECT_NAME);
        /// <summary>
        /// Request templates keyed by the id attribute of each SIRequest element; the values are
        /// XElement instances.
        /// </summary>
        private Hashtable _HTableResquests;
        /// <summary>
        /// Response templates keyed by ResponseTemplate.requestid; the values are ResponseTemplate
        /// instances.
        /// </summary>
        private Hashtable _HTableResponses;
        private Hashtable _HTableLookUps;
        /// <summary>
        /// ValidateResponse sets these two fields from the first error element of a non-empty
        /// response and clears them at the start of each such validation.
        /// </summary>
        private string _LastErrorText = String.Empty;
        private string _LastErrorCode = String.Empty;
        /// <summary>
        /// Caches config XML by node name for GetSOConfigInfo; empty results are not stored, so
        /// they are fetched again on the next call.
        /// </summary>
        private System.Collections.Hashtable _configMap = new System.Collections.Hashtable();

        public Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriter LogWriter
        {
            get { return _logwriter; }
        }

        /// <summary>
        /// These properties are not cached here: each read calls the helper again.
        /// </summary>
        public string SOOfficeId
        {
            get { return _SBDXOLinkHelper.GetOfficeID(); }
        }

        public string SOOfficeIdTxt
        {
            get { return _SBDXOLinkHelper.GetOfficeIDStr(); }
        }

        public string SOOfficeName
        {
            get { return _SBDXOLinkHelper.GetOfficeName(); }
        }

        /// <summary>
        /// DownloadUserRights filters on SOUserId, while DownloadUserRoles and DownloadUserLicense
        /// filter on SOUserIdTxt.
        /// </summary>
        public string SOUserId
        {
            get { return _SBDXOLinkHelper.GetUserID(); }
        }

        public string SOUserIdTxt
        {
            get { return _SBDXOLinkHelper.GetUserIDStr(); }
        }

        public string SOUserName
        {
            get { return _SBDXOLinkHelper.GetUserName(); }
        }

        public string SOURL
        {
            get { return _SBDXOLinkHelper.GetSOURL(); }
        }

        #endregion Properties and fields

        #region Public method

        /// <summary>
        /// Builds the path temp\DIR_ROOT_NAME\DIR_PROJECT_NAME\DIR_LOGFILE_NAME.log and creates the
        /// directory if it is missing. Path.GetTempPath ends with a separator, so plain
        /// concatenation works. Any failure returns an empty string.
        /// </summary>
        private string GetLogFilePath()
        {
            string _logfilepath = string.Empty;
            try
            {
                DirectoryInfo logPath = new DirectoryInfo(Path.GetTempPath() + Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_PROJECT_NAME);
                if (!logPath.Exists)
                    Directory.CreateDirectory(logPath.FullName);

                _logfilepath = logPath.FullName + "\\" + Constants.DIR_LOGFILE_NAME + ".log";
            }
            catch (Exception)
            {
            }
            return _logfilepath;
        }

        /// <summary>
        /// Reads SmartOffice configuration information.
        /// Uses the value already read for the node when there is one, otherwise reads it from SmartOffice.
        /// </summary>
        /// <param name="nodename"></param>
        /// <returns></returns>
        public string GetSOConfigInfo(string nodename)
        {
            // Passes false for usecache; lookup still goes through _configMap in the two-argument
            // overload.
            return GetSOConfigInfo(nodename, false);
        }

        /// <summary>
        /// A null or empty node name returns an empty string at once. Otherwise the stored value is
        /// used if there is a non-empty one; if not, the helper is asked and a non-empty answer is
        /// stored. Example: the first call for NODE_SOCONFIG queries the helper, and later calls
        /// return the stored string.
        /// </summary>
        public string GetSOConfigInfo(string nodename, bool usecache)
        {
            string _outxml = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(nodename)) return _outxml;
                if (_configMap.ContainsKey(nodename)) _outxml = (string)_configMap[nodename];
                if (string.IsNullOrEmpty(_outxml))
                {
                    _outxml = _SBDXOLinkHelper.GetSOConfigInfo(nodename);
                    // Reaching this point with the key present means the stored value was empty.
                    // It is removed because Hashtable.Add throws on a duplicate key.
                    if (_configMap.ContainsKey(nodename)) _configMap.Remove(nodename);
                    if (!string.IsNullOrEmpty(_outxml)) _configMap.Add(nodename, _outxml);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _outxml;
        }

        /// <summary>
        /// Returns SmartOffice version.
        /// First it tries to obtain version from the registry. If it is unable to find the version in the registry, 
        /// it tries to find it in SOCONFIG
        /// </summary>
        /// <returns></returns>
        public string GetSOVersion()
        {
            // Tries Util.GetSOVersion first and falls back to the smartofficeversion text inside
            // the versioninfo config node. Returns an empty string if both give nothing or an
            // exception occurs. GetCacheFolder calls this every time, so the result decides which
            // version folder receives the cache files.
            string _soversion = string.Empty;
            try
            {
                _soversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSOVersion();
                if (string.IsNullOrEmpty(_soversion))
                {
                    string _outxml = GetSOConfigInfo(Constants.NODE_SOCONFIG_VERSIONINFO);
                    if (!string.IsNullOrEmpty(_outxml))
                        _soversion = Util.GetNodeText(_outxml, Constants.NODE_SMARTOFFICEVERSION);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _soversion;
        }

        /// <summary>
        /// Updates local cache. Download following information
        /// a. Configuration - devcpp
        /// b. User Rights
        /// c. User Roles
        /// d. Licenses
        /// e. Lookups
        /// f. Lookup Relationships
        /// g. Catalogs
        /// </summary>
        public void UpdateLocalCache()
        {
            // Does nothing unless the session check passes. Each Download method catches its own
            // exceptions, so a failure in one step is logged and the next step still runs.
            try
            {
                if (!_SBDXOLinkHelper.CheckSession()) return;
                _logwriter.LogMessage("Started updating local cache.");

                DownloadConfig();

                //Download user ACL
                DownloadUserRights();

                //Download user roles
                DownloadUserRoles();

                //Download user licenses
                DownloadUserLicense();

                //Download Lookups
                DownloadLookups();

                //Download Lookup relationships
                DownloadLookupRelation();

                //Download Catalogs
                DownloadCatalogs();

                _logwriter.LogMessage("Finished updating local cache.");

                // The timestamp uses the current culture's short date and long time formats, so
                // the stored text depends on the user's locale. If the version lookup or the
                // registry write throws, PostStartUp is skipped.
                string _regpath = Util.GetDownloadVerPath(GetSOVersion());
                string _lastdownloadtime = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
                Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, _regpath, Constants.RegKey_LastCacheDownloadTime, _lastdownloadtime, RegistryValueKind.String);

                PostStartUp();
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
                return;
            }
        }

        /// <summary>
        /// Do post startup processes
        /// </summary>
        public void PostStartUp()
        {
            // Copies the cache update interval and the temp file expiration from the soconfig node
            // into HKCU under RegPath_SODI\version. Nothing is written when the version or the
            // config XML is empty.
            try
            {
                _logwriter.LogMessage("Starting PostStartUp processes.");
                string _soversion = GetSOVersion();
                if (!string.IsNullOrEmpty(_soversion))
                {
                    string _downloadverkey = Constants.RegPath_SODI + "\\" + _soversion;
                    string _outxml = GetSOConfigInfo(Constants.NODE_SOCONFIG);
                    if (!string.IsNullOrEmpty(_outxml))
                    {
                        string _configval = string.Empty;
                        _configval = Util.GetNodeText(_outxml, Constants.NODE_SODMUPDATECACHEINTERVAL);
                        Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, _downloadverkey, Constants.RegKey_UpdateCacheInterval, _configval, RegistryValueKind.String);

                        _configval = Util.GetNodeText(_outxml, Constants.NODE_TEMPFILEEXPIRATIONINMINUTES);
                        Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, _downloadverkey, Constants.RegKey_TempFileExpirationInMinutes, _configval, RegistryValueKind.String);
                    }
                }
                _logwriter.LogMessage("Completed PostStartUp processes.");
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
                return;
            }
        }
        #endregion Public method

        #region Helpers functions

        /// <summary>
        /// Load Smart Office Information
        /// </summary>
        /// <returns></returns>
        private bool LoadSmartOfficeInfo()
        {
            // Reports only whether the helper currently sees a valid session.
            return _SBDXOLinkHelper.CheckSession();
        }

        /// <summary>
        /// Requests configuration with key "devcpp" and takes the configuration column of the first
        /// record. The result is restructured by ReformatXML, and the ftp_config and sodownloads
        /// sections are removed before saving. If the smartofficeversion node is missing, InnerText
        /// throws, the exception is logged, and neither the registry value nor the config file is
        /// written.
        /// </summary>
        private void DownloadConfig()
        {
            try
            {
                XmlNode _requestxml = GetRequestXML(SIRequestResponseIds.GetConfiguration);
                SetNodeInnerXml(_requestxml, GetConfiguration.xpathKey, "devcpp");
                SmartObjectArray _outArr = ProcessRequest(_requestxml, SIRequestResponseIds.GetConfiguration);
                if (!SmartObjectArray.IsNullOrEmpty(_outArr))
                {
                    string _strcachedxml = _outArr.GetAt(0).GetAttrValue(GetConfiguration.COL_GETCONFIGURATION);
                    // ReformatXML drops this "return" wrapper's own name and turns dotted leaf
                    // names into nesting. For example, a leaf named
                    // devcpp.soconfig.versioninfo.smartofficeversion ends up at
                    // return/devcpp/soconfig/versioninfo/smartofficeversion, the path read below.
                    string _outxmlwithSOVersion = string.Format("<{0}>{1}</{2}>", "return", _strcachedxml, "return");
                    _outxmlwithSOVersion = ReformatXML(_outxmlwithSOVersion);
                    XmlDocument _xmldoc = new XmlDocument();
                    _xmldoc.LoadXml(_outxmlwithSOVersion);
                    XmlNode _nodetomarkup = _xmldoc.SelectSingleNode("return/devcpp/ftp_config");
                    if (_nodetomarkup != null) _nodetomarkup.ParentNode.RemoveChild(_nodetomarkup);
                    _nodetomarkup = _xmldoc.SelectSingleNode("return/devcpp/sodownloads");
                    if (_nodetomarkup != null) _nodetomarkup.ParentNode.RemoveChild(_nodetomarkup);

                    string soversion = _xmldoc.SelectSingleNode("return/devcpp/soconfig/versioninfo/smartofficeversion").InnerText;
                    Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_SOVersionSBDXO, soversion, RegistryValueKind.String);

                    string _configfile = Path.Combine(GetCacheFolder(), Constants.FILE_NAME_CONFIG);
                    _xmldoc.Save(_configfile);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }


        /// <summary>
        /// Download User Rights
        /// </summary>
        private void DownloadUserRights()
        {
            // Writes one ModuleACL element per returned record. The file is written even when
            // there are no records, with an empty rights tag, so rights from an earlier download
            // are replaced. Field values are inserted as they are, without escaping.
            try
            {
                String _cachedxml = string.Empty;
                String _whereexpr = GetSIExpr(UserRightsCheck.COL_APPUSERID, SOUserId, "eq");

                XmlNode _requestxml = GetRequestXML(SIRequestResponseIds.UserRightsCheck);
                SetNodeInnerXml(_requestxml, UserRightsCheck.xpathSearchCondition, _whereexpr);
                SmartObjectArray _outArr = ProcessRequest(_requestxml, SIRequestResponseIds.UserRightsCheck);

                String _outxmlpattern;
                if (!SmartObjectArray.IsNullOrEmpty(_outArr))
                {
                    for (int i = 0; i < _outArr.Count; i++)
                    {
                        SmartObject _obj = _outArr.GetAt(i);
                        String _moduleid = _obj.GetAttrValue(UserRightsCheck.COL_MODULEID);
                        String _canadd = _obj.GetAttrValue(UserRightsCheck.COL_CANADD);
                        String _candelete = _obj.GetAttrValue(UserRightsCheck.COL_CANDELETE);
                        String _canupdate = _obj.GetAttrValue(UserRightsCheck.COL_CANUPDATE);
                        String _canrunreport = _obj.GetAttrValue(UserRightsCheck.COL_CANRUNREPORT);

                        String _valuerow = String.Format("<ModuleACL><ModuleID>{0}</ModuleID><CanAdd>{1}</CanAdd><CanDelete>{2}</CanDelete><CanUpdate>{3}</CanUpdate><CanRunReport>{4}</CanRunReport></ModuleACL>", _moduleid, _canadd, _candelete, _canupdate, _canrunreport);
                        _cachedxml += _valuerow;
                    }
                }

                string _targetfolder = GetCacheFolder();
                string _xmlsavefile = Path.Combine(_targetfolder, Constants.FILE_NAME_USERRIGHTS);
                _outxmlpattern = String.Format("<return><{0}>{1}</{2}></return>", Constants.TAG_USER_RIGHTS, String.IsNullOrEmpty(_cachedxml) ? string.Empty : _cachedxml, Constants.TAG_USER_RIGHTS);
                File.WriteAllText(_xmlsavefile, _outxmlpattern);
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }
        

        /// <summary>
        /// Download User Roles
        /// </summary>
        private void DownloadUserRoles()
        {
            // Joins the role ids with commas, for example "3,7,9", and trims the trailing comma.
            // Like the rights file, this file is always written, holding an empty tag when the
            // user has no roles.
            try
            {
                String _cachedxml = string.Empty;
                String _whereexpr = GetSIExpr(UserRoleCheck.COL_USERID, SOUserIdTxt, "eq");

                XmlNode _requestxml = GetRequestXML(SIRequestResponseIds.UserRoleCheck);
                SetNodeInnerXml(_requestxml, UserRoleCheck.xpathSearchCondition, _whereexpr);
                SmartObjectArray _outArr = ProcessRequest(_requestxml, SIRequestResponseIds.UserRoleCheck);

                if (!SmartObjectArray.IsNullOrEmpty(_outArr))
                {
                    for (int i = 0; i < _outArr.Count; i++)
                    {
                        SmartObject _obj = _outArr.GetAt(i);
                        String _roleid = _obj.GetAttrValue(UserRoleCheck.COL_ROLEID);
                        _cachedxml += _roleid + ",";
                    }
                    _cachedxml = _cachedxml.TrimEnd(new char[] { ',' });
                }

                string _targetfolder = GetCacheFolder();
                string _xmlsavefile = Path.Combine(_targetfolder, Constants.FILE_NAME_USERROLES);
                String _outxmlpattern = String.Format("<return><{0}>{1}</{2}></return>", Constants.TAG_USER_ROLES, String.IsNullOrEmpty(_cachedxml) ? string.Empty : _cachedxml, Constants.TAG_USER_ROLES);
                File.WriteAllText(_xmlsavefile, _outxmlpattern);
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Download Licenses
        /// </summary>
        private void DownloadUserLicense()
        {
            // Keeps the part of each record Id after its last '.'. For example, "a.b.42" gives
            // "42"; an Id with no '.' gives LastIndexOf -1 and so keeps the whole Id. The file is
            // written only when at least one id was collected, so with no licenses the earlier
            // file stays in place.
            string _cachedxml = string.Empty;
            try
            {
                String _whereexpr = GetSIExpr(Licenses.COL_USERID, SOUserIdTxt, "eq");

                XmlNode _requestxml = GetRequestXML(SIRequestResponseIds.LicenseSearch);
                SetNodeInnerXml(_requestxml, Licenses.xpathSearchCondition, _whereexpr);
                SmartObjectArray _outArr = ProcessRequest(_requestxml, SIRequestResponseIds.LicenseSearch);

                if (!SmartObjectArray.IsNullOrEmpty(_outArr))
                {
                    for (int i = 0; i < _outArr.Count; i++)
                    {
                        SmartObject _obj = _outArr.GetAt(i);
                        string _moduelid = _obj.Id;
                        int _pos = _moduelid.LastIndexOf(".");
                        _moduelid = _moduelid.Substring(_pos + 1);
                        _cachedxml += _moduelid + ",";
                    }
                    _cachedxml = _cachedxml.TrimEnd(new char[] { ',' });
                    if (!string.IsNullOrEmpty(_cachedxml))
                    {
                        string _xmlsavefile = Path.Combine(GetCacheFolder(), Constants.FILE_NAME_LICENSES);
                        String _outxmlpattern = String.Format("<return><{0}>{1}</{2}></return>", Constants.TAG_USER_LICENSES, _cachedxml, Constants.TAG_USER_LICENSES);
                        File.WriteAllText(_xmlsavefile, _outxmlpattern);
                    }
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Download Lookups
        /// </summary>
        private void DownloadLookups()
        {
            // Reads the comma-separated list from the cached-lookups node of soconfig and asks for
            // every lookup in one request. Split does not trim, so "A, B" sends an id " B", and
            // "A,,B" sends an empty id. With an empty list no request is sent and the old file is
            // kept.
            try
            {
                //Fetch a list of LookUps that need to aggregated from web

                ArrayList _aggregatedlookups = new ArrayList();
                string _strcachedaggregates = Util.GetNodeText(GetSOConfigInfo(Constants.NODE_SOCONFIG), Constants.NODE_CACHED_LOOKUPS);
                if (!string.IsNullOrEmpty(_strcachedaggregates))
                {
                    string[] arr = _strcachedaggregates.Split(new[] { ',' });
                    _aggregatedlookups.AddRange(arr);
                }

                if (_aggregatedlookups.Count > 0)
                {
                    StringBuilder _strb = new StringBuilder();
                    foreach (String _strlook in _aggregatedlookups)
                    {
                        _strb.AppendLine(String.Format("<lookup id=\"{0}\"></lookup>", _strlook));
                    }

                    //Download Lookups
                    XmlNode _requestnode = GetRequestXML(SIRequestResponseIds.LookupSearch);
                    SetNodeInnerXml(_requestnode, LookupSearch.xpathLookupIds, _strb.ToString());
                    // The raw response string is used here rather than a SmartObjectArray, because
                    // the whole response/get subtree is copied into the cache file.
                    String _responsexml = ProcessRequest(_requestnode);
                    if (ValidateResponse(_responsexml))
                    {
                        XmlDocument _xmldoc = new XmlDocument();
                        _xmldoc.LoadXml(_responsexml);
                        XmlNode _nodetobeet = _xmldoc.SelectSingleNode("response/get");
                        // response/get must exist, or InnerXml throws on null; the exception is
                        // logged and nothing is saved.
                        string _localxml = string.Format("<return><lookups>{0}</lookups></return>", _nodetobeet.InnerXml);
                        _xmldoc.RemoveAll();
                        _xmldoc.LoadXml(_localxml);

                        string _localsavefilename = Path.Combine(GetCacheFolder(), Constants.FILE_NAME_LOOKUPS);
                        _xmldoc.Save(_localsavefilename);
                    }
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Download Lookup Relationships
        /// </summary>
        private void DownloadLookupRelation()
        {
            // Uses the same cached-lookups list as DownloadLookups and builds one
            // GetLookupRelation element per id with parentLookupValue -1. The request is sent even
            // when the list is empty.
            try
            {
                //Fetch a list of LookUps that need to aggregated from web
                ArrayList _aggregatedlookups = new ArrayList();
                string _strcachedaggregates = Util.GetNodeText(GetSOConfigInfo(Constants.NODE_SOCONFIG), Constants.NODE_CACHED_LOOKUPS);
                if (!string.IsNullOrEmpty(_strcachedaggregates))
                {
                    string[] arr = _strcachedaggregates.Split(new[] { ',' });
                    _aggregatedlookups.AddRange(arr);
                }

                XmlDocument _xmlresponse = new XmlDocument();
                StringBuilder _strbresponse = new StringBuilder();
                StringBuilder _strb = new StringBuilder();
                string _strlookupstmpl = "<GetLookupRelation><childLookupId>{0}</childLookupId><parentLookupValue>-1</parentLookupValue></GetLookupRelation>";
                foreach (String _strlook in _aggregatedlookups)
                {
                    _strb.AppendLine(String.Format(_strlookupstmpl, _strlook));
                }

                //Download Lookup Relationships
                XmlNode _requestnode = GetRequestXML(SIRequestResponseIds.LookupRelationSearch);
                SetNodeInnerXml(_requestnode, LookupRelationSearch.xpathMethod, _strb.ToString());
                String _responsexml = ProcessRequest(_requestnode);
                if (ValidateResponse(_responsexml))
                {
                    _xmlresponse.RemoveAll();
                    _xmlresponse.LoadXml(_responsexml);
                    // Only the text content of each GetLookupRelation result is appended. The
                    // combined text must form well-formed XML inside <relations>, otherwise the
                    // LoadXml below throws and the file is not written.
                    foreach (XmlNode _tmpnode in _xmlresponse.SelectNodes("response/method/GetLookupRelation"))
                    {
                        _strbresponse.Append(_tmpnode.InnerText);
                    }
                    string _localxml = string.Format("<return><relations>{0}</relations></return>", _strbresponse.ToString());
                    _xmlresponse.RemoveAll();
                    _xmlresponse.LoadXml(_localxml);

                    string _localsavefilename = Path.Combine(GetCacheFolder(), Constants.FILE_NAME_LOOKUPRELATIONS);
                    _xmlresponse.Save(_localsavefilename);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Download Catalogs
        /// </summary>
        private void DownloadCatalogs()
        {
            // Each name in the cached-catalogs list becomes an empty element named after it. For
            // example, "X,Y" gives <X/> and <Y/>. A name that is not a valid XML element name
            // makes SetNodeInnerXml fail, and it logs the error.
            try
            {
                string _catalogfilepath = Path.Combine(GetCacheFolder(), Constants.FILE_NAME_CATALOGS);

                //Fetch a list of necessary catalogs
                ArrayList _cachedcatalogs = new ArrayList();
                string _strcachedaggregates = Util.GetNodeText(GetSOConfigInfo(Constants.NODE_SOCONFIG), Constants.NODE_CACHED_CATALOGS);
                if (!string.IsNullOrEmpty(_strcachedaggregates))
                {
                    string[] arr = _strcachedaggregates.Split(new[] { ',' });
                    _cachedcatalogs.AddRange(arr);
                }

                if (_cachedcatalogs.Count > 0)
                {
                    StringBuilder _strb = new StringBuilder();
                    foreach (String _catname in _cachedcatalogs)
                    {
                        _strb.AppendLine(String.Format("<{0}/>", _catname));
                    }

                    //Download Catalogs
                    XmlNode _requestnode = GetRequestXML(SIRequestResponseIds.CatalogSearch);
                    SetNodeInnerXml(_requestnode, CatalogSearch.xpathObjects, _strb.ToString());
                    String _responsexml = ProcessRequest(_requestnode);
                    if (ValidateResponse(_responsexml))
                    {
                        XmlDocument _xmldoc = new XmlDocument();
                        _xmldoc.LoadXml(_responsexml);
                        // Copies the children of response/catalog under <return><catalogs>; if
                        // that node is absent, the exception is logged and nothing is saved.
                        XmlNode _nodetobeet = _xmldoc.SelectSingleNode("response/catalog");
                        string _localxml = string.Format("<return><catalogs>{0}</catalogs></return>", _nodetobeet.InnerXml);
                        _xmldoc.RemoveAll();
                        _xmldoc.LoadXml(_localxml);
                        _xmldoc.Save(_catalogfilepath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        #endregion Helpers functions

        #region Core Functionalities

        /// <summary>
        /// Read Request templates
        /// </summary>
        private void ReadRequestTemplate()
        {
            // Parses the embedded SIRequests resource and stores each SIRequest element by its id
            // attribute. A duplicate id makes Hashtable.Add throw, and so does a missing attribute
            // with a NullReferenceException. Either way the loop stops, so the templates after it
            // are not loaded.
            try
            {
                IEnumerable<XElement> srequests = XDocument.Parse(Tortaza.SmartOffice.Client.SOUpdater.Resources.SIRequests).Descendants("SIRequest");
                foreach (XElement _resultelement in srequests)
                {
                    string _strid = _resultelement.Attribute("id").Value;
                    _HTableResquests.Add(_strid, _resultelement);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Reads response templates
        /// </summary>
        private void ReadResponseTemplate()
        {
            // Wraps each SIResponse element in a ResponseTemplate and stores it by requestid. As
            // with requests, a duplicate id stops the load at that point.
            try
            {

                IEnumerable<XElement> _templates = XDocument.Parse(Tortaza.SmartOffice.Client.SOUpdater.Resources.SIResponsetemplates).Descendants("SIResponse");
                foreach (XElement _temp in _templates)
                {
                    ResponseTemplate _res = new ResponseTemplate(_temp);
                    _HTableResponses.Add(_res.requestid, _res);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Returns a clone of the requested XML.
        /// </summary>
        /// <param name="RequestId"></param>
        /// <returns></returns>
        public XmlNode GetRequestXML(string RequestId)
        {
            // Each call parses the template again, so every caller gets its own node to fill in
            // with SetNodeInnerXml. Item(0) of the returned document is the request element
            // itself.
            XmlNode _result = null;
            try
            {
                _result = GetRequestNode(RequestId).ChildNodes.Item(0);
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _result.Clone();
        }

        /// <summary>
        /// Returns a new XmlDocument holding the template's "request" child, or null for an unknown
        /// id.
        /// </summary>
        private XmlNode GetRequestNode(String RequestId)
        {
            if (_HTableResquests.ContainsKey(RequestId))
            {
                XElement _requestelement = (XElement)_HTableResquests[RequestId];
                return GetXmlNode(_requestelement.Element("request"));
            }
            return null;
        }

        /// <summary>
        /// Converts between the LINQ to XML and DOM APIs by serializing the element and parsing it
        /// into a new XmlDocument.
        /// </summary>
        private XmlNode GetXmlNode(XElement element)
        {
            XmlDocument _xmldoc = new XmlDocument();
            _xmldoc.LoadXml(element.ToString());
            return _xmldoc;
        }

        /// <summary>
        /// Returns null for an unknown id; ParseResponse then fails on it and returns an empty
        /// array.
        /// </summary>
        private ResponseTemplate GetResponseTemplate(string templateId)
        {
            if (_HTableResponses.ContainsKey(templateId))
                return (ResponseTemplate)_HTableResponses[templateId];
            return null;
        }

        public void SetNodeInnerXml(XmlNode oXMLNode, String XPath, String Value)
        {
            SetNodeInnerXml(oXMLNode, XPath, Value, false);
        }

        /// <summary>
        /// Selects with XPath relative to the given node and changes only the first match; with no
        /// match the node stays unchanged. The value is parsed as markup, so it must be a
        /// well-formed fragment. With append, the existing InnerXml and the value are joined and
        /// parsed again. Parse errors are logged and leave the node as it was.
        /// </summary>
        public void SetNodeInnerXml(XmlNode oXMLNode, String XPath, String Value, bool append)
        {
            try
            {
                XmlNodeList _nodelist = oXMLNode.SelectNodes(XPath);
                if (_nodelist != null && _nodelist.Count > 0)
                {
                    XmlNode _targetnode = _nodelist.Item(0);
                    if (append)
                    {
                        _targetnode.InnerXml = _targetnode.InnerXml + Value;
                    }
                    else
                    {
                        _targetnode.InnerXml = Value;
                    }
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// This function will perform all the steps required to get data from the Web It will send request, get response and parse the response and generate a SmartObjectArray
        /// </summary>
        /// <param name="RequestResponseId"></param>
        /// <returns></returns>
        public SmartObjectArray ProcessRequest(String RequestResponseId)
        {
            // Sends the unmodified template for the id and parses the reply with the response
            // template of the same id.
            return ProcessRequest(GetRequestXML(RequestResponseId), RequestResponseId);
        }

        /// <summary>
        /// This function will perform all the steps required to get data from the Web It will send request, get response and parse the response and generate a SmartObjectArray
        /// </summary>
        /// <param name="requestnode"></param>
        /// <param name="RequestResponseId"></param>
        /// <returns></returns>
        public SmartObjectArray ProcessRequest(XmlNode requestnode, String RequestResponseId)
        {
            // Returns null, not an empty array, when the id is empty or an exception occurs.
            // Callers test the result with SmartObjectArray.IsNullOrEmpty, which covers both
            // cases.
            SmartObjectArray _soarray = null;
            try
            {
                String _strresultxml = ProcessRequest(requestnode);
                if (!string.IsNullOrEmpty(RequestResponseId))
                {
                    _soarray = ParseResponse(_strresultxml, RequestResponseId);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _soarray;
        }

        /// <summary>
        /// Util writes the request XML to a file and supplies a response file path; both the
        /// request and the response are logged. If SendFile fails, the result stays empty. The
        /// ValidateResponse result is ignored here, but the call updates _LastErrorCode and
        /// _LastErrorText, and a reply that holds an error element is still returned.
        /// </summary>
        public String ProcessRequest(XmlNode requestnode)
        {
            string _strresultxml = string.Empty;
            try
            {
                string _strrequestpath = new Util().GetRequestFile(requestnode.OuterXml);
                string _strrespponsepath = new Util().GetResponseFile();

                LogWriter.LogMessage(requestnode.OuterXml, true);

                if (SendFile(_strrequestpath, _strrespponsepath))
                {
                    FileEx _objFile = new FileEx();
                    _objFile.Read(_strrespponsepath, ref _strresultxml);
                }

                LogWriter.LogMessage(_strresultxml, true);
                ValidateResponse(_strresultxml);
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _strresultxml;
        }

        /// <summary>
        /// This function is responsible for transforming response XML according to specified template.
        /// </summary>
        /// <param name="ResponseXml"></param>
        /// <param name="RequestResponseId"></param>
        /// <returns></returns>
        public SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
        {
            // An empty response gives an empty array. The container is found by the absolute XPath
            // "/" + rootpath[/containerpath]. Each direct child named recordnode becomes one
            // SmartObject, with its Id taken from idpath. Because the array is created first, an
            // exception part way through returns the records added before it.
            SmartObjectArray _outArr = null;
            try
            {
                _outArr = new SmartObjectArray();
                if (string.IsNullOrEmpty(ResponseXml))
                {
                    return _outArr;
                }
                //Get response template
                ResponseTemplate _template = GetResponseTemplate(RequestResponseId);

                XDocument _xdocresult = XDocument.Parse(ResponseXml);

                XElement _containernode = _xdocresult.Root.XPathSelectElement("/" + GetContainerXPath(_template.rootpath, _template.containerpath));
                if (_containernode == null)
                {
                    return _outArr;
                }

                // The container is parsed again as its own document, so its first descendant is
                // the container element itself, and record nodes are its direct children.
                XDocument _xdoccontainer = XDocument.Parse(_containernode.ToString());

                var _rootelement = _xdoccontainer.Descendants().FirstOrDefault();
                var _recordnodes = _rootelement.Elements(_template.recordnode);
                if (_recordnodes == null)
                {
                    return _outArr;
                }
                int nodecount = _recordnodes.Count();

                //Retrive each matching element and generate SmartObject
                foreach (XElement _recordnode in _recordnodes)
                {
                    SmartObject _so = new SmartObject();

                    //Get Id
                    XPathNavigator _navi = _recordnode.CreateNavigator();
                    XPathNodeIterator _nodeiter = _navi.Select(_template.idpath);
                    // Only the first node matching idpath is used; with no match the Id stays at
                    // its default.
                    _nodeiter.MoveNext();
                    if (_nodeiter.Count > 0)
                        _so.Id = _nodeiter.Current.Value;

                    //traverse columns now and transform them to  as expected by SmartInsurance
                    int _colimnCount = _template.ColumnCount;
                    for (int i = 0; i < _colimnCount; i++)
                    {

                        //retrive column = inner text or direct attribbute or via SubNode or via SubNode's attribute
                        ResponseColumn _col = _template[i];
                        string _strcolval = String.Empty;
                        string _strsicolumn = _col.sicolumn;
                        //Check if it is a direct attribute
                        if (string.IsNullOrEmpty(_col.xpath))
                        {
                            _strcolval = _recordnode.Value;
                        }
                        else if (_col.xpath != ResponseColumn.__NULL)
                        {
                            XElement _colelement = _recordnode.XPathSelectElement(_col.xpath);
                            _strcolval = _colelement == null ? string.Empty : _colelement.Value;
                        }
                        _so.SetAttrValue(_strsicolumn, _strcolval);
                    }
                    _outArr.Add(_so);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _outArr;
        }

        /// <summary>
        /// Validate and see if response is valid
        /// </summary>
        /// <param name="xmlresponse"></param>
        /// <returns></returns>
        private bool ValidateResponse(string xmlresponse)
        {
            // An empty response returns false and leaves the previous error fields as they were.
            // Otherwise the first element named Constants.error anywhere in the document supplies
            // the code attribute and the text, and the result is false. If that element lacks the
            // attribute, the exception is logged and false is still returned.
            bool _blnresult = true;
            try
            {
                if (string.IsNullOrEmpty(xmlresponse))
                {
                    return false;
                }

                //Reset error code and error text
                _LastErrorCode = String.Empty;
                _LastErrorText = String.Empty;

                //Get error node of SI
                IEnumerable<XElement> _errors = (XDocument.Parse(xmlresponse)).Descendants(Constants.error);
                if (_errors.Count() > 0)
                {
                    _blnresult = false;
                    //Collect error code and error text when SI has encountered error
                    XElement _error = _errors.ElementAt(0);
                    _LastErrorCode = _error.Attribute(Constants.code).Value;
                    _LastErrorText = _error.Value;
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _blnresult;
        }

        /// <summary>
        /// Example: rootpath "r" and containerpath "c" give "r/c"; with an empty containerpath the
        /// result is "r".
        /// </summary>
        private string GetContainerXPath(string rootpath, string containerpath)
        {
            return !string.IsNullOrEmpty(containerpath) ? rootpath + "/" + containerpath : rootpath;
        }

        /// <summary>
        /// Returns true only when the helper reports status OK; an exception is logged and gives
        /// false.
        /// </summary>
        public bool SendFile(string reqFile, string resFile)
        {
            bool _result = true;
            try
            {
                _result = (_SBDXOLinkHelper.SendFile(reqFile, resFile).Status == Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIRequestStatus.eStatus.OK);
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
                _result = false;
            }
            return _result;
        }

        /// <summary>
        /// Need to make the string as XML friendly.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string ReformatXML(string input)
        {
            // Wraps the input in <root> and rebuilds each top-level node under a new <return>
            // document. Empty input or any failure returns an empty string, and the next LoadXml
            // in DownloadConfig then throws and is caught there.
            string _result = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(input)) return _result;
                input = string.Format("<root>{0}</root>", input);

                XmlDocument _outdoc = new XmlDocument();
                _outdoc.LoadXml("<return></return>");

                XmlDocument _indoc = new XmlDocument();
                _indoc.LoadXml(input);

                foreach (XmlNode _tmpnode in _indoc.FirstChild.ChildNodes)
                {
                    FormatNode(_outdoc.FirstChild, _tmpnode, _tmpnode.InnerText);
                }

                _result = _outdoc.OuterXml;
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _result;
        }

        /// <summary>
        /// A node whose first child is an element is treated as a container. Its children are added
        /// directly to the same output node, so its own name is dropped. Any other node is a leaf
        /// and is written with its whole InnerText. Example:
        /// &lt;x&gt;&lt;a.b&gt;1&lt;/a.b&gt;&lt;/x&gt; becomes
        /// &lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;/a&gt; under the output node, with no x element.
        /// </summary>
        private void FormatNode(XmlNode outnode, XmlNode innode, String nodevalue)
        {
            try
            {
                if (innode.HasChildNodes && innode.FirstChild.NodeType == XmlNodeType.Element)
                {
                    foreach (XmlNode _tmpnode in innode)
                    {
                        FormatNode(outnode, _tmpnode, _tmpnode.InnerText);
                    }
                }
                else
                {
                    FormatNode(outnode, innode.Name, nodevalue);
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Splits the name at the first '.'. With no '.', a new element is always appended, even
        /// when one with the same name exists. Otherwise the first segment is reused if a child of
        /// that name exists, or created if not, and the rest of the name is handled one level down.
        /// So "a.b" and "a.c" end up under a single &lt;a&gt;.
        /// </summary>
        private void FormatNode(XmlNode node, string nodename, string nodevalue)
        {
            try
            {
                int _poscommapos = nodename.IndexOf(".");
                if (_poscommapos < 0)
                {
                    XmlNode _localnode = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodename, "");
                    _localnode.InnerText = nodevalue;
                    node.AppendChild(_localnode);
                }
                else
                {
                    string _currentnodename = nodename.Substring(0, _poscommapos);
                    string _remainingsegment = nodename.Substring(_poscommapos + 1);
                    XmlNode _childnode = node.SelectSingleNode(_currentnodename);
                    if (_childnode != null)
                    {
                        FormatNode(_childnode, _remainingsegment, nodevalue);
                    }
                    else
                    {
                        XmlNode _localchildnode = node.OwnerDocument.CreateNode(XmlNodeType.Element, _currentnodename, "");
                        node.AppendChild(_localchildnode);
                        FormatNode(_localchildnode, _remainingsegment, nodevalue);
                    }
                }
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
        }

        /// <summary>
        /// Builds AppData\DIR_ROOT_NAME\DIR_SBDXO_CACHEFOLDER_NAME\version and creates it if
        /// missing; the version is read on every call. With an empty version the path ends in a
        /// separator and the cache-folder directory itself is used. Returns an empty string on
        /// failure.
        /// </summary>
        public string GetCacheFolder()
        {
            string _foldertopurge = string.Empty;
            try
            {
                string _soversion = GetSOVersion();
                string _targetfolder = string.Format("{0}\\{1}\\{2}\\{3}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Constants.DIR_ROOT_NAME, Constants.DIR_SBDXO_CACHEFOLDER_NAME, _soversion);

                if (!System.IO.Directory.Exists(_targetfolder)) System.IO.Directory.CreateDirectory(_targetfolder);
                _foldertopurge = _targetfolder;
            }
            catch (Exception ex)
            {
                _logwriter.LogException(ex);
            }
            return _foldertopurge;
        }

        #endregion Core Functionalities

        #region Request utility functions

        /// <summary>
        /// Example: GetSIExpr("p", "5", "eq") gives &lt;expr prop="p"
        /// op="eq"&gt;&lt;v&gt;5&lt;/v&gt;&lt;/expr&gt;. Only the exact, case-sensitive op "isnull"
        /// leaves out the value element. The value is inserted without escaping, and with no try
        /// block a null Op throws to the caller.
        /// </summary>
        public string GetSIExpr(string Prop, string value, string Op)
        {
            string _strresult = string.Empty;
            if (Op.Equals("isnull"))
            {
                _strresult = String.Format("<expr prop=\"{0}\" op=\"{1}\"></expr>", Prop, Op);
            }
            else
            {
                _strresult = String.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);
            }
            return _strresult;
        }

        /// <summary>
        /// These fixed connector elements go between GetSIExpr fragments to combine several
        /// conditions in one search condition.
        /// </summary>
        public string GetSIAnd()
        {
            return "<and/>";
        }

        public string GetSIOr()
        {
            return "<or/>";
        }

        #endregion Request utility functions
        #endregion Copy Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIHelper
    }

}
