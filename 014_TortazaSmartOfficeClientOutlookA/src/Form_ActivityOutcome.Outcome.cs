/*
 * Runs the activity-outcome wizard. InitializeControls copies the current activity's subject,
 * location and contact into the form, and whether a contact ID exists decides if outcome tracking
 * and its three tabs can be used. The outcome choices come from an embedded XML resource, filtered
 * by contact made or not made, and each choice's addactivity and further flags go into maps on
 * _oActivityOutcome; the further flag later decides whether the add-activity button stays usable.
 * Follow-up activities and referrals are kept in keyed collections, and each key is bound to a
 * hidden grid column so the delete buttons can find their entry. GetLinkedOpportunity reads the
 * linked opportunity and its stages from the server, and the Finish methods send the outcome, the
 * opportunity update, the new contacts and the activities through _siManager's request templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using mshtml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The wizard's set-up, outcome options, linked opportunity, follow-up activities and
    /// referrals, and what Finish sends for them.
    /// </summary>
    public partial class Form_ActivityOutcome
    {
        #region Set-up
        /// <summary>
        /// Fills the form from _oActivityInfo and sets the starting enabled state of every outcome
        /// part; the outcome list, activities grid and record-tag region are set up last, after the
        /// dates, slots and notes editor exist.
        /// </summary>
        private void InitializeControls()
        {
            Text = ResourceHelper.TXT_FORMREGION_HEADING;
            Icon = SmartClientResources.ezlogo;
            txt_Subject.Text = _oActivityInfo.Subject;
            txt_Location.Text = _oActivityInfo.Location;
            txt_ContactName.Text = _oActivityInfo.ActivityContactName;
            _ContactID = _oActivityInfo.ActivityContactID;
            _ContactName = _oActivityInfo.ActivityContactName;
            bool hasContact = !string.IsNullOrEmpty(_ContactID);
            // With a contact, the label's link area is empty (0, 0), so it shows as plain text;
            // without one, the whole label text becomes a link.
            lbl_contact.LinkArea = hasContact ? new LinkArea(0, 0) : new LinkArea(0, lbl_contact.Text.Length);
            chk_TrackOutcome.Enabled = hasContact;
            // Tracking can be on only when a contact ID exists, and even then only if the activity
            // itself asks for it; the three outcome tabs follow this checkbox's state.
            chk_TrackOutcome.Checked = hasContact && _oActivityInfo.TrackOutCome;
            EnableorDisableTab(tab_AdditonalOutcomes, chk_TrackOutcome.Checked);
            EnableorDisableTab(tab_Outcomes, chk_TrackOutcome.Checked);
            EnableorDisableTab(tab_Referral, chk_TrackOutcome.Checked);
            // Both group boxes start disabled; chk_FactFinding and chk_UpdateOppurtunity enable
            // them through their CheckedChanged handlers below.
            grpbox_FactFinding.Enabled = false;
            grpbox_LinkedOppurtunity.Enabled = false;
            rdb_Calendar.Checked = _oActivityInfo.IsAppointmentItem;
            rdb_Task.Checked = !_oActivityInfo.IsAppointmentItem;
            // Both pickers start at today's date at midnight, before the time slots are filled.
            dateTimePicker_start.Value = DateTime.Today;
            dateTimePicker_end.Value = DateTime.Today;
            FillTimeSlots();

            // The notes editor gets an empty page. _Document, read just below, stays null when no
            // DOM document is available, and InitWebBrowserCtrl runs after it with whichever value
            // it got.
            webBrowser_Notes.DocumentText = "<html><body></body></html>";
            // Mono's HtmlDocument has no MSHTML object behind it (DomDocument throws NotSupportedException):
            // the editor's formatting commands then find no document, while the body's HTML still reads.
            try { _Document = webBrowser_Notes.Document == null ? null : webBrowser_Notes.Document.DomDocument as IHTMLDocument2; }
            catch (NotSupportedException) { _Document = null; }
            InitWebBrowserCtrl();

            // Contact made is preselected before the outcome options are built; their filter reads
            // _oActivityOutcome.ContactMade.
            rdb_ContactMade.Checked = true;
            PopulateOutcomeOptions();
            PopulateActivitiesGrid();
            DisplayRecorTagRegion(hasContact);
        }

        /// <summary>
        /// The opportunity linked to the activity (ActivityOpportunity) and the stages of its type
        /// (OpportunityStages); without one the opportunity update stays off.
        /// </summary>
        private void GetLinkedOpportunity()
        {
            // The checkbox is switched off first, so every early return below leaves it off; its
            // EnabledChanged handler also unchecks it if it had been checked.
            chk_UpdateOppurtunity.Enabled = false;
            XmlNode template = _siManager.GetRequestxml(Constants.ActivityOpportunity);
            // With no template or no activity ID there is nothing to ask for, and the opportunity
            // fields keep their previous values.
            if (template == null || string.IsNullOrEmpty(_oActivityInfo.ActivityID)) return;
            // The template's inner XML is a format string whose {0} takes the activity ID.
            string response = _siManager.SendFile(string.Format(template.InnerXml, _oActivityInfo.ActivityID));
            if (!_siManager.IsResponseStatusOK) return;
            // Only the first Opportunity element that has an id attribute is used; if there is
            // none, nothing is read.
            XElement opp = XDocument.Parse(response).Descendants("Opportunity").FirstOrDefault(x => x.Attribute("id") != null);
            if (opp == null) return;
            // val returns the text of the first descendant with the given name, or "" when it is
            // missing, so absent fields become empty strings rather than null.
            Func<string, string> val = n => (string)opp.Descendants(n).FirstOrDefault() ?? string.Empty;
            _oOpportunityInfo.OpportunityID = (string)opp.Attribute("id");
            _oOpportunityInfo.OpportunityName = val("Name");
            _oOpportunityInfo.CurrentStageID = val("StageID");
            _oOpportunityInfo.CurrentStage = val("StageName");
            _oOpportunityInfo.OpportunityTypeID = val("OpportunityTypeID");
            _oOpportunityInfo.Potential = val("PotentialRevenue");
            _oOpportunityInfo.ActualSell = val("ActualSell");
            _oOpportunityInfo.CloseDate = val("EstCloseDate");
            _oOpportunityInfo.Probability = val("Probability");
            lbl_Oppurtunity_Name_Value.Text = _oOpportunityInfo.OpportunityName;
            lbl_Oppurtunity_Stage_Value.Text = _oOpportunityInfo.CurrentStage;
            txt_Oppurtunity_PotRevenue.Text = _oOpportunityInfo.Potential;
            txt_opportunity.Text = _oOpportunityInfo.Probability;
            // If the close date doesn't parse, the picker keeps whatever value it already had.
            DateTime close;
            if (DateTime.TryParse(_oOpportunityInfo.CloseDate, out close)) dt_Oppurtunity_Estclose.Value = close;

            // The stage map and combo are emptied before reloading, so a repeated call doesn't add
            // the stages twice.
            _OpportunityStages.Clear();
            cmb_OpportunityStage.Items.Clear();
            XmlNode stages = _siManager.GetRequestxml(Constants.OpportunityStages);
            if (stages != null)
            {
                // Stages are requested for the opportunity's type ID, which is "" when the
                // response had no OpportunityTypeID.
                string stageResponse = _siManager.SendFile(string.Format(stages.InnerXml, _oOpportunityInfo.OpportunityTypeID));
                if (_siManager.IsResponseStatusOK)
                {
                    // Each child of a "search" element is one stage. Its id attribute keys the
                    // map, and its StageName is shown, or the id when StageName is absent. A
                    // repeated id overwrites the map entry but adds a second combo item.
                    foreach (XElement stage in XDocument.Parse(stageResponse).Descendants("search").Elements())
                    {
                        string id = (string)stage.Attribute("id");
                        string name = (string)stage.Descendants("StageName").FirstOrDefault() ?? id;
                        _OpportunityStages[id] = name;
                        cmb_OpportunityStage.Items.Add(new ComboboxItem(name, id));
                    }
                }
            }
            // Reached only once an opportunity was found, even if the stage request failed; the
            // update is then offered only while contact made is selected.
            chk_UpdateOppurtunity.Enabled = rdb_ContactMade.Checked;
        }
        #endregion

        #region Outcome options and follow-up activities
        /// <summary>
        /// The outcomes offered for contact made or not made (the OutcomeOptions resource), with
        /// the texts of the ACTIVITYOUTCOME lookup; each says whether it schedules an activity.
        /// </summary>
        private void PopulateOutcomeOptions()
        {
            // The combo and both flag maps are cleared together, so they always describe the same
            // set of options.
            cmb_options.Items.Clear();
            _oActivityOutcome.AllowActivityAddMap.Clear();
            _oActivityOutcome.AllowFurtherOutComesMap.Clear();
            string options = SmartClientResources.OutcomeOptions;
            // An empty resource leaves the combo and both maps empty.
            if (string.IsNullOrEmpty(options)) return;
            // The contactmade attribute is compared as text with "1" or "0"; an option without
            // that attribute never appears.
            string made = _oActivityOutcome.ContactMade ? "1" : "0";
            foreach (XElement option in XDocument.Parse(options).Descendants("Option").Where(o => (string)o.Attribute("contactmade") == made))
            {
                string value = (string)option.Attribute("value");
                string text = Util.GetLookupstringvalues(value, Constants.eLookupId.ACTIVITYOUTCOME);
                // The lookup text is used unless it is empty or just echoes the value back; then
                // the element's own text is shown. Example: value "5", lookup returns "5", so
                // option.Value is displayed.
                if (string.IsNullOrEmpty(text) || text == value) text = option.Value;
                cmb_options.Items.Add(new ComboboxItem(text, value));
                // Missing flags default to addactivity "0" and further "1". A value listed twice
                // overwrites both map entries but adds a second combo item.
                _oActivityOutcome.AllowActivityAddMap[value] = (string)option.Attribute("addactivity") ?? "0";
                _oActivityOutcome.AllowFurtherOutComesMap[value] = (string)option.Attribute("further") ?? "1";
            }
            // The first option is preselected whenever the list isn't empty.
            if (cmb_options.Items.Count > 0) cmb_options.SelectedIndex = 0;
        }

        /// <summary>
        /// Prepares the follow-up activity for the chosen outcome: same subject, a calendar entry
        /// or a to-do, tomorrow for "reschedule for tomorrow".
        /// </summary>
        private void PopulateActivitySection(string selectedOption)
        {
            // The option value is converted to an int and compared with Constants.OutComes values.
            int option = Converter.ToInt(selectedOption);
            txt_Subject.Text = _oActivityInfo.Subject;
            // Only SCHEDULE_NEW_TODO_ACTIVITY gives a to-do; every other option, including values
            // that don't match any outcome, gives a calendar entry.
            bool todo = option == (int)Constants.OutComes.SCHEDULE_NEW_TODO_ACTIVITY;
            rdb_Task.Checked = todo;
            rdb_Calendar.Checked = !todo;
            // Example: on the 10th, RESCHEDULE_FOR_TOMORROW puts both pickers on the 11th at
            // midnight; any other option puts them on the 10th.
            DateTime start = option == (int)Constants.OutComes.RESCHEDULE_FOR_TOMORROW ? DateTime.Today.AddDays(1) : DateTime.Today;
            dateTimePicker_start.Value = start;
            dateTimePicker_end.Value = start;
            PopulateParticipantsGrid();
        }

        private void PopulateActivitiesGrid()
        {
            // The grid is rebound to a fresh projection on every call. Key carries the collection
            // key so a selected row can be deleted, and Type shows the new-appointment or new-task
            // text.
            grv_Activities.DataSource = _OutcomesActivities.Select(a => new
            {
                Key = a.Key,
                Subject = a.Value.Subject,
                Start = a.Value.StartTime,
                End = a.Value.EndTime,
                Type = a.Value.IsAppointmentItem ? ResourceHelper.TXT_NEWAPPOINTMENT : ResourceHelper.TXT_NEWTASK
            }).ToList();
            // Key is hidden but stays in the grid, because btn_DeleteActivity_Click reads
            // Cells["Key"].
            if (grv_Activities.Columns.Contains("Key")) grv_Activities.Columns["Key"].Visible = false;
            // AllowFurtherOutcomes is set from the chosen option's further flag when an activity
            // is added, and reset to true when one is deleted.
            btn_AddActivity.Enabled = _oActivityOutcome.AllowFurtherOutcomes;
        }

        /// <summary>
        /// The end time slots start at the given slot; the next one is chosen.
        /// </summary>
        private void ReArrangeTimeSlots(int index, ref ComboBox combo)
        {
            // A negative index is treated as the first slot; the combo then holds the slots from
            // index to the end of _timeSlotMap's keys.
            if (index < 0) index = 0;
            List<string> slots = _timeSlotMap.Keys.ToList();
            combo.Items.Clear();
            for (int i = index; i < slots.Count; i++) combo.Items.Add(slots[i]);
            // The first item is chosen only when index is 0 and the end date is after the start
            // date; otherwise the second item, which is the slot after the start, is chosen, or
            // the only one. Example: index 3 of 10 slots gives items 3..9 with slot 4 selected.
            if (combo.Items.Count > 0) combo.SelectedIndex = index == 0 && dateTimePicker_end.Value > dateTimePicker_start.Value ? 0 : Math.Min(1, combo.Items.Count - 1);
        }

        /// <summary>
        /// Combines the picker's date with the TimeSpan mapped to the selected slot text. Example:
        /// the 10th plus a slot mapped to 09:30 gives the 10th at 09:30. No selection, or text
        /// missing from the map, gives midnight.
        /// </summary>
        private DateTime SlotTime(DateTimePicker date, ComboBox slot)
        {
            TimeSpan time;
            string key = Convert.ToString(slot.SelectedItem);
            return date.Value.Date + (key != null && _timeSlotMap.TryGetValue(key, out time) ? time : TimeSpan.Zero);
        }

        private void btn_AddActivity_Click(object sender, EventArgs e)
        {
            try
            {
                ActivityInfo activity = new ActivityInfo();
                activity.Subject = txt_Subject.Text.Trim();
                activity.Location = txt_Location.Text;
                activity.IsAppointmentItem = rdb_Calendar.Checked;
                // Calendar entries carry activity type "1" and to-dos "3".
                activity.ActivityType = rdb_Calendar.Checked ? "1" : "3";
                // Calendar entries take the date plus the chosen time slot; to-dos take only the
                // date at midnight, and the slot combos are ignored.
                activity.StartTime = rdb_Calendar.Checked ? SlotTime(dateTimePicker_start, cmb_starttime) : dateTimePicker_start.Value.Date;
                activity.EndTime = rdb_Calendar.Checked ? SlotTime(dateTimePicker_end, cmb_endtime) : dateTimePicker_end.Value.Date;
                // When _ContactID is empty, the original activity's contact is used instead.
                activity.ActivityContactID = string.IsNullOrEmpty(_ContactID) ? _oActivityInfo.ActivityContactID : _ContactID;
                activity.TrackOutCome = chk_TrackOutcome.Checked;
                // ToList copies the current participants into a new list, so clearing
                // _ParticipantList below doesn't empty the activity's list.
                activity.Participants = _ParticipantList.Values.ToList();
                // The generated key is also what the grid's hidden Key column holds for this
                // activity.
                _OutcomesActivities.Add(Util.GetUniqueString(4), activity);
                // With no option selected the value is "", and an option missing from the map
                // leaves AllowFurtherOutcomes unchanged.
                string option = cmb_options.SelectedItem == null ? string.Empty : Convert.ToString((cmb_options.SelectedItem as ComboboxItem).Value);
                if (_oActivityOutcome.AllowFurtherOutComesMap.ContainsKey(option))
                    _oActivityOutcome.AllowFurtherOutcomes = Converter.ToBool(_oActivityOutcome.AllowFurtherOutComesMap[option]);
                // Participants and selected users are reset, so the next activity starts with
                // none.
                _ParticipantList.Clear();
                _SelectedUsers.Clear();
                PopulateParticipantsGrid();
                PopulateActivitiesGrid();
            }
            catch (Exception ex)
            {
                // A failure is logged, not shown, and the form stays as it was.
                _siManager.LogException(ex);
            }
        }

        private void btn_DeleteActivity_Click(object sender, EventArgs e)
        {
            try
            {
                if (grv_Activities.CurrentRow == null) return;
                // The entry is removed by the hidden Key cell of the current row.
                _OutcomesActivities.Remove(Convert.ToString(grv_Activities.CurrentRow.Cells["Key"].Value));
                // After any delete, adding is allowed again, whatever the selected option says.
                _oActivityOutcome.AllowFurtherOutcomes = true;
                PopulateActivitiesGrid();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void grv_Participants_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the header row or header column have negative indexes and are ignored.
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                if (grv_Participants.Columns[e.ColumnIndex].Name == "IsPrimary")
                {
                    // The clicked cell is made current before Util.MarkPrimary runs on the grid
                    // and participant list; the grid is then rebuilt from that list.
                    grv_Participants.CurrentCell = grv_Participants.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    Util.MarkPrimary(grv_Participants, _ParticipantList);
                    PopulateParticipantsGrid();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        #endregion

        #region Options of the outcome tabs
        private void chk_FactFinding_CheckedChanged(object sender, EventArgs e)
        {
            grpbox_FactFinding.Enabled = chk_FactFinding.Checked;
        }

        private void chk_UpdateOppurtunity_CheckedChanged(object sender, EventArgs e)
        {
            grpbox_LinkedOppurtunity.Enabled = chk_UpdateOppurtunity.Checked;
        }

        private void chk_UpdateOppurtunity_EnabledChanged(object sender, EventArgs e)
        {
            // Unchecking here also runs the CheckedChanged handler above, which disables the
            // opportunity group box.
            if (!chk_UpdateOppurtunity.Enabled) chk_UpdateOppurtunity.Checked = false;
        }

        private void chk_ClosingInterview_CheckedChanged(object sender, EventArgs e)
        {
            // Checking closing interview clears case opened.
            if (chk_ClosingInterview.Checked) chk_CaseOpened.Checked = false;
        }

        private void chk_RejectProspect_CheckedChanged(object sender, EventArgs e)
        {
            // Reject prospect and inactivate exclude each other: checking either one clears the
            // other, and the cleared box's handler then does nothing because it is unchecked.
            if (chk_RejectProspect.Checked) chk_Inactivate.Checked = false;
        }

        private void chk_Inactivate_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_Inactivate.Checked) chk_RejectProspect.Checked = false;
        }
        #endregion

        #region Referrals
        private void btn_AddReferral_Click(object sender, EventArgs e)
        {
            try
            {
                ContactInfo referral = null;
                // The "por" locale gets its own referral dialog. Both dialogs expose
                // AddedReferral, and cancel or a null referral adds nothing.
                if (Util.CheckLocale("por"))
                {
                    Form_AddReferral_Por frm = new Form_AddReferral_Por();
                    if (frm.ShowDialog() == DialogResult.OK) referral = frm.AddedReferral;
                }
                else
                {
                    Form_AddReferral frm = new Form_AddReferral();
                    if (frm.ShowDialog() == DialogResult.OK) referral = frm.AddedReferral;
                }
                if (referral == null) return;
                // The generated key becomes the hidden Key column that btn_DelReferral_Click
                // reads.
                _ReferralList.Add(Util.GetUniqueString(4), referral);
                PopulateReferralsGrid();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_DelReferral_Click(object sender, EventArgs e)
        {
            try
            {
                if (grv_Referrals.CurrentRow == null) return;
                _ReferralList.Remove(Convert.ToString(grv_Referrals.CurrentRow.Cells["Key"].Value));
                PopulateReferralsGrid();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void PopulateReferralsGrid()
        {
            // Names are joined with a space and trimmed, so a missing part leaves no stray space.
            // Example: "Ana" and "" give "Ana".
            grv_Referrals.DataSource = _ReferralList.Select(r => new { Key = r.Key, Name = (r.Value.FirstName + " " + r.Value.LastName).Trim(), EMail = r.Value.EmailAddress }).ToList();
            if (grv_Referrals.Columns.Contains("Key")) grv_Referrals.Columns["Key"].Visible = false;
        }
        #endregion

        #region Finish
        /// <summary>
        /// The chosen outcome on the activity (UpdateActivity_OutCome).
        /// </summary>
        private void InsertUpdateOutComeActivity()
        {
            XmlNode template = _siManager.GetRequestxml(Constants.UpdateActivity_OutCome);
            // With no template or no chosen outcome, nothing is sent.
            if (template == null || cmb_options.SelectedItem == null) return;
            string outcome = Convert.ToString((cmb_options.SelectedItem as ComboboxItem).Value);
            // The outcome text and the left-message flag are also stored on _oActivityInfo.
            _oActivityInfo.OutcomeText = (cmb_options.SelectedItem as ComboboxItem).Text;
            _oActivityInfo.LeftMessage = rdb_LeftMsg.Checked;
            // Placeholders: {0} activity ID, {1} outcome value, {2} contact made as "1" or "0",
            // {3} left message as "1" or "0"; the response status is not checked here.
            _siManager.SendFile(string.Format(template.InnerXml, _oActivityInfo.ActivityID, outcome, _oActivityOutcome.ContactMade ? "1" : "0", rdb_LeftMsg.Checked ? "1" : "0"));
        }

        private void AddReferralsinSO()
        {
            // Every referral is inserted in turn through InsertContactinSO.
            foreach (ContactInfo referral in _ReferralList.Values)
            {
                InsertContactinSO(referral);
            }
        }

        /// <summary>
        /// The spouse met at the fact finding, as a new contact.
        /// </summary>
        private void AddFactFindingContact()
        {
            // Nothing is created when both names are blank; either name alone is enough.
            if (string.IsNullOrEmpty(txt_FactFinding_LName.Text.Trim()) && string.IsNullOrEmpty(txt_FactFinding_FName.Text.Trim())) return;
            ContactInfo spouse = new ContactInfo();
            spouse.ContactType = "1";
            spouse.FirstName = txt_FactFinding_FName.Text.Trim();
            spouse.LastName = txt_FactFinding_LName.Text.Trim();
            spouse.Greeting = txt_FactFinding_Greeting.Text.Trim();
            spouse.Income = txt_FactFinding_Income.Text.Trim();
            // The date of birth is taken from the picker even when it wasn't changed, formatted
            // with UTCDBDateFormat.
            spouse.Dob = dt_FactFinding_DOB.Value.ToString(Constants.UTCDBDateFormat);
            InsertContactinSO(spouse, false);
        }

        /// <summary>
        /// The linked opportunity's stage, revenue, sale and close date (UpdateOpportunity).
        /// </summary>
        private void UpdateOpportunity()
        {
            XmlNode template = _siManager.GetRequestxml(Constants.UpdateOpportunity);
            // No template, or no opportunity ID from GetLinkedOpportunity, means nothing is sent.
            if (template == null || string.IsNullOrEmpty(_oOpportunityInfo.OpportunityID)) return;
            // The chosen stage is used when one is selected; otherwise the opportunity's current
            // stage ID is sent.
            string stage = cmb_OpportunityStage.SelectedItem == null ? _oOpportunityInfo.CurrentStageID : Convert.ToString((cmb_OpportunityStage.SelectedItem as ComboboxItem).Value);
            // Placeholders: {0} ID, {1} stage, {2} potential revenue, {3} sell amount, {4} close
            // date, {5} probability. The free-text fields go through SecurityElement.Escape, so
            // XML special characters such as < and & stay valid inside the request.
            _siManager.SendFile(string.Format(template.InnerXml, _oOpportunityInfo.OpportunityID, stage,
                System.Security.SecurityElement.Escape(txt_Oppurtunity_PotRevenue.Text.Trim()),
                System.Security.SecurityElement.Escape(txt_Oppurtunity_SellAmnt.Text.Trim()),
                dt_Oppurtunity_Estclose.Value.ToString(Constants.UTCDBDateFormat),
                System.Security.SecurityElement.Escape(txt_opportunity.Text.Trim())));
        }

        /// <summary>
        /// The follow-up activities, each sent as a new activity of the contact.
        /// </summary>
        private void InsertActivities()
        {
            // Each follow-up activity is handed to Util.InsertActivities in turn.
            foreach (ActivityInfo activity in _OutcomesActivities.Values)
            {
                Util.InsertActivities(activity);
            }
        }
        #endregion
    }
}
