/*
 * Runs a modal dialog that collects one referral, either a person or a business, and hands it back
 * to its caller as a ContactInfo through AddedReferral. Load fills the pick lists, sets localized
 * captions and takes snapshots of the layout. The two radio buttons then switch between the person
 * panel and the business panel and resize the form to match. Phones and addresses are entered in
 * child dialogs, kept in keyed dictionaries and shown in read-only grids. Only the OK handler
 * reads every control into a new ContactInfo and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_AddReferral : Form
    {
        /// <summary>
        /// Shared singleton; every handler in this form uses it only to log exceptions it catches.
        /// </summary>
        SIManager _siManager = SIManager.Instance;
        /// <summary>
        /// Label and text box positions recorded in Load before any layout change.
        /// </summary>
        Point OriginalLocation_LastNameLabel;
        Point OriginalLocation_EmailLabel;
        Point OriginalLocation_LastNameTxtBox;
        Point OriginalLocation_EmailTxtBox;
        /// <summary>
        /// Stays null until OK is clicked. It is then recreated on every OK click, even one that
        /// fails validation.
        /// </summary>
        ContactInfo _oReferral = null;
        /// <summary>
        /// Callers should read this only after ShowDialog returns OK; before that it is null or a
        /// partly filled record.
        /// </summary>
        internal ContactInfo AddedReferral
        {
            get { return _oReferral; }
        }
        /// <summary>
        /// Keys come from Util.GetUniqueString(4), and each row shows its key in the hidden
        /// RandomID grid column so the remove handlers can find the entry. Dictionary.Add throws on
        /// a duplicate key, and the add handlers catch and log that exception.
        /// </summary>
        Dictionary<string, Phone> _PhonesList = new Dictionary<string, Phone>();
        Dictionary<string, Address> _AddressList = new Dictionary<string, Address>();
        string _AdvisorID = string.Empty;
        string _AdvisorName = string.Empty;
        /// <summary>
        /// Passed to the next add dialog's IsPreferred. It is false only when exactly one entry in
        /// the matching list is preferred, and true for zero or for two or more.
        /// </summary>
        bool CheckPhonePreferred = true;
        bool CheckAddressPreferred = true;
        /// <summary>
        /// Layout snapshots taken at the end of Load. The Business/Contact toggle restores the form
        /// from these, so they must be captured before the first toggle.
        /// </summary>
        int OriginalHeight;
        int SplitContainerHeight;
        Point TypePanelLocation;
        Point RemarksPanelLocation;
        public Form_AddReferral()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Wired to the form's Load event. All steps share one try block, so if one throws, the
        /// steps after it (including the layout snapshots) are skipped and the exception is only
        /// logged.
        /// </summary>
        private void Form_AddReferral_Load(object sender, EventArgs e)
        {
            try
            {
                InitilizeLabels();
                this.Icon = SmartClientResources.ezlogo;
                this.Text = "SmartOffice - Add Referral";

                OriginalLocation_LastNameLabel = lbl_Referral_LName.Location;
                OriginalLocation_EmailLabel = lbl_Referral_Email.Location;
                OriginalLocation_LastNameTxtBox = txt_Referral_LName.Location;
                OriginalLocation_EmailTxtBox = txt_Referral_Email.Location;

                // The designer leaves both radios unchecked, so this changes only the Contact
                // button; Business stays unchecked and its CheckedChanged handler does not run
                // here.
                rdb_Type_Contact.Checked = true;

                // One bitmap is made transparent and assigned to both remove buttons, replacing
                // the image the designer set.
                System.Drawing.Bitmap b = SmartClientResources.delete;
                b.MakeTransparent();
                this.btn_RemoveAddress.Image = (Image)b;
                btn_RemovePhone.Image = (Image)b;
                // Each combo is filled by Util.PopulateTypes from its own type-list code. Title
                // and Suffix are editable, and the remaining ones are drop-down lists.
                Util.PopulateTypes("2130", ref cmb_Title, true);
                Util.PopulateTypes("2131", ref cmb_Suffix, true);
                Util.PopulateTypes("178", ref cmb_Source, true);
                Util.PopulateTypes("179", ref cmb_SubSource, true);
                Util.PopulateTypes("5", ref cmb_Type, true);
                Util.PopulateTypes("325", ref cmb_SubType, true);
                Util.PopulateTypes("7", ref cmb_Gender, true);
                Util.PopulateTypes("8", ref cmb_MaritalStatus, true);

                // Captured after the radio is set and the lists are filled, while the form still
                // has its designer size of 616 client pixels.
                OriginalHeight = this.Height;
                SplitContainerHeight = splitContainer1.Height;
                TypePanelLocation = panel1.Location;
                RemarksPanelLocation = panel_Remarks.Location;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Checks the required name for the selected kind, copies the controls into a fresh
        /// ContactInfo and closes with OK. Setting DialogResult on a modal form ends ShowDialog.
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Created before validation, so after a failed check AddedReferral still holds
                    // this empty object.
                    _oReferral = new ContactInfo();
                    #region check and exit
                    // Contact needs a last name and Business needs a business name. Whitespace
                    // alone counts as empty. On failure the field turns yellow, gets focus, and
                    // the dialog stays open.
                    if (rdb_Type_Contact.Checked && string.IsNullOrEmpty(txt_Referral_LName.Text.Trim()))
                    {
                        MessageBox.Show(ResourceHelper.MSG_LASTNAME, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txt_Referral_LName.Focus();
                        txt_Referral_LName.BackColor = Color.FromArgb(255, 255, 0);
                        return;
                    }
                    if (rdb_Type_Business.Checked && string.IsNullOrEmpty(txt_Referral_BusinessName.Text.Trim()))
                    {
                        MessageBox.Show(ResourceHelper.MSG_BUSINESSNAME, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txt_Referral_BusinessName.Focus();
                        txt_Referral_BusinessName.BackColor = Color.FromArgb(255, 255, 0);
                        return;
                    }
                    #endregion
                    // ContactType is "1" for a person and "2" for a business. Only the active
                    // panel's fields are read.
                    if (rdb_Type_Contact.Checked)
                    {
                        _oReferral.ContactType = "1";
                        _oReferral.FirstName = txt_Referral_FName.Text.Trim();
                        _oReferral.MiddleName = txt_Referral_MiddleName.Text.Trim();
                        _oReferral.LastName = txt_Referral_LName.Text.Trim();
                        // Gender and MaritalStatus store the item's Value, while Source,
                        // SubSource, Type and SubType below store the item's Text.
                        _oReferral.Gender = (cmb_Gender.Items.Count > 0) ? ((ComboboxItem)cmb_Gender.SelectedItem).Value.ToString() : string.Empty;
                        // The birth date is formatted from the picker's local value. The license
                        // expiry date below is converted to universal time first.
                        _oReferral.Dob = dt_DOB.Value.ToString("yyyy-MM-dd");
                        _oReferral.EmailAddress = txt_Referral_Email.Text.Trim();
                        _oReferral.LicenseNum = txt_Referral_License.Text.Trim();

                        // A list item chosen directly, or matched by comboBox_Leave, gives its
                        // Text. Otherwise free text typed in the box is kept as is, and an empty
                        // box gives an empty string.
                        if (cmb_Title.SelectedItem is ComboboxItem && cmb_Title.Items.Count > 0)
                        {
                            _oReferral.Title = ((ComboboxItem)cmb_Title.SelectedItem).Text.ToString();
                        }
                        else if (!string.IsNullOrEmpty(cmb_Title.Text))
                        {
                            _oReferral.Title = cmb_Title.Text;
                        }
                        else
                        {
                            _oReferral.Title = string.Empty;
                        }

                        if (cmb_Suffix.SelectedItem is ComboboxItem && cmb_Suffix.Items.Count > 0)
                        {
                            _oReferral.Suffix = ((ComboboxItem)cmb_Suffix.SelectedItem).Text.ToString();
                        }
                        else if (!string.IsNullOrEmpty(cmb_Suffix.Text))
                        {
                            _oReferral.Suffix = cmb_Suffix.Text;
                        }
                        else
                        {
                            _oReferral.Suffix = string.Empty;
                        }


                        _oReferral.Greeting = txt_Referral_Greeting.Text.Trim();
                        _oReferral.MaritalStatus = (cmb_MaritalStatus.Items.Count > 0) ? ((ComboboxItem)cmb_MaritalStatus.SelectedItem).Value.ToString() : string.Empty;
                        _oReferral.TaxID = txt_Referral_SS.Text.Trim();
                        _oReferral.LicenseExpDate = dt_LicenseExp.Value.ToUniversalTime().ToString("yyyy-MM-dd");
                        _oReferral.CompanyName = txt_Employer.Text.Trim();
                        _oReferral.JobTitle = txt_JobTitle.Text.Trim();
                    }
                    else if (rdb_Type_Business.Checked)
                    {
                        // For a business, the name goes into LastName and the business email and
                        // tax ID go into the same fields the person path uses.
                        _oReferral.ContactType = "2";
                        _oReferral.LastName = txt_Referral_BusinessName.Text.Trim();
                        _oReferral.EmailAddress = txt_Referral_BusinessEmail.Text.Trim();
                        _oReferral.TaxID = txt_Referral_TaxID.Text.Trim();
                    }

                    // These four fields and the rest below are filled for both kinds of referral.
                    _oReferral.Source = (cmb_Source.Items.Count > 0) ? ((ComboboxItem)cmb_Source.SelectedItem).Text.ToString() : string.Empty;
                    _oReferral.SubSource = (cmb_SubSource.Items.Count > 0) ? ((ComboboxItem)cmb_SubSource.SelectedItem).Text.ToString() : string.Empty;
                    _oReferral.Type = (cmb_Type.Items.Count > 0) ? ((ComboboxItem)cmb_Type.SelectedItem).Text.ToString() : string.Empty;
                    _oReferral.SubType = (cmb_SubType.Items.Count > 0) ? ((ComboboxItem)cmb_SubType.SelectedItem).Text.ToString() : string.Empty;
                    _oReferral.Remarks = txt_Referral_Remarks.Text.Trim();
                    // Empty unless an advisor was picked through the link label.
                    _oReferral.PrimaryAdvisor = _AdvisorID;
                    _oReferral.Addresses = _AddressList;
                    _oReferral.Phones = _PhonesList;
                }
                catch (Exception ex)
                {
                    _siManager.LogException(ex);
                }
                // Sits outside the inner try, so it runs even when building the record threw and
                // was logged; the dialog then still closes with OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Unchecking Business also raises this event when Contact is chosen, so this one handler
        /// covers both directions. It collapses the unused panel of the split container and clears
        /// any yellow validation highlight.
        /// </summary>
        private void rdb_Type_Business_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                splitContainer1.Panel1Collapsed = rdb_Type_Business.Checked;
                splitContainer1.Panel2Collapsed = !rdb_Type_Business.Checked;

                txt_Referral_LName.BackColor = Color.White;
                txt_Referral_BusinessName.BackColor = Color.White;

                if (rdb_Type_Business.Checked)
                {
                    // Resets height and the type panel to the snapshots before shrinking, so
                    // repeated toggles do not shrink the form again and again.
                    splitContainer1.Height = SplitContainerHeight;
                    this.Height = OriginalHeight;
                    panel1.Location = TypePanelLocation;

                    // Business mode: the container shrinks to 76 pixels, and the form and the
                    // panels below it move up by 126 pixels. Example: a 616 client height becomes
                    // 490.
                    splitContainer1.Height = 76;
                    this.Height -= 126;

                    panel1.Location = new Point(panel1.Location.X, panel1.Location.Y - 126);
                    panel_Remarks.Location = new Point(panel_Remarks.Location.X, panel_Remarks.Location.Y - 126);
                }
                else
                {
                    // Contact mode restores all four values from the snapshots taken in Load.
                    splitContainer1.Height = SplitContainerHeight;
                    this.Height = OriginalHeight;
                    panel1.Location = TypePanelLocation;
                    panel_Remarks.Location = RemarksPanelLocation;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Shows the phone dialog. On OK it stores the new phone, recomputes CheckPhonePreferred
        /// and rebinds the grid.
        /// </summary>
        private void btn_AddPhone_Click(object sender, EventArgs e)
        {
            try
            {
                Form_AddPhone objFrmPhone = new Form_AddPhone();
                objFrmPhone.IsPreferred = CheckPhonePreferred;
                if (objFrmPhone.ShowDialog() == DialogResult.OK)
                {
                    // A new preferred phone clears Preferred on every stored phone first, so at
                    // most one stays preferred after this add. Example: two phones with the first
                    // preferred, then a new preferred one is added: the first is cleared, one is
                    // preferred, and CheckPhonePreferred becomes false.
                    if (objFrmPhone.Phone.Preferred && _PhonesList.Count >= 1)
                    {
                        foreach (Phone _phone in _PhonesList.Values)
                        {
                            _phone.Preferred = false;
                        }
                    }
                    _PhonesList.Add(Util.GetUniqueString(4), objFrmPhone.Phone);
                    CheckPhonePreferred = (from Items in _PhonesList where Items.Value.Preferred select Items).Count() == 1 ? false : true;

                    PopulatePhonesGrid();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Removes the phone whose hidden RandomID matches the selected grid row, then rebuilds the
        /// grid from the dictionary.
        /// </summary>
        private void btn_RemovePhone_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns without action when the grid is empty or has no current row.
                if (grv_Phones.Rows.Count <= 0 || this.grv_Phones.CurrentRow == null || (this.grv_Phones.SelectedRows[0].Index < 0)) { return; }
                string _key = grv_Phones.SelectedRows[0].Cells["RandomID"].Value.ToString();
                _PhonesList.Remove(_key);
                PopulatePhonesGrid();
                grv_Phones.Refresh();
                // Removing the preferred phone leaves zero preferred entries, so the next add
                // dialog gets IsPreferred = true.
                CheckPhonePreferred = (from Items in _PhonesList where Items.Value.Preferred select Items).Count() == 1 ? false : true;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Same flow as adding a phone, but using Form_AddAddress, _AddressList and
        /// CheckAddressPreferred.
        /// </summary>
        private void btn_AddAddress_Click(object sender, EventArgs e)
        {
            try
            {
                Form_AddAddress objFrmAddress = new Form_AddAddress();
                objFrmAddress.IsPreferred = CheckAddressPreferred;
                if (objFrmAddress.ShowDialog() == DialogResult.OK)
                {
                    if (objFrmAddress.Address.Preferred && _AddressList.Count >= 1)
                    {
                        foreach (Address _address in _AddressList.Values)
                        {
                            _address.Preferred = false;
                        }
                    }
                    _AddressList.Add(Util.GetUniqueString(4), objFrmAddress.Address);
                    CheckAddressPreferred = (from Items in _AddressList where Items.Value.Preferred select Items).Count() == 1 ? false : true;
                    PopulateAddressGrid();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        private void btn_RemoveAddress_Click(object sender, EventArgs e)
        {
            try
            {
                // Same guard as the phone grid. The key is read before the grid is rebound,
                // because the selection is lost after rebinding.
                if (grv_Address.Rows.Count <= 0 || this.grv_Address.CurrentRow == null || (this.grv_Address.SelectedRows[0].Index < 0)) { return; }
                string _key = grv_Address.SelectedRows[0].Cells["RandomID"].Value.ToString();
                _AddressList.Remove(_key);
                PopulateAddressGrid();
                CheckAddressPreferred = (from Items in _AddressList where Items.Value.Preferred select Items).Count() == 1 ? false : true;
                grv_Address.Refresh();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Util.SearchContact fills the advisor name and ID through ref parameters.
        /// </summary>
        private void Linklbl_Referral_Advisor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Util.SearchContact(ref _AdvisorName, ref _AdvisorID, eContactSearchType.ADVISOR);
                txt_Referral_Advisor.Text = _AdvisorName;

                // Once an advisor ID is set, a zero-length LinkArea removes the clickable part so
                // the link cannot be used again. An empty ID clears the box and both fields.
                if (!string.IsNullOrEmpty(_AdvisorID))
                    this.Linklbl_Referral_Advisor.LinkArea = new LinkArea(0, 0);
                else
                {
                    txt_Referral_Advisor.Text = string.Empty;
                    _AdvisorID = string.Empty;
                    _AdvisorName = string.Empty;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// To auto adjust the combobox dropdown width to fit its widest item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdjustcomboBoxWidth_DropDown(object sender, EventArgs e)
        {
            try
            {
                ComboBox senderComboBox = (ComboBox)sender;
                // Starts from the current DropDownWidth, so the list can only get wider, never
                // narrower.
                int width = senderComboBox.DropDownWidth;
                Graphics g = senderComboBox.CreateGraphics();
                Font font = senderComboBox.Font;
                // When there are more items than MaxDropDownItems, the vertical scroll bar's width
                // is added to each measured item.
                int vertScrollBarWidth =
                    (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;

                var itemsList = senderComboBox.Items.Cast<object>().Select(item => item.ToString());
                foreach (string s in itemsList)
                {
                    // Example: DropDownWidth 151, items measuring 120 and 180 pixels, and a
                    // 17-pixel scroll bar give 197.
                    int newWidth = (int)g.MeasureString(s, font).Width
                        + vertScrollBarWidth;
                    if (width < newWidth)
                    {
                        width = newWidth;
                    }
                }
                // Set before the list opens, because this runs on the DropDown event.
                senderComboBox.DropDownWidth = width;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the phone grid from the dictionary, one row per phone. The anonymous property
        /// names become the column names.
        /// </summary>
        private void PopulatePhonesGrid()
        {
            try
            {
                // The number is parsed with Convert.ToInt64 and formatted as ###-####. Example:
                // area code 212, number 5551234 and country code 1 give "(212) 555-1234 # 1". A
                // non-numeric number throws, which is logged, and the grid is left unchanged.
                var List = _PhonesList.Select(c => new
                {
                    Type = c.Value.PhoneTypeText,
                    Number = "(" + c.Value.AreaCode + ")" + " " + String.Format("{0:###-####}", Convert.ToInt64(c.Value.Number)) + " # " + c.Value.CountryCode,
                    RandomID = c.Key,
                    Preferred = c.Value.Preferred ? "Yes" : "No"
                }).ToList();
                grv_Phones.DataSource = List;
                // The RandomID column is needed by the remove handler, so it is hidden rather than
                // left out.
                grv_Phones.Columns["RandomID"].Visible = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Shows each address as "Street, City, State" with its type and a Yes/No preferred flag,
        /// plus the hidden RandomID key.
        /// </summary>
        private void PopulateAddressGrid()
        {
            try
            {
                var List = _AddressList.Select(c => new
                {
                    Type = c.Value.AddressTypeText,
                    Address = c.Value.Street + ", " + c.Value.City + ", " + c.Value.State,
                    RandomID = c.Key,
                    Preferred = c.Value.Preferred ? "Yes" : "No"
                }).ToList();
                grv_Address.DataSource = List;
                grv_Address.Columns["RandomID"].Visible = false;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Replaces the designer captions with ResourceHelper strings and sets the tooltips for the
        /// four icon buttons.
        /// </summary>
        private void InitilizeLabels()
        {
            try
            {
                lbl_Referral_FName.Text = ResourceHelper.COL_CONTACT_FNAME;
                // The " *" suffix marks the field that the OK handler requires.
                lbl_Referral_LName.Text = ResourceHelper.COL_CONTACT_LNAME + " *";
                lbl_Referral_Email.Text = ResourceHelper.TXT_SPTYPE_EMAIL;

                lbl_Referral_Title.Text = ResourceHelper.LBL_REFERRAL_TITLE;
                lbl_Referral_MiddleName.Text = ResourceHelper.LBL_REFERRAL_MIDDLENAME;
                lbl_Referral_Greeting.Text = ResourceHelper.LBL_REFERRAL_GREETING;
                lbl_Referral_Suffix.Text = ResourceHelper.LBL_REFERRAL_SUFFIX;
                lbl_Referral_Gender.Text = ResourceHelper.LBL_REFERRAL_GENDER;
                lbl_Maritalstatus.Text = ResourceHelper.LBL_REFERRAL_MARITAL;
                lbl_Referral_DOB.Text = ResourceHelper.LBL_REFERRAL_DOB;
                lbl_Referral_SS.Text = ResourceHelper.LBL_REFERRAL_SS;
                lbl_Referral_LicenseExpDate.Text = ResourceHelper.LBL_REFERRAL_LICENSEEXPDATE;
                lbl_Referral_License.Text = ResourceHelper.LBL_REFERRAL_LICENSE;
                lbl_Referral_Source.Text = ResourceHelper.LBL_REFERRAL_SOURCE;
                lbl_Referral_SubSource.Text = ResourceHelper.LBL_REFERRAL_SUBSOURCE;
                lbl_Referral_Type.Text = ResourceHelper.LBL_REFERRAL_TYPE;
                lbl_Referral_SubType.Text = ResourceHelper.LBL_REFERRAL_SUBTYPE;
                lbl_Referral_Remark.Text = ResourceHelper.LBL_REFERRAL_REMARK;
                Linklbl_Referral_Advisor.Text = ResourceHelper.LBL_REFERRAL_AGENT;
                grp_Phones.Text = ResourceHelper.GRP_REFERRAL_PHONES;
                grp_Addresses.Text = ResourceHelper.GRP_REFERRAL_ADDRESSES;

                lbl_Referral_BusinessName.Text = ResourceHelper.LBL_REFERRAL_BUSINESSNAME + " *";
                lbl_Referral_BusinessEmail.Text = ResourceHelper.TXT_SPTYPE_EMAIL;
                lbl_Referral_TaxID.Text = ResourceHelper.LBL_REFERRAL_TAX;

                toolTip_Buttons.SetToolTip(btn_AddAddress, ResourceHelper.TOOLTIP_ADDADDRESS);
                toolTip_Buttons.SetToolTip(btn_RemoveAddress, ResourceHelper.TOOLTIP_REMOVEADDRESS);
                toolTip_Buttons.SetToolTip(btn_AddPhone, ResourceHelper.TOOLTIP_ADDPHONE);
                toolTip_Buttons.SetToolTip(btn_RemovePhone, ResourceHelper.TOOLTIP_REMOVEPHONE);
                
                btn_Cancel.Text = ResourceHelper.BTN_CANCEL;
                btn_Ok.Text = ResourceHelper.BTN_OK;
                rdb_Type_Business.Text = ResourceHelper.TXT_BUSINESS;
                rdb_Type_Contact.Text = ResourceHelper.TXT_CONTACT;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        /// <summary>
        /// Wired only to the editable Title and Suffix combos. Leaving the box selects the first
        /// item whose Text matches the typed text, ignoring case, so the OK handler uses that item.
        /// </summary>
        private void comboBox_Leave(object sender, EventArgs e)
        {
            try
            {
                ComboBox cmb = (ComboBox)sender;
                string _valueText = cmb.Text;
                for (int index = 0; index < cmb.Items.Count; index++)
                {
                    // Example: typing "mr" selects an item whose Text is "Mr". With no match the
                    // typed text stays, and OK stores it as free text.
                    if (((ComboboxItem)(cmb.Items[index])).Text.ToString().Equals(_valueText, StringComparison.InvariantCultureIgnoreCase))
                    {
                        cmb.SelectedItem = cmb.Items[index];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
    }
}
