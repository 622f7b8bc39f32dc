/*
 * A dialog that lists contact records from a SmartObjectArray in a checkbox list view and hands
 * back the ID of the record the user checks. The constructor stores the array and the SSInfo. Load
 * sizes the form, fills the list (grouped by default) and only then hooks the ItemChecked handler.
 * That handler keeps a single checked row when SingleCheck is on and copies each row's check state
 * onto its SmartObject's IsSelected. OK requires at least one checked row and reads the first
 * selected record's Id into SelectedRecordID, which stays null until then.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Tortaza.SmartOffice.Client.SmartBinder.Util;
    #endregion // Using directives

    internal class FormShowContacts : System.Windows.Forms.Form
    {
        #region Designer generated
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTotalContacts;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listView_SOContacts;
        private System.ComponentModel.IContainer components = null;
        #endregion // Designer generated

        #region Private vars
        /// <summary>
        /// Pixel unit for the width calculation in Load, where it is used seven times as padding
        /// and twice as a tolerance.
        /// </summary>
        private readonly int MARGIN_OFFSET = 3;

        /// <summary>
        /// In grouped mode only element 0 is read; its named sub-arrays supply the rows for each
        /// list view group.
        /// </summary>
        private SmartObjectArray _InSmartObject = null;
        private string _ContactID;
        private SSInfo _SSInfo;
        /// <summary>
        /// The row that is checked under single-check mode; when another row is checked, the
        /// ItemChecked handler unchecks this one and replaces it.
        /// </summary>
        private System.Windows.Forms.ListViewItem lvPrevCheckedItem;

        /// <summary>
        /// Set to true in the constructor and never cleared, so InitListView always takes the
        /// grouped path; a column click turns off grouping on the view but leaves this flag as it
        /// is.
        /// </summary>
        private bool _ShowGroups;
        #endregion // Private vars

        #region Properties
        public string SelectedRecordID { get { return _ContactID; } }
        #endregion // Properties
        #region Event handlers

        /// <summary>
        /// Neither argument is checked here; if either is null, Load returns early and leaves the
        /// list empty.
        /// </summary>
        public FormShowContacts(SmartObjectArray oContactArray, SSInfo oSSInfo)
        {
            InitializeComponent();
            _InSmartObject = oContactArray;
            _SSInfo = oSSInfo;
            _ShowGroups = true;
        }

        private void InitListView()
        {
            try
            {
                // This runs before the fill because the grouped fill walks oListView.Groups, so
                // the view must already hold its groups when this call returns.
                UIHelper.Instance.InitListView(ref listView_SOContacts, ref _SSInfo);

                // Changed in order to use extensive processing / filtering
                if (_ShowGroups)
                    InitGroupContacts(listView_SOContacts, _SSInfo);
                else
                    InitContacts(listView_SOContacts, _SSInfo);

                // The count covers every row added in any group; for example, three rows give the
                // label text followed by "3".
                lblTotalContacts.Text = ResourceHelper.LBL_SEARCHEDCONTACTS_TOTAL + listView_SOContacts.Items.Count.ToString();
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
        }

        private void ShowContacts_Load(object sender, System.EventArgs e)
        {
            try
            {
                // On this early return the caption and buttons keep their designer text, and the
                // finally block still ends the progress bar.
                if (_SSInfo == null || _InSmartObject == null)
                    return;

                // Set images, captions, etc.
                this.Icon = Resources.ezlogo;
                this.Text = UIHelper.Instance.GetFormCaption(_SSInfo.Desc);

                btnOK.Text = ResourceHelper.FRM_BTN_TXT_OK;
                btnCancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;

                // The form's non-list width plus 21 pixels of padding, for example 500 - 470 + 21
                // = 51; with an SSInfo width of 400 the target is 451, which fits within 500 - 6 =
                // 494, so the form shrinks to 451. A wider target leaves the size unchanged.
                int iWidthDiff = this.Bounds.Width - this.listView_SOContacts.Bounds.Width + (this.MARGIN_OFFSET * 7);
                int iWinWidth = _SSInfo.GetSSWidth() + iWidthDiff;
                if ((iWinWidth) <= (this.Width - (this.MARGIN_OFFSET * 2)))
                {
                    Size oSize = new Size(iWinWidth, this.Height);
                    this.MinimumSize = oSize;
                    this.Size = oSize;
                    SmartUtil.CenterParent(this);
                }
                InitListView();

                // SingleCheck is forced on before the checked-row scan below, so an auto-checked
                // row is always recorded as the previous check.
                _SSInfo.SingleCheck = true; // setting to true by default.
                // A checked row here can only come from the fill checking a lone row; recording it
                // means the user's first check on another row unchecks it.
                if (listView_SOContacts.CheckedItems.Count > 0)
                {
                    if (_SSInfo.SingleCheck)
                        lvPrevCheckedItem = listView_SOContacts.CheckedItems[0];

                    //select 1st row as selected
                    listView_SOContacts.Items[0].Selected = true;
                }

                // The handler is attached after the fill, so the fill's own Checked = true does
                // not run it.
                listView_SOContacts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvSOContacts_ItemChecked);
                listView_SOContacts.Select();
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
            finally
            {
                // The progress bar is ended on every path, including the early return and a logged
                // exception.
                Util.ProgressBar.End();
            }
        }
        
        // Event handler for list view's item checked event, so as to update SO object with this change.
        private void lvSOContacts_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            try
            {
                // get the SO object of the view item that was just checked / unchecked
                System.Windows.Forms.ListViewItem viewItem = this.listView_SOContacts.Items[e.Item.Index];
                bool bItemChecked = viewItem.Checked;
                if (_SSInfo.SingleCheck)
                {
                    // Example: A is already stored, and the user checks B. The tags differ, so A
                    // is unchecked, which raises this event again for A with Checked false. That
                    // pass skips this branch and clears A's IsSelected, and then B is stored.
                    // Unchecking the stored row does not clear it.
                    if (lvPrevCheckedItem == null)
                    {
                        if (bItemChecked)
                            lvPrevCheckedItem = viewItem;
                    }
                    else
                    {
                        if (bItemChecked && lvPrevCheckedItem.Tag.Equals(viewItem.Tag) == false)
                        {
                            this.listView_SOContacts.Items[lvPrevCheckedItem.Index].Checked = false;
                            lvPrevCheckedItem = viewItem;
                        }
                    }
                }

                // The Tag is the SmartObject attached during the fill; rows whose Tag was never
                // set stop here.
                SmartObject oSmartObject = (SmartObject)this.listView_SOContacts.Items[e.Item.Index].Tag;
                if (oSmartObject == null)
                    return;

                // SO object does not have an ID - so a dummy object. Don't do any further processing
                if (oSmartObject.Id.Length == 0)
                {
                    // Unchecking raises the event again for this row; that pass finds the Id still
                    // empty, and setting Checked to false a second time changes nothing.
                    this.listView_SOContacts.Items[e.Item.Index].Checked = false;
                    return;
                }

                // Update the IsSelected property of the SO object according to the check state of view item
                oSmartObject.IsSelected = e.Item.Checked;
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
        }
        #endregion // Event handlers

        #region Private methods
        /// <summary>
        /// A flat fill with one row per array element; each added row is tagged with its object,
        /// the first added row is selected, and a lone element is checked. Elements for which
        /// AddToList returns null are skipped.
        /// </summary>
        private void InitContacts(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Items.Clear();
                int iContactsCount = _InSmartObject.Count;

                // if only 1 contact exists, we show it as checked
                bool bCheckedByDefault = (iContactsCount == 1);
                for (int iCount = 0; iCount < iContactsCount; iCount++)
                {
                    SmartObject oSmartObject = _InSmartObject.GetAt(iCount);
                    ListViewItem viewItem = UIHelper.Instance.AddToList(oSmartObject, oListView, oSSInfo, true, null);
                    if (viewItem != null)
                    {
                        viewItem.Tag = oSmartObject;

                        if (oListView.SelectedItems.Count == 0)
                            viewItem.Selected = true;

                        //if this is the only contact, check it by default.
                        if (bCheckedByDefault) viewItem.Checked = true;
                    }
                }
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
        }

        // This method is different from the corresponding one in that it processes SmartObjectArray
        // with N depth - finds the array that is to be looked into for the current list view group
        // and displays those objects under that group
        private void InitGroupContacts(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Items.Clear();

                SmartObject oSmartObject = _InSmartObject.GetAt(0);
                foreach (ListViewGroup viewGroup in oListView.Groups)
                {
                    // find the object (by name) that is to be displayed for current list view's group
                    SmartObjectArray ojbArr = oSmartObject.GetArrayByName(viewGroup.Name);

                    // nothing found, continue to next group
                    if (SmartObjectArray.IsNullOrEmpty(ojbArr))
                        continue;

                    // Each contact is added under the current group; the first row added anywhere
                    // becomes the selected row.
                    for (int iSoCount = 0; iSoCount < ojbArr.Count; iSoCount++)
                    {
                        SmartObject contactSo = ojbArr.GetAt(iSoCount);
                        ListViewItem viewItem = UIHelper.Instance.AddToList(contactSo, oListView, oSSInfo, false, viewGroup);
                        if (viewItem != null)
                        {
                            viewItem.Tag = contactSo;
                            if (oListView.SelectedItems.Count == 0)
                                viewItem.Selected = true;
                        }
                    }
                }

                // A single row in total, whatever its group, is checked automatically, matching
                // the flat fill's rule.
                if (oListView.Items.Count == 1)
                     oListView.Items[0].Checked = true;
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
        }
        #endregion // Private methods

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing checked, a message is shown and the dialog stays open with
                // DialogResult unchanged.
                if (listView_SOContacts.CheckedItems.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(null, ResourceHelper.MSG_SELECT_CONTACT, UIHelper.Instance.AppName);
                    return;
                }

                // Only the first returned record's Id is kept; if the call returns null,
                // _ContactID keeps its previous value but the result is still OK.
                SmartObjectArray uSoView = UIHelper.Instance.GetSelectedRecords(listView_SOContacts);
                if (uSoView != null) _ContactID = uSoView.GetAt(0).Id;

                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception er)
            {
                SIHelper.Instance.LogException(er);
            }
        }

        private void listView_SOContacts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Grouping is turned off on the view so the header sort applies to one flat list; the
            // rows stay the same.
            if (_ShowGroups)
                ((System.Windows.Forms.ListView)sender).ShowGroups = false;

            ListViewHelper.ListViewHeaderClick((System.Windows.Forms.ListView)sender, e);
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button is the AcceptButton, and Cancel closes through its DialogResult without
        /// any handler. The list uses check boxes with single selection.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormShowContacts));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblTotalContacts = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listView_SOContacts = new System.Windows.Forms.ListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.listView_SOContacts.HideSelection = false;
            this.listView_SOContacts.MultiSelect = false;
            this.listView_SOContacts.Name = "listView_SOContacts";
            this.listView_SOContacts.ShowItemToolTips = true;
            this.listView_SOContacts.UseCompatibleStateImageBehavior = false;
            this.listView_SOContacts.View = System.Windows.Forms.View.Details;
            this.listView_SOContacts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_SOContacts_ColumnClick);
            // 
            // FormShowContacts
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView_SOContacts);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "FormShowContacts";
            this.Load += new System.EventHandler(this.ShowContacts_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion // Windows Form Designer generated code
    }
}
