/*
 * Adds an Outlook ribbon that is set up when it loads and whose button clicks run add-in actions
 * through the session manager `_SIManager`. Load replaces the designer's labels with localized
 * text and uses registry values and manager flags to decide which buttons are shown or enabled.
 * Mark Done finds the activity for the current task or appointment, or for the explorer selection.
 * It then shows an outcome dialog, sends a status-update request and marks an Outlook task
 * complete. The fields `oActivityInfo`, `Appntitem` and `taskitem` are shared:
 * `btn_MarkDone_Click` resets them, `GetActivity` fills them, and `Markdone` reads them, so
 * `Markdone` must only run after a lookup has set `oActivityInfo`. Compose E-mail lists search
 * sets from a server request, and Insert Letter Template chains COM binder calls that turn a
 * letter into HTML for a new e-mail.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Exception = System.Exception;


namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Ribbon_SmartOffice : RibbonBase
    {
        #region Event Handlers
        /// <summary>
        /// Runs when the ribbon loads. It runs after InitializeComponent, so the localized labels,
        /// tips and images set here replace the designer text. An exception is logged, and any
        /// control not yet reached keeps its designer values.
        /// </summary>
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            try
            {
                ribbon = (OfficeRibbon)sender;
                // The `as` cast yields null instead of throwing when the ribbon sits in an
                // explorer rather than an item window. The MailItem check below tests for that
                // null.
                inspector = ribbon.Context as Inspector;

                tab_SmartOffice.Label = ResourceHelper.TXT_OLPLUGIN;

                btn_MarkDone.ScreenTip = ResourceHelper.TXT_MARKDONE;
                btn_MarkDone.Image = Converter.IconToBitmap(SmartClientResources.markdone32);
                btn_MarkDone.Label = ResourceHelper.TXT_MARKDONE;

                group1.Label = ResourceHelper.TXT_FEATURES;
                btn_ComposeMail.Image = SmartClientResources.Compose_email;
                btn_ComposeMail.Label = ResourceHelper.BTN_COMPOSEMAIL;
                btn_ComposeMail.ScreenTip = ResourceHelper.BTN_COMPOSEMAIL;

                group_Options.Label = ResourceHelper.TXT_OPTIONS;
                btn_Options.Image = SmartClientResources.OptionBtn;
                btn_Options.Label = ResourceHelper.TXT_OPTIONS;
                btn_Options.ScreenTip = ResourceHelper.TXT_OLPLUGIN + " " + ResourceHelper.TXT_OPTIONS;

                // Convert.ToString turns a missing (null) registry value into an empty string, so
                // the Setup button shows only when the current user has a non-empty setup URL
                // stored.
                btn_Setup.Visible = (!string.IsNullOrEmpty(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SOASetupUrl, Constants.RegKey_SOASetupUrl))));
                btn_Setup.Image = SmartClientResources.OptionBtn;
                btn_Setup.Label = ResourceHelper.TXT_SETUP;
                btn_Setup.ScreenTip = ResourceHelper.TXT_SETUP;

                // Visibility follows the registry flag as parsed by Converter.ToBool; the label
                // and image are set either way.
                btn_Opportunity.Visible = Converter.ToBool(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ShowOpportunites, Constants.RegKey_ShowOpportunites)));
                btn_Opportunity.Image = SmartClientResources.dollar;
                btn_Opportunity.Label = ResourceHelper.TXT_OPPORTUNITY;
                btn_Opportunity.ScreenTip = ResourceHelper.TXT_OPPORTUNITY;

                btn_Correspondence.Image = SmartClientResources.insertformletter;
                btn_Correspondence.Label = ResourceHelper.BTN_CORRESPONDENCE;
                btn_Correspondence.ScreenTip = ResourceHelper.BTN_CORRESPONDENCE;

                // Mark Done only handles tasks and appointments, so it is disabled in windows that
                // show a mail item.
                if (inspector != null && inspector.CurrentItem != null && inspector.CurrentItem is MailItem)
                {
                    btn_MarkDone.Enabled = false;
                }

                // Only Compose, Options and Setup are disabled by this flag; Mark Done, Insert
                // Letter Template and Opportunity stay enabled.
                if (_SIManager.DisableRibbonBtn)
                {
                    btn_ComposeMail.Enabled = false;
                    btn_Options.Enabled = false;
                    btn_Setup.Enabled = false;
                }
                // The handler is added each time Load runs for a ribbon instance; it has an empty
                // body.
                _SIManager.OnInitializeEvent += new SIManager.OnInitialize(_SIManager_OnInitializeEvent);
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

        }

        private void _SIManager_OnInitializeEvent(bool session)
        {
        }

        /// <summary>
        /// Mark Done handler. Without a session it opens the login helper and returns before any
        /// progress bar starts. Otherwise it resolves the activity, refuses one already at status
        /// "2", and shows the outcome form. On OK without reschedule it updates the server and, for
        /// tasks, completes the Outlook item. The finally block ends the progress bar on every exit
        /// path.
        /// </summary>
        private void btn_MarkDone_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (!_SIManager.CheckSession)
                {
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);

                try
                {

                    // These are cleared so that an activity or item from an earlier click cannot
                    // reach Markdone or the task-completion step in this run.
                    oActivityInfo = null;
                    Appntitem = null;
                    taskitem = null;
                    _SIManager.LogMessage("Trying to get CurrentItem....");

                    // If reading the current item throws, as in an explorer context, control
                    // passes to the catch below, which reads the explorer selection instead. When
                    // no lookup sets the activity, it stays null and the method returns at the
                    // null check.
                    if (e.Control.Context.CurrentItem is TaskItem || e.Control.Context.CurrentItem is AppointmentItem)
                        GetActivity(e);
                }
                catch (Exception ex)
                {
                    _SIManager.LogException(ex);

                    _SIManager.LogMessage("Trying for OutlookItem from Explorer selection....");
                    // The selection fallback runs only for explorer windows; elsewhere the
                    // activity stays null.
                    if (Globals.ThisAddIn.Application.ActiveExplorer().Class == OlObjectClass.olExplorer)
                    {
                        ActivityHelper a_helper = new ActivityHelper();

                        Selection itms = e.Control.Context.Selection;

                        // A multi-item selection is refused with a message. An empty selection
                        // leaves the activity null, so the method stops silently further down.
                        if (itms.Count > 1)
                        {
                            ProgressBar.End();
                            MessageBox.Show(ResourceHelper.MSG_MULTIPLEITEMSELECTION, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        var itm = itms.GetEnumerator();
                        // The folder's default item type decides how each selected item is cast
                        // and read, not the type of the item itself.
                        if (Globals.ThisAddIn.Application.ActiveExplorer().CurrentFolder.DefaultItemType == OlItemType.olAppointmentItem)
                        {
                            AppointmentItem selectedAppointment = null;
                            // Only the first enumerated item is used; the loop breaks right after
                            // it.
                            while (itm.MoveNext())
                            {
                                selectedAppointment = (AppointmentItem)itm.Current;
                                // Builds activity info from the appointment, then GetActivityID
                                // fills in the server-side ID. The item is kept for the completion
                                // step.
                                oActivityInfo = Client.OutlookAddin.SmartClientOLPlugin.Util.ReadOutlookActivity(selectedAppointment);
                                oActivityInfo = a_helper.GetActivityID(oActivityInfo);
                                Appntitem = selectedAppointment;
                                break;
                            }
                        }
                        else if (Globals.ThisAddIn.Application.ActiveExplorer().CurrentFolder.DefaultItemType == OlItemType.olTaskItem)
                        {
                            TaskItem selectedTask = null;
                            while (itm.MoveNext())
                            {
                                selectedTask = (TaskItem)itm.Current;
                                oActivityInfo = Client.OutlookAddin.SmartClientOLPlugin.Util.ReadOutlookTask(selectedTask);
                                oActivityInfo = a_helper.GetActivityID(oActivityInfo);
                                taskitem = selectedTask;
                                break;
                            }
                        }
                    }
                }

                // No activity was resolved; the finally block still ends the progress bar.
                if (oActivityInfo == null)
                {
                    return;
                }

                // "2" is the value Markdone stores after a successful update, so an activity
                // already at that status gets a message instead of a second update.
                if (string.Equals(oActivityInfo.ActivityStatus, "2"))
                {
                    MessageBox.Show(ResourceHelper.MSG_MARKDONE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Without a server ID there is nothing to update. The progress bar ends before the
                // modal form opens so that it does not stay up behind the dialog.
                if (!string.IsNullOrEmpty(oActivityInfo.ActivityID))
                {

                    Form_ActivityOutcome form_ActivityOutcome = new Form_ActivityOutcome(oActivityInfo);
                    ProgressBar.End();

                    DialogResult dialogResult = form_ActivityOutcome.ShowDialog();
                    // The server is updated only when the user confirms with OK and has not chosen
                    // to reschedule.
                    if (dialogResult == DialogResult.OK && !form_ActivityOutcome.IsRescheduleActivity)
                    {
                        Markdone(form_ActivityOutcome.SelectedAdviceIds, form_ActivityOutcome.RecordTagNote);
                        TelemetryHelper.Instance.TrackEvent(TelemetryHelper.Track_ActivityMarkDone);
                        // Only an Outlook task is completed locally; a resolved appointment is
                        // left unchanged in Outlook.
                        if (Appntitem == null && taskitem != null)
                        {
                            taskitem.MarkComplete();
                            _SIManager.LogMessage("Marked taskitem complete in Outlook");
                        }
                    }
                }
                // Cleared so the next click starts with no resolved activity.
                oActivityInfo = null;
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Sends the activity status update. The template's {0} receives the activity ID, {1}
        /// receives "1" when any advice is selected and "0" when none is, and {2} receives the
        /// XML-escaped note, or an empty string when nothing is selected. For example, ID "A7" with
        /// two advices and note "a&lt;b" gives "A7", "1" and "a&amp;lt;b". The catch rethrows, so
        /// the caller skips telemetry and task completion on failure.
        /// </summary>
        private void Markdone(List<string> SelectedAdviceIds, string RecordTagNote)
        {
            try
            {
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                XmlNode _requestNode = _SIManager.GetRequestxml(Constants.UpdateActStatus);

                // When the server does not expose this column, both advice elements are removed
                // from the template. string.Format ignores any argument whose placeholder is gone.
                if (!_SIManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                {
                    Xml.RemoveNode(ref _requestNode, "request/update/Activity/ActivityIsDolAdvice");
                    Xml.RemoveNode(ref _requestNode, "request/update/Activity/ActivityDolAdviceNotes");
                }

                // SecurityElement.Escape replaces the XML special characters, because the note is
                // spliced into raw request XML text.
                _SIManager.SendFile(string.Format(_requestNode.InnerXml, oActivityInfo.ActivityID, SelectedAdviceIds.Count > 0 ? "1" : "0", (SelectedAdviceIds.Count > 0 ? System.Security.SecurityElement.Escape(RecordTagNote) : string.Empty)));
                
                // Advice records for the activity are cleared first, and ProcessDolAdvice then
                // applies the selected list. The table ID passed is the integer value of the
                // activity-table enum member, as text.
                Util.DeleteExistingAdvices(oActivityInfo.ActivityID, SelectedAdviceIds);
                Client.OutlookAddin.SmartClientOLPlugin.Util.ProcessDolAdvice(Convert.ToInt32(Constants.eSOTableIds.ACTIVITY_TABLE).ToString(), new List<string>() { oActivityInfo.ActivityID }, SelectedAdviceIds);

                ProgressBar.End();
                // The local status is set only after every server call returns without throwing;
                // this is the value the click handler checks on the next run.
                oActivityInfo.ActivityStatus = "2";
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Looks up the open item in `_SIManager.ActivityMap`. Tasks are keyed by EntryID.
        /// Appointments are keyed by GlobalAppointmentID, with a start-time suffix for recurring
        /// ones. An unsaved item (empty EntryID) or a failed lookup returns with `oActivityInfo`
        /// still null; the failure is logged as not synced.
        /// </summary>
        private void GetActivity(RibbonControlEventArgs e)
        {
            try
            {
                if (e.Control.Context.CurrentItem is TaskItem)
                {
                    // Reads the item from the inspector captured at load. Storing it in `taskitem`
                    // lets the click handler mark it complete later.
                    taskitem = inspector.CurrentItem as TaskItem;
                    if (string.IsNullOrEmpty(taskitem.EntryID))
                    {
                        return;
                    }
                    try
                    {
                        oActivityInfo = _SIManager.ActivityMap[taskitem.EntryID];
                    }
                    catch (Exception ex)
                    {
                        _SIManager.LogMessage("The Task with EntryID:" + taskitem.EntryID + " Not synched and not found in ActivityMap");
                        _SIManager.LogException(ex);
                        return;
                    }
                }
                else if (e.Control.Context.CurrentItem is AppointmentItem)
                {
                    Appntitem = inspector.CurrentItem as AppointmentItem;
                    string apptGuid = string.Empty;

                    if (string.IsNullOrEmpty(Appntitem.EntryID))
                    {
                        return;
                    }

                    // Each occurrence of a recurring meeting shares one GlobalAppointmentID, so
                    // the key adds "_" and the start time. For an all-day event this is the local
                    // date followed by the literal "12:00:00", with no UTC conversion, so the date
                    // cannot shift. Otherwise it is the UTC start in UTCDBDateFormat.
                    if (Appntitem.IsRecurring) //if the Outlook item is recurring, append the Start time of meeting to the Recurring meeting GUID
                    {
                        DateTime startTime = Appntitem.Start;
                        string appt_start_time = string.Empty;
                        if (Appntitem.AllDayEvent)
                            appt_start_time = string.Format("{0:yyyy-MM-dd 12:00:00}", startTime);
                        else
                            appt_start_time = string.Format("{0:" + Constants.UTCDBDateFormat + "}", startTime.ToUniversalTime());
                        apptGuid = Appntitem.GlobalAppointmentID + "_" + appt_start_time;
                    }
                    else
                        apptGuid = Appntitem.GlobalAppointmentID;

                    try
                    {
                        oActivityInfo = _SIManager.ActivityMap[apptGuid];
                    }
                    catch (Exception ex)
                    {
                        _SIManager.LogMessage("The Activity GUID:" + apptGuid + " Not synched and not found in ActivityMap");
                        _SIManager.LogException(ex);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Compose E-mail handler. It requires a session and the mass-correspondence role. It
        /// reuses an open search-set or set-member form when exactly one of them is open; if both
        /// are open it does nothing. Otherwise it runs a search-set request and opens
        /// Form_SearchSet with the results.
        /// </summary>
        private void btn_ComposeMail_Click(object sender, RibbonControlEventArgs e)
        {

            if (!_SIManager.CheckSession)
            {
                SBDXOHelper.OpenSBDXO();
                return;
            }

            if (!_SIManager.HasUserRole(UserRoles.ROLE_MASSCORRESPONDENCE))
            {
                MessageBox.Show(ResourceHelper.MSG_NOMASSEMAILRIGHT, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            try
            {
                // Forms are found by name among the open WinForms forms, which keeps at most one
                // search window per kind.
                Form frmssch = System.Windows.Forms.Application.OpenForms["Form_SearchSet"];
                Form frmssch2 = System.Windows.Forms.Application.OpenForms["Form_SetMember"];

                if (frmssch is null && frmssch2 is null)
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                    XDocument docSch = null;
                    string builtReq = string.Empty;
                    // The template's {0} is filled with an empty string, giving a search request
                    // without criteria.
                    builtReq = string.Format(_SIManager.GetRequestxml(Constants.SearchSet).InnerXml, string.Empty);

                    docSch = XDocument.Parse(builtReq);

                    // When the server does not expose Set.CreatedOn, the first CreatedOn element
                    // is removed from the request.
                    if (!_SIManager.IsColumnExposed("Set", "CreatedOn"))
                    {
                        var results2 = from q in docSch.Descendants("CreatedOn")
                                       select q;
                        results2.FirstOrDefault().Remove();
                    }

                    List<string> lstCond = new List<string>();
                    lstCond.Add("condition");
                    // Util.RemoveEmptyNodes receives the element names to prune and the "search"
                    // node; the text it returns is what is sent.
                    builtReq = Util.RemoveEmptyNodes(ref docSch, lstCond, "search");
                    string req = _SIManager.SendFile(builtReq);

                    // If the status is not OK, `docSch` still holds the parsed request, so the Set
                    // check below runs against the request rather than a response.
                    if (_SIManager.IsResponseStatusOK)
                    {
                        docSch = XDocument.Parse(req);
                    }
                    ProgressBar.End();

                    if (docSch.Descendants("search").Descendants("Set").Any())
                    {
                        // Each Set becomes a row with Id, Name, Description and CreatedOn. A
                        // missing child element becomes an empty string, but every Set needs an id
                        // attribute.
                        DataTable dtSearchSets = docSch.Descendants("search").Descendants("Set").Select(x => new { Id = x.Attribute("id").Value, Name = x.Descendants("Name").Any() ? x.Descendants("Name").First().Value : string.Empty, Description = x.Descendants("Description").Any() ? x.Descendants("Description").First().Value : string.Empty, CreatedOn = x.Descendants("CreatedOn").Any() ? x.Descendants("CreatedOn").First().Value : string.Empty }).AsDataTable("dtSets");
                        // Columns are renamed to localized headers for display.
                        dtSearchSets.Columns["Name"].ColumnName = ResourceHelper.TXT_Name;
                        dtSearchSets.Columns["Description"].ColumnName = ResourceHelper.TXT_DESCRIPTION;
                        if (dtSearchSets.Columns.Contains("CreatedOn"))
                            dtSearchSets.Columns["CreatedOn"].ColumnName = ResourceHelper.COL_POLICY_CREATEDON;

                        Form_SearchSet frmSearchSet = new Form_SearchSet();
                        // Removal has to use the localized name because the column was already
                        // renamed above.
                        if (!_SIManager.IsColumnExposed("Set", "CreatedOn"))
                            dtSearchSets.Columns.Remove(ResourceHelper.COL_POLICY_CREATEDON);
                        frmSearchSet.SetRecords = dtSearchSets;
                        frmSearchSet.Show();
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.MSG_RECORD_UNAVAILABLE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    }
                }
                else if ((frmssch != null) && frmssch2 is null)
                {
                    frmssch.BringToFront();
                }
                else if ((frmssch is null) && frmssch2 != null)
                {
                    frmssch2.BringToFront();
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Options dialog is modal; closing it returns control to Outlook.
        /// </summary>
        private void btn_Options_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                FormOLPluginOptions frm_Options = new FormOLPluginOptions();
                frm_Options.ShowDialog();
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Launches the setup URL stored for the current user. LaunchSOASetupURL takes the URL by
        /// ref, but the variable is reused right after for the run-once value.
        /// </summary>
        private void btn_Setup_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string soaSetupURL = Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SOASetupUrl, Constants.RegKey_SOASetupUrl));
                if (!string.IsNullOrEmpty(soaSetupURL))
                {
                    Client.SmartOfficeClientLib.Util.LaunchSOASetupURL(ref soaSetupURL);
                }
                //checking run once node
                soaSetupURL = Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SORunOnceNode, Constants.RegKey_SOASetupUrl));
                // A non-empty run-once value is deleted after the setup launch.
                if (!string.IsNullOrEmpty(soaSetupURL))
                {
                    Registry.DeleteRegKey(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SORunOnceNode, Constants.RegKey_SOASetupUrl);
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Insert Letter Template handler. After the session and role checks it asks the COM binder
        /// for a letter, optionally a header/footer and a contact. It expands the letter for that
        /// contact, converts the result to HTML and opens an e-mail to the contact's preferred
        /// address with the letter's subject.
        /// </summary>
        private void btn_Correspondence_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string letterId = string.Empty;
                string contactId = string.Empty;
                string headerFooterId = string.Empty;
                string prefEmailAdd = string.Empty;
                string headerId = string.Empty;
                string footerId = string.Empty;
                object Oresult = null;
                object result = null;

                if (!_SIManager.CheckSession)
                {
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                if (!_SIManager.HasUserRole(UserRoles.ROLE_MASSCORRESPONDENCE))
                {
                    MessageBox.Show(ResourceHelper.MSG_NOMASSEMAILRIGHT, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only on the mail-compose ribbon is the user asked to confirm first; No ends the
                // run.
                if (e.Control.Tag == "RibbonId=Microsoft.Outlook.Mail.Compose" && MessageBox.Show(ResourceHelper.MSG_BEFORE_INSERT_LETTER, ResourceHelper.TXT_WORDADDINAPPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                _SIManager.LogMessage("Correspondence from outlook started...");

                // The three false arguments go to the binder's DownloadLetter. A null result skips
                // all remaining steps; otherwise the returned object is used late-bound for Id and
                // the EmailSubject attribute.
                Oresult = Util.RunComMethods(Constants.PROGID_OLDBINDER, "DownloadLetter", new object[] { false, false, false }, ref result);
                
                if (Oresult != null)
                {
                    dynamic letter = Oresult;
                    letterId = (string)letter.Id;
                    string letterSubject = letter.GetAttrValue("EmailSubject");
                    _SIManager.LogMessage("Letter selected :: " + letterId);
                    _SIManager.LogMessage("Letter subject :: " + letterSubject);

                    // Header/footer selection is offered only when a letter ID exists and the user
                    // answers Yes.
                    if (!string.IsNullOrEmpty(letterId)
                        && MessageBox.Show(ResourceHelper.MSG_BEFORE_HEADER, ResourceHelper.TXT_WORDADDINAPPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Oresult = Util.RunComMethods(Constants.PROGID_OLDBINDER, "DownloadHeaderFooter", new object[] { string.Empty, false }, ref result);

                        if (Oresult != null)
                        {
                            dynamic headerFooter = Oresult;
                            headerFooterId = (string)headerFooter.Id;
                            _SIManager.LogMessage("Header/Footer selected :: " + headerFooterId);
                        }
                    }

                    DialogResult dr = DialogResult.Cancel;
                    object[] arguments = new object[] { contactId, dr };
                    // SearchContactEx writes the contact ID into arguments[0] and the dialog
                    // result into arguments[1]. The loop repeats when the user pressed OK but the
                    // call returned false (Convert.ToBoolean of null is false too). It stops on a
                    // true result or any non-OK dialog result.
                    do
                    {
                        Oresult = Util.RunComMethods(Constants.PROGID_OLDBINDER, "SearchContactEx", arguments, ref result);
                        dr = (DialogResult)arguments[1];
                    }
                    while (!Convert.ToBoolean(Oresult) && (dr == DialogResult.OK));
                    // A cancelled search may still return a boxed false, so `contactId` can be
                    // empty here; the check below then ends the run.
                    if (Oresult != null)
                    {
                        contactId = (string)arguments[0];
                        prefEmailAdd = Convert.ToString(Util.RunComMethods(Constants.PROGID_OLDBINDER, "GetPreferredWebAddr", new object[] { contactId }, ref result));
                        _SIManager.LogMessage("Contact selected :: " + contactId);
                        _SIManager.LogMessage("Preferred email for selected contact :: " + prefEmailAdd);
                    }

                    // Both a letter and a contact are required to build the e-mail.
                    if (string.IsNullOrEmpty(contactId) || string.IsNullOrEmpty(letterId))
                    {
                        return;
                    }

                    result = null;
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);

                    // HasHeaderFooter reports through arg[1] and arg[2]. The one header/footer ID
                    // is used for each part that exists, and when neither flag is true both IDs
                    // stay empty.
                    if (!string.IsNullOrEmpty(headerFooterId))
                    {
                        bool hasHeader = false;
                        bool hasFooter = false;
                        object[] arg = new object[] { headerFooterId, hasHeader, hasFooter }; ;
                        Oresult = Util.RunComMethods(Constants.PROGID_BINDERPRO, "HasHeaderFooter", arg, ref result);
                        if (Oresult != null && Convert.ToBoolean(Oresult))
                        {
                            hasHeader = (bool)arg[1];
                            hasFooter = (bool)arg[2];

                            if (hasHeader && hasFooter)
                            {
                                headerId = headerFooterId;
                                footerId = headerFooterId;
                            }
                            else if (!hasHeader && hasFooter)
                            {
                                headerId = string.Empty;
                                footerId = headerFooterId;
                            }
                            else if (hasHeader && !hasFooter)
                            {
                                headerId = headerFooterId;
                                footerId = string.Empty;
                            }
                            _SIManager.LogMessage("HeaderID :: " + headerId);
                            _SIManager.LogMessage("FooterID :: " + footerId);
                        }
                    }

                    // Expands the letter for the contact with the chosen header and footer IDs;
                    // the result is the path of the expanded document.
                    Oresult = Util.RunComMethods(Constants.PROGID_BINDERPRO, "GetExpandedLetter", new object[] { letterId, headerId, footerId, false, false, contactId, string.Empty }, ref result);

                    if (Oresult != null)
                    {

                        string Expandeddoc = (string)Oresult;
                        // Each step is gated on its file existing, and the e-mail is launched only
                        // when the HTML file exists.
                        if (File.Exists(Expandeddoc))
                        {
                            Oresult = Util.RunComMethods(Constants.PROGID_BINDERPRO, "SaveDocToHTML", new object[] { Expandeddoc }, ref result);

                            if (Oresult != null && File.Exists(Convert.ToString(Oresult)))
                            {
                                string htmlDoc = Util.AppendFullPathForHtml(Convert.ToString(Oresult));
                                // `Context as Inspector` is null when the ribbon is in an explorer
                                // window.
                                Util.LaunchEmailEx(prefEmailAdd, Context as Inspector, htmlDoc, letterSubject);
                                TelemetryHelper.Instance.TrackEvent("Correspondence Performed");
                            }
                            else
                            {
                                SIManager.Instance.LogMessage("HTML file not exist.. Hence not launching email.");
                            }
                        }
                        else
                        {
                            SIManager.Instance.LogMessage("Expanded DocX file not exist.. Hence returning.");
                        }
                    }

                    ProgressBar.End();
                }

            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// The task pane follows the toggle's checked state, and only when the explorer's current
        /// folder holds mail items. The designer leaves this button hidden and disabled.
        /// </summary>
        private void btn_ShowhidePane_Click_1(object sender, RibbonControlEventArgs e)
        {
            if (Globals.ThisAddIn.Application.ActiveExplorer().CurrentFolder.DefaultItemType == OlItemType.olMailItem)
            {
                Globals.ThisAddIn.OlPane.Visible = ((RibbonToggleButton)sender).Checked;
            }

        }

        /// <summary>
        /// Opens the opportunity page. It builds the page URL from the scheme and host of the
        /// configured login-screen address plus the Constants.OpportunityUrl path.
        /// </summary>
        private void btn_Opportunity_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (!_SIManager.CheckSession)
                {
                    SBDXOHelper.OpenSBDXO();
                    return;
                }

                SBDXOLinkHelper _SOALinkHelper = new SBDXOLinkHelper(Constants.AppName);

                bool isLoggedIn = SIManager.Instance.CheckSession;

                // The GetConfiguration value is split on "><". For example, "<a>X</a><b>Y</b>"
                // yields "<a>X</a" and "b>Y</b>", so the first piece keeps its opening tag and a
                // closing tag without the final ">".
                List<string> strConfig = XDocument.Parse(SIManager.Instance.SendFile(SIManager.Instance.GetRequestxml(Constants.SOANYWHERECONFIGINFO).InnerXml)).Descendants("GetConfiguration").FirstOrDefault().Value.Split(new[] { "><" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (strConfig.Count > 0)
                {
                    // Stripping both tag forms leaves only the login-screen address in the first
                    // piece.
                    strConfig[0] = strConfig[0].Replace("<page-engine.soanywhere.loginScreen>", "");
                    strConfig[0] = strConfig[0].Replace("</page-engine.soanywhere.loginScreen", "");
                    if (!string.IsNullOrEmpty(Convert.ToString(strConfig[0])))
                    {
                        _SIManager.LogMessage("config val for soanywhere.loginScreen " + strConfig[0]);

                        Uri uriResult;
                        Uri.TryCreate(strConfig[0], UriKind.Absolute, out uriResult);

                        // Only the scheme and host are kept; the port and path of the configured
                        // address are dropped.
                        string opportunityUrl = uriResult.Scheme + "://" + uriResult.Host + Constants.OpportunityUrl;


                        _SIManager.LogException("Launching OpportunityPageUrl : " + opportunityUrl);

                        // Process.Start passes the URL to the shell, which opens it with the
                        // default handler.
                        Process.Start(opportunityUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes designer components before the base ribbon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. `tab1` refers to Office's built-in add-ins tab, and a separate
        /// custom tab holds both groups. RibbonType limits the ribbon to appointment, explorer,
        /// mail-compose and task windows. Labels set here are placeholders that Load replaces, and
        /// the Load handler is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            tab1 = Factory.CreateRibbonTab();
            tab_SmartOffice = Factory.CreateRibbonTab();
            group1 = Factory.CreateRibbonGroup();
            btn_MarkDone = Factory.CreateRibbonButton();
            btn_ComposeMail = Factory.CreateRibbonButton();
            btn_Correspondence = Factory.CreateRibbonButton();
            group_Options = Factory.CreateRibbonGroup();
            btn_Options = Factory.CreateRibbonButton();
            btn_Setup = Factory.CreateRibbonButton();
            btn_ShowhidePane = Factory.CreateRibbonToggleButton();
            btn_Opportunity = Factory.CreateRibbonButton();
            tab1.SuspendLayout();
            tab_SmartOffice.SuspendLayout();
            group1.SuspendLayout();
            group_Options.SuspendLayout();

            tab1.ControlId.ControlIdType = RibbonControlIdType.Office;
            tab1.Label = "TabAddIns";
            tab1.Name = "tab1";

            tab_SmartOffice.Groups.Add(group1);
            tab_SmartOffice.Groups.Add(group_Options);
            tab_SmartOffice.Label = "SmartOffice";
            tab_SmartOffice.Name = "tab_SmartOffice";

            group1.Items.Add(btn_MarkDone);
            group1.Items.Add(btn_ComposeMail);
            group1.Items.Add(btn_Correspondence);
            group1.Label = "SmartClientOLPlugin";
            group1.Name = "group1";

            btn_MarkDone.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_MarkDone.Label = "Mark Done";
            btn_MarkDone.Name = "btn_MarkDone";
            btn_MarkDone.ScreenTip = "Mark Done";
            btn_MarkDone.ShowImage = true;
            btn_MarkDone.Click += new RibbonControlEventHandler(btn_MarkDone_Click);

            btn_ComposeMail.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_ComposeMail.Label = "Compose E-mail";
            btn_ComposeMail.Name = "btn_ComposeMail";
            btn_ComposeMail.ScreenTip = "Compose E-mail";
            btn_ComposeMail.ShowImage = true;
            btn_ComposeMail.Click += new RibbonControlEventHandler(btn_ComposeMail_Click);

            btn_Correspondence.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_Correspondence.Label = "Insert Letter Template";
            btn_Correspondence.Name = "btn_Correspondence";
            btn_Correspondence.ScreenTip = "Insert Letter Template";
            btn_Correspondence.ShowImage = true;
            btn_Correspondence.Click += new RibbonControlEventHandler(btn_Correspondence_Click);

            group_Options.Items.Add(btn_Options);
            group_Options.Items.Add(btn_Setup);
            group_Options.Items.Add(btn_ShowhidePane);
            group_Options.Items.Add(btn_Opportunity);
            group_Options.Label = "SmartOffice Contact Plugin Options";
            group_Options.Name = "group_Options";

            btn_Options.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_Options.Label = "Options";
            btn_Options.Name = "btn_Options";
            btn_Options.ScreenTip = "Options";
            btn_Options.ShowImage = true;
            btn_Options.Click += new RibbonControlEventHandler(btn_Options_Click);

            btn_Setup.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_Setup.Label = "Setup Wizard";
            btn_Setup.Name = "btn_Setup";
            btn_Setup.ScreenTip = "Setup";
            btn_Setup.ShowImage = true;
            btn_Setup.Click += new RibbonControlEventHandler(btn_Setup_Click);

            btn_ShowhidePane.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_ShowhidePane.Enabled = false;
            btn_ShowhidePane.Label = "Show/Hide Pane";
            btn_ShowhidePane.Name = "btn_ShowhidePane";
            btn_ShowhidePane.ShowImage = true;
            btn_ShowhidePane.Visible = false;
            btn_ShowhidePane.Click += new RibbonControlEventHandler(btn_ShowhidePane_Click_1);

            btn_Opportunity.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            btn_Opportunity.Label = "Opportunity";
            btn_Opportunity.Name = "btn_Opportunity";
            btn_Opportunity.ShowImage = true;
            btn_Opportunity.Click += new RibbonControlEventHandler(btn_Opportunity_Click);

            Name = "Ribbon_SmartOffice";
            RibbonType = "Microsoft.Outlook.Appointment, Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Compose, Microsoft.Outlook.Task";
            Tabs.Add(tab1);
            Tabs.Add(tab_SmartOffice);
            Load += new RibbonUIEventHandler(Ribbon1_Load);
            tab1.ResumeLayout(false);
            tab1.PerformLayout();
            tab_SmartOffice.ResumeLayout(false);
            tab_SmartOffice.PerformLayout();
            group1.ResumeLayout(false);
            group1.PerformLayout();
            group_Options.ResumeLayout(false);
            group_Options.PerformLayout();
        }

        #endregion

    }
}
