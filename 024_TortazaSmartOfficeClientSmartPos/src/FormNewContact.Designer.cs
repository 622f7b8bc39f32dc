namespace Tortaza.SmartOffice.Client.SmartPost
{
    partial class FormNewContact
    {
        private FormStruct oFormStruct = new FormStruct();
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox_PersonalInfo;
        private System.Windows.Forms.TextBox textBox_Email;
        private System.Windows.Forms.TextBox textBox_Greeting;
        private System.Windows.Forms.TextBox textBox_FName;
        private System.Windows.Forms.TextBox textBox_LastName;
        private System.Windows.Forms.Label label_Email;
        private System.Windows.Forms.Label label_Greeting;
        private System.Windows.Forms.Label label_FirstName;
        private System.Windows.Forms.Label label_Star;
        private System.Windows.Forms.Label label_LastName;
        private System.Windows.Forms.Label label_PersonalInfo;
        private System.Windows.Forms.GroupBox groupBox_NewContact;
        private System.Windows.Forms.GroupBox groupBox_Phone;
        private System.Windows.Forms.TextBox textBox_BPhoneNo;
        private System.Windows.Forms.TextBox textBox_RPhoneNo;
        private System.Windows.Forms.TextBox textBox_MPhoneNo;
        private System.Windows.Forms.TextBox textBox_MAreaCode;
        private System.Windows.Forms.TextBox textBox_RAreaCode;
        private System.Windows.Forms.TextBox textBox_BAreaCode;
        private System.Windows.Forms.Label label_Mobile;
        private System.Windows.Forms.Label label_Residence;
        private System.Windows.Forms.Label label_Business;
        private System.Windows.Forms.Label label_Pref;
        private System.Windows.Forms.Label label_PhoneNo;
        private System.Windows.Forms.Label label_Phone;
        private System.Windows.Forms.Label label_AreaCode;
        private System.Windows.Forms.GroupBox groupBox_AddressInfo;
        private System.Windows.Forms.Label label_Address;
        private System.Windows.Forms.CheckBox checkBox_Preferred;
        private System.Windows.Forms.TextBox textBox_Country;
        private System.Windows.Forms.TextBox textBox_State;
        private System.Windows.Forms.TextBox textBox_ZipCode;
        private System.Windows.Forms.TextBox textBox_City;
        private System.Windows.Forms.TextBox textBox_Line;
        private System.Windows.Forms.TextBox textBox_Street;
        private System.Windows.Forms.Label label_State;
        private System.Windows.Forms.Label label_City;
        private System.Windows.Forms.Label label_Line1;
        private System.Windows.Forms.Label label_Line2;
        private System.Windows.Forms.Label label_Country;
        private System.Windows.Forms.GroupBox groupBox_AddressOpt;
        private System.Windows.Forms.RadioButton radioButton_BussAddress;
        private System.Windows.Forms.RadioButton radioButton_ResAdress;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_Business;
        private System.Windows.Forms.RadioButton radioButton_Residence;
        private System.Windows.Forms.RadioButton radioButton_Mobile;
        private System.Windows.Forms.GroupBox groupBox_ContactType;
        private System.Windows.Forms.Label lbl_RecordType;
        private System.Windows.Forms.RadioButton rdo_Business;
        private System.Windows.Forms.RadioButton rdo_Contact;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewContact));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_PersonalInfo = new System.Windows.Forms.GroupBox();
            this.textBox_Email = new System.Windows.Forms.TextBox();
            this.textBox_Greeting = new System.Windows.Forms.TextBox();
            this.textBox_FName = new System.Windows.Forms.TextBox();
            this.textBox_LastName = new System.Windows.Forms.TextBox();
            this.label_Email = new System.Windows.Forms.Label();
            this.label_Greeting = new System.Windows.Forms.Label();
            this.label_FirstName = new System.Windows.Forms.Label();
            this.label_Star = new System.Windows.Forms.Label();
            this.label_LastName = new System.Windows.Forms.Label();
            this.label_PersonalInfo = new System.Windows.Forms.Label();
            this.groupBox_NewContact = new System.Windows.Forms.GroupBox();
            this.groupBox_ContactType = new System.Windows.Forms.GroupBox();
            this.rdo_Business = new System.Windows.Forms.RadioButton();
            this.rdo_Contact = new System.Windows.Forms.RadioButton();
            this.lbl_RecordType = new System.Windows.Forms.Label();
            this.groupBox_Phone = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_Business = new System.Windows.Forms.RadioButton();
            this.radioButton_Residence = new System.Windows.Forms.RadioButton();
            this.radioButton_Mobile = new System.Windows.Forms.RadioButton();
            this.textBox_BPhoneNo = new System.Windows.Forms.TextBox();
            this.textBox_RPhoneNo = new System.Windows.Forms.TextBox();
            this.textBox_MPhoneNo = new System.Windows.Forms.TextBox();
            this.textBox_MAreaCode = new System.Windows.Forms.TextBox();
            this.textBox_RAreaCode = new System.Windows.Forms.TextBox();
            this.textBox_BAreaCode = new System.Windows.Forms.TextBox();
            this.label_Mobile = new System.Windows.Forms.Label();
            this.label_Residence = new System.Windows.Forms.Label();
            this.label_Business = new System.Windows.Forms.Label();
            this.label_Pref = new System.Windows.Forms.Label();
            this.label_PhoneNo = new System.Windows.Forms.Label();
            this.label_Phone = new System.Windows.Forms.Label();
            this.label_AreaCode = new System.Windows.Forms.Label();
            this.groupBox_AddressInfo = new System.Windows.Forms.GroupBox();
            this.label_Address = new System.Windows.Forms.Label();
            this.checkBox_Preferred = new System.Windows.Forms.CheckBox();
            this.textBox_Country = new System.Windows.Forms.TextBox();
            this.textBox_State = new System.Windows.Forms.TextBox();
            this.textBox_ZipCode = new System.Windows.Forms.TextBox();
            this.textBox_City = new System.Windows.Forms.TextBox();
            this.textBox_Line = new System.Windows.Forms.TextBox();
            this.textBox_Street = new System.Windows.Forms.TextBox();
            this.label_State = new System.Windows.Forms.Label();
            this.label_City = new System.Windows.Forms.Label();
            this.label_Line1 = new System.Windows.Forms.Label();
            this.label_Line2 = new System.Windows.Forms.Label();
            this.label_Country = new System.Windows.Forms.Label();
            this.groupBox_AddressOpt = new System.Windows.Forms.GroupBox();
            this.radioButton_BussAddress = new System.Windows.Forms.RadioButton();
            this.radioButton_ResAdress = new System.Windows.Forms.RadioButton();
            this.button_Save = new System.Windows.Forms.Button();
            this.groupBox_PersonalInfo.SuspendLayout();
            this.groupBox_NewContact.SuspendLayout();
            this.groupBox_ContactType.SuspendLayout();
            this.groupBox_Phone.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_AddressInfo.SuspendLayout();
            this.groupBox_AddressOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.Location = new System.Drawing.Point(191, 510);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(96, 25);
            this.button_Cancel.TabIndex = 29;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // groupBox_PersonalInfo
            // 
            this.groupBox_PersonalInfo.Controls.Add(this.textBox_Email);
            this.groupBox_PersonalInfo.Controls.Add(this.textBox_Greeting);
            this.groupBox_PersonalInfo.Controls.Add(this.textBox_FName);
            this.groupBox_PersonalInfo.Controls.Add(this.textBox_LastName);
            this.groupBox_PersonalInfo.Controls.Add(this.label_Email);
            this.groupBox_PersonalInfo.Controls.Add(this.label_Greeting);
            this.groupBox_PersonalInfo.Controls.Add(this.label_FirstName);
            this.groupBox_PersonalInfo.Controls.Add(this.label_Star);
            this.groupBox_PersonalInfo.Controls.Add(this.label_LastName);
            this.groupBox_PersonalInfo.Controls.Add(this.label_PersonalInfo);
            this.groupBox_PersonalInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_PersonalInfo.Location = new System.Drawing.Point(11, 46);
            this.groupBox_PersonalInfo.Name = "groupBox_PersonalInfo";
            this.groupBox_PersonalInfo.Size = new System.Drawing.Size(327, 122);
            this.groupBox_PersonalInfo.TabIndex = 1;
            this.groupBox_PersonalInfo.TabStop = false;
            // 
            // textBox_Email
            // 
            this.textBox_Email.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Email.Location = new System.Drawing.Point(107, 98);
            this.textBox_Email.Name = "textBox_Email";
            this.textBox_Email.ReadOnly = true;
            this.textBox_Email.Size = new System.Drawing.Size(204, 18);
            this.textBox_Email.TabIndex = 3;
            // 
            // textBox_Greeting
            // 
            this.textBox_Greeting.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Greeting.Location = new System.Drawing.Point(107, 76);
            this.textBox_Greeting.Name = "textBox_Greeting";
            this.textBox_Greeting.Size = new System.Drawing.Size(204, 18);
            this.textBox_Greeting.TabIndex = 2;
            // 
            // textBox_FName
            // 
            this.textBox_FName.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_FName.Location = new System.Drawing.Point(107, 54);
            this.textBox_FName.Name = "textBox_FName";
            this.textBox_FName.Size = new System.Drawing.Size(204, 18);
            this.textBox_FName.TabIndex = 1;
            // 
            // textBox_LastName
            // 
            this.textBox_LastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_LastName.Location = new System.Drawing.Point(107, 32);
            this.textBox_LastName.Name = "textBox_LastName";
            this.textBox_LastName.Size = new System.Drawing.Size(204, 18);
            this.textBox_LastName.TabIndex = 0;
            // 
            // label_Email
            // 
            this.label_Email.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_Email.AutoSize = true;
            this.label_Email.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Email.Location = new System.Drawing.Point(59, 101);
            this.label_Email.Name = "label_Email";
            this.label_Email.Size = new System.Drawing.Size(35, 13);
            this.label_Email.TabIndex = 5;
            this.label_Email.Text = "E-mail";
            this.label_Email.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_Greeting
            // 
            this.label_Greeting.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_Greeting.AutoSize = true;
            this.label_Greeting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Greeting.Location = new System.Drawing.Point(47, 78);
            this.label_Greeting.Name = "label_Greeting";
            this.label_Greeting.Size = new System.Drawing.Size(47, 13);
            this.label_Greeting.TabIndex = 4;
            this.label_Greeting.Text = "Greeting";
            this.label_Greeting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_FirstName
            // 
            this.label_FirstName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_FirstName.AutoSize = true;
            this.label_FirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_FirstName.Location = new System.Drawing.Point(37, 56);
            this.label_FirstName.Name = "label_FirstName";
            this.label_FirstName.Size = new System.Drawing.Size(57, 13);
            this.label_FirstName.TabIndex = 3;
            this.label_FirstName.Text = "First Name";
            // 
            // label_Star
            // 
            this.label_Star.AutoSize = true;
            this.label_Star.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Star.ForeColor = System.Drawing.Color.Red;
            this.label_Star.Location = new System.Drawing.Point(83, 37);
            this.label_Star.Name = "label_Star";
            this.label_Star.Size = new System.Drawing.Size(11, 13);
            this.label_Star.TabIndex = 2;
            this.label_Star.Text = "*";
            // 
            // label_LastName
            // 
            this.label_LastName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_LastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LastName.Location = new System.Drawing.Point(27, 33);
            this.label_LastName.Name = "label_LastName";
            this.label_LastName.Size = new System.Drawing.Size(67, 13);
            this.label_LastName.TabIndex = 1;
            this.label_LastName.Text = "Last Name";
            // 
            // label_PersonalInfo
            // 
            this.label_PersonalInfo.BackColor = System.Drawing.SystemColors.Control;
            this.label_PersonalInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PersonalInfo.Location = new System.Drawing.Point(2, 9);
            this.label_PersonalInfo.Name = "label_PersonalInfo";
            this.label_PersonalInfo.Size = new System.Drawing.Size(323, 17);
            this.label_PersonalInfo.TabIndex = 0;
            this.label_PersonalInfo.Text = "Personal Information";
            this.label_PersonalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_NewContact
            // 
            this.groupBox_NewContact.Controls.Add(this.groupBox_ContactType);
            this.groupBox_NewContact.Controls.Add(this.groupBox_Phone);
            this.groupBox_NewContact.Controls.Add(this.groupBox_PersonalInfo);
            this.groupBox_NewContact.Controls.Add(this.groupBox_AddressInfo);
            this.groupBox_NewContact.Location = new System.Drawing.Point(8, 1);
            this.groupBox_NewContact.Name = "groupBox_NewContact";
            this.groupBox_NewContact.Size = new System.Drawing.Size(350, 502);
            this.groupBox_NewContact.TabIndex = 0;
            this.groupBox_NewContact.TabStop = false;
            // 
            // groupBox_ContactType
            // 
            this.groupBox_ContactType.Controls.Add(this.rdo_Business);
            this.groupBox_ContactType.Controls.Add(this.rdo_Contact);
            this.groupBox_ContactType.Controls.Add(this.lbl_RecordType);
            this.groupBox_ContactType.Location = new System.Drawing.Point(11, 9);
            this.groupBox_ContactType.Name = "groupBox_ContactType";
            this.groupBox_ContactType.Size = new System.Drawing.Size(327, 38);
            this.groupBox_ContactType.TabIndex = 0;
            this.groupBox_ContactType.TabStop = false;
            // 
            // rdo_Business
            // 
            this.rdo_Business.AutoSize = true;
            this.rdo_Business.Location = new System.Drawing.Point(225, 14);
            this.rdo_Business.Name = "rdo_Business";
            this.rdo_Business.Size = new System.Drawing.Size(67, 17);
            this.rdo_Business.TabIndex = 1;
            this.rdo_Business.TabStop = true;
            this.rdo_Business.Text = "Business";
            this.rdo_Business.UseVisualStyleBackColor = true;
            this.rdo_Business.CheckedChanged += new System.EventHandler(this.rdo_Business_CheckedChanged);
            // 
            // rdo_Contact
            // 
            this.rdo_Contact.AutoSize = true;
            this.rdo_Contact.Checked = true;
            this.rdo_Contact.Location = new System.Drawing.Point(111, 14);
            this.rdo_Contact.Name = "rdo_Contact";
            this.rdo_Contact.Size = new System.Drawing.Size(62, 17);
            this.rdo_Contact.TabIndex = 0;
            this.rdo_Contact.TabStop = true;
            this.rdo_Contact.Text = "Contact";
            this.rdo_Contact.UseVisualStyleBackColor = true;
            this.rdo_Contact.CheckedChanged += new System.EventHandler(this.rdo_Contact_CheckedChanged);
            // 
            // lbl_RecordType
            // 
            this.lbl_RecordType.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_RecordType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RecordType.Location = new System.Drawing.Point(2, 14);
            this.lbl_RecordType.Name = "lbl_RecordType";
            this.lbl_RecordType.Size = new System.Drawing.Size(103, 17);
            this.lbl_RecordType.TabIndex = 1;
            this.lbl_RecordType.Text = "Record Type";
            this.lbl_RecordType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_Phone
            // 
            this.groupBox_Phone.Controls.Add(this.groupBox1);
            this.groupBox_Phone.Controls.Add(this.textBox_BPhoneNo);
            this.groupBox_Phone.Controls.Add(this.textBox_RPhoneNo);
            this.groupBox_Phone.Controls.Add(this.textBox_MPhoneNo);
            this.groupBox_Phone.Controls.Add(this.textBox_MAreaCode);
            this.groupBox_Phone.Controls.Add(this.textBox_RAreaCode);
            this.groupBox_Phone.Controls.Add(this.textBox_BAreaCode);
            this.groupBox_Phone.Controls.Add(this.label_Mobile);
            this.groupBox_Phone.Controls.Add(this.label_Residence);
            this.groupBox_Phone.Controls.Add(this.label_Business);
            this.groupBox_Phone.Controls.Add(this.label_Pref);
            this.groupBox_Phone.Controls.Add(this.label_PhoneNo);
            this.groupBox_Phone.Controls.Add(this.label_Phone);
            this.groupBox_Phone.Controls.Add(this.label_AreaCode);
            this.groupBox_Phone.Location = new System.Drawing.Point(11, 169);
            this.groupBox_Phone.Name = "groupBox_Phone";
            this.groupBox_Phone.Size = new System.Drawing.Size(327, 106);
            this.groupBox_Phone.TabIndex = 2;
            this.groupBox_Phone.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_Business);
            this.groupBox1.Controls.Add(this.radioButton_Residence);
            this.groupBox1.Controls.Add(this.radioButton_Mobile);
            this.groupBox1.Location = new System.Drawing.Point(280, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(26, 71);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // radioButton_Business
            // 
            this.radioButton_Business.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_Business.AutoSize = true;
            this.radioButton_Business.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Business.Checked = true;
            this.radioButton_Business.Location = new System.Drawing.Point(6, 11);
            this.radioButton_Business.Name = "radioButton_Business";
            this.radioButton_Business.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Business.TabIndex = 0;
            this.radioButton_Business.TabStop = true;
            this.radioButton_Business.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Business.UseVisualStyleBackColor = true;
            // 
            // radioButton_Residence
            // 
            this.radioButton_Residence.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_Residence.AutoSize = true;
            this.radioButton_Residence.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Residence.Location = new System.Drawing.Point(6, 32);
            this.radioButton_Residence.Name = "radioButton_Residence";
            this.radioButton_Residence.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Residence.TabIndex = 1;
            this.radioButton_Residence.TabStop = true;
            this.radioButton_Residence.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Residence.UseVisualStyleBackColor = true;
            // 
            // radioButton_Mobile
            // 
            this.radioButton_Mobile.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_Mobile.AutoSize = true;
            this.radioButton_Mobile.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Mobile.Location = new System.Drawing.Point(6, 53);
            this.radioButton_Mobile.Name = "radioButton_Mobile";
            this.radioButton_Mobile.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Mobile.TabIndex = 2;
            this.radioButton_Mobile.TabStop = true;
            this.radioButton_Mobile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_Mobile.UseVisualStyleBackColor = true;
            // 
            // textBox_BPhoneNo
            // 
            this.textBox_BPhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_BPhoneNo.Location = new System.Drawing.Point(163, 33);
            this.textBox_BPhoneNo.Name = "textBox_BPhoneNo";
            this.textBox_BPhoneNo.Size = new System.Drawing.Size(109, 18);
            this.textBox_BPhoneNo.TabIndex = 1;
            // 
            // textBox_RPhoneNo
            // 
            this.textBox_RPhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_RPhoneNo.Location = new System.Drawing.Point(163, 56);
            this.textBox_RPhoneNo.Name = "textBox_RPhoneNo";
            this.textBox_RPhoneNo.Size = new System.Drawing.Size(109, 18);
            this.textBox_RPhoneNo.TabIndex = 3;
            // 
            // textBox_MPhoneNo
            // 
            this.textBox_MPhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_MPhoneNo.Location = new System.Drawing.Point(163, 79);
            this.textBox_MPhoneNo.Name = "textBox_MPhoneNo";
            this.textBox_MPhoneNo.Size = new System.Drawing.Size(109, 18);
            this.textBox_MPhoneNo.TabIndex = 5;
            // 
            // textBox_MAreaCode
            // 
            this.textBox_MAreaCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_MAreaCode.Location = new System.Drawing.Point(78, 79);
            this.textBox_MAreaCode.Name = "textBox_MAreaCode";
            this.textBox_MAreaCode.Size = new System.Drawing.Size(80, 18);
            this.textBox_MAreaCode.TabIndex = 4;
            // 
            // textBox_RAreaCode
            // 
            this.textBox_RAreaCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_RAreaCode.Location = new System.Drawing.Point(78, 56);
            this.textBox_RAreaCode.Name = "textBox_RAreaCode";
            this.textBox_RAreaCode.Size = new System.Drawing.Size(80, 18);
            this.textBox_RAreaCode.TabIndex = 2;
            // 
            // textBox_BAreaCode
            // 
            this.textBox_BAreaCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_BAreaCode.Location = new System.Drawing.Point(78, 33);
            this.textBox_BAreaCode.Name = "textBox_BAreaCode";
            this.textBox_BAreaCode.Size = new System.Drawing.Size(80, 18);
            this.textBox_BAreaCode.TabIndex = 0;
            // 
            // label_Mobile
            // 
            this.label_Mobile.AutoSize = true;
            this.label_Mobile.Location = new System.Drawing.Point(37, 81);
            this.label_Mobile.Name = "label_Mobile";
            this.label_Mobile.Size = new System.Drawing.Size(38, 13);
            this.label_Mobile.TabIndex = 18;
            this.label_Mobile.Text = "Mobile";
            // 
            // label_Residence
            // 
            this.label_Residence.AutoSize = true;
            this.label_Residence.Location = new System.Drawing.Point(17, 58);
            this.label_Residence.Name = "label_Residence";
            this.label_Residence.Size = new System.Drawing.Size(58, 13);
            this.label_Residence.TabIndex = 17;
            this.label_Residence.Text = "Residence";
            // 
            // label_Business
            // 
            this.label_Business.AutoSize = true;
            this.label_Business.Location = new System.Drawing.Point(26, 35);
            this.label_Business.Name = "label_Business";
            this.label_Business.Size = new System.Drawing.Size(49, 13);
            this.label_Business.TabIndex = 16;
            this.label_Business.Text = "Business";
            // 
            // label_Pref
            // 
            this.label_Pref.BackColor = System.Drawing.SystemColors.Control;
            this.label_Pref.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Pref.Location = new System.Drawing.Point(273, 9);
            this.label_Pref.Name = "label_Pref";
            this.label_Pref.Size = new System.Drawing.Size(45, 14);
            this.label_Pref.TabIndex = 17;
            this.label_Pref.Text = "Pref.";
            this.label_Pref.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_PhoneNo
            // 
            this.label_PhoneNo.BackColor = System.Drawing.SystemColors.Control;
            this.label_PhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PhoneNo.Location = new System.Drawing.Point(170, 9);
            this.label_PhoneNo.Name = "label_PhoneNo";
            this.label_PhoneNo.Size = new System.Drawing.Size(92, 15);
            this.label_PhoneNo.TabIndex = 17;
            this.label_PhoneNo.Text = "Phone #";
            this.label_PhoneNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Phone
            // 
            this.label_Phone.BackColor = System.Drawing.SystemColors.Control;
            this.label_Phone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Phone.Location = new System.Drawing.Point(12, 9);
            this.label_Phone.Name = "label_Phone";
            this.label_Phone.Size = new System.Drawing.Size(59, 15);
            this.label_Phone.TabIndex = 17;
            this.label_Phone.Text = "Phone";
            this.label_Phone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_AreaCode
            // 
            this.label_AreaCode.BackColor = System.Drawing.SystemColors.Control;
            this.label_AreaCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_AreaCode.Location = new System.Drawing.Point(79, 9);
            this.label_AreaCode.Name = "label_AreaCode";
            this.label_AreaCode.Size = new System.Drawing.Size(82, 15);
            this.label_AreaCode.TabIndex = 17;
            this.label_AreaCode.Text = "Area Code";
            this.label_AreaCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_AddressInfo
            // 
            this.groupBox_AddressInfo.Controls.Add(this.label_Address);
            this.groupBox_AddressInfo.Controls.Add(this.checkBox_Preferred);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_Country);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_State);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_ZipCode);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_City);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_Line);
            this.groupBox_AddressInfo.Controls.Add(this.textBox_Street);
            this.groupBox_AddressInfo.Controls.Add(this.label_State);
            this.groupBox_AddressInfo.Controls.Add(this.label_City);
            this.groupBox_AddressInfo.Controls.Add(this.label_Line1);
            this.groupBox_AddressInfo.Controls.Add(this.label_Line2);
            this.groupBox_AddressInfo.Controls.Add(this.label_Country);
            this.groupBox_AddressInfo.Controls.Add(this.groupBox_AddressOpt);
            this.groupBox_AddressInfo.Location = new System.Drawing.Point(11, 276);
            this.groupBox_AddressInfo.Name = "groupBox_AddressInfo";
            this.groupBox_AddressInfo.Size = new System.Drawing.Size(327, 218);
            this.groupBox_AddressInfo.TabIndex = 3;
            this.groupBox_AddressInfo.TabStop = false;
            // 
            // label_Address
            // 
            this.label_Address.BackColor = System.Drawing.SystemColors.Control;
            this.label_Address.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Address.Location = new System.Drawing.Point(2, 8);
            this.label_Address.Name = "label_Address";
            this.label_Address.Size = new System.Drawing.Size(323, 17);
            this.label_Address.TabIndex = 0;
            this.label_Address.Text = "Address";
            this.label_Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_Preferred
            // 
            this.checkBox_Preferred.AutoSize = true;
            this.checkBox_Preferred.Location = new System.Drawing.Point(72, 194);
            this.checkBox_Preferred.Name = "checkBox_Preferred";
            this.checkBox_Preferred.Size = new System.Drawing.Size(69, 17);
            this.checkBox_Preferred.TabIndex = 7;
            this.checkBox_Preferred.Text = "Preferred";
            this.checkBox_Preferred.UseVisualStyleBackColor = true;
            // 
            // textBox_Country
            // 
            this.textBox_Country.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Country.Location = new System.Drawing.Point(91, 169);
            this.textBox_Country.Name = "textBox_Country";
            this.textBox_Country.Size = new System.Drawing.Size(206, 18);
            this.textBox_Country.TabIndex = 6;
            // 
            // textBox_State
            // 
            this.textBox_State.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_State.Location = new System.Drawing.Point(91, 148);
            this.textBox_State.Name = "textBox_State";
            this.textBox_State.Size = new System.Drawing.Size(126, 18);
            this.textBox_State.TabIndex = 4;
            // 
            // textBox_ZipCode
            // 
            this.textBox_ZipCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_ZipCode.Location = new System.Drawing.Point(221, 148);
            this.textBox_ZipCode.Name = "textBox_ZipCode";
            this.textBox_ZipCode.Size = new System.Drawing.Size(76, 18);
            this.textBox_ZipCode.TabIndex = 5;
            // 
            // textBox_City
            // 
            this.textBox_City.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_City.Location = new System.Drawing.Point(91, 127);
            this.textBox_City.Name = "textBox_City";
            this.textBox_City.Size = new System.Drawing.Size(207, 18);
            this.textBox_City.TabIndex = 3;
            // 
            // textBox_Line
            // 
            this.textBox_Line.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Line.Location = new System.Drawing.Point(91, 106);
            this.textBox_Line.Name = "textBox_Line";
            this.textBox_Line.Size = new System.Drawing.Size(208, 18);
            this.textBox_Line.TabIndex = 2;
            // 
            // textBox_Street
            // 
            this.textBox_Street.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Street.Location = new System.Drawing.Point(91, 55);
            this.textBox_Street.Multiline = true;
            this.textBox_Street.Name = "textBox_Street";
            this.textBox_Street.Size = new System.Drawing.Size(208, 48);
            this.textBox_Street.TabIndex = 1;
            // 
            // label_State
            // 
            this.label_State.AutoSize = true;
            this.label_State.Location = new System.Drawing.Point(8, 151);
            this.label_State.Name = "label_State";
            this.label_State.Size = new System.Drawing.Size(80, 13);
            this.label_State.TabIndex = 8;
            this.label_State.Text = "State/Zip Code";
            // 
            // label_City
            // 
            this.label_City.AutoSize = true;
            this.label_City.Location = new System.Drawing.Point(64, 130);
            this.label_City.Name = "label_City";
            this.label_City.Size = new System.Drawing.Size(24, 13);
            this.label_City.TabIndex = 7;
            this.label_City.Text = "City";
            // 
            // label_Line1
            // 
            this.label_Line1.AutoSize = true;
            this.label_Line1.Location = new System.Drawing.Point(24, 57);
            this.label_Line1.Name = "label_Line1";
            this.label_Line1.Size = new System.Drawing.Size(64, 13);
            this.label_Line1.TabIndex = 6;
            this.label_Line1.Text = "Street Line1";
            // 
            // label_Line2
            // 
            this.label_Line2.AutoSize = true;
            this.label_Line2.Location = new System.Drawing.Point(55, 108);
            this.label_Line2.Name = "label_Line2";
            this.label_Line2.Size = new System.Drawing.Size(33, 13);
            this.label_Line2.TabIndex = 5;
            this.label_Line2.Text = "Line2";
            // 
            // label_Country
            // 
            this.label_Country.AutoSize = true;
            this.label_Country.Location = new System.Drawing.Point(45, 172);
            this.label_Country.Name = "label_Country";
            this.label_Country.Size = new System.Drawing.Size(43, 13);
            this.label_Country.TabIndex = 4;
            this.label_Country.Text = "Country";
            // 
            // groupBox_AddressOpt
            // 
            this.groupBox_AddressOpt.Controls.Add(this.radioButton_BussAddress);
            this.groupBox_AddressOpt.Controls.Add(this.radioButton_ResAdress);
            this.groupBox_AddressOpt.Location = new System.Drawing.Point(2, 19);
            this.groupBox_AddressOpt.Name = "groupBox_AddressOpt";
            this.groupBox_AddressOpt.Size = new System.Drawing.Size(323, 30);
            this.groupBox_AddressOpt.TabIndex = 0;
            this.groupBox_AddressOpt.TabStop = false;
            // 
            // radioButton_BussAddress
            // 
            this.radioButton_BussAddress.AutoSize = true;
            this.radioButton_BussAddress.Location = new System.Drawing.Point(192, 10);
            this.radioButton_BussAddress.Name = "radioButton_BussAddress";
            this.radioButton_BussAddress.Size = new System.Drawing.Size(108, 17);
            this.radioButton_BussAddress.TabIndex = 1;
            this.radioButton_BussAddress.Text = "Business Address";
            this.radioButton_BussAddress.UseVisualStyleBackColor = true;
            // 
            // radioButton_ResAdress
            // 
            this.radioButton_ResAdress.AutoSize = true;
            this.radioButton_ResAdress.Checked = true;
            this.radioButton_ResAdress.Location = new System.Drawing.Point(16, 10);
            this.radioButton_ResAdress.Name = "radioButton_ResAdress";
            this.radioButton_ResAdress.Size = new System.Drawing.Size(117, 17);
            this.radioButton_ResAdress.TabIndex = 0;
            this.radioButton_ResAdress.TabStop = true;
            this.radioButton_ResAdress.Text = "Residence Address";
            this.radioButton_ResAdress.UseVisualStyleBackColor = true;
            // 
            // button_Save
            // 
            this.button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Save.Location = new System.Drawing.Point(79, 510);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(92, 25);
            this.button_Save.TabIndex = 28;
            this.button_Save.Text = "Save && Close";
            this.button_Save.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // FormNewContact
            // 
            this.AcceptButton = this.button_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(367, 537);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.groupBox_NewContact);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(373, 573);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(373, 573);
            this.Name = "FormNewContact";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SmartMail for Outlook: New Contact";
            this.Load += new System.EventHandler(this.FormNewContact_Load);
            this.groupBox_PersonalInfo.ResumeLayout(false);
            this.groupBox_PersonalInfo.PerformLayout();
            this.groupBox_NewContact.ResumeLayout(false);
            this.groupBox_ContactType.ResumeLayout(false);
            this.groupBox_ContactType.PerformLayout();
            this.groupBox_Phone.ResumeLayout(false);
            this.groupBox_Phone.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_AddressInfo.ResumeLayout(false);
            this.groupBox_AddressInfo.PerformLayout();
            this.groupBox_AddressOpt.ResumeLayout(false);
            this.groupBox_AddressOpt.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
