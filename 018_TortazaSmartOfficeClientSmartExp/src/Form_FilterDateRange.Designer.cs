namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    partial class Form_FilterDateRange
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
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_From = new System.Windows.Forms.Label();
            this.groupBox_Details = new System.Windows.Forms.GroupBox();
            this.checkBox_IgnoreYear = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_From = new System.Windows.Forms.DateTimePicker();
            this.label_To = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.groupBox_Details.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.Location = new System.Drawing.Point(146, 126);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 25);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_From
            // 
            this.label_From.AutoSize = true;
            this.label_From.Location = new System.Drawing.Point(33, 25);
            this.label_From.Name = "label_From";
            this.label_From.Size = new System.Drawing.Size(34, 13);
            this.label_From.TabIndex = 0;
            this.label_From.Text = "From";
            // 
            // groupBox_Details
            // 
            this.groupBox_Details.Controls.Add(this.checkBox_IgnoreYear);
            this.groupBox_Details.Controls.Add(this.dateTimePicker_To);
            this.groupBox_Details.Controls.Add(this.dateTimePicker_From);
            this.groupBox_Details.Controls.Add(this.label_To);
            this.groupBox_Details.Controls.Add(this.label_From);
            this.groupBox_Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Details.Location = new System.Drawing.Point(11, 7);
            this.groupBox_Details.Name = "groupBox_Details";
            this.groupBox_Details.Size = new System.Drawing.Size(264, 108);
            this.groupBox_Details.TabIndex = 0;
            this.groupBox_Details.TabStop = false;
            this.groupBox_Details.Text = "Specify the range";
            // 
            // checkBox_IgnoreYear
            // 
            this.checkBox_IgnoreYear.AutoSize = true;
            this.checkBox_IgnoreYear.Location = new System.Drawing.Point(35, 84);
            this.checkBox_IgnoreYear.Name = "checkBox_IgnoreYear";
            this.checkBox_IgnoreYear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox_IgnoreYear.Size = new System.Drawing.Size(94, 17);
            this.checkBox_IgnoreYear.TabIndex = 2;
            this.checkBox_IgnoreYear.Text = " Ignore year";
            this.checkBox_IgnoreYear.UseVisualStyleBackColor = true;
            this.checkBox_IgnoreYear.CheckedChanged += new System.EventHandler(this.checkBox_IgnoreYear_CheckedChanged);
            // 
            // dateTimePicker_To
            // 
            this.dateTimePicker_To.CustomFormat = " d MMM";
            this.dateTimePicker_To.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_To.Location = new System.Drawing.Point(87, 53);
            this.dateTimePicker_To.Name = "dateTimePicker_To";
            this.dateTimePicker_To.Size = new System.Drawing.Size(150, 20);
            this.dateTimePicker_To.TabIndex = 1;
            this.dateTimePicker_To.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_To_KeyUp);
            // 
            // dateTimePicker_From
            // 
            this.dateTimePicker_From.CustomFormat = " d MMM";
            this.dateTimePicker_From.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_From.Location = new System.Drawing.Point(87, 23);
            this.dateTimePicker_From.Name = "dateTimePicker_From";
            this.dateTimePicker_From.Size = new System.Drawing.Size(149, 20);
            this.dateTimePicker_From.TabIndex = 0;
            this.dateTimePicker_From.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_To_KeyUp);
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Location = new System.Drawing.Point(34, 57);
            this.label_To.Name = "label_To";
            this.label_To.Size = new System.Drawing.Size(22, 13);
            this.label_To.TabIndex = 1;
            this.label_To.Text = "To";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_OK.Location = new System.Drawing.Point(65, 126);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 25);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "&OK";
            this.button_OK.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // Form_FilterDateRange
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 159);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.groupBox_Details);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterDateRange";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_AdvFilterDateRange";
            this.Load += new System.EventHandler(this.Form_AdvFilterDateRange_Load);
            this.groupBox_Details.ResumeLayout(false);
            this.groupBox_Details.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.GroupBox groupBox_Details;
        private System.Windows.Forms.CheckBox checkBox_IgnoreYear;
        private System.Windows.Forms.DateTimePicker dateTimePicker_To;
        private System.Windows.Forms.DateTimePicker dateTimePicker_From;
        private System.Windows.Forms.Label label_To;
        private System.Windows.Forms.Button button_OK;
    }
}
