/*
 * Shows the requirements list for one policy inside a group box. The caller sets PolicyID,
 * RequirementType and PolicyStage through the internal properties, then calls Initialize.
 * Initialize titles the box, requests the data through Util.GetDataFromResponse using the shared
 * RequestInfo, and binds the returned table to the read-only grid. When underwriting requirements
 * are shown for an inactive policy, or no rows come back, the grid is hidden and the label shows a
 * no-requirements message instead. Errors are logged rather than thrown to the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Controls
{
    public partial class PolicyRequirement : UserControl
    {
        #region Private Objects
        SIManager _siManager = SIManager.Instance;
        private string _PolicyID = string.Empty;
        private Constants.RequirementType _RequirementType;
        private Constants.PolicyStage _PolicyStage;
        /// <summary>
        /// Reused on every Initialize call: its request fields are overwritten before each request,
        /// and its dt holds the result afterwards.
        /// </summary>
        RequestInfo _oRequestInfo = new RequestInfo();
    
        #endregion

        #region Internal Properties

        /// <summary>
        /// Must be set before Initialize; it may be a bare ID or an ID that already contains
        /// "Policy.".
        /// </summary>
        internal string PolicyID
        {
            get { return _PolicyID; }
            set { _PolicyID = value; }
        }

        internal Constants.RequirementType RequirementType
        {
            get { return _RequirementType; }
            set { _RequirementType = value; }
        }

        internal Constants.PolicyStage PolicyStage
        {
            get { return _PolicyStage; }
            set { _PolicyStage = value; }
        }

        #endregion

        #region Constructor & Form EventMethods

        public PolicyRequirement()
        {
            InitializeComponent();
        }

        private void PolicyRequirement_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Depends on the three properties, so they must be set before this call. The box title is
        /// the underwriting text, the group text, or the POS text for any other requirement type.
        /// </summary>
        internal void Initialize()
        {
            try
            {
                if (_RequirementType == Constants.RequirementType.UnderWritingRequirement)
                {
                    grpBox_Requirements.Text = ResourceHelper.TXT_UNDERREQ;
                }
                else if (_RequirementType == Constants.RequirementType.GROUP)
                {
                    grpBox_Requirements.Text = ResourceHelper.TXT_GROUPREQ;
                }
                else
                {
                    grpBox_Requirements.Text = ResourceHelper.TXT_POS;
                }

                // Show the msg, if the policy is inactive
                if ((_PolicyStage == Constants.PolicyStage.Inactive) && (_RequirementType == Constants.RequirementType.UnderWritingRequirement))
                {
                    // Only the underwriting type is skipped for inactive policies; group and other
                    // types still request data.
                    _siManager.LogMessage("PolicyStage::" + _PolicyStage.ToString() + "... Hence returning.");
                    grv_requirements.Visible = false;
                    lbl_showmsg.Visible = true;
                    lbl_showmsg.Text = ResourceHelper.TXT_NOREQUIREMENT;
                    return;
                }

                _oRequestInfo.Request = Constants.POLICY_REQUIREMENTS;


                // For example, PolicyID "123" with office id X is sent as "Policy.X.123", while an
                // ID already containing "Policy." is sent unchanged. In both cases the requirement
                // type is sent as its integer enum value.
                if (_PolicyID.Contains("Policy."))
                {
                    _oRequestInfo.Args = new object[] { _PolicyID, Convert.ToInt32(_RequirementType) };
                }
                else
                {
                    _oRequestInfo.Args = new object[] { string.Format("Policy.{0}.{1}", SIManager.Instance.SOOfficeId, _PolicyID), Convert.ToInt32(_RequirementType) };
                }

                _oRequestInfo.TableName = "Requirement";
                _oRequestInfo.HeaderTextNode = Constants.POLICY_REQUIREMENTS + "/";
                _oRequestInfo.DeleteID = true;
                _oRequestInfo.IsDatasetNeeded = false;
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                // ProgressBar.End runs in finally, so the progress display closes even when the
                // request throws; the exception then reaches the outer catch and is logged.
                try
                {
                    Util.GetDataFromResponse(_oRequestInfo);
                }
                finally
                {
                    ProgressBar.End();
                }
                if (_oRequestInfo.dt != null && _oRequestInfo.dt.Rows.Count > 0)
                {
                    lbl_showmsg.Text = string.Empty;
                    lbl_showmsg.Visible = false;
                    // The format is applied only when the column exists, so a missing column is
                    // skipped instead of throwing.
                    if (grv_requirements.Columns.Contains(ResourceHelper.COL_REQUIREMENT_COMPLETEDDATE))
                    {
                        grv_requirements.Columns[ResourceHelper.COL_REQUIREMENT_COMPLETEDDATE].DefaultCellStyle.Format = Constants.ShortDateFormat;
                    }

                    if (grv_requirements.Columns.Contains(ResourceHelper.COL_REQUIREMENT_STATUSDATE))
                    {
                        grv_requirements.Columns[ResourceHelper.COL_REQUIREMENT_STATUSDATE].DefaultCellStyle.Format = Constants.ShortDateFormat;
                    }

                    // Get the datatable
                    DataTable t_dt = _oRequestInfo.dt;
                    // The remark and description columns are passed by reference through
                    // Util.ShowHtmlColInGridcell before binding, so the grid shows the converted
                    // table.
                    Util.ShowHtmlColInGridcell(ref t_dt, ResourceHelper.LBL_REFERRAL_REMARK);
                    Util.ShowHtmlColInGridcell(ref t_dt, ResourceHelper.COL_REQUIREMENT_DESCRIPTION);
                    grv_requirements.DataSource = t_dt;
                    // Runs after the DataSource is set, so the bound columns exist when visibility
                    // is applied.
                    Util.ShowHideGridColumns(ref grv_requirements, "18");

                    grv_requirements.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                    if (grv_requirements.Columns.Contains(ResourceHelper.LBL_REFERRAL_REMARK))
                    {
                        grv_requirements.Columns[ResourceHelper.LBL_REFERRAL_REMARK].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    // Replaces each processed-by cell with its lookup text. The column is indexed
                    // directly, so a table without it throws, and the outer catch logs the error.
                    foreach (DataGridViewRow oRow in grv_requirements.Rows)
                    {
                        oRow.Cells[ResourceHelper.COL_REQUIREMENT_PROCESSEDBY].Value = Util.GetLookupstringvalues(Convert.ToString(oRow.Cells[ResourceHelper.COL_REQUIREMENT_PROCESSEDBY].Value), Constants.eLookupId.REQUIREMENTPROCESSEDBY);
                    }

                }
                else
                {
                    // Both a null table and an empty table take this path.
                    grv_requirements.Visible = false;
                    lbl_showmsg.Visible = true;
                    lbl_showmsg.Text = ResourceHelper.TXT_NOREQUIREMENT;
                }
            }
            catch (Exception exp)
            {
                // Exceptions are logged and swallowed, so the caller gets no failure signal and
                // the control keeps whatever state it had reached.
                _siManager.LogException(exp);
            }
        }

        #endregion
    }
}
