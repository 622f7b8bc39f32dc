// Copy of the Form_FilterEvents of SmartExcelReportPlugin (part 017), adapted to this part's FilterData, EnumInfo, Util and SIHelper;
// the two parts keep their own FilterData types, so each builds its own filter editors.
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
	/// <summary>
	/// Edits a relative time filter. FutureEvent picks the fields: OffSet* and OffSetUnit when
	/// true, Span* and SpanUnit when false. Set FilterData and FutureEvent before the form loads.
	/// </summary>
	public class Form_FilterEvents : Form
	{
		private System.ComponentModel.IContainer components;
		private SIHelper _SIHelper = SIHelper.Instance;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.GroupBox groupBox_Details;
		private System.Windows.Forms.RadioButton radioButton_Future;
		private System.Windows.Forms.RadioButton radioButton_Past;
		private System.Windows.Forms.ComboBox comboBox_Time;
		private System.Windows.Forms.TextBox textBox_Number;
		private System.Windows.Forms.Label label_Number;
		private System.Windows.Forms.Label label_FutureEvent;
		private System.Windows.Forms.Label label_PastEvent;
		private FilterData _filterData;
		/// <summary>
		/// Defaults to the OffSet fields.
		/// </summary>
		private bool _futureEvent = true;

		public Form_FilterEvents()
		{
			InitializeComponent();
		}

		internal FilterData FilterData
		{
			get{return(this._filterData);}
			set {this._filterData = value;}
		}

		internal bool FutureEvent
		{
			get {return (this._futureEvent);}
			set {this._futureEvent = value;}
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			try
			{
				// Past is stored as a negative count. Three months in the past gives OffSetMonth
				// -3, or SpanMonth -3, with unit "m".
				bool bPast = radioButton_Past.Checked;
				if (this.FutureEvent)
				{
					// Indexes follow the order in PopulateComboBox: 0 year, 1 month, 2 day. Only
					// the chosen unit's field is written, and the unit string marks which one
					// counts.
					switch(comboBox_Time.SelectedIndex)
					{
						case 0:
							// Empty text makes Convert.ToInt32 throw; the catch logs it and the
							// dialog stays open.
							String sYear = this.textBox_Number.Text;
							this._filterData.OffSetYear = bPast ? (-1) * Convert.ToInt32(sYear) : Convert.ToInt32(sYear);
							this._filterData.OffSetUnit = "y";
							break;
						case 1:
							String sMonth = this.textBox_Number.Text;
							this._filterData.OffSetMonth = bPast ? (-1) * Convert.ToInt32(sMonth) : Convert.ToInt32(sMonth);
							this._filterData.OffSetUnit= "m";
							break;
						case 2:
							String sDay = this.textBox_Number.Text;
							this._filterData.OffSetDay = bPast ? (-1) * Convert.ToInt32(sDay) : Convert.ToInt32(sDay);
							this._filterData.OffSetUnit = "d";
							break;
					}
				}
				else
				{
					switch(comboBox_Time.SelectedIndex)
					{
						case 0:
							String sYear = this.textBox_Number.Text;
							this._filterData.SpanYear = bPast ? (-1) * Convert.ToInt32(sYear) : Convert.ToInt32(sYear);
							this._filterData.SpanUnit = "y";
							break;
						case 1:
							String sMonth = this.textBox_Number.Text;
							this._filterData.SpanMonth = bPast ? (-1) * Convert.ToInt32(sMonth) : Convert.ToInt32(sMonth);
							this._filterData.SpanUnit = "m";
							break;
						case 2:
							String sDay = this.textBox_Number.Text;
							this._filterData.SpanDay = bPast ? (-1) * Convert.ToInt32(sDay) : Convert.ToInt32(sDay);
							this._filterData.SpanUnit = "d";
							break;
					}
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception exc)
			{
				Util.LogException(exc);
			}
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void Form_FilterEvents_Load(object sender, EventArgs e)
		{
			try
			{
				this.Text = ResourceHelper.APPNAME;

				button_OK.Text = ResourceHelper.BTN_OK_TEXT;
				button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
				label_Number.Text = ResourceHelper.LBL_ADV_FILTER_NUMBER;
				label_FutureEvent.Text = ResourceHelper.LBL_ADV_FILTER_FUTEREVENT;
				label_PastEvent.Text = ResourceHelper.LBL_ADV_FILETER_PASTEVENT;
				groupBox_Details.Text = ResourceHelper.LBL_ADV_FILTER_EVENT;

				// Span mode reuses the same radios with next/previous wording.
				if (!this._futureEvent)
				{
					label_FutureEvent.Text = ResourceHelper.LBL_ADV_FILTER_NEXT;
					label_PastEvent.Text = ResourceHelper.LBL_ADV_FILTER_PREVIOUS;
				}

				// Must run before populating, which sets SelectedIndex and needs the items
				// present.
				PopulateComboBox();
				if (this._futureEvent)
					PopulateFutureEvent();
				else
					PopulateNextEvent();

				this.BringToFront();
				Activate();
			}
			catch (Exception exc)
			{
				Util.LogException(exc);
			}
		}

		private void PopulateComboBox()
		{
			try
			{
				// This order fixes the unit indexes used in button_OK_Click and the Populate
				// methods.
				string[] sTimes = new string[]{ResourceHelper.LBL_ADV_FILTER_RELATIVETO_YEAR, 
												  ResourceHelper.LBL_ADV_FILTER_RELATIVETO_MONTH,
												  ResourceHelper.LBL_ADV_FILTER_RELATIVETO_DAY};
				foreach (string sTime in sTimes)
				{
					comboBox_Time.Items.Add(sTime);
				}
			}
			catch (Exception exc)
			{
				Util.LogException(exc);
			}
		}

		private void PopulateFutureEvent()
		{
			try
			{
				// The box shows the magnitude and the sign selects the radio. OffSetYear -2 shows
				// "2" with Past.
				int iPastFuture = 0;
				switch(_filterData.OffSetUnit)
				{
					case "y":
						int iYear = (this._filterData.OffSetYear < 0) ? ((-1) * this._filterData.OffSetYear) : this._filterData.OffSetYear;
						this.textBox_Number.Text = iYear.ToString();
						comboBox_Time.SelectedIndex = 0;
						iPastFuture = _filterData.OffSetYear;
						break;
					case "m":
						int iMonth = (this._filterData.OffSetMonth < 0) ? ((-1) * this._filterData.OffSetMonth) : this._filterData.OffSetMonth;
						this.textBox_Number.Text = iMonth.ToString();							
						comboBox_Time.SelectedIndex = 1;
						iPastFuture = _filterData.OffSetMonth;
						break;
					case "d":
						int iDay = (this._filterData.OffSetDay < 0) ? ((-1) * this._filterData.OffSetDay) : this._filterData.OffSetDay;
						this.textBox_Number.Text = iDay.ToString();
						comboBox_Time.SelectedIndex = 2;
						iPastFuture = _filterData.OffSetDay;
						break;
				}
				// Zero, or an unknown unit, selects Past.
				if (iPastFuture > 0)
				{
					radioButton_Future.Checked = true;						}
				else
				{
					radioButton_Past.Checked = true;
				}
			}
			catch (Exception exc)
			{
				Util.LogException(exc);
			}
		}

		private void PopulateNextEvent()
		{
			try
			{
				int iPastFuture = 0;
				switch(_filterData.SpanUnit)
				{
					case "y":
						// Same magnitude and sign split as PopulateFutureEvent.
						this.textBox_Number.Text = Math.Abs(this._filterData.SpanYear).ToString();
						comboBox_Time.SelectedIndex = 0;
						iPastFuture = _filterData.SpanYear;
						break;
					case "m":
						this.textBox_Number.Text = Math.Abs(this._filterData.SpanMonth).ToString();							
						comboBox_Time.SelectedIndex = 1;
						iPastFuture = _filterData.SpanMonth;
						break;
					case "d":
						this.textBox_Number.Text = Math.Abs(this._filterData.SpanDay).ToString();
						comboBox_Time.SelectedIndex = 2;
						iPastFuture = _filterData.SpanDay;
						break;
				}
				if (iPastFuture > 0)
				{
					radioButton_Future.Checked = true;						}
				else
				{
					radioButton_Past.Checked = true;
				}
			}
			catch (Exception exc)
			{
				Util.LogException(exc);
			}
		}

		private void textBox_Number_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Blocks non-digits but lets control keys such as Backspace through. With MaxLength 4,
			// typed counts stay within 0–9999.
			e.Handled = (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar));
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterEvents));
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.groupBox_Details = new System.Windows.Forms.GroupBox();
			this.label_FutureEvent = new System.Windows.Forms.Label();
			this.label_PastEvent = new System.Windows.Forms.Label();
			this.radioButton_Future = new System.Windows.Forms.RadioButton();
			this.radioButton_Past = new System.Windows.Forms.RadioButton();
			this.comboBox_Time = new System.Windows.Forms.ComboBox();
			this.textBox_Number = new System.Windows.Forms.TextBox();
			this.label_Number = new System.Windows.Forms.Label();
			this.groupBox_Details.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_Cancel.Location = new System.Drawing.Point(171, 124);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(62, 25);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "&Cancel";
			this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_OK.Location = new System.Drawing.Point(60, 124);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(62, 25);
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "&OK";
			this.button_OK.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// groupBox_Details
			// 
			this.groupBox_Details.Controls.Add(this.label_FutureEvent);
			this.groupBox_Details.Controls.Add(this.label_PastEvent);
			this.groupBox_Details.Controls.Add(this.radioButton_Future);
			this.groupBox_Details.Controls.Add(this.radioButton_Past);
			this.groupBox_Details.Controls.Add(this.comboBox_Time);
			this.groupBox_Details.Controls.Add(this.textBox_Number);
			this.groupBox_Details.Controls.Add(this.label_Number);
			this.groupBox_Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox_Details.Location = new System.Drawing.Point(16, 12);
			this.groupBox_Details.Name = "groupBox_Details";
			this.groupBox_Details.Size = new System.Drawing.Size(264, 100);
			this.groupBox_Details.TabIndex = 0;
			this.groupBox_Details.TabStop = false;
			this.groupBox_Details.Text = "Specify the time of the event";
			// 
			// label_FutureEvent
			// 
			this.label_FutureEvent.AutoSize = true;
			this.label_FutureEvent.Location = new System.Drawing.Point(138, 72);
			this.label_FutureEvent.Name = "label_FutureEvent";
			this.label_FutureEvent.Size = new System.Drawing.Size(80, 13);
			this.label_FutureEvent.TabIndex = 6;
			this.label_FutureEvent.Text = "Future Event";
			// 
			// label_PastEvent
			// 
			this.label_PastEvent.AutoSize = true;
			this.label_PastEvent.Location = new System.Drawing.Point(19, 72);
			this.label_PastEvent.Name = "label_PastEvent";
			this.label_PastEvent.Size = new System.Drawing.Size(69, 13);
			this.label_PastEvent.TabIndex = 5;
			this.label_PastEvent.Text = "Past Event";
			// 
			// radioButton_Future
			// 
			this.radioButton_Future.AutoSize = true;
			this.radioButton_Future.Location = new System.Drawing.Point(235, 72);
			this.radioButton_Future.Name = "radioButton_Future";
			this.radioButton_Future.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioButton_Future.Size = new System.Drawing.Size(14, 13);
			this.radioButton_Future.TabIndex = 3;
			this.radioButton_Future.TabStop = true;
			this.radioButton_Future.UseVisualStyleBackColor = true;
			// 
			// radioButton_Past
			// 
			this.radioButton_Past.AutoSize = true;
			this.radioButton_Past.Location = new System.Drawing.Point(105, 72);
			this.radioButton_Past.Name = "radioButton_Past";
			this.radioButton_Past.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioButton_Past.Size = new System.Drawing.Size(14, 13);
			this.radioButton_Past.TabIndex = 2;
			this.radioButton_Past.TabStop = true;
			this.radioButton_Past.UseVisualStyleBackColor = true;
			// 
			// comboBox_Time
			// 
			this.comboBox_Time.FormattingEnabled = true;
			this.comboBox_Time.Location = new System.Drawing.Point(186, 26);
			this.comboBox_Time.Name = "comboBox_Time";
			this.comboBox_Time.Size = new System.Drawing.Size(66, 21);
			this.comboBox_Time.TabIndex = 1;
			// 
			// textBox_Number
			// 
			this.textBox_Number.Location = new System.Drawing.Point(73, 26);
			this.textBox_Number.MaxLength = 4;
			this.textBox_Number.Name = "textBox_Number";
			this.textBox_Number.Size = new System.Drawing.Size(104, 20);
			this.textBox_Number.TabIndex = 0;
			this.textBox_Number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Number_KeyPress);
			// 
			// label_Number
			// 
			this.label_Number.AutoSize = true;
			this.label_Number.Location = new System.Drawing.Point(14, 29);
			this.label_Number.Name = "label_Number";
			this.label_Number.Size = new System.Drawing.Size(50, 13);
			this.label_Number.TabIndex = 0;
			this.label_Number.Text = "Number";
			// 
			// Form_FilterEvents
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(296, 162);
			this.Controls.Add(this.groupBox_Details);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = Resources.ezlogo;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_FilterEvents";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter Events";
			this.Load += new System.EventHandler(this.Form_FilterEvents_Load);
			this.groupBox_Details.ResumeLayout(false);
			this.groupBox_Details.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
