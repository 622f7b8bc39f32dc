/*
 * A Windows Forms dialog that collects save details for a signature letter (title, keyword, a
 * private flag and a no-delete flag) and hands them back through its IDocumentSave properties. The
 * caller sets SaveAsNew, CallingButton, TemplateName and LetterDetails before the form is shown,
 * because the Load handler reads them. On Load the form fills captions, then, when editing an
 * existing letter, its stored values, then the keyword list, and it forces the letter type to
 * SIGNATURE. Save copies the control values back into the fields, requires a non-blank title and
 * closes with OK, after which the caller reads the properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public class FormSaveSignature : Form, IDocumentSave
    {
        /// <summary>
        /// Cached singleton used for lookups and logging; a few handlers call SIHelper.Instance
        /// directly, which is the same instance.
        /// </summary>
        private SIHelper _SIHelper = SIHelper.Instance;
        private bool _SaveAsNew;
        /// <summary>
        /// Only the value 1 selects the Save As caption; any other value gets the Save caption.
        /// </summary>
        private int _callingButton;                     //  0 – Save, 1- Save As
        /// <summary>
        /// Read only when SaveAsNew is false; if it is null, the additional-info labels stay blank
        /// and the flags keep their defaults.
        /// </summary>
        private SmartObject _LetterDetails = null;
        private string _letterType;
        private string _letterTypeText;
        private string _templateName;
        private string _keyword;
        private bool _private;
        /// <summary>
        /// Backs both the "only modifiable by me" checkbox and the NoDelete property, and is loaded
        /// from the stored NODELETE attribute.
        /// </summary>
        private bool _modificationByMe;
        private string _method;

        private Button button_Cancel;
        private Button button_Save;
        private Label label_TemplateName;
        private TextBox textBox_TemplateName;
        private Label label_Keyword;
        private ComboBox comboBox_Keyword;
        private Label label_LetterTypeDisp;
        private CheckBox checkBox_ViewByMe;
        private CheckBox checkBox_ModifyByMe;
        private Label label_Mandatory;
        private GroupBox groupBox_save;
        private Label label_LetterType;
        private Panel panel1;
        private Label label_ModifiedByDisp;
        private Label label_ModifiedOnDisp;
        private Label label_CreatedOnDisp;
        private Label label_ModifiedBy;
        private Label label_CreatedByDisp;
        private Label label_ModifiedOn;
        private Label label_CreatedOn;
        private Label label_CreatedBy;
        private GroupBox groupBox_AddnlInfo;

        private IContainer components = null;

        #region Constructors
        public FormSaveSignature()
        {
            InitializeComponent();
            _letterType = string.Empty;
            _letterTypeText = string.Empty;
            _templateName = string.Empty;
            _keyword = string.Empty;
            _private = false;
            _SaveAsNew = false;
            _modificationByMe = false;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Write-only; it must be assigned before the form loads to have any effect.
        /// </summary>
        public SmartObject LetterDetails
        {
            set { _LetterDetails = value; }
        }
        public bool SaveAsNew
        {
            get { return _SaveAsNew; }
            set { _SaveAsNew = value; }
        }
        public string ContactName
        {
            set { /* Not required for Prefill Parser*/ }
        }
        /// <summary>
        /// Any value set here before Load is replaced with the SIGNATURE type id, formatted as a
        /// string.
        /// </summary>
        public string LetterType
        {
            get { return _letterType; }
            set { _letterType = value; }
        }
        /// <summary>
        /// Pre-fills the title box when non-empty; for an existing letter, the stored title read on
        /// Load takes its place.
        /// </summary>
        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }
        public int CallingButton
        {
            set { _callingButton = value; }
        }
        public string Method
        {
            set { _method = value; }
        }
        /// <summary>
        /// After Save this holds the combo box text, which can be typed freely and so need not be
        /// one of the listed keywords.
        /// </summary>
        public string Keyword
        {
            get { return _keyword; }
        }
        public string Category
        {
            get { return string.Empty; }
        }
        public string Purpose
        {
            get { return string.Empty; }
        }
        public bool Private
        {
            get { return _private; }
            set { _private = value; }
        }
        public bool Solicitation
        {
            get { return false; }
        }
        public bool MarkFinal
        {
            get { return false; }
        }
        public string ExpiresOn
        {
            get { return string.Empty; }
        }
        public string HipaaProtected
        {
            get { return string.Empty; }
        }
        public string EmailSubject
        {
            get { return string.Empty; }
            set { /* Not required for Prefill Parser*/ }
        }
        public bool Marketing
        {
            get { return false; }
        }
        public bool NoDelete
        {
            get { return _modificationByMe; }
        }
        public bool PrintUsingEditor
        {
            get { return false; }
        }
        public string MergeCodes
        {
            set { /* Not required for Prefill Parser*/ }
        }
        /// <summary>
        /// Returns null, so any caller iterating the prompts has to handle null.
        /// </summary>
        public Hashtable UserInputPrompts
        {
            get { return null; }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// The steps run in a fixed order: PopulateLabelText blanks the display labels before
        /// PopulateReadOnlyFields fills them, and the checkboxes and keyword list are set only
        /// after the stored values are read. In Save As New mode the info group is hidden and the
        /// form shrinks by its height plus 5, that is 129 + 5 = 134 pixels. The button panel is
        /// anchored to the bottom edge, so it moves up with the shrink.
        /// </summary>
        private void FormSaveReport_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateLabelText();
                if (_SaveAsNew)
                {
                    groupBox_AddnlInfo.Visible = false;
                    this.Height -= (groupBox_AddnlInfo.Height + 5); 
                }
                else
                {
                    PopulateReadOnlyFields();
                    // For an existing letter the title is shown but cannot be edited.
                    textBox_TemplateName.Enabled = false;
                }
                if (!string.IsNullOrEmpty(_templateName))
                    textBox_TemplateName.Text = _templateName;

                checkBox_ModifyByMe.Checked = _modificationByMe;
                checkBox_ViewByMe.Checked = _private;
                
                PopulateKeyword();

                // Set after PopulateReadOnlyFields, so a stored type id never survives; only a
                // stored type text can, when the lookup finds no match.
                _letterType = ((int)SmartBinderConstants.eLetterType.SIGNATURE).ToString();
                GetLetterTypeText();

                label_LetterTypeDisp.Text = _letterTypeText;
                label_LetterType.Visible = true;
                label_LetterTypeDisp.Visible = true;
                // When HIDEPRIVATE is on, the checkbox is hidden but keeps the _private state set
                // above, and Save still reads its Checked value.
                string hideViewByMe = SOConfig.Instance.GetConfigTagValue(SmartBinderConstants.SOConfigTags.HIDEPRIVATE);
                bool hideMode = SmartUtil.ToBool(hideViewByMe);
                checkBox_ViewByMe.Visible = !hideMode;
                if(!hideMode)
                {
                    string makePrivateStr = SOConfig.Instance.GetConfigTagValue(SmartBinderConstants.SOConfigTags.MAKEPRIVATE);
                    bool isMakePrivate = SmartUtil.ToBool(makePrivateStr);

                    // This is an OR, so with MAKEPRIVATE on even an existing letter stored as not
                    // private opens with the box checked.
                    checkBox_ViewByMe.Checked = isMakePrivate || _private;
                }
            }
            catch (Exception ex)
            {
                // A failure part-way leaves the form showing whatever was filled in before it.
                SIHelper.Instance.LogException(ex);
            }
        }
        #endregion

        #region Local Methods
        /// <summary>
        /// Clears the Created and Modified display labels so that their designer placeholder text
        /// does not appear in Save As New mode.
        /// </summary>
        private void PopulateLabelText()
        {
            try
            {
                this.Icon = Resources.ezlogo;
                if (_callingButton == 1)
                    this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SAVEAS_DLG);
                else
                    this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SAVE_DLG);

                label_TemplateName.Text = ResourceHelper.FRM_LBL_LETTER_TITLE;
                label_Keyword.Text = ResourceHelper.FRM_LBL_TXT_KEYWORD;
                label_LetterType.Text = ResourceHelper.FRM_LBL_TXT_LETTER_TYPE;
                checkBox_ViewByMe.Text = ResourceHelper.FRM_LBL_ONLY_VIEWABLEME;
                checkBox_ModifyByMe.Text = ResourceHelper.FRM_LBL_ONLY_MODIFICATIONME;

                groupBox_AddnlInfo.Text = ResourceHelper.FRM_GRPBOX_ADDITIONALINFO;
                label_CreatedOn.Text = ResourceHelper.FRM_LBL_CREATEDON;
                label_CreatedBy.Text = ResourceHelper.FRM_LBL_CREATEDBY;
                label_ModifiedOn.Text = ResourceHelper.FRM_LBL_MODIFIEDON;
                label_ModifiedBy.Text = ResourceHelper.FRM_LBL_MODIFIEDBY;
                label_CreatedOnDisp.Text = string.Empty;
                label_CreatedByDisp.Text = string.Empty; 
                label_ModifiedOnDisp.Text = string.Empty; 
                label_ModifiedByDisp.Text = string.Empty;

                button_Save.Text = ResourceHelper.FRM_BTN_TXT_SAVE;
                button_Cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Dates are parsed with DateTime.Parse and shown in the "MM/dd/yyyy h:mm tt" format. A
        /// string that fails to parse throws into the catch, so every field after it stays unset,
        /// including the keyword and both flags.
        /// </summary>
        private void PopulateReadOnlyFields()
        {
            try
            {
                if (_LetterDetails != null)
                {
                    _templateName = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_TITLE);
                    _letterTypeText = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_TYPETEXT);

                    string createdOn = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_CREATEDON);
                    if (!string.IsNullOrEmpty(createdOn))
                    {
                        // ToLocalTime treats a parsed value without a zone or offset as UTC and
                        // converts it to the machine's local time.
                        DateTime dtCreateOn = DateTime.Parse(createdOn);
                        label_CreatedOnDisp.Text = dtCreateOn.ToLocalTime().ToString("MM/dd/yyyy h:mm tt");
                    }
                    label_CreatedByDisp.Text = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_CREATEDBYTEXT);
                    string modifiedOn = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_MODIFIEDON);
                    if (!string.IsNullOrEmpty(modifiedOn))
                    {
                        DateTime dtModifiedOn = DateTime.Parse(modifiedOn);
                        label_ModifiedOnDisp.Text = dtModifiedOn.ToLocalTime().ToString("MM/dd/yyyy h:mm tt");
                    }
                    label_ModifiedByDisp.Text = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_MODIFIEDBYTEXT);
                    _keyword = _LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_KEYWORD);
                    _private = SmartUtil.ToBool(_LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_PRIVATE));
                    _modificationByMe = SmartUtil.ToBool(_LetterDetails.GetAttrValue(SmartBinderConstants.LetterSearch.COL_NODELETE));
                }
            }
            catch(Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a sorted keyword list with a blank first entry for "no keyword". If the lookup
        /// returns nothing, the method returns early, leaving only the blank entry and no
        /// selection.
        /// </summary>
        private void PopulateKeyword()
        {
            try
            {
                SmartObjectArray soKeyword = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.KEYWORDS);
                comboBox_Keyword.Items.Clear();
                comboBox_Keyword.Sorted = true;
                comboBox_Keyword.Items.Add(string.Empty);
                string selectedKeyword = string.Empty;

                if (SmartObjectArray.IsNullOrEmpty(soKeyword))
                    return;

                for (int count = 0; count < soKeyword.Count; count++)
                {
                    SmartObject soLookup = soKeyword.GetAt(count);
                    string strKeyword = soLookup.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);

                    // String.CompareTo is culture-sensitive, so the match follows the current
                    // culture's comparison rules.
                    if (_keyword.CompareTo(strKeyword) == 0)
                        selectedKeyword = strKeyword;

                    // Blank lookup values are skipped so that the list holds only the one blank
                    // entry added above.
                    if(!String.IsNullOrEmpty(strKeyword))
                        comboBox_Keyword.Items.Add(strKeyword);
                }
                // An empty keyword selects the blank entry at index 0; otherwise the stored
                // keyword is put into the edit text through SelectedText rather than by choosing a
                // list index.
                if (string.IsNullOrEmpty(_keyword))
                    comboBox_Keyword.SelectedIndex = 0;
                else if (!string.IsNullOrEmpty(_keyword))
                    comboBox_Keyword.SelectedText = _keyword;
                else
                    comboBox_Keyword.SelectedIndex = comboBox_Keyword.Items.IndexOf(selectedKeyword);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// The fields are updated before validation, so a rejected attempt still leaves them
        /// holding the current control values.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            try
            {
                _templateName = textBox_TemplateName.Text;
                _keyword = comboBox_Keyword.Text;
                _private = checkBox_ViewByMe.Checked;
                _modificationByMe = checkBox_ModifyByMe.Checked;
                // Only spaces are removed before the check, so a title of "   " is rejected, while
                // one made only of tabs passes.
                string checkValue = _templateName.Replace(" ", "");
                if (string.IsNullOrEmpty(checkValue))
                {
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_LETTER_TITLE_MANDATORY,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBox_TemplateName.Focus();
                    return;
                }
                // The OK result is what tells the caller to read the properties; Cancel leaves it
                // to ignore them.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// The button's DialogResult is also set to Cancel in the designer, so the click closes the
        /// dialog with Cancel either way.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Finds the lookup entry whose Id equals _letterType and takes its COL_KEYWORD value as
        /// display text; the first match wins. If no value is found, the enum name "SIGNATURE" is
        /// used, but an empty lookup returns before that fallback and can leave the label blank.
        /// </summary>
        private void GetLetterTypeText()
        {
            try
            {
                SmartObjectArray soLookup = _SIHelper.GetLookupValues(SmartBinderConstants.LookUpIds.LETTERTYPE);
                if (SmartObjectArray.IsNullOrEmpty(soLookup))
                    return;
                for (int count = 0; count < soLookup.Count; count++)
                {
                    SmartObject soLetterType = soLookup.GetAt(count);
                    if (soLetterType.Id == _letterType)
                    {
                        _letterTypeText = soLetterType.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
                        break;
                    }
                }
                _letterTypeText = string.IsNullOrEmpty(_letterTypeText) ? SmartBinderConstants.eLetterType.SIGNATURE.ToString() : _letterTypeText;
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }
        #endregion

        #region Clean up resources
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Save is the AcceptButton, so Enter runs the same title validation as a click. The Load
        /// handler is wired here under the name FormSaveReport_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.label_TemplateName = new System.Windows.Forms.Label();
            this.textBox_TemplateName = new System.Windows.Forms.TextBox();
            this.label_Keyword = new System.Windows.Forms.Label();
            this.comboBox_Keyword = new System.Windows.Forms.ComboBox();
            this.label_LetterTypeDisp = new System.Windows.Forms.Label();
            this.checkBox_ViewByMe = new System.Windows.Forms.CheckBox();
            this.checkBox_ModifyByMe = new System.Windows.Forms.CheckBox();
            this.label_Mandatory = new System.Windows.Forms.Label();
            this.groupBox_save = new System.Windows.Forms.GroupBox();
            this.label_LetterType = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_ModifiedByDisp = new System.Windows.Forms.Label();
            this.label_ModifiedOnDisp = new System.Windows.Forms.Label();
            this.label_CreatedOnDisp = new System.Windows.Forms.Label();
            this.label_ModifiedBy = new System.Windows.Forms.Label();
            this.label_CreatedByDisp = new System.Windows.Forms.Label();
            this.label_ModifiedOn = new System.Windows.Forms.Label();
            this.label_CreatedOn = new System.Windows.Forms.Label();
            this.label_CreatedBy = new System.Windows.Forms.Label();
            this.groupBox_AddnlInfo = new System.Windows.Forms.GroupBox();
            this.groupBox_save.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox_AddnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(194, 5);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(91, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(97, 5);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(91, 23);
            this.button_Save.TabIndex = 0;
            this.button_Save.Text = "&Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // label_TemplateName
            // 
            this.label_TemplateName.Location = new System.Drawing.Point(6, 22);
            this.label_TemplateName.Name = "label_TemplateName";
            this.label_TemplateName.Size = new System.Drawing.Size(114, 13);
            this.label_TemplateName.TabIndex = 10;
            this.label_TemplateName.Text = "Template Name";
            this.label_TemplateName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_TemplateName
            // 
            this.textBox_TemplateName.Location = new System.Drawing.Point(133, 17);
            this.textBox_TemplateName.Name = "textBox_TemplateName";
            this.textBox_TemplateName.Size = new System.Drawing.Size(235, 20);
            this.textBox_TemplateName.TabIndex = 0;
            // 
            // label_Keyword
            // 
            this.label_Keyword.Location = new System.Drawing.Point(31, 46);
            this.label_Keyword.Name = "label_Keyword";
            this.label_Keyword.Size = new System.Drawing.Size(94, 13);
            this.label_Keyword.TabIndex = 11;
            this.label_Keyword.Text = "Keyword";
            this.label_Keyword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Keyword
            // 
            this.comboBox_Keyword.FormattingEnabled = true;
            this.comboBox_Keyword.Location = new System.Drawing.Point(133, 43);
            this.comboBox_Keyword.Name = "comboBox_Keyword";
            this.comboBox_Keyword.Size = new System.Drawing.Size(235, 21);
            this.comboBox_Keyword.TabIndex = 2;
            // 
            // label_LetterTypeDisp
            // 
            this.label_LetterTypeDisp.AutoEllipsis = true;
            this.label_LetterTypeDisp.AutoSize = true;
            this.label_LetterTypeDisp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LetterTypeDisp.Location = new System.Drawing.Point(133, 70);
            this.label_LetterTypeDisp.Name = "label_LetterTypeDisp";
            this.label_LetterTypeDisp.Size = new System.Drawing.Size(72, 13);
            this.label_LetterTypeDisp.TabIndex = 5;
            this.label_LetterTypeDisp.Text = "Letter Type";
            this.label_LetterTypeDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_ViewByMe
            // 
            this.checkBox_ViewByMe.AutoSize = true;
            this.checkBox_ViewByMe.Location = new System.Drawing.Point(133, 110);
            this.checkBox_ViewByMe.Name = "checkBox_ViewByMe";
            this.checkBox_ViewByMe.Size = new System.Drawing.Size(163, 17);
            this.checkBox_ViewByMe.TabIndex = 4;
            this.checkBox_ViewByMe.Text = "Private (only viewable by me)";
            this.checkBox_ViewByMe.UseVisualStyleBackColor = true;
            // 
            // checkBox_ModifyByMe
            // 
            this.checkBox_ModifyByMe.AutoSize = true;
            this.checkBox_ModifyByMe.Location = new System.Drawing.Point(133, 129);
            this.checkBox_ModifyByMe.Name = "checkBox_ModifyByMe";
            this.checkBox_ModifyByMe.Size = new System.Drawing.Size(130, 17);
            this.checkBox_ModifyByMe.TabIndex = 5;
            this.checkBox_ModifyByMe.Text = "Only Modifiable by Me";
            this.checkBox_ModifyByMe.UseVisualStyleBackColor = true;
            // 
            // label_Mandatory
            // 
            this.label_Mandatory.AutoSize = true;
            this.label_Mandatory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Mandatory.ForeColor = System.Drawing.Color.Red;
            this.label_Mandatory.Location = new System.Drawing.Point(117, 20);
            this.label_Mandatory.Name = "label_Mandatory";
            this.label_Mandatory.Size = new System.Drawing.Size(13, 15);
            this.label_Mandatory.TabIndex = 31;
            this.label_Mandatory.Text = "*";
            // 
            // groupBox_save
            // 
            this.groupBox_save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_save.Controls.Add(this.label_TemplateName);
            this.groupBox_save.Controls.Add(this.textBox_TemplateName);
            this.groupBox_save.Controls.Add(this.label_Keyword);
            this.groupBox_save.Controls.Add(this.comboBox_Keyword);
            this.groupBox_save.Controls.Add(this.label_LetterTypeDisp);
            this.groupBox_save.Controls.Add(this.checkBox_ViewByMe);
            this.groupBox_save.Controls.Add(this.checkBox_ModifyByMe);
            this.groupBox_save.Controls.Add(this.label_Mandatory);
            this.groupBox_save.Controls.Add(this.label_LetterType);
            this.groupBox_save.Location = new System.Drawing.Point(12, 6);
            this.groupBox_save.Name = "groupBox_save";
            this.groupBox_save.Size = new System.Drawing.Size(383, 158);
            this.groupBox_save.TabIndex = 0;
            this.groupBox_save.TabStop = false;
            // 
            // label_LetterType
            // 
            this.label_LetterType.Location = new System.Drawing.Point(41, 70);
            this.label_LetterType.Name = "label_LetterType";
            this.label_LetterType.Size = new System.Drawing.Size(84, 13);
            this.label_LetterType.TabIndex = 20;
            this.label_LetterType.Text = "Letter Type";
            this.label_LetterType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Controls.Add(this.button_Save);
            this.panel1.Location = new System.Drawing.Point(12, 305);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(383, 32);
            this.panel1.TabIndex = 2;
            // 
            // label_ModifiedByDisp
            // 
            this.label_ModifiedByDisp.AutoSize = true;
            this.label_ModifiedByDisp.Location = new System.Drawing.Point(133, 101);
            this.label_ModifiedByDisp.Name = "label_ModifiedByDisp";
            this.label_ModifiedByDisp.Size = new System.Drawing.Size(62, 13);
            this.label_ModifiedByDisp.TabIndex = 3;
            this.label_ModifiedByDisp.Text = "Modified By";
            // 
            // label_ModifiedOnDisp
            // 
            this.label_ModifiedOnDisp.AutoSize = true;
            this.label_ModifiedOnDisp.Location = new System.Drawing.Point(133, 75);
            this.label_ModifiedOnDisp.Name = "label_ModifiedOnDisp";
            this.label_ModifiedOnDisp.Size = new System.Drawing.Size(55, 13);
            this.label_ModifiedOnDisp.TabIndex = 4;
            this.label_ModifiedOnDisp.Text = "Modify On";
            // 
            // label_CreatedOnDisp
            // 
            this.label_CreatedOnDisp.AutoSize = true;
            this.label_CreatedOnDisp.Location = new System.Drawing.Point(133, 23);
            this.label_CreatedOnDisp.Name = "label_CreatedOnDisp";
            this.label_CreatedOnDisp.Size = new System.Drawing.Size(61, 13);
            this.label_CreatedOnDisp.TabIndex = 5;
            this.label_CreatedOnDisp.Text = "Created On";
            // 
            // label_ModifiedBy
            // 
            this.label_ModifiedBy.Location = new System.Drawing.Point(28, 101);
            this.label_ModifiedBy.Name = "label_ModifiedBy";
            this.label_ModifiedBy.Size = new System.Drawing.Size(97, 13);
            this.label_ModifiedBy.TabIndex = 31;
            this.label_ModifiedBy.Text = "Modified By";
            this.label_ModifiedBy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedByDisp
            // 
            this.label_CreatedByDisp.AutoSize = true;
            this.label_CreatedByDisp.Location = new System.Drawing.Point(133, 49);
            this.label_CreatedByDisp.Name = "label_CreatedByDisp";
            this.label_CreatedByDisp.Size = new System.Drawing.Size(59, 13);
            this.label_CreatedByDisp.TabIndex = 2;
            this.label_CreatedByDisp.Text = "Created By";
            // 
            // label_ModifiedOn
            // 
            this.label_ModifiedOn.Location = new System.Drawing.Point(28, 75);
            this.label_ModifiedOn.Name = "label_ModifiedOn";
            this.label_ModifiedOn.Size = new System.Drawing.Size(97, 13);
            this.label_ModifiedOn.TabIndex = 30;
            this.label_ModifiedOn.Text = "Modified On";
            this.label_ModifiedOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedOn
            // 
            this.label_CreatedOn.Location = new System.Drawing.Point(22, 23);
            this.label_CreatedOn.Name = "label_CreatedOn";
            this.label_CreatedOn.Size = new System.Drawing.Size(103, 13);
            this.label_CreatedOn.TabIndex = 28;
            this.label_CreatedOn.Text = "Created On";
            this.label_CreatedOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_CreatedBy
            // 
            this.label_CreatedBy.Location = new System.Drawing.Point(25, 49);
            this.label_CreatedBy.Name = "label_CreatedBy";
            this.label_CreatedBy.Size = new System.Drawing.Size(100, 13);
            this.label_CreatedBy.TabIndex = 27;
            this.label_CreatedBy.Text = "Created By";
            this.label_CreatedBy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox_AddnlInfo
            // 
            this.groupBox_AddnlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedByDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedOnDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedOnDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedBy);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedByDisp);
            this.groupBox_AddnlInfo.Controls.Add(this.label_ModifiedOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedOn);
            this.groupBox_AddnlInfo.Controls.Add(this.label_CreatedBy);
            this.groupBox_AddnlInfo.Location = new System.Drawing.Point(12, 170);
            this.groupBox_AddnlInfo.Name = "groupBox_AddnlInfo";
            this.groupBox_AddnlInfo.Size = new System.Drawing.Size(383, 129);
            this.groupBox_AddnlInfo.TabIndex = 1;
            this.groupBox_AddnlInfo.TabStop = false;
            this.groupBox_AddnlInfo.Text = "Additional Info";
            // 
            // FormSaveSignature
            // 
            this.AcceptButton = this.button_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 343);
            this.Controls.Add(this.groupBox_save);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox_AddnlInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveSignature";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSaveReport";
            this.Load += new System.EventHandler(this.FormSaveReport_Load);
            this.groupBox_save.ResumeLayout(false);
            this.groupBox_save.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox_AddnlInfo.ResumeLayout(false);
            this.groupBox_AddnlInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Designer generated code
    }
}
