/*
 * Logging for the library: LogWriterFactory keeps one LogWriter per log file path, and an empty
 * path resolves to a file in the temp folder named after the entry assembly. Each writer gathers
 * timestamped entries in a memory buffer. It appends the buffer to its file when the buffer grows
 * past a threshold, when an exception is logged, on Flush and at process exit. Errors while
 * logging are swallowed, so the catch blocks across the library that call LogException never get
 * an exception back from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// What the library's classes write their log through.
    /// </summary>
    public interface ILogWriter
    {
        void LogMessage(string logtext);
        void LogMessage(string logtext, bool reformatxml);
        void LogException(Exception ex);
        void LogException(string logtext);
        void Flush();
    }

    /// <summary>
    /// Hands out one LogWriter for each log file. An empty path means the library's own log,
    /// %TEMP%\Tortaza Inc\SmartOfficeClientLib\&lt;entry assembly&gt;.log.
    /// </summary>
    public static class LogWriterFactory
    {
        /// <summary>
        /// Keys compare without case, as Windows paths do, so two spellings of one file share one
        /// writer and one buffer.
        /// </summary>
        private static readonly Dictionary<string, LogWriter> _writers = new Dictionary<string, LogWriter>(StringComparer.OrdinalIgnoreCase);
        private static readonly object LOCK = new object();

        public static LogWriter GetLogWriter()
        {
            return GetLogWriter(string.Empty);
        }

        public static LogWriter GetLogWriter(string LogFilePath)
        {
            if (string.IsNullOrEmpty(LogFilePath))
            {
                LogFilePath = GetDefaultLogFilePath();
            }
            // Inside the lock, threads that ask for a new path at the same time get the same
            // writer, and only one ProcessExit handler is added per file.
            lock (LOCK)
            {
                LogWriter writer;
                if (!_writers.TryGetValue(LogFilePath, out writer))
                {
                    writer = new LogWriter(LogFilePath);
                    _writers.Add(LogFilePath, writer);
                }
                return writer;
            }
        }

        private static string GetDefaultLogFilePath()
        {
            string name = Constants.APP_NAME;
            try
            {
                // GetEntryAssembly can be null when unmanaged code started the process, and the
                // name then stays APP_NAME. Example: an entry assembly named Tray gives
                // %TEMP%\Tortaza Inc\SmartOfficeClientLib\Tray.log.
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry != null)
                {
                    name = entry.GetName().Name;
                }
            }
            catch (Exception) { }
            return Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.APP_NAME, name + ".log");
        }
    }

    /// <summary>
    /// Buffers log text and appends it to its file as UTF-8 when the buffer grows past
    /// BUFFER_SIZE, when an exception is logged, on Flush and when the process exits.
    /// </summary>
    public class LogWriter : ILogWriter
    {
        /// <summary>
        /// The threshold counts characters. WriteToLog flushes only after an entry has pushed the
        /// buffer past it, so one write to the file can be somewhat larger.
        /// </summary>
        private static readonly int BUFFER_SIZE = 16128;
        private readonly string _logFilePath;
        private readonly StringBuilder _logbuffer = new StringBuilder(BUFFER_SIZE);
        private readonly object _lock = new object();

        internal LogWriter(string LogFilePath)
        {
            _logFilePath = LogFilePath;
            // The session banner waits in the buffer and reaches the file with the first flush.
            _logbuffer.Append(Environment.NewLine + "************************** ");
            _logbuffer.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            _logbuffer.Append(" **************************" + Environment.NewLine);
            // Writers are never removed from the factory, so this handler runs for every writer
            // created and writes what is left in its buffer at exit.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
        }

        public string LogFilePath
        {
            get { return _logFilePath; }
        }

        public void LogMessage(string logtext)
        {
            LogMessage(logtext, false);
        }

        public void LogMessage(string logtext, bool reformatxml)
        {
            try
            {
                if (reformatxml)
                {
                    // Pretty-prints XML text; text that does not parse is logged as given.
                    try { logtext = XDocument.Parse(logtext).ToString(); }
                    catch (Exception) { }
                }
                WriteToLog(logtext);
            }
            catch (Exception) { }
        }

        public void LogException(Exception ex)
        {
            try
            {
                if (ex != null)
                {
                    WriteToLog(string.Format("Exception:{0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                }
                // The flush runs even when ex is null, so an exception entry reaches the file at
                // once.
                Flush();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Flushes even when logtext is empty.
        /// </summary>
        public void LogException(string logtext)
        {
            try
            {
                if (!string.IsNullOrEmpty(logtext))
                {
                    WriteToLog(logtext);
                }
                Flush();
            }
            catch (Exception) { }
        }

        public void Flush()
        {
            // WriteToLog uses the same lock, so entries added during a write wait and are not
            // wiped by the clearing below.
            lock (_lock)
            {
                try
                {
                    if (_logbuffer.Length > 0)
                    {
                        string dir = Path.GetDirectoryName(_logFilePath);
                        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        File.AppendAllText(_logFilePath, _logbuffer.ToString(), new UTF8Encoding(false));
                    }
                }
                catch (Exception) { }
                finally
                {
                    // The buffer is cleared even when the append fails, so text that was not
                    // written is dropped rather than kept.
                    _logbuffer.Length = 0;
                }
            }
        }

        private void WriteToLog(string text)
        {
            bool flush;
            lock (_lock)
            {
                _logbuffer.AppendLine(Environment.NewLine + "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
                _logbuffer.AppendLine(text);
                // Only the decision is made under the lock; Flush takes the lock itself.
                flush = _logbuffer.Length > BUFFER_SIZE;
            }
            if (flush)
            {
                Flush();
            }
        }
    }
}
