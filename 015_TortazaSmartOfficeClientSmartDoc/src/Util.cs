/*
 * Static helpers for the bridge: one log writer, created on first use of Util and writing to a
 * file under the temp folder, plus temp-folder lookup and COM registry cleanup. The Log methods
 * only forward to that writer, and Main calls LogFlush as it exits.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartDocumentBridge
{
    class Util
    {
        /// <summary>
        /// Created once, before any Util member is used, from the path GetLogFilePath builds.
        /// </summary>
        static LogWriter m_logwriter
           = LogWriterFactory.GetLogWriter(Util.GetLogFilePath());

        public static void LogMessage(string message)
        {
            m_logwriter.LogMessage(message);
        }

        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        /// <summary>
        /// Builds &lt;temp&gt;\Tortaza Inc\SmartDocumentBridge\Logs\SmartDocumentBridge.log,
        /// creating the Logs folder if needed; errors cannot be logged here because the writer is
        /// built from this path.
        /// </summary>
        public static string GetLogFilePath()
        {
            string logdir = string.Empty;

            try
            {
                logdir = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_LOG_NAME);

                if (!Directory.Exists(logdir))
                    Directory.CreateDirectory(logdir);

                logdir = Path.Combine(logdir, Constants.LOGFILE_NAME);
            }
            catch (Exception)
            {
            }
            return logdir;
        }

        /// <summary>
        /// Reads the ProgId under HKCR\CLSID\{GUID}\ProgId before deleting the CLSID tree, because
        /// that deletion removes the value; the GUID is upper-cased and wrapped in braces to build
        /// the key name. If the ProgId key is missing, OpenSubKey gives null, and the exception is
        /// logged with nothing removed.
        /// </summary>
        public static void CleanRegistry(Type t)
        {
            RegistryKey root = Microsoft.Win32.Registry.ClassesRoot;

            try
            {
                string guid = "{" + t.GUID.ToString().ToUpper() + "}";
                RegistryKey progid = root.OpenSubKey("CLSID\\" + guid + "\\ProgId", false);
                string progidval = (string)progid.GetValue("", string.Empty);
                progid.Close();

                RegistryKey clsid = root.OpenSubKey("CLSID\\", true);
                clsid.DeleteSubKeyTree(guid);

                if (!string.IsNullOrEmpty(progidval))
                    root.DeleteSubKeyTree(progidval);

                clsid.Close();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                root.Close();
            }
        }

        /// <summary>
        /// Returns &lt;temp&gt;\Tortaza Inc\SmartDocumentBridge\TempFolder, creating it if needed;
        /// on error it logs and still returns the combined path, which may not exist.
        /// </summary>
        public static string GetTempDirectory()
        {
            string dirname = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_TEMP_NAME);

            try
            {
                DirectoryInfo di = new DirectoryInfo(dirname);

                if (!di.Exists)
                    Directory.CreateDirectory(di.FullName);

                dirname = di.FullName;
            }
            catch (Exception e)
            {
                LogException(e);
            }

            return dirname;
        }
    }
}
