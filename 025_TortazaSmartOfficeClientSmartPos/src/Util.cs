using System;
using System.IO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    /// <summary>
    /// The plugin's log (%TEMP%\Tortaza Inc\SmartPost\Logs\SmartLink for Windows Explorer.log,
    /// through 023's LogWriter) and its temp folder.
    /// </summary>
    static class Util
    {
        static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());

        public static void LogMessage(string message)
        {
            m_logwriter.LogMessage(message);
        }

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        static string GetLogFilePath()
        {
            string logfile = string.Empty;
            try
            {
                string logdir = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_PATH, Constants.DIR_LOG_PATH);
                if (!Directory.Exists(logdir))
                    Directory.CreateDirectory(logdir);
                logfile = Path.Combine(logdir, Constants.LOGFILE_NAME);
            }
            catch (Exception)
            {
            }
            return logfile;
        }

        /// <summary>
        /// A new file name for the parameters handed to SmartPost, in the plugin's temp folder.
        /// </summary>
        public static string GetParamFilePath()
        {
            string tempdir = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_PATH, Constants.DIR_TEMP_NAME);
            if (!Directory.Exists(tempdir))
                Directory.CreateDirectory(tempdir);
            return Path.Combine(tempdir, Constants.PARAM_FILE_NAME + "_" + SmartOfficeClientLib.Util.GetUniqueString(5) + ".xml");
        }
    }
}
