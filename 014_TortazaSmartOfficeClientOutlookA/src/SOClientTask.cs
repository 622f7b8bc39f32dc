/*
 * Shows, for an Outlook task or appointment, the matching server activity's notes and history in a
 * form region, and lets the user add, open and delete notes. On showing, the Outlook item is read
 * into oActivityInfo, and _Guid and _Module are set from it. A background worker then resolves
 * _ActivityID and hands its string argument, the tab key, to RunThread. The completion handler
 * picks the session-unavailable, record-unavailable or populate-grids outcome from the session and
 * _ActivityID. _TabRefreshed, set by the refresh buttons, picks which grid the progress and
 * completion handlers touch; an empty key touches both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    [System.ComponentModel.ToolboxItemAttribute(false)]
    internal partial class SOClientTask : Microsoft.Office.Tools.Outlook.FormRegionBase
    {

        #region Private Members
        void SOClientTask_FormRegionShowing(object sender, System.EventArgs e)
        {
            try
            {

                // _siManager is assigned before anything else because every catch block in this
                // class logs through it.
                _siManager = SIManager.Instance;
                ApplyColorTheme();

                // Without a session the region shows only the unavailable message and stops here.
                // No item is read and no lookup is started.
                if (!_siManager.CheckSession)
                {
                    SetTextforLinkLabel(ResourceHelper.MSG_SESSION_UNAVAILABLE, true, true);
                    panel_bottom.Visible = false;
                    FindandSetLabel(lbl_ConnectionInfo.Name, String.Empty, false);
                    return;
                }

                // Tasks and appointments are read by different helpers, but both fill
                // oActivityInfo, and _Module records which kind it was. Any other item type leaves
                // _Guid unset, and DoWork then skips the lookup.
                if (OutlookItem is Outlook.TaskItem)
                {
                    taskitem = (Outlook.TaskItem)OutlookItem;
                    oActivityInfo = Util.ReadOutlookTask(taskitem);
                    _Guid = oActivityInfo.Guid;
                    _Module = (int)Constants.eModule.Tasks;
                }
                else if (OutlookItem is Outlook.AppointmentItem)
                {
                    Appntitem = (Outlook.AppointmentItem)OutlookItem;
                    oActivityInfo = Util.ReadOutlookActivity(Appntitem);

                    // Only the occurrence and master states set the flag. Exceptions and
                    // non-recurring items leave _IsRecurringOccurence at its current value.
                    if (Appntitem.IsRecurring)
                    {
                        if (Appntitem.RecurrenceState == Outlook.OlRecurrenceState.olApptOccurrence)
                        {
                            _IsRecurringOccurence = true;
                        }
                        else if (Appntitem.RecurrenceState == Outlook.OlRecurrenceState.olApptMaster)
                        {
                            _IsRecurringOccurence = false;
                        }
                    }

                    _Guid = oActivityInfo.Guid;
                    _Module = (int)Constants.eModule.Activities;
                }

                // Falls back to the component heading when ConnectionInfo is null or empty.
                lbl_ConnectionInfo.Text = string.Format("{0} : {1}", ResourceHelper.TXT_CONNECTEDAS, (String.IsNullOrEmpty(_siManager.ConnectionInfo) ? _siManager.GetComponentHeading() : _siManager.ConnectionInfo));
                if (_isPreview)
                {
                    lbl_ConnectionInfo.Visible = false;
                }
                // An empty tab key reaches the default branches of the progress and completion
                // handlers, so both grids load.
                Run(String.Empty);
            }
            catch (Exception ex) 
            {
                _siManager.LogException(ex);
            } 
        }

        /// <summary>
        /// Closing only requests cancellation of a lookup still in progress. If the worker is idle,
        /// nothing is done.
        /// </summary>
        void SOClientTask_FormRegionClosed(object sender, System.EventArgs e)
        {
            try
            {
                if (backgroundWorker1 != null && backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
            }
            catch (Exception ex) 
            {
                _siManager.LogException(ex);
            } 
        }

        /// <summary>
        /// Runs off the UI thread. ReportProgress raises ProgressChanged on the UI thread to show
        /// the loading state; that handler ignores the percentage and goes by _TabRefreshed.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                (sender as BackgroundWorker).ReportProgress(15);
                // The lookup needs a live session and a GUID read from the Outlook item. Otherwise
                // _ActivityID keeps its current value, and the completion handler decides from
                // that.
                if (_siManager.CheckSession && !String.IsNullOrEmpty(_Guid))
                {
                    oActivityInfo = oActivityHelper.GetActivityID(oActivityInfo);
                    _ActivityID = oActivityInfo.ActivityID;
                    // e.Argument is turned into the tab key string for RunThread, whose result
                    // becomes the worker's cancel flag. A null argument throws here and is logged
                    // by the catch below.
                    e.Cancel = RunThread(_ActivityID, e.Argument.ToString());
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // A named tab hides only its own grid and shows its loading label. The default
                // case shows loading in the link label and hides the whole bottom panel.
                switch (_TabRefreshed)
                {
                    case "ACTHIST":
                        HideGrids(grv_ActHistory.Name, false);
                        FindandSetLabel(lbl_loadingHistory.Name, ResourceHelper.MSG_LOADING, true);
                        break;
                    case "ACTNOTES":
                        HideGrids(grv_ActivityNotes.Name, false);
                        FindandSetLabel(lbl_loadingNotes.Name, ResourceHelper.MSG_LOADING, true);
                        break;
                    default:
                        SetTextforLinkLabel(ResourceHelper.MSG_LOADING, true, false);
                        SetPanelVisiblity(panel_bottom.Name, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. The session is checked again because it may have
        /// lapsed during the lookup.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!_siManager.CheckSession)
                {
                    SetTextforLinkLabel(ResourceHelper.MSG_SESSION_UNAVAILABLE, true, true);
                    SetPanelVisiblity(panel_bottom.Name, false);
                    FindandSetLabel(lbl_ConnectionInfo.Name, string.Empty, false);
                }
                else if (string.IsNullOrEmpty(_ActivityID))
                {
                    string labelText = ResourceHelper.MSG_RECORD_UNAVAILABLE;
                    // The module is chosen from the item type: appointments map to Activities and
                    // everything else to Tasks.
                    if (Util.ShowAddtoSOLink((OutlookItem is Outlook.AppointmentItem == true) ? Constants.eModule.Activities : Constants.eModule.Tasks))
                    {
                        // The link covers only the appended text. For example, a 10-character
                        // message plus a 6-character add text gives a 17-character label, and
                        // LinkArea(10, 7) covers the joining space and the add text.
                        int gap = labelText.Length;
                        labelText = labelText + " " + ResourceHelper.MSG_ADDCONTACT;
                        SetTextforLinkLabel(labelText, true, false);//set the text first and then set the linkarea
                        LinkArea linkarea = new LinkArea(gap, (labelText.Length - gap));
                        SetLinkAreaforLinkLabel(linkarea);
                    }
                    else
                    {
                        SetTextforLinkLabel(labelText, true, false);
                    }
                    SetPanelVisiblity(panel_bottom.Name, false);
                }
                else
                {
                    SetTextforLinkLabel(string.Empty, true, false);
                    SetPanelVisiblity(panel_bottom.Name, true);
                    // Uses the same tab keys as the progress handler. The default loads notes
                    // first, then history.
                    switch (_TabRefreshed)
                    {
                        case "ACTHIST":

                            Populate_grv_ActivityHistory();
                            break;

                        case "ACTNOTES":

                            Populate_grv_ActivityNotes();
                            break;

                        default:

                            Populate_grv_ActivityNotes();
                            Populate_grv_ActivityHistory();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            } 
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag of the clicked ToolStripButton becomes _TabRefreshed and is passed on as
                // the tab key. A sender that isn't a ToolStripButton, or a null Tag, throws and is
                // logged.
                if (backgroundWorker1.IsBusy) { return; }//if processing is going on we should not allow to click
                if (string.IsNullOrEmpty(_ActivityID)) { return; }
                ToolStripButton selectedButton = sender as ToolStripButton;
                _TabRefreshed = selectedButton.Tag.ToString();
                Run(_TabRefreshed);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            } 
        }

        private void button_AddActivityNote_Click(object sender, EventArgs e)
        {
            try
            {
                if (backgroundWorker1.IsBusy) { return; }//if processing is going on we should not allow to click
                // If the background lookup hasn't produced an ID yet, RunSync is called here on
                // the UI thread. The ID is then checked again, and the handler quits if it is
                // still empty.
                if (string.IsNullOrEmpty(_ActivityID))
                {
                    RunSync();
                }
                if (string.IsNullOrEmpty(_ActivityID)) { return; }

                TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_AddActivityNote);
                string sResponse = string.Empty;
                XmlNode oNode = null;
                // officeId is taken from SOUserIdStr by GetSubStrByIndex with "." and index 1. It
                // is used both as the request's OfficeID and inside createdByID.
                string officeId = SmartOfficeClientLib.Util.GetSubStrByIndex(_siManager.SOUserIdStr, ".", 1);
                string smartpadType = "1"; //Contacts and Activities smartpad type is always 1
                // The session is checked after the telemetry event but before the dialog opens, so
                // a lapsed session only shows the relogin prompt.
                if(!_siManager.CheckSession)
                {
                    MessageBox.Show(ResourceHelper.MSG_RELOGIN, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    return;
                }
                try
                {
                    SmarpadViewer frmLog = new SmarpadViewer();
                    string userName = string.Empty;
                    userName = _siManager.GetUserName(_siManager.SOUserIdStr);
                    frmLog.IsNewActivityNote = true;
                    frmLog.IsActivityNoteView = true;
                    frmLog.CreatedBy = userName;
                    frmLog.ContactId = _ActivityID;
                    frmLog.ActivitySubject = oActivityInfo.Subject;

                    // Only OK goes on to send. Cancelling the dialog sends nothing and leaves the
                    // grid unchanged.
                    if (frmLog.ShowDialog() == DialogResult.OK)
                    {
                        ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                        //User.{officeId}.{userIDInt}
                        string userIDInt = (_siManager != null) ? _siManager.SOUserIdInt : string.Empty;
                        // For example, officeId "3" and userIDInt "42" give "User.3.42".
                        string createdByID = string.Format("User.{0}.{1}", officeId, userIDInt);
                        //save as Universal time which is UTC
                        DateTime memoDate = frmLog.MemoDate.ToUniversalTime();
                        // A 24-hour pattern with no offset, so the server receives the UTC time
                        // with no zone marker.
                        string changedDate = memoDate.ToString("yyyy-MM-dd HH:mm:ss");
                        oNode = _siManager.GetRequestxml(Constants.Insert_ActivityNote);

                        if (oNode != null)
                        {
                            // The request template is narrowed to the SmartPad parent node. Parent
                            // link and link are both set to the activity ID so the note attaches
                            // to this activity.
                            oNode = oNode.SelectSingleNode(InsertSmartPad.ParentNode);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.ParentLinkID, _ActivityID);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.LinkID, _ActivityID);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.OfficeID, officeId);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.OfficeID, officeId);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.Note, frmLog.Note);
                            // Keywords are sent Base64-encoded through String2Base64. An empty or
                            // null keyword writes an empty element instead.
                            if (!string.IsNullOrEmpty(frmLog.Keyword))
                            {
                                _siManager.SetNodeValue(oNode, InsertSmartPad.Keywords, frmLog.Keyword.String2Base64());
                            }
                            else
                            {
                                _siManager.SetNodeValue(oNode, InsertSmartPad.Keywords, "");
                            }
                            _siManager.SetNodeValue(oNode, InsertSmartPad.SmartPadType, smartpadType);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.SPPost, Convert.ToString(1));
                            // The MakePrivate checkbox is sent as 1 or 0.
                            _siManager.SetNodeValue(oNode, InsertSmartPad.Private, Convert.ToString(frmLog.MakePrivate ? 1 : 0));
                            _siManager.SetNodeValue(oNode, InsertSmartPad.CreatedByID, createdByID);
                            _siManager.SetNodeValue(oNode, InsertSmartPad.Date, changedDate);
                            // When the SmartPadIsDolAdvice column isn't exposed, the advice flag
                            // and the advice notes are both removed from the request. When it is
                            // exposed, the flag is 1 only if at least one advice was selected.
                            if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                            {                               
                                _siManager.SetNodeValue(oNode, InsertSmartPad.SmartPadIsDolAdvice, frmLog.SelectedAdviceIds.Count > 0 ? "1" : "0");
                            }
                            else
                            {
                                Xml.RemoveNode(ref oNode, InsertSmartPad.SmartPadIsDolAdvice);
                            }

                            // Advice notes are sent only when the column is exposed, at least one
                            // advice is selected and the record tag note is non-empty. In every
                            // other case the element is removed.
                            if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice")
                                 && frmLog.SelectedAdviceIds.Count > 0
                                 && !string.IsNullOrEmpty(frmLog.RecordTagNote))
                            {
                                _siManager.SetNodeValue(oNode, InsertSmartPad.SmartPadDolAdviceNotes, frmLog.RecordTagNote);
                            }else
                            {
                                Xml.RemoveNode(ref oNode, InsertSmartPad.SmartPadDolAdviceNotes);
                            }

                            string requestXml = oNode.OuterXml;
                            sResponse = string.Empty;

                            if (!String.IsNullOrEmpty(requestXml))
                            {
                                sResponse = _siManager.SendFile(requestXml);
                                // The progress bar is ended as soon as the send returns, before
                                // the status is checked. The inner catch also ends it if anything
                                // fails after it started.
                                ProgressBar.End();

                                if (_siManager.IsResponseStatusOK)
                                {

                                    // On success, the notes grid reloads through the notes refresh
                                    // button's tab key.
                                    Run(btn_NotesRefresh.Tag.ToString());//refresh Activity Notes grid

                                    // The IDs of the inserted SmartPad rows are read from the
                                    // response and linked to the selected advice IDs under the
                                    // SmartPad table id.
                                    List<string> ids = Util.GetIds(sResponse, XMLTags.insert, Constants.Table_SmartPad);
                                    Util.ProcessDolAdvice(Convert.ToInt32(Constants.eSOTableIds.SMARTPAD_TABLE).ToString(), ids, frmLog.SelectedAdviceIds);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    ProgressBar.End();
                    _siManager.LogException(ex);
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            } 
        }

        private void grv_ActivityNotes_DoubleClick(object sender, EventArgs e)
        {
            // Each guard quits quietly: an empty grid, no current row, a negative selected index,
            // or a double click that hit the header, where RowIndex is -1.
            if (grv_ActivityNotes.Rows.Count <= 0) { return; }
            if (grv_ActivityNotes.CurrentRow == null) { return; }
            if (grv_ActivityNotes.SelectedRows[0].Index < 0) { return; }//if the selected row index is minus, then NO need to process Double CLick
            if (grv_ActivityNotes.HitTest(((MouseEventArgs)(e)).X, ((MouseEventArgs)(e)).Y).RowIndex < 0) { return; }//return if double click happen on header

            TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_OpenActivityNote);
            OpenSmartPadRecord();
        }

        private void btn_ActivityNoteDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (grv_ActivityNotes.Rows.Count <= 0) { return; }
                if (grv_ActivityNotes.CurrentRow == null) { return; }
                if (grv_ActivityNotes.SelectedRows[0].Index < 0) { return; }
                // The No button is the default, so pressing Enter does not delete. The delete
                // telemetry event is tracked whether or not the user confirms.
                DialogResult confirmationDelete = MessageBox.Show(ResourceHelper.TXT_DELETECONFIRMATION, "SmartOffice", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_DeleteActivityNote);
                if (confirmationDelete == DialogResult.Yes)
                {
                    Util.DeleteRecord(grv_ActivityNotes, "SmartPad", "");
                }

                // This check runs after either answer. An empty grid shows the no-record message
                // in the notes label.
                if (grv_ActivityNotes.Rows.Count == 0)
                {
                    FindandSetLabel(lbl_loadingNotes.Name, ResourceHelper.MSG_RECORD_UNAVAILABLE, true);
                }
            }
            catch (Exception ex) { _siManager.LogException(ex); }
        }

        /// <summary>
        /// Same guards and delete as the toolbar delete button, but with no confirmation prompt.
        /// </summary>
        private void button_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (grv_ActivityNotes.Rows.Count <= 0) { return; }
                if (grv_ActivityNotes.CurrentRow == null) { return; }
                if (grv_ActivityNotes.SelectedRows[0].Index < 0) { return; }

                TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_DeleteActivityNote);
                Util.DeleteRecord(grv_ActivityNotes, "SmartPad", "");

                if (grv_ActivityNotes.Rows.Count == 0)
                {
                    FindandSetLabel(lbl_loadingNotes.Name, ResourceHelper.MSG_RECORD_UNAVAILABLE, true);
                }

            }
            catch (Exception ex) { _siManager.LogException(ex); }
        }

        private void grv_ActivityNotes_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // The context menu is chosen from the mouse-up position on the notes grid.
                ShowContextMenu(grv_ActivityNotes, e);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void button_Modify_Click(object sender, EventArgs e)
        {
            try
            {
                if (grv_ActivityNotes.Rows.Count <= 0) { return; }
                if (grv_ActivityNotes.CurrentRow == null) { return; }
                if (grv_ActivityNotes.SelectedRows[0].Index < 0) { return; }
                // Opens the same record as a double click, but tracks the edit event instead of
                // the open event.
                TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_EditActivityNote);
                OpenSmartPadRecord();

            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void grv_ActivityNotes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only clicks on data rows in the first column open the note. Header clicks have
                // RowIndex -1.
                if (e.RowIndex < 0) { return; }
                if (e.ColumnIndex != 0) { return; }
                TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_OpenActivityNote);
                OpenSmartPadRecord();
            }
            catch (Exception ex)
            {
                 _siManager.LogException(ex);
            }
        }

        private void grv_ActivityNotes_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView dataGridView = sender as DataGridView;
                // The cursor change is decided per cell by Util; the grid is passed by reference.
                Util.SetLinkCursoronGrid(ref dataGridView, e.RowIndex, e.ColumnIndex);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void grv_ActivityNotes_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridView dataGridView = sender as DataGridView;
                // Each cell is formatted as it is painted, so Util restyles link cells on every
                // repaint.
                Util.ShowCellValueAsLink(ref dataGridView, e.RowIndex, e.ColumnIndex);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void button_Help_Click(object sender, EventArgs e)
        {
            try
            {
                // The help address is opened with the system's default handler through
                // Process.Start.
                System.Diagnostics.Process.Start(Constants.HelpURL);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Matches the Process.Exited signature. It resolves the activity ID again after the
        /// outside process ends and updates oActivityInfo and _ActivityID without touching any
        /// control.
        /// </summary>
        void Process_Exited(object ob, EventArgs args)
        {
            try
            {
                oActivityInfo = oActivityHelper.GetActivityID(oActivityInfo);
                _ActivityID = oActivityInfo.ActivityID;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }  
        #endregion
    }
}
