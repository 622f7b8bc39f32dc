/*
 * Buffers log text in memory and appends it to a size-capped log file under the user's temp
 * folder, with optional re-indentation of XML messages. The constructor seeds the buffer with a
 * session banner, WriteToLog adds timestamped entries, and Flush writes everything out and empties
 * the buffer. Flush runs when the buffer passes its threshold, when a caller invokes it, or from
 * the finalizer if text is still pending. Before each write, SetLogFilePath makes sure the folder
 * and file exist and moves an oversized log aside to a timestamped archive.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
    internal class LogWriter
    {
        /// <summary>
        /// Character threshold: once an append pushes the buffer past this length, WriteToLog
        /// flushes at once.
        /// </summary>
        private static readonly int BUFFER_SIZE = 64512;
        /// <summary>
        /// Byte size above which the existing log is archived before the next write.
        /// </summary>
        private static readonly long MAX_FILE_SIZE = 1024000;

        /// <summary>
        /// Opened fresh by each Flush and closed in its finally block.
        /// </summary>
        private FileStream m_filestream;
        private StringBuilder m_logbuffer = new StringBuilder(BUFFER_SIZE);
        private string m_logfile = string.Empty;

        public LogWriter()
        {
            try
            {
                // Session banner that marks where this writer's output begins; because of it the
                // buffer is never empty until the first flush.
                this.m_logbuffer.Append(Constants.NEW_LINE + "************************** ");
                this.m_logbuffer.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                this.m_logbuffer.Append("(SmartOffice Desktop Integrations: "+Util.GetUtilitiesVersion()+")");
                this.m_logbuffer.Append(" **************************" + Constants.NEW_LINE);
            }
            catch (Exception)
            {
            }
        }

        ~LogWriter()
        {
            try
            {
                // Since the constructor seeds the banner, a writer that was never flushed still
                // writes at least the banner here.
                if (this.m_logbuffer.Length > 0)
                {
                    this.Flush();
                }
            }
            catch (Exception)
            {
            }

        }

        public string GetLogFilePath()
        {
            return this.m_logfile;
        }

        private bool SetLogFilePath()
        {
            try
            {
                // The folder is created on demand, so the first write on a machine also sets up
                // the directory tree.
                DirectoryInfo dirinfo = new DirectoryInfo(Path.GetTempPath() + Constants.DIR_ROOT_NAME + @"\" + Constants.DIR_LOG_NAME);
                if (!dirinfo.Exists)
                {
                    Directory.CreateDirectory(dirinfo.FullName);
                }

                this.m_logfile = dirinfo.FullName + @"\" + Constants.AppName + ".log";
                if (!File.Exists(this.m_logfile))
                {
                    File.Create(this.m_logfile).Close();
                }
                else
                {
                    FileInfo fileinfo = new FileInfo(this.m_logfile);
                    // Rotation: the current log is moved to a name with a timestamp suffix, and a
                    // new empty log takes its place.
                    if (fileinfo.Length > LogWriter.MAX_FILE_SIZE)
                    {
                        DateTime dt = DateTime.Now;
                        // Parts are not zero-padded, so a time of 9:05:07 gives the suffix "957".
                        string dtstring = string.Format("_{0}-{1}-{2} {3}{4}{5}", dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);

                        string archivefile = dirinfo.FullName + @"\" + Constants.AppName + dtstring + ".log";
                        string bakfile = dirinfo.FullName + @"\" + Constants.AppName + ".bak";

                        File.Create(archivefile).Close();
                        // File.Replace moves the log's content into the archive, deletes the log,
                        // and keeps the archive's prior empty content in the .bak file; the log is
                        // then recreated and the backup deleted.
                        File.Replace(this.m_logfile, archivefile, bakfile, true);

                        File.Create(this.m_logfile).Close();
                        File.Delete(bakfile);
                    }
                }
            }
            catch (Exception)
            {
				// Any failure makes Flush skip the write.
				return false;
            }
			return true;
        }

        public void WriteToLog(string text)
        {
            this.WriteToLog(text, false);
        }


        /// <summary>
        /// Each entry is a blank line, a bracketed date and long time, then the text.
        /// </summary>
        public void WriteToLog(string text, bool reformatXml)
        {
            try
            {
                if (reformatXml)
                {
                    this.ReformatXml(ref text);
                }

                this.m_logbuffer.AppendLine(Constants.NEW_LINE + "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
                this.m_logbuffer.AppendLine(text);

                // Compared after appending, so the buffer may exceed BUFFER_SIZE by up to one
                // entry before it is written.
                if (this.m_logbuffer.Length > LogWriter.BUFFER_SIZE)
                {
                    this.Flush();
                }
            }
            catch (Exception)
            {
            }

        }

        private void ReformatXml(ref string logtext)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // If the text is not well-formed XML, LoadXml throws and the text is logged
                // unchanged.
                xmldoc.LoadXml(logtext);

                XmlNode xmlnode = xmldoc.Clone();

                StringBuilder sb = new StringBuilder(logtext.Length);

                this.GetFormatedXml(ref xmlnode, ref sb, 0);

                logtext = sb.ToString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recursively writes a node with one tab per depth level; leaf children go on their own
        /// lines, and an element whose only child is text stays on one line, e.g.
        /// "&lt;a&gt;hi&lt;/a&gt;".
        /// </summary>
        private void GetFormatedXml(ref XmlNode node, ref StringBuilder formattedtext, int tabCount)
        {
            try
            {
                string tabs = string.Empty;
                for (int count = 0; count < tabCount; count++)
                {
                    tabs += Constants.TAB;
                }

               // A shallow clone has no children, so its markup holds just the start and end tags,
               // e.g. "<a k=\"1\"></a>", which is split after the first ">" of "></" into "<a
               // k=\"1\">" and "</a>".
               XmlNode template = node.CloneNode(false);

                if (node.HasChildNodes)
                {
                    string text = template.OuterXml;
                    string starttag = string.Empty;
                    string endtag = string.Empty;
                    // A shallow clone of the document node has empty markup, so at the root both
                    // tags stay empty and only the children are written.
                    if (!string.IsNullOrEmpty(text))
                    {
                        int index = text.IndexOf(@"></");
                        starttag = text.Substring(0, index + 1);
                        endtag = text.Substring(index + 1);
                    }

                    formattedtext.Append(tabs + starttag);

                    XmlNodeList nodeList = node.ChildNodes;
                    int count = nodeList.Count;
                    bool hasText = false;
                    for (int index = 0; index < count; index++)
                    {
                        XmlNode child = nodeList.Item(index);
                        if (child.NodeType == XmlNodeType.Text)
                        {
                            formattedtext.Append(child.OuterXml);
                            hasText = true;
                        }
                        else
                        {
                            // A leading non-text child gets a newline so nested elements start on
                            // their own line; text children are appended inline.
                            if (index == 0)
                            {
                                formattedtext.Append(Constants.NEW_LINE);
                            }
                            this.GetFormatedXml(ref child, ref formattedtext, tabCount + 1);
                        }
                    }

                    if (count == 1 & hasText)
                    {
                        formattedtext.Append(endtag + Constants.NEW_LINE);
                    }
                    else
                    {
                        formattedtext.Append(tabs + endtag + Constants.NEW_LINE);
                    }
                }
                else
                {
                    formattedtext.Append(tabs + node.OuterXml + Constants.NEW_LINE);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Flush()
        {
            try
            {
                bool logfileready = this.SetLogFilePath();
                if (!logfileready)
                {
                    return;
                }

                // Opened without truncating; the seek to the end makes every flush an append.
                this.m_filestream = new FileStream(this.m_logfile, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                byte[] bytes = Encoding.UTF8.GetBytes(this.m_logbuffer.ToString());

                this.m_filestream.Seek(0, SeekOrigin.End);
                this.m_filestream.Write(bytes, 0, bytes.GetLength(0));
                this.m_filestream.Flush();
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Runs on every path, including when the path could not be prepared, so buffered
                // text is discarded rather than retried.
                this.m_logbuffer.Remove(0, m_logbuffer.Length);

                if (m_filestream != null && m_filestream != System.IO.Stream.Null)
                {
                    this.m_filestream.Close();
                }
            }
        }
    }
}
