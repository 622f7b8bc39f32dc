/*
 * Shows, in a pane inside Outlook, whether the one selected mail is already recorded on the
 * SmartOffice server, along with the matching contact's personal details and recent SmartPad
 * notes. GetDetailsForMail starts a background task that reads the selection through the Outlook
 * object model and picks the contact. The contact is the sender, or, in Sent, Sent Items or
 * Outbox, the first recipient whose address resolves to an SMTP address. The task then searches
 * the server for the mail's EntryID, and a continuation writes the result to the status label.
 * Clicking a section header expands that section and starts a task for it: personal info is loaded
 * into a DataHelper and shown in labels, and only when it is found is the SmartPad header enabled,
 * because the SmartPad fetch reuses that DataHelper. All tasks share one _task, one cancellation
 * source and the _contactInfo, dataHelper and posted-flag fields, and they run off the UI thread,
 * so control changes go through Invoke.
 */
using Outlook = Microsoft.Office.Interop.Outlook;
using OutlookHelper = Tortaza.SmartOffice.Client.SmartMailOLPlugin.OutlookHelper;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.PaneView.Controls
{
    /// <summary>
    /// Its fields are written by background tasks and read by continuations and click handlers, so
    /// the order in which tasks start and finish decides what the labels show.
    /// </summary>
    public class OLPluginPane : UserControl
    {
        #region properties
        /// <summary>
        /// Outlook application object, fetched again from Globals.ThisAddIn on every ReadMail run.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application _applicationObject;
        /// <summary>
        /// Explorer whose selection ReadMail read last.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Explorer _Explorer;
        /// <summary>
        /// Contact shown in the pane; ReadMail replaces it for each single selected mail, and the
        /// personal-info and SmartPad fetches read it, so they depend on a mail check having run
        /// first.
        /// </summary>
        private ContactInfo _contactInfo;
        private bool _IsThreadRunning;
        /// <summary>
        /// Set once in the Load handler.
        /// </summary>
        private bool _HasOffice64;
        /// <summary>
        /// Result of the latest IsMailPostedtoSO call; it is written on the task's thread and read
        /// by DisplayMailStatus in the continuation.
        /// </summary>
        private bool _IsMailPostedtoSO;
        /// <summary>
        /// Mail item that ReadMail resolved from the selection.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.MailItem oMailItem;
        /// <summary>
        /// Created anew by each GetPersonalInfo; GetSmartPad and Populate_grv_SmartPad use
        /// whichever instance was stored here last.
        /// </summary>
        private DataHelper dataHelper;
        /// <summary>
        /// The only task the pane tracks; each CreateNRunTask overwrites it, so GetDetailsForMail,
        /// picbox_Click and DisplayMailStatus all see the newest one.
        /// </summary>
        System.Threading.Tasks.Task _task;
        /// <summary>
        /// Replaced for every new task, so a Cancel call reaches only the task created last.
        /// </summary>
        CancellationTokenSource tokenSource;
        /// <summary>
        /// Token of tokenSource, captured by the task lambdas and checked at their checkpoints.
        /// </summary>
        CancellationToken token;

        internal bool IsThreadRunning
        {
            get { return _IsThreadRunning; }
        }
        #endregion

        #region Controls
        /// <summary>
        /// Stays null because InitializeComponent adds no component to it, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Status line docked at the top; it shows the loading message, the posted or not-posted
        /// text (green when posted), or the session-unavailable message.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnl_PersonalInfoTop;
        /// <summary>
        /// Starts hidden; its Visible flag is also the "expanded" state that IsMailPostedtoSO
        /// checks before refreshing personal info.
        /// </summary>
        private System.Windows.Forms.Panel pnl_PersonalInfo;
        private System.Windows.Forms.Label lbl_PersInfo_Referredby;
        private System.Windows.Forms.Label lbl_PersInfo_SubType_Value;
        private System.Windows.Forms.Label lbl_PersInfo_Advisor;
        private System.Windows.Forms.Label lbl_PersInfo_ReviewDate;
        private System.Windows.Forms.Label lbl_PersInfo_SubType;
        private System.Windows.Forms.Label lbl_PersInfo_Source;
        private System.Windows.Forms.Label lbl_Advisor_Value;
        private System.Windows.Forms.Label lbl_PersInfo_Source_Value;
        private System.Windows.Forms.Label lbl_PersInfo_Type_Value;
        private System.Windows.Forms.Label lbl_Reffered_Value;
        private System.Windows.Forms.Label lbl_PersInfo_Company;
        private System.Windows.Forms.Label lbl_PersInfo_ReviewDate_Value;
        private System.Windows.Forms.Label lbl_PersInfo_Type;
        private System.Windows.Forms.Label lbl_Company_Value;
        /// <summary>
        /// Expand/collapse icon whose Tag "PERSONAL" selects the branch in picbox_Click and
        /// picbox_MouseEnter.
        /// </summary>
        private System.Windows.Forms.PictureBox picbox_PersonalInfo;
        /// <summary>
        /// Expand/collapse icon whose Tag "SMARTPAD" selects the SmartPad branch in the click and
        /// mouse-enter handlers.
        /// </summary>
        private System.Windows.Forms.PictureBox picBox_SmartPad;
        private System.Windows.Forms.Label lbl_Smartpad;
        /// <summary>
        /// Disabled in Load and enabled again only by PopulatePersonalInfo when contact details
        /// exist.
        /// </summary>
        private System.Windows.Forms.Panel pnl_SmartpadTop;
        /// <summary>
        /// Starts hidden; its Visible flag is the expanded state of the SmartPad section.
        /// </summary>
        private System.Windows.Forms.Panel pnl_Smartpad;
        /// <summary>
        /// Read-only grid with single, full-row selection, bound to the SmartPad table.
        /// </summary>
        private System.Windows.Forms.DataGridView grv_SmartPad;
        private System.Windows.Forms.Label lbl_Name_Value;
        private System.Windows.Forms.Label lbl_Name;
        /// <summary>
        /// Loading indicator for the personal section; it has no Click handler, despite its Tag.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Loading indicator for the SmartPad section; it has no Click handler either.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lbl_Address_Value;
        private System.Windows.Forms.Label lbl_Address;
        private System.Windows.Forms.Label lbl_Phone_Value;
        private System.Windows.Forms.Label lbl_Phone;
        private System.Windows.Forms.Label lbl_Email_Value;
        private System.Windows.Forms.Label lbl_Email;
        /// <summary>
        /// Scrollable host for lbl_Address_Value, so a long address wraps within its 215 by 46
        /// pixel area and can scroll.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lbl_PersonalInfo;
        #endregion

        #region Variables
        /// <summary>
        /// Singleton used here for logging, the session check, SmartPad settings and server
        /// requests.
        /// </summary>
        private SIManager _siManager = SIManager.Instance;
        #endregion

        /// <summary>
        /// Plugin cotrols Constructor
        /// </summary>
        public OLPluginPane()
        {
            // Builds the controls only; Outlook is not touched until GetDetailsForMail runs.
            InitializeComponent();
        }


        /// <summary>
        /// Populate Personal Information Control
        /// </summary>
        private void PopulatePersonalInfo()
        {
            // Runs either as the PERSONAL task's continuation or inline at the end of
            // IsMailPostedtoSO, off the UI thread in both cases, so every change is marshalled
            // through FindandSetLabel or Invoke. A null PersonalInfoXdoc means no details were
            // loaded: every value label is then blanked and hidden, and the SmartPad header is
            // disabled.
            try
            {
                if (_contactInfo.PersonalInfoXdoc != null)
                {
                    ClearLabels();

                    XDocument xDoc = _contactInfo.PersonalInfoXdoc;
                    // The name comes from the mail's sender or recipient display name, not from
                    // the server XML.
                    FindandSetLabel(lbl_Name_Value.Name, _contactInfo.FullName, true);
                    FindandSetLabel(lbl_PersInfo_Type_Value.Name, Util.GetElementValue(ref xDoc, "ClientTypeText"), true);
                    FindandSetLabel(lbl_PersInfo_SubType_Value.Name, Util.GetElementValue(ref xDoc, "ContactSubType"), true);
                    FindandSetLabel(lbl_PersInfo_Source_Value.Name, Util.GetElementValue(ref xDoc, "Source"), true);
                    // Convert.ToDateTime parses with the current culture, and the result is
                    // reformatted with Constants.ShortDateFormat; an empty value leaves the label
                    // blank.
                    string reviewDate = Util.GetElementValue(ref xDoc, "ReviewDate");
                    FindandSetLabel(lbl_PersInfo_ReviewDate_Value.Name, String.IsNullOrEmpty(reviewDate) ? "" : Convert.ToDateTime(reviewDate).ToString(Constants.ShortDateFormat), true);
                    // The advisor label takes the XML's FullName element, while the contact name
                    // above came from _contactInfo.
                    FindandSetLabel(lbl_Advisor_Value.Name, Util.GetElementValue(ref xDoc, "FullName"), true);
                    FindandSetLabel(lbl_Reffered_Value.Name, Util.GetElementValue(ref xDoc, "ReferentName"), true);
                    FindandSetLabel(lbl_Company_Value.Name, Util.GetElementValue(ref xDoc, "EmployerName"), true);

                    // Parts of the preferred address are joined with ", " only after non-empty
                    // parts; for example, Line1 "12 Main St", empty Line2 and Line3, City
                    // "Springfield", State "IL" and Country "US" give "12 Main St, Springfield,
                    // IL, US".
                    StringBuilder data = new StringBuilder();
                    var elementValue = GetElementValue(ref xDoc, "Address", "Line1", "Preferred", "1");
                    data.Append(elementValue);
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(", ");
                    }

                    elementValue = String.Empty;
                    elementValue = GetElementValue(ref xDoc, "Address", "Line2", "Preferred", "1");
                    data.Append(elementValue);
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(", ");
                    }

                    elementValue = String.Empty;
                    elementValue = GetElementValue(ref xDoc, "Address", "Line3", "Preferred", "1");
                    data.Append(elementValue);
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(", ");
                    }

                    elementValue = String.Empty;
                    elementValue = GetElementValue(ref xDoc, "Address", "City", "Preferred", "1");
                    data.Append(elementValue);
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(", ");
                    }

                    elementValue = GetElementValue(ref xDoc, "Address", "State", "Preferred", "1");
                    data.Append(elementValue);
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(", ");
                    }

                    // Country gets no separator after it, so when the country is empty the text
                    // ends in ", ".
                    elementValue = GetElementValue(ref xDoc, "Address", "Country", "Preferred", "1");
                    data.Append(elementValue);

                    FindandSetLabel(lbl_Address_Value.Name, data.ToString(), true);

                    // The same builder is reused for the phone text.
                    data.Clear();

                    elementValue = String.Empty;
                    // Area code "555" and number "1234567" give "(555) - 1234567"; with no area
                    // code the text is " - 1234567", and with no number it is just "(555)".
                    elementValue = GetElementValue(ref xDoc, "Phone", "AreaCode", "Preferred", "1");
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append("(" + elementValue + ")");
                    }

                    elementValue = String.Empty;
                    elementValue = GetElementValue(ref xDoc, "Phone", "Number", "Preferred", "1");
                    if (!String.IsNullOrEmpty(elementValue))
                    {
                        data.Append(" - ");
                    }
                    data.Append(elementValue);
                    FindandSetLabel(lbl_Phone_Value.Name, data.ToString(), true);
                    // The email comes from the WebAddress element whose Preferred value is "1".
                    FindandSetLabel(lbl_Email_Value.Name, GetElementValue(ref xDoc, "WebAddress", "Address", "Preferred", "1"), true);
                    // The SmartPad header is enabled only here, once contact details exist,
                    // because GetSmartPad relies on the DataHelper that has just loaded them.
                    pnl_SmartpadTop.Invoke(new Action(() =>
                    {
                        pnl_SmartpadTop.Enabled = true;
                    }));
                }
                else
                {
                    ClearLabels();
                    pnl_SmartpadTop.Invoke(new Action(() =>
                   {
                       pnl_SmartpadTop.Enabled = false;
                   }));
                }
                // Clears the loading image set by picbox_Click or IsMailPostedtoSO, whichever
                // branch ran above.
                OnUIThread(pictureBox1, () => pictureBox1.Image = null);
            }
            catch (Exception ex)
            {
                // Any failure, such as a ReviewDate that does not parse, is logged and leaves the
                // labels as far as they had been filled.
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Populate SmartPad Data Grid Control
        /// </summary>
        private void Populate_grv_SmartPad()
        {
            try
            {
                // Continuation of the SMARTPAD task; the whole body runs inside one Invoke, so the
                // data source and columns change on the UI thread.
                grv_SmartPad.Invoke(new Action(() =>
                {
                    // With no DataHelper or no table, the grid is emptied and hidden while the
                    // panel itself stays expanded and blank.
                    if (dataHelper != null && dataHelper.GetSmartPadDatatable != null)
                    {
                        DataTable tempdt = (dataHelper.GetSmartPadDatatable);
                        // The table is passed by ref to Util.ShowHtmlColInGridcell for the notes
                        // column before it is bound.
                        Util.ShowHtmlColInGridcell(ref tempdt, ResourceHelper.COL_SP_NOTES);
                        // Shown first: Mono's DataGridView builds its columns again when its
                        // window is made, which would show the hidden columns again.
                        grv_SmartPad.Visible = true;
                        grv_SmartPad.DataSource = tempdt;

                        // Every bound column is hidden and then only notes is shown, so the grid
                        // displays a single column; the date and time columns stay hidden but keep
                        // the formats set below.
                        foreach (DataGridViewColumn dc in grv_SmartPad.Columns)
                            dc.Visible = false;

                        grv_SmartPad.Columns[ResourceHelper.COL_SP_NOTES].Visible = true;
                        // With the designer width of 350 pixels, the notes column gets 345.
                        grv_SmartPad.Columns[ResourceHelper.COL_SP_NOTES].Width = grv_SmartPad.Width - 5;
                        grv_SmartPad.Columns[ResourceHelper.COL_SP_DATE].DefaultCellStyle.Format = "MM/dd/yyyy";
                        // These formats apply to date and time values, so a time of 14:05 would
                        // read "02:05 PM".
                        grv_SmartPad.Columns[ResourceHelper.COL_SP_TIME].DefaultCellStyle.Format = "hh:mm tt";
                        // IsMailPostedtoSO disables this panel whenever a new mail is checked; it
                        // is re-enabled here.
                        pnl_Smartpad.Enabled = true;

                    }
                    else
                    {
                        grv_SmartPad.DataSource = null;
                        grv_SmartPad.Visible = false;
                    }
                    // The loading image is cleared in both branches.
                    pictureBox2.Image = null;
                }));
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Gets the Mail Details
        /// </summary>
        internal void GetDetailsForMail()
        {
            try
            {
                // Starts a fresh mail check. A check still running is only asked to cancel, not
                // awaited, so the new task starts at once while the old one stops at its next
                // token checkpoint.
                if (_task == null)
                    CreateNRunTask("CHKPOSTMAIL");
                else
                {
                    // A task in any other state gets no cancel call before it is replaced.
                    if (_task.Status == TaskStatus.Running)
                    {
                        _siManager.LogMessage("Cancelling task with id :" + _task.Id);
                        tokenSource.Cancel();
                    }
                    CreateNRunTask("CHKPOSTMAIL");
                }


            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Creates and Executes Task
        /// </summary>
        /// <param name="Module"></param>
        private void CreateNRunTask(string Module)
        {
            try
            {
                // Each call makes a new source and token, so later cancellation reaches only the
                // task created here.
                tokenSource = new CancellationTokenSource();
                token = tokenSource.Token;
                switch (Module)
                {
                    case "CHKPOSTMAIL":
                        // The task is created with the token, so if it is cancelled before it
                        // starts it ends as Canceled without running; the continuation has no
                        // options, so it runs however the task ends.
                        _task = new System.Threading.Tasks.Task(() =>
                        ReadMail(token), token);
                        _task.ContinueWith((x) => DisplayMailStatus());
                        _task.Start();
                        break;

                    case "PERSONAL":
                        _task = new System.Threading.Tasks.Task(() =>
                        GetPersonalInfo(token), token);
                        _task.ContinueWith((y) => PopulatePersonalInfo());
                        _task.Start();
                        break;

                    case "SMARTPAD":
                        _task = new System.Threading.Tasks.Task(() =>
                        GetSmartPad(token), token);
                        _task.ContinueWith((z) => Populate_grv_SmartPad());
                        _task.Start();
                        break;
                }
                // The Id logged is that of the task just stored in _task.
                _siManager.LogMessage("TaskCreated with ID ::>>" + _task.Id);

            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Reads the selected mail item and checks whether it is posted to SmartOffice
        /// </summary>
        /// <param name="ct"></param>
        private void ReadMail(CancellationToken ct)
        {
            try
            {

                // ThrowIfCancellationRequested raises OperationCanceledException, which the catch
                // below logs, so the method ends there and the return after it is not reached.
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                    return;
                }

                // Outlook's selection is read through the object model from the task's thread.
                _applicationObject = Globals.ThisAddIn.Application;
                _Explorer = _applicationObject.ActiveExplorer();
                var sel = _Explorer.Selection;
                // With no items or several items selected, _contactInfo and the posted flag keep
                // their old values, and DisplayMailStatus shows the flag left by the previous
                // check.
                if (sel.Count == 1)
                {
                    // Outlook selection collections are 1-based.
                    object item = sel[1];
                    // Selected items that are not MailItem objects are skipped.
                    if (item is Outlook.MailItem)
                    {
                        _contactInfo = new ContactInfo();
                        string activefolder = _applicationObject.ActiveExplorer().CurrentFolder.Name;
                        oMailItem = null;
                        oMailItem = (Outlook.MailItem)item;
                        OutlookHelper _OutlookHelper = new OutlookHelper(_applicationObject);
                        // The folder is matched by name alone, ignoring case; "sent items"
                        // matches, while a folder with any other name goes to the sender branch.
                        if (!String.IsNullOrEmpty((activefolder)) &&
                            (string.Equals(activefolder, "Sent", StringComparison.OrdinalIgnoreCase) ||
                             string.Equals(activefolder, "Sent Items", StringComparison.OrdinalIgnoreCase) ||
                             string.Equals(activefolder, "Outbox", StringComparison.OrdinalIgnoreCase)))
                        {
                            // Takes the first recipient whose address resolves to a non-empty SMTP
                            // address; if none resolves, FullName stays unset and EmailAddress
                            // keeps the last, empty, result.
                            foreach (Outlook.Recipient recip in oMailItem.Recipients)
                            {
                                _contactInfo.EmailAddress = _OutlookHelper.GetSMTPAddress(recip.Address);
                                if (!String.IsNullOrEmpty(_contactInfo.EmailAddress))
                                {
                                    _contactInfo.FullName = recip.Name;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // For mail in any other folder the contact is the sender.
                            _contactInfo.EmailAddress = _OutlookHelper.GetSMTPAddress(oMailItem.SenderEmailAddress);
                            _contactInfo.FullName = oMailItem.SenderName;
                        }
                        // Checkpoint before the server round trip in IsMailPostedtoSO.
                        if (ct.IsCancellationRequested)
                        {
                            _siManager.LogMessage("cancellation requested for mailitem with subj:>>" + oMailItem.Subject);
                            ct.ThrowIfCancellationRequested();
                        }
                        _IsMailPostedtoSO = IsMailPostedtoSO(oMailItem, ct);

                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Invokes DisPlayMailStatus
        /// </summary>
        private void DisplayMailStatus()
        {
            try
            {
                // The session check comes first, so the no-session message replaces the loading
                // text even when IsMailPostedtoSO returned early.
                if (!_siManager.CheckSession)
                {
                    FindandSetLabel(label1.Name, ResourceHelper.MSG_SESSION_UNAVAILABLE, true);
                    return;
                }
                // _task is read from the field, not from the finished task, so when a newer check
                // has replaced it and is still running, this continuation writes nothing.
                if (_task.Status != TaskStatus.Running && _task.Status != TaskStatus.Canceled)
                {
                    FindandSetLabel(label1.Name, _IsMailPostedtoSO ? "Posted to SmartOffice" : "Not Posted to SmartOffice", true);
                    OnUIThread(label1, () => label1.BackColor = _IsMailPostedtoSO ? Color.LightGreen : SystemColors.Control);
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Gets the Personal Information from SmartOffice
        /// </summary>
        /// <param name="ct"></param>
        private void GetPersonalInfo(CancellationToken ct)
        {
            try
            {
                // Cancellation raised here is caught and logged by the catch below, like
                // everywhere else in this class.
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                // A new DataHelper is made for every fetch, with IsMailView set before
                // GetContactDetails; PopulatePersonalInfo then reads
                // _contactInfo.PersonalInfoXdoc.
                dataHelper = null;
                dataHelper = new DataHelper();
                dataHelper.IsMailView = true;

                dataHelper.GetContactDetails(_contactInfo);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Gets the SmartPad Data
        /// </summary>
        /// <param name="ct"></param>
        private void GetSmartPad(CancellationToken ct)
        {
            try
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                // The window runs from SmartPadPrevDays before now to one day after now; with 30
                // days at 10:00, it spans from 10:00 thirty days back to 10:00 tomorrow. The
                // literal "10" is passed through unchanged.
                dataHelper.GetSmartPadDetails(_contactInfo,
                DateTime.Now.AddDays(-_siManager.SmartPadPrevDays), string.Empty, DateTime.Now.AddDays(1), "10");
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Runs the change on the control's UI thread when called from another thread, as
        /// FindandSetLabel does; directly when no thread owns a window of the control yet.
        /// </summary>
        private static void OnUIThread(Control control, Action change)
        {
            // Invoke waits until the UI thread has run the change, so the calling task is blocked
            // until then.
            if (control.InvokeRequired)
                control.Invoke(change);
            else
                change();
        }

        /// <summary>
        /// Funtion to find the labels and set the value
        /// </summary>
        /// <param name="LabelName"></param>
        /// <param name="Text"></param>
        /// <param name="ISvisible"></param>
        private void FindandSetLabel(string LabelName, string Text, bool ISvisible)
        {
            try
            {
                // The search covers all nested children, so labels inside flowLayoutPanel1 are
                // found too; the first control with that Name wins, and an unknown name makes the
                // call do nothing.
                Label lbl = (Controls.Find(LabelName, true).FirstOrDefault()) as Label;
                if (lbl == null)
                {
                    return;
                }
                // The same change is applied either way; the Invoke path blocks the calling thread
                // until the UI thread runs it.
                if (lbl.InvokeRequired)
                {
                    lbl.Invoke(new Action(() =>
                    {
                        lbl.Text = Text;
                        lbl.Visible = ISvisible;
                    }));
                }
                else
                {
                    lbl.Text = Text;
                    lbl.Visible = ISvisible;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// CHecks if mail is Posted to SmartOffice and sets Controls value
        /// </summary>
        /// <param name="oMailItem"></param>
        /// <returns></returns>
        private bool IsMailPostedtoSO(Outlook.MailItem oMailItem, CancellationToken ct)
        {
            bool flag = false;
            try
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                _siManager.LogMessage("Getting detail for mailitem with subj:>>" + oMailItem.Subject);
                // The UI is reset to a loading state before the network request, so the old mail's
                // status is never shown beside the new selection.
                FindandSetLabel(label1.Name, ResourceHelper.MSG_LOADING, true);
                OnUIThread(label1, () => label1.BackColor = SystemColors.Control);
                if (pnl_PersonalInfo.Visible)
                {
                    ClearLabels();
                }
                // The SmartPad section is collapsed and disabled for every new mail, so the user
                // must expand it again.
                if (pnl_Smartpad.Visible)
                {
                    OnUIThread(pnl_Smartpad, () =>
                    {
                        pnl_Smartpad.Visible = false;
                        picBox_SmartPad.Image = SmartClientResources.expand;
                        pnl_Smartpad.Enabled = false;
                    });
                }

                // Without a session no request is sent and false is returned; DisplayMailStatus
                // then shows the session message.
                if (!_siManager.CheckSession)
                    return false;

                _siManager.LogMessage("MAIL CHECK START");
                // The {0} placeholder receives the mail's EntryID, so the search asks for EZMail
                // records whose UniqueID equals it.
                string estrxml = @"<request version=""1.0""><header/><search><object><EZMail id=""""><To /></EZMail></object><condition><expr prop=""UniqueID"" op=""eq""><v>{0}</v></expr></condition></search></request>";
                XDocument xdoc = XDocument.Parse(SIManager.Instance.SendFile(String.Format(estrxml, oMailItem.EntryID)));

                // A total greater than zero on the search element means at least one record
                // matched, so the mail counts as posted.
                if (Convert.ToInt32(Util.GetAttributeValue(ref xdoc, "search", "total")) > 0)
                {
                    flag = true;
                }
                _siManager.LogMessage("MAIL CHECK END");
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                // The personal-info refresh runs inline in the same task, so the status
                // continuation waits until it has finished.
                if (pnl_PersonalInfo.Visible)
                {
                    OnUIThread(pictureBox1, () => pictureBox1.Image = SmartClientResources.Loading);
                    GetPersonalInfo(ct);
                    PopulatePersonalInfo();
                }

            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            // After an exception the flag keeps whatever value it had reached, so a failure after
            // the search returns its result.
            return flag;
        }

        /// <summary>
        /// Function to get XMl Elements Value
        /// </summary>
        /// <param name="Xdoc"></param>
        /// <param name="BaseObj"></param>
        /// <param name="ElementName"></param>
        /// <param name="Conditioncolumn"></param>
        /// <param name="ConditionVal"></param>
        /// <returns></returns>
        internal string GetElementValue(ref XDocument Xdoc, string BaseObj, string ElementName, string Conditioncolumn, string ConditionVal)
        {
            string strRet = string.Empty;
            try
            {
                // Returns empty when no BaseObj element has any child element.
                if (Xdoc.Descendants(BaseObj).Descendants().Count() <= 0)
                {
                    return strRet;
                }
                else
                {
                    // Keeps the BaseObj elements whose first Conditioncolumn descendant has
                    // ConditionVal. For example, of two Address elements with Preferred 0 and 1,
                    // only the second is kept.
                    var ele = from xml in Xdoc.Descendants(BaseObj)
                              where xml.Descendants(Conditioncolumn).FirstOrDefault().Value == ConditionVal
                              && xml.Descendants().Count() > 0 select xml;

                    // A LINQ query result is never null, so this branch is not taken; an empty
                    // match is handled by the catch below.
                    if (ele == null)
                    {
                        return strRet;
                    }
                    // Takes the first ElementName under the matching elements. When there is no
                    // match, or a BaseObj lacks Conditioncolumn, a null reference is raised,
                    // logged, and the method returns empty.
                    strRet = ele.Descendants(ElementName).FirstOrDefault().Value;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
            return strRet;
        }

        /// <summary>
        /// Clears all Labels
        /// </summary>
        private void ClearLabels()
        {
            try
            {
                // All eleven value labels are emptied and hidden; the caption labels beside them
                // are left untouched.
                FindandSetLabel(lbl_Name_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_PersInfo_Type_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_PersInfo_SubType_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_PersInfo_Source_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_PersInfo_ReviewDate_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Advisor_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Reffered_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Company_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Address_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Phone_Value.Name, String.Empty, false);
                FindandSetLabel(lbl_Email_Value.Name, String.Empty, false);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Used to set up eventhanders of controls of Plugin Initialization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OLPluginPane_Load(object sender, EventArgs e)
        {
            try
            {
                // The result is stored in _HasOffice64.
                _HasOffice64 = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64();
                picbox_PersonalInfo.Image = SmartClientResources.expand;

                picBox_SmartPad.Image = SmartClientResources.expand;

                // The SmartPad header stays disabled until PopulatePersonalInfo finds contact
                // details.
                pnl_SmartpadTop.Enabled = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Picturebox click event to expand Panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbox_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag of the clicked icon, "PERSONAL" or "SMARTPAD", chooses the section; an
                // icon without a tag is ignored.
                string tag = Convert.ToString((sender as PictureBox).Tag);
                if (String.IsNullOrEmpty(tag))
                {
                    return;
                }

                // Clicks are ignored while the tracked task is running, so it is not replaced and
                // its token source is kept.
                if (_task.Status == TaskStatus.Running)
                    return;

                switch (tag)
                {
                    case "PERSONAL":
                        // Collapsing only hides the panel and starts no task.
                        if (pnl_PersonalInfo.Visible)
                        {
                            pnl_PersonalInfo.Visible = false;
                            picbox_PersonalInfo.Image = SmartClientResources.expand;
                        }
                        else
                        {
                            // The loading image is shown before the fetch; PopulatePersonalInfo
                            // clears it.
                            pictureBox1.Image = SmartClientResources.Loading;
                            pnl_PersonalInfo.Visible = true;
                            CreateNRunTask("PERSONAL");
                            picbox_PersonalInfo.Image = SmartClientResources.Collapse;
                        }
                        break;
                    case "SMARTPAD":
                        if (pnl_Smartpad.Visible)
                        {
                            pnl_Smartpad.Visible = false;
                            picBox_SmartPad.Image = SmartClientResources.expand;
                        }
                        else
                        {
                            // The previous contact's rows are cleared and the grid hidden before
                            // the new fetch, so stale notes are not shown while it loads.
                            grv_SmartPad.Invoke(new Action(() =>
                       {
                           grv_SmartPad.DataSource = null;
                           grv_SmartPad.Refresh();
                           grv_SmartPad.Visible = false;
                       }));
                            pictureBox2.Invoke(new Action(() =>
                           {
                               pictureBox2.Image = SmartClientResources.Loading;
                           }));
                            pnl_Smartpad.Invoke(new Action(() =>
                            {
                                pnl_Smartpad.Visible = true;
                            }));
                            CreateNRunTask("SMARTPAD");
                            picBox_SmartPad.Invoke(new Action(() =>
                           {
                               picBox_SmartPad.Image = SmartClientResources.Collapse;
                           }));
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Changes mous pointer to show its cliackable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbox_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The hand cursor is set on the icon matching the Tag, signalling that it can be
                // clicked.
                string tag = Convert.ToString((sender as PictureBox).Tag);
                if (String.IsNullOrEmpty(tag))
                {
                    return;
                }
                switch (tag)
                {
                    case "PERSONAL":
                        picbox_PersonalInfo.Cursor = System.Windows.Forms.Cursors.Hand;
                        break;
                    case "SMARTPAD":
                        picBox_SmartPad.Cursor = System.Windows.Forms.Cursors.Hand;
                        break;
                }

            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }


        /// <summary>
        /// Opens SmartOffice aginst smartpad selected 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grv_SmartPad_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Guards against an empty grid and a missing current row before reading
                // SelectedRows; with MultiSelect off, there is at most one selected row.
                if (grv_SmartPad.Rows.Count <= 0)
                    return;

                if (grv_SmartPad.CurrentRow == null)
                    return;

                if (grv_SmartPad.SelectedRows[0].Index < 0)
                    return;

                DataGridView.HitTestInfo hitTestInfo;
                // The hit test at the double-click point returns RowIndex -1 for the header or the
                // empty area below the rows, so those clicks open nothing.
                hitTestInfo = grv_SmartPad.HitTest(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);

                if (hitTestInfo.RowIndex < 0)
                    return;

                // The grid is passed with the current contact so the helper can open the selected
                // record.
                Util.OpenSmartPadRecord(ref grv_SmartPad, _contactInfo);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void grv_SmartPad_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The notes column is the only visible one and has a fixed width, so each notes
                // cell gets its full text as a tooltip.
                if (e.ColumnIndex == grv_SmartPad.Columns[ResourceHelper.COL_SP_NOTES].Index)
                {
                    if (e.Value != null)
                    {
                        DataGridViewCell cell = grv_SmartPad.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        cell.ToolTipText = cell.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the pane
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.pnl_PersonalInfoTop = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picbox_PersonalInfo = new System.Windows.Forms.PictureBox();
            this.pnl_PersonalInfo = new System.Windows.Forms.Panel();
            this.lbl_Address = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Address_Value = new System.Windows.Forms.Label();
            this.lbl_Phone_Value = new System.Windows.Forms.Label();
            this.lbl_Phone = new System.Windows.Forms.Label();
            this.lbl_Email_Value = new System.Windows.Forms.Label();
            this.lbl_Email = new System.Windows.Forms.Label();
            this.lbl_Name_Value = new System.Windows.Forms.Label();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Referredby = new System.Windows.Forms.Label();
            this.lbl_PersInfo_SubType_Value = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Advisor = new System.Windows.Forms.Label();
            this.lbl_PersInfo_ReviewDate = new System.Windows.Forms.Label();
            this.lbl_PersInfo_SubType = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Source = new System.Windows.Forms.Label();
            this.lbl_Advisor_Value = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Source_Value = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Type_Value = new System.Windows.Forms.Label();
            this.lbl_Reffered_Value = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Company = new System.Windows.Forms.Label();
            this.lbl_PersInfo_ReviewDate_Value = new System.Windows.Forms.Label();
            this.lbl_PersInfo_Type = new System.Windows.Forms.Label();
            this.lbl_Company_Value = new System.Windows.Forms.Label();
            this.picBox_SmartPad = new System.Windows.Forms.PictureBox();
            this.lbl_Smartpad = new System.Windows.Forms.Label();
            this.pnl_SmartpadTop = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pnl_Smartpad = new System.Windows.Forms.Panel();
            this.grv_SmartPad = new System.Windows.Forms.DataGridView();
            this.lbl_PersonalInfo = new System.Windows.Forms.Label();
            this.pnl_PersonalInfoTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_PersonalInfo)).BeginInit();
            this.pnl_PersonalInfo.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SmartPad)).BeginInit();
            this.pnl_SmartpadTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.pnl_Smartpad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_SmartPad)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 43);
            this.label1.TabIndex = 85;
            this.label1.Text = "label1";
            // 
            // pnl_PersonalInfoTop
            // 
            this.pnl_PersonalInfoTop.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnl_PersonalInfoTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_PersonalInfoTop.Controls.Add(this.lbl_PersonalInfo);
            this.pnl_PersonalInfoTop.Controls.Add(this.pictureBox1);
            this.pnl_PersonalInfoTop.Controls.Add(this.picbox_PersonalInfo);
            this.pnl_PersonalInfoTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_PersonalInfoTop.Location = new System.Drawing.Point(0, 43);
            this.pnl_PersonalInfoTop.Name = "pnl_PersonalInfoTop";
            this.pnl_PersonalInfoTop.Size = new System.Drawing.Size(350, 25);
            this.pnl_PersonalInfoTop.TabIndex = 86;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(152, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "PERSONAL";
            // 
            // picbox_PersonalInfo
            // 
            this.picbox_PersonalInfo.Location = new System.Drawing.Point(0, 3);
            this.picbox_PersonalInfo.Name = "picbox_PersonalInfo";
            this.picbox_PersonalInfo.Size = new System.Drawing.Size(20, 19);
            this.picbox_PersonalInfo.TabIndex = 4;
            this.picbox_PersonalInfo.TabStop = false;
            this.picbox_PersonalInfo.Tag = "PERSONAL";
            this.picbox_PersonalInfo.Click += new System.EventHandler(this.picbox_Click);
            this.picbox_PersonalInfo.MouseEnter += new System.EventHandler(this.picbox_MouseEnter);
            // 
            // pnl_PersonalInfo
            // 
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Address);
            this.pnl_PersonalInfo.Controls.Add(this.flowLayoutPanel1);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Phone_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Phone);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Email_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Email);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Name_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Name);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Referredby);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_SubType_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Advisor);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_ReviewDate);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_SubType);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Source);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Advisor_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Source_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Type_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Reffered_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Company);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_ReviewDate_Value);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_PersInfo_Type);
            this.pnl_PersonalInfo.Controls.Add(this.lbl_Company_Value);
            this.pnl_PersonalInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_PersonalInfo.Location = new System.Drawing.Point(0, 68);
            this.pnl_PersonalInfo.Name = "pnl_PersonalInfo";
            this.pnl_PersonalInfo.Size = new System.Drawing.Size(350, 278);
            this.pnl_PersonalInfo.TabIndex = 87;
            this.pnl_PersonalInfo.Visible = false;
            // 
            // lbl_Address
            // 
            this.lbl_Address.Location = new System.Drawing.Point(3, 50);
            this.lbl_Address.Name = "lbl_Address";
            this.lbl_Address.Size = new System.Drawing.Size(110, 13);
            this.lbl_Address.TabIndex = 105;
            this.lbl_Address.Text = "Address";
            this.lbl_Address.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoScrollMinSize = new System.Drawing.Size(150, 30);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Address_Value);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(116, 50);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(215, 46);
            this.flowLayoutPanel1.TabIndex = 107;
            // 
            // lbl_Address_Value
            // 
            this.lbl_Address_Value.AutoSize = true;
            this.lbl_Address_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Address_Value.Location = new System.Drawing.Point(3, 0);
            this.lbl_Address_Value.MaximumSize = new System.Drawing.Size(150, 80);
            this.lbl_Address_Value.Name = "lbl_Address_Value";
            this.lbl_Address_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Address_Value.TabIndex = 106;
            this.lbl_Address_Value.Text = "0";
            // 
            // lbl_Phone_Value
            // 
            this.lbl_Phone_Value.AutoSize = true;
            this.lbl_Phone_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Phone_Value.Location = new System.Drawing.Point(119, 29);
            this.lbl_Phone_Value.MaximumSize = new System.Drawing.Size(150, 0);
            this.lbl_Phone_Value.Name = "lbl_Phone_Value";
            this.lbl_Phone_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Phone_Value.TabIndex = 104;
            this.lbl_Phone_Value.Text = "0";
            // 
            // lbl_Phone
            // 
            this.lbl_Phone.Location = new System.Drawing.Point(3, 29);
            this.lbl_Phone.Name = "lbl_Phone";
            this.lbl_Phone.Size = new System.Drawing.Size(110, 13);
            this.lbl_Phone.TabIndex = 103;
            this.lbl_Phone.Text = "Phone";
            this.lbl_Phone.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Email_Value
            // 
            this.lbl_Email_Value.AutoSize = true;
            this.lbl_Email_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Email_Value.Location = new System.Drawing.Point(119, 99);
            this.lbl_Email_Value.Name = "lbl_Email_Value";
            this.lbl_Email_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Email_Value.TabIndex = 102;
            this.lbl_Email_Value.Text = "0";
            // 
            // lbl_Email
            // 
            this.lbl_Email.Location = new System.Drawing.Point(3, 99);
            this.lbl_Email.Name = "lbl_Email";
            this.lbl_Email.Size = new System.Drawing.Size(110, 13);
            this.lbl_Email.TabIndex = 101;
            this.lbl_Email.Text = "Email";
            this.lbl_Email.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Name_Value
            // 
            this.lbl_Name_Value.AutoSize = true;
            this.lbl_Name_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Name_Value.Location = new System.Drawing.Point(119, 8);
            this.lbl_Name_Value.Name = "lbl_Name_Value";
            this.lbl_Name_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Name_Value.TabIndex = 100;
            this.lbl_Name_Value.Text = "0";
            // 
            // lbl_Name
            // 
            this.lbl_Name.Location = new System.Drawing.Point(3, 8);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(110, 13);
            this.lbl_Name.TabIndex = 99;
            this.lbl_Name.Text = "Contact Name";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_Referredby
            // 
            this.lbl_PersInfo_Referredby.Location = new System.Drawing.Point(3, 208);
            this.lbl_PersInfo_Referredby.Name = "lbl_PersInfo_Referredby";
            this.lbl_PersInfo_Referredby.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_Referredby.TabIndex = 93;
            this.lbl_PersInfo_Referredby.Text = "Referred By";
            this.lbl_PersInfo_Referredby.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_SubType_Value
            // 
            this.lbl_PersInfo_SubType_Value.AutoSize = true;
            this.lbl_PersInfo_SubType_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_PersInfo_SubType_Value.Location = new System.Drawing.Point(119, 142);
            this.lbl_PersInfo_SubType_Value.Name = "lbl_PersInfo_SubType_Value";
            this.lbl_PersInfo_SubType_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_PersInfo_SubType_Value.TabIndex = 88;
            this.lbl_PersInfo_SubType_Value.Text = "0";
            // 
            // lbl_PersInfo_Advisor
            // 
            this.lbl_PersInfo_Advisor.Location = new System.Drawing.Point(3, 252);
            this.lbl_PersInfo_Advisor.Name = "lbl_PersInfo_Advisor";
            this.lbl_PersInfo_Advisor.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_Advisor.TabIndex = 97;
            this.lbl_PersInfo_Advisor.Text = "Primary Advisor";
            this.lbl_PersInfo_Advisor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_ReviewDate
            // 
            this.lbl_PersInfo_ReviewDate.Location = new System.Drawing.Point(3, 164);
            this.lbl_PersInfo_ReviewDate.Name = "lbl_PersInfo_ReviewDate";
            this.lbl_PersInfo_ReviewDate.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_ReviewDate.TabIndex = 89;
            this.lbl_PersInfo_ReviewDate.Text = "Review Date";
            this.lbl_PersInfo_ReviewDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_SubType
            // 
            this.lbl_PersInfo_SubType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PersInfo_SubType.Location = new System.Drawing.Point(3, 142);
            this.lbl_PersInfo_SubType.Name = "lbl_PersInfo_SubType";
            this.lbl_PersInfo_SubType.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_SubType.TabIndex = 87;
            this.lbl_PersInfo_SubType.Text = "Sub-Type";
            this.lbl_PersInfo_SubType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_Source
            // 
            this.lbl_PersInfo_Source.Location = new System.Drawing.Point(3, 186);
            this.lbl_PersInfo_Source.Name = "lbl_PersInfo_Source";
            this.lbl_PersInfo_Source.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_Source.TabIndex = 91;
            this.lbl_PersInfo_Source.Text = "Source";
            this.lbl_PersInfo_Source.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Advisor_Value
            // 
            this.lbl_Advisor_Value.AutoSize = true;
            this.lbl_Advisor_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Advisor_Value.Location = new System.Drawing.Point(119, 252);
            this.lbl_Advisor_Value.Name = "lbl_Advisor_Value";
            this.lbl_Advisor_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Advisor_Value.TabIndex = 98;
            this.lbl_Advisor_Value.Text = "0";
            // 
            // lbl_PersInfo_Source_Value
            // 
            this.lbl_PersInfo_Source_Value.AutoSize = true;
            this.lbl_PersInfo_Source_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_PersInfo_Source_Value.Location = new System.Drawing.Point(119, 186);
            this.lbl_PersInfo_Source_Value.Name = "lbl_PersInfo_Source_Value";
            this.lbl_PersInfo_Source_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_PersInfo_Source_Value.TabIndex = 92;
            this.lbl_PersInfo_Source_Value.Text = "0";
            // 
            // lbl_PersInfo_Type_Value
            // 
            this.lbl_PersInfo_Type_Value.AutoSize = true;
            this.lbl_PersInfo_Type_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_PersInfo_Type_Value.Location = new System.Drawing.Point(119, 120);
            this.lbl_PersInfo_Type_Value.Name = "lbl_PersInfo_Type_Value";
            this.lbl_PersInfo_Type_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_PersInfo_Type_Value.TabIndex = 86;
            this.lbl_PersInfo_Type_Value.Text = "0";
            // 
            // lbl_Reffered_Value
            // 
            this.lbl_Reffered_Value.AutoSize = true;
            this.lbl_Reffered_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Reffered_Value.Location = new System.Drawing.Point(119, 208);
            this.lbl_Reffered_Value.Name = "lbl_Reffered_Value";
            this.lbl_Reffered_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Reffered_Value.TabIndex = 94;
            this.lbl_Reffered_Value.Text = "0";
            // 
            // lbl_PersInfo_Company
            // 
            this.lbl_PersInfo_Company.Location = new System.Drawing.Point(3, 230);
            this.lbl_PersInfo_Company.Name = "lbl_PersInfo_Company";
            this.lbl_PersInfo_Company.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_Company.TabIndex = 95;
            this.lbl_PersInfo_Company.Text = "Company Name";
            this.lbl_PersInfo_Company.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PersInfo_ReviewDate_Value
            // 
            this.lbl_PersInfo_ReviewDate_Value.AutoSize = true;
            this.lbl_PersInfo_ReviewDate_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_PersInfo_ReviewDate_Value.Location = new System.Drawing.Point(119, 164);
            this.lbl_PersInfo_ReviewDate_Value.Name = "lbl_PersInfo_ReviewDate_Value";
            this.lbl_PersInfo_ReviewDate_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_PersInfo_ReviewDate_Value.TabIndex = 90;
            this.lbl_PersInfo_ReviewDate_Value.Text = "0";
            // 
            // lbl_PersInfo_Type
            // 
            this.lbl_PersInfo_Type.Location = new System.Drawing.Point(3, 120);
            this.lbl_PersInfo_Type.Name = "lbl_PersInfo_Type";
            this.lbl_PersInfo_Type.Size = new System.Drawing.Size(110, 13);
            this.lbl_PersInfo_Type.TabIndex = 85;
            this.lbl_PersInfo_Type.Text = "Type";
            this.lbl_PersInfo_Type.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Company_Value
            // 
            this.lbl_Company_Value.AutoSize = true;
            this.lbl_Company_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl_Company_Value.Location = new System.Drawing.Point(119, 230);
            this.lbl_Company_Value.Name = "lbl_Company_Value";
            this.lbl_Company_Value.Size = new System.Drawing.Size(13, 13);
            this.lbl_Company_Value.TabIndex = 96;
            this.lbl_Company_Value.Text = "0";
            // 
            // picBox_SmartPad
            // 
            this.picBox_SmartPad.Location = new System.Drawing.Point(0, 3);
            this.picBox_SmartPad.Name = "picBox_SmartPad";
            this.picBox_SmartPad.Size = new System.Drawing.Size(20, 19);
            this.picBox_SmartPad.TabIndex = 4;
            this.picBox_SmartPad.TabStop = false;
            this.picBox_SmartPad.Tag = "SMARTPAD";
            this.picBox_SmartPad.Click += new System.EventHandler(this.picbox_Click);
            this.picBox_SmartPad.MouseEnter += new System.EventHandler(this.picbox_MouseEnter);
            // 
            // lbl_Smartpad
            // 
            this.lbl_Smartpad.AutoSize = true;
            this.lbl_Smartpad.Location = new System.Drawing.Point(24, 5);
            this.lbl_Smartpad.Name = "lbl_Smartpad";
            this.lbl_Smartpad.Size = new System.Drawing.Size(53, 13);
            this.lbl_Smartpad.TabIndex = 5;
            this.lbl_Smartpad.Text = "SmartPad";
            // 
            // pnl_SmartpadTop
            // 
            this.pnl_SmartpadTop.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnl_SmartpadTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_SmartpadTop.Controls.Add(this.pictureBox2);
            this.pnl_SmartpadTop.Controls.Add(this.lbl_Smartpad);
            this.pnl_SmartpadTop.Controls.Add(this.picBox_SmartPad);
            this.pnl_SmartpadTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_SmartpadTop.Location = new System.Drawing.Point(0, 346);
            this.pnl_SmartpadTop.Name = "pnl_SmartpadTop";
            this.pnl_SmartpadTop.Size = new System.Drawing.Size(350, 25);
            this.pnl_SmartpadTop.TabIndex = 89;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(88, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Tag = "PERSONAL";
            // 
            // pnl_Smartpad
            // 
            this.pnl_Smartpad.Controls.Add(this.grv_SmartPad);
            this.pnl_Smartpad.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Smartpad.Location = new System.Drawing.Point(0, 371);
            this.pnl_Smartpad.Name = "pnl_Smartpad";
            this.pnl_Smartpad.Size = new System.Drawing.Size(350, 143);
            this.pnl_Smartpad.TabIndex = 90;
            this.pnl_Smartpad.Visible = false;
            // 
            // grv_SmartPad
            // 
            this.grv_SmartPad.AllowUserToAddRows = false;
            this.grv_SmartPad.AllowUserToDeleteRows = false;
            this.grv_SmartPad.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_SmartPad.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_SmartPad.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_SmartPad.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grv_SmartPad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_SmartPad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grv_SmartPad.EnableHeadersVisualStyles = false;
            this.grv_SmartPad.GridColor = System.Drawing.SystemColors.Window;
            this.grv_SmartPad.Location = new System.Drawing.Point(0, 0);
            this.grv_SmartPad.Margin = new System.Windows.Forms.Padding(0);
            this.grv_SmartPad.MultiSelect = false;
            this.grv_SmartPad.Name = "grv_SmartPad";
            this.grv_SmartPad.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_SmartPad.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grv_SmartPad.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_SmartPad.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grv_SmartPad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_SmartPad.Size = new System.Drawing.Size(350, 143);
            this.grv_SmartPad.TabIndex = 11;
            this.grv_SmartPad.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grv_SmartPad_CellFormatting);
            this.grv_SmartPad.DoubleClick += new System.EventHandler(this.grv_SmartPad_DoubleClick);
            // 
            // lbl_PersonalInfo
            // 
            this.lbl_PersonalInfo.Location = new System.Drawing.Point(24, 3);
            this.lbl_PersonalInfo.Name = "lbl_PersonalInfo";
            this.lbl_PersonalInfo.Size = new System.Drawing.Size(122, 15);
            this.lbl_PersonalInfo.TabIndex = 7;
            this.lbl_PersonalInfo.Text = "Personal Information";
            // 
            // OLPluginPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.pnl_Smartpad);
            this.Controls.Add(this.pnl_SmartpadTop);
            this.Controls.Add(this.pnl_PersonalInfo);
            this.Controls.Add(this.pnl_PersonalInfoTop);
            this.Controls.Add(this.label1);
            this.Name = "OLPluginPane";
            this.Size = new System.Drawing.Size(350, 593);
            this.Load += new System.EventHandler(this.OLPluginPane_Load);
            this.pnl_PersonalInfoTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_PersonalInfo)).EndInit();
            this.pnl_PersonalInfo.ResumeLayout(false);
            this.pnl_PersonalInfo.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SmartPad)).EndInit();
            this.pnl_SmartpadTop.ResumeLayout(false);
            this.pnl_SmartpadTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnl_Smartpad.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_SmartPad)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
