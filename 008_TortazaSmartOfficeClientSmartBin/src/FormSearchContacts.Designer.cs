namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal partial class FormSearchContacts
    {
        private System.Windows.Forms.GroupBox groupbox_ContactSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearchWhat;
        private System.Windows.Forms.GroupBox groupBox_ContactType;
        private System.Windows.Forms.RadioButton rdoAll;
        private System.Windows.Forms.RadioButton rdoBusiness;
        private System.Windows.Forms.RadioButton rdoIndividual;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnCancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchContacts));
            this.groupbox_ContactSearch = new System.Windows.Forms.GroupBox();
            this.groupBox_ContactType = new System.Windows.Forms.GroupBox();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoBusiness = new System.Windows.Forms.RadioButton();
            this.rdoIndividual = new System.Windows.Forms.RadioButton();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearchWhat = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupbox_ContactSearch.SuspendLayout();
            this.groupBox_ContactType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupbox_ContactSearch
            // 
            this.groupbox_ContactSearch.Controls.Add(this.groupBox_ContactType);
            this.groupbox_ContactSearch.Controls.Add(this.txtSearch);
            this.groupbox_ContactSearch.Controls.Add(this.lblSearchWhat);
            resources.ApplyResources(this.groupbox_ContactSearch, "groupbox_ContactSearch");
            this.groupbox_ContactSearch.Name = "groupbox_ContactSearch";
            this.groupbox_ContactSearch.TabStop = false;
            // 
            // groupBox_ContactType
            // 
            this.groupBox_ContactType.Controls.Add(this.rdoAll);
            this.groupBox_ContactType.Controls.Add(this.rdoBusiness);
            this.groupBox_ContactType.Controls.Add(this.rdoIndividual);
            resources.ApplyResources(this.groupBox_ContactType, "groupBox_ContactType");
            this.groupBox_ContactType.Name = "groupBox_ContactType";
            this.groupBox_ContactType.TabStop = false;
            // 
            // rdoAll
            // 
            resources.ApplyResources(this.rdoAll, "rdoAll");
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.TabStop = true;
            this.rdoAll.UseVisualStyleBackColor = true;
            this.rdoAll.CheckedChanged += new System.EventHandler(this.rdoAll_CheckedChanged);
            // 
            // rdoBusiness
            // 
            resources.ApplyResources(this.rdoBusiness, "rdoBusiness");
            this.rdoBusiness.Name = "rdoBusiness";
            this.rdoBusiness.TabStop = true;
            this.rdoBusiness.UseVisualStyleBackColor = true;
            this.rdoBusiness.CheckedChanged += new System.EventHandler(this.rdoBusiness_CheckedChanged);
            // 
            // rdoIndividual
            // 
            resources.ApplyResources(this.rdoIndividual, "rdoIndividual");
            this.rdoIndividual.Name = "rdoIndividual";
            this.rdoIndividual.TabStop = true;
            this.rdoIndividual.UseVisualStyleBackColor = true;
            this.rdoIndividual.CheckedChanged += new System.EventHandler(this.rdoIndividual_CheckedChanged);
            // 
            // txtSearch
            // 
            resources.ApplyResources(this.txtSearch, "txtSearch");
            this.txtSearch.Name = "txtSearch";
            // 
            // lblSearchWhat
            // 
            resources.ApplyResources(this.lblSearchWhat, "lblSearchWhat");
            this.lblSearchWhat.Name = "lblSearchWhat";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSearchContacts
            // 
            this.AcceptButton = this.btnSearch;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.groupbox_ContactSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSearchContacts";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.SearchSOContacts_Load);
            this.groupbox_ContactSearch.ResumeLayout(false);
            this.groupbox_ContactSearch.PerformLayout();
            this.groupBox_ContactType.ResumeLayout(false);
            this.groupBox_ContactType.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
