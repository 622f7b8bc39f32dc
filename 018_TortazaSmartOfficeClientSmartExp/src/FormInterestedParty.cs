/*
 * Shows a modal dialog that lists contacts related to a case or policy so one can be picked for a
 * label. The caller passes the contacts to the constructor and sets the policy, plan, case and
 * office values, which Load copies into labels before filling the list view through UIHelper with
 * the InterestedParties SSInfo settings. Load then seeds the single-check tracking and only
 * afterwards attaches the ItemChecked handler, which unchecks the prior row in single-check mode,
 * refuses rows with an empty Id and copies each check onto the object's IsSelected flag. OK closes
 * the dialog only when at least one record is selected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// Dialog to select a contact related to the current case/policy for label printing.
    /// </summary>
    internal class FormInterestedParty : System.Windows.Forms.Form
    {
        #region - Variables for Form Controls -
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbl_Plan;
        private System.Windows.Forms.Label lbl_Policy;
        private System.Windows.Forms.Label lbl_Office;
        private System.Windows.Forms.Label lbl_Text;
        /// <summary>
        /// Each row carries its SmartObject in Tag, and UIHelper.GetSelectedRecords reads the rows
        /// on OK.
        /// </summary>
        private System.Windows.Forms.ListView listView_Contacts;
        private System.Windows.Forms.Label lbl_CaseNo;
        private System.Windows.Forms.Label lbl_Case;
        private System.Windows.Forms.Label lbl_PlanName;
        private System.Windows.Forms.Label lbl_PolicyNo;
        private System.Windows.Forms.Label lbl_OfficeName;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        #endregion

        #region - Class Members and Properties -

        private System.ComponentModel.IContainer components;

        private SmartObjectArray m_InSmartObject;
        /// <summary>
        /// Null until OK is first clicked; after an OK with nothing selected it holds that empty
        /// result, and a later Cancel leaves it as it was.
        /// </summary>
        private SmartObjectArray m_OutSmartObject;

        /// <summary>
        /// Settings for the InterestedParties list; SingleCheck turns on the one-row behaviour in
        /// lvContacts_ItemChecked, and null makes Load skip all setup.
        /// </summary>
        private SSInfo m_SSInfo;

        // Used to uncheck the previous item checked
        private ListViewItem lvPrevCheckedItem;

        // Policy Specific Info
        private string m_PolicyNo;
        /// <summary>
        /// Like the other policy fields, copied into a header label only by Load, so it must be set
        /// before the form is shown.
        /// </summary>
        private string m_PlanName;
        private string m_CaseNo;
        private string m_CaseOffice;

        #endregion

        #region - Constructors, Load, Init Controls, Control Event Handlers -

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oIPartiesArray">Array of related contacts</param>
        public FormInterestedParty( SmartObjectArray oIPartiesArray)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_OutSmartObject = null;
            m_PolicyNo  = string.Empty;
            m_PlanName  = string.Empty;
            m_CaseOffice = string.Empty;
            m_CaseNo = string.Empty;

            m_InSmartObject = oIPartiesArray;

            // Looked up once; if this is null, Load returns before filling anything.
            m_SSInfo = ConfigManager.Instance.GetFormInfo(SSInfoIds.InterestedParties);
        }

        /// <summary>
        /// Policy No of Current Policy
        /// </summary>
        public string PolicyNo
        {
            // Copied into lbl_PolicyNo only at Load, so a later value is not shown.
            set { m_PolicyNo = value; }
        }

        /// <summary>
        /// Name of the Plan
        /// </summary>
        public string PlanName
        {
            set { m_PlanName = value; }
        }

        public string CaseOffice
        {
            set { m_CaseOffice = value; }
        }

        public string CaseNo
        {
            set { m_CaseNo = value; }
        }

        public SmartObjectArray SelectedRecords
        {
            get
            {
                return m_OutSmartObject;
            }
        }
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void FormInterestedParty_Load(object sender, System.EventArgs e)
        {
            // Nothing to do
            if (m_SSInfo == null || m_InSmartObject == null)
            {
                // Leaves the designer's placeholder captions and an empty list; Load has no
                // exception handler of its own, only InitListView catches and logs.
                return;
            }
            // Init Resources
            Icon = Resources.ezlogo;
            this.Text = ResourceHelper.APPNAME;
            lbl_Text.Text = ResourceHelper.INTEREST_PARTY_DLG_TEXT;
            lbl_Office.Text = ResourceHelper.LBL_OFFICE;
            lbl_Policy.Text = ResourceHelper.LBL_POLICY;
            lbl_Plan.Text = ResourceHelper.LBL_PLAN;
            lbl_Case.Text = ResourceHelper.LBL_CASE;
            lbl_CaseNo.Text = m_CaseNo;
            lbl_OfficeName.Text = m_CaseOffice;
            lbl_PlanName.Text = m_PlanName;
            lbl_PolicyNo.Text = m_PolicyNo;

            // Filled before ItemChecked is hooked up, so rows checked while filling do not pass
            // through lvContacts_ItemChecked.
            InitListView();
            // If checked items count is greater than 0, 
            // then, set default one to select
            if (listView_Contacts.CheckedItems.Count > 0)
            {
                if (m_SSInfo.SingleCheck == true)
                {
                    // Seeds the single-check tracking from rows checked during filling, since the
                    // handler was not attached then.
                    lvPrevCheckedItem = listView_Contacts.CheckedItems[0];
                }
                // First Make sure we are about to select the visible item which is checked
                // Otherwise this wouldnt work on any of the list view events
                listView_Contacts.Items[0].Selected = true;
            }

            // Attached after filling, so only the user's later checks reach the handler.
            listView_Contacts.ItemChecked += new ItemCheckedEventHandler(lvContacts_ItemChecked);
            // Finally, Make Listview has focus
            listView_Contacts.Select();
        }

        /// <summary>
        /// Click handler - OK Button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            // The records come from the list view; the checks below depend only on their Count.
            m_OutSmartObject = UIHelper.GetSelectedRecords(listView_Contacts);
            // Validate for one item check
            if (m_OutSmartObject.Count == 0)
            {
                // The dialog stays open because btn_OK has no DialogResult in the designer and
                // none is set on this path.
                MessageBox.Show(ResourceHelper.MSG_SELECT_CONTACT, ResourceHelper.APPNAME,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Click handler - Cancel Button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // btn_Cancel also has DialogResult.Cancel in the designer and is the CancelButton, so
            // Esc gives the same result.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Initializes the listview
        /// </summary>
        private void InitListView()
        {
            try
            {
                // Passed by ref, so the helper may replace m_SSInfo before InitContacts receives
                // it.
                UIHelper.InitListView(listView_Contacts, ref m_SSInfo);
                InitContacts(listView_Contacts, m_SSInfo);
            }
            catch (Exception oEx)
            {
                Util.LogException(oEx);
            }
        }

        /// <summary>
        /// Handles items checked event, Unselect previously checked item if single check
        /// mode is ON
        /// </summary>
        /// <param name="sender">As object</param>
        /// <param name="e">As ItemCheckedEventArgs</param>
        private void lvContacts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                ListViewItem lvItem = listView_Contacts.Items[e.Item.Index];
                // Checked is read after the change, so true means the row has just been checked.
                bool bChecked = lvItem.Checked;

                // Apply Single Check mode, if needed
                if (m_SSInfo.SingleCheck == true)
                {
                    if (lvPrevCheckedItem == null)
                    {
                        if (bChecked == true)
                        {
                            // The first check in single-check mode only records the row.
                            lvPrevCheckedItem = lvItem;
                        }
                    }
                    else if (bChecked == true)
                    {
                        // Rechecking the recorded row changes nothing; for another row, unchecking
                        // the recorded one re-enters this handler for that row with bChecked
                        // false, clearing its IsSelected before the new row is recorded.
                        if (!lvPrevCheckedItem.Tag.Equals(lvItem.Tag))
                        {
                            listView_Contacts.Items[lvPrevCheckedItem.Index].Checked = false;
                            lvPrevCheckedItem = lvItem;
                        }
                    }
                }

                SmartObject oSmartObject = (SmartObject)listView_Contacts.Items[e.Item.Index].Tag;
                if (oSmartObject == null)
                {
                    return;
                }
                // Wont let the user to select N/A(Invalid)
                if (oSmartObject.Id.Length == 0)
                {
                    // Unchecking re-raises this event for the same row; the single-check step
                    // above has already run, so lvPrevCheckedItem can still refer to this row.
                    listView_Contacts.Items[e.Item.Index].Checked = false;
                    return;
                }
                // Updates the object
                // we can call this, while looping all contacts to check the state
                // But we go with the current logic
                oSmartObject.IsSelected = e.Item.Checked;
            }
            catch (Exception oEx)
            {
                Util.LogException(oEx);
            }
        }

        /// <summary>
        /// Fills The records in the UI
        /// </summary>
        /// <param name="oListView">ListView instance to fill in</param>
        private void InitContacts(ListView oListView, SSInfo oSSInfo)
        {
            // Fill the data
            try
            {
                // Clearing first means a second call does not duplicate rows.
                oListView.Items.Clear();
                int nCount = m_InSmartObject.Count;
                for (int iCnt = 0; iCnt < nCount; iCnt++)
                {
                    SmartObject oSmartObject = m_InSmartObject.GetAt(iCnt);
                    // A row for which the helper returns null gets no Tag and is not selected.
                    ListViewItem lvItem = UIHelper.AddToList(oSmartObject, oListView, oSSInfo, true, null);
                    if (lvItem != null)
                    {
                        lvItem.Tag = oSmartObject;
                        // True only while no row is selected yet, so the first row added starts
                        // selected.
                        if (oListView.SelectedItems.Count == 0)
                        {
                            lvItem.Selected = true;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                Util.LogException(oEx);
            }
        }

        /// <summary>
        /// Handles contact row clicking
        /// </summary>
        /// <param name="sender">As Object</param>
        /// <param name="e">As ColumnClickEventArgs</param>
        private void listView_Contacts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewHelper.ListViewHeaderClick((ListView)sender, e);
        }

        #endregion
        #region - Disposing and Initialising Controls -
        /// <summary>
        /// Finalizing is done
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Neither the constructor nor InitializeComponent assigns components, so this
                // check skips it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both buttons sit inside groupBox1, OK is the AcceptButton and Cancel
        /// the CancelButton; only Load and the two button clicks are wired here, while ItemChecked
        /// is wired in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.listView_Contacts = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbl_CaseNo = new System.Windows.Forms.Label();
            this.lbl_Case = new System.Windows.Forms.Label();
            this.lbl_PlanName = new System.Windows.Forms.Label();
            this.lbl_PolicyNo = new System.Windows.Forms.Label();
            this.lbl_OfficeName = new System.Windows.Forms.Label();
            this.lbl_Plan = new System.Windows.Forms.Label();
            this.lbl_Policy = new System.Windows.Forms.Label();
            this.lbl_Office = new System.Windows.Forms.Label();
            this.lbl_Text = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Cancel);
            this.groupBox1.Controls.Add(this.btn_OK);
            this.groupBox1.Controls.Add(this.listView_Contacts);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.lbl_Text);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(385, 383);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(200, 354);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(110, 354);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 4;
            this.btn_OK.Text = "&OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // listView_Contacts
            // 
            this.listView_Contacts.Location = new System.Drawing.Point(7, 150);
            this.listView_Contacts.Name = "listView_Contacts";
            this.listView_Contacts.Size = new System.Drawing.Size(372, 198);
            this.listView_Contacts.TabIndex = 3;
            this.listView_Contacts.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbl_CaseNo);
            this.groupBox2.Controls.Add(this.lbl_Case);
            this.groupBox2.Controls.Add(this.lbl_PlanName);
            this.groupBox2.Controls.Add(this.lbl_PolicyNo);
            this.groupBox2.Controls.Add(this.lbl_OfficeName);
            this.groupBox2.Controls.Add(this.lbl_Plan);
            this.groupBox2.Controls.Add(this.lbl_Policy);
            this.groupBox2.Controls.Add(this.lbl_Office);
            this.groupBox2.Location = new System.Drawing.Point(7, 45);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(372, 99);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // lbl_CaseNo
            // 
            this.lbl_CaseNo.Location = new System.Drawing.Point(261, 45);
            this.lbl_CaseNo.Name = "lbl_CaseNo";
            this.lbl_CaseNo.Size = new System.Drawing.Size(90, 13);
            this.lbl_CaseNo.TabIndex = 7;
            this.lbl_CaseNo.Text = "CaseNo";
            // 
            // lbl_Case
            // 
            this.lbl_Case.AutoSize = true;
            this.lbl_Case.Location = new System.Drawing.Point(204, 45);
            this.lbl_Case.Name = "lbl_Case";
            this.lbl_Case.Size = new System.Drawing.Size(47, 13);
            this.lbl_Case.TabIndex = 6;
            this.lbl_Case.Text = "Case # :";
            // 
            // lbl_PlanName
            // 
            this.lbl_PlanName.Location = new System.Drawing.Point(108, 74);
            this.lbl_PlanName.Name = "lbl_PlanName";
            this.lbl_PlanName.Size = new System.Drawing.Size(90, 13);
            this.lbl_PlanName.TabIndex = 5;
            this.lbl_PlanName.Text = "PlanName";
            // 
            // lbl_PolicyNo
            // 
            this.lbl_PolicyNo.Location = new System.Drawing.Point(108, 45);
            this.lbl_PolicyNo.Name = "lbl_PolicyNo";
            this.lbl_PolicyNo.Size = new System.Drawing.Size(90, 13);
            this.lbl_PolicyNo.TabIndex = 4;
            this.lbl_PolicyNo.Text = "PolicyNo";
            // 
            // lbl_OfficeName
            // 
            this.lbl_OfficeName.Location = new System.Drawing.Point(108, 16);
            this.lbl_OfficeName.Name = "lbl_OfficeName";
            this.lbl_OfficeName.Size = new System.Drawing.Size(90, 13);
            this.lbl_OfficeName.TabIndex = 3;
            this.lbl_OfficeName.Text = "Case Office :";
            // 
            // lbl_Plan
            // 
            this.lbl_Plan.AutoSize = true;
            this.lbl_Plan.Location = new System.Drawing.Point(34, 74);
            this.lbl_Plan.Name = "lbl_Plan";
            this.lbl_Plan.Size = new System.Drawing.Size(65, 13);
            this.lbl_Plan.TabIndex = 2;
            this.lbl_Plan.Text = "Plan Name :";
            // 
            // lbl_Policy
            // 
            this.lbl_Policy.AutoSize = true;
            this.lbl_Policy.Location = new System.Drawing.Point(34, 45);
            this.lbl_Policy.Name = "lbl_Policy";
            this.lbl_Policy.Size = new System.Drawing.Size(51, 13);
            this.lbl_Policy.TabIndex = 1;
            this.lbl_Policy.Text = "Policy # :";
            // 
            // lbl_Office
            // 
            this.lbl_Office.AutoSize = true;
            this.lbl_Office.Location = new System.Drawing.Point(34, 16);
            this.lbl_Office.Name = "lbl_Office";
            this.lbl_Office.Size = new System.Drawing.Size(68, 13);
            this.lbl_Office.TabIndex = 0;
            this.lbl_Office.Text = "Case Office :";
            // 
            // lbl_Text
            // 
            this.lbl_Text.Location = new System.Drawing.Point(13, 16);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(366, 34);
            this.lbl_Text.TabIndex = 1;
            this.lbl_Text.Text = "The contacts listed below are related to the current Case/Policy. Please select t" +
                "he contact for whom you would like to print a label.";
            // 
            // FormInterestedParty
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(397, 394);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInterestedParty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormInterestedParty";
            this.Load += new System.EventHandler(this.FormInterestedParty_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
