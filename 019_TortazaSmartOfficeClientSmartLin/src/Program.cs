/*
 * Acts as the handler for an opened data file. Main copies the file named by its first argument
 * into a folder stored in the registry, then starts an executable whose path is also read from the
 * registry, passing it the path of the copy. OpenQuikForm runs only when ProcessFile reports a
 * successful copy. Both methods read the same registry key and fixed file name, so the launched
 * program receives the copy rather than the original. With no arguments, or when no executable
 * path is stored, the selection dialog is shown instead.
 */
namespace Tortaza.SmartOffice.Client.SmartLinkForQuikForms {
    using System;
    using System.Windows.Forms;
    using System.IO;

    internal static class Program {
        [STAThread]
        private static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            if (args.Length > 0) {
                // ProcessFile returns false when any step throws, so a failed copy never launches
                // anything.
                if (ProcessFile(args[0])) {
                    OpenQuikForm();
                }
            } else {
                FormSelection form = new FormSelection();
                Util.CenterScreen(form);
                form.ShowDialog();
            }
        }
        
        /// <summary>
        /// Function to copy the file passed on the command line into the Quik!Forms folder.
        /// </summary>
        /// <param name="filename">Name of file to process</param>
        /// <returns>boolean</returns>
        private static bool ProcessFile(string filename) {
            bool ret = false;
            try {
                string regPath = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH);
                if (!Directory.Exists(regPath)) {
                    Directory.CreateDirectory(regPath);
                }
                // The destination name is fixed, so each run replaces the copy left by the
                // previous one.
                regPath = regPath + @"\" + SmartLinkForQuikForms.IDS_FILENAME;
                if (File.Exists(regPath)) {
                    File.Delete(regPath);
                }
                File.Copy(filename, regPath, true);
                ret = true;
            } catch (Exception ex) {
                Util.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Function to open quik!form with the populated file.
        /// </summary>
        private static void OpenQuikForm() {
            try {
                string quikPath = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_QUIKPATH);
                string dbPath = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH);
                dbPath = dbPath + @"\" + SmartLinkForQuikForms.IDS_FILENAME;

                if (string.IsNullOrEmpty(quikPath)) {
                    FormSelection form = new FormSelection();
                    Util.CenterScreen(form);
                    // Cancel ends here without launching. Any other result re-reads both values
                    // below instead of reusing the empty ones.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
                        return;
                    }
                    dbPath = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH) + @"\" + SmartLinkForQuikForms.IDS_FILENAME;
                    quikPath = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_QUIKPATH);
                }

                if (quikPath.Length > 0) {
                    Util.UpdateIniFile();
                    // Splits the stored path at its last backslash to check the file is present:
                    // for C:\Apps\Q.exe, index is 7, exeName is Q.exe and the folder searched is
                    // C:\Apps. A path with no backslash makes Substring throw, which the catch
                    // below logs.
                    int index = quikPath.LastIndexOf(@"\");
                    string exeName = quikPath.Substring(index + 1);
                    string[] files = Directory.GetFiles(quikPath.Substring(0, index), exeName);
                    if (files.Length > 0) {
                        // The data file path is passed as the command-line argument, quoted.
                        System.Diagnostics.Process.Start(quikPath, "\"" + dbPath + "\"");
                    }
                }
            } catch (Exception ex) {
                Util.LogException(ex);
            }
        }
    }
}
