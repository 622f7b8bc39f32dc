/*
 * Appends timestamped text to a log file under the user's temp folder through one singleton. Each
 * LogMessage call adds an entry to a StringBuilder and flushes it at once. Flush rechecks the
 * folder and rotates the file, then opens it, appends the buffer as UTF-8 and closes it. The
 * buffer is cleared in every case, so an entry that fails to write is dropped. Every method
 * swallows its exceptions, so logging does not throw into callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Tortaza.SmartOffice.Client.SODI
{
    internal class LogWriter
    {
        /// <summary>
        /// Only the starting capacity of the StringBuilder, which grows past it when needed.
        /// </summary>
        static readonly int BUFFER_SIZE = 64512;

        private StringBuilder _LogBuffer = new StringBuilder(BUFFER_SIZE);
        private string _LogFile = string.Empty;
        private FileStream _FileStream;
        /// <summary>
        /// Size in bytes. A log longer than this is rotated before the next write, so the file can
        /// exceed the limit by one entry.
        /// </summary>
        static readonly long MAX_FILE_SIZE = 1024000;

        private static readonly LogWriter instance = new LogWriter();

        public static LogWriter Instance
        {
            get
            {
                return instance;
            }
        }

        private LogWriter()
        {
            try
            {
                // The header goes only into the buffer and reaches the file with the first flushed
                // message of the process.
                _LogBuffer.AppendLine();
                _LogBuffer.Append("************************** ");
                _LogBuffer.Append(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());
                _LogBuffer.AppendLine(" **************************");
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Writes whatever is left in the buffer at finalization. Because every LogMessage flushes,
        /// the buffer is normally empty here.
        /// </summary>
        ~LogWriter()
        {
            try
            {
                if (_LogBuffer.Length > 0)
                {
                    this.Flush();
                }
            }
            catch (Exception exception)
            {
            }    
        }

        private bool SetLogFilePath()
        {
            try
            {
                DirectoryInfo logDirectory = new DirectoryInfo(System.IO.Path.Combine(Path.GetTempPath(), Constants.LOG_DIR_ROOT_NAME));
                if (!logDirectory.Exists)
                {
                    Directory.CreateDirectory(logDirectory.FullName);
                }
                // The path is recomputed on every flush, so a deleted folder or file is recreated
                // before writing.
                _LogFile = logDirectory.FullName + "\\" + Constants.DIR_APP_NAME + ".log";
                if (!File.Exists(_LogFile))
                {
                    FileStream fs = File.Create(_LogFile);
                    fs.Close();
                }
                else
                {
                    FileInfo logfileInfo = new FileInfo(_LogFile);
                    if (logfileInfo.Length > MAX_FILE_SIZE)
                    {
                        //create a new backup
                        DateTime currentTime = DateTime.Now;
                        // The suffix is month-day-year, then hour, minute and second without zero
                        // padding or separators between the time parts.
                        string newFileNameSuffix = 
                            string.Format("_{0}-{1}-{2} {3}{4}{5}", currentTime.Month, currentTime.Day, currentTime.Year, currentTime.Hour, currentTime.Minute, currentTime.Second);
                        string newFilePath = logDirectory.FullName + "\\" + Constants.DIR_APP_NAME + newFileNameSuffix + ".log";
                        string tempFilePath = logDirectory.FullName + "\\" + Constants.DIR_APP_NAME + ".bak";
                        FileStream fs = File.Create(newFilePath);
                        fs.Close();

                        // Replace moves the full log's contents into the new dated file and keeps
                        // the empty placeholder as the .bak backup. A fresh empty log is then
                        // created and the backup deleted.
                        File.Replace(_LogFile, newFilePath, tempFilePath, true);
                        FileStream fs2 = File.Create(_LogFile);
                        fs2.Close();
                        File.Delete(tempFilePath);
                    }
                }
            }
            catch (Exception exception)
            {
                // A false result makes Flush skip the write, but its finally block still clears
                // the buffer.
                return false;
            }
            return true;
        }

        public void LogException(Exception exception)
        {
            //handle log
            try
            {
                LogMessage(exception.Message + "\r\n" + exception.StackTrace);

                if (_LogBuffer.Length > 0)
                {
                    this.Flush();
                }
            }
            catch (Exception writeFailure) { }
        }

        public void LogMessage(string text)
        {
            try
            {
                _LogBuffer.AppendLine();
                // Each entry is a blank line, then a bracketed date and long time, then the text.
                _LogBuffer.AppendLine("[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
                _LogBuffer.AppendLine(text);

                if (_LogBuffer.Length > 0)
                {
                    this.Flush();
                }
            }
            catch (Exception exception) { }
        }

        public void Flush()
        {
            try
            {
                if (!SetLogFilePath())
                {
                    return;
                }
                _FileStream = new FileStream(_LogFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                byte[] messageBytes = System.Text.Encoding.UTF8.GetBytes(_LogBuffer.ToString());
                // Seeking to the end makes the write an append. Encoding.GetBytes adds no
                // byte-order mark, so appended chunks stay plain UTF-8.
                _FileStream.Seek(0, SeekOrigin.End);
                _FileStream.Write(messageBytes, 0, messageBytes.GetLength(0));
                _FileStream.Flush();
            }
            catch (Exception exception)
            {
            }
            finally
            {
                // Runs even when the write failed, so entries are not carried into the next call.
                _LogBuffer.Remove(0, _LogBuffer.Length);
                if (_FileStream != null)
                {
                    _FileStream.Close();
                }
            }
        }
    }
}
