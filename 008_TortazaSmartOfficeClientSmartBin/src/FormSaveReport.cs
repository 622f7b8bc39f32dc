/*
 * Shows a dialog that collects the details for saving a report and returns them through the
 * IDocumentSave properties. The caller sets properties such as SaveAsNew, LetterDetails,
 * TemplateName and EmailSubject before showing the form. On Load the form sets its captions,
 * copies stored values from LetterDetails when an existing report is edited, fills the keyword,
 * category, purpose and HIPAA lists from lookups, and applies configuration switches. The
 * category, purpose and HIPAA lists show display text, and a map for each keeps the lookup Id
 * behind every text. On Save the control values are copied back into the fields and mapped to Ids,
 * and the dialog closes with OK only when the template name is not blank.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartBinder.Util;


namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public partial class FormSaveReport : Form, IDocumentSave
    {
        #region Global variables
        /// <summary>
        /// Shared helper used for the lookup queries and for logging the exceptions caught
        /// throughout the form.
        /// </summary>
        private SIHelper _SIHelper = SIHelper.Instance;
        private bool _SaveAsNew;
        private int _callingButton;
        private string _letterType;
        private string _letterTypeText;
        private string _templateName;
        private string _keyword;
        private string _category;
        private string _purpose;
        private bool _private;
        /// <summary>
        /// Empty means no expiry date; after Save it holds text such as 2025-03-05 in yyyy-MM-dd
        /// form.
        /// </summary>
        private string _expiresOn;
        private string _hipaaText;
        private string _emailSubject;
        private bool _modificationByMe;
        private string _mergeCodes;
        /// <summary>
        /// Maps display text to lookup Id for the category list. PopulateCategory fills it and Save
        /// reads it, so Category returns the Id, not the shown text. The purpose and HIPAA maps
        /// below work the same way.
        /// </summary>
        private Dictionary<string, string> _categoryMap;
        private Dictionary<string, string> _purposeMap;
        private Dictionary<string, string> _hipaaMap;
        private string _method;
        private SmartObject _LetterDetails = null;
        #endregion

        #region Contructors
        public FormSaveReport()
        {
            InitializeComponent();
            // The strings start empty rather than null because the Populate methods call CompareTo
            // on _keyword, _category, _purpose and _hipaaText, and that call throws on a null
            // field.
            _letterType = string.Empty;
            _letterTypeText = string.Empty;
            _templateName = string.Empty;
            _keyword = string.Empty;
            _category = string.Empty;
            _purpose = string.Empty;
            _private = false;
            _SaveAsNew = false;
            _expiresOn = string.Empty;
            _hipaaText = string.Empty;
            _emailSubject = string.Empty;
            _modificationByMe = false;
            _mergeCodes = string.Empty;
            _categoryMap = new Dictionary<string, string>();
            _purposeMap = new Dictionary<string, string>();
            _hipaaMap = new Dictionary<string, string>();
        }
        #endregion

        #region properties
        /// <summary>
        /// Stored record of an existing report, read only by PopulateReadOnlyFields, which runs
        /// when SaveAsNew is false.
        /// </summary>
        public SmartObject LetterDetails { set { _LetterDetails = value; } }
        public bool SaveAsNew
        {
            get { return _SaveAsNew; }
            set { _SaveAsNew = value; }
        }
        /// <summary>
        /// Accepts a value only to satisfy IDocumentSave and discards it.
        /// </summary>
        public string ContactName { set { } } //  contactName is NA for Report
        public string LetterType { get { return _letterType; } set { _letterType = value; } }
        public string TemplateName { get { return _templateName; } set { _templateName = value; } }
        public int CallingButton { set { _callingButton = value; } }
        public string Method { set { _method = value; } }//NA for report
        /// <summary>
        /// Keyword returns the combo's text as typed or picked, while Category, Purpose and
        /// HipaaProtected return lookup Ids once Save has mapped them.
        /// </summary>
        public string Keyword { get { return _keyword; } }
        public string Category { get { return _category; } }
        public string Purpose { get { return _purpose; } }
        public bool Private { get { return _private; } set { _private = value; } }
        /// <summary>
        /// Solicitation, MarkFinal, Marketing and PrintUsingEditor are fixed at false for reports.
        /// </summary>
        public bool Solicitation { get { return false; } }
        public bool MarkFinal { get { return false; } }
        public string ExpiresOn { get { return _expiresOn; } }
        public string HipaaProtected { get { return _hipaaText; } }
        public string EmailSubject
        {
            get { return _emailSubject; }
            set { _emailSubject = value; }
        }
        public bool Marketing { get { return false; } }
        /// <summary>
        /// NoDelete carries the "only modifiable by me" checkbox value captured on Save.
        /// </summary>
        public bool NoDelete { get { return _modificationByMe; } }
        public bool PrintUsingEditor { get { return false; } }
        public string MergeCodes { set { _mergeCodes = value; } }
        public Hashtable UserInputPrompts { get { return null; } }
       
        #endregion
       
        #region form_buttonEvents
        /// <summary>
        /// Runs setup in a fixed order: captions and MinDate, then the stored values, the lookups,
        /// the expiry picker, and finally the report type and privacy defaults. One catch covers
        /// the whole sequence, so an exception at any step is logged and the later steps are
        /// skipped.
        /// </summary>
        private void FormSaveReport_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateLabelText();
                // A new report has no created or modified data, so the form is shortened by the
                // height of those rows. With the designer sizes that is 239 - 133 + 5 = 111
                // pixels. The Additional Info box is anchored top and bottom and the button panel
                // to the bottom, so the box loses its lower rows and the buttons move up.
                if (_SaveAsNew)
                    this.Height = this.Height - (groupBox_AddnlInfo.Height - label_CreatedOn.Location.Y + 5);
                else
                {
                    // This must run before the control assignments and Populate calls below. It
                    // overwrites the title, subject, keyword, category, purpose, HIPAA, privacy
                    // and expiry fields with the stored values that those steps display and match.
                    PopulateReadOnlyFields();
                    // An existing report keeps its title, so the box shows it but cannot be
                    // edited.
                    textBox_TemplateName.Enabled = false;
                }
                if (!string.IsNullOrEmpty(_templateName))
                    textBox_TemplateName.Text = _templateName;
                
                label_LetterTypeDisp.Text = _letterTypeText;
                textBox_EmailSubject.Text = _emailSubject;
                checkBox_ModifyByMe.Checked = _modificationByMe;
                checkBox_ViewByMe.Checked = _private;

                // Each lookup picks its first selection from the field values set above.
                PopulateKeyword();
                PopulateCategory();
                PopulatePurpose();
                string hipaaConfig = SOConfig.Instance.GetConfigTagValue(SmartBinderConstants.SOConfigTags.Hipaa);
                bool hipaa = SmartUtil.ToBool(hipaaConfig);
                // With HIPAA turned off, its row is hidden and the expiry row moves into that
                // place: the label goes from (69, 97) to (39, 70) and the picker from (134, 94) to
                // (133, 67). _hipaaMap then stays empty, so Save stores an empty HIPAA value.
                if (!hipaa)
                {
                    label_Hipaa.Visible = hipaa;
                    comboBox_Hipaa.Visible = hipaa;
                    label_ExpiresOn.Location = new System.Drawing.Point(label_Hipaa.Location.X, label_Hipaa.Location.Y);
                    dateTimePicker_ExpiresOn.Location = new System.Drawing.Point(comboBox_Hipaa.Location.X, comboBox_Hipaa.Location.Y);
                }
                else
                    PopulateHipaa();

                // A single-space format shows an empty picker, and Save checks for this marker to
                // know no expiry was chosen. It is set after PopulateLabelText because raising
                // MinDate to today can move the picker's value and fire ValueChanged, which
                // rewrites the format.
                if (string.IsNullOrEmpty(_expiresOn))
                {
                    dateTimePicker_ExpiresOn.CustomFormat = " ";
                    dateTimePicker_ExpiresOn.Format = DateTimePickerFormat.Custom;
                }
                else
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot read,
                    // and then the catch logs it and the rest of Load is skipped, including the
                    // report type and the privacy defaults. A stored date before MinDate (today,
                    // set in PopulateLabelText) lowers MinDate so the picker can show it.
                    DateTime expires = System.DateTime.Parse(_expiresOn);
                    if (expires < dateTimePicker_ExpiresOn.MinDate)
                        dateTimePicker_ExpiresOn.MinDate = expires;
                    // Setting Value can fire ValueChanged, which replaces the format. The next two
                    // lines then restore the plain MM-dd-yyyy pattern.
                    dateTimePicker_ExpiresOn.Value = expires;
                    dateTimePicker_ExpiresOn.CustomFormat = "MM-dd-yyyy";
                    dateTimePicker_ExpiresOn.Format = DateTimePickerFormat.Custom;
                }

                // Whatever type the caller passed, the dialog reports itself as REPORT. LetterType
                // gets the enum's integer value as text and the display gets its name, replacing
                // the text set from _letterTypeText earlier in Load.
                _letterType = ((int)SmartBinderConstants.eLetterType.REPORT).ToString();
                _letterTypeText = SmartBinderConstants.eLetterType.REPORT.ToString();
                label_LetterType.Visible = true;
                label_LetterTypeDisp.Visible = true;
                label_LetterTypeDisp.Text = SmartBinderConstants.eLetterType.REPORT.ToString();

                // HIDEPRIVATE only hides the private checkbox. The checkbox still holds the value
                // set earlier in Load, and Save reads it whether it is visible or not.
                string hidePrivate = SOConfig.Instance.GetConfigTagValue(SmartBinderConstants.SOConfigTags.HIDEPRIVATE);
                bool hidePrivBool = SmartUtil.ToBool(hidePrivate);
                this.checkBox_ViewByMe.Visible = !hidePrivBool;

                if (!hidePrivBool)
                {
                    // MAKEPRIVATE can only turn privacy on. A report stored as private stays
                    // checked even when this setting is false.
                    string makePrivate = SOConfig.Instance.GetConfigTagValue(SmartBinderConstants.SOConfigTags.MAKEPRIVATE);
                    bool mkPriv = SmartUtil.ToBool(makePrivate);
                    this.checkBox_ViewByMe.Checked = mkPriv || _private;

                }
            }
            catch (Exception Ex)
            {
                SIHelper.Instance.LogException(Ex);
            }
        }

        /// <summary>
        /// Applies resource strings to the captions and clears the four created and modified value
        /// labels, so a new report shows none. It also sets the expiry MinDate to today so no
        /// earlier date can be picked; Load lowers it for an older stored date.
        /// </summary>
        private void PopulateLabelText()
        {
            try
            {
                this.Icon = Resources.ezlogo;
                this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SAVE_REPORT_DLG);
                label_TemplateName.Text = ResourceHelper.FRM_LBL_LETTER_TITLE;
                label_EmailSubject.Text = ResourceHelper.FRM_LBL_EMAIL_SUBJECT;
                label_Keyword.Text = ResourceHelper.FRM_LBL_TXT_KEYWORD;
                label_LetterType.Text = ResourceHelper.FRM_LBL_TXT_LETTER_TYPE;
                this.checkBox_ViewByMe.Text = ResourceHelper.FRM_LBL_ONLY_VIEWABLEME;
                this.checkBox_ModifyByMe.Text = ResourceHelper.FRM_LBL_ONLY_MODIFICATIONME;
                groupBox_AddnlInfo.Text = ResourceHelper.FRM_GRPBOX_ADDITIONALINFO;
                this.label_Purpose.Text = ResourceHelper.FRM_LBL_TXT_PURPOSE;
                this.label_listCategory.Text = ResourceHelper.FRM_LBL_LISTCATEGORY;
                this.label_Hipaa.Text = ResourceHelper.FRM_LBL_HIPAA_PROCTECTED;
                this.label_ExpiresOn.Text = ResourceHelper.FRM_LBL_EXPIRESON;
                this.label_CreatedOn.Text = ResourceHelper.FRM_LBL_CREATEDON;
                this.label_CreatedBy.Text = ResourceHelper.FRM_LBL_CREATEDBY;
                this.label_ModifiedOn.Text = ResourceHelper.FRM_LBL_MODIFIEDON;
                this.label_ModifiedBy.Text = ResourceHelper.FRM_LBL_MODIFIEDBY;
                this.dateTimePicker_ExpiresOn.MinDate = System.DateTime.Today;
                this.label_CreatedOnDisp.Text = System.String.Empty;
                this.label_CreatedByDisp.Text = System.String.Empty;
                this.label_ModifiedOnDisp.Text = System.String.Empty;
                this.label_ModifiedByDisp.Text = System.String.Empty;

                button_Save.Text = ResourceHelper.FRM_BTN_TXT_SAVE;
                button_Cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;
            }
            catch (Exception Ex)
            {
                SIHelper.Instance.LogException(Ex);
            }
        }

        /// <summary>
        /// Reads the stored record into the fields and does nothing when LetterDetails was not set.
        /// An exception partway through, such as an unreadable date, is logged and leaves the later
        /// fields at the values the caller set.
        /// </summary>
        private void PopulateReadOnlyFields()
        {
            try
            {
                if (_LetterDetails != null)
                {
                    _templateName = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_TITLE);
                    _emailSubject = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_EMAILSUBJECT);
                    _letterTypeText = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_TYPETEXT);
                    string createdOn = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_CREATEDON);
                    if (!(string.IsNullOrEmpty(createdOn)))
                    {
                        // DateTime.Parse gives an Unspecified kind for text without a zone, and
                        // ToLocalTime treats that as UTC. For example, 18:30 shows as 1:30 PM on a
                        // machine five hours behind UTC.
                        DateTime utc = DateTime.Parse(createdOn);
                        label_CreatedOnDisp.Text = utc.ToLocalTime().ToString("MM/dd/yyyy h:mm tt");
                    }
                    label_CreatedByDisp.Text = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_CREATEDBYTEXT);
                    string modifiedOn = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_MODIFIEDON);
                    if (!(string.IsNullOrEmpty(modifiedOn)))
                    {
                        DateTime utc = DateTime.Parse(modifiedOn);
                        label_ModifiedOnDisp.Text = utc.ToLocalTime().ToString("MM/dd/yyyy h:mm tt");
                    }
                    label_ModifiedByDisp.Text = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_MODIFIEDBYTEXT);
                    // Purpose, category and HIPAA come back as lookup Ids, which the Populate
                    // methods match to list text. The keyword is kept as plain text.
                    _purpose = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_PURPOSE);
                    _keyword = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_KEYWORD);
                    _category = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_CATEGORY);
                    _hipaaText = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_HIPAA_PROTECTED);
                    _private = SmartUtil.ToBool(_LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_PRIVATE));
                    _modificationByMe = SmartUtil.ToBool(_LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_NODELETE));
                    _expiresOn = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_EXPIRESON);
                }
            }
            catch (Exception Ex)
            {
                SIHelper.Instance.LogException(Ex);
            }
        }

        /// <summary>
        /// Fills the editable keyword combo from the lookup, sorted, with a blank first entry that
        /// the sort keeps on top. Keywords have no Id map, so Save reads whatever the box shows,
        /// including typed text.
        /// </summary>
        private void PopulateKeyword()
        {
            try
            {
                SmartObjectArray keywordList = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.KEYWORDS);
                comboBox_Keyword.Items.Clear();
                comboBox_Keyword.Sorted = true;
                comboBox_Keyword.Items.Add(string.Empty);
                string keyword = string.Empty;
                // With no lookup values the list holds only the blank entry and no selection is
                // set.
                if (SmartObjectArray.IsNullOrEmpty(keywordList)) return;
                for (int i = 0; i < keywordList.Count; i++)
                {
                    SmartObject obj = keywordList.GetAt(i);
                    string keywordString = obj.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
                    if (_keyword.CompareTo(keywordString) == 0)
                        keyword = keywordString;
                    // Empty lookup texts are skipped, so the leading entry is the only blank one.
                    if (!(string.IsNullOrEmpty(keywordString)))
                        this.comboBox_Keyword.Items.Add(keywordString);
                }
                // With no stored keyword the blank entry is selected. A stored keyword is placed
                // into the edit text through SelectedText instead of being matched to a list
                // index.
                if (string.IsNullOrEmpty(_keyword))
                    this.comboBox_Keyword.SelectedIndex = 0;
                else if (!(string.IsNullOrEmpty(_keyword)))
                    this.comboBox_Keyword.SelectedText = _keyword;
                else
                    this.comboBox_Keyword.SelectedIndex = this.comboBox_Keyword.Items.IndexOf(keyword);
            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        /// <summary>
        /// Loads category texts in lookup order, since this combo is not sorted, and records each
        /// text's Id in _categoryMap. The loop finds the text for the stored category Id, and
        /// IndexOf then selects it. If the Id is missing from the lookup, IndexOf returns -1 and
        /// nothing is selected; with no stored category the first lookup entry is selected.
        /// </summary>
        private void PopulateCategory()
        {
            try
            {
                SmartObjectArray categoryList = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.CATEGORY);
                comboBox_ListCategory.Items.Clear();
                string category = string.Empty;
                if (SmartObjectArray.IsNullOrEmpty(categoryList)) return;
                for (int i = 0; i < categoryList.Count; i++)
                {
                    SmartObject obj = categoryList.GetAt(i);
                    string keywordString = obj.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
                    string keywordId = obj.Id;
                    if (_category.CompareTo(keywordId) == 0)
                        category = keywordString;
                    this.comboBox_ListCategory.Items.Add(keywordString);
                    // Display texts must be unique within a lookup. A repeated text makes Add
                    // throw, and the catch skips the remaining entries and the selection.
                    _categoryMap.Add(keywordString, keywordId);
                }
                if (string.IsNullOrEmpty(_category))
                    this.comboBox_ListCategory.SelectedIndex = 0;
                else
                    this.comboBox_ListCategory.SelectedIndex = this.comboBox_ListCategory.Items.IndexOf(category);

            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        /// <summary>
        /// Matches the stored Id to its text as PopulateCategory does, but this list is sorted.
        /// Index 0, used when no purpose is stored, is therefore the alphabetically first purpose,
        /// not the first in lookup order.
        /// </summary>
        private void PopulatePurpose()
        {
            try
            {
                SmartObjectArray purposeList = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.PURPOSE);
                comboBox_Purpose.Items.Clear();
                comboBox_Purpose.Sorted = true;
                string purpose = string.Empty;
                if (SmartObjectArray.IsNullOrEmpty(purposeList)) return;
                for (int i = 0; i < purposeList.Count; i++)
                {
                    SmartObject obj = purposeList.GetAt(i);
                    string keywordString = obj.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
                    string keywordId = obj.Id;
                    if (_purpose.CompareTo(keywordId) == 0)
                        purpose = keywordString;
                    this.comboBox_Purpose.Items.Add(keywordString);
                    _purposeMap.Add(keywordString, keywordId);
                }
                if (string.IsNullOrEmpty(_purpose))
                    this.comboBox_Purpose.SelectedIndex = 0;
                else
                    this.comboBox_Purpose.SelectedIndex = this.comboBox_Purpose.Items.IndexOf(purpose);
            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        /// <summary>
        /// Called only when HIPAA is enabled. It matches the stored HIPAA Id to its text on a
        /// sorted list, as PopulatePurpose does.
        /// </summary>
        private void PopulateHipaa()
        {
            try
            {
                SmartObjectArray hipaaList = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.HIPAA_LETTER);
                comboBox_Hipaa.Items.Clear();
                comboBox_Hipaa.Sorted = true;
                string hipaa = string.Empty;
                if (SmartObjectArray.IsNullOrEmpty(hipaaList)) return;
                for (int i = 0; i < hipaaList.Count; i++)
                {
                    SmartObject obj = hipaaList.GetAt(i);
                    string keywordString = obj.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
                    string keywordId = obj.Id;
                    if (_hipaaText.CompareTo(keywordId) == 0)
                        hipaa = keywordString;
                    this.comboBox_Hipaa.Items.Add(keywordString);
                    _hipaaMap.Add(keywordString, keywordId);
                }
                if (string.IsNullOrEmpty(_hipaaText))
                    this.comboBox_Hipaa.SelectedIndex = 0;
                else
                    this.comboBox_Hipaa.SelectedIndex = this.comboBox_Hipaa.Items.IndexOf(hipaa);
            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        /// <summary>
        /// Copies every control into its field before validating. The getters therefore already
        /// hold the edited values even when the blank-title check keeps the dialog open.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            try
            {
                _templateName = textBox_TemplateName.Text;
                _emailSubject = textBox_EmailSubject.Text;
                _keyword = comboBox_Keyword.Text;
                // When the combo text is not a lookup entry, for example typed text in the
                // editable category box or an empty list, the value is saved as an empty string.
                string categoryId, purposeId;
                _category = _categoryMap.TryGetValue(comboBox_ListCategory.Text, out categoryId) ? categoryId : string.Empty;
                _purpose = _purposeMap.TryGetValue(comboBox_Purpose.Text, out purposeId) ? purposeId : string.Empty;
                _private = checkBox_ViewByMe.Checked;
                string hipaaId;
                _hipaaText = _hipaaMap.TryGetValue(comboBox_Hipaa.Text, out hipaaId) ? hipaaId : string.Empty;
                _modificationByMe = checkBox_ModifyByMe.Checked;
                // A single-space format means no date was set, so _expiresOn keeps its loaded
                // value, which is empty for a report without expiry. Otherwise a date such as 5
                // March 2025 is stored as 2025-03-05.
                if (dateTimePicker_ExpiresOn.CustomFormat != " ")
                    _expiresOn = dateTimePicker_ExpiresOn.Value.ToString("yyyy-MM-dd");
                // Only spaces are removed before the check, so a title made of spaces alone counts
                // as blank.
                string templateName = _templateName.Replace(" ", "");
                if (string.IsNullOrEmpty(templateName))
                {
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_LETTER_TITLE_MANDATORY, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBox_TemplateName.Focus();
                    return;
                }
                // The Save button has no DialogResult of its own, so the dialog closes with OK
                // only here, after the title check. Enter also leads here because Save is the
                // AcceptButton.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        /// <summary>
        /// The designer also gives this button a Cancel DialogResult, so either path tells the
        /// caller to ignore the field values.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Picking a date replaces the single-space format with the date's own MM-dd-yyyy text. The
        /// picker then shows a date, and Save no longer treats the expiry as unset.
        /// </summary>
        private void dateTimePicker_ExpiresOn_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                dateTimePicker_ExpiresOn.CustomFormat = dateTimePicker_ExpiresOn.Value.ToString("MM-dd-yyyy");
                dateTimePicker_ExpiresOn.Format = DateTimePickerFormat.Custom;
            }
            catch (Exception Ex)
            {
                _SIHelper.LogException(Ex);
            }
        }

        #endregion

    }
}
