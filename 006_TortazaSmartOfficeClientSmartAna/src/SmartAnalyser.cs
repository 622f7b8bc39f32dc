using System;
using System.Linq;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;
using Tortaza.SmartOffice.Client.SmartAnalyser8Lib;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// The class is exposed to COM with an AutoDual class interface. Registered callers create it
    /// by this Guid and ProgId, and the dual interface layout follows the order and signatures of
    /// the public members, so changing either breaks clients bound to the old layout.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("81F8D761-F590-4E5F-B22E-0A6432F09503"),
    ProgId("Tortaza.SmartOffice.SmartAnalyze8.Analyzer")]
    public class SmartAnalyser : IObjectSafety
    {
        #region " Member Variables "

        const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        const int S_OK = 0;
        #endregion " Member Variables "

        #region " IObjectSafety Implementation "

        /// <summary>
        ///     Allows a client site to determine whether an object is safe for use. Object safety is a feature
        ///     of COM objects that can work when used in a container. By default, if a COM object is scriptable
        ///     (i.e., exposes the IDispatch interface), it is unsafe for use in a container. By implementing the
        ///     IObjectSafety interface, an object allows it to be determined whether or not it is safe to be
        ///     scripted. In addition, it allows the safety options of an object to be explicitly set.
        /// </summary>
        /// <param name="riid">interface identifier (IID) of for retrieving safety options for the desired interface.</param>
        /// <param name="pdwSupportedOptions">bit field that the object sets to indicate the safety options it supports.</param>
        /// <param name="pdwEnabledOptions">bit field that the object sets to indicate the safety options that are currently active.</param>
        /// <returns>S_OK.</returns>
        int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        ///     Allows a client site to explicitly set the safety options an object will adopt when instantiated.
        /// </summary>
        /// <param name="riid">interface identifier (IID) of for processing safety options for the desired interface.</param>
        /// <param name="dwOptionSetMask">bit field that the container uses to indicate which safety options will be changed.</param>
        /// <param name="dwEnabledOptions">bit field that indicates the options being enabled.</param>
        /// <returns>S_OK.</returns>
        int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return S_OK;
        }

        #endregion " IObjectSafety Implementation "

        /// <summary>
        /// First analyzes the PC using the corporate Id derived from the installation URL.
        /// Then the results are displayed in a result in the browser
        /// </summary>
        public void AnalyzePC()
        {
            // Public entry points log and swallow every exception, so a COM or script caller never
            // sees a failure and only the log shows it.
            try
            {
                Util.LogMessage("SmartAnalyser8 started.");
                AnalyzePCEx(GetCorporateID());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        int GetCorporateID()
        {
            // The value 1 is the fallback when the install URL value is missing or matches no
            // token. It also applies when a map lookup below throws, since corpID is only assigned
            // after a lookup succeeds.
            int corpID = 1;
            string installHost = string.Empty;
            try
            {


                // Convert.ToString turns a missing (null) value into an empty string, so the check
                // below covers both cases.
                installHost = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_SAINSTALLURL, Constants.RegKey_SA_URL));
                if (!string.IsNullOrEmpty(installHost))
                {
                    // Matching is case-insensitive and anywhere in the value, and the first match
                    // wins, so a URL containing guardian maps through the GUARDIAN key.
                    if (installHost.IndexOf(Constants.BRINONOR, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        corpID = XMLManager.Instance.CorporateMap[Constants.BRINONOR];
                    }
                    else if (installHost.IndexOf(Constants.SALESSUPPORTJP, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        corpID = XMLManager.Instance.CorporateMap[Constants.SALESSUPPORTJP];
                    }
                    else if (installHost.IndexOf(Constants.GUARDIAN, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        corpID = XMLManager.Instance.CorporateMap[Constants.GUARDIAN];
                    }
                    else if (installHost.IndexOf(Constants.TELRIREX, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        corpID = XMLManager.Instance.CorporateMap[Constants.TELRIREX];
                    }
                    else if (installHost.IndexOf(Constants.DRATATIA, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        corpID = XMLManager.Instance.CorporateMap[Constants.DRATATIA];
                    }
                    else
                    {
                        corpID = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return corpID;
        }

        public void AnalyzePCEx(int corpId)
        {
            try
            {
                // The corp id lives on the shared XMLManager instance. It is set before the steps
                // below so they run against this corp rather than one left from an earlier call.
                XMLManager.Instance.CorpID = corpId;
                ProgressBar.Start(string.Empty);
                TrustedSitesInfo trustedSitesInfo = new TrustedSitesInfo();
                trustedSitesInfo.AddSitesToTrustedList("7");
                QueryEngine qe = new QueryEngine();
                qe.Run();
                // This is read after qe.Run() has finished and kept for the launch step below.
                bool showFixButton = XMLManager.Instance.ShowFixButton;
                string xmlFile = XMLManager.Instance.SaveXML();

                string tempDirPath = Path.Combine(Path.GetTempPath(), Constants.DIR_TEMP);
                if (!Directory.Exists(tempDirPath))
                {
                    // CreateDirectory builds every missing level of the nested DIR_TEMP path in
                    // one call.
                    Directory.CreateDirectory(tempDirPath);
                }

                string outFile = Path.Combine(tempDirPath, Constants.HTML_FILE_NAME);

                XslCompiledTransform myXslTransform = new XslCompiledTransform();
                XmlTextReader reader = new XmlTextReader(new StringReader(Resources.Resource.ReportTemplateXSLT));
                myXslTransform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
                // Transform(string, string) reads the XML from the path SaveXML returned and
                // writes the HTML to outFile, replacing any existing file.
                myXslTransform.Transform(xmlFile, outFile);

                reader.Close();

                ProgressBar.End();

                // launch the HTML result
                if (File.Exists(outFile))
                {
                    if (showFixButton)
                    {
                        Util.DisableIEProtectedMode();
                    }

                    Util.DisableIEWelcomeScreen();
                    string iexplorePath = string.Empty;
                    iexplorePath = Path.Combine(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetProgramFilesPath(), @"Internet Explorer\iexplore.exe ");
                    Process p = new Process();

                    p.StartInfo.FileName = iexplorePath.ToString();
                    p.EnableRaisingEvents = false;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.Arguments = outFile;
                    p.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Clears prohibited caches from the client PC
        /// </summary>
        public void ClearCache()
        {
            try
            {
                ProgressBar.Start(string.Empty);
                // A process can only load native code of its own bitness, so the export is picked
                // to match the running process.
                if (System.Environment.Is64BitProcess)
                {
                    Windows.Native.CleanCacheEx64();
                }
                else
                {
                    Windows.Native.CleanCacheEx();
                }
                ProgressBar.End();
                // This is reached only if the cache call returned without throwing; failures go
                // only to the log.
                MessageBox.Show(ResourceHelper.MSG_CLEARCACHE_SUCCESSFULLY, ResourceHelper.MSG_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Fixes all settings mentioned in setting.xml to perform Smart Office functions in Internet Explorer
        /// </summary>
        public void FixIESettings(int corpId)
        {
            try
            {

                corpId = GetCorporateID();

                TrustedSitesInfo trustedSitesInfo = new TrustedSitesInfo();
                XMLManager.Instance.CorpID = corpId;
                trustedSitesInfo.AddSitesToTrustedList();
                IESettings iesettings = new IESettings();
                iesettings.FixIESettings();

                // The restart notice is shown only when IESettings reports that a setting needs
                // it.
                if (iesettings.PromptRestart)
                {
                    MessageBox.Show(ResourceHelper.MSG_PROMPTRESTART, ResourceHelper.MSG_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                string exepath = string.Empty;
                exepath = Path.Combine(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetProgramFilesPath(), @"Tortaza Inc\SmartOffice Desktop Integration\SmartAnalyzerLauncher.exe ");
                Process p = new Process();

                p.StartInfo.FileName = exepath;
                p.EnableRaisingEvents = false;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.StartInfo.UseShellExecute = true;
                p.Start();
                
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // This runs on success and failure alike, so the log is flushed before control
                // returns to the COM caller.
                Util.LogFlush();
            }
        }

        public void UploadLogFile(int corpId)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }


        /// <summary>
        /// Opens the Tortaza Inc/Temp folder where the zip file is stored
        /// </summary>
        public void OpenTempFolder()
        {
            try
            {
                // This is the folder AnalyzePCEx writes the report to. It is not created here, so
                // it exists only after an analysis has run.
                string tempPath = Path.Combine(Path.GetTempPath(), Constants.DIR_TEMP);
                string win_path = System.Environment.GetEnvironmentVariable("WINDIR");

                System.Diagnostics.Process pr = new System.Diagnostics.Process()
                {
                    StartInfo =
                      {
                          FileName = win_path + "\\explorer.exe",
                          Arguments = tempPath
                      }
                };
                pr.Start();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Removes any disabled Add-Ins from the DisableItems registry key
        /// and unblocks them and sets them to never be disabled by office
        /// </summary>
        public void RepairPlugins()
        {
            try
            {
                #region " Get office version"

                // CurVer is read from HKEY_CLASSES_ROOT without write access. A missing key leaves
                // officeRk null and the 12.0 default in place.
                RegistryKey officeRk = Registry.ClassesRoot.OpenSubKey(Constants.REG_PATH_OUTLOOK, false);
                //setting default
                //default for Outlook 2007
                string officeVersion = "12.0";
                string RegValue = officeRk != null ? (string)officeRk.GetValue(string.Empty, string.Empty) : string.Empty;

                if (!string.IsNullOrEmpty(RegValue))
                {
                    // This keeps the text after the last dot, so Outlook.Application.14 gives
                    // 14.0. A value with no dot gives the whole value plus .0, since LastIndexOf
                    // returns -1.
                    officeVersion = RegValue.Substring(RegValue.LastIndexOf(".") + 1).Trim() + ".0";
                }
                if (officeRk != null)
                    officeRk.Close();

                #endregion " Get office version"

                // offRegPath will have "Software\Microsoft\Office\12.0" OR
                // "Software\Microsoft\Office\14.0"
                string offRegPath = string.Format(@"Software\Microsoft\Office\{0}", officeVersion);

                RegistryKey rkBaseKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Registry.CurrentUser);
                // The key is opened for write with full control because its subtree is deleted and
                // written below. OpenSubKey returns null when this Office app has no Resiliency
                // key, and that app is then skipped.
                RegistryKey rkOutlook = rkBaseKey.OpenSubKey(
                    offRegPath + @"\Outlook\Resiliency", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
                if (rkOutlook != null)
                {
                    // Remove Disabled Items tree
                    rkOutlook.DeleteSubKeyTree("DisabledItems", false);
                    Util.LogMessage("DisabledItems deleted from Outlook Resiliency");

                    // DisabledItems is removed before the allow list is written, and the
                    // Resiliency key stays open until WriteToDontDisableList has written into it.
                    // DeleteSubKeyTree with false does not throw when DisabledItems is absent.
                    WriteToDontDisableList(rkOutlook, Constants.REG_PATH_OUTLOOK_ADDIN);
                    rkOutlook.Close();
                }
                    
                RegistryKey rkWord = rkBaseKey.OpenSubKey(
                    offRegPath + @"\Word\Resiliency", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
                if (rkWord != null)
                {
                    // Remove Disabled Items tree
                    rkWord.DeleteSubKeyTree("DisabledItems", false);
                    Util.LogMessage("DisabledItems deleted from Word Resiliency");

                    WriteToDontDisableList(rkWord, Constants.REG_PATH_WORD_ADDIN);
                    rkWord.Close();
                }
                   
                RegistryKey rkExcel = rkBaseKey.OpenSubKey(
                    offRegPath + @"\Excel\Resiliency", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
                if (rkExcel != null)
                {
                    // Remove Disabled Items tree
                    rkExcel.DeleteSubKeyTree("DisabledItems", false);
                    Util.LogMessage("DisabledItems deleted from Excel Resiliency");

                    WriteToDontDisableList(rkExcel, Constants.REG_PATH_EXCEL_ADDIN);
                    rkExcel.Close();
                }

                // The base key is closed only after all three child keys are closed. The success
                // message appears even when none of the three apps had a Resiliency key.
                rkBaseKey.Close();

                MessageBox.Show(ResourceHelper.MSG_ADDINSREPAIRED, ResourceHelper.MSG_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        void OpenDefaultMailClient(string ZipFileURL)
        {
            Mapi32Ex MailMessage = new Mapi32Ex();
            string MailSubject = Constants.MailSubject;
            string MailBody = Constants.MailBody;        

            MailMessage.AddAttachment(ZipFileURL);

            // A positive return is treated as failure; its text is logged and nothing is shown to
            // the user.
            if (MailMessage.SendMailPopup(MailSubject, MailBody) > 0)
                Util.LogMessage(MailMessage.GetLastError());
        }

        void Upload(string ZipFileURL, string userName, string zipFileName)
        {
            if (File.Exists(ZipFileURL))
            {
                FTPConnect ftp = new FTPConnect();
                ProgressBar.Start(string.Empty);
                bool res = ftp.Upload(userName, zipFileName);
                ProgressBar.End();
                string strResult = string.Empty;
                if (res)
                {
                    strResult = ResourceHelper.MSG_FILEUPLOAD_SUCCESSFULLY;
                }
                else
                {
                    strResult = ResourceHelper.MSG_FILEUPLOAD_FAILED;
                }
                MessageBox.Show(strResult, ResourceHelper.MSG_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The modal result message comes first, and the mail window with the zip attached
                // opens only after the user dismisses it, as the fallback for a failed upload.
                if (!res)
                {
                    OpenDefaultMailClient(ZipFileURL);
                }
                    
            }
            else
            {
                MessageBox.Show(ResourceHelper.MSG_FILEUPLOAD_ZIPFAILED, ResourceHelper.MSG_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Make Tortaza SmartOffice COM/VSTO Add-Ins eligible for always load by marking their names in
        /// DoNotDisableAddinList registry key of either Outlook/ Excel or Word's Resiliency key
        /// </summary>
        /// <param name="AddinResiliencyKey"></param>
        /// <param name="AddinRegPath"></param>
        void WriteToDontDisableList(RegistryKey AddinResiliencyKey, string AddinRegPath)
        {
            try
            {
                // Add-in registrations are read from HKEY_LOCAL_MACHINE, while the names are
                // written into the caller's HKEY_CURRENT_USER Resiliency key.
                RegistryKey rkBaseKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Registry.LocalMachine);

                // COM Addin regpath
                // Excel:   HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Excel\Addins
                // Word:    HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Word\Addins
                // outlook: HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Outlook\Addins

                // In 64bit platform, 32bit Excel addins and Office are installed in Wow6432Node which is a reflection of HKLM\SOFTWARE\Wow6432Node
                // Change Regpath ? 32bit Addin regpath
                // Excel:   HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Office\Excel\Addins
                // Word:    HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Office\Word\Addins
                // outlook: HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Office\Outlook\Addins

                // 64bit platform 64bit Excel addins are installed in HKLM\SOFTWARE\Microsoft\Office\Excel\Addins 
                if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.Is64bitPlatform() && !Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64())
                {
                    // This runs only on 64-bit Windows with 32-bit Office, where
                    // Software\Microsoft\Office\Excel\Addins becomes
                    // Software\Wow6432Node\Microsoft\Office\Excel\Addins. Replace is
                    // case-sensitive and hits every occurrence of Software.
                    AddinRegPath = AddinRegPath.Replace("Software", @"Software\Wow6432Node");
                }

                // Get the name of each addin under COM AddinRegPath

                RegistryKey rkOfficeAddin = rkBaseKey.OpenSubKey(AddinRegPath);
                // A missing add-in key makes OpenSubKey return null and this line throw; the catch
                // logs it and no name is written.
                foreach (string s in rkOfficeAddin.GetSubKeyNames())
                {
                    // Key names compare without case (Mono's registry gives them back in lower case).
                    if (s.IndexOf("SmartOffice.", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // Each matching add-in key name becomes a DWORD value of 1 under
                        // DoNotDisableAddinList in the Resiliency key.
                        Util.SetRegistryValue(AddinResiliencyKey, "DoNotDisableAddinList", s, 1, RegistryValueKind.DWord, false);
                        Util.LogMessage(s + " added to DoNotDisableAddinList for : " + AddinResiliencyKey.Name);
                    }
                }
                rkOfficeAddin.Close();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
