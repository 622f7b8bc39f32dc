/*
 * Drives the confirmation dialog for a batch of correspondence transactions. It lists every
 * confirmed recipient, shows the settings of the selected one, and lets the user preview one
 * document or all of them, pick a printer and trays, and then accept or cancel. The caller must
 * set CorrTransList and UserId before the form loads, because Load and most handlers read the
 * first transaction's Settings to decide the send method, the button texts and which printer
 * controls appear. Previews run as background tasks and reach controls only through the Set*
 * helpers, which marshal onto the UI thread with Invoke. Printer names, tray names and kinds,
 * duplex ability and the user's last choices are kept in an XML cache file under the roaming
 * application-data folder. That file is rebuilt from the installed printers when it is missing or
 * on refresh, and rewritten on Print.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;
using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
using Tortaza.SmartOffice.Client.XceedLibEx;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    partial class Form_Main : SmartForm
    {
        #region DataMembers

        /// <summary>
        /// These delegate types let the Set* helpers re-enter themselves through Control.Invoke
        /// when a preview task calls them; SetPreviewAllBtn reuses SetStatusDelegate because it has
        /// the same single-string signature.
        /// </summary>
        public delegate void SetFocusDelegate();
        public delegate void SetDisableDelegate(bool param);
        public delegate void SetStatusDelegate(string param);

        /// <summary>
        /// Resolves header and footer ids to display titles for the settings pane in
        /// DisplayDetails.
        /// </summary>
        DataHelper _DataHelper = new DataHelper();
        
        // PreviewAll Folder: Used for storing letters
        string _PreviewAllFolder = string.Empty;

        // Logged in user ID
        string _UserId = string.Empty;

        // Dictionary: containing confirmed recipients per PRUHelpers 
        Dictionary<string, CorrTransactionHelper> _TransList = null;

        // Printer => TrayKind dictionary
        Dictionary<string, int> _PrinterTrays = null;

        // Printers cache
        string PrinterCachePath = string.Empty;

        // Last selected 
        string _LastSelectedPriter = string.Empty;
        /// <summary>
        /// Tray names restored by LoadPrintersFromCache from the cache's id 1 and id 2 entries.
        /// comboBox_printer_SelectedIndexChanged applies them once and then empties them, so they
        /// only steer the first tray load after a cache read.
        /// </summary>
        string _LastSelectedTray1 = string.Empty;
        string _LastSelectedTray2 = string.Empty;

        // Last print both side value - cached
        private bool _Chkprintbothsideval = false;

        // Printer print both side
        private bool _PrintonBothside = false;
        #endregion

        #region Properties
        /// <summary>
        /// Write-only input that must hold at least one entry before the form loads, because the
        /// first entry's Settings decides the send method, button texts and printer layout for the
        /// whole batch.
        /// </summary>
        public Dictionary<string, CorrTransactionHelper> CorrTransList
        {
            set { _TransList = value; }
        }

        /// <summary>
        /// Passed to SBDXOSession.CheckUserSession before each preview, preview-all and print; a
        /// failed check makes the handler return without doing anything.
        /// </summary>
        public string UserId
        {
            set { _UserId = value; }
        }

        /// <summary>
        /// Duplex result of the dialog. The printer combo handler sets it from CanDuplex for the
        /// chosen printer, and Print overwrites it with the checkbox state so the caller reads the
        /// user's final choice.
        /// </summary>
        public bool PrintOnBothSide
        {
            get { return _PrintonBothside; }
            set { _PrintonBothside = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// PrinterCachePath is read by every cache helper; WriteCacheFile builds the same folder
        /// and file name on its own, so the two places have to stay in step.
        /// </summary>
        public Form_Main()
        {
            // Printer cache path
            PrinterCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
                                , "Tortaza Inc"
                                , "SmartBinderPro"
                                , "Printers.xml");

            //Required designer variable.
            InitializeComponent();

            Initialize();      
        }
    
        /// <summary>
        /// Initialization
        /// </summary>
        private void Initialize()
        {
            try
            {
                label_status.TextAlign = ContentAlignment.TopLeft;
            }
            catch (Exception e) { Util.LogException(e); }
        }

        /// <summary>
        /// Load
        /// </summary>
        private void Form_Main_Load(object sender, EventArgs e)
        {
            // Order matters here. InitPrinterView must fill the printer list, and through the
            // selection fire the tray handler, before SetDisable(false) enables the panel. On a
            // first run with no cache file, the view is built from the live printer list before
            // the cache is generated.
            try
            {
                // Window Message Box
                Icon = Resources.ezlogo;

                // Set Top Most
                ShowInTaskbar = true;
                // Shows the form in the taskbar and forces it to the top with focus so it does not
                // open behind other windows; Shown repeats this once the form is visible.
                this.SetTopLevel(true);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);

                // Clean Ups
                richTextBox_settings_keys.BorderStyle = BorderStyle.None;
                // The settings panes stay enabled so their text is drawn normally, but they are
                // read-only and out of the tab order; their Enter handlers hand focus on to the
                // contact list.
                richTextBox_settings_keys.ReadOnly = true;
                richTextBox_settings_keys.Enabled = true;
                richTextBox_settings_keys.TabStop = false;

                richTextBox_settings_values.BorderStyle = BorderStyle.None;
                richTextBox_settings_values.ReadOnly = true;
                richTextBox_settings_values.Enabled = true;
                richTextBox_settings_values.TabStop = false;

                // Actual button text
                switch ((EnumInfo.eLetterSentMethod)_TransList.ElementAt(0).Value.Settings.Method)
                {
                    // EMAIL sends without printing and PREFERREDCOM previews before sending, so
                    // the main button is relabelled; every other method keeps the print label.
                    case EnumInfo.eLetterSentMethod.EMAIL: button_print.Text = ResourceHelper.BTN_TXT_SEND; break;
                    case EnumInfo.eLetterSentMethod.PREFERREDCOM: button_print.Text = ResourceHelper.BTN_TXT_PREVIEW_SEND; break;
                    default: button_print.Text = ResourceHelper.BTN_TXT_PRINT; break;
                }

                // preview might have been edit disabled
                button_preview.Text = _TransList.ElementAt(0).Value.Settings.DocReadOnly ? // Enable/disable preview and edit options 
                      ResourceHelper.BTN_TXT_PREVIEW : ResourceHelper.BTN_TXT_PREVIEW_EDIT;

                button_previewall.Text = ResourceHelper.BTN_TXT_PREVIEW_ALL;
                button_cancel.Text = ResourceHelper.BTN_TXT_CANCEL;

                // The empty default message clears the designer placeholder text in the status
                // bar.
                SetStatus();

                // Setting the printer index inside InitPrinterView fires
                // comboBox_printer_SelectedIndexChanged, which loads trays and the duplex flag.
                // Setting index 0 in InitConfirmedContacts then fills the settings pane through
                // DisplayDetails.
                InitPrinterView();
                InitConfirmedContacts();
                // Enables the panel and buttons; Preview All stays disabled when there is only one
                // recipient.
                SetDisable(false);

                // Move the printer cache file generation to background thread.This is to
                // ensure that app doesn't freezes up.

                if ( !IsPrinterCacheAvailable() )
                {
                    // Runs only when no cache file exists. RefreshCache queries printers and
                    // writes the file without touching any control, so it can run on a thread-pool
                    // task without Invoke.
                    Task.Run(() =>
                        {
                            RefreshCache();     // Generate for a new cache
                        }
                    );
                }
            }
            catch (Exception x) { Util.LogException(x); }      
            finally { Util.ProgressBar.End(); }
        }

        /// <summary>
        /// Form Shown
        /// </summary>
        private void Form_Main_Shown(object sender, EventArgs e)
        {
            // Repeats the taskbar, top-level and focus calls from Load after the form has actually
            // been displayed.
            try
            {
                // Just to make sure that the dialog shows in disablehastle mode
                ShowInTaskbar = true;
                this.SetTopLevel(true);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
            }
            catch (Exception x) { Util.LogException(x); }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Preview
        /// </summary>
        private void button_preview_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs on a thread-pool task, with the correlation transaction id as its state
                // object, which is unboxed back to long here. Every UI change inside goes through
                // SetDisable, SetStatus and SetFocus, which marshal to the UI thread.
                Action<object> action = delegate(object  CorrID )
                {
                    try
                    {
                        // The form stays disabled for the whole preview. The finally block
                        // re-enables it, clears the status and refocuses, even when the preview
                        // throws or reports failure.
                        SetDisable(true);
                        // Finds the helper that owns this recipient, then that recipient's record
                        // for the status text.
                        CorrTransactionHelper cr = GetCTHelper((long)CorrID);
                        CORRTRANSACTION_PRIMARY item = cr.ConfirmedRecipients[(long)CorrID];

                        string message = string.Format("Previewing '{0}' for {1}...",
                            ((EnumInfo.eLetterType)item.LetterType).GetText(),
                            item.ContactFullName);
                        SetStatus(message);

                        // A false result from Preview is shown to the user as a download error, so
                        // they know the document did not open.
                        if (!cr.DocHelper.Preview((long)CorrID))
                        {
                            MessageBoxEx.Show(ResourceHelper.MSG_ERROR_DOWNLOADING_DATA, ResourceHelper.APP_NAME,
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception i) { Util.LogException(i); }
                    finally { Util.LogFlush(); SetStatus(); SetDisable(false); SetFocus(); }
                };
                
                // Validate the user session
                SBDXOSession dxoSession = new SBDXOSession();
                if (!dxoSession.CheckUserSession(_UserId)) return;

                // Nothing happens when no contact is selected. The id is read here on the UI
                // thread before the task starts.
                CORRTRANSACTION_PRIMARY dm = (CORRTRANSACTION_PRIMARY)listBox_contacts.SelectedItem;
                if (dm != null) 
                {
                    Util.LogMessage("Preview started for : " + dm.ContactFullName);
                    Task x = new Task(action, dm.CorrTransactionID);
                    x.Start(); 
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// PreviewAll
        /// </summary>
        private void button_previewall_Click(object sender, EventArgs e)
        {
            try
            {
                // Action routine
                Action action = delegate()
                {
                    try
                    {
                        // The form stays locked for the whole merge and preview. The finally block
                        // restores the status, controls, the Preview All label and focus, whether
                        // the merge finishes, is stopped or throws.
                        SetDisable(true);

                        string message = string.Format("Previewing letter for all {0} recipients...",
                                           listBox_contacts.Items.Count);
                        SetStatus(message);
                        // Must follow SetDisable(true) because it re-enables this one button:
                        // showing the cancel text, it becomes the stop control while the rest of
                        // the form is locked. The first transaction's method then picks labels
                        // (LABEL) or letters plus envelopes (any other method) for the whole
                        // batch.
                        SetPreviewAllBtn(ResourceHelper.BTN_TXT_CANCEL_PREVIEW_ALL);

                        // Transaction type
                        if (_TransList.ElementAt(0).Value.Settings.Method == (int)EnumInfo.eLetterSentMethod.LABEL)
                            PreviewAllLabels();
                        else
                            PreviewAllLetters();
                    }
                    catch (Exception i) { Util.LogException(i); }
                    finally { Util.LogFlush(); SetStatus(); SetDisable(false); SetPreviewAllBtn(ResourceHelper.BTN_TXT_PREVIEW_ALL); SetFocus(); }
                };

                // Continue the main proceedings
                if (button_previewall.Text == ResourceHelper.BTN_TXT_PREVIEW_ALL)
                {
                    // Validate the user session
                    SBDXOSession dxoSession = new SBDXOSession();
                    if (!dxoSession.CheckUserSession(_UserId)) return;

                    Util.LogMessage("PreviewAll started.");
                    // The stop flag lives on the shared SIHelper instance, so it is cleared before
                    // each run; otherwise a stop request left from the previous run would still be
                    // set.
                    SIHelper.Instance.StopPreviewAll = false;   // Reset
                    Task x = new Task(action);
                    x.Start();
                }
                else
                {
                    // The button text tells the two states apart: while a run is active it shows
                    // the cancel text, and a click only raises the shared stop flag; the running
                    // task is not awaited here.
                    SIHelper.Instance.StopPreviewAll = true;    // Stop processing
                }
            }
            catch (Exception x) { Util.LogException(x); }        
        }

        /// <summary>
        /// Print/Send
        /// </summary>
        private void button_print_Click(object sender, EventArgs e)
        {
            // Writes the chosen printer, tray kinds and duplex choice into every transaction
            // helper, saves them to the cache, then closes with OK. For EMAIL the printer combo is
            // hidden, so after the session check the dialog closes with OK straight away.
            try
            {
                // Validate the user session
                SBDXOSession dxoSession = new SBDXOSession();
                if (!dxoSession.CheckUserSession(_UserId)) return;

                Util.LogMessage("Print/Send started.");
                // Update confirmed settings - printer
                if (comboBox_printer.Visible)
                {
                    // The printer list may come from a stale cache. If the chosen name is no
                    // longer installed, the cache is rebuilt and the view reloaded, and the form
                    // stays open so the user can pick again.
                    if (!Printer.GetInstalledPrinters().Contains(comboBox_printer.SelectedItem.ToString()))
                    {
                        // if user tries printing with documents in cache not present locally
                        MessageBoxEx.Show(ResourceHelper.MSG_RELOADPRINTERS,
                            ResourceHelper.APP_NAME,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // reset printers cache
                        ResetPrintersNTrays();
                        return;
                    }

                    // One printer choice applies to every transaction in the batch.
                    foreach (CorrTransactionHelper ch in _TransList.Values)
                    {
                        ch.SelectedPrinter = comboBox_printer.SelectedItem.ToString();
                    }

                    // first page tray
                    if (comboBox_firstPage_tray.Visible
                        && _PrinterTrays.Count > 0)
                    {
                        // Tray names shown in the combos are mapped back to numeric tray kinds
                        // through _PrinterTrays, and a name not in the map leaves the helpers'
                        // tray kinds untouched. These assignments must come before
                        // UpdatePrintersCache, which reloads _PrinterTrays for each printer in
                        // turn.
                        string SelectedItemName_tray1 = comboBox_firstPage_tray.SelectedItem.ToString();
                        if (_PrinterTrays.ContainsKey(SelectedItemName_tray1))
                        {
                            foreach (CorrTransactionHelper ch in _TransList.Values)
                            {
                                ch.FirstPageTrayKind = _PrinterTrays[SelectedItemName_tray1];
                            }
                        }
                    }

                    // other pages tray
                    if (comboBox_otherPages_Tray.Visible
                        && _PrinterTrays.Count > 0)
                    {
                        string SelectedItemName_Tray2 = comboBox_otherPages_Tray.SelectedItem.ToString();
                        if (_PrinterTrays.ContainsKey(SelectedItemName_Tray2))
                        {
                            foreach (CorrTransactionHelper ch in _TransList.Values)
                            {
                                ch.OtherPagesTrayKind = _PrinterTrays[SelectedItemName_Tray2];
                            }
                        }
                    }

                    // Update the last used printers in the cache file.
                    if (IsPrinterCacheAvailable())
                    {
                        // The cache is rewritten from the combo's current printer list. For LABEL
                        // and PREFERREDCOM the tray combos are never filled, so empty tray names
                        // are passed and no tray gets an id in the file.
                        var printerList = from items in comboBox_printer.Items.Cast<string>()
                                          select items;

                        UpdatePrintersCache(printerList.ToArray()
                                            , comboBox_printer.SelectedItem.ToString()
                                            , comboBox_firstPage_tray.Items.Count > 0 ? comboBox_firstPage_tray.SelectedItem.ToString() : string.Empty
                                            , comboBox_otherPages_Tray.Items.Count > 0 ? comboBox_otherPages_Tray.SelectedItem.ToString() : string.Empty
                                            , chkbox_printbothsides.Checked);
                    }

                    // Last selected print both sides value.
                    _PrintonBothside = chkbox_printbothsides.Checked;

                } //Printer combobox check closed.

                // The caller reads DialogResult together with the fields just written into the
                // helpers and PrintOnBothSide.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception x) { Util.LogException(x); }
        }
      
        /// <summary>
        /// Cancel
        /// </summary>
        private void button_cancel_Click(object sender, EventArgs e)
        {
            Util.LogMessage("Transaction Canceled.");

            // Closes without writing anything into the transaction helpers or the cache.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// listBox_contacts - SelectedIndexChanged
        /// </summary>
        private void listBox_contacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each new selection rebuilds the settings pane for the selected recipient.
            DisplayDetails();
        }

        /// <summary>
        /// richTextBox_settings_values - Enter
        /// </summary>
        private void richTextBox_settings_values_Enter(object sender, EventArgs e)
        {
            // add this to avoid shift key issue
            listBox_contacts.Focus();
        }

        /// <summary>
        /// richTextBox_settings_keys - Enter
        /// </summary>
        private void richTextBox_settings_keys_Enter(object sender, EventArgs e)
        {
            // add this to avoid shift key issue
            listBox_contacts.Focus();
        }

        /// <summary>
        /// comboBox_printer - SelectedIndexChanged
        /// </summary>
        private void comboBox_printer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The tray combos are visible only for methods other than EMAIL, LABEL and
                // PREFERREDCOM (see InitPrinterView). For those three methods a printer change
                // loads no trays and leaves the duplex flag alone.
                if (comboBox_firstPage_tray.Visible)
                {
                    // to show user something is going on
                    this.Cursor = Cursors.WaitCursor;
                    SetStatus(string.Format("Fetching available printer trays for '{0}'...", comboBox_printer.SelectedItem.ToString()));

                    // Obtain available trays for selected printer
                    if (IsPrinterCacheAvailable())
                    {
                        // Reads the cache first and queries the printer otherwise. Either way
                        // _PrinterTrays is replaced and becomes the name-to-kind map that Print
                        // uses.
                        LoadTraysFromCache(comboBox_printer.SelectedItem.ToString());
                    }
                    else
                    {
                        _PrinterTrays = Printer.GetPrinterTrays(comboBox_printer.SelectedItem.ToString());
                    }
                    
                    // Make sure all supported trays are listed here
                    comboBox_firstPage_tray.Items.Clear();
                    // Both combos offer the same tray names, in the dictionary's key order.
                    comboBox_firstPage_tray.Items.AddRange(_PrinterTrays.Keys.ToArray());

                    comboBox_otherPages_Tray.Items.Clear();
                    comboBox_otherPages_Tray.Items.AddRange(_PrinterTrays.Keys.ToArray());

                    // select code - setting of the user's last selection
                    if (comboBox_firstPage_tray.Items.Count > 0 && string.IsNullOrEmpty(_LastSelectedTray1))
                        comboBox_firstPage_tray.SelectedIndex = 0;
                    else if (comboBox_firstPage_tray.Items.Count > 0 && !string.IsNullOrEmpty(_LastSelectedTray1))
                        comboBox_firstPage_tray.SelectedIndex = comboBox_firstPage_tray.Items.IndexOf(_LastSelectedTray1);

                    // A saved tray is restored by name; if it is not among this printer's trays,
                    // IndexOf gives -1 and the combo ends with no selection. With no saved name,
                    // the first tray is chosen. The first-page combo above follows the same rule.
                    if (comboBox_otherPages_Tray.Items.Count > 0 && string.IsNullOrEmpty(_LastSelectedTray2))
                        comboBox_otherPages_Tray.SelectedIndex = 0;
                    else if (comboBox_otherPages_Tray.Items.Count > 0 && !string.IsNullOrEmpty(_LastSelectedTray2))
                        comboBox_otherPages_Tray.SelectedIndex = comboBox_otherPages_Tray.Items.IndexOf(_LastSelectedTray2);

                    // Force reset
                    _LastSelectedTray1 = string.Empty;
                    // Cleared after first use, so a later printer change starts from the first
                    // tray instead of applying a tray name saved for a different printer.
                    _LastSelectedTray2 = string.Empty;

                    // Print both side
                    _PrintonBothside = CanDuplex(comboBox_printer.SelectedItem.ToString());

                    // A duplex-capable printer enables and ticks the checkbox; otherwise the
                    // checkbox is disabled and cleared. At startup InitPrinterView then replaces
                    // the tick with the cached user value.
                    if (!_PrintonBothside)
                    {
                        chkbox_printbothsides.Enabled = false;
                        chkbox_printbothsides.Checked = false;
                    }
                    else
                    {
                        chkbox_printbothsides.Enabled = true; 
                        chkbox_printbothsides.Checked = true;
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }
            finally { this.Cursor = Cursors.Default; SetStatus(); }
        }

        /// <summary>
        /// label_refreshcache - Click
        /// </summary>
        private void button_refreshcache_Click(object sender, EventArgs e)
        {
            // Rebuilds the cache from the installed printers and reloads the printer view. Saved
            // selections are lost because RefreshCache writes no selected markers.
            try
            {
                ResetPrintersNTrays();
            }
            catch (Exception x) { Util.LogException(x); }
        }

        #endregion
     
        #region Functions

        /// <summary>
        /// Printer information
        /// </summary>
        private void InitPrinterView()
        {
            // Runs from Load and again from ResetPrintersNTrays. It appends printers without
            // clearing the combo, so a caller must empty the combos first.
            try
            {
                switch ((EnumInfo.eLetterSentMethod)_TransList.ElementAt(0).Value.Settings.Method)
                {
                    // EMAIL needs no printer, so the printer, tray and duplex rows are hidden. The
                    // refresh button also stays hidden, since it is only shown when the printer
                    // combo is visible.
                    case EnumInfo.eLetterSentMethod.EMAIL:
                        { 
                            label_printer_text.Visible = false; comboBox_printer.Visible = false; // Automatically rearragned:
                            label_firstPage_tray.Visible = false; comboBox_firstPage_tray.Visible = false; // Trays
                            label_otherPages_tray.Visible = false; comboBox_otherPages_Tray.Visible = false; // and
                            label_printbothsides.Visible = false; chkbox_printbothsides.Visible = false; // print both side options
                        }
                        break;

                    case EnumInfo.eLetterSentMethod.LABEL:
                    case EnumInfo.eLetterSentMethod.PREFERREDCOM :
                        {   // No label printer, move printer and refresh cache under other page tray                           
                            // Only the printer row remains. It takes the position of the Other
                            // Pages Tray row (y 320 in the designer layout), and the refresh
                            // button moves to the same height.
                            label_firstPage_tray.Visible = false; comboBox_firstPage_tray.Visible = false;
                            label_otherPages_tray.Visible = false;
                            comboBox_otherPages_Tray.Visible = false;
                            label_printbothsides.Visible = false; chkbox_printbothsides.Visible = false;
                            label_printer_text.Location = label_otherPages_tray.Location;
                            comboBox_printer.Location = comboBox_otherPages_Tray.Location;
                            button_refreshcache.Location = new Point(button_refreshcache.Location.X, comboBox_otherPages_Tray.Location.Y);
                        }
                        break;
                }

                // no need to load trays here. Should be loaded on selection of printer
                if (comboBox_printer.Visible)
                {
                    // Any method not handled above keeps all rows. From here on the printer combo
                    // is visible.
                    label_printbothsides.Text = ResourceHelper.LBL_PRINTONBOTHSIDE;
                    button_refreshcache.Visible = true;
                    button_refreshcache.BackgroundImage = Resources.Refresh;
                    
                    // Load printers from cache if avaialbale
                    string[] availablePrinters = null;
                    // LoadPrintersFromCache also sets _LastSelectedPriter, the saved tray names
                    // and _Chkprintbothsideval, so it has to run before the selection below. It
                    // returns null for a missing file or one with no printers, and the installed
                    // list is used instead.
                    if (IsPrinterCacheAvailable())
                    {
                        availablePrinters = LoadPrintersFromCache();
                    }                   
                    if (availablePrinters == null)
                    {
                        availablePrinters = Printer.GetInstalledPrinters();
                    }
                    
                    // Fill the printers list.
                    comboBox_printer.Items.AddRange(availablePrinters);

                    // Selected selection
                    int printer_selected_index = 0;
                    string printer_default = string.Empty;

                    // The default selection is index 0, or the transaction's SelectedPrinter when
                    // that printer is in the list. Example: printers [A, B, C] with
                    // SelectedPrinter B give index 1.
                    if (!string.IsNullOrEmpty(_TransList.ElementAt(0).Value.Settings.SelectedPrinter))
                    { 
                        // finally fetch the default printer name for the parent (if any)
                        string fetchPrinter = _TransList.ElementAt(0).Value.Settings.SelectedPrinter;
                        if (availablePrinters.ToList<string>().Contains(fetchPrinter))
                        {
                            // Select index
                            printer_selected_index = availablePrinters.ToList<string>().IndexOf(fetchPrinter);

                            // Hold default
                            printer_default = _TransList.ElementAt(0).Value.Settings.SelectedPrinter;
                        }
                    }

                    // Retrive the last selected printer
                    if (string.IsNullOrEmpty(_LastSelectedPriter))
                    {
                        // A printer marked selected in the cache overrides the transaction
                        // default: with C marked, IndexOf gives 2. Assigning SelectedIndex fires
                        // comboBox_printer_SelectedIndexChanged whenever the index actually
                        // changes.
                        comboBox_printer.SelectedIndex = printer_selected_index;
                    }
                    else
                    {
                        comboBox_printer.SelectedIndex = comboBox_printer.Items.IndexOf(_LastSelectedPriter);
                    }

                    Util.LogMessage("Previous value for Chkprintbothsideval: " + _Chkprintbothsideval.ToString());

                    // The cached checkbox state replaces the tick the combo handler just set. The
                    // checkbox is then forced off and disabled when the selected printer cannot
                    // print both sides.
                    chkbox_printbothsides.Checked = _Chkprintbothsideval;

                    if ( !_PrintonBothside )
                    {
                        chkbox_printbothsides.Enabled = false;
                        chkbox_printbothsides.Checked = false;
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Initialize confirmed recipients
        /// </summary>
        private void InitConfirmedContacts()
        {
            try
            {
                // Recipients from every transaction helper are merged into one list. The list box
                // is sorted, so display order follows the items' text, not the helpers' order.
                listBox_contacts.Items.Clear();

                foreach (CorrTransactionHelper rh in _TransList.Values)
                {
                    if (rh.ConfirmedRecipients.Count > 0)
                        listBox_contacts.Items.AddRange(((CORRTRANSACTION_PRIMARY[])rh.ConfirmedRecipients.Values.ToArray()));
                }

                // Selecting the first entry fires SelectedIndexChanged, which fills the settings
                // pane.
                listBox_contacts.SelectedIndex = 0;     // Select default entry
                label_recipients.Text = listBox_contacts.Items.Count.ToString();
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Any selected item
        /// </summary>
        private void DisplayDetails()
        {
            try
            {
                // The key and value panes are rebuilt together. Each AppendSettings call adds one
                // row to both panes, so the rows stay aligned.
                CORRTRANSACTION_PRIMARY dm = (CORRTRANSACTION_PRIMARY) listBox_contacts.SelectedItem;
                if (dm != null)
                {
                    richTextBox_settings_keys.Clear();
                    richTextBox_settings_values.Clear();

                    string header = string.Empty;
                    // The method and the email settings come from the owning helper; the template
                    // details come from the recipient record.
                    CorrTransactionHelper rh = GetCTHelper(dm.CorrTransactionID);

                    AppendSettings("Selected Method", ((EnumInfo.eLetterSentMethod)rh.Settings.Method).GetText());

                    AppendSettings("Template Name", dm.LetterTitle);
                    AppendSettings("Letter Type", ((EnumInfo.eLetterType)dm.LetterType).GetText());

                    // Header and footer ids are turned into titles through DataHelper; the same
                    // variable carries each result into its row.
                    string id = dm.CNTLetterHeaderIDTxt;
                    header = _DataHelper.GetLetterTileById(id);
                    AppendSettings("Header Name", header);

                    id = dm.CNTLetterFooterIDTxt;
                    header = _DataHelper.GetLetterTileById(id);
                    AppendSettings("Footer Name", header);

                    // The branch follows the recipient's own contact method, which can differ from
                    // the method in the helper's Settings shown in the first row.
                    if (dm.ContactMethod == (int)EnumInfo.eLetterSentMethod.EMAIL)
                    {
                        AppendSettings("E-Mail Subject", rh.Settings.EmailSubject);

                        // Sending as HTML body takes precedence over PDF; with neither flag set,
                        // the attachment is RTF.
                        header = rh.Settings.EmailAsHTML ? "Send form letter as e-mail body" :
                                      rh.Settings.EmailPDF ? "Send form letter as e-mail attachment(PDF)" : "Send form letter as e-mail attachment(RTF)";
                        AppendSettings("E-Mail Format", header);

                        // Counts the filled slots among the four optional attachments: slots 1 and
                        // 3 set give "2 Attachments", none gives "None".
                        int count = 0;
                        if (!string.IsNullOrEmpty(rh.Settings.EmailAttachment1)) count++;
                        if (!string.IsNullOrEmpty(rh.Settings.EmailAttachment2)) count++;
                        if (!string.IsNullOrEmpty(rh.Settings.EmailAttachment3)) count++;
                        if (!string.IsNullOrEmpty(rh.Settings.EmailAttachment4)) count++;

                        header = count == 0 ? "None" : string.Format("{0} Attachments", count);
                        AppendSettings("E-Mail Attachments", header);
                    }
                    else
                    {   
                        // The first-page-only flags apply to form letters. Other letter types show
                        // an empty value but still add the row, which keeps both panes aligned.
                        header = dm.LetterType == (int)EnumInfo.eLetterType.FORM_LETTER ?
                                      (dm.CNTLetterHPF ? "Yes" : "No") : string.Empty;
                        AppendSettings("Header First Page only", header);

                        header = dm.LetterType == (int)EnumInfo.eLetterType.FORM_LETTER ?
                                     (dm.CNTLetterFFP ? "Yes" : "No") : string.Empty;
                        AppendSettings("Footer First Page only", header);
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Acutal settings - Append
        /// </summary>
        private void AppendSettings(string key, string value)
        {
            // Each key and value is followed by a blank line. The value is truncated to the values
            // box width in its font, so it cannot wrap onto a second line and push later values
            // out of line with their keys.
            try
            {
                richTextBox_settings_keys.SelectionFont = new Font(richTextBox_settings_keys.Font, FontStyle.Regular);
                richTextBox_settings_keys.AppendText(key + Environment.NewLine + Environment.NewLine);

                string text = value.Truncate(richTextBox_settings_values.Font, richTextBox_settings_values.Width);
                // The values pane uses the keys pane's font, so both columns render alike.
                richTextBox_settings_values.SelectionFont = new Font(richTextBox_settings_keys.Font, FontStyle.Regular);
                richTextBox_settings_values.AppendText(text + Environment.NewLine + Environment.NewLine);
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Set progess thread safe
        /// </summary>
        private void SetStatus(string message = "")
        {
            try
            {
                // Can be called from any thread: off the UI thread it re-enters itself through
                // Invoke, which blocks the caller until the label is updated. Refresh repaints the
                // label at once, because the UI thread may be busy before the next normal paint.
                if (InvokeRequired) Invoke(new SetStatusDelegate(SetStatus), new object[] { message });
                else
                {
                    label_status.Text = message;
                    label_status.Refresh();
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }

        private void SetDisable(bool flag = true)
        {
            try
            {
                // panel_main holds the settings panes, the printer controls and the contact list.
                // With a single recipient Preview All is off whatever the flag is. The AppStarting
                // cursor marks that a task is running.
                if (InvokeRequired) Invoke(new SetDisableDelegate(SetDisable), new object[] { flag });
                else
                {
                    panel_main.Enabled = !flag;
                    button_print.Enabled = !flag;
                    button_preview.Enabled = !flag;
                    button_cancel.Enabled = !flag;
                    button_previewall.Enabled = listBox_contacts.Items.Count == 1 ? false : !flag;

                    this.Cursor = flag ? Cursors.AppStarting : Cursors.Default;
                }
            }
            catch (Exception x) { Util.LogException(x); this.Cursor = Cursors.Default; }
        }

        private void SetPreviewAllBtn(string btnText)
        {
            try
            {
                // Always enables the button, so it has to be called after SetDisable whenever the
                // button must stay usable.
                if (InvokeRequired) Invoke(new SetStatusDelegate(SetPreviewAllBtn), new object[] { btnText });
                else
                {
                    button_previewall.Enabled = true;
                    button_previewall.Text = btnText;
                }
            }
            catch (Exception x) { Util.LogException(x); this.Cursor = Cursors.Default; }
        }

        private void SetFocus()
        {
            try
            {
                // BugFix: PreviewAll generated documents should always in focus
                if (InvokeRequired) Invoke(new SetFocusDelegate(SetFocus));
                else
                {
                    // Called at the end of each preview task to bring the dialog back to the front
                    // with focus.
                    this.SetTopLevel(true);
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Current PRU Info
        /// </summary>
        private CorrTransactionHelper GetCTHelper(long corrTransId)
        {
            // Scans the helpers in dictionary order and returns the first one whose confirmed
            // recipients include the id. Returns null when none matches or when the scan throws.
            CorrTransactionHelper refHelper = null;

            try
            {
                for (int index = 0; index < _TransList.Count; index++)
                {
                    if (_TransList.ElementAt(index).Value.HasConfirmedRecipient(corrTransId))
                    {
                        refHelper = _TransList.ElementAt(index).Value;
                        break;
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }

            return refHelper;
        }

        /// <summary>
        /// Preview All - cleanup content
        /// </summary>
        private string GetPreviewAllFolder(bool clearcontent = true)
        {
            // The folder is created once per dialog and then reused. Later calls only empty it
            // (clearcontent defaults to true), so each Preview All starts from an empty folder.
            // Returns an empty string if creation fails.
            string sfolder = string.Empty;

            try
            {
                if (Directory.Exists(_PreviewAllFolder))
                {
                    if (clearcontent) Util.ClearFolder(_PreviewAllFolder);
                    return _PreviewAllFolder;
                }

                string appendFolderName = string.Empty;
                foreach (string id in _TransList.Keys)
                {
                    // The name joins the first eight characters of each transaction key with '-':
                    // keys starting ab12cd34 and 9f8e7d6c give ab12cd34-9f8e7d6c. Every key
                    // therefore needs at least eight characters.
                    appendFolderName += (id.Substring(0, 8) + "-");
                }
                appendFolderName = appendFolderName.TrimEnd(new char[] { '-' });

                // Placed under the temp directory that Util returns for the PREVIEWALL type.
                string path = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PREVIEWALL),
                                              appendFolderName);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                _PreviewAllFolder = path;

                sfolder = _PreviewAllFolder;
            }
            catch (Exception x) { Util.LogException(x); }

            return sfolder;
        }

        /// <summary>
        /// Preview All Letters
        /// </summary>
        private void PreviewAllLetters()
        {
            try
            {
                // Folder setup
                string folder = GetPreviewAllFolder();

                // The document list
                string guidName = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(8);
                // Both merged files share one eight-character unique suffix, so the letters and
                // envelopes of one run are paired and their names differ from any earlier run's.
                string formLtrPath = Path.Combine(folder, (EnumInfo.eLetterType.FORM_LETTER.ToString() + "_" +
                                                   guidName + EnumInfo.eLetterFormat.MSWORD.GetExtension()));
                string envPath = Path.Combine(folder, (EnumInfo.eLetterType.ENVELOPE.ToString() + "_" +
                                                   guidName + EnumInfo.eLetterFormat.MSWORD.GetExtension()));

                // Use First letters template for return template 
                Word obj = new Word();
                foreach (CorrTransactionHelper rh in _TransList.Values)
                {
                    // Get docs path
                    string letterPath = string.Empty; 
                        string envelopePath = string.Empty;
                    // The helper fills both paths by ref; a path that stays empty or names a
                    // missing file is skipped.
                    rh.DocHelper.GetAllLetters(ref letterPath, ref envelopePath);

                    // # Append form letters
                    if (File.Exists(letterPath))
                    {
                        // The first existing letter is copied to become the combined file, and
                        // each later one is appended to it; envelopes follow the same rule in
                        // their own file. The result keeps the helpers' dictionary order.
                        if (File.Exists(formLtrPath)) obj.AppendDocument(letterPath, formLtrPath);
                        else Tortaza.SmartOffice.Client.SmartOfficeClientLib.IO.File.Copy(letterPath, formLtrPath, true);
                    }

                    // # Append envelopes
                    if (File.Exists(envelopePath))
                    {
                        if (File.Exists(envPath)) obj.AppendDocument(envelopePath, envPath);
                        else Tortaza.SmartOffice.Client.SmartOfficeClientLib.IO.File.Copy(envelopePath, envPath, true);
                    }
                }

                // # Preview
                bool flag = false;
                MSWordHelper helper = new MSWordHelper();
                // Each combined file is previewed only if at least one source file existed; both
                // calls receive the same flag by ref.
                if (File.Exists(formLtrPath)) helper.Preview(formLtrPath, true, ref flag);
                if (File.Exists(envPath)) helper.Preview(envPath, true, ref flag);
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Preview All Labels
        /// </summary>
        private void PreviewAllLabels()
        {
            try
            {
                // Folder setup
                string folder = GetPreviewAllFolder();

                // The document list
                string guidName = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(8);
                string labelPath = Path.Combine(folder, (EnumInfo.eLetterType.LABEL.ToString() + "_" +
                                                   guidName + EnumInfo.eLetterFormat.MSWORD.GetExtension()));

                // Use First letters template for return template 
                Word obj = new Word();
                foreach (CorrTransactionHelper rh in _TransList.Values)
                {
                    // One label document per helper, merged like the letters: the first is copied
                    // and the rest are appended. Nothing is previewed when no helper produced a
                    // label file.
                    string label = rh.DocHelper.GetAllLabels();

                    // # Append form letters
                    if (File.Exists(label))
                    {
                        if (File.Exists(labelPath)) obj.AppendDocument(label, labelPath);
                        else Tortaza.SmartOffice.Client.SmartOfficeClientLib.IO.File.Copy(label, labelPath, true);
                    }
                }

                // # Preview
                bool flag = false;
                MSWordHelper helper = new MSWordHelper();
                if (File.Exists(labelPath)) helper.Preview(labelPath, true, ref flag);
            }
            catch (Exception x) { Util.LogException(x); }
        }

        /// <summary>
        /// Check if cache is available
        /// </summary>
        /// <returns></returns>
        private bool IsPrinterCacheAvailable()
        {
            bool isAvailable = false;

            try
            {
                // Only the file's existence is checked here; parse errors are caught and logged by
                // each loader.
                isAvailable = File.Exists(PrinterCachePath);
            }
            catch (Exception x) { Util.LogException(x); }

            return isAvailable;
        }

        /// <summary>
        /// Fetch trays from the printer cache file
        /// </summary>
        private void LoadTraysFromCache(string PrinterName)
        {
            try
            {
                if ( File.Exists(PrinterCachePath) )
                {
                    // Load file wise
                    XDocument doc = XDocument.Load(PrinterCachePath);
                    // Selects the Tray children of the first printer element whose Name matches,
                    // in the layout written by UpdatePrintersCache and RefreshCache.
                    var query = doc.XPathSelectElements("//printer").Where(x => x.Element("Name").Value == PrinterName).Select(x => x.Descendants("Tray"))
                                 .FirstOrDefault();  

                    // A fresh dictionary replaces the old map, so trays of a previously loaded
                    // printer never carry over.
                    _PrinterTrays = new Dictionary<string, int>();
                    foreach (XElement node in query)
                    {                        
                        _PrinterTrays.Add(node.Element("Name").Value, Convert.ToInt32(node.Element("TrayKind").Value));
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }
        }
        
        /// <summary>
        /// Fetch printers from the printer cache file
        /// </summary>
        private string[] LoadPrintersFromCache()
        {
            string[] printersarray = null;

            try
            {
                if (File.Exists(PrinterCachePath))
                {
                    // Besides returning every cached printer name in file order, this restores the
                    // user's last choices from the printer marked selected="true": its name, its
                    // Chkprintbothsideval and the names of its trays carrying id 1 and id 2.
                    var query = (from xmlelements in XDocument.Load(PrinterCachePath).Elements("Printers").Elements("printer")
                                select xmlelements);

                    // Return null if no printers are returned.
                    if (query == null || query.Count() == 0)
                    {
                        // Null, not an empty array, tells InitPrinterView to fall back to the
                        // installed printers.
                        return printersarray;
                    }
                    else
                    {
                        // Get the list of printer names.
                        printersarray = query.Select(Printers => Printers.Element("Name").Value).ToArray<string>();

                        // Only one printer will be selected. So just pick the first one with "selected" attribute set to true.
                        var selectedprinters = from selectedprinterlist in query
                                               where selectedprinterlist.Attribute("selected") != null && Convert.ToBoolean(selectedprinterlist.Attribute("selected").Value)
                                               select selectedprinterlist;

                        // With no selected marker, as in a file written by RefreshCache, every
                        // last-choice field ends empty or false.
                        _LastSelectedPriter = selectedprinters.Count() > 0 ? selectedprinters.First().Element("Name").Value : string.Empty;

                        // get the printboth side value.
                        _Chkprintbothsideval = selectedprinters.Count() > 0 && selectedprinters.First().Element("Chkprintbothsideval") != null 
                                                ? selectedprinters.First().Element("Chkprintbothsideval").Value.ToBool() 
                                                : false ; 

                        // Get all the trays corresponding to the above printer and load them into the drop-down boxes.
                        var tray1selected = from tray1 in selectedprinters.Descendants("Tray")
                                             where tray1.Attribute("id") != null && tray1.Attribute("id").Value == "1"
                                             select tray1.Element("Name").Value;

                        // Example: a printer with tray A marked id 1 and tray B marked id 2 sets
                        // _LastSelectedTray1 to A and _LastSelectedTray2 to B. When both combos
                        // used the same tray only id 1 exists, so tray 2 stays empty and its combo
                        // falls back to the first entry.
                        _LastSelectedTray1 = tray1selected.Count() > 0 ? tray1selected.Single() : string.Empty;

                        var tray2selected = from tray1 in selectedprinters.Descendants("Tray")
                                             where tray1.Attribute("id") != null && tray1.Attribute("id").Value == "2"
                                             select tray1.Element("Name").Value;

                        _LastSelectedTray2 = tray2selected.Count() > 0 ? tray2selected.Single() : string.Empty;
                    }
                }
            }
            catch (Exception x) { Util.LogException(x); }

            return printersarray;
        }

        /// <summary>
        /// Update the last selected printer in the cache file
        /// </summary>
        private void UpdatePrintersCache(string[] printers, 
                                          string Selectedprinter, 
                                          string SelectedTray1 , 
                                          string SelectedTray2,
                                          bool Chkprintbothsideval)
        {
            // Rewrites the whole cache with one printer element per name in the combo: Name,
            // PrintOnBothSide queried live from Printer.CanDuplex, the Chkprintbothsideval
            // checkbox value, and a Tray list with Name and TrayKind. The chosen printer and its
            // chosen trays get selected markers, which LoadPrintersFromCache reads back.
            try
            {
                // Fetch the printers.
                var printerroot = new XElement("Printers"); XElement currprinteroot = null;
                foreach (string printer in printers )
	            {
                    currprinteroot = new XElement("printer");

                    // Set the given printer as the last selected printer.
                    if (String.Equals(Selectedprinter, printer))
                        currprinteroot.Add(new XAttribute("selected", "true"));

                    currprinteroot.Add(new XElement("Name", printer));

                    // Add a print both side tag for the printer
                    currprinteroot.Add(new XElement("PrintOnBothSide", Printer.CanDuplex(printer)));

                    // save last print both side value set is saved.
                    currprinteroot.Add(new XElement("Chkprintbothsideval",Chkprintbothsideval));

                    // Fetch the trays of this printer.
                    LoadTraysFromCache(printer);

                    // The trays written here come from LoadTraysFromCache just above, that is from
                    // the current cache file rather than from the printer. That is why Print calls
                    // this only when the file exists. _PrinterTrays is overwritten for every
                    // printer and ends up holding the last printer's trays.
                    XElement trayelement= null;
                    foreach (string key in _PrinterTrays.Keys)
                    {
                        trayelement  = new XElement("Tray");

                        // The drop-down boxes are present only for supported printers. So if the tray is found, make it as the last selected.
                        if (String.Equals(SelectedTray1, key) && String.Equals(Selectedprinter, printer))
                        {
                            // Only trays of the selected printer can be marked; id 1 is the
                            // first-page choice.
                            trayelement.Add(new XAttribute("selected", "true"));
                            trayelement.Add(new XAttribute("id", "1"));   // id ="1" indicating, this is the last selected tray for tray 1 drop down box..
                        }
                        else if (!String.Equals(SelectedTray2, SelectedTray1) && String.Equals(SelectedTray2, key) && String.Equals(Selectedprinter, printer))
                        {
                            // id 2 is written only when the other-pages tray differs from the
                            // first-page tray, because one Tray element carries a single id; equal
                            // choices leave just id 1.
                            trayelement.Add(new XAttribute("selected", "true"));
                            trayelement.Add(new XAttribute("id", "2"));   // id ="2" indicating, this is the last selected tray for tray 2 drop down box..
                        }
                        
                        trayelement.Add(new XElement("Name", key));
                        trayelement.Add(new XElement("TrayKind", _PrinterTrays[key]));
                        currprinteroot.Add(trayelement);
                    }

                    printerroot.Add(currprinteroot);
                }

                // Write doc to file
                WriteCacheFile(printerroot);
            }
            catch (Exception x) { Util.LogException(x); }      
        }
      
        /// <summary>
        /// Refresh the cache and recreate cache file
        /// </summary>
        private void RefreshCache()
        {
            // Builds the cache purely from live printer queries, in the same layout but without
            // selected markers or Chkprintbothsideval, so saved choices are dropped. It reads no
            // controls, which lets Load run it on a background task.
            try
            {
                // Fetch the printers.
                var printerroot = new XElement("Printers"); XElement currprinteroot = null;
                foreach (string printer in Tortaza.SmartOffice.Client.SmartOfficeClientLib.Printer.GetInstalledPrinters())
                {
                    currprinteroot = new XElement("printer");
                    currprinteroot.Add(new XElement("Name", printer));

                    // Add a print both side tag for the printer
                    currprinteroot.Add(new XElement("PrintOnBothSide", Printer.CanDuplex(printer)));

                    // Fetch the trays of this printer.
                    var printerTrays = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Printer.GetPrinterTrays(printer);
                    XElement trayelement = null;
                    foreach (string key in printerTrays.Keys)
                    {
                        trayelement = new XElement("Tray");
                        trayelement.Add(new XElement("Name", key));
                        trayelement.Add(new XElement("TrayKind", printerTrays[key]));
                        currprinteroot.Add(trayelement);
                    }

                    printerroot.Add(currprinteroot);
                }

                // Write doc to file
                WriteCacheFile(printerroot);
            }
            catch (Exception x) { Util.LogException(x); }      
        }

        /// <summary>
        /// Write root to file
        /// </summary>
        private void WriteCacheFile(XElement root)
        {
            // Creates the folder when it is missing, then replaces the whole file with the
            // serialized root in a single write.
            try
            {
                // no exception occurs since the folder is created in the Installer itself.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                        , "Tortaza Inc"
                                        , "SmartBinderPro");

                DirectoryInfo dir = new DirectoryInfo(path);
                if (!dir.Exists)
                    Directory.CreateDirectory(dir.FullName);
                
                File.WriteAllText(Path.Combine(path, "Printers.xml"), root.ToString());
            }
            catch (Exception x) { Util.LogException(x); }      
        }

        /// <summary>
        /// Recache the printers and Trays definitions
        /// </summary>
        private void ResetPrintersNTrays()
        {
            // Runs synchronously on the UI thread behind the shared progress bar. All three combos
            // are cleared first because InitPrinterView only appends; re-adding items then changes
            // the selected index from -1, which fires the tray reload.
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                RefreshCache();

                comboBox_printer.Items.Clear();
                comboBox_firstPage_tray.Items.Clear();
                comboBox_otherPages_Tray.Items.Clear();
                InitPrinterView();

                Util.ProgressBar.End();
            }
            catch (Exception x) { Util.LogException(x); }      
        }

        /// <summary>
        /// Print on both sides or single side
        /// </summary>
        private bool CanDuplex(string printername)
        {
            // Uses the PrintOnBothSide value stored for this printer in the cache, and queries the
            // printer when that element is absent. If the printer has no entry, FirstOrDefault
            // yields null and Convert.ToBoolean turns that into false.
            bool canPrintBothsides = false;

            try
            {
                if (File.Exists(PrinterCachePath))
                {
                    var printerlist = from printers in XDocument.Load(PrinterCachePath).Elements("Printers").Elements("printer")
                                      select printers;

                    // Do nothing else.
                    if (printerlist == null || printerlist.Count() == 0)
                    {
                        // A file with no printer elements gives false without querying the
                        // printer.
                        return canPrintBothsides ;
                    }
                    else
                    {
                        // Get the print both side value for the given printer name.
                        canPrintBothsides  = Convert.ToBoolean(
                                                    (from Printers in printerlist
                                                    where Printers.Element("Name").Value == printername
                                                    select Printers.Element("PrintOnBothSide") == null ? Printer.CanDuplex(printername).ToString()
                                                                                                        : Printers.Element("PrintOnBothSide").Value).FirstOrDefault()
                                                 );
                    }
                }
                else
                {
                    // With no cache file, the printer itself is queried.
                    canPrintBothsides = Printer.CanDuplex(printername);
                }
            }
            catch (Exception x) { Util.LogException(x); }

            return canPrintBothsides ;
        }

        #endregion
    }
}
