/*
 * Modal dialog that turns the user's text into a search expression for service requests and
 * exposes it through SIExpr. On Load it sets captions from resources, selects name mode and
 * focuses the text box; each radio handler swaps the prompt label. Search trims the text and, if
 * it is non-empty, validates it (number mode needs an int) before GetSearchCondition builds the
 * expression through SIManager and the form closes with OK. Empty text closes with OK without
 * rebuilding, so SIExpr keeps its earlier value (string.Empty on a new form). Callers read SIExpr
 * after ShowDialog returns OK.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using System.Linq;


#endregion

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Dialog for searching service requests by name or by request number.
    /// </summary>
    public class FormSearchServiceRequest : System.Windows.Forms.Form
    {
        #region Fields

        /// <summary>
        /// Built search expression. GetSearchCondition resets it to "" before branching, so if
        /// GetSIExpr throws, it stays empty.
        /// </summary>
        private string m_SIExpr;
        #endregion

        #region Properties

        public string SIExpr
        {
            get { return m_SIExpr; }
        }
        #endregion

        #region Windows Form Designer generated code
        private System.Windows.Forms.GroupBox groupbox_ServiceReqSearch;
        private System.Windows.Forms.GroupBox groupBox_Searchby;
        private System.Windows.Forms.RadioButton rdo_ReqName;
        private System.Windows.Forms.RadioButton rdo_ReqNum;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearchWhat;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Worked cases: " 42 " in number mode is trimmed to "42", passes validation, becomes a
        /// CaseNO "eq" expression and the dialog closes with OK. "abc" in number mode fails
        /// validation, which clears the box, and the dialog stays open. An exception is logged, and
        /// the dialog stays open without a DialogResult.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            bool isProceedNext = true;
            string searchtext = null;
            try
            {
                searchtext = txtSearch.Text.Trim();

                if (!string.IsNullOrEmpty(searchtext))
                {
                    isProceedNext = ValidateInput();

                    if (isProceedNext)
                        GetSearchCondition();
                }

                if (isProceedNext)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }
        private void FormSearchServiceRequest_Load(object sender, System.EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                this.btnSearch.Text = ResourceHelper.BTN_SEARCH_TEXT;
                this.btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                this.Text = UIManager.GetFormCaption(ResourceHelper.BTN_SERVICEREQUEST_TOOLTIP);
                this.groupbox_ServiceReqSearch.Text = ResourceHelper.BTN_SERVICEREQUEST_TOOLTIP;
                SetFocusonTextBox();

                // If this button was not already checked, this also raises
                // rdo_ReqName_CheckedChanged, which sets the label and focus again.
                rdo_ReqName.Checked = true;
                this.lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;

            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }
        private System.Windows.Forms.Button btnSearch;
        #endregion

        #region Constructor and Destructor

        public FormSearchServiceRequest()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_SIExpr = string.Empty;
        }


        private void rdo_ReqName_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;
                SetFocusonTextBox();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Switches the prompt to the number text and puts focus back in the box.
        /// </summary>
        private void rdo_ReqNum_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                lblSearchWhat.Text = ResourceHelper.TXT_ENTERNUM;
                SetFocusonTextBox();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Name mode sends field "Name" with "contains". Number mode sends "CaseNO" with "eq". Both
        /// pass the trimmed text as a string: number mode passes "42", not the parsed int.
        /// </summary>
        private void GetSearchCondition()
        {
            try
            {
                m_SIExpr = "";

                if (rdo_ReqName.Checked)
                    m_SIExpr = SIManager.Instance.GetSIExpr("Name",
                        txtSearch.Text.Trim(), "contains");
                else if (rdo_ReqNum.Checked)
                    m_SIExpr = SIManager.Instance.GetSIExpr("CaseNO",
                          txtSearch.Text.Trim(), "eq");
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Only number mode is checked; name mode always returns true. TryParse rejects "12a", ""
        /// and values past int range such as "99999999999".
        /// </summary>
        private bool ValidateInput()
        {
            bool isValid = true;
            int reqnumber;
            try
            {
                if (rdo_ReqNum.Checked)
                {
                    if (!int.TryParse(txtSearch.Text.Trim(), out reqnumber))
                    {
                        isValid = false;
                        // Clearing the box makes the user type again; the false result keeps
                        // btnSearch_Click from closing the dialog.
                        txtSearch.Text = String.Empty;
                    }
                }

            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return isValid;
        }

        /// <summary>
        /// Called on load and after each mode switch, so typing goes straight into the search box.
        /// </summary>
        private void SetFocusonTextBox()
        {
            try
            {
                txtSearch.Focus();
                txtSearch.Select();
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// AcceptButton makes Enter run btnSearch_Click. CancelButton and btnCancel's
        /// DialogResult.Cancel close the dialog with Cancel, with no handler. Layout and texts come
        /// from the form's resources via ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchServiceRequest));
            this.groupbox_ServiceReqSearch = new System.Windows.Forms.GroupBox();
            this.groupBox_Searchby = new System.Windows.Forms.GroupBox();
            this.rdo_ReqName = new System.Windows.Forms.RadioButton();
            this.rdo_ReqNum = new System.Windows.Forms.RadioButton();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearchWhat = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.groupbox_ServiceReqSearch.SuspendLayout();
            this.groupBox_Searchby.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupbox_ServiceReqSearch
            // 
            this.groupbox_ServiceReqSearch.Controls.Add(this.groupBox_Searchby);
            this.groupbox_ServiceReqSearch.Controls.Add(this.txtSearch);
            this.groupbox_ServiceReqSearch.Controls.Add(this.lblSearchWhat);
            resources.ApplyResources(this.groupbox_ServiceReqSearch, "groupbox_ServiceReqSearch");
            this.groupbox_ServiceReqSearch.Name = "groupbox_ServiceReqSearch";
            this.groupbox_ServiceReqSearch.TabStop = false;
            // 
            // groupBox_Searchby
            // 
            this.groupBox_Searchby.Controls.Add(this.rdo_ReqName);
            this.groupBox_Searchby.Controls.Add(this.rdo_ReqNum);
            resources.ApplyResources(this.groupBox_Searchby, "groupBox_Searchby");
            this.groupBox_Searchby.Name = "groupBox_Searchby";
            this.groupBox_Searchby.TabStop = false;
            // 
            // rdo_ReqName
            // 
            resources.ApplyResources(this.rdo_ReqName, "rdo_ReqName");
            this.rdo_ReqName.Name = "rdo_ReqName";
            this.rdo_ReqName.UseVisualStyleBackColor = true;
            this.rdo_ReqName.CheckedChanged += new System.EventHandler(this.rdo_ReqName_CheckedChanged);
            // 
            // rdo_ReqNum
            // 
            resources.ApplyResources(this.rdo_ReqNum, "rdo_ReqNum");
            this.rdo_ReqNum.Name = "rdo_ReqNum";
            this.rdo_ReqNum.UseVisualStyleBackColor = true;
            this.rdo_ReqNum.CheckedChanged += new System.EventHandler(this.rdo_ReqNum_CheckedChanged);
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
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // FormSearchServiceRequest
            // 
            this.AcceptButton = this.btnSearch;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupbox_ServiceReqSearch);
            this.Controls.Add(this.btnSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSearchServiceRequest";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FormSearchServiceRequest_Load);
            this.groupbox_ServiceReqSearch.ResumeLayout(false);
            this.groupbox_ServiceReqSearch.PerformLayout();
            this.groupBox_Searchby.ResumeLayout(false);
            this.groupBox_Searchby.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
