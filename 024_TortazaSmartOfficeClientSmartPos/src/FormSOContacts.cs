/*
 * Shows a modal dialog that lists SmartObject records in a checkbox ListView, lets the user tick
 * some of them, and on OK hands back the checked and unchecked records. The caller passes the
 * records and an SSInfo to the constructor, can set ShowGroups and SingleSelect before showing the
 * form, and reads SelectedContacts and UnSelectedContacts after a DialogResult of OK. On load the
 * form shrinks itself to fit the SSInfo width and decides whether the list counts as a contact
 * list, which controls the toolbar and the total label. It then fills the view either flat or
 * grouped, and only after that attaches the ItemChecked handler. Each item's Tag holds its
 * SmartObject, and the handler copies the check state into that object and, in single-check mode,
 * unchecks the previously checked item.
 */
namespace Tortaza.SmartOffice.Client.SmartPost
{
    #region Namespace

    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Tortaza.SmartOffice.Client;

    #endregion

    internal class FormSOContacts : Form
    {
        #region Private members
        /// <summary>
        /// Source records supplied by the caller; in grouped mode only the first object is read,
        /// and its named child arrays supply each group's items.
        /// </summary>
        private SmartObjectArray m_InSmartObject;
        /// <summary>
        /// Stays null until OK succeeds with at least one checked item, so after Cancel both result
        /// properties return null.
        /// </summary>
        private SmartObjectArray m_OutSmartObject;
        private SmartObjectArray m_UnSelectedRecords;

        private SSInfo m_SSInfo;

        /// <summary>
        /// In single-check mode, the item that was checked last, which gets unchecked when a
        /// different record is checked.
        /// </summary>
        private ListViewItem lvPrevCheckedItem;

        /// <summary>
        /// False for the SSInfo ids listed in the Load handler or when single selection is on; it
        /// hides the toolbar and picks the text of the total label.
        /// </summary>
        private bool m_bContactList;
        private bool m_ShowGroups;
        private bool m_bSingleSelect;
        #endregion

        private readonly int MARGIN_OFFSET = 3;
        private Button btnOK;
        private Button btnCancel;
        private Label lblTotalContacts;
        private Panel panel1;
        private ListView listView_SOContacts;
        private Label lbl_ContactName;
        private ToolStrip toolStrip_main;
        private ToolStripButton BtnCustomize;
        private ToolStripButton BtnCheckAll;
        private System.ComponentModel.IContainer components = null;

