/*
 * Provides the launcher's logging and the temp folder paths it writes to. A single LogWriter is
 * created when the class is first used, for a log file under the temp directory, and every Log
 * method forwards to it. The path helpers build folders under the temp directory named by
 * Constants and create them when missing: a unique subfolder for each generated input file, and a
 * shared Cache folder for the request and response files of the data fetch. Each helper logs its
 * exceptions rather than throwing.
 */
using System;
using System.IO;
using System.Text;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    class Util
    {
        /// <summary>
        /// Initialized by calling GetLogFilePath while m_logwriter is still null, which is why that
        /// method checks for null before logging its own errors.
        /// </summary>
        static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        public static void LogMessage(string logtext)
        {
            m_logwriter.LogMessage(logtext, false);
        }

        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        public static string GetLogFilePath()
        {
            string LogFilePath = string.Empty;

            try
            {
                // Under the temp directory: the root name, then Logs; the log file name is
                // appended once the folder exists.
                LogFilePath = System.IO.Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_LOG_NAME);
                if (!Directory.Exists(LogFilePath))
                {
                    Directory.CreateDirectory(LogFilePath);
                }
                LogFilePath = System.IO.Path.Combine(LogFilePath, Constants.LOGFILE_NAME);
            }
            catch (Exception ex) { if (m_logwriter != null) LogException(ex); }

            return LogFilePath;
        }

        public static string GetInputFilePath(string extn)
        {
            string inputfile = string.Empty;

            try
            {
                // Each call gets its own folder and file named by the same unique string. A string
                // X with extension soxls gives TempFolder\X\X.soxls, so calls with different
                // strings never share a folder.
                string fname = Client.SmartOfficeClientLib.Util.GetUniqueString(5);
                inputfile = System.IO.Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_TEMP_NAME, fname);
                if (!Directory.Exists(inputfile))
                {
                    Directory.CreateDirectory(inputfile);
                }
                inputfile = System.IO.Path.Combine(inputfile, fname + "." + extn);
            }
            catch (Exception ex) { LogException(ex); }

            return inputfile;
        }

        public static string GetRequestFile(string data)
        {
            string resultFile = string.Empty;

            try
            {
                string resPath = "request_" + Client.SmartOfficeClientLib.Util.GetUniqueString(8) + ".ezd";
                FileInfo fi = new FileInfo(Path.Combine(GetCacheDirectory(), resPath));
                if (fi.Exists)
                {
                    fi.Delete();
                }
                FileStream fs = fi.Create();
                // An empty payload is written as a single CRLF, so the request file is never zero
                // bytes.
                var temp = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(data) ? "\r\n" : data);
                fs.Write(temp, 0, temp.Length);
                fs.Close();
                fs.Close();

                resultFile = fi.FullName;
            }
            catch (Exception ex) { LogException(ex); }

            return resultFile;
        }

        /// <summary>
        /// Creates an empty response file, replacing any existing one, so the file exists before
        /// SendFile and GetFile can read it afterwards.
        /// </summary>
        public static string GetResponseFile()
        {
            string resFile = string.Empty;

            try
            {
                string resPath = "response_" + Client.SmartOfficeClientLib.Util.GetUniqueString(8) + ".ezd";
                FileInfo fi = new FileInfo(Path.Combine(GetCacheDirectory(), resPath));
                if (!fi.Exists)
                {
                    FileStream fs = fi.Create();
                    fs.Close();
                    fs.Dispose();
                }
                else
                {
                    fi.Delete();
                    FileStream fs = fi.Create();
                    fs.Close();
                    fs.Dispose();
                }

                resFile = fi.FullName;
            }
            catch (Exception ex) { LogException(ex); }

            return resFile;
        }

        private static string GetCacheDirectory()
        {
            string cachePath = string.Empty;

            try
            {
                // Shared by the request and response files: Cache inside TempFolder under the root
                // name.
                cachePath = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_TEMP_NAME, "Cache");
                DirectoryInfo di = new DirectoryInfo(cachePath);
                if (!di.Exists)
                {
                    Directory.CreateDirectory(di.FullName);
                }
            }
            catch (Exception ex) { LogException(ex); }

            return cachePath;
        }
    }
}
