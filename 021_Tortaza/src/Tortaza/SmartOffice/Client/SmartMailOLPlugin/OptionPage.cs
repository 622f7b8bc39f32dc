/*
 * A WinForms user control that acts as an Outlook property page for posting options. Check boxes
 * pick which address fields are matched and which open record kinds show a name, and two radio
 * groups pick the behaviour for mail sent from Outlook and from SmartOffice. On Load it can fetch
 * the hosting PropertyPageSite by reflection, then InitDialog sets images and localized text and
 * LoadSettings fills the controls from Util.GetPostingOption. Each wired control change goes
 * through SetDirty, which notifies either the Outlook site or PageDirty subscribers, and Apply
 * writes the controls back through SaveSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;





namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    public partial class OptionPage : UserControl, Microsoft.Office.Interop.Outlook.PropertyPage
    {
        /// <summary>
        /// Set only by SetDirty and read by the host through Dirty.
        /// </summary>
        private Boolean m_IsDirty;
        /// <summary>
        /// True from construction until OptionPage_Load finishes, so CheckedChanged events raised
        /// while LoadSettings fills the controls are not counted as user edits.
        /// </summary>
        private Boolean m_IsLoading;
        /// <summary>
        /// Chooses whether Load fetches the Outlook site and whether SetDirty notifies that site or
        /// raises PageDirty.
        /// </summary>
        private Boolean m_OutlookOptions;
        /// <summary>
        /// Assigned only in OptionPage_Load when m_OutlookOptions is true, and otherwise stays
        /// null.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.PropertyPageSite oPropPageSite;
        /// <summary>
        /// Created once in the constructor and shown modally on each button click, so the same form
        /// instance is reused.
        /// </summary>
        FormAdvancedOptions m_FormAdancedOptions;

        public OptionPage()
        {
            InitializeComponent();
            
            m_IsDirty = false;
            m_IsLoading = true;
            m_OutlookOptions = true;
            m_FormAdancedOptions = new FormAdvancedOptions();
        }

        /// <summary>
        /// Write-only, and it must be set before the Load event to change how the site is looked up
        /// and how dirty changes are reported.
        /// </summary>
        public Boolean InOutlookOptionPage
        {
            set{ m_OutlookOptions = value;}
        }

        private void OptionPage_Load(object sender, EventArgs e)
        {
            // Reflection path: the internal UnsafeNativeMethods type is located in
            // System.Windows.Forms, its nested IOleObject interface is taken, and GetClientSite is
            // invoked on this control. The result is cast to the Outlook PropertyPageSite.
            // Type.GetType is called with throwOnError true, so a lookup failure throws out of
            // Load before InitDialog runs and before m_IsLoading is cleared.
            if (m_OutlookOptions == true)
            {
                Type t = typeof(object);
                string s = t.Assembly.CodeBase;
                s = Regex.Replace(s, "mscorlib.dll", "System.Windows.Forms.dll");
                s = Regex.Replace(s, "file:///", "");
                AssemblyName asmName = AssemblyName.GetAssemblyName(s);
                string name = asmName.FullName;
                string quName = Assembly.CreateQualifiedName(name, "System.Windows.Forms.UnsafeNativeMethods");
                Type type = Type.GetType(quName, true, true);
                Type OleObjType = type.GetNestedType("IOleObject");
                MethodInfo mi = OleObjType.GetMethod("GetClientSite");
                oPropPageSite = (Microsoft.Office.Interop.Outlook.PropertyPageSite)mi.Invoke(this, null);
            }
            // Runs while m_IsLoading is still true, so the Checked values set by LoadSettings do
            // not mark the page dirty.
            InitDialog();
            m_IsLoading = false;
        }
        #region Outlook Property Page Implementation
        //
        // This is a wrapper around the actual property page Dirty flag
        //
        public bool Dirty
        {
            get
            {
                return m_IsDirty;
            }
        }

        /// <summary>
        /// Called by Outlook when the user confirms the options; it saves but leaves m_IsDirty as
        /// it is.
        /// </summary>
        public void Apply()
        {
            SaveSettings();
        }

        /// <summary>
        /// Leaves both ref arguments unchanged.
        /// </summary>
        public void GetPageInfo(ref string HelpFile, ref int HelpContext)
        {
        }

        /// <summary>
        /// -518 is the standard OLE DISPID for Caption, the dispatch id through which the host
        /// reads the tab title.
        /// </summary>
        [DispId(-518)]
        public string Caption
        {
            get
            {
                return ResourceHelper.OptionPageTitle;
            }
        }

        #endregion


        /// <summary>
        /// Replaces the designer images with transparent versions and the designer text with
        /// localized strings, then loads the stored values. Any exception is swallowed, so the page
        /// can show with only part of this done.
        /// </summary>
        private void InitDialog()
        {
            try
            {
                pictureBox1.Image = Util.GetTransparentImage(Resource.OutlookIcon);
                pictureBox2.Image = Util.GetTransparentImage(Resource.EZLogo);
                pictureBox3.Image = Util.GetTransparentImage(Resource.Selection);

                radio_Auto_Conf_1.Text = ResourceHelper.RadioText1;
                radio_Auto_NoConf_1.Text = ResourceHelper.RadioText2;
                radio_Manual_1.Text = ResourceHelper.RadioText3;

                radio_Auto_Conf_2.Text = ResourceHelper.RadioText1;
                radio_Auto_NoConf_2.Text = ResourceHelper.RadioText2;
                radio_Manual_2.Text = ResourceHelper.RadioText3;

                checkBox_To.Text = ResourceHelper.CheckBoxText_To;
                checkBox_Bcc.Text = ResourceHelper.CheckBoxText_Bcc;
                checkBox_Cc.Text = ResourceHelper.CheckBoxText_Cc;
                checkBox_From.Text = ResourceHelper.CheckBoxText_From;
                btnAdvancedOptions.Text = ResourceHelper.BtnAdvancedOptions_Text;
                checkBox_Contact.Text = ResourceHelper.CheckBoxText_Contact;
                checkBox_Opportunity.Text = ResourceHelper.CheckBoxText_Opportunity;
                label_Display.Text = ResourceHelper.label_Display;
                lblFields.Text = ResourceHelper.LBL_SelectFields;
                lblSentFrmOL.Text = ResourceHelper.LBL_SentFromOL;
                lblSentFrmSO.Text = ResourceHelper.LBL_SentFromSO;
                label_Match.Text = ResourceHelper.LBL_MatchEmailAdds;
                checkBox_PolicyPCM.Text = ResourceHelper.CheckBox_PolicyPCM;
                
                LoadSettings();
                
            }
            catch (Exception exc)
            {
                // General error while displaying the setting UI.
            }
        }
        /// <summary>
        /// Fills each check box from its stored "posting option". When a value is empty or missing,
        /// To, Cc and From default to checked and Bcc, Contact, Opportunity and PolicyPCM default
        /// to unchecked.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                string option = string.Empty;

                option = Util.GetPostingOption(Setting.key_TO);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_To.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_To.Checked = true;
                }

                option = Util.GetPostingOption(Setting.key_BCC);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_Bcc.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_Bcc.Checked =false;
                }

                option = Util.GetPostingOption(Setting.key_CC);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_Cc.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_Cc.Checked = true;
                }

                option = Util.GetPostingOption(Setting.key_FROM);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_From.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_From.Checked = true;
                }

                option = Util.GetPostingOption(Setting.key_CONTACT);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_Contact.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_Contact.Checked = false;
                }

                option = Util.GetPostingOption(Setting.key_OPPORTUNITY);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_Opportunity.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_Opportunity.Checked = false;
                }

                option = Util.GetPostingOption(Setting.key_POLICYPCM);
                if (!string.IsNullOrEmpty(option))
                {
                    this.checkBox_PolicyPCM.Checked = Util.ToBool(option);
                }
                else
                {
                    this.checkBox_PolicyPCM.Checked = false;
                }
                
                // Each radio group is stored as one bit code: 1 is Auto_Conf, 2 is Auto_NoConf and
                // 4 is Manual, with 1 as the default. Masking with 0x07 keeps the low three bits,
                // so "2" gives 2 & 7 = 2 and checks only Auto_NoConf, while "3" or "0" checks
                // none. A non-numeric value makes Convert.ToInt32 throw, and the catch then leaves
                // the later controls unset.
                int configOption = 1;
                option = Util.GetPostingOption(Setting.key_SENT_FROM_OL);
                if (!string.IsNullOrEmpty(option))
                {
                    configOption = Convert.ToInt32(option);
                }

                int noConflict = 0x07;
                radio_Auto_Conf_1.Checked = ((noConflict & configOption) == 0x01);
                radio_Auto_NoConf_1.Checked = ((noConflict & configOption) == 0x02);
                radio_Manual_1.Checked = ((noConflict & configOption) == 0x04);

                // Reset to 1 so that a missing SmartOffice value falls back to the default instead
                // of reusing the Outlook group's value.
                configOption = 1;
                option = Util.GetPostingOption(Setting.key_SENT_FROM_SO);
                if (!string.IsNullOrEmpty(option))
                {
                    configOption = Convert.ToInt32(option);
                }

                radio_Auto_Conf_2.Checked = ((noConflict & configOption) == 0x01);
                radio_Auto_NoConf_2.Checked = ((noConflict & configOption) == 0x02);
                radio_Manual_2.Checked = ((noConflict & configOption) == 0x04);

                
                // These keys decide only whether the record check boxes can be changed; their
                // Checked states come from the keys read above.
                this.checkBox_Contact.Enabled = Util.ToBool(Util.GetPostingOption(Setting.key_EnableContact));
                this.checkBox_Opportunity.Enabled = Util.ToBool(Util.GetPostingOption(Setting.key_EnableOpportunity));
                this.checkBox_PolicyPCM.Enabled = Util.ToBool(Util.GetPostingOption(Setting.key_EnablePolicyPCM));
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Writes each check box as "1" or "0", the form LoadSettings reads back through
        /// Util.ToBool. Exceptions are swallowed, so a failure part way leaves the earlier keys
        /// written.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                Util.SetPostingOption(Setting.key_TO, this.checkBox_To.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_BCC, this.checkBox_Bcc.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_CC, this.checkBox_Cc.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_FROM, this.checkBox_From.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_CONTACT, this.checkBox_Contact.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_OPPORTUNITY, this.checkBox_Opportunity.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_POLICYPCM, this.checkBox_PolicyPCM.Checked ? "1" : "0");
                

                // Inverse of the decoding in LoadSettings: Conf plus 2 times NoConf plus 4 times
                // Manual. With Manual checked this gives 0 + 0 + 4 = 4, and with no radio checked
                // it gives 0, which reloads with no radio selected.
                int configOption = Convert.ToInt32(radio_Auto_Conf_1.Checked) + 2 * Convert.ToInt32(radio_Auto_NoConf_1.Checked) + 4 * Convert.ToInt32(radio_Manual_1.Checked);
                Util.SetPostingOption(Setting.key_SENT_FROM_OL, Convert.ToString(configOption));

                configOption = Convert.ToInt32(radio_Auto_Conf_2.Checked) + 2 * Convert.ToInt32(radio_Auto_NoConf_2.Checked) + 4 * Convert.ToInt32(radio_Manual_2.Checked);
                Util.SetPostingOption(Setting.key_SENT_FROM_SO, Convert.ToString(configOption));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inside this class an unqualified EventHandler means this delegate, which is why the
        /// designer wiring names System.EventHandler in full.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);
        public event EventHandler PageDirty;

        /// <summary>
        /// Ignores changes made while loading. In Outlook mode it calls OnStatusChange so the site
        /// can query Dirty again, and otherwise it raises PageDirty. A null site or an event with
        /// no subscribers throws NullReferenceException, which the catch swallows.
        /// </summary>
        private void SetDirty()
        {
            try
            {
                if (m_IsLoading == false)
                {
                    m_IsDirty = true;
                    if (m_OutlookOptions)
                        oPropPageSite.OnStatusChange();
                    else
                        this.PageDirty(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region Event Handlers
        /// <summary>
        /// Each CheckedChanged handler below only forwards to SetDirty, so any toggle after loading
        /// marks the page dirty.
        /// </summary>
        private void checkBox_To_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBox_Cc_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

         private void checkBox_Bcc_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBox_From_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBox_PostBody_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }



        /// <summary>
        /// A change of selection inside a radio group raises CheckedChanged on both the old and the
        /// new button, so SetDirty runs twice; it only sets the flag again.
        /// </summary>
        private void radio_Auto_Conf_1_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void radio_Auto_NoConf_1_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void radio_Manual_1_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void radio_Auto_Conf_2_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void radio_Auto_NoConf_2_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void radio_Manual_2_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        #endregion

        /// <summary>
        /// Modal, so this page waits until the advanced options form closes.
        /// </summary>
        private void btnAdvancedOptions_Click(object sender, EventArgs e)
        {
            m_FormAdancedOptions.ShowDialog();
        }

        /// <summary>
        /// The record check boxes are tracked like the address fields, even while LoadSettings has
        /// them disabled.
        /// </summary>
        private void checkBox_Contact_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBox_Opportunity_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBox_PolicyPCM_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

       

        
    }
}
