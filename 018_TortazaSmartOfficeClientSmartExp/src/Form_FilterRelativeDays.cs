// Copy of the Form_FilterRelativeDays of SmartExcelReportPlugin (part 017), adapted to this part's FilterData, EnumInfo, Util and SIHelper;
// the two parts keep their own FilterData types, so each builds its own filter editors.
#region Namespace

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// Edits the amount and unit of a relative-date filter (template 2, "N days/months/years
    /// before or after" a date). The sign of the amount follows the filter's operator, as
    /// Form_FilterOperation keeps it: before gives a negative amount, after a positive one.
    /// </summary>
    public class Form_FilterRelativeDays : Form
    {
        private FilterData _filterData;
        private NumericUpDown numericUpDown_Value;
        private ComboBox comboBox_Unit;
        private Button button_OK;
        private Button button_Cancel;
        private static readonly string[] Units = { "d", "m", "y" };
        private static readonly string[] UnitTexts = { "Days", "Months", "Years" };

        public Form_FilterRelativeDays()
        {
            InitializeComponent();
        }

        internal FilterData FilterData
        {
            get { return _filterData; }
            set { _filterData = value; }
        }

        private void InitializeComponent()
        {
            numericUpDown_Value = new NumericUpDown { Location = new Point(12, 14), Size = new Size(80, 20), Maximum = 9999 };
            comboBox_Unit = new ComboBox { Location = new Point(100, 14), Size = new Size(110, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_Unit.Items.AddRange(UnitTexts);
            button_OK = new Button { Location = new Point(54, 50), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            button_Cancel = new Button { Location = new Point(135, 50), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            button_OK.Click += new EventHandler(button_OK_Click);
            Controls.AddRange(new Control[] { numericUpDown_Value, comboBox_Unit, button_OK, button_Cancel });
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            ClientSize = new Size(224, 86);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(Form_FilterRelativeDays_Load);
        }

        private void Form_FilterRelativeDays_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = ResourceHelper.APPNAME;
                button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                numericUpDown_Value.Value = Math.Min(numericUpDown_Value.Maximum, Math.Abs(_filterData.SpecificValue));
                int unit = Array.IndexOf(Units, _filterData.OffSetUnit);
                comboBox_Unit.SelectedIndex = unit < 0 ? 0 : unit;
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
                int value = (int)numericUpDown_Value.Value;
                _filterData.SpecificValue = _filterData.eSQLOP == EnumInfo.eSQLOP.LT ? -value : value;
                _filterData.OffSetUnit = Units[Math.Max(0, comboBox_Unit.SelectedIndex)];
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
    }
}
