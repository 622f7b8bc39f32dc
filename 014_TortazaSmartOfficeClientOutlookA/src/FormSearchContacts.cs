/*
 * Shows a modal one-field search dialog and turns the typed text into search-expression strings
 * for contact, advisor, business or combined lookups, built through the SIManager singleton. The
 * caller sets ContactSearchType and AddEmailPrivacy before showing the form, because Load reads
 * the type to choose captions and the search reads both. Clicking Search with non-blank text runs
 * ProcessSearch, which splits "Last, First" input, escapes each part, caches the names and builds
 * SIExpr (and SIExpr_Business in the combined case) before the form closes with OK. The caller
 * then reads those properties, and exceptions in the handlers and builders are logged through
 * SIManager rather than rethrown.
 */
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    internal partial class FormSearchContacts : Form
    {
        public FormSearchContacts()
        {
            InitializeComponent();
            // The strings start empty so the getters return "" rather than null when the dialog is
            // cancelled or no search has run.
            m_SIExpr = string.Empty;
            m_SIExpr_Business = string.Empty;
            m_FirstName = string.Empty;
            m_LastName = string.Empty;
        }

        #region Public Properties and Methods

        /// <summary>
        /// SIExpression which needs to be passed
        /// in the SI call to search records.
        /// </summary>
        public string SIExpr
        {
            get
            {
                return m_SIExpr;
            }
        }

        /// <summary>
        /// SIExpression which needs to be passed
        /// in the SI call to search business records.
        /// </summary>
        public string SIExpr_Business
        {
            get
            {
                return m_SIExpr_Business;
            }
        }

        /// <summary>
        /// Type of Contact we are searchingfor.
        /// Contact Or Business.
        /// </summary>
        public Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.eContactSearchType ContactSearchType
        {
            // Read by Load for captions and by ProcessSearch to choose which expression builder
            // runs, so it must be set before the form is shown.
            get
            {
                return m_SearchType;
            }
            set
            {
                m_SearchType = value;
            }
        }

        /// <summary>
        /// Cached value of the First name entered by user.
        /// </summary>
        public string FirstName
        {
            get
            {
                return m_FirstName;
            }
        }

        /// <summary>
        /// Cached value of the Last name entered by user.
        /// </summary>
        public string LastName
        {
            get
            {
                return m_LastName;
            }
        }

        /// <summary>
        /// Whether or not to add search condition for Email Privacy.
        /// </summary>
        public bool AddEmailPrivacy
        {
            get
            {
                return m_AddEmailPrivacy;
            }
            // When true, Constants.Expr_EmailPrivacy is appended to the business expression and
            // inside the combined contact condition, but never to a plain contact or advisor
            // expression.
            set
            {
                m_AddEmailPrivacy = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the last name from index 0 and the first name from index 1. Each optional clause
        /// ends with an AND because the ContactType and Private clauses are always appended after
        /// it, so the expression never ends on a dangling AND. For "Smith, Jo" the result is
        /// LastName starts Smith AND (FirstName starts Jo OR Greeting starts Jo) AND ContactType eq
        /// 1 AND Private lt 2.
        /// </summary>
        private string GetContactConditionStr(string[] InputStr)
        {
            string SIExprString = string.Empty;

            try
            {
                string LastName = InputStr[0];
                string FirstName = InputStr[1];

                if (!string.IsNullOrEmpty(LastName))
                {
                    SIExprString += _SIManager.GetSIExpr("LastName", LastName, "starts");
                    SIExprString += _SIManager.GetSIAnd();
                }

                if (!string.IsNullOrEmpty(FirstName))
                {
                    // The first name may match either FirstName or Greeting, so the two clauses
                    // are grouped to keep the OR from binding with the surrounding ANDs.
                    SIExprString += "<condition>";
                    SIExprString += _SIManager.GetSIExpr("FirstName", FirstName, "starts");
                    SIExprString += _SIManager.GetSIOr();
                    SIExprString += _SIManager.GetSIExpr("Greeting", FirstName, "starts");
                    SIExprString += "</condition>";
                    SIExprString += _SIManager.GetSIAnd();

                }

                SIExprString += _SIManager.GetSIExpr("ContactType", "1", "eq");
                SIExprString += _SIManager.GetSIAnd();
                SIExprString += _SIManager.GetSIExpr("Private", "2", "lt");

                // Advisor searches use the same name clauses with one more ClientType clause.
                if (m_SearchType == eContactSearchType.ADVISOR)
                {
                    SIExprString += _SIManager.GetSIAnd();
                    SIExprString += _SIManager.GetSIExpr("ClientType", "7", "eq");
                }

            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

            return SIExprString;
        }

        /// <summary>
        /// Uses index 2, the whole escaped input including any comma, as a single LastName prefix,
        /// so "Acme, Inc" matches names starting with that full text. If an exception is thrown,
        /// whatever was built so far is returned after logging.
        /// </summary>
        private string GetBusinessConditionStr(string[] InputStr)
        {
            string SIExprString = string.Empty;
            string Keyword = string.Empty;
            try
            {
                Keyword = InputStr[2];

                SIExprString = _SIManager.GetSIExpr("LastName", Keyword, "starts");
                SIExprString += _SIManager.GetSIAnd();
                SIExprString += _SIManager.GetSIExpr("ContactType", "2", "eq");
                if (m_AddEmailPrivacy)
                {
                    SIExprString += Constants.Expr_EmailPrivacy;
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

            return SIExprString;
        }

        /// <summary>
        /// Wraps the full contact expression, plus the privacy clause when requested, in a single
        /// condition element so it can be combined as one unit. The business half is built
        /// separately into SIExpr_Business by ProcessSearch.
        /// </summary>
        private string GetContactBusinessConditionStr(string[] InputStr)
        {
            string SIExprString = string.Empty;
            string Keyword = string.Empty;
            try
            {
                //process Contact condition
                Keyword = InputStr[2];
                SIExprString += "<condition>";
                SIExprString += GetContactConditionStr(InputStr);

                if (m_AddEmailPrivacy)
                {
                    SIExprString += Constants.Expr_EmailPrivacy;
                }

                SIExprString += "</condition>";
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }

            return SIExprString;
        }
        #endregion

        #region Private procedures

        private void ProcessSearch()
        {
            try
            {
                // Example: " Smith , John " trims to "Smith , John"; the comma is at index 6,
                // giving LastName "Smith", FirstName "John", and a business word of the whole
                // escaped string.
                string InputStr = txtSearch.Text.Trim();
                string LastName = string.Empty;
                string FirstName = string.Empty;
                string FirstBusinessWord = string.Empty;

                // Escaped before any splitting, so the business keyword keeps the comma and both
                // names.
                FirstBusinessWord = Util.ReplaceSpeclCharsByEntityReference(InputStr);

                // Only the first comma splits; any later commas stay inside the first name.
                int intComma = InputStr.IndexOf(",");
                if (intComma < 0) //if comma is absent then it is only last name.
                {
                    LastName = Util.ReplaceSpeclCharsByEntityReference(InputStr);

                }
                else
                {
                    LastName = InputStr.Substring(0, intComma).Trim();
                    LastName = Util.ReplaceSpeclCharsByEntityReference(LastName);
                    FirstName = InputStr.Substring(intComma + 1, InputStr.Length - (intComma + 1)).Trim();
                    FirstName = Util.ReplaceSpeclCharsByEntityReference(FirstName);
                }

                // Cached after escaping, so FirstName and LastName expose the entity-referenced
                // text, not the raw input.
                m_LastName = LastName;
                m_FirstName = FirstName;

                string[] InputStrArr = { LastName, FirstName, FirstBusinessWord };

                if (m_SearchType == eContactSearchType.CONTACT || m_SearchType == eContactSearchType.ADVISOR)
                {
                    m_SIExpr = GetContactConditionStr(InputStrArr);
                }
                else if (m_SearchType == eContactSearchType.BUSINESS)
                {
                    m_SIExpr = GetBusinessConditionStr(InputStrArr);
                }//for contact and Business
                else
                {
                    m_SIExpr = GetContactBusinessConditionStr(InputStrArr);
                    m_SIExpr_Business = GetBusinessConditionStr(InputStrArr);
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        #endregion

        private void SearchSOContacts_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartClientResources.ezlogo;
               
                btnSearch.Text = ResourceHelper.BTN_SEARCH;
                btnCancel.Text = ResourceHelper.BTN_CANCEL;
                this.Text = ResourceHelper.TXT_FORMREGION_HEADING;

                // A search type matching none of these branches leaves the captions from the
                // resources applied in InitializeComponent.
                if (m_SearchType == eContactSearchType.BUSINESS)
                {
                    groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_WHAT_BUSINESS;
                    lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;
                }
                else if (m_SearchType == eContactSearchType.CONTACT)
                {
                    groupbox_ContactSearch.Text = ResourceHelper.TXT_CONTACTSEARCH;
                    lblSearchWhat.Text = ResourceHelper.TXT_SEARCHWHT;

                }
                else if (m_SearchType == eContactSearchType.ADVISOR)
                {
                    groupbox_ContactSearch.Text = ResourceHelper.COL_POLICY_ADVISOR + " " + ResourceHelper.BTN_SEARCH;
                    lblSearchWhat.Text = ResourceHelper.TXT_SEARCHWHT;

                }
                else if (m_SearchType == eContactSearchType.CONTACT_AND_BUSINESS)
                {
                    groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_ALL;
                    lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;

                }
                // Puts the caret in the search box so the user can type at once and press Enter,
                // which triggers Search as the form's AcceptButton.
                txtSearch.Focus();
                txtSearch.Select();

            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank or whitespace-only input is rejected here, so ProcessSearch always
                // receives at least one non-space character.
                if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
                {
                    ProcessSearch();
                    // The caller treats OK as the signal that SIExpr and the cached names are
                    // ready. The Cancel button instead closes the form with Cancel and leaves them
                    // empty.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show(ResourceHelper.MSG_BLANKSEARCH, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Clears any whitespace left in the box and keeps the dialog open for another
                    // try.
                    txtSearch.Text = string.Empty;
                    txtSearch.Focus();

                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }
    }
}
