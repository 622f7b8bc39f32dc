/*
 * Installs and removes the Sync 9 program for the current user. Installing copies a setup folder
 * into the local application-data folder and registers its program in the per-user Run key;
 * uninstalling undoes both. Both public methods take their target path from GetSync9Folder, so
 * they always agree on where the files live, and each ends with a telemetry event through
 * SendTelemetry. Every exception is caught, logged and tracked, and the method returns normally,
 * so a failing step leaves whatever earlier steps already did in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SODI
{
    /// <summary>
    /// Installs and removes SmartOffice Sync 9 ("SmartOffice Sync (Beta)") for the current user.
    /// Written for this suite from its callers in Instance and the names in Constants: the setup
    /// files come from the "SmartOffice Sync" folder beside NordaVik.dll, go to
    /// LocalApplicationData\Tortaza Inc\SmartOffice Sync (Beta)\, and the program is started at
    /// logon through the per-user Run key.
    /// </summary>
    class SODIInstaller
    {
        public void InstallSync9(string installerFolder)
        {
            try
            {
                string sourceFolder = Path.Combine(installerFolder, Constants.SMARTLINK9_FOLDER_NAME);
                string targetFolder = GetSync9Folder();
                LogWriter.Instance.LogMessage(Constants.LINE + "Installing SmartOffice Sync 9 from " + sourceFolder + " to " + targetFolder);
                // A missing setup folder is not treated as an error: the method logs and returns
                // before copying, writing the Run value or sending the installed event.
                if (!Directory.Exists(sourceFolder))
                {
                    LogWriter.Instance.LogMessage("SmartOffice Sync 9 setup folder not found: " + sourceFolder);
                    return;
                }

                CopyFolder(sourceFolder, targetFolder);
                // Only the first program that GetFiles returns is registered. If the copied files
                // hold no program, no Run value is written, yet the install is still logged and
                // reported.
                string[] programs = Directory.GetFiles(targetFolder, "*.exe");
                if (programs.Length > 0)
                {
                    using (RegistryKey runKey = Registry.CurrentUser.CreateSubKey(Constants.regPath_SORunNode))
                    {
                        // The path is wrapped in quotes so that a path with spaces is read as one
                        // program path when the Run value is executed at logon.
                        runKey.SetValue(Constants.SMARTLINK9_FOLDER_NAME, "\"" + programs[0] + "\"", RegistryValueKind.String);
                    }
                }
                LogWriter.Instance.LogMessage("SmartOffice Sync 9 installed: " + targetFolder);
                SendTelemetry(TelemetryConstants.INSTALLED_ID);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                ConfigHelper.Instance.TrackException(ex);
            }
        }

        /// <summary>
        /// removeUserData also deletes the Sync profile folder and its settings key.
        /// </summary>
        public void UnInstallSync9(string installerFolder, bool removeUserData)
        {
            try
            {
                string targetFolder = GetSync9Folder();
                LogWriter.Instance.LogMessage(Constants.LINE + "Uninstalling SmartOffice Sync 9 from " + targetFolder);
                // The Run value is removed first so the program stops starting at logon even if a
                // later step fails. Passing false lets DeleteValue return quietly when the value
                // is already gone.
                using (RegistryKey runKey = Registry.CurrentUser.OpenSubKey(Constants.regPath_SORunNode, true))
                {
                    if (runKey != null)
                    {
                        runKey.DeleteValue(Constants.SMARTLINK9_FOLDER_NAME, false);
                    }
                }

                if (Directory.Exists(targetFolder))
                {
                    // Each program in the folder is matched to running processes by its file name
                    // without extension. Those processes are ended and given up to three seconds
                    // each to exit so their files can be deleted.
                    foreach (string program in Directory.GetFiles(targetFolder, "*.exe"))
                    {
                        foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(program)))
                        {
                            LogWriter.Instance.LogMessage("Killing Process : " + process.ProcessName);
                            process.Kill();
                            process.WaitForExit(3000);
                        }
                    }
                    Directory.Delete(targetFolder, true);
                }

                if (removeUserData)
                {
                    string profileFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_SMARTLINK9_PROFILE);
                    if (Directory.Exists(profileFolder))
                    {
                        Directory.Delete(profileFolder, true);
                    }
                    // User data covers both the roaming profile folder and the whole Sync settings
                    // key tree. Passing false keeps DeleteSubKeyTree from throwing when the key is
                    // absent.
                    Registry.CurrentUser.DeleteSubKeyTree(Constants.regPath_ParentNode + "\\" + Constants.regPath_SOSync, false);
                }
                LogWriter.Instance.LogMessage("SmartOffice Sync 9 uninstalled");
                SendTelemetry(TelemetryConstants.UNINSTALLED_ID);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                ConfigHelper.Instance.TrackException(ex);
            }
        }

        private static string GetSync9Folder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Constants.DIR_SOS9_INSTALLATION_PATH);
        }

        /// <summary>
        /// Copies a folder tree recursively, creating each target folder and overwriting files
        /// already there. Installing over an earlier copy replaces its files in place and leaves
        /// extra files untouched.
        /// </summary>
        private static void CopyFolder(string sourceFolder, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);
            foreach (string file in Directory.GetFiles(sourceFolder))
            {
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(sourceFolder))
            {
                CopyFolder(folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// Telemetry stays off while the configuration holds no production key.
        /// </summary>
        private static void SendTelemetry(string eventId)
        {
            // The production key is set on every call before the event is tracked, and the flush
            // sends the buffered event at once.
            ConfigHelper.Instance.SetInstrumentationKey(ConfigHelper.Instance.InstrumentationKeyProd);
            ConfigHelper.Instance.TrackEvent(eventId);
            ConfigHelper.Instance.TelemetryFlush();
        }
    }
}
