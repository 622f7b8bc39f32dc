/*
 * Supplies the COM registration hooks and the shared registry and file helpers for the
 * file-association launcher. When the assembly is registered, CustomRegister writes under
 * HKEY_LOCAL_MACHINE an extension key that names a class key. That class key carries a display
 * name, two flag values and an open command aimed at this assembly's registered server path, and
 * the data folder and located executable path that Program reads back are stored alongside, before
 * the folder is created. Unregistration deletes the two class keys. GetRegValue, SetRegValue and
 * SetRegDwordValue each open and close their own key and send exceptions to LogException instead
 * of throwing, so callers see failure only as an empty or unchanged result.
 */
namespace Tortaza.SmartOffice.Client.SmartLinkForQuikForms {
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// This application helps to register .QKF extension with Quik!Forms.
    /// It helps Quik!Forms to process the .qkf file sent from SmartOffice.
    /// </summary>
    [ProgId("SmartOffice.SmartLinkForQuikForms.Util")]
    public class Util {
        /// <summary>
        /// Native call that writes the long form of a path into the supplied buffer;
        /// GetPathFromProgid uses it to expand short 8.3 names.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetLongPathName")]
        private static extern uint GetLongPathName(string lpszShortPath, [Out] StringBuilder lpszLongPath, uint cchBuffer);

        /// <summary>
        /// Function to register .qkf extension when the assembly is registered for COM.
        /// </summary>
        [ComRegisterFunction]
        public static void CustomRegister(Type t) {
            // The registry entries are written before the folder is created. A failure inside
            // RegisterExtn is logged there and does not stop the folder creation.
            RegisterExtn(SmartLinkForQuikForms.IDS_EXTENSION);
            CreateQuickFormsDir();
        }

        /// <summary>
        /// Function to un-register .qkf extension when the assembly is unregistered for COM.
        /// </summary>
        [ComUnregisterFunction]
        public static void CustomUnregister(Type t) {
            UnRegisterExtn(SmartLinkForQuikForms.IDS_EXTENSION);
        }

        /// <summary>
        /// Function to register .qkf extension on Windows registry.
        /// </summary>
        /// <param name="extension">File extension (QKF)</param>
        private static void RegisterExtn(string extension) {
            try {
                string strKeyValue = string.Empty;
                string strValue = string.Empty;
                string strName = string.Empty;
                string strKeyName = string.Empty;

                // Builds the association chain: the extension key's value names a second class key
                // (the extension followed by IDS_EXTNAME). That second key holds the display text,
                // the two DWORD flags and the command subkey.
                strKeyName = SmartLinkForQuikForms.IDS_REGKEY_CLASSES + @"\." + extension;
                strValue = extension + SmartLinkForQuikForms.IDS_EXTNAME;
                SetRegValue(strKeyName, strKeyValue, strValue);

                strKeyName = SmartLinkForQuikForms.IDS_REGKEY_CLASSES + @"\" + strValue;
                SetRegValue(strKeyName, strKeyValue, "SmartLink for Quik! Forms");
                SetRegDwordValue(strKeyName, SmartLinkForQuikForms.IDS_BROWSERFLAGS, 0x0008);
                SetRegDwordValue(strKeyName, SmartLinkForQuikForms.IDS_EDITFLAGS, 0x00010000);

                strKeyName = strKeyName + @"\" + SmartLinkForQuikForms.IDS_REGKEY_COMMAND;
                // The command is the server path registered for this class's ProgId, quoted,
                // followed by a quoted %1 that the shell replaces with the opened file's path, so
                // that file reaches Program.Main as args[0]. If the path cannot be resolved, no
                // command value is written.
                string strPath = Util.GetPathFromProgid("SmartOffice.SmartLinkForQuikForms.Util");
                if (!string.IsNullOrEmpty(strPath)) {
                    string Payload = "\"" + strPath + "\" \"%1\"";
                    SetRegValue(strKeyName, strKeyValue, Payload);
                }

                // Stores the same documents subfolder that CreateQuickFormsDir creates;
                // ProcessFile copies into it and UpdateIniFile writes it into the ini file.
                string toQuickFormsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), SmartLinkForQuikForms.IDS_QUIKFORMS);
                if (!string.IsNullOrEmpty(toQuickFormsPath)) {
                    SetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH, toQuickFormsPath);
                }

