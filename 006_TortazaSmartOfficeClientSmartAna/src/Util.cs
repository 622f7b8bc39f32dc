/*
 * Static helpers used across the analyser: one shared log writer, registry reads and writes,
 * boolean and number parsing, file and assembly version lookup, PE machine-type detection, MSI
 * product lookup in the Uninstall keys, a few Internet Explorer setting changes, and a Base64 dump
 * of a registry tree. The log writer is created once from GetLogFilePath when the class is first
 * used, and most other methods report their errors through it. Nearly every method catches its
 * exceptions and returns a default instead, such as an empty string, false, zero or UNKNOWN.
 * Registry access goes partly through the library's Registry class and partly directly through
 * Microsoft.Win32.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Diagnostics;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Win32;
using System.Text;
using System.IO;
using System.Security;
using Tortaza.SmartOffice.Client.SmartAnalyser8.Windows;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    class Util
    {
        /// <summary>
        /// Created once when the class is first used, from the path GetLogFilePath returns. Every
        /// Log method writes through this one writer, and LogFlush flushes it.
        /// </summary>
        static private LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogException(String logtext)
        {
            m_logwriter.LogException(logtext);
        }

        public static void LogMessage(String logtext)
        {
            m_logwriter.LogMessage(logtext, false);
        }

        public static void LogMessage(String logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        /// <summary>
        /// Builds &lt;temp&gt;\&lt;LOG_DIR_ROOT_NAME&gt;\&lt;DIR_LOGFILE_NAME&gt; and creates the
        /// folder if needed. Failures are swallowed, not logged, because this runs while the log
        /// writer is still being created. The path built so far is returned, which may be empty or
        /// only the folder.
        /// </summary>
        public static string GetLogFilePath()
        {
            String filepath = String.Empty;
            try
            {
                filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(),Constants.LOG_DIR_ROOT_NAME);
                if (!Directory.Exists(filepath))
                {
                    Directory.CreateDirectory(filepath);
                }
                filepath = System.IO.Path.Combine(filepath, Constants.DIR_LOGFILE_NAME);
            }
            catch (Exception)
            {
            }
            return filepath;
        }

        /// <summary>
        /// True only when the module is already loaded in this process and exports the named
        /// function; GetModuleHandle does not load a module.
        /// </summary>
        private static bool DoesWin32MethodExist(string moduleName, string methodName)
        {
            bool bRetVal = false;
            try
            {
                IntPtr moduleHandle = Native.GetModuleHandle(moduleName);
                if (moduleHandle == IntPtr.Zero)
                {
                    bRetVal = false;
                }
                bRetVal = (Native.GetProcAddress(moduleHandle, methodName) != IntPtr.Zero);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetVal;
        }

        /// <summary>
        /// Opens the subkey for writing, creates it when it is missing, then sets the value with
        /// the given kind. Passing ClosebaseKey as false leaves open the base key returned by
        /// Registry.OpenBaseKey. Errors are logged and not rethrown.
        /// </summary>
        public static void SetRegistryValue(RegistryKey RootKey, String regpath,
                                            String regkey, object regval,
                                            RegistryValueKind valuekind,
                                            bool ClosebaseKey = true)
        {
            try
            {
                RegistryKey baseKey = Registry.OpenBaseKey(RootKey);
                RegistryKey subKey = baseKey.OpenSubKey(regpath, true);
                if (subKey == null)
                {
                    subKey = baseKey.CreateSubKey(regpath);
                }
                if (subKey != null)
                {
                    subKey.SetValue(regkey, regval, valuekind);                    
                    subKey.Close();
                }
                if (ClosebaseKey)
                {
                    baseKey.Close();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Returns the value as a string. The result is empty when the key is missing, when the
        /// kind is not Binary, String or DWord, or when reading fails.
        /// </summary>
        public static String GetRegValue(RegistryKey RootKey, String regpath, String regkey, RegistryValueKind value)
        {
            String ret = string.Empty;
            try
            {
                RegistryKey _baseKey = Registry.OpenBaseKey(RootKey);
                RegistryKey _key = _baseKey.OpenSubKey(regpath, false);
                if (_key != null)
                {
                    switch (value)
                    {
                        case RegistryValueKind.Binary:
                            // The first four bytes are read as an Int32. If the value is missing,
                            // the String.Empty default cannot be cast to Byte[], so the call
                            // throws; the exception is logged and the result is empty.
                            ret = BitConverter.ToInt32((Byte[])_key.GetValue(regkey, String.Empty), 0).ToString();
                            break;
                        case RegistryValueKind.String:
                        case RegistryValueKind.DWord:
                            ret = _key.GetValue(regkey, String.Empty).ToString();
                            break;
                    }
                    _key.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Returns the file name of the executing assembly's first module, or an empty string on
        /// failure.
        /// </summary>
        public static String GetAssemblyName()
        {
            string assemblyName = string.Empty;
            try
            {
                assemblyName = Assembly.GetExecutingAssembly().GetModules()[0].Name;
            }
            catch (Exception)
            {
            }
            return assemblyName;
        }

        /// <summary>
        /// Machine codes compared with the 16-bit field that GetMachineType reads after the PE
        /// signature. The enum is ushort to match the size of that field.
        /// </summary>
        public enum MachineType : ushort
        {
            IMAGE_FILE_MACHINE_UNKNOWN = 0x0,
            IMAGE_FILE_MACHINE_AM33 = 467,
            IMAGE_FILE_MACHINE_AMD64 = 0x8664,
            IMAGE_FILE_MACHINE_ARM = 448,
            IMAGE_FILE_MACHINE_EBC = 0xebc,
            IMAGE_FILE_MACHINE_I386 = 332,
            IMAGE_FILE_MACHINE_IA64 = 0x200,
            IMAGE_FILE_MACHINE_M32R = 0x9041,
            IMAGE_FILE_MACHINE_MIPS16 = 614,
            IMAGE_FILE_MACHINE_MIPSFPU = 870,
            IMAGE_FILE_MACHINE_MIPSFPU16 = 1126,
            IMAGE_FILE_MACHINE_POWERPC = 496,
            IMAGE_FILE_MACHINE_POWERPCFP = 497,
            IMAGE_FILE_MACHINE_R4000 = 358,
            IMAGE_FILE_MACHINE_SH3 = 418,
            IMAGE_FILE_MACHINE_SH3DSP = 419,
            IMAGE_FILE_MACHINE_SH4 = 422,
            IMAGE_FILE_MACHINE_SH5 = 424,
            IMAGE_FILE_MACHINE_THUMB = 450,
            IMAGE_FILE_MACHINE_WCEMIPSV2 = 361
        } ;

        /// <summary>
        /// Formats the module file's version as Major.Minor.Build.Private. Failures give an empty
        /// string and are not logged.
        /// </summary>
        public static String GetAssemblyVersion()
        {
            string assemblyver = string.Empty;
            try
            {
                FileVersionInfo fileversion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                assemblyver = string.Format("{0}.{1}.{2}.{3}", fileversion.FileMajorPart, fileversion.FileMinorPart,
                            fileversion.FileBuildPart, fileversion.FilePrivatePart);
            }
            catch (Exception)
            {
            }
            return assemblyver;
        }

        /// <summary>
        /// Accepts "true" and "false" in any case; otherwise the text must be an integer, and only
        /// values above zero give true. "5" gives true, "0" and "-1" give false, and "yes" throws
        /// FormatException, which is logged and gives false. Null or empty gives false.
        /// </summary>
        public static Boolean ToBool(String value)
        {
            Boolean retValue = false;
            try
            {
                if (String.IsNullOrEmpty(value))
                {
                    return false;
                }
                else if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                retValue = Convert.ToInt32(value) <= 0 ? false : true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Parses with en-US number rules whatever the current culture, so "1,234.5" gives 1234.5.
        /// A null string gives 0, and text that cannot be parsed is logged and gives 0.
        /// </summary>
        public static Double ToDouble(String text)
        {
            Double retValue = 0;
            try
            {
                NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
                retValue = Convert.ToDouble(text, provider);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Returns Major.Minor.Build.Private, or Major.Minor when withBuildNo is false. A missing
        /// file gives an empty string. Only FileNotFoundException is caught here, so other errors
        /// reach the caller.
        /// </summary>
        public static String GetVersionNumber(String pPath, Boolean withBuildNo)
        {
            String rVal = string.Empty;
            try
            {
                if (File.Exists(pPath))
                {
                    FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(pPath);
                    if (withBuildNo)
                    {
                        rVal = string.Format("{0}.{1}.{2}.{3}", fileVersion.FileMajorPart, fileVersion.FileMinorPart,
                                    fileVersion.FileBuildPart, fileVersion.FilePrivatePart);
                    }
                    else
                    {
                        rVal = String.Format("{0}.{1}", fileVersion.FileMajorPart, fileVersion.FileMinorPart);
                    }
                }
            }
            catch (FileNotFoundException fnfEx)
            {
                LogException(fnfEx);
            }
            return rVal;
        }

        /// <summary>
        /// An empty value is replaced by ResourceHelper.MSG_NOTAVAILABLE. The attribute must
        /// already exist: a missing one gives a null reference, which is logged, and nothing is
        /// set.
        /// </summary>
        public static void SetNodeAttrVal(XmlNode oNode, String attrName, String attrVal)
        {
            try
            {
                if (String.IsNullOrEmpty(attrVal))
                {
                    attrVal = ResourceHelper.MSG_NOTAVAILABLE;
                }
                oNode.Attributes[attrName].Value = attrVal;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// The value, or MSG_NOTAVAILABLE when it is empty, replaces the node's inner text. A null
        /// node is skipped without logging.
        /// </summary>
        public static void SetNodeValue(XmlNode oNode, String attrName, String value)
        {
            try
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = ResourceHelper.MSG_NOTAVAILABLE;
                }
                if (oNode != null)
                {
                    oNode.InnerText = value;
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// True only when Environment.OSVersion reports version 6.2; in that case the match is also
        /// logged.
        /// </summary>
        private static bool HasWin8()
        {
            try
            {
                OperatingSystem oSInfo = Environment.OSVersion;
                if (oSInfo.Version.Major == 6 && oSInfo.Version.Minor == 2)
                {
                    LogMessage("Windows 8");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Builds the culture from the current thread's LCID and lowercases its name, so en-US
        /// gives "en-us". Failures are logged and give an empty string.
        /// </summary>
        public static String GetLocale()
        {
            String retVal = string.Empty;
            try
            {
                retVal = (new CultureInfo(Thread.CurrentThread.CurrentCulture.LCID)).Name;
                retVal = retVal.ToLower();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method, including the evaluation of their
        /// arguments, are left out of builds that lack the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteLogforDebug(String msg)
        {
            Util.LogMessage("Debug Log: " + msg);
        }

        /// <summary>
        /// Writes DWORD 3 to the protected-mode value under REG_PATH_IE_ZONE_1, then logs the
        /// change. Errors are swallowed without a log entry.
        /// </summary>
        public static void DisableIEProtectedMode()
        {
            try
            {
                Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_IE_ZONE_1,
                    Constants.REG_KEY_IE_ZONE_1_ProtectedMode, "3", RegistryValueKind.DWord);
                LogMessage("Disabling Protected Mode For Local Intranet Zone.");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses value names from the IE version reported by the library: 7 uses RunOnceComplete,
        /// while 8 and 9 use their own per-install and timestamp values. Other versions leave both
        /// names empty.
        /// </summary>
        public static void DisableIEWelcomeScreen()
        {
            String key1 = String.Empty;
            String key2 = String.Empty;
            Boolean setOtherOnce = false;
            try
            {
                int ieversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetIEVersion();
                if (ieversion > 0)
                {
                    switch (ieversion)
                    {
                        case 7:
                            key2 = "RunOnceComplete";
                            setOtherOnce = true;
                            break;
                        case 8:
                            key1 = "IE8RunOnceLastShown_TIMESTAMP";
                            key2 = "IE8RunOncePerInstallCompleted";
                            break;
                        case 9:
                            key1 = "IE9RunOnceLastShown_TIMESTAMP";
                            key2 = "IE9RunOncePerInstallCompleted";
                            break;
                        default:
                            break;
                    }
                }
                String regValue = GetRegValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Internet Explorer\\Main", key2, RegistryValueKind.DWord);
                byte[] regv = BitConverter.GetBytes(DateTime.Now.Ticks);
                // When the completed flag reads "0", the current local time in ticks is stored as
                // eight bytes from BitConverter. For example, on IE 8 with
                // IE8RunOncePerInstallCompleted set to 0, IE8RunOnceLastShown_TIMESTAMP receives
                // the ticks. Otherwise, for IE 7 only, RunOnceComplete is set to 1.
                if (regValue == "0")
                {
                    SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Internet Explorer\\Main",
                        key1, regv, RegistryValueKind.Binary);
                }
                else if (setOtherOnce)
                {
                    SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Internet Explorer\\Main",
                        "RunOnceComplete", "1", RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Gets Outlook's path through its ProgID and returns true when the path contains the
        /// folder name Office11 or Office12. A missing path or a failure gives false.
        /// </summary>
        public static bool IsOfficeBelow2010()
        {
            bool bRetVal = false;
            try
            {
                String _outlookPath = Registry.GetPathFromProgid(Constants.PROGID_OUTLOOK);
                if (!string.IsNullOrEmpty(_outlookPath))
                {
                    if (_outlookPath.Contains("Office12") || _outlookPath.Contains("Office11"))
                    {
                        bRetVal = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return bRetVal;
        }

        /// <summary>
        /// The method verifies presence of Tab Processor Growth registry key and its value
        /// </summary>
        /// <returns>
        /// If the key is found and its value is zero, true is returned</returns>
        internal static bool CheckForTabProcGrowth()
        {
            bool bStatus = false;
            try
            {
                // The check runs only on a 64-bit OS with IE 10 or later, and only when
                // HasOffice64 returns false; in every other case the result is false.
                if (Environment.Is64BitOperatingSystem && Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetIEVersion() >= 10 && !Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64())
                {
                    String Key = "Software\\Microsoft\\Internet Explorer\\Main";
                    String Attribute = "TabProcGrowth";
                    String keyValue = Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Key, Attribute));
                    // A missing value is logged and gives false. A value that is not a number or
                    // does not fit in Int16 throws, is logged, and gives false.
                    if (string.IsNullOrEmpty(keyValue))
                    {
                        LogMessage("'TabProcGrowth' not found under HKCU\\" + Key);
                    }
                    else if (Convert.ToInt16(keyValue) == 0) //value is object when accessed from registry
                    {
                        LogMessage("'TabProcGrowth' found as 0. ");
                        bStatus = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return bStatus;
        }

        internal static string CleanInvalidXmlChars(string text)
        {
            // Stays empty if escaping throws.
            string validText = string.Empty;
            try
            {
                // This escapes XML special characters, for example "<" becomes "&lt;"; it does not
                // remove control characters.
                validText = SecurityElement.Escape(text);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return validText;
        }

        /// <summary>
        /// Returns a label with a leading space, meant to be appended to a name. Any machine type
        /// other than AMD64 or IA64 is labelled 32 Bit, including UNKNOWN from an unreadable file
        /// or one without a PE signature.
        /// </summary>
        internal static String GetExeBitness(String filepath)
        {
            string _oStr = string.Empty;
            try
            {
                MachineType _exeMachineType = (MachineType)GetMachineType(filepath);
                if (_exeMachineType == MachineType.IMAGE_FILE_MACHINE_AMD64 || _exeMachineType == MachineType.IMAGE_FILE_MACHINE_IA64)
                {
                    _oStr = " (64 Bit)";
                }
                else
                {
                    _oStr = " (32 Bit)";
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return _oStr;
        }

        public static MachineType GetMachineType(String filePath)
        {
            MachineType machineType = MachineType.IMAGE_FILE_MACHINE_UNKNOWN;
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                // The file is opened read-only; a missing file or an access error lands in the
                // catch and leaves UNKNOWN.
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                br = new System.IO.BinaryReader(fs);
                // The Int32 at offset 0x3c gives the position of the PE header. The reader jumps
                // there and reads the 4-byte signature, which is followed by the 16-bit machine
                // field.
                fs.Seek(0x3c, System.IO.SeekOrigin.Begin);
                Int32 peOffset = br.ReadInt32();
                fs.Seek(peOffset, System.IO.SeekOrigin.Begin);
                UInt32 peHead = br.ReadUInt32();
                if (peHead != 0x00004550) // "PE\0\0", little-endian 50,45,0,0
                {
                    Util.LogMessage("Can't find PE header for: " + filePath);
                }
                else
                {
                    machineType = (MachineType)br.ReadUInt16();
                }                
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // BinaryReader.Close also closes the stream, and closing fs again does no harm.
                if (br != null)
                {
                    br.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return machineType;
        }

        /// <summary>
        /// Finds the product code by display name and publisher, then reads DisplayVersion from
        /// that product's Uninstall key. It tries the 64-bit registry view first and, on a 64-bit
        /// OS, the 32-bit view when the key is absent. Anything not found gives an empty string.
        /// </summary>
        public static String GetInstalledMSIVersion(String pPublisher, String pDisplayName)
        {
            String retval = String.Empty;
            try
            {
                String productcode = GetMSIProductCode(pDisplayName, pPublisher);
                if (!String.IsNullOrEmpty(productcode))
                {
                    String regpath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + productcode;
                    RegistryKey regKEy = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                                          Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                    RegistryKey prodKey = regKEy.OpenSubKey(regpath, false);
                    if (prodKey == null && Environment.Is64BitOperatingSystem)
                    {
                        regKEy = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                        prodKey = regKEy.OpenSubKey(regpath, false);
                    }
                    if (prodKey != null)
                    {
                        retval = (String)prodKey.GetValue("DisplayVersion", String.Empty);
                        prodKey.Close();
                    }
                    regKEy.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retval;
        }

        /// <summary>
        /// Searches HKLM in the 64-bit view on a 64-bit OS, or the 32-bit view otherwise. On a
        /// 64-bit OS it repeats the search in the 32-bit view when nothing was found.
        /// </summary>
        public static string GetMSIProductCode(String displayname, String publisher)
        {
            string moduleID = string.Empty;
            try
            {
                RegistryKey localMachine = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                                        Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                moduleID = GetMSIProductCode(localMachine, displayname, publisher);
                if (String.IsNullOrEmpty(moduleID) && Environment.Is64BitOperatingSystem)
                {
                    localMachine = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                    moduleID = GetMSIProductCode(localMachine, displayname, publisher);
                }
                localMachine.Close();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return moduleID;
        }

        /// <summary>
        /// Walks the Uninstall subkeys and returns the first one whose name looks like a braced
        /// code and whose Publisher and DisplayName start with the given strings, ignoring case. An
        /// empty publisher or display name therefore matches any entry.
        /// </summary>
        private static string GetMSIProductCode(RegistryKey BaseKey, String displayname, String publisher)
        {
            string productCode = String.Empty;
            try
            {
                String uninstallpath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                String displayName = "DisplayName";
                String publishKeyval = "Publisher";
                RegistryKey UninstallKey = BaseKey.OpenSubKey(uninstallpath, false);
                if (UninstallKey != null)
                {
                    string[] Subkeynames = UninstallKey.GetSubKeyNames();
                    for (int i = 0; i < Subkeynames.Length; i++)
                    {
                        // Keeps only names of at most 38 characters wrapped in braces, which is
                        // the length of a braced GUID, so entries named after products are
                        // skipped.
                        if (Subkeynames[i].Length <= 38 && Subkeynames[i].StartsWith("{") && Subkeynames[i].EndsWith("}"))
                        {
                            string curUninstallKeyPath = uninstallpath + "\\" + Subkeynames[i];
                            RegistryKey curUninstallKey = BaseKey.OpenSubKey(curUninstallKeyPath, false);
                            String prepublish = ((String)curUninstallKey.GetValue(publishKeyval, String.Empty));

                            if (prepublish.StartsWith(publisher, StringComparison.OrdinalIgnoreCase))
                            {
                                String predisplayname = ((String)curUninstallKey.GetValue(displayName, String.Empty));
                                if (predisplayname.StartsWith(displayname, StringComparison.OrdinalIgnoreCase))
                                {
                                    productCode = Subkeynames[i];
                                    
                                }
                            }
                            // Stops at the first match, so when several entries match, the one
                            // listed first wins.
                            if (!string.IsNullOrEmpty(productCode))
                            {
                                curUninstallKey.Close();
                                break;
                            }
                        }
                    }
                    UninstallKey.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return productCode;
        }

        /// <summary>
        /// Dumps the HKCU key at REG_PATH_EBIXINC: its name, its values as "name :: value" lines,
        /// then every subkey through IterateRegistry. The text is returned as UTF-8 encoded Base64.
        /// A missing key gives a null reference, which is logged, and the result is an empty
        /// string.
        /// </summary>
        internal static String ExportTortazaRegistry(String registryPath)
        {
            String strValue = String.Empty;
            try
            {
                StringBuilder builder = new StringBuilder();
                RegistryKey regkey = Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser).OpenSubKey(Constants.REG_PATH_EBIXINC, false);
                String[] valuenames = regkey.GetValueNames();
                builder.Append(regkey.Name);
                builder.Append(Environment.NewLine);
                foreach (String vlname in valuenames)
                {
                    builder.Append(vlname + " :: " + regkey.GetValue(vlname));
                    builder.Append(Environment.NewLine);
                }
                IterateRegistry(regkey, ref builder);
                strValue = Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(builder.ToString()));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strValue;
        }

        /// <summary>
        /// Works depth-first: for each subkey it writes the subkey's full name, then its values
        /// indented by one tab whatever the depth, then recurses into its children before moving to
        /// the next sibling.
        /// </summary>
        internal static void IterateRegistry(RegistryKey KEY, ref StringBuilder ExpBuilder)
        {
            try
            {
                String[] subkeys = KEY.GetSubKeyNames();
                foreach (String subkey in subkeys)
                {
                    RegistryKey skey = KEY.OpenSubKey(subkey);
                    ExpBuilder.Append(skey.Name);
                    ExpBuilder.Append(Environment.NewLine);
                    if (skey != null)
                    {
                        if (skey.GetValueNames().Length > 0)
                        {
                            String[] valnames = skey.GetValueNames();
                            foreach (String vlname in valnames)
                            {
                                ExpBuilder.Append("\t" + vlname + " :: " + skey.GetValue(vlname));
                                ExpBuilder.Append(Environment.NewLine);
                            }
                        }
                        if (skey.SubKeyCount > 0)
                        {
                            IterateRegistry(skey, ref ExpBuilder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error ends only this level's loop; the caller's loop continues with its next
                // subkey.
                LogException(ex);
            }
        }
    }
}
