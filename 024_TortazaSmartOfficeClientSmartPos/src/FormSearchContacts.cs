/*
 * A search dialog that turns one line of typed text into query-expression strings for a contact
 * search. The shape of the query depends on the checked contact-type radio button. On Load it
 * restores the last used search type from a dialog setting and checks the matching button, whose
 * CheckedChanged handler relabels the form. Clicking Search with non-empty text runs
 * ProcessSearch, which splits the input into names, builds the expression strings, saves the
 * search type back as an integer and closes the dialog with OK. The caller then reads the results
 * through the read-only properties.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// FormSearchContacts
    /// </summary>
    internal partial class FormSearchContacts : Form
    {
        /// <summary>
        /// Singleton that every condition builder uses to produce expression fragments and the
        /// AND/OR joiners between them.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;

        /// <summary>
        /// Main query expression, filled by ProcessSearch; stays empty until a search has been
        /// processed.
        /// </summary>
        private string m_SIExpr;
        /// <summary>
        /// Set only in the all-types branch of ProcessSearch; for the other search types it stays
        /// empty.
        /// </summary>
        private string m_SIExpr_Business;

        /// <summary>
        /// Escaped name parts split from the input, exposed so callers can reuse them apart from
        /// the expression.
        /// </summary>
        private string m_FirstName;
        private string m_LastName;

        /// <summary>
        /// Loaded from the saved setting on Load and overwritten by ProcessSearch.
        /// GetContactConditionStr also reads it to decide on the advisor clause, so ProcessSearch
        /// must set it before calling that builder.
        /// </summary>
        private eContactSearchType m_SearchType;


        /// <summary>
        /// Constructor.
        /// </summary>
        public FormSearchContacts()
        {
            // Initialize
            InitializeComponent();

            // Starting from empty strings means the properties return empty rather than null when
            // the dialog is cancelled.
            m_SIExpr = string.Empty;
            m_SIExpr_Business = string.Empty;

            m_FirstName = string.Empty;
            m_LastName = string.Empty;
        }

        #region "Public Properties"

        /// <summary>
        /// SIExpr
        /// </summary>
        public string SIExpr
        {
            get { return m_SIExpr; }
        }

        /// <summary>
        /// SIExpr_Business
        /// </summary>
        public string SIExpr_Business
        {
            get { return m_SIExpr_Business; }
        }

        /// <summary>
        /// Contact Search Type
        /// </summary>
        public eContactSearchType ContactSearchType
        {
            get { return m_SearchType; }
        }

        /// <summary>
        /// FirstName
        /// </summary>
        public string FirstName
        {
            get { return m_FirstName; }
        }

        /// <summary>
        /// LastName
        /// </summary>
        public string LastName
        {
            get { return m_LastName; }
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// For contact
        /// </summary>
        /// <returns></returns>
        private string GetContactConditionStr(string[] InputStr)
        {
            // InputStr is laid out as [last, first, businessname]; only the first two are used
            // here. For last "Doe" and first "Jo" this yields: LastName starts Doe AND
            // <condition>FirstName starts Jo OR Greeting starts Jo</condition> AND ContactType eq
            // 1 AND Private lt 2.
            string retVal = string.Empty;
            try
            {
                // A shorter array throws here; the catch logs it and the method returns whatever
                // was built so far.
                string last = InputStr[0];
                string first = InputStr[1];

                // LastName
                if (!string.IsNullOrEmpty(last))
                {
                    // Each optional clause appends its own trailing AND, because the ContactType
                    // clause always follows, so the result never ends with a dangling joiner.
                    retVal += this._SIManager.GetSIExpr("LastName", last, "starts");
                    retVal += this._SIManager.GetSIAnd();
                }

                // FirstName && Greeting
                if (!string.IsNullOrEmpty(first))
                {
                    // The wrapper keeps the OR limited to the first-name and greeting tests, so it
                    // does not split the surrounding AND chain.
                    retVal += "<condition>";
                    retVal += this._SIManager.GetSIExpr("FirstName", first, "starts");
                    retVal += this._SIManager.GetSIOr();
                    retVal += this._SIManager.GetSIExpr("Greeting", first, "starts");
                    retVal += "</condition>";
                    retVal += this._SIManager.GetSIAnd();
                }

                // contact
                retVal += this._SIManager.GetSIExpr("ContactType", "1", "eq");

                // include advisor
                if (m_SearchType == eContactSearchType.ADVISOR)
                {
                    // Advisor searches narrow the contact clause further with ClientType eq 7,
                    // placed before the Private clause.
                    retVal += this._SIManager.GetSIAnd();
                    retVal += this._SIManager.GetSIExpr("ClientType", "7", "eq");
                }

                retVal += this._SIManager.GetSIAnd();

                // Private
                retVal += this._SIManager.GetSIExpr("Private", "2", "lt");

            }
            catch (Exception ex)
            {
                // On failure the partly built string is still returned, so the caller gets no
                // exception.
                SmartUtil.LogException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// For business
        /// </summary>
        /// <returns></returns>
        private string GetBusinessConditionStr(string[] InputStr)
        {
            // Uses index 2, the whole escaped input, commas included. For "Acme, Inc" this yields
            // LastName starts "Acme, Inc" AND ContactType eq 2, with no Private clause.
            string retVal = string.Empty;
            try
            {
                string businessname = InputStr[2];

                // LastName -- to business name with escaped specl char
                retVal = this._SIManager.GetSIExpr("LastName", businessname, "starts");
                retVal += this._SIManager.GetSIAnd();

                // business
                retVal += this._SIManager.GetSIExpr("ContactType", "2", "eq");
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// For contact and business
        /// </summary>
        /// <returns></returns>
        private string GetContactBusinessConditionStr(string[] InputStr)
        {
            // Builds two wrapped conditions joined by OR: the full contact condition, and a
            // LastName-plus-Private condition with no ContactType filter.
            string retVal = string.Empty;

            try
            {
                string businessname = InputStr[2];

                // # <condition> contact # LastName # FirstName/Greeting # ContactType # Private </condition>
                retVal += "<condition>";
                // m_SearchType is BOTH when this runs from ProcessSearch, so the nested contact
                // condition carries no advisor clause.
                retVal += GetContactConditionStr(InputStr);
                retVal += "</condition>";

                // OR
                retVal += this._SIManager.GetSIOr();

                // # <condition> business # BusinessName # Private </condition>
                retVal += "<condition>";
                // The business half matches LastName, which holds the business name.
                retVal += this._SIManager.GetSIExpr("LastName", businessname, "starts");
                // The business half keeps only the Private lt 2 filter alongside the name match.
                retVal += this._SIManager.GetSIAnd();

                // Private
                retVal += this._SIManager.GetSIExpr("Private", "2", "lt");
                retVal += "</condition>";
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// ProcessSearch
        /// </summary>
        private void ProcessSearch()
        {
            try
            {
                // Both the split and the escaping work on the trimmed text.
                string userinput = txtSearch.Text.Trim();

                string last = string.Empty;
                string first = string.Empty;
                string businessname = string.Empty;

                // All
                businessname = SmartUtil.ReplaceSpeclCharsByEntityReference(userinput);

                // Only the first comma splits the text. For "Doe, John": last is "Doe", first is
                // "John", businessname is "Doe, John". Without a comma, last takes the whole input
                // and first stays empty, so the first-name clause is skipped.
                int commaidx = userinput.IndexOf(",");
                if (commaidx < 0)
                {
                    // business name only
                    last = SmartUtil.ReplaceSpeclCharsByEntityReference(userinput);
                }
                else
                {
                    // individual oriented
                    last = userinput.Substring(0, commaidx).Trim();
                    last = SmartUtil.ReplaceSpeclCharsByEntityReference(last);
                    // Takes everything after the comma. For "Doe," this gives an empty first name.
                    first = userinput.Substring(commaidx + 1, userinput.Length - (commaidx + 1)).Trim();
                    first = SmartUtil.ReplaceSpeclCharsByEntityReference(first);
                }

                // Member var used for QueryContactFrom
                this.m_LastName = last;
                // Names are escaped before they are stored, so callers receive entity-escaped
                // text.
                this.m_FirstName = first;

                // Search string to be used for QueryData
                string[] str = new string[] { last, first, businessname };


                // If no button is checked, the final else treats the search as all types (BOTH).
                if (rdoIndividual.Checked)
                {
                    m_SearchType = eContactSearchType.CONTACT;
                    m_SIExpr = GetContactConditionStr(str);
                }
                else if (rdoBusiness.Checked)
                {
                    m_SearchType = eContactSearchType.BUSINESS;
                    m_SIExpr = GetBusinessConditionStr(str);
                }
                else if (rdoAgent.Checked)
                {
                    m_SearchType = eContactSearchType.ADVISOR;
                    // Advisor searches reuse the contact builder; the ADVISOR type just set adds
                    // the ClientType clause.
                    m_SIExpr = GetContactConditionStr(str);
                }
                else
                {
                    m_SearchType = eContactSearchType.BOTH;
                    m_SIExpr = GetContactBusinessConditionStr(str);
                    // For Facet calculation, we need to know the count of the Business as Contact also
                    m_SIExpr_Business = GetBusinessConditionStr(str);
                }

            }
            catch (Exception ex)
            {
                // Errors are logged only; btnSearch_Click still sets OK and saves the type
                // afterwards.
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// rdoIndividual_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoIndividual_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Shared by rdoAgent and rdoIndividual, told apart by Tag: "ADVISOR" on rdoAgent,
                // empty on rdoIndividual. A null Tag converts to an empty string. It runs on both
                // checking and unchecking.
                string type = Convert.ToString((sender as RadioButton).Tag);

                if (string.Equals(type, "ADVISOR"))
                {
                    this.Text = "Advisor Search";
                    groupbox_ContactSearch.Text = "Enter the information to search Advisor(s)";
                }
                else
                {
                    this.Text = UIManager.GetFormCaption(ResourceHelper.TITLE_SEARCH_SEARCHSOCONTACTS);
                    groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_INDIVIDUAL;
                }
                // This label is the same for advisor and individual searches, since both take
                // "last, first" input.
                lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_INDIVIDUAL;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// rdoBusiness_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoBusiness_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the individual handler, this one has no try/catch around the resource
            // lookups.
            this.Text = UIManager.GetFormCaption(ResourceHelper.TITLE_SEARCH_SEARCHSOCONTACTS);
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_BUSINESS;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_BUSINESS;
        }

        /// <summary>
        /// rdoAll_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoAll_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = UIManager.GetFormCaption(ResourceHelper.TITLE_SEARCH_SEARCHSOCONTACTS);
            groupbox_ContactSearch.Text = ResourceHelper.LBL_SEARCH_INFO_ALL;
            lblSearchWhat.Text = ResourceHelper.LBL_SEARCH_WHAT_ALL;
        }

        #endregion


        #region "Events"

        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchSOContacts_Load(object sender, EventArgs e)
        {
            try
            {
                // icon, button caption, form text etc.
                this.Icon = SmartPostResource.ezlogo;

                // Button and form captions come from ResourceHelper at load time, replacing the
                // designer resource values.
                btnSearch.Text = ResourceHelper.BTN_SEARCH_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                this.Text = UIManager.GetFormCaption(ResourceHelper.TITLE_SEARCH_SEARCHSOCONTACTS);
                // Checking a radio button below fires its handler, which replaces this group
                // caption.
                this.groupbox_ContactSearch.Text = ResourceHelper.TITLE_SEARCH_SEARCHSOCONTACTS;

                // Contact Type
                groupBox_ContactType.Text = ResourceHelper.CONTACTTYPE;

                // Read last used contact type
                string ctype = SmartOfficeClientLib.Util.ReadDialogSetting(Globals.APP_NAME, Globals.DialogSetting_ContactSearchType);
                // Enum.TryParse accepts the integer string written by btnSearch_Click. On failure
                // it leaves m_SearchType at the enum's zero value. A number that matches no member
                // still parses and falls through to the else branch.
                Enum.TryParse<eContactSearchType>(ctype, out m_SearchType);

                // Setting Checked raises CheckedChanged, so the matching handler relabels the
                // form. A value matching none of the three checks selects rdoAll.
                if (m_SearchType == eContactSearchType.ADVISOR)
                    rdoAgent.Checked = true;
                else if (m_SearchType == eContactSearchType.BUSINESS)
                    rdoBusiness.Checked = true;
                else if (m_SearchType == eContactSearchType.CONTACT)
                    rdoIndividual.Checked = true;
                else
                    rdoAll.Checked = true;

                // rdoAgent's text is not set here and keeps its designer resource value.
                rdoAll.Text = ResourceHelper.BTN_SEARCH_ALL;
                rdoIndividual.Text = ResourceHelper.BTN_SEARCH_CONTACT;
                rdoBusiness.Text = ResourceHelper.BTN_SEARCH_BUSINESS;

                // Focus plus Select puts the caret in the search box so the user can type at once.
                txtSearch.Focus();
                txtSearch.Select();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                // Runs in finally so the progress indicator ends even if loading throws.
                Util.ProgressBar.End(); 
            }
        }

        /// <summary>
        /// Search Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The same trim is applied again inside ProcessSearch, so whitespace-only input
                // counts as empty here.
                string userinput = txtSearch.Text.Trim();
                if (!string.IsNullOrEmpty(userinput))
                {
                    ProcessSearch();

                    // Set before Close so the caller sees OK once the dialog returns.
                    this.DialogResult = DialogResult.OK;

                    // Store last used contact type
                    SmartOfficeClientLib.Util.WriteDialogSettings(Globals.APP_NAME, Globals.DialogSetting_ContactSearchType, Convert.ToInt32(m_SearchType).ToString());

                    this.Close();
                }
                else
                {
                    // empty query: Show warning
                    Util.ProgressBar.End();
                    // The progress indicator is ended before the modal message box so it does not
                    // stay up behind it.
                    EzMessageBox.ShowMessage(this.Handle, ResourceHelper.MSG_SEARCH_NOCONDITION, string.Empty,ConfigManager.Instance.AppName);
                    // Clears whitespace-only input and returns focus so the user can retype
                    // without the dialog closing.
                    txtSearch.Text = string.Empty;
                    txtSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion
    }
}
