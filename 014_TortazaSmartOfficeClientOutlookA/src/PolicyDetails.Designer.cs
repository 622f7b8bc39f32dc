namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class PolicyDetails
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBox_InterestPartyinfo = new System.Windows.Forms.GroupBox();
            this.grv_InterestParty = new System.Windows.Forms.DataGridView();
            this.grpBox_PolicyBasicinfo = new System.Windows.Forms.GroupBox();
            this.lbl_RenewalDate = new System.Windows.Forms.Label();
            this.lbl_RenewalDate_Value = new System.Windows.Forms.Label();
            this.lbl_PlanType = new System.Windows.Forms.Label();
            this.lbl_PlanType_Value = new System.Windows.Forms.Label();
            this.lbl_PolicyDate = new System.Windows.Forms.Label();
            this.lbl_PolicyDate_Value = new System.Windows.Forms.Label();
            this.lbl_Keyword = new System.Windows.Forms.Label();
            this.lbl_Keyword_Value = new System.Windows.Forms.Label();
            this.lbl_Purpose = new System.Windows.Forms.Label();
            this.lbl_Purpose_Value = new System.Windows.Forms.Label();
            this.lbl_UniqueCase = new System.Windows.Forms.Label();
            this.lbl_UniqueCaseValue = new System.Windows.Forms.Label();
            this.lbl_PlanName = new System.Windows.Forms.Label();
            this.lbl_PlanName_Value = new System.Windows.Forms.Label();
            this.lbl_PolicyNum = new System.Windows.Forms.Label();
            this.lbl_Carrier_Value = new System.Windows.Forms.Label();
            this.lbl_Carrier = new System.Windows.Forms.Label();
            this.lbl_PolicyNum_Value = new System.Windows.Forms.Label();
            this.grpBox_InterestPartyinfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_InterestParty)).BeginInit();
            this.grpBox_PolicyBasicinfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBox_InterestPartyinfo
            // 
            this.grpBox_InterestPartyinfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBox_InterestPartyinfo.Controls.Add(this.grv_InterestParty);
            this.grpBox_InterestPartyinfo.Location = new System.Drawing.Point(256, 7);
            this.grpBox_InterestPartyinfo.Name = "grpBox_InterestPartyinfo";
            this.grpBox_InterestPartyinfo.Size = new System.Drawing.Size(394, 200);
            this.grpBox_InterestPartyinfo.TabIndex = 19;
            this.grpBox_InterestPartyinfo.TabStop = false;
            this.grpBox_InterestPartyinfo.Text = "Interest Party Information";
            // 
            // grv_InterestParty
            // 
            this.grv_InterestParty.AllowUserToAddRows = false;
            this.grv_InterestParty.AllowUserToDeleteRows = false;
            this.grv_InterestParty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grv_InterestParty.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_InterestParty.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grv_InterestParty.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grv_InterestParty.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_InterestParty.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.grv_InterestParty.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_InterestParty.Location = new System.Drawing.Point(6, 16);
            this.grv_InterestParty.MultiSelect = false;
            this.grv_InterestParty.Name = "grv_InterestParty";
            this.grv_InterestParty.ReadOnly = true;
            this.grv_InterestParty.RowHeadersVisible = false;
            this.grv_InterestParty.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grv_InterestParty.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.grv_InterestParty.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_InterestParty.Size = new System.Drawing.Size(382, 178);
            this.grv_InterestParty.TabIndex = 0;
            // 
            // grpBox_PolicyBasicinfo
            // 
            this.grpBox_PolicyBasicinfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpBox_PolicyBasicinfo.BackColor = System.Drawing.Color.Transparent;
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_RenewalDate);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_RenewalDate_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PlanType);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PlanType_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PolicyDate);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PolicyDate_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Keyword);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Keyword_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Purpose);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Purpose_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_UniqueCase);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_UniqueCaseValue);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PlanName);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PlanName_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PolicyNum);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Carrier_Value);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_Carrier);
            this.grpBox_PolicyBasicinfo.Controls.Add(this.lbl_PolicyNum_Value);
            this.grpBox_PolicyBasicinfo.Location = new System.Drawing.Point(0, 7);
            this.grpBox_PolicyBasicinfo.Name = "grpBox_PolicyBasicinfo";
            this.grpBox_PolicyBasicinfo.Size = new System.Drawing.Size(250, 200);
            this.grpBox_PolicyBasicinfo.TabIndex = 18;
            this.grpBox_PolicyBasicinfo.TabStop = false;
            this.grpBox_PolicyBasicinfo.Text = "Basic Policy Information";
            // 
            // lbl_RenewalDate
            // 
            this.lbl_RenewalDate.Location = new System.Drawing.Point(0, 171);
            this.lbl_RenewalDate.Name = "lbl_RenewalDate";
            this.lbl_RenewalDate.Size = new System.Drawing.Size(83, 13);
            this.lbl_RenewalDate.TabIndex = 18;
            this.lbl_RenewalDate.Text = "Renewal Date";
            this.lbl_RenewalDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_RenewalDate_Value
            // 
            this.lbl_RenewalDate_Value.AutoSize = true;
            this.lbl_RenewalDate_Value.Location = new System.Drawing.Point(90, 171);
            this.lbl_RenewalDate_Value.Name = "lbl_RenewalDate_Value";
            this.lbl_RenewalDate_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_RenewalDate_Value.TabIndex = 19;
            // 
            // lbl_PlanType
            // 
            this.lbl_PlanType.Location = new System.Drawing.Point(0, 95);
            this.lbl_PlanType.Name = "lbl_PlanType";
            this.lbl_PlanType.Size = new System.Drawing.Size(83, 13);
            this.lbl_PlanType.TabIndex = 16;
            this.lbl_PlanType.Text = "Plan Type";
            this.lbl_PlanType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PlanType_Value
            // 
            this.lbl_PlanType_Value.AutoSize = true;
            this.lbl_PlanType_Value.Location = new System.Drawing.Point(90, 95);
            this.lbl_PlanType_Value.Name = "lbl_PlanType_Value";
            this.lbl_PlanType_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_PlanType_Value.TabIndex = 17;
            // 
            // lbl_PolicyDate
            // 
            this.lbl_PolicyDate.Location = new System.Drawing.Point(0, 152);
            this.lbl_PolicyDate.Name = "lbl_PolicyDate";
            this.lbl_PolicyDate.Size = new System.Drawing.Size(83, 13);
            this.lbl_PolicyDate.TabIndex = 14;
            this.lbl_PolicyDate.Text = "Policy Date";
            this.lbl_PolicyDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PolicyDate_Value
            // 
            this.lbl_PolicyDate_Value.AutoSize = true;
            this.lbl_PolicyDate_Value.Location = new System.Drawing.Point(90, 152);
            this.lbl_PolicyDate_Value.Name = "lbl_PolicyDate_Value";
            this.lbl_PolicyDate_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_PolicyDate_Value.TabIndex = 15;
            // 
            // lbl_Keyword
            // 
            this.lbl_Keyword.Location = new System.Drawing.Point(0, 133);
            this.lbl_Keyword.Name = "lbl_Keyword";
            this.lbl_Keyword.Size = new System.Drawing.Size(83, 13);
            this.lbl_Keyword.TabIndex = 12;
            this.lbl_Keyword.Text = "Keyword";
            this.lbl_Keyword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Keyword_Value
            // 
            this.lbl_Keyword_Value.AutoSize = true;
            this.lbl_Keyword_Value.Location = new System.Drawing.Point(90, 133);
            this.lbl_Keyword_Value.Name = "lbl_Keyword_Value";
            this.lbl_Keyword_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_Keyword_Value.TabIndex = 13;
            // 
            // lbl_Purpose
            // 
            this.lbl_Purpose.Location = new System.Drawing.Point(0, 114);
            this.lbl_Purpose.Name = "lbl_Purpose";
            this.lbl_Purpose.Size = new System.Drawing.Size(83, 13);
            this.lbl_Purpose.TabIndex = 10;
            this.lbl_Purpose.Text = "Purpose";
            this.lbl_Purpose.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Purpose_Value
            // 
            this.lbl_Purpose_Value.AutoSize = true;
            this.lbl_Purpose_Value.Location = new System.Drawing.Point(90, 114);
            this.lbl_Purpose_Value.Name = "lbl_Purpose_Value";
            this.lbl_Purpose_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_Purpose_Value.TabIndex = 11;
            // 
            // lbl_UniqueCase
            // 
            this.lbl_UniqueCase.Location = new System.Drawing.Point(1, 38);
            this.lbl_UniqueCase.Name = "lbl_UniqueCase";
            this.lbl_UniqueCase.Size = new System.Drawing.Size(82, 13);
            this.lbl_UniqueCase.TabIndex = 8;
            this.lbl_UniqueCase.Text = "Unique Case ID";
            this.lbl_UniqueCase.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_UniqueCaseValue
            // 
            this.lbl_UniqueCaseValue.AutoSize = true;
            this.lbl_UniqueCaseValue.Location = new System.Drawing.Point(90, 38);
            this.lbl_UniqueCaseValue.Name = "lbl_UniqueCaseValue";
            this.lbl_UniqueCaseValue.Size = new System.Drawing.Size(0, 13);
            this.lbl_UniqueCaseValue.TabIndex = 9;
            // 
            // lbl_PlanName
            // 
            this.lbl_PlanName.Location = new System.Drawing.Point(0, 76);
            this.lbl_PlanName.Name = "lbl_PlanName";
            this.lbl_PlanName.Size = new System.Drawing.Size(83, 13);
            this.lbl_PlanName.TabIndex = 4;
            this.lbl_PlanName.Text = "Plan Name";
            this.lbl_PlanName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PlanName_Value
            // 
            this.lbl_PlanName_Value.AutoSize = true;
            this.lbl_PlanName_Value.Location = new System.Drawing.Point(90, 76);
            this.lbl_PlanName_Value.Name = "lbl_PlanName_Value";
            this.lbl_PlanName_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_PlanName_Value.TabIndex = 7;
            // 
            // lbl_PolicyNum
            // 
            this.lbl_PolicyNum.Location = new System.Drawing.Point(3, 19);
            this.lbl_PolicyNum.Name = "lbl_PolicyNum";
            this.lbl_PolicyNum.Size = new System.Drawing.Size(80, 13);
            this.lbl_PolicyNum.TabIndex = 0;
            this.lbl_PolicyNum.Text = "Policy #";
            this.lbl_PolicyNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Carrier_Value
            // 
            this.lbl_Carrier_Value.AutoSize = true;
            this.lbl_Carrier_Value.Location = new System.Drawing.Point(90, 57);
            this.lbl_Carrier_Value.Name = "lbl_Carrier_Value";
            this.lbl_Carrier_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_Carrier_Value.TabIndex = 6;
            // 
            // lbl_Carrier
            // 
            this.lbl_Carrier.Location = new System.Drawing.Point(0, 57);
            this.lbl_Carrier.Name = "lbl_Carrier";
            this.lbl_Carrier.Size = new System.Drawing.Size(83, 13);
            this.lbl_Carrier.TabIndex = 2;
            this.lbl_Carrier.Text = "Carrier";
            this.lbl_Carrier.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PolicyNum_Value
            // 
            this.lbl_PolicyNum_Value.AutoSize = true;
            this.lbl_PolicyNum_Value.Location = new System.Drawing.Point(90, 19);
            this.lbl_PolicyNum_Value.Name = "lbl_PolicyNum_Value";
            this.lbl_PolicyNum_Value.Size = new System.Drawing.Size(0, 13);
            this.lbl_PolicyNum_Value.TabIndex = 5;
            // 
            // PolicyDetails
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBox_InterestPartyinfo);
            this.Controls.Add(this.grpBox_PolicyBasicinfo);
            this.Name = "PolicyDetails";
            this.Size = new System.Drawing.Size(650, 210);
            this.Load += new System.EventHandler(this.PolicyDetails_Load);
            this.grpBox_InterestPartyinfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_InterestParty)).EndInit();
            this.grpBox_PolicyBasicinfo.ResumeLayout(false);
            this.grpBox_PolicyBasicinfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBox_InterestPartyinfo;
        private System.Windows.Forms.DataGridView grv_InterestParty;
        private System.Windows.Forms.GroupBox grpBox_PolicyBasicinfo;
        private System.Windows.Forms.Label lbl_RenewalDate;
        private System.Windows.Forms.Label lbl_RenewalDate_Value;
        private System.Windows.Forms.Label lbl_PlanType;
        private System.Windows.Forms.Label lbl_PlanType_Value;
        private System.Windows.Forms.Label lbl_PolicyDate;
        private System.Windows.Forms.Label lbl_PolicyDate_Value;
        private System.Windows.Forms.Label lbl_Keyword;
        private System.Windows.Forms.Label lbl_Keyword_Value;
        private System.Windows.Forms.Label lbl_Purpose;
        private System.Windows.Forms.Label lbl_Purpose_Value;
        private System.Windows.Forms.Label lbl_UniqueCase;
        private System.Windows.Forms.Label lbl_UniqueCaseValue;
        private System.Windows.Forms.Label lbl_PlanName;
        private System.Windows.Forms.Label lbl_PlanName_Value;
        private System.Windows.Forms.Label lbl_PolicyNum;
        private System.Windows.Forms.Label lbl_Carrier_Value;
        private System.Windows.Forms.Label lbl_Carrier;
        private System.Windows.Forms.Label lbl_PolicyNum_Value;
    }
}