                string quikPath = GetQuikExePath();
                // Written only when the executable was found; otherwise OpenQuikForm finds no
                // stored path and shows the selection dialog.
                if (!string.IsNullOrEmpty(quikPath)) {
                    SetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_QUIKPATH, quikPath);
                }
            } catch (Exception ex) {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Function to un-register .qkf extension from Windows Registry.
        /// </summary>
        /// <param name="extension">File extension (QKF)</param>
        private static void UnRegisterExtn(string extension) {
            RegistryKey rk = null;
            try {
                rk = Registry.LocalMachine;
                if (rk != null) {
                    string strKeyName = SmartLinkForQuikForms.IDS_REGKEY_CLASSES + @"\." + extension;
                    // DeleteSubKeyTree throws when the key is absent, so if the extension key is
                    // already gone the class key below is not deleted.
                    rk.DeleteSubKeyTree(strKeyName);

                    string strValue = extension + SmartLinkForQuikForms.IDS_EXTNAME;
                    strKeyName = SmartLinkForQuikForms.IDS_REGKEY_CLASSES + @"\" + strValue;
                    rk.DeleteSubKeyTree(strKeyName);

                    rk.Close();
                }
            } catch (Exception ex) {
                rk.Close();
                Util.LogException(ex);
            }
        }

        internal static void LogException(Exception ex) {
        }

        /// <summary>
        /// Reads a value from HKEY_LOCAL_MACHINE. Returns string.Empty when the key is missing or
        /// anything throws (including a non-string value failing the cast), but null when the key
        /// exists without that value.
        /// </summary>
        internal static string GetRegValue(string regpath, string regkey) {
            string retValue = string.Empty;
            RegistryKey rk = null;
            try {
                // The key is opened read-only, since it is only read.
                rk = Registry.LocalMachine.OpenSubKey(regpath, false);
                if (rk != null) {
                    retValue = (string)rk.GetValue(regkey);
                    rk.Close();
                }
            } catch (Exception ex) {
                if (rk != null) {
                    rk.Close();
                }
                Util.LogException(ex);
            }
            return retValue;
        }

        internal static void SetRegValue(string regpath, string regkey, string regvalue) {
            RegistryKey rk = null;
            try {
                // CreateSubKey opens the key for writing and creates any missing part of the path,
                // which needs write access to HKEY_LOCAL_MACHINE. A denial is logged and
                // swallowed, leaving callers unaware.
                rk = Registry.LocalMachine.CreateSubKey(regpath);
                if (rk != null) {
                    rk.SetValue(regkey, regvalue);
                    rk.Close();
                }
            } catch (Exception ex) {
                if (rk != null) {
                    rk.Close();
                }
                Util.LogException(ex);
            }
        }

        internal static void SetRegDwordValue(string regpath, string regkey, Int32 regvalue) {
            RegistryKey rk = null;
            try {
                rk = Registry.LocalMachine.CreateSubKey(regpath);
                if (rk != null) {
                    // The explicit kind stores the Int32 as a 32-bit DWORD rather than letting
                    // SetValue infer the type.
                    rk.SetValue(regkey, regvalue, RegistryValueKind.DWord);
                    rk.Close();
                }
            } catch (Exception ex) {
                if (rk != null) {
                    rk.Close();
                }
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Function to create directory for Quik!Forms
        /// </summary>
        /// <returns>RootPath</returns>
        private static string CreateQuickFormsDir() {
            // Returns the folder path even when creating it failed; CustomRegister ignores the
            // result.
            string rootPath = string.Empty;
            try {
                rootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), SmartLinkForQuikForms.IDS_QUIKFORMS);
                if (!Directory.Exists(rootPath)) {
                    Directory.CreateDirectory(rootPath);
                }
            } catch (Exception ex) {
                Util.LogException(ex);
            }
            return rootPath;
        }

        private static string GetQuikExePath() {
            string retValue = string.Empty;
            try {
                string rootPath = GetRegValue(SmartLinkForQuikForms.IDS_ETI_QUIKEXE, "InstallPath");
                if (!string.IsNullOrEmpty(rootPath)) {
                    // Drops everything after the last backslash of InstallPath before the
                    // executable name is appended: C:\Apps\Tool\ becomes C:\Apps\Tool, and so does
                    // C:\Apps\Tool\bin. A value with no backslash makes Remove(-1) throw, giving
                    // an empty result.
                    int index = rootPath.LastIndexOf(@"\");
                    rootPath = rootPath.Remove(index);
                    if (Directory.Exists(rootPath)) {
                        string quikPath = rootPath + @"\Quik.exe";
                        if (File.Exists(quikPath)) {
                            retValue = quikPath;
                        }
                    }
                }
            } catch (Exception ex) {
                retValue = string.Empty;
                Util.LogException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Points the LocalDBPath setting in the target's ini file at the data folder; OpenQuikForm
        /// calls it before each launch. It returns true whenever no exception occurs, including
        /// when the install path, ini file or folder value is missing and nothing is changed.
        /// </summary>
        public static bool UpdateIniFile() {
            bool returnValue = true;
            try {
                string strQuikPath = GetRegValue(SmartLinkForQuikForms.IDS_ETI_QUIKEXE, "InstallPath");
                if (!string.IsNullOrEmpty(strQuikPath)) {
                    // Paths are joined by plain concatenation with no separator, so they resolve
                    // as intended only when InstallPath ends in a backslash.
                    string strSysIniPath = strQuikPath + SmartLinkForQuikForms.IDS_INIPATH;
                    if (File.Exists(strSysIniPath)) {
                        string peFormsLocation = GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH);
                        if (!string.IsNullOrEmpty(peFormsLocation)) {
                            string tempPathforIni = strQuikPath + @"System\temp.ini";
                            // A trailing backslash is added so the setting names a folder:
                            // C:\Docs\Data becomes LocalDBPath=C:\Docs\Data\.
                            peFormsLocation = peFormsLocation + @"\";

                            FileStream fsRead = new FileStream(strSysIniPath, FileMode.Open, FileAccess.ReadWrite);
                            FileStream fsWrite = new FileStream(tempPathforIni, FileMode.Create, FileAccess.ReadWrite);
                            StreamWriter swWrite = new StreamWriter(fsWrite);
                            StreamReader srRead = new StreamReader(fsRead);
                            String data;
                            // Any line containing LocalDBPath= anywhere is replaced whole, and
                            // every other line is copied unchanged into the temporary file.
                            while ((data = srRead.ReadLine()) != null) {
                                if (data.Contains("LocalDBPath=")) {
                                    swWrite.WriteLine("LocalDBPath=" + peFormsLocation);
                                } else {
                                    swWrite.WriteLine(data);
                                }
                            }
                            // All streams must be closed before File.Replace, which needs both
                            // files free.
                            srRead.Close();
                            swWrite.Close();
                            fsRead.Close();
                            fsWrite.Close();

                            // Moves the temporary file over the ini file and keeps the previous
                            // contents as a .bak file beside it. The final true ignores metadata
                            // merge errors.
                            File.Replace(tempPathforIni, strSysIniPath, (strSysIniPath + ".bak"), true);
                        }
                    }
                }
            } catch (Exception ex) {
                returnValue = false;
                Util.LogException(ex);
            }
            return returnValue;
        }

        public static void CenterScreen(Form form) {
            /* Centers the form on the primary screen. */
            try {
                // Only the width is checked against the primary screen. A 1920x1080 screen and an
                // 800x600 form give a location of (560, 240), while a form wider than the screen
                // keeps its location.
                System.Drawing.Rectangle screenBounds = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                if (form.Width <= screenBounds.Width) {
                    form.Location = new System.Drawing.Point((screenBounds.Width - form.Width) / 2, ((screenBounds.Height - form.Height) / 2));
                }
            } catch (Exception ex) {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the server path registered for the given ProgID.
        /// </summary>
        /// <param name="sProgId">sProgId</param>
        /// <returns>sResult</returns>        
        public static string GetPathFromProgid(string sProgId) {
            string result = string.Empty;
            try {
                sProgId = sProgId + @"\CLSID";
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(sProgId, false);
                string guid = string.Empty;
                if (key != null) {
                    guid = (string)key.GetValue(@"", "");                    
                }
                if (!string.IsNullOrEmpty(guid)) {
                    key.Close();
                    string path = @"SOFTWARE\Classes\CLSID\" + guid + @"\LocalServer32";
                    key = Registry.LocalMachine.OpenSubKey(path, false);
                    if (key != null) {
                        result = (string)key.GetValue(@"", string.Empty);
                    }
                    else {
                        path = @"SOFTWARE\Classes\CLSID\" + guid + @"\InprocServer32";
                        key = Registry.LocalMachine.OpenSubKey(path, false);
                        result = (string)key.GetValue(@"", string.Empty);
                        if (string.IsNullOrEmpty(result) || result.Contains("mscoree.dll")) {
                            result = (string)key.GetValue("CodeBase", string.Empty);
                            Uri uri = new Uri(result);
                            result = uri.LocalPath;
                        }
                    }
                    // Expand the path to its long form.
                    StringBuilder sb = new StringBuilder(1024);
                    // The builder's capacity of 1024 characters is the buffer limit passed to
                    // GetLongPathName, and the result is whatever it wrote there.
                    uint length = (uint)sb.Capacity;
                    GetLongPathName(result, sb, length);
                    result = sb.ToString();            
                }
                key.Close();
            }
            catch (Exception ex) {
                result = string.Empty;
                Util.LogException(ex);
            }
            return result;
        }
    }
}
