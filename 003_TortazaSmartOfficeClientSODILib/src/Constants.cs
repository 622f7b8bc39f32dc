/*
 * Defines shared path and registry-name constants and a singleton logger that appends timestamped
 * text to a log file under the user's temp folder. Each LogMessage or LogException call adds text
 * to an in-memory buffer and then calls Flush. Flush resolves the log path first, creating the
 * directory and file or rotating an oversized file, then appends the buffer to the file, closes
 * it, and empties the buffer whether or not the write succeeded. Exceptions inside these methods
 * are caught and discarded.
 */
using System;
using System.Text;
using System.Security;
using System.Collections.Generic;
using System.Configuration.Install;
using Microsoft.Win32;
using System.IO;

namespace Tortaza.SmartOffice.Client.SODILib
{
    class Constants
    {
        public Constants(){}

        /// <summary>
        /// Taken relative to the user's temp folder: SetLogFilePath combines it with
        /// Path.GetTempPath().
        /// </summary>
        public static readonly string LOG_DIR_ROOT_NAME = "Tortaza Inc/ClickOnce/TortazaSmartOfficeInstaller";
        /// <summary>
        /// Base name of the live log file, its rotated copies and the temporary .bak file.
        /// </summary>
        public static readonly string DIR_APP_NAME = "TalvoVex";
        public static readonly string DIR_INSTALLATION_PATH = "Tortaza Inc\\Common Files\\";

		public static readonly string regPath_StartupNode = @"Software\Microsoft\Windows\CurrentVersion\Run";
        public static readonly string regKey_SOFileManager = "SOFileManager";
        public static readonly string app_SOFileManager = "SOFileManager";
        public static readonly string app_SBDXO = "SmartBridgeDXO";
        internal static readonly string regPath_OUTLOOK = @"Outlook.Application\CurVer";
        internal static readonly string MSOFFICE_BITNESS = "Bitness";

        public static readonly string LINE = "*******************************************\r\n";
    }

    class LogWriter
    {
        /// <summary>
        /// Created once per process, so the constructor's banner is buffered once and goes out with
        /// the first flushed message.
        /// </summary>
        static readonly LogWriter instance = new LogWriter();

        public static LogWriter Instance
        {
            get
            {
                return instance;
            }
        }

        StringBuilder _LogBuffer = new StringBuilder(BUFFER_SIZE);
        string _LogFile = string.Empty;
        FileStream _FileStream;
        static readonly int BUFFER_SIZE = 64512;
        /// <summary>
        /// Size threshold in bytes: once the log exceeds 1,024,000 bytes, the next flush rotates it
        /// before writing.
        /// </summary>
        static readonly long MAX_FILE_SIZE = 1024000L;
        
        private LogWriter()
        {
            try
            {
                _LogBuffer.AppendLine();
                _LogBuffer.Append("************************** ");
                _LogBuffer.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                _LogBuffer.AppendLine(" **************************");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes out any text still buffered when the singleton is finalized.
        /// </summary>
        ~LogWriter()
        {
            try
            {
                if (_LogBuffer.Length > 0)
                {
                    Flush();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// In this method using os dependant folder for setting the file path from where log file will be 
        /// created or updated
        /// </summary>
        /// <returns>true if file path is set correctly</returns>
        private bool SetLogFilePath()
        {
            try
            {
                DirectoryInfo logDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Constants.LOG_DIR_ROOT_NAME));
                if (!logDir.Exists)
                {
                    Directory.CreateDirectory(logDir.FullName);
                }

                // The result has the form <temp>\<LOG_DIR_ROOT_NAME>\TalvoVex.log.
                _LogFile = logDir.FullName + "\\" + Constants.DIR_APP_NAME + ".log";

                if (!File.Exists(_LogFile))
                {
                    File.Create(_LogFile).Close();
                }
                else
                {
                    FileInfo fInfo = new FileInfo(_LogFile);
                    if (fInfo.Length > MAX_FILE_SIZE)
                    {
                        //Append the date and time to the file name
                        DateTime dt = DateTime.Now;
                        // The date and time fields are not zero-padded, so 14:05:09 gives a time
                        // part of "1459".
                        string extn = string.Format("_{0}-{1}-{2} {3}{4}{5}", dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);
                        string tmpFile = logDir.FullName + "\\" + Constants.DIR_APP_NAME + extn + ".log";
                        string logBakFile = logDir.FullName + "\\" + Constants.DIR_APP_NAME + ".bak";
                        // File.Replace needs an existing destination, so an empty timestamped file
                        // is created first. Replace then moves the full log's contents into it and
                        // deletes the log. The empty file's old contents land in the .bak file,
                        // which is deleted. A fresh empty log is then created.
                        File.Create(tmpFile).Close();
                        File.Replace(_LogFile, tmpFile, logBakFile, true);
                        File.Create(_LogFile).Close();
                        File.Delete(logBakFile);
                    }
                }

            }
            catch (Exception)
            {
                // Any failure here makes Flush skip the write, and its finally block still clears
                // the buffer, so that text is lost.
                return false;
            }

            return true;
        }

        public void LogException(Exception exception)
        {
            try
            {
                // The message and stack trace go out as a single entry. A null exception throws
                // here and is swallowed.
                LogMessage(exception.Message + "\r\n" + exception.StackTrace);

                if (_LogBuffer.Length > 0)
                {
                    Flush();
                }
            }
            catch (Exception) { }
        }

        public void LogMessage(string text)
        {
            try
            {
                _LogBuffer.AppendLine();
                _LogBuffer.AppendLine("[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
                _LogBuffer.AppendLine(text);

                if (_LogBuffer.Length > 0)
                {
                    Flush();
                }
            }
            catch (Exception) { }
        }

        public void Flush()
        {
            try
            {
                if (!SetLogFilePath())
                {
                    return;
                }

                // OpenOrCreate plus the seek to the end makes each flush append instead of
                // overwriting.
                _FileStream = new FileStream(_LogFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_LogBuffer.ToString());

                _FileStream.Seek(0, SeekOrigin.End);
                _FileStream.Write(bytes, 0, bytes.GetLength(0));
                _FileStream.Flush();
            }
            catch (Exception) { }
            finally
            {
                // Clearing in finally empties the buffer even when the path or the write failed,
                // so failed flushes never resend old entries.
                _LogBuffer.Remove(0, _LogBuffer.Length);

                if (_FileStream != null && _FileStream != Stream.Null)
                {
                    _FileStream.Close();
                }
            }
        }
    }
}
