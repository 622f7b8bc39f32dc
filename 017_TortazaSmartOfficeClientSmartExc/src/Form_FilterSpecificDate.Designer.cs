using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    public class Form_FilterSpecificDate : System.Windows.Forms.Form
    {
        private FilterData _filterData;
        internal FilterData FilterData
        {
            get { return _filterData; }
            set { _filterData = value; }
        }
        private enum eDate
        {
            DAY = 1,
            MONTH,
            YEAR
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;

        private System.Windows.Forms.GroupBox groupBox_Details;
        private System.Windows.Forms.ComboBox comboBox_Year;
        private System.Windows.Forms.Label label_Year;
        private System.Windows.Forms.ComboBox comboBox_Month;
        private System.Windows.Forms.Label label_Month;
        private System.Windows.Forms.ComboBox comboBox_Day;
        private System.Windows.Forms.Label label_Day;

        private SIManager _SIManager = SIManager.Instance;
        #region Implenmentation Code Area

        public Form_FilterSpecificDate()
        {
            InitializeComponent();
        }


        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                string dateValue = string.Empty;

                #region Year
                if (this.comboBox_Year.SelectedIndex > 4)
                {
                    dateValue = this.comboBox_Year.Text;
                    this._filterData.Year = Convert.ToInt32(dateValue);
                    this._filterData.OffSetYear = 0;
                    this._filterData.IgnoreYear = false;
                }
                else if (this.comboBox_Year.SelectedIndex >= 0 && this.comboBox_Year.SelectedIndex < 4)
                {
                    int nDate = this.GetOffSetIndex(this.comboBox_Year.SelectedIndex);
                    if (nDate == 3)
                    {
                        this._filterData.IgnoreYear = true;
                        this._filterData.OffSetYear = 0;
                    }
                    else
                    {
                        this._filterData.IgnoreYear = false;
                        this._filterData.OffSetYear = nDate;
                    }
                    this._filterData.Year = 0;
                }
                #endregion

                #region Month
                if (this.comboBox_Month.SelectedIndex > 4)
                {
                    int nMonth = (this.comboBox_Month.SelectedIndex - 5) + 1;
                    this._filterData.Month = nMonth;
                    this._filterData.IgnoreMonth = false;
                    this._filterData.OffSetMonth = 0;
                }
                else if (this.comboBox_Month.SelectedIndex >= 0 && this.comboBox_Month.SelectedIndex < 4)
                {
                    int nDate = this.GetOffSetIndex(this.comboBox_Month.SelectedIndex);
                    if (nDate == 3)
                    {
                        this._filterData.IgnoreMonth = true;
                        this._filterData.OffSetMonth = 0;
                    }
                    else
                    {
                        this._filterData.IgnoreMonth = false;
                        this._filterData.OffSetMonth = nDate;
                    }
                    this._filterData.Month = 0;
                }
                #endregion

                #region Day
                if (this.comboBox_Day.SelectedIndex > 4)
                {
                    int nDay = (this.comboBox_Day.SelectedIndex - 5) + 1;
                    this._filterData.Day = nDay;
                    this._filterData.IgnoreDay = false;
                    this._filterData.OffSetDay = 0;
                }
                else if (this.comboBox_Day.SelectedIndex >= 0 && this.comboBox_Day.SelectedIndex < 4)
                {
                    int nDate = this.GetOffSetIndex(this.comboBox_Day.SelectedIndex);
                    if (nDate == 3)
                    {
                        this._filterData.IgnoreDay = true;
                        this._filterData.OffSetDay = 0;
                    }
                    else
                    {
                        this._filterData.IgnoreDay = false;
                        this._filterData.OffSetDay = nDate;
                    }
                    this._filterData.Day = 0;
                }
                #endregion

                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Form_FilterSelectDate_Load(object sender, System.EventArgs e)
        {
            // Initializing all the controls.
            try
            {
                this.Text = ResourceHelper.APPNAME;
                this.button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                this.button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                this.label_Year.Text = ResourceHelper.LBL_ADV_FILTER_RELATIVETO_YEAR;
                this.label_Month.Text = ResourceHelper.LBL_ADV_FILTER_RELATIVETO_MONTH;
                this.label_Day.Text = ResourceHelper.LBL_ADV_FILTER_RELATIVETO_DAY;
                this.groupBox_Details.Text = ResourceHelper.LBL_ADV_FILTER_SPECIFIC_DATE;

                // Populate Drop down values.
                this.PopulateComboBox(Form_FilterSpecificDate.eDate.YEAR);
                this.PopulateComboBox(Form_FilterSpecificDate.eDate.MONTH);
                this.PopulateComboBox(Form_FilterSpecificDate.eDate.DAY);

                #region Set values for Year
                string date = (this._filterData.Year > 0) ? this._filterData.GetDescription(global::Tortaza.SmartOffice.Client.SmartExcelReportPlugin.eDate.YEAR, true) :
                                            this._filterData.OffSetYear.ToString();
                this.SetComboBoxValue(this.comboBox_Year, this._filterData.IgnoreYear, date);
                #endregion

                #region Set values for Month
                date = (this._filterData.Month > 0) ? this._filterData.GetDescription(global::Tortaza.SmartOffice.Client.SmartExcelReportPlugin.eDate.MONTH, true) :
                                            this._filterData.OffSetMonth.ToString();
                this.SetComboBoxValue(this.comboBox_Month, this._filterData.IgnoreMonth, date);
                #endregion

                #region Set values for Day
                date = (this._filterData.Day > 0) ? this._filterData.GetDescription(global::Tortaza.SmartOffice.Client.SmartExcelReportPlugin.eDate.DAY, true) :
                                           this._filterData.OffSetDay.ToString();
                this.SetComboBoxValue(this.comboBox_Day, this._filterData.IgnoreDay, date);
                #endregion

                this.BringToFront();
                this.Activate();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private int GetOffSetIndex(int input)
        {
            int result = 0;
            switch (input)
            {
                case 0:
                    result = 0;
                    break;
                case 1:
                    result = 1;
                    break;
                case 2:
                    result = -1;
                    break;
                case 3:
                    result = 3;
                    break;
            }
            return result;
        }

        private void PopulateComboBox(Form_FilterSpecificDate.eDate enumDate)
        {
            try
            {
                string[] arrStr = { "Next", "Previous", "Ignore", "----------" };
                switch (enumDate)
                {
                    case Form_FilterSpecificDate.eDate.YEAR:
                        this.comboBox_Year.Items.Add("This Year");
                        foreach (string str in arrStr)
                            this.comboBox_Year.Items.Add(str);
                        int lastYear = Math.Max(Math.Max(2020, DateTime.Now.Year), this._filterData.Year);
                        for (int i = 1900; i <= lastYear; i++)
                            this.comboBox_Year.Items.Add(i.ToString());
                        break;
                    case Form_FilterSpecificDate.eDate.MONTH:
                        this.comboBox_Month.Items.Add("This Month");
                        foreach (string str in arrStr)
                            this.comboBox_Month.Items.Add(str);
                        DateTime monthDate = DateTime.ParseExact("1-1-2012", "d-m-yyyy", CultureInfo.InvariantCulture);
                        for (int i = 1; i <= 12; i++)
                        {
                            this.comboBox_Month.Items.Add(monthDate.ToString("MMMM"));
                            monthDate = monthDate.AddMonths(1);
                        }
                        break;
                    case Form_FilterSpecificDate.eDate.DAY:
                        this.comboBox_Day.Items.Add("This Day");
                        foreach (string str in arrStr)
                            this.comboBox_Day.Items.Add(str);
                        int daysInMonth = 31;
                        for (int i = 1; i <= daysInMonth; i++)
                        {
                            string day = string.Empty;
                            if (i == 1 || i == 21 || i == 31)
                                day = i.ToString() + "st";
                            else if (i == 2 || i == 22)
                                day = i.ToString() + "nd";
                            else
                                day = i.ToString() + "th";

                            this.comboBox_Day.Items.Add(day);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void SetComboBoxValue(ComboBox oComboBox, bool bIgnore, string date)
        {
            try
            {
                if (bIgnore)
                    oComboBox.SelectedIndex = 3;
                else
                {
                    switch (date)
                    {
                        case "0":
                            oComboBox.SelectedIndex = 0;
                            break;
                        case "1":
                            oComboBox.SelectedIndex = 1;
                            break;
                        case "-1":
                            oComboBox.SelectedIndex = 2;
                            break;
                        default:
                            int nIndex = oComboBox.Items.IndexOf(date);
                            oComboBox.SelectedIndex = nIndex;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion //Implenmentation Code Area

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterSpecificDate));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.groupBox_Details = new System.Windows.Forms.GroupBox();
            this.comboBox_Day = new System.Windows.Forms.ComboBox();
            this.label_Day = new System.Windows.Forms.Label();
            this.comboBox_Month = new System.Windows.Forms.ComboBox();
            this.label_Month = new System.Windows.Forms.Label();
            this.comboBox_Year = new System.Windows.Forms.ComboBox();
            this.label_Year = new System.Windows.Forms.Label();
            this.groupBox_Details.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.Location = new System.Drawing.Point(258, 106);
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
            this.button_OK.Location = new System.Drawing.Point(147, 106);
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
            this.groupBox_Details.Controls.Add(this.comboBox_Day);
            this.groupBox_Details.Controls.Add(this.label_Day);
            this.groupBox_Details.Controls.Add(this.comboBox_Month);
            this.groupBox_Details.Controls.Add(this.label_Month);
            this.groupBox_Details.Controls.Add(this.comboBox_Year);
            this.groupBox_Details.Controls.Add(this.label_Year);
            this.groupBox_Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Details.Location = new System.Drawing.Point(16, 17);
            this.groupBox_Details.Name = "groupBox_Details";
            this.groupBox_Details.Size = new System.Drawing.Size(425, 72);
            this.groupBox_Details.TabIndex = 0;
            this.groupBox_Details.TabStop = false;
            this.groupBox_Details.Text = "Specify the date";
            // 
            // comboBox_Day
            // 
            this.comboBox_Day.DropDownHeight = 200;
            this.comboBox_Day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Day.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_Day.FormattingEnabled = true;
            this.comboBox_Day.IntegralHeight = false;
            this.comboBox_Day.Location = new System.Drawing.Point(325, 29);
            this.comboBox_Day.Name = "comboBox_Day";
            this.comboBox_Day.Size = new System.Drawing.Size(86, 21);
            this.comboBox_Day.TabIndex = 2;
            // 
            // label_Day
            // 
            this.label_Day.AutoSize = true;
            this.label_Day.Location = new System.Drawing.Point(289, 33);
            this.label_Day.Name = "label_Day";
            this.label_Day.Size = new System.Drawing.Size(29, 13);
            this.label_Day.TabIndex = 5;
            this.label_Day.Text = "Day";
            // 
            // comboBox_Month
            // 
            this.comboBox_Month.DropDownHeight = 200;
            this.comboBox_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Month.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_Month.FormattingEnabled = true;
            this.comboBox_Month.IntegralHeight = false;
            this.comboBox_Month.Location = new System.Drawing.Point(195, 29);
            this.comboBox_Month.Name = "comboBox_Month";
            this.comboBox_Month.Size = new System.Drawing.Size(86, 21);
            this.comboBox_Month.TabIndex = 1;
            // 
            // label_Month
            // 
            this.label_Month.AutoSize = true;
            this.label_Month.Location = new System.Drawing.Point(147, 33);
            this.label_Month.Name = "label_Month";
            this.label_Month.Size = new System.Drawing.Size(42, 13);
            this.label_Month.TabIndex = 3;
            this.label_Month.Text = "Month";
            // 
            // comboBox_Year
            // 
            this.comboBox_Year.DropDownHeight = 200;
            this.comboBox_Year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Year.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_Year.FormattingEnabled = true;
            this.comboBox_Year.IntegralHeight = false;
            this.comboBox_Year.Location = new System.Drawing.Point(58, 29);
            this.comboBox_Year.Name = "comboBox_Year";
            this.comboBox_Year.Size = new System.Drawing.Size(82, 21);
            this.comboBox_Year.TabIndex = 0;
            // 
            // label_Year
            // 
            this.label_Year.AutoSize = true;
            this.label_Year.Location = new System.Drawing.Point(17, 32);
            this.label_Year.Name = "label_Year";
            this.label_Year.Size = new System.Drawing.Size(33, 13);
            this.label_Year.TabIndex = 0;
            this.label_Year.Text = "Year";
            // 
            // Form_FilterSpecificDate
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(454, 142);
            this.Controls.Add(this.groupBox_Details);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterSpecificDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Date";
            this.Load += new System.EventHandler(this.Form_FilterSelectDate_Load);
            this.groupBox_Details.ResumeLayout(false);
            this.groupBox_Details.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
