/*
 * Lets the user tick record tags and add a note and dates. The caller sets the chosen ids and
 * names, the note, the dates and ShowRecommendationInfo before showing the form. Load sends the
 * advice search and lists each advice by name, keeping its Id in the ComboboxItem and ticking it
 * when that Id is among SelectedAdviceIds. OK rebuilds the id and name lists from the ticked items
 * and requires a note whenever any item is ticked. If Load fails, the error is logged and the list
 * stays empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Record tags (DOL advices) of a post: the advices found on the server (DOLADVICE_SEARCH)
    /// are listed with the ones already chosen ticked; a note and, when the office shows them,
    /// the recommendation and disclosure dates go with them.
    /// </summary>
    internal class Form_RecordTags : Form
    {
        /// <summary>
        /// Both setters turn null into an empty list, so the Contains call in Load never sees null.
        /// </summary>
        private List<string> m_SelectedAdviceIds = new List<string>();
        private List<string> m_SelectedAdvices = new List<string>();

        private Label label_Advice;
        private CheckedListBox checkedListBox_Advices;
        private Label label_Note;
        private TextBox textBox_Note;
        private Label label_Recommendation;
        private DateTimePicker dateTimePicker_Recommendation;
        private Label label_Disclosure;
        private DateTimePicker dateTimePicker_Disclosure;
        private Button btnOK;
        private Button btnCancel;

        public Form_RecordTags()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK replaces this list with a new one rather than changing it, so a reference the caller
        /// kept earlier does not see the new ticks.
        /// </summary>
        public List<string> SelectedAdviceIds
        {
            get { return m_SelectedAdviceIds; }
            set { m_SelectedAdviceIds = value ?? new List<string>(); }
        }

        public List<string> SelectedAdvices
        {
            get { return m_SelectedAdvices; }
            set { m_SelectedAdvices = value ?? new List<string>(); }
        }

        public string RecordTagNote
        {
            get { return textBox_Note.Text; }
            set { textBox_Note.Text = value; }
        }

        public string RecommendationDate
        {
            // Returns an empty string whenever the dates are hidden, even though the picker still
            // holds a value.
            get { return ShowRecommendationInfo ? dateTimePicker_Recommendation.Value.ToString("yyyy-MM-dd") : string.Empty; }
            // A null or unparsable value leaves the picker unchanged. TryParse reads the string in
            // the current culture.
            set { DateTime dt; if (DateTime.TryParse(value, out dt)) dateTimePicker_Recommendation.Value = dt; }
        }

        public string DisclosureDate
        {
            get { return ShowRecommendationInfo ? dateTimePicker_Disclosure.Value.ToString("yyyy-MM-dd") : string.Empty; }
            set { DateTime dt; if (DateTime.TryParse(value, out dt)) dateTimePicker_Disclosure.Value = dt; }
        }

        /// <summary>
        /// Must be set before Load runs, because Load reads it to show or hide the date rows.
        /// </summary>
        public bool ShowRecommendationInfo { get; set; }

        private void Form_RecordTags_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                Text = ResourceHelper.LBL_RECORDTAGS;
                label_Advice.Text = ResourceHelper.LBL_ADVICE;
                label_Note.Text = ResourceHelper.TXT_RECORDTAGNOTE;
                label_Recommendation.Text = ResourceHelper.LBL_RECOMMENDATION_DATE;
                label_Disclosure.Text = ResourceHelper.LBL_DISCLOSURE_DATE;
                btnOK.Text = ResourceHelper.BTN_OK_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                label_Recommendation.Visible = dateTimePicker_Recommendation.Visible = ShowRecommendationInfo;
                label_Disclosure.Visible = dateTimePicker_Disclosure.Visible = ShowRecommendationInfo;

                SIManager oSIManager = SIManager.Instance;
                // The request template is sent without any value set in it, so every advice in the
                // parsed response is listed.
                XmlNode request = oSIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.DolAdvice_Search);
                string response = oSIManager.SendRequestXML(request.OuterXml);
                SmartObjectArray advices = oSIManager.ParseResponse2(response, ConfigManager.Instance.GetResponseTemplate("DOLADVICE_SEARCH"));
                for (int i = 0; !SmartObjectArray.IsNullOrEmpty(advices) && i < advices.Count; i++)
                {
                    SmartObject advice = advices.GetAt(i);
                    // A selected id that the server does not return gets no row, and it is dropped
                    // on OK because OK keeps only ticked rows.
                    checkedListBox_Advices.Items.Add(new ComboboxItem(advice.GetAttrValue("DolAdviceName"), advice.Id), m_SelectedAdviceIds.Contains(advice.Id));
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> ids = new List<string>();
            List<string> names = new List<string>();
            foreach (ComboboxItem item in checkedListBox_Advices.CheckedItems)
            {
                ids.Add(Convert.ToString(item.Value));
                names.Add(item.Text);
            }
            // A note is needed only when something is ticked. With nothing ticked, an empty note
            // passes and the selection is cleared.
            if (ids.Count > 0 && textBox_Note.Text.Trim().Length == 0)
            {
                EzMessageBox.ShowMessage(ResourceHelper.MSG_ADVICENOTE_OR_DATES_EMPTY, string.Empty, ConfigManager.Instance.AppName);
                return;
            }
            // The lists are assigned only after validation, so a rejected OK keeps the earlier
            // selection.
            m_SelectedAdviceIds = ids;
            m_SelectedAdvices = names;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            label_Advice = new Label { Location = new Point(8, 8), Size = new Size(340, 20) };
            checkedListBox_Advices = new CheckedListBox { Location = new Point(8, 30), Size = new Size(340, 100), CheckOnClick = true };
            label_Note = new Label { Location = new Point(8, 136), Size = new Size(340, 20) };
            textBox_Note = new TextBox { Location = new Point(8, 158), Size = new Size(340, 60), Multiline = true };
            label_Recommendation = new Label { Location = new Point(8, 228), Size = new Size(160, 20) };
            dateTimePicker_Recommendation = new DateTimePicker { Location = new Point(172, 226), Size = new Size(176, 22), Format = DateTimePickerFormat.Short };
            label_Disclosure = new Label { Location = new Point(8, 256), Size = new Size(160, 20) };
            dateTimePicker_Disclosure = new DateTimePicker { Location = new Point(172, 254), Size = new Size(176, 22), Format = DateTimePickerFormat.Short };
            btnOK = new Button { Location = new Point(192, 288), Size = new Size(75, 25) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Location = new Point(273, 288), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(356, 320);
            Controls.AddRange(new Control[] { label_Advice, checkedListBox_Advices, label_Note, textBox_Note, label_Recommendation, dateTimePicker_Recommendation, label_Disclosure, dateTimePicker_Disclosure, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += Form_RecordTags_Load;
        }
    }
}
