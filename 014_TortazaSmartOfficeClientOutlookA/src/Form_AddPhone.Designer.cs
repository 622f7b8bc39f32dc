namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class Form_AddPhone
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBox_Phone = new System.Windows.Forms.GroupBox();
            this.lbl_Preferred = new System.Windows.Forms.Label();
            this.Chk_Preffered = new System.Windows.Forms.CheckBox();
            this.lbl_PhoneType = new System.Windows.Forms.Label();
            this.txt_Number = new System.Windows.Forms.TextBox();
            this.txt_AreaCode = new System.Windows.Forms.TextBox();
            this.txt_CountryCode = new System.Windows.Forms.TextBox();
            this.lbl_Number = new System.Windows.Forms.Label();
            this.lbl_AreaCode = new System.Windows.Forms.Label();
            this.lbl_CountryCode = new System.Windows.Forms.Label();
            this.cmb_PhoneType = new System.Windows.Forms.ComboBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.grpBox_Phone.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBox_Phone
            // 
            this.grpBox_Phone.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBox_Phone.Controls.Add(this.lbl_Preferred);
            this.grpBox_Phone.Controls.Add(this.Chk_Preffered);
            this.grpBox_Phone.Controls.Add(this.lbl_PhoneType);
            this.grpBox_Phone.Controls.Add(this.txt_Number);
            this.grpBox_Phone.Controls.Add(this.txt_AreaCode);
            this.grpBox_Phone.Controls.Add(this.txt_CountryCode);
            this.grpBox_Phone.Controls.Add(this.lbl_Number);
            this.grpBox_Phone.Controls.Add(this.lbl_AreaCode);
            this.grpBox_Phone.Controls.Add(this.lbl_CountryCode);
            this.grpBox_Phone.Controls.Add(this.cmb_PhoneType);
            this.grpBox_Phone.Location = new System.Drawing.Point(10, 5);
            this.grpBox_Phone.Name = "grpBox_Phone";
            this.grpBox_Phone.Size = new System.Drawing.Size(270, 135);
            this.grpBox_Phone.TabIndex = 25;
            this.grpBox_Phone.TabStop = false;
            this.grpBox_Phone.Text = "Phones";
            // 
            // lbl_Preferred
            // 
            this.lbl_Preferred.AutoSize = true;
            this.lbl_Preferred.Location = new System.Drawing.Point(97, 109);
            this.lbl_Preferred.Name = "lbl_Preferred";
            this.lbl_Preferred.Size = new System.Drawing.Size(84, 13);
            this.lbl_Preferred.TabIndex = 52;
            this.lbl_Preferred.Text = "Preferred Phone";
            // 
            // Chk_Preffered
            // 
            this.Chk_Preffered.AutoSize = true;
            this.Chk_Preffered.Location = new System.Drawing.Point(77, 110);
            this.Chk_Preffered.Name = "Chk_Preffered";
            this.Chk_Preffered.Size = new System.Drawing.Size(15, 14);
            this.Chk_Preffered.TabIndex = 51;
            this.Chk_Preffered.UseVisualStyleBackColor = true;
            // 
            // lbl_PhoneType
            // 
            this.lbl_PhoneType.Location = new System.Drawing.Point(2, 20);
            this.lbl_PhoneType.Name = "lbl_PhoneType";
            this.lbl_PhoneType.Size = new System.Drawing.Size(90, 13);
            this.lbl_PhoneType.TabIndex = 34;
            this.lbl_PhoneType.Text = "Phone Type";
            this.lbl_PhoneType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_Number
            // 
            this.txt_Number.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Number.Location = new System.Drawing.Point(100, 85);
            this.txt_Number.Name = "txt_Number";
            this.txt_Number.Size = new System.Drawing.Size(142, 20);
            this.txt_Number.TabIndex = 33;
            this.txt_Number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Field_KeyPress);
            // 
            // txt_AreaCode
            // 
            this.txt_AreaCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_AreaCode.Location = new System.Drawing.Point(100, 62);
            this.txt_AreaCode.Name = "txt_AreaCode";
            this.txt_AreaCode.Size = new System.Drawing.Size(142, 20);
            this.txt_AreaCode.TabIndex = 32;
            this.txt_AreaCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Field_KeyPress);
            // 
            // txt_CountryCode
            // 
            this.txt_CountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_CountryCode.Location = new System.Drawing.Point(100, 39);
            this.txt_CountryCode.Name = "txt_CountryCode";
            this.txt_CountryCode.Size = new System.Drawing.Size(142, 20);
            this.txt_CountryCode.TabIndex = 31;
            this.txt_CountryCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Field_KeyPress);
            // 
            // lbl_Number
            // 
            this.lbl_Number.Location = new System.Drawing.Point(2, 86);
            this.lbl_Number.Name = "lbl_Number";
            this.lbl_Number.Size = new System.Drawing.Size(90, 13);
            this.lbl_Number.TabIndex = 30;
            this.lbl_Number.Text = "Number";
            this.lbl_Number.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_AreaCode
            // 
            this.lbl_AreaCode.Location = new System.Drawing.Point(2, 64);
            this.lbl_AreaCode.Name = "lbl_AreaCode";
            this.lbl_AreaCode.Size = new System.Drawing.Size(90, 13);
            this.lbl_AreaCode.TabIndex = 29;
            this.lbl_AreaCode.Text = "Area Code";
            this.lbl_AreaCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_CountryCode
            // 
            this.lbl_CountryCode.Location = new System.Drawing.Point(2, 42);
            this.lbl_CountryCode.Name = "lbl_CountryCode";
            this.lbl_CountryCode.Size = new System.Drawing.Size(90, 13);
            this.lbl_CountryCode.TabIndex = 28;
            this.lbl_CountryCode.Text = "Country Code";
            this.lbl_CountryCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmb_PhoneType
            // 
            this.cmb_PhoneType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_PhoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_PhoneType.FormattingEnabled = true;
            this.cmb_PhoneType.Location = new System.Drawing.Point(100, 15);
            this.cmb_PhoneType.Name = "cmb_PhoneType";
            this.cmb_PhoneType.Size = new System.Drawing.Size(142, 21);
            this.cmb_PhoneType.Sorted = true;
            this.cmb_PhoneType.TabIndex = 23;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(205, 146);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 27;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.Location = new System.Drawing.Point(124, 146);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 26;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // Form_AddPhone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(293, 173);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.grpBox_Phone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddPhone";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Phones";
            this.Load += new System.EventHandler(this.Form_AddPhone_Load);
            this.grpBox_Phone.ResumeLayout(false);
            this.grpBox_Phone.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBox_Phone;
        private System.Windows.Forms.Label lbl_PhoneType;
        private System.Windows.Forms.TextBox txt_Number;
        private System.Windows.Forms.TextBox txt_AreaCode;
        private System.Windows.Forms.TextBox txt_CountryCode;
        private System.Windows.Forms.Label lbl_Number;
        private System.Windows.Forms.Label lbl_AreaCode;
        private System.Windows.Forms.Label lbl_CountryCode;
        private System.Windows.Forms.ComboBox cmb_PhoneType;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Label lbl_Preferred;
        private System.Windows.Forms.CheckBox Chk_Preffered;
    }
}
