/*
 * Buffers timestamped log entries in memory and appends them to one log file in the log directory,
 * optionally pretty-printing XML text first. The constructor seeds the buffer with a session
 * banner. Each WriteToLog call adds a time-stamped entry and flushes once the buffer grows past
 * its limit, and the finalizer flushes whatever is left. Every Flush first resolves the file path,
 * creating the directory and file as needed and rotating an oversized log into a backup, then
 * appends the whole buffer and empties it. Failures are swallowed throughout, so logging never
 * throws to callers.
 */
using System;
using System.Text;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	internal class LogWriter 
	{
		/// <summary>
		/// Opened anew by each Flush and closed in its finally block; it is not kept open between
		/// flushes.
		/// </summary>
		System.IO.FileStream m_filestream = null;
		/// <summary>
		/// Characters waiting to be written; Flush empties it whether or not the write succeeds.
		/// </summary>
		StringBuilder m_logbuffer = new StringBuilder(BUFFER_SIZE) ;
        string m_logfile = string.Empty;
        
		/// <summary>
		/// Threshold in characters, not bytes: a write that leaves the buffer longer than this
		/// flushes at once.
		/// </summary>
		static readonly int BUFFER_SIZE = 64512;
		/// <summary>
		/// Checked only when a flush resolves the path, so the file can grow past this by up to one
		/// flush before it is rotated.
		/// </summary>
		static readonly long MAX_FILE_SIZE = 2048000L;		// bytes
		public static readonly string NEW_LINE = System.Environment.NewLine;
        public static readonly string TAB = "\t";

        public static readonly string LOG_DIRECTORY_NAME = Constants.DIR_LOG_PATH;

		public LogWriter() 
		{
			try
			{
				// The banner is only buffered here and reaches the file with the first flush.
				m_logbuffer.Append(NEW_LINE + "************************** "); 
                m_logbuffer.Append(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());
                m_logbuffer.Append("(SmartOffice Desktop Integrations: " + SmartUtil.GetUtilitiesVersion() + ")");
                m_logbuffer.Append(" **************************" + NEW_LINE);
			}
			catch(Exception)
			{
			}
		}

		~LogWriter() 
		{
			try
			{
				if(m_logbuffer.Length > 0) Flush();
			}
			catch(Exception){}
		}

        /// <summary>
        /// Empty until the first flush has resolved the path.
        /// </summary>
        public string GetLogFilePath()
        {
            return m_logfile;
        }
        /// <summary>
        /// Returns false, without throwing, if the directory or file cannot be prepared, so Flush
        /// skips the write.
        /// </summary>
        private bool SetLogFilePath()
        {
            try
            {
                string logdir = SmartUtil.GetLogDirPath();
                System.IO.DirectoryInfo logdirinfo = new System.IO.DirectoryInfo(logdir);
                if (!logdirinfo.Exists) System.IO.Directory.CreateDirectory(logdirinfo.FullName);

                // Path is built with a literal backslash, so it assumes Windows separators.
                m_logfile = logdirinfo.FullName + @"\" + Resources.STR_APPNAME + ".log";
                if (!System.IO.File.Exists(m_logfile))
                {
                    System.IO.FileStream f = System.IO.File.Create(m_logfile);
                    f.Close();
                }
                else
                {
                    System.IO.FileInfo f = new System.IO.FileInfo(m_logfile);
                    // Rotation: an empty .log.bak is created so File.Replace has a destination,
                    // Replace moves the current log's contents into .log.bak and parks the
                    // previous .log.bak as .bak, the removed log is recreated empty, and the
                    // parked .bak is deleted, leaving exactly one backup generation.
                    if (f.Length > MAX_FILE_SIZE)
                    {
                        string logbakfile = logdirinfo.FullName + @"\" + Resources.STR_APPNAME + ".log.bak";
                        string logrenamefile = logdirinfo.FullName + @"\" + Resources.STR_APPNAME + ".bak";

                        System.IO.FileStream bf = System.IO.File.Create(logbakfile);
                        bf.Close();

                        System.IO.File.Replace(m_logfile, logbakfile, logrenamefile, true);

                        bf = System.IO.File.Create(m_logfile);
                        bf.Close();

                        System.IO.File.Delete(logrenamefile);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void WriteToLog(string text)
        {
            WriteToLog(text, false);
        }
        public void WriteToLog(string text, bool reformatXml)
        {
            try
            {
                // On parse failure ReformatXml leaves the text unchanged, so non-XML text is
                // logged as given.
                if (reformatXml) ReformatXml(ref text);

                m_logbuffer.AppendLine(NEW_LINE + "[" + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "]");
                m_logbuffer.AppendLine(text);

                // A single oversized entry still lands in the buffer first and is written in the
                // same flush.
                if (m_logbuffer.Length > BUFFER_SIZE) Flush();
            }
            catch (Exception) { }
        }
        private void ReformatXml(ref string logtext)
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(logtext);
                // Formatting starts at the document node; its shallow copy writes no markup, so
                // only its children produce output.
                System.Xml.XmlNode node = xmlDoc.Clone();
                StringBuilder formattedtext = new StringBuilder(logtext.Length);
                GetFormatedXml(ref node, ref formattedtext, 0);

                logtext = formattedtext.ToString();
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Recursively writes a node with one tab per depth level, opening and closing tags on
        /// separate lines unless the node holds a single text child.
        /// </summary>
        private void GetFormatedXml(ref System.Xml.XmlNode node, ref StringBuilder formattedtext, int tabCount)
        {
            try
            {
                string tabs = string.Empty;
                for (int i=0; i<tabCount; i++) 
                    tabs += TAB;


                // A childless copy serializes as an empty element pair, e.g. <a x="1"></a>, which
                // is split at "></" into the start tag <a x="1"> and end tag </a>.
                System.Xml.XmlNode EmptyNode = node.CloneNode(false);
                if (node.HasChildNodes)
                {
                    string strOuter = EmptyNode.OuterXml;
                    string strStart = string.Empty;
                    string strEnd = string.Empty;

                    // Skips the split when the shallow copy writes no markup, leaving both tags
                    // empty.
                    if (!string.IsNullOrEmpty(strOuter))
                    {
                        int iPos = strOuter.IndexOf("></");

                        strStart = strOuter.Substring(0, iPos + 1);
                        strEnd = strOuter.Substring(iPos + 1);
                    }

                    formattedtext.Append(tabs + strStart);

                    System.Xml.XmlNodeList allnodes = node.ChildNodes;
                    int count = allnodes.Count;
                    bool bHasText = false;
                    for (int i = 0; i < count; i++)
                    {
                        System.Xml.XmlNode loopnode = allnodes.Item(i);
                        if (loopnode.NodeType == System.Xml.XmlNodeType.Text)
                        {
                            // Text is written inline with no newline or indentation.
                            formattedtext.Append(loopnode.OuterXml);
                            bHasText = true;
                        }
                        else
                        {
                            // A line break after the start tag is added only when the first child
                            // is an element, so nested tags start on their own line.
                            if (i == 0) formattedtext.Append(NEW_LINE);

                            GetFormatedXml(ref loopnode, ref formattedtext, (tabCount + 1));
                        }
                    }

                    // For <a>hi</a> the only child is text, so the end tag follows it on the same
                    // line and no indentation is added before it.
                    if ((count == 1) & bHasText) formattedtext.Append(strEnd + NEW_LINE);
                    else formattedtext.Append(tabs + strEnd + NEW_LINE);
                }
                else formattedtext.Append(tabs + node.OuterXml + NEW_LINE);
            }
            catch (Exception) { }
        }

        public void Flush()
        {
            try
            {
                if (!SetLogFilePath()) return;

                m_filestream = new System.IO.FileStream(m_logfile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

                // Encoded with the system's default ANSI code page, not UTF-8.
                byte[] encodedText = System.Text.Encoding.Default.GetBytes(m_logbuffer.ToString());
                // Positions the stream at the end so the buffer is appended rather than
                // overwriting existing content.
                int endoffile = (int)m_filestream.Seek(0, System.IO.SeekOrigin.End);

                m_filestream.Write(encodedText, 0, encodedText.GetLength(0));
                m_filestream.Flush();
            }
            catch (Exception) { }
            finally
            {
                // Runs even after a failed write, so entries buffered at that point are discarded.
                m_logbuffer.Remove(0, m_logbuffer.Length);
                if (m_filestream != null && m_filestream != System.IO.Stream.Null) m_filestream.Close();
            }
        }

	}
}
