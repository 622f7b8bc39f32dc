/*
 * Turns one search box and a three-way contact type choice into search expression strings that the
 * caller reads after the dialog closes with OK. On Search, the trimmed text is split at its first
 * comma into a last name and a first name, and the whole text is also kept as an employer name;
 * each part has its special characters replaced by entity references through SmartUtil.
 * ProcessSearch picks a condition builder by the checked radio button and stores the result and
 * the search type in fields exposed by read-only properties. The Load and radio handlers only set
 * captions from resource strings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartBinder.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Purpose:		To search contact and businesses in SmartOffice for the My Documents menu
    /// </summary>
    internal partial class FormSearchContacts : Form
    {
        #region Properties...

        /// <summary>
        /// Singleton that builds every expression fragment and logs every caught exception in this
        /// form.
        /// </summary>
        private SIHelper _SIHelper = SIHelper.Instance;
        /// <summary>
        /// Holds the expression for whichever search type was chosen.
        /// </summary>
        private string m_SIExpr;
        /// <summary>
        /// Filled only for the combined search; contact-only and business-only searches leave it
        /// empty.
        /// </summary>
        private string m_SIExpr_Business;
        /// <summary>
        /// Assigned only in ProcessSearch, so it keeps the enum's default value if the dialog is
        /// cancelled.
        /// </summary>
        private eContactSearchType m_SearchType;

        #endregion

        #region Constructor...
        public FormSearchContacts()
        {
            InitializeComponent();
            // Set to empty so the properties return empty rather than null when no search has run.
            m_SIExpr = string.Empty;
            m_SIExpr_Business = string.Empty;
        }
        #endregion

        #region Properties...
        public string SIExpr
        {
            get
            {
                return m_SIExpr;
            }
        }

        public string SIExpr_Business
        {
            get
            {
                return m_SIExpr_Business;
            }
        }


        public eContactSearchType ContactSearchType
        {
            get
            {
                return m_SearchType;
            }
        }
        #endregion

        #region Internal Help Procedures...
        /// <summary>
        /// Name			: GetContactConditionStr
        /// Description		: Get SIExpr for Contact
        /// </summary>
        private string GetContactConditionStr(string[] InputStr)
        {
            // InputStr must follow ProcessSearch's order: last name, first name, employer name.
            // For "Smith, Jo" this builds LastName starts Smith AND (FirstName starts Jo OR
            // Greeting starts Jo) AND ContactType eq 1 AND Private lt 2, joining fragments with
            // GetSIAnd and GetSIOr.
            string sConditionStr = string.Empty;
            try
            {
                string sLastName = InputStr[0];
                string sFirstName = InputStr[1];

                //Last Name (starts)
                sConditionStr += _SIHelper.GetSIExpr("LastName", sLastName, "starts");

                //AND
                sConditionStr += _SIHelper.GetSIAnd();

                //First Name / Salutation (starts)
                if (!string.IsNullOrEmpty(sFirstName))
                {
                    // Wrapping the two first-name tests in their own condition element keeps the
                    // OR between just them, inside the surrounding AND chain. With an empty first
                    // name, the group and its trailing AND are skipped.
                    sConditionStr += "<condition>";
                    sConditionStr += _SIHelper.GetSIExpr("FirstName", sFirstName, "starts");
                    sConditionStr += _SIHelper.GetSIOr();
                    sConditionStr += _SIHelper.GetSIExpr("Greeting", sFirstName, "starts");
                    sConditionStr += "</condition>";

                    //AND
                    sConditionStr += _SIHelper.GetSIAnd();
                }
                //[ContactType]=1
                sConditionStr += _SIHelper.GetSIExpr("ContactType", "1", "eq");

                //And Private less than 2 (Exclude private contact for other SOS)
                sConditionStr += _SIHelper.GetSIAnd();
                sConditionStr += _SIHelper.GetSIExpr("Private", "2", "lt");
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown. The caller gets the text built so far,
                // which is empty if InputStr has fewer than two items.
                _SIHelper.LogException(ex);
            }

            return sConditionStr;
        }

        /// <summary>
        /// Name			: GetBusinessConditionStr
        /// Description		: Get SIExpr for Business
        /// </summary>
        private string GetBusinessConditionStr(string[] InputStr)
        {
            string sConditionStr = string.Empty;
            try
            {
                // Uses the whole search text, comma included, matched against LastName together
                // with ContactType eq 2.
                string sEmployerName = InputStr[2];
                //Employer Name
                sConditionStr = _SIHelper.GetSIExpr("LastName", sEmployerName, "starts");

                //AND
                sConditionStr += _SIHelper.GetSIAnd();

                //[ContactType]=2 
                sConditionStr += _SIHelper.GetSIExpr("ContactType", "2", "eq");
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }

            return sConditionStr;
        }        

        /// <summary>
        /// Name			: GetContactBusinessConditionStr
        /// Description		: Get SIExpr for Contact or Business
        /// </summary>
        private string GetContactBusinessConditionStr(string[] InputStr)
        {
            string sConditionStr = string.Empty;
            try
            {
                string sEmployerName = InputStr[2];
                
                //Get Contact Expression

                //Because of SI5.0 condition building mechanism, we need to build the condition in this way
                //Issue raised, SI supposed to build the SIExpression by the System.Area context, but that context 
                //stores the SIExpression on the first GetSearchObjects() call. The second call is based on that result.
                sConditionStr += "<condition>";
                // Reuses the full contact expression inside one condition element so its ANDs stay
                // grouped ahead of the OR. The business half here matches EmployerName, not
                // LastName as in GetBusinessConditionStr.
                sConditionStr += GetContactConditionStr(InputStr);
                sConditionStr += "</condition>";

                //Or
                sConditionStr += _SIHelper.GetSIOr();

                //Get Business Expression
                sConditionStr += "<condition>";

                //Employer Name
                sConditionStr += _SIHelper.GetSIExpr("EmployerName", sEmployerName, "starts");
                //AND
                sConditionStr += _SIHelper.GetSIAnd();

                //and Private less than 2
                sConditionStr += _SIHelper.GetSIExpr("Private", "2", "lt");

                sConditionStr += "</condition>";
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }

            return sConditionStr;
        }        
        /// <summary>
        /// Example: "Smith, Jo" has its comma at index 5, giving last name "Smith", first name "Jo"
        /// and employer "Smith, Jo". With no comma, the last name is the whole text and the first
        /// name stays empty.
        /// </summary>
        private void ProcessSearch()
        {
            try
            {
                string strSearch = txtSearch.Text.Trim();
                string strLastName = string.Empty;
                string strFirstName = string.Empty;
                string strEmployerName = string.Empty;

                // Taken before the comma split, so the employer name is always the full trimmed
                // text.
                strEmployerName = SmartUtil.ReplaceSpeclCharsByEntityRef(strSearch);
                int iIndex = strSearch.IndexOf(",");
                if (iIndex < 0)
                {
                    strLastName = SmartUtil.ReplaceSpeclCharsByEntityRef(strSearch);
                }
                else
                {
                    strLastName = strSearch.Substring(0, iIndex).Trim();
                    strLastName = SmartUtil.ReplaceSpeclCharsByEntityRef(strLastName);
                    // Reads from after the comma to the end. Input such as "Smith," leaves this
                    // empty, so the contact builder skips the first-name group.
                    strFirstName = strSearch.Substring(iIndex + 1, strSearch.Length - (iIndex + 1)).Trim();
                    strFirstName = SmartUtil.ReplaceSpeclCharsByEntityRef(strFirstName);
                }

                // The index order here is what the three builder methods read: 0 for last name, 1
                // for first name, 2 for employer name.
                string[] strInput = new string[] { strLastName, strFirstName, strEmployerName };

                if (rdoIndividual.Checked)
                {
                    m_SearchType = eContactSearchType.CONTACT;
                    m_SIExpr = GetContactConditionStr(strInput);
                }
                else if (rdoBusiness.Checked)
                {
                    m_SearchType = eContactSearchType.BUSINESS;
                    m_SIExpr = GetBusinessConditionStr(strInput);
                }
                else
                {
                    // Any state other than Individual or Business falls through to the combined
                    // search. That search stores the OR expression in m_SIExpr and a separate
                    // business-only expression in m_SIExpr_Business.
                    m_SearchType = eContactSearchType.BOTH;
                    m_SIExpr = GetContactBusinessConditionStr(strInput);
                    m_SIExpr_Business = GetBusinessConditionStr(strInput);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so btnSearch_Click still closes with OK and the caller
                // reads whatever the fields held.
                _SIHelper.LogException(ex);
            }
        }

        #endregion
        
        /// <summary>
        /// Changes captions only; ProcessSearch reads the search type from the Checked states, not
        /// from these handlers.
        /// </summary>
        private void rdoIndividual_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS);
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_INDIVIDUAL;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_INDIVIDUAL;
        }

        private void rdoBusiness_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS);
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_BUSINESS;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_BUSINESS;
        }

        private void rdoAll_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS);
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_ALL;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;
        }

        private void SearchSOContacts_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.ezlogo;

                //set all texts from the resource
                btnSearch.Text = ResourceHelper.FRM_BTN_TXT_SEARCH;
                btnCancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;
                this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS);
                this.groupbox_ContactSearch.Text = ResourceHelper.FRM_TITLE_SEARCHSOCONTACTS;
                this.groupBox_ContactType.Text = ResourceHelper.CONTACTTYPE;
                // Checking rdoAll raises rdoAll_CheckedChanged, which replaces the group box text
                // set just above with the "all" search label.
                rdoAll.Checked = true;
                this.rdoAll.Text = ResourceHelper.BTN_SEARCH_ALL;
                this.rdoIndividual.Text = ResourceHelper.BTN_SEARCH_CONTACT;
                this.rdoBusiness.Text = ResourceHelper.BTN_SEARCH_BUSINESS;
                this.txtSearch.Focus();
                this.txtSearch.Select();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
            finally
            {
                // Runs whether loading succeeded or failed, so the progress bar is ended before
                // the dialog is used.
                ProgressBar.End();
            }

        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                //Validate...
                string strSearch = txtSearch.Text.Trim();
                // Whitespace-only input trims to empty and takes the message path; the dialog
                // stays open with the box cleared and focused.
                if (!string.IsNullOrEmpty(strSearch))
                {
                    //Handle User Search...
                    ProcessSearch();
                    // Setting OK before Close makes ShowDialog return OK. The Cancel button
                    // returns Cancel through the DialogResult set in its designer code.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    ProgressBar.End();
                    MessageBox.Show(null, ResourceHelper.MSG_SEARCH_NOCONDITION, UIHelper.Instance.AppName);
                    this.txtSearch.Text = string.Empty;
                    this.txtSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }
    }
}
