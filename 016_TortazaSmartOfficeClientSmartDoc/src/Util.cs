/*
 * Gathers helpers shared by the viewer. They cover logging through one static log writer whose
 * file sits in a log folder under the user's temp path, Win32 focus calls, unique-string builders,
 * temp upload and download folders with request and response exchange files, small parsing, XML
 * and registry lookups, window centring, and a progress dialog run on its own thread. Most helpers
 * catch their exceptions, log them through the same writer and return an empty or default value,
 * so callers must treat an empty string as failure. The progress bar keeps its thread, form and
 * text in static fields, so Start and End must be paired and only one dialog exists at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Resources;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Drawing;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;


namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    internal class Util
    {
        /// <summary>
        /// Created during Util's static initialisation, so GetLogFilePath runs, and may create the
        /// log folder, the first time any Util member is touched.
        /// </summary>
        private static SmartOfficeClientLib.LogWriter m_logwriter = SmartOfficeClientLib.LogWriterFactory.GetLogWriter(GetLogFilePath());

        #region "LogWriter"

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

        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        //Return Log Path
        public static string GetLogFilePath()
        {
            // Builds temp\root\log, creating it if absent, then appends the log file name. Errors
            // are swallowed because logging depends on this result. If combining fails the result
            // is empty; if creating the folder fails, the bare folder path is returned without a
            // file name.
            string sLogFile = string.Empty;
            try
            {
                //log file in the temp directory
                sLogFile = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_LOG_NAME);
                if (!(Directory.Exists(sLogFile)))
                    Directory.CreateDirectory(sLogFile);
                sLogFile = Path.Combine(sLogFile, Constants.LOGFILE_NAME);
            }
            catch (Exception)
            {
            }
            return sLogFile;
        }
        #endregion

        #region "Native Methods"
        /// <summary>
        /// Raw Win32 and OLE imports. Their return values are left to callers, and
        /// SmartUtil.SetFocus ignores them.
        /// </summary>
        public class NativeMethods
        {
            #region "user32"
            [DllImport("user32.dll")]
            public static extern IntPtr SetActiveWindow(IntPtr hwnd);

            [DllImport("user32.dll")]
            public static extern bool SetForegroundWindow(IntPtr hwnd);
            #endregion

            #region "Ole32"
            [DllImport("Ole32.dll")]
            public static extern int CreateBindCtx(int reserved, out IBindCtx bindCtx);
            #endregion

        }

        #endregion

        /// <summary>
        /// Wraps a bare window handle as IWin32Window so a native window can be passed where
        /// Windows Forms expects an owner, such as ShowDialog or MessageBox.Show. The handle is
        /// stored as given, never checked or released.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            private IntPtr _hwnd;
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }
            public IntPtr Handle
            {
                get { return _hwnd; }
            }
        }

        #region "SmartUtil"

        public class SmartUtil
        {
            private const string RegPath_MIME_ContentType = "MIME\\Database\\Content Type";

            #region "File Name"

            //To generate valid file name
            public static void MakeValidFileName(ref string filename)
            {
                try
                {
                    // Each invalid character is removed one at a time and the search restarts at
                    // index 0, so "a:b?.txt" becomes "ab.txt". A name made only of invalid
                    // characters becomes empty. A null name throws, is logged, and stays null.
                    char[] invalids = Path.GetInvalidFileNameChars();
                    int index = filename.IndexOfAny(invalids, 0);
                    while (index > -1)
                    {
                        filename = filename.Remove(index, 1);
                        index = filename.IndexOfAny(invalids, 0);
                    }
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
            }

            public static string GetUniqueString(int nBit)
            {
                // Stays empty when nBit is zero. A negative nBit throws at new int[nBit], is
                // logged, and the result is also empty.
                string uniquestring = string.Empty;
                try
                {
                    char[] factor = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
                                               'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M',
                                              'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'};

                    DateTime now = DateTime.Now;
                    // The parts are joined without zero padding, giving at most 17 digits, which
                    // fits a long. Different instants can collide: month 1 day 12 and month 11 day
                    // 2 both give "112".
                    string curtime =
                        string.Format("{0}{1}{2}{3}{4}{5}{6}",
                                       now.Year, now.Month, now.Day,
                                      now.Hour, now.Minute, now.Second, now.Millisecond);

                    long number = Convert.ToInt64(curtime);
                    int[] a = new int[nBit];
                    long r = factor.Length;

                    // Converts the number to base 36 using factor as the digits, filling a from
                    // the right. The loop stops when the number runs out or nBit slots are filled,
                    // so only the lowest nBit digits survive. Example with 1300 and nBit 4: 1300 %
                    // 36 = 4 and 1300 / 36 = 36; 36 % 36 = 0 and 36 / 36 = 1; 1 % 36 = 1; a
                    // becomes [0,1,0,4].
                    for (int i = nBit; number > 0 && i > 0; number = number / r)
                    {
                        int m = (int)(number % r);
                        a[--i] = m;
                    }

                    for (int i = 0; i < a.Length; i++)
                        uniquestring += factor[(int)a.GetValue(i)].ToString();
                    // Leading zeros from unfilled slots are dropped, so the example above returns
                    // "104", and the result can be shorter than nBit.
                    uniquestring = uniquestring.TrimStart(new char[] { '0' });
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return uniquestring;
            }

            public static string GetUniqueDateTimeString()
            {
                string uniquestring = string.Empty;
                try
                {
                    DateTime now = DateTime.Now;
                    //Apr-04-141518
                    uniquestring = string.Format("{0:MMM}-{1:dd}-{2:HH}{3:mm}{4:ss}", now, now, now, now, now);
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return uniquestring;
            }

            #endregion

            #region "File Folder And URL"

            public static string GetTempDirectory()
            {
                string filefolder = string.Empty;
                try
                {
                    // Asks for the upload folder, creating it if needed but never cleaning it, and
                    // returns its parent, the shared temp folder. On failure the result is empty.
                    string downloaddir = GetTempDirectory(true, false);
                    DirectoryInfo dirinfo = new DirectoryInfo(downloaddir);
                    filefolder = dirinfo.Parent.FullName;
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return filefolder;
            }

            public static string GetTempDirectory(bool bUpload, bool bClean)
            {
                // The layout is temp path, root, log, temp, then upload or download, so this tree
                // lives inside the log folder.
                string tempfolder = @System.IO.Path.GetTempPath() + Constants.DIR_ROOT_NAME + @"\" + Constants.DIR_LOG_NAME + @"\" + Constants.DIR_TEMP_NAME;
                try
                {
                    if (bUpload)
                        tempfolder = tempfolder + @"\" + Constants.DIR_UPLOAD_NAME;
                    else
                        tempfolder = tempfolder + @"\" + Constants.DIR_DOWNLOAD_NAME;

                    DirectoryInfo dir = new DirectoryInfo(tempfolder);
                    if (!(dir.Exists))
                        Directory.CreateDirectory(dir.FullName);
                    else
                    {
                        // With bClean, an existing folder is deleted recursively and recreated. If
                        // the delete fails, for example because a file is open elsewhere, the
                        // error is logged and the folder is returned as it is, possibly partly
                        // emptied.
                        if (bClean)
                        {
                            //Delete the directory even if the files are being used by another application
                            try
                            {
                                dir.Delete(true);
                                Directory.CreateDirectory(dir.FullName);
                            }
                            catch (System.Exception ex)
                            {
                                Util.LogException(ex);
                            }
                        }
                    }
                    tempfolder = dir.FullName;

                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                // On failure the path assembled above is returned rather than an empty string, so
                // the result alone does not show whether the folder exists.
                return tempfolder;
            }

            public static string GetRequestFile()
            {
                return GetRequestFile(string.Empty);
            }

            public static string GetRequestFile(string data)
            {
                string filename = string.Empty;
                try
                {
                    string tempdir = GetTempDirectory();

                    string requestfilename = tempdir + @"\request.ezd";
                    FileInfo reqfile = new FileInfo(requestfilename);
                    // Any earlier request.ezd is deleted first so the new content never mixes with
                    // old bytes.
                    if (reqfile.Exists)
                        reqfile.Delete();

                    FileStream requestfile = reqfile.Create();

                    // Null or empty data is written as a single CRLF, so the file is never
                    // zero-length. Encoding.UTF8.GetBytes adds no byte-order mark.
                    data = true == string.IsNullOrEmpty(data) ? "\r\n" : data;
                    byte[] bytestream = System.Text.Encoding.UTF8.GetBytes(data);
                    requestfile.Write(bytestream, 0, bytestream.Length);

                    requestfile.Close();
                    requestfile.Dispose();

                    filename = reqfile.FullName;

                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return filename;
            }

            public static string GetResponseFile(bool recreate)
            {
                string filename = string.Empty;
                try
                {
                    string tempdir = GetTempDirectory();
                    string resfilename = tempdir + @"\response.ezd";
                    FileInfo resfile = new FileInfo(resfilename);
                    FileStream fs;
                    // A missing response file is created empty. An existing one keeps its contents
                    // unless recreate is true, in which case delete-then-create leaves it at zero
                    // bytes.
                    if (!resfile.Exists)
                    {
                        fs = resfile.Create();
                        fs.Close();
                        fs.Dispose();
                    }
                    else
                    {
                        if (recreate)
                        {
                            resfile.Delete();
                            fs = resfile.Create();
                            fs.Close();
                            fs.Dispose();

                        }
                    }

                    filename = resfile.FullName;

                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return filename;
            }

            #endregion

            #region "Misc"

            public static bool IsNumeric(string numericStr)
            {
                // Accepts one to five digits with no sign, spaces or decimal point: "12345"
                // matches, while "123456" and "-1" do not. A null argument throws from
                // Regex.IsMatch, since this method has no try.
                string strRegex = @"^\d{1,5}$";//only allow 5 number
                return System.Text.RegularExpressions.Regex.IsMatch(numericStr, strRegex);
            }

            public static bool ToBool(string value)
            {
                bool flag = false;
                try
                {
                    if (string.IsNullOrEmpty(value)) return false;

                    if (value.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                        return true;

                    if (value.Equals(Boolean.FalseString, StringComparison.OrdinalIgnoreCase))
                        return false;

                    // Any integer above zero is true: "2" gives true, while "0" and "-3" give
                    // false. Text such as "yes" throws FormatException, which is logged, and the
                    // result is false.
                    flag = (Convert.ToInt32(value) <= 0) ? false : true;
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                    flag = false;
                }

                return flag;
            }

            public static string String2Base64(string text)
            {
                string result = string.Empty;
                try
                {
                    // Encodes the UTF-8 bytes of text, and Base64ToString reverses it. A null text
                    // throws, is logged and gives an empty string.
                    result = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return result;
            }

            public static string Base64ToString(string base64text)
            {
                string result = string.Empty;
                try
                {
                    // Text that is not valid Base64 throws, is logged and gives an empty string,
                    // which cannot be told apart from a valid encoding of empty text.
                    result = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64text));
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }

                return result;
            }
            #endregion

            #region "Center Screen"
            public static void CenterScreen(Form form)
            {
                try
                {
                    // Only the width and height of the primary screen are used, which relies on
                    // that screen starting at (0,0). For example, an 800×600 form on a 1920×1080
                    // screen goes to (560,240).
                    Rectangle primtaryscreen = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                    // A form wider than the screen is left where it is. Height is not compared, so
                    // a form taller than the screen gets a negative Y.
                    if (!(form.Width > primtaryscreen.Width))
                    {
                        form.Location = new Point((primtaryscreen.Width - form.Width) / 2, (primtaryscreen.Height - form.Height) / 2);
                    }
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
            }

            public static void CenterParent(Form form)
            {
                try
                {
                    // ParentForm is the form that hosts this one. A top-level form has none and is
                    // centred on the primary screen instead.
                    Form parent = form.ParentForm;
                    if (null == parent)
                        CenterScreen(form);
                    else
                    {
                        int x = parent.Location.X + ((parent.Size.Width - form.Width) / 2);
                        int y = parent.Location.Y + ((parent.Size.Height - form.Height) / 2);
                        Rectangle primtaryscreen = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                        // The centred point is clamped to the primary screen. With the parent at
                        // (100,50) sized 400×300 and an 800×600 form, x = 100 - 200 = -100 and y =
                        // 50 - 150 = -100, and both clamp to 0. When the form is larger than the
                        // screen, the upper clamp makes the coordinate negative again.
                        x = (x < 0) ? 0 : x;
                        x = (x > primtaryscreen.Width - form.Width) ? (primtaryscreen.Width - form.Width) : x;
                        y = (y < 0) ? 0 : y;
                        y = (y > primtaryscreen.Height - form.Height) ? (primtaryscreen.Height - form.Height) : y;
                        form.Location = new Point(x, y);
                    }
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
            }
            #endregion

            #region "NativiMethods"
            public static void SetFocus(IntPtr hwnd)
            {
                try
                {
                    // Both results are ignored. Windows can refuse the foreground change without
                    // raising any exception, so focus is not guaranteed.
                    NativeMethods.SetActiveWindow(hwnd);
                    NativeMethods.SetForegroundWindow(hwnd);
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
            }
            #endregion

            #region "Registry"

            public static string GetPathFromProgid(string sProgId)
            {
                return SmartOfficeClientLib.Registry.GetPathFromProgid(sProgId);
            }

            public static string GetExtnByMIMEType(string MIMEType)
            {
                string extn = string.Empty;
                try
                {
                    string subkey = RegPath_MIME_ContentType + @"\" + MIMEType;
                    string valuename = "Extension";
                    // A registry value that is not a string makes the cast throw, which is logged
                    // and leaves the result empty.
                    extn = (string)SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, subkey, valuename);
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return extn;
            }
            #endregion

            #region "XML"
            public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
            {
                string val = string.Empty;
                try
                {
                    // Searches the whole document, so the first match in document order wins.
                    // InnerText joins the text of all its descendants. The ref parameter is never
                    // reassigned.
                    XmlNodeList xmlNodeList = xmldoc.GetElementsByTagName(tagname);
                    if (xmlNodeList.Count > 0)
                        val = xmlNodeList[0].InnerText;
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return val;
            }

            public static string GetAttributeValue(ref XmlNode Node, string AttrName)
            {
                try
                {
                    // Attributes is null for nodes that are not elements, so such a node throws,
                    // is logged and yields an empty string. A missing attribute also yields an
                    // empty string.
                    XmlNode xmlNode = Node.Attributes.GetNamedItem(AttrName);
                    if (xmlNode != null)
                        return xmlNode.InnerText;
                }
                catch (System.Exception ex)
                {
                    Util.LogException(ex);
                }
                return string.Empty;
            }
            #endregion

            #region "get version"

            public static string GetUtilitiesVersion()
            {
                string ver = string.Empty;
                try
                {
                    string SRC_FILE_PROGID = "SmartOffice.SmartBinder.SmartBinderConnect";
                    // Resolves the file registered for this ProgID and reads its version resource.
                    // The result stays empty when the ProgID is unregistered or the file is gone.
                    string srvPath = GetPathFromProgid(SRC_FILE_PROGID);
                    if (!string.IsNullOrEmpty(srvPath))
                    {
                        if (File.Exists(srvPath))
                        {
                            string version = string.Empty;
                            version = System.Diagnostics.FileVersionInfo.GetVersionInfo(srvPath).FileVersion;
                            // Commas become dots and spaces are removed, so version text written
                            // with commas and spaces turns dot-separated. A null FileVersion makes
                            // Replace throw, and the silent catch returns an empty string.
                            version = version.Replace(",", ".");
                            version = version.Replace(" ", "");
                            ver = version;
                        }
                    }
                }
                catch (Exception)//Don't log these two cases since we can not provide nice solution for "midperator is invalid" exception
                {
                }
                return ver;
            }


            public static bool IsCitrixEnvironment()
            {
                bool res = false;

                // Only a terminal-server session is examined further; any other session returns
                // false without reading the environment.
                bool isTerminalServer = SystemInformation.TerminalServerSession;
                //If we know it's a terminal server, try to see if it's a Citrix Session
                if (isTerminalServer)
                {
                    try
                    {
                        //Determine if this is a Citrix session
                        string sessionName = Environment.GetEnvironmentVariable("SessionName");
                        Util.LogMessage("Session Name: " + sessionName);

                        //If the SessionName variable is set
                        if (!String.IsNullOrEmpty(sessionName))
                        {
                            // Upper-casing makes the prefix test case-insensitive, so names
                            // starting with "ica" also match.
                            sessionName = sessionName.ToUpper();

                            //A Citrix session name starts with ICA
                            if (sessionName.StartsWith("ICA"))
                            {
                                res = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.LogException(ex);
                    }
                }

                return res;
            }

            #endregion
        }
        #endregion

        #region "Progress Bar"

        public class ProgressBar
        {
            /// <summary>
            /// A non-null value means a dialog is running, which makes Start update the text
            /// instead of opening a second one.
            /// </summary>
            private static Thread m_PBThread = null;
            /// <summary>
            /// Typed as object and cast at each use. It stays null until the dialog thread has
            /// constructed the form, which End and SetText rely on.
            /// </summary>
            private static object m_object = null;
            private static System.Windows.Forms.Form m_parentForm = null;
            private static string m_text = string.Empty;

            //Create progress bar
            /*==========================================================*/
            // Function Name: ShowProgressbar
            // Description:
            // Return (Type: Void)
            /*==========================================================*/
            private static void ShowProgressbar()
            {
                try
                {
                    Size size;
                    Point location;
                    // The parent's size and location are passed to SetLocation. Without a parent,
                    // the primary screen's working area is used instead.
                    if (m_parentForm != null)
                    {
                        size = m_parentForm.Size;
                        location = m_parentForm.Location;
                    }
                    else
                    {
                        size = Screen.PrimaryScreen.WorkingArea.Size;
                        location = Screen.PrimaryScreen.WorkingArea.Location;
                    }
                    // Created and shown on this worker thread, where ShowDialog blocks until the
                    // form is closed and the thread then ends. Exceptions are swallowed, so a
                    // failing dialog just ends the thread.
                    m_object = new FormProgressBar();
                    ((FormProgressBar)m_object).SetText(m_text);
                    ((FormProgressBar)m_object).SetLocation(size, location);

                    ((FormProgressBar)m_object).ShowDialog();
                }
                catch (System.Exception)
                {
                    //It is easy to get an exception here sometimes. Format exception or Access violation or something else, wait for finding the reason
                }
            }

            //Show the progress bar on its own thread
            /*==========================================================*/
            // Function Name: Start
            // Description:
            // Parameters:
            // text          -         [IN] Text to show
            // Return (Type: Void)
            /*==========================================================*/
            public static void Start(string text, Form parent)
            {
                // The parent is only taken when no dialog is running. While one is running, this
                // overload does nothing at all, not even update the text, unlike Start(text).
                if (m_PBThread == null)
                {
                    m_parentForm = parent;
                    Start(text);

                }
            }


            public static void Start(string text)
            {
                if (m_PBThread == null)
                {
                    // Falls back to the currently active form. That may be null, in which case
                    // ShowProgressbar uses the primary screen.
                    if (m_parentForm == null)
                        m_parentForm = Form.ActiveForm;

                    m_text = text;
                    // Started without waiting for it to finish. Setting m_PBThread is what makes
                    // later Start calls update the text instead of opening a second dialog.
                    m_PBThread = new System.Threading.Thread(new ThreadStart(ShowProgressbar));
                    m_PBThread.Start();
                    // Gives the thread time to create the form. Until then m_object is null, so
                    // SetText called too early does nothing (End waits for the form).
                    System.Threading.Thread.Sleep(200);
                }
                else
                    SetText(text);
            }

            //Delete the progress bar
            /*==========================================================*/
            // Function Name: End
            // Description: 
            // Return (Type: Void)
            /*==========================================================*/
            public static void End()
            {
                try
                {
                    // Under Mono the thread can still be making its form after Start's wait: the form
                    // is waited for until it belongs to its thread (Mono records that only once its
                    // window is made), so that the dialog is closed through its thread, not shown later.
                    for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                        System.Threading.Thread.Sleep(100);
                    // The wait above lasts at most 50 × 100 ms, which is 5 seconds. If no form was
                    // ever created, only the thread field is reset below, so m_text and
                    // m_parentForm keep their old values.
                    if (m_object != null)
                    {
                        ((FormProgressBar)m_object).CloseForm();
                        ((FormProgressBar)m_object).Dispose();

                        // Gives the dialog thread time after CloseForm and Dispose before the
                        // shared fields are cleared for the next Start.
                        System.Threading.Thread.Sleep(200);
                        m_text = string.Empty;
                        m_object = null;
                        m_parentForm = null;
                    }

                    if (m_PBThread != null)
                    {
                        // Clearing the field, without joining the thread, is what lets the next
                        // Start open a new dialog.
                        m_PBThread = null;
                    }

                }
                catch
                {
                }
            }



            /*==========================================================*/
            // Function Name: SetText
            // Description: Update the text of the progress bar
            // Parameters: 
            // text          - [IN] Text to show
            // Return (Type: Void)
            /*==========================================================*/

            public static void SetText(string text)
            {
                // Text is dropped before the form exists or after End. Start passes its initial
                // text through m_text instead.
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).SetText(text);
                }
            }
        }

        #endregion

    }
}
