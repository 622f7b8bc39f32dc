/*
 * Shows a modal dialog that lists a contact's address records so one can be chosen for a label,
 * and builds the name line to print. The caller passes the records to the constructor, sets the
 * name, title and spouse properties, then shows the form. Load fills the list view through
 * UIHelper using the Address SSInfo settings and composes the name label. The ItemChecked handler
 * unchecks the previous row in single-check mode, refuses rows with an empty Id, enables the
 * employer option by address type and copies each row's check state onto its object. After OK the
 * caller reads SelectedRecords, ContactFullname and ShowEmployer.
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
    /// Dialog to select the contact address to print on a label.
    /// </summary>
    internal class FormContactDetail : System.Windows.Forms.Form
    {
        #region - Variables for Form Controls -

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbl_Text;
        private System.Windows.Forms.Label lbl_Selection;
        /// <summary>
        /// Checking this box, either by the user or by Load when ShowSpouse was set, rebuilds
        /// lbl_ContactName through GetDisplayName(true).
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_Spouse;
        private System.Windows.Forms.Label lbl_ContactName;
        /// <summary>
        /// Each row carries its SmartObject in Tag, and UIHelper.GetSelectedRecords is given this
        /// list view on OK.
        /// </summary>
        private System.Windows.Forms.ListView listView_Contacts;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btnOK;

        #endregion

        #region - Form variables and Properties -

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Records supplied to the constructor; InitContacts offers each entry as a row, and a null
        /// array makes Load return before any setup.
        /// </summary>
        private SmartObjectArray m_InSmartObject;
        /// <summary>
        /// Stays null until OK is clicked, so SelectedRecords returns null after Cancel.
        /// </summary>
        private SmartObjectArray m_OutSmartObject;

        /// <summary>
        /// List configuration for the Address form; its SingleCheck flag decides whether checking a
        /// row unchecks the previous one, and a null value makes Load skip all setup.
        /// </summary>
        private SSInfo m_SSInfo;

        // Used to uncheck the previous item checked
        private ListViewItem lvPrevCheckedItem;

        /// <summary>
        /// Holds the caller's name before OK and the full composed label text after OK.
        /// </summary>
        private string m_ContactFullname;
        private string m_ContactTitle;
        private string m_SpouseTitle;
        private string m_OfficeCountry;
        private int m_Gender;
        /// <summary>
        /// Read only in Load, where it decides whether the spouse box starts checked.
        /// </summary>
        private bool m_ShowSpouse;
        /// <summary>
        /// Mirrors checkBox_Employer and is reported through ShowEmployer.
        /// </summary>
        private bool m_ShowEmployer;
        /// <summary>
        /// Starts disabled in the designer; the ItemChecked handler enables it only for rows whose
        /// AddressType is "2".
        /// </summary>
        private CheckBox checkBox_Employer;

        #endregion

        #region - Constructors, Load, Init Controls -

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oAddressArray">Array of Contacts(Addresses)</param>
        public FormContactDetail(SmartObjectArray oAddressArray)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // These defaults give an unchecked spouse box, no employer option and an empty name
            // until the caller sets the properties.
            m_OutSmartObject = null;
            m_ShowSpouse = false;
            m_ShowEmployer = false;
            m_ContactFullname = string.Empty;
            m_ContactTitle = string.Empty;
            m_SpouseTitle = string.Empty;
            m_OfficeCountry = string.Empty;
            m_InSmartObject = oAddressArray;

            // Looked up once; if this is null, Load leaves the designer texts and an empty list.
            m_SSInfo = ConfigManager.Instance.GetFormInfo(SSInfoIds.Address);
            m_Gender = 0; //Unspecified
        }

        /// <summary>
        /// TRUE if Spouse needs to be displayed
        /// </summary>
        public bool ShowSpouse
        {
            // Has an effect only when set before the form is shown, because only Load reads it.
            set { m_ShowSpouse = value; }
        }

        /// <summary>
        /// Check to see if that the employer check box is checked
        /// </summary>
        public bool ShowEmployer
        {
            get { return m_ShowEmployer; }
        }

        /// <summary>
        /// Gender of the Contact
        /// </summary>
        public int Gender
        {
            set { m_Gender = value; }
        }

        /// <summary>
        /// Title of Contact(Honorific)
        /// </summary>
        public string ContactTitle
        {
            // Read by GetDisplayName at Load and on every spouse-box change, so a later value
            // shows up on the next toggle.
            set { m_ContactTitle = value; }
        }

        /// <summary>
        /// Title of Contact(Honorific) of Spouse
        /// </summary>
        public string SpouseTitle
        {
            set { m_SpouseTitle = value; }
        }
        
        /// <summary>
        /// Country of Contact
        /// </summary>
        public string OfficeCountry
        {
            set { m_OfficeCountry = value; }
        }

        /// <summary>
        /// CFullname of Contact
        /// </summary>
        public string ContactFullname
        {
            // After OK this returns the text of lbl_ContactName, titles and spouse title included,
            // not the value that was set.
            get { return m_ContactFullname; }
            set { m_ContactFullname = value; }
        }

        /// <summary>
        /// SmartObjectArray of Selected Records
        /// </summary>
        public SmartObjectArray SelectedRecords
        {
            // Null until OK; then whatever UIHelper.GetSelectedRecords built from the list view.
            get { return m_OutSmartObject; }
        }

        /// <summary>
        /// FormLoad event handler
        /// </summary>
        /// <param name="sender">As Object</param>
        /// <param name="e">As EventArgs</param>
        private void FormContactDetail_Load(object sender, System.EventArgs e)
        {
            // An exception at any step is logged, and the dialog still opens with the steps that
            // finished before it.
            try
            {
                // Nothing to do
                if (m_SSInfo == null || m_InSmartObject == null)
                {
                    // Leaves the designer's placeholder texts and an empty list.
                    return;
                }

                // Init Resources
                Icon = Resources.ezlogo;
                this.Text = ResourceHelper.APPNAME;
                lbl_Text.Text = ResourceHelper.CONTACT_DETAIL_DLG_TEXT;
                lbl_Selection.Text = ResourceHelper.LBL_SELECTION;
                checkBox_Employer.Text = ResourceHelper.CHK_EMPLOYER_TEXT;
                checkBox_Spouse.Text = ResourceHelper.CHK_SPOUSE_TEXT;
                btnOK.Text = ResourceHelper.BTN_OK_TEXT;
                btn_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;

                // For Additional insured we wont need to fill the spouse check box
                if (m_ShowSpouse)
                {
                    // Setting Checked raises checkBox_Spouse_CheckedChanged, which already writes
                    // the label; the line below writes it again so the label is also set when the
                    // box stays unchecked.
                    checkBox_Spouse.Checked = true;
                }

                // Init Label Values
                lbl_ContactName.Text = GetDisplayName(m_ShowSpouse);

                // Init listview, would never be null
                listView_Contacts.ItemChecked += new ItemCheckedEventHandler(lvContacts_ItemChecked);
                InitListView();

                // If checked items count is greater than 0, 
                // then, set default one to select
                if (listView_Contacts.CheckedItems.Count > 0)
                {
                    if (m_SSInfo.SingleCheck == true)
                    {
                        // Replaces whatever the handler recorded during filling with the first
                        // checked row, so the user's next check unchecks that row.
                        lvPrevCheckedItem = listView_Contacts.CheckedItems[0];
                    }

                    // First Make sure we are about to select the visible item which is checked
                    // Otherwise this wouldnt work on any of the list view events
                    listView_Contacts.Items[0].Selected = true;
                }

                // Finally, Make Listview has focus
                listView_Contacts.Select();
            }
            catch (Exception oEx)
            {
                Util.LogException(oEx);
            }

        }
        /// <summary>
        /// Initializes the listview
        /// </summary>
        private void InitListView()
        {
            try
            {
                // Passed by ref, so the helper may replace m_SSInfo; InitContacts then gets the
                // value after that call.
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
                // Checked is read after the change, so true means the row has just been checked.
                ListViewItem lvItem = listView_Contacts.Items[e.Item.Index];
                bool bChecked = lvItem.Checked;

                // Apply Single Check mode, if needed
                if (m_SSInfo.SingleCheck == true)
                {
                    // The first check in single-check mode only records the row; there is nothing
                    // to uncheck yet.
                    if (lvPrevCheckedItem == null)
                    {
                        if (bChecked == true)
                        {
                            lvPrevCheckedItem = lvItem;
                        }
                    }
                    else if (bChecked == true)
                    {
                        // Rechecking the recorded row changes nothing; for another row, unchecking
                        // the recorded one re-enters this handler for that row with bChecked
                        // false, which clears its IsSelected before the new row is recorded.
                        if (!lvPrevCheckedItem.Tag.Equals(lvItem.Tag))
                        {
                            listView_Contacts.Items[lvPrevCheckedItem.Index].Checked = false;
                            lvPrevCheckedItem = lvItem;
                        }
                    }
                }

                // From here on the row that raised the event is handled, whether it was checked or
                // unchecked.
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

                // If the contact is an employer there will be an option 
                // to include the name of the employer in addtion to the 
                // name of the contact.
                if (oSmartObject.GetAttrValue("AddressType").Equals("2", StringComparison.OrdinalIgnoreCase))
                {
                    // This also runs on uncheck events: when single-check unchecks the previous
                    // row, the nested call sets the box for that row first, then this outer call
                    // sets it for the newly checked row, so the newly checked row decides.
                    checkBox_Employer.Enabled = true;
                }
                else
                {
                    // Unchecking raises checkBox_Employer_CheckedChanged, which sets
                    // m_ShowEmployer back to false.
                    checkBox_Employer.Checked = false;
                    checkBox_Employer.Enabled = false;
                }
                // Reached only for rows with a non-empty Id, so the object's flag follows its
                // row's check box.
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
        private void InitContacts(System.Windows.Forms.ListView oListView, SSInfo oSSInfo)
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
                    // A row for which the helper returns null gets no Tag, no selection and no
                    // bold font.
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

                        // The preferred entries are bolded to distinguish them from the rest of the contacts.
                        string Preferred = String.Empty;
                        Preferred = oSmartObject.GetAttrValue("Preferred");
                        // The null-or-empty test runs first, so a missing attribute never reaches
                        // Equals.
                        if (!String.IsNullOrEmpty(Preferred) && Preferred.Equals("1", StringComparison.OrdinalIgnoreCase))
                        {
                            // Builds a new font from the row's own font with Bold added to its
                            // style, so family and size stay the same.
                            lvItem.Font = new Font(lvItem.Font, lvItem.Font.Style | FontStyle.Bold);
                        }
                    }
                }
                // If only one contact is present, automatically check that contact.
                if (m_InSmartObject.Count == 1)
                {
                    // Checks the first row when the input holds exactly one record; the handler
                    // attached in Load then marks that object selected.
                    oListView.Items[0].Checked = true;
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

        #region - Methods -
        /// <summary>
        /// Composes the text for lbl_ContactName. With the spouse included and a spouse title set,
        /// it joins contact title, " and ", spouse title, a space and full name: "Mr.", "Mrs." and
        /// "Doe" give "Mr. and Mrs. Doe". Without a spouse title, or when the spouse is not
        /// included, it gives contact title, a space and full name ("Mr. Doe"), or just the full
        /// name when the contact title is empty.
        /// </summary>
        private string GetDisplayName(bool bIncludeSpouse)
        {
            string strDisplayName = string.Empty;
            try
            {
                // Include Spouse only if asked
                if (bIncludeSpouse)
                {
                    string strTemp = " and ";
                    if (!string.IsNullOrEmpty(m_SpouseTitle))
                    {
                        strTemp = strTemp + m_SpouseTitle + " ";
                        strDisplayName = m_ContactTitle + strTemp + m_ContactFullname;
                    }
                    else if (!string.IsNullOrEmpty(m_ContactTitle))
                    {
                        strDisplayName = m_ContactTitle + " " + m_ContactFullname;
                    }
                    else
                    {
                        strDisplayName = m_ContactFullname;
                    }
                }
                else if (!string.IsNullOrEmpty(m_ContactTitle))
                {
                    strDisplayName = m_ContactTitle + " " + m_ContactFullname;
                }
                else
                {
                    strDisplayName = m_ContactFullname;
                }


            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strDisplayName;
        }
        #endregion

        #region - CheckChanged event handler -
        /// <summary>
        /// Handles Checkbox checked changed event
        /// </summary>
        /// <param name="sender">As Object</param>
        /// <param name="e">As EventArgs</param>
        private void checkBox_Spouse_CheckedChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the label from the stored title and name fields each time instead of
            // editing the current text.
            if (this.checkBox_Spouse.Checked)
            {
                lbl_ContactName.Text = GetDisplayName(true);
            }
            else
            {
                lbl_ContactName.Text = GetDisplayName(false);
            }
        }
        #endregion


        #region - Control Click event handlers -
        /// <summary>
        /// Click handler - OK Button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Copies the composed label text into m_ContactFullname for the caller to read through
            // ContactFullname.
            m_ContactFullname = lbl_ContactName.Text;
            // Built from the list view as it stands; the dialog closes with OK whatever this
            // returns.
            m_OutSmartObject = UIHelper.GetSelectedRecords(listView_Contacts);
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
        private void checkBox_Employer_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps m_ShowEmployer equal to the box state, including when the ItemChecked handler
            // unchecks the box.
            if (checkBox_Employer.Checked)
            {
                m_ShowEmployer = true;
            }
            else
            {
                m_ShowEmployer = false;
            }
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

        #endregion

        #region - Base Class implementation (InitializeComponent)-

        /// <summary>
        /// Designer layout: the employer box starts disabled, OK is the AcceptButton so Enter runs
        /// btnOK_Click, and Cancel is the CancelButton; Load and both check boxes' CheckedChanged
        /// events are wired here, while ItemChecked is wired in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_Employer = new System.Windows.Forms.CheckBox();
            this.listView_Contacts = new System.Windows.Forms.ListView();
            this.lbl_Selection = new System.Windows.Forms.Label();
            this.checkBox_Spouse = new System.Windows.Forms.CheckBox();
            this.lbl_ContactName = new System.Windows.Forms.Label();
            this.lbl_Text = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBox_Employer);
            this.groupBox1.Controls.Add(this.listView_Contacts);
            this.groupBox1.Controls.Add(this.lbl_Selection);
            this.groupBox1.Controls.Add(this.checkBox_Spouse);
            this.groupBox1.Controls.Add(this.lbl_ContactName);
            this.groupBox1.Controls.Add(this.lbl_Text);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(334, 359);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // checkBox_Employer
            // 
            this.checkBox_Employer.AutoSize = true;
            this.checkBox_Employer.Enabled = false;
            this.checkBox_Employer.Location = new System.Drawing.Point(6, 107);
            this.checkBox_Employer.Name = "checkBox_Employer";
            this.checkBox_Employer.Size = new System.Drawing.Size(191, 17);
            this.checkBox_Employer.TabIndex = 3;
            this.checkBox_Employer.Text = "Include Name of Employer/Agency";
            this.checkBox_Employer.UseVisualStyleBackColor = true;
            this.checkBox_Employer.CheckedChanged += new System.EventHandler(this.checkBox_Employer_CheckedChanged);
            // 
            // listView_Contacts
            // 
            this.listView_Contacts.HideSelection = false;
            this.listView_Contacts.Location = new System.Drawing.Point(6, 154);
            this.listView_Contacts.Name = "listView_Contacts";
            this.listView_Contacts.Size = new System.Drawing.Size(322, 198);
            this.listView_Contacts.TabIndex = 5;
            this.listView_Contacts.UseCompatibleStateImageBehavior = false;
            // 
            // lbl_Selection
            // 
            this.lbl_Selection.AutoSize = true;
            this.lbl_Selection.Location = new System.Drawing.Point(6, 136);
            this.lbl_Selection.Name = "lbl_Selection";
            this.lbl_Selection.Size = new System.Drawing.Size(234, 13);
            this.lbl_Selection.TabIndex = 4;
            this.lbl_Selection.Text = "Select the desired address to print on the  label :";
            // 
            // checkBox_Spouse
            // 
            this.checkBox_Spouse.AutoSize = true;
            this.checkBox_Spouse.Location = new System.Drawing.Point(6, 84);
            this.checkBox_Spouse.Name = "checkBox_Spouse";
            this.checkBox_Spouse.Size = new System.Drawing.Size(143, 17);
            this.checkBox_Spouse.TabIndex = 2;
            this.checkBox_Spouse.Text = "Include Name of Spouse";
            this.checkBox_Spouse.UseVisualStyleBackColor = true;
            this.checkBox_Spouse.CheckedChanged += new System.EventHandler(this.checkBox_Spouse_CheckedChanged);
            // 
            // lbl_ContactName
            // 
            this.lbl_ContactName.AutoSize = true;
            this.lbl_ContactName.Location = new System.Drawing.Point(6, 61);
            this.lbl_ContactName.Name = "lbl_ContactName";
            this.lbl_ContactName.Size = new System.Drawing.Size(149, 13);
            this.lbl_ContactName.TabIndex = 1;
            this.lbl_ContactName.Text = "[ Title First/Last Name, Suffix ]";
            // 
            // lbl_Text
            // 
            this.lbl_Text.Location = new System.Drawing.Point(6, 16);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(312, 30);
            this.lbl_Text.TabIndex = 0;
            this.lbl_Text.Text = "Information for the designated contact will be sent to the installed label marker" +
                " program for printing.";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(182, 381);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(101, 381);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormContactDetail
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(358, 416);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 429);
            this.Name = "FormContactDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormLabelPrint";
            this.Load += new System.EventHandler(this.FormContactDetail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
