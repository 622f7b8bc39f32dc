/*
 * Shows a dialog where the user picks which address fields (From, To, Cc, Bcc) to match and how
 * mail from each of two sources is posted, and stores those choices through Util.GetPostingOption
 * and Util.SetPostingOption. On Load, control texts and images come from resources, then
 * LoadSettings fills the check boxes and the two radio groups, and the dirty flag and Apply button
 * are reset. Each check box and radio change handler marks the form dirty and enables Apply. Apply
 * always saves, OK saves only when dirty, and OK and Cancel both dispose the form. Each radio
 * group is stored as one number, 1, 2 or 4, for its checked button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// Dialog for the mail posting options.
    /// </summary>
    internal class PostingOption : Form
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the controls and wires every event
        /// handler used later.
        /// </summary>
        public PostingOption()
        {
            InitializeComponent();
            m_FormAdancedOptions = new FormAdvancedOptions();
        }

        #region ClassMembers

        /// <summary>
        /// Static, so one flag is shared by every PostingOption instance; it is set by the change
        /// handlers, cleared at the end of PostingOption_Load and read by btnOK_Click to decide
        /// whether to save.
        /// </summary>
        private static bool dirty;
        /// <summary>
        /// Created once in the constructor and shown modally by btnAdvanedOptions_Click each time,
        /// so the same instance is reused.
        /// </summary>
        private FormAdvancedOptions m_FormAdancedOptions; 
        #endregion

        #region Private methods

        /// <summary>
        /// @DateAdded      - Apr 21, 2005
        /// @DateChanged    - Apr 26, 2005
        /// @Desc           - Reads the settings from the Application Data Location and attaches it to 
        ///                   UI control.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                // Each check box comes from a stored string converted by Util.ToBool; SaveSettings
                // writes these keys as "1" or "0".
                checkBox_To.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_TO));
                checkBox_Bcc.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_BCC));
                checkBox_Cc.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_CC));
                checkBox_From.Checked = Util.ToBool(Util.GetPostingOption(Setting.key_FROM));

                // 4 is the default when nothing is stored for this group, so its third button,
                // radio_Manual_1, is checked.
                int MainBox = 4;
                string MailResult = string.Empty;
                MailResult = Util.GetPostingOption(Setting.key_SENT_FROM_LN);
                // A non-numeric stored value makes Convert.ToInt32 throw; the catch logs it and
                // the remaining controls keep their designer state.
                if (!string.IsNullOrEmpty(MailResult)) MainBox = Convert.ToInt32(MailResult);
                // Masking with 7 keeps only the low three bits, so a button is checked only when
                // exactly 1, 2 or 4 remains: 9 gives 1 and checks the first button, while 0, 3 or
                // 6 check none. The middle comparison, 7 - (7 - 2), is just 2.
                int MySelection = 7;
                radio_Auto_Conf_1.Checked = ((MySelection & MainBox) == 1);
                radio_Auto_NoConf_1.Checked = ((MySelection & MainBox) == MySelection - (MySelection - 2));
                radio_Manual_1.Checked = ((MySelection & MainBox) == 4);


                // This group defaults to 2, so with nothing stored its middle button,
                // radio_Auto_NoConf_2, is checked.
                MainBox = 2;
                MailResult = Util.GetPostingOption(Setting.key_SENT_FROM_SO);
                if (!string.IsNullOrEmpty(MailResult)) MainBox = Convert.ToInt32(MailResult);

                radio_Auto_Conf_2.Checked = ((MySelection & MainBox) == 1);
                radio_Auto_NoConf_2.Checked = ((MySelection & MainBox) == MySelection - (MySelection - 2));
                radio_Manual_2.Checked = ((MySelection & MainBox) == 4);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// @DateAdded      - Apr 21, 2005
        /// @DateChanged    - Apr 26, 2005
        /// @Desc           - Write the settings to the Application Data Location.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Util.SetPostingOption(Setting.key_TO, checkBox_To.Checked == true ? "1" : "0");
                Util.SetPostingOption(Setting.key_BCC, checkBox_Bcc.Checked == true ? "1" : "0");
                Util.SetPostingOption(Setting.key_CC, checkBox_Cc.Checked == true ? "1" : "0");
                Util.SetPostingOption(Setting.key_FROM, checkBox_From.Checked == true ? "1" : "0");

                // Convert.ToInt32 turns each bool into 1 or 0, and the buttons in one panel are
                // mutually exclusive, so the sum is 1, 2 or 4, or 0 when none is checked;
                // LoadSettings decodes it with the same weights. Example: only radio_Manual_1
                // checked gives 0 + 0 + 4 = 4.
                int MyResult = (Convert.ToInt32(radio_Auto_Conf_1.Checked)) +
                             (2 * Convert.ToInt32(radio_Auto_NoConf_1.Checked)) +
                             (4 * Convert.ToInt32(radio_Manual_1.Checked));
                Util.SetPostingOption(Setting.key_SENT_FROM_LN, Convert.ToString(MyResult));
                MyResult = (Convert.ToInt32(radio_Auto_Conf_2.Checked)) +
                          (2 * Convert.ToInt32(radio_Auto_NoConf_2.Checked)) +
                          (4 * Convert.ToInt32(radio_Manual_2.Checked));
                Util.SetPostingOption(Setting.key_SENT_FROM_SO, Convert.ToString(MyResult));
            }
            catch (Exception ex)
            {
                // Failures are only logged, so keys written before the failure stay written and
                // the caller gets no signal.
                Util.LogException(ex);
            }
        }
        #endregion

        #region Controll Events

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           -   1. Makes the picture box appear transparent.
        ///                     2. Loads the settings into the screen.
        /// </summary>
        private void PostingOption_Load(object sender, EventArgs e)
        {
            try
            {
                #region ResourceHelper
                // The designer already assigns these images; here they are replaced with the
                // results of Util.GetTransparentImage.
                this.pictureBox1.Image = Util.GetTransparentImage(Resource.Notes);
                this.pictureBox2.Image = Util.GetTransparentImage(Resource.Selection);
                this.pictureBox3.Image = Util.GetTransparentImage(Resource.zenrelix);
                this.Text = ResourceHelper.STR_OptionPageTitle;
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
                groupBox1.Text = ResourceHelper.STR_GroupBoxText;
                this.lblSelect.Text = ResourceHelper.STR_SELECT_LABEL;
                this.lblMatch.Text = ResourceHelper.STR_MATCH_LABEL;
                this.lblFrmLN.Text = ResourceHelper.STR_SENT_FROM_LN;
                this.lblFrmSO.Text = ResourceHelper.STR_SENT_FROM_SO;
                this.btnAdvanedOptions.Text = ResourceHelper.BtnAdvancedOptions_Text;
                this.btnOK.Text = ResourceHelper.BtnOK_Text;
                this.btnCancel.Text = ResourceHelper.BtnCancel_Text;
                this.btnApply.Text = ResourceHelper.BTN_APPLY_TEXT;
                #endregion

                // Setting Checked inside LoadSettings raises the CheckedChanged handlers, which
                // mark the form dirty and enable Apply; the two lines after this call undo that,
                // so they must stay after it.
                LoadSettings();

                dirty = false;
                btnApply.Enabled = false;
            }
            catch (Exception ex)
            {
                // An exception in any line above skips LoadSettings and the reset that follows it.
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void radio_Auto_Conf_1_CheckedChanged(object sender, EventArgs e)
        {
            // Any change lands here, including one made by code rather than the user; nothing else
            // shown turns Apply off again except PostingOption_Load.
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void radio_Auto_NoConf_1_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void radio_Manual_1_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void radio_Auto_Conf_2_CheckedChanged(object sender, System.EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void radio_Auto_NoConf_2_CheckedChanged(object sender, System.EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void radio_Manual_2_CheckedChanged(object sender, System.EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void checkBox_To_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void checkBox_Cc_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Dt Added:       Apr 12, 2005
        /// Dt Changed:     Apr 17, 2005
        /// Desc:           Called whenever the setting is changed by the user.
        /// </summary>
        private void checkBox_Bcc_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void checkBox_From_CheckedChanged(object sender, EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Unchanged settings are not rewritten; the form is disposed either way.
            if (PostingOption.dirty)
            {
                // do the OK action
                this.SaveSettings();
            }
            this.Dispose();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Discards edits without calling SaveSettings.
            this.Dispose();
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // Saves whether or not the dirty flag is set.
            this.SaveSettings();
        }

        private void checkBox_TagContacts_CheckedChanged(object sender, System.EventArgs e)
        {
            PostingOption.dirty = true;
            btnApply.Enabled = true;
        }

        private void btnAdvanedOptions_Click(object sender, System.EventArgs e)
        {
            try
            {
                // ShowDialog blocks until the advanced form closes; its dialog result is not read
                // here.
                m_FormAdancedOptions.ShowDialog();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region Dispose and Configuration

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not from a finalizer;
            // base.Dispose then releases the form and its controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostingOption));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAdvanedOptions = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radio_Auto_Conf_1 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_NoConf_1 = new System.Windows.Forms.RadioButton();
            this.radio_Manual_1 = new System.Windows.Forms.RadioButton();
            this.lblFrmLN = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radio_Manual_2 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_Conf_2 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_NoConf_2 = new System.Windows.Forms.RadioButton();
            this.lblFrmSO = new System.Windows.Forms.Label();
            this.lblMatch = new System.Windows.Forms.Label();
            this.lblSelect = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBox_From = new System.Windows.Forms.CheckBox();
            this.checkBox_Bcc = new System.Windows.Forms.CheckBox();
            this.checkBox_Cc = new System.Windows.Forms.CheckBox();
            this.checkBox_To = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAdvanedOptions);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.lblFrmLN);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.lblFrmSO);
            this.groupBox1.Controls.Add(this.lblMatch);
            this.groupBox1.Controls.Add(this.lblSelect);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Location = new System.Drawing.Point(10, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 422);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // btnAdvanedOptions
            // 
            this.btnAdvanedOptions.Location = new System.Drawing.Point(256, 393);
            this.btnAdvanedOptions.Name = "btnAdvanedOptions";
            this.btnAdvanedOptions.Size = new System.Drawing.Size(114, 23);
            this.btnAdvanedOptions.TabIndex = 50;
            this.btnAdvanedOptions.Text = "Advanced Options...";
            this.btnAdvanedOptions.UseVisualStyleBackColor = true;
            this.btnAdvanedOptions.Click += new System.EventHandler(this.btnAdvanedOptions_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Resource.zenrelix;
            this.pictureBox3.Location = new System.Drawing.Point(14, 280);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(36, 34);
            this.pictureBox3.TabIndex = 49;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.Notes;
            this.pictureBox1.Location = new System.Drawing.Point(14, 152);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 34);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radio_Auto_Conf_1);
            this.panel1.Controls.Add(this.radio_Auto_NoConf_1);
            this.panel1.Controls.Add(this.radio_Manual_1);
            this.panel1.Location = new System.Drawing.Point(53, 142);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(343, 97);
            this.panel1.TabIndex = 46;
            // 
            // radio_Auto_Conf_1
            // 
            this.radio_Auto_Conf_1.Location = new System.Drawing.Point(10, 4);
            this.radio_Auto_Conf_1.Name = "radio_Auto_Conf_1";
            this.radio_Auto_Conf_1.Size = new System.Drawing.Size(330, 26);
            this.radio_Auto_Conf_1.TabIndex = 5;
            this.radio_Auto_Conf_1.TabStop = true;
            this.radio_Auto_Conf_1.Text = "radioButton1";
            this.radio_Auto_Conf_1.UseVisualStyleBackColor = true;
            this.radio_Auto_Conf_1.CheckedChanged += new System.EventHandler(this.radio_Auto_Conf_1_CheckedChanged);
            // 
            // radio_Auto_NoConf_1
            // 
            this.radio_Auto_NoConf_1.Location = new System.Drawing.Point(10, 33);
            this.radio_Auto_NoConf_1.Name = "radio_Auto_NoConf_1";
            this.radio_Auto_NoConf_1.Size = new System.Drawing.Size(330, 33);
            this.radio_Auto_NoConf_1.TabIndex = 6;
            this.radio_Auto_NoConf_1.TabStop = true;
            this.radio_Auto_NoConf_1.Text = "radioButton2";
            this.radio_Auto_NoConf_1.UseVisualStyleBackColor = true;
            this.radio_Auto_NoConf_1.CheckedChanged += new System.EventHandler(this.radio_Auto_NoConf_1_CheckedChanged);
            // 
            // radio_Manual_1
            // 
            this.radio_Manual_1.Location = new System.Drawing.Point(10, 68);
            this.radio_Manual_1.Name = "radio_Manual_1";
            this.radio_Manual_1.Size = new System.Drawing.Size(330, 26);
            this.radio_Manual_1.TabIndex = 7;
            this.radio_Manual_1.TabStop = true;
            this.radio_Manual_1.Text = "radioButton3";
            this.radio_Manual_1.UseVisualStyleBackColor = true;
            this.radio_Manual_1.CheckedChanged += new System.EventHandler(this.radio_Manual_1_CheckedChanged);
            // 
            // lblFrmLN
            // 
            this.lblFrmLN.AutoSize = true;
            this.lblFrmLN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrmLN.Location = new System.Drawing.Point(9, 126);
            this.lblFrmLN.Name = "lblFrmLN";
            this.lblFrmLN.Size = new System.Drawing.Size(112, 13);
            this.lblFrmLN.TabIndex = 45;
            this.lblFrmLN.Text = "Sent from Lotus Notes";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radio_Manual_2);
            this.panel2.Controls.Add(this.radio_Auto_Conf_2);
            this.panel2.Controls.Add(this.radio_Auto_NoConf_2);
            this.panel2.Location = new System.Drawing.Point(53, 270);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(343, 97);
            this.panel2.TabIndex = 48;
            // 
            // radio_Manual_2
            // 
            this.radio_Manual_2.Location = new System.Drawing.Point(10, 67);
            this.radio_Manual_2.Name = "radio_Manual_2";
            this.radio_Manual_2.Size = new System.Drawing.Size(330, 26);
            this.radio_Manual_2.TabIndex = 10;
            this.radio_Manual_2.TabStop = true;
            this.radio_Manual_2.Text = "radioButton6";
            this.radio_Manual_2.UseVisualStyleBackColor = true;
            this.radio_Manual_2.CheckedChanged += new System.EventHandler(this.radio_Manual_2_CheckedChanged);
            // 
            // radio_Auto_Conf_2
            // 
            this.radio_Auto_Conf_2.Location = new System.Drawing.Point(10, 4);
            this.radio_Auto_Conf_2.Name = "radio_Auto_Conf_2";
            this.radio_Auto_Conf_2.Size = new System.Drawing.Size(330, 26);
            this.radio_Auto_Conf_2.TabIndex = 8;
            this.radio_Auto_Conf_2.TabStop = true;
            this.radio_Auto_Conf_2.Text = "radioButton4";
            this.radio_Auto_Conf_2.UseVisualStyleBackColor = true;
            this.radio_Auto_Conf_2.CheckedChanged += new System.EventHandler(this.radio_Auto_Conf_2_CheckedChanged);
            // 
            // radio_Auto_NoConf_2
            // 
            this.radio_Auto_NoConf_2.Location = new System.Drawing.Point(10, 33);
            this.radio_Auto_NoConf_2.Name = "radio_Auto_NoConf_2";
            this.radio_Auto_NoConf_2.Size = new System.Drawing.Size(330, 33);
            this.radio_Auto_NoConf_2.TabIndex = 9;
            this.radio_Auto_NoConf_2.TabStop = true;
            this.radio_Auto_NoConf_2.Text = "radioButton5";
            this.radio_Auto_NoConf_2.UseVisualStyleBackColor = true;
            this.radio_Auto_NoConf_2.CheckedChanged += new System.EventHandler(this.radio_Auto_NoConf_2_CheckedChanged);
            // 
            // lblFrmSO
            // 
            this.lblFrmSO.AutoSize = true;
            this.lblFrmSO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrmSO.Location = new System.Drawing.Point(9, 253);
            this.lblFrmSO.Name = "lblFrmSO";
            this.lblFrmSO.Size = new System.Drawing.Size(110, 13);
            this.lblFrmSO.TabIndex = 47;
            this.lblFrmSO.Text = "Sent from SmartOffice";
            // 
            // lblMatch
            // 
            this.lblMatch.Location = new System.Drawing.Point(62, 45);
            this.lblMatch.Name = "lblMatch";
            this.lblMatch.Size = new System.Drawing.Size(304, 31);
            this.lblMatch.TabIndex = 41;
            this.lblMatch.Text = "Match SmartOffice contact records with Lotus Notes E-mail address in the followin" +
                "g fields.";
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelect.Location = new System.Drawing.Point(9, 22);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(64, 13);
            this.lblSelect.TabIndex = 40;
            this.lblSelect.Text = "Select fields";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Resource.Selection;
            this.pictureBox2.Location = new System.Drawing.Point(14, 48);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(36, 34);
            this.pictureBox2.TabIndex = 39;
            this.pictureBox2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBox_From);
            this.panel3.Controls.Add(this.checkBox_Bcc);
            this.panel3.Controls.Add(this.checkBox_Cc);
            this.panel3.Controls.Add(this.checkBox_To);
            this.panel3.Location = new System.Drawing.Point(73, 78);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(283, 28);
            this.panel3.TabIndex = 42;
            // 
            // checkBox_From
            // 
            this.checkBox_From.AutoSize = true;
            this.checkBox_From.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_From.Location = new System.Drawing.Point(1, 8);
            this.checkBox_From.Name = "checkBox_From";
            this.checkBox_From.Size = new System.Drawing.Size(55, 18);
            this.checkBox_From.TabIndex = 1;
            this.checkBox_From.Text = "From";
            this.checkBox_From.UseVisualStyleBackColor = true;
            this.checkBox_From.CheckedChanged += new System.EventHandler(this.checkBox_From_CheckedChanged);
            // 
            // checkBox_Bcc
            // 
            this.checkBox_Bcc.AutoSize = true;
            this.checkBox_Bcc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_Bcc.Location = new System.Drawing.Point(222, 8);
            this.checkBox_Bcc.Name = "checkBox_Bcc";
            this.checkBox_Bcc.Size = new System.Drawing.Size(51, 18);
            this.checkBox_Bcc.TabIndex = 4;
            this.checkBox_Bcc.Text = "Bcc";
            this.checkBox_Bcc.UseVisualStyleBackColor = true;
            this.checkBox_Bcc.CheckedChanged += new System.EventHandler(this.checkBox_Bcc_CheckedChanged);
            // 
            // checkBox_Cc
            // 
            this.checkBox_Cc.AutoSize = true;
            this.checkBox_Cc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_Cc.Location = new System.Drawing.Point(151, 8);
            this.checkBox_Cc.Name = "checkBox_Cc";
            this.checkBox_Cc.Size = new System.Drawing.Size(45, 18);
            this.checkBox_Cc.TabIndex = 3;
            this.checkBox_Cc.Text = "Cc";
            this.checkBox_Cc.UseVisualStyleBackColor = true;
            this.checkBox_Cc.CheckedChanged += new System.EventHandler(this.checkBox_Cc_CheckedChanged);
            // 
            // checkBox_To
            // 
            this.checkBox_To.AutoSize = true;
            this.checkBox_To.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_To.Location = new System.Drawing.Point(80, 8);
            this.checkBox_To.Name = "checkBox_To";
            this.checkBox_To.Size = new System.Drawing.Size(45, 18);
            this.checkBox_To.TabIndex = 2;
            this.checkBox_To.Text = "To";
            this.checkBox_To.UseVisualStyleBackColor = true;
            this.checkBox_To.CheckedChanged += new System.EventHandler(this.checkBox_To_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnApply);
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Controls.Add(this.btnOK);
            this.panel4.Location = new System.Drawing.Point(10, 434);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(402, 40);
            this.panel4.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnApply.Location = new System.Drawing.Point(324, 9);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 57;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(243, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 56;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(162, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 55;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PostingOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 482);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostingOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.PostingOption_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label lblMatch;
        private Label lblSelect;
        private PictureBox pictureBox2;
        private Panel panel3;
        private CheckBox checkBox_From;
        private CheckBox checkBox_Bcc;
        private CheckBox checkBox_Cc;
        private CheckBox checkBox_To;
        /// <summary>
        /// panel1 and panel2 each hold one radio group, so checking a button clears the others in
        /// its own panel only; the single stored number per group relies on that exclusivity.
        /// </summary>
        private Panel panel1;
        private RadioButton radio_Auto_Conf_1;
        private RadioButton radio_Auto_NoConf_1;
        private RadioButton radio_Manual_1;
        private Label lblFrmLN;
        private Panel panel2;
        private RadioButton radio_Manual_2;
        private RadioButton radio_Auto_Conf_2;
        private RadioButton radio_Auto_NoConf_2;
        private Label lblFrmSO;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private Button btnAdvanedOptions;
        private Panel panel4;
        private Button btnApply;
        private Button btnCancel;
        private Button btnOK;

        #endregion
    }
}
