/*
 * Shows a modal dialog that turns a typed search text and a contact-type choice into
 * filter-expression strings built with SIManager. On load the All option is checked and captions
 * are set, and each option's CheckedChanged handler relabels the search box. The Search click
 * checks that a set name is not empty, then calls ProcessSearch. That method splits the text into
 * name parts and hands them to the one condition builder chosen by the checked option. The caller
 * reads SIExpr, SIExpr_Business and ContactSearchType once the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    internal partial class FormSearchContacts : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filter for the chosen search type; stays empty until ProcessSearch runs.
        /// </summary>
        private string m_SIExpr;
        /// <summary>
        /// Business-only filter, assigned only when the All option is searched; in every other case
        /// it keeps its constructor value of empty.
        /// </summary>
        private string m_SIExpr_Business;
        /// <summary>
        /// Any value set through ContactSearchType is overwritten by ProcessSearch from the checked
        /// option.
        /// </summary>
        private eContactSearchType m_SearchType;
        SIManager _SIHelper = SIManager.Instance;
        public FormSearchContacts()
        {
            this.InitializeComponent();
            m_SIExpr = string.Empty;
            m_SIExpr_Business = string.Empty;
        }
        public string SIExpr
        {
            get { return m_SIExpr; }
        }
        public string SIExpr_Business
        {
            get { return m_SIExpr_Business; }
        }
        public eContactSearchType ContactSearchType
        {
            get { return m_SearchType; }
            set { m_SearchType = value; }
        }
        /// <summary>
        /// InputStr is the array from ProcessSearch: [0] last name, [1] first name, [2] business
        /// name. Each non-empty name adds a "starts" term followed by an AND, so the string always
        /// ends with the ContactType eq 1 and Private lt 2 terms. With both names empty, only those
        /// two terms remain.
        /// </summary>
        private string GetContactConditionStr(String[] InputStr)
        {
            string strExpr = string.Empty;
            try
            {
                string strContactLastName = InputStr[0];
                string strContactFirstName = InputStr[1];

                if (string.IsNullOrEmpty(strContactLastName) == false)
                {
                    strExpr += _SIHelper.GetSIExpr("LastName", strContactLastName, "starts");
                    strExpr += _SIHelper.GetSIAnd();
                }

                if (string.IsNullOrEmpty(strContactFirstName) == false)
                {
                    // The first name may match either FirstName or Greeting; the condition tags
                    // keep that OR inside one group before the trailing AND.
                    strExpr += "<condition>";
                    strExpr += _SIHelper.GetSIExpr("FirstName", strContactFirstName, "starts");
                    strExpr += _SIHelper.GetSIOr();
                    strExpr += _SIHelper.GetSIExpr("Greeting", strContactFirstName, "starts");
                    strExpr += "</condition>";
                    strExpr += _SIHelper.GetSIAnd();
                }
                strExpr += _SIHelper.GetSIExpr("ContactType", "1", "eq");
                strExpr += _SIHelper.GetSIAnd();
                strExpr += _SIHelper.GetSIExpr("Private", "2", "lt");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strExpr;
        }
        /// <summary>
        /// Matches the business name against LastName, not a separate business field, and ends with
        /// the ContactType eq 2 term. An empty name leaves only that type term.
        /// </summary>
        private string GetBusinessConditionStr(String[] InputStr)
        {
            string strExpr = string.Empty;
            try
            {
                string strBusinessName = InputStr[2];
                if (string.IsNullOrEmpty(strBusinessName) == false)
                {
                    strExpr = _SIHelper.GetSIExpr("LastName", strBusinessName, "starts");
                    strExpr += _SIHelper.GetSIAnd();
                }
                strExpr += _SIHelper.GetSIExpr("ContactType", "2", "eq");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strExpr;
        }
        /// <summary>
        /// ORs the individual filter, wrapped as one group, with businesses whose EmployerName
        /// starts with the whole search text; with no text, the individual group stands alone.
        /// </summary>
        private string GetContactBusinessConditionStr(String[] InputStr)
        {
            string strExpr = string.Empty;
            try
            {
                string strBusinessName = InputStr[2];

                strExpr += "<condition>";
                strExpr += GetContactConditionStr(InputStr);
                strExpr += "</condition>";

                if (string.IsNullOrEmpty(strBusinessName) == false)
                {
                    strExpr += _SIHelper.GetSIOr();
                    strExpr += "<condition>";
                    strExpr += _SIHelper.GetSIExpr("EmployerName", strBusinessName, "starts");
                    // The employer branch repeats the Private lt 2 term, because the individual
                    // group's own Private term does not reach across the OR.
                    strExpr += _SIHelper.GetSIAnd();
                    strExpr += _SIHelper.GetSIExpr("Private", "2", "lt");
                    strExpr += "</condition>";
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strExpr;
        }

        /// <summary>
        /// Only slot [0] is used, so for "Team, East" the set name is "Team" and the text after the
        /// comma is dropped. The text goes through the same character replacement as the last name.
        /// </summary>
        private string GetSetNamecondition(String[] InputStr)
        {
            string strExpr = string.Empty;
            try
            {
                string strSetName = InputStr[0];
                strExpr += _SIHelper.GetSIExpr("Name", strSetName, "like");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strExpr;
        }

        /// <summary>
        /// Builds the search parts from the trimmed text. "Smith, John" gives last name "Smith",
        /// first name "John" and business name "Smith, John". "Acme" gives last name "Acme", an
        /// empty first name and business name "Acme". Empty text leaves all three parts empty.
        /// </summary>
        private void ProcessSearch()
        {
            try
            {
                string strExpr = txtSearch.Text.Trim();
                string strContactLastName = string.Empty;
                string strContactFirstName = string.Empty;
                string strBusinessName = string.Empty;

                if (string.IsNullOrEmpty(strExpr) == false)
                {
                    strBusinessName = SmartUtil.ReplaceSpeclCharsByEntityRef(strExpr);

                    // get the first name and last name from the expression.
                    int nComma = strExpr.IndexOf(",");
                    // Only the first comma splits the text; later commas stay in the first name.
                    if (nComma >= 0)
                    {
                        strContactLastName = strExpr.Substring(0, nComma).Trim();
                        strContactLastName = SmartUtil.ReplaceSpeclCharsByEntityRef(strContactLastName);
                        strContactFirstName = strExpr.Substring(nComma + 1, strExpr.Length - (nComma + 1)).Trim();
                        strContactFirstName = SmartUtil.ReplaceSpeclCharsByEntityRef(strContactFirstName);
                    }
                    else
                    {
                        strContactLastName = SmartUtil.ReplaceSpeclCharsByEntityRef(strExpr);
                    }
                }

                string[] arrSearchString = { strContactLastName, strContactFirstName, strBusinessName };
                // The checks run in order, and the last branch covers All and any state where no
                // option is checked.
                if (this.rdoIndividual.Checked == true)
                {
                    m_SearchType = eContactSearchType.CONTACT;
                    m_SIExpr = GetContactConditionStr(arrSearchString);
                }
                else if (this.rdoBusiness.Checked == true)
                {
                    m_SearchType = eContactSearchType.BUSINESS;
                    m_SIExpr = GetBusinessConditionStr(arrSearchString);
                }
                else if (this.rdoSets.Checked == true)
                {
                    m_SearchType = eContactSearchType.SETS;
                    m_SIExpr = GetSetNamecondition(arrSearchString);
                }
                else
                {
                    m_SearchType = eContactSearchType.BOTH;
                    // This branch sets both expressions: a combined individual-or-employer filter
                    // and a separate business filter.
                    m_SIExpr = GetContactBusinessConditionStr(arrSearchString);
                    m_SIExpr_Business = GetBusinessConditionStr(arrSearchString);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void rdoIndividual_CheckedChanged(object sender, EventArgs e)
        {
            Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_INDIVIDUAL;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_INDIVIDUAL;
        }

        private void rdoBusiness_CheckedChanged(object sender, EventArgs e)
        {
            Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_BUSINESS;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_BUSINESS;
        }

        private void rdoAll_CheckedChanged(object sender, EventArgs e)
        {
            Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_ALL;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;
        }

        private void rdoSets_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
                // These captions are literal strings, unlike the resource-based captions set by
                // the other options.
                groupbox_ContactSearch.Text = "Contact search using Sets";
                lblSearchWhat.Text = "Set Name";
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void SearchSOContacts_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the All, Individual and Business option captions are set here; the Sets
                // caption comes only from the designer resources.
                this.btnSearch.Text = "Search";
                this.btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                this.Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
                this.groupbox_ContactSearch.Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
                this.groupBox_ContactType.Text = ResourceHelper.CONTACTTYPE;
                // Checking All raises rdoAll_CheckedChanged, which replaces the group caption set
                // just above with the All-specific text.
                this.rdoAll.Checked = true;
                this.rdoAll.Text = ResourceHelper.BTN_SEARCH_ALL;
                this.rdoIndividual.Text = ResourceHelper.BTN_SEARCH_CONTACT;
                this.rdoBusiness.Text = ResourceHelper.BTN_SEARCH_BUSINESS;
                txtSearch.Focus();
                txtSearch.Select();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                // Placed in finally so the progress bar is ended even when setting up a caption
                // throws.
                Util.ProgressBar.End();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                string strExpr = txtSearch.Text.Trim();
                // A set search needs a name. Every other type accepts empty text and then filters
                // on contact type alone.
                if (rdoSets.Checked == true && string.IsNullOrEmpty(strExpr))
                {
                    MessageBox.Show("Set name cannot be empty.", Globals.SmartOffice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Clears text that was only whitespace so the box is empty when the user
                    // retries.
                    txtSearch.Text = string.Empty;
                    txtSearch.Focus();
                    return;
                }
                ProcessSearch();
                // If an exception reaches the catch below, the dialog stays open without an OK
                // result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
