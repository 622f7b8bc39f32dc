namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public partial class FormSelectOption
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Send;
        private System.Windows.Forms.GroupBox groupBox_Options;
        private System.Windows.Forms.Label label_LetterTitle_Text;
        private System.Windows.Forms.Label label_LetterTitle_Disp;
        private System.Windows.Forms.Label label_NoOfPages_Text;
        private System.Windows.Forms.Label label_NoOfPages_Disp;
        private System.Windows.Forms.Label label_Printer_Text;
        private System.Windows.Forms.Label label_Printer_Disp;
        private System.Windows.Forms.Button button_PreviewNext;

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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Send = new System.Windows.Forms.Button();
            this.button_PreviewNext = new System.Windows.Forms.Button();
            this.groupBox_Options = new System.Windows.Forms.GroupBox();
            this.label_LetterTitle_Text = new System.Windows.Forms.Label();
            this.label_LetterTitle_Disp = new System.Windows.Forms.Label();
            this.label_NoOfPages_Text = new System.Windows.Forms.Label();
            this.label_NoOfPages_Disp = new System.Windows.Forms.Label();
            this.label_Printer_Text = new System.Windows.Forms.Label();
            this.label_Printer_Disp = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Controls.Add(this.button_Send);
            this.panel1.Controls.Add(this.button_PreviewNext);
            this.panel1.Location = new System.Drawing.Point(6, 104);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(382, 40);
            this.panel1.TabIndex = 3;
            // 
            // button_Cancel
            // 
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.Location = new System.Drawing.Point(269, 9);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(94, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_Send
            // 
            this.button_Send.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Send.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Send.Location = new System.Drawing.Point(144, 9);
            this.button_Send.Name = "button_Send";
            this.button_Send.Size = new System.Drawing.Size(94, 23);
            this.button_Send.TabIndex = 4;
            this.button_Send.Text = "&Send";
            this.button_Send.UseVisualStyleBackColor = true;
            this.button_Send.Click += new System.EventHandler(this.button_Send_Click);
            // 
            // button_PreviewNext
            // 
            this.button_PreviewNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_PreviewNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_PreviewNext.Location = new System.Drawing.Point(19, 9);
            this.button_PreviewNext.Name = "button_PreviewNext";
            this.button_PreviewNext.Size = new System.Drawing.Size(94, 23);
            this.button_PreviewNext.TabIndex = 3;
            this.button_PreviewNext.Text = "&Preview Next";
            this.button_PreviewNext.UseVisualStyleBackColor = true;
            this.button_PreviewNext.Click += new System.EventHandler(this.button_PreviewNext_Click);
            // 
            // groupBox_Options
            // 
            this.groupBox_Options.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_Options.Controls.Add(this.label_LetterTitle_Text);
            this.groupBox_Options.Controls.Add(this.label_LetterTitle_Disp);
            this.groupBox_Options.Controls.Add(this.label_NoOfPages_Text);
            this.groupBox_Options.Controls.Add(this.label_NoOfPages_Disp);
            this.groupBox_Options.Controls.Add(this.label_Printer_Text);
            this.groupBox_Options.Controls.Add(this.label_Printer_Disp);
            this.groupBox_Options.Location = new System.Drawing.Point(6, 2);
            this.groupBox_Options.Name = "groupBox_Options";
            this.groupBox_Options.Size = new System.Drawing.Size(382, 100);
            this.groupBox_Options.TabIndex = 4;
            this.groupBox_Options.TabStop = false;
            // 
            // label_LetterTitle_Text
            // 
            this.label_LetterTitle_Text.Location = new System.Drawing.Point(136, 11);
            this.label_LetterTitle_Text.Name = "label_LetterTitle_Text";
            this.label_LetterTitle_Text.Size = new System.Drawing.Size(240, 31);
            this.label_LetterTitle_Text.TabIndex = 5;
            this.label_LetterTitle_Text.Text = "Template Name";
            this.label_LetterTitle_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LetterTitle_Disp
            // 
            this.label_LetterTitle_Disp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LetterTitle_Disp.Location = new System.Drawing.Point(27, 19);
            this.label_LetterTitle_Disp.Name = "label_LetterTitle_Disp";
            this.label_LetterTitle_Disp.Size = new System.Drawing.Size(95, 13);
            this.label_LetterTitle_Disp.TabIndex = 4;
            this.label_LetterTitle_Disp.Text = "Template Name";
            this.label_LetterTitle_Disp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_NoOfPages_Text
            // 
            this.label_NoOfPages_Text.AutoSize = true;
            this.label_NoOfPages_Text.Location = new System.Drawing.Point(136, 45);
            this.label_NoOfPages_Text.Name = "label_NoOfPages_Text";
            this.label_NoOfPages_Text.Size = new System.Drawing.Size(88, 13);
            this.label_NoOfPages_Text.TabIndex = 3;
            this.label_NoOfPages_Text.Text = "Number of pages";
            this.label_NoOfPages_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_NoOfPages_Disp
            // 
            this.label_NoOfPages_Disp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_NoOfPages_Disp.Location = new System.Drawing.Point(15, 45);
            this.label_NoOfPages_Disp.Name = "label_NoOfPages_Disp";
            this.label_NoOfPages_Disp.Size = new System.Drawing.Size(107, 13);
            this.label_NoOfPages_Disp.TabIndex = 2;
            this.label_NoOfPages_Disp.Text = "Number of Pages";
            this.label_NoOfPages_Disp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_Printer_Text
            // 
            this.label_Printer_Text.AutoSize = true;
            this.label_Printer_Text.Location = new System.Drawing.Point(136, 72);
            this.label_Printer_Text.Name = "label_Printer_Text";
            this.label_Printer_Text.Size = new System.Drawing.Size(82, 13);
            this.label_Printer_Text.TabIndex = 1;
            this.label_Printer_Text.Text = "Selected Printer";
            this.label_Printer_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Printer_Disp
            // 
            this.label_Printer_Disp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Printer_Disp.Location = new System.Drawing.Point(23, 72);
            this.label_Printer_Disp.Name = "label_Printer_Disp";
            this.label_Printer_Disp.Size = new System.Drawing.Size(99, 13);
            this.label_Printer_Disp.TabIndex = 0;
            this.label_Printer_Disp.Text = "Printer Selected ";
            this.label_Printer_Disp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormSelectOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 150);
            this.Controls.Add(this.groupBox_Options);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSelectOption";
            this.Load += new System.EventHandler(this.FormSelectOption_Load);
            this.Shown += new System.EventHandler(this.FormSelectOption_Shown);
            this.panel1.ResumeLayout(false);
            this.groupBox_Options.ResumeLayout(false);
            this.groupBox_Options.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
