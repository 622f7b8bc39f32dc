/*
 * Gathers environment facts for a diagnostic report and writes them into the PropertyMap entries
 * of a ColumnMap. The facts are .NET Framework versions, MSXML registrations, program paths with
 * build numbers, interop assembly versions, add-in lists and a few other components.
 * PopulateApplicationInfo picks one Populate method by handler name; that method walks the map's
 * DefaultColumnMap keys and sets each entry's Value, and where a prerequisite is missing it clears
 * Match and sets an install text and LinkURL. The default map is then added as a single row,
 * except for add-ins, which add one row per add-in found. The framework and program-path handlers
 * stage results in the shared _htList dictionary, pass it to SetPropertyValue and then clear it,
 * so those three steps must run in that order. Every method catches and logs its own exceptions
 * rather than letting them reach the caller.
 */
#region REFERENCES
using System;
using System.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Win32;
using System.IO;
#endregion

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    #region CLASS : ApplicationInfo
    /// <summary>
    /// This class ApplicationInfo is used to populate the list for the application info.
    /// </summary>
    internal class ApplicationInfo
    {
        #region enum eMSOfficeVersion
        /// <summary>
        /// MS Office version number
        /// </summary>
        internal enum eMSOfficeVersion
        {
            /// <summary>
            /// GetPIADownloadURL casts these values to int and compares them with the number
            /// returned by the Outlook or Word version lookup; any number with no member here gives
            /// an empty download URL.
            /// </summary>
            OFFICE2003 = 11,
            OFFICE2007 = 12,
            OFFICE2010 = 14,
        }
        #endregion

        #region enum eMSOfficeProduct
        /// <summary>
        /// MS Office Product
        /// </summary>
        internal enum eMSOfficeProduct
        {
            /// <summary>
            /// Used only to choose which version lookup GetPIADownloadURL runs before picking a
            /// URL.
            /// </summary>
            OUTLOOK = 1,
            WORD = 2,
        }
        #endregion

        #region Variable declaration
        /// <summary>
        /// Scratch map shared by the framework and program-path handlers. Its keys are the same
        /// strings as the DefaultColumnMap keys, so SetPropertyValue can match them, and its values
        /// are the display text. It is filled, read by SetPropertyValue and then cleared on each
        /// use, because a later Add of an existing key would throw.
        /// </summary>
        Dictionary<string, string> _htList = new Dictionary<string, string>();
        #endregion

        #region METHOD : PopulateApplicationInfo

        /// <summary>
        /// This method PopulateApplicationInfo is used to populate the application info details.
        /// </summary>
        /// <param name="handlerName">holds the handlername</param>
        /// <param name="oColumnMap">holds the columnmap</param>
        /// <returns>nothing</returns>
        public void PopulateApplicationInfo(string handlerName, ColumnMap oColumnMap)
        {
            // Each Populate method catches its own exceptions, so a failed lookup normally still
            // lets the default row be added below; this outer catch only logs what escapes the
            // dispatch or AddRow.
            try
            {
                // Only the add-in handler turns this off, because it adds its own rows, one per
                // add-in, instead of one row holding the whole default map.
                bool bAddToDataSource = true;
                // A handler name with no matching case leaves the map untouched, and its default
                // values are still added as a row below.
                switch (handlerName)
                {
                    //Get the .Net framework Version
                    case "DotNetFramework":
                        PopulateFrameworkVersion(oColumnMap);
                        break;
                    //Get the MSXml Version                    
                    case "MSXML":
                        PopulateMSXMLVersion(oColumnMap);
                        break;
                    //Get the MS Office version                    
                    case "MicrosoftOfficeVersion":
                        PopulateMSOfficeVersion(oColumnMap);
                        break;
                    //Get the MS Interop Version                    
                    case "MicrosoftInteropVersion":
                        PopulateMSInteropVersion(oColumnMap);
                        break;
                    //Get the ADDINS Version                    
                    case "AddinsInfo":
                        PopulateMSOfficeAddins(oColumnMap);
                        bAddToDataSource = false;
                        break;
                    //Get the LotusNotes Version                    
                    case "LotusNotes":
                        PopulateNotesVersion(oColumnMap);
                        break;
                    //Get the SDI version                    
                    case "SDI":
                        PopulateSDIVersion(oColumnMap);
                        break;
                    case "MISC":
                        PopulateComponentVersion(oColumnMap);
                        break;
                }
                if (bAddToDataSource)
                {
                    // The row is built from DefaultColumnMap after the handler has changed its
                    // PropertyMap objects in place, so their updated Value, Match and LinkURL go
                    // into this row.
                    oColumnMap.AddRow(oColumnMap.MapName, oColumnMap.DefaultColumnMap);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateFrameworkVersion
        /// <summary>
        /// This method PopulateFrameworkVersion is used to get and assign the .net framework version
        /// </summary>
        /// <param name="oStruct">columnmap object</param>
        private void PopulateFrameworkVersion(ColumnMap oStruct)
        {
            // The not-available text that is actually shown is set inside SetPropertyValue, not
            // here.
            string noInstall = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                // The registry scan runs only when the shared map is empty. Because the map is
                // cleared at the end of this method, every call rescans the registry.
                if (_htList.Count == 0)
                    GetFrameworkVersions();

                // Copies the staged framework versions onto the matching keys such as "20",
                // "4Client" and "4Full", and marks missing ones as not available.
                SetPropertyValue(oStruct);
                // Clearing here keeps framework keys from leaking into the next handler that uses
                // _htList.
                _htList.Clear();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : GetFrameworkVersions
        /// <summary>
        /// This method GetFrameworkVersions is used to get the framework version.
        /// </summary>
        private void GetFrameworkVersions()
        {
            try
            {
                // Opens the framework setup key read-only. If the key is missing, OpenSubKey
                // yields null, and the null call inside GetListFromRegistry is caught and logged
                // there, which leaves _htList empty.
                RegistryKey oReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Constants.REG_PATH_DOTNETFRAMEWORK, false);
                // An empty relative path marks the top level, where each key is cut down to a
                // two-character version key.
                GetListFromRegistry(oReg, string.Empty);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region METHOD : GetListFromRegistry
        /// <summary>
        /// This method GetListFromRegistry is used to get the list of installed frameworks
        /// </summary>
        private void GetListFromRegistry(RegistryKey hk, string relPath)
        {
            // Walks the key tree depth-first and adds one _htList entry for each subkey that has a
            // Version value. The _htList key is built from the subkey's path relative to the
            // framework root.
            try
            {
                // Nested levels are joined with "/". Later, the presence of "/" tells the key
                // builder whether an entry came from the top level or from a deeper level.
                if (relPath != "")
                    relPath += "/";

                // If hk is null, or any call in this loop throws, the catch below ends the scan at
                // this level, but entries added so far stay in _htList.
                foreach (string strSubKey in hk.GetSubKeyNames())
                {
                    // Subkeys whose names contain "1033" or "Setup" are skipped, and their
                    // children are not searched either.
                    if (!strSubKey.Contains("1033") && !strSubKey.Contains("Setup"))
                    {
                        string strFrameWork = string.Empty;
                        RegistryKey hk_NET = hk.OpenSubKey(strSubKey, false);
                        // Reads the key's default value. A key marked "deprecated" in any letter
                        // case is skipped together with its whole subtree.
                        string subKey = Convert.ToString(hk_NET.GetValue(string.Empty));

                        if (!string.Equals(subKey, "deprecated", StringComparison.OrdinalIgnoreCase))
                        {
                            object objSP = hk_NET.GetValue("SP");
                            object objVersion = hk_NET.GetValue("Version");
                            string versionVal = string.Empty;

                            // Both branches build the same display text; they differ only in
                            // whether the relative path is put in front of the subkey name.
                            if (objVersion != null && string.IsNullOrEmpty(relPath))
                            {
                                strFrameWork = strSubKey;
                                // Example: Version "2.0.50727", SP 2 and Install 1 give
                                // TXT_VERSION + " 2.0.50727 " + TXT_SERVICEPACK + "2 " +
                                // TXT_INSTALL. 1.Equals(...) is true only when the registry value
                                // comes back as a boxed int equal to 1, for example a DWORD; a
                                // string "1" does not match.
                                versionVal = ResourceHelper.TXT_VERSION + " " + objVersion.ToString() + " " +
                                                             (objSP != null ? ResourceHelper.TXT_SERVICEPACK + objSP.ToString() : "") +
                                                             (1.Equals(hk_NET.GetValue("Install")) ? " " + ResourceHelper.TXT_INSTALL : "");
                            }
                            else if (objVersion != null && !string.IsNullOrEmpty(relPath))
                            {
                                // Here relPath already ends with "/", so a subkey "Client" under
                                // "v4" becomes "v4/Client".
                                strFrameWork = relPath + strSubKey;
                                versionVal = ResourceHelper.TXT_VERSION + " " + objVersion.ToString() + " " +
                                                             (objSP != null ? ResourceHelper.TXT_SERVICEPACK + objSP.ToString() : "") +
                                                             (1.Equals(hk_NET.GetValue("Install")) ? " " + ResourceHelper.TXT_INSTALL : "");
                            }

                            //add to hashtable...
                            if (!string.IsNullOrEmpty(versionVal))
                            {
                                //build the key
                                strFrameWork = strFrameWork.Replace("v", "");
                                // Every lowercase "v" and every "." is removed, not just the
                                // leading ones. For example, "v2.0.50727" becomes "2050727" and
                                // "v4/Client" becomes "4/Client".
                                strFrameWork = strFrameWork.Replace(".", "");

                                if (!strFrameWork.Contains("/"))
                                {
                                    // Top-level keys keep only their first two characters, so
                                    // "2050727" becomes "20". A name with fewer than two
                                    // characters left makes Substring throw, which the catch below
                                    // logs; that also ends this level's loop.
                                    strFrameWork = strFrameWork.Substring(0, 2);
                                }
                                else
                                {
                                    // Nested keys drop the separator, so "4/Client" becomes
                                    // "4Client" and "4/Full" becomes "4Full", which are the keys
                                    // SetPropertyValue handles.
                                    strFrameWork = strFrameWork.Replace("/", "");
                                }

                                //add to the hash table
                                if (!_htList.ContainsKey(strFrameWork))
                                {
                                    // When two registry keys reduce to the same string, the first
                                    // one enumerated is kept and later ones are ignored.
                                    _htList.Add(strFrameWork, versionVal);
                                }
                            }

                            // The recursion runs even when this key had no Version value, so
                            // versions stored only on child keys such as Client and Full are still
                            // found.
                            GetListFromRegistry(hk_NET, relPath + strSubKey);
                            // The child key is closed only after its whole subtree has been
                            // scanned.
                            hk_NET.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region METHOD : PopulateMSXMLVersion
        /// <summary>
        /// This method PopulateMSXMLVersion is used to get and assign the MSXML Version
        /// </summary>
        /// <param name="oColumnMap">columnmap object</param>
        private void PopulateMSXMLVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    // Each matched key looks up one registry path through GetMSXMLVersion, which
                    // returns only the literal "Installed" or an empty string, never a real
                    // version number.
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string strMSXMLVersion = string.Empty;

                    switch (strPropVal)
                    {
                        case "MSXML30":
                            strMSXMLVersion = GetMSXMLVersion(Constants.REG_PATH_MSXML_30);
                            // For the 3.0, 4.0 and 5.0 entries a missing registration is shown
                            // only as not available; Match is left as it was.
                            item.Value = string.IsNullOrEmpty(strMSXMLVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strMSXMLVersion;
                            break;

                        case "MSXML40":
                            strMSXMLVersion = GetMSXMLVersion(Constants.REG_PATH_MSXML_40);
                            item.Value = string.IsNullOrEmpty(strMSXMLVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strMSXMLVersion;
                            break;

                        case "MSXML50":
                            strMSXMLVersion = GetMSXMLVersion(Constants.REG_PATH_MSXML_50);
                            item.Value = string.IsNullOrEmpty(strMSXMLVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strMSXMLVersion;
                            break;

                        // Only the 6.0 entry counts as a prerequisite: if it is missing, the entry
                        // is flagged as a mismatch and given the download link.
                        case "MSXML60":
                            strMSXMLVersion = GetMSXMLVersion(Constants.REG_PATH_MSXML_60);
                            if (string.IsNullOrEmpty(strMSXMLVersion))
                            {
                                item.Match = false;
                                item.Value = ResourceHelper.InstallationText;
                                item.LinkURL = ResourceHelper.MSXML6_URL;
                            }
                            else
                            {
                                item.Value = strMSXMLVersion;
                            }

                            break;

                    }

                }


            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateMSOfficeVersion
        /// <summary>
        /// This method PopulateMSOfficeVersion is used to get and assign the MS Office version
        /// </summary>
        /// <param name="oColumnMap">propertymap object</param>
        private void PopulateMSOfficeVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string officeVersion = string.Empty;

                    switch (strPropVal)
                    {
                        case "Excel":
                            // The program path comes from a ProgID lookup. When the file exists, a
                            // build number and a bitness suffix are appended, for example
                            // "...\\prog.exe (Build 14.0.7015.1000)" plus whatever GetExeBitness
                            // returns.
                            string strPath = GetComponentPath(Constants.PROGID_EXCEL);
                            string build = string.Empty;
                            if (File.Exists(strPath))
                            {
                                build = " (Build " + Util.GetVersionNumber(strPath, true) + ")";
                                build += Util.GetExeBitness(strPath);
                                strPath += build;
                            }
                            // The path is staged even when the file does not exist. An empty path
                            // later shows as not available, while a non-empty path that does not
                            // exist is shown as it is, with no build and no year suffix. Add
                            // throws if _htList still holds this key.
                            _htList.Add(strPropVal, strPath);
                            break;

                        case "Outlook":
                            string outPath = GetComponentPath(Constants.PROGID_OUTLOOK);
                            string outBuild = string.Empty;
                            if (File.Exists(outPath))
                            {
                                outBuild = " (Build " + Util.GetVersionNumber(outPath, true) + ")";
                                outBuild += Util.GetExeBitness(outPath);
                                outPath += outBuild;
                            }
                            _htList.Add(strPropVal, outPath);
                            break;
                        case "Word":
                            string strWordPath = GetComponentPath(Constants.PROGID_WORD);
                            if (File.Exists(strWordPath))
                            {
                                string strWordBuild = " (Build " + Util.GetVersionNumber(strWordPath, true) + ")";
                                strWordBuild += Util.GetExeBitness(strWordPath);
                                strWordPath += strWordBuild;
                            }
                            _htList.Add(strPropVal, strWordPath);
                            break;


                    }

                }


                // SetPropertyValue adds a year to the entry's Display text based on the "Build
                // NN.0" part staged above, so the build text format must stay as it is.
                SetPropertyValue(oColumnMap);
                // The clear is skipped if an exception is thrown first; any entries left over
                // would make the next Add for the same key throw.
                _htList.Clear();

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateMSInteropVersion
        /// <summary>
        /// This method PopulateMSInteropVersion is used to get and assign the MS Interop Version
        /// </summary>
        /// <param name="oColumnMap">columnmap object</param>
        private void PopulateMSInteropVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string strInteropVersion = string.Empty;

                    switch (strPropVal)
                    {
                        case "Excel":
                            // GetInteropVersion returns an empty string when the assembly query or
                            // version read fails, so a failure and a missing assembly are shown
                            // the same way.
                            strInteropVersion = GetInteropVersion(Constants.GAC_ASSEMBLYNAME_EXCELPIA);
                            item.Value = string.IsNullOrEmpty(strInteropVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strInteropVersion;
                            break;

                        case "Outlook":
                            strInteropVersion = GetInteropVersion(Constants.GAC_ASSEMBLYNAME_OUTLOOKPIA);
                            if (string.IsNullOrEmpty(strInteropVersion))
                            {
                                item.Match = false;
                                item.Value = ResourceHelper.InstallationText;
                                // The download link depends on the installed Outlook version; for
                                // a version number GetPIADownloadURL does not know, the link is
                                // empty.
                                item.LinkURL = GetPIADownloadURL(eMSOfficeProduct.OUTLOOK);
                            }
                            else
                            {
                                item.Value = strInteropVersion;
                            }

                            break;

                        case "Word":
                            strInteropVersion = GetInteropVersion(Constants.GAC_ASSEMBLYNAME_WORDPIA);
                            if (string.IsNullOrEmpty(strInteropVersion))
                            {
                                item.Match = false;
                                item.Value = ResourceHelper.InstallationText;
                                item.LinkURL = GetPIADownloadURL(eMSOfficeProduct.WORD);
                            }
                            else
                            {
                                item.Value = strInteropVersion;
                            }

                            break;

                        case "Extensibility":
                            strInteropVersion = GetInteropVersion(Constants.GAC_ASSEMBLYNAME_EXTENSIBILITY);
                            item.Value = string.IsNullOrEmpty(strInteropVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strInteropVersion;
                            break;

                        case "Shared Addin Extensibility":
                            // This entry is filled only when Util.IsOfficeBelow2010 returns true;
                            // otherwise it keeps whatever the default map held.
                            if (Util.IsOfficeBelow2010())
                            {
                                strInteropVersion = GetSharedAddinVersion();
                                if (string.IsNullOrEmpty(strInteropVersion))
                                {
                                    string smartAnalyzerInstallPath = string.Empty;
                                    // The install link is a base URL read from a CurrentUser
                                    // registry value, followed by a fixed suffix. If the value is
                                    // missing, the link is just the suffix.
                                    smartAnalyzerInstallPath = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_SAINSTALLURL, Constants.RegKey_SA_URL));

                                    item.Match = false;
                                    item.Value = ResourceHelper.InstallationText;
                                    item.LinkURL = smartAnalyzerInstallPath + Constants.SHARED_ADDIN_EXTENSIBILITY_URL;
                                }
                                else
                                {
                                    item.Value = strInteropVersion;
                                }
                            }
                            break;
                        // Only when Util.IsOfficeBelow2010 returns false is the runtime checked;
                        // otherwise the entry is shown as not available.
                        case "VSTO":
                            // VSTO Runtime Version Number
                            if (!Util.IsOfficeBelow2010())
                            {
                                // Starts as true so that finding the runtime's DWORD value alone
                                // is enough to report it as installed.
                                bool IsVSTOInstalled = true;
                                // On a 64-bit platform a separate registry path is read; both
                                // paths read the same value name as a DWORD.
                                if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.Is64bitPlatform())
                                    strInteropVersion = Util.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_VSTO_64bitOS, Constants.REG_KEY_VSTO, RegistryValueKind.DWord);
                                else
                                    strInteropVersion = Util.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_VSTO, Constants.REG_KEY_VSTO, RegistryValueKind.DWord);

                                if (string.IsNullOrEmpty(strInteropVersion))
                                {
                                    Util.LogMessage("VSTO runtime version not found, checking for main version.");
                                    // The fallback path is a format string: on a 64-bit platform
                                    // "Wow6432Node\" is put into it, otherwise an empty string is.
                                    var runtimePath = Constants.regPath_VSTO40;
                                    if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.Is64bitPlatform())
                                        runtimePath = string.Format(runtimePath, @"Wow6432Node\");
                                    else
                                        runtimePath = string.Format(runtimePath, string.Empty);
                                    string strVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, runtimePath, Constants.regKey_Version));
                                    if (!string.IsNullOrEmpty(strVersion))
                                    {
                                        // Version parsing throws on a malformed string. The outer
                                        // catch then logs it and stops the loop, so any later keys
                                        // keep their default values.
                                        Version installedVSTOVersion = new Version(strVersion);
                                        Version expectedVSTOVersion = new Version("10.0.40820");
                                        // Compares against a fixed minimum version. An older
                                        // installed version counts as not installed, an equal or
                                        // newer one as installed.
                                        IsVSTOInstalled = installedVSTOVersion >= expectedVSTOVersion;
                                        Util.LogMessage("Installed VSTO Version is : " + installedVSTOVersion.ToString());
                                        Util.LogMessage("Is VSTO Installed : " + IsVSTOInstalled);
                                    }
                                    else
                                    {
                                        IsVSTOInstalled = false;
                                    }
                                }
                                // The entry is flagged only when the DWORD lookup found nothing
                                // and the fallback did not confirm an installation.
                                if (string.IsNullOrEmpty(strInteropVersion) && !IsVSTOInstalled)
                                {
                                    item.Match = false;
                                    item.Value = ResourceHelper.InstallationText;
                                    item.LinkURL = ResourceHelper.VSTO_URL;
                                }
                                else
                                {
                                    // The entry shows the generic installed text, not the version
                                    // number that was read.
                                    item.Value = ResourceHelper.TXT_INSTALL;
                                }
                            }
                            else
                            {
                                item.Value = ResourceHelper.MSG_NOTAVAILABLE;
                            }
                            break;


                    }

                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateNotes
        /// <summary>
        /// This method PopulateNotes is used to get and assign the notes version
        /// </summary>
        /// <param name="oColumnMap">columnmap object</param>
        private void PopulateNotesVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string NotesPath = string.Empty;

                    switch (strPropVal)
                    {
                        case "Notes":
                            // Unlike the program-path handler, this one adds only the build
                            // number, no bitness suffix, and writes straight to the entry instead
                            // of going through _htList.
                            NotesPath = GetComponentPath(Constants.PROGID_LOTUS);
                            if (File.Exists(NotesPath))
                            {
                                string NotesBuild = " (Build " + Util.GetVersionNumber(NotesPath, true) + ")";
                                NotesPath += NotesBuild;
                                item.Value = NotesPath;
                            }
                            else
                            {
                                item.Value = ResourceHelper.MSG_NOTAVAILABLE;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion


        #region METHOD : PopulateMDACVersion
        /// <summary>
        /// This method PopulateMDACVersion is used to get and assign the MDAC Version
        /// </summary>
        /// <param name="oColumnMap">columnmap object</param>
        private void PopulateMDACVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string strMDACVersion = string.Empty;

                    switch (strPropVal)
                    {
                        case "MDAC":
                            // The MDAC value is shown exactly as read from the registry, with
                            // not-available shown when it is empty.
                            strMDACVersion = GetMDACVersion();
                            item.Value = string.IsNullOrEmpty(strMDACVersion) ? ResourceHelper.MSG_NOTAVAILABLE : strMDACVersion;
                            break;
                        case "ACEOLEDB":
                            // The ACE OLE DB check runs only when Util.IsOfficeBelow2010 returns
                            // false; otherwise this entry keeps its default value.
                            if (!Util.IsOfficeBelow2010())
                            {
                                // Checks whether the file registered for the ProgID exists on
                                // disk. A missing registration or file flags the entry and gives
                                // it a download link.
                                if (File.Exists(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid(Constants.PROGID_ACEOLEDB)))
                                {
                                    item.Value = ResourceHelper.TXT_INSTALL;
                                }
                                else
                                {
                                    item.Match = false;
                                    item.Value = ResourceHelper.InstallationText;
                                    item.LinkURL = ResourceHelper.ACEOLEDB_URL;
                                }
                            }
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateComponentVersion
        /// <summary>
        /// This method PopulateComponentVersion is used to get and assign the Component Version
        /// </summary>
        /// <param name="oColumnMap">propertymap object</param>
        private void PopulateComponentVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string componentVal = string.Empty;

                    switch (strPropVal)
                    {
                        case "FontArial":
                            // These two fixed sentences are shown as they are, not localised
                            // through ResourceHelper.
                            componentVal = CheckArialFontPathIfInstalled() ? "Font Arial Unicode MS is installed" : "Font Arial Unicode MS is not installed";
                            item.Value = componentVal;
                            break;

                        case "Adobe":
                            // When the file exists, its build number is appended; when it does
                            // not, the entry is flagged and linked to the reader download URL.
                            var adobepath = GetComponentPath(Constants.PROGID_ADOBEREADER);
                            if (File.Exists(adobepath))
                            {
                                var build = " (Build " + Util.GetVersionNumber(adobepath, true) + ")";
                                adobepath += build;
                                item.Value = adobepath;
                            }
                            else
                            {
                                item.Match = false;
                                item.Value = ResourceHelper.InstallationText;
                                item.LinkURL = Constants.ADOBE_READER_URL;
                            }
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : PopulateSDIVersion
        /// <summary>
        /// This method PopulateSDIVersion is used to get and assign the SDI Version
        /// </summary>
        /// <param name="oColumnMap">propertymap object</param>
        private void PopulateSDIVersion(ColumnMap oColumnMap)
        {
            try
            {

                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];
                    string sdiDetails = string.Empty;

                    switch (strPropVal)
                    {
                        case "SDI":
                            // Looks up the installed MSI version by a vendor name and product name
                            // pair; an empty result means not available.
                            sdiDetails = Util.GetInstalledMSIVersion("Tortaza Inc", "SmartOffice Desktop Integrations");
                            if (!String.IsNullOrEmpty(sdiDetails))
                            {
                                Version sdiVersion = new Version(sdiDetails);
                                // A three-part version string leaves Revision at -1. For example,
                                // "5.2.1234" has Major 5, Minor 2, Build 1234 and Revision -1, so
                                // it is rebuilt as 5.2.0.1234, with the third part moved to the
                                // end and a zero put in its place.
                                if (sdiVersion.Revision < 0)
                                {
                                    sdiVersion = new Version(sdiVersion.Major, sdiVersion.Minor, 0, sdiVersion.Build);
                                    sdiDetails = sdiVersion.ToString();
                                }
                            }
                            if (!string.IsNullOrEmpty(sdiDetails))
                            {
                                item.Value = sdiDetails;
                            }
                            else
                            {
                                item.Value = ResourceHelper.MSG_NOTAVAILABLE;
                            }
                            break;

                        case "SOMPC":
                            // Reads a value from a CurrentUser registry key and shows it as it is;
                            // an empty or missing value shows as not available.
                            string sompcVersion =
                                    Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_EBIXINC, Constants.TortazaSOMPCInstaller));

                            if (!string.IsNullOrEmpty(sompcVersion))
                            {
                                item.Value = sompcVersion;
                            }
                            else
                            {
                                item.Value = ResourceHelper.MSG_NOTAVAILABLE;
                            }
                            break;

                    }

                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : GetMSXMLVersion
        /// <summary>
        /// This method GetMSXMLVersion is used to check whether msxml is registered under the given path
        /// </summary>
        /// <param name="version">registry path of the msxml version</param>
        /// <returns>the msxml version</returns>
        private string GetMSXMLVersion(string version)
        {
            string msxmlVersion = string.Empty;

            try
            {
                // Reads the default value of the given path under ClassesRoot. Any non-empty value
                // is replaced by "Installed"; a missing key or an exception gives an empty string.
                msxmlVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, version, string.Empty));
                if (!string.IsNullOrEmpty(msxmlVersion))
                    msxmlVersion = "Installed";
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return msxmlVersion;
        }
        #endregion

        #region METHOD : GetMDACVersion
        /// <summary>
        /// This method GetMDACVersion is used to get the  MDAC version from the machine
        /// </summary>
        /// <returns>MDAC version</returns>
        private string GetMDACVersion()
        {
            string strMDACVersion = string.Empty;

            try
            {
                strMDACVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_MDAC, Constants.REG_KEY_MDAC));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                // Returns empty on failure so that callers show not available.
                return string.Empty;
            }

            return strMDACVersion;
        }
        #endregion

        #region METHOD : GetComponentVersion
        /// <summary>
        /// This method GetComponentVersion is used to get the component version
        /// </summary>
        /// <returns>returns the component version</returns>
        private string GetComponentVersion(string regPath)
        {
            // The result starts as not available and is replaced only when the registry value is
            // non-empty.
            string compVersion = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                string compRegVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, regPath, string.Empty));
                if (!string.IsNullOrEmpty(compRegVersion))
                {
                    //check whether the version availavle for MSG,WORD,EACH or not
                    int indVal = 0;

                    // If the first dot is at index 1, for example "A.B.12", the text after the
                    // last dot is taken, giving "12". Otherwise, for example
                    // "Word.Application.12", the text after the second dot is taken, also giving
                    // "12".
                    if (compRegVersion.IndexOf(".") == 1)
                    {
                        //if MSG,WORD
                        indVal = compRegVersion.LastIndexOf(".");
                        compVersion = compRegVersion.Substring(indVal + 1);
                    }
                    else
                    {
                        //if EXCEL
                        indVal = compRegVersion.IndexOf(".", compRegVersion.IndexOf(".") + 1);
                        // With one dot or no dot, the inner IndexOf returns -1, so Substring(0)
                        // returns the whole string.
                        compVersion = compRegVersion.Substring(indVal + 1);
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return compVersion;
        }
        #endregion

        #region METHOD : GetComponentPath
        /// <summary>
        /// This method GetComponentPath is used to get the component path
        /// </summary>
        /// <returns>the component path</returns>
        private string GetComponentPath(string progId)
        {
            string strPath = string.Empty;
            try
            {
                // An exception from the ProgID lookup is logged, and an empty path is returned;
                // callers then treat the program as missing because File.Exists is false.
                strPath = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid(progId);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return strPath;
        }
        #endregion

        #region METHOD : #CheckArialFontPathIfInstalled
        /// <summary>
        /// This method is used to Check if Arial Unicode is installed
        /// </summary>
        /// <returns>bool value</returns>
        private bool CheckArialFontPathIfInstalled()
        {
            try
            {
                // The font file is looked for under the windir environment folder's Fonts
                // directory. A missing file gives false, and any exception while building or
                // checking the path also gives false.
                var file = new FileInfo(Environment.GetEnvironmentVariable("windir") + "\\Fonts\\arialuni.ttf");
                return file.Exists;
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
                return false;
            }
        }
        #endregion

        #region METHOD : PopulateMSOfficeAddins
        /// <summary>
        /// This method PopulateMSOfficeAddins is used to get and assign the MS Office Addins
        /// </summary>
        /// <param name="oColumnMap">columnmap object</param>
        private void PopulateMSOfficeAddins(ColumnMap oColumnMap)
        {
            try
            {
                // The three product keys each get a CurrentUser scan followed by a LocalMachine
                // scan, so rows are added in that order. An add-in registered in both hives gives
                // two rows.
                foreach (string nodeName in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = nodeName.ToString();
                    PropertyMap item = oColumnMap.DefaultColumnMap[strPropVal];

                    switch (strPropVal)
                    {
                        case "Excel":
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_EXCEL_ADDIN, oColumnMap);
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_EXCEL_ADDIN, oColumnMap);
                            break;

                        case "Outlook":
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_OUTLOOK_ADDIN, oColumnMap);
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_OUTLOOK_ADDIN, oColumnMap);
                            break;
                        case "Word":
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_WORD_ADDIN, oColumnMap);
                            GetOfficeAddinsList(strPropVal, Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_WORD_ADDIN, oColumnMap);
                            break;

                    }

                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region METHOD : GetOfficeAddinsList
        /// <summary>
        /// This method GetOfficeAddinsList is used to get the Office AddIns List.
        /// </summary>
        private void GetOfficeAddinsList(string nodeName,RegistryKey regKey, string regPath, ColumnMap oColumnMap)
        {
            try
            {
                // If the add-in key is missing, OpenSubKey yields null, and the next line throws;
                // the catch logs a "not found" message for this product and hive.
                RegistryKey addindir = regKey.OpenSubKey(regPath, false);
                foreach (string regAddinKey in addindir.GetSubKeyNames())
                {
                    // A new dictionary is made for each add-in because AddRow receives it as that
                    // row's column set; reusing one dictionary would make Add throw on the
                    // repeated column names.
                    Dictionary<string, PropertyMap> oColMap = new Dictionary<string, PropertyMap>();

                    RegistryKey regAddinDetails = addindir.OpenSubKey(regAddinKey, false);
                    // Subkeys without a LoadBehavior value are skipped and produce no row.
                    Object addinNameObj = regAddinDetails.GetValue("LoadBehavior");
                    Object addinFriendlyNameObj = regAddinDetails.GetValue("FriendlyName");

                    if (addinNameObj != null)
                    {
                        string oName;
                        // The display name is the FriendlyName value if there is one, otherwise
                        // the subkey name.
                        if (addinFriendlyNameObj == null)
                        { oName = regAddinKey.ToString(); }
                        else
                        { oName = addinFriendlyNameObj.ToString(); }

                        PropertyMap pName = new PropertyMap();
                        pName.Value = nodeName;

                        PropertyMap pAddinName = new PropertyMap();
                        pAddinName.Value = oName;

                        PropertyMap pStatus = new PropertyMap();
                        // The LoadBehavior value is turned into a string and mapped to an enable
                        // or disable label; values the map does not list show as not available.
                        pStatus.Value = CheckAddinsStatus(addinNameObj.ToString());

                        oColMap.Add("Name", pName);
                        oColMap.Add("AddinName", pAddinName);
                        oColMap.Add("Enable", pStatus);
                        // Each add-in becomes its own row with columns Name (the product key),
                        // AddinName and Enable. An exception on any subkey ends the scan for this
                        // hive.
                        oColumnMap.AddRow(oColumnMap.MapName, oColMap);
                    }
                }

            }
            catch (Exception)
            {
                Util.LogMessage(nodeName + " addin not found in "+regKey.ToString());
            }
        }
        #endregion

        #region METHOD : GetPIADownloadURL
        /// <summary>
        /// Returns the PIA download url based on the MS Office Product
        /// </summary>
        /// <param name="eProduct">MS Office Product</param>
        /// <returns></returns>
        private string GetPIADownloadURL(eMSOfficeProduct eProduct)
        {
            string strDownloadURL = string.Empty;
            try
            {
                switch (eProduct)
                {
                    case eMSOfficeProduct.OUTLOOK:
                        // The version string must be a whole number; a non-numeric string makes
                        // Convert.ToInt32 throw, and the catch then returns an empty URL.
                        string strOutlookVersion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetOutlookVersion();

                        if (!string.IsNullOrEmpty(strOutlookVersion))
                        {
                            // Example: "12" matches the 2007 member and picks its URL, while "15"
                            // matches no case and leaves the URL empty.
                            switch (Convert.ToInt32(strOutlookVersion))
                            {
                                case (int)eMSOfficeVersion.OFFICE2003:
                                    strDownloadURL = Constants.PIA2003_URL;
                                    break;

                                case (int)eMSOfficeVersion.OFFICE2007:
                                    strDownloadURL = Constants.PIA2007_URL;
                                    break;

                                case (int)eMSOfficeVersion.OFFICE2010:
                                    strDownloadURL = Constants.PIA2010_URL;
                                    break;
                            }
                        }
                        break;

                    case eMSOfficeProduct.WORD:
                        string strWordVersion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetWordVersion();

                        if (!string.IsNullOrEmpty(strWordVersion))
                        {
                            switch (Convert.ToInt32(strWordVersion))
                            {
                                case (int)eMSOfficeVersion.OFFICE2003:
                                    strDownloadURL = Constants.PIA2003_URL;
                                    break;

                                case (int)eMSOfficeVersion.OFFICE2007:
                                    strDownloadURL = Constants.PIA2007_URL;
                                    break;

                                case (int)eMSOfficeVersion.OFFICE2010:
                                    strDownloadURL = Constants.PIA2010_URL;
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return strDownloadURL;

        }
        #endregion

        #region METHOD : GetInteropVersion
        /// <summary>
        /// This method GetInteropVersion is used to get the version of an interop assembly in the GAC
        /// </summary>
        /// <param name="assemblyName">name of the assembly</param>
        private string GetInteropVersion(string assemblyName)
        {
            string interopVersion = string.Empty;

            try
            {
                // The result of the GAC query is passed to Util.GetVersionNumber. If either call
                // throws, the empty starting value is returned.
                interopVersion = Util.GetVersionNumber(GACUtil.QueryAssemblyInfo(assemblyName), true);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return interopVersion;
        }

        #endregion

        #region METHOD : CheckAddinsStatus
        /// <summary>
        /// This method is used to Check the Addins Status
        /// </summary>
        /// <param name="loadBehavior"></param>
        /// <returns></returns>
        private string CheckAddinsStatus(string loadBehavior)
        {
            string bVal = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                // Of the listed values, "1", "3" and "9" map to enabled, and "0", "2", "8" and
                // "16" map to disabled. Any other string, such as "4", keeps the not-available
                // text.
                switch (loadBehavior)
                {
                    case "0":
                        bVal = ResourceHelper.DISPLAY_TYPE_DISABLE;
                        break;
                    case "1":
                        bVal = ResourceHelper.DISPLAY_TYPE_ENABLE;
                        break;
                    case "2":
                        bVal = ResourceHelper.DISPLAY_TYPE_DISABLE;
                        break;
                    case "3":
                        bVal = ResourceHelper.DISPLAY_TYPE_ENABLE;
                        break;
                    case "8":
                        bVal = ResourceHelper.DISPLAY_TYPE_DISABLE;
                        break;
                    case "9":
                        bVal = ResourceHelper.DISPLAY_TYPE_ENABLE;
                        break;
                    case "16":
                        bVal = ResourceHelper.DISPLAY_TYPE_DISABLE;
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return bVal;
        }
        #endregion

        #region METHOD : SetPropertyValue
        /// <summary>
        /// Sets the property value
        /// </summary>
        /// <param name="oColumnMap">propertymap object</param>
        private void SetPropertyValue(ColumnMap oColumnMap)
        {
            // Moves the staged _htList values onto the matching DefaultColumnMap entries. Keys
            // with no staged value are treated as not installed, and the handling depends on the
            // key.
            try
            {
                //each property inside a component
                foreach (string property in oColumnMap.DefaultColumnMap.Keys)
                {
                    string strPropVal = property.ToString();
                    PropertyMap pVal = oColumnMap.DefaultColumnMap[strPropVal];
                    string fwVal = string.Empty;

                    if (_htList.ContainsKey(strPropVal))
                    {
                        fwVal = _htList[strPropVal];
                    }

                    // A missing key and a staged empty string are treated the same way.
                    bool blNoVal = (string.IsNullOrEmpty(fwVal));
                    string noInstall = ResourceHelper.MSG_NOTAVAILABLE;

                    switch (strPropVal)
                    {
                        // The "20" and "4Client" keys, and any key handled by default, show the
                        // value or not-available; only "4Full" flags a missing value as a
                        // prerequisite with a link.
                        case "20":
                            pVal.Value = blNoVal ? noInstall : fwVal;
                            break;

                        case "4Client":
                            pVal.Value = blNoVal ? noInstall : fwVal;
                            break;

                        case "4Full":
                            if (blNoVal)
                            {
                                pVal.Match = false;
                                pVal.Value = ResourceHelper.InstallationText;
                                pVal.LinkURL = ResourceHelper.DOTNET46_URL;
                            }
                            else
                            {
                                pVal.Value = fwVal;
                            }
                            break;
                        case "Excel":
                        case "Word":
                        case "Outlook":
                            if (blNoVal)
                            {
                                pVal.Value = noInstall;
                                // The continue skips the year lookup for a missing program and
                                // goes straight to the next key.
                                continue;
                            }

                            pVal.Value = fwVal;
                            // The year suffix is chosen by a case-insensitive substring search of
                            // the staged build text. For example, "...(Build 14.0.7015.1000)" adds
                            // " 2010" to Display. A build number not listed here leaves Display
                            // unchanged.
                            if (fwVal.ToLower().Contains("build 11.0"))
                            {
                                // Display is appended to, not replaced, so the suffix is added to
                                // whatever text the entry already has.
                                pVal.Display = pVal.Display + " 2003";
                            }
                            else if (fwVal.ToLower().Contains("build 12.0"))
                            {
                                pVal.Display = pVal.Display + " 2007";
                            }
                            else if (fwVal.ToLower().Contains("build 14.0"))
                            {
                                pVal.Display = pVal.Display + " 2010";
                            }
                            else if (fwVal.ToLower().Contains("build 15.0"))
                            {
                                pVal.Display = pVal.Display + " 2013";
                            }
                            else if(fwVal.ToLower().Contains("build 16.0"))
                            {
                                pVal.Display = pVal.Display + " 2016";
                            }
                            break;
                        default:
                            pVal.Value = blNoVal ? noInstall : fwVal;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion


        #region METHOD : GetSharedAddinVersion
        /// <summary>
        /// This method GetSharedAddinVersion is used to get the installed shared add-in extensibility version
        /// </summary>
        /// <returns>the shared add-in extensibility version</returns>
        private string GetSharedAddinVersion()
        {
            string vstoVersion = string.Empty;

            try
            {
                // The platform check picks between the 64-bit and 32-bit registry paths; both read
                // the same value name under LocalMachine.
                if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.Is64bitPlatform())
                {
                    vstoVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_SHARED_ADDIN_EXTENSIBILITY_64bitOS, Constants.REG_KEY_SHARED_ADDIN_EXTENSIBILITY));
                }
                else
                {
                    vstoVersion = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_SHARED_ADDIN_EXTENSIBILITY, Constants.REG_KEY_SHARED_ADDIN_EXTENSIBILITY));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            // The result is empty when the value is missing or the lookup threw. The caller then
            // flags the entry and builds an install link.
            return vstoVersion;
        }
        #endregion
    }
    #endregion
}