        public bool IsReturnAllItems
        {
            get { return m_IsReturnAllItems; }
            set { m_IsReturnAllItems = value; }
        }
        #region Public methods
        public SmartObjectArray SelectedContacts
        {
            get
            {
                return m_OutSmartObject;
            }
        }
        public SmartObjectArray UnSelectedContacts
        {
            get
            {
                return m_UnSelectedRecords;
            }
        }
        /// <summary>
        /// Write-only; it must be set before the form loads, because the Load handler and the
        /// column-click handler read it.
        /// </summary>
        public bool ShowGroups
        {
            set
            {
                m_ShowGroups = value;
            }
        }
        public bool SingleSelect
        {
            set
            {
                m_bSingleSelect = value;
            }
        }
        #endregion
        private bool m_IsReturnAllItems = false;
        public FormSOContacts(SmartObjectArray oContactArray, SSInfo oSSInfo)
        {
            InitializeComponent();

            m_InSmartObject = oContactArray;
            m_OutSmartObject = null;
            m_UnSelectedRecords = null;
            m_SSInfo = oSSInfo;

            m_ShowGroups = false;
            m_bSingleSelect = false;
        }
        /// <summary>
        /// Rebuilds the columns and items and refreshes the count label, for example "label + 12".
        /// It runs on load and again after a column customization is accepted, and it relies on
        /// m_bContactList having been set by the Load handler first.
        /// </summary>
        private void InitListView()
        {
            try
            {
                // initializes column headers and the columns customization will be done by calling GetUserCustomData
                UIManager.InitListView(listView_SOContacts, ref m_SSInfo);
                if (m_ShowGroups)
                    InitGroupContacts(listView_SOContacts, m_SSInfo);
                else
                    InitContacts(listView_SOContacts, m_SSInfo);
                string strDetailsText = (m_bContactList) ? ResourceHelper.LBL_SEARCHEDCONTACTS_TOTAL : ResourceHelper.LBL_SEARCHEDRECORDS_TOTAL;
                lblTotalContacts.Text = strDetailsText + listView_SOContacts.Items.Count;
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        #region Event handlers
        private void SOContacts_Load(object sender, EventArgs e)
        {
            try
            {
                // Without records or SSInfo the form opens empty, but the finally block still ends
                // the progress bar.
                if ((m_SSInfo == null) || m_InSmartObject == null)
                    return;

                Icon = SmartPostResource.ezlogo;
                Text = UIManager.GetFormCaption(m_SSInfo.Desc);
                
                BtnCustomize.Text = ResourceHelper.BtnCustomize_TEXT;
                btnOK.Text = ResourceHelper.BTN_OK_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;

                // Example: form width 600 and list width 560 give an offset of 40 + 21 = 61. An
                // SSInfo width of 400 then gives 461, which is within 600 - 6 = 594, so the form
                // shrinks to 461 and that width also becomes the minimum. A wider result keeps the
                // designer size.
                int nWidthOffset = Bounds.Width - listView_SOContacts.Bounds.Width + (MARGIN_OFFSET * 7);
                int nContactsWidth = m_SSInfo.GetSSWidth() + nWidthOffset;
                if (nContactsWidth <= (Width - (MARGIN_OFFSET * 2)))
                {
                    Size m_SmallFormSize = new Size(nContactsWidth, Height);
                    MinimumSize = m_SmallFormSize;
                    Size = m_SmallFormSize;
                    Util.SmartUtil.CenterParent(this);
                }

                string strssInfoId = m_SSInfo.Id;
				
                m_bContactList = !(strssInfoId == Constants.SSInfoIds.PendingCases
					|| strssInfoId == Constants.SSInfoIds.Policy
					|| strssInfoId == Constants.SSInfoIds.AcctMaster
					|| strssInfoId == Constants.SSInfoIds.Investment
					|| strssInfoId == Constants.SSInfoIds.Opportunity
					|| strssInfoId == Constants.SSInfoIds.Activity
					|| strssInfoId == Constants.SSInfoIds.ChangeMgmt
					|| strssInfoId == Constants.SSInfoIds.ServiceRequest
					|| m_bSingleSelect);

                toolStrip_main.Visible = (m_bContactList);

                // For opportunities with mail posting on, the label names the first record's
                // CONTACTNAME value; it is empty if there is no first record.
                if (strssInfoId == Constants.SSInfoIds.Opportunity && ConfigManager.Instance.MailPosting)
                {
                    string strFirstName = string.Empty;

                    SmartObject obj = m_InSmartObject.GetAt(0);

                    if (obj != null)
                        strFirstName = obj.GetAttrValue(Constants.Attributes.CONTACTNAME);

                    lbl_ContactName.Visible = true;

                    lbl_ContactName.Text = ResourceHelper.MSG_OPPORTUNITY_FOR + " " + strFirstName;
                }

                    // Filling happens before the ItemChecked handler is attached, so the automatic
                    // check of a single item does not run the handler.
                    InitListView();
                    UpdateCheckAllBtn();

                // Only the two contact ids take SingleCheck from SingleSelect; other ids keep
                // whatever value the SSInfo already holds.
                if (m_SSInfo.Id == Constants.SSInfoIds.Contacts ||
                    m_SSInfo.Id == Constants.SSInfoIds.SOContacts)
                    m_SSInfo.SingleCheck = m_bSingleSelect;

                // If filling left an item checked, that item is remembered for single-check mode
                // and the first row is selected.
                if (listView_SOContacts.CheckedItems.Count > 0)
                {
                    if (m_SSInfo.SingleCheck)
                        lvPrevCheckedItem = listView_SOContacts.CheckedItems[0];
                    
                    listView_SOContacts.Items[0].Selected = true;
                }

                // Set as last after initializing the list to avoid unnecessary firing of events
                listView_SOContacts.ItemChecked += new ItemCheckedEventHandler(lvSOContacts_ItemChecked);
                listView_SOContacts.Select();
            }
            catch (Exception objExcep)
            {
                Util.SmartUtil.LogException(objExcep);
            }
            finally
            {
                Util.ProgressBar.End();
            }
        }
        /// <summary>
        /// Fires for every check change, including changes this handler makes itself. Example in
        /// single-check mode: A is checked and the user checks B. Unchecking A re-enters the
        /// handler, which sets A's IsSelected to false and leaves the remembered item alone. Back
        /// in the outer call, B becomes the remembered item and its IsSelected is set to true.
        /// </summary>
        void lvSOContacts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                ListViewItem oItem = listView_SOContacts.Items[e.Item.Index];
                bool bChecked = oItem.Checked;

                if (m_SSInfo.SingleCheck)
                {
                    if (lvPrevCheckedItem == null)
                    {
                        if (bChecked)
                            lvPrevCheckedItem = oItem;
                    }
                    else 
                    {
                        // Comparing Tags means that checking the remembered record again does not
                        // uncheck it.
                        if (bChecked && !(lvPrevCheckedItem.Tag.Equals(oItem.Tag)))
                        {
                            listView_SOContacts.Items[lvPrevCheckedItem.Index].Checked = false;
                            lvPrevCheckedItem = oItem;
                        }
                    }
                }

                SmartObject so = (SmartObject)listView_SOContacts.Items[e.Item.Index].Tag;
                if (so == null)
                    return;

                // A record with an empty Id cannot stay checked; its box is cleared and its
                // IsSelected flag is left unchanged.
                if (so.Id.Length == 0)
                {
                    listView_SOContacts.Items[e.Item.Index].Checked = false;
                    return;
                }

                so.IsSelected = e.Item.Checked;
                
                UpdateCheckAllBtn();
            }
            catch (Exception objExcep)
            {
                Util.SmartUtil.LogException(objExcep);
            }
        }
        /// <summary>
        /// Switches the toolbar button between tag-all and untag-all. Example: with 5 of 5 items
        /// checked it offers untag-all, and with 4 of 5 it offers tag-all. With no items the button
        /// is disabled and shows tag-all.
        /// </summary>
        private void UpdateCheckAllBtn()
        {
            try
            {
                if (!toolStrip_main.Visible) return;

                bool IsAllChecked = false;

                int nTotal = listView_SOContacts.Items.Count;
                if (nTotal > 0 && nTotal == listView_SOContacts.CheckedItems.Count)
                    IsAllChecked = true;

                BtnCheckAll.Enabled = nTotal > 0;
                BtnCheckAll.Text = IsAllChecked ? ResourceHelper.BTN_TEXT_UNTAGALL : ResourceHelper.BTN_TEXT_TAGALL;
                BtnCheckAll.ToolTipText = IsAllChecked ? ResourceHelper.BTN_TOOLTIP_UNTAGALL : ResourceHelper.BTN_TOOLTIP_TAGALL;

                // GetHbitmap makes a new GDI bitmap on every call; its handle is released once it
                // has been copied into an Image.
                IntPtr hBitmap = IsAllChecked ? SmartPostResource.untagall.GetHbitmap() : SmartPostResource.tagall.GetHbitmap();
                Image HbitImage;
                try
                {
                    HbitImage = Image.FromHbitmap(hBitmap);
                }
                finally
                {
                    // The bitmap handle is a GDI object only on Windows; Mono's gdi32 map has no DeleteObject.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        DeleteObject(hBitmap);
                }
                // The previous image is disposed only after the button holds the new one.
                Image oOldImage = BtnCheckAll.Image;
                BtnCheckAll.Image = HbitImage;
                if (oOldImage != null)
                    oOldImage.Dispose();
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Native GDI call that releases the bitmap handle created above.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #region Private methods
        /// <summary>
        /// Adds one row per input record through UIManager.AddToList and selects the first row that
        /// is added. When the input holds exactly one record, its row is checked as well.
        /// </summary>
        private void InitContacts(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Items.Clear();
                for (int i = 0, iLength = m_InSmartObject.Count; i < iLength; i++)
                {
                    SmartObject oSmartObject = m_InSmartObject.GetAt(i);
                    ListViewItem item = UIManager.AddToList(oSmartObject, oListView, oSSInfo, true, null);
                    if (item != null)
                    {
                        item.Tag = oSmartObject;
                        if (oListView.SelectedItems.Count == 0)
                           item.Selected = true;

                        if (iLength == 1)
                            item.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the groups already present in the view from the first input object's child arrays,
        /// matched by group Name; empty or missing arrays are skipped. An empty input leaves the
        /// view empty, and any error is logged. A result of exactly one item is checked.
        /// </summary>
        private void InitGroupContacts(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Items.Clear();

                SmartObject oSmartObject = (SmartObject)m_InSmartObject.GetAt(0);

                foreach (ListViewGroup group in oListView.Groups)
                {
                    SmartObjectArray groupArray = oSmartObject.GetArrayByName(group.Name);
                    if (SmartObjectArray.IsNullOrEmpty(groupArray))
                        continue;
                    for (int j = 0; j < groupArray.Count; j++)
                    {
                        SmartObject oGroupSo = groupArray.GetAt(j);

                        ListViewItem item = UIManager.AddToList(oGroupSo, oListView, oSSInfo, false, group);
                        if (item != null)
                        {
                            item.Tag = oGroupSo;
                            if (oListView.SelectedItems.Count == 0)
                                item.Selected = true;
                        }
                    }
                }
                if (oListView.Items.Count == 1)
                    oListView.Items[0].Checked = true;
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        #endregion

        // Button Click Events ==============================================================

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With nothing checked a message is shown and the dialog stays open, because
                // DialogResult is not set.
                if (listView_SOContacts.CheckedItems.Count <= 0)
                {
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_SELECT_CONTACT, string.Empty, Tortaza.SmartOffice.Client.SmartPost.ConfigManager.Instance.AppName);
                    return;
                }

                m_OutSmartObject = UIManager.GetSelectedRecords(listView_SOContacts);
                m_UnSelectedRecords = UIManager.GetUnSelectedRecords(listView_SOContacts);

                // Setting DialogResult closes the modal form and returns OK to the caller.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        private void BtnCheckAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The direction comes from the button's current text, which UpdateCheckAllBtn
                // keeps in line with the check state.
                bool bCheck = BtnCheckAll.Text == ResourceHelper.BTN_TEXT_TAGALL;

                UIManager.CheckAll(listView_SOContacts, bCheck);
                UpdateCheckAllBtn();
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }
        private void BtnCustomize_Click(object sender, EventArgs e)
        {
            try
            {
                // When the user accepts the new column layout, the whole list is rebuilt from the
                // input records.
                FormColumnCustomize oFCC = new FormColumnCustomize(m_SSInfo);
                if (oFCC.ShowDialog() == DialogResult.OK)
                {
                    InitListView();
                }
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// In grouped mode the view's grouping is switched off before the header click is passed to
        /// ListViewHelper.
        /// </summary>
        private void listView_SOContacts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (m_ShowGroups)
                ((ListView)sender).ShowGroups = false;

            ListViewHelper.ListViewHeaderClick((ListView)sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout and applies sizes and texts from the form's resources. Cancel
        /// closes the form through its DialogResult, and Enter triggers OK through AcceptButton.
        /// The Load handler is wired here, but ItemChecked is wired only in Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSOContacts));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblTotalContacts = new Label();
            this.panel1 = new Panel();
            this.listView_SOContacts = new ListView();
            this.lbl_ContactName = new Label();
            this.toolStrip_main = new ToolStrip();
            this.BtnCustomize = new ToolStripButton();
            this.BtnCheckAll = new ToolStripButton();
            this.panel1.SuspendLayout();
            this.toolStrip_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblTotalContacts
            // 
            resources.ApplyResources(this.lblTotalContacts, "lblTotalContacts");
            this.lblTotalContacts.Name = "lblTotalContacts";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.lblTotalContacts);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Name = "panel1";
            // 
            // listView_SOContacts
            // 
            resources.ApplyResources(this.listView_SOContacts, "listView_SOContacts");
            this.listView_SOContacts.CheckBoxes = true;
            this.listView_SOContacts.FullRowSelect = true;
            this.listView_SOContacts.GridLines = true;
            this.listView_SOContacts.MultiSelect = false;
            this.listView_SOContacts.Name = "listView_SOContacts";
            this.listView_SOContacts.ShowItemToolTips = true;
            this.listView_SOContacts.UseCompatibleStateImageBehavior = false;
            this.listView_SOContacts.View = View.Details;
            this.listView_SOContacts.ColumnClick += new ColumnClickEventHandler(this.listView_SOContacts_ColumnClick);
            // 
            // lbl_ContactName
            // 
            resources.ApplyResources(this.lbl_ContactName, "lbl_ContactName");
            this.lbl_ContactName.Name = "lbl_ContactName";
            // 
            // toolStrip_main
            // 
            this.toolStrip_main.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip_main.Items.AddRange(new ToolStripItem[] {
                this.BtnCustomize,
                this.BtnCheckAll});
            resources.ApplyResources(this.toolStrip_main, "toolStrip_main");
            this.toolStrip_main.Name = "toolStrip_main";
            // 
            // BtnCustomize
            // 
            this.BtnCustomize.BackColor = SystemColors.Control;
            resources.ApplyResources(this.BtnCustomize, "BtnCustomize");
            this.BtnCustomize.Image = SmartPostResource.customize;
            this.BtnCustomize.Name = "BtnCustomize";
            this.BtnCustomize.Click += new EventHandler(this.BtnCustomize_Click);
            // 
            // BtnCheckAll
            // 
            this.BtnCheckAll.BackColor = SystemColors.Control;
            resources.ApplyResources(this.BtnCheckAll, "BtnCheckAll");
            this.BtnCheckAll.Image = SmartPostResource.tagall;
            this.BtnCheckAll.Name = "BtnCheckAll";
            this.BtnCheckAll.Click += new EventHandler(this.BtnCheckAll_Click);
            // 
            // FormSOContacts
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip_main);
            this.Controls.Add(this.lbl_ContactName);
            this.Controls.Add(this.listView_SOContacts);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "FormSOContacts";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.SOContacts_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip_main.ResumeLayout(false);
            this.toolStrip_main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
