using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// Buffers log text and appends it to SmartMailLNPlugin.log in Util.GetLogDirPath() on Flush.
    /// </summary>
    internal class LogWriter
    {
        private readonly StringBuilder m_logbuffer = new StringBuilder();

        public LogWriter()
        {
        }

        public void WriteToLog(string text)
        {
            WriteToLog(text, false);
        }

        /// <summary>
        /// reformatxml indents the text when it is XML.
        /// </summary>
        public void WriteToLog(string text, bool reformatxml)
        {
            try
            {
                // Text that is not well-formed XML throws here; the exception is ignored and the
                // text is logged as given.
                if (reformatxml)
                    text = XDocument.Parse(text).ToString();
            }
            catch (Exception)
            {
            }
            // Date and time use the current culture's formats, and each is read from the clock
            // separately.
            m_logbuffer.AppendLine("[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
            m_logbuffer.AppendLine(text);
        }

        public void Flush()
        {
            try
            {
                // A failed write is ignored, and finally empties the buffer anyway, so that text
                // is lost rather than kept for the next Flush.
                File.AppendAllText(Util.GetLogDirPath() + "\\SmartMailLNPlugin.log", m_logbuffer.ToString());
            }
            catch (Exception)
            {
            }
            finally
            {
                m_logbuffer.Length = 0;
            }
        }
    }
}
