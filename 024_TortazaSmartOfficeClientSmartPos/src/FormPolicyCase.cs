/*
 * Collects a search for policies, and optionally pending cases, as one trimmed text matched either
 * by policy number or by holding contact name. Clicking the search button turns the text into an
 * XML expr term exposed through SIPolicyExpr and SIPCMExpr, along with SearchType and the raw
 * SearchText. The caller should read them only after ShowDialog returns OK, since until then they
 * are NONE and empty strings.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Asks how to find the policies and pending cases a mail is posted to: by policy number or
    /// by contact name, in policies and, when ticked, pending cases too. The search conditions (server expr
    /// terms) are appended to the search templates' condition by SmartUtil.SearchSOPolicyPCM.
    /// </summary>
    internal class FormPolicyCase : Form
    {
        private eCaseSearchType m_SearchType = eCaseSearchType.NONE;
        private string m_SearchText = string.Empty;
        /// <summary>
        /// Once set, both exprs hold the same term, except that SIPCMExpr stays empty when the
        /// pending-case box is unticked.
        /// </summary>
        private string m_SIPolicyExpr = string.Empty;
        private string m_SIPCMExpr = string.Empty;

        private GroupBox groupBox_Type;
        private RadioButton radioButton_Number;
        private RadioButton radioButton_Contact;
        private GroupBox groupBox_Search;
        private CheckBox checkBox_PCM;
        private TextBox textBox_Search;
        private Button btnOK;
        private Button btnCancel;

        public FormPolicyCase()
        {
            InitializeComponent();
        }

        public eCaseSearchType SearchType
        {
            get { return m_SearchType; }
        }

        public string SearchText
        {
            get { return m_SearchText; }
        }

        public string SIPolicyExpr
        {
            get { return m_SIPolicyExpr; }
        }

        public string SIPCMExpr
        {
            get { return m_SIPCMExpr; }
        }

        private void FormPolicyCase_Load(object sender, EventArgs e)
        {
            Icon = SmartPostResource.ezlogo;
            Text = ResourceHelper.LBL_POLICYCASE_SEARCH_DLG;
            groupBox_Type.Text = ResourceHelper.LBL_GRPBOX_POLICYPCM_TYPE;
            radioButton_Number.Text = ResourceHelper.LBL_POLICYPCM_NUMBER;
            radioButton_Contact.Text = ResourceHelper.LBL_POLICYPCM_CONTACTNAME;
            groupBox_Search.Text = ResourceHelper.LBL_GRPBOX_POLICYPCM_SEARCH;
            checkBox_PCM.Text = ResourceHelper.LBL_RDO_PCM;
            btnOK.Text = ResourceHelper.BTN_SEARCH_TEXT;
            btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string text = textBox_Search.Text.Trim();
            // Whitespace-only input counts as empty: warn and keep the dialog open without
            // changing any result.
            if (text.Length == 0)
            {
                EzMessageBox.ShowMessage(ResourceHelper.MSG_SEARCH_NOCONDITION, string.Empty, ConfigManager.Instance.AppName);
                return;
            }
            m_SearchText = text;
            // Escaping turns XML-special characters into entities so the text cannot break the
            // expr markup, e.g. AB&1 becomes AB&amp;1; SearchText keeps the unescaped form.
            string value = SecurityElement.Escape(text);
            if (radioButton_Number.Checked)
            {
                m_SearchType = eCaseSearchType.POLICY_PCM_USING_POLICYNUMBER;
                string expr = "<expr prop=\"PolicyNumber\" op=\"starts\"><v>" + value + "</v></expr>";
                m_SIPolicyExpr = expr;
                m_SIPCMExpr = checkBox_PCM.Checked ? expr : string.Empty;
            }
            else
            {
                m_SearchType = eCaseSearchType.POLICY_PCM_USING_CONTACT_NAME;
                // The like term wraps the text in %, in the SQL LIKE manner, so Lee yields
                // <v>%Lee%</v> and matches names containing Lee anywhere, while the policy number
                // term only matches from the start.
                string expr = "<expr prop=\"HoldingContactID.FullName\" op=\"like\"><v>%" + value + "%</v></expr>";
                m_SIPolicyExpr = expr;
                m_SIPCMExpr = checkBox_PCM.Checked ? expr : string.Empty;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            groupBox_Type = new GroupBox { Location = new Point(8, 8), Size = new Size(320, 70) };
            radioButton_Number = new RadioButton { Location = new Point(10, 18), Size = new Size(300, 22), Checked = true };
            radioButton_Contact = new RadioButton { Location = new Point(10, 42), Size = new Size(300, 22) };
            groupBox_Type.Controls.AddRange(new Control[] { radioButton_Number, radioButton_Contact });
            groupBox_Search = new GroupBox { Location = new Point(8, 84), Size = new Size(320, 76) };
            checkBox_PCM = new CheckBox { Location = new Point(10, 18), Size = new Size(300, 22), Checked = true };
            textBox_Search = new TextBox { Location = new Point(10, 46), Size = new Size(300, 22) };
            groupBox_Search.Controls.AddRange(new Control[] { checkBox_PCM, textBox_Search });
            btnOK = new Button { Location = new Point(172, 168), Size = new Size(75, 25) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Location = new Point(253, 168), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(336, 200);
            Controls.AddRange(new Control[] { groupBox_Type, groupBox_Search, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormPolicyCase_Load;
        }
    }
}
