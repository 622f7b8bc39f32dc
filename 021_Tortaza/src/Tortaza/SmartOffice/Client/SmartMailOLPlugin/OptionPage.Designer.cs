namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    partial class OptionPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_From = new System.Windows.Forms.CheckBox();
            this.checkBox_Bcc = new System.Windows.Forms.CheckBox();
            this.checkBox_Cc = new System.Windows.Forms.CheckBox();
            this.checkBox_To = new System.Windows.Forms.CheckBox();
            this.radio_Auto_NoConf_1 = new System.Windows.Forms.RadioButton();
            this.radio_Manual_1 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_Conf_1 = new System.Windows.Forms.RadioButton();
            this.radio_Manual_2 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_NoConf_2 = new System.Windows.Forms.RadioButton();
            this.radio_Auto_Conf_2 = new System.Windows.Forms.RadioButton();
            this.lblSentFrmOL = new System.Windows.Forms.Label();
            this.lblSentFrmSO = new System.Windows.Forms.Label();
            this.label_Match = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.checkBox_Opportunity = new System.Windows.Forms.CheckBox();
            this.checkBox_PolicyPCM = new System.Windows.Forms.CheckBox();
            this.checkBox_Contact = new System.Windows.Forms.CheckBox();
            this.label_Display = new System.Windows.Forms.Label();
            this.lblFields = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnAdvancedOptions = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox_From
            // 
            this.checkBox_From.AutoSize = true;
            this.checkBox_From.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_From.Location = new System.Drawing.Point(61, 57);
            this.checkBox_From.Name = "checkBox_From";
            this.checkBox_From.Size = new System.Drawing.Size(55, 18);
            this.checkBox_From.TabIndex = 0;
            this.checkBox_From.Text = "From";
            this.checkBox_From.UseVisualStyleBackColor = true;
            this.checkBox_From.CheckedChanged += new System.EventHandler(this.checkBox_From_CheckedChanged);
            // 
            // checkBox_Bcc
            // 
            this.checkBox_Bcc.AutoSize = true;
            this.checkBox_Bcc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_Bcc.Location = new System.Drawing.Point(344, 57);
            this.checkBox_Bcc.Name = "checkBox_Bcc";
            this.checkBox_Bcc.Size = new System.Drawing.Size(51, 18);
            this.checkBox_Bcc.TabIndex = 3;
            this.checkBox_Bcc.Text = "Bcc";
            this.checkBox_Bcc.UseVisualStyleBackColor = true;
            this.checkBox_Bcc.CheckedChanged += new System.EventHandler(this.checkBox_Bcc_CheckedChanged);
            // 
            // checkBox_Cc
            // 
            this.checkBox_Cc.AutoSize = true;
            this.checkBox_Cc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_Cc.Location = new System.Drawing.Point(255, 57);
            this.checkBox_Cc.Name = "checkBox_Cc";
            this.checkBox_Cc.Size = new System.Drawing.Size(45, 18);
            this.checkBox_Cc.TabIndex = 2;
            this.checkBox_Cc.Text = "Cc";
            this.checkBox_Cc.UseVisualStyleBackColor = true;
            this.checkBox_Cc.CheckedChanged += new System.EventHandler(this.checkBox_Cc_CheckedChanged);
            // 
            // checkBox_To
            // 
            this.checkBox_To.AutoSize = true;
            this.checkBox_To.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_To.Location = new System.Drawing.Point(159, 57);
            this.checkBox_To.Name = "checkBox_To";
            this.checkBox_To.Size = new System.Drawing.Size(45, 18);
            this.checkBox_To.TabIndex = 1;
            this.checkBox_To.Text = "To";
            this.checkBox_To.UseVisualStyleBackColor = true;
            this.checkBox_To.CheckedChanged += new System.EventHandler(this.checkBox_To_CheckedChanged);
            // 
            // radio_Auto_NoConf_1
            // 
            this.radio_Auto_NoConf_1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Auto_NoConf_1.Location = new System.Drawing.Point(59, 45);
            this.radio_Auto_NoConf_1.Name = "radio_Auto_NoConf_1";
            this.radio_Auto_NoConf_1.Size = new System.Drawing.Size(333, 26);
            this.radio_Auto_NoConf_1.TabIndex = 1;
            this.radio_Auto_NoConf_1.TabStop = true;
            this.radio_Auto_NoConf_1.Text = "radioButton2";
            this.radio_Auto_NoConf_1.UseVisualStyleBackColor = true;
            this.radio_Auto_NoConf_1.CheckedChanged += new System.EventHandler(this.radio_Auto_NoConf_1_CheckedChanged);
            // 
            // radio_Manual_1
            // 
            this.radio_Manual_1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Manual_1.Location = new System.Drawing.Point(59, 75);
            this.radio_Manual_1.Name = "radio_Manual_1";
            this.radio_Manual_1.Size = new System.Drawing.Size(333, 23);
            this.radio_Manual_1.TabIndex = 2;
            this.radio_Manual_1.TabStop = true;
            this.radio_Manual_1.Text = "radioButton3";
            this.radio_Manual_1.UseVisualStyleBackColor = true;
            this.radio_Manual_1.CheckedChanged += new System.EventHandler(this.radio_Manual_1_CheckedChanged);
            // 
            // radio_Auto_Conf_1
            // 
            this.radio_Auto_Conf_1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Auto_Conf_1.Location = new System.Drawing.Point(59, 21);
            this.radio_Auto_Conf_1.Name = "radio_Auto_Conf_1";
            this.radio_Auto_Conf_1.Size = new System.Drawing.Size(333, 21);
            this.radio_Auto_Conf_1.TabIndex = 0;
            this.radio_Auto_Conf_1.TabStop = true;
            this.radio_Auto_Conf_1.Text = "radioButton1";
            this.radio_Auto_Conf_1.UseVisualStyleBackColor = true;
            this.radio_Auto_Conf_1.CheckedChanged += new System.EventHandler(this.radio_Auto_Conf_1_CheckedChanged);
            // 
            // radio_Manual_2
            // 
            this.radio_Manual_2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Manual_2.Location = new System.Drawing.Point(59, 77);
            this.radio_Manual_2.Name = "radio_Manual_2";
            this.radio_Manual_2.Size = new System.Drawing.Size(333, 22);
            this.radio_Manual_2.TabIndex = 2;
            this.radio_Manual_2.TabStop = true;
            this.radio_Manual_2.Text = "radioButton3";
            this.radio_Manual_2.UseVisualStyleBackColor = true;
            this.radio_Manual_2.CheckedChanged += new System.EventHandler(this.radio_Manual_2_CheckedChanged);
            // 
            // radio_Auto_NoConf_2
            // 
            this.radio_Auto_NoConf_2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Auto_NoConf_2.Location = new System.Drawing.Point(59, 44);
            this.radio_Auto_NoConf_2.Name = "radio_Auto_NoConf_2";
            this.radio_Auto_NoConf_2.Size = new System.Drawing.Size(333, 29);
            this.radio_Auto_NoConf_2.TabIndex = 1;
            this.radio_Auto_NoConf_2.TabStop = true;
            this.radio_Auto_NoConf_2.Text = "radioButton2";
            this.radio_Auto_NoConf_2.UseVisualStyleBackColor = true;
            this.radio_Auto_NoConf_2.CheckedChanged += new System.EventHandler(this.radio_Auto_NoConf_2_CheckedChanged);
            // 
            // radio_Auto_Conf_2
            // 
            this.radio_Auto_Conf_2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radio_Auto_Conf_2.Location = new System.Drawing.Point(59, 20);
            this.radio_Auto_Conf_2.Name = "radio_Auto_Conf_2";
            this.radio_Auto_Conf_2.Size = new System.Drawing.Size(333, 24);
            this.radio_Auto_Conf_2.TabIndex = 0;
            this.radio_Auto_Conf_2.TabStop = true;
            this.radio_Auto_Conf_2.Text = "radioButton1";
            this.radio_Auto_Conf_2.UseVisualStyleBackColor = true;
            this.radio_Auto_Conf_2.CheckedChanged += new System.EventHandler(this.radio_Auto_Conf_2_CheckedChanged);
            // 
            // lblSentFrmOL
            // 
            this.lblSentFrmOL.AutoSize = true;
            this.lblSentFrmOL.Location = new System.Drawing.Point(0, 2);
            this.lblSentFrmOL.Name = "lblSentFrmOL";
            this.lblSentFrmOL.Size = new System.Drawing.Size(92, 13);
            this.lblSentFrmOL.TabIndex = 12;
            this.lblSentFrmOL.Text = "Sent from Outlook";
            // 
            // lblSentFrmSO
            // 
            this.lblSentFrmSO.AutoSize = true;
            this.lblSentFrmSO.Location = new System.Drawing.Point(0, 3);
            this.lblSentFrmSO.Name = "lblSentFrmSO";
            this.lblSentFrmSO.Size = new System.Drawing.Size(110, 13);
            this.lblSentFrmSO.TabIndex = 13;
            this.lblSentFrmSO.Text = "Sent from SmartOffice";
            // 
            // label_Match
            // 
            this.label_Match.Location = new System.Drawing.Point(60, 21);
            this.label_Match.Name = "label_Match";
            this.label_Match.Size = new System.Drawing.Size(333, 27);
            this.label_Match.TabIndex = 16;
            this.label_Match.Text = "Match SmartOffice contact records with Outlook E-mail address in the following fields.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.OutlookIcon;
            this.pictureBox1.Location = new System.Drawing.Point(3, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 34);
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Resource.Selection;
            this.pictureBox3.Location = new System.Drawing.Point(4, 24);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(36, 35);
            this.pictureBox3.TabIndex = 18;
            this.pictureBox3.TabStop = false;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(104, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(289, 2);
            this.label7.TabIndex = 20;
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label8.Location = new System.Drawing.Point(124, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(269, 2);
            this.label8.TabIndex = 21;
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label9.Location = new System.Drawing.Point(80, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(314, 2);
            this.label9.TabIndex = 22;
            // 
            // pictureBox2
            // 
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.Image = Resource.EZLogo;
            this.pictureBox2.Location = new System.Drawing.Point(3, 27);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(36, 34);
            this.pictureBox2.TabIndex = 23;
            this.pictureBox2.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radio_Auto_NoConf_1);
            this.panel4.Controls.Add(this.radio_Manual_1);
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Controls.Add(this.radio_Auto_Conf_1);
            this.panel4.Controls.Add(this.lblSentFrmOL);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Location = new System.Drawing.Point(9, 152);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(400, 106);
            this.panel4.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.checkBox_Opportunity);
            this.panel5.Controls.Add(this.checkBox_PolicyPCM);
            this.panel5.Controls.Add(this.checkBox_Contact);
            this.panel5.Controls.Add(this.label_Display);
            this.panel5.Controls.Add(this.lblFields);
            this.panel5.Controls.Add(this.checkBox_From);
            this.panel5.Controls.Add(this.checkBox_Bcc);
            this.panel5.Controls.Add(this.pictureBox3);
            this.panel5.Controls.Add(this.checkBox_Cc);
            this.panel5.Controls.Add(this.checkBox_To);
            this.panel5.Controls.Add(this.label9);
            this.panel5.Controls.Add(this.label_Match);
            this.panel5.Location = new System.Drawing.Point(9, 12);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(400, 135);
            this.panel5.TabIndex = 0;
            // 
            // checkBox_Opportunity
            // 
            this.checkBox_Opportunity.AutoSize = true;
            this.checkBox_Opportunity.Location = new System.Drawing.Point(149, 116);
            this.checkBox_Opportunity.Name = "checkBox_Opportunity";
            this.checkBox_Opportunity.Size = new System.Drawing.Size(80, 17);
            this.checkBox_Opportunity.TabIndex = 27;
            this.checkBox_Opportunity.Text = "Opportunity";
            this.checkBox_Opportunity.UseVisualStyleBackColor = true;
            this.checkBox_Opportunity.CheckedChanged += new System.EventHandler(this.checkBox_Opportunity_CheckedChanged);
            // 
            // checkBox_PolicyPCM
            // 
            this.checkBox_PolicyPCM.AutoSize = true;
            this.checkBox_PolicyPCM.Location = new System.Drawing.Point(254, 116);
            this.checkBox_PolicyPCM.Name = "checkBox_PolicyPCM";
            this.checkBox_PolicyPCM.Size = new System.Drawing.Size(128, 17);
            this.checkBox_PolicyPCM.TabIndex = 26;
            this.checkBox_PolicyPCM.Text = "Policy/ Pending Case";
            this.checkBox_PolicyPCM.UseVisualStyleBackColor = true;
            this.checkBox_PolicyPCM.CheckedChanged += new System.EventHandler(this.checkBox_PolicyPCM_CheckedChanged);
            // 
            // checkBox_Contact
            // 
            this.checkBox_Contact.AutoSize = true;
            this.checkBox_Contact.Location = new System.Drawing.Point(61, 117);
            this.checkBox_Contact.Name = "checkBox_Contact";
            this.checkBox_Contact.Size = new System.Drawing.Size(63, 17);
            this.checkBox_Contact.TabIndex = 25;
            this.checkBox_Contact.Text = "Contact";
            this.checkBox_Contact.UseVisualStyleBackColor = true;
            this.checkBox_Contact.CheckedChanged += new System.EventHandler(this.checkBox_Contact_CheckedChanged);
            // 
            // label_Display
            // 
            this.label_Display.Location = new System.Drawing.Point(60, 80);
            this.label_Display.Name = "label_Display";
            this.label_Display.Size = new System.Drawing.Size(333, 27);
            this.label_Display.TabIndex = 24;
            this.label_Display.Text = "Display the corresponding Name for Posting, If the following is open in SmartOffice";
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.Location = new System.Drawing.Point(1, 3);
            this.lblFields.Name = "lblFields";
            this.lblFields.Size = new System.Drawing.Size(64, 13);
            this.lblFields.TabIndex = 23;
            this.lblFields.Text = "Select fields";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnAdvancedOptions);
            this.panel6.Controls.Add(this.radio_Manual_2);
            this.panel6.Controls.Add(this.pictureBox2);
            this.panel6.Controls.Add(this.radio_Auto_NoConf_2);
            this.panel6.Controls.Add(this.radio_Auto_Conf_2);
            this.panel6.Controls.Add(this.lblSentFrmSO);
            this.panel6.Controls.Add(this.label8);
            this.panel6.Location = new System.Drawing.Point(9, 263);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(400, 142);
            this.panel6.TabIndex = 2;
            // 
            // btnAdvancedOptions
            // 
            this.btnAdvancedOptions.Location = new System.Drawing.Point(273, 102);
            this.btnAdvancedOptions.Name = "btnAdvancedOptions";
            this.btnAdvancedOptions.Size = new System.Drawing.Size(120, 23);
            this.btnAdvancedOptions.TabIndex = 24;
            this.btnAdvancedOptions.Text = "Advanced Options...";
            this.btnAdvancedOptions.UseVisualStyleBackColor = true;
            this.btnAdvancedOptions.Click += new System.EventHandler(this.btnAdvancedOptions_Click);
            // 
            // OptionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.MaximumSize = new System.Drawing.Size(472, 440);
            this.MinimumSize = new System.Drawing.Size(472, 440);
            this.Name = "OptionPage";
            this.Size = new System.Drawing.Size(472, 440);
            this.Load += new System.EventHandler(this.OptionPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton radio_Auto_Conf_1;
        private System.Windows.Forms.RadioButton radio_Auto_NoConf_1;
        private System.Windows.Forms.RadioButton radio_Manual_1;
        private System.Windows.Forms.CheckBox checkBox_From;
        private System.Windows.Forms.CheckBox checkBox_Bcc;
        private System.Windows.Forms.CheckBox checkBox_Cc;
        private System.Windows.Forms.CheckBox checkBox_To;
        private System.Windows.Forms.RadioButton radio_Manual_2;
        private System.Windows.Forms.RadioButton radio_Auto_NoConf_2;
        private System.Windows.Forms.RadioButton radio_Auto_Conf_2;
        private System.Windows.Forms.Label lblSentFrmOL;
        private System.Windows.Forms.Label lblSentFrmSO;
        private System.Windows.Forms.Label label_Match;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnAdvancedOptions;
        private System.Windows.Forms.Label lblFields;
        private System.Windows.Forms.Label label_Display;
        private System.Windows.Forms.CheckBox checkBox_Opportunity;
        private System.Windows.Forms.CheckBox checkBox_PolicyPCM;
        private System.Windows.Forms.CheckBox checkBox_Contact;
    }
}
