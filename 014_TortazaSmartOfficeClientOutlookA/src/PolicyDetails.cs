/*
 * A user control that shows one policy row's fields in labels and that policy's interest parties
 * in a read-only grid. Callers set AvailableColumns and CurrentRow, and may set DtInterestParty,
 * before the control loads. The Load handler then fills each value label from the row's cells and
 * fetches interest parties through Util if no table was supplied. Last, it binds the grid, hides
 * internal columns and sets the headers. An exception anywhere in Load is logged and not rethrown,
 * so every label after the failing step keeps its designer text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class PolicyDetails : UserControl
    {
        #region "Properties"
        /// <summary>
        /// Write-only. Load uses it to test whether a named column exists before reading that cell,
        /// so it must be set before the control loads.
        /// </summary>
        DataGridViewColumnCollection _AvalableColumns;
        /// <summary>
        /// To set all available columns of the row passed in the CurrentRow property
        /// </summary>
        internal DataGridViewColumnCollection AvailableColumns
        {
            set { _AvalableColumns = value; }
        }

        /// <summary>
        /// Source row for every value label and for the HoldingID used to fetch interest parties.
        /// </summary>
        DataGridViewRow _CurrentRow;
        /// <summary>
        /// To get current row from which we can get the values and set in the current form
        /// </summary>
        internal DataGridViewRow CurrentRow
        {
            get { return _CurrentRow; }
            set { _CurrentRow = value; }
        }

        /// <summary>
        /// Datatable to bind the data for Interest party and Contact(s).
        /// </summary>
        DataTable _DtInterestParty;

        /// <summary>
        /// Sets the datatable associated with interest parties.
        /// </summary>
        internal DataTable DtInterestParty
        {
            // If this is left null, Load fills the table through Util.GetInterestParties, keyed by
            // the current row's HoldingID cell.
            set { _DtInterestParty = value; }
        }
        #endregion


        public PolicyDetails()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Captions are set from ResourceHelper first, so they show even if reading the row fails
        /// later.
        /// </summary>
        private void PolicyDetails_Load(object sender, EventArgs e)
        {
            try
            {
                Text = ResourceHelper.TXT_FORMREGION_HEADING + " - " + ResourceHelper.TXT_POLICYDETAILS;
                lbl_PolicyNum.Text = ResourceHelper.COL_POLICY_POLICYNUM;
                lbl_UniqueCase.Text = ResourceHelper.TXT_UNIQUECASE;
                lbl_Carrier.Text = ResourceHelper.COL_POLICY_CARRIER;
                lbl_PlanType.Text = ResourceHelper.TXT_PLANTYPE;
                lbl_Purpose.Text = ResourceHelper.TXT_PURPOSE;
                lbl_Keyword.Text = ResourceHelper.COL_DOCLIST_KEYWORD;
                lbl_PolicyDate.Text = ResourceHelper.TXT_POLICYDATE;
                lbl_RenewalDate.Text = ResourceHelper.TXT_RENEWALDATE;
                grpBox_InterestPartyinfo.Text = ResourceHelper.TXT_INTERESTPARTYINFO;
                grpBox_PolicyBasicinfo.Text = ResourceHelper.TXT_POLICYBASICINFO;
                // Each optional column is checked before its cell is indexed, because looking up a
                // cell by a missing column name throws.
                if (_AvalableColumns.Contains(ResourceHelper.COL_POLICY_PRODUCT))
                {
                    lbl_PlanName_Value.Text = Convert.ToString(_CurrentRow.Cells[ResourceHelper.COL_POLICY_PRODUCT].Value);
                }
                if (_AvalableColumns.Contains(ResourceHelper.COL_POLICY_POLICYNUM))
                {
                    lbl_PolicyNum_Value.Text = Convert.ToString(_CurrentRow.Cells[ResourceHelper.COL_POLICY_POLICYNUM].Value);
                }
                if (_AvalableColumns.Contains("UniqueID"))
                {
                    lbl_UniqueCaseValue.Text = Convert.ToString(_CurrentRow.Cells["UniqueID"].Value);
                }
                if (_AvalableColumns.Contains("PlanType"))
                {
                    lbl_PlanType_Value.Text = Convert.ToString(_CurrentRow.Cells["PlanType"].Value);
                }
                if (_AvalableColumns.Contains("Purpose"))
                {
                    lbl_Purpose_Value.Text = Convert.ToString(_CurrentRow.Cells["Purpose"].Value);
                }
                if (_AvalableColumns.Contains("Keywords"))
                {
                    lbl_Keyword_Value.Text = Convert.ToString(_CurrentRow.Cells["Keywords"].Value);
                }
                // The && stops before the cell is read when the column is absent. The DBNull test
                // avoids Convert.ToDateTime throwing on an empty date. A present date is shifted
                // to local time and formatted with the short date format; otherwise the label is
                // cleared.
                if (_AvalableColumns.Contains("PolicyDate") && _CurrentRow.Cells["PolicyDate"].Value != DBNull.Value)
                {
                    lbl_PolicyDate_Value.Text = Convert.ToDateTime(_CurrentRow.Cells["PolicyDate"].Value).ToLocalTime().ToString(Constants.ShortDateFormat);
                }
                else
                {
                    lbl_PolicyDate_Value.Text = string.Empty;
                }
                if (_AvalableColumns.Contains("RenewalDate") && _CurrentRow.Cells["RenewalDate"].Value != DBNull.Value)
                {
                    lbl_RenewalDate_Value.Text = Convert.ToDateTime(_CurrentRow.Cells["RenewalDate"].Value).ToLocalTime().ToString(Constants.ShortDateFormat);
                }
                else
                {
                    lbl_RenewalDate_Value.Text = string.Empty;
                }
                // Carrier is read without a Contains check, so the row must have this column, or
                // the grid setup below is skipped.
                lbl_Carrier_Value.Text = Convert.ToString(_CurrentRow.Cells[ResourceHelper.COL_POLICY_CARRIER].Value);

                if (_DtInterestParty == null)
                {
                    Util.GetInterestParties(ref _DtInterestParty, Convert.ToString(CurrentRow.Cells["HoldingID"].Value));
                }
                // Under the "por" locale, FirstName is rewritten in place to hold both names, e.g.
                // "Ana" and "Silva" become "Ana Silva". The grid then hides LastName. A table
                // passed in through DtInterestParty is changed for its owner too.
                if (Util.CheckLocale("por"))
                {
                    foreach (DataRow dr in _DtInterestParty.Rows)
                    {
                        dr["FirstName"] = Convert.ToString(dr["FirstName"]) + " " + dr["LastName"];
                    }
                }
                grv_InterestParty.DataSource = _DtInterestParty;
                // Grid columns exist only once DataSource is set, so hiding columns must come
                // after binding.
                if (grv_InterestParty.Columns.Contains("_type"))
                {
                    grv_InterestParty.Columns["_type"].Visible = false;
                }
                if (grv_InterestParty.Columns.Contains("id"))
                {
                    grv_InterestParty.Columns["id"].Visible = false;
                }
                if (grv_InterestParty.Columns.Contains("InterestParty_id"))
                {
                    grv_InterestParty.Columns["InterestParty_id"].Visible = false;
                }

                if (grv_InterestParty.Columns.Contains("search_Id"))
                {
                    grv_InterestParty.Columns["search_Id"].Visible = false;
                }
                // PartyRoleText and PartyRole are indexed without checks, so the bound table must
                // contain both.
                grv_InterestParty.Columns["PartyRoleText"].HeaderText = ResourceHelper.TXT_ROLE;
                grv_InterestParty.Columns["PartyRole"].Visible = false;
                if (Util.CheckLocale("por"))
                {
                    grv_InterestParty.Columns["FirstName"].HeaderText = "Nome de Contato";
                    grv_InterestParty.Columns["LastName"].Visible = false;
                }
                else
                {
                    grv_InterestParty.Columns["FirstName"].HeaderText = ResourceHelper.COL_CONTACT_FNAME;
                    grv_InterestParty.Columns["LastName"].HeaderText = ResourceHelper.COL_CONTACT_LNAME;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To get the interested parties for the Policy/HoldingId of the current row
        /// </summary>
        private void GetInterestParties()
        {
            try
            {
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                RequestInfo oReq = new RequestInfo();
                oReq.Request = Constants.InterestPartySearch;
                // The HoldingID cell value is the request's only argument.
                oReq.Args = new object[] { _CurrentRow.Cells["HoldingID"].Value };
                oReq.TableName = "InterestParty";
                oReq.HeaderTextNode = Constants.InterestPartySearch + "/";
                // For search based interestparty retrieval InterestPartyID node will be present in response and DummyKeys wont be having any values. Hence deleted nodes.
                oReq.DeleteID = true;
                // To merge Contact element to get information 
                oReq.TablestoMerge = new List<string>() { "Contact" };
                // Util.GetDataFromResponse fills oReq.dt, which then replaces the shared table
                // that Load binds to the grid.
                Util.GetDataFromResponse(oReq);
                _DtInterestParty = oReq.dt;
                ProgressBar.End();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            finally
            {
                // The finally block ends the progress display even when the request throws. On
                // success, End runs both here and in the try block.
                ProgressBar.End();
            }
        }
    }
}
