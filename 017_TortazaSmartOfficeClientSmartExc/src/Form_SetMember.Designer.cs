namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    partial class Form_SetMember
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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SetMember));
            this.grpBox_SetMembers = new System.Windows.Forms.GroupBox();
            this.grv_Sets = new System.Windows.Forms.DataGridView();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBox_SetMembers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Sets)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBox_SetMembers
            // 
            this.grpBox_SetMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBox_SetMembers.Controls.Add(this.grv_Sets);
            this.grpBox_SetMembers.Location = new System.Drawing.Point(4, 8);
            this.grpBox_SetMembers.Name = "grpBox_SetMembers";
            this.grpBox_SetMembers.Size = new System.Drawing.Size(775, 320);
            this.grpBox_SetMembers.TabIndex = 0;
            this.grpBox_SetMembers.TabStop = false;
            this.grpBox_SetMembers.Text = "Set Members";
            // 
            // grv_Sets
            // 
            this.grv_Sets.AllowUserToAddRows = false;
            this.grv_Sets.AllowUserToDeleteRows = false;
            this.grv_Sets.AllowUserToResizeColumns = false;
            this.grv_Sets.AllowUserToResizeRows = false;
            this.grv_Sets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grv_Sets.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_Sets.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Sets.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Sets.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Sets.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grv_Sets.ColumnHeadersHeight = 25;
            this.grv_Sets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grv_Sets.EnableHeadersVisualStyles = false;
            this.grv_Sets.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Sets.Location = new System.Drawing.Point(5, 20);
            this.grv_Sets.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Sets.MultiSelect = false;
            this.grv_Sets.Name = "grv_Sets";
            this.grv_Sets.ReadOnly = true;
            this.grv_Sets.RowHeadersVisible = false;
            this.grv_Sets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Sets.Size = new System.Drawing.Size(766, 292);
            this.grv_Sets.TabIndex = 0;
            this.grv_Sets.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grv_Sets_CellContentClick);
            this.grv_Sets.Sorted += new System.EventHandler(this.grv_Sets_Sorted);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelect.Location = new System.Drawing.Point(317, 335);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(72, 22);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "&OK";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btn_Select_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(395, 335);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 22);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Form_SetMember
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 361);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBox_SetMembers);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = "Form_SetMember";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice";
            this.Load += new System.EventHandler(this.Form_SetMember_Load);
            this.Shown += new System.EventHandler(this.Form_SetMember_Shown);
            this.Resize += new System.EventHandler(this.Form_SetMember_Resize);
            this.grpBox_SetMembers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_Sets)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBox_SetMembers;
        private System.Windows.Forms.DataGridView grv_Sets;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnCancel;
    }
}
