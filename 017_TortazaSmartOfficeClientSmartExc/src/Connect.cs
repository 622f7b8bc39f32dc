/*
 * Runs an Excel COM add-in that pulls dynamic reports from a remote service page by page into
 * worksheets. It can also hand a copy of the active workbook to a separate helper program, and it
 * sends Do-Not-Call phone flags out to a worksheet and back. OnConnection stores the Excel
 * application, and OnStartupComplete builds a toolbar on pre-ribbon Excel, hooks window activation
 * and checks the registry for a report request left by another program. Ribbon callbacks only
 * forward to the command-bar overloads, so both UIs share one path. A report run checks the
 * session, refreshes the local cache and lets the user pick reports. StartProcess then starts a
 * BackgroundWorker whose DoWork fetches each page through SendRequest and posts it to
 * ProgressChanged, which writes it with DisplayDynReportOnExcel. _backgroundWorker, the target
 * workbook names, _formattedReport and _ErrorDownloadingReport are shared across these steps, and
 * every entry point refuses to start while the worker is busy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using Extensibility;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Resources;
using System.Threading;
using System.Data;
using System.Linq;
using System.Text;
using ZENRELIX.SmartOffice.Interop.EZRibbon;
using MSO = Microsoft.Office.Core;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Threading.Tasks;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartBinderWordPlugin;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;
using ProgressBar = Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.ProgressBar;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// The object for implementing an Add-in.
    /// The calling of this application.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("F761A994-0234-4C66-8413-EB215AE937F3")]
    [ProgId("SmartOffice.SmartExcelReportPlugin.Connect")]
    public partial class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        #region Private Variables

        /// <summary>
        /// The application's Workbooks collection; DoWork fetches it again just before adding or
        /// opening a workbook, so it always refers to the current Excel instance.
        /// </summary>
        Workbooks _Workbooks;
        Microsoft.Office.Interop.Excel.Application _ApplicationObject;
        /// <summary>
        /// Toolbar built only when Excel is older than the ribbon version. It stays null on ribbon
        /// versions, and SaveBarPosition checks for that.
        /// </summary>
        MSO.CommandBar _SmartCmdBar;
        private MSO.CommandBarButton _SmartReportButton;
        private MSO.CommandBarButton _SmartViewLog;
        private MSO.CommandBarButton _SmartEmailLog;
        private MSO.CommandBarButton _PostToSOButton;

        /// <summary>
        /// Add-in instance object that Excel passes to OnConnection.
        /// </summary>
        private object _AddInInstance;
        /// <summary>
        /// Parsed from Application.Version; OnStartupComplete compares it with the ribbon threshold
        /// to decide whether a command bar is needed.
        /// </summary>
        private double _ExcelVersion;
        /// <summary>
        /// Ribbon handle received in OnLoadCustomUI; ResetButtons invalidates it so Office calls
        /// the get callbacks such as IsBtnVisible again.
        /// </summary>
        private IRibbonUI _RibbonUIObject;
        /// <summary>
        /// Holds a workbook name taken from ActiveWorkbook.Name, not a sheet name.
        /// DisplayDynReportOnExcel looks the workbook up by this name when a page has no template.
        /// </summary>
        private string _DefaultSheetName = string.Empty;
        /// <summary>
        /// Name of the workbook opened or created from a downloaded template. Every page of a
        /// template run is written into the workbook with this name.
        /// </summary>
        private string _TemplateName = string.Empty;

        /// <summary>
        /// Collects workbooks that a report run adds or opens from a template.
        /// </summary>
        private List<Workbook> _TemplateWorkbooks = new List<Workbook>();
        // Objects of SIManager is used for communicating with SmartOffice  
        private SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// Non-null only between StartProcess and RunWorkerCompleted. Entry points test IsBusy on
        /// it so a second run cannot start over a running one.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Native window wrapper on Excel's main window; its Activated event keeps the report
        /// search dialog in front of Excel.
        /// </summary>
        private ExcelWindow _ExcelWindow;
        /// <summary>
        /// Comma-separated names of reports whose download failed; RunWorkerCompleted shows them in
        /// one message when the list is not empty, and a forced close clears it.
        /// </summary>
        string _ErrorDownloadingReport = string.Empty;
        /// <summary>
        /// When true and the page has no template, DisplayDynReportOnExcel adds a merged title
        /// banner, a filtered grey header and banded rows. Set from the search dialog or from the
        /// registry request's format attribute.
        /// </summary>
        bool _formattedReport = false;

        /// <summary>
        /// Non-null only while the search dialog is shown modally, which lets the window activation
        /// handler bring it forward.
        /// </summary>
        FormSearchDynReport _SearchReportFrm;
        #endregion

        #region COM Visible Category Help Functions

        /// <summary>
        /// Runs during COM registration and writes the add-in entry under the machine-wide Excel
        /// Addins key so Excel lists and loads it. LoadBehavior 3 means loaded and loaded at
        /// startup. Any failure, such as no write access to HKLM, is swallowed, so registration
        /// still completes without the entry.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute]
        public static void CustomRegister(System.Type t)
        {
            try
            {
                //adding a sensible Description takes your add-in out of the "Unavailable" section in the "Add-In" dialod
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins", true);
                // OpenSubKey returns null when the Addins key does not exist yet, so the key is
                // created in that case.
                if (key == null)
                {
                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins", RegistryKeyPermissionCheck.Default);
                }
                // CreateSubKey opens the entry if it already exists, so registering again
                // overwrites the same values instead of failing.
                key = key.CreateSubKey(@"SmartOffice.SmartExcelReportPlugin.Connect");
                key.SetValue("FriendlyName", "SmartOffice Dynamic Reports Add-in for Excel");
                key.SetValue("Description", "SmartOffice Dynamic Report Plugin");
                key.SetValue("CommandLineSafe", 0, RegistryValueKind.DWord);
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.Close();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Runs during COM unregistration and removes the whole add-in entry. When the Addins key
        /// is missing, key is null and the resulting exception is swallowed.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute]
        public static void CustomUnregister(System.Type t)
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins", true);
                key.DeleteSubKeyTree(@"SmartOffice.SmartExcelReportPlugin.Connect");
                key.Close();
            }
            catch (Exception ex) { }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Implementation constructor
        /// </summary>
        public Connect()
        {
        }
        #endregion 

        #region IDTExtensibility2 Members

        /// <summary>
        /// Startup method of Add-in, that is localize resources and create own commandbar
        /// </summary>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // Excel calls OnStartupComplete by itself only when the add-in loads with Excel. When
            // it is connected later, for example from the Add-ins dialog, the startup steps are
            // run here so the toolbar, window hook and pending-request check still happen.
            try
            {
                _ApplicationObject = (Microsoft.Office.Interop.Excel.Application)application;
                // The version string, such as "12.0", becomes a number that can be compared with
                // the ribbon threshold.
                _ExcelVersion = SmartUtil.ToDouble(_ApplicationObject.Version);
                // Passed on so the request layer knows which Excel version it serves.
                _SIManager.ExcelVersion = _ExcelVersion;
                _AddInInstance = addInInst;
                if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
                {
                    OnStartupComplete(ref custom);
                }
                SmartUtil.LogMessage("SmartExcelReport Plugin loaded.");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Removes the menubar and all the controls on the bar
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            try
            {
                // Only when Excel itself is closing are the shutdown steps (toolbar position,
                // database close) run from here. Other disconnect modes just flush the log.
                if (disconnectMode == Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    OnBeginShutdown(ref custom);
                }
                SmartUtil.LogFlush();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Required by IDTExtensibility2; the add-in does nothing when the add-in list changes.
        /// </summary>
        public void OnAddInsUpdate(ref System.Array custom)
        {

        }

        /// <summary>
        /// On Setup Complete, Add-In will add the menu in the bar and load individual menu
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            try
            {
                // Excel versions below the ribbon version get a command bar. Later versions get
                // their buttons from GetCustomUI instead.
                if (_ExcelVersion < Constants.ExcelBarConstants.EXCEL2007)
                {
                    AddButton();
                }

                // Subclasses Excel's main window by handle so activation of Excel can be observed
                // from managed code.
                _ExcelWindow = new ExcelWindow();
                _ExcelWindow.AssignHandle(new IntPtr(_ApplicationObject.Hwnd));
                _ExcelWindow.Activated += _ExcelWindow_Activated;

                // LaunchSBDXO runs first so a missing session can be opened before
                // CheckForDynamicReport looks for a queued report request.
                LaunchSBDXO();
                CheckForDynamicReport();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Saves the toolbar position, writes the report cache file and flushes the log before
        /// Excel closes.
        /// </summary>
        public void OnBeginShutdown(ref System.Array custom)
        {
            try
            {
                // The toolbar position is saved while _SmartCmdBar still exists; after that the
                // local database is closed and the log flushed.
                SaveBarPosition();
                DBHelper.DBInstance.CloseDB();
                SmartUtil.LogFlush();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the add-in's toolbar for Excel versions without the ribbon: the same four actions
        /// as the ribbon buttons, each wired to its command-bar handler, at the saved position.
        /// </summary>
        private void AddButton()
        {
            // All four buttons are added as temporary controls on a temporary bar, so Excel does
            // not keep them. The bar is rebuilt on every start, and only its position is kept
            // through SaveBarPosition and LoadBarPosition.
            try
            {
                MSO.CommandBars oCommandBars = (MSO.CommandBars)_ApplicationObject.CommandBars;
                // Arguments are name, docked at top, not a menu bar, and temporary.
                _SmartCmdBar = oCommandBars.Add(ExcelBarConstants.BARNAME, MSO.MsoBarPosition.msoBarTop, false, true);

                // Control type 1 is a plain button; the final true makes the control temporary
                // like its bar.
                _SmartReportButton = (MSO.CommandBarButton)_SmartCmdBar.Controls.Add(1, Type.Missing, Type.Missing, Type.Missing, true);
                _SmartReportButton.Caption = ExcelBarConstants.BTN_REPORT;
                _SmartReportButton.TooltipText = ResourceHelper.BTN_REPORT_TOOLTIP;
                AddButtonIcon(_SmartReportButton, eIcon.eSmartReportIcon);
                _SmartReportButton.Click += new MSO._CommandBarButtonEvents_ClickEventHandler(BtnRunDynamicReport_Event);

                _PostToSOButton = (MSO.CommandBarButton)_SmartCmdBar.Controls.Add(1, Type.Missing, Type.Missing, Type.Missing, true);
                _PostToSOButton.Caption = ResourceHelper.BTN_POSTTOSO_NAME;
                _PostToSOButton.TooltipText = ResourceHelper.BTN_POSTTOSO_TOOLTIP;
                AddButtonIcon(_PostToSOButton, eIcon.ePostToSO);
                _PostToSOButton.Click += new MSO._CommandBarButtonEvents_ClickEventHandler(BtnPostToSO_Event);

                _SmartViewLog = (MSO.CommandBarButton)_SmartCmdBar.Controls.Add(1, Type.Missing, Type.Missing, Type.Missing, true);
                _SmartViewLog.Caption = ResourceHelper.BTN_LOGTRACE_NAME;
                _SmartViewLog.TooltipText = ResourceHelper.BTN_LOGTRACE_TOOLTIP;
                // Starts a new group, which draws a separator between the report buttons and the
                // two log buttons.
                _SmartViewLog.BeginGroup = true;
                AddButtonIcon(_SmartViewLog, eIcon.eSmartViewLogIcon);
                _SmartViewLog.Click += new MSO._CommandBarButtonEvents_ClickEventHandler(BtnViewLogButton_Click_Event);

                _SmartEmailLog = (MSO.CommandBarButton)_SmartCmdBar.Controls.Add(1, Type.Missing, Type.Missing, Type.Missing, true);
                _SmartEmailLog.Caption = ResourceHelper.BTN_LOGEMAIL_NAME;
                _SmartEmailLog.TooltipText = ResourceHelper.BTN_LOGEMAIL_TOOLTIP;
                AddButtonIcon(_SmartEmailLog, eIcon.eSmartEmailLogIcon);
                _SmartEmailLog.Click += new MSO._CommandBarButtonEvents_ClickEventHandler(BtnEmailLogButton_Click_Event);

                // Must run after the bar and its buttons exist, since it moves and shows
                // _SmartCmdBar.
                LoadBarPosition();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// When Excel's window is activated while the modal search dialog is open, the dialog is
        /// raised and activated so it does not stay hidden behind Excel. With no dialog open, the
        /// progress window gets focus instead.
        /// </summary>
        private void _ExcelWindow_Activated(object sender, EventArgs e)
        {
            if (_SearchReportFrm == null)
            {
                ProgressBar.Focus();
                return;
            }
            _SearchReportFrm.BringToFront();
            _SearchReportFrm.Activate();
        }
        #endregion

        #region Ribbon Callback

        /// <summary>
        /// To start the main process via ribbon.
        /// </summary>
        public void BtnRunDynamicReport_Event(IRibbonControl c)
        {
            // Ribbon callbacks receive an IRibbonControl; this forwards with a null button so the
            // ribbon and the command bar run the same code.
            try
            {
                bool cancel = false;
                this.BtnRunDynamicReport_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region Button Event Ribbon/CommandBar 

        /// <summary>
        /// To start the main process via commandbar.
        /// </summary>
        private void BtnRunDynamicReport_Event(MSO.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                // A click while a run is still downloading is ignored, because only one
                // BackgroundWorker is tracked at a time.
                if (this._backgroundWorker != null && this._backgroundWorker.IsBusy)
                    return;

                // Check session
                ProgressBar.Start(ResourceHelper.MSG_CHECKING_SESSION);
                // Without a session, the progress window is closed and SBDXO is opened; the user
                // has to click again after logging in.
                if (!SmartUtil.IsUserLoggedIn())
                {
                    ProgressBar.End();
                    SBDXOHelper.OpenSBDXO();
                    return;
                }
                ProgressBar.SetText(ResourceHelper.LBL_PROCESSING);

                // Check export right
                if (!SmartUtil.HasExportRight(true))
                    return;

                ProgressBar.SetText(ResourceHelper.MSG_UPDATE_CACHE);
                // Remembers the workbook active at click time. Pages are later written into that
                // workbook by name even if the user switches workbooks meanwhile.
                this._DefaultSheetName = _ApplicationObject.ActiveWorkbook.Name;

                // Decides whether the cache update that follows is forced, by comparing the stored
                // profile with the current session.
                LoadActiveProfile();
                SmartUtil.LogMessage("Updating Records Cache.");
                UpdateLocalCache();
                SmartUtil.LogMessage("DONE Updating Records Cache.");

                ProgressBar.SetText(ResourceHelper.MSG_CACHE_UPDATED_SUCCESSFULLY);

                // Shows the modal search dialog; an empty array comes back when the user cancels.
                SmartObjectArray oReports = SearchSOReports();
                this._ErrorDownloadingReport = string.Empty;

                // The session is checked again because the user may have spent time in the search
                // dialog.
                if (!SmartObjectArray.IsNullOrEmpty(oReports))
                {
                    // Check session
                    if (!SmartUtil.IsUserLoggedIn(true))
                        return;

                    // Removing before adding keeps exactly one registration of the handler however
                    // many runs are started.
                    ProgressBar.ForceCloseEvent -= ProgressBar_ForceCloseEvent;
                    ProgressBar.ForceCloseEvent += ProgressBar_ForceCloseEvent;

                    // Returns at once; the pages arrive later through ProgressChanged, and
                    // RunWorkerCompleted closes the progress window.
                    StartProcess(oReports);
                }
                else
                {
                    ProgressBar.End();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon entry point; forwards to the command-bar overload with a null button.
        /// </summary>
        public void BtnPostToSO_Event(IRibbonControl c)
        {
            try
            {
                bool cancel = false;
                BtnPostToSO_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void BtnPostToSO_Event(MSO.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                // The active workbook is saved in place first, and a separate copy is written
                // below for the helper program.
                _ApplicationObject.ActiveWorkbook.Save();

                ProgressBar.Start(ResourceHelper.MSG_CHECKING_SESSION);
                if (!SmartUtil.IsUserLoggedIn())
                {
                    ProgressBar.End();
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                // Restarts the progress window with the processing text after the session check.
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
                // Each upload gets its own folder named by a five-character unique string under
                // the temp Upload path. Two uploads of the same file name therefore do not
                // overwrite each other, for example <temp>\Upload\<unique>\Book1.xlsx.
                string guid = Path.Combine(SmartUtil.GetTempPath("Upload"), SmartOfficeClientLib.Util.GetUniqueString(5));
                if (!Directory.Exists(guid))
                    Directory.CreateDirectory(guid);
                string FilePath = Path.Combine(guid, _ApplicationObject.ActiveWorkbook.Name);
                // SaveCopyAs writes the copy without changing the open workbook's own path or
                // name.
                _ApplicationObject.ActiveWorkbook.SaveCopyAs(FilePath);
                if (!File.Exists(FilePath))
                {
                    SmartUtil.LogMessage("Fail to save copy at " + FilePath);
                    return;
                }

                // Finds the executable registered for the helper program's ProgID. When it is not
                // found, the copy is left in the temp folder and only a log line is written.
                string strCmdpt = Registry.GetPathFromProgid(@"SmartOffice.SmartPostEXPlugin.Connect");
                if (!File.Exists(strCmdpt))
                {
                    SmartUtil.LogMessage("SmartPostEXPlugin.exe file not found.");
                    return;
                }
                ProgressBar.End();
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = strCmdpt;
                // The path is wrapped in quotes so a path with spaces reaches the helper as one
                // argument.
                myProcess.StartInfo.Arguments = "\"" + FilePath + "\"";
                myProcess.StartInfo.UseShellExecute = true;
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                myProcess.Start();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                // Closes the progress window on every path, including the early returns above.
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Ribbon entry point for the e-mail log action; forwards to the command-bar overload with
        /// a null button.
        /// </summary>
        public void BtnEmailLogButton_Click_Event(IRibbonControl c)
        {
            try
            {
                bool cancel = false;
                SmartUtil.LogException("");
                this.BtnEmailLogButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void BtnEmailLogButton_Click_Event(MSO.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                // The ExcelHelper sends the log; the finally block closes any progress window it
                // leaves open.
                ExcelHelper oHelper = new ExcelHelper();
                oHelper.EmailLog();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Ribbon entry point for viewing the log; forwards to the command-bar overload with a null
        /// button.
        /// </summary>
        public void BtnViewLogButton_Click_Event(IRibbonControl c)
        {
            try
            {
                bool cancel = false;
                SmartUtil.LogException("");
                this.BtnViewLogButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void BtnViewLogButton_Click_Event(MSO.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                // The ExcelHelper opens the log; the finally block closes any progress window it
                // leaves open.
                ExcelHelper oHelper = new ExcelHelper();
                oHelper.ViewLog();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Raised when the user force-closes the progress window. It only requests cancellation:
        /// DoWork checks CancellationPending between pages and between reports, so the page being
        /// fetched still completes. The error list is cleared so no download error is shown after a
        /// cancel.
        /// </summary>
        private void ProgressBar_ForceCloseEvent()
        {
            try
            {
                if (_backgroundWorker != null && _backgroundWorker.IsBusy)
                {
                    _backgroundWorker.CancelAsync();
                    _ErrorDownloadingReport = string.Empty;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Reads a sheet in the layout written by BtnDNC_Export. It builds one transaction holding
        /// an UPDATE_PHONE request per phone and sends the whole transaction in a single request.
        /// </summary>
        public void BtnDNC_Import(IRibbonControl c)
        {
            try
            {
                if (!SmartUtil.IsUserLoggedIn())
                {
                    ProgressBar.End();
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                Microsoft.Office.Interop.Excel._Worksheet activeSheet = _ApplicationObject.ActiveWorkbook.ActiveSheet;

                // The header check runs before the progress window opens, so an invalid sheet only
                // produces the message in the else branch.
                if (IsValidSheetForImport(ref activeSheet))
                {
                    ProgressBar.Start(ResourceHelper.LBL_PROCESSING);

                    // Maps each phone id to "0" or "1"; the dictionary is empty, not null, when no
                    // row qualifies.
                    Dictionary<string, string> updateData = GetDataToImport(ref activeSheet);
                    // Counts the phones set to "1" for the summary. For example {Phone.1:"1",
                    // Phone.2:"0", Phone.3:"1"} reports 3 updated and 2 marked as Do-not-call.
                    int dncOn = 0;
                    if (updateData != null && updateData.Keys.Count > 0)
                    {
                        dncOn = updateData.Where(entries => entries.Value.Equals("1")).Count();
                    }

                    StringBuilder sb = new StringBuilder();
                    XmlNode oTransactionRequest = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.TRANSACTION);
                    // One timestamp is taken before the loop so every phone in the transaction
                    // gets the same ValidatedOn date, in yyyy-MM-dd form.
                    DateTime validated = DateTime.Now;
                    foreach (string phoneId in updateData.Keys)
                    {
                        XmlNode oPhoneRequest = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.UPDATE_PHONE);
                        // The phone id read from column B becomes the id attribute of the Phone
                        // element in the request template.
                        oPhoneRequest.SelectSingleNode("Phone").Attributes["id"].Value = phoneId;

                        Xml.SetNodeValue(oPhoneRequest, "Phone/DNC", updateData[phoneId]);
                        Xml.SetNodeValue(oPhoneRequest, "Phone/ValidatedOn", validated.ToString("yyyy-MM-dd"));

                        sb.Append(oPhoneRequest.OuterXml);
                    }

                    // The concatenated phone requests become the body of the transaction element,
                    // so all updates travel in one request.
                    oTransactionRequest.SelectSingleNode("transaction").InnerXml = sb.ToString();

                    SIManager.Instance.SendRequestXML(oTransactionRequest.OuterXml);

                    ProgressBar.End();
                    // The success message appears only for an OK response status; a failed status
                    // shows no message, and the finally block still closes the progress window.
                    if (SIManager.Instance.IsResponseStatusOK)
                    {
                        MessageBox.Show(string.Format("{0} Phone numbers were updated successfully in SmartOffice. {1} were marked as Do-not-call. Import process completed successfully."
                            ,updateData.Keys.Count,dncOn), Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("'{0}' does not contain any valid data to import.", activeSheet.Name), Globals.SmartOffice,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Requires at least two used rows and eight used columns. A1:H1 is read into a zero-based
        /// array, so index 1 is column B and index 7 is column H, the same columns GetDataToImport
        /// reads with one-based indexes 2 and 8. An empty header cell has a null Value2, so
        /// ToString throws; the exception is logged and the sheet counts as invalid.
        /// </summary>
        private bool IsValidSheetForImport(ref Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            bool isValid = false;
            try
            {
                int PhoneId = 1, DNC = 7;
                if (sheet.UsedRange.Rows.Count <= 1 || sheet.UsedRange.Columns.Count < 8)
                    return isValid;

                Microsoft.Office.Interop.Excel.Range header = sheet.Rows.get_Range("A1", "H1");
                string[] headerText = new string[header.Columns.Count];
                for (int column = 0; column < header.Columns.Count; column++)
                {
                    headerText[column] = header.Cells[1, column + 1].Value2.ToString();
                }

                if (headerText[PhoneId].Equals("PhoneId") && headerText[DNC].Equals("DNC"))
                {
                    isValid = true;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return isValid;
        }

        /// <summary>
        /// Scans from the second row of the used range to its last row. A row is kept only when
        /// column B holds an id starting with "Phone." and column H holds exactly 0 or 1. For
        /// example B="Phone.42" with H=1 reads as "1" and is kept, H=2 is numeric but is skipped,
        /// and B="42" is skipped for lacking the prefix.
        /// </summary>
        private Dictionary<string,string> GetDataToImport(ref Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            try
            {
                int PhoneId = 2, DNC = 8;
                Microsoft.Office.Interop.Excel.Range range = sheet.UsedRange;
                for (int recordCount = 2; recordCount <= range.Rows.Count; recordCount++)
                {
                    dynamic scid = range.Cells[recordCount, PhoneId].Value2;
                    dynamic newDNC = range.Cells[recordCount, DNC].Value2;

                    // Blank cells have a null Value2, and such rows are skipped before ToString is
                    // called.
                    if (scid == null || newDNC == null)
                        continue;

                    string phoneId = string.Empty;
                    string newDNCVal = string.Empty;

                    phoneId = scid.ToString();
                    newDNCVal = newDNC.ToString();

                    // IsNumeric rejects text such as "yes" before the exact "0"/"1" comparison
                    // runs.
                    if (!string.IsNullOrEmpty(phoneId) && 
                        !string.IsNullOrEmpty(newDNCVal) &&
                        IsNumeric(newDNCVal) && phoneId.StartsWith("Phone."))
                    {
                        if (newDNCVal.Equals("0") || newDNCVal.Equals("1"))
                        {
                            // A repeated phone id keeps the value from its last row, and the
                            // scan goes on.
                            data[phoneId] = newDNCVal;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return data;
        }

        /// <summary>
        /// int.TryParse decides: "1" and "01" pass, while "1.5" and "" fail. "01" still does not
        /// match the later "1" comparison.
        /// </summary>
        private bool IsNumeric(string value)
        {
            bool isNumeric = false;
            try
            {
                int isNum;
                isNumeric = int.TryParse(value, out isNum);
            }
            catch (Exception ex) { }
            return isNumeric;
        }

        /// <summary>
        /// Compares sheet names without regard to case, matching how Excel treats sheet names. A
        /// failure while enumerating is logged and whatever was found so far is returned.
        /// </summary>
        private bool IsSheetPresent(ref Workbook oActiveWorkbook, string SheetName)
        {
            bool isSheetPresent = false;
            try
            {
                IEnumerator sh = oActiveWorkbook.Sheets.GetEnumerator();
                while (sh.MoveNext())
                {
                    Worksheet w = (Worksheet)sh.Current;
                    if (w.Name.Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        isSheetPresent = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return isSheetPresent;
        }

        /// <summary>
        /// When the name is already taken, an underscore and a three-character unique string are
        /// appended, and the check repeats on the new name until no sheet has it. For example "DNC
        /// List" becomes "DNC List_" plus three characters, and grows again only if that name also
        /// exists.
        /// </summary>
        private string GetValidSheetName(ref Workbook oActiveWorkbook, string SheetName)
        {
            string _SheetName = SheetName;
            try
            {
                if (IsSheetPresent(ref oActiveWorkbook, SheetName))
                {
                    SheetName = SheetName + "_" + SmartOfficeClientLib.Util.GetUniqueString(3);
                    _SheetName = GetValidSheetName(ref oActiveWorkbook, SheetName);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return _SheetName;
        }

        /// <summary>
        /// Writes selected contacts' phones to a new sheet in the import layout: hidden ContactID
        /// and PhoneId in A and B, the DNC flag in H. It then offers to save the workbook as .xlsx.
        /// </summary>
        public void BtnDNC_Export(IRibbonControl c)
        {
            try
            {
                if (!SmartUtil.IsUserLoggedIn())
                {
                    ProgressBar.End();
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                string sheetName = "DNC List";
                // Visual styles are turned on before SearchContact shows its Windows Forms dialog
                // inside Excel.
                System.Windows.Forms.Application.EnableVisualStyles();
                //Search contact to export list
                List<ContactInfo> contacts = SmartUtil.SearchContact();
                // No contacts, for example after cancelling the search, ends here before any sheet
                // is added.
                if (contacts.Count == 0)
                    return;
                Worksheet activeSheet = (Worksheet)_ApplicationObject.ActiveSheet;
                Workbook activeWorkbook = _ApplicationObject.ActiveWorkbook;
                // The new sheet is added right after the active sheet, since Before is missing and
                // After is the active sheet.
                Worksheet sheet = (Worksheet)activeWorkbook.Sheets.Add(Type.Missing, activeWorkbook.ActiveSheet, System.Type.Missing, Type.Missing);
                //Get valid sheet name
                sheetName = GetValidSheetName(ref activeWorkbook, sheetName);
                sheet.Name = sheetName;
                sheet.Activate();
                activeSheet = sheet;

                // The column order is the layout the import expects: PhoneId in column B (index 1)
                // and DNC in column H (index 7).
                List<string> dncHeader = new List<string>() { "ContactID", "PhoneId", "Name", "PhoneType", "CountryCode", "AreaCode", "Number", "DNC" };

                Worksheet _sheet = activeSheet;
                // A1 widened to eight columns gives A1:H1, the header band that gets the colours
                // and alignment.
                Range headerRange = _sheet.get_Range("A1", Type.Missing).get_Resize(System.Reflection.Missing.Value, dncHeader.Count);
                headerRange.Interior.Color = System.Drawing.ColorTranslator.ToWin32(Color.MidnightBlue);
                headerRange.Font.Bold = true;
                headerRange.Font.Color = System.Drawing.ColorTranslator.ToWin32(Color.White);
                //vertical & horizontal alignment center
                headerRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                headerRange.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                for (int headerCount = 0; headerCount < dncHeader.Count; headerCount++)
                {
                    _sheet.Cells[1, headerCount + 1] = dncHeader[headerCount];
                }

                //Hiding PhoneId and ContactId Column.
                _sheet.get_Range("A1:B1", Type.Missing).EntireColumn.Hidden = true;
                // rows counts the phone rows written so far, and row rows+2 leaves row 1 for the
                // header. phones stays 0, so each phone fills columns 1 to 8 of its own row. A
                // contact with two phones gives two rows with the same ContactID and Name.
                int rows = 0;
                foreach (ContactInfo contact in contacts)
                {
                    int phones = 0;
                    foreach (XElement phone in contact.Phones)
                    {
                        _sheet.Cells[rows + 2, phones + 1] = contact.ContactID;
                        _sheet.Cells[rows + 2, phones + 2] = phone.Attribute("id") != null ? phone.Attribute("id").Value : string.Empty;
                        _sheet.Cells[rows + 2, phones + 3] = contact.Name;
                        // A phone element with no such child writes an empty cell rather than
                        // failing.
                        _sheet.Cells[rows + 2, phones + 4] = phone.Descendants("PhoneTypeText").Any() ? phone.Descendants("PhoneTypeText").FirstOrDefault().Value : string.Empty;
                        _sheet.Cells[rows + 2, phones + 5] = phone.Descendants("CountryCode").Any() ? phone.Descendants("CountryCode").FirstOrDefault().Value : string.Empty;
                        _sheet.Cells[rows + 2, phones + 6] = phone.Descendants("AreaCode").Any() ? phone.Descendants("AreaCode").FirstOrDefault().Value : string.Empty;
                        // Only the digits of the number are written, via CleanPhone.
                        _sheet.Cells[rows + 2, phones + 7] = phone.Descendants("Number").Any() ? CleanPhone(phone.Descendants("Number").FirstOrDefault().Value) : string.Empty;
                        _sheet.Cells[rows + 2, phones + 8] = phone.Descendants("DNC").Any() ? phone.Descendants("DNC").FirstOrDefault().Value : string.Empty;
                        rows++;
                    }
                }

                Microsoft.Office.Interop.Excel.Range range = _sheet.UsedRange;
                // The range starts at A2 and spans the eight data columns. The Sort call goes
                // through dynamic with the third column, Name, as the ascending key.
                range = ((Worksheet)_sheet).get_Range("A2", Type.Missing).get_Resize(System.Reflection.Missing.Value, dncHeader.Count);
                dynamic usedRange = range;
                usedRange.Sort(usedRange.Columns[3, Type.Missing], Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending);
                _sheet.Columns.AutoFit();

                // The message box has only an OK button; after it closes, a save dialog offers an
                // .xlsx file name based on the workbook's current name.
                if (MessageBox.Show("The contacts you've selected for Do-Not-Call inspection have been exported from SmartOffice." + Environment.NewLine + Environment.NewLine +
                    "Please save this Excel spreadsheet to use with the BOSS feature, \"SmartOffice Do-Not-Call Lookup\"." + Environment.NewLine + Environment.NewLine + 
                    "The resulting spreadsheet can then be re-imported here, which will mark any phone numbers found as \"Do not call\".", Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                    dlg.Filter = "Excel files (*.xlsx)|*.xlsx";
                    dlg.FilterIndex = 0;
                    dlg.RestoreDirectory = true;
                    dlg.FileName = activeWorkbook.Name;
                    dlg.Title = "Save";
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        object missing = System.Type.Missing;
                        // Saves as an Open XML workbook in shared access mode. Closing the
                        // workbook and quitting Excel follow, and any error from those steps is
                        // swallowed.
                        activeWorkbook.SaveAs(dlg.FileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, missing, missing, false, false, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlShared, false, false, missing, missing, missing);
                        try
                        {
                            activeWorkbook.Close(missing, missing, missing);
                            _ApplicationObject.Quit();
                            Marshal.ReleaseComObject(_ApplicationObject);
                        }
                        catch (Exception ex)
                        { }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Removes every character that is not a digit, for example "(012) 345-6789" becomes
        /// "0123456789". On an exception, such as a null input, the input is returned unchanged.
        /// </summary>
        private string CleanPhone(string phone)
        {
            string strippedPhone = phone;
            try
            {
                Regex digitsOnly = new Regex(@"[^\d]");
                strippedPhone = digitsOnly.Replace(phone, "");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strippedPhone;
        }
        #endregion

        #region Related to Ribbon Buttons and  CommandBarButtons

        /// <summary>
        /// Picks a picture bitmap and a mask bitmap for the requested icon and converts both to
        /// IPictureDisp, the picture type command-bar buttons accept. An icon value not in the
        /// switch leaves both images null.
        /// </summary>
        private void AddButtonIcon(MSO.CommandBarButton oCommandBarButton, eIcon eIconId)
        {
            try
            {
                Image objImageConvert = null, objImgConvert = null; ;
                switch (eIconId)
                {
                    case eIcon.eSmartReportIcon:
                        objImageConvert = Image.FromHbitmap(SmartReportResource.search.GetHbitmap());
                        objImgConvert = Image.FromHbitmap(SmartReportResource.ExportBtn.GetHbitmap());
                        break;

                    case eIcon.eSmartViewLogIcon:
                        objImageConvert = Image.FromHbitmap(SmartReportResource.logtrace.GetHbitmap());
                        objImgConvert = Image.FromHbitmap(SmartReportResource.ViewlogBtn.GetHbitmap());
                        break;

                    case eIcon.eSmartEmailLogIcon:
                        objImageConvert = Image.FromHbitmap(SmartReportResource.email.GetHbitmap());
                        objImgConvert = Image.FromHbitmap(SmartReportResource.email.GetHbitmap());
                        break;
                    case eIcon.ePostToSO:
                        objImageConvert = Image.FromHbitmap(SmartReportResource.ExportBtn.GetHbitmap());
                        objImgConvert = Image.FromHbitmap(SmartReportResource.ExportBtn.GetHbitmap());
                        break;
                    case eIcon.DNC:
                        objImageConvert = Image.FromHbitmap(SmartReportResource.DNC.GetHbitmap());
                        objImgConvert = Image.FromHbitmap(SmartReportResource.DNC.GetHbitmap());
                        break;
                }
                stdole.IPictureDisp objImgPDisp = ImageToPictureConverter.ImageToPictureDisp(objImageConvert);
                stdole.IPictureDisp objMskPDisp = ImageToPictureConverter.ImageToPictureDisp(objImgConvert);
                oCommandBarButton.Picture = objImgPDisp;
                oCommandBarButton.Mask = objMskPDisp;
                // Shows the picture next to the caption instead of the caption alone.
                oCommandBarButton.Style = MSO.MsoButtonStyle.msoButtonIconAndCaption;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion

        #region Ribbon Callbacks
        /// <summary>
        /// Office calls this with the ribbon ID. Only the workbook ribbon gets XML, after
        /// TransformXml swaps label and screentip keys for localized text. Any other ribbon ID, or
        /// a failure, returns an empty string, meaning no customization.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string xmlUI = string.Empty;
            try
            {
                if (ribbonID == "Microsoft.Excel.Workbook")
                {
                    xmlUI = TransformXml(SmartReportResource.RibbonUI);
                }
                else
                {
                    // blank ribbon for other applications in Microsoft Office quite places
                    xmlUI = string.Empty;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return xmlUI;
        }

        /// <summary>
        /// Ribbon getEnabled callback; every control is enabled.
        /// </summary>
        public bool IsBtnEnable(IRibbonControl button)
        {
            return true;
        }

        /// <summary>
        /// Reads the seven comma-separated fields SaveBarPosition writes: Left, Top, RowIndex,
        /// Height, Width, Position, Visible. For example "0,49,3,26,300,1,1" docks the bar at
        /// position 1 (msoBarTop), row 3, visible. Height and Width are parsed but only the other
        /// fields are applied. A string with fewer than seven fields throws, and the exception is
        /// logged.
        /// </summary>
        private void LoadBarPosition()
        {
            try
            {
                string strPosition = SmartUtil.GetToolbarPostion(Globals.CMDBAR_POSITION);
                if (!string.IsNullOrEmpty(strPosition))
                {
                    string[] strRowInfo = strPosition.Split(new string[] { "," }, StringSplitOptions.None);
                    int Left = Convert.ToInt32(strRowInfo[0]);
                    int Top = Convert.ToInt32(strRowInfo[1]);
                    int Rowindex = Convert.ToInt32(strRowInfo[2]);
                    int Height = Convert.ToInt32(strRowInfo[3]);
                    int Width = Convert.ToInt32(strRowInfo[4]);
                    int CommandBarPosition = Convert.ToInt32(strRowInfo[5]);
                    int Visible = Convert.ToInt32(strRowInfo[6]);
                    // Protection is lifted and the bar hidden while it is moved. Visibility is
                    // then restored from the saved flag.
                    _SmartCmdBar.Protection = MSO.MsoBarProtection.msoBarNoProtection;
                    _SmartCmdBar.Visible = false;
                    _SmartCmdBar.Position = (MSO.MsoBarPosition)CommandBarPosition;
                    _SmartCmdBar.RowIndex = Rowindex;
                    _SmartCmdBar.Top = Top;
                    _SmartCmdBar.Left = Left;
                    _SmartCmdBar.Visible = Visible == 1 ? true : false;
                }
                else
                {
                    // With no saved string, as on a first run, the bar is shown docked at the top.
                    _SmartCmdBar.Visible = true;
                    _SmartCmdBar.Enabled = true;
                    _SmartCmdBar.Position = MSO.MsoBarPosition.msoBarTop;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Office calls this once as the ribbon's onLoad callback; the handle is kept for
        /// Invalidate in ResetButtons.
        /// </summary>
        public void OnLoadCustomUI(IRibbonUI ribbon)
        {
            _RibbonUIObject = ribbon;
        }

        /// <summary>
        /// Builds the seven-field string LoadBarPosition parses, for example "0,49,3,26,300,1,1",
        /// and stores it under the toolbar position key. On ribbon versions there is no bar and
        /// nothing is saved.
        /// </summary>
        private void SaveBarPosition()
        {
            try
            {
                if (_SmartCmdBar == null)
                    return;
                string strPosition = string.Empty;
                strPosition = Convert.ToString(_SmartCmdBar.Left) + Globals.COMMA;
                strPosition = strPosition + Convert.ToString(_SmartCmdBar.Top) + Globals.COMMA;
                strPosition = strPosition + Convert.ToString(_SmartCmdBar.RowIndex) + Globals.COMMA;
                strPosition = strPosition + Convert.ToString(_SmartCmdBar.Height) + Globals.COMMA;
                strPosition = strPosition + Convert.ToString(_SmartCmdBar.Width) + Globals.COMMA;
                strPosition = strPosition + Convert.ToString((int)_SmartCmdBar.Position) + Globals.COMMA;
                strPosition += Convert.ToString(_SmartCmdBar.Visible ? 1 : 0);
                if (!string.IsNullOrEmpty(strPosition))
                {
                    SmartUtil.SaveToolbarPosition(Globals.CMDBAR_POSITION, strPosition);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon image callback. The image id is the number of an eIcon value written as text. A
        /// non-numeric id throws and is swallowed, and an unknown number falls through the switch;
        /// both return null.
        /// </summary>
        public stdole.IPictureDisp GetImage(string imageid)
        {
            stdole.IPictureDisp objImage = null;
            try
            {
                switch (Convert.ToInt32(imageid))
                {
                    case (int)eIcon.eSmartReportIcon:
                        objImage = ImageToPictureConverter.ImageToPictureDisp(SmartReportResource.search);
                        break;

                    case (int)eIcon.eSmartViewLogIcon:
                        objImage = ImageToPictureConverter.ImageToPictureDisp(SmartReportResource.logtrace);
                        break;

                    case (int)eIcon.eSmartEmailLogIcon:
                        objImage = ImageToPictureConverter.ImageToPictureDisp(SmartReportResource.email);
                        break;
                    case (int)eIcon.ePostToSO:
                        objImage = ImageToPictureConverter.ImageToPictureDisp(SmartReportResource.ExportBtn);
                        break;
                    case (int)eIcon.DNC:
                        objImage = ImageToPictureConverter.ImageToPictureDisp(SmartReportResource.DNC);
                        break;
                }
            }
            catch (Exception ex)
            {
            }
            return objImage;
        }

        /// <summary>
        /// Parses the ribbon XML and rewrites label and screentip attributes from resources. When
        /// parsing fails, the empty result means Excel shows no custom ribbon.
        /// </summary>
        private string TransformXml(string rawxml)
        {
            string xmlStr = string.Empty;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(rawxml);
                string[] Attribs = { Globals.ATTR_LABEL, Globals.ATTR_SCREENTIP };
                XmlNodeList oList = xdoc.ChildNodes;

                UpdateAttrValue(ref oList, Attribs);

                xmlStr = xdoc.OuterXml;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return xmlStr;
        }

        /// <summary>
        /// Walks the node tree depth-first, children before the node's own attributes. Each label
        /// or screentip value is used as a resource key. When a resource exists the attribute takes
        /// its text; otherwise the original value stays.
        /// </summary>
        private void UpdateAttrValue(ref XmlNodeList list, string[] attribs)
        {
            try
            {
                foreach (XmlNode xNode in list)
                {
                    if (xNode.HasChildNodes)
                    {
                        XmlNodeList xChildNodesList = xNode.ChildNodes;
                        UpdateAttrValue(ref xChildNodesList, attribs);
                    }
                    if (xNode.Attributes != null)
                    {
                        foreach (string att in attribs)
                        {
                            XmlNode attr = xNode.Attributes.GetNamedItem(att);
                            if (attr != null)
                            {
                                string gStr = ResourceHelper.GetString(attr.Value);
                                if (!string.IsNullOrEmpty(gStr))
                                {
                                    attr.Value = gStr;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Invalidate makes Office run every get callback of the ribbon again, for example
        /// IsBtnVisible after the DNC setting changes.
        /// </summary>
        private void ResetButtons()
        {
            try
            {
                if (_RibbonUIObject != null)
                {
                    _RibbonUIObject.Invalidate();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Only DNCButton and separator5 depend on the per-user ShowDNC registry value; every other
        /// control is visible. On any exception the control stays visible.
        /// </summary>
        public bool IsBtnVisible(IRibbonControl button)
        {
            bool visible = true;
            try
            {
                string controlId = button.Id;
                if (controlId.Equals("DNCButton") || controlId.Equals("separator5"))
                {
                    bool showDNC = Converter.ToBool(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE\\Tortaza Inc\\SODI", "ShowDNC")));
                    if (!showDNC)
                    {
                        visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return visible;
        }
        #endregion

        /// <summary>
        /// A fresh worker is created for every run, with progress and cancellation enabled. Reports
        /// and the RunFromSO flag travel as one object array. Progress and completion events are
        /// posted to the synchronization context of the thread that calls RunWorkerAsync, which is
        /// why CheckForDynamicReport installs the Windows Forms context first.
        /// </summary>
        private void StartProcess(SmartObjectArray oReports,bool RunFromSO=false)
        {
            try
            {
                this._backgroundWorker = new BackgroundWorker();
                this._backgroundWorker.WorkerReportsProgress = true;
                this._backgroundWorker.WorkerSupportsCancellation = true;
                this._backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                this._backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                this._backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
                object[] objParams = { oReports,RunFromSO };
                this._backgroundWorker.RunWorkerAsync(objParams);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. For each report it resets paging state, optionally
        /// downloads a template, applies runtime filters, then fetches pages until the service
        /// reports no more. Each page goes to ProgressChanged. Exceptions are logged and not
        /// rethrown, so the completed event sees no error.
        /// </summary>
        void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                object[] objParams = (object[])e.Argument;
                dynamic objReports = objParams[0];
                if (objReports != null)
                {
                    bool RunFromSO = (bool)objParams[1];
                    SmartObjectArray oReports = (SmartObjectArray)objReports;
                    for (int rowIndex = 0; rowIndex < oReports.Count; rowIndex++)
                    {
                        // Clears the paging state of the previous report so its search key and
                        // HasMore flag do not carry over.
                        this._SIManager.ResetRequestData();

                        // Starts at -1 because SendRequest increments it first. The first page is
                        // therefore page 0, which the writer treats as a new sheet with a header.
                        int pageCount = -1;

                        SmartObject oReport = oReports.GetAt(rowIndex);
                        string SheetName = oReport.GetAttrValue("Name");

                        string TemplateImageID = oReport.GetAttrValue("ImageID");
                        SmartUtil.LogMessage("TemplateID : " + TemplateImageID);
                        SmartUtil.LogMessage("RunDynReport right : " + SIManager.Instance.HasUserRole(Globals.RUNDYNREPORT_ROLE).ToString());
                        string TemplatePath = string.Empty;

                        // Check if user wants to export with option formatted(if available)
                        if (RunFromSO && string.IsNullOrEmpty(TemplateImageID))
                        {
                            if (_ApplicationObject.Workbooks.Count <= 0)
                            {
                                _Workbooks = _ApplicationObject.Workbooks;
                                var oWorkbook = _Workbooks.Add(Type.Missing);
                                this._TemplateWorkbooks.Add(oWorkbook);
                            }
                            this._DefaultSheetName = _ApplicationObject.ActiveWorkbook.Name;
                        }

                        // A template is used only when the report has an ImageID and the user
                        // holds the run role. The user is then asked whether to use it.
                        if (!string.IsNullOrEmpty(TemplateImageID) && SIManager.Instance.HasUserRole(Globals.RUNDYNREPORT_ROLE))
                        {
                            DialogResult dr = UIManager.ShowMessageYesNo(ResourceHelper.MSG_DYNREPORTRUN);
                            if (dr == DialogResult.Yes)
                            {
                                // An empty path means the download failed; TemplatePath stays
                                // empty and the pages go to the default workbook instead.
                                TemplatePath = DownLoadExclTemplate(TemplateImageID);
                                SmartUtil.LogMessage("TemplatePath : " + TemplatePath);

                                if (!string.IsNullOrEmpty(TemplatePath))
                                {
                                    _Workbooks = _ApplicationObject.Workbooks;
                                    Microsoft.Office.Interop.Excel.Workbook oWorkbook;
                                    // A registry request opens a copy of the template file from a
                                    // safe directory. A button run instead uses Workbooks.Add with
                                    // the path, which creates a new unsaved workbook based on the
                                    // template.
                                    if (RunFromSO)
                                    {
                                        string safePath = SmartUtil.CopyToSafeDirectory(TemplatePath, true);
                                        SmartUtil.LogMessage("Template copied to : " + safePath);
                                        oWorkbook = _Workbooks.Open(safePath);
                                    }
                                    else
                                        oWorkbook = _Workbooks.Add(TemplatePath);

                                    this._TemplateWorkbooks.Add(oWorkbook);
                                    // Each later page finds the template workbook by this name.
                                    this._TemplateName = oWorkbook.Name;
                                }
                            }
                            else if (dr == DialogResult.No && RunFromSO)
                            {
                                if (_ApplicationObject.Workbooks.Count <= 0)
                                {
                                    _Workbooks = _ApplicationObject.Workbooks;
                                    var oWorkbook = _Workbooks.Add(Type.Missing);
                                    this._TemplateWorkbooks.Add(oWorkbook);
                                }
                                this._DefaultSheetName = _ApplicationObject.ActiveWorkbook.Name;
                            }
                        }
                        ProgressBar.Start(ResourceHelper.LBL_PROCESSING, true);
                        // May replace the report's filter data with values entered at run time;
                        // SendRequest sends whatever filter data the report holds.
                        RuntimeFilterUserInput(ref oReport);
                        ProgressBar.Start(ResourceHelper.LBL_PROCESSING, true);
                        // Fetches one page per pass. An empty or failed page ends this report.
                        // Cancellation is checked before the page is posted, so a page fetched
                        // after a cancel request is not written. The loop continues while the
                        // service reports more pages.
                        do
                        {
                            SmartObjectArray ResultArray = SendRequest(oReport, ref pageCount);
                            if (SmartObjectArray.IsNullOrEmpty(ResultArray))
                            {
                                break;
                            }
                            // These four keys are what ProgressChanged reads back from UserState.
                            Hashtable values = new Hashtable();
                            values.Add("PageCount", pageCount);
                            values.Add("SheetName", SheetName);
                            values.Add("ResultArray", ResultArray);
                            values.Add("Template", TemplatePath);
                            if (_backgroundWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            // The percentage is always 0; only UserState carries data.
                            // ReportProgress posts the page and returns, so the next page may
                            // already be downloading while this one is written.
                            this._backgroundWorker.ReportProgress(0, values);
                        } while (_SIManager.HasMore);

                        // A cancel request also stops the reports not yet started.
                        if (_backgroundWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on the context captured when the worker started. The lock on the worker object
        /// keeps page writes from overlapping. The first page of a report without a template gets a
        /// cleaned sheet name; later pages and template pages keep the report name.
        /// </summary>
        void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lock (sender)
                {
                    Hashtable values = (Hashtable)(e.UserState);
                    SmartObjectArray ResultArray = (SmartObjectArray)values["ResultArray"];
                    string SheetName = (string)values["SheetName"].ToString();
                    int pageCount = Convert.ToInt32(values["PageCount"]);
                    string Template=Convert.ToString(values["Template"]);
                    if (SmartObjectArray.IsNullOrEmpty(ResultArray))
                        return;
                    SmartObject oResponse = ResultArray.GetAt(0);
                    if (oResponse != null)
                    {
                        // The unmodified report name is kept for the title banner, since the sheet
                        // name may be shortened below.
                        string oReportName = SheetName;
                        // The current sheet count feeds the suffix used when a long name is
                        // shortened. An empty cleaned name falls back to the resource prefix plus
                        // that count, for example the prefix followed by 3.
                        if (pageCount == 0 && string.IsNullOrEmpty(Template))
                        {
                            int SheetsCount = 1;
                            if (_ApplicationObject != null)
                            {
                                SheetsCount = _ApplicationObject.ActiveWorkbook.Sheets.Count;
                            }
                            SheetName = GetValidSheetName(SheetName, SheetsCount);
                            if (string.IsNullOrEmpty(SheetName))
                            {
                                SheetName = ResourceHelper.MSG_SHEET_NAME + SheetsCount;
                            }
                        }
                        // A page with a data attribute is written to the sheet. Without one, a
                        // report without a template still gets its sheet activated or created, so
                        // an empty report leaves an empty sheet.
                        if (!string.IsNullOrEmpty(oResponse.GetAttrValue("data")))
                        {
                            DisplayDynReportOnExcel(oResponse, SheetName, oReportName, pageCount,Template);
                        }
                        else
                        {
                            if(string.IsNullOrEmpty(Template))
                                 MoveToSheet(SheetName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Shows the collected download errors in one message. It then unhooks and disposes the
        /// worker and nulls the field so IsBusy checks allow the next run. The finally block closes
        /// the progress window even when this fails.
        /// </summary>
        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_ErrorDownloadingReport))
                {
                    ProgressBar.End();
                    MessageBox.Show(String.Format(ResourceHelper.MSG_REPORT_DWLDERROR, _ErrorDownloadingReport), ResourceHelper.APPNAME,MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _ErrorDownloadingReport = string.Empty;
                }

                if (this._backgroundWorker != null)
                {
                    this._backgroundWorker.DoWork -= new DoWorkEventHandler(_backgroundWorker_DoWork);
                    this._backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                    this._backgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
                    this._backgroundWorker.Dispose();
                    this._backgroundWorker = null;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// A report request can be left in the current user's registry by another program. It is
        /// read once, cleared and deleted so it is not run again at the next start. It then runs on
        /// a thread-pool Task so Excel's startup is not held up.
        /// </summary>
        private void CheckForDynamicReport()
        {
            try
            {
                // The Windows Forms context of the startup thread is captured here. If the current
                // context is missing or of another kind, a new one is created on this thread.
                SynchronizationContext uiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
                Action<object> SearchAndRun = (inputdata) =>
                {
                    SynchronizationContext previousContext = SynchronizationContext.Current;
                    try
                    {
                        // Installing the captured context on the pool thread makes the
                        // BackgroundWorker created inside RunReportFromSO post its progress and
                        // completion back to Excel's thread.
                        SynchronizationContext.SetSynchronizationContext(uiContext);
                        RunReportFromSO((string)inputdata);
                    }
                    catch (Exception ex)
                    {
                        SmartUtil.LogException(ex);
                    }
                    finally
                    {
                        // The pool thread gets its previous context back so later work on that
                        // thread is unaffected.
                        SynchronizationContext.SetSynchronizationContext(previousContext);
                    }
                };
                // The value is an XML string whose root element carries id and format attributes;
                // RunReportFromSO parses it.
                object oInput = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Globals.RegPath_SOPro_soxls, Globals.RegKey_SOPro_soxls_dynamicreport);
                if (oInput != null)
                {
                    //Now clear it
                    Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Globals.RegPath_SOPro_soxls, Globals.RegKey_SOPro_soxls_dynamicreport, string.Empty);
                    Registry.DeleteRegKey(Microsoft.Win32.Registry.CurrentUser, Globals.RegPath_SOPro_soxls, Globals.RegKey_SOPro_soxls_dynamicreport);

                    string data = (string)oInput;
                    if (!string.IsNullOrEmpty(data))
                    {
                        SmartUtil.LogMessage("Dynamic report param from SO: " + data);
                        Task t1 = new Task(SearchAndRun, data);
                        t1.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It waits until Excel responds, checks the session, reads
        /// the report id and format flag from the XML, fetches that single report and starts a run
        /// with RunFromSO set. A missing attribute throws, and the catch closes the progress
        /// window.
        /// </summary>
        private void RunReportFromSO(string inputdata)
        {
            try
            {
                if (this._backgroundWorker != null && this._backgroundWorker.IsBusy)
                    return;

                //Wait for excel to to load properly
                WaitForExcelLoad();

                // Check session
                ProgressBar.Start(ResourceHelper.MSG_CHECKING_SESSION);
                if (!SmartUtil.IsUserLoggedIn())
                {
                    ProgressBar.End();
                    SBDXOHelper.OpenSBDXO();
                    return;
                }
                ProgressBar.End();

                XDocument doc = XDocument.Parse(inputdata);
                string reportId = doc.Root.Attribute("id").Value;
                // The format flag from the request replaces whatever the last search dialog chose.
                _formattedReport = Converter.ToBool(doc.Root.Attribute("format").Value);
                if (!string.IsNullOrEmpty(reportId))
                {
                    ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
                    ExcelHelper oHelper = new ExcelHelper();
                    SmartObject report = oHelper.GetReportByID(reportId);
                    if (report != null)
                    {
                        SmartObjectArray oReports = new SmartObjectArray();
                        oReports.Add(report);

                        ProgressBar.ForceCloseEvent -= ProgressBar_ForceCloseEvent;
                        ProgressBar.ForceCloseEvent += ProgressBar_ForceCloseEvent;

                        StartProcess(oReports, true);
                    }
                    else
                    {
                        ProgressBar.End();
                    }
                }
            }
            catch (Exception ex)
            {
                ProgressBar.End();
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Sleeps once per pass and then reads the process's module list. Success ends the wait at
        /// once, and each failure uses up one attempt. The number of attempts is DELAY_TIME divided
        /// by SLEEP_TIME; a ratio of 20 allows twenty sleeps. At least one sleep always happens
        /// because the check is at the loop's end.
        /// </summary>
        private void WaitForExcelLoad()
        {
            try
            {
                Process xlsProcess = Process.GetCurrentProcess();
                int delayTime = Globals.DELAY_TIME / Globals.SLEEP_TIME;
                do
                {
                    // Wait for excel loads
                    System.Threading.Thread.Sleep(Globals.SLEEP_TIME);

                    //Excel fails with AccessViolationException when it closes,
                    //so trap any exception that may occur while process is not responding..
                    try
                    {
                        xlsProcess.Refresh();
                        ProcessModuleCollection excelMainWindowHandle = xlsProcess.Modules;
                        delayTime = 0;
                    }
                    catch (Exception ex)
                    {
                        delayTime -= 1;
                    }
                }
                while (delayTime > 0);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Writes one page into the target workbook. Template pages go to the template's "data"
        /// sheet. The first page of a report without a template goes to a sheet named after the
        /// report, and later pages go below the data on the active sheet. A single array assignment
        /// writes all the page's cells. The workbook is saved afterwards only if it already exists
        /// as a file.
        /// </summary>
        private void DisplayDynReportOnExcel(SmartObject oResponse, string sheetName, string reportName, int pageCount,string Template)
        {
            try
            {
                bool chkTblExists = false;
                object chkReportTitle = null;
                Workbook oActiveWorkbook = null;

                bool SkipTitle = false;

                if (string.IsNullOrEmpty(Template))
                {
                    // Workbooks are found by exact name. If the target was closed or renamed, null
                    // is returned and the page is dropped.
                    oActiveWorkbook = GetActiveWorkbook(_DefaultSheetName);
                }
                else
                {
                    oActiveWorkbook = GetActiveWorkbook(_TemplateName);
                }
                SmartUtil.LogMessage("_DefaultSheetName :: " + _DefaultSheetName);
                SmartUtil.LogMessage("oActiveWorkbook :: " +(oActiveWorkbook != null ? "NOT NULL" : "NULL"));
                if (oActiveWorkbook == null)
                    return;
                oActiveWorkbook.Activate();
                SmartUtil.LogMessage("SheetName :: " + sheetName);
                SmartUtil.LogMessage("Template :: " + Template);
                SmartUtil.LogMessage("Activeworkbook :: " +oActiveWorkbook.Name);
                Microsoft.Office.Interop.Excel._Worksheet oActiveSheet = null;
                Dictionary<string, eDataColumnType> ColumnTypeMap = new Dictionary<string, eDataColumnType>();

                if (!string.IsNullOrEmpty(Template))
                {
                    //Activat sheet "data"
                    try
                    {
                        // Indexing Sheets by a missing name throws, so the catch creates "data" in
                        // the template workbook. SkipTitle then makes the page-0 code clear that
                        // sheet and write its own header row.
                        oActiveSheet = (Microsoft.Office.Interop.Excel._Worksheet)oActiveWorkbook.Sheets["data"];
                    }
                    catch (Exception ex)
                    {
                        MoveToSheet("data", _TemplateName);
                        oActiveSheet = (Microsoft.Office.Interop.Excel._Worksheet)oActiveWorkbook.Sheets["data"];
                        SkipTitle = true;
                        oActiveSheet.Activate();
                    }
                }
                else
                {
                    //if template not present, create a new worksheet and start with the report 
                    try
                    {
                        if (pageCount == 0)
                        {
                            // On the first page the sheet named after the report is looked up; if
                            // it is missing, the catch creates it with MoveToSheet.
                            oActiveSheet = (Microsoft.Office.Interop.Excel._Worksheet)oActiveWorkbook.Sheets[sheetName];
                        }
                        else
                        {//Continue put data after used range
                            // Later pages rely on the active sheet, which is the report's sheet
                            // because MoveToSheet activated or added it for page 0.
                            oActiveSheet = (Microsoft.Office.Interop.Excel._Worksheet)oActiveWorkbook.ActiveSheet;
                        }
                    }
                    catch (Exception ex)
                    {
                        MoveToSheet(sheetName);
                        oActiveSheet = (Microsoft.Office.Interop.Excel._Worksheet)oActiveWorkbook.Sheets[sheetName];
                    }
                }

                string cacheData = oResponse.GetAttrValue("data");
                XmlDocument doc = new XmlDocument();
                // Page data is XML: children of DynamicReport/heading are the columns, with an
                // optional type. Rows are the children of DynamicReport/rows, or else every row
                // element. Each cell's id attribute is its zero-based column index.
                doc.LoadXml(cacheData);

                //parse table header
                object[] headerText = null;
                XmlNode oHeadingNode = doc.SelectSingleNode("DynamicReport/heading");
                if (oHeadingNode != null)
                {
                    XmlNodeList headernode = oHeadingNode.ChildNodes;
                    headerText = new object[headernode.Count];
                    for (int colCount = 0; colCount < headernode.Count; colCount++)
                    {
                        XmlNode headerColXmlNode = headernode[colCount];
                        string colText = headerColXmlNode.InnerText;
                        headerText[colCount] = colText;
                        if (headerColXmlNode.Attributes["type"] != null)
                        {
                            // When two columns share a header text, the first column's type wins.
                            if (!ColumnTypeMap.ContainsKey(colText))
                            {
                                ColumnTypeMap.Add(colText, GetColumnDataType(headerColXmlNode.Attributes["type"].InnerText));
                            }
                        }
                    }
                }

                //Write data to the worksheet
                if (pageCount == 0)
                {

                    // The "data" sheet had to be created, so it is cleared of contents and
                    // formatting before the header is written.
                    if(SkipTitle)
                    {
                        // Also clear formatting
                         oActiveSheet.Cells.ClearFormats();
                         oActiveSheet.Cells.ClearContents();
                         oActiveSheet.Cells.Clear();
                    }

                    Microsoft.Office.Interop.Excel.Range headerCell = null;

                    // The formatted banner merges row 1 across as many columns as the report has
                    // and writes the report name there. chkTblExists then forces the header into
                    // row 2.
                    if (_formattedReport && string.IsNullOrEmpty(Template))
                    {
                        headerCell = oActiveSheet.get_Range("A1", Type.Missing).get_Resize(System.Reflection.Missing.Value, headerText.GetLength(0));
                        headerCell.Cells.MergeCells = true;
                        headerCell.Interior.Color = System.Drawing.ColorTranslator.ToWin32(Color.MidnightBlue);
                        headerCell.Value2 = reportName;
                        headerCell.Font.Bold = true;
                        headerCell.Font.Size = 20;
                        headerCell.Font.Color = System.Drawing.ColorTranslator.ToWin32(Color.White);
                        //vertical & horizontal alignment center
                        headerCell.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        headerCell.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        headerCell.EntireColumn.AutoFit();
                        chkTblExists = true;
                    }
                    // Row 1's current value decides whether a header row is written. A template
                    // whose A1 already holds text keeps its own header, and no header is written.
                    if (!SkipTitle)
                    {
                        headerCell = oActiveSheet.get_Range("A1", Type.Missing).get_Resize(System.Reflection.Missing.Value, headerText.GetLength(0));
                        chkReportTitle = oActiveSheet.get_Range("A1", "A1").Value2;
                    }
                    if (chkReportTitle == null || chkTblExists)
                    {
                        // The header goes in row 2, and each whole column takes the number format
                        // of its header's type, so data written later below inherits it.
                        headerCell = oActiveSheet.get_Range("A2", Type.Missing).get_Resize(System.Reflection.Missing.Value, headerText.GetLength(0));
                        headerCell.Value2 = headerText;
                        for (int colCount = 1; colCount <= headerCell.Columns.Count; colCount++)
                        {
                            headerCell.Columns.Cells[1, colCount].EntireColumn.NumberFormat = GetNumberFormat(headerCell.Columns.Cells[1, colCount].Value2, ColumnTypeMap);
                        }
                    }

                    if (_formattedReport && string.IsNullOrEmpty(Template))
                    {
                        // Adds filter drop-downs to the header row: field 1 with no criteria,
                        // drop-downs visible.
                        headerCell.AutoFilter(1, Type.Missing, Microsoft.Office.Interop.Excel.XlAutoFilterOperator.xlAnd, Type.Missing, true);
                        headerCell.Interior.Color = System.Drawing.ColorTranslator.ToWin32(Color.DimGray);
                        headerCell.Font.Color = System.Drawing.ColorTranslator.ToWin32(Color.White);
                    }

                    if (headerCell != null && SkipTitle)
                    {
                        headerCell.Font.Bold = true;
                        headerCell.Font.Size = 12;
                        headerCell.EntireColumn.AutoFit();
                    }
                    else if (headerCell != null && !SkipTitle && string.IsNullOrEmpty(Template))
                    {
                        headerCell.Font.Bold = true;
                        headerCell.Font.Size = 12;
                        headerCell.EntireColumn.AutoFit();
                    }
                }



                XmlNodeList rowNodes = null;
                XmlNode oRowsNode = doc.SelectSingleNode("DynamicReport/rows");
                if (oRowsNode != null)
                {
                    rowNodes = oRowsNode.ChildNodes;
                }
                else
                {
                    rowNodes = doc.GetElementsByTagName("row");
                }
                // The whole page is copied into a two-dimensional array so Excel is updated with
                // one Value2 assignment instead of one call per cell.
                int target_columns_counts = headerText.GetLength(0);
                int target_row_count = rowNodes.Count;
                object[,] target = new object[target_row_count, target_columns_counts];

                for (int RowCount = 0; RowCount < target_row_count; RowCount++)
                {
                    XmlNode rowXmlNode = rowNodes[RowCount];

                    for (int rowColCount = 0; rowColCount < rowXmlNode.ChildNodes.Count; rowColCount++)
                    {
                        XmlNode headerColXmlNode = rowXmlNode.ChildNodes[rowColCount];
                        string colText = headerColXmlNode.InnerText;
                        // Cells land by their id attribute, not by position, and columns missing
                        // from a row stay null, giving empty cells.
                        target[RowCount, Convert.ToInt32(headerColXmlNode.Attributes["id"].Value)] = colText;
                    }
                }

                // The last used cell's row is the bottom row of existing data, so later pages
                // append under what is already on the sheet.
                Range last = oActiveSheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell, Type.Missing);
                // Later pages start one row below the last used row. Example: a new unformatted
                // sheet has its header in row 2, so page 0 starts at A3. After 50 data rows the
                // last row is 52, and page 1 starts at A53.
                int lastUsedRow = last.Row;
                if (pageCount > 0)
                    lastUsedRow = lastUsedRow + 1;
                string targetCell = string.Empty;
                // Without a banner, a sheet that already had text in A1 starts at A2 unless its
                // last used row is beyond 3. All other cases start at A3 under the same rule.
                if (chkReportTitle != null && !chkTblExists)
                {
                    targetCell = "A" + (lastUsedRow > 3 ? lastUsedRow.ToString() : "2");

                }
                else
                {
                    targetCell = "A" + (lastUsedRow > 3 ? lastUsedRow.ToString() : "3");
                }
                last = oActiveSheet.get_Range(targetCell, Type.Missing).get_Resize(target_row_count, target_columns_counts);
                last.Value2 = target;
                if (_formattedReport && string.IsNullOrEmpty(Template))
                {
                    // Banded rows: each data row whose sheet row number is even is shaded light
                    // grey by a conditional format.
                    FormatCondition rowCondition = last.Rows.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlEqual, "=MOD(ROW(),2) = 0");
                    rowCondition.Interior.Color = System.Drawing.ColorTranslator.ToWin32(Color.LightGray);
                }
                last.EntireColumn.AutoFit();
                // A workbook never saved has no file at FullName, so only workbooks that already
                // exist on disk are saved after each page.
                if (System.IO.File.Exists(oActiveWorkbook.FullName))
                    oActiveWorkbook.Save();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Builds and sends the request for one page and returns the parsed result, or null on
        /// failure or an empty response. pageCount is incremented through the reference, so
        /// DoWork's counter tracks the page number. Failed report names are appended
        /// comma-separated to the shared error field and logged.
        /// </summary>
        private SmartObjectArray SendRequest(SmartObject oReport, ref int pageCount)
        {
            SmartObjectArray FinalResultArray = null;
            try
            {
                string ReportName = oReport.GetAttrValue("Name");
                ProgressBar.SetText(ResourceHelper.MSG_DOWNLOADING + ReportName);
                string reportFilterData = oReport.GetAttrValue(Database.COL_FILTERDATA);
                string ReportActualName = ReportName;
                // "Backwards" pageCount is zero based
                pageCount = pageCount + 1;
                // The report name is shortened to fit the progress label: label width minus the
                // width of the download message, plus 20 pixels of slack. The shown page number is
                // pageCount+1, so page 0 appears as 1.
                int width = ProgressBar.GetTextLabelWidth() - Display.MeasureString(ResourceHelper.MSG_DOWNLOAD_REPORT, ProgressBar.GetTextLabelFont()).Width;
                ReportActualName = Display.Truncate(ReportActualName, ProgressBar.GetTextLabelFont(), width + 20);
                ProgressBar.SetText(string.Format(ResourceHelper.MSG_DOWNLOAD_REPORT, ReportActualName, (pageCount + 1).ToString()));

                // Response container
                SmartObjectArray oResponseCollection = null;

                // Load request XML
                XmlNode oRequestNode = _SIManager.LoadXMLTemplate(SIRequestXMLIds.ReportSearchUsingID);
                // The request carries the report's Id, the zero-based page number and the runtime
                // filter data set by RuntimeFilterUserInput.
                _SIManager.SetNodeValue(oRequestNode, "method/DynamicReport/reportName", oReport.Id);
                _SIManager.SetNodeValue(oRequestNode, "method/DynamicReport/pageNo", pageCount.ToString());
                _SIManager.SetChldNode(oRequestNode, "method/DynamicReport/runtimefilter", reportFilterData);

                // Set search key
                if (_SIManager.HasMore)
                {
                    _SIManager.SetNodeValue(oRequestNode, "method/DynamicReport/searchKey", _SIManager.SearchId);
                }

                string req = oRequestNode.OuterXml;

                // Send request
                string RawResult = _SIManager.SendRequestXML(req);

                // Parse the result
                oResponseCollection = _SIManager.ParseResponse(RawResult, ConfigManager.Instance.GetResponseTemplate("REPORT_SEARCH_USING_ID"));

                if (!_SIManager.IsResponseStatusOK || SmartObjectArray.IsNullOrEmpty(oResponseCollection))
                {
                    if (!string.IsNullOrEmpty(_ErrorDownloadingReport))
                        _ErrorDownloadingReport = _ErrorDownloadingReport + ",";
                    _ErrorDownloadingReport = _ErrorDownloadingReport + ReportName;
                    SmartUtil.LogMessage("Error in downloading Report/s :: " + _ErrorDownloadingReport);
                    _ErrorDownloadingReport = string.Empty;
                }
                else
                    FinalResultArray = oResponseCollection;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return FinalResultArray;
        }


        /// <summary>
        /// GetSheetName X format
        /// </summary>
        private string GetValidSheetName(string strTitle, int sheetCount)
        {
            string strSheetName = string.Empty;
            try
            {
                if (strTitle.Length > 31)
                {
                    string seqNo = "~";
                    if (sheetCount > 0)
                    {
                        seqNo += (sheetCount > 9) ? sheetCount.ToString() : "0" + sheetCount.ToString();
                    }
                    strTitle = strTitle.Substring(0, 28) + seqNo;
                }
                //Excluding invalid characters for worksheet name
                char[] InvalidChars = Path.GetInvalidFileNameChars().Concat(new char[] { '[', ']' }).ToArray();
                // Uses the file-name invalid set, which includes \ / ? * :, plus [ and ].
                int index = strTitle.IndexOfAny(InvalidChars);
                while (index > -1)
                {
                    strTitle = strTitle.Remove(index, 1);
                    index = strTitle.IndexOfAny(InvalidChars);
                }
                strSheetName = strTitle;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strSheetName;
        }

        /// <summary>
        /// Compares the office id of the stored profile with the id of the current session. The
        /// same id allows a normal cache update. A different id, such as profile A against session
        /// B, or no stored profile, forces a full cache refresh.
        /// </summary>
        private void LoadActiveProfile()
        {
            DBHelper oDBHelper = DBHelper.DBInstance;
            try
            {
                SmartObjectArray oActiveProfile = oDBHelper.GetActiveProfile();
                if (!SmartObjectArray.IsNullOrEmpty(oActiveProfile))
                {
                    string strOfficeId = oActiveProfile.GetAt(0).GetAttrValue(Database.COL_OFFICEID);
                    if (_SIManager.SOOfficeId.CompareTo(strOfficeId) == 0)
                    {
                        _SIManager.ForceUpdateCache = false;
                    }
                    else
                    {
                        _SIManager.ForceUpdateCache = true;
                    }
                }
                else
                {
                    _SIManager.ForceUpdateCache = true;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Activates the sheet with this name, ignoring case, in the given workbook or the active
        /// one. If none exists, a sheet is added after the active sheet and given the name. Excel
        /// activates an added sheet, which is what later pages rely on.
        /// </summary>
        private void MoveToSheet(string SheetName, string WorkbookName = "")
        {
            try
            {
                bool sheetAlreadyExists = false;
                Workbook oActiveWorkbook = null;
                if (string.IsNullOrEmpty(WorkbookName))
                {
                    oActiveWorkbook = _ApplicationObject.ActiveWorkbook;
                }
                else
                {
                    oActiveWorkbook = GetActiveWorkbook(WorkbookName);
                }
                IEnumerator sh = oActiveWorkbook.Sheets.GetEnumerator();
                while (sh.MoveNext())
                {
                    Microsoft.Office.Interop.Excel._Worksheet tempWorksheet = (Microsoft.Office.Interop.Excel._Worksheet)sh.Current;
                    if (tempWorksheet.Name.Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        sheetAlreadyExists = true;
                        tempWorksheet.Activate();
                        break;
                    }
                }
                if (!sheetAlreadyExists)
                {
                    var objWorksheet = oActiveWorkbook.Sheets.Add(Type.Missing, oActiveWorkbook.ActiveSheet, Type.Missing, Type.Missing);
                    ((Microsoft.Office.Interop.Excel._Worksheet)objWorksheet).Name = SheetName;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// The form is kept in the field while it is shown modally so the window activation handler
        /// can raise it, and cleared afterwards. The formatted flag is taken from the dialog only
        /// when it returns OK; cancel or an exception returns an empty array.
        /// </summary>
        private SmartObjectArray SearchSOReports()
        {
            SmartObjectArray Reports = new SmartObjectArray();
            try
            {
                _SearchReportFrm = new FormSearchDynReport();
                if (_SearchReportFrm.ShowDialog() == DialogResult.OK)
                {
                    _formattedReport = _SearchReportFrm.FormattedReport;
                    Reports = _SearchReportFrm.SelectedReport;
                }
                _SearchReportFrm = null;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
                return Reports;
        }

        /// <summary>
        /// Delegates the refresh to ExcelHelper; whether it is a full refresh depends on the flag
        /// LoadActiveProfile set.
        /// </summary>
        private void UpdateLocalCache()
        {
            try
            {
                ExcelHelper oHelper = new ExcelHelper();
                oHelper.UpdateCache();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Only a report whose runtime-filter option is 1 is changed. Its filter details are
        /// fetched, named after the report and processed by ExcelHelper, and the resulting filter
        /// data is stored on the report for SendRequest. A failed fetch clears the filter data,
        /// while other option values leave it untouched.
        /// </summary>
        private void RuntimeFilterUserInput(ref SmartObject objReport)
        {
            try
            {
                string reportId = objReport.GetAttrValue(Database.COL_RTOPTION);
                int rtValue = string.IsNullOrEmpty(reportId) ? 0 : Convert.ToInt32(reportId);
                if (rtValue == 1)
                {
                    XmlNode oChildNode = _SIManager.LoadXMLTemplate(SIRequestXMLIds.ReportFilterDetails);
                    _SIManager.SetChldNode(oChildNode, "method/DynamicReportFilterDetail/reportId", objReport.Id);
                    string req = oChildNode.OuterXml;
                    string response = _SIManager.SendRequestXML(req);
                    SmartObjectArray oResponseCollection = _SIManager.ParseResponse(response, ConfigManager.Instance.GetResponseTemplate("GET_FILTER_DETAILS"));

                    if (!SmartObjectArray.IsNullOrEmpty(oResponseCollection) && _SIManager.IsResponseStatusOK)
                    {
                        SmartObject obj = oResponseCollection.GetAt(0);
                        if (!SmartObject.IsNull(obj))
                        {
                            string SheetName = objReport.GetAttrValue("Name");//Report Name
                            obj.SetAttrValue("Name", SheetName);
                            ExcelHelper oHelper = new ExcelHelper();
                            oHelper.ProcessRuntimeFilter(obj);
                            string data = obj.GetAttrValue(Database.COL_FILTERDATA);
                            objReport.SetAttrValue(Database.COL_FILTERDATA, data);
                        }
                    }
                    else
                    {
                       objReport.SetAttrValue(Database.COL_FILTERDATA, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Matching ignores case, so "Date" and "DATE" both map to EN_DATE. Both "numberic" and
        /// "numeric" give EN_NUMERIC, and any other text gives EN_UNKNOWN.
        /// </summary>
        private eDataColumnType GetColumnDataType(string strType)
        {
            strType = strType.ToLower();
            switch (strType)
            {
                case "string":
                    return eDataColumnType.EN_TEXT;
                case "numberic":
                case "numeric":
                    return eDataColumnType.EN_NUMERIC;
                case "number":
                    return eDataColumnType.EN_NUMBER;
                case "currency":
                    return eDataColumnType.EN_CURRENCY;
                case "percentage":
                    return eDataColumnType.EN_PERCENTAGE;
                case "date":
                    return eDataColumnType.EN_DATE;
                case "datetime":
                    return eDataColumnType.EN_DATETIME;
                case "time":
                    return eDataColumnType.EN_TIME;
                default:
                    return eDataColumnType.EN_UNKNOWN;
            }
        }

        /// <summary>
        /// Turns a column's type into an Excel number format code. Currency "0,0.00" shows 1234.5
        /// as 1,234.50, percentage "0.0%" shows 0.125 as 12.5%, and "@" stores entries as text.
        /// With no types at all every column is General. A header with no type entry while others
        /// have one throws a key lookup error, and the General value set beforehand is returned.
        /// </summary>
        private string GetNumberFormat(string ColumnHeaderText, Dictionary<string, eDataColumnType> ColumnTypeMap)
        {
            string numberFormat = string.Empty;
            try
            {
                numberFormat = "General";
                if (ColumnTypeMap.Count <= 0)
                    return numberFormat;

                switch (ColumnTypeMap[ColumnHeaderText])
                {
                    case eDataColumnType.EN_UNKNOWN:
                        numberFormat = "General";
                        break;

                    case eDataColumnType.EN_TEXT:
                        numberFormat = "@";
                        break;

                    case eDataColumnType.EN_NUMERIC:
                        numberFormat = "0";
                        break;

                    case eDataColumnType.EN_NUMBER:
                        numberFormat = "0.0";
                        break;

                    case eDataColumnType.EN_CURRENCY:
                        numberFormat = "0,0.00";
                        break;

                    case eDataColumnType.EN_PERCENTAGE:
                        numberFormat = "0.0%";
                        break;

                    case eDataColumnType.EN_DATE:
                        numberFormat = "MM/DD/YYYY";
                        break;

                    case eDataColumnType.EN_DATETIME:
                        numberFormat = "MM/DD/YYYY hh:mm:ss";
                        break;

                    case eDataColumnType.EN_TIME:
                        numberFormat = "h:mm:ss A/P";
                        break;

                    default:
                        numberFormat = "General";
                        break;
                }

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return numberFormat;
        }

        /// <summary>
        /// Returns the downloaded template's local path, or an empty string when the download fails
        /// or throws.
        /// </summary>
        private string DownLoadExclTemplate(string ImageID)
        {
            string TemplatePath = string.Empty;
            try
            {
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING, false);
                SmartUtil.DownloadMasterTemplateFile(ImageID, ref TemplatePath);
                ProgressBar.End();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return TemplatePath;
        }

        /// <summary>
        /// Matches open workbook names exactly and with case; returns null when no open workbook
        /// has the name.
        /// </summary>
        private Workbook GetActiveWorkbook(string Name)
        {
            Workbook oActiveWorkbook = null;
            try
            {
                IEnumerator w = _ApplicationObject.Workbooks.GetEnumerator();
                while (w.MoveNext())
                {
                    Workbook wb = (Workbook)w.Current;
                    if (string.Equals(wb.Name, Name))
                    {
                        oActiveWorkbook = wb;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oActiveWorkbook;
        }

        /// <summary>
        /// Runs only when no session exists. SBDXO is opened with Excel only when the per-user
        /// registry flag is present and true; without the value nothing happens.
        /// </summary>
        private void LaunchSBDXO()
        {
            try
            {
                if (!SIManager.Instance.CheckSession)
                {
                    // Auto open SBDXO with Excel
                    object oLaunchP = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Globals.RegPath_SODI, Globals.RegKey_Launch_SBDXO_With_Office);
                    if (oLaunchP != null)
                    {
                        if (Converter.ToBool((string)oLaunchP))
                            SBDXOHelper.OpenSBDXO();
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
