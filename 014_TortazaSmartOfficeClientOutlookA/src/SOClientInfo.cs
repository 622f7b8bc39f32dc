/*
 * Shows, in an adjoining Outlook form region, one tab per kind of record the server holds for the
 * contact of the open item. When the region shows, it checks the session and reads the contact:
 * the Outlook contact, or a mail's sender in SOClientInfo_Email. A DataHelper then resolves the
 * contact's server ID, and each of its loaders is called, with the table it fills bound to a
 * read-only grid on a new tab. Some tabs get a tool strip whose buttons open dialogs and, on OK,
 * run the loader again and rebind the grid. Two factories sharing ClientInfoFactory create the
 * region for contact and note items and decide from the user's role and the preview options
 * whether it appears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The contact form region: one tab a DataHelper loader (SmartPads, pending cases, group
    /// policies, documents, benefits, accounts, opportunity, activity log, agent hierarchy,
    /// licence, contract, production, letter log, positions, presale, relations) for the contact
    /// of the open item.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    internal partial class SOClientInfo : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        /// <summary>
        /// The tab control fills the region. The heading above it shows either a message or the
        /// contact's name, and dataHelper is set up anew each time the region shows.
        /// </summary>
        protected readonly TabControl tabs = new TabControl() { Dock = DockStyle.Fill };
        protected readonly Label heading = new Label() { Dock = DockStyle.Top, Height = 20 };
        protected DataHelper dataHelper;

        public SOClientInfo(Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            // The filled control is added before the top-docked heading; WinForms docks from the
            // end of the collection, so the heading takes the top strip first and the tabs fill
            // the rest.
            Controls.Add(tabs);
            Controls.Add(heading);
            // Tabs are built when the region is shown, not in the constructor.
            FormRegionShowing += new EventHandler(SOClientInfo_FormRegionShowing);
        }

        /// <summary>The tabs shown (their text and grid), for the host and the tests.</summary>
        internal IEnumerable<TabPage> Tabs { get { foreach (TabPage page in tabs.TabPages) yield return page; } }

        /// <summary>The contact of the open item: the Outlook contact itself.</summary>
        protected virtual ContactInfo ReadContact()
        {
            // An item that isn't a contact gives an empty ContactInfo; otherwise
            // Util.ReadContactInfo fills it from the contact item.
            ContactInfo contact = new ContactInfo();
            Outlook.ContactItem item = OutlookItem as Outlook.ContactItem;
            if (item != null) Util.ReadContactInfo(item, contact, null);
            return contact;
        }

        private void SOClientInfo_FormRegionShowing(object sender, EventArgs e)
        {
            try
            {
                // Without a session only the heading message appears, and no tabs are built.
                if (!SIManager.Instance.CheckSession)
                {
                    heading.Text = ResourceHelper.MSG_SESSION_UNAVAILABLE;
                    return;
                }
                ContactInfo contact = ReadContact();
                dataHelper = new DataHelper();
                // The mail subclass sets IsMailView, so the helper knows the contact came from a
                // sender.
                dataHelper.IsMailView = this is SOClientInfo_Email;
                dataHelper.GetContactDetails(contact);
                // An empty ContactID after GetContactDetails means no server contact matched; the
                // heading says so and no tabs are built.
                if (string.IsNullOrEmpty(dataHelper.ContactID))
                {
                    heading.Text = ResourceHelper.MSG_CONTACT_UNAVAILABLE;
                    return;
                }
                heading.Text = contact.FullName;
                // One captured today anchors every date window. Example: SmartPadPrevDays 30 on
                // the 31st loads SmartPads from the 1st up to the 31st.
                DateTime today = DateTime.Today;
                string pageSize = Constants.PageSize;
                SIManager si = SIManager.Instance;

                // Each loader runs before its AddTab, because AddTab binds whatever the property
                // holds at that moment.
                dataHelper.GetSmartPadDetails(contact, today.AddDays(-si.SmartPadPrevDays), string.Empty, today, pageSize);
                AddTab(ResourceHelper.TXT_TAB_SPNOTES, dataHelper.GetSmartPadDatatable);
                dataHelper.GetPendingcaselist(string.Empty);
                // Grids that get tools or handlers are given names such as grv_PendingCases.
                DataGridView cases = AddTab(ResourceHelper.TXT_LINK_PENDINGCASE, dataHelper.GetPendingCaseDatatable, "grv_PendingCases");
                // The button opens the policy of the selected pending-case row.
                AddTools(cases, Tool("btn_PolicyDetails", ResourceHelper.TXT_POLICYDETAILS, () => ShowPolicyDetails(cases)));
                dataHelper.GetGroupPolicieslist(string.Empty);
                AddTab(ResourceHelper.TXT_GROUPREQ, dataHelper.GetGrpPolicyDatatable);
                dataHelper.GetDocumentList(today.AddDays(-si.DocumentsnLetterPrevDays), today, pageSize);
                DataGridView documents = AddTab(ResourceHelper.TXT_LINK_POSTEDDOCUMENT, dataHelper.DocumentsDataTable);
                // A double-click on a data row opens its document by the row's "id" cell; header
                // rows have index -1 and are ignored.
                documents.CellDoubleClick += (s, a) => { if (a.RowIndex >= 0) dataHelper.OpenDocuments(documents.Rows[a.RowIndex], "id"); };
                dataHelper.GetContactBenefits();
                AddTab("Benefits", dataHelper.GetContactbenefitTable);
                dataHelper.GetAccntDetails(string.Empty);
                AddTab(ResourceHelper.TXT_LINK_INVACCNT, dataHelper.AccntDatatable);
                dataHelper.GetOpportunity();
                AddTab(ResourceHelper.TXT_OPPORTUNITY, dataHelper.GetOpportunityDatatable);
                // The activity log covers ActivityPreviousDays before today to ActivityNextDays
                // after it.
                dataHelper.GetActivityLog(string.Empty, today.AddDays(-si.ActivityPreviousDays), today.AddDays(si.ActivityNextDays));
                DataGridView activities = AddTab(ResourceHelper.TXT_ACTIVITYNOTES, dataHelper.GetActLogDatatable, "grv_ActivityLog");
                // The reload reuses the same captured today and the same window, then rebinds the
                // grid to the refreshed table.
                Action reloadActivities = () =>
                {
                    dataHelper.GetActivityLog(string.Empty, today.AddDays(-si.ActivityPreviousDays), today.AddDays(si.ActivityNextDays));
                    activities.DataSource = dataHelper.GetActLogDatatable;
                };
                // Add passes no row and opens a new appointment; edit acts only when a row is
                // current.
                AddTools(activities,
                    Tool("btn_AddActivity", ResourceHelper.TXT_NEWAPPOINTMENT, () => ShowActivity(contact, null, reloadActivities)),
                    Tool("btn_EditActivity", "Edit", () => { if (activities.CurrentRow != null) ShowActivity(contact, activities.CurrentRow, reloadActivities); }));
                XDocument hierarchy;
                // The hierarchy comes back as XML and is shown as raw text in a read-only box; no
                // tab is added when it is null.
                dataHelper.GetAgentHirarchy(out hierarchy);
                if (hierarchy != null)
                {
                    TabPage page = new TabPage("Hierarchy");
                    page.Controls.Add(new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = hierarchy.ToString() });
                    tabs.TabPages.Add(page);
                }
                dataHelper.GetAgentLicense();
                AddTab("License", dataHelper.GetAgentLicenseDatatable);
                dataHelper.GetAgentContract();
                AddTab("Contract", dataHelper.GetAgentContractDatatable);
                dataHelper.GetProduction();
                AddTab("Production", dataHelper.GetAdvProdTable);
                // Letters use the same look-back as documents, DocumentsnLetterPrevDays.
                dataHelper.GetLetterLog(today.AddDays(-si.DocumentsnLetterPrevDays), today, pageSize);
                // The correspondence dialog is modal and is disposed when it closes.
                AddTools(AddTab("Letters", dataHelper.GetLetterLogTable), Tool("btn_Correspondence", ResourceHelper.TITLE_FORM_CORRESPONDENCE, () => { using (Form_Correspondence form = new Form_Correspondence()) form.ShowDialog(); }));
                dataHelper.GetPosition(string.Empty);
                AddTab("Positions", dataHelper.GetPositionTable);
                dataHelper.GetPresaleActivities();
                AddTab("Presale", dataHelper.GetPresaleActivitiesTable);
                dataHelper.GetRelations();
                // Key and business relations come from one GetRelations call, so reloadRelations
                // rebinds both grids after either kind is added.
                DataGridView relations = AddTab(ResourceHelper.TXT_ADDRELATION, dataHelper.RelationList, "grv_Relations");
                DataGridView business = AddTab(ResourceHelper.TXT_ADDBUSINESSRELATION, dataHelper.BusinessRelationList, "grv_BusinessRelations");
                Action reloadRelations = () =>
                {
                    dataHelper.GetRelations();
                    relations.DataSource = dataHelper.RelationList;
                    business.DataSource = dataHelper.BusinessRelationList;
                };
                AddTools(relations, Tool("btn_AddKeyRelation", ResourceHelper.TXT_ADDRELATION, () => AddKeyRelation(contact, reloadRelations)));
                AddTools(business, Tool("btn_AddBusinessRelation", ResourceHelper.TXT_ADDBUSINESSRELATION, () => AddBusinessRelation(contact, reloadRelations)));
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the tabs added up to that point stay in place.
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>A tab with a read-only grid of the loader's records (none: an empty grid).</summary>
        private DataGridView AddTab(string text, object records, string name = "")
        {
            // A null tab text becomes an empty string.
            TabPage page = new TabPage(text ?? string.Empty);
            // AllowUserToAddRows is off, so the read-only grid has no blank new-row line at its
            // end.
            DataGridView grid = new DataGridView() { Name = name, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            page.Controls.Add(grid);
            tabs.TabPages.Add(page);
            // Bound once in the region, so that its rows are there before the tab is first shown.
            grid.DataSource = records;
            return grid;
        }

        private static ToolStripButton Tool(string name, string text, Action click)
        {
            ToolStripButton button = new ToolStripButton(text) { Name = name };
            // The click is wrapped, so an exception from a dialog is logged instead of leaving the
            // event handler.
            button.Click += (s, e) => { try { click(); } catch (Exception ex) { SIManager.Instance.LogException(ex); } };
            return button;
        }

        /// <summary>The tab's tool strip (above its grid) with the dialogs that work on its records.</summary>
        private static void AddTools(DataGridView grid, params ToolStripItem[] tools)
        {
            ToolStrip strip = new ToolStrip() { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            strip.Items.AddRange(tools);
            // The strip is added to the grid's parent tab page, so AddTab must already have placed
            // the grid; added after the grid, it docks first and sits above it.
            grid.Parent.Controls.Add(strip);
        }

        /// <summary>Adds an appointment for the contact (no row), or edits the activity of the row; on OK the log is read again.</summary>
        private void ShowActivity(ContactInfo contact, DataGridViewRow row, Action reload)
        {
            // A new activity is an appointment; an edit takes the to-do code from the row's
            // COL_ACTLOG_TODO cell.
            int toDo = row == null ? (int)Constants.OutToDoFields.AppointmentItem : Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(row.Cells[ResourceHelper.COL_ACTLOG_TODO].Value);
            using (FormAddActivity form = new FormAddActivity(toDo, contact.FullName, dataHelper.ContactID))
            {
                if (row == null)
                {
                    // The start is rounded up to the next half hour. Example: at 10:07, 607 / 30 =
                    // 20.23 rounds to 21, which gives 10:30 with an end of 11:00; at exactly 10:00
                    // the start stays 10:00.
                    DateTime start = DateTime.Today.AddMinutes(Math.Ceiling(DateTime.Now.TimeOfDay.TotalMinutes / 30) * 30);
                    form.StartDate = start;
                    form.EndDate = start.AddMinutes(30);
                }
                else
                {
                    // An edit copies the ID, dates, subject, type, subtype, reason and all-day
                    // flag from the row's cells by column name; all-day is true only when the cell
                    // reads "1".
                    form.IsNewActivity = false;
                    form.ActivityID = Convert.ToString(row.Cells["id"].Value);
                    form.StartDate = Convert.ToDateTime(row.Cells[ResourceHelper.COL_ACTLOG_STARTDATE].Value);
                    form.EndDate = Convert.ToDateTime(row.Cells["EndDate"].Value);
                    form.Subject = Convert.ToString(row.Cells[ResourceHelper.COL_ACTLOG_SUBJECT].Value);
                    form.ActivityType = Convert.ToString(row.Cells[ResourceHelper.COL_CALENDAR_TYPE].Value);
                    form.ActivitySubType = Convert.ToString(row.Cells["ActivitySubType"].Value);
                    form.Reason = Convert.ToString(row.Cells["Reason"].Value);
                    form.AllDayEvent = Convert.ToString(row.Cells[ResourceHelper.COL_ACTLOG_ALLDAYEVENT].Value) == "1";
                }
                // The log is reloaded only when the dialog returns OK.
                if (form.ShowDialog() == DialogResult.OK) reload();
            }
        }

        /// <summary>The policy of the row (PolicyDetails) with its underwriting requirements (PolicyRequirement).</summary>
        private void ShowPolicyDetails(DataGridView grid)
        {
            // Nothing opens without a selected row.
            if (grid.CurrentRow == null) return;
            using (Form form = new Form() { Text = ResourceHelper.TXT_POLICYDETAILS, Size = new System.Drawing.Size(680, 480), StartPosition = FormStartPosition.CenterScreen })
            {
                SmartClientOLPlugin.Controls.PolicyRequirement requirements = new SmartClientOLPlugin.Controls.PolicyRequirement() { Dock = DockStyle.Fill };
                requirements.PolicyID = Convert.ToString(grid.CurrentRow.Cells["id"].Value);
                requirements.RequirementType = Constants.RequirementType.UnderWritingRequirement;
                // The row's Stage cell is converted to an int and cast to PolicyStage.
                requirements.PolicyStage = (Constants.PolicyStage)Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(grid.CurrentRow.Cells["Stage"].Value);
                form.Controls.Add(requirements);
                // The details panel is added after the filled requirements control, so it docks
                // first as a 215-pixel top strip, and it reads the selected row with the grid's
                // columns.
                form.Controls.Add(new PolicyDetails() { Dock = DockStyle.Top, Height = 215, AvailableColumns = grid.Columns, CurrentRow = grid.CurrentRow });
                // The requirements load when the form is first shown, after both controls are in
                // place.
                form.Shown += (s, e) => requirements.Initialize();
                form.ShowDialog();
            }
        }

        /// <summary>The key relation types and the relations of each type (GetValidRelations), both by type id.</summary>
        private static Dictionary<string, IEnumerable<XElement>> GetValidRelations(out Dictionary<string, string> types)
        {
            types = new Dictionary<string, string>();
            Dictionary<string, IEnumerable<XElement>> relations = new Dictionary<string, IEnumerable<XElement>>();
            // The request template is sent as it is, with no placeholders; a non-OK status returns
            // both maps empty.
            string response = SIManager.Instance.SendFile(SIManager.Instance.GetRequestxml(Constants.GetValidRelations).InnerXml);
            if (!SIManager.Instance.IsResponseStatusOK) return relations;
            foreach (XElement type in XDocument.Parse(response).Descendants("RelationType"))
            {
                // Type IDs pass through Util.GetId; a repeated type ID overwrites its earlier name
                // and relations.
                string id = Util.GetId((string)type.Attribute("id"));
                types[id] = (string)type.Element("Name");
                // ToList reads the type's Relation elements into a list at this point.
                relations[id] = type.Elements("Relation").ToList();
            }
            return relations;
        }

        /// <summary>Relates a contact picked in the contact search to this contact (Form_AddKeyRelation).</summary>
        private void AddKeyRelation(ContactInfo contact, Action reload)
        {
            string name = string.Empty, id = string.Empty;
            // The search returns the picked name and ID by ref; an empty ID, as after cancelling,
            // stops here.
            Util.SearchContact(ref name, ref id, eContactSearchType.CONTACT);
            if (string.IsNullOrEmpty(id)) return;
            Dictionary<string, string> types;
            Dictionary<string, IEnumerable<XElement>> relations = GetValidRelations(out types);
            // The current contact and the picked contact, with the relation types and relations,
            // are passed to the dialog.
            using (Form_AddKeyRelation form = new Form_AddKeyRelation(types, relations) { Contactid = dataHelper.ContactID, ContactName = contact.FullName, RelatedtoContactid = id, RelatedtoContactName = name })
            {
                if (form.ShowDialog() == DialogResult.OK) reload();
            }
        }

        /// <summary>Relates this person to a business picked in the contact search, or this business to a person (Form_AddBusinessRelation).</summary>
        private void AddBusinessRelation(ContactInfo contact, Action reload)
        {
            string name = string.Empty, id = string.Empty;
            // A contact type of "2" is treated as a business: a business searches for people, and
            // anything else searches for businesses.
            bool isBusiness = string.Equals(contact.ContactType, "2");
            Util.SearchContact(ref name, ref id, isBusiness ? eContactSearchType.CONTACT : eContactSearchType.BUSINESS);
            if (string.IsNullOrEmpty(id)) return;
            using (Form_AddBusinessRelation form = new Form_AddBusinessRelation())
            {
                // The business always fills the business side. Example: person X picks business B,
                // giving BusinessName B and Contactid B's ID, with RelatedName X and
                // RelatedtoContactid X's ID.
                form.BusinessName = isBusiness ? contact.FullName : name;
                form.Contactid = isBusiness ? dataHelper.ContactID : id;
                form.RelatedName = isBusiness ? name : contact.FullName;
                form.RelatedtoContactid = isBusiness ? id : dataHelper.ContactID;
                if (form.ShowDialog() == DialogResult.OK) reload();
            }
        }

        /// <summary>What both contact region factories share: the manifest and the role check.</summary>
        public abstract class ClientInfoFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            private readonly Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;

            protected ClientInfoFactory()
            {
                // Each factory builds one manifest in its constructor, with the region heading as
                // name and the adjoining type.
                _Manifest = Globals.Factory.CreateFormRegionManifest();
                _Manifest.FormRegionName = ResourceHelper.TXT_FORMREGION_HEADING;
                _Manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Adjoining;
            }

            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest { get { return _Manifest; } }

            public abstract Microsoft.Office.Tools.Outlook.IFormRegion CreateFormRegion(Outlook.FormRegion formRegion);

            /// <summary>Users without the add-in role never see it; in the reading pane only when the option is on.</summary>
            public virtual bool IsDisplayedForItem(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                // Users without ROLE_OLPLUGIN never see the region.
                if (!SIManager.Instance.HasUserRole(UserRoles.ROLE_OLPLUGIN)) return false;
                // Outside the reading pane the region always shows; in preview it shows only when
                // ShowRegioninContactPreview is on.
                return formRegionMode != Outlook.OlFormRegionMode.olFormRegionPreview || SIManager.Instance.ShowRegioninContactPreview;
            }
        }

        /// <summary>
        /// This factory serves contact items.
        /// </summary>
        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass(Microsoft.Office.Tools.Outlook.FormRegionMessageClassAttribute.Contact)]
        [Microsoft.Office.Tools.Outlook.FormRegionName("SOClientInfo")]
        public class SOClientInfoFactory : ClientInfoFactory
        {
            public override Microsoft.Office.Tools.Outlook.IFormRegion CreateFormRegion(Outlook.FormRegion formRegion)
            {
                return new SOClientInfo(formRegion);
            }
        }
    }

    /// <summary>
    /// The contact form region shown with a mail: the same tabs for the mail's sender.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    internal partial class SOClientInfo_Email : SOClientInfo
    {
        public SOClientInfo_Email(Outlook.FormRegion formRegion)
            : base(formRegion)
        {
        }

        /// <summary>
        /// The sender's SMTP address is resolved through OutlookHelper, and the sender's name
        /// becomes the full name; an item that isn't a mail gives an empty contact.
        /// </summary>
        protected override ContactInfo ReadContact()
        {
            ContactInfo contact = new ContactInfo();
            Outlook.MailItem mail = OutlookItem as Outlook.MailItem;
            if (mail != null)
            {
                contact.EmailAddress = new Tortaza.SmartOffice.Client.SmartMailOLPlugin.OutlookHelper(Globals.ThisAddIn.Application).GetSMTPAddress(mail.SenderEmailAddress);
                contact.FullName = mail.SenderName;
            }
            return contact;
        }

        /// <summary>
        /// The mail region is registered for the Note message class.
        /// </summary>
        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass(Microsoft.Office.Tools.Outlook.FormRegionMessageClassAttribute.Note)]
        [Microsoft.Office.Tools.Outlook.FormRegionName("SOClientInfo_Email")]
        public class SOClientInfo_EmailFactory : ClientInfoFactory
        {
            public override Microsoft.Office.Tools.Outlook.IFormRegion CreateFormRegion(Outlook.FormRegion formRegion)
            {
                return new SOClientInfo_Email(formRegion);
            }

            public override bool IsDisplayedForItem(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                if (!SIManager.Instance.HasUserRole(UserRoles.ROLE_OLPLUGIN)) return false;
                // In the reading pane ShowEmailRegioninPreview decides; in every other mode
                // ShowRegioninEmailDetailView does.
                return formRegionMode == Outlook.OlFormRegionMode.olFormRegionPreview ? SIManager.Instance.ShowEmailRegioninPreview : SIManager.Instance.ShowRegioninEmailDetailView;
            }
        }
    }
}
