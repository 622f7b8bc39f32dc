using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// General helpers: unique names, Office bitness, the installed SmartOffice version and the
    /// request/response files handed to the server.
    /// </summary>
    public class Util
    {
        private const string REG_PATH_OUTLOOK = "Outlook.Application\\CurVer";
        private const string REG_PATH_WORD = "Word.Application\\CurVer";
        private const string MSOFFICE_BITNESS = "Bitness";

        /// <summary>
        /// The current time in UTC.
        /// </summary>
        public static DateTime GetUTCNow()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Base-36 text of the low nBit digits of a random number; leading zeros are dropped, so
        /// the result can be shorter than nBit.
        /// </summary>
        public static string GetUniqueString(int nBit)
        {
            string val = string.Empty;
            try
            {
                char[] CharSet = {'0','1','2','3',
                                    '4','5','6','7','8','9',
                                    'A','B','C','D','E','F',
                                    'G','H','I','J','K','L','M',
                                    'N','O','P','Q','R','S','T',
                                    'U','V','W','X','Y','Z'};

                long value = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0) & long.MaxValue;
                long targetBase = CharSet.Length;

                int[] buffer = new int[nBit];
                int ndx = nBit;
                while (value > 0 && ndx > 0)
                {
                    int digit = (int)(value % targetBase);
                    buffer[--ndx] = digit;
                    value = value / targetBase;
                }

                for (int count = 0; count < buffer.Length; count++)
                {
                    val += CharSet[buffer[count]].ToString();
                }

                val = val.TrimStart('0');
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter("").LogException(ex);
                val = string.Empty;
            }
            return val;
        }

        public static bool Is64bitPlatform()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// The installed SmartOffice version (HKCU Software\Tortaza Inc\SODI, SOVersion), or null.
        /// </summary>
        public static string GetSOVersion()
        {
            return (string)Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_SOVersion);
        }

        /// <summary>
        /// HKCU key of the settings kept for one SmartOffice version: Software\Tortaza Inc\SODI\&lt;ver&gt;.
        /// </summary>
        public static string GetDownloadVerPath(string ver)
        {
            return Constants.RegPath_SODI + "\\" + ver;
        }

        /// <summary>
        /// Inner text of the first element named node in the xml, or empty when the xml is empty,
        /// not well-formed, or holds no such element.
        /// </summary>
        public static string GetNodeText(string xml, string node)
        {
            string text = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.LoadXml(xml);
                    System.Xml.XmlNodeList nodes = doc.GetElementsByTagName(node);
                    if (nodes.Count > 0)
                        text = nodes[0].InnerText;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return text;
        }

        /// <summary>
        /// True for a 64-bit Office on a 64-bit OS: Outlook's Bitness value, else Word's install
        /// root outside "Program Files (x86)". Reads the registry directly, because
        /// Registry.OpenBaseKey asks this method first.
        /// </summary>
        public static bool HasOffice64()
        {
            bool flag = false;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    bool checkWord = false;
                    RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(REG_PATH_OUTLOOK, false);
                    if (key == null)
                    {
                        checkWord = true;
                    }
                    else
                    {
                        string ver = "12.0";
                        string curVer = (string)key.GetValue(string.Empty, string.Empty);
                        if (!string.IsNullOrEmpty(curVer))
                        {
                            ver = curVer.Substring(curVer.LastIndexOf(".") + 1).Trim() + ".0";
                        }
                        key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        string name = string.Format(@"Software\Microsoft\Office\{0}\Outlook", ver);
                        RegistryKey key2 = key.OpenSubKey(name, false);
                        if (key2 == null)
                        {
                            key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                            key2 = key.OpenSubKey(name, false);
                        }
                        if (key2 == null)
                        {
                            checkWord = true;
                        }
                        else
                        {
                            string bitness = (string)key2.GetValue(MSOFFICE_BITNESS, string.Empty);
                            if (string.IsNullOrEmpty(bitness))
                            {
                                checkWord = true;
                            }
                            else if (bitness.Equals("x64"))
                            {
                                flag = true;
                            }
                            key2.Close();
                        }
                        key.Close();
                    }
                    if (checkWord)
                    {
                        string wordVersion = GetWordVersion();
                        if (!string.IsNullOrEmpty(wordVersion))
                        {
                            wordVersion = wordVersion + ".0";
                            key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                            string rootPath = string.Format(@"Software\Microsoft\Office\{0}\Word\InstallRoot", wordVersion);
                            RegistryKey key3 = key.OpenSubKey(rootPath, false);
                            if (key3 == null)
                            {
                                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                                key3 = key.OpenSubKey(rootPath, false);
                            }
                            if (key3 != null)
                            {
                                string path = (string)key3.GetValue("Path", string.Empty);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    path = Path.GetFullPath(path);
                                    flag = !path.Contains("Program Files (x86)");
                                }
                                key3.Close();
                            }
                            key.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// The last dotted part of Word's CurVer ProgID, for example "16", or empty.
        /// </summary>
        public static string GetWordVersion()
        {
            string version = string.Empty;
            try
            {
                RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(REG_PATH_WORD, false);
                if (key != null)
                {
                    string curVer = (string)key.GetValue(string.Empty, string.Empty);
                    version = curVer.Substring(curVer.LastIndexOf(".") + 1);
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
            return version;
        }

        /// <summary>
        /// A unique number (the first 8 bytes of a new GUID as a signed 64-bit integer), used in
        /// request and response file names.
        /// </summary>
        public static string GetUniqueNo()
        {
            string uniqno = string.Empty;
            try
            {
                byte[] _byte = Guid.NewGuid().ToByteArray();
                long i = BitConverter.ToInt64(_byte, 0);
                uniqno = Convert.ToString(i);
            }
            catch (Exception)
            { }
            return uniqno;
        }

        /// <summary>
        /// The last dotted part of Outlook's CurVer ProgID, for example "16", or empty.
        /// </summary>
        public static string GetOutlookVersion()
        {
            string version = string.Empty;
            try
            {
                RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(REG_PATH_OUTLOOK, false);
                if (key != null)
                {
                    string curVer = (string)key.GetValue(string.Empty, string.Empty);
                    version = curVer.Substring(curVer.LastIndexOf(".") + 1);
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
            return version;
        }

        /// <summary>
        /// The browser's major version (HKLM Software\Microsoft\Internet Explorer, svcVersion, else
        /// Version), or 0 when the key is missing or the value does not parse.
        /// </summary>
        public static int GetIEVersion()
        {
            int major = 0;
            try
            {
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer", false);
                if (key != null)
                {
                    string value = (string)key.GetValue("svcVersion", string.Empty);
                    if (string.IsNullOrEmpty(value))
                    {
                        value = (string)key.GetValue("Version", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(value))
                    {
                        major = new Version(value).Major;
                    }
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
            return major;
        }

        /// <summary>
        /// True on Windows Vista (NT 6.0) and later.
        /// </summary>
        public static bool IsVistaOrAbove()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }

        /// <summary>
        /// The 32-bit Program Files folder (Program Files (x86) on a 64-bit system), where the
        /// browser and the suite's 32-bit programs are installed.
        /// </summary>
        public static string GetProgramFilesPath()
        {
            return Environment.GetFolderPath(Is64bitPlatform() ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// %APPDATA%\Tortaza Inc\SODI Cache\DialogSettings.xml: the dialogs' kept choices
        /// (&lt;DialogSettings&gt;&lt;app name=""&gt;&lt;setting key=""&gt;value...).
        /// </summary>
        private static string GetDialogSettingsPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_ROOT_NAME, "SODI Cache", "DialogSettings.xml");
        }

        /// <summary>
        /// The value kept for a dialog of an application, or empty.
        /// </summary>
        public static string ReadDialogSetting(string appName, string key)
        {
            string value = string.Empty;
            try
            {
                string path = GetDialogSettingsPath();
                if (File.Exists(path))
                {
                    System.Xml.Linq.XElement setting = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(
                        System.Xml.Linq.XDocument.Load(path).Descendants("setting"),
                        e => (string)e.Attribute("key") == key && (string)e.Parent.Attribute("name") == appName));
                    if (setting != null)
                        value = setting.Value;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return value;
        }

        /// <summary>
        /// Keeps a value for a dialog of an application.
        /// </summary>
        public static void WriteDialogSettings(string appName, string key, string value)
        {
            try
            {
                string path = GetDialogSettingsPath();
                System.Xml.Linq.XDocument doc = File.Exists(path) ? System.Xml.Linq.XDocument.Load(path) : new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("DialogSettings"));
                System.Xml.Linq.XElement app = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(doc.Root.Elements("app"), e => (string)e.Attribute("name") == appName));
                if (app == null)
                {
                    app = new System.Xml.Linq.XElement("app", new System.Xml.Linq.XAttribute("name", appName));
                    doc.Root.Add(app);
                }
                System.Xml.Linq.XElement setting = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(app.Elements("setting"), e => (string)e.Attribute("key") == key));
                if (setting == null)
                {
                    setting = new System.Xml.Linq.XElement("setting", new System.Xml.Linq.XAttribute("key", key));
                    app.Add(setting);
                }
                setting.Value = value ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                doc.Save(path);
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
        }

        /// <summary>
        /// True when the user chose not to see the dialog again (its kept value is true).
        /// </summary>
        public static bool HideDialog(string appName, string key)
        {
            return Converter.ToBool(ReadDialogSetting(appName, key));
        }

        /// <summary>
        /// The part at index of the text split on delimeter; a negative index counts from the end
        /// (-1 is the last part). Out of range or null gives an empty string.
        /// </summary>
        public static string GetSubStrByIndex(string oriString, string delimeter, int index)
        {
            string resString = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(oriString))
                {
                    string[] parts = oriString.Split(new string[] { delimeter }, StringSplitOptions.None);
                    int i = index < 0 ? parts.Length + index : index;
                    if (i >= 0 && i < parts.Length)
                        resString = parts[i];
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return resString;
        }

        /// <summary>
        /// The name of the user interface culture, for example "en-US", "ja" or "pt-BR".
        /// </summary>
        public static string GetLanguageLocale()
        {
            return System.Globalization.CultureInfo.CurrentUICulture.Name;
        }

        /// <summary>
        /// True for an absolute http or https address.
        /// </summary>
        public static bool IsValidURL(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// The text of a lookup value (its index) from the server's lookup list; the value itself
        /// when the list has no such entry.
        /// </summary>
        public static string GetLookupstringvalues(string value, Constants.eLookupId lookupId)
        {
            try
            {
                string lookup = new SBDXOLinkHelper(Constants.APP_NAME).GetLookup(((int)lookupId).ToString());
                if (!string.IsNullOrEmpty(lookup) && !string.IsNullOrEmpty(value))
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.LoadXml(lookup);
                    System.Xml.XmlNode node = doc.SelectSingleNode("//value[@index='" + value.Replace("'", "") + "']");
                    if (node != null) return node.InnerText;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return value;
        }

        /// <summary>
        /// Opens the SmartOffice setup page in the browser; an address without a scheme is taken
        /// as http (the completed address is handed back).
        /// </summary>
        public static void LaunchSOASetupURL(ref string url)
        {
            if (string.IsNullOrEmpty(url)) return;
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute)) url = "http://" + url.TrimStart('/');
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// DisplayVersion of the first installed product (HKLM ...\Uninstall\{product code}) whose
        /// Publisher and DisplayName start with the given texts; empty when none is installed.
        /// </summary>
        public static string GetInstalledMSIVersion(string pPublisher, string pDisplayName)
        {
            string retval = string.Empty;
            try
            {
                const string uninstallpath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                RegistryView[] views = Environment.Is64BitOperatingSystem ? new[] { RegistryView.Registry64, RegistryView.Registry32 } : new[] { RegistryView.Registry32 };
                foreach (RegistryView view in views)
                {
                    using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (RegistryKey uninstall = baseKey.OpenSubKey(uninstallpath, false))
                    {
                        if (uninstall == null)
                            continue;
                        foreach (string name in uninstall.GetSubKeyNames())
                        {
                            if (name.Length > 38 || !name.StartsWith("{") || !name.EndsWith("}"))
                                continue;
                            using (RegistryKey product = uninstall.OpenSubKey(name, false))
                            {
                                if (((string)product.GetValue("Publisher", string.Empty)).StartsWith(pPublisher, StringComparison.OrdinalIgnoreCase)
                                    && ((string)product.GetValue("DisplayName", string.Empty)).StartsWith(pDisplayName, StringComparison.OrdinalIgnoreCase))
                                    return (string)product.GetValue("DisplayVersion", string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return retval;
        }

        /// <summary>
        /// Writes the request XML (UTF-8, no byte order mark) into a new file in the cache folder
        /// and returns its path; empty on failure.
        /// </summary>
        public string GetRequestFile(string RequestXml)
        {
            string requestFilePath = string.Empty;
            try
            {
                string path = GetNewFile("request_");
                File.WriteAllText(path, RequestXml, new UTF8Encoding(false));
                requestFilePath = path;
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return requestFilePath;
        }

        /// <summary>
        /// Creates a new empty file in the cache folder for a response and returns its path; empty
        /// on failure.
        /// </summary>
        public string GetResponseFile()
        {
            string responseFilePath = string.Empty;
            try
            {
                string path = GetNewFile("response_");
                File.Create(path).Close();
                responseFilePath = path;
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return responseFilePath;
        }

        /// <summary>
        /// An unused file name under %TEMP%\Tortaza Inc\SmartOfficeClientLib\TempFolder.
        /// </summary>
        private string GetNewFile(string prefix)
        {
            string cachedir = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.APP_NAME, Constants.DIR_TEMP_NAME);
            if (!Directory.Exists(cachedir))
            {
                Directory.CreateDirectory(cachedir);
            }
            string path;
            do
            {
                path = Path.Combine(cachedir, prefix + GetUniqueString(12) + ".xml");
            } while (File.Exists(path));
            return path;
        }

        /// <summary>
        /// Deletes every character that Windows forbids in file names, in place, so the result is
        /// a single name, never a path.
        /// </summary>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                int index = filename.IndexOfAny(invalidFileNameChars);
                while (index > -1)
                {
                    filename = filename.Remove(index, 1);
                    index = filename.IndexOfAny(invalidFileNameChars);
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
        }

        /// <summary>
        /// The installed Excel version, as SystemInfo reads it.
        /// </summary>
        public static string GetExcelVersion()
        {
            return SystemInfo.GetExcelVersion();
        }

        /// <summary>
        /// True when a process of that name (without .exe) runs.
        /// </summary>
        public static bool IsProcessRunning(string processName)
        {
            return System.Diagnostics.Process.GetProcessesByName(processName).Length > 0;
        }
    }
}
