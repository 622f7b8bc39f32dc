/*
 * Buffers log text in memory and appends it to a log file under the temp directory, rotating the
 * file once it grows too large. The constructor seeds the buffer with a banner, and WriteToLog
 * adds timestamped entries. WriteToLog can pretty-print XML through ReformatXml and the recursive
 * GetFormatedXml, and it calls Flush once the buffer passes its limit. Flush prepares the file
 * through SetLogFilePath, appends the buffer as UTF-8 and empties it, and the finalizer flushes
 * what is left. Each public step swallows its own exceptions, so logging failures are not passed
 * to callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
	class LogWriter
	{
        /// <summary>
        /// Counted in StringBuilder characters; WriteToLog flushes only once the length exceeds
        /// 64512, so a size-triggered flush writes more than that, the last entry included.
        /// </summary>
        private static readonly int BUFFER_SIZE = 1024 * 63;

        /// <summary>
        /// Byte size that SetLogFilePath checks before each write; a file over 1,024,000 bytes is
        /// rotated first, so a file can pass this by up to one flush.
        /// </summary>
        private static readonly long MAX_FILE_SIZE = 1024000;

        private FileStream m_filestream = null;

        private StringBuilder m_logbuffer = new StringBuilder(BUFFER_SIZE);

        private string m_logfile= string.Empty;

        /// <summary>
        /// The banner stays in memory until the first Flush, so construction alone writes nothing
        /// to disk.
        /// </summary>
        public LogWriter()
        {
            try
            {
                m_logbuffer.Append(Constants.NEW_LINE + "************************** ");
                m_logbuffer.Append(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                m_logbuffer.Append("(SmartOffice Desktop Integrations: " +  Util.GetUtilitiesVersion() + ")");
                m_logbuffer.Append(" **************************"+ Constants.NEW_LINE);
            }
            catch (Exception){}
        }

        /// <summary>
        /// Gives unflushed text a last chance to reach the file when the object is finalized.
        /// </summary>
        ~LogWriter()
        {
            try
            {
                if ( m_logbuffer.Length > 0 )
                    Flush();
            }
            catch (Exception){}
        }

        public string GetLogFilePath()
        {
            return m_logfile;
        }

        /// <summary>
        /// Rebuilds the path on every call, so a deleted directory or log file is recreated before
        /// the next write; any exception returns false, and Flush then writes nothing.
        /// </summary>
        private bool SetLogFilePath()
        {
            try
            {
                // Make sure directory exists
                DirectoryInfo dir = new DirectoryInfo(Path.GetTempPath()+Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_LOG_NAME);
                if ( !dir.Exists )
                    Directory.CreateDirectory(dir.FullName);

                m_logfile = dir.FullName + "\\" + Constants.AppName + ".log";

                // Make sure the file exists
                if ( !File.Exists(m_logfile) )
                {
                    FileStream fs = File.Create(m_logfile);
                    fs.Close();
                }
                else
                {
                    /*
                     * Check the file size
                     * and rotate the file when it is too large
                     */
                    FileInfo fi = new FileInfo(m_logfile);
                    // File.Replace needs an existing destination, so an empty timestamped file is
                    // created first; Replace then moves the log's contents into it, puts the empty
                    // placeholder into the .bak backup and removes the original, which is why the
                    // log is recreated and the .bak deleted afterwards.
                    if ( fi.Length > MAX_FILE_SIZE )
                    {
                        DateTime dt = DateTime.Now;
                        // Month-day-year, a space, then hour, minute and second run together with
                        // no padding or separators.
                        string timestr = string.Format("_{0}-{1}-{2} {3}{4}{5}",dt.Month,dt.Day,dt.Year,dt.Hour,dt.Minute,dt.Second);
                        string sNewFileName =  dir.FullName + "\\" + Constants.AppName + timestr + ".log";
                        string sOldFileName = dir.FullName + "\\" + Constants.AppName + ".bak";

                        // Rename the original file
                        FileStream fs = File.Create(sNewFileName);
                        fs.Close();

                        File.Replace(m_logfile, sNewFileName, sOldFileName, true);
                        fs = File.Create(m_logfile);
                        fs.Close();
                        File.Delete(sOldFileName);
                    }
                }
                    
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        public void WriteToLog(string text)
        {
            WriteToLog(text, false);
        }

        /// <summary>
        /// Each entry is a stamp line prefixed by Constants.NEW_LINE, holding the short date and
        /// long time in brackets, followed by the text on its own line.
        /// </summary>
        public void WriteToLog(string text, bool reformatXml)
        {
            try
            {
                if ( reformatXml )
                    ReformatXml(ref text);

                m_logbuffer.AppendLine(Constants.NEW_LINE + "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]");
                m_logbuffer.AppendLine(text);
                if ( m_logbuffer.Length > BUFFER_SIZE )
                    Flush();
            }
            catch (Exception){}
        }

        /// <summary>
        /// If the text is not well-formed XML, LoadXml throws before the assignment, so the entry
        /// is logged unchanged.
        /// </summary>
        private void ReformatXml(ref string logtext)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(logtext);
                XmlNode xmlnode = xmldoc.Clone();
                StringBuilder sb = new StringBuilder(logtext.Length);
                GetFormatedXml(ref xmlnode, ref sb, 0);

                logtext = sb.ToString();
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Writes node with tabCount TABs of indent. A shallow clone's OuterXml is split at
        /// "&gt;&lt;/", e.g. "&lt;b&gt;&lt;/b&gt;" gives endpos 2, start "&lt;b&gt;" and end
        /// "&lt;/b&gt;"; text children go inline and other children recurse one level deeper.
        /// Tracing "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;" at depth 0 yields "&lt;a&gt;",
        /// NEW_LINE, then "&lt;b&gt;x&lt;/b&gt;" one TAB in with NEW_LINE, then "&lt;/a&gt;" and
        /// NEW_LINE.
        /// </summary>
        private void GetFormatedXml(ref XmlNode node, ref StringBuilder formattedtext, int tabCount)
        {
            try
            {
                string strIndent = string.Empty;
                for ( int count =0; count < tabCount; count ++ )
                    strIndent += Constants.TAB;

                XmlNode tempNode = node.CloneNode(false);

                if ( node.HasChildNodes )
                {
                    string tempstr = tempNode.OuterXml;
                    string strStart = string.Empty;
                    string strEnd = string.Empty;
                    if ( !string.IsNullOrEmpty(tempstr) )
                    {

	                    int endpos = tempstr.IndexOf("></");
	                    strStart = tempstr.Substring(0, endpos+1);
	                    strEnd = tempstr.Substring(endpos+1);
                    }

                    formattedtext.Append(strIndent+strStart);
                    XmlNodeList nodelist = node.ChildNodes;
                    Int32 count=nodelist.Count;
                    bool bTextOnly = false;
                    for ( int count2=0; count2 < count; count2++  )
                    {
                        XmlNode subNode = nodelist.Item(count2);
                        if  (subNode.NodeType == XmlNodeType.Text)
                        {
                            formattedtext.Append(subNode.OuterXml);
                            bTextOnly = true;
                        }
                        else
                        {
                            // A line break is added only before a first child that is not text;
                            // later children rely on the trailing break their sibling wrote.
                            if ( count2 == 0 )
                                formattedtext.Append(Constants.NEW_LINE);


                            GetFormatedXml(ref subNode, ref formattedtext, tabCount+1);
                        }
                    }

                    // A lone text child keeps the end tag on the text's line, as in "<b>x</b>",
                    // instead of indenting it on a new line.
                    if ( count == 1 && bTextOnly )
                        formattedtext.Append(strEnd+Constants.NEW_LINE);
                    else
                        formattedtext.Append(strIndent + strEnd + Constants.NEW_LINE);
                }
                else
                    formattedtext.Append(strIndent + node.OuterXml + Constants.NEW_LINE);
            }
            catch (Exception){}
        }

        public void Flush()
        {
            try
            {
                // Confirm the file path
                if ( !SetLogFilePath() )
                    return;

                m_filestream = new FileStream(m_logfile, FileMode.OpenOrCreate, FileAccess.ReadWrite );

                byte[] bytes = Encoding.UTF8.GetBytes(m_logbuffer.ToString());

                // Move to the end of the file for Append
                long pos = m_filestream.Seek(0, SeekOrigin.End);
                m_filestream.Write(bytes, 0, bytes.GetLength(0));
                m_filestream.Flush();
            }
            catch (Exception)
            {
            }
            finally
            {
                // The buffer is emptied even when the path could not be prepared or the write
                // threw, so that text is dropped rather than retried.
                m_logbuffer.Remove(0,m_logbuffer.Length);
                if ( m_filestream != null && m_filestream != Stream.Null )
                    m_filestream.Close();
            }
        }
	}
}
