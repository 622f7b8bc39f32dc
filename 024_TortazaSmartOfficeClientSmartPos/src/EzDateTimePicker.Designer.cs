namespace Tortaza.SmartOffice.Client.SmartPost 
{
    partial class EzDateTimePicker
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
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.comboBox_time = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // datePicker
            // 
            this.datePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.datePicker.CalendarTitleBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.datePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.datePicker.CustomFormat = "ddd MM/dd/yyyy";
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datePicker.Location = new System.Drawing.Point(2, 1);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(117, 20);
            this.datePicker.TabIndex = 0;
            this.datePicker.Value = new System.DateTime(2007, 5, 16, 0, 0, 0, 0);
            this.datePicker.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            this.datePicker.DropDown += new System.EventHandler(this.datePicker_DropDown);
            // 
            // comboBox_time
            // 
            this.comboBox_time.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_time.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_time.FormatString = "t";
            this.comboBox_time.FormattingEnabled = true;
            this.comboBox_time.Items.AddRange(new object[] {
            "12:00AM",
            "12:15AM",
            "12:30AM",
            "12:45AM",
            "01:00AM",
            "01:15AM",
            "01:30AM",
            "01:45AM",
            "02:00AM",
            "02:15AM",
            "02:30AM",
            "02:45AM",
            "03:00AM",
            "03:15AM",
            "03:30AM",
            "03:45AM",
            "04:00AM",
            "04:15AM",
            "04:30AM",
            "04:45AM",
            "05:00AM",
            "05:15AM",
            "05:30AM",
            "05:45AM",
            "06:00AM",
            "06:15AM",
            "06:30AM",
            "06:45AM",
            "07:00AM",
            "07:15AM",
            "07:30AM",
            "07:45AM",
            "08:00AM",
            "08:15AM",
            "08:30AM",
            "08:45AM",
            "09:00AM",
            "09:15AM",
            "09:30AM",
            "09:45AM",
            "10:00AM",
            "10:15AM",
            "10:30AM",
            "10:45AM",
            "11:00AM",
            "11:15AM",
            "11:30AM",
            "11:45AM",
            "12:00PM",
            "12:15PM",
            "12:30PM",
            "12:45PM",
            "01:00PM",
            "01:15PM",
            "01:30PM",
            "01:45PM",
            "02:00PM",
            "02:15PM",
            "02:30PM",
            "02:45PM",
            "03:00PM",
            "03:15PM",
            "03:30PM",
            "03:45PM",
            "04:00PM",
            "04:15PM",
            "04:30PM",
            "04:45PM",
            "05:00PM",
            "05:15PM",
            "05:30PM",
            "05:45PM",
            "06:00PM",
            "06:15PM",
            "06:30PM",
            "06:45PM",
            "07:00PM",
            "07:15PM",
            "07:30PM",
            "07:45PM",
            "08:00PM",
            "08:15PM",
            "08:30PM",
            "08:45PM",
            "09:00PM",
            "09:15PM",
            "09:30PM",
            "09:45PM",
            "10:00PM",
            "10:15PM",
            "10:30PM",
            "10:45PM",
            "11:00PM",
            "11:15PM",
            "11:30PM",
            "11:45PM"});
            this.comboBox_time.Location = new System.Drawing.Point(123, 1);
            this.comboBox_time.MaxDropDownItems = 7;
            this.comboBox_time.Name = "comboBox_time";
            this.comboBox_time.Size = new System.Drawing.Size(71, 21);
            this.comboBox_time.TabIndex = 22;
            this.comboBox_time.SelectionChangeCommitted += new System.EventHandler(this.comboBox_time_SelectionChangeCommitted);
            this.comboBox_time.Leave += new System.EventHandler(this.comboBox_time_Leave);
            // 
            // EzDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox_time);
            this.Controls.Add(this.datePicker);
            this.Name = "EzDateTimePicker";
            this.Size = new System.Drawing.Size(197, 23);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.DateTimePicker datePicker;
        public System.Windows.Forms.ComboBox comboBox_time;


    }
}
