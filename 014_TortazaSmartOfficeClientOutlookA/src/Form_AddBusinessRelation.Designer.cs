namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class Form_AddBusinessRelation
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
            this.grp_BusinessRelationDet = new System.Windows.Forms.GroupBox();
            this.txt_RelatedName = new System.Windows.Forms.TextBox();
            this.txt_BusinessName = new System.Windows.Forms.TextBox();
            this.Cmb_Roles = new System.Windows.Forms.ComboBox();
            this.lbl_Role = new System.Windows.Forms.Label();
            this.lbl_RelatedName = new System.Windows.Forms.Label();
            this.lbl_BusinessName = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.grp_BusinessRelationDet.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_BusinessRelationDet
            // 
            this.grp_BusinessRelationDet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_BusinessRelationDet.Controls.Add(this.txt_RelatedName);
            this.grp_BusinessRelationDet.Controls.Add(this.txt_BusinessName);
            this.grp_BusinessRelationDet.Controls.Add(this.Cmb_Roles);
            this.grp_BusinessRelationDet.Controls.Add(this.lbl_Role);
            this.grp_BusinessRelationDet.Controls.Add(this.lbl_RelatedName);
            this.grp_BusinessRelationDet.Controls.Add(this.lbl_BusinessName);
            this.grp_BusinessRelationDet.Location = new System.Drawing.Point(9, 12);
            this.grp_BusinessRelationDet.Name = "grp_BusinessRelationDet";
            this.grp_BusinessRelationDet.Size = new System.Drawing.Size(325, 121);
            this.grp_BusinessRelationDet.TabIndex = 0;
            this.grp_BusinessRelationDet.TabStop = false;
            this.grp_BusinessRelationDet.Text = "Business Key Relationship Details";
            // 
            // txt_RelatedName
            // 
            this.txt_RelatedName.Location = new System.Drawing.Point(158, 51);
            this.txt_RelatedName.Name = "txt_RelatedName";
            this.txt_RelatedName.ReadOnly = true;
            this.txt_RelatedName.Size = new System.Drawing.Size(139, 20);
            this.txt_RelatedName.TabIndex = 10;
            // 
            // txt_BusinessName
            // 
            this.txt_BusinessName.Location = new System.Drawing.Point(158, 25);
            this.txt_BusinessName.Name = "txt_BusinessName";
            this.txt_BusinessName.ReadOnly = true;
            this.txt_BusinessName.Size = new System.Drawing.Size(139, 20);
            this.txt_BusinessName.TabIndex = 9;
            // 
            // Cmb_Roles
            // 
            this.Cmb_Roles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_Roles.FormattingEnabled = true;
            this.Cmb_Roles.Location = new System.Drawing.Point(158, 77);
            this.Cmb_Roles.Name = "Cmb_Roles";
            this.Cmb_Roles.Size = new System.Drawing.Size(139, 21);
            this.Cmb_Roles.Sorted = true;
            this.Cmb_Roles.TabIndex = 8;
            // 
            // lbl_Role
            // 
            this.lbl_Role.Location = new System.Drawing.Point(6, 80);
            this.lbl_Role.Name = "lbl_Role";
            this.lbl_Role.Size = new System.Drawing.Size(146, 13);
            this.lbl_Role.TabIndex = 7;
            this.lbl_Role.Text = "Contact Role";
            this.lbl_Role.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_RelatedName
            // 
            this.lbl_RelatedName.Location = new System.Drawing.Point(3, 54);
            this.lbl_RelatedName.Name = "lbl_RelatedName";
            this.lbl_RelatedName.Size = new System.Drawing.Size(149, 13);
            this.lbl_RelatedName.TabIndex = 6;
            this.lbl_RelatedName.Text = "Related Contact or Business";
            this.lbl_RelatedName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_BusinessName
            // 
            this.lbl_BusinessName.Location = new System.Drawing.Point(6, 28);
            this.lbl_BusinessName.Name = "lbl_BusinessName";
            this.lbl_BusinessName.Size = new System.Drawing.Size(146, 13);
            this.lbl_BusinessName.TabIndex = 5;
            this.lbl_BusinessName.Text = "Business Name";
            this.lbl_BusinessName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(259, 139);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(180, 139);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // Form_AddBusinessRelation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(344, 170);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.grp_BusinessRelationDet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddBusinessRelation";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice";
            this.Load += new System.EventHandler(this.Form_AddBusinessRelation_Load);
            this.grp_BusinessRelationDet.ResumeLayout(false);
            this.grp_BusinessRelationDet.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grp_BusinessRelationDet;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label lbl_Role;
        private System.Windows.Forms.Label lbl_RelatedName;
        private System.Windows.Forms.Label lbl_BusinessName;
        private System.Windows.Forms.TextBox txt_RelatedName;
        private System.Windows.Forms.TextBox txt_BusinessName;
        private System.Windows.Forms.ComboBox Cmb_Roles;
    }
}
