using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// The add-in's work behind the ribbon buttons that is not Excel drawing: the local report
    /// cache, the report lookups, the runtime-filter prompt and the log actions.
    /// </summary>
    internal class ExcelHelper
    {
        private readonly SIManager _SIManager = SIManager.Instance;

        /// <summary>
        /// Rebuilds the report cache from SmartOffice when LoadActiveProfile asked for it (no
        /// profile yet, or another office than the cached one).
        /// </summary>
        internal void UpdateCache()
        {
            if (_SIManager.ForceUpdateCache)
                MakeSearchRequest(string.Empty);
        }

        /// <summary>
        /// Searches SmartOffice's dynamic reports with the given condition terms and replaces the
        /// current office's rows of the cache with them, keeping favourite counts (favourites no
        /// longer listed stay as orphan rows). Returns the reports found, or null on an error.
        /// </summary>
        internal SmartObjectArray MakeSearchRequest(string condition)
        {
            SmartObjectArray oReports = null;
            try
            {
                XmlNode oRequest = _SIManager.LoadXMLTemplate(SIRequestXMLIds.ReportSearch);
                _SIManager.SetChldNode(oRequest, "search/condition", condition);
                string response = _SIManager.SendRequestXML(oRequest.OuterXml);
                if (!_SIManager.IsResponseStatusOK)
                {
                    ProgressBar.End();
                    UIManager.ShowMessage(_SIManager.GetLastErrorMessage());
                    return null;
                }
                oReports = _SIManager.ParseResponse(response, ConfigManager.Instance.GetResponseTemplate("REPORT_SEARCH"));

                DBHelper oDBHelper = DBHelper.DBInstance;
                string officeId = _SIManager.SOOfficeId;
                oDBHelper.DeleteRecords(Database.TABLE_REPORTCACHE);
                for (int i = 0; i < oReports.Count; i++)
                {
                    oDBHelper.InsertRecord(Database.TABLE_REPORTCACHE, oReports.GetAt(i), officeId);
                }
                oDBHelper.InsertOrphanRecords(Database.TABLE_REPORTCACHE);
                oDBHelper.UpdateProfile();
                oDBHelper.CloseDB();
                _SIManager.ForceUpdateCache = false;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oReports;
        }

        /// <summary>
        /// The report with this id, asked from SmartOffice (a report started from SmartOffice may
        /// not be in the cache yet). Null when none.
        /// </summary>
        internal SmartObject GetReportByID(string reportId)
        {
            SmartObject oReport = null;
            try
            {
                XmlNode oRequest = _SIManager.LoadXMLTemplate(SIRequestXMLIds.ReportSearch);
                _SIManager.SetChldNode(oRequest, "search/condition", _SIManager.GetSIExpr("id", System.Security.SecurityElement.Escape(reportId), "eq"));
                string response = _SIManager.SendRequestXML(oRequest.OuterXml);
                if (!_SIManager.IsResponseStatusOK)
                    return null;
                SmartObjectArray oReports = _SIManager.ParseResponse(response, ConfigManager.Instance.GetResponseTemplate("REPORT_SEARCH"));
                if (!SmartObjectArray.IsNullOrEmpty(oReports))
                    oReport = oReports.GetAt(0);
                else
                    SmartUtil.LogMessage("Dynamic report not found: " + reportId);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oReport;
        }

        /// <summary>
        /// Lets the user fill the report's runtime filters. The filter XML arrives wrapped in
        /// CDATA; it is unwrapped for the dialog and wrapped again for the request. Filter data
        /// without filter elements needs no input; a cancelled dialog keeps the default values.
        /// </summary>
        internal void ProcessRuntimeFilter(SmartObject oReport)
        {
            try
            {
                string repname = oReport.GetAttrValue("Name");
                string filterdata = oReport.GetAttrValue(Database.COL_FILTERDATA);
                filterdata = filterdata.Replace("<![CDATA[", "").Replace("]]>", "");
                if (!string.IsNullOrEmpty(filterdata))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(filterdata);
                    if (xdoc.GetElementsByTagName("element").Count == 0)
                        return;
                }

                ProgressBar.End();
                Form_FilterList frm = new Form_FilterList();
                frm.ReportName = repname;
                frm.FilterData = filterdata;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    oReport.SetAttrValue(Database.COL_FILTERDATA, string.Format("<![CDATA[{0}]]>", frm.FilterData));
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the add-in's log folder in Windows Explorer.
        /// </summary>
        internal void ViewLog()
        {
            try
            {
                SmartUtil.LogFlush();
                string folderPath = SmartUtil.GetLogDirPath();
                if (Directory.Exists(folderPath))
                {
                    Process explorer = new Process();
                    explorer.StartInfo.FileName = Path.Combine(Environment.GetEnvironmentVariable(Globals.WINDIR) ?? string.Empty, "explorer.exe");
                    explorer.StartInfo.Arguments = "\"" + folderPath + "\"";
                    explorer.StartInfo.UseShellExecute = true;
                    SmartUtil.LogMessage("View log: " + explorer.StartInfo.FileName + " " + explorer.StartInfo.Arguments);
                    explorer.Start();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Zips the log folder and opens a new mail (the user's mail program, through Simple
        /// MAPI) with the zip attached and the log-trace subject and body.
        /// </summary>
        internal void EmailLog()
        {
            try
            {
                SmartUtil.LogFlush();
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
                string zipFile = SmartUtil.MakeZip(string.Empty);
                ProgressBar.End();
                if (string.IsNullOrEmpty(zipFile) || !File.Exists(zipFile))
                {
                    SmartUtil.LogMessage("E-mail log: no zip of the log folder was made.");
                    return;
                }
                SmartUtil.LogMessage("E-mail log: " + zipFile);
                SendMail(ResourceHelper.EMAIL_LOGTRACE_SUBJECT, ResourceHelper.EMAIL_LOGTRACE_BODY, zipFile);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #region Simple MAPI
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        private const int MAPI_LOGON_UI = 0x1, MAPI_DIALOG = 0x8;

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        private static void SendMail(string subject, string body, string attachment)
        {
            MapiFileDesc file = new MapiFileDesc { path = attachment, name = Path.GetFileName(attachment) };
            IntPtr files = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiFileDesc)));
            try
            {
                Marshal.StructureToPtr(file, files, false);
                MapiMessage message = new MapiMessage { subject = subject, noteText = body, fileCount = 1, files = files };
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                if (result > 1)
                    SmartUtil.LogMessage("MAPISendMail failed: " + result);
            }
            finally
            {
                Marshal.DestroyStructure(files, typeof(MapiFileDesc));
                Marshal.FreeHGlobal(files);
            }
        }
        #endregion
    }
}
