/*
 * Collects a new referral, either a person or a business, in a modal dialog and, when OK is
 * pressed, packs the entries into a ContactInfo that the caller reads through AddedReferral. Load
 * localizes the labels, fills the lookup combo boxes and records the contact-mode layout, which
 * the Business radio handler later shrinks and restores. Phones and addresses are gathered through
 * child dialogs into two dictionaries keyed by random strings. The grids are rebuilt from those
 * dictionaries after every add or remove, and a hidden RandomID column maps a selected row back to
 * its key. CPF and CNPJ entries are checked and punctuated when focus leaves them, and
 * btn_Ok_Click strips that punctuation again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_AddReferral_Por : Form
    {
        /// <summary>
        /// Built fresh on every OK click, so a cancelled or failed attempt never leaves a
        /// half-filled object from an earlier click.
        /// </summary>
        private ContactInfo _oReferral;

        /// <summary>
        /// Read by the caller after ShowDialog returns OK; it is null if OK was never pressed.
        /// </summary>
        internal ContactInfo AddedReferral { get { return _oReferral; } }
        private SIManager _siManager = SIManager.Instance;
        /// <summary>
        /// The form height, split container height and panel positions in the contact layout,
        /// captured at the end of Load so the Business handler can return to them.
        /// </summary>
        private int OriginalHeight;
        private int SplitContainerHeight;
        private Point TypePanelLocation;
        private Point RemarksPanelLocation;

        /// <summary>
        /// Each key is a random string from GetUniqueString(4), and the same key fills the grid's
        /// hidden RandomID column so a remove click can find its entry.
        /// </summary>
        private Dictionary<string, Phone> _PhonesList = new Dictionary<string, Phone>();
        private Dictionary<string, Address> _AddressList = new Dictionary<string, Address>();

        private string _AdvisorID = string.Empty;
        private string _AdvisorName = string.Empty;
        /// <summary>
        /// Passed to the next add dialog as IsPreferred; it starts true and becomes false only
        /// while exactly one entry in its list is marked preferred.
        /// </summary>
        private bool CheckPhonePreferred = true;
        private bool CheckAddressPreferred = true;

        public Form_AddReferral_Por()
        {
            InitializeComponent();
        }

        private void Form_AddReferral_Load(object sender, EventArgs e)
        {
            try
            {
                InitilizeLabels();
                Icon = SmartClientResources.ezlogo;
                // Contact mode is set before the layout is captured below, so the saved heights
                // and positions are those of the contact panel.
                this.Text = ResourceHelper.TXT_FORMREGION_HEADING + "Adicionando Referências";
                rdb_Type_Contact.Checked = true;
                // One bitmap is made transparent and given to both remove buttons, replacing the
                // image the designer assigned.
                System.Drawing.Bitmap _Bitmap = SmartClientResources.delete;
                _Bitmap.MakeTransparent();
                btn_RemoveAddress.Image = _Bitmap;
                btn_RemovePhone.Image = _Bitmap;

                //populating the Combo Boxes
                Util.PopulateTypes("2130", ref cmb_Title, true);
                // Each combo box is filled by Util.PopulateTypes from a category code; later code
                // casts the items to ComboboxItem, so these lists must hold that type.
                Util.PopulateTypes("2131", ref cmb_Suffix, true);
                Util.PopulateTypes("178", ref cmb_Source, true);
                Util.PopulateTypes("179", ref cmb_SubSource, true);
                Util.PopulateTypes("5", ref cmb_Type, true);
                Util.PopulateTypes("325", ref cmb_SubType, true);
                Util.PopulateTypes("7", ref cmb_Gender, true);
                Util.PopulateTypes("8", ref cmb_MaritalStatus, true);

                // Captured here rather than in the constructor so the values match the form after
                // it has been laid out and shown.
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

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // The inner catch only logs, so if building the referral throws, control still
                    // reaches the line that sets DialogResult to OK.
                    _oReferral = new ContactInfo();
                    //Validation

                    #region Validation
                    if (rdb_Type_Contact.Checked && string.IsNullOrEmpty(txt_Referral_FName.Text.Trim()))
                    {
                        // The name is required only in contact mode; the early return leaves the
                        // dialog open, focuses the field and paints it yellow.
                        MessageBox.Show(ResourceHelper.MSG_LASTNAME, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txt_Referral_FName.Focus();
                        txt_Referral_FName.BackColor = Color.FromArgb(255, 255, 0);
                        return;
                    }

                    // The business name is required only in business mode; its yellow highlight is
                    // cleared when the Business radio changes.
                    if (rdb_Type_Business.Checked && string.IsNullOrEmpty(txt_Referral_BusinessName.Text.Trim()))
                    {
                        MessageBox.Show(ResourceHelper.MSG_BUSINESSNAME, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txt_Referral_BusinessName.Focus();
                        txt_Referral_BusinessName.BackColor = Color.FromArgb(255, 255, 0);
                        return;
                    }

                    #endregion

                    #region Setting the Properties
                    if (rdb_Type_Contact.Checked)
                    {
                        // ContactType is "1" for a person and "2" for a business.
                        _oReferral.ContactType = "1";

                        #region Logic to Spilt Name into First Name,Middle Name, Last Name
                        string _sFirstName = string.Empty;
                        string _sMiddleName = string.Empty;
                        string _sLastName = string.Empty;
                        string _sFullName = string.Empty;

                        // Splitting on single spaces: "Ana Maria Souza" gives first "Ana", middle
                        // "Maria", last "Souza". A single word such as "Souza" sets only FullName
                        // and leaves the three parts empty. Repeated spaces produce empty pieces,
                        // which add only blanks to the middle name that TrimStart removes.
                        string[] _sFullNameString = txt_Referral_FName.Text.Trim().Split(' ');
                        _sFullName = txt_Referral_FName.Text.Trim();
                        if (_sFullNameString.Length == 1)
                        {
                            _sFullName = _sFullNameString[0];
                        }
                        else
                        {
                            // Every piece between the first and the last is joined into the middle
                            // name, so "A B C D" yields middle "B C".
                            for (int i = 1; i < _sFullNameString.Length - 1; i++)
                            {
                                if (_sFullNameString[i] != null)
                                {
                                    _sMiddleName = _sMiddleName + " " + _sFullNameString[i];
                                }
                            }
                            _sMiddleName = _sMiddleName.TrimStart();
                            _sFirstName = _sFullNameString[0] != null ? _sFullNameString[0] : string.Empty;
                            _sLastName = _sFullNameString[_sFullNameString.Length - 1] != null ? _sFullNameString[_sFullNameString.Length - 1] : string.Empty;
                        }
                        _oReferral.FirstName = _sFirstName;
                        _oReferral.MiddleName = _sMiddleName;
                        _oReferral.LastName = _sLastName;
                        _oReferral.FullName = _sFullName;
                        #endregion

                        // Gender and marital status store the item's Value, whereas Source, Type
                        // and their subtypes further down store the item's Text.
                        _oReferral.Gender = cmb_Gender.Items.Count > 0 ? (cmb_Gender.SelectedItem as ComboboxItem).Value.ToString() : string.Empty;
                        // The birth date is formatted in local time, unlike the license expiry
                        // date below, which is converted to UTC before formatting.
                        _oReferral.Dob = dt_DOB.Value.ToString("yyyy-MM-dd");
                        _oReferral.EmailAddress = txt_Referral_Email.Text.Trim();
                        _oReferral.LicenseNum = txt_Referral_License.Text.Trim();

                        // Title and suffix combos are editable: a selected list item's Text is
                        // used first, otherwise whatever was typed, otherwise an empty string.
                        if (cmb_Title.SelectedItem is ComboboxItem && cmb_Title.Items.Count > 0)
                            _oReferral.Title = (cmb_Title.SelectedItem as ComboboxItem).Text.ToString();
                        else if (!string.IsNullOrEmpty(cmb_Title.Text))
                            _oReferral.Title = cmb_Title.Text;
                        else
                            _oReferral.Title = string.Empty;

                        if (cmb_Suffix.SelectedItem is ComboboxItem && cmb_Suffix.Items.Count > 0)
                            _oReferral.Suffix = (cmb_Suffix.SelectedItem as ComboboxItem).Text.ToString();
                        else if (!string.IsNullOrEmpty(cmb_Suffix.Text))
                            _oReferral.Suffix = cmb_Suffix.Text;
                        else
                            _oReferral.Suffix = string.Empty;

                        _oReferral.Greeting = txt_Referral_Greeting.Text.Trim();
                        _oReferral.MaritalStatus = cmb_MaritalStatus.Items.Count > 0 ? (cmb_MaritalStatus.SelectedItem as ComboboxItem).Value.ToString() : string.Empty;

                        #region SSN Format
                        // Removes the dots, dashes and slashes that TextBox_IDNumber_Leave
                        // inserts, so "111.222.333-44" is stored as "11122233344".
                        string _sSSN = txt_Referral_SS.Text.Trim();
                        _sSSN = _sSSN.Replace(".", string.Empty);
                        _sSSN = _sSSN.Replace("-", string.Empty);
                        _sSSN = _sSSN.Replace("/", string.Empty);
                        _oReferral.TaxID = _sSSN;
                        #endregion

                        _oReferral.LicenseExpDate = dt_LicenseExp.Value.ToUniversalTime().ToString("yyyy-MM-dd");
                        _oReferral.CompanyName = txt_Employer.Text.Trim();
                        _oReferral.JobTitle = txt_JobTitle.Text.Trim();
                    }
                    else if (rdb_Type_Business.Checked)
                    {
                        _oReferral.ContactType = "2";
                        // A business name is stored in LastName; first and middle names stay unset
                        // for businesses.
                        _oReferral.LastName = txt_Referral_BusinessName.Text.Trim();
                        _oReferral.EmailAddress = txt_Referral_BusinessEmail.Text.Trim();
                        #region TaxID Format
                        // Same stripping as the CPF, so "11.222.333/4444-55" becomes
                        // "11222333444455".
                        string _sTaxID = txt_Referral_TaxID.Text.Trim();
                        _sTaxID = _sTaxID.Replace(".", string.Empty);
                        _sTaxID = _sTaxID.Replace("-", string.Empty);
                        _sTaxID = _sTaxID.Replace("/", string.Empty);
                        _oReferral.TaxID = _sTaxID;
                        #endregion
                    }

                    // These four lookups and the fields below apply to both contact and business
                    // referrals.
                    _oReferral.Source = cmb_Source.Items.Count > 0 ? (cmb_Source.SelectedItem as ComboboxItem).Text.ToString() : string.Empty;
                    _oReferral.SubSource = cmb_SubSource.Items.Count > 0 ? (cmb_SubSource.SelectedItem as ComboboxItem).Text.ToString() : string.Empty;
                    _oReferral.Type = cmb_Type.Items.Count > 0 ? (cmb_Type.SelectedItem as ComboboxItem).Text.ToString() : string.Empty;
                    _oReferral.SubType = cmb_SubType.Items.Count > 0 ? (cmb_SubType.SelectedItem as ComboboxItem).Text.ToString() : string.Empty;
                    _oReferral.Remarks = txt_Referral_Remarks.Text.Trim();
                    // Holds only the ID chosen through the advisor link; it is empty when no
                    // advisor was picked.
                    _oReferral.PrimaryAdvisor = _AdvisorID;
                    // The dictionaries are assigned directly, so later edits to them on this form
                    // would also show in the referral.
                    _oReferral.Addresses = _AddressList;
                    _oReferral.Phones = _PhonesList;
                    #endregion
                }
                catch (Exception ex)
                {
                    _siManager.LogException(ex);
                }

                // Setting DialogResult closes the modal form and returns OK to the caller.
                DialogResult = DialogResult.OK;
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
                // The designer also makes this the form's CancelButton, so pressing Escape closes
                // the dialog with Cancel as well.
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Radio buttons in the same container uncheck each other, so this handler runs both when
        /// Business is checked and when it is unchecked by choosing Contact.
        /// </summary>
        private void rdb_Type_Business_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only one of the split container's panels is shown: Panel1 holds the person
                // fields, Panel2 the business fields.
                splitContainer1.Panel1Collapsed = rdb_Type_Business.Checked;
                splitContainer1.Panel2Collapsed = !(rdb_Type_Business.Checked);
                txt_Referral_BusinessName.BackColor = Color.White;

                if (rdb_Type_Business.Checked)
                {
                    // Restores the contact layout first so the 126-pixel shrink below always
                    // starts from the saved baseline and does not pile up across toggles.
                    splitContainer1.Height = SplitContainerHeight;
                    Height = OriginalHeight;
                    panel1.Location = TypePanelLocation;

                    // The split container is cut to 76 pixels; the form height and the two panels
                    // below it move up 126 pixels to close the gap, e.g. a 616-pixel-tall client
                    // area shrinks to 490.
                    splitContainer1.Height = 76;
                    Height = Height - 126;
                    panel1.Location = new Point(panel1.Location.X, panel1.Location.Y - 126);
                    panel_Remarks.Location = new Point(panel_Remarks.Location.X, panel_Remarks.Location.Y - 126);
                }
                else
                {
                    // Back in contact mode every measure returns to the values saved in Load.
                    splitContainer1.Height = SplitContainerHeight;
                    Height = OriginalHeight;
                    panel1.Location = TypePanelLocation;
                    panel_Remarks.Location = RemarksPanelLocation;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_AddPhone_Click(object sender, EventArgs e)
        {
            try
            {
                Form_AddPhone _AddPhone = new Form_AddPhone();
                _AddPhone.IsPreferred = CheckPhonePreferred;
                if (_AddPhone.ShowDialog() == DialogResult.OK)
                {
                    // Only one phone may be preferred: a new preferred phone clears the flag on
                    // every phone already in the list.
                    if (_AddPhone.Phone.Preferred && _PhonesList.Count >= 1)
                    {
                        foreach (Phone _oPhone in _PhonesList.Values)
                        {
                            _oPhone.Preferred = false;
                        }
                    }
                    // Dictionary.Add throws on a key already present; the catch below would log
                    // that.
                    _PhonesList.Add(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(4), _AddPhone.Phone);
                    // With exactly one preferred phone the next dialog gets false; with none,
                    // true.
                    CheckPhonePreferred = _PhonesList.Where(x => x.Value.Preferred == true).Count() == 1 ? false : true;

                    PopulatePhonesGrid();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_RemovePhone_Click(object sender, EventArgs e)
        {
            try
            {
                // The three guards return silently when the grid is empty or has no current or
                // selected row.
                if (grv_Phones.Rows.Count <= 0)
                {
                    return;
                }
                if (grv_Phones.CurrentRow == null)
                {
                    return;
                }
                if (grv_Phones.SelectedRows[0].Index < 0)
                {
                    return;
                }
                // Reads the hidden key column, so the column name must match the RandomID property
                // in PopulatePhonesGrid.
                string str = grv_Phones.SelectedRows[0].Cells["RandomID"].Value.ToString();
                _PhonesList.Remove(str);
                PopulatePhonesGrid();
                grv_Phones.Refresh();
                // Removing the only preferred phone leaves none, which sets the flag back to true
                // for the next add.
                CheckPhonePreferred = _PhonesList.Where(x => x.Value.Preferred == true).Count() == 1 ? false : true;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_AddAddress_Click(object sender, EventArgs e)
        {
            try
            {
                Form_AddAddress _AddAddress = new Form_AddAddress();
                _AddAddress.IsPreferred = CheckAddressPreferred;
                if (_AddAddress.ShowDialog() == DialogResult.OK)
                {
                    // Same single-preferred rule as for phones: a new preferred address clears the
                    // flag on all existing addresses.
                    if (_AddAddress.Address.Preferred && _AddressList.Count >= 1)
                    {
                        foreach (Address _oAddress in _AddressList.Values)
                        {
                            _oAddress.Preferred = false;
                        }
                    }
                    _AddressList.Add(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(4), _AddAddress.Address);
                    CheckAddressPreferred = _AddressList.Where(x => x.Value.Preferred == true).Count() == 1 ? false : true;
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
                if (grv_Address.Rows.Count <= 0)
                {
                    return;
                }
                if (grv_Address.CurrentRow == null)
                {
                    return;
                }
                if (grv_Address.SelectedRows[0].Index < 0)
                {
                    return;
                }
                // Relies on the RandomID column that PopulateAddressGrid hides.
                string str = grv_Address.SelectedRows[0].Cells["RandomID"].Value.ToString();
                _AddressList.Remove(str);
                PopulateAddressGrid();
                CheckAddressPreferred = _AddressList.Where(x => x.Value.Preferred == true).Count() == 1 ? false : true;
                grv_Address.Refresh();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void Linklbl_Referral_Advisor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // SearchContact fills the name and ID through the ref arguments.
                Util.SearchContact(ref _AdvisorName, ref _AdvisorID, eContactSearchType.ADVISOR);
                txt_Referral_Advisor.Text = _AdvisorName;
                if (!string.IsNullOrEmpty(_AdvisorID))
                {
                    // Once an advisor is chosen, a zero-length link area leaves the label as plain
                    // text that can no longer be clicked.
                    Linklbl_Referral_Advisor.LinkArea = new LinkArea(0, 0);
                }
                else
                {
                    // An empty ID means no advisor was chosen, so the name is cleared as well to
                    // keep the two in step.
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
        /// Attached to both the CPF and CNPJ text boxes; it branches on the selected radio button,
        /// not on the sender.
        /// </summary>
        private void TextBox_IDNumber_Leave(object sender, EventArgs e)
        {
            try
            {
                if (rdb_Type_Contact.Checked && !string.IsNullOrEmpty(txt_Referral_SS.Text))
                {
                    // Validity is decided by Util.IsValidCPF; an invalid entry is cleared after a
                    // message box.
                    if (Util.IsValidCPF(txt_Referral_SS.Text))
                    {
                        string sSSN = txt_Referral_SS.Text;
                        // Only an eleven-character entry is punctuated: "11122233344" becomes
                        // "111.222.333-44". Text already punctuated has a different length and is
                        // left as typed.
                        if (sSSN.Length == 11)
                        {
                            txt_Referral_SS.Text = sSSN.Substring(0, 3) + "." + sSSN.Substring(3, 3) + "." + sSSN.Substring(6, 3) + "-" + sSSN.Substring(9, 2);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Por favor, insira um CPF válido", ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        txt_Referral_SS.Text = string.Empty;
                    }
                }
                else if (rdb_Type_Business.Checked && !string.IsNullOrEmpty(txt_Referral_TaxID.Text))
                {
                    if (Util.IsValidCNPJ(txt_Referral_TaxID.Text))
                    {
                        string sTaxID = txt_Referral_TaxID.Text;
                        // A fourteen-character entry becomes "11.222.333/4444-55" from
                        // "11222333444455"; other lengths are written back unchanged.
                        if (sTaxID.Length == 14)
                        {
                            sTaxID = sTaxID.Substring(0, 2) + "." + sTaxID.Substring(2, 3) + "." + sTaxID.Substring(5, 3) + "/" + sTaxID.Substring(8, 4) + "-" + sTaxID.Substring(12, 2);
                        }
                        txt_Referral_TaxID.Text = sTaxID;
                    }
                    else
                    {
                        MessageBox.Show("Por favor, insira um CNPJ válido", ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        txt_Referral_TaxID.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Checks if the current user input matches any value in the list
        /// in case-insensitive way.
        /// </summary>
        /// <param name="sender">Object which calls the function</param>
        /// <param name="e">Arguments of the event</param>
        private void comboBox_Leave(object sender, EventArgs e)
        {
            try
            {
                // Attached only to the Suffix combo; each item is cast to ComboboxItem, so any
                // other item type would throw here and be logged.
                ComboBox cmbBox = (ComboBox)sender;
                string valueOfcmb = cmbBox.Text;
                // Picks the first item whose text matches the typed text ignoring case, so typing
                // "jr" selects "Jr" and btn_Ok_Click then reads it as a list item.
                for (int index = 0; index < cmbBox.Items.Count; index++)
                {
                    if (((ComboboxItem)cmbBox.Items[index]).Text.ToString().Equals(valueOfcmb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        cmbBox.SelectedItem = cmbBox.Items[index];
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Adjust the width of the drop down list to automatically fit all
        /// items while dropping down the list.
        /// </summary>
        /// <param name="sender">Object which calls the function</param>
        /// <param name="e">Arguments of the event</param>
        private void AdjustcomboBoxWidth_DropDown(object sender, EventArgs e)
        {
            try
            {
                ComboBox senderComboBox = (ComboBox)sender;
                // Starts from the current drop-down width, so the list only grows and never
                // shrinks below it.
                int width = senderComboBox.DropDownWidth;
                Graphics g = senderComboBox.CreateGraphics();
                Font font = senderComboBox.Font;
                // Room for a scroll bar is added only when there are more items than
                // MaxDropDownItems can show.
                int vertScrollBarWidth =
                    (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;

                //checks if a wider horizontal scrollbar will be displayed to find
                // an item
                foreach (string s in (senderComboBox.Items.Cast<object>().Select(item => item.ToString())))
                {
                    // Each item is measured in the combo's own font; for example a 180-pixel item
                    // with a 17-pixel scroll bar makes a 151-pixel list 197 pixels wide.
                    int newWidth = (int)g.MeasureString(s, font).Width
                        + vertScrollBarWidth;
                    if (width < newWidth)
                    {
                        width = newWidth;
                    }
                }

                senderComboBox.DropDownWidth = width;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Populates the Phone Grid
        /// </summary>
        private void PopulatePhonesGrid()
        {
            try
            {
                // Rebuilds the whole list from the dictionary on every call; the grid's columns
                // are generated from the anonymous type's property names.
                var _data = (from _phone in _PhonesList
                             select new
                             {
                                 // Convert.ToInt64 throws on a number with non-digit characters;
                                 // "{0:###-####}" renders 5551234 as "555-1234", giving for
                                 // example "(11) 555-1234 # 55".
                                 PhoneType = _phone.Value.PhoneTypeText,
                                 Number = "(" + _phone.Value.AreaCode + ") " + string.Format("{0:###-####}", Convert.ToInt64(_phone.Value.Number)) + " # " + _phone.Value.CountryCode,
                                 RandomID = _phone.Key,
                                 Preffered = _phone.Value.Preferred == true ? "Yes" : "No",
                             }).ToList();
                grv_Phones.DataSource = _data;
                // These column names must match the property names above, including the
                // "Preffered" spelling; a mismatch makes the indexer return null.
                grv_Phones.Columns["RandomID"].Visible = false;
                grv_Phones.Columns["Preffered"].HeaderText = ResourceHelper.TXT_PREFERRED;
                grv_Phones.Columns["PhoneType"].HeaderText = ResourceHelper.LBL_PHONETYPE;
                grv_Phones.Columns["Number"].HeaderText = ResourceHelper.LBL_NUMBER;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Populates the Address Grid
        /// </summary>
        private void PopulateAddressGrid()
        {
            try
            {
                // Builds the address rows the same way as the phones, joining street, city and
                // state with commas.
                var _data = (from _Address in _AddressList
                             select new
                             {
                                 AddressType = _Address.Value.AddressTypeText,
                                 Address = _Address.Value.Street + ", " + _Address.Value.City + ", " + _Address.Value.State,
                                 RandomID = _Address.Key,
                                 Preffered = _Address.Value.Preferred == true ? "Yes" : "No",
                             }).ToList();
                grv_Address.DataSource = _data;
                // The key column stays in the data source so the remove handler can read it, but
                // it is hidden from view.
                grv_Address.Columns["RandomID"].Visible = false;
                grv_Address.Columns["AddressType"].HeaderText = ResourceHelper.LBL_ADDRESSTYPE;
                grv_Address.Columns["Address"].HeaderText = ResourceHelper.TXT_ADDRESS;
                grv_Address.Columns["Preffered"].HeaderText = ResourceHelper.TXT_PREFERRED;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Initilizes the Labels on the form based on the language
        /// </summary>
        private void InitilizeLabels()
        {
            try
            {
                //Labels
                lbl_Referral_FName.Text = "Nome de Contato";
                // Most texts come from ResourceHelper; the contact name, CPF and CNPJ labels are
                // fixed strings.
                lbl_Referral_Email.Text = ResourceHelper.TXT_SPTYPE_EMAIL;
                lbl_Referral_Title.Text = ResourceHelper.LBL_REFERRAL_TITLE;
                lbl_Referral_Greeting.Text = ResourceHelper.LBL_REFERRAL_GREETING;
                lbl_Referral_Suffix.Text = ResourceHelper.LBL_REFERRAL_SUFFIX;
                lbl_Referral_Gender.Text = ResourceHelper.LBL_REFERRAL_GENDER;
                lbl_Maritalstatus.Text = ResourceHelper.LBL_REFERRAL_MARITAL;
                lbl_Referral_DOB.Text = ResourceHelper.LBL_REFERRAL_DOB;
                lbl_Referral_SS.Text = "CPF";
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

                // The asterisk marks the business name as required, which btn_Ok_Click enforces in
                // business mode.
                lbl_Referral_BusinessName.Text = ResourceHelper.LBL_REFERRAL_BUSINESSNAME + " *";
                lbl_Referral_BusinessEmail.Text = ResourceHelper.TXT_SPTYPE_EMAIL;
                lbl_Referral_TaxID.Text = "CNPJ";

                //Tooltips
                toolTip_Buttons.SetToolTip(btn_AddAddress, ResourceHelper.TOOLTIP_ADDADDRESS);
                // Tooltips are needed because the add and remove buttons show only icons.
                toolTip_Buttons.SetToolTip(btn_RemoveAddress, ResourceHelper.TOOLTIP_REMOVEADDRESS);
                toolTip_Buttons.SetToolTip(btn_AddPhone, ResourceHelper.TOOLTIP_ADDPHONE);
                toolTip_Buttons.SetToolTip(btn_RemovePhone, ResourceHelper.TOOLTIP_REMOVEPHONE);

                //Buttons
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
    }
}
