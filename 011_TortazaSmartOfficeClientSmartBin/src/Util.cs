/*
 * Shared static helpers for a Windows Forms client: a log writer whose file sits in a folder under
 * the user's temp path, typed working folders beneath that same tree, request and response files
 * created in its Cache folder, and small routines for mail addresses, dates, locales, Base64 and
 * file names. Most helpers catch every exception, log it through the same writer and return an
 * empty or default value, so callers must check for empty results rather than catch. Two nested
 * classes run a progress dialog and a tray pop-up on background tasks and share state through
 * static fields, so Start comes before SetText or End. A separate extension class converts
 * strings, integers and booleans into each other and enum values into extensions and display text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Timers;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using Form_ProgressBar = Tortaza.SmartOffice.Client.SmartPost.FormProgressBar;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    class Util
    {
        /// <summary>
        /// The writer is created when Util is first touched, from the path GetLogFilePath returns
        /// at that moment; every Log* method below writes through this one instance.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(Util.GetLogFilePath());

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        public static void LogMessage(string logtext)
        {
            m_logwriter.LogMessage(logtext, false);
        }

        /// <summary>
        /// reformatxml is passed straight to the writer; the one-argument overload passes false.
        /// </summary>
        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        /// <summary>
        /// Builds temp/&lt;root&gt;/&lt;log&gt;/&lt;log file name&gt;, creating the folder when it
        /// is missing. The catch cannot log, because this runs while m_logwriter is still being
        /// initialised and the field is still null. On failure the path built so far is returned,
        /// which can be empty or the folder without the file name.
        /// </summary>
        public static string GetLogFilePath()
        {
            string sLogDirPath = string.Empty;
            try
            {
                sLogDirPath = Path.Combine(Path.GetTempPath(), Globals.DIR_ROOT_NAME, Globals.DIR_LOG_NAME);
                if (!Directory.Exists(sLogDirPath))
                {
                    Directory.CreateDirectory(sLogDirPath);
                }
                sLogDirPath = Path.Combine(sLogDirPath, Globals.LOGFILE_NAME);
            }
            catch (Exception)
            {
                
            }
            return sLogDirPath;
        }

        public static string GetRequestFile()
        {
            return GetRequestFile(string.Empty);
        }

        /// <summary>
        /// Writes data as UTF-8 to a new request_&lt;id&gt;.ezd file in the Cache folder and
        /// returns its full path; any failing step is logged and gives an empty string. The id
        /// comes from the client library's GetUniqueString, not from the method of that name in
        /// this class.
        /// </summary>
        public static string GetRequestFile(string data)
        {
            string sFilename = string.Empty;
            try
            {
                // request file is a temp file
                string tempFilePath = GetTempDirectory(EnumInfo.eDirectoryType.CACHE);
                // generate unique filename
                string uniqueId = SmartOfficeClientLib.Util.GetUniqueString(8);
                // build complete file name
                String sRequestFile = "request_" + uniqueId + ".ezd";

                FileInfo REQUEST_FILE = new FileInfo(Path.Combine(tempFilePath, sRequestFile));
                if (REQUEST_FILE.Exists)
                {
                    REQUEST_FILE.Delete();
                }
                FileStream fileStreamP = REQUEST_FILE.Create();

                // Null or empty data writes a single CRLF, so the file is never zero bytes long.
                byte[] bytearray = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(data) ? "\r\n" : data);
                fileStreamP.Write(bytearray, 0, bytearray.Length);
                fileStreamP.Close();
                fileStreamP.Close();
                sFilename = REQUEST_FILE.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFilename;
        }

        /// <summary>
        /// Same naming scheme as GetRequestFile with a response_ prefix; the file is created empty,
        /// replacing any file of that name, and only its full path is returned, or an empty string
        /// after logging a failure.
        /// </summary>
        public static string GetResponseFile()
        {
            string sFilename = string.Empty;
            try
            {
                string tempFilePath = GetTempDirectory(EnumInfo.eDirectoryType.CACHE);
                string uniqueId = SmartOfficeClientLib.Util.GetUniqueString(8);
                String sResponseFile = "response_" + uniqueId + ".ezd";
                FileInfo RESPONSE_FILE = new FileInfo(Path.Combine(tempFilePath, sResponseFile));
                if (!RESPONSE_FILE.Exists)
                {
                    FileStream fileStream = RESPONSE_FILE.Create();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                else
                {
                    RESPONSE_FILE.Delete();
                    FileStream fileStream = RESPONSE_FILE.Create();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                sFilename = RESPONSE_FILE.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFilename;
        }

        /// <summary>
        /// Every folder sits under temp/&lt;root&gt;/&lt;log&gt;/&lt;temp&gt;; the enum picks the
        /// subfolder, so CACHE gives ...\&lt;temp&gt;\Cache, and a value not listed in the switch
        /// leaves the base folder itself. The folder and any missing parents are created before
        /// returning, so callers may write into it at once; if creation fails the path is still
        /// returned after logging, though the folder may not exist.
        /// </summary>
        public static string GetTempDirectory(EnumInfo.eDirectoryType dirtype)
        {
            string sTempDirPath = string.Empty; ;
            try
            {
                string sFolderName = string.Empty;
                sTempDirPath = Path.Combine(Path.GetTempPath(), Globals.DIR_ROOT_NAME, Globals.DIR_LOG_NAME, Globals.DIR_TEMP_NAME);
                switch (dirtype)
                {
                    case EnumInfo.eDirectoryType.CACHE:
                        sTempDirPath = Path.Combine(sTempDirPath, "Cache");
                        break;
                    case EnumInfo.eDirectoryType.DOWNLOAD:
                        sTempDirPath = Path.Combine(sTempDirPath, "Download");
                        break;
                    case EnumInfo.eDirectoryType.EXPORT:
                        sTempDirPath = Path.Combine(sTempDirPath, "Export");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_ENVELOPE:
                        // The Master* entries keep a forward slash inside the combined string;
                        // Windows path APIs treat it as a separator, giving nested
                        // MasterFiles\<kind> folders.
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Envelope");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_FOOTER:
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Footer");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_HEADER:
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Header");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_LABEL:
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Label");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_LETTER:
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Letter");
                        break;
                    case EnumInfo.eDirectoryType.MASTER_SIGNATURE:
                        sTempDirPath = Path.Combine(sTempDirPath, "MasterFiles/Signature");
                        break;
                    case EnumInfo.eDirectoryType.PREVIEWALL:
                        sTempDirPath = Path.Combine(sTempDirPath, "PreviewAll");
                        break;
                    case EnumInfo.eDirectoryType.PRINTJOBS:
                        sTempDirPath = Path.Combine(sTempDirPath, "PrintJobs");
                        break;
                    case EnumInfo.eDirectoryType.PRINTQUEUE:
                        sTempDirPath = Path.Combine(sTempDirPath, "PrintQueue");
                        break;
                    case EnumInfo.eDirectoryType.UPLOAD:
                        sTempDirPath = Path.Combine(sTempDirPath, "Upload");
                        break;
                    case EnumInfo.eDirectoryType.ATTACHMENT:
                        sTempDirPath = Path.Combine(sTempDirPath, "Attachment");
                        break;
                }
                DirectoryInfo dir = new DirectoryInfo(sTempDirPath);
                if (!dir.Exists)
                {
                    Directory.CreateDirectory(dir.FullName);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sTempDirPath;
        }

        /// <summary>
        /// Splits an address written as "Name" &lt;box&gt;: the text between the first '&lt;' and
        /// the first '&gt;' becomes mailid, and the text between the first two double quotes
        /// becomes displayname. For "Team" &lt;team&gt; the result is mailid team and displayname
        /// Team; input without angle brackets is returned whole as mailid with an empty
        /// displayname.
        /// </summary>
        public static void GetMailAddress(string fulladdress, ref string mailid, ref string displayname)
        {
            try
            {
                // Both outputs are cleared first, so on any exception, such as null input or a '>'
                // before the '<' giving Substring a negative length, the caller gets empty strings
                // rather than its old values.
                mailid = string.Empty;
                displayname = string.Empty;
                int start = fulladdress.IndexOf("<");
                int end = fulladdress.IndexOf(">");
                if (start != -1 && end != -1)
                {
                    mailid = fulladdress.Substring(start + 1, end - start - 1);
                }
                start = fulladdress.IndexOf("\"", 0);
                // With no quote at all start is -1, so the search starts at 0 and finds none
                // either; with a single quote end is -1 and no display name is taken.
                end = fulladdress.IndexOf("\"", start + 1);
                if (start != -1 && end != -1)
                {
                    displayname = fulladdress.Substring(start + 1, end - start - 1);
                }
                if (string.IsNullOrEmpty(mailid))
                {
                    mailid = fulladdress;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Parses with the formats of the current thread culture; a null or empty string, or one
        /// that fails to parse, yields the time captured on entry, and a parse failure is logged.
        /// </summary>
        public static DateTime GetDateTimeForCurrentLocale(string sDateTime)
        {
            DateTime dt = System.DateTime.Now;
            try
            {
                if (!string.IsNullOrEmpty(sDateTime))
                {
                    string currLocale = Util.GetLocaleId();
                    dt = DateTime.Parse(sDateTime, System.Globalization.CultureInfo.CreateSpecificCulture(currLocale), System.Globalization.DateTimeStyles.None);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return dt;
        }

        /// <summary>
        /// Returns the current thread culture's name in lower case, such as "ja-jp" or "zh-tw";
        /// empty if the lookup throws.
        /// </summary>
        public static string GetLocaleId()
        {
            string locale = string.Empty;
            try
            {
                locale = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.LCID).Name.ToLower();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return locale;
        }

        /// <summary>
        /// Builds a base-36 string (digits then A–Z) from the first 8 bytes of a new GUID, masked
        /// with long.MaxValue so the value is never negative. Digits come least significant first
        /// and are stored from the right of an nBit-wide array, so at most nBit digits are kept and
        /// higher ones are dropped. Unfilled slots stay 0 and leading '0's are trimmed, so the
        /// result can be shorter than nBit: a value of 100 with nBit 8 fills 0,0,0,0,0,0,2,28, i.e.
        /// "0000002S", returned as "2S". nBit 0 gives an empty string; a negative nBit throws at
        /// the array allocation and returns empty after logging.
        /// </summary>
        public static string GetUniqueString(int nBit)
        {
            string sFileName = string.Empty;
            try
            {
                char[] c = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
                long value = BitConverter.ToInt64(System.Guid.NewGuid().ToByteArray(), 0) & long.MaxValue;
                long targetBase = c.Length;
                int[] posi = new int[nBit];
                int nLoopCount = posi.Length;
                while (value > 0 && nLoopCount > 0)
                {
                    int noAlphabet = (int)(value % targetBase);
                    posi[--nLoopCount] = noAlphabet;
                    value /= targetBase;
                }
                for (int i = 0; i < posi.Length; i++)
                {
                    sFileName += c[(int)posi.GetValue(i)].ToString();
                }
                sFileName = sFileName.TrimStart('0');
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFileName;
        }

        /// <summary>
        /// Removes each character Path.GetInvalidFileNameChars reports, one at a time, searching
        /// again after every removal, so "a/b:c" becomes "abc". A null name throws inside the try
        /// and stays null after logging.
        /// </summary>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                int index = filename.IndexOfAny(invalidFileNameChars);
                while (index > -1)
                {
                    filename = filename.Remove(index, 1);
                    index = filename.IndexOfAny(invalidFileNameChars);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Decodes the Base64 text and turns the bytes into a string with Encoding.Default;
        /// malformed input is logged and gives an empty string.
        /// </summary>
        public static string Base64ToString(string base64text)
        {
            string plainText = string.Empty;
            try
            {
                plainText = System.Text.Encoding.Default.GetString(System.Convert.FromBase64String(base64text));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return plainText;
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes before Base64; a null text makes GetBytes throw, which
        /// is logged and gives an empty string.
        /// </summary>
        public static string String2Base64(String text)
        {
            String base64 = string.Empty;
            try
            {
                base64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return base64;
        }

        /// <summary>
        /// The comparison ignores case because GetLocaleId lower-cases the name; each call also
        /// writes the locale to the log.
        /// </summary>
        public static bool IsJapaneseLocale()
        {
            bool japaneseLocale = false;
            string locale = GetLocaleId();
            Util.LogMessage("Current System Locale : " + locale);
            if (locale.Equals("ja-JP", StringComparison.OrdinalIgnoreCase))
            {
                japaneseLocale = true;
            }
            return japaneseLocale;
        }

        public static bool IsChineseLocale()
        {
            bool chineseLocale = false;
            string locale = GetLocaleId();
            Util.LogMessage("Current System Locale : " + locale);
            // Only these five region names count, so a name such as "zh-hans" returns false.
            if (locale.Equals("zh-cn", StringComparison.OrdinalIgnoreCase) ||
                locale.Equals("zh-hk", StringComparison.OrdinalIgnoreCase) ||
                locale.Equals("zh-mo", StringComparison.OrdinalIgnoreCase) ||
                locale.Equals("zh-sg", StringComparison.OrdinalIgnoreCase) ||
                locale.Equals("zh-tw", StringComparison.OrdinalIgnoreCase))
            {
                chineseLocale = true;
            }
            return chineseLocale;
        }

        /// <summary>
        /// Runs at most one progress dialog through static fields shared by every caller; the
        /// private constructor keeps the class from being instantiated.
        /// </summary>
        public class ProgressBar
        {
            /// <summary>
            /// True from just before the dialog is built until ShowDialog returns; Start and
            /// SetText use it to choose between updating the open dialog and starting a new one.
            /// </summary>
            private static bool _PBVisible = false;
            private static Form_ProgressBar _progressForm;
            private static Form _parentForm = null;
            private static System.Threading.Tasks.Task _PBTask;

            private ProgressBar() { }

            /// <summary>
            /// Runs on the task's thread: ShowDialog blocks that thread until the form is closed,
            /// then the form is disposed, and finally clears the flag even when showing failed.
            /// </summary>
            static void ShowProgressbar(string text)
            {
                try
                {
                    _PBVisible = true;
                    Size parentsize;
                    Point parentLocation;
                    // With a parent the dialog is placed from that form's size and location,
                    // otherwise from the primary screen's working area.
                    if (_parentForm != null)
                    {
                        parentsize = _parentForm.Size;
                        parentLocation = _parentForm.Location;
                    }
                    else
                    {
                        parentsize = Screen.PrimaryScreen.WorkingArea.Size;
                        parentLocation = Screen.PrimaryScreen.WorkingArea.Location;
                    }
                    _progressForm = new Form_ProgressBar();
                    _progressForm.SetText(text);
                    _progressForm.SetLocation(parentsize, parentLocation);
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

            public static void Start(string text, Form parent)
            {
                try
                {
                    // A parent is recorded only when no dialog is showing, because an open dialog
                    // keeps its place and only receives the new text.
                    _parentForm = _PBVisible ? null : parent;
                    Start(text);
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// While a dialog is up this only changes its text. Otherwise a new task shows the
            /// dialog and the caller sleeps 200 ms so the form usually exists before Start returns;
            /// that is not guaranteed, which is why End waits again.
            /// </summary>
            public static void Start(string text)
            {
                try
                {
                    Action<object> actAdd = (progresstext) => { ShowProgressbar((string)progresstext); };
                    if (_PBVisible)
                    {
                        _progressForm.SetText(text);
                    }
                    else
                    {
                        _PBTask = new System.Threading.Tasks.Task(actAdd, text);
                        _PBTask.Start();
                        System.Threading.Thread.Sleep(200);
                    }
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// The wait loop gives up after 50 rounds of 100 ms, about five seconds. The form is
            /// then closed through CloseForm, 200 ms are allowed for its task to finish, and both
            /// references are cleared so the next Start positions from a fresh parent. If no form
            /// was ever made nothing happens; _PBVisible is reset by the task itself, not here.
            /// </summary>
            public static void End()
            {
                try
                {
                    // Under Mono the task can still be making its form after Start's wait: the form
                    // is waited for until it belongs to the task's thread (Mono records that only once
                    // its window is made), so that the form is closed through it, not shown later.
                    for (int i = 0; i < 50 && _PBTask != null && !_PBTask.IsCompleted && (_progressForm == null || !_progressForm.InvokeRequired); i++)
                        System.Threading.Thread.Sleep(100);
                    if (_progressForm != null)
                    {
                        _progressForm.CloseForm();
                        System.Threading.Thread.Sleep(200);
                        _progressForm = null;
                        _parentForm = null;
                    }
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Updates the open dialog's text, or opens a dialog with that text when none is
            /// showing.
            /// </summary>
            public static void SetText(string text)
            {
                try
                {
                    if (_PBVisible)
                    {
                        _progressForm.SetText(text);
                    }
                    else
                    {
                        Start(text);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Same task-and-static-field pattern as ProgressBar, for a pop-up that receives messages;
        /// Start and SetText do nothing while SIHelper.Instance.StopCorrespondence is set.
        /// </summary>
        public class TrayPopUp
        {
            private static bool _TrayVisible;
            private static Form_TaskbarPopup _taskbarForm;
            private static System.Threading.Tasks.Task _TrayTask;

            private TrayPopUp() { }

            /// <summary>
            /// Blocks its task's thread in ShowDialog until the pop-up is closed, then disposes it;
            /// _TrayVisible is cleared in finally.
            /// </summary>
            static void ShowTrayPopup(string text)
            {
                try
                {
                    _TrayVisible = true;
                    _taskbarForm = new Form_TaskbarPopup();
                    _taskbarForm.AddMessage(text);
                    _taskbarForm.ShowDialog();
                    _taskbarForm.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    _TrayVisible = false;
                }
            }

            public static void Start(string text)
            {
                try
                {
                    Action<object> actAdd = (traytext) => { ShowTrayPopup((string)traytext); };

                    // When correspondence is stopped nothing is shown and the text is dropped.
                    if (!SIHelper.Instance.StopCorrespondence)
                    {
                        // An open pop-up is handed the text through AddMessage instead of a second
                        // pop-up being started.
                        if (_TrayVisible)
                        {
                            _taskbarForm.AddMessage(text);
                        }
                        else
                        {
                            _TrayTask = new System.Threading.Tasks.Task(actAdd, text);
                            _TrayTask.Start();
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Runs whatever StopCorrespondence says. After the same wait of up to about five
            /// seconds for a pop-up still being made, ShowLastMessage is called and the calling
            /// thread sleeps 2 seconds before CloseForm, then another 200 ms before the reference
            /// is cleared.
            /// </summary>
            public static void End()
            {
                try
                {
                    // As in ProgressBar.End: a pop-up still being made is waited for and closed.
                    for (int i = 0; i < 50 && _TrayTask != null && !_TrayTask.IsCompleted && (_taskbarForm == null || !_taskbarForm.InvokeRequired); i++)
                        System.Threading.Thread.Sleep(100);
                    if (_taskbarForm != null)
                    {
                        _taskbarForm.ShowLastMessage();
                        System.Threading.Thread.Sleep(2000);
                        _taskbarForm.CloseForm();
                        System.Threading.Thread.Sleep(200);
                        _taskbarForm = null;
                    }
                }
                catch
                {

                }
            }

            /// <summary>
            /// Passes the text to the open pop-up or starts one, unless correspondence is stopped.
            /// </summary>
            public static void SetText(string text)
            {
                try
                {
                    if (!SIHelper.Instance.StopCorrespondence)
                    {
                        if (_TrayVisible)
                        {
                            _taskbarForm.AddMessage(text);
                        }
                        else
                        {
                            Start(text);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }


        /// <summary>
        /// Removes the per-transaction subfolders of PrintJobs, PreviewAll and PrintQueue with all
        /// their contents, then the whole MasterFiles\Letter folder, which is not per transaction.
        /// All steps share one try, so the first failure skips the remaining deletions. Each
        /// GetTempDirectory call creates its folder if missing, so the Letter folder is created
        /// just before it is deleted and stays absent until it is next requested.
        /// </summary>
        public static void ClearTempFolders(string transactionid)
        {
            try
            {
                string tempFolder = string.Empty;
                // Path.Combine with an empty transactionid returns the PrintJobs folder itself,
                // which is then deleted whole; a null id throws, is logged and nothing is deleted.
                tempFolder = Path.Combine(GetTempDirectory(EnumInfo.eDirectoryType.PRINTJOBS), transactionid);
                if (Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
                tempFolder = Path.Combine(GetTempDirectory(EnumInfo.eDirectoryType.PREVIEWALL), transactionid);
                if (Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
                tempFolder = Path.Combine(GetTempDirectory(EnumInfo.eDirectoryType.PRINTQUEUE), transactionid);
                if (Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
                tempFolder = GetTempDirectory(EnumInfo.eDirectoryType.MASTER_LETTER);
                if (Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Deletes only the files directly inside the folder; subfolders and their contents stay. A
        /// missing folder is ignored, and the first file that cannot be deleted stops the loop and
        /// is logged.
        /// </summary>
        public static void ClearFolder(string folderToClean)
        {
            try
            {
                if (Directory.Exists(folderToClean))
                {
                    foreach (string filename in Directory.EnumerateFiles(folderToClean))
                    {
                        File.Delete(filename);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// With a URL, the last path segment is taken through FileInfo.Name, so "C:\docs\a.pdf"
        /// gives "a.pdf" with no cleaning. Without one, the name is Description, or a unique string
        /// when Description is empty, plus a dot and the extension the registry lookup returns for
        /// MIMEType, with invalid characters then removed: Description "Q3/Report" gives
        /// "Q3Report.&lt;ext&gt;". Any failure returns an empty string after logging.
        /// </summary>
        public static string GetFileName(string URL, string MIMEType, string Description)
        {
            string sFilename = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(URL))
                {
                    sFilename = (new FileInfo(URL)).Name;
                }
                else
                {
                    if (string.IsNullOrEmpty(Description))
                    {
                        Description = Util.GetUniqueString(8);
                    }
                    string sExtn = SmartOfficeClientLib.Registry.GetExtnByMIMEType(MIMEType);
                    sFilename = Description + "." + sExtn;
                    Util.MakeValidFileName(ref sFilename);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFilename;
        }

    }
    /// <summary>
    /// Conversion helpers that report bad input through sentinel values or empty strings instead of
    /// exceptions.
    /// </summary>
    public static class TortazaExtensions
    {
        /// <summary>
        /// Only positive values are true; zero and negatives are false.
        /// </summary>
        public static bool ToBool(this System.Int32 value)
        {
            return value > 0;
        }
        /// <summary>
        /// Pads to at least four digits: 7 gives "0007", -7 gives "-0007", and 12345 stays "12345".
        /// </summary>
        public static string ToSequenceString(this System.Int32 value)
        {
            return string.Format("{0:D4}", value);
        }

        /// <summary>
        /// Null or empty is false. Text that parses as an int is true only when positive, so "1"
        /// and " 2" are true while "0" and "-1" are false; other text is true only when it equals
        /// "true" in any case, so "yes" is false.
        /// </summary>
        public static bool ToBool(this System.String value)
        {
            bool retVal = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return retVal;
                }
                int temp = 0;
                if (int.TryParse(value, out temp))
                {
                    retVal = temp > 0;
                }
                else
                {
                    retVal = value.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        public static Int32 ToInt(this System.Boolean value)
        {
            return value == false ? 0 : 1;
        }
        /// <summary>
        /// Blank text counts as 0. Text that does not parse, including numbers outside the int
        /// range, returns int.MinValue, which callers cannot tell apart from a real "-2147483648".
        /// </summary>
        public static Int32 ToInt(this System.String value)
        {
            int result = int.MinValue;
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0";
                }
                int ret = 0;
                result = int.TryParse(value, out ret) ? ret : int.MinValue;
            }
            catch (Exception)
            {
                result = int.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Same rules as the string ToInt, with long: blank is 0, and unparsable or out-of-range
        /// text gives long.MinValue.
        /// </summary>
        public static long ToLong(this System.String value)
        {
            long result = Int64.MinValue;
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0";
                }
                long ret = 0;
                result = long.TryParse(value, out ret) ? ret : long.MinValue;
            }
            catch (Exception)
            {
                result = long.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Blank is 0.0 and unparsable text is double.MinValue. Parsing uses the current culture,
        /// so "1,5" reads as 1.5 where the comma is the decimal separator but as 15 where it is a
        /// group separator.
        /// </summary>
        public static double ToDouble(this System.String value)
        {
            double result = double.MinValue;
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0.0";
                }
                double ret = 0;
                result = double.TryParse(value, out ret) ? ret : double.MinValue;
            }
            catch (Exception)
            {
                result = Int32.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Shortens text to fit width pixels by dropping one character at a time from the end and
        /// adding "...", measuring each candidate with TextRenderer in the given font. With
        /// 10-pixel letters, 5-pixel dots and width 50, "abcdef" (60) tries "abcde..." (65), then
        /// "abcd..." (55), then "abc..." (45), which is returned. Text that already fits is
        /// returned unchanged. If even one character plus "..." is too wide, the loop stops and
        /// that form is returned; a one-character value is returned as it is.
        /// </summary>
        public static string Truncate(this System.String value, System.Drawing.Font font, Int32 width)
        {
            string result = string.Empty;
            try
            {
                string tmpStr = string.Empty;
                int numChar = 0;
                bool truncate = false;
                tmpStr = value + "...";
                Size sz = TextRenderer.MeasureText(value, font);
                while (sz.Width > width)
                {
                    numChar++;
                    if (numChar < value.Length)
                    {
                        truncate = true;
                        tmpStr = value.Substring(0, value.Length - numChar) + "...";
                        sz = TextRenderer.MeasureText(tmpStr, font);
                    }
                    else
                    {
                        break;
                    }

                }
                result = truncate ? tmpStr : value;
            }
            catch (Exception)
            {
                // A measuring failure falls back to the untouched text.
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Maps a letter format to a file extension including its dot; any format not listed gives
        /// an empty string.
        /// </summary>
        public static string GetExtension(this EnumInfo.eLetterFormat value)
        {
            var result = string.Empty;
            try
            {
                switch (value)
                {
                    case EnumInfo.eLetterFormat.HTML:
                        {
                            result = ".html";
                            break;
                        }
                    case EnumInfo.eLetterFormat.MSWORD:
                        {
                            result = ".docx";
                            break;
                        }
                    case EnumInfo.eLetterFormat.RTF:
                        {
                            result = ".rtf";
                            break;
                        }
                    case EnumInfo.eLetterFormat.TXT:
                        {
                            result = ".txt";
                            break;
                        }
                }

            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Display text for a send method; any value not listed gives an empty string.
        /// </summary>
        public static string GetText(this EnumInfo.eLetterSentMethod value)
        {
            string result = string.Empty;
            try
            {
                switch (value)
                {
                    case EnumInfo.eLetterSentMethod.EMAIL:
                        {
                            result = "E-mail";
                            break;
                        }
                    case EnumInfo.eLetterSentMethod.ENVELOPE:
                        {
                            result = "Print Envelope";
                            break;
                        }
                    case EnumInfo.eLetterSentMethod.FAX:
                        {
                            result = "Fax Letter";
                            break;
                        }
                    case EnumInfo.eLetterSentMethod.LABEL:
                        {
                            result = "Print Label";
                            break;
                        }
                    case EnumInfo.eLetterSentMethod.POSTAL:
                        {
                            result = "Print Letter";
                            break;
                        }

                    case EnumInfo.eLetterSentMethod.PREFERREDCOM:
                        {
                            result = "Preferred Communication";
                            break;
                        }
                    case EnumInfo.eLetterSentMethod.SMS:
                        {
                            result = "SMS";
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception)
            {

            }
            return result;

        }

        /// <summary>
        /// Display text for a letter type; any value not listed gives an empty string.
        /// </summary>
        public static string GetText(this EnumInfo.eLetterType value)
        {
            var result = string.Empty;
            try
            {
                switch (value)
                {
                    case EnumInfo.eLetterType.ENVELOPE:
                        {
                            result = "Envelope";
                            break;
                        }
                    case EnumInfo.eLetterType.FORM_LETTER:
                        {
                            result = "Form Letter";
                            break;
                        }
                    case EnumInfo.eLetterType.HEADER_FOOTER:
                        {
                            result = "Header Footer";
                            break;
                        }
                    case EnumInfo.eLetterType.LABEL:
                        {
                            result = "Label";
                            break;
                        }
                    case EnumInfo.eLetterType.LETTER:
                        {
                            result = "Letter";
                            break;
                        }
                    case EnumInfo.eLetterType.SMSTEMPLATE:
                        {
                            result = "SMS Template";
                            break;
                        }
                    case EnumInfo.eLetterType.TEMPLATE:
                        {
                            result = "Template";
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

            }
            catch (Exception)
            {

            }

            return result;
        }

    }
}
