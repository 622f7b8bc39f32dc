/*
 * Edits the date range of a FilterData object in a small dialog with two date pickers and an
 * ignore-year check box. The caller sets FilterData before the form loads. Load copies IgnoreYear
 * into the check box, and PopulateForm then pushes the stored dates into the pickers in a format
 * that matches that flag. Toggling the check box copies the picked dates back and repopulates the
 * pickers. OK writes back the ordered range, the start day and month, the day span and, when the
 * year counts, the start year. Letter keys in either picker jump between months by their first
 * letter.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
	public class Form_FilterDateRange : Form
	{
		private System.ComponentModel.IContainer components;
		private SIManager _SIManager = SIManager.Instance;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Label label_From;
		private System.Windows.Forms.GroupBox groupBox_Details;
		private System.Windows.Forms.CheckBox checkBox_IgnoreYear;
		private System.Windows.Forms.DateTimePicker dateTimePicker_To;
		private System.Windows.Forms.DateTimePicker dateTimePicker_From;
		private System.Windows.Forms.Label label_To;
		private System.Windows.Forms.Button button_OK;
		private FilterData _filterData;
		/// <summary>
		/// Stays false until Load has filled the form, so the check-box handler ignores the change
		/// that Load itself makes.
		/// </summary>
		private bool _bFormLoaded;
		/// <summary>
		/// Zero-based index of the last letter match, kept between keystrokes and shared by both
		/// pickers; -1 makes the next search start at the picker's current month.
		/// </summary>
		private int startindex = -1;
		/// <summary>
		/// Lower-case month prefixes in calendar order, so a list index plus one is the month
		/// number the letter jump applies.
		/// </summary>
		private List<string> Months = new List<string>(){"jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec"};

		internal Form_FilterDateRange()
		{
			InitializeComponent();
		}

		internal FilterData FilterData
		{
			get {return (this._filterData);}
			set	{this._filterData = value;}
		}

		/// <summary>
		/// Orders the two picker values so From is not after To, then stores them. Without ignore
		/// year, 1 Mar 2021 to 15 Mar 2021 gives SpanDay 14 and Year 2021. Any exception is logged
		/// and DialogResult stays unset, so the dialog remains open.
		/// </summary>
		private void button_OK_Click(object sender, EventArgs e)
		{
			try
			{
				DateTime dFrom = dateTimePicker_From.Value;
				DateTime dTo = dateTimePicker_To.Value;

				if (dTo < dFrom)
				{
					DateTime tmpDate;
					tmpDate = dFrom;
					dFrom = dTo;
					dTo = tmpDate;
				}

				// Day and Month come from the earlier date, whichever picker held it.
				this._filterData.Day = dFrom.Day;
				this._filterData.Month = dFrom.Month;
				if (!checkBox_IgnoreYear.Checked)
				{
					this._filterData.DateFrom = dFrom;
					this._filterData.DateTo = dTo;
					TimeSpan span = dTo.Subtract(dFrom);
					this._filterData.SpanDay = span.Days;
					this._filterData.Year = dFrom.Year;
				}
				else
				{
					this._filterData.DateFrom = dFrom;
					this._filterData.DateTo = dTo;
					// Only the span uses To moved into From's year, or the next year when it would
					// fall before From. For example, 10 Mar 2020 to 25 Mar 2022 gives SpanDay 15.
					dTo = dTo.AddYears(dFrom.Year - dTo.Year);
					if (dTo < dFrom)
					{
						dTo = dTo.AddYears(1);
					}
					TimeSpan span = dTo.Subtract(dFrom);
					this._filterData.SpanDay = span.Days;
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception exc)
			{
				SmartUtil.LogException(exc);
			}
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Copies the picked dates into the filter before PopulateForm reads them back, so the
		/// user's choices survive the switch between the full format and the month-day format.
		/// </summary>
		private void checkBox_IgnoreYear_CheckedChanged(object sender, EventArgs e)
		{
			if (this._bFormLoaded)
			{
				if (!checkBox_IgnoreYear.Checked)
				{
					this._filterData.DateFrom = dateTimePicker_From.Value;
					this._filterData.DateTo = dateTimePicker_To.Value;
				}
				else
				{
					this._filterData.DateFrom = dateTimePicker_From.Value;
					this._filterData.DateTo = dateTimePicker_To.Value;
				}
				PopulateForm();
			}
		}

		private void Form_AdvFilterDateRange_Load(object sender, EventArgs e)
		{
			try
			{
				this.Text = ResourceHelper.APPNAME;
				button_OK.Text = ResourceHelper.BTN_OK_TEXT;
				button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
				label_From.Text = ResourceHelper.LBL_FILTER_DETAILS_FROM;
				label_To.Text = ResourceHelper.LBL_FILTER_DETAILS_TO;
				checkBox_IgnoreYear.Text = ResourceHelper.LBL_FILTER_DETAILS_IGNOREYEAR;
				groupBox_Details.Text = ResourceHelper.LBL_ADV_FILTER_DATERANGE;

				// This is set while _bFormLoaded is still false, so the CheckedChanged handler
				// cannot overwrite the stored dates with the pickers' initial values.
				checkBox_IgnoreYear.Checked = this._filterData.IgnoreYear;
				PopulateForm();
				_bFormLoaded = true;
				this.BringToFront();
				Activate();
			}
			catch (Exception exc)
			{
				SmartUtil.LogException(exc);
			}
		}

		/// <summary>
		/// Sets both pickers' format from the check box and records that choice in
		/// FilterData.IgnoreYear. It loads the stored dates only after the format is applied. A
		/// date outside a picker's allowed range throws and is only logged.
		/// </summary>
		private void PopulateForm()
		{
			try
			{
				String shortDatePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
				if (!checkBox_IgnoreYear.Checked)
				{
					// apply year format
					dateTimePicker_From.Format = DateTimePickerFormat.Custom;
					dateTimePicker_From.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
					dateTimePicker_To.Format = DateTimePickerFormat.Custom;
					dateTimePicker_To.CustomFormat = shortDatePattern;

					this._filterData.IgnoreYear = false;
				}
				else
				{
					// apply no year format
					dateTimePicker_From.Format = DateTimePickerFormat.Custom;
					dateTimePicker_From.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;
					dateTimePicker_To.Format = DateTimePickerFormat.Custom;
					dateTimePicker_To.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;

					this._filterData.IgnoreYear = true;
				}
				dateTimePicker_From.Value = this._filterData.DateFrom;
				dateTimePicker_To.Value = this._filterData.DateTo;
			}
			catch (Exception exc)
			{
				SmartUtil.LogException(exc);
			}
		}
		
		/// <summary>
		/// Turns a letter key into a jump to the next month starting with that letter, wrapping to
		/// the first match. With startindex at -1 and the picker in January, pressing J finds index
		/// 0, which is the current month, so the search restarts at index 1 and finds 5, giving
		/// June. Pressing J again gives July, then wraps to January.
		/// </summary>
		private void dateTimePicker_From_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Digits are left to the picker's own typing of day, month or year.
				if((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)|| (e.KeyCode == Keys.Decimal))
					return; //skip if key pressed is numeric
				
				DateTimePicker dt = (DateTimePicker)sender;
				
				if (Char.IsLetter(Convert.ToChar(e.KeyValue)))
				{
					string s = Convert.ToChar(e.KeyValue).ToString().ToLower();

					if (this.startindex < 0)
					{
						this.startindex = dt.Value.Month - 1;
					}

					this.startindex = Months.FindIndex(startindex, s1 => s1.StartsWith(s));

					if (this.startindex < 0)
					{
						this.startindex = Months.FindIndex(0, s1 => s1.StartsWith(s));
					}
                    else if (this.startindex + 1 == dt.Value.Month)
                    {
						this.startindex = Months.FindIndex(dt.Value.Month, s1 => s1.StartsWith(s));
                    }

					// Converts the zero-based match to a month number; -1 is left as it is, so no
					// date change follows.
					if (this.startindex > 0 && this.startindex < 12)
                    {
						this.startindex++;
					}
                    else if (this.startindex == 0)
                    {
						this.startindex = 1;
                    }

					int index1 = this.startindex;
					if (index1 >= 0)
					{
						// Clamps the day to the new month, so 31 Jan 2021 moved to February
						// becomes 28 Feb 2021.
						int day = Math.Min(dt.Value.Day, DateTime.DaysInMonth(dt.Value.Year, index1));
						dt.Value = new DateTime(dt.Value.Year, index1, day);
					}
				}
			}
			catch(Exception ex)
			{SmartUtil.LogException(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Both pickers share dateTimePicker_From_KeyUp, and the Cancel button also carries
		/// DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterDateRange));
			this.button_Cancel = new System.Windows.Forms.Button();
			this.label_From = new System.Windows.Forms.Label();
			this.groupBox_Details = new System.Windows.Forms.GroupBox();
			this.checkBox_IgnoreYear = new System.Windows.Forms.CheckBox();
			this.dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_From = new System.Windows.Forms.DateTimePicker();
			this.label_To = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.groupBox_Details.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_Cancel.Location = new System.Drawing.Point(166, 126);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(62, 25);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "&Cancel";
			this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// label_From
			// 
			this.label_From.AutoSize = true;
			this.label_From.Location = new System.Drawing.Point(33, 25);
			this.label_From.Name = "label_From";
			this.label_From.Size = new System.Drawing.Size(34, 13);
			this.label_From.TabIndex = 0;
			this.label_From.Text = "From";
			// 
			// groupBox_Details
			// 
			this.groupBox_Details.Controls.Add(this.checkBox_IgnoreYear);
			this.groupBox_Details.Controls.Add(this.dateTimePicker_To);
			this.groupBox_Details.Controls.Add(this.dateTimePicker_From);
			this.groupBox_Details.Controls.Add(this.label_To);
			this.groupBox_Details.Controls.Add(this.label_From);
			this.groupBox_Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox_Details.Location = new System.Drawing.Point(11, 7);
			this.groupBox_Details.Name = "groupBox_Details";
			this.groupBox_Details.Size = new System.Drawing.Size(264, 108);
			this.groupBox_Details.TabIndex = 0;
			this.groupBox_Details.TabStop = false;
			this.groupBox_Details.Text = "Specify the range";
			// 
			// checkBox_IgnoreYear
			// 
			this.checkBox_IgnoreYear.AutoSize = true;
			this.checkBox_IgnoreYear.Location = new System.Drawing.Point(35, 84);
			this.checkBox_IgnoreYear.Name = "checkBox_IgnoreYear";
			this.checkBox_IgnoreYear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBox_IgnoreYear.Size = new System.Drawing.Size(94, 17);
			this.checkBox_IgnoreYear.TabIndex = 2;
			this.checkBox_IgnoreYear.Text = " Ignore year";
			this.checkBox_IgnoreYear.UseVisualStyleBackColor = true;
			this.checkBox_IgnoreYear.CheckedChanged += new System.EventHandler(this.checkBox_IgnoreYear_CheckedChanged);
			// 
			// dateTimePicker_To
			// 
			this.dateTimePicker_To.CustomFormat = " d MMM";
			this.dateTimePicker_To.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_To.Location = new System.Drawing.Point(87, 53);
			this.dateTimePicker_To.Name = "dateTimePicker_To";
			this.dateTimePicker_To.Size = new System.Drawing.Size(150, 20);
			this.dateTimePicker_To.TabIndex = 1;
			this.dateTimePicker_To.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_From_KeyUp);
			// 
			// dateTimePicker_From
			// 
			this.dateTimePicker_From.CustomFormat = " d MMM";
			this.dateTimePicker_From.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_From.Location = new System.Drawing.Point(87, 23);
			this.dateTimePicker_From.Name = "dateTimePicker_From";
			this.dateTimePicker_From.Size = new System.Drawing.Size(149, 20);
			this.dateTimePicker_From.TabIndex = 0;
			this.dateTimePicker_From.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_From_KeyUp);
			// 
			// label_To
			// 
			this.label_To.AutoSize = true;
			this.label_To.Location = new System.Drawing.Point(34, 57);
			this.label_To.Name = "label_To";
			this.label_To.Size = new System.Drawing.Size(22, 13);
			this.label_To.TabIndex = 1;
			this.label_To.Text = "To";
			// 
			// button_OK
			// 
			this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_OK.Location = new System.Drawing.Point(55, 126);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(62, 25);
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "&OK";
			this.button_OK.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// Form_FilterDateRange
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(286, 159);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.groupBox_Details);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_FilterDateRange";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form_AdvFilterDateRange";
			this.Load += new System.EventHandler(this.Form_AdvFilterDateRange_Load);
			this.groupBox_Details.ResumeLayout(false);
			this.groupBox_Details.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
