namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Controls
{
    partial class PolicyRequirement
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grpBox_Requirements = new System.Windows.Forms.GroupBox();
            this.lbl_showmsg = new System.Windows.Forms.Label();
            this.grv_requirements = new System.Windows.Forms.DataGridView();
            this.grpBox_Requirements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_requirements)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBox_Requirements
            // 
            this.grpBox_Requirements.Controls.Add(this.lbl_showmsg);
            this.grpBox_Requirements.Controls.Add(this.grv_requirements);
            this.grpBox_Requirements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBox_Requirements.Location = new System.Drawing.Point(0, 0);
            this.grpBox_Requirements.Name = "grpBox_Requirements";
            this.grpBox_Requirements.Size = new System.Drawing.Size(650, 175);
            this.grpBox_Requirements.TabIndex = 1;
            this.grpBox_Requirements.TabStop = false;
            this.grpBox_Requirements.Text = "Requirements";
            // 
            // lbl_showmsg
            // 
            this.lbl_showmsg.AutoSize = true;
            this.lbl_showmsg.Location = new System.Drawing.Point(7, 20);
            this.lbl_showmsg.Name = "lbl_showmsg";
            this.lbl_showmsg.Size = new System.Drawing.Size(0, 13);
            this.lbl_showmsg.TabIndex = 1;
            // 
            // grv_requirements
            // 
            this.grv_requirements.AllowUserToAddRows = false;
            this.grv_requirements.AllowUserToDeleteRows = false;
            this.grv_requirements.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_requirements.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_requirements.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_requirements.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_requirements.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grv_requirements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_requirements.GridColor = System.Drawing.SystemColors.Window;
            this.grv_requirements.Location = new System.Drawing.Point(10, 17);
            this.grv_requirements.MultiSelect = false;
            this.grv_requirements.Name = "grv_requirements";
            this.grv_requirements.ReadOnly = true;
            this.grv_requirements.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_requirements.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.grv_requirements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_requirements.Size = new System.Drawing.Size(625, 150);
            this.grv_requirements.TabIndex = 0;
            // 
            // PolicyRequirement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBox_Requirements);
            this.Name = "PolicyRequirement";
            this.Size = new System.Drawing.Size(650, 175);
            this.Load += new System.EventHandler(this.PolicyRequirement_Load);
            this.grpBox_Requirements.ResumeLayout(false);
            this.grpBox_Requirements.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_requirements)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBox_Requirements;
        private System.Windows.Forms.Label lbl_showmsg;
        private System.Windows.Forms.DataGridView grv_requirements;
    }
}
