namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class FormSearchContacts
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchContacts));
            this.groupbox_ContactSearch = new System.Windows.Forms.GroupBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearchWhat = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupbox_ContactSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupbox_ContactSearch
            // 
            resources.ApplyResources(this.groupbox_ContactSearch, "groupbox_ContactSearch");
            this.groupbox_ContactSearch.Controls.Add(this.txtSearch);
            this.groupbox_ContactSearch.Controls.Add(this.lblSearchWhat);
            this.groupbox_ContactSearch.Name = "groupbox_ContactSearch";
            this.groupbox_ContactSearch.TabStop = false;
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
            this.ResumeLayout(false);

        }
        private SIManager _SIManager = SIManager.Instance;

        #region Private Member Variables

        private string m_SIExpr;
        private string m_SIExpr_Business;
        private string m_FirstName;
        private string m_LastName;
        private Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.eContactSearchType m_SearchType;
        private bool m_AddEmailPrivacy;

        #endregion
        private System.Windows.Forms.GroupBox groupbox_ContactSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearchWhat;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnCancel;

    }
}
