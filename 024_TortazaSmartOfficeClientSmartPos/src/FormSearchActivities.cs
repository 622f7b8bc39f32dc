/*
 * Builds the date and subject terms for an activity search. The caller may set ActivityInfo, then
 * shows the dialog and reads SIExpr after OK. Load opens a window from 30 days before to 30 days
 * after the activity's start day, or today. OK checks that the range is in order before it writes
 * the terms.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Asks for the date range (and, optionally, a subject) of the contact's activities to link
    /// a post to. SIExpr holds the matching server condition terms, which Module appends to the
    /// activity search's condition after the contact term.
    /// </summary>
    internal class FormSearchActivities : Form
    {
        /// <summary>
        /// May stay null, in which case Load centres the range on today.
        /// </summary>
        private ActivityInfo m_ActivityInfo;
        /// <summary>
        /// Stays empty unless OK passes validation, so a cancelled dialog yields an empty string.
        /// </summary>
        private string m_SIExpr = string.Empty;

        private GroupBox groupBox_DateRange;
        private DateTimePicker dateTimePicker_From;
        private DateTimePicker dateTimePicker_To;
        private Label label_Subject;
        private TextBox textBox_Subject;
        private Button btnOK;
        private Button btnCancel;

        public FormSearchActivities()
        {
            InitializeComponent();
        }

        public ActivityInfo SetAcivityInfo
        {
            set { m_ActivityInfo = value; }
        }

        public string SIExpr
        {
            get { return m_SIExpr; }
        }

        private void FormSearchActivities_Load(object sender, EventArgs e)
        {
            Icon = SmartPostResource.ezlogo;
            Text = ResourceHelper.LBL_ACTIVITY_SEARCH_DLG;
            groupBox_DateRange.Text = ResourceHelper.LBL_DATERANGE_GRPBOX;
            label_Subject.Text = ResourceHelper.LBL_SUBJECT;
            btnOK.Text = ResourceHelper.BTN_SEARCH_TEXT;
            btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
            // DateTime.MinValue counts as having no start time.
            DateTime start = (m_ActivityInfo != null && m_ActivityInfo.StartTime != DateTime.MinValue) ? m_ActivityInfo.StartTime : DateTime.Today;
            dateTimePicker_From.Value = start.Date.AddDays(-30);
            dateTimePicker_To.Value = start.Date.AddDays(30);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the dates are compared, so a range that starts and ends on the same day passes.
            if (dateTimePicker_From.Value.Date > dateTimePicker_To.Value.Date)
            {
                EzMessageBox.ShowMessage(ResourceHelper.MSG_DATE_OCCURANCE, string.Empty, ConfigManager.Instance.AppName);
                return;
            }
            // The invariant culture keeps the yyyy-MM-dd output independent of the user's locale.
            // From starts at 00:00:00 and To ends at 23:59:59, so both end days are included.
            m_SIExpr = string.Format(CultureInfo.InvariantCulture,
                "<expr prop=\"Date\" op=\"ge\"><v>{0:yyyy-MM-dd} 00:00:00</v></expr><expr prop=\"Date\" op=\"le\"><v>{1:yyyy-MM-dd} 23:59:59</v></expr>",
                dateTimePicker_From.Value, dateTimePicker_To.Value);
            // The trimmed subject is XML-escaped so that characters such as < or & cannot break
            // the expression, and it is wrapped in % on both sides.
            if (textBox_Subject.Text.Trim().Length > 0)
                m_SIExpr += "<expr prop=\"Subject\" op=\"like\"><v>%" + System.Security.SecurityElement.Escape(textBox_Subject.Text.Trim()) + "%</v></expr>";
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            groupBox_DateRange = new GroupBox { Location = new Point(8, 8), Size = new Size(320, 56) };
            dateTimePicker_From = new DateTimePicker { Location = new Point(10, 22), Size = new Size(145, 22), Format = DateTimePickerFormat.Short };
            dateTimePicker_To = new DateTimePicker { Location = new Point(165, 22), Size = new Size(145, 22), Format = DateTimePickerFormat.Short };
            groupBox_DateRange.Controls.AddRange(new Control[] { dateTimePicker_From, dateTimePicker_To });
            label_Subject = new Label { Location = new Point(8, 74), Size = new Size(80, 20) };
            textBox_Subject = new TextBox { Location = new Point(92, 72), Size = new Size(236, 22) };
            btnOK = new Button { Location = new Point(172, 104), Size = new Size(75, 25) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Location = new Point(253, 104), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(336, 136);
            Controls.AddRange(new Control[] { groupBox_DateRange, label_Subject, textBox_Subject, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormSearchActivities_Load;
        }
    }
}
