// Copy of the Form_FilterOperation of SmartExcelReportPlugin (part 017), adapted to this part's FilterData, EnumInfo, Util and SIHelper;
// the two parts keep their own FilterData types, so each builds its own filter editors.
#region Namespace

using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

#endregion

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    public partial class Form_FilterOperation : Form
    {
        #region Declarations

        private FilterData _filterData;
        SIHelper _SIHelper = SIHelper.Instance;
        #endregion

        #region Constructor and Dispose

        public Form_FilterOperation()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        internal FilterData FilterData
        {
            get
            {
                return _filterData;
            }

            set
            {
                _filterData = value;
            }
        }
        #endregion

        private void Form_FilterRelativeTo_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = ResourceHelper.APPNAME;
                button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                radioButton_EqualTo.Text = ResourceHelper.LBL_ADV_FILTER_EQUAL;
                radioButton_After.Text = ResourceHelper.LBL_ADV_FILTER_AFTER;
                radioButton_Before.Text = ResourceHelper.LBL_ADV_FILTER_BEFORE;
                groupBox_Details.Text = ResourceHelper.LBL_ADV_FILTER_OPERATION;
                // For template "2" only Before and After can be chosen. SetSpecificValue then ties
                // the offset's sign to that choice.
                if (_filterData.TemplateID.CompareTo("2") == 0)
                {
                    radioButton_EqualTo.Enabled = false;
                }
                // Checking a button here runs its CheckedChanged handler. Loading therefore
                // rewrites SQLOP and SQLOPDESC and, for LT or GT, may flip the sign of
                // SpecificValue. Any other eSQLOP leaves every button clear.
                switch (_filterData.eSQLOP)
                {
                    case EnumInfo.eSQLOP.LT:
                        radioButton_Before.Checked = true;
                        break;
                    case EnumInfo.eSQLOP.EQ:
                        radioButton_EqualTo.Checked = true;
                        break;
                    case EnumInfo.eSQLOP.GT:
                        radioButton_After.Checked = true;
                        break;
                }
                this.BringToFront();
                this.Activate();
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult on a modal form closes it. FilterData has already been
                // updated by the radio handlers.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// CheckedChanged fires when a button is cleared as well as when it is checked, and these
        /// handlers do not test Checked. Equal to leaves the sign of SpecificValue as it is.
        /// </summary>
        private void radioButton_EqualTo_CheckedChanged(object sender, EventArgs e)
        {
            _filterData.eSQLOP = EnumInfo.eSQLOP.EQ;
            _filterData.SQLOP = Util.GetSQLOPText(EnumInfo.eSQLOP.EQ);
            _filterData.SQLOPDESC = "is Equal to";
        }

        private void radioButton_Before_CheckedChanged(object sender, EventArgs e)
        {
            _filterData.eSQLOP = EnumInfo.eSQLOP.LT;
            _filterData.SQLOP = Util.GetSQLOPText(EnumInfo.eSQLOP.LT);
            _filterData.SQLOPDESC = "is Before";
            SetSpecificValue();
        }

        private void radioButton_After_CheckedChanged(object sender, EventArgs e)
        {
            _filterData.eSQLOP = EnumInfo.eSQLOP.GT;
            _filterData.SQLOP = Util.GetSQLOPText(EnumInfo.eSQLOP.GT);
            _filterData.SQLOPDESC = "is After";
            SetSpecificValue();
        }

        /// <summary>
        /// For template "2", forces the offset negative for Before and positive for After while
        /// keeping its size. For example, 5 with Before gives -5, -3 with After gives 3, and 0
        /// stays 0. Other templates keep the value unchanged.
        /// </summary>
        private void SetSpecificValue()
        {
            if (_filterData.TemplateID.CompareTo("2") == 0)
            {
                if (EnumInfo.eSQLOP.LT.CompareTo(_filterData.eSQLOP) == 0)
                {
                    _filterData.SpecificValue = _filterData.SpecificValue < 0 ? _filterData.SpecificValue : (-_filterData.SpecificValue);
                }
                else if (EnumInfo.eSQLOP.GT.CompareTo(_filterData.eSQLOP) == 0)
                {
                    _filterData.SpecificValue = _filterData.SpecificValue > 0 ? _filterData.SpecificValue : (-_filterData.SpecificValue);
                }
            }
        }

    }
}
