// Copy of the Form_FilterOperation of SmartExcelReportPlugin (part 017), adapted to this part's FilterData, EnumInfo, Util and SIHelper;
// the two parts keep their own FilterData types, so each builds its own filter editors.
namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    partial class Form_FilterOperation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterOperation));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.groupBox_Details = new System.Windows.Forms.GroupBox();
            this.radioButton_After = new System.Windows.Forms.RadioButton();
            this.radioButton_Before = new System.Windows.Forms.RadioButton();
            this.radioButton_EqualTo = new System.Windows.Forms.RadioButton();
            this.groupBox_Details.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.Location = new System.Drawing.Point(171, 124);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(62, 25);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_OK.Location = new System.Drawing.Point(60, 124);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(62, 25);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "&OK";
            this.button_OK.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // groupBox_Details
            // 
            this.groupBox_Details.Controls.Add(this.radioButton_After);
            this.groupBox_Details.Controls.Add(this.radioButton_Before);
            this.groupBox_Details.Controls.Add(this.radioButton_EqualTo);
            this.groupBox_Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Details.Location = new System.Drawing.Point(16, 12);
            this.groupBox_Details.Name = "groupBox_Details";
            this.groupBox_Details.Size = new System.Drawing.Size(264, 100);
            this.groupBox_Details.TabIndex = 0;
            this.groupBox_Details.TabStop = false;
            this.groupBox_Details.Text = "Select the operation";
            // 
            // radioButton_After
            // 
            this.radioButton_After.AutoSize = true;
            this.radioButton_After.Location = new System.Drawing.Point(23, 75);
            this.radioButton_After.Name = "radioButton_After";
            this.radioButton_After.Size = new System.Drawing.Size(52, 17);
            this.radioButton_After.TabIndex = 2;
            this.radioButton_After.TabStop = true;
            this.radioButton_After.Text = "After";
            this.radioButton_After.UseVisualStyleBackColor = true;
            this.radioButton_After.CheckedChanged += new System.EventHandler(this.radioButton_After_CheckedChanged);
            // 
            // radioButton_Before
            // 
            this.radioButton_Before.AutoSize = true;
            this.radioButton_Before.Location = new System.Drawing.Point(23, 47);
            this.radioButton_Before.Name = "radioButton_Before";
            this.radioButton_Before.Size = new System.Drawing.Size(62, 17);
            this.radioButton_Before.TabIndex = 1;
            this.radioButton_Before.TabStop = true;
            this.radioButton_Before.Text = "Before";
            this.radioButton_Before.UseVisualStyleBackColor = true;
            this.radioButton_Before.CheckedChanged += new System.EventHandler(this.radioButton_Before_CheckedChanged);
            // 
            // radioButton_EqualTo
            // 
            this.radioButton_EqualTo.AutoSize = true;
            this.radioButton_EqualTo.Location = new System.Drawing.Point(23, 19);
            this.radioButton_EqualTo.Name = "radioButton_EqualTo";
            this.radioButton_EqualTo.Size = new System.Drawing.Size(72, 17);
            this.radioButton_EqualTo.TabIndex = 0;
            this.radioButton_EqualTo.TabStop = true;
            this.radioButton_EqualTo.Text = "Equal to";
            this.radioButton_EqualTo.UseVisualStyleBackColor = true;
            this.radioButton_EqualTo.CheckedChanged += new System.EventHandler(this.radioButton_EqualTo_CheckedChanged);
            // 
            // Form_FilterOperation
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(296, 162);
            this.Controls.Add(this.groupBox_Details);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Resources.ezlogo;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterOperation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filter Operations";
            this.Load += new System.EventHandler(this.Form_FilterRelativeTo_Load);
            this.groupBox_Details.ResumeLayout(false);
            this.groupBox_Details.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.GroupBox groupBox_Details;
        private System.Windows.Forms.RadioButton radioButton_After;
        private System.Windows.Forms.RadioButton radioButton_Before;
        private System.Windows.Forms.RadioButton radioButton_EqualTo;
    }
}
