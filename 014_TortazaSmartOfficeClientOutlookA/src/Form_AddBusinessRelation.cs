/*
 * Links two contacts under a chosen role by sending an insert request to the server. The caller
 * sets BusinessName and RelatedName for display and the two ids for the request before showing the
 * form. The load handler localizes the captions, shows the names in read-only boxes and fills the
 * role list. OK fills the request template for Constants.InsertBusinessRelation, sends it through
 * SIManager and closes with OK only when the response status is OK; exceptions are logged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_AddBusinessRelation : Form
    {
        SIManager _siManager = SIManager.Instance;
        internal string RelatedName { get; set; }
        internal string BusinessName { get; set; }
        /// <summary>
        /// Both ids are read only in the OK handler, where RelatedtoContactid fills placeholder {0}
        /// and Contactid fills {1} of the request template.
        /// </summary>
        internal string RelatedtoContactid { get; set; }
        internal string Contactid { get; set; }

        #region ClassConstructor
        public Form_AddBusinessRelation()
        {
            InitializeComponent();
        }
        #endregion

        #region EventsSection
        /// <summary>
        /// Handles load event for Add Business Relation form.
        /// </summary>       
        private void Form_AddBusinessRelation_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartClientResources.ezlogo;
                Text = ResourceHelper.TXT_ADDBUSINESSRELATION;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL;
                button_OK.Text = ResourceHelper.BTN_OK;
                grp_BusinessRelationDet.Text = ResourceHelper.GRP_BUSINESSRELATIONDET;
                lbl_BusinessName.Text = ResourceHelper.LBL_BUSINESSNAME;
                lbl_RelatedName.Text = ResourceHelper.LBL_RELATEDCONTACT;
                lbl_Role.Text = ResourceHelper.LBL_ROLE;
                txt_BusinessName.Text = BusinessName;
                txt_RelatedName.Text = RelatedName;
                PopulateRoles();

            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        /// <summary>
        /// Populates Role Dropdown.
        /// </summary>
        private void PopulateRoles()
        {
            try
            {
                // The inner try logs a lookup failure here, so the captions and names already set
                // by the load handler stay in place.
                Util.PopulateTypes("134", ref Cmb_Roles, false);
            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        /// <summary>
        /// Handles click event on Ok button .
        /// </summary>   
        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                string _strRequest = _siManager.GetRequestxml(Constants.InsertBusinessRelation).InnerXml;
                // Order matches the template placeholders: related id, contact id, then the
                // selected role's Value as text for {2}.
                object[] _value = { RelatedtoContactid, Contactid,(Cmb_Roles.SelectedItem as ComboboxItem).Value.ToString() };
                // Any literal brace in the template text would be read as a format item; a
                // malformed one makes string.Format throw, which is caught and logged below.
                _strRequest = string.Format(_strRequest, _value);

                _siManager.SendFile(_strRequest);

                // When the status is not OK nothing is shown and DialogResult stays unset, so the
                // dialog remains open for another try or Cancel.
                if (_siManager.IsResponseStatusOK)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    return;
                }
            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        /// <summary>
        /// Handles Click event on cancel button
        /// </summary>   
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            catch (System.Exception exception)
            {
                _siManager.LogException(exception);
            }
        }
        #endregion
    }
}
