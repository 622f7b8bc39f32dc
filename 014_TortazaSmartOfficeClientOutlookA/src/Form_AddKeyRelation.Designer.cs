namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class Form_AddKeyRelation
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
            this.grp_Relationdetail = new System.Windows.Forms.GroupBox();
            this.lbl_RelationRHS = new System.Windows.Forms.Label();
            this.Cmb_Relation = new System.Windows.Forms.ComboBox();
            this.lbl_RelationLHS = new System.Windows.Forms.Label();
            this.lbl_definerelation = new System.Windows.Forms.Label();
            this.lbl_RelationType = new System.Windows.Forms.Label();
            this.Cmb_RelationType = new System.Windows.Forms.ComboBox();
            this.lbl_heading = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.grp_Relationdetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Relationdetail
            // 
            this.grp_Relationdetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_Relationdetail.Controls.Add(this.lbl_RelationRHS);
            this.grp_Relationdetail.Controls.Add(this.Cmb_Relation);
            this.grp_Relationdetail.Controls.Add(this.lbl_RelationLHS);
            this.grp_Relationdetail.Controls.Add(this.lbl_definerelation);
            this.grp_Relationdetail.Controls.Add(this.lbl_RelationType);
            this.grp_Relationdetail.Controls.Add(this.Cmb_RelationType);
            this.grp_Relationdetail.Controls.Add(this.lbl_heading);
            this.grp_Relationdetail.Location = new System.Drawing.Point(9, 8);
            this.grp_Relationdetail.Name = "grp_Relationdetail";
            this.grp_Relationdetail.Size = new System.Drawing.Size(520, 136);
            this.grp_Relationdetail.TabIndex = 0;
            this.grp_Relationdetail.TabStop = false;
            this.grp_Relationdetail.Text = "Key Relationship Detail";
            // 
            // lbl_RelationRHS
            // 
            this.lbl_RelationRHS.AutoSize = true;
            this.lbl_RelationRHS.Location = new System.Drawing.Point(327, 98);
            this.lbl_RelationRHS.Name = "lbl_RelationRHS";
            this.lbl_RelationRHS.Size = new System.Drawing.Size(16, 13);
            this.lbl_RelationRHS.TabIndex = 6;
            this.lbl_RelationRHS.Text = "of";
            // 
            // Cmb_Relation
            // 
            this.Cmb_Relation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_Relation.FormattingEnabled = true;
            this.Cmb_Relation.Location = new System.Drawing.Point(200, 95);
            this.Cmb_Relation.Name = "Cmb_Relation";
            this.Cmb_Relation.Size = new System.Drawing.Size(121, 21);
            this.Cmb_Relation.Sorted = true;
            this.Cmb_Relation.TabIndex = 5;
            // 
            // lbl_RelationLHS
            // 
            this.lbl_RelationLHS.Location = new System.Drawing.Point(15, 98);
            this.lbl_RelationLHS.Name = "lbl_RelationLHS";
            this.lbl_RelationLHS.Size = new System.Drawing.Size(180, 13);
            this.lbl_RelationLHS.TabIndex = 4;
            this.lbl_RelationLHS.Text = "Contact Name is the";
            this.lbl_RelationLHS.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_definerelation
            // 
            this.lbl_definerelation.AutoSize = true;
            this.lbl_definerelation.Location = new System.Drawing.Point(200, 72);
            this.lbl_definerelation.Name = "lbl_definerelation";
            this.lbl_definerelation.Size = new System.Drawing.Size(122, 13);
            this.lbl_definerelation.TabIndex = 3;
            this.lbl_definerelation.Text = "Define their Relationship";
            // 
            // lbl_RelationType
            // 
            this.lbl_RelationType.Location = new System.Drawing.Point(18, 45);
            this.lbl_RelationType.Name = "lbl_RelationType";
            this.lbl_RelationType.Size = new System.Drawing.Size(177, 13);
            this.lbl_RelationType.TabIndex = 2;
            this.lbl_RelationType.Text = "Relation Type";
            this.lbl_RelationType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Cmb_RelationType
            // 
            this.Cmb_RelationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_RelationType.FormattingEnabled = true;
            this.Cmb_RelationType.Location = new System.Drawing.Point(200, 41);
            this.Cmb_RelationType.Name = "Cmb_RelationType";
            this.Cmb_RelationType.Size = new System.Drawing.Size(121, 21);
            this.Cmb_RelationType.Sorted = true;
            this.Cmb_RelationType.TabIndex = 1;
            // 
            // lbl_heading
            // 
            this.lbl_heading.AutoSize = true;
            this.lbl_heading.Location = new System.Drawing.Point(37, 20);
            this.lbl_heading.Name = "lbl_heading";
            this.lbl_heading.Size = new System.Drawing.Size(444, 13);
            this.lbl_heading.TabIndex = 0;
            this.lbl_heading.Text = "Define the Relationship between Sam Rivers (Northwind Lending).and Lee Parker";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(377, 149);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(456, 149);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Form_AddKeyRelation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(538, 175);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.grp_Relationdetail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddKeyRelation";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Key Relation";
            this.Load += new System.EventHandler(this.Form_AddKeyRelation_Load);
            this.grp_Relationdetail.ResumeLayout(false);
            this.grp_Relationdetail.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grp_Relationdetail;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label lbl_heading;
        private System.Windows.Forms.Label lbl_RelationType;
        private System.Windows.Forms.ComboBox Cmb_RelationType;
        private System.Windows.Forms.Label lbl_definerelation;
        private System.Windows.Forms.Label lbl_RelationRHS;
        private System.Windows.Forms.ComboBox Cmb_Relation;
        private System.Windows.Forms.Label lbl_RelationLHS;
    }
}
