/*
 * Loads localized strings for one application id from an XML resource file picked by the current
 * thread culture's three-letter language name, and serves them by id through a COM-visible class.
 * Init reads a version from the current user's registry and passes it to InitEx, which prefers a
 * per-version copy under the roaming application data folder and otherwise tries the copy under
 * the common program files folder. Matching items go into one hashtable shared by
 * GetStrByResourceId and GetResourceMap, so InitEx must run first, or GetResourceMap calls Init
 * itself when the table is empty. InitEx and the lookups catch exceptions and keep the message for
 * GetLastError.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Resources;
using System.Collections;
using System.Globalization;
using System.Threading;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
namespace Tortaza.SmartOffice.Client.LanguageApi
{
    /// <summary>
    /// Describes the COM-facing members, with the same signatures as EzSorc's public methods.
    /// </summary>
    [Guid("5025AC43-EE79-4d3a-8D27-9E7EEE56DF3E")]
    public interface IEzSorcInterface
    {
        int Init(int applicationID);
        int InitEx(int applicationID, string SoVersion);
        string GetStrByResourceId(string key);
        Object GetResourceMap(int applicationID);
        string GetLastError(); 
    }
    /// <summary>
    /// With an AutoDual class interface, COM clients created through this ProgId see the public
    /// methods directly.
    /// </summary>
    [Guid("F6EFF41A-F219-4ed5-9D46-672EFE971064")]
    [ProgId("SmartOffice.Sorc.EzSorc")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EzSorc
    {
        /// <summary>
        /// SUCCESS is 0 and FAIL takes the next value, 1, which is the code the methods return.
        /// </summary>
        public enum eSORC_ERROR 
        {
            SUCCESS = 0,
            FAIL   ,
        };
        private const string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        private const string RegKey_CurrentSOVersion = "SOVersion";
        /// <summary>
        /// Set only where InitEx finishes its file or item checks; the exception paths return 1
        /// without storing it.
        /// </summary>
        private int retValue;
        private string m_Error = string.Empty;
        /// <summary>
        /// Maps a resource id to its item text; entries build up across InitEx calls and the first
        /// text seen for an id is kept.
        /// </summary>
        private Hashtable m_stringHashTable = new Hashtable();

        public EzSorc()
        {
        }
        ~EzSorc()
        {
            m_stringHashTable = null;
        }
        public int Init(int applicationID)
        {
            // The version string only selects the per-version folder in InitEx; a null or empty
            // value leaves just the common files location.
            string SoVersion = GetSOVersion();
            return InitEx(applicationID, SoVersion);
        }
        
        public int InitEx(int applicationID, string SoVersion)
        {
            try
            {
                string fileLocation = string.Empty;
                string fileLocationByVersion = string.Empty;
                string fileLocationPath = string.Empty;
                fileLocation = CommonProgramFilesPath();
                fileLocation += @"\Tortaza Inc";
                if (!string.IsNullOrEmpty(SoVersion))
                {
                    fileLocationByVersion = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                        + @"\Tortaza Inc\Language\" + SoVersion;
                }
                string resFileName = "ezres_.xml";
                // The culture is rebuilt from its LCID and its three-letter ISO name is used, for
                // example "eng" for English.
                string lang = new CultureInfo(Thread.CurrentThread.CurrentCulture.LCID).ThreeLetterISOLanguageName;
                int position = resFileName.LastIndexOf("_");
                // Inserting after the underscore turns "ezres_.xml" into "ezres_eng.xml" for an
                // English culture.
                resFileName = resFileName.Insert((position + 1), lang);
                fileLocationPath = fileLocation + @"\" + resFileName;
                // When a version was given, its folder wins and the common files path is tried
                // only after that file is found missing.
                if (!string.IsNullOrEmpty(fileLocationByVersion))
                {
                    fileLocationPath = fileLocationByVersion + @"\" + resFileName;
                }
                XmlDocument resDoc = new XmlDocument();

                if (File.Exists(fileLocationPath))
                {
                   resDoc.Load(fileLocationPath);
                }
                else
                {
                    //Fall back to the installed resource xml if the downloaded one doesn't exist
                    fileLocationPath = fileLocation + @"\" + resFileName;
                    if (File.Exists(fileLocationPath))
                    {
                        resDoc.Load(fileLocationPath);
                    }
                    else
                    {
                        // No file in either place: m_Error is left as it was, and GetLastError
                        // will show its fixed download message for this FAIL.
                        retValue = (int)eSORC_ERROR.FAIL;
                        return retValue;
                    }
                }

                string xPath;
                xPath = applicationID.ToString();
                XPathNavigator xNav = resDoc.CreateNavigator();
                // Picks the item elements of the group whose id attribute equals the application
                // id, e.g. id 3 gives /EzStr/group[@id = '3']/item.
                XPathExpression xExpression = xNav.Compile("/EzStr/group[@id = '" + xPath + "']/item");
                XPathNodeIterator xIterator = xNav.Select(xExpression);
                try
                {
                    while (xIterator.MoveNext())
                    {
                        XPathNavigator clone = xIterator.Current.Clone();
                        // GetAttribute yields an empty string when the item has no id, so such
                        // items all share the empty key.
                        string resourceID = clone.GetAttribute("id", "");
                        string resourceName = clone.Value;
                        // Skipping known keys keeps a repeated id, or a later InitEx call, from
                        // overwriting text already cached.
                        if (!m_stringHashTable.ContainsKey(resourceID))
                        {
                            m_stringHashTable.Add(resourceID, resourceName);
                        }
                    }

                }
                catch (Exception ex)
                {
                    m_Error = ex.Message;
                    // Same value as FAIL, but retValue keeps its earlier value, so GetLastError
                    // returns this message unless that value was FAIL.
                    return 1;
                }

                // Count is the number of items selected; a missing or empty group gives FAIL even
                // if the table still holds entries from earlier calls.
                if (xIterator.Count.Equals(0))
                {
                    retValue = (int)eSORC_ERROR.FAIL;//1
                }
                else
                {
                    retValue = (int)eSORC_ERROR.SUCCESS;//0;
                }

                return retValue;
            }
            catch (Exception ex)
            {
                m_Error = ex.Message;
                return (int)eSORC_ERROR.FAIL;//1;
            }
        }

        public string GetStrByResourceId(string key)
        {
            string strValue = string.Empty;
            try
            {
                // An unknown key returns an empty string, the same as an item whose text is empty.
                if (m_stringHashTable.Contains(key))
                {
                    strValue = (string)m_stringHashTable[key];
                }
                else
                {
                    strValue = string.Empty;
                }
            }
            catch (Exception ex)
            {
                m_Error = ex.Message;
            }
            return strValue;
        }
        public string GetLastError()
        {
            // A FAIL code replaces any stored message with the fixed prompt, so what comes back
            // depends on the last stored InitEx result.
            if (retValue == (int)eSORC_ERROR.FAIL)
            {
                m_Error = "Please DownLoad Language Specific ezres Xml File From Our WebSite";
            }
            return m_Error;
        }

        public Object GetResourceMap(int applicationID)
        {
            Object msghashtbl = null;
          
            try
            {
                // A table that already has entries is returned as is, whatever applicationID is
                // passed.
                if (m_stringHashTable.Count == 0)
                {
                    Init(applicationID);
                }
                // Returns the cached hashtable object itself, so a caller's changes reach later
                // lookups; null means nothing was loaded.
                msghashtbl =  m_stringHashTable.Count > 0 ? m_stringHashTable : msghashtbl;
            }
            catch (Exception ex)
            {
                m_Error = ex.Message;
            }
            return msghashtbl;
        }

        #region Private Functions
        private string GetSOVersion()
        {
            return (string)GetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_SODI,
                    RegKey_CurrentSOVersion);
        }

        private bool HasOffice64()
        {
            return Util.HasOffice64();
        }
        /// <summary>
        /// Reads svcVersion, then Version, from the machine's Internet Explorer key; a value such
        /// as "10.0" gives true, and a missing key or unparsable value ends in the catch and gives
        /// false.
        /// </summary>
        private bool HasIE10()
        {
            bool hasIE10 = false;
            try
            {
                RegistryKey ieKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer", false);
                //Try svcVersion first as it is indicative of the true version after the most recent update
                string version = (string)ieKey.GetValue("svcVersion", string.Empty);
                //If svcVersion is null or empty(key doesn't exist), use the original Version value
                if (string.IsNullOrEmpty(version))
                    version = (string)ieKey.GetValue("Version", string.Empty);
                ieKey.Close();

                if (!string.IsNullOrEmpty(version))
                {
                    Version ieVersion = new Version(version);
                    hasIE10 = ieVersion.Major == 10;
                }
            }
            catch (Exception)
            {
                //Could not read registry value
            }
            return hasIE10;
        }

        private string CommonProgramFilesPath()
        {
            string commonProgramFilesPath = string.Empty;
            try
            {
                // An 8-byte IntPtr means a 64-bit process; PROCESSOR_ARCHITEW6432 is set for a
                // 32-bit process on a 64-bit OS.
                if ((8 == IntPtr.Size) || (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
                {
                    //I am 64 bit app if Os Is 64 bit if Microsoft change this behaviour. will not work
                    commonProgramFilesPath = HasOffice64() ? (Environment.GetEnvironmentVariable("CommonProgramW6432") ?? Environment.GetEnvironmentVariable("CommonProgramFiles"))
                        : Environment.GetEnvironmentVariable("CommonProgramFiles(x86)");
                }
                else
                {
                    //I am 32 bit app may be running in correct 32 Bit Office or A 64 Bit Os
                    commonProgramFilesPath = Environment.GetEnvironmentVariable("CommonProgramFiles");
                }

                // With both checks true the path becomes the parent folder plus "Common Files",
                // e.g. a common files folder under C:\Program Files yields C:\Program Files\Common
                // Files.
                if (HasOffice64() && HasIE10())
                {
                    // An exception here or above is swallowed, and whatever path was set before it
                    // is returned.
                    commonProgramFilesPath = Path.Combine(Directory.GetParent(commonProgramFilesPath).FullName, "Common Files");
                }
            }
            catch (Exception)
            {
                //ignore error
            }
            return commonProgramFilesPath;
        }

        private object GetRegValue(RegistryKey RootKey, string regpath, string regkey)
        {
            // Delegates to the shared library's registry helper with the given root, subkey path
            // and value name.
            return Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(RootKey, regpath, regkey);
        }
        #endregion
    }
}
