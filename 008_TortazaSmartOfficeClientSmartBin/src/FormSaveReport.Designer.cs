namespace Tortaza.SmartOffice.Client.SmartBinder
{
    partial class FormSaveReport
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.label_TemplateName = new System.Windows.Forms.Label();
            this.textBox_TemplateName = new System.Windows.Forms.TextBox();
            this.label_EmailSubject = new System.Windows.Forms.Label();
            this.textBox_EmailSubject = new System.Windows.Forms.TextBox();
            this.label_Keyword = new System.Windows.Forms.Label();
            this.comboBox_Keyword = new System.Windows.Forms.ComboBox();
            this.label_LetterTypeDisp = new System.Windows.Forms.Label();
            this.checkBox_ViewByMe = new System.Windows.Forms.CheckBox();
            this.checkBox_ModifyByMe = new System.Windows.Forms.CheckBox();
            this.label_Mandatory = new System.Windows.Forms.Label();
            this.groupBox_save = new System.Windows.Forms.GroupBox();
            this.label_LetterType = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox_Hipaa = new System.Windows.Forms.ComboBox();
            this.label_Hipaa = new System.Windows.Forms.Label();
            this.dateTimePicker_ExpiresOn = new System.Windows.Forms.DateTimePicker();
            this.label_ModifiedByDisp = new System.Windows.Forms.Label();
            this.label_ModifiedOnDisp = new System.Windows.Forms.Label();
            this.label_CreatedOnDisp = new System.Windows.Forms.Label();
            this.label_ModifiedBy = new System.Windows.Forms.Label();
            this.label_CreatedByDisp = new System.Windows.Forms.Label();
            this.label_ModifiedOn = new System.Windows.Forms.Label();
            this.label_ExpiresOn = new System.Windows.Forms.Label();
            this.label_CreatedOn = new System.Windows.Forms.Label();
            this.label_CreatedBy = new System.Windows.Forms.Label();
            this.label_listCategory = new System.Windows.Forms.Label();
            this.comboBox_ListCategory = new System.Windows.Forms.ComboBox();
            this.label_Purpose = new System.Windows.Forms.Label();
            this.comboBox_Purpose = new System.Windows.Forms.ComboBox();
            this.groupBox_AddnlInfo = new System.Windows.Forms.GroupBox();
            this.groupBox_save.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox_AddnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(194, 5);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(91, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(97, 5);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(91, 23);
            this.button_Save.TabIndex = 0;
            this.button_Save.Text = "&Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // label_TemplateName
            // 
            this.label_TemplateName.Location = new System.Drawing.Point(10, 22);
            this.label_TemplateName.Name = "label_TemplateName";
            this.label_TemplateName.Size = new System.Drawing.Size(110, 13);
            this.label_TemplateName.TabIndex = 10;
            this.label_TemplateName.Text = "Template Name";
            this.label_TemplateName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_TemplateName
            // 
            this.textBox_TemplateName.Location = new System.Drawing.Point(133, 17);
            this.textBox_TemplateName.Name = "textBox_TemplateName";
            this.textBox_TemplateName.Size = new System.Drawing.Size(235, 20);
            this.textBox_TemplateName.TabIndex = 0;
            // 
            // label_EmailSubject
            // 
            this.label_EmailSubject.Location = new System.Drawing.Point(6, 45);
            this.label_EmailSubject.Name = "label_EmailSubject";
            this.label_EmailSubject.Size = new System.Drawing.Size(124, 13);
            this.label_EmailSubject.TabIndex = 22;
            this.label_EmailSubject.Text = "Default E-Mail Subject";
            this.label_EmailSubject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_EmailSubject
            // 
            this.textBox_EmailSubject.Location = new System.Drawing.Point(133, 42);
            this.textBox_EmailSubject.Name = "textBox_EmailSubject";
            this.textBox_EmailSubject.Size = new System.Drawing.Size(235, 20);
            this.textBox_EmailSubject.TabIndex = 1;
            // 
            // label_Keyword
            // 
            this.label_Keyword.Location = new System.Drawing.Point(24, 70);
            this.label_Keyword.Name = "label_Keyword";
            this.label_Keyword.Size = new System.Drawing.Size(103, 13);
            this.label_Keyword.TabIndex = 11;
            this.label_Keyword.Text = "Keyword";
            this.label_Keyword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Keyword
            // 
            this.comboBox_Keyword.FormattingEnabled = true;
            this.comboBox_Keyword.Location = new System.Drawing.Point(133, 67);
            this.comboBox_Keyword.Name = "comboBox_Keyword";
            this.comboBox_Keyword.Size = new System.Drawing.Size(235, 21);
            this.comboBox_Keyword.TabIndex = 2;
            // 
            // label_LetterTypeDisp
            // 
            this.label_LetterTypeDisp.AutoEllipsis = true;
            this.label_LetterTypeDisp.AutoSize = true;
            this.label_LetterTypeDisp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LetterTypeDisp.Location = new System.Drawing.Point(130, 94);
            this.label_LetterTypeDisp.Name = "label_LetterTypeDisp";
            this.label_LetterTypeDisp.Size = new System.Drawing.Size(72, 13);
            this.label_LetterTypeDisp.TabIndex = 5;
            this.label_LetterTypeDisp.Text = "Letter Type";
            this.label_LetterTypeDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_ViewByMe
            // 
            this.checkBox_ViewByMe.AutoSize = true;
            this.checkBox_ViewByMe.Location = new System.Drawing.Point(134, 134);
            this.checkBox_ViewByMe.Name = "checkBox_ViewByMe";
            this.checkBox_ViewByMe.Size = new System.Drawing.Size(163, 17);
            this.checkBox_ViewByMe.TabIndex = 4;
            this.checkBox_ViewByMe.Text = "Private (only viewable by me)";
            this.checkBox_ViewByMe.UseVisualStyleBackColor = true;
            // 
            // checkBox_ModifyByMe
            // 
            this.checkBox_ModifyByMe.AutoSize = true;
            this.checkBox_ModifyByMe.Location = new System.Drawing.Point(134, 153);
            this.checkBox_ModifyByMe.Name = "checkBox_ModifyByMe";
            this.checkBox_ModifyByMe.Size = new System.Drawing.Size(130, 17);
            this.checkBox_ModifyByMe.TabIndex = 5;
            this.checkBox_ModifyByMe.Text = "Only Modifiable by Me";
            this.checkBox_ModifyByMe.UseVisualStyleBackColor = true;
            // 
            // label_Mandatory
            // 
            this.label_Mandatory.AutoSize = true;
            this.label_Mandatory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Mandatory.ForeColor = System.Drawing.Color.Red;
            this.label_Mandatory.Location = new System.Drawing.Point(117, 20);
            this.label_Mandatory.Name = "label_Mandatory";
            this.label_Mandatory.Size = new System.Drawing.Size(13, 15);
            this.label_Mandatory.TabIndex = 31;
            this.label_Mandatory.Text = "*";
            // 
            // groupBox_save
            // 
            this.groupBox_save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_save.Controls.Add(this.label_TemplateName);
            this.groupBox_save.Controls.Add(this.textBox_TemplateName);
            this.groupBox_save.Controls.Add(this.label_EmailSubject);
            this.groupBox_save.Controls.Add(this.textBox_EmailSubject);
            this.groupBox_save.Controls.Add(this.label_Keyword);
            this.groupBox_save.Controls.Add(this.comboBox_Keyword);
            this.groupBox_save.Controls.Add(this.label_LetterTypeDisp);
            this.groupBox_save.Controls.Add(this.checkBox_ViewByMe);
            this.groupBox_save.Controls.Add(this.checkBox_ModifyByMe);
            this.groupBox_save.Controls.Add(this.label_Mandatory);
            this.groupBox_save.Controls.Add(this.label_LetterType);
            this.groupBox_save.Location = new System.Drawing.Point(12, 6);
            this.groupBox_save.Name = "groupBox_save";
            this.groupBox_save.Size = new System.Drawing.Size(374, 188);
            this.groupBox_save.TabIndex = 0;
            this.groupBox_save.TabStop = false;
            // 
            // label_LetterType
            // 
            this.label_LetterType.Location = new System.Drawing.Point(21, 94);
            this.label_LetterType.Name = "label_LetterType";
            this.label_LetterType.Size = new System.Drawing.Size(106, 13);
            this.label_LetterType.TabIndex = 20;
            this.label_LetterType.Text = "Type";
            this.label_LetterType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Controls.Add(this.button_Save);
            this.panel1.Location = new System.Drawing.Point(12, 445);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(374, 32);
            this.panel1.TabIndex = 2;
            // 
            // comboBox_Hipaa
            // 
            this.comboBox_Hipaa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Hipaa.FormattingEnabled = true;
            this.comboBox_Hipaa.Location = new System.Drawing.Point(133, 67);
            this.comboBox_Hipaa.Name = "comboBox_Hipaa";
            this.comboBox_Hipaa.Size = new System.Drawing.Size(235, 21);
            this.comboBox_Hipaa.TabIndex = 2;
            // 
            // label_Hipaa
            // 
            this.label_Hipaa.AutoSize = true;
            this.label_Hipaa.Location = new System.Drawing.Point(39, 70);
            this.label_Hipaa.Name = "label_Hipaa";
            this.label_Hipaa.Size = new System.Drawing.Size(88, 13);
            this.label_Hipaa.TabIndex = 33;
            this.label_Hipaa.Text = "HIPAA Protected";
            this.label_Hipaa.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePicker_ExpiresOn
            // 
            this.dateTimePicker_ExpiresOn.CustomFormat = "MM-dd-yyyy";
            this.dateTimePicker_ExpiresOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ExpiresOn.Location = new System.Drawing.Point(134, 94);
            this.dateTimePicker_ExpiresOn.MinDate = new System.DateTime(2009, 9, 21, 0, 0, 0, 0);
            this.dateTimePicker_ExpiresOn.Name = "dateTimePicker_ExpiresOn";
            this.dateTimePicker_ExpiresOn.Size = new System.Drawing.Size(234, 20);
            this.dateTimePicker_ExpiresOn.TabIndex = 3;
            this.dateTimePicker_ExpiresOn.Value = new System.DateTime(2009, 9, 21, 0, 0, 0, 0);
            this.dateTimePicker_ExpiresOn.ValueChanged += new System.EventHandler(this.dateTimePicker_ExpiresOn_ValueChanged);
            // 
            // label_ModifiedByDisp
            // 
            this.label_ModifiedByDisp.AutoSize = true;
            this.label_ModifiedByDisp.Location = new System.Drawing.Point(131, 211);
            this.label_ModifiedByDisp.Name = "label_ModifiedByDisp";
            this.label_ModifiedByDisp.Size = new System.Drawing.Size(62, 13);
            this.label_ModifiedByDisp.TabIndex = 3;
            this.label_ModifiedByDisp.Text = "Modified By";
            // 
            // label_ModifiedOnDisp
            // 
            this.label_ModifiedOnDisp.AutoSize = true;
            this.label_ModifiedOnDisp.Location = new System.Drawing.Point(131, 185);
            this.label_ModifiedOnDisp.Name = "label_ModifiedOnDisp";
            this.label_ModifiedOnDisp.Size = new System.Drawing.Size(55, 13);
            this.label_ModifiedOnDisp.TabIndex = 4;
            this.label_ModifiedOnDisp.Text = "Modify On";
            // 
            // label_CreatedOnDisp
            // 
            this.label_CreatedOnDisp.AutoSize = true;
            this.label_CreatedOnDisp.Location = new System.Drawing.Point(131, 133);
            this.label_CreatedOnDisp.Name = "label_CreatedOnDisp";
            this.label_CreatedOnDisp.Size = new System.Drawing.Size(61, 13);
            this.label_CreatedOnDisp.TabIndex = 5;
            this.label_CreatedOnDisp.Text = "Created On";
            // 
            // label_ModifiedBy
            // 
            this.label_ModifiedBy.AutoSize = true;
            this.label_ModifiedBy.Location = new System.Drawing.Point(63, 211);
            this.label_ModifiedBy.Name = "label_ModifiedBy";
            this.label_ModifiedBy.Size = new System.Drawing.Size(62, 13);
            this.label_ModifiedBy.TabIndex = 31;
            this.label_ModifiedBy.Text = "Modified By";
            this.label_ModifiedBy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedByDisp
            // 
            this.label_CreatedByDisp.AutoSize = true;
            this.label_CreatedByDisp.Location = new System.Drawing.Point(131, 159);
            this.label_CreatedByDisp.Name = "label_CreatedByDisp";
            this.label_CreatedByDisp.Size = new System.Drawing.Size(59, 13);
            this.label_CreatedByDisp.TabIndex = 2;
            this.label_CreatedByDisp.Text = "Created By";
            // 
            // label_ModifiedOn
            // 
            this.label_ModifiedOn.AutoSize = true;
            this.label_ModifiedOn.Location = new System.Drawing.Point(61, 185);
            this.label_ModifiedOn.Name = "label_ModifiedOn";
            this.label_ModifiedOn.Size = new System.Drawing.Size(64, 13);
            this.label_ModifiedOn.TabIndex = 30;
            this.label_ModifiedOn.Text = "Modified On";
            this.label_ModifiedOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ExpiresOn
            // 
            this.label_ExpiresOn.AutoSize = true;
            this.label_ExpiresOn.Location = new System.Drawing.Point(69, 97);
            this.label_ExpiresOn.Name = "label_ExpiresOn";
            this.label_ExpiresOn.Size = new System.Drawing.Size(58, 13);
            this.label_ExpiresOn.TabIndex = 29;
            this.label_ExpiresOn.Text = "Expires On";
            this.label_ExpiresOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedOn
            // 
            this.label_CreatedOn.AutoSize = true;
            this.label_CreatedOn.Location = new System.Drawing.Point(64, 133);
            this.label_CreatedOn.Name = "label_CreatedOn";
            this.label_CreatedOn.Size = new System.Drawing.Size(61, 13);
            this.label_CreatedOn.TabIndex = 28;
            this.label_CreatedOn.Text = "Created On";
            this.label_CreatedOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedBy
            // 
            this.label_CreatedBy.AutoSize = true;
            this.label_CreatedBy.Location = new System.Drawing.Point(66, 159);
            this.label_CreatedBy.Name = "label_CreatedBy";
            this.label_CreatedBy.Size = new System.Drawing.Size(59, 13);
            this.label_CreatedBy.TabIndex = 27;
            this.label_CreatedBy.Text = "Created By";
            this.label_CreatedBy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_listCategory
            // 
            this.label_listCategory.AutoSize = true;
            this.label_listCategory.Location = new System.Drawing.Point(7, 44);
            this.label_listCategory.Name = "label_listCategory";
            this.label_listCategory.Size = new System.Drawing.Size(120, 13);
            this.label_listCategory.TabIndex = 26;
            this.label_listCategory.Text = "Document List Category";
            this.label_listCategory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_ListCategory
            // 
            this.comboBox_ListCategory.FormattingEnabled = true;
            this.comboBox_ListCategory.Location = new System.Drawing.Point(133, 41);
            this.comboBox_ListCategory.Name = "comboBox_ListCategory";
            this.comboBox_ListCategory.Size = new System.Drawing.Size(235, 21);
            this.comboBox_ListCategory.TabIndex = 1;
            // 
            // label_Purpose
            // 
            this.label_Purpose.AutoSize = true;
            this.label_Purpose.Location = new System.Drawing.Point(81, 18);
            this.label_Purpose.Name = "label_Purpose";
            this.label_Purpose.Size = new System.Drawing.Size(46, 13);
            this.label_Purpose.TabIndex = 18;
            this.label_Purpose.Text = "Purpose";
            this.label_Purpose.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Purpose
            // 
            this.comboBox_Purpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Purpose.FormattingEnabled = true;
            this.comboBox_Purpose.Location = new System.Drawing.Point(133, 15);
            this.comboBox_Purpose.Name = "comboBox_Purpose";
            this.comboBox_Purpose.Size = new System.Drawing.Size(235, 21);
            this.comboBox_Purpose.TabIndex = 0;
            // 
            // groupBox_AddnlInfo
            // 
            this.groupBox_AddnlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_AddnlInfo.Controls.Add(this.comboBox_Hipaa);
            this.groupBox_AddnlInfo.Controls.Add(this.label_Hipaa);
            this.groupBox_AddnlInfo.Controls.Add(this.dateTimePicker_ExpiresOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedByDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedOnDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedOnDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedBy);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedByDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ExpiresOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedBy);
            this.groupBox_AddnlInfo.Controls.Add(this.label_listCategory);
            this.groupBox_AddnlInfo.Controls.Add(this.comboBox_ListCategory);
            this.groupBox_AddnlInfo.Controls.Add(this.label_Purpose);
            this.groupBox_AddnlInfo.Controls.Add(this.comboBox_Purpose);
            this.groupBox_AddnlInfo.Location = new System.Drawing.Point(12, 200);
            this.groupBox_AddnlInfo.Name = "groupBox_AddnlInfo";
            this.groupBox_AddnlInfo.Size = new System.Drawing.Size(374, 239);
            this.groupBox_AddnlInfo.TabIndex = 1;
            this.groupBox_AddnlInfo.TabStop = false;
            this.groupBox_AddnlInfo.Text = "Additional Info";
            // 
            // FormSaveReport
            // 
            this.AcceptButton = this.button_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 483);
            this.Controls.Add(this.groupBox_save);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox_AddnlInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSaveReport";
            this.Load += new System.EventHandler(this.FormSaveReport_Load);
            this.groupBox_save.ResumeLayout(false);
            this.groupBox_save.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox_AddnlInfo.ResumeLayout(false);
            this.groupBox_AddnlInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Label label_TemplateName;
        private System.Windows.Forms.TextBox textBox_TemplateName;
        private System.Windows.Forms.Label label_EmailSubject;
        private System.Windows.Forms.TextBox textBox_EmailSubject;
        private System.Windows.Forms.Label label_Keyword;
        private System.Windows.Forms.ComboBox comboBox_Keyword;
        private System.Windows.Forms.Label label_LetterTypeDisp;
        private System.Windows.Forms.CheckBox checkBox_ViewByMe;
        private System.Windows.Forms.CheckBox checkBox_ModifyByMe;
        private System.Windows.Forms.Label label_Mandatory;
        private System.Windows.Forms.GroupBox groupBox_save;
        private System.Windows.Forms.Label label_LetterType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox_Hipaa;
        private System.Windows.Forms.Label label_Hipaa;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ExpiresOn;
        private System.Windows.Forms.Label label_ModifiedByDisp;
        private System.Windows.Forms.Label label_ModifiedOnDisp;
        private System.Windows.Forms.Label label_CreatedOnDisp;
        private System.Windows.Forms.Label label_ModifiedBy;
        private System.Windows.Forms.Label label_CreatedByDisp;
        private System.Windows.Forms.Label label_ModifiedOn;
        private System.Windows.Forms.Label label_ExpiresOn;
        private System.Windows.Forms.Label label_CreatedOn;
        private System.Windows.Forms.Label label_CreatedBy;
        private System.Windows.Forms.Label label_listCategory;
        private System.Windows.Forms.ComboBox comboBox_ListCategory;
        private System.Windows.Forms.Label label_Purpose;
        private System.Windows.Forms.ComboBox comboBox_Purpose;
        private System.Windows.Forms.GroupBox groupBox_AddnlInfo;
    }
}
