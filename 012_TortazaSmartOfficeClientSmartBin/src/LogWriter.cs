/*
 * Buffers log text in memory and appends it to a UTF-8 log file in the user's temp folder. Callers
 * reach one shared instance through Instance. Messages pass through WriteToLog, which stamps each
 * entry with the date and time and flushes once the buffer passes BUFFER_SIZE characters. Logging
 * an exception, LogFlush and the finalizer flush at once, and logging failures are caught and
 * dropped rather than passed to callers.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;


namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Class maintains the error and transaction log content.
    /// </summary>
    internal class LogWriter
    {
        #region "Singleton Instance"

        /// <summary>
        /// Built by the static initializer, so the constructor and its header run once, when the
        /// class is first used.
        /// </summary>
        private static readonly LogWriter instance = new LogWriter();

        public static LogWriter Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region "variables"
        private FileStream m_filestream = null;
        /// <summary>
        /// Static initializers run in textual order and instance is created above BUFFER_SIZE, so
        /// this capacity argument is still 0 when the singleton builds its buffer. The
        /// StringBuilder grows as needed, and the threshold check in WriteToLog sees 16128.
        /// </summary>
        private StringBuilder m_logbuffer = new StringBuilder(BUFFER_SIZE);
        private static readonly int BUFFER_SIZE = 16128;
        #endregion

        #region "Constructor and Destructor"
        private LogWriter()
        {
            try
            {
                // The banner with date, time and version stays in the buffer until the first
                // flush, so it is written just ahead of the first batch of entries.
                m_logbuffer.Append(Constants.NEW_LINE + "************************** ");
                m_logbuffer.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                m_logbuffer.Append("(SmartOffice Desktop Integrations: " + Util.GetUtilitiesVersion() + ")");                
                m_logbuffer.Append(" **************************" + Constants.NEW_LINE);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Writes out any text still buffered when the singleton is finalized.
        /// </summary>
        ~LogWriter()
        {
            try
            {
                if (m_logbuffer.Length > 0)
                    Flush();
            }
            catch (Exception)
            {
                
            }
        }
        #endregion

        #region "Functions"
        /// <summary>
        /// function to log client diagnostics
        /// </summary>
        /// <param name="logtext"></param>
        public void LogMessage(string logtext,bool reformatXml = false)
        {
            try
            {
                WriteToLog(logtext, reformatXml);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// function to log client exceptions
        /// </summary>
        /// <param name="ex"></param>
        public void LogException(Exception ex)
        {
            try
            {
                // Formats the entry as "Exception:", the message, NEW_LINE and the stack trace,
                // then flushes right away so exception entries reach disk without waiting for the
                // size threshold.
                string logtext = string.Format("Exception:{0}{1}{2}"
                                                        , ex.Message
                                                        , Constants.NEW_LINE
                                                        , ex.StackTrace);

                WriteToLog(logtext);

                Flush();
            }
            catch (Exception) { }
        }

        public void LogException(string logtext)
        {
            try
            {
                // Empty text adds no entry but still forces the pending buffer out.
                if(!string.IsNullOrEmpty(logtext))
                    WriteToLog(logtext);
                Flush();
            }
            catch (Exception) { }
        }
      
        /// <summary>
        /// logfile destct flush function
        /// </summary>
        public void LogFlush()
        {
            Flush();
        }
        #endregion

        #region "Private Functions"
        /// <summary>
        /// The log file lives in the user's temp folder under "Tortaza Inc\SmartBinder". If that
        /// folder is missing, the open in Flush fails silently and the buffer is dropped.
        /// </summary>
        private string GetLogFilePath()
        {
            string logfilepath = string.Empty;
            try
            {
                logfilepath = Path.GetTempPath() + "Tortaza Inc\\SmartBinder\\" + ResourceHelper.APP_NAME + ".log";
            }
            catch (Exception) { }
            return logfilepath;
        }

        private void WriteToLog(string text)
        {
            WriteToLog(text, false);
        }

        private void WriteToLog(string text, bool reformatXml)
        {
            try
            {

                // XML reformatting is opt-in; text that is not well-formed XML is left unchanged,
                // because ReformatXml assigns the result only after a successful parse.
                if (reformatXml)
                    ReformatXml(ref text);

                m_logbuffer.AppendLine(Constants.NEW_LINE + "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "]");
                m_logbuffer.AppendLine(text);

                // Flushing only after the length exceeds 16128 characters groups many messages
                // into one file write; smaller logs wait for an exception, LogFlush or the
                // finalizer.
                if (m_logbuffer.Length > BUFFER_SIZE)
                    Flush();
            }
            catch (Exception) { }
        }

        private void ReformatXml(ref string logtext)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(logtext);

                XmlNode node = xmldoc.Clone();

                StringBuilder formattedtext = new StringBuilder(logtext.Length);

                GetFormatedXml(ref node, ref formattedtext, 0);

                logtext = formattedtext.ToString();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes a node as indented text. A leaf is written whole on its own line. A node with
        /// children is split at "&gt;&lt;/" of its shallow clone into an opening and a closing tag,
        /// with its children one TAB deeper, and a node whose single child is text stays on one
        /// line. For "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;" the output is NEW_LINE, TAB
        /// "&lt;a&gt;" NEW_LINE, TAB TAB "&lt;b&gt;x&lt;/b&gt;" NEW_LINE, TAB "&lt;/a&gt;"
        /// NEW_LINE, then NEW_LINE from the document node, whose own tags are empty.
        /// </summary>
        private void GetFormatedXml(ref XmlNode node, ref StringBuilder formattedtext, int tabCount)
        {
            try
            {
                string tabs = string.Empty;
                for (int tabloop = 0; tabloop < tabCount; tabloop++)
                    tabs += Constants.TAB;

                XmlNode node1 = node.CloneNode(false);

                if (node.HasChildNodes)
                {
                    string xml = node1.OuterXml;

                    string start = string.Empty;
                    string end = string.Empty;

                    if (!string.IsNullOrEmpty(xml))
                    {
                        int ind = xml.IndexOf("></");
                        start = xml.Substring(0, ind + 1);
                        end = xml.Substring(ind + 1);
                    }

                    formattedtext.Append(tabs + start);

                    XmlNodeList nodelist = node.ChildNodes;
                    int cnt = nodelist.Count;

                    bool isTextonly = false;

                    for (int iloop = 0; iloop < cnt; iloop++)
                    {
                        XmlNode cnode = nodelist.Item(iloop);
                        if (cnode.NodeType == XmlNodeType.Text)
                        {
                            formattedtext.Append(cnode.OuterXml);
                            isTextonly = true;
                        }
                        else
                        {
                            if (iloop == 0)
                                formattedtext.Append(Constants.NEW_LINE);

                            GetFormatedXml(ref cnode, ref formattedtext, tabCount + 1);
                        }
                    }

                    if(cnt == 1 & isTextonly)
                        formattedtext.Append(end + Constants.NEW_LINE);
                    else
                        formattedtext.Append(tabs + end + Constants.NEW_LINE);
                }
                else
                    formattedtext.Append(tabs + node.OuterXml + Constants.NEW_LINE);

            }
            catch (Exception) { }
        }

        private void Flush()
        {
            try
            {
                string path = GetLogFilePath();
                if (string.IsNullOrEmpty(path))
                    return;

                // The file is opened on each flush and closed in finally, so it is not held
                // between writes, and seeking to the end makes every flush an append.
                m_filestream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                if (m_filestream == null)
                    return;


                byte[] ToWrite = System.Text.Encoding.UTF8.GetBytes(m_logbuffer.ToString());
                long position = m_filestream.Seek(0, System.IO.SeekOrigin.End);
                m_filestream.Write(ToWrite, 0, ToWrite.GetLength(0));
                m_filestream.Flush();
            }
            catch (Exception) { }
            finally
            {
                // The buffer is emptied whether or not the write succeeded, so a failed flush
                // loses those entries rather than retrying them.
                m_logbuffer.Remove(0, m_logbuffer.Length);
                if (m_filestream != null)
                    m_filestream.Close();
            }
        }
        #endregion
    }
}
