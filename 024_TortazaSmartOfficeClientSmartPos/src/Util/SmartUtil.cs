/*
 * Gathers static helpers used across the client: logging through one shared writer, creation of
 * temp, cache and profile folders, string and id parsing, window placement and focus through
 * native calls, registry lookups, and modal dialogs that run policy and pending-case searches
 * through the SIManager singleton. Record ids are dot-separated strings of class, office and
 * number; GetCurrentContextModule builds them from comma-separated context codes, and several
 * other methods read their pieces back. Most methods catch their own exceptions, log them and
 * return a neutral value such as an empty string, null, false, -1, INT_NULL or MODULE_NULL, so
 * callers test results instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Image = System.Drawing.Image;

namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    internal class SmartUtil
    {

        #region LOG MESSAGE

        /// <summary>
        /// Created once, when the class is first touched, from the path GetLogFilePath builds;
        /// every Log* method below writes through this single writer, so the log location is fixed
        /// for the life of the process. GetLogFilePath must not log through this field, because it
        /// runs while the field is still being initialized.
        /// </summary>
        private static LogWriter m_logwriter = LogWriterFactory.GetLogWriter(SmartUtil.GetLogFilePath()); // logwriter for Smartpost
        private const string RegPath_MIME_ContentType = "MIME\\Database\\Content Type";

        /// <summary>
        /// Sentinel that ToInt returns for null, empty, non-numeric or out-of-range input; callers
        /// compare against it rather than against zero, because zero is a valid parsed result.
        /// </summary>
        public static readonly int INT_NULL = -999999;

        /// <summary>
        /// Each Log* overload passes its argument straight to the shared writer, so formatting and
        /// file handling live in the writer and not in this class.
        /// </summary>
        public static void LogMessage(String message)
        {
            m_logwriter.LogMessage(message);
        }

        /// <summary>
        /// The reformatxml flag is handed to the writer unchanged; the text is not inspected here.
        /// </summary>
        public static void LogMessage(String logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }

        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }

        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }

        public static void LogFlush()
        {
            m_logwriter.Flush();
        }

        /// <summary>
        /// Builds the log file path as temp folder, root dir, log dir and log file name, creating
        /// the directory on the way. Exceptions are swallowed without logging because the writer
        /// does not exist yet when this runs. On failure the result depends on where it stopped: an
        /// empty string if the first Combine throws, or the bare directory path without the file
        /// name if directory creation throws.
        /// </summary>
        public static string GetLogFilePath()
        {
            string logfilepath = string.Empty;
            try
            {
                logfilepath = Path.Combine(Path.GetTempPath(), Globals.DIR_ROOT_NAME, Globals.DIR_LOG_PATH);
                if (!Directory.Exists(logfilepath))
                    Directory.CreateDirectory(logfilepath);
                logfilepath = Path.Combine(logfilepath, Globals.LOGFILE_NAME);
            }
            catch (Exception) { }
            return logfilepath;
        }

        #endregion LOG MESSAGE

        /// <summary>
        /// This method will remove all invalid chars in filename.
        /// </summary>
        /// <param name="filename"></param>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                // Strips every character the platform forbids in file names, one at a time,
                // rescanning from the start after each removal; for example "a:b?.txt" becomes
                // "ab.txt". Characters are deleted rather than replaced, so two different inputs
                // can end up with the same name. A null filename throws inside the try, is logged,
                // and the reference stays null.
                char[] badChars = Path.GetInvalidFileNameChars();
                int pos = filename.IndexOfAny(badChars);
                while (pos > -1)
                {
                    filename = filename.Remove(pos, 1);
                    pos = filename.IndexOfAny(badChars);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Returns the temp folder under the root directory, creating it when missing; the plain
        /// concatenation relies on Path.GetTempPath ending with a separator. If creation fails, the
        /// exception is logged and the concatenated string is still returned, so the caller may
        /// receive a path that does not exist.
        /// </summary>
        public static string GetTempFolder()
        {
            string strDataPath = Path.GetTempPath() + Globals.DIR_ROOT_NAME + "\\" + Globals.DIR_TEMP_NAME;

            try
            {
                DirectoryInfo info = new DirectoryInfo(strDataPath);

                if (!info.Exists) Directory.CreateDirectory(info.FullName);

                // FullName is the normalized absolute form of the path, and that is what the
                // caller receives on success.
                strDataPath = info.FullName;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strDataPath;
        }

        /// <summary>
        /// Converts text to an int without ever throwing: null and empty input skip parsing
        /// entirely and keep the INT_NULL sentinel.
        /// </summary>
        public static int ToInt(string value)
        {
            int iresult = INT_NULL;
            try
            {

                if (!string.IsNullOrEmpty(value))
                {
                    // Convert.ToInt32 accepts an optional sign and surrounding whitespace under
                    // the current culture; format and overflow errors land in this inner catch, so
                    // "12a" and "3000000000" both yield INT_NULL while " -5 " yields -5.
                    try { iresult = Convert.ToInt32(value); }
                    catch (Exception) { iresult = INT_NULL; }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                iresult = INT_NULL;
            }
            return iresult;
        }

        /// <summary>
        /// Splits on the whole delimiter string and keeps empty pieces, so positions match the raw
        /// text: "a,,b" with "," gives "a", "", "b", and index 1 yields an empty string. An index
        /// past the last piece returns an empty string directly; a negative index or a null
        /// original string throws inside the try, is logged, and also returns an empty string.
        /// </summary>
        public static String GetSubStrByIndex(string oriString, string delimeter, int index)
        {
            string resString = string.Empty;
            try
            {
                string[] tdStrings = oriString.Split(new string[] { delimeter }, StringSplitOptions.None);
                if (tdStrings.Length > index)
                    resString = tdStrings[index];
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return resString;
        }

        /// <summary>
        /// Returns the text after the last occurrence of the delimiter: "a.b.c" with "." gives "c".
        /// When the delimiter is absent, LastIndexOf gives -1 and Substring(0) returns the whole
        /// text. The start index moves only one character past the match, so this assumes a
        /// one-character delimiter. There is no try block here, so a null Text throws to the
        /// caller.
        /// </summary>
        public static String GetLastText(string Text, string delimeter)
        {
            if (Text.Length == 0)
            {
                return "";
            }
            int lastindex = Text.LastIndexOf(delimeter);
            string returnstr = Text.Substring(lastindex + 1);
            return returnstr;
        }

        /// <summary>
        /// Centers the form on the primary screen in screen coordinates starting at (0,0): an
        /// 800x600 form on a 1920x1080 screen lands at (560,240). The form is moved only when its
        /// width fits; a wider form keeps its current location. Height is not checked, so a form
        /// taller than the screen gets a negative Y.
        /// </summary>
        public static void CenterScreen(System.Windows.Forms.Form form)
        {
            try
            {
                // Passing the primary screen's own bounds to GetBounds returns that same screen's
                // bounds, so other monitors are not considered.
                Rectangle rc = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                if (form.Width <= rc.Width)
                {
                    form.Location = new System.Drawing.Point((rc.Width - form.Width) / 2, (rc.Height - form.Height) / 2);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Centers the form over its MDI parent, or over its owner when there is no MDI parent, and
        /// falls back to CenterScreen when it has neither; the centered point is then clamped into
        /// the primary screen.
        /// </summary>
        public static void CenterParent(System.Windows.Forms.Form form)
        {
            try
            {
                Form parentForm = form.ParentForm;
                if (parentForm == null) parentForm = form.Owner;
                if (parentForm == null)
                    CenterScreen(form);
                else
                {
                    // Example: a 400x300 parent at (100,100) and a 600x400 form give x = 100 +
                    // (400 - 600) / 2 = 0 and y = 100 + (300 - 400) / 2 = 50.
                    int x = parentForm.Location.X + (parentForm.Size.Width - form.Width) / 2;
                    int y = parentForm.Location.Y + (parentForm.Size.Height - form.Height) / 2;
                    Rectangle rc = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                    // The zero floor is applied before the right and bottom limits, so for a form
                    // larger than the screen the limit wins and x or y ends up negative, lining
                    // the form's right or bottom edge up with the screen edge.
                    x = x < 0 ? 0 : x;
                    x = x > (rc.Width - form.Width) ? (rc.Width - form.Width) : x;
                    y = y < 0 ? 0 : y;
                    y = y > (rc.Height - form.Height) ? (rc.Height - form.Height) : y;
                    form.Location = new System.Drawing.Point(x, y);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Looks up a readable file-type description in two HKEY_CLASSES_ROOT reads: the extension
        /// key, such as ".txt", yields a class identifier, and that identifier's key yields the
        /// description. Returns an empty string when the name has no extension or either lookup
        /// finds nothing.
        /// </summary>
        public static string GetFileType(string filename)
        {
            string filetype = string.Empty;
            try
            {
                if (Path.HasExtension(filename))
                {
                    string fileext = Path.GetExtension(filename);
                    // The result is cast to string, so a non-string registry value makes the cast
                    // throw; that is logged and the empty result is kept.
                    string fileid = (string)Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, fileext, string.Empty);
                    if (!string.IsNullOrEmpty(fileid))
                        filetype = (string)Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, fileid, string.Empty);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return filetype;
        }

        /// <summary>
        /// Brings the window to the front even when another thread owns the foreground window. When
        /// the foreground window belongs to a different thread, the two threads' input queues are
        /// attached, the window is raised, and then they are detached again; without the detach the
        /// threads would keep sharing input state. The final ShowWindowAsync call posts its show
        /// command without blocking on the window's thread.
        /// </summary>
        public static void SetFocus(IntPtr hwnd)
        {
            try
            {
                // first check if form is foregound window
                if (hwnd == NativeMethods.GetForegroundWindow()) return;

                // get pr_id for foreground windo and form
                IntPtr forground = NativeMethods.GetWindowThreadProcessId(NativeMethods.GetForegroundWindow(), IntPtr.Zero);
                // Passing IntPtr.Zero skips retrieving the process id, so the two values compared
                // below are the ids of the threads that created each window.
                IntPtr formproc = NativeMethods.GetWindowThreadProcessId(hwnd, IntPtr.Zero);

                if (forground != formproc)
                {
                    NativeMethods.AttachThreadInput(forground, formproc, (int)1);
                    NativeMethods.SetForegroundWindow(hwnd);
                    NativeMethods.AttachThreadInput(forground, formproc, (int)0);
                }
                else NativeMethods.SetForegroundWindow(hwnd);

                NativeMethods.ShowWindowAsync(hwnd, (int)1);
            }
            catch (Exception ex) { LogException(ex); }
        }

        /// <summary>
        /// Delegates to the registry helper; GetUtilitiesVersion treats the result as a file path
        /// and checks that the file exists before reading its version.
        /// </summary>
        public static string GetPathFromProgid(string sProgId)
        {
            return Registry.GetPathFromProgid(sProgId);
        }

        /// <summary>
        /// return the current context module Id.
        /// </summary>
        public static eModules GetCurrentContextModule(ref string contextid)
        {
            eModules eCurrentContext = eModules.MODULE_NULL;
            try
            {
                // Expects a comma-separated context code of table id, record id and an optional
                // office id, such as "<table id>,500" or "<table id>,500,3". Empty pieces are
                // dropped, so ",,500" collapses to one piece and the method returns MODULE_NULL
                // with contextid untouched.
                string[] idparts = contextid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (idparts.Length < 2)
                    return eCurrentContext;

                string prefix = idparts[0];
                string id = idparts[1];
                // The office defaults to the link office held by the shared SIManager instance and
                // then to the user's own office; a third piece in the context code overrides both.
                string office = SIManager.Instance.SOLinkOfficeId;
                if (string.IsNullOrEmpty(office))
                    office = SIManager.Instance.SOOfficeId;

                string objectclass = string.Empty;
                if (idparts.Length > 2)
                {
                    string defOffice = idparts[2];
                    //Globalized-EIM (03-11-2020)
                    if (!string.IsNullOrEmpty(defOffice))
                    {
                        // A non-empty office in the context code is written back into
                        // SIManager.Instance.SOLinkOfficeId before the table id is even parsed, so
                        // it becomes the default link office for later calls even when the table
                        // id below turns out to be invalid or unknown.
                        SIManager.Instance.SOLinkOfficeId = defOffice;
                        office = defOffice;
                    }
                }

                // Convert.ToInt32 throws on a non-numeric table id; the catch then returns
                // MODULE_NULL and contextid keeps its original comma form. A numeric id with no
                // matching case also returns MODULE_NULL and leaves contextid unchanged. On a
                // match, contextid is rewritten in place as Class.office.id: with ACTIVITY_TABLE
                // as the first piece, record 500 and office "3", the string becomes
                // "Activity.3.500".
                switch (Convert.ToInt32(prefix))
                {
                    // This case alone leaves out the office, giving a two-part form such as
                    // "Lead.500", which ValidateId rejects because it requires exactly three
                    // parts.
                    case (int)eSOTableIds.LEADSS_TABLE: //304
                        eCurrentContext = eModules.MODULE_LEADS;
                        objectclass = "Lead";
                        contextid = string.Format("{0}.{1}", objectclass, id);
                        break;
                    case (int)eSOTableIds.ACTIVITY_TABLE: //11
                        eCurrentContext = eModules.MODULE_ACTIVITY;
                        objectclass = "Activity";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    // Several table ids share one class name: POLICYOWNER_TABLE,
                    // POLICYOWNERPCM_TABLE and HOLDING_TABLE all produce "Policy", the four
                    // product tables produce "Product", and both task tables produce
                    // "TaskTemplate". The returned module keeps them apart, but the rewritten
                    // string does not, so GetModuleFromName and GetTableIdFromName map "Policy"
                    // back to just one module and one table.
                    case (int)eSOTableIds.POLICYOWNER_TABLE: //27
                        eCurrentContext = eModules.MODULE_POLICY;
                        objectclass = "Policy";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.POLICYOWNERPCM_TABLE: //70
                        eCurrentContext = eModules.MODULE_PCM;
                        objectclass = "Policy";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.CASE_TABLE: //30210
                        eCurrentContext = eModules.MODULE_CHANGEMGMT;
                        objectclass = "ChangeMgmt";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.CONTACT_TABLE: //1
                        eCurrentContext = eModules.MODULE_CONTACT;
                        objectclass = "Contact";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.MARKETACCOUNT_TABLE: //40
                        eCurrentContext = eModules.MODULE_ACCTMASTER;
                        objectclass = "AcctMaster";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.POSITION_TABLE: //41
                        eCurrentContext = eModules.MODULE_INVESTMENT;
                        objectclass = "Position";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.OPPORTUNITY_TABLE: //303
                        eCurrentContext = eModules.MODULE_OPPORTUNITY;
                        objectclass = "Opportunity";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.CONTRACT_TABLE: //2041
                        eCurrentContext = eModules.MODULE_CONTRACT;
                        objectclass = "Contract";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.SERVICEREQUEST_TABLE: //2425
                        eCurrentContext = eModules.MODULE_SERVICEREQUEST;
                        objectclass = "Service";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.EVNTTEMPLATE_TABLE: //940
                        eCurrentContext = eModules.MODULE_EVNTTEMPLATE;
                        objectclass = "EventTemplate";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.EVNTOCCURRENCE_TABLE: //942
                        eCurrentContext = eModules.MODULE_EVNTOCCURRENCE;
                        objectclass = "EventOccurrence";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.TASKTEMPLATE_TABLE: //948
                        eCurrentContext = eModules.MODULE_TASKTEMPLATE;
                        objectclass = "TaskTemplate";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.TASKLIBRARY_TABLE: //2768
                        eCurrentContext = eModules.MODULE_TASKLIBRARY;
                        objectclass = "TaskTemplate";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.CAMPAIGN_TABLE: //302
                        eCurrentContext = eModules.MODULE_CAMPAIGN;
                        objectclass = "Campaign";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.GROUPBENEFITS_TABLE: //205
                        eCurrentContext = eModules.MODULE_GROUPPOLICY;
                        objectclass = "GroupPolicy";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.EOSTATUS_TABLE: //157
                        eCurrentContext = eModules.MODULE_EOSTATUS;
                        objectclass = "EOStatus";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.PRODUCTALIAS_TABLE: //103
                        eCurrentContext = eModules.MODULE_PRODUCT_ALIAS;
                        objectclass = "Product";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMPOSTCHECK_TABLE: //2449
                        eCurrentContext = eModules.MODULE_COMMPOSTCHECK;
                        objectclass = "CommPostCheck";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMCARRIERSPAY_TABLE: //935
                        eCurrentContext = eModules.MODULE_COMMCARRIERPAY;
                        objectclass = "CommCarrierPay";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMPAYABRECV_TABLE: //937
                        eCurrentContext = eModules.MODULE_COMMPAYABLE;
                        objectclass = "CommPayable";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMRECONCILE_TABLE: //936
                        eCurrentContext = eModules.MODULE_COMMRECONCILE;
                        objectclass = "CommReconcile";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMBATCH_TABLE: //2250
                        eCurrentContext = eModules.MODULE_COMMBATCH;
                        objectclass = "CommBatch";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMLOADHEADER_TABLE: //2149
                        eCurrentContext = eModules.MODULE_COMMLOADHEADER;
                        objectclass = "CommLoadHeader";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    //REQ data
                    case (int)eSOTableIds.REQ_TABLE: //132
                        eCurrentContext = eModules.MODULE_RTREQ;
                        objectclass = "RtReq";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.RECRUITREQ_TABLE: //146
                        eCurrentContext = eModules.MODULE_RECRUITREQ;
                        objectclass = "RecruitReq";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.AGENTLICENSE_TABLE: //154
                        eCurrentContext = eModules.MODULE_AGENTLICENSE;
                        objectclass = "AgentLicense";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.CONTACTAPPOINTMENTS_TABLE: //159
                        eCurrentContext = eModules.MODULE_APPOINTMENTS;
                        objectclass = "Appointments";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMRATE_TABLE: //927
                        eCurrentContext = eModules.MODULE_COMMRATE;
                        objectclass = "CommRate";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.COMMADVCHECK_TABLE: //2251
                        eCurrentContext = eModules.MODULE_COMMADVCHECK;
                        objectclass = "CommAdvCheck";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    //Site Info Start
                    case (int)eSOTableIds.SITEINFO_TABLE: //941
                        eCurrentContext = eModules.MODULE_SITEINFO;
                        objectclass = "SiteInfo";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    //Site Info End
                    case (int)eSOTableIds.HOLDING_TABLE: //23
                        eCurrentContext = eModules.MODULE_HOLDING;
                        objectclass = "Policy";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    //Vendor Start
                    case (int)eSOTableIds.CONTACTVENDOR_TABLE: //133
                        eCurrentContext = eModules.MODULE_VENDOR;
                        objectclass = "ContactVendor";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    //Vendor End
                    // Product Start
                    case (int)eSOTableIds.PRODUCT_TABLE: //24
                        eCurrentContext = eModules.MODULE_PRODUCT;
                        objectclass = "Product";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    // Product End

                    // Incident Report Start
                    case (int)eSOTableIds.INCIDENTREPORT_TABLE://30224
                        eCurrentContext = eModules.MODULE_INCIDENTRPT;
                        objectclass = "IncidentRpt";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    // Incident Report End

                    //Group Product Alias Table
                    case (int)eSOTableIds.GROUPPRODUCTALIAS_TABLE://639
                        eCurrentContext = eModules.MODULE_GROUPPRODUCT_ALIAS_TABLE;
                        objectclass = "Product";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                    case (int)eSOTableIds.PRODUCTALIASE_TABLE://2553
                        eCurrentContext = eModules.MODULE_PRODUCT_TABLE_ALIAS;
                        objectclass = "Product";
                        contextid = string.Format("{0}.{1}.{2}", objectclass, office, id); //EIMGlobalization
                        break;
                }
            }
            catch (Exception ex)
            {
                eCurrentContext = eModules.MODULE_NULL;
                LogException(ex);
            }
            return eCurrentContext;
        }

        /// <summary>
        /// Formats with the current thread culture: "g" gives a short date plus short time and "d"
        /// a short date only, so the output varies with the user's locale; GetSOFormatedDate
        /// produces the fixed form instead.
        /// </summary>
        public static string DateTimeString(DateTime dt, bool ShowTime)
        {
            string dtString = string.Empty;
            try
            {
                System.IFormatProvider culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                if (ShowTime) dtString = dt.ToString("g", culture);
                else dtString = dt.ToString("d", culture);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return dtString;
        }

        /// <summary>
        /// Maps a dotted id back to a module using only its first piece, so "Contact.3.500" gives
        /// MODULE_CONTACT. Only seven class names are recognized; any other, including names
        /// GetCurrentContextModule produces such as "AcctMaster", returns MODULE_NULL. "Policy"
        /// always maps to MODULE_PCM, whichever table the id was built from. A null id throws
        /// inside the try and returns MODULE_NULL.
        /// </summary>
        public static eModules GetModuleFromName(string id)
        {
            eModules module = eModules.MODULE_NULL;
            try
            {
                string[] values = id.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length == 0)
                    return module;

                switch (values[0])
                {
                    case "Activity":
                        module = eModules.MODULE_ACTIVITY;
                        break;
                    case "ChangeMgmt":
                        module = eModules.MODULE_CHANGEMGMT;
                        break;
                    case "Policy":
                        module = eModules.MODULE_PCM;
                        break;
                    case "Lead":
                        module = eModules.MODULE_LEADS;
                        break;
                    case "Contact":
                        module = eModules.MODULE_CONTACT;
                        break;
                    case "Service":
                        module = eModules.MODULE_SERVICEREQUEST;
                        break;
                    case "Opportunity":
                        module = eModules.MODULE_OPPORTUNITY;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return module;
        }

        /// <summary>
        /// Maps a dotted id to a table id using only its first piece, returning -1 when the name is
        /// unrecognized or the id is null. Both "Policy" and "Position" resolve to HOLDING_TABLE,
        /// and the two-part "Lead.500" resolves to LEADSS_TABLE just as the three-part forms do,
        /// because the other pieces are never read.
        /// </summary>
        public static int GetTableIdFromName(string name)
        {
            int tableId = -1;
            try
            {
                string[] values = name.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length == 0)
                    return tableId;

                switch (values[0])
                {
                    case "Activity":
                        tableId = (int)eSOTableIds.ACTIVITY_TABLE;
                        break;
                    case "ChangeMgmt":
                        tableId = (int)eSOTableIds.CASE_TABLE;
                        break;
                    case "Policy":
                        tableId = (int)eSOTableIds.HOLDING_TABLE;
                        break;
                    case "Lead":
                        tableId = (int)eSOTableIds.LEADSS_TABLE;
                        break;
                    case "Contact":
                        tableId = (int)eSOTableIds.CONTACT_TABLE;
                        break;
                    case "Service":
                        tableId = (int)eSOTableIds.SERVICEREQUEST_TABLE;
                        break;
                    case "Opportunity":
                        tableId = (int)eSOTableIds.OPPORTUNITY_TABLE;
                        break;
                    case "AcctMaster":
                        tableId = (int)eSOTableIds.MARKETACCOUNT_TABLE;
                        break;
                    case "Position":
                        tableId = (int)eSOTableIds.HOLDING_TABLE;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return tableId;
        }

        /// <summary>
        /// Accepts only ids with exactly three non-empty dot-separated pieces: "Contact.3.500"
        /// passes, while "Lead.500" and "A.B.C.D" fail. Empty pieces are discarded before counting,
        /// so "Contact..3.500" still passes. The contents of the pieces are not checked, so "x.y.z"
        /// is valid too.
        /// </summary>
        public static bool ValidateId(string id)
        {
            if (string.IsNullOrEmpty(id)) return false;
            string[] tokens = id.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 3) return true;
            else return false;
        }

        /// <summary>
        /// Escapes XML markup by assigning the text as an element's InnerText and reading back
        /// InnerXml: "a&lt;b &amp; c" becomes "a&amp;lt;b &amp;amp; c". The element is never
        /// attached to the document, so its tag name only has to be one CreateElement accepts. On
        /// failure an empty string is returned, which looks the same as escaping empty input.
        /// </summary>
        public static string ReplaceSpeclCharsByEntityReference(string text)
        {
            string resTxt = string.Empty;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlElement node = xmldoc.CreateElement(XMLTags.Text);
                node.InnerText = text;
                resTxt = node.InnerXml;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return resTxt;
        }

        /// <summary>
        /// Compares client and server values after trimming, ignoring case under the current
        /// culture, and treats null and empty alike: " ABC " equals "abc", and null equals "   "
        /// because both end up as empty strings.
        /// </summary>
        public static bool IsEqual(string clientval, string serverval)
        {
            if (string.IsNullOrEmpty(clientval)) clientval = string.Empty;
            if (string.IsNullOrEmpty(serverval)) serverval = string.Empty;

            return string.Equals(clientval.Trim(), serverval.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Linear search with ordinal, case-sensitive equality that stops at the first hit, so
        /// "abc" does not match "ABC". A null array returns false, and a null Id matches a null
        /// element. The array is passed by ref but never reassigned here.
        /// </summary>
        public static bool IsPresentInArray(ref string[] arrIds, string Id)
        {
            bool result = false;
            try
            {
                if (arrIds == null) return result;
                foreach (string tid in arrIds)
                {
                    if (string.Equals(tid, Id))
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Writes the request XML as UTF-8 to a new file in the cache directory and returns the
        /// file's full path, or an empty string if anything fails. The loop draws new numbers from
        /// GetUniqueNo until the name is unused, so existing request files are not overwritten.
        /// Encoding.GetBytes adds no byte-order mark, so the file starts directly with the XML
        /// text.
        /// </summary>
        public static string GetRequestFile(string RequestXml)
        {
            string strResult = string.Empty;
            try
            {
                string strFolder = GetCacheDirectory();
                string strFileName = "request_" + SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
                string strFileFullName = strFolder + "\\" + strFileName;
                while (File.Exists(strFileFullName))
                {
                    strFileName = "request_" + SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
                    strFileFullName = strFolder + "\\" + strFileName;
                }

                FileInfo info = new FileInfo(strFileFullName);
                // The name was just found to be free, so this delete only acts if a file with that
                // name appeared between the loop and this point.
                if (info.Exists) info.Delete();
                FileStream FileStr = info.Create();
                if (FileStr.CanWrite)
                {
                    byte[] data = Encoding.UTF8.GetBytes(RequestXml);
                    FileStr.Write(data, 0, data.Length);
                    // Closing the stream releases the file handle before the path is returned, so
                    // the caller or another process can open the file.
                    FileStr.Close();
                    FileStr.Dispose();
                }
                strResult = info.FullName;
            }
            catch (Exception ex) { LogException(ex); }
            return strResult;
        }

        /// <summary>
        /// Creates an empty file in the cache directory and returns its full path for a later step
        /// to fill, using the same unique-number loop as GetRequestFile; an empty string means
        /// creation failed.
        /// </summary>
        public static string GetResponseFile()
        {
            string strResult = string.Empty;
            try
            {
                string strFolder = GetCacheDirectory();
                string strFileName = "response_" + SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
                string strFileFullName = strFolder + "\\" + strFileName;
                while (File.Exists(strFileFullName))
                {
                    strFileName = "request_" + SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
                    strFileFullName = strFolder + "\\" + strFileName;
                }
                FileInfo info = new FileInfo(strFileFullName);
                // Both branches end with an empty, closed file; the else branch replaces any file
                // that appeared after the name check with a fresh empty one.
                if (!info.Exists)
                {
                    FileStream FileStr = info.Create();
                    FileStr.Close();
                    FileStr.Dispose();
                }
                else
                {
                    info.Delete();
                    FileStream FileStr = info.Create();
                    FileStr.Close();
                    FileStr.Dispose();
                }
                strResult = info.FullName;
            }
            catch (Exception ex) { LogException(ex); }
            return strResult;
        }
        /// <summary>
        /// Returns the cache subfolder of the location GetTempFolder uses, built by its own
        /// concatenation, and creates it when missing. Unlike GetTempFolder it returns the
        /// concatenated string rather than DirectoryInfo.FullName, and it still returns that string
        /// when creation fails. GetRequestFile and GetResponseFile place their files here.
        /// </summary>
        public static string GetCacheDirectory()
        {
            string strDataPath = string.Empty;
            try
            {
                strDataPath = Path.GetTempPath() + Globals.DIR_ROOT_NAME + "\\" + Globals.DIR_TEMP_NAME + "\\" + Globals.DIR_CACHE_NAME;
                DirectoryInfo info = new DirectoryInfo(strDataPath);
                if (!info.Exists) Directory.CreateDirectory(info.FullName);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strDataPath;
        }

        /// <summary>
        /// Decodes the OptedOption attribute as a bit mask by subtracting powers of two from the
        /// largest down: 16 sets bBcc, 8 bCc, 4 bTo and 2 bFrom. For example 22 = 16 + 4 + 2 sets
        /// bBcc, bTo and bFrom and leaves bCc as the caller passed it, since flags are only set to
        /// true, never cleared. A remaining 1 is ignored, and each bit is checked once, so the
        /// decoding holds for 0 to 31. A null attribute converts to 0 and sets nothing; non-numeric
        /// text throws and is logged before any flag changes.
        /// </summary>
        public static void GetOptedOption(SmartObject oMailInfo, ref bool bFrom, ref bool bTo, ref bool bCc, ref bool bBcc)
        {
            try
            {
                int nOption = 0;
                string optedoption = oMailInfo.GetAttrValue(MailProp.OptedOption);
                nOption = Convert.ToInt32(optedoption);
                if (nOption >= 16)
                {
                    nOption = nOption - 16;
                    bBcc = true;
                }
                if (nOption >= 8)
                {
                    nOption = nOption - 8;
                    bCc = true;
                }
                if (nOption >= 4)
                {
                    nOption = nOption - 4;
                    bTo = true;
                }
                if (nOption >= 2)
                {
                    nOption = nOption - 2;
                    bFrom = true;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Returns a fixed subfolder of the user's roaming application-data folder, creating it
        /// when absent; if creation fails the combined path is still returned, and only a failure
        /// in Combine itself leaves an empty string.
        /// </summary>
        public static string GetProfileDirPath()
        {
            string path = string.Empty;
            try
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc\\SmartPost");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return path;
        }

        /// <summary>
        /// This method will get the utilities dll file version number x.x.x.x.
        /// </summary>
        /// <returns></returns>
        public static string GetUtilitiesVersion()
        {
            string strVersion = string.Empty;
            try
            {
                string progid = "SmartOffice.SmartBinder.SmartBinderConnect";
                // The ProgID is resolved to a file through the registry helper, and the version is
                // assembled from the file's version resource as major.minor.build.private. An
                // empty string comes back when the path is missing, the file does not exist, or
                // reading fails; the exception is logged as message plus stack trace text through
                // the string overload.
                string filePath = GetPathFromProgid(progid);
                if (File.Exists(filePath))
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(filePath);
                    strVersion = string.Format("{0}.{1}.{2}.{3}", info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
                }
            }
            catch (Exception ex)
            {
                LogException(ex.Message + "\r\n" + ex.StackTrace);
            }
            return strVersion;
        }

        /// <summary>
        /// Clone the records so original one is not impacted
        /// </summary>
        /// <param name="oInRecords"></param>
        /// <returns></returns>
        public static SmartObjectArray FilterPolicyPCMRecords(SmartObjectArray oInRecords)
        {
            // Flattens records into their interest parties: for each record, every party whose
            // PartyRole is one of the listed codes is passed to the record's GetFields and then
            // added to the output, so one record can contribute several parties and records
            // without InterestParties contribute none. Null or empty input returns null, while
            // input with no matching parties returns an empty array, so callers must handle both.
            SmartObjectArray oOutRecords = new SmartObjectArray();
            SIManager siManager = SIManager.Instance;
            if (SmartObjectArray.IsNullOrEmpty(oInRecords)) return null;
            try
            {
                for (int i = 0; i < oInRecords.Count; i++)
                {
                    SmartObject oInRecord = oInRecords.GetAt(i);
                    if (oInRecord == null) continue;
                    SmartObjectArray oArrIntParty = oInRecord.GetArrayByName("InterestParties");
                    if (SmartObjectArray.IsNullOrEmpty(oArrIntParty)) continue;

                    for (int j = 0; j < oArrIntParty.Count; j++)
                    {
                        SmartObject oInterestParty = oArrIntParty.GetAt(j);
                        if (oInterestParty == null) continue;
                        string roleinparty = oInterestParty.GetAttrValue("PartyRole");
                        if (string.IsNullOrEmpty(roleinparty)) continue;
                        if (roleinparty.Equals("1") || roleinparty.Equals("2") || roleinparty.Equals("10") || roleinparty.Equals("15") || roleinparty.Equals("6") || roleinparty.Equals("17") || roleinparty.Equals("19"))
                        {
                            // The call runs in the opposite direction from GetPrimaryInsured: here
                            // the record's GetFields receives the party, and the party is what
                            // gets added to the output.
                            oInRecord.GetFields(oInterestParty);
                            oOutRecords.Add(oInterestParty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return oOutRecords;
        }

        /// <summary>
        /// Shows the record-selection dialog modally and returns the records the user picked; null
        /// is returned on cancel, on empty records, on a null SSInfo, or on failure. Any running
        /// progress bar is ended before the dialog opens. oFlags is passed by ref but only read to
        /// configure the form.
        /// </summary>
        public static SmartObjectArray ShowSORecords(SmartObjectArray oRecords, SSInfo SSInfo, string displayText, SmartObjectArray oAttachment, SSInfo SSMailAttachment, ref Flags oFlags)
        {
            SmartObjectArray selObjArray = null;
            try
            {
                if (SmartObjectArray.IsNullOrEmpty(oRecords) || SSInfo == null)
                    return selObjArray;
                ProgressBar.End();
                FormSORecords form = new FormSORecords(oRecords, SSInfo);
                form.SetFlags = oFlags;
                form.DisplayText = displayText;
                // Grouped display is switched on only for the four policy and pending-case search
                // ids; every other search shows a flat list.
                if (SSInfo.Id.Equals(SSInfoIds.PolicyPCMNotesUsingPNo) || SSInfo.Id.Equals(SSInfoIds.PolicyPCMNotesUsingContact) || SSInfo.Id.Equals(SSInfoIds.Policy_PCM_Using_PNO)
                     || SSInfo.Id.Equals(SSInfoIds.Policy_PCM_Using_ContactName))
                    form.ShowGroups = true;
                form.SSMailAttachment = SSMailAttachment;
                form.AddAttachments(oAttachment);
                // Reading form.Handle creates the window handle before ShowDialog runs, giving
                // SetFocus a real window to raise.
                SetFocus(form.Handle);
                if (form.ShowDialog() == DialogResult.OK)
                    selObjArray = form.SelectedRecords;
                else
                    selObjArray = null;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return selObjArray;
        }

        /// <summary>
        /// Copies the interest party's fields onto the record when the party role is "2" or "6",
        /// when HoldingType is "6" or "7", or when HoldingType is "8" and the party role is "1".
        /// </summary>
        /// <param name="oInRecords"></param>
        public static void GetPrimaryInsured(SmartObjectArray oInRecords)
        {
            SIManager siManager = SIManager.Instance;
            // Null or empty input returns at once. Parties are visited in order, and every match
            // overwrites the record's fields and Id, so the last matching party wins: with
            // HoldingType "6", every party that has a role matches and the final one decides the
            // record. A party without a PartyRole is skipped before HoldingType is compared.
            if (SmartObjectArray.IsNullOrEmpty(oInRecords)) return;
            try
            {
                for (int i = 0; i < oInRecords.Count; i++)
                {
                    SmartObject oInRecord = oInRecords.GetAt(i);
                    if (oInRecord == null) continue;
                    SmartObjectArray oArrIntParty = oInRecord.GetArrayByName("InterestParties");
                    if (SmartObjectArray.IsNullOrEmpty(oArrIntParty)) continue;
                    string HoldingType = oInRecord.GetAttrValue("HoldingType");
                    for (int j = 0; j < oArrIntParty.Count; j++)
                    {
                        SmartObject oInterestParty = oArrIntParty.GetAt(j);
                        if (oInterestParty == null) continue;
                        string roleinparty = oInterestParty.GetAttrValue("PartyRole");
                        if (string.IsNullOrEmpty(roleinparty)) continue;
                        if (roleinparty.Equals("2") || roleinparty.Equals("6"))
                        {
                            oInterestParty.GetFields(oInRecord);
                            // After this the record carries the party's id instead of its own, and
                            // any later step that reads the record's Id sees the party's id.
                            oInRecord.Id = oInterestParty.Id;
                        }
                        //Display only named insured party
                        else if (HoldingType.Equals("6") || HoldingType.Equals("7") || (HoldingType.Equals("8") && (roleinparty.Equals("1"))))
                        {
                            oInterestParty.GetFields(oInRecord);
                            oInRecord.Id = oInterestParty.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Runs the policy and pending-case search dialog, then queries the server with the
        /// expressions it built. Both ref arguments are overwritten with the dialog's search type
        /// and text as soon as the user confirms. Returns an empty array when the dialog is
        /// cancelled, with no message; null after showing an error or a nothing-found message;
        /// otherwise a one-element array whose single SmartObject holds the policy array named
        /// "Policies" and the pending-case array named "PendingCases".
        /// </summary>
        public static SmartObjectArray SearchSOPolicyPCM(ref int nSearchType, ref string SearchText)
        {
            SmartObjectArray selObjArray = new SmartObjectArray();
            SIManager siManager = SIManager.Instance;
            ConfigManager configManager = ConfigManager.Instance;
            try
            {
                FormPolicyCase dlgPolicyCase = new FormPolicyCase();
                ProgressBar.End();
                DialogResult result = dlgPolicyCase.ShowDialog();
                if (result == DialogResult.OK)
                {
                    XmlNode node = null;
                    XmlNode xmldoc = null;
                    string strRes = string.Empty, strRes1 = string.Empty;
                    SmartObjectArray policyRecords = null, pcmRecords = null;
                    string SIpcmtxt = dlgPolicyCase.SIPCMExpr;
                    string SIpolicytxt = dlgPolicyCase.SIPolicyExpr;
                    nSearchType = (int)dlgPolicyCase.SearchType;
                    SearchText = dlgPolicyCase.SearchText;
                    if (dlgPolicyCase.SearchType == eCaseSearchType.POLICY_PCM_USING_POLICYNUMBER)
                    {
                        // The pending-case search is nested inside this policy-text check, so it
                        // runs only when the dialog also produced a policy expression;
                        // pending-case text on its own leads to the empty-result message at the
                        // end.
                        if (!string.IsNullOrEmpty(SIpolicytxt))
                        {
                            ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_POLICY);
                            xmldoc = siManager.LoadXMLTemplate(SIRequestXMLIds.PolicySearchUsingPNo);
                            // The dialog's expression is appended as raw XML inside the template's
                            // search node, so it must already be well-formed, escaped markup; if
                            // setting InnerXml throws, the catch logs it and the still-empty array
                            // is returned.
                            node = xmldoc.SelectSingleNode(PolicySearch.SearchExpr);
                            node.InnerXml += SIpolicytxt;

                            strRes = siManager.SendRequestXML(xmldoc.OuterXml);
                            // ParseResponse2 shapes the raw response with a named response
                            // template from ConfigManager; the template key has to match the
                            // request sent, here the policy-number search.
                            policyRecords = siManager.ParseResponse2(strRes, configManager.GetResponseTemplate("POLICY_SEARCH_USING_PNO"));
                            if (!SmartObjectArray.IsNullOrEmpty(policyRecords)) policyRecords.Name = "Policies";
                            if (!string.IsNullOrEmpty(SIpcmtxt))
                            {
                                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_PCM);
                                xmldoc = siManager.LoadXMLTemplate(SIRequestXMLIds.PCMSearchUsingPNo);
                                node = xmldoc.SelectSingleNode(PolicySearch.SearchExpr);
                                node.InnerXml += SIpcmtxt;
                                strRes1 = siManager.SendRequestXML(xmldoc.OuterXml);
                                pcmRecords = siManager.ParseResponse2(strRes1, configManager.GetResponseTemplate("PCM_SEARCH_USING_PNO"));
                                if (!SmartObjectArray.IsNullOrEmpty(pcmRecords)) pcmRecords.Name = "PendingCases";
                            }
                            // The response status is checked once, after both requests have been
                            // sent; on failure the server's error message is shown and null is
                            // returned, even if one search produced records.
                            if (!siManager.IsResponseStatusOK)
                            {
                                ProgressBar.End();
                                EzMessageBox.ShowMessage(siManager.GetLastErrorMessage(), configManager.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;
                            }
                            // When neither search returns records, the user is told and null is
                            // returned, which callers can tell apart from the empty array a
                            // cancelled dialog yields.
                            if (SmartObjectArray.IsNullOrEmpty(policyRecords) && SmartObjectArray.IsNullOrEmpty(pcmRecords))
                            {
                                ProgressBar.End();
                                EzMessageBox.ShowMessage(ResourceHelper.MSG_NOPOLICY_NOPCM_FOUND, configManager.AppName
                                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                            }
                            // The wrapper receives both arrays, one of which may be null or empty
                            // at this point; consumers find them by the names set above.
                            SmartObject searchRes = new SmartObject();
                            searchRes.AppendSmartObjectArray(policyRecords);
                            searchRes.AppendSmartObjectArray(pcmRecords);
                            selObjArray.Add(searchRes);
                        }
                    }
                    else if (dlgPolicyCase.SearchType == eCaseSearchType.POLICY_PCM_USING_CONTACT_NAME)
                    {
                        // Same flow as the policy-number branch but with the contact-name
                        // templates, and GetPrimaryInsured runs on each non-empty result so every
                        // record carries its insured party's fields and id.
                        if (!string.IsNullOrEmpty(SIpolicytxt))
                        {
                            ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_POLICY);
                            xmldoc = siManager.LoadXMLTemplate(SIRequestXMLIds.PolicySearchUsingContact);
                            node = xmldoc.SelectSingleNode(PolicySearch.SearchExpr);
                            node.InnerXml += SIpolicytxt;

                            strRes = siManager.SendRequestXML(xmldoc.OuterXml);
                            policyRecords = siManager.ParseResponse2(strRes, configManager.GetResponseTemplate("POLICY_SEARCH_USING_CONTACT"));
                            if (!SmartObjectArray.IsNullOrEmpty(policyRecords))
                            {
                                GetPrimaryInsured(policyRecords);
                                policyRecords.Name = "Policies";
                            }

                            if (!string.IsNullOrEmpty(SIpcmtxt))
                            {
                                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_SEARCH_PCM);
                                xmldoc = siManager.LoadXMLTemplate(SIRequestXMLIds.PCMSearchUsingContact);
                                node = xmldoc.SelectSingleNode(PolicySearch.SearchExpr);
                                node.InnerXml += SIpcmtxt;

                                strRes1 = siManager.SendRequestXML(xmldoc.OuterXml);
                                pcmRecords = siManager.ParseResponse2(strRes1, configManager.GetResponseTemplate("PCM_SEARCH_USING_CONTACT"));
                                if (!SmartObjectArray.IsNullOrEmpty(pcmRecords))
                                {
                                    GetPrimaryInsured(pcmRecords);
                                    pcmRecords.Name = "PendingCases";
                                }

                            }
                            if (!siManager.IsResponseStatusOK)
                            {
                                ProgressBar.End();
                                EzMessageBox.ShowMessage(siManager.GetLastErrorMessage(), configManager.AppName
                                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;
                            }
                            if (SmartObjectArray.IsNullOrEmpty(policyRecords) && SmartObjectArray.IsNullOrEmpty(pcmRecords))
                            {
                                ProgressBar.End();
                                EzMessageBox.ShowMessage(ResourceHelper.MSG_NOPOLICY_NOPCM_FOUND, configManager.AppName
                                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                            }
                            SmartObject searchRes = new SmartObject();
                            searchRes.AppendSmartObjectArray(policyRecords);
                            searchRes.AppendSmartObjectArray(pcmRecords);
                            selObjArray.Add(searchRes);
                        }
                    }
                    // The array is empty here only when neither search ran, because the search
                    // type matched neither branch or the policy expression was empty; the message
                    // is shown and the empty array is returned, not null.
                    if (SmartObjectArray.IsNullOrEmpty(selObjArray))
                    {
                        ProgressBar.End();
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_NOPOLICY_NOPCM_FOUND, ResourceHelper.APP_NAME
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return selObjArray;
        }

        /// <summary>
        /// Reports whether any selected contact belongs to an office other than the user's own,
        /// reading the office from the second dot-separated piece of each id: "Contact.7.500" with
        /// own office "3" returns true at once. The comparison is ordinal and case-sensitive. An id
        /// without a dot, a null contact or a null array throws before any foreign office is found,
        /// so the logged exception leaves the result false.
        /// </summary>
        public static bool HasChildOfficeContacts(ref SmartObjectArray SelectedContacts)
        {
            bool result = false;
            try
            {
                // i captures the count once, so the loop bound does not change during the scan.
                for (int i = SelectedContacts.Count, j = 0; j < i; j++)
                {
                    SmartObject childObject = SelectedContacts.GetAt(j);
                    string childId = childObject.Id;
                    string o_id = childId.Split(new char[] { '.' })[1];
                    if (!o_id.Equals(SIManager.Instance.SOOfficeId))
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// this subroutine will get node value for the tag specified in the xmldoc.
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <param name="tagname"></param>
        /// <returns></returns>
        public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
        {
            string strRes = string.Empty;
            try
            {
                // GetElementsByTagName searches the whole document, so the first matching element
                // in document order wins even if it is deeply nested. InnerText joins the text of
                // all its descendants, so an element with child elements returns their text run
                // together. A missing tag, or an element without text, gives an empty string.
                XmlNodeList list = xmldoc.GetElementsByTagName(tagname);
                if (list.Count > 0)
                    strRes = list[0].InnerText;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strRes;
        }

        /// <summary>
        /// this subroutine will get the attribute value for the attribute specified in the xml node.
        /// </summary>
        /// <param name="xmlnode"></param>
        /// <param name="attrname"></param>
        /// <returns></returns>
        public static string GetAttributeValue(XmlNode xmlnode, string attrname)
        {
            string strRes = string.Empty;
            try
            {
                // Attributes is null for nodes that are not elements; that case, like a null node,
                // ends in a logged exception and an empty result, while a missing attribute
                // returns an empty string without logging. An attribute node's InnerText is its
                // value.
                XmlNode node = xmlnode.Attributes.GetNamedItem(attrname);
                if (node != null) strRes = node.InnerText;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strRes;
        }

        /// <summary>
        /// the FlashWindow still cause application to hang. using FlashWindowEx to fix it.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="FlashWindowConstant"></param>
        public static void FlashWindow(IntPtr hwnd, int FlashWindowConstant)
        {
            try
            {
                NativeMethods.FLASHWINFO oFlashWinfo;
                oFlashWinfo = new NativeMethods.FLASHWINFO();
                // cbSize must equal the marshalled size of the structure, since the native call
                // uses it to check the structure. uCount is set to the largest value so the count
                // does not end the flashing; when it stops depends on the flags, which are copied
                // from the caller unchanged.
                oFlashWinfo.cbSize = (uint)System.Convert.ToUInt32(System.Runtime.InteropServices.Marshal.SizeOf(typeof
                        (NativeMethods.FLASHWINFO)));
                oFlashWinfo.hwnd = hwnd;
                oFlashWinfo.dwFlags = (int)FlashWindowConstant;
                oFlashWinfo.uCount = uint.MaxValue;
                NativeMethods.FlashWindowEx(ref oFlashWinfo);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Collects the distinct offices of the selected contacts in first-seen order from the
        /// second dot-separated piece of each id, appends them to csvOffices and returns how many
        /// were found. Example: ids "Contact.3.1", "Contact.5.2" and "Contact.3.9" with an empty
        /// csvOffices give "3,5" and 2. Offices are appended to whatever csvOffices already holds,
        /// so callers pass an empty string for a clean list. Contacts with an empty id are skipped.
        /// </summary>
        public static int GetContactsOffices(ref SmartObjectArray SelectedContacts, ref string csvOffices)
        {
            int retVal = 0;
            try
            {
                System.Collections.ArrayList officeArr = new System.Collections.ArrayList();
                int selContactCount = SelectedContacts.Count;
                for (int i = 0; i < selContactCount; i++)
                {
                    SmartObject selContact = SelectedContacts.GetAt(i);
                    string contactId = selContact.Id;
                    if (string.IsNullOrEmpty(contactId)) continue;
                    string contactOffice = contactId.Split(new char[] { '.' })[1];
                    if (officeArr.Contains(contactOffice) == false)
                    {
                        officeArr.Add(contactOffice);
                        csvOffices = csvOffices + contactOffice + ",";
                    }
                }
                // TrimEnd removes every trailing comma, including any the caller's original string
                // ended with. If an exception stops the loop, the trim and the count are skipped:
                // csvOffices keeps its partial text with a trailing comma and 0 is returned.
                csvOffices = csvOffices.TrimEnd(new char[] { ',' });
                retVal = officeArr.Count;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Removes the first context code of the form [SO#...] from the text.
        /// </summary>
        public static string RemoveContextCode(string text)
        {
            string strResult = text;

            try
            {
                // Only the first "[SO#" marker is handled, closed by the first "]" after it; both
                // brackets and everything between are removed while surrounding spaces stay, so
                // "Re: hi [SO#Contact.3.5] there" becomes "Re: hi  there". An unclosed marker
                // leaves the text unchanged, and a null text is logged and returned as null.
                int nFirstIdx = text.IndexOf("[SO#");

                if (nFirstIdx != -1)
                {
                    int nLastIdx = text.IndexOf("]", nFirstIdx);

                    if (nLastIdx != -1)
                        strResult = text.Remove(nFirstIdx, nLastIdx - nFirstIdx + 1);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// check whether the printing status stored in the registry is set
        /// </summary>
        /// <returns></returns>
        public static bool CheckPrintingStatus()
        {
            bool retVal = false;
            try
            {
                // Reads the printing status from the current-user registry and treats any positive
                // value as set. The result is unboxed as int, so if the helper returns anything
                // other than a boxed int the cast throws, which is logged and yields false.
                int val = (int)Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Globals.RegPath_SmartOffice_Binder, Globals.RegKey_PrintingStatus);
                retVal = (val > 0);
            }
            catch (Exception ex) { LogException(ex); }
            return retVal;
        }

        /// <summary>
        /// Resolves the icon for a file extension through HKEY_CLASSES_ROOT: the extension key
        /// gives a class identifier, and that identifier's DefaultIcon key gives a path with an
        /// optional comma and icon index. The extension is used as the key name as given, so it
        /// needs the leading dot that Path.GetExtension returns. Returns null when no icon entry
        /// exists, when extraction finds nothing, or on any failure.
        /// </summary>
        public static Image GetIconForFileType(int AppHandle, string FileExtn)
        {
            Image img = null;
            try
            {
                string strICOPath = string.Empty;
                string strHelper = (string)Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, FileExtn, string.Empty);
                if (!string.IsNullOrEmpty(strHelper))
                    strICOPath = (string)Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, strHelper + "\\DefaultIcon", string.Empty);
                if (string.IsNullOrEmpty(strICOPath)) return img;
                // Quotes are stripped before splitting, so a quoted "viewer.exe",1 becomes path
                // viewer.exe and index 1. A comma at position 0 is not treated as a separator, and
                // the whole string becomes the path. A non-numeric index makes int.Parse throw,
                // giving null, and a negative index is clamped to 0, the first icon in the file.
                strICOPath = strICOPath.Replace("\"", "");
                string strFilePath = ""; int nIconNo = 0;
                string strIconNo = "";
                int nPos = strICOPath.IndexOf(",");
                if (nPos > 0)
                {
                    strFilePath = strICOPath.Substring(0, nPos);
                    strIconNo = strICOPath.Substring(nPos + 1);
                }
                else
                    strFilePath = strICOPath;
                if (!string.IsNullOrEmpty(strIconNo))
                {
                    nIconNo = int.Parse(strIconNo);
                    if (nIconNo < 0) nIconNo = 0;
                }
                IntPtr pIcon = NativeMethods.ExtractIcon(AppHandle, strFilePath, nIconNo);
                if (pIcon != System.IntPtr.Zero)
                {
                    // Icon.FromHandle wraps the native handle, and ToBitmap copies the icon into a
                    // new Bitmap, which is what the caller receives.
                    Icon oIcon = Icon.FromHandle(pIcon);
                    img = oIcon.ToBitmap();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return img;
        }

        /// <summary>
        /// Opens the path through the shell, so documents launch in their associated application
        /// and executables run directly. The started process is not waited on or tracked; a missing
        /// file or missing association makes Start throw, which is logged and otherwise ignored.
        /// </summary>
        public static void OpenFile(string FilePath)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = FilePath;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                process.EnableRaisingEvents = false;
                process.Start();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
    
        //EIMQA-18620
        public static string GetAdviceLinkReq(eSOTableIds TableId, List<string> LinkIDsList, List<string> SelectedAdviceIds)
        {
            string LinkAdviceReq = string.Empty;
            try
            {
                // Builds an insert request linking every link id to every selected advice id as a
                // cross product: two link ids and three advice ids give six DolAdviceLink
                // elements, grouped by link id. Returns an empty string when no advice ids are
                // selected, when the template has no insert element under its root, or on any
                // other failure such as a null list.
                if (SelectedAdviceIds.Count <= 0) return LinkAdviceReq;
                // The table enum's numeric value is sent as text; LinkModule is added only for the
                // image and smartpad tables, so links for any other table are sent without it.
                var LinkTable = Convert.ToInt32(TableId).ToString();
                var ModuleName = string.Empty;
                switch (TableId)
                {
                    case eSOTableIds.IMAGE_TABLE:
                        ModuleName = "Image";
                        break;
                    case eSOTableIds.SMARTPAD_TABLE:
                        ModuleName = "Smartpad";
                        break;
                }
                // The template comes from SIManager as an XmlDocument and is parsed again from its
                // OuterXml into an XDocument so elements can be appended with LINQ to XML; the
                // string returned at the end is XDocument.ToString, which leaves out any XML
                // declaration.
                var _req = XDocument.Parse(SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.DolAdviceLink_Insert).OuterXml);
                var _insertReq = _req.Root.Element("insert");
                foreach (var LinkID in LinkIDsList)
                {
                    foreach (var TransSeq in SelectedAdviceIds)
                    {
                        var _link = new XElement("DolAdviceLink");
                        _link.Add(new XElement("LinkID", LinkID));
                        _link.Add(new XElement("LinkTable", LinkTable));
                        _link.Add(new XElement("DolAdviceID", TransSeq));
                        if (!string.IsNullOrEmpty(ModuleName))
                            _link.Add(new XElement("LinkModule", ModuleName));
                        _insertReq.Add(_link);
                    }
                }
                LinkAdviceReq = _req.ToString();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return LinkAdviceReq;
        }

        /// <summary>
        /// Formats as year-month-day followed by 24-hour time in the pattern yyyy-MM-dd HH:mm:ss,
        /// so unlike DateTimeString the layout does not follow the user's date settings. The ':' in
        /// a custom format is the culture's time separator, so a culture with a different separator
        /// changes that character.
        /// </summary>
        public static string GetSOFormatedDate(DateTime dt)
        {
            string strDate = string.Empty;
            try
            {
                strDate = string.Format("{0:yyyy-MM-dd} {0:HH:mm:ss}", dt);
            }
            catch(Exception ex)
            {
                LogException(ex);
            }
            return strDate;
        }
    }
}
