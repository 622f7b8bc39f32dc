using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    #region Begin Class

    /// <summary>
    /// Modal dialog; callers read DialogResult afterwards to learn whether the server accepted the
    /// activity.
    /// </summary>
    internal class FormAddActivity : Form
    {
        #region Private. Proprty Variables

        private int _nToDo;
        /// <summary>
        /// Only the date part goes into the pickers; the time of day is used only to preselect a
        /// slot through its short time string.
        /// </summary>
        private DateTime _startdate, _enddate;
        /// <summary>
        /// Defaults to true. When false, the form fills from the stored values, loads the update
        /// template, and is read-only if the user lacks modify rights.
        /// </summary>
        private bool _isNewActivity = true;
        /// <summary>
        /// Activity type key to display text, filled as the out parameter of GetActivityMap.
        /// </summary>
        private Dictionary<string,string> _activityTypeMap;
        /// <summary>
        /// Maps each slot's short time string, as shown in both time combos, to its offset from
        /// midnight; used to compute saved times and to rebuild the end list.
        /// </summary>
        private Dictionary<string, TimeSpan> _timeSlotMap = new Dictionary<string, TimeSpan>();
        /// <summary>
        /// Activity type number to a map of subtype key to display text; FillActivitySubType reads
        /// it each time the type changes.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> _typeMap;
        /// <summary>
        /// Written into the id attribute of update/Activity when an existing activity is saved.
        /// </summary>
        private string _activityID = string.Empty;
        /// <summary>
        /// An empty value means no contact, and Save then removes the ContactID node; the search
        /// and delete links change it after load.
        /// </summary>
        private string _contactID = string.Empty;
        private string _fullName = string.Empty;
        private string _subject = string.Empty;
        private string _activityType = string.Empty;
        private string _activitySubType = string.Empty;
        private string _reason = string.Empty;
        /// <summary>
        /// When true, Load hides both time combos.
        /// </summary>
        private bool _isAllDayEvent;
        #endregion

        #region Constructor

        public FormAddActivity(int ToDo, string FullName = "", string ContactID = "")
        {
            InitializeComponent();
            _contactID = ContactID;
            _fullName = FullName;
            _nToDo = ToDo;
            if (ToDo == (int)Constants.OutToDoFields.AppointmentItem)
            {
                this.Text += " - " + ResourceHelper.TXT_NEWAPPOINTMENT;
            }
            else if (ToDo == (int)Constants.OutToDoFields.TaskItem)
            {
                cmb_endtime.Visible= cmb_starttime.Visible = false;
                this.Text += " - " + ResourceHelper.TXT_NEWTASK;
            }
            // Fills both type maps in one call; this must finish before Load calls
            // FillActivityType.
            _typeMap = SIManager.Instance.GetActivityMap(out _activityTypeMap);
            
        }
        #endregion
        #region Properties

        /// <summary>
        /// Every property here is write-only and is read only by the Load handler, so it must be
        /// set before the form is shown.
        /// </summary>
        internal bool IsNewActivity
        {
            set { _isNewActivity = value; }
        }

        internal string ActivityID
        {
            set { _activityID = value; }
        }        

        internal DateTime StartDate
        {
            set { _startdate = value; }
        }

        internal DateTime EndDate
        {
            set { _enddate = value; }
        }

        internal string Subject
        {
            set { _subject = value; }
        }

        internal string ActivityType
        {
            set { _activityType = value; }
        }
        internal string ActivitySubType
        {
            set { _activitySubType = value; }
        }
        internal string Reason
        {
            set { _reason = value; }
        }
        internal bool AllDayEvent
        {
            set { _isAllDayEvent = value; }
        }
        #endregion
        #region Event handlers

        /// <summary>
        /// Order matters: the type list is filled before edit mode searches it, and the change
        /// handlers are attached before FillTimeSlots so that selecting a start slot rebuilds the
        /// end list.
        /// </summary>
        private void FormAddActivity_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = SmartClientResources.ezlogo;
                // Only existing activities are locked. Disabling the group box and Save leaves
                // Cancel as the only active control.
                if (!SIManager.Instance.HasModifyRight(Constants.eSOModuleID.ACTIVITIES) && !_isNewActivity)
                {
                    groupBox1.Enabled = false;
                    button_Save.Enabled = false;
                }
                // A contact passed in with both id and name cannot be replaced through search,
                // because the link is disabled.
                if (!string.IsNullOrEmpty(_contactID) && !string.IsNullOrEmpty(_fullName))
                {
                    lbl_contact.Enabled = false;
                }
                // The delete link starts hidden even when a contact was passed in; it appears only
                // after a search pick.
                link_delete.Visible = false;
                txt_ContactName.Text = _fullName;
                button_Save.Text = ResourceHelper.BTN_SAVE;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL;
                lbl_Subject.Text = ResourceHelper.COL_ACTLOG_SUBJECT;
                lbl_starttime.Text = ResourceHelper.COL_STARTTIME;
                lbl_EndTime.Text = ResourceHelper.TXT_ENDTIME;
                lbl_contact.Text = ResourceHelper.TXT_CONTACT;
                lbl_type.Text = ResourceHelper.COL_CALENDAR_TYPE;
                lbl_subtype.Text = ResourceHelper.COL_CALENDAR_SUBTYPE;
                lbl_desc.Text = ResourceHelper.TXT_DESCRIPTION;
                Lbl_Copyright.Text = "© 2000-" + DateTime.Now.Year + " Tortaza, Inc. " + ResourceHelper.TXT_COPYRIGHT;
                // Setting the default type fires cmb_ActType_SelectedIndexChanged, which fills the
                // subtype list.
                FillActivityType();
                // These first assignments run before the handlers below are attached, so they fire
                // none of them; later assignments in this method do.
                this.dateTimePicker_end.Value = new DateTime(_enddate.Year, _enddate.Month, _enddate.Day);
                this.dateTimePicker_start.Value = new DateTime(_startdate.Year, _startdate.Month, _startdate.Day);
                this.dateTimePicker_end.ValueChanged += new EventHandler(dateTimePicker_end_ValueChanged);
                this.dateTimePicker_start.ValueChanged += new EventHandler(dateTimePicker_start_ValueChanged);
                this.cmb_starttime.SelectedIndexChanged += new EventHandler(cmb_starttime_SelectedIndexChanged);
                if (_isAllDayEvent)
                {
                    cmb_endtime.Visible = false;
                    cmb_starttime.Visible = false;
                }
                // A new activity gets the lookup subject list. An existing one gets only its
                // stored subject, so the user can still type over it.
                if (_isNewActivity == true)
                {
                    FillSubject();
                    if (_nToDo == (int)Constants.OutToDoFields.AppointmentItem)
                    {
                        FillTimeSlots();
                        // This selects a slot only when the start time matches a half-hour slot
                        // string in the same short time format. Changing the start slot fires
                        // cmb_starttime_SelectedIndexChanged, which rebuilds the end list before
                        // the end slot is chosen.
                        cmb_starttime.SelectedItem = _startdate.ToShortTimeString();
                        cmb_endtime.SelectedItem = _enddate.ToShortTimeString();
                    }
                }
                else
                {
                    comboBox_Subject.Items.Clear();
                    int _nFindIndex=comboBox_Subject.Items.Add(_subject);
                    comboBox_Subject.SelectedIndex = _nFindIndex;
                    // Linear search by display text. For example, with items A, B and C and
                    // _activityType "B", the loop stops with the index at 1.
                    _nFindIndex = -1;
                    foreach (ComboboxItem _item in comboBox_ActType.Items)
                    {
                        _nFindIndex++;
                        if (_item.Text.CompareTo(_activityType) == 0)
                        {
                            break;
                        }
                    }
                    comboBox_ActType.SelectedIndex = _nFindIndex;
                    string _xs;
                    // The stored subtype is a lookup key, so it is turned into display text before
                    // being compared with the items' Text. The subtype items were loaded when the
                    // type was selected just above.
                    _xs = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetLookupstringvalues(_activitySubType, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Constants.eLookupId.ACTIVITYSUBTYPE);
                    _nFindIndex = -1;
                    foreach (ComboboxItem _xitem in comboBox_ActSubType.Items)
                    {
                        _nFindIndex++;
                        if (_xitem.Text.CompareTo(_xs) == 0)
                        {
                            break;
                        }
                    }
                    comboBox_ActSubType.SelectedIndex = _nFindIndex;
                    textBox_Desc.Text = _reason;
                    dateTimePicker_end.Value = new DateTime(_enddate.Year, _enddate.Month, _enddate.Day);
                    dateTimePicker_start.Value = new DateTime(_startdate.Year, _startdate.Month, _startdate.Day);
                    if (_nToDo == (int)Constants.OutToDoFields.AppointmentItem)
                    {
                        FillTimeSlots();
                        cmb_starttime.SelectedItem = _startdate.ToShortTimeString();
                        cmb_endtime.SelectedItem = _enddate.ToShortTimeString();
                    }
                }
                // Focus goes to the subject so the user can type it at once.
                comboBox_Subject.Select();
                comboBox_Subject.Focus();
            }
            catch (Exception ex)
            {
                // Failures are logged only; the form stays open with whatever was filled so far.
                SIManager.Instance.LogException(ex);
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // The full pattern formats every date node. The short date pattern strips the time by
            // a round trip through a string.
            string fullDateTime = "yyyy-MM-dd HH:mm:ss";
            string shortDate = "{0:yyyy-MM-dd}";
            try
            {
                // Transaction switches to "update" only when an id exists. InitializeStrings is
                // called after this value is final.
                InsertActivity.Transaction = "insert";
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING, this);
                XmlNode requestNode = _isNewActivity ? SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.InsertActivity)
                                                            : SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.UpdateActivity);
                if (requestNode != null)
                {
                    DateTime startTime, endTime;
                    // Tasks keep midnight on each picker date. Appointments add the slot offset;
                    // for example, slot index 19 gives 19 × 30 min, so the picker date at 09:30
                    // local time.
                    if (_nToDo == (int)Constants.OutToDoFields.TaskItem)
                    {
                        startTime = Convert.ToDateTime(string.Format(shortDate, dateTimePicker_start.Value));
                        endTime = Convert.ToDateTime(string.Format(shortDate, dateTimePicker_end.Value));
                    }
                    else
                    {
                        // The lookup uses the combo's text as the key, so a text that is not a
                        // slot string throws KeyNotFoundException, which the catch below reports
                        // to the user.
                        startTime = Convert.ToDateTime(string.Format(shortDate, dateTimePicker_start.Value)) + _timeSlotMap[cmb_starttime.Text];
                        endTime = Convert.ToDateTime(string.Format(shortDate, dateTimePicker_end.Value)) + _timeSlotMap[cmb_endtime.Text];
                    }
                    if (!_isNewActivity && !string.IsNullOrEmpty(_activityID))
                    {
                        InsertActivity.Transaction = "update";
                        requestNode.SelectSingleNode("update/Activity").Attributes["id"].Value = _activityID;
                    }
                    InsertActivity.InitializeStrings();
                    // A type must be selected; if none is, the cast result is null and the
                    // resulting exception goes to the catch below.
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.ActivityType, Convert.ToString((comboBox_ActType.SelectedItem as ComboboxItem).Value));
                    // A subtype is optional, and its node keeps the template value when none is
                    // selected.
                    if (comboBox_ActSubType.SelectedItem != null)
                    {
                        SIManager.Instance.SetNodeValue(requestNode, InsertActivity.ActivitySubType, Convert.ToString((comboBox_ActSubType.SelectedItem as ComboboxItem).Value));
                    }
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.Reason, textBox_Desc.Text);
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.ToDo, _nToDo.ToString());
                    // Date and Time both receive the full UTC start; EndDate receives the UTC end.
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.Date, startTime.ToUniversalTime().ToString(fullDateTime));
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.EndDate, endTime.ToUniversalTime().ToString(fullDateTime));
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.Time, startTime.ToUniversalTime().ToString(fullDateTime));
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.Subject, comboBox_Subject.Text);
                    SIManager.Instance.SetNodeValue(requestNode, InsertActivity.RemindAt, Properties.Settings.Default.DefaultReminderTime);
                    // With no contact, the ContactID node is removed from the template. This
                    // relies on that node sitting under requestNode.LastChild.FirstChild.
                    if (string.IsNullOrEmpty(_contactID))
                    {
                        XmlNode xmlnode = requestNode.SelectSingleNode(InsertActivity.ContactID);
                        requestNode.LastChild.FirstChild.RemoveChild(xmlnode);
                    }
                    else
                    {
                        SIManager.Instance.SetNodeValue(requestNode, InsertActivity.ContactID, _contactID);
                    }
                    // The form closes whatever the status is; only an OK status sets DialogResult
                    // to OK.
                    SIManager.Instance.SendFile(requestNode.OuterXml);
                    if (SIManager.Instance.IsResponseStatusOK)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    ProgressBar.End();
                    Close();
                }
                else
                {
                    ProgressBar.End();
                }
            }
            catch (Exception ex)
            {
                // Errors end the progress bar, are logged and are shown, and the form stays open
                // so the user can retry.
                ProgressBar.End();
                SIManager.Instance.LogException(ex);
                MessageBox.Show(ex.Message, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Three cases. An end before the start is reset to the start, which fires this handler
        /// again with equal dates. A later end day offers every slot from midnight. The same day
        /// offers only slots from the start slot onward.
        /// </summary>
        private void dateTimePicker_end_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (dateTimePicker_end.Value < dateTimePicker_start.Value)
                {
                    MessageBox.Show(ResourceHelper.MSG_ENDDATE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    dateTimePicker_end.Value = dateTimePicker_start.Value;
                }
                else if (dateTimePicker_end.Value > dateTimePicker_start.Value)
                {
                    ReArrangeTimeSlots(0,ref cmb_endtime);
                }
                else if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    ReArrangeTimeSlots((cmb_starttime.SelectedIndex), ref cmb_endtime);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Forces the end to equal the start, which fires the end handler. If the end already
        /// equals the start, no change event fires.
        /// </summary>
        private void dateTimePicker_start_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                dateTimePicker_end.Value = dateTimePicker_start.Value;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The end list is narrowed only when both dates are the same day; across days every slot
        /// stays available.
        /// </summary>
        private void cmb_starttime_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    ReArrangeTimeSlots((cmb_starttime.SelectedIndex), ref cmb_endtime);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Each time the type changes, the subtype list is refilled from _typeMap using the type
        /// item's Value as an int key.
        /// </summary>
        private void cmb_ActType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FillActivitySubType(Convert.ToInt32((comboBox_ActType.SelectedItem as ComboboxItem).Value));
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// On OK from the search form, both searches run. Their tables are merged when both exist,
        /// otherwise whichever one exists is used, and the contact picker is shown only when rows
        /// are present.
        /// </summary>
        private void lbl_contact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FormSearchContacts frm = new FormSearchContacts();
                DialogResult dr = frm.ShowDialog();
                DataTable dt = null;
                if (dr == DialogResult.OK)
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                    string IndividualSearchXmlExpr = frm.SIExpr;
                    string BusinessSearchXmlExpr = frm.SIExpr_Business;

                    DataTable IndividualSearchdtRetVal = GetTable(IndividualSearchXmlExpr);
                    DataTable BusinessSearchdtRetVal = GetTable(BusinessSearchXmlExpr);

                    if (IndividualSearchdtRetVal != null && BusinessSearchdtRetVal != null)
                    {
                        // Business rows are appended to the individual table.
                        // MissingSchemaAction.Ignore drops business columns that the individual
                        // table lacks.
                        IndividualSearchdtRetVal.Merge(BusinessSearchdtRetVal, true, System.Data.MissingSchemaAction.Ignore);
                        dt = IndividualSearchdtRetVal;
                    }
                    else if (IndividualSearchdtRetVal == null && BusinessSearchdtRetVal != null)
                    {
                        dt = BusinessSearchdtRetVal;
                    }
                    else if (IndividualSearchdtRetVal != null && BusinessSearchdtRetVal == null)
                    {
                        dt = IndividualSearchdtRetVal;
                    }

                    ProgressBar.End();

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The columns are renamed to localized headers before FormContacts shows
                        // them, so these source column names must be present in the search
                        // response.
                        dt.Columns["FirstName"].ColumnName = ResourceHelper.COL_CONTACT_FNAME;
                        dt.Columns["LastName"].ColumnName = ResourceHelper.COL_CONTACT_LNAME;
                        dt.Columns["ContactTypeText"].ColumnName = ResourceHelper.COL_CONTACT_TYPE;

                        FormContacts frmContacts = new FormContacts();
                        frmContacts.contacts = dt;
                        if (frmContacts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.txt_ContactName.Text = frmContacts.SelectedName;
                            this._contactID = frmContacts.SelectedContactID;
                            link_delete.Visible = true;
                        }
                        else
                        {
                            // Cancelling the contact picker clears any contact that was set
                            // before.
                            this.txt_ContactName.Text = "";
                            this._contactID = "";
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.MSG_RECORD_UNAVAILABLE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Clears the contact so that Save removes the ContactID node, and hides the link again.
        /// </summary>
        private void link_delete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.txt_ContactName.Text = "";
                this._contactID = "";
                link_delete.Visible = false;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Shared by both type combos to widen the dropdown for long entries.
        /// </summary>
        private void comboBox_DropDown(object sender, System.EventArgs e)
        {
            try
            {
                ComboBox xcombo = (ComboBox)sender;
                Display.AdjustcomboBoxWidth(ref xcombo);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the CALENDARSUBJECT lookup from the cached lookup document in settings; each
        /// value's text becomes the item text and its index attribute becomes the item value.
        /// </summary>
        private void FillSubject()
        {
            try
            {
                this.comboBox_Subject.Items.Clear();
                XmlNodeList xNodelist = Properties.Settings.Default.LookUpDocument.SelectNodes("response/get/lookup [@id=\'" + (int)Constants.eLookupId.CALENDARSUBJECT + "\']/value");
                foreach (XmlNode xNode in xNodelist)
                {
                    this.comboBox_Subject.Items.Add(new ComboboxItem(xNode.InnerText, xNode.Attributes["index"].Value));
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Builds 48 slots at 30-minute steps from midnight, covering the whole day; for example, i
        /// = 3 gives an offset of 1:30. Keys use the current culture's short time format and must
        /// be unique, because Dictionary.Add throws on duplicates.
        /// </summary>
        private void FillTimeSlots()
        {
            try
            {
                DateTime dT = DateTime.Today;
                TimeSpan incrementTimeSlot = new TimeSpan(0, 30, 0);
                TimeSpan TS = new TimeSpan();
                for (int i = 0; i < 48; i++)
                {
                    cmb_starttime.Items.Add(dT.ToShortTimeString());
                    cmb_endtime.Items.Add(dT.ToShortTimeString());
                    TS = dT - DateTime.Today;
                    _timeSlotMap.Add(dT.ToShortTimeString(), TS);
                    dT = dT + incrementTimeSlot;
                }
                // Selecting the first start slot fires the start handler when it is attached. On
                // equal dates the end then selects index 1, 30 minutes after the start.
                cmb_starttime.SelectedIndex = 0;
                if (dateTimePicker_end.Value > dateTimePicker_start.Value)
                {
                    cmb_endtime.SelectedIndex = 0;
                }
                else if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                {
                    cmb_endtime.SelectedIndex = 1;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Has an effect only for appointments. Every caller in this form passes cmb_endtime.
        /// </summary>
        private void ReArrangeTimeSlots(int index, ref ComboBox cmb)
        {
            try
            {
                if (_nToDo == (int)Constants.OutToDoFields.AppointmentItem)
                {
                    cmb.Items.Clear();
                    // Keeps slots from index onward by position in _timeSlotMap. For example,
                    // start index 20 leaves 28 entries, and index 1 is 30 minutes after the start.
                    for (int i = index; i < _timeSlotMap.Keys.Count; i++)
                    {
                        cmb.Items.Add(_timeSlotMap.Keys.ElementAt(i));
                    }
                    if (cmb.Items.Count > 1)
                    {
                        if (dateTimePicker_end.Value > dateTimePicker_start.Value)
                        {
                            cmb_endtime.SelectedIndex = 0;
                        }
                        else if (dateTimePicker_end.Value == dateTimePicker_start.Value)
                        {
                            cmb_endtime.SelectedIndex = 1;
                        }
                    }
                    else if (cmb.Items.Count == 1)
                    {
                        // With the last slot as start, only one end entry remains, so the end date
                        // moves to the next day. That fires the end handler with end > start,
                        // which restores the full list at midnight.
                        dateTimePicker_end.Value = dateTimePicker_end.Value.AddDays(1);
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The combo is Sorted, so items appear by text. The default is the item keyed "3" for
        /// tasks and "1" otherwise, and nothing is selected if that key is absent.
        /// </summary>
        private void FillActivityType()
        {
            try
            {

                this.comboBox_ActType.Items.Clear();
                comboBox_ActType.BeginUpdate();
                object _set = null;
                 foreach (string _index in _activityTypeMap.Keys)
                 {
                     ComboboxItem _combItem = new ComboboxItem(_activityTypeMap[_index].ToString(), _index);
                     comboBox_ActType.Items.Add(_combItem);
                     if (_nToDo == (int)Constants.OutToDoFields.TaskItem)
                     {
                         if (string.Equals(_index, "3"))
                         {
                             _set = _combItem;
                         }
                     }
                     else if (string.Equals(_index, "1"))
                     {
                         _set = _combItem;
                     }
                 }
                 comboBox_ActType.EndUpdate();
                 comboBox_ActType.SelectedItem = _set;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Subtypes for the given type default to the item keyed "0". A type missing from _typeMap
        /// throws inside the try and is only logged, leaving the previous items.
        /// </summary>
        private void FillActivitySubType(int nIndex)
        {
            try
            {
                Dictionary<string, string> _ask = _typeMap[nIndex];
                if (_ask == null)
                {
                    return;
                }
                object _set = null;

                comboBox_ActSubType.Items.Clear();
                comboBox_ActSubType.BeginUpdate();
                foreach (string _index in _ask.Keys)
                {
                    ComboboxItem _combItem = new ComboboxItem(_ask[_index], _index);
                    comboBox_ActSubType.Items.Add(_combItem);
                    if (string.Equals(_index, "0"))
                    {
                        _set = _combItem;
                    }
                }
                comboBox_ActSubType.EndUpdate();
                comboBox_ActSubType.SelectedItem = _set;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// Puts the search expression into the contact search template, sends it and parses the
        /// reply into a DataSet. It returns the "Contact" table, which is null when the reply has
        /// none, or the empty table created first if an exception occurs.
        /// </summary>
        private DataTable GetTable(string SearchExpr)
        {
            DataTable dtRetVal = new DataTable();
            try
            {
                XmlNode requestNode = null;
                requestNode = SIManager.Instance.GetRequestxml(Constants.SEARCHCONTACTS);
                requestNode.SelectSingleNode("request/search/condition").InnerXml = SearchExpr;
                string strRetVal = SIManager.Instance.SendFile(requestNode.InnerXml);
                DataSet ds = new DataSet();
                TextReader reader = new StringReader(strRetVal);
                ds.ReadXml(reader);
                dtRetVal = ds.Tables["Contact"];
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            return dtRetVal;
        }
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label Lbl_Copyright;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmb_endtime;
        private System.Windows.Forms.ComboBox cmb_starttime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_end;
        private System.Windows.Forms.DateTimePicker dateTimePicker_start;
        private System.Windows.Forms.Label lbl_EndTime;
        private System.Windows.Forms.Label lbl_starttime;
        private System.Windows.Forms.ComboBox comboBox_Subject;
        private System.Windows.Forms.Label lbl_Subject;
        private System.Windows.Forms.TextBox txt_ContactName;
        private System.Windows.Forms.LinkLabel lbl_contact;
        private System.Windows.Forms.TextBox textBox_Desc;
        private System.Windows.Forms.Label lbl_desc;
        private System.Windows.Forms.Label lbl_subtype;
        private System.Windows.Forms.ComboBox comboBox_ActSubType;
        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.ComboBox comboBox_ActType;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.LinkLabel link_delete;
        #endregion

        #region Window Form

        #region Dispose Method

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The label and button texts set here are replaced with resource strings
        /// in the Load handler, and the Cancel button doubles as CancelButton so that Esc closes
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.Lbl_Copyright = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.link_delete = new System.Windows.Forms.LinkLabel();
            this.textBox_Desc = new System.Windows.Forms.TextBox();
            this.lbl_desc = new System.Windows.Forms.Label();
            this.lbl_subtype = new System.Windows.Forms.Label();
            this.comboBox_ActSubType = new System.Windows.Forms.ComboBox();
            this.lbl_type = new System.Windows.Forms.Label();
            this.comboBox_ActType = new System.Windows.Forms.ComboBox();
            this.cmb_endtime = new System.Windows.Forms.ComboBox();
            this.cmb_starttime = new System.Windows.Forms.ComboBox();
            this.dateTimePicker_end = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_start = new System.Windows.Forms.DateTimePicker();
            this.lbl_EndTime = new System.Windows.Forms.Label();
            this.lbl_starttime = new System.Windows.Forms.Label();
            this.comboBox_Subject = new System.Windows.Forms.ComboBox();
            this.lbl_Subject = new System.Windows.Forms.Label();
            this.txt_ContactName = new System.Windows.Forms.TextBox();
            this.lbl_contact = new System.Windows.Forms.LinkLabel();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Lbl_Copyright
            // 
            this.Lbl_Copyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Lbl_Copyright.AutoEllipsis = true;
            this.Lbl_Copyright.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Copyright.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_Copyright.Location = new System.Drawing.Point(12, 346);
            this.Lbl_Copyright.Name = "Lbl_Copyright";
            this.Lbl_Copyright.Size = new System.Drawing.Size(393, 13);
            this.Lbl_Copyright.TabIndex = 12;
            this.Lbl_Copyright.Text = "© 2000-2012 Tortaza, Inc. All rights reserved. ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.link_delete);
            this.groupBox1.Controls.Add(this.textBox_Desc);
            this.groupBox1.Controls.Add(this.lbl_desc);
            this.groupBox1.Controls.Add(this.lbl_subtype);
            this.groupBox1.Controls.Add(this.comboBox_ActSubType);
            this.groupBox1.Controls.Add(this.lbl_type);
            this.groupBox1.Controls.Add(this.comboBox_ActType);
            this.groupBox1.Controls.Add(this.cmb_endtime);
            this.groupBox1.Controls.Add(this.cmb_starttime);
            this.groupBox1.Controls.Add(this.dateTimePicker_end);
            this.groupBox1.Controls.Add(this.dateTimePicker_start);
            this.groupBox1.Controls.Add(this.lbl_EndTime);
            this.groupBox1.Controls.Add(this.lbl_starttime);
            this.groupBox1.Controls.Add(this.comboBox_Subject);
            this.groupBox1.Controls.Add(this.lbl_Subject);
            this.groupBox1.Controls.Add(this.txt_ContactName);
            this.groupBox1.Controls.Add(this.lbl_contact);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 301);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // link_delete
            // 
            this.link_delete.AutoSize = true;
            this.link_delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.link_delete.Location = new System.Drawing.Point(343, 22);
            this.link_delete.Name = "link_delete";
            this.link_delete.Size = new System.Drawing.Size(44, 13);
            this.link_delete.TabIndex = 2;
            this.link_delete.TabStop = true;
            this.link_delete.Text = "Delete";
            this.link_delete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_delete_LinkClicked);
            // 
            // textBox_Desc
            // 
            this.textBox_Desc.BorderStyle = BorderStyle.FixedSingle;
            this.textBox_Desc.Location = new System.Drawing.Point(89, 126);
            this.textBox_Desc.Multiline = true;
            this.textBox_Desc.Name = "textBox_Desc";
            this.textBox_Desc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBox_Desc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_Desc.Size = new System.Drawing.Size(298, 112);
            this.textBox_Desc.TabIndex = 6;
            // 
            // lbl_desc
            // 
            this.lbl_desc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_desc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_desc.Location = new System.Drawing.Point(8, 128);
            this.lbl_desc.Name = "lbl_desc";
            this.lbl_desc.Size = new System.Drawing.Size(78, 13);
            this.lbl_desc.TabIndex = 28;
            this.lbl_desc.Text = "Description";
            this.lbl_desc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_subtype
            // 
            this.lbl_subtype.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_subtype.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_subtype.Location = new System.Drawing.Point(8, 102);
            this.lbl_subtype.Name = "lbl_subtype";
            this.lbl_subtype.Size = new System.Drawing.Size(78, 13);
            this.lbl_subtype.TabIndex = 27;
            this.lbl_subtype.Text = "Sub Type";
            this.lbl_subtype.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_ActSubType
            // 
            this.comboBox_ActSubType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ActSubType.FlatStyle = FlatStyle.Flat;
            this.comboBox_ActSubType.FormattingEnabled = true;
            this.comboBox_ActSubType.Location = new System.Drawing.Point(89, 99);
            this.comboBox_ActSubType.Name = "comboBox_ActSubType";
            this.comboBox_ActSubType.Size = new System.Drawing.Size(123, 21);
            this.comboBox_ActSubType.Sorted = true;
            this.comboBox_ActSubType.TabIndex = 5;
            this.comboBox_ActSubType.DropDown += new System.EventHandler(this.comboBox_DropDown);
            // 
            // lbl_type
            // 
            this.lbl_type.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_type.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_type.Location = new System.Drawing.Point(8, 75);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.Size = new System.Drawing.Size(78, 13);
            this.lbl_type.TabIndex = 25;
            this.lbl_type.Text = "Type";
            this.lbl_type.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_ActType
            // 
            this.comboBox_ActType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ActType.FlatStyle = FlatStyle.Flat;
            this.comboBox_ActType.FormattingEnabled = true;
            this.comboBox_ActType.Location = new System.Drawing.Point(89, 72);
            this.comboBox_ActType.Name = "comboBox_ActType";
            this.comboBox_ActType.Size = new System.Drawing.Size(124, 21);
            this.comboBox_ActType.Sorted = true;
            this.comboBox_ActType.TabIndex = 4;
            this.comboBox_ActType.SelectedIndexChanged += new System.EventHandler(this.cmb_ActType_SelectedIndexChanged);
            this.comboBox_ActType.DropDown += new System.EventHandler(this.comboBox_DropDown);
            // 
            // cmb_endtime
            // 
            this.cmb_endtime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_endtime.FlatStyle = FlatStyle.Flat;
            this.cmb_endtime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmb_endtime.FormattingEnabled = true;
            this.cmb_endtime.Location = new System.Drawing.Point(188, 269);
            this.cmb_endtime.Name = "cmb_endtime";
            this.cmb_endtime.Size = new System.Drawing.Size(75, 21);
            this.cmb_endtime.TabIndex = 10;
            // 
            // cmb_starttime
            // 
            this.cmb_starttime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_starttime.FlatStyle = FlatStyle.Flat;
            this.cmb_starttime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmb_starttime.FormattingEnabled = true;
            this.cmb_starttime.Location = new System.Drawing.Point(188, 244);
            this.cmb_starttime.Name = "cmb_starttime";
            this.cmb_starttime.Size = new System.Drawing.Size(75, 21);
            this.cmb_starttime.TabIndex = 8;
            // 
            // dateTimePicker_end
            // 
            this.dateTimePicker_end.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_end.Location = new System.Drawing.Point(88, 270);
            this.dateTimePicker_end.Name = "dateTimePicker_end";
            this.dateTimePicker_end.Size = new System.Drawing.Size(94, 20);
            this.dateTimePicker_end.TabIndex = 9;
            // 
            // dateTimePicker_start
            // 
            this.dateTimePicker_start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_start.Location = new System.Drawing.Point(88, 244);
            this.dateTimePicker_start.Name = "dateTimePicker_start";
            this.dateTimePicker_start.Size = new System.Drawing.Size(94, 20);
            this.dateTimePicker_start.TabIndex = 7;
            // 
            // lbl_EndTime
            // 
            this.lbl_EndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_EndTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_EndTime.Location = new System.Drawing.Point(8, 272);
            this.lbl_EndTime.Name = "lbl_EndTime";
            this.lbl_EndTime.Size = new System.Drawing.Size(78, 13);
            this.lbl_EndTime.TabIndex = 17;
            this.lbl_EndTime.Text = "End Time";
            this.lbl_EndTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_starttime
            // 
            this.lbl_starttime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_starttime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_starttime.Location = new System.Drawing.Point(8, 247);
            this.lbl_starttime.Name = "lbl_starttime";
            this.lbl_starttime.Size = new System.Drawing.Size(78, 13);
            this.lbl_starttime.TabIndex = 16;
            this.lbl_starttime.Text = "Start Time";
            this.lbl_starttime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Subject
            // 
            this.comboBox_Subject.FormattingEnabled = true;
            this.comboBox_Subject.Location = new System.Drawing.Point(88, 45);
            this.comboBox_Subject.Name = "comboBox_Subject";
            this.comboBox_Subject.Size = new System.Drawing.Size(299, 21);
            this.comboBox_Subject.TabIndex = 3;
            // 
            // lbl_Subject
            // 
            this.lbl_Subject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Subject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Subject.Location = new System.Drawing.Point(8, 48);
            this.lbl_Subject.Name = "lbl_Subject";
            this.lbl_Subject.Size = new System.Drawing.Size(78, 13);
            this.lbl_Subject.TabIndex = 14;
            this.lbl_Subject.Text = "Subject";
            this.lbl_Subject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_ContactName
            // 
            this.txt_ContactName.Location = new System.Drawing.Point(89, 19);
            this.txt_ContactName.Name = "txt_ContactName";
            this.txt_ContactName.ReadOnly = true;
            this.txt_ContactName.Size = new System.Drawing.Size(248, 20);
            this.txt_ContactName.TabIndex = 1;
            // 
            // lbl_contact
            // 
            this.lbl_contact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_contact.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_contact.Location = new System.Drawing.Point(8, 22);
            this.lbl_contact.Name = "lbl_contact";
            this.lbl_contact.Size = new System.Drawing.Size(78, 13);
            this.lbl_contact.TabIndex = 0;
            this.lbl_contact.TabStop = true;
            this.lbl_contact.Text = "Contact";
            this.lbl_contact.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbl_contact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_contact_LinkClicked);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Cancel.Location = new System.Drawing.Point(211, 317);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(72, 22);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // button_Save
            // 
            this.button_Save.FlatStyle = FlatStyle.Flat;
            this.button_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Save.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Save.Location = new System.Drawing.Point(133,317);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(72, 22);
            this.button_Save.TabIndex = 1;
            this.button_Save.Text = "&Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // FormAddActivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(417, 363);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Lbl_Copyright);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddActivity";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice ";
            this.Load += new System.EventHandler(this.FormAddActivity_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

    }
        #endregion
        #endregion
    }
    #endregion
}
