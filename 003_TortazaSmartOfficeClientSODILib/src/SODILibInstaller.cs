/*
 * Registers and unregisters a set of COM-visible assemblies and one native COM DLL in an
 * installation folder, for use by the .NET installer infrastructure. Install saves the
 * DP_TargetDir parameter into the state dictionary under "TargetDir". Commit, Uninstall and
 * Rollback read that entry back, run regasm or regsvr32 over each listed file that exists, and
 * either write or remove per-user registry values. Whether the 32-bit or Framework64 regasm is
 * used depends on two flags computed in the constructor. Errors inside the helper steps are caught
 * and logged rather than propagated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using Tortaza.SmartOffice.Client.TortazaUtil;

namespace Tortaza.SmartOffice.Client.SODILib
{
    /// <summary>
    /// RunInstaller(true) lets InstallUtil and setup custom actions find and run this installer
    /// class.
    /// </summary>
    [RunInstaller(true)]
    public class SODILibInstaller : Installer
    {
        /// <summary>
        /// When true, regasmPath is switched from the Framework folder to the Framework64 folder,
        /// so assemblies are registered for 64-bit clients.
        /// </summary>
        private bool _HasOffice64 = false;
        /// <summary>
        /// Decides whether SmartOfficeLink7.dll goes to the 32-bit regasm, and whether other
        /// assemblies are also registered for 32-bit clients when Office is 64-bit.
        /// </summary>
        private bool _HasIE10 = false;
        private IContainer components;

        /// <summary>
        /// Installer constructor
        /// </summary>
        public SODILibInstaller()
        {
            // Creates the components container that Dispose releases later.
            InitializeComponent();

            // Both flags are computed again each time an instance is created, so an uninstall
            // routes assemblies the same way as the install only if detection gives the same
            // results both times.
            _HasOffice64 = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64();
            _HasIE10 = Tortaza.SmartOffice.Client.TortazaUtil.Util.HasIE10();
        }

        /// <summary>
        /// Called after the Install method of the installers. 
        /// Override this method to finish up your custom installation process.
        /// </summary>
        /// <param name="savedState">Dictionary holds the state or properties on the computer to be saved.</param>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            // Reads the directory that Install stored, and collapses each doubled backslash, so
            // "C:\\App\\" becomes "C:\App\". If the key is missing, the indexer yields null and
            // ToString throws before any work is done.
            string sTargerDir = savedState["TargetDir"].ToString().Replace(@"\\", @"\");
            // Registration runs first; the custom parameter step that follows writes only registry
            // values and does not depend on it.
            InstallCommonFiles(sTargerDir);
            ProcessCustomParams();
        }

        /// <summary>
        /// Reverses the changes made by the Install method. Override this method to perform any additional 
        /// undo actions necessary for your custom installation.
        /// </summary>
        /// <param name="savedState">Dictionary holds the state or properties on the computer to be saved.</param>
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);            
            // Uses the same saved-state key and normalisation as Commit, so uninstall targets the
            // folder that was registered.
            string sTargerDir = savedState["TargetDir"].ToString().Replace(@"\\", @"\");
            UnInstallCommonFiles(sTargerDir);
        }
        
        /// <summary>
        /// Performs the installation
        /// </summary>
        /// <param name="stateSaver">Dictionary holds the state or properties on the computer to be saved.</param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // If DP_TargetDir was not passed, the parameter lookup yields null and ToString
            // throws, which fails the install.
            stateSaver.Add("TargetDir", Context.Parameters["DP_TargetDir"].ToString());
        }

        /// <summary>
        /// Reverses the changes made by the Install method if the installation did not complete successfully. 
        /// Override this method to perform any additional undo actions necessary for your custom installation.
        /// </summary>
        /// <param name="savedState">Dictionary holds the state or properties on the computer to be saved.</param>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
            // Rollback undoes registration the same way as Uninstall, including stopping processes
            // and deleting the startup value.
            string sTargerDir = savedState["TargetDir"].ToString().Replace(@"\\", @"\");
            UnInstallCommonFiles(sTargerDir);
        }

        #region Custom Methods ...

        /// <summary>
        /// Registers the installed components
        /// </summary>
        private void InstallCommonFiles(string sTargetDir)
        {
            string filePath = string.Empty;
            try
            {
                // The subfolder named by Constants.DIR_INSTALLATION_PATH under the target
                // directory holds every file this class registers.
                string installationDirectory = Path.Combine(sTargetDir, Constants.DIR_INSTALLATION_PATH);
                // GetRuntimeDirectory ends with a separator, so plain concatenation gives a path
                // like "...\Framework\<version>\regasm.exe" for the runtime running the installer.
                string regasmPath = RuntimeEnvironment.GetRuntimeDirectory() + "regasm.exe";
                string regasm32 = regasmPath;
                if (_HasOffice64)
                {
                    // Replaces every "Framework" in the path, turning
                    // "...\Framework\<version>\regasm.exe" into
                    // "...\Framework64\<version>\regasm.exe". regasm32 keeps the unmodified path.
                    regasmPath = regasmPath.Replace("Framework", "Framework64");
                }

                LogWriter.Instance.LogMessage(Constants.LINE + "Framework registration tool path: " + regasmPath);
                // This native DLL is registered with regsvr32 rather than regasm, and only when
                // the current culture is Japanese.
                string[] ezimie = new string[] {"ezimie.dll"};
                string[] commonLayerfiles = new string[] { "SmartOfficeLink7.dll", "SOUpdater.exe", 
                    "SmartBridge7.dll", "SODMBridge7.dll", "SOBridge.dll",
                    "SOCacheLib.dll", "EZSORC32.dll", "SBDXOLink.dll", 
                    "SmartBridgeDXO.exe", "SOProLauncher.exe"};
                // Only the files in this subset get the /tlb switch, so regasm also exports a type
                // library for them.
                string[] tlbfiles = new string[] { "SmartOfficeLink7.dll", "SmartBridge7.dll", 
                    "SOBridge.dll", "SODMBridge7.dll", "SBDXOLink.dll" };

                try
                {                                        
                    // Register EACH individual component, as this is how we are going to upgrade our applications
                    for (int i = 0; i < ezimie.Length; i++)
                    {
                        string compName = ezimie[i].ToString().Trim();
                        if(compName.Equals("ezimie.dll", StringComparison.OrdinalIgnoreCase) && !IsJapaneseLocale())
                        {
                            continue; // Skip this file from further processing
                        }

                        filePath = Path.Combine(installationDirectory, compName);

                        // A listed file that is absent is skipped without logging, so partial
                        // installs register whatever is present.
                        if (File.Exists(filePath))
                        {
                            // /s switch for silent install
                            string arguments = " /s \"" + filePath + "\"";
                            
                            LogWriter.Instance.LogMessage(Constants.LINE);
                            // WaitForExit is false, so regsvr32 is only started. The success
                            // message that follows means it was launched, not that registration
                            // finished.
                            CallRegSvr32("regsvr32", arguments, false);
                            LogWriter.Instance.LogMessage(filePath + " -->  COM registered successfully");
                        }
                    }

                    // The ArrayList only serves Contains lookups. These compare exact strings,
                    // which match because the names come from the same literals.
                    ArrayList list = new ArrayList();
                    list.AddRange(tlbfiles);

                    for (int i = 0; i < commonLayerfiles.Length; i++)
                    {
                        string compName = commonLayerfiles[i].ToString().Trim();
                        filePath = Path.Combine(installationDirectory, compName);

                        if (File.Exists(filePath))
                        {
                            // /tlb switch is used for generating type libraries
                            string arguments = list.Contains(compName) ? " /codebase /tlb \"" + filePath + "\"" 
                                :  " /codebase \"" + filePath + "\"";

                            LogWriter.Instance.LogMessage(Constants.LINE + "Component path with reg arguments: " + arguments);

                            // SmartOfficeLink7.dll is registered once: with the 32-bit regasm when
                            // IE10 is present, otherwise with regasmPath. Without Office64,
                            // regasmPath equals regasm32, so it is 32-bit either way.
                            if (compName.Equals("SmartOfficeLink7.dll", StringComparison.OrdinalIgnoreCase))
                            {
                                if (_HasIE10) 
                                {
                                    CallRegAsm(regasm32, arguments, true); 
                                }
                                else
                                {
                                    CallRegAsm(regasmPath, arguments, true); 
                                }
                            }
                            else if (compName.Equals("SOBridge.dll", StringComparison.OrdinalIgnoreCase))
                            {
                                // With 64-bit Office, SOBridge.dll is registered by both regasm
                                // builds; otherwise it is registered once.
                                if (_HasOffice64) { CallRegAsm(regasm32, arguments, true); }
                                CallRegAsm(regasmPath, arguments, true);
                            }
                            else
                            {
                                CallRegAsm(regasmPath, arguments, true);
                                // Other files always go through regasmPath. They are registered
                                // for 32-bit clients as well only when both flags are set; without
                                // Office64 the second call would repeat the same tool.
                                if (_HasOffice64 && _HasIE10) { CallRegAsm(regasm32, arguments, true); }
                            }
                        }
                    }

                    string temp = installationDirectory.Replace(@"\\", @"\");
                    // The value is the quoted full path of SOFileManager.exe, so a path containing
                    // spaces stays one token. CleanUpProcess deletes this same value on uninstall.
                    string MyValue = "\"" + Path.Combine(temp, "SOFileManager.exe") + "\"";

                    // Runs only if registration above did not throw, because any exception in the
                    // loops skips straight to the catch.
                    SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.regPath_StartupNode, Constants.regKey_SOFileManager, MyValue, RegistryValueKind.String);
                }
                catch (Exception ex)
                {
                    // filePath still holds the last file processed, so the log shows where
                    // registration stopped; the remaining files are not attempted.
                    LogWriter.Instance.LogMessage(filePath + " -->  error\n" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogMessage(filePath + " -->  error\n" + ex.Message);
            }
        }

        private void UnInstallCommonFiles(string sTargetDir)
        {
            string filePath = string.Empty;
            try
            {
                string installationDirectory = Path.Combine(sTargetDir, Constants.DIR_INSTALLATION_PATH);                
                // Stops running processes and removes the startup value before unregistering, so
                // files in use are released first.
                CleanUpProcess(installationDirectory);

                string regasmPath = RuntimeEnvironment.GetRuntimeDirectory() + "regasm.exe";
                // Points to the v2.0.50727 folder next to the current runtime folder; for example
                // "...\Framework\<version>\regasm.exe" becomes
                // "...\Framework\v2.0.50727\regasm.exe".
                string regasmPath20 = Path.Combine(Directory.GetParent(regasmPath).Parent.FullName, @"v2.0.50727\regasm.exe");
                string regasm32 = regasmPath;
                string regasm20_32 = regasmPath20;
                if (_HasOffice64)
                {
                    regasmPath = regasmPath.Replace("Framework", "Framework64");
                    // Applies the same Framework64 swap to the v2.0 path; the *_32 copies keep the
                    // original paths.
                    regasmPath20 = regasmPath20.Replace("Framework", "Framework64");
                }

                // Unregister each individual component, as this is how we are going to uninstall our applications
                string[] ezimie = new string[] {"ezimie.dll"};
                // This list adds SmartAnalyser.exe. The tlb list below omits SBDXOLink.dll, so
                // that file is unregistered without /tlb and its .tlb file is not deleted.
                string[] commonLayerfiles = new string[] { "SmartOfficeLink7.dll", "SOUpdater.exe", 
                    "SmartBridge7.dll", "SODMBridge7.dll", "SOBridge.dll",
                    "SOCacheLib.dll", "SmartAnalyser.exe", "EZSORC32.dll", 
                    "SBDXOLink.dll", "SmartBridgeDXO.exe", "SOProLauncher.exe"};
                string[] tlbfiles = new string[] { "SmartOfficeLink7.dll", "SmartBridge7.dll", 
                    "SOBridge.dll", "SODMBridge7.dll" };

                try
                {
                    ArrayList list = new ArrayList();
                    list.AddRange(tlbfiles);

                    for (int i = 0; i < commonLayerfiles.Length; i++)
                    {
                        string compName = commonLayerfiles[i].ToString().Trim();
                        filePath = Path.Combine(installationDirectory, compName);

                        if (File.Exists(filePath))
                        {
                            // /tlb switch is used for generating type libraries
                            string arguments = list.Contains(compName) ?  " /unregister /tlb \"" + filePath + "\""
                                : " /unregister \"" + filePath + "\"";
                            
                            LogWriter.Instance.LogMessage(Constants.LINE + "Component path with reg arguments: " + arguments);

                            // Uses the same routing as InstallCommonFiles, so each assembly is
                            // unregistered by the regasm builds chosen under the current flags.
                            if (compName.Equals("SmartOfficeLink7.dll", StringComparison.OrdinalIgnoreCase))
                            {
                                if (_HasIE10) 
                                {
                                    CallRegAsm(regasm32, arguments, true); 
                                }
                                else
                                {
                                    CallRegAsm(regasmPath, arguments, true); 
                                }
                            }
                            else if (compName.Equals("SOBridge.dll", StringComparison.OrdinalIgnoreCase))
                            {
                                if (_HasOffice64) { CallRegAsm(regasm32, arguments, true); }
                                CallRegAsm(regasmPath, arguments, true);
                            }
                            else
                            {
                                CallRegAsm(regasmPath, arguments, true);
                                if (_HasOffice64 && _HasIE10) { CallRegAsm(regasm32, arguments, true); }
                            }

                            // Delete generated TLB file
                            if (list.Contains(compName))
                            {
                                try
                                {
                                    FileInfo fInfo = new FileInfo(filePath);
                                    // Swaps the extension for ".tlb", so "<dir>\SOBridge.dll"
                                    // becomes "<dir>\SOBridge.tlb". Replace acts on every
                                    // occurrence of the extension text in the full path.
                                    string toDelFile = fInfo.FullName.Replace(fInfo.Extension, ".tlb");
                                    // File.Delete does not throw when the file is absent. The
                                    // surrounding try keeps any other failure from stopping the
                                    // loop.
                                    File.Delete(toDelFile);
                                    LogWriter.Instance.LogMessage(toDelFile + " -->  TLB File Deleted successfully");
                                }
                                catch (Exception ex)
                                {
                                    LogWriter.Instance.LogException(ex);
                                }
                            }
                        }
                    }

                    // This file is handled separately because it is unregistered with the v2.0
                    // regasm rather than the current runtime's regasm.
                    filePath = Path.Combine(installationDirectory, "AsposeLibEx2.exe");
                    if (File.Exists(filePath))
                    {
                        string arguments = " /unregister \"" + filePath + "\"";
                        LogWriter.Instance.LogMessage(Constants.LINE + "Component path with reg arguments(v2.0): " + arguments);
                        CallRegAsm(regasmPath20, arguments, true);
                        if (_HasOffice64 && _HasIE10) { CallRegAsm(regasm20_32, arguments, true); }
                    }

                    // Unregister EACH individual component registered
                    for (int i = 0; i < ezimie.Length; i++)
                    {
                        // The native DLL is unregistered last, reversing the install order, and
                        // with the same Japanese-culture condition, so the two steps stay
                        // symmetric.
                        string compName = ezimie[i].ToString().Trim();
                        if (compName.Equals("ezimie.dll", StringComparison.OrdinalIgnoreCase) && !IsJapaneseLocale())
                        {
                            continue; // Skip this file from further processing
                        }

                        filePath = Path.Combine(installationDirectory, compName);

                        if (File.Exists(filePath))
                        {
                            // /u unregistering & /s for silent uninstall
                            string arguments = " /u /s \"" + filePath + "\"";
                            
                            LogWriter.Instance.LogMessage(Constants.LINE);
                            // /u unregisters and /s suppresses dialogs. As during install,
                            // regsvr32 is started but not awaited.
                            CallRegSvr32("regsvr32", arguments, false);
                            LogWriter.Instance.LogMessage(filePath + " -->  COM unregistered successfully");
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Instance.LogException(ex);
                }

            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Stops SOFileManager, deletes its startup registry value, starts SmartBridgeDXO.exe with
        /// /u if present, then kills the process named by Constants.app_SBDXO. A failure in any
        /// step skips the steps after it.
        /// </summary>
        private void CleanUpProcess(string dirPath)
        {
            try
            {
                // SOFileManager Process cleanup
                KillProcess(Constants.app_SOFileManager);
                SmartOfficeClientLib.Registry.DeleteRegKey(Registry.CurrentUser, Constants.regPath_StartupNode, Constants.regKey_SOFileManager);

                // SBDXOLink Cleanup
                string sbdxolinkPath = Path.Combine(dirPath, "SmartBridgeDXO.exe");
                LogWriter.Instance.LogMessage("Starting cleanup process: " + sbdxolinkPath);
                if (File.Exists(sbdxolinkPath))
                {
                    // Process.Start returns without waiting for the /u run to finish before the
                    // kill call below.
                    Process.Start(sbdxolinkPath, "/u");
                }
                else
                {
                    LogWriter.Instance.LogMessage("File not found : " + sbdxolinkPath);
                }
                KillProcess(Constants.app_SBDXO);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To kill an already running process 
        /// </summary>
        /// <param name="sProcessName"></param>
        private void KillProcess(string sProcessName)
        {
            try
            {
                // GetProcessesByName takes a name without the ".exe" extension. An empty result
                // means nothing is running and nothing is logged.
                Process[] procAry = Process.GetProcessesByName(sProcessName);
                if(procAry.Length > 0)
                {
                    // Only the first matching process is killed; any other instances keep running.
                    Process proc = procAry[0];
                    LogWriter.Instance.LogMessage("Killing Process : " + sProcessName);                 
                    proc.Kill();
                    // Blocks without a timeout until the killed process exits, then Close releases
                    // the handle.
                    proc.WaitForExit();
                    proc.Close();
                    LogWriter.Instance.LogMessage("Killed : " + sProcessName);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Method to call the .NET Framework Tool for Assembly Registration
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Arguments"></param>
        private void CallRegAsm(string FileName, string Arguments, bool WaitForExit)
        {
            try
            {
                Process myProcess = new Process();
                ProcessStartInfo myProcessInfo = myProcess.StartInfo;

                myProcessInfo.FileName = FileName;
                myProcessInfo.Arguments = Arguments;
                myProcess.StartInfo.CreateNoWindow = true;
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                myProcessInfo.UseShellExecute = false;
                myProcessInfo.RedirectStandardOutput = true;

                myProcess.Start();
                // ReadToEnd returns only when the child closes its output, so it waits for regasm
                // in practice. Reading before WaitForExit avoids a stall when the output pipe
                // fills.
                string output = myProcess.StandardOutput.ReadToEnd();

                if (WaitForExit)
                {
                    // A bounded wait of 3000 ms; the method continues after that even if the
                    // process has not exited.
                    myProcess.WaitForExit(3000);
                }

                LogWriter.Instance.LogMessage(output);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Method to call the COM server registration tool
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Arguments"></param>
        private void CallRegSvr32(string FileName, string Arguments, bool WaitForExit)
        {
            try
            {
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = FileName;
                myProcess.StartInfo.Arguments = Arguments;
                myProcess.StartInfo.CreateNoWindow = true;
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                myProcess.StartInfo.UseShellExecute = false;

                myProcess.Start();

                if (WaitForExit)
                {
                    myProcess.WaitForExit(3000);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds a CultureInfo from the current thread's LCID and compares its three-letter ISO
        /// language name with "jpn". Any exception is logged and the result stays false.
        /// </summary>
        private bool IsJapaneseLocale()
        {
            bool isJapaneseLocale = false;
            try
            {
                isJapaneseLocale = (new CultureInfo((Thread.CurrentThread.CurrentCulture.LCID)).ThreeLetterISOLanguageName.Equals(
                        "jpn", StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return isJapaneseLocale;
        }

        /// <summary>
        /// Copies the optional DNC and SSO installer parameters into registry values, targeting the
        /// installing user's hive when an appData parameter identifies it.
        /// </summary>
        private void ProcessCustomParams()
        {
            try
            {
                string sid = string.Empty;
                if (this.Context.Parameters.ContainsKey("appData"))
                {
                    string sAppData = this.Context.Parameters["appData"].ToString().Replace(@"\\", @"\");
                    string sProfilePath = sAppData.Substring(0, sAppData.IndexOf(@"\AppData"));

                    // With a SID, values are written under HKEY_USERS\<sid>, so they reach that
                    // user's hive even when the installer runs under another account.
                    sid = Util.GetSIDFromProfilePath(sProfilePath);
                    LogWriter.Instance.LogMessage("ProfilePath: " + sProfilePath);
                    LogWriter.Instance.LogMessage("SID: " + sid);
                }

                if (this.Context.Parameters.ContainsKey("DNC"))
                {
                    string regPath = @"SOFTWARE\Tortaza Inc\SODI";
                    string regKey = "ShowDNC";
                    string dncValue = this.Context.Parameters["DNC"];
                    // An empty value writes nothing, leaving any existing registry value
                    // unchanged.
                    if (!string.IsNullOrEmpty(dncValue))
                    {
                        LogWriter.Instance.LogMessage("Custom param 'DNC' found : " + dncValue);
                        if(!string.IsNullOrEmpty(sid))
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.Users, sid + @"\" + regPath, regKey, dncValue, RegistryValueKind.String);
                        }
                        else
                        {
                            // Without a SID the value goes to the hive of the account running the
                            // installer.
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, regPath, regKey, dncValue, RegistryValueKind.String);
                        }
                    }
                }

                if (this.Context.Parameters.ContainsKey("SSO"))
                {
                    string regPath = @"SOFTWARE\Tortaza Inc\ClickOnce Deployment";
                    string regKey = "IsSSOEnabled";
                    string ssoValue = this.Context.Parameters["SSO"];
                    // Same rule as DNC: skipped when empty, otherwise written as a string under
                    // the SID's hive or HKEY_CURRENT_USER.
                    if (!string.IsNullOrEmpty(ssoValue))
                    {
                        LogWriter.Instance.LogMessage("Custom param 'SSO' found : " + ssoValue);
                        if (!string.IsNullOrEmpty(sid))
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.Users, sid + @"\" + regPath, regKey, ssoValue, RegistryValueKind.String);
                        }
                        else
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, regPath, regKey, ssoValue, RegistryValueKind.String);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container created by InitializeComponent only on explicit disposal,
            // then lets the base installer clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that the Dispose override later releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
