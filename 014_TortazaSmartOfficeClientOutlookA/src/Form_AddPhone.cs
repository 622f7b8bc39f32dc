/*
 * Dialog that collects one phone number into a Phone object the caller reads after it closes. The
 * caller may set IsPreferred beforehand to preset the checkbox; Load fills the type list through
 * Util.PopulateTypes and sets the label texts. OK refuses an empty number, copies the trimmed
 * fields, type and preferred flag into the Phone, and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_AddPhone : Form
    {
        SIManager _siManager = SIManager.Instance;

        /// <summary>
        /// Filled in place by OK; assigning Phone before showing makes the dialog write into the
        /// caller's own instance.
        /// </summary>
        private Phone _oPhone = new Phone();
        internal Phone Phone
        {
            get
            {
                return _oPhone;
            }
            set
            {
                _oPhone = value;
            }
        }

        internal bool IsPreferred { get; set; }
        
        public Form_AddPhone()
        {
            InitializeComponent();
        }

        private void Form_AddPhone_Load(object sender, EventArgs e)
        {
            try
            {
                Text = ResourceHelper.TOOLTIP_ADDPHONE;

                Icon = SmartClientResources.ezlogo;

                Util.PopulateTypes("17", ref cmb_PhoneType,false);

                btn_Cancel.Text = ResourceHelper.BTN_CANCEL;
                btn_Ok.Text = ResourceHelper.BTN_OK;

                grpBox_Phone.Text = ResourceHelper.GRP_REFERRAL_PHONES;
                lbl_AreaCode.Text = ResourceHelper.LBL_AREACODE;
                lbl_PhoneType.Text = ResourceHelper.LBL_PHONETYPE;
                lbl_CountryCode.Text = ResourceHelper.LBL_COUNTRYCODE;
                lbl_Number.Text = ResourceHelper.LBL_NUMBER;
                lbl_Preferred.Text = ResourceHelper.LBL_PREFERREDPHONE;
                Chk_Preffered.Checked = IsPreferred;
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the number is required; area and country codes may be empty. A
                // whitespace-only number counts as empty, and the form stays open with focus on
                // the number box.
                if (String.IsNullOrEmpty(txt_Number.Text.Trim()))
                {
                    MessageBox.Show(ResourceHelper.MSG_INVALIDPHONE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txt_Number.Focus();
                    return;
                }

                _oPhone.AreaCode = txt_AreaCode.Text.Trim();
                _oPhone.CountryCode = txt_CountryCode.Text.Trim();
                _oPhone.Number = txt_Number.Text.Trim();
                // With no type selected, PhoneType and PhoneTypeText keep whatever the Phone
                // already held.
                if (cmb_PhoneType.SelectedItem is ComboboxItem)
                {
                    _oPhone.PhoneType = (cmb_PhoneType.SelectedItem as ComboboxItem).Value.ToString();
                    _oPhone.PhoneTypeText = (cmb_PhoneType.SelectedItem as ComboboxItem).Text;
                }
                _oPhone.Preferred = Chk_Preffered.Checked;
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
            // Set outside the try, so the dialog closes with OK even when copying the fields threw
            // and was logged.
            DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void txt_Field_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Backspace (char 8) is let through so digits can still be deleted.
                if (e.KeyChar == 8)//backspace
                {
                    e.Handled = false;
                    return;
                }
                int vValue = 0;
                // Parsing a single character succeeds only for a digit, so every other key,
                // including '+', '-' and space, is suppressed.
                e.Handled = !int.TryParse(e.KeyChar.ToString(), out vValue);
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }
    }
}
