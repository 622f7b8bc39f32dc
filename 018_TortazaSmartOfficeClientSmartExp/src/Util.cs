/*
 * Shared helpers for the export client. Logging goes through one static LogWriter whose file path
 * is built under the system temp folder. Request and response scratch files are created in a cache
 * folder. SQL operator codes are converted to and from enum values, and strings are checked,
 * turned into file or sheet names, or launched through the shell. A static progress dialog runs on
 * a background task. Extension methods convert values and return defaults or sentinels on failure,
 * and ResponseColumn and ResponseTemplate read attributes from XmlNode or XElement, with the
 * template keeping its columns in a Hashtable keyed by sicol.
 */
#region using...
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
#endregion using...

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// class contains all the common routines.
    /// </summary>
    internal class Util
    {
        #region P_Tortaza_SmartOffice_Utility
        /// <summary>
        /// p_tortaza_smartoffice_util - CLSIDFromString
        /// </summary>
        [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CLSIDFromString(byte[] lpszCLSID, out Guid pclsid);
        #endregion

        #region LogException(s)
        /// <summary>
        /// LogException(Exception ex)
        /// </summary>
        public static void LogException(Exception ex)
        {
            // Every logging helper here forwards to the single shared m_logwriter, so all output
            // goes to the one file chosen by GetLogFilePath.
            m_logwriter.LogException(ex);
        }
        /// <summary>
        /// LogException(string logtext)
        /// </summary>
        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }
        /// <summary>
        /// LogMessage(string logtext)
        /// </summary>
        /// <param name="logtext">log text, without reformatting</param>
        public static void LogMessage(string logtext)
        {
            // Passes false, so the text is written as given; the two-argument overload lets
            // callers ask the writer to re-indent XML.
            m_logwriter.LogMessage(logtext, false);
        }
        /// <summary>
        /// LogMessage(string logtext)
        /// </summary>
        /// <param name="logtext">log text with formatting(true/false)</param>
        /// <param name="reformatxml">true = xml indentation</param>
        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }
        /// <summary>
        /// LogFlush() 
        /// </summary>
        public static void LogFlush()
        {
            m_logwriter.Flush();
        }
        #endregion

        #region logWriter private variable
        /// <summary>
        /// Built once, when Util is first used, from the path GetLogFilePath returns. It is the
        /// only static field of Util, so while this initializer runs the logging methods above
        /// cannot use it yet.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());
        #endregion

        #region GetRequestFile()
        /// <summary>
        /// GetRequestFile()
        /// </summary>
        public static string GetRequestFile()
        {
            string strfile = string.Empty;
            try
            {
                // The name is "request_", then whatever GetUniqueString(4) returns, then ".ezd".
                // It is placed in the CACHE folder, which GetTempDirectory creates if absent.
                string filename = "request" + "_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(4) + ".ezd";
                FileInfo fileinfo = new FileInfo(Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.CACHE), filename));
                // A file left over under the same name is removed so the caller always starts from
                // a fresh file rather than old content.
                if (fileinfo.Exists)// delete file if any
                {
                    fileinfo.Delete();
                }
                FileStream objfilestream = fileinfo.Create();
                // The new file holds only the bytes of one Environment.NewLine, so it is never
                // zero-length.
                byte[] linefeed = new UTF8Encoding(true).GetBytes(Environment.NewLine);
                objfilestream.Write(linefeed, 0, linefeed.Length);
                objfilestream.Close();
                strfile = fileinfo.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            // On any failure the error is logged and the empty string comes back, so callers must
            // treat an empty result as no file.
            return strfile;
        }
        #endregion

        #region  GetResponseFile
        /// <summary>
        /// GetResponseFile()
        /// </summary>
        public static string GetResponseFile()
        {
            string strfile = string.Empty;
            try
            {
                string filename = "response" + "_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(4) + ".ezd";
                FileInfo fileinfo = new FileInfo(Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.CACHE), filename));//clear file if any
                // Both branches end with a zero-length, closed file at this path; Create().Close()
                // releases the handle at once so other code can open the file.
                if (!fileinfo.Exists)
                { fileinfo.Create().Close(); }
                else
                {
                    fileinfo.Delete();
                    fileinfo.Create().Close();
                }
                strfile = fileinfo.FullName;
            }
            catch (Exception ex)
            { Util.LogException(ex); }
            // As with GetRequestFile, a failure is logged and yields the empty string.
            return strfile;
        }
        #endregion

        #region GetTempDirectory
        /// <summary>
        /// GetTempDirectory()
        /// </summary>
        public static string GetTempDirectory(EnumInfo.eDirectoryType dirtype)
        {
            string strtempdir = string.Empty;
            try
            {
                // The base is the system temp path plus Globals.DIR_ROOT_NAME and
                // Globals.DIR_TEMP_NAME; for CACHE the result is that base with a "Cache" folder
                // appended.
                strtempdir = Path.Combine(Path.GetTempPath(), Globals.DIR_ROOT_NAME, Globals.DIR_TEMP_NAME);
                // An eDirectoryType value not listed in this switch leaves the base folder itself
                // as the result.
                switch (dirtype)
                {
                    case EnumInfo.eDirectoryType.CACHE:
                        strtempdir = Path.Combine(strtempdir, "Cache");
                        break;
                    case EnumInfo.eDirectoryType.DOWNLOAD:
                        strtempdir = Path.Combine(strtempdir, "Download");
                        break;
                    case EnumInfo.eDirectoryType.EXPORT:
                        strtempdir = Path.Combine(strtempdir, "Export");
                        break;
                    case EnumInfo.eDirectoryType.UPLOAD:
                        strtempdir = Path.Combine(strtempdir, "Upload");
                        break;
                }
                // The folder is created when missing, so callers can write into the returned path
                // directly. If creation fails, the error is logged but the already combined path
                // is still returned.
                DirectoryInfo dir = new DirectoryInfo(strtempdir);
                if (!dir.Exists)
                {
                    Directory.CreateDirectory(dir.FullName);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strtempdir;
        }
        #endregion

        #region GetFileName
        /// <summary>
        /// GetFileName()
        /// </summary>
        public static string GetFileName(string fileURL, string description, string mimetype)
        {
            string strfilename = string.Empty;
            try
            {
                string strtitle = string.Empty;
                // The MIME type is tried first through Registry.GetExtnByMIMEType; a null or empty
                // mimetype skips that lookup.
                string strextn = string.IsNullOrEmpty(mimetype) ? string.Empty : Registry.GetExtnByMIMEType(mimetype);//thru mimetype
                if (!string.IsNullOrEmpty(fileURL))
                {
                    strtitle = Path.GetFileNameWithoutExtension(fileURL);
                    // The URL's own extension is used only when the MIME lookup gave nothing.
                    // Example: fileURL "/files/report.pdf" with no mimetype gives title "report"
                    // and extension ".pdf".
                    strextn = string.IsNullOrEmpty(strextn) ? Path.GetExtension(fileURL) : strextn;//thru file extension
                }
                //for no match, then description + fileExtn
                if (string.IsNullOrEmpty(strtitle) && !string.IsNullOrEmpty(description))
                {
                    // The description is used only when the URL produced no title, and it is
                    // passed by ref to MakeValidFileName, which may change it in place.
                    strtitle = description;
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.MakeValidFileName(ref strtitle);
                }
                // Dots are trimmed from both ends, so ".pdf" from Path.GetExtension and "pdf" from
                // the MIME lookup end up the same.
                strextn = (string.IsNullOrEmpty(strextn) ? string.Empty : strextn.Trim('.'));//clean-up
                // A name is built only when both parts exist, so a description with no usable
                // extension still returns the empty string. Tracing the earlier example, "report"
                // and "pdf" give "report.pdf".
                if (!string.IsNullOrEmpty(strtitle) && !string.IsNullOrEmpty(strextn))
                {
                    strfilename = String.Format("{0}.{1}", strtitle, strextn);//full name
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strfilename;
        }
        #endregion

        #region GetSQLOP
        internal static EnumInfo.eSQLOP GetSQLOP(string sqlOP)
        {
            EnumInfo.eSQLOP sqlOPValue = EnumInfo.eSQLOP.NONE;
            // Matching is exact and case-sensitive; any other text, null included, falls through
            // the switch and leaves NONE. These strings must stay in step with GetSQLOPText so the
            // two methods remain inverses.
            switch (sqlOP)
            {
                case "isnull":
                    sqlOPValue = EnumInfo.eSQLOP.ISNULL;
                    break;
                case "eq":
                    sqlOPValue = EnumInfo.eSQLOP.EQ;
                    break;
                case "not eq":
                    sqlOPValue = EnumInfo.eSQLOP.NOTEQ;
                    break;
                case "like":
                    sqlOPValue = EnumInfo.eSQLOP.LIKE;
                    break;
                case "not like":
                    sqlOPValue = EnumInfo.eSQLOP.NOTLIKE;
                    break;
                case "lt":
                    sqlOPValue = EnumInfo.eSQLOP.LT;
                    break;
                case "not lt":
                    sqlOPValue = EnumInfo.eSQLOP.NOTLT;
                    break;
                case "gt":
                    sqlOPValue = EnumInfo.eSQLOP.GT;
                    break;
                case "not gt":
                    sqlOPValue = EnumInfo.eSQLOP.NOTGT;
                    break;
                case "bt":
                    sqlOPValue = EnumInfo.eSQLOP.BT;
                    break;
                case "not bt":
                    sqlOPValue = EnumInfo.eSQLOP.NOTBT;
                    break;
                case "contn":
                    sqlOPValue = EnumInfo.eSQLOP.CONTN;
                    break;
                case "not contn":
                    sqlOPValue = EnumInfo.eSQLOP.NOTCONTN;
                    break;
                case "range":
                    sqlOPValue = EnumInfo.eSQLOP.RANGE;
                    break;
                case "notnull":
                    sqlOPValue = EnumInfo.eSQLOP.NOTNULL;
                    break;
                case "blank":
                    sqlOPValue = EnumInfo.eSQLOP.BLANK;
                    break;
                case "notblank":
                    sqlOPValue = EnumInfo.eSQLOP.NOTBLANK;
                    break;
                case "popular dates":
                    sqlOPValue = EnumInfo.eSQLOP.POPULARDATES;
                    break;

            }
            return sqlOPValue;
        }
        #endregion

        #region GetSQLOPText
        internal static string GetSQLOPText(EnumInfo.eSQLOP sqlOP)
        {
            // Inverse of GetSQLOP: for each listed value, GetSQLOP(GetSQLOPText(x)) returns x.
            // NONE and any unlisted value give the empty string.
            string sqlOPText = string.Empty;
            switch (sqlOP)
            {
                case EnumInfo.eSQLOP.ISNULL:
                    sqlOPText = "isnull";
                    break;
                case EnumInfo.eSQLOP.EQ:
                    sqlOPText = "eq";
                    break;
                case EnumInfo.eSQLOP.NOTEQ:
                    sqlOPText = "not eq";
                    break;
                case EnumInfo.eSQLOP.LIKE:
                    sqlOPText = "like";
                    break;
                case EnumInfo.eSQLOP.NOTLIKE:
                    sqlOPText = "not like";
                    break;
                case EnumInfo.eSQLOP.LT:
                    sqlOPText = "lt";
                    break;
                case EnumInfo.eSQLOP.NOTLT:
                    sqlOPText = "not lt";
                    break;
                case EnumInfo.eSQLOP.GT:
                    sqlOPText = "gt";
                    break;
                case EnumInfo.eSQLOP.NOTGT:
                    sqlOPText = "not gt";
                    break;
                case EnumInfo.eSQLOP.BT:
                    sqlOPText = "bt";
                    break;
                case EnumInfo.eSQLOP.NOTBT:
                    sqlOPText = "not bt";
                    break;
                case EnumInfo.eSQLOP.CONTN:
                    sqlOPText = "contn";
                    break;
                case EnumInfo.eSQLOP.NOTCONTN:
                    sqlOPText = "not contn";
                    break;
                case EnumInfo.eSQLOP.RANGE:
                    sqlOPText = "range";
                    break;
                case EnumInfo.eSQLOP.NOTNULL:
                    sqlOPText = "notnull";
                    break;
                case EnumInfo.eSQLOP.BLANK:
                    sqlOPText = "blank";
                    break;
                case EnumInfo.eSQLOP.NOTBLANK:
                    sqlOPText = "notblank";
                    break;
                case EnumInfo.eSQLOP.POPULARDATES:
                    sqlOPText = "popular dates";
                    break;
            }
            return sqlOPText;
        }
        #endregion

        #region IsAllUpper
        internal static bool IsAllUpper(string input)
        {

            // Only letters are checked, so digits, spaces and punctuation are ignored. "AB-12" is
            // true, "AbC" stops at 'b' and is false, and an empty or letter-free string is true. A
            // null input throws.
            for (int i = 0; i < input.Length; i++)
            {
                if (Char.IsLetter(input[i]) &&
                    !Char.IsUpper(input[i]))
                    return false;
            }
            return true;
        }
        #endregion

        #region IsLetter
        internal static bool IsLetter(string input)
        {
            // Returns at the first letter found; "123" and the empty string give false.
            for (int i = 0; i < input.Length; i++)
            {
                if (Char.IsLetter(input[i]))
                    return true;
            }
            return false;
        }
        #endregion

        #region IsNumber
        /// <summary>
        /// IsNumber
        /// </summary>
        public static bool IsNumber(string text)
        {
            bool isNumber = false;
            try
            {
                // Accepts an optional sign, optional digits, an optional dot and at least one
                // final digit: "-12.5" and ".5" match, "12." and "1e3" do not. A null text makes
                // IsMatch throw, which is logged and reported as false.
                Regex regextext = new Regex("^[-+]?[0-9]*\\.?[0-9]+$");
                isNumber = regextext.IsMatch(text);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return isNumber;
        }
        #endregion

        #region LaunchFile
        public static void LaunchFile(string file)
        {
            try
            {
                // Can redirect the output...
                Process p = new Process();
                // Shell execution lets a document path open in the program associated with it, and
                // output redirection has to stay off because it works only with UseShellExecute
                // set to false.
                p.StartInfo.RedirectStandardOutput = false;
                p.StartInfo.FileName = file;
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                // Start does not wait for the launched program; any launch failure is logged and
                // not rethrown.
                p.Start();
            }
            catch (Exception ex)
            {
                LogException(ex);                
            }

        }
        #endregion

        #region GetLogFilePath
        /// <summary>
        /// LogFilePath 
        /// </summary>
        public static string GetLogFilePath()
        {
            string logfilepath = string.Empty;
            try
            {
                // The log folder is the temp path plus DIR_ROOT_NAME and DIR_LOG_NAME, created
                // when missing, and the returned path adds LOGFILE_NAME to it.
                logfilepath = Path.Combine(Path.GetTempPath(), Globals.DIR_ROOT_NAME, Globals.DIR_LOG_NAME);
                if (!Directory.Exists(logfilepath))
                {
                    Directory.CreateDirectory(logfilepath);
                }
                logfilepath = Path.Combine(logfilepath, Globals.LOGFILE_NAME);
            }
            catch (Exception)
            {
            }
            // The catch does not log, since when this runs from m_logwriter's initializer that
            // field is still null. If creating the folder fails, the folder path without the file
            // name is returned.
            return logfilepath;
        }
        #endregion

        #region ProgressBar
        /// <summary>
        /// Shows a modal progress dialog on a background task while the caller's thread keeps
        /// working. All state is static, so only one dialog is tracked at a time, and the private
        /// constructor stops instances from being made.
        /// </summary>
        public class ProgressBar
        {
            /// <summary>
            /// True for as long as ShowProgressbar runs on the task thread, from before the form
            /// exists until after it is disposed; Start and SetText read it to choose between
            /// updating text and starting a new task.
            /// </summary>
            private static bool _PBVisible = false;
            private static Form_ProgressBar _progressForm;
            private static Form _parentForm;
            private static Task _PBTask;
            private ProgressBar() { }
            /// <summary>
            /// ShowProgressbar
            /// </summary>
            private static void ShowProgressbar(string text)
            {
                try
                {
                    // Set before the form is built, so a Start or SetText call arriving before
                    // _progressForm is assigned throws inside its own try and is dropped silently.
                    _PBVisible = true;
                    Size size;
                    Point location;
                    // The dialog is placed from the parent form's size and location when one was
                    // recorded, otherwise from the primary screen's working area; SetLocation does
                    // the positioning.
                    if (_parentForm != null)
                    {
                        size = _parentForm.Size;
                        location = _parentForm.Location;
                    }
                    else
                    {
                        size = Screen.PrimaryScreen.WorkingArea.Size;
                        location = Screen.PrimaryScreen.WorkingArea.Location;
                    }
                    _progressForm = new Form_ProgressBar();
                    _progressForm.SetText(text);
                    _progressForm.SetLocation(size, location);
                    // ShowDialog blocks this task thread until the form is closed, which End does
                    // through CloseForm; only then is the form disposed and the flag cleared in
                    // finally.
                    _progressForm.ShowDialog();
                    _progressForm.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    _PBVisible = false;
                }
            }
            /// <summary>
            /// Start
            /// </summary>
            public static void Start(string text, Form parent)
            {
                // A parent is recorded only when no dialog is showing; if one is, _parentForm
                // becomes null and the call just updates the running dialog's text.
                try
                {
                    //don't pass parent if progress bar is visibale.
                    _parentForm = _PBVisible == true ? null : parent;
                    //start
                    Start(text);
                }
                catch (Exception)
                {
                }
            }
            /// <summary>
            /// Start
            /// </summary>
            public static void Start(string text)
            {
                try
                {
                    // The text travels as the task's state object and is cast back to string
                    // inside the delegate.
                    Action<object> progressbartask = new Action<object>(progresstext => { ShowProgressbar((string)progresstext); });
                    if (_PBVisible == true)
                    {
                        // A dialog is already up, so only its text changes and no second task is
                        // started.
                        _progressForm.SetText(text);

                    }
                    else
                    {
                        // Task(action, state) followed by Start runs ShowProgressbar on a
                        // thread-pool thread, leaving the calling thread free.
                        _PBTask = new Task(progressbartask, text);
                        _PBTask.Start();
                        // The 200 ms pause gives the task time to set _PBVisible and build the
                        // form before the caller goes on, so a quick SetText or End usually finds
                        // it.
                        Thread.Sleep(200);
                    }

                }
                catch (Exception)
                {
                }
            }
            /// <summary>
            /// End()
            /// </summary>
            public static void End()
            {
                // The wait below is bounded at 50 rounds of 100 ms, so End blocks for at most
                // about 5 seconds, plus 200 ms after closing.
                try
                {
                    // Under Mono the task can still be making its form after Start's wait: the form
                    // is waited for until it belongs to the task's thread (Mono records that only once
                    // its window is made), so that the dialog is closed through it, not shown later.
                    for (int i = 0; i < 50 && _PBTask != null && !_PBTask.IsCompleted && (_progressForm == null || !_progressForm.InvokeRequired); i++)
                        Thread.Sleep(100);
                    // If no dialog was ever created, End does nothing. Clearing _parentForm here
                    // means a later Start(text) places its dialog from the screen's working area.
                    if (_progressForm != null)
                    {
                        _progressForm.CloseForm();
                        // Gives the dialog thread time to leave ShowDialog before the fields are
                        // cleared.
                        Thread.Sleep(200);
                        _progressForm = null;
                        _parentForm = null;
                    }
                }
                catch (Exception)
                {
                }
            }
            /// <summary>
            /// SetText()
            /// </summary>
            public static void SetText(string text)
            {
                try
                {
                    // With no dialog showing, setting text starts a new one, using whatever
                    // _parentForm is still recorded.
                    if (_PBVisible == true)
                        _progressForm.SetText(text);
                    else Start(text);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region GetValidSheetName
        /// <summary>
        /// GetValidSheetName()
        /// </summary>
        public static string GetValidSheetName(string strTitle)
        {
            string tempTitle = strTitle;
            try
            {
                System.Collections.Generic.List<char> invalidNames = new System.Collections.Generic.List<char>();
                invalidNames.AddRange(Path.GetInvalidFileNameChars());
                // Characters barred from file names plus '[' and ']' are collected, then removed
                // one at a time, each pass searching again from the start. Example: "Q1 [North]"
                // becomes "Q1 North".
                invalidNames.AddRange(new char[] { '[', ']' });
                char[] c = invalidNames.ToArray();
                int index = strTitle.IndexOfAny(c);
                //Replace invalid characters with empty strings
                while (index > -1)
                {
                    strTitle = strTitle.Remove(index, 1);
                    index = strTitle.IndexOfAny(c);
                }
                //Excel worksheet name not more than 31, truncate and append ~
                if (strTitle.Length > 31)
                {
                    string append = "~";
                    // Titles over 31 characters keep their first 29 and get "~" appended, so a
                    // 40-character title becomes 30 characters long.
                    strTitle = strTitle.Substring(0, 29) + append;
                }
                tempTitle = strTitle;
            }
            catch (Exception ex)
            { Util.LogException(ex); }
            // On any exception, such as a null title, the error is logged and the original input
            // comes back unchanged.
            return tempTitle;
        }
        #endregion
    }

    #region TortazaExtensions
    /// <summary>
    /// Conversion helpers for ints, strings, bools and doubles, plus XDocument to XmlDocument and
    /// enum description lookup; failures return defaults or sentinels rather than throwing.
    /// </summary>
    public static class TortazaExtensions
    {
        public static bool ToBool(this int value)
        {
            // Only positive values are true; zero and negatives are false.
            return (value > 0);
        }
        public static bool ToBool(this string value)
        {
            bool retvalue = false;
            try
            {
                // Null or empty text is false.
                if (string.IsNullOrEmpty(value))
                {
                    return retvalue;
                }
                int tempvalue = 0;
                // Integer text decides by sign, so "2" is true and "0" or "-1" false; TryParse
                // allows surrounding whitespace, so " 1 " is true. Other text is true only for
                // "true" in any letter case, so "yes" is false.
                if (Int32.TryParse(value, out tempvalue))
                {
                    retvalue = (tempvalue > 0 ? true : false);
                }
                else
                {
                    retvalue = (value.Equals("true", StringComparison.OrdinalIgnoreCase) ? true : false);
                }
            }
            catch (Exception)
            {
                retvalue = false;
            }
            return retvalue;
        }
        public static int ToInt(this bool value)
        {
            return value == false ? 0 : 1;
        }
        public static int ToInt(this string value)
        {
            int retvalue = 0;
            try
            {
                // Int32.MinValue is the failure sentinel: text that is not a valid Int32, such as
                // "12abc" or "2147483648", returns it.
                retvalue = Int32.MinValue;
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Blank or whitespace text is turned into "0" first, so it returns 0 and
                    // cannot be told apart from a real zero.
                    value = "0";//blank parsing issue
                }
                int tempvalue = 0;
                retvalue = Int32.TryParse(value, out tempvalue) == true ? tempvalue : Int32.MinValue;
            }
            catch (Exception)
            {
                retvalue = Int32.MinValue;
            }
            return retvalue;
        }

        public static double ToDouble(this string value)
        {
            double retvalue = 0;
            try
            {
                retvalue = Double.MinValue;
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0.0";//blank parsing issue
                }
                double tempvalue = 0;
                // Parsing follows the current culture; unparsable text returns Double.MinValue,
                // while blank text was already turned into zero above.
                retvalue = Double.TryParse(value, out tempvalue) == true ? tempvalue : Double.MinValue;
            }
            catch (Exception)
            {
                retvalue = Int32.MinValue;
            }
            return retvalue;
        }

        public static XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument)
        {
            XmlDocument xmldocument = new XmlDocument();
            try
            {
                // The XDocument is read through its own XmlReader into the new XmlDocument. On
                // failure the error is logged and that XmlDocument is returned anyway, so the
                // result is never null but may be empty or incomplete.
                using (var xmlReader = xDocument.CreateReader())
                {
                    xmldocument.Load(xmlReader);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return xmldocument;
        }
        
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            string description = String.Empty;
            try
            {
                // Returns the text of the DescriptionAttribute on the enum member with the same
                // numeric value as e; a non-enum T, or a member without the attribute, gives the
                // empty string.
                if (e is Enum)
                {
                    Type type = e.GetType();
                    Array values = System.Enum.GetValues(type);

                    // Each value is unboxed to int, so this suits enums whose underlying type is
                    // int; for others the cast throws, the catch swallows it, and the empty string
                    // comes back.
                    foreach (int val in values)
                    {
                        if (val == e.ToInt32(CultureInfo.InvariantCulture))
                        {
                            // GetEnumName picks the member name for the matching number, and that
                            // member's DescriptionAttribute, if present, is read; the loop stops
                            // at the first value that yields one.
                            var memInfo = type.GetMember(type.GetEnumName(val));
                            var descriptionAttribute = memInfo[0]
                                .GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
                                .FirstOrDefault() as System.ComponentModel.DescriptionAttribute;

                            if (descriptionAttribute != null)
                            {
                                description = descriptionAttribute.Description;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return description;
        }
    }
    #endregion

    #region ResponseColumn
    /// <summary>
    /// Holds the four attributes of one column node from a response template. Both constructors
    /// start every field empty and then fill it from the node, so a missing attribute reads as
    /// empty.
    /// </summary>
    class ResponseColumn
    {
        private string m_sicolumn;
        private string m_xpath;
        private string m_xattr;
        private string m_pkey;
        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string RES_COLUMN_ATTR_XATTR = "xattr";
        public static readonly string RES_COLUMN_ATTR_PKEY = "pkey";
        public string sicolumn { get { return m_sicolumn; } }
        public string xpath { get { return m_xpath; } }
        public string xattr { get { return m_xattr; } }
        public string pkey { get { return m_pkey; } }
        /// <summary>
        /// ResponseColumn()
        /// </summary>
        public ResponseColumn(XmlNode nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty; ;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            //load parameters...        
            Read(nodecolumn);
        }
        public ResponseColumn(System.Xml.Linq.XElement nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty; ;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            //load parameters...        
            Read(nodecolumn);
        }
        /// <summary>
        /// Read
        /// </summary>
        private void Read(XmlNode nodecolumn)
        {
            // Any exception, for example from a null node, is swallowed and leaves the fields as
            // the constructor set them.
            try
            {
                if (nodecolumn.Attributes.Count > 0)
                {
                    XmlAttribute xAttrValue;
                    //sicol
                    xAttrValue = nodecolumn.Attributes[RES_COLUMN_ATTR_SICOL];
                    m_sicolumn = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //xpath
                    xAttrValue = nodecolumn.Attributes[RES_COLUMN_ATTR_XPATH];
                    m_xpath = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //xattr                
                    xAttrValue = nodecolumn.Attributes[RES_COLUMN_ATTR_XATTR];
                    m_xattr = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //pkey                
                    xAttrValue = nodecolumn.Attributes[RES_COLUMN_ATTR_PKEY];
                    // A missing pkey becomes "0", unlike the other attributes, but a node with no
                    // attributes at all skips this block and leaves pkey empty.
                    m_pkey = xAttrValue == null ? "0" : xAttrValue.Value;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Read
        /// </summary>
        private void Read(System.Xml.Linq.XElement nodecolumn)
        {
            try
            {
                // HasAttributes plays the same role as the Attributes.Count test in the XmlNode
                // reader, with the same defaults for each attribute.
                if (nodecolumn.HasAttributes)
                {
                    System.Xml.Linq.XAttribute xAttrValue;
                    //sicol
                    xAttrValue = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                    m_sicolumn = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //xpath
                    xAttrValue = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                    m_xpath = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //xattr                
                    xAttrValue = nodecolumn.Attribute(RES_COLUMN_ATTR_XATTR);
                    m_xattr = xAttrValue == null ? string.Empty : xAttrValue.Value;
                    //pkey                
                    xAttrValue = nodecolumn.Attribute(RES_COLUMN_ATTR_PKEY);
                    m_pkey = xAttrValue == null ? "0" : xAttrValue.Value;
                }
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion

    #region ResponseTemplate
    /// <summary>
    /// Reads a response template: six attributes of the main node and one ResponseColumn per child
    /// element, stored in a Hashtable keyed by each column's sicol value.
    /// </summary>
    class ResponseTemplate
    {
        public static readonly string RES_ATTR_REQUESTID = "requestid";
        public static readonly string RES_ATTR_IDPATH = "idpath";
        public static readonly string RES_ATTR_XATTR = "xattr";
        public static readonly string RES_ATTR_ROOTPATH = "rootpath";
        public static readonly string RES_ATTR_RECORDNODE = "recordnode";
        public static readonly string RES_ATTR_CONTAINERPATH = "containerpath";
        string m_requestid;
        string m_idpath;
        string m_xattr;
        string m_rootpath;
        string m_recordnode;
        string m_containerpath;
        /// <summary>
        /// Keys are sicol strings and values are ResponseColumn objects; a column without sicol is
        /// keyed by the empty string, so at most one such column can be stored.
        /// </summary>
        private Hashtable m_HTableResponseColumn;
        /// <summary>
        /// Column Count
        /// </summary>
        public int ColumnCount { get { return m_HTableResponseColumn.Count; } }
        /// <summary>
        /// Public Property
        /// </summary>
        public string requestid { get { return m_requestid; } }
        public string idpath { get { return m_idpath; } }
        public string xattr { get { return m_xattr; } }
        public string rootpath { get { return m_rootpath; } }
        public string recordnode { get { return m_recordnode; } }
        public string containerpath { get { return m_containerpath; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public ResponseTemplate(XmlNode nodemain)
        {
            // Every field starts empty, so any attribute the node lacks reads as the empty string.
            m_requestid = string.Empty;
            m_idpath = string.Empty; ;
            m_xattr = string.Empty;
            m_rootpath = string.Empty; ;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty; ;
            m_HTableResponseColumn = new Hashtable();
            //load parameters...        
            Read(nodemain);
        }

        public ResponseTemplate(System.Xml.Linq.XElement nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty; ;
            m_xattr = string.Empty;
            m_rootpath = string.Empty; ;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty; ;
            m_HTableResponseColumn = new Hashtable();
            //load parameters...        
            Read(nodemain);
        }

        /// <summary>
        /// Read
        /// </summary>
        private void Read(XmlNode nodemain)
        {
            try
            {
                if (nodemain.Attributes.Count > 0)
                {
                    XmlAttribute xAttrValue;

                    xAttrValue = nodemain.Attributes[RES_ATTR_REQUESTID];
                    m_requestid = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attributes[RES_ATTR_IDPATH];
                    m_idpath = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attributes[RES_ATTR_XATTR];
                    m_xattr = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attributes[RES_ATTR_ROOTPATH];
                    m_rootpath = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attributes[RES_ATTR_RECORDNODE];
                    m_recordnode = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attributes[RES_ATTR_CONTAINERPATH];
                    m_containerpath = xAttrValue == null ? string.Empty : xAttrValue.Value;
                }
                //columns...

                int nCount = nodemain.ChildNodes.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    // Comments, text and other non-element children are skipped, so only elements
                    // become columns.
                    if (nodemain.ChildNodes[i].NodeType != XmlNodeType.Element)
                        continue;
                    ResponseColumn objColumn = new ResponseColumn(nodemain.ChildNodes[i]);
                    // Hashtable.Add throws when the key is already present, and the catch below
                    // ends the loop there, so no column after the first repeated sicol is loaded.
                    m_HTableResponseColumn.Add(objColumn.sicolumn, objColumn);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Read
        /// </summary>
        private void Read(System.Xml.Linq.XElement nodemain)
        {
            try
            {
                if (nodemain.HasAttributes)
                {
                    System.Xml.Linq.XAttribute xAttrValue;

                    xAttrValue = nodemain.Attribute(RES_ATTR_REQUESTID);
                    m_requestid = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attribute(RES_ATTR_IDPATH);
                    m_idpath = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attribute(RES_ATTR_XATTR);
                    m_xattr = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attribute(RES_ATTR_ROOTPATH);
                    m_rootpath = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attribute(RES_ATTR_RECORDNODE);
                    m_recordnode = xAttrValue == null ? string.Empty : xAttrValue.Value;

                    xAttrValue = nodemain.Attribute(RES_ATTR_CONTAINERPATH);
                    m_containerpath = xAttrValue == null ? string.Empty : xAttrValue.Value;
                }
                //columns...                
                foreach (System.Xml.Linq.XElement column in nodemain.Elements())
                {
                    // Elements() yields only child elements, so no node-type check is needed here;
                    // a repeated sicol ends loading just as in the XmlNode reader.
                    ResponseColumn objColumn = new ResponseColumn(column);
                    m_HTableResponseColumn.Add(objColumn.sicolumn, objColumn);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// GetColumn()
        /// </summary>
        public ResponseColumn GetColumn(string SIColumn)
        {
            // Lookup is by exact sicol text; an unknown key returns null, while a null key makes
            // ContainsKey throw, which is not caught here.
            if (m_HTableResponseColumn.ContainsKey(SIColumn))
            {
                return (ResponseColumn)m_HTableResponseColumn[SIColumn];
            }
            else
            {
                return null;
            }
        }

        public ResponseColumn this[int nIndex]
        {
            get
            {
                ResponseColumn objColumn = null;
                try
                {
                    // An index outside 0 to ColumnCount - 1 returns null. Positions follow the
                    // Hashtable's enumeration order, which depends on the keys' hashes and not on
                    // the order of columns in the template.
                    if ((nIndex >= 0) && (nIndex < m_HTableResponseColumn.Count))
                    {

                        IDictionaryEnumerator objEnumarator = m_HTableResponseColumn.GetEnumerator();

                        // MoveNext runs nIndex + 1 times, so index 0 lands on the first entry and
                        // index 2 on the third.
                        for (; nIndex >= 0; --nIndex)
                        {
                            objEnumarator.MoveNext();
                        }
                        objColumn = (ResponseColumn)objEnumarator.Value;
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
                return objColumn;
            }
        }
    }
    #endregion
}
