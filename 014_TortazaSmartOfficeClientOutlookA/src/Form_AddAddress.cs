/*
 * Collects one address in a modal dialog and returns it through the Address property. A caller
 * sets IsPreferred, and may set Address, before showing the form. The load handler localizes the
 * captions, fills the address type list and copies IsPreferred into the checkbox. On OK the
 * trimmed field values are written into the held Address object and DialogResult becomes OK, which
 * ends ShowDialog; Cancel sets Cancel instead. Exceptions in either handler are logged through the
 * shared SIManager instance, not shown to the user.
 */
#region ---------------------Imports-----------------------
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    #region class definition
    public partial class Form_AddAddress : Form
    {
        #region --------------privateVariableDeclaration--------------

        /// <summary>
        /// Read only once, in the load handler, so it must be set before the form is shown; later
        /// changes never reach the checkbox.
        /// </summary>
        internal bool IsPreferred { get; set; }
        SIManager _siManager = SIManager.Instance;
        /// <summary>
        /// Filled in place on OK, so a caller that assigns its own Address first gets that object
        /// updated; its type fields keep their earlier values when no type is selected.
        /// </summary>
        Address _oAddress = new Address();
        internal Address Address { get { return _oAddress; } set { _oAddress = value; } }
        #endregion
        #region  ___________________ClassConstructor_________________
        public Form_AddAddress()
        {
            InitializeComponent();
        }
        #endregion

        #region EventsSection

        /// <summary>
        /// Handles load event for Add Address form.
        /// </summary>       
        private void Form_AddAddress_Load(object sender, EventArgs e)
        {
            try
            {

                Text = ResourceHelper.TOOLTIP_ADDADDRESS;

                this.Icon = SmartClientResources.ezlogo;
                // Fills the type list from the lookup keyed "16"; the OK handler reads the type
                // only from items that are ComboboxItem.
                Util.PopulateTypes("16", ref cmb_AdressType, false);

                btn_Cancel.Text = ResourceHelper.BTN_CANCEL;
                btn_Ok.Text = ResourceHelper.BTN_OK;
                grp_Address.Text = ResourceHelper.GRP_REFERRAL_ADDRESSES;
                lbl_AddressLine1.Text = ResourceHelper.LBL_ADDRESSLINE1;
                lbl_AddressType.Text = ResourceHelper.LBL_ADDRESSTYPE;
                lbl_City.Text = ResourceHelper.LBL_CITY;
                lbl_Country.Text = ResourceHelper.LBL_COUNTRY;
                lbl_State.Text = ResourceHelper.LBL_STATE;
                lbl_Zip.Text = ResourceHelper.LBL_ZIP;
                lbl_Preferred.Text = ResourceHelper.LBL_PREFERRED_ADDRESS;
                // Runs last in the try block, so if an earlier caption assignment throws, the
                // checkbox keeps its designer default of unchecked.
                Chk_Preffered.Checked = this.IsPreferred;
            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        /// <summary>
        /// Handles click event on Ok button .
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Rejects the entry only when street and city are both blank after trimming;
                // either one is enough, e.g. an empty street with city "  Springfield " passes and
                // stores "Springfield".
                if (string.IsNullOrEmpty(txt_City.Text.Trim()) && string.IsNullOrEmpty(txt_AddressLine1.Text.Trim()))
                {
                    MessageBox.Show(ResourceHelper.MSG_INVALIDADDRESS, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txt_AddressLine1.Focus();
                    // Returning before DialogResult is set keeps the dialog open so the user can
                    // correct the fields.
                    return;
                }
                _oAddress.Street = txt_AddressLine1.Text.Trim();
                _oAddress.City = txt_City.Text.Trim();
                _oAddress.State = txt_State.Text.Trim();
                _oAddress.Country = txt_Country.Text.Trim();
                _oAddress.Zip = txt_Zip.Text.Trim();
                // With no type to select (an empty type lookup) the type is left empty and the
                // preferred flag is still taken.
                if (cmb_AdressType.SelectedItem is ComboboxItem)
                {
                    _oAddress.AddressType = (cmb_AdressType.SelectedItem as ComboboxItem).Value.ToString();
                    _oAddress.AddressTypeText = (cmb_AdressType.SelectedItem as ComboboxItem).Text;
                }
                _oAddress.Preferred = Chk_Preffered.Checked;
            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Handles Click event on cancel button
        /// </summary>       
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

    }
    #endregion

}
