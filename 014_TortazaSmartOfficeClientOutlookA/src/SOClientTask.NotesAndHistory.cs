/*
 * Loads an activity's notes and history into two grids of the task form region, shows a no-record
 * message when either is empty, and opens a selected note in a viewer dialog that can save changes
 * back to the server. Data fetching goes through oActivityHelper and a BackgroundWorker that each
 * Run call creates and Stop unhooks and clears. Binding, label text and panel or grid visibility
 * are marshalled onto the UI thread with Invoke whenever the caller is on another thread. Header
 * styling comes from the shared _colorTheme, which ApplyColorTheme resets before painting the
 * form. Saving a note builds an UpdateSmartPad request from an XML template, sends it through
 * _siManager, replaces the note's advice links and then starts a notes refresh through Run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Globalization;
using System.Timers;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Outlook;
using System.ComponentModel;
using System.Threading;
#pragma warning disable CS0618

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// This class describes the Task Form Region used in Outlook.
    /// </summary>
 partial class SOClientTask
    {
        /// <summary>
        /// Populating Activity Notes
        /// </summary>
        #region Populating ActivityNotes
        private void Populate_grv_ActivityNotes()
        {
            // Nothing is fetched here; this only reads the helper's HasActivityNotes flag, so it
            // must run after the notes were loaded into oActivityHelper. Any exception is logged
            // rather than thrown.
            try
            {
               
                if (oActivityHelper.HasActivityNotes)
                {
                    // Callers may be on a worker thread; Invoke runs the bind synchronously on the
                    // grid's UI thread, where grid properties may be changed.
                    if (grv_ActivityNotes.InvokeRequired)
                    {
                        grv_ActivityNotes.Invoke(new Action(() => { Bind_grv_ActivityNotes(); }));
                    }
                    else
                    {
                        Bind_grv_ActivityNotes();
                    }
                    
                    
                }
                else
                {
                    //Set the label Text for Activity Notes
                    FindandSetLabel(lbl_loadingNotes.Name, ResourceHelper.MSG_RECORD_UNAVAILABLE, true);

                }
            
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }


        }
        private void Bind_grv_ActivityNotes()
        {
            // Styles the header from _colorTheme, binds the helper's notes table and then sizes
            // and formats the columns; the columns are looked up by name, so they exist only after
            // DataSource is set.
            try
            {
                grv_ActivityNotes.ColumnHeadersDefaultCellStyle.BackColor = _colorTheme.BackColor;
                grv_ActivityNotes.ColumnHeadersDefaultCellStyle.ForeColor = _colorTheme.ForeColor;
                grv_ActivityNotes.ColumnHeadersDefaultCellStyle.Font = _colorTheme.Font;
                // Alternating rows get a fixed colour rather than a theme colour.
                grv_ActivityNotes.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(229, 234, 250);
                DataTable dtActivityNotes;
                dtActivityNotes = oActivityHelper.ActivityNotes;
                // The table is passed by ref, so the helper can replace it before binding; the
                // notes column is the one it processes.
                Util.ShowHtmlColInGridcell(ref dtActivityNotes, ResourceHelper.COL_SP_NOTES);
                grv_ActivityNotes.DataSource = dtActivityNotes;
                // Shown before the columns are set up: Mono's grid builds its columns again when its window is made.
                grv_ActivityNotes.Visible = true;
                // The notes column gets a share of the form width: 70% when the LBL_SPVIEW_LABEL5
                // column (read as the keyword when a note is opened) is present, 80% otherwise, so
                // a 1000-pixel form gives 700 or 800 pixels.
                if (grv_ActivityNotes.Columns.Contains(ResourceHelper.LBL_SPVIEW_LABEL5))
                    grv_ActivityNotes.Columns[ResourceHelper.COL_SP_NOTES].Width = Convert.ToInt32(this.Bounds.Width * 0.7);
                else
                    grv_ActivityNotes.Columns[ResourceHelper.COL_SP_NOTES].Width = Convert.ToInt32(this.Bounds.Width * 0.8);
                // OpenSmartPadRecord builds its parse format from this column's Format plus "
                // hh:mm tt", so these two formats must stay in step with that code.
                grv_ActivityNotes.Columns[ResourceHelper.COL_SP_DATE].DefaultCellStyle.Format = "MM/dd/yyyy";
                grv_ActivityNotes.Columns[ResourceHelper.COL_SP_TIME].DefaultCellStyle.Format = "hh:mm tt";
                // The time column is made visible after this call, so it shows whatever the "1"
                // setting does to the other columns.
                Util.ShowHideGridColumns(ref grv_ActivityNotes, "1");
                grv_ActivityNotes.Columns[ResourceHelper.COL_SP_TIME].Visible = true;


            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        #endregion Populating ActivityNotes

        /// <summary>
        /// Populating Activity History
        /// </summary>
        #region Populating Activity History
        private void Populate_grv_ActivityHistory()
        {
            // Follows the notes path: binds on the UI thread when history exists, otherwise shows
            // the no-record message in the history loading label.
            try
            {
                if (oActivityHelper.HasActivityHistory)
                {
                    if (grv_ActHistory.InvokeRequired)
                    {
                        grv_ActHistory.Invoke(new Action(() => { Bind_grv_ActivityHistory(); }));
                    }
                    else
                    {
                        Bind_grv_ActivityHistory();
                    }
                   
                }
                else
                {
                    //Set the label Text for Activity History
                    FindandSetLabel(lbl_loadingHistory.Name, ResourceHelper.MSG_RECORD_UNAVAILABLE, true);

                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        private void Bind_grv_ActivityHistory()
        {
            try
            {
                grv_ActHistory.ColumnHeadersDefaultCellStyle.BackColor = _colorTheme.BackColor;
                grv_ActHistory.ColumnHeadersDefaultCellStyle.ForeColor = _colorTheme.ForeColor;
                grv_ActHistory.ColumnHeadersDefaultCellStyle.Font = _colorTheme.Font;
                grv_ActHistory.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(229, 234, 250);
                DataTable dtActivityHistory;
                   
                    dtActivityHistory = oActivityHelper.ActivityHistory;
                    grv_ActHistory.DataSource = dtActivityHistory;
                // Unlike the notes grid, no widths or formats are set; only the "12" show/hide
                // setting is applied.
                Util.ShowHideGridColumns(ref grv_ActHistory, "12");


                // This grid becomes visible only after binding and column setup, unlike the notes
                // grid, which is shown before its columns are configured.
                grv_ActHistory.Visible = true;
            }

            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }
        #endregion Populating Activity History
        #region BackGroundWorker Thread
        private void Run(string Tag)
        {
            // Each call replaces the field with a new BackgroundWorker that has progress and
            // cancellation enabled; Stop works on whatever this field holds.
            try
            {
                backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.WorkerReportsProgress = true;
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                // The tag becomes the worker's argument, which the DoWork handler receives as
                // e.Argument.
                backgroundWorker1.RunWorkerAsync(Tag);
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void Stop()
        {
            // Handlers are removed before CancelAsync so a worker that finishes later raises no
            // progress or completion into this form. CancelAsync only sets CancellationPending,
            // which the work code must check itself, as RunThread does before each fetch.
            try
            {
                backgroundWorker1.DoWork -= backgroundWorker1_DoWork;
                backgroundWorker1.ProgressChanged -= backgroundWorker1_ProgressChanged;
                backgroundWorker1.RunWorkerCompleted -= backgroundWorker1_RunWorkerCompleted;
                backgroundWorker1.CancelAsync();
                // Once the field is cleared, Run must be called again before Stop or RunThread use
                // it; otherwise they hit a null reference, which their catch blocks log.
                backgroundWorker1 = null;

            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Set the label Text
        /// </summary>
        /// <param name="LabelName"></param>
        /// <param name="Text"></param>
        #endregion BackGroundWorker Thread
        private void FindandSetLabel(string LabelName, string Text, bool ISvisible)
        {
            // Controls.Find with true searches every nested container; only the first match is
            // used, and nothing happens when no control has that name or the match is not a Label.
            try
            {
                var foundControl =
            this.Controls.Find(LabelName, true);
                Label lbl;
                lbl = foundControl.FirstOrDefault() as Label;
                if (lbl != null)
                {
                    // Invoke blocks until the UI thread has applied both text and visibility.
                    if (lbl.InvokeRequired)
                    {
                        lbl.Invoke(new Action(() =>
                        {
                            lbl.Text = Text;
                            lbl.Visible = ISvisible;

                        }));
                        return;
                    }
                    else
                    {
                        lbl.Text = Text;
                        lbl.Visible = ISvisible;
                    }

                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }



        }
        private void SetTextforLinkLabel(string Text, bool ISvisible, bool IsSessionMsg = false)
        {
            // Both branches do the same work, one through Invoke on the UI thread. For a session
            // message the TXT_CONNECTNOW text is appended after a space, and only that appended
            // part becomes the clickable link.
            try
            {
                if (lbl_Heading.InvokeRequired)
                {
                    lbl_Heading.Invoke(new Action(() =>
                    {
                        lbl_Heading.Text = Text;

                        lbl_Heading.Visible = ISvisible;
                        if (IsSessionMsg)
                        {
                            // startIndex skips the space about to be added: for a 14-character
                            // message it is 15, and if TXT_CONNECTNOW were 10 characters the text
                            // grows to 25, giving LinkArea(15, 10).
                            int startIndex = lbl_Heading.Text.Length + 1;
                            lbl_Heading.Text += " " + ResourceHelper.TXT_CONNECTNOW;
                            lbl_Heading.LinkArea = new LinkArea(startIndex, lbl_Heading.Text.Length - startIndex);
                            // The Tag marks the label for link-click handling; the non-session
                            // branch leaves any earlier Tag in place.
                            lbl_Heading.Tag = Constants.TAG_SBDXO;
                        }
                        else
                        {
                            // A zero-length LinkArea leaves the whole label as plain text.
                            lbl_Heading.LinkArea = new LinkArea(0, 0);
                        }

                    }));
                }
                else
                {
                    lbl_Heading.Text = Text;

                    lbl_Heading.Visible = ISvisible;
                    if (IsSessionMsg)
                    {
                        int startIndex = lbl_Heading.Text.Length + 1;
                        lbl_Heading.Text += " " + ResourceHelper.TXT_CONNECTNOW;
                        lbl_Heading.LinkArea = new LinkArea(startIndex, lbl_Heading.Text.Length - startIndex);
                        lbl_Heading.Tag = Constants.TAG_SBDXO;
                    }
                    else
                    {
                        lbl_Heading.LinkArea = new LinkArea(0, 0);
                    }

                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        private void SetLinkAreaforLinkLabel(LinkArea Area)
        {
            try
            {
                // Changes only the heading's link range, on the UI thread; the text is left as is,
                // so the range is measured against the current text.
                if (lbl_Heading.InvokeRequired)
                {
                    lbl_Heading.Invoke(new Action(() =>
                    {
                        lbl_Heading.LinkArea = Area;
                    }));
                }
                else
                {
                    lbl_Heading.LinkArea = Area;

                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        ///  Hide/Show a grid 
        /// </summary>
        /// <param name="GridName"></param>
        private void HideGrids(string GridName, bool ISvisible)
        {
            // Despite the name, this sets visibility either way; true shows the grid. Lookup is a
            // nested search by name using the first match, ignored unless it is a DataGridView.
            try
            {
                var foundControl =
                                this.Controls.Find(GridName, true);
                DataGridView grv;
                grv = foundControl.FirstOrDefault() as DataGridView;
                if (grv != null)
                {
                    if (grv.InvokeRequired)
                    {
                        grv.Invoke(new Action(() =>
                        {
                            grv.Visible = ISvisible;
                        }));

                    }
                    else
                    {
                        grv.Visible = ISvisible;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }
        /// <summary>
        ///  To Show/Hide the panel 
        /// </summary>
        /// <param name="panelName"></param>
        /// <param name="Isvisible"></param>
        private void SetPanelVisiblity(string panelName, bool Isvisible)
        {
            // Same lookup as HideGrids but for a Panel; a missing or non-panel control returns
            // early without logging.
            try
            {
                var foundControl =
                            this.Controls.Find(panelName, true);
                Panel panel;
                panel = foundControl.FirstOrDefault() as Panel;
                if (panel == null)
                    return;
                if (panel.InvokeRequired)
                {
                    panel.Invoke(new Action(() =>
                    {
                        panel.Visible = Isvisible;
                    }));
                    return;
                }
                else
                    panel.Visible = Isvisible;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void ApplyColorTheme()
        {
            // Sets button images, texts and tooltips from resources, enables the add, modify and
            // delete buttons according to the user's rights for the CASE module, then paints tabs,
            // heading, panels and tool strips.
            try
            {
                btn_AddActivityNote.Image = SmartClientResources.add;
                btn_AddActivityNote.ToolTipText = ResourceHelper.TOOLTIP_ADDACTIVITYNOTE;
                btn_HistoryRefresh.ToolTipText = ResourceHelper.BTN_REFRESH;
                btn_NotesRefresh.ToolTipText = ResourceHelper.BTN_REFRESH;
                btn_HistoryRefresh.Image = SmartClientResources.refresh;
                btn_NotesRefresh.Image = SmartClientResources.refresh;
                button_Delete.Text = ResourceHelper.BTN_DELETE;
                button_Delete.ToolTipText = ResourceHelper.TOOLTIP_DELETE;
                button_Modify.Text = ResourceHelper.BTN_MODIFY;
                button_Modify.ToolTipText = ResourceHelper.TOOLTIP_MODIFY; ;
                btn_Modify.ToolTipText = ResourceHelper.TOOLTIP_MODIFY;
                btn_ActivityNoteDelete.ToolTipText = ResourceHelper.TOOLTIP_DELETE;
                button_Help.Image = SmartClientResources.Help;
                toolTip_Help.SetToolTip(button_Help, ResourceHelper.TOOLTIP_HELP);
                // Rights are checked against the CASE module id; the save path in
                // OpenSmartPadRecord checks HasModifyRight with the same id.
                btn_AddActivityNote.Enabled = _siManager.ShowAddButton(Constants.eSOModuleID.CASE);
                btn_Modify.Enabled = _siManager.ShowModifyButton(Constants.eSOModuleID.CASE);
                btn_ActivityNoteDelete.Enabled = _siManager.ShowDeleteButton(Constants.eSOModuleID.CASE);
                // Reset runs before any theme value is read, so every control below gets the reset
                // values; the grid binds also read _colorTheme for their headers.
                _colorTheme.Reset();
                foreach (TabPage tbp in this.SOtabs.TabPages)
                {
                    tbp.BackColor = _colorTheme.BackColor;
                    tbp.ForeColor = _colorTheme.ForeColor;
                    tbp.Font = _colorTheme.Font;
                }

                lbl_Heading.ForeColor = _colorTheme.ForeColor;
                lbl_Heading.BackColor = _colorTheme.BackColor;
                panel_bottom.BackColor = _colorTheme.BackColor;
                toolStrip_Notes.BackColor = _colorTheme.BackColor;
                toolStrip_Notes.ForeColor = _colorTheme.ForeColor;
                // Each tool strip gets its own ToolStripOverride renderer instance.
                toolStrip_Notes.Renderer = new ToolStripOverride();
                toolStrip_History.BackColor = _colorTheme.BackColor;
                toolStrip_History.ForeColor = _colorTheme.ForeColor;
                toolStrip_History.Renderer = new ToolStripOverride();
                panel_ActHistoryBottom.BackColor = _colorTheme.BackColor;
                panel_ActHistoryTop.BackColor = _colorTheme.BackColor;
                panel_ActNoteBottom.BackColor = _colorTheme.BackColor;
                panel_ActNoteTop.BackColor = _colorTheme.BackColor;


            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Replaced Dowork of background Worker
        /// </summary>
        private bool RunThread(string ActivityID, string Tag)
        {
            // bWork is never set to true, so true comes back only when cancellation was found
            // pending before a fetch; normal completion and a logged exception both return false.
            bool bWork = false;
            try
            {
                // ACTHIST loads only history and ACTNOTES only notes; any other tag loads notes
                // and then history, checking cancellation only between the two, so a fetch that
                // has already started runs to its end.
                switch (Tag)
                {
                    case "ACTHIST":
                        // Reads the backgroundWorker1 field, so Stop must not have cleared it; a
                        // null field throws, is logged and false is returned.
                        if (backgroundWorker1.CancellationPending)
                            return true;
                        else
                            oActivityHelper.GetActivityHistory(ActivityID);
                        break;
                    case "ACTNOTES":
                        if (backgroundWorker1.CancellationPending)
                            return true;
                        else
                            oActivityHelper.GetActivityNotes(ActivityID);
                        break;
                    default:
                        oActivityHelper.GetActivityNotes(ActivityID);
                        if (backgroundWorker1.CancellationPending)
                            return true;
                        else
                            oActivityHelper.GetActivityHistory(ActivityID);
                        break;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
            return bWork;
        }

        private void ShowContextMenu(DataGridView oView, System.Windows.Forms.MouseEventArgs e)
        {
           
        }

        private void OpenSmartPadRecord()
        {
            // Opens the current notes row in the viewer dialog and, if the user confirms and may
            // modify, writes the changes back with an UpdateSmartPad request. A current row is
            // required; with none, CurrentRow is null and the exception is logged.
            try
            {
                string MemoDate, MemoTime, sDbDateTimeFormat;
                // Date and time come from the formatted cells (MM/dd/yyyy and hh:mm tt as set in
                // the bind); if either cell is DBNull, the raw ModifiedOn value is used instead.
                MemoDate = (grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_DATE].Value != DBNull.Value) ? grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_DATE].FormattedValue.ToString() : grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_MODIFIEDON].Value.ToString();
                MemoTime = (grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_TIME].Value != DBNull.Value) ? grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_TIME].FormattedValue.ToString() : grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_MODIFIEDON].Value.ToString();
                // With the bind's formats this gives "MM/dd/yyyy hh:mm tt", so a time such as
                // 02:05 PM after the date text parses; text that does not match makes ParseExact
                // throw, and the catch logs it with no dialog shown.
                sDbDateTimeFormat = grv_ActivityNotes.Columns[ResourceHelper.COL_SP_DATE].DefaultCellStyle.Format + " " + "hh:mm tt";
                DateTime memodate = DateTime.ParseExact(MemoDate + " " + MemoTime, sDbDateTimeFormat, CultureInfo.CurrentCulture);
                SmartClientOLPlugin.SmarpadViewer oSmartPad = new SmartClientOLPlugin.SmarpadViewer();
                // Adding "" turns a null cell value into an empty string instead of throwing.
                oSmartPad.Note = grv_ActivityNotes.CurrentRow.Cells["HTMLNotes"].Value + "";
                oSmartPad.MemoDate = memodate;
                oSmartPad.ContactId = _ActivityID;
                if (grv_ActivityNotes.Columns.Contains(ResourceHelper.LBL_SPVIEW_LABEL5))
                    oSmartPad.Keyword = grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.LBL_SPVIEW_LABEL5].Value + "";
                oSmartPad.CreatedBy = grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_CREATEDBY].Value + "";

                // object.Equals matches only the string "1"; a numeric cell value of 1 compares
                // unequal and leaves MakePrivate false.
                if (object.Equals(grv_ActivityNotes.CurrentRow.Cells["Private"].Value, "1"))
                {
                    oSmartPad.MakePrivate = true;
                }
                else
                {
                    oSmartPad.MakePrivate = false;
                }
                // Parent link fields, like the keyword, are copied only when those columns exist
                // in the bound table.
                if (grv_ActivityNotes.Columns.Contains(ResourceHelper.COL_SP_PARENTLINKID))
                    oSmartPad.ParentLinkID = grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_PARENTLINKID].Value + "";
                if (grv_ActivityNotes.Columns.Contains(ResourceHelper.COL_SP_PARENTLINKTABLE))
                    oSmartPad.ParentLinkTableID = grv_ActivityNotes.CurrentRow.Cells[ResourceHelper.COL_SP_PARENTLINKTABLE].Value + "";
                oSmartPad.IsNewNote = false;

                oSmartPad.IsNewActivityNote = false;
                oSmartPad.IsActivityNoteView = true;

                //SelectedAdviceIds
                List<AdviceLinkInfo> adviceLink = Util.GetAdviceInfo(grv_ActivityNotes.CurrentRow.Cells["id"].Value.ToString());
                // The link ids loaded now are kept so the old links can be removed after a
                // successful save; with no links the list stays empty and nothing is deleted.
                List<string> DolAdviceLinkIds = new List<string>();
                if (adviceLink.Count > 0)
                {
                    oSmartPad.SelectedAdviceIds = adviceLink.Select(obj => obj.DolAdviceId).ToList();
                    oSmartPad.SelectedAdvices = adviceLink.Select(obj => obj.DolAdviceName).ToList();
                    DolAdviceLinkIds = adviceLink.Select(obj => obj.DolAdviceLinkId).ToList();
                }

                if (grv_ActivityNotes.Columns.Contains("SmartPadDolAdviceNotes"))
                    oSmartPad.RecordTagNote = grv_ActivityNotes.CurrentRow.Cells["SmartPadDolAdviceNotes"].Value + "";
                oSmartPad.ActivitySubject = oActivityInfo.Subject;
                // Saving needs both OK from the dialog and modify rights for the CASE module;
                // otherwise the edits are dropped.
                if (oSmartPad.ShowDialog() == System.Windows.Forms.DialogResult.OK && _siManager.HasModifyRight(Constants.eSOModuleID.CASE))
                {
                    // An expired session shows the relogin message and returns before the progress
                    // bar starts, discarding the edits.
                    if (!_siManager.CheckSession)
                    {

                        MessageBox.Show(ResourceHelper.MSG_RELOGIN, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                        return;
                    }
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                    string msg = string.Empty;
                    XmlNode requestXml = null;
                    // The office id comes from SOUserIdStr through GetSubStrByIndex with "." and
                    // 1, and the modifier id is built as User.{office}.{user}; for office "7" and
                    // user "42" it is "User.7.42".
                    string officeId = _siManager.SOUserIdStr.GetSubStrByIndex(".", 1);
                    string usrId = _siManager != null ? _siManager.SOUserIdInt : string.Empty;
                    string sModifiedByID = string.Format("User.{0}.{1}", officeId, usrId);
                    // The memo date is treated as local time and sent as UTC in a 24-hour
                    // yyyy-MM-dd HH:mm:ss form.
                    DateTime dtUTC = oSmartPad.MemoDate.ToUniversalTime();
                    string sDate = dtUTC.ToString("yyyy-MM-dd HH:mm:ss");
                    // A template request is fetched and narrowed to its UpdateSmartPad.ParentNode
                    // element; each field below fills a node in that element.
                    requestXml = _siManager.GetRequestxml(Constants.UpdateSmartPad);
                    if (requestXml != null)
                    {
                        requestXml = requestXml.SelectSingleNode(UpdateSmartPad.ParentNode);
                        var _SPId = grv_ActivityNotes.CurrentRow.Cells["id"].Value + "";
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.SmartPadId, _SPId);
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.OfficeID, officeId);
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.Note, oSmartPad.Note);
                        // The keyword is sent Base64-encoded; an empty keyword sends an empty
                        // node.
                        if (!string.IsNullOrEmpty(oSmartPad.Keyword))
                            _siManager.SetNodeValue(requestXml, UpdateSmartPad.Keywords, SmartOfficeClientLib.Converter.String2Base64(oSmartPad.Keyword));
                        else
                            _siManager.SetNodeValue(requestXml, UpdateSmartPad.Keywords, "");
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.Private, Convert.ToString(oSmartPad.MakePrivate ? 1 : 0));
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.ModifiedByID, sModifiedByID);
                        _siManager.SetNodeValue(requestXml, UpdateSmartPad.Date, sDate);
                        // When the SmartPad table does not expose SmartPadIsDolAdvice, that node
                        // is removed from the request; the advice notes node is kept only when the
                        // column is exposed, advice is selected and a tag note was entered.
                        if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                            _siManager.SetNodeValue(requestXml, UpdateSmartPad.SmartPadIsDolAdvice, oSmartPad.SelectedAdviceIds.Count > 0 ? "1" : "0");
                        else
                            Xml.RemoveNode(ref requestXml, UpdateSmartPad.SmartPadIsDolAdvice);
                        if (_siManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice") && oSmartPad.SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(oSmartPad.RecordTagNote))
                            _siManager.SetNodeValue(requestXml, UpdateSmartPad.SmartPadDolAdviceNotes, oSmartPad.RecordTagNote);
                        else
                            Xml.RemoveNode(ref requestXml, UpdateSmartPad.SmartPadDolAdviceNotes);
                        string strRqUpdate = requestXml.OuterXml; 

                        string sResponse = string.Empty;
                        if (!string.IsNullOrEmpty(strRqUpdate))
                        {
                            // SendFile leaves its outcome in _siManager, read right after through
                            // IsResponseStatusOK; the progress bar ends before that check,
                            // whatever the result.
                            _siManager.SendFile(strRqUpdate);
                            ProgressBar.End();
                            if (_siManager.IsResponseStatusOK)
                            {
                                // The advice links that were loaded when the dialog opened are
                                // always deleted, whatever advice is now selected.
                                // ProcessDolAdvice then runs with the current selection either
                                // way.
                                if (DolAdviceLinkIds.Count > 0)
                                {
                                    foreach (string DolAdviceLinkId in DolAdviceLinkIds)
                                    {
                                        Util.DeleteRecord(null, "DolAdviceLink", DolAdviceLinkId);
                                    } 
                                }
                                // The table id is the SMARTPAD enum value converted to its number
                                // and then to a string, and this note's id is the only record
                                // passed.
                                Util.ProcessDolAdvice(Convert.ToInt32(Constants.eSOTableIds.SMARTPAD_TABLE).ToString(), new List<string>() { _SPId }, oSmartPad.SelectedAdviceIds);
                                // Reloads the notes in a newly created worker, with the refresh
                                // button's Tag as the worker argument.
                                Run(btn_NotesRefresh.Tag.ToString());
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Runs on any failure in this method, including ones that happen before
                // ProgressBar.Start was called.
                ProgressBar.End();
                _siManager.LogException(ex);
            }
        }
    }
}
