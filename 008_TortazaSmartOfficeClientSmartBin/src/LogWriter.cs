/*
 * Collects log lines in memory and appends them to a per-application log file under the user's
 * temp folder. A banner is buffered when the writer is built. Each entry gets a timestamp header,
 * and XML text can be re-indented before it is buffered. Flush runs when the buffer passes its
 * size limit, when a caller asks for it, or in the finalizer. Before each write it rebuilds the
 * file path and starts a new file once the current one grows past the size cap.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    class LogWriter
    {
        /// <summary>
        /// Character count, 65536 - 512 = 65024. It is the buffer's starting capacity and the
        /// threshold at which WriteToLog flushes.
        /// </summary>
        private static readonly int BUFFER_SIZE = 64 * 1024 - 512;
        /// <summary>
        /// Byte length compared with FileInfo.Length in SetLogFilePath. A file larger than this is
        /// moved aside before the next append.
        /// </summary>
        private static readonly long MAX_FILE_SIZE = 1024000;
        /// <summary>
        /// Opened fresh on each Flush and closed in its finally block, so no handle stays open
        /// between flushes.
        /// </summary>
        FileStream m_filestream = null; // default intialization

        /// <summary>
        /// Holds all pending text, including the constructor's banner. Flush empties it whether or
        /// not the write worked.
        /// </summary>
        StringBuilder m_logbuffer = new StringBuilder(BUFFER_SIZE);

        string m_logfile = string.Empty;

        public LogWriter()
        {
            try
            {
                // The banner is only buffered here, so it reaches the file with the first flush.
                // Any exception is swallowed, so construction never fails on it.
                m_logbuffer.Append((Constants.NEW_LINE + "************************** "));
                m_logbuffer.Append((DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString()));
                m_logbuffer.Append("(SmartOffice Desktop Integrations: " + SmartUtil.GetUtilitiesVersion() + ")");
                m_logbuffer.Append(" **************************" + Constants.NEW_LINE);
            }
            catch (Exception)
            {
            }

        }

        // finalizer
        ~LogWriter()
        {
            // just in case ... if we are quitting 
            // and some lines have not been flushed we flush them
            try
            {
                // Skips the file work when nothing is pending. Flush leaves the buffer empty, so
                // an earlier explicit flush makes this a no-op.
                if (m_logbuffer.Length > 0)
                    Flush();
            }
            catch (Exception)
            {
            }
        }

        public string GetLogFilePath()
        {
            return m_logfile;

        } // GetLogFilePath


        /// <summary>
        /// Called at the start of every Flush, so the directory and file are re-created if they
        /// were removed between flushes. Returns false on any exception, and Flush then writes
        /// nothing.
        /// </summary>
        private bool SetLogFilePath()
        {
            try
            {
                DirectoryInfo diLogDir = new DirectoryInfo(Path.GetTempPath() + Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_LOG_NAME);
                if (!diLogDir.Exists)
                    Directory.CreateDirectory(diLogDir.FullName);
                // The file name comes from the application name, so each application gets its own
                // log in the shared directory.
                m_logfile = diLogDir.FullName + "\\" + UIHelper.Instance.AppName + ".log";

                // check if is there
                if (!File.Exists(m_logfile))
                {
                    FileStream fsTmpFile = File.Create(m_logfile);
                    fsTmpFile.Close();
                }
                else
                {
                    FileInfo fiLogFile = new FileInfo(m_logfile);
                    // Rotation happens only when the existing file is already over 1024000 bytes.
                    // The pending buffer then goes into the fresh empty file.
                    if (fiLogFile.Length > MAX_FILE_SIZE)
                    {
                        DateTime dt = DateTime.Now;
                        String strNewLogFile =
                            string.Format("_{0}-{1}-{2}",
                            dt.Month, dt.Day, dt.Year);
                        // The numbers are not zero-padded, so hour 9, minute 5, second 3 become
                        // "953".
                        strNewLogFile += String.Format(" {0}{1}{2}", dt.Hour, dt.Minute, dt.Second);
                        strNewLogFile = diLogDir.FullName + "\\" + UIHelper.Instance.AppName + strNewLogFile + ".log";
                        string strLogFileBackup = diLogDir.FullName + "\\" + UIHelper.Instance.AppName + ".bak";
                        // File.Replace needs the destination to exist, so an empty file is created
                        // under the timestamped name first.
                        FileStream fsTmpFile = File.Create(strNewLogFile);
                        fsTmpFile.Close();
                        // Moves the current log's content into the timestamped file and saves the
                        // empty placeholder as the .bak file.
                        File.Replace(m_logfile, strNewLogFile, strLogFileBackup, true); // true ignore meta data errors
                        // Re-creates the main log empty so the following append starts a new file.
                        fsTmpFile = File.Create(m_logfile);
                        fsTmpFile.Close();
                        File.Delete(strLogFileBackup);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }    // SetLogFilePath

        public void WriteToLog(string text)
        {
            WriteToLog(text, false);

        } // writetolog

        /// <summary>
        /// Appends a blank line, a bracketed date and long-time header, then the text. Failures are
        /// swallowed so logging never throws to the caller.
        /// </summary>
        public void WriteToLog(string text, bool reformatXml)
        {
            try
            {
                if (reformatXml)
                    ReformatXml(ref text);

                m_logbuffer.AppendLine((Constants.NEW_LINE + "[" + DateTime.Now.ToShortDateString() + " " +
                                        DateTime.Now.ToLongTimeString() + "]"));
                m_logbuffer.AppendLine(text);

                // Writes happen only once the buffered characters exceed 65024. Smaller amounts
                // wait for a later call, an explicit Flush or the finalizer.
                if (m_logbuffer.Length > BUFFER_SIZE)
                    Flush();
            }
            catch (Exception)
            {
            }
        } // writetolog

        /// <summary>
        /// Replaces the text only if it parses as XML. Otherwise logtext stays as it was passed in.
        /// </summary>
        private void ReformatXml(ref string logtext)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(logtext);
                // A shallow clone of the document node serializes to an empty string. The
                // top-level call therefore writes no tags itself and only recurses into the
                // children.
                XmlNode root = xmlDoc.Clone();

                StringBuilder strbuilder = new StringBuilder(logtext.Length);

                GetFormatedXml(ref root, ref strbuilder, 0);
                logtext = strbuilder.ToString();
            }
            catch (Exception)
            {
                // if not formattable keeping the original string.. dont stop
            }
        } // ReformatXml

        /// <summary>
        /// Writes the node with tabCount tabs of indentation and recurses with one more tab for
        /// each non-text child. Elements go on separate lines, and text children stay on the line
        /// of their parent's start tag.
        /// </summary>
        private void GetFormatedXml(ref XmlNode node, ref StringBuilder formattedtext, int tabCount)
        {
            try
            {
                string strTabs = String.Empty;
                for (int cnt = 0; cnt < tabCount; cnt++)
                    strTabs = strTabs + Constants.TAB;
                XmlNode currentNode = node.CloneNode(false);
                if (node.HasChildNodes)
                {
                    string nodeContent = currentNode.OuterXml;
                    string nodeStart = String.Empty;
                    string nodeEnd = String.Empty;
                    if (!String.IsNullOrEmpty(nodeContent))
                    {
                        // The shallow clone is split at its "></" into the start and end tags. For
                        // example "<a x="1"></a>" gives "<a x="1">" and "</a>".
                        int iSplitPoint = nodeContent.IndexOf("></");
                        nodeStart = nodeContent.Substring(0, iSplitPoint + 1);
                        nodeEnd = nodeContent.Substring(iSplitPoint + 1);
                    }
                    formattedtext.Append(strTabs + nodeStart);

                    XmlNodeList nodelist = node.ChildNodes;
                    int nodecount = nodelist.Count;
                    bool bIsTextNode = false;
                    for (int cnt = 0; cnt < nodecount; cnt++)
                    {
                        XmlNode childNode = nodelist.Item(cnt);
                        if (childNode.NodeType == XmlNodeType.Text)
                        {
                            formattedtext.Append(childNode.OuterXml);
                            bIsTextNode = true;
                        }
                        else
                        {
                            // A line break follows the start tag only when the first child is not
                            // text. Nested elements that come after text start on the same line as
                            // that text.
                            if (cnt == 0)
                                formattedtext.Append(Constants.NEW_LINE);
                            GetFormatedXml(ref childNode, ref formattedtext, tabCount + 1);
                        }
                    }

                    // With exactly one text child the end tag is written right after it, giving
                    // "<b>hi</b>". Otherwise the end tag goes on its own indented line.
                    if (nodecount == 1 && bIsTextNode)
                        formattedtext.Append(nodeEnd + Constants.NEW_LINE);
                    else
                        formattedtext.Append(strTabs + nodeEnd + Constants.NEW_LINE);
                }
                else
                {
                    // Nodes with no children, such as empty elements or comments, are written
                    // whole on one indented line.
                    formattedtext.Append(strTabs + node.OuterXml + Constants.NEW_LINE);
                }
            }
            catch (Exception)
            {
                // if not formattable keeping the original string.. dont stop
            }

        } // GetFormatedXML

        // flush to file
        public void Flush()
        {
            try
            {
                // Returning here still runs the finally block, so the buffered text is cleared
                // without being written.
                if (!SetLogFilePath()) return;

                m_filestream = new System.IO.FileStream(m_logfile,
                                                        System.IO.FileMode.OpenOrCreate,
                                                        System.IO.FileAccess.ReadWrite);

                byte[] logData = System.Text.Encoding.UTF8.GetBytes(m_logbuffer.ToString());
                // Seeking to the end makes the write append to the existing content rather than
                // overwrite it.
                int seekpos = (int) m_filestream.Seek(0, SeekOrigin.End);
                m_filestream.Write(logData, 0, logData.GetLength(0));
                m_filestream.Flush();

            }
            catch (Exception)
            {
            }
            finally
            {
                // Clears the buffer on both success and failure, so text that failed to write is
                // not retried.
                m_logbuffer.Remove(0, m_logbuffer.Length);
                if (m_filestream != null && m_filestream != Stream.Null)
                    m_filestream.Close();
            }
        }
    }
} //end of namespace Tortaza.SmartOffice.Client.SmartBinder
