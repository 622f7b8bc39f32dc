using System;
using System.Collections
;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Class for Utility functions.  All methods are static.
    /// </summary>
    class Util
    {
        /// <summary>
        /// Variable to hold LogWriter Object.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());

        /// <summary>
        /// Function to Log Error messages into the log file.
        /// </summary>
        /// <param name="ex">Exception</param>		
        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        /// <summary>
        /// Function to Log Error messages into the log file.
        /// </summary>
        /// <param name="logtext">Error Message.</param>		
        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        /// <summary>
        /// Function to log message.
        /// </summary>
        /// <param name="logtext">TEXT TO LOG.</param>
        public static void LogMessage(string logtext)
        {
            m_logwriter.LogMessage(logtext, false);
        }

        /// <summary>
        /// Function to log message.
        /// </summary>
        /// <param name="logtext">TEXT TO LOG.</param>
        /// <param name="reformatxml">Whether </param>
        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        /// <summary>
        /// Function to Flush log buffer to file.
        /// </summary>
        public static void LogFlush()
        {
           m_logwriter.Flush();
        }

        /// <summary>
        /// Function to get the full path of the log file name.
        /// </summary>		
        /// <returns>Log filename.</returns>
        public static string GetLogFilePath()
        {
            // This is called by the static initializer of the log writer. Errors are swallowed
            // here rather than logged through Util, because the writer does not exist yet.
            string logfilename = string.Empty;

            try
            {
                // For example, %TEMP%\Tortaza Inc\SmartReportPro\Logs, created on first use.
                logfilename = Path.Combine(Path.GetTempPath(), "Tortaza Inc\\SmartReportPro", "Logs");

                if (!Directory.Exists(logfilename))
                {
                    Directory.CreateDirectory(logfilename);
                }

                logfilename = Path.Combine(logfilename, "SmartReportPro.log");
            }
            catch (Exception)
            {

            }
            return logfilename;
        }
     
        /// <summary>
        /// Function to replace the special chars in the text with the required addressibale values
        /// </summary>
        /// <param name="text">Text to process</param>
        /// <returns>Processed string with sumbstitutions</returns>
        public static string ReplaceSpeclCharsByEntityReference(string text)
        {
            string _xmlText = String.Empty;
            try
            {
                // Setting InnerText and reading back InnerXml escapes the markup characters, so "A
                // & B <C>" becomes "A &amp; B &lt;C&gt;".
                var objDoc = new XmlDocument();
                var objInfo = objDoc.CreateElement("Text");
                objInfo.InnerText = text;
                _xmlText = objInfo.InnerXml;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return _xmlText;
        }

        /// <summary>
        /// Function to get the requet file name
        /// </summary>
        /// <returns></returns>
        public static string GetRequestFile()
        {
            return GetRequestFile(string.Empty);
        }

        /// <summary>
        /// Function to get the requet file name
        /// </summary>
        /// <param name="data">data to put into the file</param>
        /// <returns></returns>
        public static string GetRequestFile(string data)
        {
            string filename = string.Empty;
            try
            {
                //Fetch and delete the requestfile
                string tempfilename = "request_" + SmartOfficeClientLib.Util.GetUniqueString(4) + ".ezd";
                // Request files go in the Cache folder under a name with a 4-character unique
                // part. Any file that already has that name is replaced.
                FileInfo reqFile = new FileInfo(Path.Combine(GetTempDirectory("Cache"), tempfilename));
                if (reqFile.Exists)
                    reqFile.Delete();

                FileStream fs = reqFile.Create();

                // Null or empty data is written as a single CRLF, so a request file is never zero
                // bytes long.
                Byte[] datastream = System.Text.Encoding.UTF8.GetBytes(string.IsNullOrEmpty(data) ? "\r\n" : data);
                fs.Write(datastream, 0, datastream.Length);
                fs.Close();

                fs.Close();

                filename = reqFile.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return filename;
        }

        /// <summary>
        /// Function to get the response file name
        /// </summary>
        /// <returns></returns>
        public static string GetResponseFile()
        {
            string filename = string.Empty;
            try
            {
                //Fetch the responsefile
                string tempfilename = "response_" + SmartOfficeClientLib.Util.GetUniqueString(4) + ".ezd";
                FileInfo respFile = new FileInfo(Path.Combine(GetTempDirectory("Cache"), tempfilename));

                // Both branches leave a zero-byte file, so the caller always gets an empty
                // response file.
                if (!respFile.Exists)
                {
                    FileStream fs = respFile.Create();
                    fs.Close();
                    fs.Dispose();
                }
                else
                {
                    //Delete & create to empty the file
                    respFile.Delete();
                    FileStream fs = respFile.Create();
                    fs.Close();
                    fs.Dispose();
                }
                filename = respFile.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return filename;
        }

        /// <summary>
        /// Function to get the temp directory path
        /// </summary>
        /// <returns></returns>
        public static string GetTempDirectory(string subfolder = "")
        {
            string appTemppath = string.Empty;
            try
            {
                // The temp area sits inside the Logs folder, for example
                // ...\Logs\TempFolder\Cache. An empty subfolder returns TempFolder itself. If
                // creation fails, the path is still returned.
                appTemppath = Path.Combine(Path.GetTempPath(), "Tortaza Inc\\SmartReportPro", "Logs", "TempFolder");
                if (!string.IsNullOrEmpty(subfolder))
                {
                    appTemppath = Path.Combine(appTemppath, subfolder);
                }

                DirectoryInfo reqDir = new DirectoryInfo(appTemppath);
                if (!reqDir.Exists)
                {
                    Directory.CreateDirectory(reqDir.FullName);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return appTemppath;
        }

        /// <summary>
        /// convert string from basse64 stream format to plain text
        /// </summary>
        /// <param name="base64text">Text in base64 format</param>
        /// <returns>returns the plain text</returns>
        public static string Base64ToString(string base64text)
        {
            string filetext = string.Empty;
            try
            {
                // Invalid or null input throws, is logged, and yields an empty string.
                byte[] convertedBytes = System.Convert.FromBase64String(base64text);
                // Latin-1 maps each byte to one character and back, so GetFileFromBytes, which
                // uses it too, gets the same bytes.
                filetext = System.Text.Encoding.GetEncoding(28591).GetString(convertedBytes);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return filetext;
        }

        /// <summary>
        /// Function to create a file using given filedata stream, returns the file path
        /// </summary>
        /// <param name="title">title of the file to be created</param>
        /// <param name="zip">True iff data is a zip</param>
        /// <param name="lettertype">Letter Type Enum</param>
        /// <param name="letterformat">Letter Format Enum</param>
        /// <returns>File Path</returns>
        public static string GetFileFromBytes(string filedata, string title, bool zip, EnumInfo.eLetterType lettertype,
            EnumInfo.eLetterFormat letterformat)
        {
            string FilePath = string.Empty;
            try
            {
                string texttitle = string.Empty;
                // Every letter-like type, and any type not listed, shares the "Letter_" prefix.
                switch (lettertype)
                {
                    case EnumInfo.eLetterType.LETTER:
                    case EnumInfo.eLetterType.FORM_LETTER:
                    case EnumInfo.eLetterType.TEMPLATE:
                    case EnumInfo.eLetterType.HEADER_FOOTER:
                        texttitle = "Letter_";
                        break;
                    case EnumInfo.eLetterType.ENVELOPE:
                        texttitle = "Envelope_";
                        break;
                    case EnumInfo.eLetterType.LABEL:
                        texttitle = "Label_";
                        break;
                    default:
                        texttitle = "Letter_";
                        break;
                }
                string textformat = letterformat.GetExtension();
                string uniqueid = SmartOfficeClientLib.Util.GetUniqueString(4);
                string TempPath = GetTempDirectory("Download");
                // Without a title, the name is the prefix, the unique id and then the format's
                // extension, for example "Label_" + id + extension.
                string filename = (string.IsNullOrEmpty(title) ? texttitle + uniqueid + textformat : title + textformat);

                // 260 is the classic Windows path limit. The 25 extra characters leave room for
                // the Letter<id> subfolder and the separators. The title is then cut to its first
                // 20 characters.
                if ((TempPath.Length + filename.Length + 25) >= 260)
                {
                    title = title.Substring(0, 20).Trim();
                }

                // Uses the same Latin-1 code page as Base64ToString.
                Byte[] StreamAsByte = System.Text.Encoding.GetEncoding(28591).GetBytes(filedata);

                if (zip)
                {
                    string zipfilename = string.Concat("Letter", uniqueid, ".zip");
                    MakeValidFileName(ref zipfilename);
                    zipfilename = Path.Combine(TempPath, zipfilename);
                    FileInfo fileInfo = new FileInfo(zipfilename);
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }

                    // The old file is deleted first because OpenOrCreate would otherwise keep the
                    // trailing bytes of a longer earlier file.
                    FileStream stream = new FileStream(zipfilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (StreamAsByte != null)
                        stream.Write(StreamAsByte, 0, StreamAsByte.Length);
                    stream.Close();

                    ZipHelper ZipUtil = new ZipHelper();
                    string extractedFolder = ZipUtil.UnZip(zipfilename, true);
                    if (!string.IsNullOrEmpty(extractedFolder))
                    {
                        // Only the first top-level file of the extracted folder is used. An empty
                        // folder throws here, and the method returns an empty path.
                        fileInfo = new FileInfo((Directory.GetFiles(extractedFolder, "*", SearchOption.TopDirectoryOnly)[0]));
                        string texttitle2 = string.Concat(string.IsNullOrEmpty(title) ? texttitle + uniqueid + textformat : title + textformat);
                        Util.MakeValidFileName(ref texttitle2);
                        // The comparison ignores case, so a name that differs only in case is used
                        // as it is, without a copy.
                        if (fileInfo.Name.Equals(texttitle2, StringComparison.OrdinalIgnoreCase))
                        {
                            FilePath = fileInfo.FullName;
                        }
                        else
                        {
                            FilePath = Path.Combine(fileInfo.DirectoryName, texttitle2);
                            // Copy with overwrite followed by delete works as a move that replaces
                            // any existing target.
                            fileInfo.CopyTo(FilePath, true);
                            fileInfo.Delete();
                        }
                    }
                }
                else
                {
                    string fileName = string.Empty;

                    // Each plain letter gets its own Letter<id> folder, so two letters with the
                    // same title do not collide.
                    TempPath = Path.Combine(TempPath, "Letter" + uniqueid);
                    DirectoryInfo op_Info = new DirectoryInfo(TempPath);
                    if (!op_Info.Exists)
                    {
                        Directory.CreateDirectory(op_Info.FullName);
                    }
                    fileName = string.Concat(string.IsNullOrEmpty(title) ? texttitle + uniqueid + textformat : title + textformat);
                    Util.MakeValidFileName(ref fileName);
                    //trim whitespaces for generated files
                    string filenname_wo_ext = Path.GetFileNameWithoutExtension(fileName).TrimEnd(' ');
                    string ext = Path.GetExtension(fileName);
                    fileName = filenname_wo_ext + ext;
                    Util.LogMessage("Filename post conversion is " + fileName);
                    fileName = Path.Combine(TempPath, fileName);
                    FileInfo fileInfo = new FileInfo(fileName);
                    // Deleted first for the same reason as the zip file, since OpenOrCreate does
                    // not truncate.
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                    FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    if (StreamAsByte != null)
                        stream.Write(StreamAsByte, 0, StreamAsByte.Length);
                    stream.Close();
                    FilePath = fileName;

                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                // Any failure returns an empty path, even if a path was already set before the
                // failure.
                FilePath = string.Empty;
            }
            return FilePath;
        }

        /// <summary>
        /// Method to check a filename is a valid or not and make it a valid file name
        /// </summary>
        /// <param name="filename">File name to check and make it valid</param>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                // Invalid characters are removed, not replaced, so "A/B:C.doc" becomes "ABC.doc".
                // A name made only of invalid characters ends up empty.
                char[] InvalidFilenameChars = Path.GetInvalidFileNameChars();
                int charIndex = filename.IndexOfAny(InvalidFilenameChars);
                while (charIndex > -1)
                {
                    filename = filename.Remove(charIndex, 1);
                    charIndex = filename.IndexOfAny(InvalidFilenameChars);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Function to get the formatted date and time
        /// </summary>
        /// <param name="oriDate">original date</param>
        /// <param name="dateFormat">required format for the date</param>
        /// <returns>formatted date</returns>
        public static string GetFormattedDate(string oriDate, string dateFormat)
        {
            // Input that matches none of the formats is returned unchanged.
            string formattedDate = oriDate;
            try
            {
                // Parsing uses en-US month names. The hh pattern is a 12-hour clock and no AM/PM
                // part is accepted.
                string[] dateFormats = { "M/d/yyyy", "M/d/yyyy hh:mm:ss", "d MMMMM yyyy", "d MMMMM, yyyy", "d MMM yyyy", "d MMM, yyyy", "MMMM d yyyy", "MMMM d, yyyy" };
                DateTime dtDate;
                if (DateTime.TryParseExact(oriDate, dateFormats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dtDate))
                {
                    formattedDate = dtDate.ToString(dateFormat);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return formattedDate;
        }
    }
}
