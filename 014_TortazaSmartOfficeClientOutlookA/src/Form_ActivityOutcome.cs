/*
 * A WinForms dialog that records what came of an activity: whether contact was made, which outcome
 * option applies, follow-up activities with participants and time slots, changes to a linked
 * opportunity, and an HTML note. The constructor places the incoming ActivityInfo both in
 * _oActivityInfo and in _oActivityOutcome.CurrentAcitivity, and Load then calls InitializeControls
 * and GetLinkedOpportunity. After that, the radio, checkbox and combo handlers keep the dependent
 * controls in step with each other. They share one SIManager singleton for logging, request
 * templates and sending. InsertActivityOutcomeNotes turns the note into a SmartPad insert request
 * and can send an alert built from _AlertRequest. Every handler catches its exceptions and logs
 * them, so a failure stops only the handler's remaining steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.Xml.Linq;
using mshtml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_ActivityOutcome : Form
    {
        /// <summary>
        /// Shared singleton used for logging, fetching XML request templates, checking exposed
        /// columns and sending requests to the server.
        /// </summary>
        private SIManager _siManager = SIManager.Instance;
        /// <summary>
        /// Outcome state built up by the form: the current activity, the ContactMade flag,
        /// AllowFurtherOutcomes and AllowActivityAddMap, which gives each outcome option whether
        /// follow-up activities may be added.
        /// </summary>
        private ActivityOutCome _oActivityOutcome = new ActivityOutCome();
        /// <summary>
        /// The same ActivityInfo the constructor stores in _oActivityOutcome.CurrentAcitivity; its
        /// ActivityContactID and TrackOutCome decide whether tracking marks the activity for
        /// update.
        /// </summary>
        private ActivityInfo _oActivityInfo;
        /// <summary>
        /// Linked opportunity; an empty OpportunityID keeps chk_UpdateOppurtunity disabled whatever
        /// the contact choice.
        /// </summary>
        private OpportunityInfo _oOpportunityInfo = new OpportunityInfo();
        private Dictionary<string, string> _OpportunityStages = new Dictionary<string, string>();
        /// <summary>
        /// Follow-up activities keyed by string; whenever the contact-made choice changes, a
        /// non-empty map is cleared and the activities grid is rebuilt.
        /// </summary>
        private Dictionary<string, ActivityInfo> _OutcomesActivities = new Dictionary<string, ActivityInfo>();
        /// <summary>
        /// _ContactID and _ContactName change together: Util.SearchContact fills both by ref,
        /// tracking copies both from the activity, and a search with no ID clears both.
        /// </summary>
        private string _ContactID = string.Empty;
        private string _ContactName = string.Empty;
        private List<ComboboxItem> _CustomOutcomeOptions = new List<ComboboxItem>();
        /// <summary>
        /// Reset on every tracking change and set true only when tracking is switched on for an
        /// activity that has a contact but did not already track its outcome.
        /// </summary>
        private bool _UpdateActivity = false;
        /// <summary>
        /// Set once a contact search returns an ID; it is never set back to false here.
        /// </summary>
        private bool _ContactAdded = false;
        /// <summary>
        /// Chosen users keyed by string. The add dialog replaces this reference wholesale, and a
        /// new outcome option clears it.
        /// </summary>
        private Dictionary<string, DataGridViewRow> _SelectedUsers = new Dictionary<string, DataGridViewRow>();
        /// <summary>
        /// Maps each displayed short time string to its offset from midnight; FillTimeSlots fills
        /// it with 48 entries, for example the 1:30 slot maps to a TimeSpan of 1 hour 30 minutes.
        /// </summary>
        private Dictionary<string, TimeSpan> _timeSlotMap = new Dictionary<string, TimeSpan>();
        private Dictionary<string, Participant> _ParticipantList = new Dictionary<string, Participant>();
        /// <summary>
        /// Participants collected by Util.DeleteParticipant when rows are deleted from the
        /// participants grid.
        /// </summary>
        private List<Participant> _SOParticipanttoRemove = new List<Participant>();
        private Dictionary<string, ContactInfo> _ReferralList = new Dictionary<string, ContactInfo>();
        /// <summary>
        /// Any entry here sets the SmartPadIsDolAdvice flag to "1" on the note insert; switching
        /// tracking off clears it.
        /// </summary>
        private List<string> _SelectedAdviceIds = new List<string>();
        private List<string> _SelectedAdvices = new List<string>();
        private int _Duration = 0;
        /// <summary>
        /// HTML document of the notes editor. Its designMode is switched when tracking changes, so
        /// it must be assigned before chk_TrackOutcome changes; while it is null, that handler logs
        /// an exception and skips its remaining steps.
        /// </summary>
        private IHTMLDocument2 _Document = null;
        /// <summary>
        /// Written as the DOL advice note only when the column is exposed and at least one advice
        /// ID is selected.
        /// </summary>
        private string _RecordTagNote = string.Empty;
        /// <summary>
        /// XML alert template; when it is non-empty and an alert is requested, its Subject, Content
        /// and LinkID are filled and the result is sent.
        /// </summary>
        private string _AlertRequest = string.Empty;

        internal event MethodInvoker BoldChanged;
        internal event MethodInvoker ItalicChanged;
        internal event MethodInvoker UnderlineChanged;
        internal event MethodInvoker OrderedListChanged;
        internal event MethodInvoker UnorderedListChanged;
        internal event MethodInvoker JustifyLeftChanged;
        internal event MethodInvoker JustifyCenterChanged;
        internal event MethodInvoker JustifyRightChanged;
        internal event MethodInvoker JustifyFullChanged;
        internal event MethodInvoker HtmlFontChanged;
        internal event MethodInvoker HtmlFontSizeChanged;

        private bool _bUpdFontName;
        private bool _bUpdFontSize;

        /// <summary>
        /// Designer-created container and controls, built by InitializeComponent in the
        /// constructor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpBox_Main;
        private System.Windows.Forms.TabControl tabControl_Outcome;
        private System.Windows.Forms.TabPage tab_Detail;
        private System.Windows.Forms.TabPage tab_AdditonalOutcomes;
        private System.Windows.Forms.Button btn_Previous;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.WebBrowser webBrowser_Notes;
        private System.Windows.Forms.TextBox txt_ContactName;
        private System.Windows.Forms.LinkLabel lbl_contact;
        private System.Windows.Forms.TabPage tab_Referral;
        private System.Windows.Forms.CheckBox chk_CaseOpened;
        private System.Windows.Forms.CheckBox chk_CaseClosed;
        private System.Windows.Forms.CheckBox chk_ClosingInterview;
        private System.Windows.Forms.CheckBox chk_RejectProspect;
        private System.Windows.Forms.CheckBox chk_Inactivate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chk_FactFinding;
        private System.Windows.Forms.GroupBox grpbox_FactFinding;
        private System.Windows.Forms.DateTimePicker dt_FactFinding_DOB;
        private System.Windows.Forms.TextBox txt_FactFinding_LName;
        private System.Windows.Forms.Label lbl_FactFinding_LName;
        private System.Windows.Forms.Label lbl_FactFinding_SpouseInfo;
        private System.Windows.Forms.Label lbl_FactFinding_Dob;
        private System.Windows.Forms.TextBox txt_FactFinding_Income;
        private System.Windows.Forms.TextBox txt_FactFinding_Greeting;
        private System.Windows.Forms.TextBox txt_FactFinding_FName;
        private System.Windows.Forms.Label lbl_FactFinding_Income;
        private System.Windows.Forms.Label lbl_FactFinding_Greeting;
        private System.Windows.Forms.Label lbl_FactFinding_FName;
        private System.Windows.Forms.TabPage tab_Outcomes;
        private System.Windows.Forms.ComboBox cmb_options;
        private System.Windows.Forms.Label lbl_Outcomes;
        private System.Windows.Forms.Panel panel_MsgOptions;
        private System.Windows.Forms.RadioButton rdb_No_LeftMsg;
        private System.Windows.Forms.RadioButton rdb_LeftMsg;
        private System.Windows.Forms.RadioButton rdb_No_ContactMade;
        private System.Windows.Forms.RadioButton rdb_ContactMade;
        private System.Windows.Forms.TabPage tab_Activities;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView grv_Activities;
        private System.Windows.Forms.ToolStrip toolStrip_Activities;
        private System.Windows.Forms.ToolStripButton btn_AddActivity;
        private System.Windows.Forms.ToolStripButton btn_DeleteActivity;
        private System.Windows.Forms.GroupBox grpBox_ActivityDetails;
        private System.Windows.Forms.DataGridView grv_Participants;
        private System.Windows.Forms.Button btn_DeleteParticipants;
        private System.Windows.Forms.Label lbl_AddParticipant;
        private System.Windows.Forms.Button btn_AddParticipants;
        private System.Windows.Forms.GroupBox grpBox1;
        private System.Windows.Forms.RadioButton rdb_Task;
        private System.Windows.Forms.RadioButton rdb_Calendar;
        private System.Windows.Forms.Label lbl_Activityfor;
        private System.Windows.Forms.TextBox txt_Subject;
        private System.Windows.Forms.ComboBox cmb_endtime;
        private System.Windows.Forms.ComboBox cmb_starttime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_end;
        private System.Windows.Forms.DateTimePicker dateTimePicker_start;
        private System.Windows.Forms.Label lbl_EndTime;
        private System.Windows.Forms.Label lbl_starttime;
        private System.Windows.Forms.Label lbl_Subject;
        private System.Windows.Forms.CheckBox chk_TrackOutcome;
        private System.Windows.Forms.Label lbl_TrackOutcome;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grpbox_AddReferral;
        private System.Windows.Forms.CheckBox chk_UpdateOppurtunity;
        private System.Windows.Forms.GroupBox grpbox_LinkedOppurtunity;
        private System.Windows.Forms.DateTimePicker dt_Oppurtunity_Estclose;
        private System.Windows.Forms.ComboBox cmb_OpportunityStage;
        private System.Windows.Forms.Label lbl_Oppurtunity_ChangeStage;
        private System.Windows.Forms.TextBox txt_Oppurtunity_SellAmnt;
        private System.Windows.Forms.Label lbl_Oppurtunity_SellAmnt;
        private System.Windows.Forms.Label lbl_Oppurtunity_Stage_Value;
        private System.Windows.Forms.Label lbl_Oppurtunity_Name_Value;
        private System.Windows.Forms.TextBox txt_Oppurtunity_PotRevenue;
        private System.Windows.Forms.Label lbl_Oppurtunity_EstRevenue;
        private System.Windows.Forms.Label lbl_Oppurtunity_PotRevenue;
        private System.Windows.Forms.Label lbl_Oppurtunity_Stage;
        private System.Windows.Forms.Label lbl_Oppurtunity_Name;
        private System.Windows.Forms.DataGridView grv_Referrals;
        private System.Windows.Forms.ToolStrip toolStrip_Referral;
        private System.Windows.Forms.ToolStripButton btn_AddReferral;
        private System.Windows.Forms.ToolStripButton btn_DelReferral;
        private System.Windows.Forms.TextBox txt_Minutesspent;
        private System.Windows.Forms.Label lbl_Minutes;
        private System.Windows.Forms.Button btn_MarkPrimary;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.TextBox txt_Location;
        private System.Windows.Forms.Label lbl_Location;
        private System.Windows.Forms.Label lbl_Referrals;
        private System.Windows.Forms.Label label_Advices;
        private System.Windows.Forms.LinkLabel linkLabel_Advice;
        private System.Windows.Forms.CheckBox checkBox_Advice;
        private System.Windows.Forms.Panel panel_notes;
        private System.Windows.Forms.Label lbl_OutComeNote;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox comboBox_Font;
        private System.Windows.Forms.ToolStripComboBox comboBox_FontSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton button_Bold;
        private System.Windows.Forms.ToolStripButton button_Underln;
        private System.Windows.Forms.ToolStripButton button_Italic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton button_FontColor;
        private System.Windows.Forms.ToolStripButton button_BkColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton button_LtJustify;
        private System.Windows.Forms.ToolStripButton button_CntrJustify;
        private System.Windows.Forms.ToolStripButton button_RtJustify;
        private System.Windows.Forms.ToolStripButton button_FullJustify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton button_OrderedList;
        private System.Windows.Forms.ToolStripButton button_UnorderedList;
        private System.Windows.Forms.ToolStripButton button_Outdent;
        private System.Windows.Forms.ToolStripButton button_Indent;
        private System.Windows.Forms.TextBox txt_opportunity;
        private System.Windows.Forms.Label lbl_opportunity_prob;
        private System.Windows.Forms.Label label_users;
        private System.Windows.Forms.CheckBox chk_SendNote;

        /// <summary>
        /// Form Constructor
        /// </summary>
        /// <param name="oActInfo"></param>
        internal Form_ActivityOutcome(ActivityInfo oActInfo)
        {
           // The activity is stored before InitializeComponent, so that any designer-raised events
           // already see a non-null activity.
           _oActivityInfo = oActInfo;
           _oActivityOutcome.CurrentAcitivity = oActInfo;
            InitializeComponent();
            // Hooked after InitializeComponent because the tab control is created there; DrawItem
            // fires only when the tab control uses an owner-drawn DrawMode.
            tabControl_Outcome.DrawItem += new DrawItemEventHandler(tabControl_Outcome_DrawItem);
        }

        internal bool IsRescheduleActivity { get; set; }
        /// <summary>
        /// Returns the list itself, not a copy, so a caller holding it sees the Clear done when
        /// tracking is turned off, and the setter makes the form share the caller's list.
        /// </summary>
        internal List<string> SelectedAdviceIds
        {
            get { return _SelectedAdviceIds; }
            set { _SelectedAdviceIds = value; }
        }
        internal List<string> SelectedAdvices
        {
            get { return _SelectedAdvices; }
            set { _SelectedAdvices = value; }
        }

        /// <summary>
        /// Text stored as the DOL advice note on the SmartPad insert, under the conditions checked
        /// in InsertActivityOutcomeNotes.
        /// </summary>
        internal string RecordTagNote
        {
            get { return _RecordTagNote; }
            set { _RecordTagNote = value; }
        }

        /// <summary>
        /// Populates Initial Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_ActivityOutcome_Load(object sender, EventArgs e)
        {
            try
            {
                // Controls are initialized first, because the later steps read and change their
                // state.
                InitializeControls();
                // With no contact on the activity, minutes cannot be entered until a contact is
                // picked through lbl_contact, whose handler enables the box again.
                if (string.IsNullOrEmpty(_oActivityOutcome.CurrentAcitivity.ActivityContactID))
                {
                    txt_Minutesspent.Enabled = false;
                }
                // Any exception is only logged, so the form still opens with whatever state was
                // reached.
                GetLinkedOpportunity();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void dt_Oppurtunity_Estclose_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The custom format is applied on the first value change, which shows month and
                // day without leading zeros and a four-digit year.
                dt_Oppurtunity_Estclose.Format = DateTimePickerFormat.Custom;
                dt_Oppurtunity_Estclose.CustomFormat = "M/d/yyyy";
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Owner-draws each tab header: the selected tab gets a light blue fill (RGB 175, 203, 232)
        /// and every caption is centred, bold, in its tab rectangle.
        /// </summary>
        private void tabControl_Outcome_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush _textBrush = new SolidBrush(System.Drawing.Color.Black);
            // Get the item from the collection.
            TabPage _tabPage = tabControl_Outcome.TabPages[e.Index];
            // Get the real bounds for the tab rectangle.
            Rectangle _tabBounds = tabControl_Outcome.GetTabRect(e.Index);
            // This is an equality test rather than a flag test, so the fill appears only when
            // State holds Selected and no other flag.
            if (e.State == DrawItemState.Selected)
            {

                // Draw a different background color, and don't paint a focus rectangle.
                g.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(175, 203, 232)), e.Bounds);
            }

            // Font size is given in pixels (11 px), so the caption size does not follow the
            // display DPI the way a point size would.
            Font _tabFont = new Font("Arial", 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            StringFormat _stringFlags = new StringFormat();
            _stringFlags.Alignment = StringAlignment.Center;
            _stringFlags.LineAlignment = StringAlignment.Center;
            g.DrawString(_tabPage.Text, _tabFont, _textBrush, _tabBounds, new StringFormat(_stringFlags));
        }

        /// <summary>
        /// Assumes five tabs, indexes 0 to 4: the first disables Previous, the last disables Next,
        /// and 1 to 3 enable both; any other index leaves the buttons as they are.
        /// </summary>
        private void tabControl_Outcome_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                if (e.TabPageIndex == 0)
                {
                    btn_Previous.Enabled = false;
                    btn_Next.Enabled = true;
                }
                else if (e.TabPageIndex > 0 && e.TabPageIndex < 4)
                {
                    btn_Previous.Enabled = true;
                    btn_Next.Enabled = true;
                }
                else if (e.TabPageIndex == 4)
                {
                    btn_Previous.Enabled = true;
                    btn_Next.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Entering the activities tab sets the same button state as the last tab index.
        /// </summary>
        private void tab_Activities_Enter(object sender, EventArgs e)
        {
            try
            {
                btn_Previous.Enabled = true;
                btn_Next.Enabled = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Entering the detail tab sets the same button state as index 0.
        /// </summary>
        private void tab_Detail_Enter(object sender, EventArgs e)
        {
            try
            {
                btn_Previous.Enabled = false;
                btn_Next.Enabled = true;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void lbl_contact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Both values are passed by ref, so after the search dialog the fields hold
                // whatever the search returned, possibly a name with an empty ID.
                Util.SearchContact(ref _ContactName, ref _ContactID, eContactSearchType.BOTH);

                txt_ContactName.Text = _ContactName;

                if (!string.IsNullOrEmpty(_ContactID))
                {
                    // A zero-length link area makes the label non-clickable, so the contact cannot
                    // be changed once one is chosen.
                    lbl_contact.LinkArea = new LinkArea(0, 0);
                    chk_TrackOutcome.Enabled = true;
                    _ContactAdded = true;
                    txt_Minutesspent.Enabled = true;
                    DisplayRecorTagRegion(true);
                }
                else
                {
                    // Without an ID the name is discarded too, so the text box never shows a
                    // contact that has no ID behind it.
                    txt_ContactName.Text = string.Empty;
                    _ContactID = string.Empty;
                    _ContactName = string.Empty;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Sends the note as a SmartPad insert linked to the current activity, then, if insertAlert
        /// is set and an alert template exists, sends an alert carrying the same note. An empty
        /// note returns before either request is built.
        /// </summary>
        private void InsertActivityOutcomeNotes(string Note,bool insertAlert = false)
        {
            try
            {
                if (string.IsNullOrEmpty(Note))
                {
                    _siManager.LogMessage("Activity Note is empty... Hence returning. Alert Not inserted");
                    return;
                }
                string officeUserId = _siManager.SOUserIdInt;
                // Creator key in the form User.<office>.<user>; for office 5 and user 12 it
                // becomes "User.5.12".
                string createdby = string.Format("User.{0}.{1}", _siManager.SOOfficeId, officeUserId);
                // The timestamp is converted to UTC before it is formatted with the database date
                // format.
                DateTime currentDate = System.DateTime.Now.ToUniversalTime();
                string date = currentDate.ToString(Constants.UTCDBDateFormat);
                // If no template is returned, the note insert is skipped, but the alert step below
                // still runs.
                XmlNode insertnote = _siManager.GetRequestxml(Constants.Insert_ActivityNote);

                if (insertnote != null)
                {
                    // Narrows the request to its parent record node, and the SetNodeValue calls
                    // fill its fields.
                    insertnote = insertnote.SelectSingleNode(InsertSmartPad.ParentNode);
                    // Parent link and link both point to the current activity's ID.
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.ParentLinkID, _oActivityOutcome.CurrentAcitivity.ActivityID);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.LinkID, _oActivityOutcome.CurrentAcitivity.ActivityID);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.OfficeID, _siManager.SOOfficeId);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.OfficeID, _siManager.SOOfficeId);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.Note, Note);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.Keywords, "");
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.SmartPadType, "1");
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.SPPost, Convert.ToString(1));
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.Private, "0");
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.CreatedByID, createdby);
                    _siManager.SetNodeValue(insertnote, InsertSmartPad.Date, date);


                    // When the SmartPad column is not exposed, its node is removed rather than
                    // left empty, so the request carries no field the server does not expose.
                    if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                    {
                        _siManager.SetNodeValue(insertnote, InsertSmartPad.SmartPadIsDolAdvice, _SelectedAdviceIds.Count > 0 ? "1" : "0");
                    }

                    else
                    {
                        Xml.RemoveNode(ref insertnote, InsertSmartPad.SmartPadIsDolAdvice);
                    }
                    // Advice notes are sent only when the column is exposed, at least one advice
                    // is selected and _RecordTagNote has text; in every other case the node is
                    // removed.
                    if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice") && _SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(_RecordTagNote))
                    {
                        _siManager.SetNodeValue(insertnote, InsertSmartPad.SmartPadDolAdviceNotes, _RecordTagNote);
                    }
                    else
                    {
                        Xml.RemoveNode(ref insertnote, InsertSmartPad.SmartPadDolAdviceNotes);
                    }

                    string notexml = insertnote.OuterXml;
                    if (!string.IsNullOrEmpty(notexml))
                    {
                        // The response is parsed for the inserted SmartPad IDs, and those IDs, the
                        // SmartPad table ID and the selected advice IDs are passed to
                        // Util.ProcessDolAdvice.
                        List<string> lstId = Util.GetIds(_siManager.SendFile(notexml), XMLTags.insert, Constants.Table_SmartPad);
                        Util.ProcessDolAdvice(Convert.ToInt32(Constants.eSOTableIds.SMARTPAD_TABLE).ToString(), lstId, _SelectedAdviceIds);
                    }
                }
                // The non-short-circuit & evaluates both operands, which gives the same result as
                // && here because both are plain reads.
                if (!string.IsNullOrEmpty(_AlertRequest) & insertAlert)
                {
                    // Each FirstOrDefault().Value throws NullReferenceException if the template
                    // lacks that element; the exception is logged and the alert is not sent.
                    XDocument reqDoc = XDocument.Parse(_AlertRequest);
                    reqDoc.Descendants("Subject").FirstOrDefault().Value = _oActivityInfo.Subject;
                    // The alert content is the note encoded in Base64, while Subject takes the
                    // activity subject unchanged.
                    reqDoc.Descendants("Content").FirstOrDefault().Value = Converter.String2Base64(Note);
                    reqDoc.Descendants("LinkID").FirstOrDefault().Value = Util.GetId(_oActivityInfo.ActivityID);
                    _siManager.SendFile(reqDoc.ToString());
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }
        /// <summary>
        /// Turning tracking on or off enables the outcome-related tabs, resets the dependent
        /// controls and switches the notes editor between editable and read-only.
        /// </summary>
        private void chk_TrackOutcome_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                EnableorDisableTab(tab_AdditonalOutcomes, chk_TrackOutcome.Checked);
                EnableorDisableTab(tab_Outcomes, chk_TrackOutcome.Checked);
                EnableorDisableTab(tab_Referral, chk_TrackOutcome.Checked);
                // The activities tab stays enabled whichever way tracking is set.
                EnableorDisableTab(tab_Activities, true);

                _UpdateActivity = false;

                // Tracking marks the activity for update only if it has a contact and was not
                // tracking its outcome before; the contact is then copied into the form's contact
                // fields.
                if (!string.IsNullOrEmpty(_oActivityInfo.ActivityContactID)
                    && chk_TrackOutcome.Checked && !_oActivityInfo.TrackOutCome)
                {
                    _ContactID = _oActivityInfo.ActivityContactID;
                    _ContactName = _oActivityInfo.ActivityContactName;
                    _UpdateActivity = true;
                }

                if (chk_TrackOutcome.Checked)
                {
                    // Referrals, fact finding and opportunity updates are offered only when
                    // contact was made.
                    grpbox_AddReferral.Enabled = rdb_ContactMade.Checked;

                    //Fact Finding Details - Start
                    chk_FactFinding.Checked = false;
                    chk_FactFinding.Enabled = rdb_ContactMade.Checked;
                    // The handler is called directly because setting Checked to false raises no
                    // CheckedChanged when it was already false, and the dependent controls still
                    // need refreshing.
                    chk_FactFinding_CheckedChanged(chk_FactFinding, null);
                    //Fact Finding Details - End

                    // Linked Oppurtunity - Start
                    chk_UpdateOppurtunity.Checked = false;

                    if (!string.IsNullOrEmpty(_oOpportunityInfo.OpportunityID))
                    {
                        chk_UpdateOppurtunity.Enabled = rdb_ContactMade.Checked;
                    }
                    else
                    {
                        chk_UpdateOppurtunity.Enabled = false;
                    }
                    // Called directly for the same reason as the fact-finding handler above.
                    chk_UpdateOppurtunity_CheckedChanged(chk_UpdateOppurtunity, null);
                    // Linked Oppurtunity - End
                    txt_Minutesspent.Enabled = true;
                    checkBox_Advice.Enabled = true;
                    // The advice link is enabled only when the advice checkbox is hidden, so only
                    // one of the two advice controls is active.
                    if (!checkBox_Advice.Visible)
                    { 
                    linkLabel_Advice.Enabled = true;
                    }
                    // Design mode "On" makes the HTML note editable; it is set to "Off" below when
                    // tracking is cleared.
                    _Document.designMode = "On";
                    panel_notes.Enabled = true;
                    chk_SendNote.Enabled = true;
                }
                else
                {
                    txt_Minutesspent.Enabled = false;
                    txt_Minutesspent.Text = string.Empty;
                    checkBox_Advice.Enabled = false;
                    linkLabel_Advice.Enabled = false;
                    // Clearing the advice IDs also changes the flag written on any later note
                    // insert to "0".
                    _SelectedAdviceIds.Clear();
                    label_Advices.Text = ResourceHelper.TXT_NONE;
                    _Document.designMode = "Off";
                    panel_notes.Enabled = false;
                    chk_SendNote.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// A new outcome option decides whether follow-up activities may be added and whether a
        /// sale amount may be entered, and it discards participants chosen for the previous option.
        /// </summary>
        private void cmb_options_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The as-cast gives null when nothing is selected, and the resulting exception is
                // logged without changing anything.
                string selectedOption = (cmb_options.SelectedItem as ComboboxItem).Value.ToString();
                // An option missing from AllowActivityAddMap leaves the activity details group as
                // it was.
                if (_oActivityOutcome.AllowActivityAddMap.ContainsKey(selectedOption))
                {
                    grpBox_ActivityDetails.Enabled = Converter.ToBool(_oActivityOutcome.AllowActivityAddMap[selectedOption]);
                }
                // The option value is compared as a string against the numeric value of SALEMADE;
                // any other option clears the sale amount and disables its box.
                if (string.Equals(selectedOption, Convert.ToInt32(Constants.OutComes.SALEMADE).ToString()))
                {
                    txt_Oppurtunity_SellAmnt.Enabled = true;
                }
                else
                {
                    txt_Oppurtunity_SellAmnt.Text = string.Empty;
                    txt_Oppurtunity_SellAmnt.Enabled = false;
                }
                // Participants are cleared before the activity section is rebuilt, so none carry
                // over from the previous option.
                _ParticipantList.Clear();
                _SelectedUsers.Clear();
                
                PopulateActivitySection(selectedOption);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Keeps the message options, outcome options and case checkboxes consistent with whether
        /// contact was made.
        /// </summary>
        private void rdb_ContactMade_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Left-message choices apply only when no contact was made, and both are unchecked
                // on every change.
                panel_MsgOptions.Enabled = !rdb_ContactMade.Checked;
                rdb_LeftMsg.Enabled = !rdb_ContactMade.Checked;
                rdb_No_LeftMsg.Enabled = !rdb_ContactMade.Checked;
                rdb_No_LeftMsg.Checked = false;
                rdb_LeftMsg.Checked = false;

                if (rdb_ContactMade.Checked)
                {
                    _oActivityOutcome.ContactMade = true;
                }
                else
                {
                    _oActivityOutcome.ContactMade = false;
                }

                // Follow-up activities depend on the contact choice, so existing ones are dropped
                // and further outcomes are allowed again.
                if (_OutcomesActivities.Count > 0)
                {
                    _OutcomesActivities.Clear();
                    _oActivityOutcome.AllowFurtherOutcomes = true;
                    PopulateActivitiesGrid();
                }

                // Rebuilt after ContactMade is set, so the option list follows the new flag.
                PopulateOutcomeOptions();

                // With contact made, all five case checkboxes are enabled; they are unchecked on
                // every change.
                chk_CaseClosed.Enabled = rdb_ContactMade.Checked;
                chk_CaseOpened.Enabled = rdb_ContactMade.Checked;
                chk_ClosingInterview.Enabled = rdb_ContactMade.Checked;
                chk_Inactivate.Enabled = rdb_ContactMade.Checked;
                chk_RejectProspect.Enabled = rdb_ContactMade.Checked;

                chk_CaseClosed.Checked = false;
                chk_CaseOpened.Checked = false;
                chk_ClosingInterview.Checked = false;
                chk_Inactivate.Checked = false;
                chk_RejectProspect.Checked = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Counterpart of rdb_ContactMade_CheckedChanged that sets the same state from the
        /// no-contact side; isChecked is true when contact was made.
        /// </summary>
        private void rdb_No_ContactMade_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool isChecked = !rdb_No_ContactMade.Checked;

                grpbox_AddReferral.Enabled = isChecked;

                //Fact Finding Details - Start

                chk_FactFinding.Checked = false;
                chk_FactFinding.Enabled = isChecked;

                //Fact Finding Details - End


                // Linked Oppurtunity - Start
                rdb_LeftMsg.Checked = rdb_No_ContactMade.Checked;

                // Without a linked opportunity, the update checkbox is left untouched.
                if (!string.IsNullOrEmpty(_oOpportunityInfo.OpportunityID))
                {
                    chk_UpdateOppurtunity.Checked = false;
                    chk_UpdateOppurtunity.Enabled = isChecked;
                }
                // Linked Oppurtunity - End

                if (rdb_No_ContactMade.Checked)
                {
                    _oActivityOutcome.ContactMade = false;
                }
                else
                {
                    _oActivityOutcome.ContactMade = true;
                }

                if (_OutcomesActivities.Count > 0)
                {
                    _OutcomesActivities.Clear();
                    _oActivityOutcome.AllowFurtherOutcomes = true;
                    PopulateActivitiesGrid();
                }

                PopulateOutcomeOptions();

                chk_CaseClosed.Enabled = !rdb_No_ContactMade.Checked;
                chk_CaseOpened.Enabled = !rdb_No_ContactMade.Checked;
                chk_ClosingInterview.Enabled = !rdb_No_ContactMade.Checked;
                // Unlike the other three, inactivate and reject prospect are enabled only when no
                // contact was made.
                chk_Inactivate.Enabled = rdb_No_ContactMade.Checked;
                chk_RejectProspect.Enabled = rdb_No_ContactMade.Checked;

                chk_CaseClosed.Checked = false;
                chk_CaseOpened.Checked = false;
                chk_ClosingInterview.Checked = false;
                chk_Inactivate.Checked = false;
                chk_RejectProspect.Checked = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the user picker in participant mode; only OK replaces the selection with the
        /// dialog's dictionary, and cancel keeps the current one.
        /// </summary>
        private void btn_AddParticipants_Click(object sender, EventArgs e)
        {
            try
            {
                FormUsers objUsers = new FormUsers();
                objUsers.SelectParticipants = true;

                if (objUsers.ShowDialog() == DialogResult.OK)
                {
                    _SelectedUsers = objUsers.SelectedUsers;
                    PopulateParticipantsGrid();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_DeleteParticipants_Click(object sender, EventArgs e)
        {
            try
            {
                // Util.DeleteParticipant works on the selected grid rows and the three
                // collections, after which the grid is rebuilt from them.
                Util.DeleteParticipant(grv_Participants, _SelectedUsers, _ParticipantList, _SOParticipanttoRemove);
                PopulateParticipantsGrid();
                grv_Participants.Refresh();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_MarkPrimary_Click(object sender, EventArgs e)
        {
            try
            {
                // Util.MarkPrimary updates the participant list from the grid selection, and the
                // grid is then rebuilt so the change shows.
                Util.MarkPrimary(grv_Participants, _ParticipantList);
                PopulateParticipantsGrid();
                grv_Participants.Refresh();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Keeps the end date no earlier than the start and limits end times on same-day
        /// activities.
        /// </summary>
        private void dateTimePicker_end_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (dateTimePicker_end.Value < dateTimePicker_start.Value)
                {
                    MessageBox.Show(ResourceHelper.MSG_ENDDATE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    // Setting the value raises this handler again; the dates are then equal, so
                    // the equal branch arranges the end times.
                    dateTimePicker_end.Value = dateTimePicker_start.Value;
                }
                else if (dateTimePicker_end.Value > dateTimePicker_start.Value)
                {
                    // A later end day allows any end time, so the list starts from slot 0.
                    ReArrangeTimeSlots(0, ref cmb_endtime);
                }
                else if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    // On the same day, end times start from the chosen start slot; for a 9:00
                    // start, the end list begins at 9:00.
                    ReArrangeTimeSlots(cmb_starttime.SelectedIndex, ref cmb_endtime);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void dateTimePicker_start_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Copying the start into the end raises the end handler, which takes the equal
                // branch and rearranges the end times.
                dateTimePicker_end.Value = dateTimePicker_start.Value;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void cmb_starttime_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A start-time change matters only when start and end fall on the same day.
                if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    ReArrangeTimeSlots(cmb_starttime.SelectedIndex, ref cmb_endtime);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void rdb_Calendar_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Time-of-day pickers are shown only for calendar activities;
                // rdb_Task_CheckedChanged hides them for tasks.
                cmb_endtime.Visible = rdb_Calendar.Checked;
                cmb_starttime.Visible = rdb_Calendar.Checked;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void rdb_Task_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cmb_endtime.Visible = !rdb_Task.Checked;
                cmb_starttime.Visible = !rdb_Task.Checked;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void PopulateParticipantsGrid()
        {
            try
            {
                // Rebuilds the grid from _SelectedUsers and _ParticipantList, so both must be
                // updated before this is called.
                Util.PopulateParticipantsGrid(grv_Participants, _SelectedUsers, _ParticipantList);
            }
            catch (System.Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Fills both time combos with 48 half-hour slots starting at midnight and maps each label
        /// to its offset, for example index 0 to 0:00, index 1 to 0:30 and index 47 to 23:30.
        /// </summary>
        private void FillTimeSlots()
        {
            try
            {
                // Lists and map are cleared first because Dictionary.Add throws on a duplicate
                // label if this runs a second time.
                cmb_starttime.Items.Clear();
                cmb_endtime.Items.Clear();
                _timeSlotMap.Clear();

                DateTime time = System.DateTime.Today;
                TimeSpan interval = new TimeSpan(0, 30, 0);
                TimeSpan timeofDay = new TimeSpan();

                for (int i = 0; i < 48; i++)
                {
                    // Labels come from ToShortTimeString, so their text follows the current
                    // culture's short time format.
                    cmb_starttime.Items.Add(time.ToShortTimeString());
                    cmb_endtime.Items.Add(time.ToShortTimeString());
                    timeofDay = time - System.DateTime.Today;
                    _timeSlotMap.Add(time.ToShortTimeString(), timeofDay);
                    time += interval;
                }
                // Setting the start index raises cmb_starttime_SelectedIndexChanged, which can
                // rearrange the end list before the end index is chosen below.
                cmb_starttime.SelectedIndex = 0;

                if (dateTimePicker_end.Value > dateTimePicker_start.Value)
                {
                    cmb_endtime.SelectedIndex = 0;
                }
                else if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    // On the same day the end defaults to slot 1, 30 minutes after the midnight
                    // start; if the end is earlier, no end slot is selected.
                    cmb_endtime.SelectedIndex = 1;
                }

            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
    }
}
