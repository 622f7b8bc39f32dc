/*
 * Lets the user pick a date range for a filter and writes it into a shared FilterData object. Load
 * sets the captions, copies IgnoreYear into the check box and calls PopulateForm, which sets the
 * pickers' format and loads their dates from FilterData. Toggling the check box first saves the
 * picked dates back, so PopulateForm keeps them. OK puts the dates in order and stores start, end,
 * day, month and the day span. Letter keys in either picker jump to a month whose name starts with
 * that letter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    public partial class Form_FilterDateRange : Form
    {
        /// <summary>
        /// Month search position shared by both pickers. It is -1 until the first letter press.
        /// After a press it holds the 1-based month just chosen, which as a 0-based index into
        /// Months points just past that month.
        /// </summary>
        int startindex = -1;
        List<string> Months = new List<string> { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };

        internal Form_FilterDateRange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set by the caller before the form is shown. Load, PopulateForm and the handlers
        /// read and write it directly, so a null value makes them throw and only log.
        /// </summary>
        FilterData _filterData;
        /// <summary>
        /// Stays false until Load has run PopulateForm, so the CheckedChanged raised while Load
        /// sets the check box does not copy the pickers' default dates into FilterData.
        /// </summary>
        bool _bFormLoaded = false;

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


        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime dtFrom, dtTo;

                dtFrom = this.dateTimePicker_From.Value;
                dtTo = this.dateTimePicker_To.Value;

                // Reversed picks are swapped, so DateFrom is never later than DateTo.
                if (dtTo < dtFrom)
                {
                    DateTime dt = dtFrom;
                    dtFrom = dtTo;
                    dtTo = dt;
                }

                _filterData.Day = dtFrom.Day;
                _filterData.Month = dtFrom.Month;

                if (!this.checkBox_IgnoreYear.Checked)
                {
                    _filterData.DateFrom = dtFrom;
                    _filterData.DateTo = dtTo;

                    // Days drops leftover hours, e.g. 1 Mar 10:00 to 3 Mar 09:00 gives 1.
                    TimeSpan ts = dtTo.Subtract(dtFrom);

                    _filterData.SpanDay = ts.Days;

                    _filterData.Year = dtFrom.Year;
                }
                else
                {
                    _filterData.DateFrom = dtFrom;
                    _filterData.DateTo = dtTo;

                    // Moves the end date into the start date's year, or the next year when it would
                    // fall before the start, so the span counts days without the years between them,
                    // e.g. 1 Mar 2020 to 15 Mar 2022 becomes 1 Mar 2020 to 15 Mar 2020, so SpanDay is 14.
                    dtTo = dtTo.AddYears(dtFrom.Year - dtTo.Year);
                    if (dtTo < dtFrom)
                        dtTo = dtTo.AddYears(1);
                    TimeSpan ts = dtTo.Subtract(dtFrom);

                    _filterData.SpanDay = ts.Days;

                    
                }

                // Setting DialogResult on a modal form closes it. If an exception occurs it stays
                // unset and the dialog stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void checkBox_IgnoreYear_CheckedChanged(object sender, EventArgs e)
        {
            if (_bFormLoaded)
            {
                // Both states save the pickers' current dates. PopulateForm reloads the pickers
                // from FilterData, so this keeps what the user picked while the format changes.
                if (!this.checkBox_IgnoreYear.Checked)
                {
                    _filterData.DateFrom = this.dateTimePicker_From.Value;
                    _filterData.DateTo = this.dateTimePicker_To.Value;
                }
                else
                {
                    _filterData.DateFrom = this.dateTimePicker_From.Value;
                    _filterData.DateTo = this.dateTimePicker_To.Value;
                }

                PopulateForm();
            }
        }

        private void Form_AdvFilterDateRange_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.ezlogo;
                this.Text = ResourceHelper.APPNAME + ResourceHelper.APPNAME_DYNAMIC_REPORT;

                this.button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                this.button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;

                this.label_From.Text = ResourceHelper.LBL_FILTER_DETAILS_FROM;
                this.label_To.Text = ResourceHelper.LBL_FILTER_DETAILS_TO;

                this.checkBox_IgnoreYear.Text = ResourceHelper.LBL_FILTER_DETAILS_IGNOREYEAR;

                this.groupBox_Details.Text = ResourceHelper.LBL_ADV_FILTER_DATERANGE;

                // Raises CheckedChanged, which does nothing here because _bFormLoaded is still
                // false.
                this.checkBox_IgnoreYear.Checked = _filterData.IgnoreYear;

                PopulateForm();

                _bFormLoaded = true;

                this.BringToFront();
                this.Activate();
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }


        /// <summary>
        /// Chooses the display format from the check box, records that choice as IgnoreYear, then
        /// loads both pickers from DateFrom and DateTo. A date outside a picker's allowed range
        /// throws and is logged.
        /// </summary>
        void PopulateForm()
        {
            try
            {
                if (!this.checkBox_IgnoreYear.Checked)
                {
                    this.dateTimePicker_From.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker_From.CustomFormat = "d MMM yyyy";

                    this.dateTimePicker_To.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker_To.CustomFormat = "d MMM yyyy";

                    _filterData.IgnoreYear = false;
                }
                else
                {
                    this.dateTimePicker_From.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker_From.CustomFormat = "d MMM";

                    this.dateTimePicker_To.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker_To.CustomFormat = "d MMM";

                    _filterData.IgnoreYear = true;
                }

                this.dateTimePicker_From.Value = _filterData.DateFrom;
                this.dateTimePicker_To.Value = _filterData.DateTo;
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void dateTimePicker_To_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Key codes 48-57 are the top-row digits and 96-105 the keypad digits. These and
                // the decimal key are left to the picker's own editing.
                if (((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57) || ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105) || e.KeyCode == Keys.Decimal)
                {
                     //numbers
                    return;
                }

                DateTimePicker dtp = (DateTimePicker)sender;

                if (System.Char.IsLetter(System.Convert.ToChar(e.KeyValue)))
                {
                    string c = System.Convert.ToChar(e.KeyValue).ToString().ToLower();

                    // On the first press the search starts at the picker's current month.
                    if (startindex < 0)
                        startindex = dtp.Value.Month - 1;

                    // Example: on 15 Jan the first 'j' finds jan at 0, the current month, so the
                    // search moves on to jun at 5, stored as 6. The next 'j' searches from index 6
                    // and finds jul, giving 7. The next finds nothing from index 7 and wraps to
                    // jan.
                    startindex = Months.FindIndex(startindex, s => s.StartsWith(c));

                    if (startindex < 0)
                    {
                        startindex = Months.FindIndex(0, s => s.StartsWith(c));
                    }
                    else
                        if ((startindex + 1) == dtp.Value.Month)
                        {
                            // A hit on the current month is skipped by searching again from the
                            // next month. If no match follows, startindex becomes -1 and the date
                            // is left unchanged.
                            startindex = Months.FindIndex(dtp.Value.Month, s => s.StartsWith(c));
                        }

                    // Turns the 0-based index into a 1-based month number.
                    if (startindex > 0 && startindex < 12)
                    {
                        startindex = startindex + 1;
                    }
                    else if (startindex == 0) 
                        startindex = 1;

                    // The day is clamped to the new month's length, e.g. 31 Jan 2021 with 'f'
                    // becomes 28 Feb 2021.
                    if (startindex >= 0)
                    dtp.Value = new DateTime(dtp.Value.Year, startindex, Math.Min(dtp.Value.Day, DateTime.DaysInMonth(dtp.Value.Year, startindex)));
                }
            }
            catch (System.Exception exp)
            {
                Util.LogException(exp);
            }
        }


    }
}
