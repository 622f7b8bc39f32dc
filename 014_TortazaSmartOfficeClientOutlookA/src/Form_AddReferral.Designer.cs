namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class Form_AddReferral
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Linklbl_Referral_Advisor = new System.Windows.Forms.LinkLabel();
            this.txt_Referral_Advisor = new System.Windows.Forms.TextBox();
            this.cmb_SubType = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_SubType = new System.Windows.Forms.Label();
            this.cmb_Type = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_Type = new System.Windows.Forms.Label();
            this.cmb_SubSource = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_SubSource = new System.Windows.Forms.Label();
            this.cmb_Source = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_Source = new System.Windows.Forms.Label();
            this.grp_Addresses = new System.Windows.Forms.GroupBox();
            this.grv_Address = new System.Windows.Forms.DataGridView();
            this.btn_RemoveAddress = new System.Windows.Forms.Button();
            this.btn_AddAddress = new System.Windows.Forms.Button();
            this.grp_Phones = new System.Windows.Forms.GroupBox();
            this.grv_Phones = new System.Windows.Forms.DataGridView();
            this.btn_RemovePhone = new System.Windows.Forms.Button();
            this.btn_AddPhone = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txt_Employer = new System.Windows.Forms.TextBox();
            this.txt_JobTitle = new System.Windows.Forms.TextBox();
            this.lbl_Employer = new System.Windows.Forms.Label();
            this.lbl_JobTitle = new System.Windows.Forms.Label();
            this.dt_LicenseExp = new System.Windows.Forms.DateTimePicker();
            this.lbl_Referral_LicenseExpDate = new System.Windows.Forms.Label();
            this.txt_Referral_License = new System.Windows.Forms.TextBox();
            this.lbl_Referral_License = new System.Windows.Forms.Label();
            this.cmb_Suffix = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_Suffix = new System.Windows.Forms.Label();
            this.cmb_Title = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_Title = new System.Windows.Forms.Label();
            this.dt_DOB = new System.Windows.Forms.DateTimePicker();
            this.cmb_MaritalStatus = new System.Windows.Forms.ComboBox();
            this.cmb_Gender = new System.Windows.Forms.ComboBox();
            this.lbl_Referral_DOB = new System.Windows.Forms.Label();
            this.txt_Referral_SS = new System.Windows.Forms.TextBox();
            this.lbl_Referral_SS = new System.Windows.Forms.Label();
            this.lbl_Maritalstatus = new System.Windows.Forms.Label();
            this.lbl_Referral_Gender = new System.Windows.Forms.Label();
            this.txt_Referral_MiddleName = new System.Windows.Forms.TextBox();
            this.lbl_Referral_MiddleName = new System.Windows.Forms.Label();
            this.txt_Referral_Email = new System.Windows.Forms.TextBox();
            this.lbl_Referral_Email = new System.Windows.Forms.Label();
            this.txt_Referral_Greeting = new System.Windows.Forms.TextBox();
            this.txt_Referral_LName = new System.Windows.Forms.TextBox();
            this.txt_Referral_FName = new System.Windows.Forms.TextBox();
            this.lbl_Referral_Greeting = new System.Windows.Forms.Label();
            this.lbl_Referral_LName = new System.Windows.Forms.Label();
            this.lbl_Referral_FName = new System.Windows.Forms.Label();
            this.txt_Referral_TaxID = new System.Windows.Forms.TextBox();
            this.txt_Referral_BusinessEmail = new System.Windows.Forms.TextBox();
            this.txt_Referral_BusinessName = new System.Windows.Forms.TextBox();
            this.lbl_Referral_TaxID = new System.Windows.Forms.Label();
            this.lbl_Referral_BusinessEmail = new System.Windows.Forms.Label();
            this.lbl_Referral_BusinessName = new System.Windows.Forms.Label();
            this.rdb_Type_Business = new System.Windows.Forms.RadioButton();
            this.rdb_Type_Contact = new System.Windows.Forms.RadioButton();
            this.panel_Remarks = new System.Windows.Forms.Panel();
            this.txt_Referral_Remarks = new System.Windows.Forms.TextBox();
            this.lbl_Referral_Remark = new System.Windows.Forms.Label();
            this.toolTip_Buttons = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.grp_Addresses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Address)).BeginInit();
            this.grp_Phones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Phones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel_Remarks.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.Location = new System.Drawing.Point(326, 588);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 7;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(407, 588);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Linklbl_Referral_Advisor);
            this.panel1.Controls.Add(this.txt_Referral_Advisor);
            this.panel1.Controls.Add(this.cmb_SubType);
            this.panel1.Controls.Add(this.lbl_Referral_SubType);
            this.panel1.Controls.Add(this.cmb_Type);
            this.panel1.Controls.Add(this.lbl_Referral_Type);
            this.panel1.Controls.Add(this.cmb_SubSource);
            this.panel1.Controls.Add(this.lbl_Referral_SubSource);
            this.panel1.Controls.Add(this.cmb_Source);
            this.panel1.Controls.Add(this.lbl_Referral_Source);
            this.panel1.Location = new System.Drawing.Point(3, 226);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(479, 82);
            this.panel1.TabIndex = 3;
            // 
            // Linklbl_Referral_Advisor
            // 
            this.Linklbl_Referral_Advisor.AutoSize = true;
            this.Linklbl_Referral_Advisor.Location = new System.Drawing.Point(11, 58);
            this.Linklbl_Referral_Advisor.Name = "Linklbl_Referral_Advisor";
            this.Linklbl_Referral_Advisor.Size = new System.Drawing.Size(79, 13);
            this.Linklbl_Referral_Advisor.TabIndex = 9;
            this.Linklbl_Referral_Advisor.TabStop = true;
            this.Linklbl_Referral_Advisor.Text = "Primary Advisor";
            this.Linklbl_Referral_Advisor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Linklbl_Referral_Advisor_LinkClicked);
            // 
            // txt_Referral_Advisor
            // 
            this.txt_Referral_Advisor.Location = new System.Drawing.Point(95, 55);
            this.txt_Referral_Advisor.Name = "txt_Referral_Advisor";
            this.txt_Referral_Advisor.ReadOnly = true;
            this.txt_Referral_Advisor.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_Advisor.TabIndex = 10;
            // 
            // cmb_SubType
            // 
            this.cmb_SubType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SubType.FormattingEnabled = true;
            this.cmb_SubType.Location = new System.Drawing.Point(322, 29);
            this.cmb_SubType.Name = "cmb_SubType";
            this.cmb_SubType.Size = new System.Drawing.Size(155, 21);
            this.cmb_SubType.TabIndex = 7;
            this.cmb_SubType.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // lbl_Referral_SubType
            // 
            this.lbl_Referral_SubType.AutoSize = true;
            this.lbl_Referral_SubType.Location = new System.Drawing.Point(266, 32);
            this.lbl_Referral_SubType.Name = "lbl_Referral_SubType";
            this.lbl_Referral_SubType.Size = new System.Drawing.Size(53, 13);
            this.lbl_Referral_SubType.TabIndex = 6;
            this.lbl_Referral_SubType.Text = "Sub Type";
            // 
            // cmb_Type
            // 
            this.cmb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Type.FormattingEnabled = true;
            this.cmb_Type.Location = new System.Drawing.Point(95, 30);
            this.cmb_Type.Name = "cmb_Type";
            this.cmb_Type.Size = new System.Drawing.Size(151, 21);
            this.cmb_Type.TabIndex = 5;
            this.cmb_Type.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // lbl_Referral_Type
            // 
            this.lbl_Referral_Type.AutoSize = true;
            this.lbl_Referral_Type.Location = new System.Drawing.Point(59, 33);
            this.lbl_Referral_Type.Name = "lbl_Referral_Type";
            this.lbl_Referral_Type.Size = new System.Drawing.Size(31, 13);
            this.lbl_Referral_Type.TabIndex = 4;
            this.lbl_Referral_Type.Text = "Type";
            // 
            // cmb_SubSource
            // 
            this.cmb_SubSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SubSource.FormattingEnabled = true;
            this.cmb_SubSource.Location = new System.Drawing.Point(322, 5);
            this.cmb_SubSource.Name = "cmb_SubSource";
            this.cmb_SubSource.Size = new System.Drawing.Size(155, 21);
            this.cmb_SubSource.TabIndex = 3;
            this.cmb_SubSource.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // lbl_Referral_SubSource
            // 
            this.lbl_Referral_SubSource.AutoSize = true;
            this.lbl_Referral_SubSource.Location = new System.Drawing.Point(256, 8);
            this.lbl_Referral_SubSource.Name = "lbl_Referral_SubSource";
            this.lbl_Referral_SubSource.Size = new System.Drawing.Size(63, 13);
            this.lbl_Referral_SubSource.TabIndex = 2;
            this.lbl_Referral_SubSource.Text = "Sub Source";
            // 
            // cmb_Source
            // 
            this.cmb_Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Source.FormattingEnabled = true;
            this.cmb_Source.Location = new System.Drawing.Point(95, 5);
            this.cmb_Source.Name = "cmb_Source";
            this.cmb_Source.Size = new System.Drawing.Size(151, 21);
            this.cmb_Source.TabIndex = 1;
            this.cmb_Source.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // lbl_Referral_Source
            // 
            this.lbl_Referral_Source.AutoSize = true;
            this.lbl_Referral_Source.Location = new System.Drawing.Point(49, 8);
            this.lbl_Referral_Source.Name = "lbl_Referral_Source";
            this.lbl_Referral_Source.Size = new System.Drawing.Size(41, 13);
            this.lbl_Referral_Source.TabIndex = 0;
            this.lbl_Referral_Source.Text = "Source";
            // 
            // grp_Addresses
            // 
            this.grp_Addresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grp_Addresses.Controls.Add(this.grv_Address);
            this.grp_Addresses.Controls.Add(this.btn_RemoveAddress);
            this.grp_Addresses.Controls.Add(this.btn_AddAddress);
            this.grp_Addresses.Location = new System.Drawing.Point(9, 427);
            this.grp_Addresses.Name = "grp_Addresses";
            this.grp_Addresses.Size = new System.Drawing.Size(473, 120);
            this.grp_Addresses.TabIndex = 5;
            this.grp_Addresses.TabStop = false;
            this.grp_Addresses.Text = "Addresses";
            // 
            // grv_Address
            // 
            this.grv_Address.AllowUserToAddRows = false;
            this.grv_Address.AllowUserToDeleteRows = false;
            this.grv_Address.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_Address.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grv_Address.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Address.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Address.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Address.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grv_Address.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_Address.EnableHeadersVisualStyles = false;
            this.grv_Address.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Address.Location = new System.Drawing.Point(16, 36);
            this.grv_Address.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Address.Name = "grv_Address";
            this.grv_Address.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Address.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grv_Address.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_Address.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grv_Address.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Address.Size = new System.Drawing.Size(441, 75);
            this.grv_Address.TabIndex = 2;
            // 
            // btn_RemoveAddress
            // 
            this.btn_RemoveAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_RemoveAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_RemoveAddress.BackColor = System.Drawing.Color.Transparent;
            this.btn_RemoveAddress.FlatAppearance.BorderSize = 0;
            this.btn_RemoveAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_RemoveAddress.Image = SmartClientResources.delete;
            this.btn_RemoveAddress.Location = new System.Drawing.Point(435, 10);
            this.btn_RemoveAddress.Margin = new System.Windows.Forms.Padding(0);
            this.btn_RemoveAddress.Name = "btn_RemoveAddress";
            this.btn_RemoveAddress.Size = new System.Drawing.Size(23, 27);
            this.btn_RemoveAddress.TabIndex = 1;
            this.btn_RemoveAddress.UseVisualStyleBackColor = false;
            this.btn_RemoveAddress.Click += new System.EventHandler(this.btn_RemoveAddress_Click);
            // 
            // btn_AddAddress
            // 
            this.btn_AddAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_AddAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddAddress.FlatAppearance.BorderSize = 0;
            this.btn_AddAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddAddress.Image = SmartClientResources.@add;
            this.btn_AddAddress.Location = new System.Drawing.Point(404, 8);
            this.btn_AddAddress.Margin = new System.Windows.Forms.Padding(0);
            this.btn_AddAddress.Name = "btn_AddAddress";
            this.btn_AddAddress.Size = new System.Drawing.Size(25, 27);
            this.btn_AddAddress.TabIndex = 0;
            this.btn_AddAddress.UseVisualStyleBackColor = true;
            this.btn_AddAddress.Click += new System.EventHandler(this.btn_AddAddress_Click);
            // 
            // grp_Phones
            // 
            this.grp_Phones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grp_Phones.Controls.Add(this.grv_Phones);
            this.grp_Phones.Controls.Add(this.btn_RemovePhone);
            this.grp_Phones.Controls.Add(this.btn_AddPhone);
            this.grp_Phones.Location = new System.Drawing.Point(9, 310);
            this.grp_Phones.Name = "grp_Phones";
            this.grp_Phones.Size = new System.Drawing.Size(473, 120);
            this.grp_Phones.TabIndex = 4;
            this.grp_Phones.TabStop = false;
            this.grp_Phones.Text = "Phones";
            // 
            // grv_Phones
            // 
            this.grv_Phones.AllowUserToAddRows = false;
            this.grv_Phones.AllowUserToDeleteRows = false;
            this.grv_Phones.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_Phones.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Phones.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Phones.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Phones.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grv_Phones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_Phones.EnableHeadersVisualStyles = false;
            this.grv_Phones.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Phones.Location = new System.Drawing.Point(15, 36);
            this.grv_Phones.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Phones.Name = "grv_Phones";
            this.grv_Phones.ReadOnly = true;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Phones.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.grv_Phones.RowHeadersVisible = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_Phones.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.grv_Phones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Phones.Size = new System.Drawing.Size(444, 75);
            this.grv_Phones.TabIndex = 2;
            // 
            // btn_RemovePhone
            // 
            this.btn_RemovePhone.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_RemovePhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_RemovePhone.BackColor = System.Drawing.Color.Transparent;
            this.btn_RemovePhone.FlatAppearance.BorderSize = 0;
            this.btn_RemovePhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_RemovePhone.Image = SmartClientResources.delete;
            this.btn_RemovePhone.Location = new System.Drawing.Point(437, 10);
            this.btn_RemovePhone.Margin = new System.Windows.Forms.Padding(0);
            this.btn_RemovePhone.Name = "btn_RemovePhone";
            this.btn_RemovePhone.Size = new System.Drawing.Size(23, 27);
            this.btn_RemovePhone.TabIndex = 1;
            this.btn_RemovePhone.UseVisualStyleBackColor = false;
            this.btn_RemovePhone.Click += new System.EventHandler(this.btn_RemovePhone_Click);
            // 
            // btn_AddPhone
            // 
            this.btn_AddPhone.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_AddPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddPhone.FlatAppearance.BorderSize = 0;
            this.btn_AddPhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddPhone.Image = SmartClientResources.@add;
            this.btn_AddPhone.Location = new System.Drawing.Point(406, 8);
            this.btn_AddPhone.Margin = new System.Windows.Forms.Padding(0);
            this.btn_AddPhone.Name = "btn_AddPhone";
            this.btn_AddPhone.Size = new System.Drawing.Size(25, 27);
            this.btn_AddPhone.TabIndex = 0;
            this.btn_AddPhone.UseVisualStyleBackColor = true;
            this.btn_AddPhone.Click += new System.EventHandler(this.btn_AddPhone_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(3, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.txt_Employer);
            this.splitContainer1.Panel1.Controls.Add(this.txt_JobTitle);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Employer);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_JobTitle);
            this.splitContainer1.Panel1.Controls.Add(this.dt_LicenseExp);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_LicenseExpDate);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_License);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_License);
            this.splitContainer1.Panel1.Controls.Add(this.cmb_Suffix);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_Suffix);
            this.splitContainer1.Panel1.Controls.Add(this.cmb_Title);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_Title);
            this.splitContainer1.Panel1.Controls.Add(this.dt_DOB);
            this.splitContainer1.Panel1.Controls.Add(this.cmb_MaritalStatus);
            this.splitContainer1.Panel1.Controls.Add(this.cmb_Gender);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_DOB);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_SS);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_SS);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Maritalstatus);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_Gender);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_MiddleName);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_MiddleName);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_Email);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_Email);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_Greeting);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_LName);
            this.splitContainer1.Panel1.Controls.Add(this.txt_Referral_FName);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_Greeting);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_LName);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_Referral_FName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.txt_Referral_TaxID);
            this.splitContainer1.Panel2.Controls.Add(this.txt_Referral_BusinessEmail);
            this.splitContainer1.Panel2.Controls.Add(this.txt_Referral_BusinessName);
            this.splitContainer1.Panel2.Controls.Add(this.lbl_Referral_TaxID);
            this.splitContainer1.Panel2.Controls.Add(this.lbl_Referral_BusinessEmail);
            this.splitContainer1.Panel2.Controls.Add(this.lbl_Referral_BusinessName);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(479, 200);
            this.splitContainer1.SplitterDistance = 142;
            this.splitContainer1.TabIndex = 2;
            // 
            // txt_Employer
            // 
            this.txt_Employer.Location = new System.Drawing.Point(322, 179);
            this.txt_Employer.Name = "txt_Employer";
            this.txt_Employer.Size = new System.Drawing.Size(155, 20);
            this.txt_Employer.TabIndex = 29;
            // 
            // txt_JobTitle
            // 
            this.txt_JobTitle.Location = new System.Drawing.Point(95, 179);
            this.txt_JobTitle.Name = "txt_JobTitle";
            this.txt_JobTitle.Size = new System.Drawing.Size(151, 20);
            this.txt_JobTitle.TabIndex = 27;
            // 
            // lbl_Employer
            // 
            this.lbl_Employer.AutoSize = true;
            this.lbl_Employer.Location = new System.Drawing.Point(267, 183);
            this.lbl_Employer.Name = "lbl_Employer";
            this.lbl_Employer.Size = new System.Drawing.Size(51, 13);
            this.lbl_Employer.TabIndex = 28;
            this.lbl_Employer.Text = "Company";
            // 
            // lbl_JobTitle
            // 
            this.lbl_JobTitle.AutoSize = true;
            this.lbl_JobTitle.Location = new System.Drawing.Point(44, 182);
            this.lbl_JobTitle.Name = "lbl_JobTitle";
            this.lbl_JobTitle.Size = new System.Drawing.Size(47, 13);
            this.lbl_JobTitle.TabIndex = 26;
            this.lbl_JobTitle.Text = "Job Title";
            // 
            // dt_LicenseExp
            // 
            this.dt_LicenseExp.CustomFormat = "MMM dd yyyy";
            this.dt_LicenseExp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_LicenseExp.Location = new System.Drawing.Point(322, 155);
            this.dt_LicenseExp.Margin = new System.Windows.Forms.Padding(0);
            this.dt_LicenseExp.Name = "dt_LicenseExp";
            this.dt_LicenseExp.Size = new System.Drawing.Size(155, 20);
            this.dt_LicenseExp.TabIndex = 25;
            // 
            // lbl_Referral_LicenseExpDate
            // 
            this.lbl_Referral_LicenseExpDate.AutoSize = true;
            this.lbl_Referral_LicenseExpDate.Location = new System.Drawing.Point(322, 136);
            this.lbl_Referral_LicenseExpDate.Name = "lbl_Referral_LicenseExpDate";
            this.lbl_Referral_LicenseExpDate.Size = new System.Drawing.Size(119, 13);
            this.lbl_Referral_LicenseExpDate.TabIndex = 24;
            this.lbl_Referral_LicenseExpDate.Text = "License Expiration Date";
            // 
            // txt_Referral_License
            // 
            this.txt_Referral_License.Location = new System.Drawing.Point(95, 155);
            this.txt_Referral_License.Name = "txt_Referral_License";
            this.txt_Referral_License.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_License.TabIndex = 23;
            // 
            // lbl_Referral_License
            // 
            this.lbl_Referral_License.AutoSize = true;
            this.lbl_Referral_License.Location = new System.Drawing.Point(-1, 155);
            this.lbl_Referral_License.Name = "lbl_Referral_License";
            this.lbl_Referral_License.Size = new System.Drawing.Size(92, 13);
            this.lbl_Referral_License.TabIndex = 22;
            this.lbl_Referral_License.Text = "Driver's License #";
            // 
            // cmb_Suffix
            // 
            this.cmb_Suffix.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmb_Suffix.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmb_Suffix.FormattingEnabled = true;
            this.cmb_Suffix.Location = new System.Drawing.Point(322, 31);
            this.cmb_Suffix.Name = "cmb_Suffix";
            this.cmb_Suffix.Size = new System.Drawing.Size(155, 21);
            this.cmb_Suffix.TabIndex = 7;
            this.cmb_Suffix.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            this.cmb_Suffix.Leave += new System.EventHandler(this.comboBox_Leave);
            // 
            // lbl_Referral_Suffix
            // 
            this.lbl_Referral_Suffix.AutoSize = true;
            this.lbl_Referral_Suffix.Location = new System.Drawing.Point(285, 37);
            this.lbl_Referral_Suffix.Name = "lbl_Referral_Suffix";
            this.lbl_Referral_Suffix.Size = new System.Drawing.Size(33, 13);
            this.lbl_Referral_Suffix.TabIndex = 6;
            this.lbl_Referral_Suffix.Text = "Suffix";
            // 
            // cmb_Title
            // 
            this.cmb_Title.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmb_Title.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmb_Title.FormattingEnabled = true;
            this.cmb_Title.Location = new System.Drawing.Point(322, 6);
            this.cmb_Title.Name = "cmb_Title";
            this.cmb_Title.Size = new System.Drawing.Size(155, 21);
            this.cmb_Title.TabIndex = 3;
            this.cmb_Title.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            this.cmb_Title.Leave += new System.EventHandler(this.comboBox_Leave);
            // 
            // lbl_Referral_Title
            // 
            this.lbl_Referral_Title.AutoSize = true;
            this.lbl_Referral_Title.Location = new System.Drawing.Point(291, 9);
            this.lbl_Referral_Title.Name = "lbl_Referral_Title";
            this.lbl_Referral_Title.Size = new System.Drawing.Size(27, 13);
            this.lbl_Referral_Title.TabIndex = 2;
            this.lbl_Referral_Title.Text = "Title";
            // 
            // dt_DOB
            // 
            this.dt_DOB.CustomFormat = "MMM dd yyyy";
            this.dt_DOB.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_DOB.Location = new System.Drawing.Point(95, 107);
            this.dt_DOB.Margin = new System.Windows.Forms.Padding(0);
            this.dt_DOB.Name = "dt_DOB";
            this.dt_DOB.Size = new System.Drawing.Size(151, 20);
            this.dt_DOB.TabIndex = 17;
            // 
            // cmb_MaritalStatus
            // 
            this.cmb_MaritalStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_MaritalStatus.FormattingEnabled = true;
            this.cmb_MaritalStatus.Location = new System.Drawing.Point(322, 80);
            this.cmb_MaritalStatus.Name = "cmb_MaritalStatus";
            this.cmb_MaritalStatus.Size = new System.Drawing.Size(155, 21);
            this.cmb_MaritalStatus.TabIndex = 15;
            this.cmb_MaritalStatus.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // cmb_Gender
            // 
            this.cmb_Gender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Gender.FormattingEnabled = true;
            this.cmb_Gender.Location = new System.Drawing.Point(95, 81);
            this.cmb_Gender.Name = "cmb_Gender";
            this.cmb_Gender.Size = new System.Drawing.Size(151, 21);
            this.cmb_Gender.TabIndex = 13;
            this.cmb_Gender.DropDown += new System.EventHandler(this.AdjustcomboBoxWidth_DropDown);
            // 
            // lbl_Referral_DOB
            // 
            this.lbl_Referral_DOB.AutoSize = true;
            this.lbl_Referral_DOB.Location = new System.Drawing.Point(61, 109);
            this.lbl_Referral_DOB.Name = "lbl_Referral_DOB";
            this.lbl_Referral_DOB.Size = new System.Drawing.Size(30, 13);
            this.lbl_Referral_DOB.TabIndex = 16;
            this.lbl_Referral_DOB.Text = "DOB";
            // 
            // txt_Referral_SS
            // 
            this.txt_Referral_SS.Location = new System.Drawing.Point(322, 105);
            this.txt_Referral_SS.Name = "txt_Referral_SS";
            this.txt_Referral_SS.Size = new System.Drawing.Size(155, 20);
            this.txt_Referral_SS.TabIndex = 19;
            // 
            // lbl_Referral_SS
            // 
            this.lbl_Referral_SS.AutoSize = true;
            this.lbl_Referral_SS.Location = new System.Drawing.Point(287, 112);
            this.lbl_Referral_SS.Name = "lbl_Referral_SS";
            this.lbl_Referral_SS.Size = new System.Drawing.Size(31, 13);
            this.lbl_Referral_SS.TabIndex = 18;
            this.lbl_Referral_SS.Text = "SS #";
            // 
            // lbl_Maritalstatus
            // 
            this.lbl_Maritalstatus.AutoSize = true;
            this.lbl_Maritalstatus.Location = new System.Drawing.Point(247, 87);
            this.lbl_Maritalstatus.Name = "lbl_Maritalstatus";
            this.lbl_Maritalstatus.Size = new System.Drawing.Size(71, 13);
            this.lbl_Maritalstatus.TabIndex = 14;
            this.lbl_Maritalstatus.Text = "Marital Status";
            // 
            // lbl_Referral_Gender
            // 
            this.lbl_Referral_Gender.AutoSize = true;
            this.lbl_Referral_Gender.Location = new System.Drawing.Point(49, 84);
            this.lbl_Referral_Gender.Name = "lbl_Referral_Gender";
            this.lbl_Referral_Gender.Size = new System.Drawing.Size(42, 13);
            this.lbl_Referral_Gender.TabIndex = 12;
            this.lbl_Referral_Gender.Text = "Gender";
            // 
            // txt_Referral_MiddleName
            // 
            this.txt_Referral_MiddleName.Location = new System.Drawing.Point(95, 31);
            this.txt_Referral_MiddleName.Name = "txt_Referral_MiddleName";
            this.txt_Referral_MiddleName.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_MiddleName.TabIndex = 5;
            // 
            // lbl_Referral_MiddleName
            // 
            this.lbl_Referral_MiddleName.AutoSize = true;
            this.lbl_Referral_MiddleName.Location = new System.Drawing.Point(22, 34);
            this.lbl_Referral_MiddleName.Name = "lbl_Referral_MiddleName";
            this.lbl_Referral_MiddleName.Size = new System.Drawing.Size(69, 13);
            this.lbl_Referral_MiddleName.TabIndex = 4;
            this.lbl_Referral_MiddleName.Text = "Middle Name";
            // 
            // txt_Referral_Email
            // 
            this.txt_Referral_Email.Location = new System.Drawing.Point(95, 132);
            this.txt_Referral_Email.Name = "txt_Referral_Email";
            this.txt_Referral_Email.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_Email.TabIndex = 21;
            // 
            // lbl_Referral_Email
            // 
            this.lbl_Referral_Email.AutoSize = true;
            this.lbl_Referral_Email.Location = new System.Drawing.Point(59, 134);
            this.lbl_Referral_Email.Name = "lbl_Referral_Email";
            this.lbl_Referral_Email.Size = new System.Drawing.Size(32, 13);
            this.lbl_Referral_Email.TabIndex = 20;
            this.lbl_Referral_Email.Text = "Email";
            // 
            // txt_Referral_Greeting
            // 
            this.txt_Referral_Greeting.Location = new System.Drawing.Point(322, 56);
            this.txt_Referral_Greeting.Name = "txt_Referral_Greeting";
            this.txt_Referral_Greeting.Size = new System.Drawing.Size(155, 20);
            this.txt_Referral_Greeting.TabIndex = 11;
            // 
            // txt_Referral_LName
            // 
            this.txt_Referral_LName.Location = new System.Drawing.Point(95, 56);
            this.txt_Referral_LName.Name = "txt_Referral_LName";
            this.txt_Referral_LName.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_LName.TabIndex = 9;
            // 
            // txt_Referral_FName
            // 
            this.txt_Referral_FName.Location = new System.Drawing.Point(95, 6);
            this.txt_Referral_FName.Name = "txt_Referral_FName";
            this.txt_Referral_FName.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_FName.TabIndex = 1;
            // 
            // lbl_Referral_Greeting
            // 
            this.lbl_Referral_Greeting.AutoSize = true;
            this.lbl_Referral_Greeting.Location = new System.Drawing.Point(271, 62);
            this.lbl_Referral_Greeting.Name = "lbl_Referral_Greeting";
            this.lbl_Referral_Greeting.Size = new System.Drawing.Size(47, 13);
            this.lbl_Referral_Greeting.TabIndex = 10;
            this.lbl_Referral_Greeting.Text = "Greeting";
            // 
            // lbl_Referral_LName
            // 
            this.lbl_Referral_LName.AutoSize = true;
            this.lbl_Referral_LName.Location = new System.Drawing.Point(26, 59);
            this.lbl_Referral_LName.Name = "lbl_Referral_LName";
            this.lbl_Referral_LName.Size = new System.Drawing.Size(65, 13);
            this.lbl_Referral_LName.TabIndex = 8;
            this.lbl_Referral_LName.Text = "Last Name *";
            // 
            // lbl_Referral_FName
            // 
            this.lbl_Referral_FName.AutoSize = true;
            this.lbl_Referral_FName.Location = new System.Drawing.Point(34, 9);
            this.lbl_Referral_FName.Name = "lbl_Referral_FName";
            this.lbl_Referral_FName.Size = new System.Drawing.Size(57, 13);
            this.lbl_Referral_FName.TabIndex = 0;
            this.lbl_Referral_FName.Text = "First Name";
            // 
            // txt_Referral_TaxID
            // 
            this.txt_Referral_TaxID.Location = new System.Drawing.Point(95, 55);
            this.txt_Referral_TaxID.Name = "txt_Referral_TaxID";
            this.txt_Referral_TaxID.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_TaxID.TabIndex = 35;
            // 
            // txt_Referral_BusinessEmail
            // 
            this.txt_Referral_BusinessEmail.Location = new System.Drawing.Point(95, 31);
            this.txt_Referral_BusinessEmail.Name = "txt_Referral_BusinessEmail";
            this.txt_Referral_BusinessEmail.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_BusinessEmail.TabIndex = 33;
            // 
            // txt_Referral_BusinessName
            // 
            this.txt_Referral_BusinessName.Location = new System.Drawing.Point(95, 7);
            this.txt_Referral_BusinessName.Name = "txt_Referral_BusinessName";
            this.txt_Referral_BusinessName.Size = new System.Drawing.Size(151, 20);
            this.txt_Referral_BusinessName.TabIndex = 31;
            // 
            // lbl_Referral_TaxID
            // 
            this.lbl_Referral_TaxID.AutoSize = true;
            this.lbl_Referral_TaxID.Location = new System.Drawing.Point(51, 55);
            this.lbl_Referral_TaxID.Name = "lbl_Referral_TaxID";
            this.lbl_Referral_TaxID.Size = new System.Drawing.Size(39, 13);
            this.lbl_Referral_TaxID.TabIndex = 34;
            this.lbl_Referral_TaxID.Text = "Tax ID";
            // 
            // lbl_Referral_BusinessEmail
            // 
            this.lbl_Referral_BusinessEmail.AutoSize = true;
            this.lbl_Referral_BusinessEmail.Location = new System.Drawing.Point(58, 32);
            this.lbl_Referral_BusinessEmail.Name = "lbl_Referral_BusinessEmail";
            this.lbl_Referral_BusinessEmail.Size = new System.Drawing.Size(32, 13);
            this.lbl_Referral_BusinessEmail.TabIndex = 32;
            this.lbl_Referral_BusinessEmail.Text = "Email";
            // 
            // lbl_Referral_BusinessName
            // 
            this.lbl_Referral_BusinessName.AutoSize = true;
            this.lbl_Referral_BusinessName.Location = new System.Drawing.Point(48, 9);
            this.lbl_Referral_BusinessName.Name = "lbl_Referral_BusinessName";
            this.lbl_Referral_BusinessName.Size = new System.Drawing.Size(42, 13);
            this.lbl_Referral_BusinessName.TabIndex = 30;
            this.lbl_Referral_BusinessName.Text = "Name *";
            // 
            // rdb_Type_Business
            // 
            this.rdb_Type_Business.AutoSize = true;
            this.rdb_Type_Business.Location = new System.Drawing.Point(93, 5);
            this.rdb_Type_Business.Name = "rdb_Type_Business";
            this.rdb_Type_Business.Size = new System.Drawing.Size(67, 17);
            this.rdb_Type_Business.TabIndex = 1;
            this.rdb_Type_Business.TabStop = true;
            this.rdb_Type_Business.Text = "Business";
            this.rdb_Type_Business.UseVisualStyleBackColor = true;
            this.rdb_Type_Business.CheckedChanged += new System.EventHandler(this.rdb_Type_Business_CheckedChanged);
            // 
            // rdb_Type_Contact
            // 
            this.rdb_Type_Contact.AutoSize = true;
            this.rdb_Type_Contact.Location = new System.Drawing.Point(5, 5);
            this.rdb_Type_Contact.Name = "rdb_Type_Contact";
            this.rdb_Type_Contact.Size = new System.Drawing.Size(62, 17);
            this.rdb_Type_Contact.TabIndex = 0;
            this.rdb_Type_Contact.TabStop = true;
            this.rdb_Type_Contact.Text = "Contact";
            this.rdb_Type_Contact.UseVisualStyleBackColor = true;
            // 
            // panel_Remarks
            // 
            this.panel_Remarks.Controls.Add(this.txt_Referral_Remarks);
            this.panel_Remarks.Controls.Add(this.lbl_Referral_Remark);
            this.panel_Remarks.Location = new System.Drawing.Point(9, 550);
            this.panel_Remarks.Name = "panel_Remarks";
            this.panel_Remarks.Size = new System.Drawing.Size(473, 30);
            this.panel_Remarks.TabIndex = 6;
            // 
            // txt_Referral_Remarks
            // 
            this.txt_Referral_Remarks.Location = new System.Drawing.Point(54, 0);
            this.txt_Referral_Remarks.Multiline = true;
            this.txt_Referral_Remarks.Name = "txt_Referral_Remarks";
            this.txt_Referral_Remarks.Size = new System.Drawing.Size(419, 30);
            this.txt_Referral_Remarks.TabIndex = 1;
            // 
            // lbl_Referral_Remark
            // 
            this.lbl_Referral_Remark.AutoSize = true;
            this.lbl_Referral_Remark.Location = new System.Drawing.Point(2, 3);
            this.lbl_Referral_Remark.Name = "lbl_Referral_Remark";
            this.lbl_Referral_Remark.Size = new System.Drawing.Size(49, 13);
            this.lbl_Referral_Remark.TabIndex = 0;
            this.lbl_Referral_Remark.Text = "Remarks";
            // 
            // Form_AddReferral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(494, 616);
            this.Controls.Add(this.panel_Remarks);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grp_Addresses);
            this.Controls.Add(this.grp_Phones);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.rdb_Type_Business);
            this.Controls.Add(this.rdb_Type_Contact);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddReferral";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_AddReferral";
            this.Load += new System.EventHandler(this.Form_AddReferral_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grp_Addresses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_Address)).EndInit();
            this.grp_Phones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_Phones)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel_Remarks.ResumeLayout(false);
            this.panel_Remarks.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txt_Referral_Advisor;
        private System.Windows.Forms.ComboBox cmb_SubType;
        private System.Windows.Forms.Label lbl_Referral_SubType;
        private System.Windows.Forms.ComboBox cmb_Type;
        private System.Windows.Forms.Label lbl_Referral_Type;
        private System.Windows.Forms.ComboBox cmb_SubSource;
        private System.Windows.Forms.Label lbl_Referral_SubSource;
        private System.Windows.Forms.ComboBox cmb_Source;
        private System.Windows.Forms.Label lbl_Referral_Source;
        private System.Windows.Forms.GroupBox grp_Addresses;
        private System.Windows.Forms.DataGridView grv_Address;
        private System.Windows.Forms.Button btn_RemoveAddress;
        private System.Windows.Forms.Button btn_AddAddress;
        private System.Windows.Forms.GroupBox grp_Phones;
        private System.Windows.Forms.DataGridView grv_Phones;
        private System.Windows.Forms.Button btn_RemovePhone;
        private System.Windows.Forms.Button btn_AddPhone;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DateTimePicker dt_DOB;
        private System.Windows.Forms.ComboBox cmb_MaritalStatus;
        private System.Windows.Forms.ComboBox cmb_Gender;
        private System.Windows.Forms.Label lbl_Referral_DOB;
        private System.Windows.Forms.TextBox txt_Referral_SS;
        private System.Windows.Forms.Label lbl_Referral_SS;
        private System.Windows.Forms.Label lbl_Maritalstatus;
        private System.Windows.Forms.Label lbl_Referral_Gender;
        private System.Windows.Forms.TextBox txt_Referral_MiddleName;
        private System.Windows.Forms.Label lbl_Referral_MiddleName;
        private System.Windows.Forms.TextBox txt_Referral_Email;
        private System.Windows.Forms.Label lbl_Referral_Email;
        private System.Windows.Forms.TextBox txt_Referral_Greeting;
        private System.Windows.Forms.Label lbl_Referral_Greeting;
        private System.Windows.Forms.TextBox txt_Referral_TaxID;
        private System.Windows.Forms.TextBox txt_Referral_BusinessEmail;
        private System.Windows.Forms.TextBox txt_Referral_BusinessName;
        private System.Windows.Forms.Label lbl_Referral_TaxID;
        private System.Windows.Forms.Label lbl_Referral_BusinessEmail;
        private System.Windows.Forms.Label lbl_Referral_BusinessName;
        private System.Windows.Forms.RadioButton rdb_Type_Business;
        private System.Windows.Forms.RadioButton rdb_Type_Contact;
        private System.Windows.Forms.ComboBox cmb_Suffix;
        private System.Windows.Forms.Label lbl_Referral_Suffix;
        private System.Windows.Forms.ComboBox cmb_Title;
        private System.Windows.Forms.Label lbl_Referral_Title;
        private System.Windows.Forms.TextBox txt_Referral_LName;
        private System.Windows.Forms.TextBox txt_Referral_FName;
        private System.Windows.Forms.Label lbl_Referral_LName;
        private System.Windows.Forms.Label lbl_Referral_FName;
        private System.Windows.Forms.DateTimePicker dt_LicenseExp;
        private System.Windows.Forms.Label lbl_Referral_LicenseExpDate;
        private System.Windows.Forms.TextBox txt_Referral_License;
        private System.Windows.Forms.Label lbl_Referral_License;
        private System.Windows.Forms.Panel panel_Remarks;
        private System.Windows.Forms.TextBox txt_Referral_Remarks;
        private System.Windows.Forms.Label lbl_Referral_Remark;
        private System.Windows.Forms.LinkLabel Linklbl_Referral_Advisor;
        private System.Windows.Forms.ToolTip toolTip_Buttons;
        private System.Windows.Forms.TextBox txt_Employer;
        private System.Windows.Forms.TextBox txt_JobTitle;
        private System.Windows.Forms.Label lbl_Employer;
        private System.Windows.Forms.Label lbl_JobTitle;
    }
}
