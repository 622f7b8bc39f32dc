/*
 * Shows a modal dialog for editing the value of one report filter held in a FilterData object. On
 * Load it fills the labels, then PopulateForm builds input controls at run time to suit the column
 * type and operator: a text box or date picker, a From/To pair for RANGE, or a lookup combo box,
 * where lookup 404 becomes a grouped list of relative date ranges computed from today. OK copies
 * the entered values back into the same FilterData and returns DialogResult.OK, while Close
 * returns Cancel. FilterData must be set before the form loads, and _isFormLoaded keeps the combo
 * and check box handlers idle while the controls are being built.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

#endregion
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Filter details entry form
    /// </summary>
    public class Form_FilterDetails : Form
    {
        #region Data members

        /// <summary>
        /// Shared SIManager instance. PopulateLookup asks it for the key-to-text map of a lookup.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// One tooltip shared by the date-range combo box. DrawItem shows the highlighted item's
        /// full text with it and DropDownClosed hides it. Its delays are set in the Load handler.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Set to true only at the end of the Load handler, after PopulateForm has run. Until then
        /// the check box and SelectedValueChanged handlers return at once, so selections made while
        /// the combos are being filled do not toggle anything.
        /// </summary>
        private bool _isFormLoaded = false;
        /// <summary>
        /// True when the stored lookup value is itself an item's display text rather than its key.
        /// PopulateLookup then searches the combo items for the value directly instead of mapping
        /// it through _lookupMap first.
        /// </summary>
        private bool _lookupAsText = false;
        /// <summary>
        /// The filter being edited. It is read when the form loads and written in place by the OK
        /// handler, so the caller sees the edits through the same object it passed in.
        /// </summary>
        private FilterData _filterData = null;
        /// <summary>
        /// Key-to-display-text map from the last PopulateLookup call, or null if no lookup was
        /// loaded. The OK handler uses it to turn the selected key of the date-range combo back
        /// into text.
        /// </summary>
        private Dictionary<string, string> _lookupMap = null;
        /// <summary>
        /// Short date pattern of the current culture, read when the form object is created. The
        /// date pickers display with it, GetDateRangeText renders range bounds with it, and
        /// GetDateInLocalzone tries it first, so dates saved on OK read back the same way the next
        /// time.
        /// </summary>
        private string _shortDateformat =
            System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        /// <summary>
        /// Plain lookup combo. It is created for every lookup column; for lookup 404 it is hidden
        /// and only lends its location and size to comboBoxEx_Value.
        /// </summary>
        private ComboBoxEx comboBox_Value;
        /// <summary>
        /// Grouped date-range combo, created only for lookup 404 and null otherwise. The OK handler
        /// tests it for null to decide which combo holds the answer.
        /// </summary>
        private ComboBoxEx comboBoxEx_Value;
        /// <summary>
        /// Created only when the filter allows ignoring the year and the operator is not ISNULL;
        /// otherwise it stays null. Toggling it swaps the date-range selection between paired keys.
        /// </summary>
        private CheckBox checkBox_IgnoreYear;
        /// <summary>
        /// The pickers and text boxes here are created by PopulateForm only for the matching column
        /// type and operator, so each one is null unless its case applies.
        /// </summary>
        private DateTimePicker dateTimePicker_Value;
        private DateTimePicker dateTimePicker_From;
        private DateTimePicker dateTimePicker_To;
        /// <summary>
        /// textBox_Value serves single-value text, integer and double filters; textBox_From and
        /// textBox_To serve RANGE filters of those types.
        /// </summary>
        private TextBox textBox_Value;
        private TextBox textBox_From;
        private TextBox textBox_To;

        #endregion

        #region Properties

        /// <summary>
        /// Must be assigned before the form is shown: the Load handler and PopulateForm dereference
        /// it with no null check, so a null here makes Load throw, log, and leave the value
        /// controls uncreated.
        /// </summary>
        internal FilterData FilterData
        {
            get { return _filterData; }
            set { _filterData = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Blanks the three value labels so the designer's placeholder text is not shown; the Load
        /// handler fills them from FilterData.
        /// </summary>
        internal Form_FilterDetails()
        {
            InitializeComponent();
            label_TableNameVal.Text = string.Empty;
            label_ColNameValue.Text = string.Empty;
            label_OperatorVal.Text = string.Empty;
        }

        #endregion

        #region Form, control events

        /// <summary>
        /// OK button click event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Any exception below, such as a null SelectedValue or a key missing from _lookupMap,
            // is logged and skips setting DialogResult, so the dialog stays open.
            try
            {
                // The operator decides between the single Value field and the Value1/Value2 pair.
                // For RANGE only Value1 and Value2 are written, and Value and UIValue keep their
                // old contents.
                eSQLOP eOP = _filterData.eSQLOP;
                // eColumnType is read after PopulateForm may have set it to dtLookup for any
                // filter with a LookupID, so such filters take the lookup branch here whatever
                // their original type.
                switch (_filterData.eColumnType)
                {
                    case eColumnType.dtStr:
                    case eColumnType.dtInt:
                    case eColumnType.dtDouble:
                        if (eOP == eSQLOP.RANGE)
                        {
                            // Range bounds are copied as typed, with no parsing; no UIValue is set
                            // for ranges.
                            _filterData.Value1 = textBox_From.Text;
                            _filterData.Value2 = textBox_To.Text;
                        }
                        else
                        {
                            _filterData.Value = textBox_Value.Text;
                            _filterData.UIValue = textBox_Value.Text;
                        }
                        break;
                    case eColumnType.dtLookup:
                        // For ISNULL the combo was disabled, so the value is cleared and UIValue
                        // is left as it was.
                        if (eOP == eSQLOP.ISNULL)
                            _filterData.Value = string.Empty;
                        else
                        {
                            // With the date-range combo present the stored value is the selected
                            // key, the int from the Value column, as text; otherwise it is the
                            // plain combo's text, which may have been typed when the combo is
                            // editable.
                            _filterData.Value = comboBoxEx_Value == null ? comboBox_Value.Text : 
                                comboBoxEx_Value.SelectedValue.ToString();
                            // Editable string lookups keep the combo text as UIValue too. The
                            // break here leaves the whole switch, not just the if, so the
                            // assignment below is skipped but DialogResult is still set.
                            if(_filterData.Customizable.Equals("1"))
                            {
                                // Compares the string ColumnType, which PopulateForm does not
                                // change, unlike eColumnType.
                                if(_filterData.ColumnType.Equals(eColumnType.dtStr.ToString()))
                                {
                                    _filterData.UIValue = comboBox_Value.Text;
                                    break;
                                }
                            }
                            // For the date-range combo, UIValue becomes the lookup text for the
                            // selected key; for the plain combo UIValue keeps its previous value.
                            _filterData.UIValue = comboBoxEx_Value == null ? _filterData.UIValue : 
                                _lookupMap[comboBoxEx_Value.SelectedValue.ToString()].ToString();
                        }
                        break;
                    case eColumnType.dtDate:
                    case eColumnType.dtDateTime:
                        if (eOP == eSQLOP.RANGE)
                        {
                            // The pickers' Text is in _shortDateformat because PopulateForm gives
                            // them that custom format, and GetDateInLocalzone tries that pattern
                            // first when the same filter is edited again.
                            _filterData.Value1 = dateTimePicker_From.Text;
                            _filterData.Value2 = dateTimePicker_To.Text;
                        }
                        else
                        {
                            _filterData.Value = dateTimePicker_Value.Text;
                            _filterData.UIValue = dateTimePicker_Value.Text;
                        }
                        break;
                }
                // On a modal dialog, setting DialogResult closes the form and hands OK back to the
                // caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Close button click event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void button_Close_Click(object sender, EventArgs e)
        {
            // Closes with Cancel and leaves FilterData untouched; only the OK handler writes to
            // it.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Date check box change event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void checkBox_IgnoreYear_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The check box is only created by PopulateForm, but the flag keeps this handler
                // idle until the Load handler has finished.
                if (!_isFormLoaded) return;
                // Swaps the selection between paired keys in both directions: 0/87, 23/85, 24/83,
                // 27/86 and 28/84. For the first four pairs GetDateRangeText computes the same
                // range for both keys, one under its own group and the other under the Misc group.
                // Setting SelectedValue raises SelectedValueChanged, which sets the check box to
                // match the new key while this handler is unhooked. Keys outside these pairs leave
                // the selection as it is.
                switch (System.Convert.ToInt32(comboBoxEx_Value.SelectedValue))
                {
                    case 0:
                        comboBoxEx_Value.SelectedValue = 87;
                        break;
                    case 23:
                        comboBoxEx_Value.SelectedValue = 85;
                        break;
                    case 24:
                        comboBoxEx_Value.SelectedValue = 83;
                        break;
                    case 27:
                        comboBoxEx_Value.SelectedValue = 86;
                        break;
                    case 28:
                        comboBoxEx_Value.SelectedValue = 84;
                        break;
                    case 83:
                        comboBoxEx_Value.SelectedValue = 24;
                        break;
                    case 84:
                        comboBoxEx_Value.SelectedValue = 28;
                        break;
                    case 85:
                        comboBoxEx_Value.SelectedValue = 23;
                        break;
                    case 86:
                        comboBoxEx_Value.SelectedValue = 27;
                        break;
                    case 87:
                        comboBoxEx_Value.SelectedValue = 0;
                        break;
                }
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Form load event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void Form_FilterDetails_Load(object sender, EventArgs e)
        {
            try
            {
                // Captions come from ResourceHelper and replace the designer's text.
                this.Text = ResourceHelper.APPNAME;
                label_TableName.Text = ResourceHelper.LBL_FILTER_DETAILS_TABLE;
                label_ColumnName.Text = ResourceHelper.LBL_FILTER_DETAILS_COLNAME;
                label_Operator.Text = ResourceHelper.LBL_FILTER_DETAILS_OPERATOR;
                label_Value.Text = ResourceHelper.LBL_FILTER_DETAILS_VALUE;
                label_From.Text = ResourceHelper.LBL_FILTER_DETAILS_FROM;
                label_To.Text = ResourceHelper.LBL_FILTER_DETAILS_TO;
                groupBox_Help.Text = ResourceHelper.GROUP_FILTER_DETAILS_HELP;
                label_Help.Text = ResourceHelper.LBL_FILTER_DETAILS_HELP;
                button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                button_Close.Text = ResourceHelper.BTN_CLOSE_TEXT;
                // The three value labels show the filter's table, column and operator text from
                // FilterData.
                label_TableNameVal.Text = _filterData.TableName;
                label_ColNameValue.Text = _filterData.ColName;
                label_OperatorVal.Text = _filterData.SQLOPDESC;
                // From and To stay hidden unless PopulateForm meets a RANGE operator; for single
                // values the input control is placed at label_From's own location instead.
                label_From.Visible = false;
                label_To.Visible = false;

                // Tooltip timings in milliseconds: 5000 before it hides on its own, 500 before it
                // first appears and 500 between items. DrawItem passes its own 500 ms duration
                // when it shows the tooltip.
                _toolTip.AutoPopDelay = 5000;
                _toolTip.InitialDelay = 500;
                _toolTip.ReshowDelay = 500;
                _toolTip.ShowAlways = true;

                // PopulateForm must run before _isFormLoaded is set, so selection events raised
                // while it fills the combos are ignored.
                PopulateForm();
                _isFormLoaded = true;
                // Brings the dialog to the front and gives it focus once its controls exist.
                BringToFront();
                Activate();
            }
            catch (Exception exc)
            {
                // A failure here is only logged; the form still shows, possibly without its value
                // controls.
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Gets the date range for the index selected
        /// </summary>
        /// <param name="nIndex">index selected</param>
        /// <param name="value">any prefix</param>
        /// <returns>date range</returns>
        private PopularDateStruct GetDateRangeText(int nIndex, string value)
        {
            // Builds the list entry for one date-range key. nIndex picks a case that computes a
            // start and/or end date with the GetDays, GetWeeks, GetMonths, GetQuarters and
            // GetYears helpers and sets the group name and indices; value is the lookup text
            // placed before the dates. A key with no case keeps both dates empty and the indices
            // at 0, so Display ends in " - ( to )". On an exception the log gets it and the partly
            // filled result is returned.
            PopularDateStruct result = new PopularDateStruct();
            try
            {
                // fromDateTextBefore gives "< start" and is used when is_From_Today is set;
                // fromDateTextAfter gives "> end" and is used when is_To_Today is set;
                // fromDateTextBetween gives "start to end".
                string fromDateTextBefore = " - (< {0})";
                string fromDateTextAfter = " - (> {0})";
                string fromDateTextBetween = " - ({0} to {1})";
                // A case that sets is_From_Today fills only startDate, and one that sets
                // is_To_Today fills only endDate; with neither set both bounds are shown.
                bool is_From_Today = false;
                bool is_To_Today = false;
                string startDate = string.Empty;
                string endDate = string.Empty;
                // Case numbers are the lookup's keys. Each case sets the dates together with
                // GroupName, GroupIndex and ItemIndex, so adding a key means adding a case here.
                switch (nIndex)
                {
                    // GetMonths(0) spans the first through last day of the current month, so
                    // Display becomes value + " - (first to last)" in the short date pattern.
                    case 0:
                        DateRange thisMonth = GetMonths(0);
                        startDate = thisMonth.StartDate.ToString("M/d/yyyy");
                        endDate = thisMonth.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Current";
                        result.GroupIndex = 1;
                        result.ItemIndex = 2;
                        break;
                    case 1:
                        // GetYears(0) spans day 1 of month 1 to the last day of month 12 of the
                        // current year.
                        DateRange thisYear = GetYears(0);
                        startDate = thisYear.StartDate.ToString("M/d/yyyy");
                        endDate = thisYear.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Current";
                        result.GroupIndex = 1;
                        result.ItemIndex = 4;
                        break;
                    // GetQuarters(0) adds no months to today, so this is the quarter containing
                    // today.
                    case 2:
                        DateRange thisQuarter = GetQuarters(0);
                        startDate = thisQuarter.StartDate.ToString("M/d/yyyy");
                        endDate = thisQuarter.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Current";
                        result.GroupIndex = 1;
                        result.ItemIndex = 3;
                        break;
                    case 3:
                        // GetMonths(-1) covers the whole previous month, from day 1 to its last
                        // day.
                        DateRange lastMonth = GetMonths(-1);
                        startDate = lastMonth.StartDate.ToString("M/d/yyyy");
                        endDate = lastMonth.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 13;
                        break;
                    case 4:
                        // GetYears(-1) is the whole calendar year before the current one.
                        DateRange lastYear = GetYears(-1);
                        startDate = lastYear.StartDate.ToString("M/d/yyyy");
                        endDate = lastYear.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 20;
                        break;
                    case 5:
                        DateRange lastQuarter = GetQuarters(-1);
                        startDate = lastQuarter.StartDate.ToString("M/d/yyyy");
                        endDate = lastQuarter.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 19;
                        break;
                    case 6:
                        // GetMonths(-3) covers three whole months ending with last month: in month
                        // 5 it spans day 1 of month 2 to the last day of month 4.
                        DateRange last3Month = GetMonths(-3);
                        startDate = last3Month.StartDate.ToString("M/d/yyyy");
                        endDate = last3Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 15;
                        break;
                    case 7:
                        DateRange last6Month = GetMonths(-6);
                        startDate = last6Month.StartDate.ToString("M/d/yyyy");
                        endDate = last6Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 16;
                        break;
                    case 8:
                        DateRange last9Month = GetMonths(-9);
                        startDate = last9Month.StartDate.ToString("M/d/yyyy");
                        endDate = last9Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 17;
                        break;
                    case 9:
                        // GetMonths(-12) covers the twelve whole months before the current one: in
                        // month 5 it runs from month 5 of last year to the end of month 4 of this
                        // year.
                        DateRange last12Month = GetMonths(-12);
                        startDate = last12Month.StartDate.ToString("M/d/yyyy");
                        endDate = last12Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 18;
                        break;
                    case 10:
                        // With a year given, GetQuarters starts from the quarter's last month:
                        // quarter 1 gives month 3, so the range is day 1 of month 1 to the last
                        // day of month 3 of the current year.
                        DateRange quarter1 = GetQuarters(1, DateTime.Now.Year);
                        startDate = quarter1.StartDate.ToString("M/d/yyyy");
                        endDate = quarter1.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter";
                        result.GroupIndex = 6;
                        result.ItemIndex = 71;
                        break;
                    case 11:
                        DateRange quarter2 = GetQuarters(2, DateTime.Now.Year);
                        startDate = quarter2.StartDate.ToString("M/d/yyyy");
                        endDate = quarter2.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter";
                        result.GroupIndex = 6;
                        result.ItemIndex = 72;
                        break;
                    case 12:
                        DateRange quarter3 = GetQuarters(3, DateTime.Now.Year);
                        startDate = quarter3.StartDate.ToString("M/d/yyyy");
                        endDate = quarter3.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter";
                        result.GroupIndex = 6;
                        result.ItemIndex = 73;
                        break;
                    case 13:
                        DateRange quarter4 = GetQuarters(4, DateTime.Now.Year);
                        startDate = quarter4.StartDate.ToString("M/d/yyyy");
                        endDate = quarter4.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter";
                        result.GroupIndex = 6;
                        result.ItemIndex = 74;
                        break;
                    case 14:
                        // GetMonths(1) is next month only, from day 1 to its last day.
                        DateRange nextMonth = GetMonths(1);
                        startDate = nextMonth.StartDate.ToString("M/d/yyyy");
                        endDate = nextMonth.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 32;
                        break;
                    case 15:
                        // GetYears(1) is the whole calendar year after the current one.
                        DateRange nextYear = GetYears(1);
                        startDate = nextYear.StartDate.ToString("M/d/yyyy");
                        endDate = nextYear.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 39;
                        break;
                    case 16:
                        // The one-argument GetQuarters(1) adds 3 months to today and takes that
                        // quarter: in month 11 it lands in month 2 of next year, so the range is
                        // months 1 to 3 of next year.
                        DateRange nextQuarter = GetQuarters(1);
                        startDate = nextQuarter.StartDate.ToString("M/d/yyyy");
                        endDate = nextQuarter.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 38;
                        break;
                    case 17:
                        // GetMonths(3) starts three months ahead and runs three months: in month 5
                        // it spans day 1 of month 8 to the last day of month 10.
                        DateRange next3Month = GetMonths(3);
                        startDate = next3Month.StartDate.ToString("M/d/yyyy");
                        endDate = next3Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 34;
                        break;
                    case 18:
                        DateRange next6Month = GetMonths(6);
                        startDate = next6Month.StartDate.ToString("M/d/yyyy");
                        endDate = next6Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 35;
                        break;
                    case 19:
                        DateRange next9Month = GetMonths(9);
                        startDate = next9Month.StartDate.ToString("M/d/yyyy");
                        endDate = next9Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 36;
                        break;
                    case 20:
                        // GetMonths(12) starts twelve months ahead and runs twelve months: in
                        // month 5 it spans month 5 of next year to the end of month 4 of the year
                        // after.
                        DateRange next12Month = GetMonths(12);
                        startDate = next12Month.StartDate.ToString("M/d/yyyy");
                        endDate = next12Month.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 37;
                        break;
                    case 21:
                        // GetDays(-30) runs from 30 days ago up to now; the date text drops the
                        // time of day.
                        DateRange last30Days = GetDays(-30);
                        startDate = last30Days.StartDate.ToString("M/d/yyyy");
                        endDate = last30Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 8;
                        break;
                    case 22:
                        DateRange last7Days = GetDays(-7);
                        startDate = last7Days.StartDate.ToString("M/d/yyyy");
                        endDate = last7Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 6;
                        break;
                    case 23:
                        // GetDays(30) runs from now to 30 days ahead.
                        DateRange next30Days = GetDays(30);
                        startDate = next30Days.StartDate.ToString("M/d/yyyy");
                        endDate = next30Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 28;
                        break;
                    case 24:
                        DateRange next7Days = GetDays(7);
                        startDate = next7Days.StartDate.ToString("M/d/yyyy");
                        endDate = next7Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 26;
                        break;
                    case 25:
                        // GetWeeks(-1) is the Monday-to-Sunday week before this one.
                        DateRange lastWeek = GetWeeks(-1);
                        startDate = lastWeek.StartDate.ToString("M/d/yyyy");
                        endDate = lastWeek.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 11;
                        break;
                    case 26:
                        // GetWeeks(1) is next week, from next Monday to the Sunday after it.
                        DateRange nextWeek = GetWeeks(1);
                        startDate = nextWeek.StartDate.ToString("M/d/yyyy");
                        endDate = nextWeek.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 30;
                        break;
                    case 27:
                        // GetWeeks(0) is the current Monday-to-Sunday week.
                        DateRange thisWeek = GetWeeks(0);
                        startDate = thisWeek.StartDate.ToString("M/d/yyyy");
                        endDate = thisWeek.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Current";
                        result.GroupIndex = 1;
                        result.ItemIndex = 1;
                        break;
                    case 28:
                        // Only startDate is set and is_From_Today is on, so Display reads value +
                        // " - (< today)".
                        startDate = DateTime.Now.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 24;
                        break;
                    case 29:
                        // Only endDate is set and is_To_Today is on, so Display reads value + " -
                        // (> today)".
                        endDate = DateTime.Now.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 43;
                        break;
                    case 30:
                        // GetDays(-1) gives yesterday as both start and end, because a one-day
                        // offset is not widened up to now.
                        DateRange yesterday = GetDays(-1);
                        startDate = yesterday.StartDate.ToString("M/d/yyyy");
                        endDate = yesterday.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 5;
                        break;
                    case 31:
                        DateRange tomorrow = GetDays(1);
                        startDate = tomorrow.StartDate.ToString("M/d/yyyy");
                        endDate = tomorrow.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 25;
                        break;
                    case 32:
                        // GetDays(0) starts and ends today.
                        DateRange today = GetDays(0);
                        startDate = today.StartDate.ToString("M/d/yyyy");
                        endDate = today.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Current";
                        result.GroupIndex = 1;
                        result.ItemIndex = 0;
                        break;
                    case 33:
                        DateRange last15Days = GetDays(-15);
                        startDate = last15Days.StartDate.ToString("M/d/yyyy");
                        endDate = last15Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 7;
                        break;
                    case 34:
                        DateRange last60Days = GetDays(-60);
                        startDate = last60Days.StartDate.ToString("M/d/yyyy");
                        endDate = last60Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 9;
                        break;
                    case 35:
                        // GetWeeks(-2) spans the two full weeks before the current one: from the
                        // Monday 14 days before this week's Monday to the Sunday just before this
                        // week.
                        DateRange last2Weeks = GetWeeks(-2);
                        startDate = last2Weeks.StartDate.ToString("M/d/yyyy");
                        endDate = last2Weeks.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 12;
                        break;
                    case 36:
                        DateRange last2Months = GetMonths(-2);
                        startDate = last2Months.StartDate.ToString("M/d/yyyy");
                        endDate = last2Months.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 14;
                        break;
                    case 37:
                        DateRange last2Years = GetYears(-2);
                        startDate = last2Years.StartDate.ToString("M/d/yyyy");
                        endDate = last2Years.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 21;
                        break;
                    case 38:
                        DateRange next15Days = GetDays(15);
                        startDate = next15Days.StartDate.ToString("M/d/yyyy");
                        endDate = next15Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 27;
                        break;
                    case 39:
                        DateRange next60Days = GetDays(60);
                        startDate = next60Days.StartDate.ToString("M/d/yyyy");
                        endDate = next60Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 29;
                        break;
                    case 40:
                        // GetWeeks(2) starts next Monday and runs 14 days, ending on a Sunday two
                        // weeks later.
                        DateRange next2Weeks = GetWeeks(2);
                        startDate = next2Weeks.StartDate.ToString("M/d/yyyy");
                        endDate = next2Weeks.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 31;
                        break;
                    case 41:
                        DateRange next2Months = GetMonths(2);
                        startDate = next2Months.StartDate.ToString("M/d/yyyy");
                        endDate = next2Months.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 33;
                        break;
                    case 42:
                        // GetYears(2) is the whole calendar year two years ahead.
                        DateRange next2Years = GetYears(2);
                        startDate = next2Years.StartDate.ToString("M/d/yyyy");
                        endDate = next2Years.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 40;
                        break;
                    case 43:
                        // The to-date entries run from the start of the current month, quarter or
                        // year, or the current week in key 82, up to today.
                        startDate = GetMonths(0).StartDate.ToString("M/d/yyyy");
                        endDate = DateTime.Now.ToString("M/d/yyyy");
                        result.GroupName = "To Date";
                        result.GroupIndex = 8;
                        result.ItemIndex = 80;
                        break;
                    case 44:
                        startDate = GetQuarters(0).StartDate.ToString("M/d/yyyy");
                        endDate = DateTime.Now.ToString("M/d/yyyy");
                        result.GroupName = "To Date";
                        result.GroupIndex = 8;
                        result.ItemIndex = 81;
                        break;
                    case 45:
                        // Year to date: day 1 of month 1 of the current year through today.
                        startDate = GetYears(0).StartDate.ToString("M/d/yyyy");
                        endDate = DateTime.Now.ToString("M/d/yyyy");
                        result.GroupName = "To Date";
                        result.GroupIndex = 8;
                        result.ItemIndex = 82;
                        break;
                    case 46:
                        // Open-ended entries with is_From_Today keep only a start bound: here day
                        // 1 of month 1 of last year, shown as "< that date".
                        startDate = GetYears(-1).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 56;
                        break;
                    case 47:
                        startDate = GetYears(-2).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 57;
                        break;
                    case 48:
                        // Only day 1 of last month is kept, shown as "< that date".
                        startDate = GetMonths(-1).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 50;
                        break;
                    case 49:
                        startDate = GetMonths(-2).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 51;
                        break;
                    case 50:
                        startDate = GetMonths(-3).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 52;
                        break;
                    case 51:
                        // GetMonths(-6).StartDate is day 1 of the month six months back: in month
                        // 5 that is month 11 of last year.
                        startDate = GetMonths(-6).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 53;
                        break;
                    case 52:
                        startDate = GetMonths(-9).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 54;
                        break;
                    case 53:
                        // Day 1 of the same month last year, shown as "< that date".
                        startDate = GetMonths(-12).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 55;
                        break;
                    case 54:
                        // Only the bound 7 days back is kept; GetDays(-7) starts there.
                        startDate = GetDays(-7).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 44;
                        break;
                    case 55:
                        startDate = GetDays(-15).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 45;
                        break;
                    case 56:
                        startDate = GetDays(-30).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 46;
                        break;
                    case 57:
                        startDate = GetDays(-60).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 48;
                        break;
                    case 58:
                        startDate = GetWeeks(-2).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 49;
                        break;
                    case 60:
                        // Open-ended entries with is_To_Today keep only an end bound: here the
                        // last day of the year two years ahead, shown as "> that date".
                        endDate = GetYears(2).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 70;
                        break;
                    case 61:
                        // The last day of next month, shown as "> that date".
                        endDate = GetMonths(1).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 64;
                        break;
                    case 62:
                        endDate = GetMonths(2).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 65;
                        break;
                    case 63:
                        endDate = GetMonths(3).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 66;
                        break;
                    case 64:
                        endDate = GetMonths(6).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 67;
                        break;
                    case 65:
                        endDate = GetMonths(9).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 68;
                        break;
                    case 66:
                        endDate = GetMonths(12).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 69;
                        break;
                    case 67:
                        // GetDays(7).EndDate is 7 days ahead, shown as "> that date".
                        endDate = GetDays(7).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 58;
                        break;
                    case 68:
                        endDate = GetDays(15).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 59;
                        break;
                    case 69:
                        endDate = GetDays(30).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 60;
                        break;
                    case 70:
                        endDate = GetDays(60).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 62;
                        break;
                    case 71:
                        endDate = GetWeeks(2).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 63;
                        break;
                    case 72:
                        // Only the start bound 45 days back is kept, as in the other open-ended
                        // entries of this group.
                        startDate = GetDays(-45).StartDate.ToString("M/d/yyyy");
                        is_From_Today = true;
                        result.GroupName = "Before";
                        result.GroupIndex = 4;
                        result.ItemIndex = 47;
                        break;
                    case 73:
                        // Only the end bound 45 days ahead is kept.
                        endDate = GetDays(45).EndDate.ToString("M/d/yyyy");
                        is_To_Today = true;
                        result.GroupName = "After";
                        result.GroupIndex = 5;
                        result.ItemIndex = 61;
                        break;
                    case 74:
                        // GetDays(-180) runs from 180 days ago up to now.
                        DateRange last180Days = GetDays(-180);
                        startDate = last180Days.StartDate.ToString("M/d/yyyy");
                        endDate = last180Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 22;
                        break;
                    case 75:
                        DateRange last360Days = GetDays(-360);
                        startDate = last360Days.StartDate.ToString("M/d/yyyy");
                        endDate = last360Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 23;
                        break;
                    case 76:
                        // GetDays(180) runs from now to 180 days ahead.
                        DateRange next180Days = GetDays(180);
                        startDate = next180Days.StartDate.ToString("M/d/yyyy");
                        endDate = next180Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 41;
                        break;
                    case 77:
                        DateRange next360Days = GetDays(360);
                        startDate = next360Days.StartDate.ToString("M/d/yyyy");
                        endDate = next360Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Next";
                        result.GroupIndex = 3;
                        result.ItemIndex = 42;
                        break;
                    case 78:
                        // Same quarters as keys 10 to 13 but for the year before the current one.
                        DateRange lastYearQuarter1 = GetQuarters(1, DateTime.Now.Year - 1);
                        startDate = lastYearQuarter1.StartDate.ToString("M/d/yyyy");
                        endDate = lastYearQuarter1.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter Last Year";
                        result.GroupIndex = 7;
                        result.ItemIndex = 75;
                        break;
                    case 79:
                        DateRange lastYearQuarter2 = GetQuarters(2, DateTime.Now.Year - 1);
                        startDate = lastYearQuarter2.StartDate.ToString("M/d/yyyy");
                        endDate = lastYearQuarter2.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter Last Year";
                        result.GroupIndex = 7;
                        result.ItemIndex = 76;
                        break;
                    case 80:
                        DateRange lastYearQuarter3 = GetQuarters(3, DateTime.Now.Year - 1);
                        startDate = lastYearQuarter3.StartDate.ToString("M/d/yyyy");
                        endDate = lastYearQuarter3.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter Last Year";
                        result.GroupIndex = 7;
                        result.ItemIndex = 77;
                        break;
                    case 81:
                        DateRange lastYearQuarter4 = GetQuarters(4, DateTime.Now.Year - 1);
                        startDate = lastYearQuarter4.StartDate.ToString("M/d/yyyy");
                        endDate = lastYearQuarter4.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Quarter Last Year";
                        result.GroupIndex = 7;
                        result.ItemIndex = 78;
                        break;
                    case 82:
                        startDate = GetWeeks(0).StartDate.ToString("M/d/yyyy");
                        endDate = DateTime.Now.ToString("M/d/yyyy");
                        result.GroupName = "To Date";
                        result.GroupIndex = 8;
                        result.ItemIndex = 79;
                        break;
                    case 83:
                        // Keys 83, 85, 86 and 87 compute the same ranges as keys 24, 23, 27 and 0,
                        // and key 84 the same as key 38, but all under the Misc group.
                        DateRange misc7Days = GetDays(7);
                        startDate = misc7Days.StartDate.ToString("M/d/yyyy");
                        endDate = misc7Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Misc";
                        result.GroupIndex = 9;
                        result.ItemIndex = 83;
                        break;
                    case 84:
                        DateRange misc15Days = GetDays(15);
                        startDate = misc15Days.StartDate.ToString("M/d/yyyy");
                        endDate = misc15Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Misc";
                        result.GroupIndex = 9;
                        result.ItemIndex = 84;
                        break;
                    case 85:
                        DateRange misc30Days = GetDays(30);
                        startDate = misc30Days.StartDate.ToString("M/d/yyyy");
                        endDate = misc30Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Misc";
                        result.GroupIndex = 9;
                        result.ItemIndex = 85;
                        break;
                    case 86:
                        DateRange miscWeek = GetWeeks(0);
                        startDate = miscWeek.StartDate.ToString("M/d/yyyy");
                        endDate = miscWeek.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Misc";
                        result.GroupIndex = 9;
                        result.ItemIndex = 86;
                        break;
                    case 87:
                        DateRange miscMonth = GetMonths(0);
                        startDate = miscMonth.StartDate.ToString("M/d/yyyy");
                        endDate = miscMonth.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Misc";
                        result.GroupIndex = 9;
                        result.ItemIndex = 87;
                        break;
                    case 88:
                        // GetDays(-90) runs from 90 days ago up to now.
                        DateRange last90Days = GetDays(-90);
                        startDate = last90Days.StartDate.ToString("M/d/yyyy");
                        endDate = last90Days.EndDate.ToString("M/d/yyyy");
                        result.GroupName = "Pervious";
                        result.GroupIndex = 2;
                        result.ItemIndex = 10;
                        break;
                }
                // Each case formats its dates as "M/d/yyyy". Here they are parsed back and
                // rendered in the user's short date pattern. Empty strings are skipped because
                // they hold no date.
                if (!string.IsNullOrEmpty(endDate)) endDate = DateTime.ParseExact(endDate, "M/d/yyyy", CultureInfo.CurrentCulture).ToString(_shortDateformat);
                // In both the ToString calls above and ParseExact here, "/" in the pattern stands
                // for the current culture's date separator, so the round trip matches in any
                // culture.
                if (!string.IsNullOrEmpty(startDate)) startDate = DateTime.ParseExact(startDate, "M/d/yyyy", CultureInfo.CurrentCulture).ToString(_shortDateformat);
                // is_To_Today is tested first; no case sets both flags.
                if (is_To_Today)
                    result.Display = value + string.Format(fromDateTextAfter, endDate);
                else if (is_From_Today)
                    result.Display = value + string.Format(fromDateTextBefore, startDate);
                else
                    result.Display = value + string.Format(fromDateTextBetween, startDate, endDate);
            }
            catch (Exception exc1)
            {
                // The result keeps whatever fields were set before the exception, so Display may
                // stay empty.
                SmartUtil.LogException(exc1);
            }
            return result;
        }

        /// <summary>
        /// Returns a day span relative to now. A negative nRange starts nRange days back and ends
        /// now; a positive one starts now and ends nRange days ahead. A one-day offset collapses to
        /// that single day, and 0 gives now for both ends. Example: -7 gives now minus 7 days to
        /// now, while 1 gives tomorrow to tomorrow. The time of day is kept; callers format only
        /// the date.
        /// </summary>
        private DateRange GetDays(int nRange)
        {
            DateRange range = new DateRange();
            try
            {
                DateTime thisDay = DateTime.Now;
                thisDay = thisDay.AddDays(nRange);
                // nCalc is the offset's size, used only to tell a one-day offset from a longer
                // one; for 0 it is 0.
                int nCalc = nRange < 1 ? (-nRange) : nRange;

                if (nRange < 0)
                {
                    range.StartDate = thisDay;
                    range.EndDate = nCalc > 1 ? DateTime.Now : thisDay;
                }
                else
                {
                    range.EndDate = thisDay;
                    range.StartDate = nCalc > 1 ? DateTime.Now : thisDay;
                }
            }
            catch (Exception exc)
            {
            }
            // If anything throws, both dates stay at the default DateTime value.
            return range;
        }

        /// <summary>
        /// Returns whole Monday-to-Sunday weeks relative to the current week. 0 is this week; a
        /// negative n covers the |n| weeks right before it; a positive n covers n weeks starting
        /// next Monday.
        /// </summary>
        private DateRange GetWeeks(int nRange)
        {
            DateRange range = new DateRange();
            try
            {
                DateTime thisDay = DateTime.Now;

                // Steps back one day at a time to this week's Monday, or stays on today if it is
                // Monday; the time of day is kept.
                while (thisDay.DayOfWeek != DayOfWeek.Monday)
                {
                    thisDay = thisDay.AddDays(-1);
                }
                // Offset from this Monday to the first Monday of the span: n*7 days back for past
                // weeks, always 7 days ahead for future weeks. Example: -2 gives -14, so the span
                // starts two Mondays back.
                int nCalc = nRange < 0 ? (nRange * 7) : 7;
                nRange = nRange < 0 ? (-nRange) : nRange;
                // 0 means this week alone: no offset and a length of one week.
                if (nRange == 0)
                {
                    nCalc = 0;
                    nRange = 1;
                }
                thisDay = thisDay.AddDays(nCalc);

                range.StartDate = thisDay;
                // The span is nRange weeks minus one day, so it ends on a Sunday: nRange 2 ends 13
                // days after the start.
                range.EndDate = thisDay.AddDays((nRange * 7) - 1);
            }
            catch (Exception exc)
            {
            }
            return range;
        }

        /// <summary>
        /// Returns whole calendar months. 0 is the current month and ±1 the month before or after;
        /// a larger |n| starts |n| months away and spans |n| months counting forward from there.
        /// Example in month 5: -3 gives months 2 to 4, and 3 gives months 8 to 10.
        /// </summary>
        private DateRange GetMonths(int nRange)
        {
            DateRange range = new DateRange();
            try
            {
                DateTime thisMonth = DateTime.Now;
                // AddMonths pulls the day back when the target month is shorter; only year and
                // month are used afterwards.
                thisMonth = thisMonth.AddMonths(nRange);
                range.StartDate = new DateTime(thisMonth.Year, thisMonth.Month, 1);

                // Months to move from the start month to the end month: |n| - 1, or 0 when n is 0.
                int nCalc = nRange < 0 ? (-nRange) - 1 : nRange - 1;
                nCalc = nRange == 0 ? nRange : nCalc;
                thisMonth = thisMonth.AddMonths(nCalc);
                // DaysInMonth gives the last day, including 29 for February in a leap year.
                int nDays = DateTime.DaysInMonth(thisMonth.Year, thisMonth.Month);
                range.EndDate = new DateTime(thisMonth.Year, thisMonth.Month, nDays);
            }
            catch (Exception exc)
            {
            }
            return range;
        }

        /// <summary>
        /// Quarter relative to today: passing year 0 makes the two-argument overload add nQuarter*3
        /// months to now and return the quarter holding that date, so 0 is the current quarter, 1
        /// the next and -1 the previous.
        /// </summary>
        private DateRange GetQuarters(int nQuarter)
        {
            DateRange range = new DateRange();
            try
            {
                range = GetQuarters(nQuarter, 0);
            }
            catch (Exception exc)
            {
            }
            return range;
        }

        /// <summary>
        /// With nYear 0 it shifts today by nQuarter*3 months; otherwise it takes month nQuarter*3
        /// of nYear, which needs nQuarter between 1 and 4, or the DateTime constructor throws and
        /// default dates are returned.
        /// </summary>
        private DateRange GetQuarters(int nQuarter, int nYear)
        {
            DateRange range = new DateRange();
            try
            {
                DateTime thisQuarter = (nYear == 0) ? DateTime.Now : new DateTime(nYear, (nQuarter * 3), 1);
                if (nYear == 0) thisQuarter = thisQuarter.AddMonths(nQuarter * 3);
                // Rounds the month up to its quarter's last month: month 5 gives ceil(5/3) = 2,
                // times 3 = 6, and the first month is then 4. Decimal division keeps the fraction
                // for Math.Ceiling.
                int nQMonthEnd = ((int)Math.Ceiling(thisQuarter.Month / (decimal)3.0) * 3);
                int nQMonthBeg = (nQMonthEnd - 2);
                int nDays = DateTime.DaysInMonth(thisQuarter.Year, nQMonthEnd);
                range.StartDate = new DateTime(thisQuarter.Year, nQMonthBeg, 1);
                range.EndDate = new DateTime(thisQuarter.Year, nQMonthEnd, nDays);
            }
            catch (Exception exc)
            {
            }
            return range;
        }

        /// <summary>
        /// Returns day 1 of month 1 to the last day of month 12 of the year nYear years from now.
        /// </summary>
        private DateRange GetYears(int nYear)
        {
            DateRange range = new DateRange();
            try
            {
                DateTime thisYear = DateTime.Now;
                thisYear = thisYear.AddYears(nYear);
                // Month + (12 - Month) always equals 12, so the end falls in month 12 and nDays is
                // 31.
                int nCalc = thisYear.Month + (12 - thisYear.Month);
                int nDays = DateTime.DaysInMonth(thisYear.Year, nCalc);
                range.StartDate = new DateTime(thisYear.Year, 1, 1);
                range.EndDate = new DateTime(thisYear.Year, nCalc, nDays);
            }
            catch (Exception exc)
            {
            }
            return range;
        }

        /// <summary>
        /// Populates the entire form
        /// </summary>
        private void PopulateForm()
        {
            try
            {
                // Padding in pixels: range controls sit 5 px right of the From/To labels and 3 px
                // above them, so they line up with the label text.
                int nPadRight = 5;
                int nPadVert = 3;
                eSQLOP eOP = _filterData.eSQLOP;
                eColumnType eType = _filterData.eColumnType;

                // Any filter with a LookupID is edited as a lookup whatever its stored type, and
                // the change is written back to FilterData so the OK handler takes the same
                // branch.
                if (!(string.IsNullOrEmpty(_filterData.LookupID)))
                {
                    eType = eColumnType.dtLookup;
                    _filterData.eColumnType = eType;
                }

                // With the designer layout, where label_From is at (113, 111) and 30 px wide,
                // range controls go to x = 148, y = 108, and the To control to y = 136 - 3 = 133.
                int nFromTopLeftX = label_From.Location.X + label_From.Size.Width + nPadRight;
                int nFromTopLeftY = label_From.Location.Y - nPadVert;
                switch (eType)
                {
                    case eColumnType.dtStr:
                    case eColumnType.dtInt:
                    case eColumnType.dtDouble:
                        if (eOP == eSQLOP.RANGE)
                        {
                            label_From.Visible = true;
                            label_To.Visible = true;
                            // New text boxes filled with the stored bounds. Adding them to
                            // Controls makes the form dispose them along with itself.
                            textBox_From = new TextBox();
                            textBox_To = new TextBox();
                            textBox_From.Location = new Point(nFromTopLeftX, nFromTopLeftY);
                            textBox_From.Text = _filterData.Value1;
                            textBox_To.Location = new Point(nFromTopLeftX, (label_To.Location.Y - nPadVert));
                            textBox_To.Text = _filterData.Value2;
                            this.Controls.Add(textBox_From);
                            this.Controls.Add(textBox_To);
                        }
                        else
                        {
                            // Single values take label_From's own spot; the label stays hidden, so
                            // the box sits in its place.
                            textBox_Value = new TextBox();
                            textBox_Value.Location = label_From.Location;
                            textBox_Value.Text = _filterData.Value;
                            this.Controls.Add(textBox_Value);
                        }
                        break;
                    case eColumnType.dtLookup:
                        // Set when the stored value is non-empty and SmartUtil.IsLetter accepts
                        // it; it must be set before PopulateLookup, which reads it when matching
                        // the value to an item.
                        _lookupAsText = !string.IsNullOrEmpty(_filterData.Value) && SmartUtil.IsLetter(_filterData.Value);
                        comboBox_Value = new ComboBoxEx();
                        // Sorted, so items appear in alphabetical order whatever the map order;
                        // the 210 px width is also copied by the date-range combo.
                        comboBox_Value.Sorted = true;
                        comboBox_Value.Size = new Size(210, comboBox_Value.Size.Height);
                        // Customizable "1" makes the combo editable so free text can be typed;
                        // otherwise only listed items can be chosen.
                        if (_filterData.Customizable.Equals("1"))
                        {
                            comboBox_Value.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            comboBox_Value.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        // ISNULL needs no value, so the combo shows the current value but is
                        // disabled.
                        if (eOP == eSQLOP.ISNULL)
                        {
                            comboBox_Value.Location = label_From.Location;
                            PopulateLookup(_filterData.LookupID, _filterData.Value);
                            comboBox_Value.Enabled = false;
                        }
                        else
                        {
                            // Location is set before PopulateLookup because the date-range path
                            // copies it, along with the size, onto comboBoxEx_Value.
                            comboBox_Value.Location = label_From.Location;
                            PopulateLookup(_filterData.LookupID, _filterData.Value);
                            // The check box is built after PopulateLookup, so it starts checked
                            // and visible whatever key is selected; it follows the selection only
                            // after the user changes it.
                            if (_filterData.IgnoreYear)
                            {
                                checkBox_IgnoreYear = new CheckBox();
                                // Placed 25 px below label_To, at (113, 161) with the designer
                                // layout.
                                checkBox_IgnoreYear.Location = new Point(label_To.Location.X, label_To.Location.Y + 25);
                                checkBox_IgnoreYear.Text = ResourceHelper.LBL_FILTER_DETAILS_IGNOREYEAR;
                                checkBox_IgnoreYear.Checked = true;
                                checkBox_IgnoreYear.CheckStateChanged +=
                                    new EventHandler(checkBox_IgnoreYear_CheckStateChanged);
                                this.Controls.Add(checkBox_IgnoreYear);
                            }

                        }
                        // Added after PopulateLookup; for lookup 404 it has already been hidden
                        // there.
                        this.Controls.Add(comboBox_Value);
                        break;
                    case eColumnType.dtDate:
                    case eColumnType.dtDateTime:
                        if (eOP == eSQLOP.RANGE)
                        {
                            label_From.Visible = true;
                            label_To.Visible = true;
                            dateTimePicker_From = new DateTimePicker();
                            dateTimePicker_To = new DateTimePicker();
                            dateTimePicker_From.Location = new Point(nFromTopLeftX, nFromTopLeftY);
                            // GetDateInLocalzone turns the stored text into a date and uses now
                            // when the text is empty.
                            dateTimePicker_From.Value = GetDateInLocalzone(_filterData.Value1);
                            // The custom format shows the culture's short date, which is also the
                            // text the OK handler saves.
                            dateTimePicker_From.CustomFormat = _shortDateformat;
                            dateTimePicker_From.Format = DateTimePickerFormat.Custom;
                            dateTimePicker_To.Location = new Point(nFromTopLeftX, (label_To.Location.Y - nPadVert));
                            dateTimePicker_To.Value = GetDateInLocalzone(_filterData.Value2);
                            dateTimePicker_To.CustomFormat = _shortDateformat;
                            dateTimePicker_To.Format = DateTimePickerFormat.Custom;
                            this.Controls.Add(dateTimePicker_From);
                            this.Controls.Add(dateTimePicker_To);
                        }
                        else
                        {
                            dateTimePicker_Value = new DateTimePicker();
                            dateTimePicker_Value.Location = label_From.Location;
                            dateTimePicker_Value.Value = GetDateInLocalzone(_filterData.Value);
                            dateTimePicker_Value.CustomFormat = _shortDateformat;
                            dateTimePicker_Value.Format = DateTimePickerFormat.Custom;
                            this.Controls.Add(dateTimePicker_Value);
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Populates the lookup combobox
        /// </summary>
        /// <param name="lookupId">lookup id</param>
        /// <param name="selectedVal">value to select</param>
        private void PopulateLookup(string lookupId, string selectedVal)
        {
            try
            {
                // lookupId must be numeric; otherwise Convert throws, the error is logged and no
                // items are loaded.
                int nLookupId = Convert.ToInt32(lookupId);
                // The returned map has lookup keys as keys and their display texts as values; null
                // leaves both combos empty.
                _lookupMap = _SIManager.GetLookupValues(nLookupId, true);

                if (_lookupMap != null)
                {
                    // Lookup 404 gets the grouped date-range combo; every other lookup fills the
                    // plain combo.
                    if (nLookupId == 404)
                    {
                        // Each key becomes a PopularDateStruct with its computed range text, and
                        // the set is then turned into a DataTable for binding.
                        Dictionary<string, PopularDateStruct> htPopularDate = UpdatePopularDates(_lookupMap);
                        DataTable dt = CreateDataTable(htPopularDate);

                        comboBoxEx_Value = new ComboBoxEx();
                        // Added to Controls right away, before DataSource is set.
                        this.Controls.Add(comboBoxEx_Value);
                        if (_filterData.Customizable.Equals("1"))
                        {
                            comboBoxEx_Value.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            comboBoxEx_Value.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        // Not sorted by the control, so the order comes from the DataView sort
                        // below.
                        comboBoxEx_Value.Sorted = false;

                        // Hooked before DataSource is set; selection changes raised while binding
                        // hit the _isFormLoaded guard and return.
                        comboBoxEx_Value.SelectedValueChanged += new EventHandler(comboBoxEx_Value_SelectedValueChanged);
                        comboBoxEx_Value.DrawItem += new DrawItemEventHandler(comboBoxEx_Value_DrawItem);

                        // SelectedValue is the int key from the Value column, the list shows the
                        // Display column, and GroupMember is set to the Group column.
                        comboBoxEx_Value.ValueMember = "Value";
                        comboBoxEx_Value.DisplayMember = "Display";
                        comboBoxEx_Value.GroupMember = "Group";

                        DataView dv = dt.DefaultView;
                        // Rows are ordered by the GroupID column and then ItemID, not by key.
                        dv.Sort = "GroupID, ItemID";
                        comboBoxEx_Value.DataSource = dv;
                        if (_filterData.Customizable.Equals("1"))
                        {
                            if (_filterData.ColumnType.Equals(eColumnType.dtStr.ToString()))
                            {
                                // Editable string columns restore the stored text as it was typed.
                                comboBoxEx_Value.Text = selectedVal;
                            }
                            else
                            {
                                // Other cases select by key, so the stored value must be an
                                // integer string: null converts to 0, while non-numeric text
                                // throws and leaves the layout steps below undone.
                                comboBoxEx_Value.SelectedValue = Convert.ToInt32(selectedVal);
                            }
                        }
                        else
                        {
                            comboBoxEx_Value.SelectedValue = Convert.ToInt32(selectedVal);
                        }
                        // The plain combo stays for layout only: it is hidden, and the date-range
                        // combo takes its location and 210 px width, with a drop-down 70 px wider,
                        // 280 px in all.
                        comboBox_Value.Visible = false;
                        comboBoxEx_Value.Location = comboBox_Value.Location;
                        comboBoxEx_Value.Size = comboBox_Value.Size;
                        comboBoxEx_Value.DropDownWidth = comboBoxEx_Value.Size.Width + 70;
                        // Hides the tooltip when the list closes.
                        comboBoxEx_Value.DropDownClosed += new EventHandler(comboBoxEx_Value_DropDownClosed);
                    }
                    else
                    {
                        // Only display texts go into the combo, so a selection maps back to a key
                        // only through its text.
                        comboBox_Value.Items.Clear();
                        foreach (string key in _lookupMap.Keys)
                        {
                            comboBox_Value.Items.Add(_lookupMap[key]);
                        }
                        if (_filterData.Customizable.Equals("1"))
                        {
                            if (_filterData.ColumnType.Equals(eColumnType.dtStr.ToString()))
                            {
                                comboBox_Value.Text = selectedVal;
                            }
                            else
                            {
                                // With _lookupAsText the stored value is itself the item text;
                                // otherwise it is a key looked up in _lookupMap, and an unknown
                                // key gives an empty string that matches no item. Example: map {1:
                                // Open, 2: Closed} and value "2" give "Closed", which sits at
                                // index 0 in the sorted list.
                                int nSelectedIndex = 0;

                                if (_lookupAsText)
                                {
                                    // An empty value picks the first item.
                                    nSelectedIndex = string.IsNullOrEmpty(selectedVal) ? 0 : comboBox_Value.Items.IndexOf(selectedVal);
                                }
                                else
                                {
                                    string selectedText = _lookupMap.Keys.Contains(selectedVal) ?
                                   _lookupMap[selectedVal] : string.Empty;

                                    nSelectedIndex = comboBox_Value.Items.IndexOf(selectedText);
                                }

                                // Not found (-1) falls back to the first item; with an empty list,
                                // setting index 0 throws and is logged.
                                comboBox_Value.SelectedIndex = nSelectedIndex == -1 ? 0 : nSelectedIndex;
                            }
                        }
                        else
                        {
                            // Same matching as the editable non-string branch above.
                            int nSelectedIndex = 0;

                            if (_lookupAsText)
                            {
                                nSelectedIndex = string.IsNullOrEmpty(selectedVal) ? 0 : comboBox_Value.Items.IndexOf(selectedVal);
                            }
                            else
                            {
                                string selectedText = _lookupMap.Keys.Contains(selectedVal) ?
                               _lookupMap[selectedVal] : string.Empty;

                                nSelectedIndex = comboBox_Value.Items.IndexOf(selectedText);
                            }
                            comboBox_Value.SelectedIndex = nSelectedIndex == -1 ? 0 : nSelectedIndex;
                        }
                    }
                }
        }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
}

        #endregion

        #region Combobox rendering

        /// <summary>
        /// Combobox dropdown closed event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void comboBoxEx_Value_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Without this, the tooltip shown for the highlighted item would stay up after the
                // list closes.
                _toolTip.Hide(comboBoxEx_Value);
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// For combobox item rendering
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void comboBoxEx_Value_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // GetItemText reads the Display column of the bound row. When e.Index is -1,
                // Items[-1] throws and the exception is logged, so nothing is drawn for that call.
                string itemText = comboBoxEx_Value.GetItemText(comboBoxEx_Value.Items[e.Index]);
                // Background, text and focus rectangle are drawn here with the colors from the
                // event args, which already reflect whether the item is selected.
                e.DrawBackground();

                using (SolidBrush br = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(itemText, e.Font, br, e.Bounds);
                }

                // While an item is highlighted, its full text also shows as a tooltip at the
                // item's lower-right corner for 500 ms; other items hide it.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    _toolTip.Show(itemText, comboBoxEx_Value, e.Bounds.Right, e.Bounds.Bottom, 500);
                }
                else
                {
                    _toolTip.Hide(comboBoxEx_Value);
                }
                e.DrawFocusRectangle();
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }
        /// <summary>
        /// Combobox selected value change event handler
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">event data</param>
        private void comboBoxEx_Value_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Does nothing during setup or when no ignore-year check box was created.
                if (!_isFormLoaded) return;
                if (checkBox_IgnoreYear == null) return;
                // Unhooks the check box handler while Checked is set, since that handler changes
                // SelectedValue and would raise this event again.
                checkBox_IgnoreYear.CheckStateChanged -= new EventHandler(checkBox_IgnoreYear_CheckStateChanged);
                // Keys 0, 23, 24, 27 and 28 show the box unchecked, their partners 83 to 87 show
                // it checked, and any other key hides it unchecked.
                switch (Convert.ToInt32(comboBoxEx_Value.SelectedValue))
                {
                    case 0:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = false;
                        break;
                    case 23:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = false;
                        break;
                    case 24:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = false;
                        break;
                    case 27:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = false;
                        break;
                    case 28:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = false;
                        break;
                    case 83:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = true;
                        break;
                    case 84:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = true;
                        break;
                    case 85:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = true;
                        break;
                    case 86:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = true;
                        break;
                    case 87:
                        checkBox_IgnoreYear.Visible = true;
                        checkBox_IgnoreYear.Checked = true;
                        break;
                    default:
                        checkBox_IgnoreYear.Checked = false;
                        checkBox_IgnoreYear.Visible = false;
                        break;
                }
                // Hooked again once. Removing with a new delegate of the same target and method
                // removes the equal handler, so handlers do not pile up.
                checkBox_IgnoreYear.CheckStateChanged += new EventHandler(checkBox_IgnoreYear_CheckStateChanged);
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        #endregion

        #region Date parsers

        /// <summary>
        /// Generates the dictionary object containing popular dates
        /// </summary>
        /// <param name="htMap">hashtable containing valid keys</param>
        /// <returns>Dictionary object containing popular dates</returns>
        private Dictionary<string, PopularDateStruct> UpdatePopularDates(Dictionary<string, string> htMap)
        {
            Dictionary<string, PopularDateStruct> dtPopularDate = new Dictionary<string, PopularDateStruct>();
            try
            {
                // Every key must parse as an int for GetDateRangeText; a non-numeric key throws,
                // and the entries built so far are returned.
                IEnumerator<string> IEnum = htMap.Keys.GetEnumerator();
                while (IEnum.MoveNext())
                {
                   string key = IEnum.Current;
                   int nKey = Convert.ToInt32(key);
                   // The map's text for the key becomes the prefix of the display string.
                   PopularDateStruct item = GetDateRangeText(nKey, htMap[key]);
                   if (!(dtPopularDate.ContainsKey(key)))
                   {
                        dtPopularDate.Add(key, item);
                   }
                }
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
            return dtPopularDate;
        }

        /// <summary>
        /// Populates the datatable with clauses specified
        /// </summary>
        /// <param name="htMap">dictionary object containing popular dates</param>
        /// <returns>datatable object containing popular dates</returns>
        private DataTable CreateDataTable(Dictionary<string, PopularDateStruct> htMap)
        {
            DataTable dt = null;
            try
            {
                // Value is typed int so SelectedValue matches int keys; GroupID and ItemID are
                // typed int so the view sorts them numerically rather than as text.
                DataTable dtData = new DataTable();
                dtData.Columns.Add("Value", typeof(int));
                dtData.Columns.Add("Display");
                dtData.Columns.Add("Group");
                dtData.Columns.Add("GroupID", typeof(int));
                dtData.Columns.Add("ItemID", typeof(int));

                IEnumerator<string> IEnum = htMap.Keys.GetEnumerator();
                while (IEnum.MoveNext())
                {
                    string key = IEnum.Current;
                    PopularDateStruct item = htMap[key];
                    // The key is parsed again for the int Value column.
                    dtData.Rows.Add(new object[] { Convert.ToInt32(key), item.Display, item.GroupName, item.ItemIndex });
                }
                dt = dtData;
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
            // Null if building the table failed.
            return dt;
        }

        #endregion

        #region date helpers

        /// <summary>
        /// Reads text in the user's short date pattern, else "M/d/yyyy" text with dashes also
        /// accepted, as a local DateTime. Null or empty input gives the current moment.
        /// </summary>
        private DateTime GetDateInLocalzone(string datestr)
        {
            // Null or empty text gives the current moment without any parsing.
            if (string.IsNullOrEmpty(datestr)) return DateTime.Now;
            DateTime dt = DateTime.Now;
            // First tries the culture's short date pattern, the format the pickers' Text is saved
            // in on OK.
            if (DateTime.TryParseExact(datestr, _shortDateformat, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)) return dt;
            // A failed TryParseExact leaves dt at DateTime.MinValue, so it is reset before the
            // next attempt.
            dt = DateTime.Now;
            try
            {
                // Dashes become slashes so dash-separated text fits the M/d/yyyy pattern, whose
                // "/" is the culture's date separator.
                if (datestr.Contains("-")) datestr = datestr.Replace("-", "/");
                dt = DateTime.ParseExact(datestr, "M/d/yyyy", CultureInfo.CurrentCulture);
            }
            catch (Exception exc)
            {
                SmartUtil.LogMessage("Exception in " + datestr);
                // Last resort, outside the try: if Convert.ToDateTime also fails, the exception
                // goes up to PopulateForm's catch and the picker is not created.
                dt = Convert.ToDateTime(datestr, CultureInfo.CurrentCulture);
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// One entry of the date-range list: the text to show, its group caption, and the group and
        /// item numbers set in GetDateRangeText.
        /// </summary>
        internal class PopularDateStruct
        {
            #region members
            internal string Display = string.Empty;
            internal int Index = 0;
            internal int GroupIndex = 0;
            internal int ItemIndex = 0;
            internal string GroupName = string.Empty;
            #endregion
        }

        #region datetime calc helpers

        /// <summary>
        /// Start and end of a computed span; both stay at DateTime.MinValue when a helper's
        /// calculation throws.
        /// </summary>
        private class DateRange
        {
            #region datamembers
            internal DateTime StartDate;
            internal DateTime EndDate;
            #endregion
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container; Dispose releases it only when it has been set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button button_Close;
        private Button button_OK;
        private Label label_TableName;
        private Label label_ColumnName;
        private Label label_Operator;
        private Label label_Value;
        private GroupBox groupBox_Help;
        private Label label_Help;
        private Label label_TableNameVal;
        private Label label_ColNameValue;
        private Label label_OperatorVal;
        /// <summary>
        /// label_From and label_To are hidden captions that also act as layout anchors for the
        /// controls PopulateForm adds.
        /// </summary>
        private Label label_To;
        private Label label_From;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose also disposes child controls, including those PopulateForm added to
            // Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed labels, buttons and help box and wires the OK, Close and Load
        /// handlers; the value controls are added later by PopulateForm.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterDetails));
            this.button_Close = new Button();
            this.button_OK = new Button();
            this.label_TableName = new Label();
            this.label_ColumnName = new Label();
            this.label_Operator = new Label();
            this.label_Value = new Label();
            this.groupBox_Help = new GroupBox();
            this.label_Help = new Label();
            this.label_TableNameVal = new Label();
            this.label_ColNameValue = new Label();
            this.label_OperatorVal = new Label();
            this.label_To = new Label();
            this.label_From = new Label();
            this.groupBox_Help.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Close
            // 
            this.button_Close.Anchor = AnchorStyles.Top;
            this.button_Close.FlatStyle = FlatStyle.Flat;
            this.button_Close.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_Close.Location = new Point(190, 243);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new Size(62, 25);
            this.button_Close.TabIndex = 3;
            this.button_Close.Text = "&Close";
            this.button_Close.TextAlign = ContentAlignment.TopCenter;
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new EventHandler(this.button_Close_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Top;
            this.button_OK.FlatStyle = FlatStyle.Flat;
            this.button_OK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_OK.Location = new Point(79, 243);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(62, 25);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "&OK";
            this.button_OK.TextAlign = ContentAlignment.TopCenter;
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // label_TableName
            // 
            this.label_TableName.AutoSize = true;
            this.label_TableName.Location = new Point(36, 28);
            this.label_TableName.Name = "label_TableName";
            this.label_TableName.Size = new Size(34, 13);
            this.label_TableName.TabIndex = 6;
            this.label_TableName.Text = "Table";
            this.label_TableName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_ColumnName
            // 
            this.label_ColumnName.AutoSize = true;
            this.label_ColumnName.Location = new Point(36, 56);
            this.label_ColumnName.Name = "label_ColumnName";
            this.label_ColumnName.Size = new Size(42, 13);
            this.label_ColumnName.TabIndex = 7;
            this.label_ColumnName.Text = "Column";
            this.label_ColumnName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_Operator
            // 
            this.label_Operator.AutoSize = true;
            this.label_Operator.Location = new Point(36, 84);
            this.label_Operator.Name = "label_Operator";
            this.label_Operator.Size = new Size(48, 13);
            this.label_Operator.TabIndex = 8;
            this.label_Operator.Text = "Operator";
            this.label_Operator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_Value
            // 
            this.label_Value.AutoSize = true;
            this.label_Value.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_Value.Location = new Point(36, 111);
            this.label_Value.Name = "label_Value";
            this.label_Value.Size = new Size(39, 13);
            this.label_Value.TabIndex = 9;
            this.label_Value.Text = "Value";
            this.label_Value.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox_Help
            // 
            this.groupBox_Help.Controls.Add(this.label_Help);
            this.groupBox_Help.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Help.Location = new Point(31, 184);
            this.groupBox_Help.Name = "groupBox_Help";
            this.groupBox_Help.Size = new Size(277, 51);
            this.groupBox_Help.TabIndex = 11;
            this.groupBox_Help.TabStop = false;
            this.groupBox_Help.Text = "Help";
            // 
            // label_Help
            // 
            this.label_Help.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_Help.Location = new Point(6, 16);
            this.label_Help.Name = "label_Help";
            this.label_Help.Size = new Size(265, 29);
            this.label_Help.TabIndex = 0;
            this.label_Help.Text = "Change the Value field to the appropriate value and then click the OK button. ";
            // 
            // label_TableNameVal
            // 
            this.label_TableNameVal.AutoSize = true;
            this.label_TableNameVal.Location = new Point(113, 28);
            this.label_TableNameVal.Name = "label_TableNameVal";
            this.label_TableNameVal.Size = new Size(35, 13);
            this.label_TableNameVal.TabIndex = 12;
            this.label_TableNameVal.Text = "label1";
            // 
            // label_ColNameValue
            // 
            this.label_ColNameValue.AutoSize = true;
            this.label_ColNameValue.Location = new Point(113, 56);
            this.label_ColNameValue.Name = "label_ColNameValue";
            this.label_ColNameValue.Size = new Size(35, 13);
            this.label_ColNameValue.TabIndex = 13;
            this.label_ColNameValue.Text = "label2";
            // 
            // label_OperatorVal
            // 
            this.label_OperatorVal.AutoSize = true;
            this.label_OperatorVal.Location = new Point(113, 84);
            this.label_OperatorVal.Name = "label_OperatorVal";
            this.label_OperatorVal.Size = new Size(35, 13);
            this.label_OperatorVal.TabIndex = 14;
            this.label_OperatorVal.Text = "label3";
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Location = new Point(113, 136);
            this.label_To.Name = "label_To";
            this.label_To.Size = new Size(20, 13);
            this.label_To.TabIndex = 16;
            this.label_To.Text = "To";
            this.label_To.Visible = false;
            // 
            // label_From
            // 
            this.label_From.AutoSize = true;
            this.label_From.Location = new Point(113, 111);
            this.label_From.Name = "label_From";
            this.label_From.Size = new Size(30, 13);
            this.label_From.TabIndex = 15;
            this.label_From.Text = "From";
            this.label_From.Visible = false;
            // 
            // Form_FilterDetails
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 277);
            this.Controls.Add(this.label_To);
            this.Controls.Add(this.label_From);
            this.Controls.Add(this.label_OperatorVal);
            this.Controls.Add(this.label_ColNameValue);
            this.Controls.Add(this.label_TableNameVal);
            this.Controls.Add(this.groupBox_Help);
            this.Controls.Add(this.label_Value);
            this.Controls.Add(this.label_Operator);
            this.Controls.Add(this.label_ColumnName);
            this.Controls.Add(this.label_TableName);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterDetails";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form_FilterDetails";
            this.Load += new EventHandler(this.Form_FilterDetails_Load);
            this.groupBox_Help.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
