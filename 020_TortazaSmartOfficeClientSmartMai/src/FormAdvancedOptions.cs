/*
 * Edits posting options through four check boxes. The Load handler sets localized captions and
 * reads each stored "1" or "0" option into its box, and OK writes them back through
 * Util.SetPostingOption before closing. Cancel closes through its designer DialogResult without
 * saving. Whether the add-e-mail box can be changed comes from the server when one is active.
 * Otherwise it comes from a stored disable flag or, if that flag is missing, from a built-in
 * default that is saved at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    internal class FormAdvancedOptions : Form
    {
        #region Constructors
        public FormAdvancedOptions()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Writes the options one call at a time. If a call fails, the error is logged and the
        /// options after it are not written.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Util.SetPostingOption(Setting.key_TAG_CONTACTS, checkBox_TagContacts.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_CONFIRMATION_MSG, checkBox_ConfirmMsg.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_RefreshMap, checkBox_RefreshMap.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_AddEmailToSOContact, checkBox_AddEmailToSOContact.Checked ? "1" : "0");
                // The disable flag is written from whether the add-e-mail box is enabled, not from
                // its check state.
                Util.SetPostingOption(Setting.key_DisableAddEmailToSOContact, (checkBox_AddEmailToSOContact.Enabled) ? "0" : "1");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Sets the check states first, then decides whether the add-e-mail box is enabled, trying
        /// three sources in order.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                checkBox_TagContacts.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_TAG_CONTACTS));
                checkBox_ConfirmMsg.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_CONFIRMATION_MSG));
                checkBox_RefreshMap.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_RefreshMap));
                checkBox_AddEmailToSOContact.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_AddEmailToSOContact));

                // With an active server its setting decides and nothing is read from storage for
                // it. SaveSettings later records the resulting Enabled state.
                if(SIManager.Instance.IsServerActive)
                    checkBox_AddEmailToSOContact.Enabled = !(SIManager.Instance.DisableAddEmailToSOContact);
                else
                {
                    string value = string.Empty;

                    value = Util.GetPostingOption(Setting.key_DisableAddEmailToSOContact);
                    // An empty stored value means the flag was never saved.
                    if(!string.IsNullOrEmpty(value))
                        checkBox_AddEmailToSOContact.Enabled = !(Util.ToBool(value));
                    else
                    {
                        // Enabled is set before SaveSettings because the stored disable flag is
                        // derived from it. Saving here also writes the four check states just
                        // loaded, so the next load finds a non-empty flag.
                        checkBox_AddEmailToSOContact.Enabled = !(Constants.DefVal_DisableAddEmailToSOContact);
                        SaveSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region Objcet Events
        private void FormAdvancedOptions_Load(object sender, EventArgs e)
        {
            this.Text = ResourceHelper.AdavancedOptionsPageTitle;
            groupBox_PostingDlg.Text = ResourceHelper.GRPBOX_POSTING_DLG;
            checkBox_TagContacts.Text = ResourceHelper.CheckBoxText_TagContacts;
            checkBox_ConfirmMsg.Text = ResourceHelper.CheckBoxText_ConfirmationMsg;
            checkBox_RefreshMap.Text = ResourceHelper.checkBoxText_RefreshMap;
            checkBox_AddEmailToSOContact.Text = ResourceHelper.MSG_ADD_EMAIL_SOCONTACT;
            btnOK.Text = ResourceHelper.BtnOK_Text;
            btnCancel.Text = ResourceHelper.BtnCancel_Text;

            LoadSettings();
        }

        /// <summary>
        /// Settings are written before DialogResult closes the form. Enter also lands here because
        /// btnOK is the AcceptButton.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Start Designer Section

        private System.Windows.Forms.GroupBox groupBox_PostingDlg;
        private System.Windows.Forms.CheckBox checkBox_TagContacts;
        private System.Windows.Forms.CheckBox checkBox_ConfirmMsg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox checkBox_RefreshMap;
        private System.Windows.Forms.CheckBox checkBox_AddEmailToSOContact;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdvancedOptions));
            this.groupBox_PostingDlg = new System.Windows.Forms.GroupBox();
            this.checkBox_AddEmailToSOContact = new System.Windows.Forms.CheckBox();
            this.checkBox_RefreshMap = new System.Windows.Forms.CheckBox();
            this.checkBox_ConfirmMsg = new System.Windows.Forms.CheckBox();
            this.checkBox_TagContacts = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox_PostingDlg.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_PostingDlg
            // 
            this.groupBox_PostingDlg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_AddEmailToSOContact);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_RefreshMap);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ConfirmMsg);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_TagContacts);
            this.groupBox_PostingDlg.Location = new System.Drawing.Point(7, 5);
            this.groupBox_PostingDlg.Name = "groupBox_PostingDlg";
            this.groupBox_PostingDlg.Size = new System.Drawing.Size(444, 123);
            this.groupBox_PostingDlg.TabIndex = 0;
            this.groupBox_PostingDlg.TabStop = false;
            this.groupBox_PostingDlg.Text = "Advanced Posting Options";
            // 
            // checkBox_AddEmailToSOContact
            // 
            this.checkBox_AddEmailToSOContact.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_AddEmailToSOContact.Location = new System.Drawing.Point(19, 45);
            this.checkBox_AddEmailToSOContact.Name = "checkBox_AddEmailToSOContact";
            this.checkBox_AddEmailToSOContact.Size = new System.Drawing.Size(418, 17);
            this.checkBox_AddEmailToSOContact.TabIndex = 5;
            this.checkBox_AddEmailToSOContact.Text = "Automatically add recipient\'s e-mail address to contact when posting an e-mail.";
            this.checkBox_AddEmailToSOContact.UseVisualStyleBackColor = true;
            // 
            // checkBox_RefreshMap
            // 
            this.checkBox_RefreshMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_RefreshMap.Location = new System.Drawing.Point(19, 96);
            this.checkBox_RefreshMap.Name = "checkBox_RefreshMap";
            this.checkBox_RefreshMap.Size = new System.Drawing.Size(418, 17);
            this.checkBox_RefreshMap.TabIndex = 3;
            this.checkBox_RefreshMap.Text = "Refresh all dropdown choices (checkbox will clear on successful refresh).";
            this.checkBox_RefreshMap.UseVisualStyleBackColor = true;
            // 
            // checkBox_ConfirmMsg
            // 
            this.checkBox_ConfirmMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_ConfirmMsg.Location = new System.Drawing.Point(19, 70);
            this.checkBox_ConfirmMsg.Name = "checkBox_ConfirmMsg";
            this.checkBox_ConfirmMsg.Size = new System.Drawing.Size(418, 17);
            this.checkBox_ConfirmMsg.TabIndex = 1;
            this.checkBox_ConfirmMsg.Text = "Display confirmation after successfully posting the message.";
            this.checkBox_ConfirmMsg.UseVisualStyleBackColor = true;
            // 
            // checkBox_TagContacts
            // 
            this.checkBox_TagContacts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_TagContacts.Location = new System.Drawing.Point(19, 20);
            this.checkBox_TagContacts.Name = "checkBox_TagContacts";
            this.checkBox_TagContacts.Size = new System.Drawing.Size(418, 17);
            this.checkBox_TagContacts.TabIndex = 0;
            this.checkBox_TagContacts.Text = "Automatically select all SmartOffice Contacts in the message for posting.";
            this.checkBox_TagContacts.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Location = new System.Drawing.Point(277, 133);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(175, 31);
            this.panel1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(16, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(99, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormAdvancedOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(457, 176);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox_PostingDlg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(449, 201);
            this.Name = "FormAdvancedOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SmartMail Options";
            this.Load += new System.EventHandler(this.FormAdvancedOptions_Load);
            this.groupBox_PostingDlg.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
