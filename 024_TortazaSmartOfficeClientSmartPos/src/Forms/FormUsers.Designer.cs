namespace Tortaza.SmartOffice.Client.SmartPost.Forms
{
    partial class FormUsers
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GridView_SOUsers = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_SOUsers)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.GridView_SOUsers);
            this.groupBox1.Location = new System.Drawing.Point(9, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(436, 272);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // GridView_SOUsers
            // 
            this.GridView_SOUsers.AllowUserToAddRows = false;
            this.GridView_SOUsers.AllowUserToDeleteRows = false;
            this.GridView_SOUsers.AllowUserToOrderColumns = true;
            this.GridView_SOUsers.AllowUserToResizeRows = false;
            this.GridView_SOUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridView_SOUsers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.GridView_SOUsers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.GridView_SOUsers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.GridView_SOUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridView_SOUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView_SOUsers.EnableHeadersVisualStyles = false;
            this.GridView_SOUsers.GridColor = System.Drawing.SystemColors.Window;
            this.GridView_SOUsers.Location = new System.Drawing.Point(3, 16);
            this.GridView_SOUsers.Margin = new System.Windows.Forms.Padding(0);
            this.GridView_SOUsers.MaximumSize = new System.Drawing.Size(690, 250);
            this.GridView_SOUsers.MultiSelect = false;
            this.GridView_SOUsers.Name = "GridView_SOUsers";
            this.GridView_SOUsers.ReadOnly = true;
            this.GridView_SOUsers.RowHeadersVisible = false;
            this.GridView_SOUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridView_SOUsers.Size = new System.Drawing.Size(430, 250);
            this.GridView_SOUsers.TabIndex = 0;
            this.GridView_SOUsers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_SOUsers_CellContentClick);
            this.GridView_SOUsers.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_SOUsers_CellValueChanged);
            this.GridView_SOUsers.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.GridView_SOUsers_RowPrePaint);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.button_Ok);
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Location = new System.Drawing.Point(9, 284);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(436, 29);
            this.panel1.TabIndex = 3;
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Ok.AutoEllipsis = true;
            this.button_Ok.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Ok.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Ok.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.Location = new System.Drawing.Point(143, 3);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(72, 22);
            this.button_Ok.TabIndex = 3;
            this.button_Ok.Text = "&OK";
            this.button_Ok.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Cancel.AutoEllipsis = true;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.Location = new System.Drawing.Point(221, 3);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(72, 22);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // FormUsers
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(454, 326);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUsers";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormUsers";
            this.Load += new System.EventHandler(this.FormUsers_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView_SOUsers)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView GridView_SOUsers;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
