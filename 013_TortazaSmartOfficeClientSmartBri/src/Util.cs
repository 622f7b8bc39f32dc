/*
 * Static helpers for the client: logging through one shared LogWriter built when the class is
 * first used, a profile XML file kept under the roaming AppData folder (locate, validate, create
 * with defaults, delete), mapping a location and server type to a server ID, the Windows-startup
 * shortcut and the Office-startup registry flag, launching sibling executables, and checking a web
 * page for a newer installed version. Most methods catch their own exceptions, log them through
 * LogException and return a neutral result such as an empty string, false or NONE, so callers must
 * treat those values as "unknown or failed" rather than as real answers.
 */
using System;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Xml.Linq;
using mshtml;
using Microsoft.Win32;
using System.Reflection;
using System.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    class Util
    {
        #region Private Members

        /// <summary>
        /// Initialized from GetLogFilePath while this field is still null, so that method must not
        /// log unguarded; if the path step fails, the writer is built from whatever partial path
        /// GetLogFilePath returns.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());

        /// <summary>
        /// These three fields are written only by IsProfileValid as it parses, and each is assigned
        /// before its Enum.IsDefined check, so after a failed validation they may still hold an
        /// undefined numeric value.
        /// </summary>
        private static Constants.eOfficeKnown ofcinfo;
        private static Constants.eLocation Location;
        private static Constants.eDXOServerType ServerType;

        #endregion

        #region Write to Log

        public static void LogException(Exception ex)
        {
            // Write to log
            m_logwriter.LogException(ex);
        }

        /// <summary>
        /// Adds a line break so consecutive text entries do not run together in the log.
        /// </summary>
        public static void LogException(string logtext)
        {
            // Write to log
            m_logwriter.LogException(logtext + Environment.NewLine);
        }

        public static void LogMessage(string logtext)
        {
            // Write to log
            m_logwriter.LogMessage(logtext + Environment.NewLine, false);
        }

        /// <summary>
        /// The reformatxml flag is passed unchanged to the writer; the one-argument overload above
        /// always passes false.
        /// </summary>
        public static void LogMessage(string logtext, bool reformatxml)
        {
            // Write to log
            m_logwriter.LogMessage(logtext + Environment.NewLine, reformatxml);
        }

        #endregion

        #region Flush

        /// <summary>
        /// Pushes buffered log output through to the writer; no other method here calls it.
        /// </summary>
        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        #endregion

        #region Profile

        /// <summary>
        /// Creating the directory here means every caller, including IsProfileExist and
        /// CreateDefaultProfile, can rely on the folder existing; on any failure the empty string
        /// is returned and callers must check for it.
        /// </summary>
        public static string GetProfilePath()
        {
            string ProfilePath = string.Empty;

            try
            {
                // Create profile directory
                string ProfileDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_ROOT_NAME);
                if (!Directory.Exists(ProfileDirPath))
                {
                    Directory.CreateDirectory(ProfileDirPath);
                }

                // Get profile file path
                ProfilePath = Path.Combine(ProfileDirPath, Constants.PROFILE);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return ProfilePath;
        }

        /// <summary>
        /// True only when the file exists and IsProfileValid accepts it; a missing file, an invalid
        /// profile or any exception all give false.
        /// </summary>
        public static bool IsProfileExist()
        {
            bool isprofileexist = false;
            string ProfilePath = string.Empty;

            try
            {    
                // Get profile path
                ProfilePath = GetProfilePath();

                // Check if file exist
                if (File.Exists(ProfilePath))
                {
                    if (IsProfileValid(ProfilePath))
                        isprofileexist = true;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            return isprofileexist;
        }

        /// <summary>
        /// Reads the OfficeKnown, Location and DxoServerType elements and rejects numbers outside
        /// their enums. A missing element makes First() throw and a non-numeric value makes
        /// Convert.ToInt32 throw; both land in the catch and give false. An element that is present
        /// but empty skips its check and still counts as valid.
        /// </summary>
        private static bool IsProfileValid(string ProfilePath)
        {
            bool bvalid = false;

            try
            {
                // Load Profile into XDocument for LInQ to XML querying
                XDocument docprofile = XDocument.Load(ProfilePath);

                // Get node values
                string officeknown = docprofile.Descendants("OfficeKnown").First().Value;
                string location = docprofile.Descendants("Location").First().Value;
                string dxoservertype = docprofile.Descendants("DxoServerType").First().Value;

                if (!string.IsNullOrEmpty(officeknown))
                {
                    ofcinfo = (Constants.eOfficeKnown)Convert.ToInt32(officeknown);

                    // Example: a stored "99" with no matching eOfficeKnown member casts without
                    // error, then fails here and the method returns false.
                    if (!Enum.IsDefined(typeof(Constants.eOfficeKnown), Convert.ToInt32(officeknown)))
                        return false;
                }

                if (!string.IsNullOrEmpty(location))
                {
                    Location = (Constants.eLocation)Convert.ToInt32(location);

                    if (!Enum.IsDefined(typeof(Constants.eLocation), Convert.ToInt32(location)))
                        return false;
                }

                if (!string.IsNullOrEmpty(dxoservertype))
                {
                    ServerType = (Constants.eDXOServerType)Convert.ToInt32(dxoservertype);

                    if (!Enum.IsDefined(typeof(Constants.eDXOServerType), Convert.ToInt32(dxoservertype)))
                        return false;
                }  
   
                bvalid = true;
            }
            catch (Exception ex)
            {
                LogMessage("Profile Corrupted.");
                LogException(ex);
            }

            return bvalid;
        }

        /// <summary>
        /// Fills the embedded profile template with defaults and writes it to the profile path,
        /// overwriting any existing file.
        /// </summary>
        public static void CreateDefaultProfile()
        {
            try
            {
                string lang = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetLanguageLocale().ToLower();
                int location = (int)Constants.eLocation.USA;

                // Exact string matches only: "en-ca" or "fr-ca" give CANADA, "ja" gives JAPAN,
                // "pt-br" gives BRAZIL; anything else, including "ja-jp" or "pt-pt", stays USA.
                if (lang.Equals("en-ca") || lang.Equals("fr-ca"))
                    location = (int)Constants.eLocation.CANADA;
                else if (lang.Equals("ja"))
                    location = (int)Constants.eLocation.JAPAN;
                else if (lang.Equals("pt-br"))
                    location = (int)Constants.eLocation.BRAZIL;

                string CorpID = string.Empty;

                // Read default corporation from registry.
                object value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ClickOnceNode, Constants.RegKey_DefaultSOCorpKey);
                // The cast assumes a string registry value; another kind throws
                // InvalidCastException, which the catch logs, and no profile is written.
                if (value != null)
                    CorpID = (string)value;

                // Load Profile into XDocument for LInQ to XML querying
                XDocument docprofile = XDocument.Parse(Resources.Profile);

                // Update node values
                docprofile.Descendants(Constants.NODE_OFFICEKNOWN).First().Value = Convert.ToInt32(Constants.eOfficeKnown.YES).ToString();
                // Each First() throws if the template lacks that element, aborting the save.
                docprofile.Descendants(Constants.NODE_LOCATION).First().Value = location.ToString();
                docprofile.Descendants(Constants.NODE_DXOSERVERTYPE).First().Value = Convert.ToInt32(Constants.eDXOServerType.PROD).ToString();
                docprofile.Descendants(Constants.NODE_CORPID).First().Value = CorpID;  

                // Save profile
                string ProfilePath = GetProfilePath();
                // An empty path means GetProfilePath failed; the save is skipped, but the message
                // below is still logged.
                if (!string.IsNullOrEmpty(ProfilePath))
                {
                    docprofile.Save(ProfilePath);
                }

                LogMessage("Default Profile Created.");
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        #endregion

        #region Log

        /// <summary>
        /// Builds the log file path in the temp folder. This runs from the m_logwriter initializer,
        /// so its catch logs only once the writer has been assigned.
        /// </summary>
        public static string GetLogFilePath()
        {
            string logpath = string.Empty;

            try
            {
                // Create log directory
                logpath = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_LOG_NAME);
                if (!Directory.Exists(logpath))
                {
                    Directory.CreateDirectory(logpath);
                }

                // Get log file path
                logpath = Path.Combine(logpath, Constants.LOGFILE_NAME);
            }
            catch (Exception ex)
            {
                // This method runs from the static m_logwriter initializer, when the field is
                // still null. If directory creation fails after the Combine, the returned value is
                // the directory path, not a file path; if the Combine itself fails, it is empty.
                if (m_logwriter != null)
                    Util.LogException(ex);
            }

            return logpath;
        }

        #endregion

        #region DXO Server

        /// <summary>
        /// Derives the server ID in three branches. CANADA maps PROD and QA to CANADA and every
        /// other type to DEMO; location value 5 maps only PROD and QA; every other location maps
        /// PROD, DEV, QA and DEMO one to one. Unmatched types keep NONE. Example: CANADA with DEV
        /// gives DEMO, whereas USA with DEV gives DEV.
        /// </summary>
        public static Constants.eDXOServerID GetDXOServerID(int Location, int DXOServerType)
        {
            Constants.eDXOServerID ServerID = Constants.eDXOServerID.NONE;

            try
            {
                if (Location == (int)Constants.eLocation.CANADA)
                {
                    // Casting an int to an enum never throws, so values outside eDXOServerType
                    // simply fall to default here or match no case elsewhere.
                    switch ((Constants.eDXOServerType)DXOServerType)
                    {
                        case Constants.eDXOServerType.PROD:
                        case Constants.eDXOServerType.QA:
                            ServerID = Constants.eDXOServerID.CANADA;
                            break;
                        default:
                            ServerID = Constants.eDXOServerID.DEMO;
                            break;
                    }
                }
                else if (Location == 5)
                {
                    switch ((Constants.eDXOServerType)DXOServerType)
                    {
                        case Constants.eDXOServerType.PROD:
                            ServerID = Constants.eDXOServerID.ASIA_PROD;
                            break;
                        case Constants.eDXOServerType.QA:
                            ServerID = Constants.eDXOServerID.ASIA_QA;
                            break;
                    }
                }
                else
                {
                    switch ((Constants.eDXOServerType)DXOServerType)
                    {
                        case Constants.eDXOServerType.PROD:
                            ServerID = Constants.eDXOServerID.PROD;
                            break;
                        case Constants.eDXOServerType.DEV:
                            ServerID = Constants.eDXOServerID.DEV;
                            break;
                        case Constants.eDXOServerType.QA:
                            ServerID = Constants.eDXOServerID.QA;
                            break;
                        case Constants.eDXOServerType.DEMO:
                            ServerID = Constants.eDXOServerID.DEMO; ;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return ServerID;
        }

        #endregion

        #region Clean

        /// <summary>
        /// Deletes the whole profile directory recursively, not just the profile file; a later
        /// GetProfilePath recreates the empty folder.
        /// </summary>
        public static void CleanProfile()
        {
            try
            {
                // Delete profile directory
                string ProfileDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_ROOT_NAME);
                if (Directory.Exists(ProfileDirPath))
                {
                    Directory.Delete(ProfileDirPath, true);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region Assembly

        public static string GetAssemblyPath()
        {
            string strAssemblyPath = string.Empty;

            try
            {
                // Get bin folder path
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                // CodeBase is a file URI; UnescapeDataString turns escapes such as %20 back into
                // spaces before GetDirectoryName drops the file name. On failure the empty string
                // makes the callers below combine a bare file name.
                strAssemblyPath = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return strAssemblyPath;
        }
        #endregion

        #region Start with Windows

        /// <summary>
        /// When creating, the shortcut targets SmartBridgeDXO.exe in the same folder as the file
        /// registered for the SmartOffice.SBDXOLink ProgID, and passes /winstartup. When removing,
        /// it deletes the .lnk named after WIN_STARTUP_FILENAME.
        /// </summary>
        public static void SetLaunchOnWinStartup(bool create)
        {
            try
            {
                // Startup folder 
                Environment.SpecialFolder folder = Environment.SpecialFolder.Startup;
                string ShortcutFileName = Constants.WIN_STARTUP_FILENAME;

                // Create shortcut in Startup folder
                if (create)
                {
                    // Get universal path for forward compatibility
                    string AppFilePath = Registry.GetPathFromProgid("SmartOffice.SBDXOLink");
                    // A null path from the ProgID lookup makes FileInfo throw
                    // ArgumentNullException, which the catch logs, and no shortcut is made.
                    FileInfo fi = new FileInfo(AppFilePath);
                    AppFilePath = Path.Combine(fi.Directory.FullName, "SmartBridgeDXO.exe");

                    // Create shortcut in Startup folder
                    Native.CreateShortcut(folder, ShortcutFileName, ShortcutFileName, AppFilePath, "/winstartup");
                }
                else
                {
                    // Delete shortcut from Startup folder
                    string ShortcutPath = Path.Combine(Environment.GetFolderPath(folder), ShortcutFileName + ".lnk");
                    if (File.Exists(ShortcutPath))
                    {
                        File.Delete(ShortcutPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reports startup as enabled purely by the presence of the .lnk file in the current user's
        /// Startup folder, the same name SetLaunchOnWinStartup deletes.
        /// </summary>
        public static bool GetLaunchOnWinStartup()
        {
            string ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Constants.WIN_STARTUP_FILENAME + ".lnk");
            return File.Exists(ShortcutPath);
        }

        #endregion

        #region Start with MSO

        public static void SetLaunchOnMSOStartup(bool create)
        {
            // Stored as the string "1" or "0", the form GetLaunchOnMSOStartup reads back; unlike
            // most methods here, this has no catch of its own.
            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Launch_SBDXO_With_Office, create ? "1" : "0", RegistryValueKind.String);
        }

        public static bool GetLaunchOnMSOStartup()
        {
            object value = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Launch_SBDXO_With_Office);
            // An absent value means false; a non-string value makes the cast throw, and that
            // exception reaches the caller.
            return value != null ? Converter.ToBool((string)value) : false;
        }

        #endregion

        #region Run Apps

        /// <summary>
        /// Fire and forget: the process is started minimized with "/a" and never waited on; a
        /// missing executable is silently skipped apart from the log line.
        /// </summary>
        public static void RunSmartOfficeAnalyzer()
        {
            // Start SO Analyzer process if exist
            try
            {
                LogMessage("Launching SmartOfficeAnalyzer.");

                string SOAnalyzerPath = Path.Combine(Util.GetAssemblyPath(), "SmartOfficeAnalyzer.exe");

                if (File.Exists(SOAnalyzerPath))
                {
                    Process process = new Process();

                    process.StartInfo.FileName = SOAnalyzerPath;
                    process.StartInfo.Arguments = "/a";
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;

                    process.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as RunSmartOfficeAnalyzer but without arguments.
        /// </summary>
        public static void RunSOFileManager()
        {
            // Start SO File Manager process if exist
            try
            {
                LogMessage("Launching SOFileManager.");
                string SOExePath = Path.Combine(Util.GetAssemblyPath(), "SOFileManager.exe");

                if (File.Exists(SOExePath))
                {
                    Process process = new Process();

                    process.StartInfo.FileName = SOExePath;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region Version

        public static string GetClickOnceUrl()
        {
            string  clickOnceUrl = string.Empty;
            try
            {
                // Get ClickOnce installation url
                object value = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ClickOnceNode, Constants.RegKey_ClickOnceInstallationURL);
                if (value != null)
                {
                    // Trimming trailing slashes first keeps the join single: "X/" and "X" both
                    // become "X/msplugin/default.html".
                    string url = ((string)value).TrimEnd('/');
                    url += "/msplugin/default.html";
                    // A URL rejected by IsValidURL yields the empty string, which
                    // IsNewVersionAvailable treats as "do not check".
                    clickOnceUrl = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.IsValidURL(url) ? url : string.Empty;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return clickOnceUrl;
        }

        /// <summary>
        /// Downloads the page from GetClickOnceUrl, loads it into an MSHTML document, takes the
        /// first meta tag named "version" whose content parses as a Version, and compares it with
        /// the installed MSI version. Any failure along the way, network, parse or registry,
        /// returns false.
        /// </summary>
        public static bool IsNewVersionAvailable()
        {
            bool newversionfound = false;

            try
            {
                string url = GetClickOnceUrl();
                Version versionOnServer = null;

                if (!string.IsNullOrEmpty(url))
                {
                    LogMessage("Checking for new SDI version on server.");

                    // Get page contents from server
                    string contents = string.Empty;
                    using (WebClient client = new WebClient())
                    {
                        contents = client.DownloadString(url);
                    }

                    if (string.IsNullOrEmpty(contents))
                    {
                        LogMessage("No data downloaded from server.");
                        return newversionfound;
                    }

                    // Parse HTML contents
                    IHTMLDocument2 doc = (IHTMLDocument2)new HTMLDocument();
                    doc.write(contents);
                    // doc.all walks every element; meta tags whose content does not parse are
                    // skipped and the scan continues to the next candidate.
                    foreach (IHTMLElement tag in doc.all)
                    {
                        if (tag.tagName.Equals("Meta", StringComparison.OrdinalIgnoreCase))
                        {
                            // getAttribute returns an object; "as string" gives null for a
                            // non-string attribute, which the null-or-empty check then rejects.
                            string metaName = tag.getAttribute("name") as string;
                            if (!string.IsNullOrEmpty(metaName) && metaName.Equals("version", StringComparison.OrdinalIgnoreCase))
                            {
                                string versionFound = tag.getAttribute("content") as string;
                                LogMessage("SDI version found on server: " + versionFound);

                                Version ver;
                                if (Version.TryParse(versionFound, out ver))
                                {
                                   versionOnServer = ver;
                                   break;
                                }
                            }
                        }
                    }

                    if (versionOnServer == null)
                    {
                        LogMessage("No version information found from server.");
                        return newversionfound;
                    }

                    // Get installed version
                    Version installedVersion = Version.Parse(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetInstalledMSIVersion("Tortaza Inc", "SmartOffice Desktop Integrations"));

                    // Check if new version is available
                    if (versionOnServer > installedVersion)
                        newversionfound = true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return newversionfound;
        }

        #endregion

        #region SSO

        public static bool IsSSOEnabled()
        {
            bool enabled = false;

            try
            {
                object value = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ClickOnceNode, Constants.RegKey_IsSSOEnabled);
                // The "as string" cast yields null for a non-string registry value instead of
                // throwing; an absent value short-circuits to false.
                enabled = value != null && Converter.ToBool(value as string);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return enabled;
        }
        #endregion

        #region Location

        public static int GetSystemGEOID()
        {
            int geoId = 0;

            try
            {
                // Get geoid from registry.
                object value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_Geo, Constants.RegKey_Nation);
                // A missing value falls back to GEOID_USA, but a present non-numeric value throws
                // in Convert.ToInt32 and the method returns 0 instead.
                geoId = value == null ? Constants.GEOID_USA : Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return geoId;
        }
        #endregion
    }
}
