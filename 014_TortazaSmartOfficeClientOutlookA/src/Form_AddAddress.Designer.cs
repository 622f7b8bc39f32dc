namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class Form_AddAddress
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.grp_Address = new System.Windows.Forms.GroupBox();
            this.lbl_AddressType = new System.Windows.Forms.Label();
            this.cmb_AdressType = new System.Windows.Forms.ComboBox();
            this.lbl_Preferred = new System.Windows.Forms.Label();
            this.Chk_Preffered = new System.Windows.Forms.CheckBox();
            this.txt_Country = new System.Windows.Forms.TextBox();
            this.lbl_Country = new System.Windows.Forms.Label();
            this.txt_Zip = new System.Windows.Forms.TextBox();
            this.lbl_Zip = new System.Windows.Forms.Label();
            this.txt_State = new System.Windows.Forms.TextBox();
            this.lbl_State = new System.Windows.Forms.Label();
            this.txt_City = new System.Windows.Forms.TextBox();
            this.lbl_City = new System.Windows.Forms.Label();
            this.txt_AddressLine1 = new System.Windows.Forms.TextBox();
            this.lbl_AddressLine1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.grp_Address.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Address
            // 
            this.grp_Address.Controls.Add(this.lbl_AddressType);
            this.grp_Address.Controls.Add(this.cmb_AdressType);
            this.grp_Address.Controls.Add(this.lbl_Preferred);
            this.grp_Address.Controls.Add(this.Chk_Preffered);
            this.grp_Address.Controls.Add(this.txt_Country);
            this.grp_Address.Controls.Add(this.lbl_Country);
            this.grp_Address.Controls.Add(this.txt_Zip);
            this.grp_Address.Controls.Add(this.lbl_Zip);
            this.grp_Address.Controls.Add(this.txt_State);
            this.grp_Address.Controls.Add(this.lbl_State);
            this.grp_Address.Controls.Add(this.txt_City);
            this.grp_Address.Controls.Add(this.lbl_City);
            this.grp_Address.Controls.Add(this.txt_AddressLine1);
            this.grp_Address.Controls.Add(this.lbl_AddressLine1);
            this.grp_Address.Location = new System.Drawing.Point(8, 3);
            this.grp_Address.Name = "grp_Address";
            this.grp_Address.Size = new System.Drawing.Size(254, 184);
            this.grp_Address.TabIndex = 26;
            this.grp_Address.TabStop = false;
            this.grp_Address.Text = "Address";
            // 
            // lbl_AddressType
            // 
            this.lbl_AddressType.Location = new System.Drawing.Point(7, 16);
            this.lbl_AddressType.Name = "lbl_AddressType";
            this.lbl_AddressType.Size = new System.Drawing.Size(72, 13);
            this.lbl_AddressType.TabIndex = 52;
            this.lbl_AddressType.Text = "Address Type";
            this.lbl_AddressType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmb_AdressType
            // 
            this.cmb_AdressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_AdressType.FormattingEnabled = true;
            this.cmb_AdressType.Items.AddRange(new object[] {
            "Home",
            "Business"});
            this.cmb_AdressType.Location = new System.Drawing.Point(85, 13);
            this.cmb_AdressType.Name = "cmb_AdressType";
            this.cmb_AdressType.Size = new System.Drawing.Size(149, 21);
            this.cmb_AdressType.TabIndex = 51;
            // 
            // lbl_Preferred
            // 
            this.lbl_Preferred.AutoSize = true;
            this.lbl_Preferred.Location = new System.Drawing.Point(82, 158);
            this.lbl_Preferred.Name = "lbl_Preferred";
            this.lbl_Preferred.Size = new System.Drawing.Size(91, 13);
            this.lbl_Preferred.TabIndex = 50;
            this.lbl_Preferred.Text = "Preferred Address";
            // 
            // Chk_Preffered
            // 
            this.Chk_Preffered.AutoSize = true;
            this.Chk_Preffered.Location = new System.Drawing.Point(64, 160);
            this.Chk_Preffered.Name = "Chk_Preffered";
            this.Chk_Preffered.Size = new System.Drawing.Size(15, 14);
            this.Chk_Preffered.TabIndex = 49;
            this.Chk_Preffered.UseVisualStyleBackColor = true;
            // 
            // txt_Country
            // 
            this.txt_Country.Location = new System.Drawing.Point(85, 134);
            this.txt_Country.Name = "txt_Country";
            this.txt_Country.Size = new System.Drawing.Size(149, 20);
            this.txt_Country.TabIndex = 48;
            // 
            // lbl_Country
            // 
            this.lbl_Country.Location = new System.Drawing.Point(7, 136);
            this.lbl_Country.Name = "lbl_Country";
            this.lbl_Country.Size = new System.Drawing.Size(72, 13);
            this.lbl_Country.TabIndex = 47;
            this.lbl_Country.Text = "Country";
            this.lbl_Country.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_Zip
            // 
            this.txt_Zip.Location = new System.Drawing.Point(85, 110);
            this.txt_Zip.Name = "txt_Zip";
            this.txt_Zip.Size = new System.Drawing.Size(149, 20);
            this.txt_Zip.TabIndex = 46;
            // 
            // lbl_Zip
            // 
            this.lbl_Zip.Location = new System.Drawing.Point(7, 112);
            this.lbl_Zip.Name = "lbl_Zip";
            this.lbl_Zip.Size = new System.Drawing.Size(72, 13);
            this.lbl_Zip.TabIndex = 45;
            this.lbl_Zip.Text = "Zip";
            this.lbl_Zip.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_State
            // 
            this.txt_State.Location = new System.Drawing.Point(85, 86);
            this.txt_State.Name = "txt_State";
            this.txt_State.Size = new System.Drawing.Size(149, 20);
            this.txt_State.TabIndex = 44;
            // 
            // lbl_State
            // 
            this.lbl_State.Location = new System.Drawing.Point(7, 88);
            this.lbl_State.Name = "lbl_State";
            this.lbl_State.Size = new System.Drawing.Size(72, 13);
            this.lbl_State.TabIndex = 43;
            this.lbl_State.Text = "State";
            this.lbl_State.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_City
            // 
            this.txt_City.Location = new System.Drawing.Point(85, 62);
            this.txt_City.Name = "txt_City";
            this.txt_City.Size = new System.Drawing.Size(149, 20);
            this.txt_City.TabIndex = 40;
            // 
            // lbl_City
            // 
            this.lbl_City.Location = new System.Drawing.Point(7, 64);
            this.lbl_City.Name = "lbl_City";
            this.lbl_City.Size = new System.Drawing.Size(72, 13);
            this.lbl_City.TabIndex = 39;
            this.lbl_City.Text = "City";
            this.lbl_City.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_AddressLine1
            // 
            this.txt_AddressLine1.Location = new System.Drawing.Point(85, 38);
            this.txt_AddressLine1.Name = "txt_AddressLine1";
            this.txt_AddressLine1.Size = new System.Drawing.Size(149, 20);
            this.txt_AddressLine1.TabIndex = 38;
            // 
            // lbl_AddressLine1
            // 
            this.lbl_AddressLine1.Location = new System.Drawing.Point(4, 40);
            this.lbl_AddressLine1.Name = "lbl_AddressLine1";
            this.lbl_AddressLine1.Size = new System.Drawing.Size(75, 13);
            this.lbl_AddressLine1.TabIndex = 37;
            this.lbl_AddressLine1.Text = "Street";
            this.lbl_AddressLine1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(187, 192);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 29;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.Location = new System.Drawing.Point(106, 192);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 28;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // Form_AddAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(274, 227);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.grp_Address);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddAddress";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_AddAddress";
            this.Load += new System.EventHandler(this.Form_AddAddress_Load);
            this.grp_Address.ResumeLayout(false);
            this.grp_Address.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grp_Address;
        private System.Windows.Forms.Label lbl_AddressType;
        private System.Windows.Forms.ComboBox cmb_AdressType;
        private System.Windows.Forms.Label lbl_Preferred;
        private System.Windows.Forms.CheckBox Chk_Preffered;
        private System.Windows.Forms.TextBox txt_Country;
        private System.Windows.Forms.Label lbl_Country;
        private System.Windows.Forms.TextBox txt_Zip;
        private System.Windows.Forms.Label lbl_Zip;
        private System.Windows.Forms.TextBox txt_State;
        private System.Windows.Forms.Label lbl_State;
        private System.Windows.Forms.TextBox txt_City;
        private System.Windows.Forms.Label lbl_City;
        private System.Windows.Forms.TextBox txt_AddressLine1;
        private System.Windows.Forms.Label lbl_AddressLine1;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Ok;
    }
}
