/*
 * Static helpers for a spreadsheet reporting add-in. They cover logging, temp and cache paths,
 * text and number parsing, window placement, registry values, operator-name mapping, template
 * download and contact search. The only shared state is one static log writer, created the first
 * time the class is used. Almost every method catches its own exceptions, logs them through that
 * writer, and returns a neutral value such as an empty string, false, 0 or an empty list. The log,
 * cache, temp and template paths all sit under the temp folder joined with Globals.DIR_LOG_NAME.
 * MakeZip archives that whole tree, so any file written there ends up in the log archive. Server
 * work goes through SIManager.Instance: a request template is loaded, filled in, sent, and its
 * response status is checked.
 */
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;
using System.Xml.Linq;
using System.Linq;
using System.Data;
using System.Resources;
using System.Collections;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util
{
    /// <summary>
    /// Every member is static, so the class acts as a function library; no instance state exists
    /// beyond the shared log writer.
    /// </summary>
    internal class SmartUtil
    {
        /// <summary>
        /// Makes the window the active one of its thread; used only by SetFocus, which follows it
        /// with SetForegroundWindow.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hwnd);

        /// <summary>
        /// Brings the window's thread to the foreground; the returned bool is ignored by SetFocus.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hwnd);

        #region LogWriter

        /// <summary>
        /// Built by the static initializer on first use of SmartUtil, so GetLogFilePath runs before
        /// this field is set. Any logging call made from inside GetLogFilePath would reach a null
        /// writer, which is why that method swallows its exceptions without logging.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(GetLogFilePath());
        /// <summary>
        /// Each logging wrapper forwards to the one shared writer, so every helper below logs to
        /// the same dated file.
        /// </summary>
        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }
        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }
        /// <summary>
        /// Same as the two-argument overload with reformatxml false, so the text is written as
        /// given.
        /// </summary>
        public static void LogMessage(string logtext)
        {
            m_logwriter.LogMessage(logtext, false);
        }
        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }
        /// <summary>
        /// Lets callers force buffered log text out to disk, for example before MakeZip packs the
        /// log folder.
        /// </summary>
        public static void LogFlush()
        {
            m_logwriter.Flush();
        }
        #endregion

        /// <summary>
        /// Builds &lt;temp&gt;\DIR_LOG_NAME\APPNAME_&lt;date&gt;\APPNAME.log and creates the dated
        /// folder if needed. The date parts are not zero-padded: month 3 and day 5 give "_35"
        /// followed by the four-digit year. A new folder therefore starts each day.
        /// </summary>
        public static string GetLogFilePath()
        {
            var logFilePath = string.Empty;
            try
            {
                var dt = System.DateTime.Now;
                var datesuffix = string.Format("_{0}{1}{2}", dt.Month, dt.Day, dt.Year);
                logFilePath = System.IO.Path.GetTempPath() + Globals.DIR_LOG_NAME + @"\" + Globals.APPNAME + datesuffix;
                // The folder must exist before the log writer opens a file in it; the file itself
                // is not created here.
                if (!System.IO.Directory.Exists(logFilePath))
                {
                    System.IO.Directory.CreateDirectory(logFilePath);
                }
                logFilePath = logFilePath + @"\" + Globals.APPNAME + ".log";
            }
            catch (System.Exception ex)
            {
            }
            // A failure before the file name is appended leaves the path as built so far, or empty
            // if nothing was built.
            return logFilePath;
        }

        /// <summary>
        /// Returns the text after the last occurrence of the delimiter. For "a/b/c" with "/",
        /// LastIndexOf gives 3 and the result is "c". With no match the index is -1, so
        /// Substring(0) returns the whole text. Empty input short-circuits to an empty string.
        /// </summary>
        internal static string GetLastText(string Text, string delimeter)
        {
            if (Text.Length == 0)
                return string.Empty;

            int i = Text.LastIndexOf(delimeter);
            return Text.Substring(i + 1);
        }

        /// <summary>
        /// Parses with en-US number formatting regardless of the user's locale, so "1,234.5" gives
        /// 1234.5. Unparsable text is logged and yields 0, which callers cannot tell apart from a
        /// real zero.
        /// </summary>
        internal static double ToDouble(string text)
        {
            double val = 0;
            try
            {
                // The false argument ignores user overrides of the en-US settings, keeping the
                // decimal point and group separator fixed.
                var numinfo = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
                val = Convert.ToDouble(text, numinfo);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return val;
        }
        /// <summary>
        /// Accepts an optional sign, digits and at most one dot with at least one digit after it.
        /// "-3.5", "12" and ".5" match; "5.", "1e3" and "1,000" do not. Null input throws inside
        /// the try and returns false.
        /// </summary>
        internal static bool IsNumber(string text)
        {
            bool isnumber = false;
            try
            {
                var regexnumber = new System.Text.RegularExpressions.Regex(@"^[-+]?[0-9]*\.?[0-9]+$");
                isnumber = regexnumber.IsMatch(text);
            }
            catch (Exception ex) { }
            return isnumber;
        }
        /// <summary>
        /// Broader than IsNumber: invariant-culture Float style also accepts exponents and
        /// surrounding spaces, so "1e3" and " 2.5 " are true, while thousands separators are
        /// rejected.
        /// </summary>
        internal static bool IsDouble(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            bool isdouble = false;
            try
            {
                double val = 0d;
                isdouble = double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out val);
            }
            catch (System.Exception ex) { }

            return isdouble;
        }

        /// <summary>
        /// Non-letters are ignored, so "ABC-1" is true and "AbC" is false. An empty string, or one
        /// with no letters such as "123", also returns true.
        /// </summary>
        internal static bool IsAllUpper(string input)
        {
            for (int i = 0; i < input.Length; i++)
            {
                if (Char.IsLetter(input[i]) && !Char.IsUpper(input[i]))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// True as soon as any character is a letter, so "12a" is true and "123" is false; it does
        /// not test that every character is a letter.
        /// </summary>
        internal static bool IsLetter(string input)
        {
            for (int i = 0; i < input.Length; i++)
            {
                if (Char.IsLetter(input[i]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the request XML as UTF-8 bytes to a new uniquely named request_&lt;no&gt;.ezd
        /// file in the cache folder. Returns the file's full path, or an empty string if anything
        /// fails.
        /// </summary>
        internal static string GetRequestFile(string RequestXml)
        {
            var requestFilePath = string.Empty;
            try
            {
                var cachedir = GetCacheDirectory();
                var requestfile = "request_" + GetUniqueNo() + ".ezd";
                var requestfile_fullpath = cachedir + "\\" + requestfile;
                // Keeps drawing new numbers until the name is unused, so an existing cached
                // request is never overwritten.
                while (System.IO.File.Exists(requestfile_fullpath))
                {
                    requestfile = "request_" + GetUniqueNo() + ".ezd";
                    requestfile_fullpath = cachedir + "\\" + requestfile;
                }

                System.IO.FileInfo Fileinfo = new System.IO.FileInfo(requestfile_fullpath);
                if (Fileinfo.Exists) Fileinfo.Delete();
                var stream = Fileinfo.Create();
                if (stream.CanWrite)
                {
                    // Encoding.UTF8.GetBytes emits no byte-order mark, so the file starts directly
                    // with the XML text.
                    byte[] Result = System.Text.Encoding.UTF8.GetBytes(RequestXml);
                    stream.Write(Result, 0, Result.Length);
                    stream.Close();
                }
                requestFilePath = Fileinfo.FullName;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return requestFilePath;
        }

        /// <summary>
        /// Creates an empty placeholder file in the cache folder and returns its full path, or an
        /// empty string on failure. The caller fills the file later.
        /// </summary>
        internal static string GetResponseFile()
        {
            var responseCachedFilePath = string.Empty;
            try
            {
                var cachedir = GetCacheDirectory();
                var responsefile = "response_" + GetUniqueNo() + ".ezd";
                var responsefile_fullpath = cachedir + "\\" + responsefile;
                while (System.IO.File.Exists(responsefile_fullpath))
                {
                    responsefile = "request_" + GetUniqueNo() + ".ezd";
                    responsefile_fullpath = cachedir + "\\" + responsefile;
                }
                System.IO.FileInfo fileinfo = new System.IO.FileInfo(responsefile_fullpath);
                // Either way the file ends up existing and zero bytes long; an existing file is
                // deleted and recreated rather than truncated.
                if (!fileinfo.Exists)
                {
                    fileinfo.Create().Close();
                }
                else
                {
                    fileinfo.Delete();
                    fileinfo.Create().Close();
                }
                responseCachedFilePath = fileinfo.FullName;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return responseCachedFilePath;
        }

        /// <summary>
        /// The cache folder is &lt;temp&gt;\DIR_LOG_NAME\DIR_TEMP_NAME\DIR_CACHE_NAME and is
        /// created on demand. Because it lies under the log root, its request and response files
        /// are included by MakeZip.
        /// </summary>
        internal static string GetCacheDirectory()
        {
            // to get the temp directory of SmartExcel
            var cachedir = string.Empty;
            try
            {
                cachedir = System.IO.Path.GetTempPath() + Globals.DIR_LOG_NAME + @"\" + Globals.DIR_TEMP_NAME + @"\" + Globals.DIR_CACHE_NAME;
                System.IO.DirectoryInfo cachedirinfo = new System.IO.DirectoryInfo(cachedir);
                if (!cachedirinfo.Exists)
                    System.IO.Directory.CreateDirectory(cachedirinfo.FullName);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            // The path is returned even if creating the folder failed, so a later file write there
            // will fail and be logged by the caller.
            return cachedir;
        }

        /// <summary>
        /// Wraps the client library's generator. An exception gives an empty string, which would
        /// make the request and response names collapse to "request_.ezd" and "response_.ezd".
        /// </summary>
        internal static string GetUniqueNo()
        {
            var uniqueno = string.Empty;
            try
            {
                uniqueno = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return uniqueno;
        }

        /// <summary>
        /// The cast fails with InvalidCastException if the stored value is not a string; nothing
        /// here catches it.
        /// </summary>
        internal static string GetRegValue(RegistryKey Rootkey, string RegPath, string RegKey)
        {
            return (string)Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Rootkey, RegPath, RegKey);
        }
        /// <summary>
        /// "true" and "false" in any case map directly. Any other text is read as an integer, and
        /// only values above zero give true: "2" is true, while "0" and "-1" are false. Text such
        /// as "yes" throws FormatException, which is logged and gives false.
        /// </summary>
        internal static bool ToBool(string value)
        {
            var result = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                    return false;
                if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                    return true;
                else if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                    return false;
                else
                {
                    var intresult = Convert.ToInt32(value) > 0 ? 1 : 0;
                    result = intresult == 1;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Centres the form over its MDI parent, or over its owner if there is no parent, or on the
        /// screen if there is neither. The result is then clamped so the form stays on the primary
        /// screen.
        /// </summary>
        internal static void CenterParent(Form form)
        {
            try
            {
                Form ParentForm = form.ParentForm;
                if (ParentForm == null)
                    ParentForm = form.Owner;

                if (ParentForm == null)
                    CenterScreen(form);
                else
                {
                    // Example: a parent at (100, 100) sized 800x600 and a 400x300 form give x =
                    // 100 + 200 = 300 and y = 100 + 150 = 250.
                    int x = ParentForm.Location.X + (ParentForm.Size.Width - form.Width) / 2;
                    int y = ParentForm.Location.Y + (ParentForm.Size.Height - form.Height) / 2;

                    // GetBounds of the primary screen's own rectangle returns that same screen, so
                    // clamping ignores any secondary monitors the parent may be on.
                    Rectangle r = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                    // The left and top edges are clamped to 0 first, then the right and bottom
                    // edges, so a form larger than the screen is pinned by the second step.
                    x = x < 0 ? 0 : x;
                    x = x > (r.Width - form.Width) ? (r.Width - form.Width) : x;
                    y = y < 0 ? 0 : y;
                    y = y > (r.Height - form.Height) ? (r.Height - form.Height) : y;
                    form.Location = new System.Drawing.Point(x, y);
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Centres on the primary screen; on a 1920x1080 screen a 400x300 form goes to (760, 390).
        /// A form wider than the screen is left where it is.
        /// </summary>
        internal static void CenterScreen(Form form)
        {
            try
            {
                Rectangle r = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                if (form.Width <= r.Width)
                    form.Location = new Point((r.Width - form.Width) / 2, (r.Height - form.Height) / 2);
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Activates the window, then asks for foreground status. Both results are ignored, so the
        /// call fails silently if the system refuses the change.
        /// </summary>
        internal static void SetFocus(IntPtr hwnd)
        {
            try
            {
                SetActiveWindow(hwnd);
                SetForegroundWindow(hwnd);
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Removes invalid file-name characters one at a time, rescanning after each removal, until
        /// none remain. On Windows "a/b:c" becomes "abc". The string is changed through the ref
        /// argument; a null string is logged and left null.
        /// </summary>
        internal static void MakeValidFileName(ref string filename)
        {
            try
            {
                var invalidChars = System.IO.Path.GetInvalidFileNameChars();
                int foundindex = filename.IndexOfAny(invalidChars);
                while (foundindex > -1)
                {
                    filename = filename.Remove(foundindex, 1);
                    foundindex = filename.IndexOfAny(invalidChars);                    
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Returns the attribute's inner text, or an empty string when the node is null or has no
        /// attribute of that name.
        /// </summary>
        internal static string GetAttributeValue(XmlNode xmlnode, string attrname)
        {
            var value = string.Empty;
            try
            {
                if (xmlnode != null)
                {
                    var node = xmlnode.Attributes.GetNamedItem(attrname);
                    if (node != null)
                        value = node.InnerText;
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return value;
        }

        /// <summary>
        /// Asks SIManager for the current session state. When there is no session and bNotify is
        /// true, it first closes any progress bar so it cannot hide what SBDXOHelper.OpenSBDXO
        /// shows.
        /// </summary>
        internal static bool IsUserLoggedIn(bool bNotify = false)
        {
            bool isLoggedIn = false;
            try
            {
                isLoggedIn = SIManager.Instance.CheckSession;
                if (!isLoggedIn)
                {
                    if (bNotify)
                    {
                        ProgressBar.End();
                        SBDXOHelper.OpenSBDXO();
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            finally
            { if (!isLoggedIn) SmartUtil.LogMessage("\nSmartExcelReportPlugin::IsUserLoggedIn... False"); }
            return isLoggedIn;
        }

        /// <summary>
        /// Validate if user is having DataExport and DynamicReport Rights
        /// </summary>
        /// <returns></returns>
        internal static bool HasExportRight(bool bNotify)
        {
            // Starts false so that an early exception before any role check leaves the user
            // without rights.
            bool hasRights = false;

            try
            {
                // Each role check is logged whatever its outcome, so the log records which right
                // was missing.
                hasRights = SIManager.Instance.HasUserRole(Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants.Globals.DATAEXPORT_ROLE);
                LogMessage(string.Format("{0}", (hasRights == true) ? "Data Export user rights : True" : "Data Export user rights : False"));
                // The two role checks run in order: Data Export first, then Dynamic Reports. The
                // first missing role returns false; with bNotify set it shows its own message
                // first, so at most one message is shown.
                if (!hasRights) // User does not have Export Role
                {
                    if (!bNotify) return hasRights;
                    // The progress bar is closed before the modal message so it does not stay
                    // visible behind or over the dialog.
                    ProgressBar.End();
                    MessageBox.Show(ResourceHelper.MSG_NO_DATAEXPORT_RIGHT,
                                ExcelBarConstants.AppName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return hasRights;
                }

                hasRights = SIManager.Instance.HasUserRole(Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants.Globals.DYNAMICREPORT_ROLE);
                LogMessage(string.Format("{0}", (hasRights == true) ? "Dynamic Reports user rights : True" : "Dynamic Reports user rights : False"));
                if (!hasRights)// User does not have Dynamic Report Role
                {
                    if (!bNotify) return hasRights;
                    ProgressBar.End();
                    MessageBox.Show(ResourceHelper.MSG_NO_DYNAMICREPORT_RIGHT,
                                ExcelBarConstants.AppName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return hasRights;
                }

                // Reached only when both roles are present.
                hasRights = true;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return hasRights;
        }

        /// <summary>
        /// Stores the value as a string under the current user's toolbar-position key. Keys are
        /// free-form names chosen by callers, and GetToolbarPostion reads them back from the same
        /// path.
        /// </summary>
        internal static void SaveToolbarPosition(string key, string value)
        {
            try
            {
                var regPath = @"SOFTWARE\Tortaza Inc\SmartExcel\ToolbarPosition";
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, key, value, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Unlike the setter, this has no try block, so registry or cast errors reach the caller.
        /// </summary>
        internal static string GetToolbarPostion(string key)
        {
            var regPath = @"SOFTWARE\Tortaza Inc\SmartExcel\ToolbarPosition";
            return ((string)Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, key));
        }
        /// <summary>
        /// Path.GetTempFileName creates a zero-byte file in the system temp folder; only its
        /// generated name is used here. The name is moved under GetTempPath(dirname) with its
        /// extension changed. For example, tmpA1B2.tmp with "xlsx" gives ...\dirname\tmpA1B2.xlsx.
        /// The returned file itself is not created.
        /// </summary>
        internal static string GetTempFile4Extn(string dirname, string strXtension)
        {
            var file = Path.GetTempFileName();
            string rfilename = Path.GetFileName(file);
            string strftemp = Path.ChangeExtension(Path.Combine(GetTempPath(dirname), rfilename), strXtension);
            return strftemp;
        }
        /// <summary>
        /// Same as GetTempFile4Extn but keeps the .tmp extension. The returned path under the app's
        /// temp subfolder does not exist yet.
        /// </summary>
        internal static string GetTempFile(string dirname)
        {
            var file = Path.GetTempFileName();
            string abc = Path.GetFileName(file);
            string strftemp = Path.Combine(GetTempPath(dirname), abc);

            return strftemp;
        }
        /// <summary>
        /// Returns &lt;temp&gt;\DIR_LOG_NAME\&lt;dirname&gt;, creating it if missing. There is no
        /// try block, so IO errors propagate to callers such as the two methods above.
        /// </summary>
        internal static string GetTempPath(string dirname)
        {
            var tempPath = Path.Combine(System.IO.Path.GetTempPath(), 
                                       Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants.Globals.DIR_LOG_NAME);
            // Load Tortaza Smart Export's Temp directory
            tempPath = Path.Combine(tempPath, dirname);
            // Create this directory if it does not exists
            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);

            return tempPath;
        }

        /// <summary>
        /// Returns the log root that holds the dated log folders and the temp subfolders, creating
        /// it if needed. On failure it returns the combined path or an empty string.
        /// </summary>
        internal static string GetLogDirPath()
        {
            var tempPath = string.Empty;
            try
            {
                tempPath = Path.Combine(Path.GetTempPath(), Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants.Globals.DIR_LOG_NAME);
                if (!System.IO.Directory.Exists(tempPath))
                    System.IO.Directory.CreateDirectory(tempPath);
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return tempPath;
        }

        /// <summary>
        /// Splits text such as "\"Name\" &lt;id&gt;" into mailid "id" and displayname "Name". Both
        /// outputs are cleared first so stale values never survive. Without angle brackets the
        /// whole input becomes the mail id; without a pair of quotes the display name stays empty.
        /// </summary>
        internal static void GetMailAddress(string fulladdress, ref string mailid, ref string displayname)
        {
            try
            {
                mailid = string.Empty;
                displayname = string.Empty;
                int pos1 = fulladdress.IndexOf("<");
                int pos2 = fulladdress.IndexOf(">");
                if (pos1 != -1 && pos2 != -1)
                    mailid = fulladdress.Substring(pos1 + 1, pos2 - pos1 - 1);
                // When no quote is found, pos1 is -1, so the second search starts at 0 and the
                // pos1 check still rejects the pair.
                pos1 = fulladdress.IndexOf("\"", 0);
                pos2 = fulladdress.IndexOf("\"", pos1 + 1);
                if (pos1 != -1 && pos2 != -1)
                    displayname = fulladdress.Substring(pos1 + 1, pos2 - pos1 - 1);
                if (string.IsNullOrEmpty(mailid))
                    mailid = fulladdress;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Deletes any previous archive at &lt;temp&gt;\ZIP_LOGFILE_NAME, then zips the whole log
        /// root with the given password. Returns the path reported by ZipHelper.MakeZip, or an
        /// empty string on failure.
        /// </summary>
        internal static string MakeZip(string password)
        {
            string zipLogFile = string.Empty;
            try
            {
                var zipFileName = Path.GetTempPath() + Globals.ZIP_LOGFILE_NAME;
                if (File.Exists(zipFileName))
                    File.Delete(zipFileName);

                var ziphelper = new ZipHelper { ZipPassword = password, ZipFileName = zipFileName };
                var dir = Path.GetTempPath() + Globals.DIR_LOG_NAME;
                // Creating the folder first guarantees AddFolder has a directory to read even on a
                // machine that has not logged anything yet.
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                ziphelper.AddFolder(dir);
                zipLogFile = ziphelper.MakeZip();

            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return zipLogFile;
        }

        /// <summary>
        /// Maps an operator keyword to eSQLOP; GetSQLOPText is its exact inverse for the 18 listed
        /// values. Matching is case-sensitive and spacing matters: "not eq" has a space but
        /// "notnull" does not, and "EQ" falls through to NONE.
        /// </summary>
        internal static eSQLOP GetSQLOP(string sqlOP)
        {
            eSQLOP enumSQLOP = eSQLOP.NONE;
            switch (sqlOP)
            {
                case "isnull":
                    enumSQLOP = eSQLOP.ISNULL;
                    break;
                case "eq":
                    enumSQLOP = eSQLOP.EQ;
                    break;
                case "not eq":
                    enumSQLOP = eSQLOP.NOTEQ;
                    break;
                case "like":
                    enumSQLOP = eSQLOP.LIKE;
                    break;
                case "not like":
                    enumSQLOP = eSQLOP.NOTLIKE;
                    break;
                case "lt":
                    enumSQLOP = eSQLOP.LT;
                    break;
                case "not lt":
                    enumSQLOP = eSQLOP.NOTLT;
                    break;
                case "gt":
                    enumSQLOP = eSQLOP.GT;
                    break;
                case "not gt":
                    enumSQLOP = eSQLOP.NOTGT;
                    break;
                case "bt":
                    enumSQLOP = eSQLOP.BT;
                    break;
                case "not bt":
                    enumSQLOP = eSQLOP.NOTBT;
                    break;
                case "contn":
                    enumSQLOP = eSQLOP.CONTN;
                    break;
                case "not contn":
                    enumSQLOP = eSQLOP.NOTCONTN;
                    break;
                case "range":
                    enumSQLOP = eSQLOP.RANGE;
                    break;
                case "notnull":
                    enumSQLOP = eSQLOP.NOTNULL;
                    break;
                case "blank":
                    enumSQLOP = eSQLOP.BLANK;
                    break;
                case "notblank":
                    enumSQLOP = eSQLOP.NOTBLANK;
                    break;
                case "popular dates":
                    enumSQLOP = eSQLOP.POPULARDATES;
                    break;
                default:
                    break;
            }
            return enumSQLOP;
        }

        /// <summary>
        /// Unlisted values, NONE included, yield an empty string, so a NONE round trip comes back
        /// as "" rather than a keyword.
        /// </summary>
        internal static string GetSQLOPText(eSQLOP sqlOP)
        {
            string strSQLOP = string.Empty;
            switch (sqlOP)
            {
                case eSQLOP.ISNULL:
                    strSQLOP = "isnull";
                    break;
                case eSQLOP.EQ:
                    strSQLOP = "eq";
                    break;
                case eSQLOP.NOTEQ:
                    strSQLOP = "not eq";
                    break;
                case eSQLOP.LIKE:
                    strSQLOP = "like";
                    break;
                case eSQLOP.NOTLIKE:
                    strSQLOP = "not like";
                    break;
                case eSQLOP.LT:
                    strSQLOP = "lt";
                    break;
                case eSQLOP.NOTLT:
                    strSQLOP = "not lt";
                    break;
                case eSQLOP.GT:
                    strSQLOP = "gt";
                    break;
                case eSQLOP.NOTGT:
                    strSQLOP = "not gt";
                    break;
                case eSQLOP.BT:
                    strSQLOP = "bt";
                    break;
                case eSQLOP.NOTBT:
                    strSQLOP = "not bt";
                    break;
                case eSQLOP.CONTN:
                    strSQLOP = "contn";
                    break;
                case eSQLOP.NOTCONTN:
                    strSQLOP = "not contn";
                    break;
                case eSQLOP.RANGE:
                    strSQLOP = "range";
                    break;
                case eSQLOP.NOTNULL:
                    strSQLOP = "notnull";
                    break;
                case eSQLOP.BLANK:
                    strSQLOP = "blank";
                    break;
                case eSQLOP.NOTBLANK:
                    strSQLOP = "notblank";
                    break;
                case eSQLOP.POPULARDATES:
                    strSQLOP = "popular dates";
                    break;
                default:
                    break;
            }
            return strSQLOP;
        }
        /// <summary>
        /// Converts the client library's version text to an integer. An empty string gives 0, and
        /// text that is not a plain integer, such as "16.0", throws FormatException, which is
        /// logged and also gives 0.
        /// </summary>
        public static Int32 ExcelVersion()
        {
            Int32 version = 0;
            try
            {
                var sversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetExcelVersion();
                if (!string.IsNullOrEmpty(sversion))
                    version = Convert.ToInt32(sversion);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return version;
        }
        /// <summary>
        /// Fetches an image record by id and writes its base64 data to
        /// MasterFiles\ExcelTemplates\&lt;imageid&gt;\&lt;Description&gt;.&lt;extn&gt; under the
        /// app temp folder. Filename is set, and true returned, only after the bytes are written. A
        /// bad response status, no records, or no image data all return false with Filename
        /// unchanged.
        /// </summary>
        public static bool DownloadMasterTemplateFile(string imageid, ref string Filename)
        {
            bool result = false;
            try
            {
                // The caller's id uses underscores where the server id has dots, so "12_3" is
                // requested as "12.3". The folder keeps the underscore form.
                var id = imageid.Replace("_", ".");
                XmlNode xmlRequest_img = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.GET_IMAGEBYID);
                SIManager.Instance.SetNodeValue(xmlRequest_img, "search/object/Image/@id", id);
                string outphase = string.Empty;
                SmartObjectArray soArray = SIManager.Instance.ProcessRequest(xmlRequest_img.OuterXml,
                                                                            "GET_IMAGEBYID",
                                                                            ref outphase);

                if (!SIManager.Instance.IsResponseStatusOK)
                    return result;
                if (SmartObjectArray.IsNullOrEmpty(soArray))
                    return result;

                // Only the first record of the response is used.
                SmartObject oImage = soArray.GetAt(0);
                string Description = oImage.GetAttrValue(XMLTags.Description);
                string imagedata = oImage.GetAttrValue(XMLTags.ImageData);
                if (string.IsNullOrEmpty(imagedata))
                    return result;

                // Without a description the file is named MasterTemplate, the same name
                // GetMasterTemplateFile builds for that folder.
                Description = string.IsNullOrEmpty(Description) ? "MasterTemplate" : Description;
                // The base64 payload is the template file's bytes, written as they are.
                byte[] Data = System.Convert.FromBase64String(imagedata);
                var extn = string.Empty;
                extn = GetFileExtn(oImage);
                var tempmasterFilesPath = System.IO.Path.Combine(GetTempPath("MasterFiles"), "ExcelTemplates", imageid);
                System.IO.DirectoryInfo directoryinfo = new System.IO.DirectoryInfo(tempmasterFilesPath);
                if (!directoryinfo.Exists)
                {
                    System.IO.Directory.CreateDirectory(directoryinfo.FullName);
                }
                // The description becomes a file name, so characters such as '/' or ':' are
                // stripped before combining.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.MakeValidFileName(ref Description);
                var fullname = System.IO.Path.Combine(tempmasterFilesPath, Description + "." + extn);
                if (File.Exists(fullname))
                {
                    try
                    {
                        // A failed delete is ignored and the write below then opens the existing
                        // file.
                        File.Delete(fullname);
                    }
                    catch (System.Exception ex) { }
                }
                FileStream fileStream = new FileStream(fullname, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                if (fileStream == null)
                    return result;
                fileStream.Write(Data, 0, Data.Length);
                fileStream.Flush();
                fileStream.Close();
                result = true;
                Filename = fullname;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return result;
        }
        /// <summary>
        /// Only builds the expected path
        /// MasterFiles\ExcelTemplates\&lt;imageid&gt;\MasterTemplate.&lt;extn&gt; and creates its
        /// folder. It does not check that the file exists or download it, and the imageid is used
        /// unchanged.
        /// </summary>
        public static string GetMasterTemplateFile(string imageid,string extn)
        {
            var fileName = string.Empty;
            try
            {
                var tempmasterFilesPath = GetTempPath("MasterFiles") + @"\ExcelTemplates\" + imageid;
                System.IO.DirectoryInfo directoryinfo = new System.IO.DirectoryInfo(tempmasterFilesPath);
                if (!directoryinfo.Exists)
                {
                    System.IO.Directory.CreateDirectory(directoryinfo.FullName);
                }
                fileName = tempmasterFilesPath + @"\" + "MasterTemplate" + "." + extn;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }

            return fileName;
        }
        /// <summary>
        /// Takes the extension from the record's URL attribute with the dot trimmed, so
        /// "a/b/file.xlsx" gives "xlsx". The MimeType lookup is used only when a URL is present but
        /// has no extension. With no URL, or a null record, the result is empty.
        /// </summary>
        public static string GetFileExtn(SmartObject oImage)
        {
            string fileExtn = string.Empty;
            try
            {
                if (oImage != null)
                {
                    string imageUrl = oImage.GetAttrValue("URL");

                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(imageUrl); // Extract the Extentsion the File
                        fileExtn = fileInfo.Extension;

                        if (!string.IsNullOrEmpty(fileExtn))
                            fileExtn = fileExtn.Trim('.');

                        if (string.IsNullOrEmpty(fileExtn)) // Get the Extention from the MIMEType of the Image
                        {
                            string MIMEType = oImage.GetAttrValue("MimeType");
                            if (!string.IsNullOrEmpty(MIMEType))
                            {
                                fileExtn = GetExtnByMIMEType(MIMEType);
                                if (!string.IsNullOrEmpty(fileExtn))
                                    fileExtn = fileExtn.Trim('.');
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return fileExtn;
        }

        /// <summary>
        /// Reads the Extension value that Windows keeps under
        /// HKEY_CLASSES_ROOT\MIME\Database\Content Type\&lt;type&gt;, for example ".txt" for
        /// text/plain. A missing key yields null.
        /// </summary>
        public static string GetExtnByMIMEType(string MIMEType)
        {
            var regcontenttype = @"MIME\Database\Content Type\" + MIMEType;
            return (string)Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, regcontenttype, "Extension");
        }

        /// <summary>
        /// Copies the file into a DIR_SAFEDIRECTORY_SMARTEXPORT folder inside the user's Documents,
        /// overwriting any file of the same name. With makeUnique, "_" and a 5-argument
        /// GetUniqueString value are inserted before the extension, so "report.xlsx" becomes
        /// "report_&lt;unique&gt;.xlsx". Returns the new path, or an empty string on failure.
        /// </summary>
        public static string CopyToSafeDirectory(string srcfile, bool makeUnique = true)
        {
            var dstfile = string.Empty;

            try
            {
                string smartexportdir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Globals.DIR_SAFEDIRECTORY_SMARTEXPORT);

                if (!Directory.Exists(smartexportdir))
                    Directory.CreateDirectory(smartexportdir);

                var fileinfo = new FileInfo(srcfile);
                // String.Replace swaps every occurrence of the extension text in the name, not
                // only the trailing one.
                var copiedfile = Path.Combine(smartexportdir, 
                                        fileinfo.Name.Replace(fileinfo.Extension, 
                                        makeUnique ? "_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(5) + fileinfo.Extension : fileinfo.Extension));
                fileinfo.CopyTo(copiedfile, true);
                dstfile = copiedfile;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            return dstfile;
        }

        // Analyzes a text string for characters to convert to xml escape sequences.
        public static string ReplaceSpeclCharsByEntityRef(string text)
        {
            var entityRefs = string.Empty;
            try
            {
                // Assigning InnerText and reading InnerXml back makes XmlDocument do the escaping,
                // so "a<b & c" becomes "a&lt;b &amp; c". On failure the result is an empty string.
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("Text");
                element.InnerText = text;
                entityRefs = element.InnerXml;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return entityRefs;
        }

        /// <summary>
        /// Shows Contact Search Dialog and Bind result to List
        /// </summary>
        /// <returns>ex:- text</returns>
        internal static List<ContactInfo> SearchContact()
        {
            // Filled only on the SETS path and passed to the member dialog as its title data.
            var setname = string.Empty;
            List<ContactInfo> contactsinfo = new List<ContactInfo>();
            try
            {
                FormSearchContacts searchContacts = new FormSearchContacts();
                // Cancelling the search dialog skips everything and returns the empty list.
                if (searchContacts.ShowDialog() == DialogResult.OK)
                {
                    ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
                    var contactsSIExpr = searchContacts.SIExpr;
                    var businessSIExpr = searchContacts.SIExpr_Business;

                    // The CONTACT and BUSINESS branches both search with SIExpr; only BOTH also
                    // runs SIExpr_Business. In BOTH, contacts come first and business matches
                    // follow, with no removal of duplicates.
                    if (searchContacts.ContactSearchType != eContactSearchType.SETS)
                    {
                        if (searchContacts.ContactSearchType == eContactSearchType.CONTACT)
                        {
                            var resultList = SearchSOContacts(contactsSIExpr);
                            foreach (var contactinfo in resultList)
                            {
                                contactsinfo.Add(contactinfo);
                            }
                        }
                        else if (searchContacts.ContactSearchType == eContactSearchType.BUSINESS)
                        {
                            var resultList = SearchSOContacts(contactsSIExpr);
                            foreach (var contactinfo in resultList)
                            {
                                contactsinfo.Add(contactinfo);
                            }
                        }
                        else if (searchContacts.ContactSearchType == eContactSearchType.BOTH)
                        {
                            var contactsList = SearchSOContacts(contactsSIExpr);
                            var businessList = SearchSOContacts(businessSIExpr);

                            foreach (var contactinfo in contactsList)
                            {
                                contactsinfo.Add(contactinfo);
                            }

                            foreach (var contactinfo in businessList)
                            {
                                contactsinfo.Add(contactinfo);
                            }

                        }

                        // The progress bar is ended before the message box so the modal dialog is
                        // not covered.
                        ProgressBar.End();
                        if (contactsinfo.Count == 0)
                        {
                            MessageBox.Show(ResourceHelper.MSG_NO_FAVREPORTS_FOUND, Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        try
                        {
                            // SETS path: find the set, then fetch its members with a "SetID eq
                            // <id>" expression built from the first matching set's id attribute.
                            XmlNode xmlRequest = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.SearchSet);
                            xmlRequest.SelectSingleNode("search/condition").InnerXml = contactsSIExpr;
                            string xmlResponse = SIManager.Instance.SendRequestXML(xmlRequest.OuterXml);
                            var xmlDoc = XDocument.Parse(xmlResponse);

                            // A response without a total attribute throws here; the inner catch
                            // logs it and the empty list falls through to the count check below.
                            if (Convert.ToInt32(xmlDoc.Descendants("search").Attributes("total").FirstOrDefault().Value) > 0)
                            {
                                setname = xmlDoc.Descendants("Set").Descendants("Name").FirstOrDefault().Value;
                                var xSetnode = xmlDoc.Descendants("Set").FirstOrDefault();

                                xmlRequest = null;
                                xmlRequest = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.SearchSetMember);
                                xmlRequest.SelectSingleNode("search/condition").InnerXml = SIManager.Instance.GetSIExpr("SetID", xSetnode.Attribute("id").Value, "eq");
                                xmlResponse = SIManager.Instance.SendRequestXML(xmlRequest.OuterXml);

                                // Unlike every other outcome, a failed member request returns null
                                // instead of a list.
                                if (!SIManager.Instance.IsResponseStatusOK)
                                    return null;

                                var xmlDocMember = XDocument.Parse(xmlResponse);
                                if (xmlDocMember.Descendants("SetMember").Descendants("Contact").Any())
                                {
                                    // Keeps only members that have at least one phone and a last
                                    // name, and formats Name as "Last, First", or just "Last"
                                    // without a first name.
                                    contactsinfo = xmlDocMember.Descendants("SetMember").Descendants("Contact")
                                                              .Where(x => x.Descendants("Phones").Descendants("Phone").Any()
                                                                          && x.Descendants("LastName").Any())
                                                              .Select(x =>
                                                              new ContactInfo
                                                              {
                                                                  ContactID = x.Attribute("id").Value,
                                                                  Name = x.Descendants("LastName").Any() ? x.Descendants("LastName").First().Value +
                                                                                    (x.Descendants("FirstName").Any() ? ", " + x.Descendants("FirstName").First().Value : string.Empty)
                                                                                    : string.Empty,
                                                                  ContactType = x.Descendants("ContactTypeText").Any() ? x.Descendants("ContactTypeText").First().Value : string.Empty,
                                                                  Phones = x.Descendants("Phones").Descendants("Phone"),
                                                                  PhonesCount = Convert.ToString(x.Descendants("Phone").Count()),
                                                                  LastName = x.Descendants("LastName").Any() ? x.Descendants("LastName").First().Value : string.Empty
                                                              }).ToList();
                                }

                                ProgressBar.End();
                                if (contactsinfo.Count == 0)
                                {
                                    MessageBox.Show(ResourceHelper.MSG_NO_FAVREPORTS_FOUND, Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                ProgressBar.End();
                                MessageBox.Show("Set not found in SmartOffice", Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            SmartUtil.LogException(ex);
                        }
                    }

                    // The member dialog lets the user confirm the list; OK takes the dialog's
                    // edited Contacts, while any other result clears the list, so the caller gets
                    // nothing.
                    if (contactsinfo.Count > 0)
                    {
                        Form_SetMember member = new Form_SetMember();
                        member.Contacts = contactsinfo;
                        if (searchContacts.ContactSearchType == eContactSearchType.SETS)
                        {
                            member.SetName = setname;
                        }

                        if (member.ShowDialog() == DialogResult.OK)
                        {
                            contactsinfo = member.Contacts;
                        }
                        else
                        {
                            contactsinfo.Clear();
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
            return contactsinfo;
        }

        /// <summary>
        /// Sends one contact search with the expression placed in the template's search/condition
        /// element. Returns the contacts that have a phone and a last name, or an empty list on
        /// failure.
        /// </summary>
        internal static IEnumerable<ContactInfo> SearchSOContacts(string SearchExpr)
        {
            var contactsInfo = new List<ContactInfo>();
            try
            {
                XmlNode xmlRequest = null;
                
                // Load From Template                 
                xmlRequest = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.SEARCHCONTACTS);
                // InnerXml replaces the condition's whole content, so the expression must be
                // well-formed XML or this line throws and the empty list is returned.
                xmlRequest.SelectSingleNode("search/condition").InnerXml = SearchExpr;                

                string xmlResponse = SIManager.Instance.SendRequestXML(xmlRequest.OuterXml);
                // A failed response status returns the empty list, so callers can enumerate it.
                if (!SIManager.Instance.IsResponseStatusOK)
                    return contactsInfo;

                var responseXmlDoc = XDocument.Parse(xmlResponse);
                if (responseXmlDoc.Descendants("Contact").Any())
                {
                    // Phones and PhonesCount here count every Phone descendant of the contact; the
                    // set-member query limits Phones to those under Phones.
                    contactsInfo = responseXmlDoc.Descendants("Contact")
                                                    .Where(x => x.Descendants("Phones").Descendants("Phone").Any()
                                                                && x.Descendants("LastName").Any())
                                                    .Select(x => 
                                                    new ContactInfo
                                                    {
                                                        ContactID = x.Attribute("id").Value,
                                                        Phones = x.Descendants("Phone"),
                                                        Name = x.Descendants("LastName").Any() ? x.Descendants("LastName").First().Value + 
                                                                (x.Descendants("FirstName").Any() ? ", " + x.Descendants("FirstName").First().Value : string.Empty) 
                                                                : string.Empty,
                                                        ContactType = x.Descendants("ContactTypeText").Any() ? x.Descendants("ContactTypeText").First().Value : string.Empty,
                                                        PhonesCount = Convert.ToString(x.Descendants("Phone").Count()),
                                                        LastName = x.Descendants("LastName").Any() ? x.Descendants("LastName").First().Value : string.Empty,
                                                    }).ToList();
                }
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }

            return contactsInfo;
        }
    }
}
