namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    partial class Form_Main
    {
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_households = new System.Windows.Forms.CheckBox();
            this.comboBoxExtn_contact = new ComboBoxExtn();
            this.comboBox_dateformat = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox_template = new System.Windows.Forms.ComboBox();
            this.comboBox_policyType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox_policyStage = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_partyRole = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button_searchContact = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_run = new System.Windows.Forms.Button();
            this.button_exit = new System.Windows.Forms.Button();
            this.dataGridView_data = new System.Windows.Forms.DataGridView();
            this.label_records = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_data)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBox_households);
            this.groupBox1.Controls.Add(this.comboBoxExtn_contact);
            this.groupBox1.Controls.Add(this.comboBox_dateformat);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.comboBox_template);
            this.groupBox1.Controls.Add(this.comboBox_policyType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.comboBox_policyStage);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBox_partyRole);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.button_searchContact);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(750, 132);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // checkBox_households
            // 
            this.checkBox_households.AutoSize = true;
            this.checkBox_households.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_households.Location = new System.Drawing.Point(6, 77);
            this.checkBox_households.Name = "checkBox_households";
            this.checkBox_households.Size = new System.Drawing.Size(117, 17);
            this.checkBox_households.TabIndex = 13;
            this.checkBox_households.Text = "Include HouseHold";
            this.checkBox_households.UseVisualStyleBackColor = true;
            this.checkBox_households.CheckedChanged += new System.EventHandler(this.checkBox_households_CheckedChanged);
            // 
            // comboBoxExtn_contact
            // 
            this.comboBoxExtn_contact.FormattingEnabled = true;
            this.comboBoxExtn_contact.Location = new System.Drawing.Point(515, 19);
            this.comboBoxExtn_contact.Name = "comboBoxExtn_contact";
            this.comboBoxExtn_contact.Size = new System.Drawing.Size(203, 21);
            this.comboBoxExtn_contact.TabIndex = 2;
            // 
            // comboBox_dateformat
            // 
            this.comboBox_dateformat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_dateformat.FormattingEnabled = true;
            this.comboBox_dateformat.Location = new System.Drawing.Point(110, 46);
            this.comboBox_dateformat.Name = "comboBox_dateformat";
            this.comboBox_dateformat.Size = new System.Drawing.Size(225, 21);
            this.comboBox_dateformat.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(39, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Date Format";
            // 
            // comboBox_template
            // 
            this.comboBox_template.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBox_template.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_template.FormattingEnabled = true;
            this.comboBox_template.Location = new System.Drawing.Point(110, 18);
            this.comboBox_template.Name = "comboBox_template";
            this.comboBox_template.Size = new System.Drawing.Size(225, 21);
            this.comboBox_template.Sorted = true;
            this.comboBox_template.TabIndex = 0;
            this.comboBox_template.SelectedIndexChanged += new System.EventHandler(this.comboBox_template_SelectedIndexChanged);
            this.comboBox_template.Leave += new System.EventHandler(this.comboBox_template_Leave);
            // 
            // comboBox_policyType
            // 
            this.comboBox_policyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_policyType.FormattingEnabled = true;
            this.comboBox_policyType.Location = new System.Drawing.Point(515, 100);
            this.comboBox_policyType.Name = "comboBox_policyType";
            this.comboBox_policyType.Size = new System.Drawing.Size(225, 21);
            this.comboBox_policyType.TabIndex = 6;
            this.comboBox_policyType.SelectedIndexChanged += new System.EventHandler(this.comboBox_policyType_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(439, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Holding Type";
            // 
            // comboBox_policyStage
            // 
            this.comboBox_policyStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_policyStage.FormattingEnabled = true;
            this.comboBox_policyStage.Location = new System.Drawing.Point(515, 73);
            this.comboBox_policyStage.Name = "comboBox_policyStage";
            this.comboBox_policyStage.Size = new System.Drawing.Size(225, 21);
            this.comboBox_policyStage.TabIndex = 5;
            this.comboBox_policyStage.SelectedIndexChanged += new System.EventHandler(this.comboBox_policyStage_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(443, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Policy Stage";
            // 
            // comboBox_partyRole
            // 
            this.comboBox_partyRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_partyRole.FormattingEnabled = true;
            this.comboBox_partyRole.Location = new System.Drawing.Point(515, 46);
            this.comboBox_partyRole.Name = "comboBox_partyRole";
            this.comboBox_partyRole.Size = new System.Drawing.Size(225, 21);
            this.comboBox_partyRole.TabIndex = 4;
            this.comboBox_partyRole.SelectedIndexChanged += new System.EventHandler(this.comboBox_partyRole_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(480, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Role";
            // 
            // button_searchContact
            // 
            this.button_searchContact.Location = new System.Drawing.Point(718, 18);
            this.button_searchContact.Name = "button_searchContact";
            this.button_searchContact.Size = new System.Drawing.Size(22, 23);
            this.button_searchContact.TabIndex = 3;
            this.button_searchContact.Text = "...";
            this.button_searchContact.UseVisualStyleBackColor = true;
            this.button_searchContact.Click += new System.EventHandler(this.button_searchContact_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(434, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Contact Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Report Template";
            // 
            // button_run
            // 
            this.button_run.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_run.Location = new System.Drawing.Point(309, 461);
            this.button_run.Name = "button_run";
            this.button_run.Size = new System.Drawing.Size(75, 23);
            this.button_run.TabIndex = 2;
            this.button_run.Text = "&Run Report";
            this.button_run.UseVisualStyleBackColor = true;
            this.button_run.Click += new System.EventHandler(this.button_run_Click);
            // 
            // button_exit
            // 
            this.button_exit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_exit.Location = new System.Drawing.Point(390, 461);
            this.button_exit.Name = "button_exit";
            this.button_exit.Size = new System.Drawing.Size(75, 23);
            this.button_exit.TabIndex = 3;
            this.button_exit.Text = "E&xit";
            this.button_exit.UseVisualStyleBackColor = true;
            this.button_exit.Click += new System.EventHandler(this.button_exit_Click);
            // 
            // dataGridView_data
            // 
            this.dataGridView_data.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_data.Location = new System.Drawing.Point(12, 150);
            this.dataGridView_data.Name = "dataGridView_data";
            this.dataGridView_data.Size = new System.Drawing.Size(750, 293);
            this.dataGridView_data.TabIndex = 1;
            // 
            // label_records
            // 
            this.label_records.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_records.AutoSize = true;
            this.label_records.Location = new System.Drawing.Point(711, 446);
            this.label_records.Name = "label_records";
            this.label_records.Size = new System.Drawing.Size(51, 13);
            this.label_records.TabIndex = 13;
            this.label_records.Text = "0 Record";
            this.label_records.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Form_Main
            // 
            this.AcceptButton = this.button_run;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 496);
            this.Controls.Add(this.label_records);
            this.Controls.Add(this.dataGridView_data);
            this.Controls.Add(this.button_exit);
            this.Controls.Add(this.button_run);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(790, 535);
            this.Name = "Form_Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice Report";
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_data)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_run;
        private System.Windows.Forms.Button button_exit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_policyType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox_policyStage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_partyRole;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_searchContact;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView_data;
        private System.Windows.Forms.Label label_records;
        private System.Windows.Forms.ComboBox comboBox_template;
        private System.Windows.Forms.ComboBox comboBox_dateformat;
        private System.Windows.Forms.Label label6;
        private ComboBoxExtn comboBoxExtn_contact;
        private System.Windows.Forms.CheckBox checkBox_households;
    }
}
