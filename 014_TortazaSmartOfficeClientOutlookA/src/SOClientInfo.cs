using System;
using System.Collections.Generic;
using System.Data;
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
        protected readonly TabControl tabs = new TabControl() { Dock = DockStyle.Fill };
        protected readonly Label heading = new Label() { Dock = DockStyle.Top, Height = 20 };
        protected DataHelper dataHelper;

        public SOClientInfo(Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            Controls.Add(tabs);
            Controls.Add(heading);
            FormRegionShowing += new EventHandler(SOClientInfo_FormRegionShowing);
        }

        /// <summary>The tabs shown (their text and grid), for the host and the tests.</summary>
        internal IEnumerable<TabPage> Tabs { get { foreach (TabPage page in tabs.TabPages) yield return page; } }

        /// <summary>The contact of the open item: the Outlook contact itself.</summary>
        protected virtual ContactInfo ReadContact()
        {
            ContactInfo contact = new ContactInfo();
            Outlook.ContactItem item = OutlookItem as Outlook.ContactItem;
            if (item != null) Util.ReadContactInfo(item, contact, null);
            return contact;
        }

        private void SOClientInfo_FormRegionShowing(object sender, EventArgs e)
        {
            try
            {
                if (!SIManager.Instance.CheckSession)
                {
                    heading.Text = ResourceHelper.MSG_SESSION_UNAVAILABLE;
                    return;
                }
                ContactInfo contact = ReadContact();
                dataHelper = new DataHelper();
                dataHelper.IsMailView = this is SOClientInfo_Email;
                dataHelper.GetContactDetails(contact);
                if (string.IsNullOrEmpty(dataHelper.ContactID))
                {
                    heading.Text = ResourceHelper.MSG_CONTACT_UNAVAILABLE;
                    return;
                }
                heading.Text = contact.FullName;
                DateTime today = DateTime.Today;
                string pageSize = Constants.PageSize;
                SIManager si = SIManager.Instance;

                dataHelper.GetSmartPadDetails(contact, today.AddDays(-si.SmartPadPrevDays), string.Empty, today, pageSize);
                AddTab(ResourceHelper.TXT_TAB_SPNOTES, dataHelper.GetSmartPadDatatable);
                dataHelper.GetPendingcaselist(string.Empty);
                AddTab(ResourceHelper.TXT_LINK_PENDINGCASE, dataHelper.GetPendingCaseDatatable);
                dataHelper.GetGroupPolicieslist(string.Empty);
                AddTab(ResourceHelper.TXT_GROUPREQ, dataHelper.GetGrpPolicyDatatable);
                dataHelper.GetDocumentList(today.AddDays(-si.DocumentsnLetterPrevDays), today, pageSize);
                DataGridView documents = AddTab(ResourceHelper.TXT_LINK_POSTEDDOCUMENT, dataHelper.DocumentsDataTable);
                documents.CellDoubleClick += (s, a) => { if (a.RowIndex >= 0) dataHelper.OpenDocuments(documents.Rows[a.RowIndex], "id"); };
                dataHelper.GetContactBenefits();
                AddTab("Benefits", dataHelper.GetContactbenefitTable);
                dataHelper.GetAccntDetails(string.Empty);
                AddTab(ResourceHelper.TXT_LINK_INVACCNT, dataHelper.AccntDatatable);
                dataHelper.GetOpportunity();
                AddTab(ResourceHelper.TXT_OPPORTUNITY, dataHelper.GetOpportunityDatatable);
                dataHelper.GetActivityLog(string.Empty, today.AddDays(-si.ActivityPreviousDays), today.AddDays(si.ActivityNextDays));
                AddTab(ResourceHelper.TXT_ACTIVITYNOTES, dataHelper.GetActLogDatatable);
                XDocument hierarchy;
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
                dataHelper.GetLetterLog(today.AddDays(-si.DocumentsnLetterPrevDays), today, pageSize);
                AddTab("Letters", dataHelper.GetLetterLogTable);
                dataHelper.GetPosition(string.Empty);
                AddTab("Positions", dataHelper.GetPositionTable);
                dataHelper.GetPresaleActivities();
                AddTab("Presale", dataHelper.GetPresaleActivitiesTable);
                dataHelper.GetRelations();
                AddTab(ResourceHelper.TXT_ADDRELATION, dataHelper.RelationList);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>A tab with a read-only grid of the loader's records (none: an empty grid).</summary>
        private DataGridView AddTab(string text, object records)
        {
            TabPage page = new TabPage(text ?? string.Empty);
            DataGridView grid = new DataGridView() { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = records };
            page.Controls.Add(grid);
            tabs.TabPages.Add(page);
            return grid;
        }

        /// <summary>What both contact region factories share: the manifest and the role check.</summary>
        public abstract class ClientInfoFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            private readonly Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;

            protected ClientInfoFactory()
            {
                _Manifest = Globals.Factory.CreateFormRegionManifest();
                _Manifest.FormRegionName = ResourceHelper.TXT_FORMREGION_HEADING;
                _Manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Adjoining;
            }

            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest { get { return _Manifest; } }

            public abstract Microsoft.Office.Tools.Outlook.IFormRegion CreateFormRegion(Outlook.FormRegion formRegion);

            /// <summary>Users without the add-in role never see it; in the reading pane only when the option is on.</summary>
            public virtual bool IsDisplayedForItem(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                if (!SIManager.Instance.HasUserRole(UserRoles.ROLE_OLPLUGIN)) return false;
                return formRegionMode != Outlook.OlFormRegionMode.olFormRegionPreview || SIManager.Instance.ShowRegioninContactPreview;
            }
        }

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
                return formRegionMode == Outlook.OlFormRegionMode.olFormRegionPreview ? SIManager.Instance.ShowEmailRegioninPreview : SIManager.Instance.ShowRegioninEmailDetailView;
            }
        }
    }
}
