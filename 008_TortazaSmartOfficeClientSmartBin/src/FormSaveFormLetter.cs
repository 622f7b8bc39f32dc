/*
 * A modal dialog that collects save details for a letter: a title, a keyword, a category, a
 * purpose, private and solicitation flags, mark-final, print-using-editor and the letter type. The
 * caller sets ContactName, LetterType, Title, Private and NewLetter before showing it. The
 * constructor asks the server whether the office requires SEC WORM compliance. Load then fills the
 * captions, shows or hides the rows, shrinks the form and fills the lookup combo boxes. Save
 * copies the controls back into fields, which the caller reads through the getters once the dialog
 * returns OK.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartBinder.Util;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	/// <summary>
	/// Summary description for FormSaveFormLetter.
	/// </summary>
	internal class FormSaveFormLetter : Form
	{
        #region Designer Variables
        
        private GroupBox groupBox_save;
        private Label label_Purpose;
        private ComboBox comboBox_purpose;
        private Label label_Category;
        private Label label_Keyword;
        private Label label_Title;
        private ComboBox comboBox_category;
        private ComboBox comboBox_keyword;
        private TextBox textBox_title;
        private Panel panel1;
        private Button button_cancel;
        private Button button_save;
        private CheckBox checkBox_solicitation;
        private CheckBox checkBox_private;
        private Label label_ContactName;
        private Label label_ContactNameLabel;
        private Label label_DocType;
        private Label label_DocTypeLabel;
        private RadioButton radio_ContactLetter;
        private RadioButton radio_FormLetter;
        private Panel panel_LetterType;
        private CheckBox checkBox_markfinal;
        private CheckBox checkBox_PrintUsingEditor;
        #endregion

		#region Class Member Declaration
		/// <summary>
		/// Set only by GetSECWORMCompliance. It gates whether the mark-final checkbox is shown and
		/// whether MarkFinal can ever be true.
		/// </summary>
		private bool _SECWORMCompliance;
		private string _contactName;
		/// <summary>
		/// Holds an ELetterTypes value as a numeric string. Load parses it with Convert.ToInt32,
		/// and Save may overwrite it from the radio buttons.
		/// </summary>
		private string _letterType;
		private string _letterTypeText;
		private string _title;
		private string _keyword;
		private string _category;
		private string _purpose;
		private bool _private;
		private bool _solicitation;
		private bool _markFinal;
		private bool _newLetter;
		private bool _printUsingEditor;

		SIHelper _oSIHelper = SIHelper.Instance;

		/// <summary>
		/// Maps each category keyword shown in comboBox_category to its lookup Id, so Save can
		/// return the Id rather than the display text. _purposeMap does the same for purposes.
		/// </summary>
		Hashtable _categoryMap;
		Hashtable _purposeMap;
		private System.ComponentModel.IContainer components = null;
		#endregion
        
        #region Class Properties
		/// <summary>
		/// Write-only. It must be set before the form loads, because Load and
		/// UpdateMarkFinalCheckbox use an empty name to hide the contact row and keep mark-final
		/// disabled.
		/// </summary>
		public string ContactName
		{
			set{_contactName = value;}
		}

		public string LetterType
		{
			get{return _letterType;}
			set{
					_letterType = value;
				}
		}

		public string Title
		{
			get{return _title;}
			set{_title = value;}
		}

		public string Keyword
		{
			get{return _keyword;}
		}

		public string Category
		{
			get{return _category;}
		}

		public string Purpose
		{
			get{return _purpose;}
		}

		public bool Private
		{
			get{return _private;}
			set{_private = value;}
		}

		public bool Solicitation
		{
			get{return _solicitation;}
		}

		public bool MarkFinal
		{
			get{return _markFinal;}
		}

		public bool NewLetter
		{
			get{return _newLetter;}
			set{_newLetter = value;}
		}
        /// <summary>
        /// Whether the letter is to be printed using the editor
        /// </summary>
        public bool PrintUsingEditor
        {
            get { return _printUsingEditor; }
        }
        #endregion

        #region Constructor
		public FormSaveFormLetter()
		{
            
			InitializeComponent();
		
			_SECWORMCompliance = false;
			_contactName = string.Empty;
			_letterType = string.Empty;
			_letterTypeText = string.Empty;
			_title = string.Empty;
			_keyword = string.Empty;
			_category = string.Empty;
			_purpose = string.Empty;
			_private = false;
			_solicitation = false;
			_markFinal = false;
            _newLetter = false;
            _printUsingEditor = false;

			_categoryMap = new Hashtable();
			_purposeMap = new Hashtable();

			// This runs in the constructor, so the server round trip happens before Load, and the
			// flag is ready when UpdateMarkFinalCheckbox first runs.
			GetSECWORMCompliance();

            
            
		}
        #endregion

        #region Events
		private void button_save_Click(object sender, EventArgs e)
		{
			try
			{
                _title = textBox_title.Text;
                _keyword = comboBox_keyword.Text;
                // The combo text is the display keyword, which is looked up back to its Id. If the
                // text is not a key, for example when no categories were loaded and the text is
                // empty, the Hashtable indexer yields null.
                _category = (string)_categoryMap[comboBox_category.Text];
                _purpose = (string)_purposeMap[comboBox_purpose.Text];

                _private = checkBox_private.Checked;
                _solicitation = checkBox_solicitation.Checked;

                // Without WORM compliance the checkbox is hidden, so any leftover checked state is
                // ignored here.
                _markFinal = _SECWORMCompliance ? checkBox_markfinal.Checked : false;
                //added for new checkbox to print using Editor or not
                _printUsingEditor=checkBox_PrintUsingEditor.Checked;
                // The panel is visible only when the incoming type was below FormLetter. In every
                // other case the caller's LetterType is returned unchanged.
                if (panel_LetterType.Visible == true)
                {
                    int docVal = radio_FormLetter.Checked ? (int)ELetterTypes.FormLetter : (int)ELetterTypes.ContactLetter;
                    _letterType = System.Convert.ToString(docVal);
                }

                // Only spaces are stripped, so a title of "   " becomes "" and is rejected, while
                // a title made only of tabs passes.
                string check_val = _title.Replace(" ", "");

                if (string.IsNullOrEmpty(check_val))
				{
					UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_SAVE_TITLE,
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					textBox_title.Focus();
					return;
				}

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch(Exception ex)
			{
				// If anything above throws, DialogResult is never set to OK, so the dialog stays
				// open and the caller sees no result.
				_oSIHelper.LogException(ex);
			}
		}

		private void button_cancel_Click(object sender, EventArgs e)
		{
            // The designer also sets this button's DialogResult and makes it the form's
            // CancelButton, so pressing Escape ends up here as well.
            DialogResult = DialogResult.Cancel;
            Close();
		}
		
		private void FormSaveFormLetter_Load(object sender, EventArgs e)
		{

            this.Icon = Resources.ezlogo;
            this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SAVE_DLG);
			label_Title.Text = ResourceHelper.FRM_LBL_TXT_TITLE;
			label_Keyword.Text = ResourceHelper.FRM_LBL_TXT_KEYWORD;
			label_Category.Text = ResourceHelper.FRM_LBL_TXT_CATEGORY;
			label_Purpose.Text = ResourceHelper.FRM_LBL_TXT_PURPOSE;
            label_ContactNameLabel.Text = ResourceHelper.FRM_LBL_TXT_CONTACT;
            label_DocTypeLabel.Text = ResourceHelper.FRM_LBL_TXT_LETTER_TYPE;
			radio_ContactLetter.Text = ResourceHelper.FRM_RADIO_TXT_SAVE_TO_CONTACT_LETTER_LOG;
			radio_FormLetter.Text = ResourceHelper.FRM_RADIO_TXT_SAVE_AS_FORM_LETTER;
			checkBox_solicitation.Text = ResourceHelper.FRM_CHECKBOX_TXT_SOLICITATION;
			checkBox_private.Text = ResourceHelper.FRM_CHECKBOX_TXT_PRIVATE;
			checkBox_markfinal.Text = ResourceHelper.FRM_CHECKBOX_TXT_MARKFINAL;
			button_save.Text = ResourceHelper.FRM_BTN_TXT_SAVE;
			button_cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;

            if (!(string.IsNullOrEmpty(_title)))
				textBox_title.Text = _title;

            // The caption depends on which document viewer the user opted for.
            if (_oSIHelper.GetDocumentViewerOpted() == SmartBinderConstants.eDocumentViewer.MicrosoftWord)
                checkBox_PrintUsingEditor.Text = ResourceHelper.FRM_CHECKBOX_TXT_PRINT_USINGWORD;
            else
                checkBox_PrintUsingEditor.Text = ResourceHelper.FRM_CHECKBOX_TXT_PRINT_USINGSMARTWORD;
			try
			{
				if(!(string.IsNullOrEmpty(_letterType)))
					GetLetterTypeText();

				// An empty LetterType leaves docType at 0, which is below FormLetter, so the user
				// is offered the radio choice. A non-numeric LetterType makes Convert.ToInt32
				// throw. Everything after that is then skipped, including filling the combo boxes,
				// and only the finally block runs.
				int docType = 0;

                if (!(string.IsNullOrEmpty(_letterType)))
					docType = Convert.ToInt32(_letterType);

				if (docType < (int)ELetterTypes.FormLetter)
				{
					panel_LetterType.Visible = true;
					label_DocTypeLabel.Visible = false;
					label_DocType.Visible = false;
				}
				else
				{
					panel_LetterType.Visible = false;
					label_DocTypeLabel.Visible = true;
					label_DocType.Visible = true;
					label_DocType.Text = _letterTypeText;
				}

                // These letter types, or a missing contact name, force a form letter with the
                // contact row hidden. Setting radio_FormLetter.Checked here raises
                // radio_FormLetter_CheckedChanged, which applies its private-checkbox rules before
                // the lines below run.
                if ((docType == (int)ELetterTypes.Notes) || (docType == (int)ELetterTypes.Voucher) ||
                    (docType == (int)ELetterTypes.Certificate) || (docType == (int)ELetterTypes.FlashDialog) ||
                    (docType == (int)ELetterTypes.NewBusiness) || (string.IsNullOrEmpty(_contactName)))
				{
					label_ContactName.Visible = false;
					label_ContactNameLabel.Visible = false;
					radio_FormLetter.Checked = true;
					panel_LetterType.Enabled = false;
					checkBox_markfinal.Enabled = false;
                    checkBox_PrintUsingEditor.Enabled = true;
				}
				else
				{
					label_ContactName.Text = _contactName;
					radio_ContactLetter.Checked = true;
					panel_LetterType.Enabled = true;
					checkBox_PrintUsingEditor.Enabled = false;
				}

				// Each hidden row removes 20 pixels. For example, with the contact row hidden, the
				// type label shown and the panel hidden, the height drops by 40, and the type
				// labels move up into the contact row's place.
				int height = this.Size.Height;
				if (!label_ContactName.Visible)
				{
					height -= 20;
					label_DocType.Location = new Point(label_DocType.Location.X, label_ContactName.Location.Y);
					label_DocTypeLabel.Location = new Point(label_DocTypeLabel.Location.X, label_ContactNameLabel.Location.Y);
				}

				if (!label_DocType.Visible)
					height -= 20;

				if (!panel_LetterType.Visible)
					height -= 20;

				this.Size = new Size(this.Size.Width, height);



				// The combo boxes are filled only after the layout is settled.
				// UpdateMarkFinalCheckbox runs last so that it sees the final radio state and any
				// title that was prefilled.
				PopulateKeyword();
				PopulateCategory();
				PopulatePurpose();
                UpdateMarkFinalCheckbox();
				
                // New notes get the same private-checkbox rules as the form-letter radio handler.
                // HIDEPRIVATE hides the box. Otherwise MAKEPRIVATE or the caller's Private value
                // decides whether the box starts checked.
                if (docType == (int)ELetterTypes.Notes)
                {
                    if (_newLetter)
                    {
                        string hidePrivate = SOConfig.Instance.GetConfigTagValue(SOConfigTags.HIDEPRIVATE);
                        bool hidePrivateConfg = SmartUtil.ToBool(hidePrivate);


                        if (hidePrivateConfg)
                            checkBox_private.Visible = false;
                        else
                            checkBox_private.Visible = true;


                        if (!hidePrivateConfg)
                        {
                            string makePrivate = SOConfig.Instance.GetConfigTagValue(SOConfigTags.MAKEPRIVATE);
                            bool makePrivateConf = SmartUtil.ToBool(makePrivate);

                            checkBox_private.Checked = (makePrivateConf || _private);
                        }
                    }
                }
                string soliciationFlag = SOConfig.Instance.GetConfigTagValue(SOConfigTags.SOLICITATION);
                bool HideSolicitationConfg = SmartUtil.ToBool(soliciationFlag);
                // The solicitation checkbox is shown only when the SOLICITATION config value
                // converts to true.
                checkBox_solicitation.Visible = HideSolicitationConfg;
            }
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
            }
            finally
            {
                // This runs even after a logged exception, so the dialog still takes focus.
                SmartUtil.SetFocus(this.Handle);
            }
		}
        #endregion

		#region Private Members

		/// <summary>
		/// Searches the LETTERTYPE lookup linearly for the entry whose Id equals _letterType and
		/// keeps its keyword as the display text. If no entry matches, _letterTypeText stays empty
		/// and the type label shows blank.
		/// </summary>
		private void GetLetterTypeText()
		{
			try
			{
				SmartObjectArray soa = _oSIHelper.GetLookupValues( LookUpIds.LETTERTYPE);
                if (SmartObjectArray.IsNullOrEmpty(soa))
					return;
				else
				{
					for(int i = 0; i < soa.Count; i++)
					{
						SmartObject so = soa.GetAt(i);
						if (so.Id == _letterType)
						{
							_letterTypeText = so.GetAttrValue(LookupSearch.COL_KEYWORD);
							break;
						}

					}
				}
			}
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
			}
		}


		private void PopulateKeyword()
		{
			try
			{
				SmartObjectArray soa = _oSIHelper.GetLookupValues( LookUpIds.KEYWORDS);
				comboBox_keyword.Items.Clear();
				comboBox_keyword.Sorted = true;
				// With Sorted on, the blank entry sorts to index 0, so SelectedIndex 0 leaves the
				// keyword empty by default. The box is not a drop-down list, so free text can
				// still be typed.
				comboBox_keyword.Items.Add(string.Empty);
                if (SmartObjectArray.IsNullOrEmpty(soa))
					return;

				for(int i = 0; i < soa.Count; i++)
				{
					SmartObject so = soa.GetAt(i);
					string keyWord = so.GetAttrValue(LookupSearch.COL_KEYWORD);
					if (!(string.IsNullOrEmpty(keyWord)))
						comboBox_keyword.Items.Add(keyWord);
				}
				comboBox_keyword.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
			}

		}

		/// <summary>
		/// Categories keep the server's order, since Sorted is not set, and the first one is
		/// preselected. A duplicate keyword makes Hashtable.Add throw, the exception is logged, and
		/// the remaining categories are not added.
		/// </summary>
		private void PopulateCategory()
		{
			try
			{
				SmartObjectArray soa = _oSIHelper.GetLookupValues(LookUpIds.CATEGORY);
				comboBox_category.Items.Clear();
				if (SmartObjectArray.IsNullOrEmpty(soa))
					return;
				for(int i = 0; i < soa.Count; i++)
				{
					SmartObject so = soa.GetAt(i);
					string keyWord = so.GetAttrValue(LookupSearch.COL_KEYWORD);
					string id = so.Id;
					comboBox_category.Items.Add(keyWord);
					_categoryMap.Add(keyWord, id);
				}
				comboBox_category.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
			}
		}

		/// <summary>
		/// Purposes are sorted, so the preselected index 0 is the alphabetically first purpose
		/// rather than the first one returned. Duplicate keywords behave as they do in
		/// PopulateCategory.
		/// </summary>
		private void PopulatePurpose()
		{
			try
			{
				SmartObjectArray soa = _oSIHelper.GetLookupValues(LookUpIds.PURPOSE);
				comboBox_purpose.Items.Clear();
				comboBox_purpose.Sorted = true;
				if (SmartObjectArray.IsNullOrEmpty(soa))
					return;
				for(int i = 0; i < soa.Count; i++)
				{
					SmartObject so = soa.GetAt(i);
					string keyWord = so.GetAttrValue(LookupSearch.COL_KEYWORD);
					string id = so.Id;
					comboBox_purpose.Items.Add(keyWord);
					_purposeMap.Add(keyWord, id);
				}
				comboBox_purpose.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
			}
		}

		/// <summary>
		/// Sends an OfficeSearch request for the current office and reads only the first returned
		/// row. Only the exact string "1" turns compliance on. An empty result, any other value or
		/// an exception leaves it false.
		/// </summary>
		private void GetSECWORMCompliance()
		{
			try
			{
				_SECWORMCompliance = false;

				XmlNode reqDoc = _oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.OfficeSearch);
				_oSIHelper.SetNodeValue(reqDoc, OfficeSearch.xpathOfficeId, _oSIHelper.SOOfficeIdTxt);

				SmartObjectArray soa = _oSIHelper.ProcessRequest(reqDoc, SIRequestResponseIds.OfficeSearch);

                if (!(SmartObjectArray.IsNullOrEmpty(soa)))
				{
					string secWORM = soa.GetAt(0).GetAttrValue(OfficeSearch.COL_SECWORMCOMP);

					if (!(string.IsNullOrEmpty(secWORM)))
					{
						if (secWORM.Equals("1"))
							_SECWORMCompliance = true;
					}
				}
			}
			catch(Exception ex)
			{
				_oSIHelper.LogException(ex);
			}
		}

		#endregion

        #region webserivce
        /// <summary>
        /// Cheksbox Event on Radio BUtton Select Change
        /// </summary>
        private void radio_FormLetter_CheckedChanged(object sender, EventArgs e)
        {
            // This runs for both checking and unchecking, because a radio group raises
            // CheckedChanged on the button that lost the check as well.
            UpdateMarkFinalCheckbox();
            if (radio_FormLetter.Checked == true)
            {
                string hidePrivate = SOConfig.Instance.GetConfigTagValue(SOConfigTags.HIDEPRIVATE);
                bool hidePrivateConfg = SmartUtil.ToBool(hidePrivate);

                if (hidePrivateConfg)
                    checkBox_private.Visible = false;
                else
                    checkBox_private.Visible = true;

                if (!hidePrivateConfg)
                {
                    string makePrivate = SOConfig.Instance.GetConfigTagValue(SOConfigTags.MAKEPRIVATE);
                    bool makePrivateConf = false;

                    // The value is read with the same helper the Load path uses.
                    if (!string.IsNullOrEmpty(makePrivate))
                        makePrivateConf = SmartUtil.ToBool(makePrivate);

                    checkBox_private.Checked = (makePrivateConf || _private);
                }
                // When the server lacks this column, the checkbox keeps whatever enabled state it
                // already had.
                if (_oSIHelper.HasCol_Letter_UsePrintEditor)
                    checkBox_PrintUsingEditor.Enabled = true;
            }
            else
            {
                // A contact letter cannot carry print-using-editor, so the box is cleared as well
                // as disabled, and Save reads it as false.
                checkBox_PrintUsingEditor.Checked = false;
                checkBox_PrintUsingEditor.Enabled = false;
            }

        }

        private void radio_ContactLetter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radio_ContactLetter.Checked == true)
                {

                }

            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }
        #endregion

		#region Mark Final
        private void textBox_title_TextChanged(object sender, EventArgs e)
		{
            UpdateMarkFinalCheckbox();
		}

		/// <summary>
		/// Shows mark-final only under WORM compliance. It is enabled only when there is a contact
		/// name, the contact-letter radio is checked and the title is non-empty. In every other
		/// case it is unchecked and disabled. It is called from Load, the form-letter radio handler
		/// and every title edit. A title made only of spaces counts as non-empty here.
		/// </summary>
		private void UpdateMarkFinalCheckbox()
		{
			try
			{
				this.checkBox_markfinal.Visible = _SECWORMCompliance;
				if (!(_SECWORMCompliance))
					return;


				bool carriers = false;

                if (!(string.IsNullOrEmpty(_contactName)) && (radio_ContactLetter.Checked == true))
					carriers = (string.IsNullOrEmpty(textBox_title.Text)) ? false : true;
				else
					carriers = false;

				if (!(carriers))
				{
					this.checkBox_markfinal.Checked = false;
					this.checkBox_markfinal.Enabled = false;
				}
				else
					this.checkBox_markfinal.Enabled = true;
			}
			catch (Exception ex)
			{
				_oSIHelper.LogException(ex);
			}

		}
		#endregion

        #region Windows Form Designer generated code

        #region Dispose
        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox_save = new System.Windows.Forms.GroupBox();
            this.checkBox_PrintUsingEditor = new System.Windows.Forms.CheckBox();
            this.checkBox_markfinal = new System.Windows.Forms.CheckBox();
            this.panel_LetterType = new System.Windows.Forms.Panel();
            this.radio_FormLetter = new System.Windows.Forms.RadioButton();
            this.radio_ContactLetter = new System.Windows.Forms.RadioButton();
            this.label_DocType = new System.Windows.Forms.Label();
            this.checkBox_solicitation = new System.Windows.Forms.CheckBox();
            this.label_DocTypeLabel = new System.Windows.Forms.Label();
            this.checkBox_private = new System.Windows.Forms.CheckBox();
            this.label_ContactName = new System.Windows.Forms.Label();
            this.label_Purpose = new System.Windows.Forms.Label();
            this.label_ContactNameLabel = new System.Windows.Forms.Label();
            this.comboBox_purpose = new System.Windows.Forms.ComboBox();
            this.label_Category = new System.Windows.Forms.Label();
            this.label_Keyword = new System.Windows.Forms.Label();
            this.label_Title = new System.Windows.Forms.Label();
            this.comboBox_category = new System.Windows.Forms.ComboBox();
            this.comboBox_keyword = new System.Windows.Forms.ComboBox();
            this.textBox_title = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_cancel = new System.Windows.Forms.Button();
            this.button_save = new System.Windows.Forms.Button();
            this.groupBox_save.SuspendLayout();
            this.panel_LetterType.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_save
            // 
            this.groupBox_save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox_save.Controls.Add(this.checkBox_PrintUsingEditor);
            this.groupBox_save.Controls.Add(this.checkBox_markfinal);
            this.groupBox_save.Controls.Add(this.panel_LetterType);
            this.groupBox_save.Controls.Add(this.label_DocType);
            this.groupBox_save.Controls.Add(this.checkBox_solicitation);
            this.groupBox_save.Controls.Add(this.label_DocTypeLabel);
            this.groupBox_save.Controls.Add(this.checkBox_private);
            this.groupBox_save.Controls.Add(this.label_ContactName);
            this.groupBox_save.Controls.Add(this.label_Purpose);
            this.groupBox_save.Controls.Add(this.label_ContactNameLabel);
            this.groupBox_save.Controls.Add(this.comboBox_purpose);
            this.groupBox_save.Controls.Add(this.label_Category);
            this.groupBox_save.Controls.Add(this.label_Keyword);
            this.groupBox_save.Controls.Add(this.label_Title);
            this.groupBox_save.Controls.Add(this.comboBox_category);
            this.groupBox_save.Controls.Add(this.comboBox_keyword);
            this.groupBox_save.Controls.Add(this.textBox_title);
            this.groupBox_save.Location = new System.Drawing.Point(13, 12);
            this.groupBox_save.Name = "groupBox_save";
            this.groupBox_save.Size = new System.Drawing.Size(458, 257);
            this.groupBox_save.TabIndex = 0;
            this.groupBox_save.TabStop = false;
            // 
            // checkBox_PrintUsingEditor
            // 
            this.checkBox_PrintUsingEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_PrintUsingEditor.AutoSize = true;
            this.checkBox_PrintUsingEditor.Location = new System.Drawing.Point(87, 212);
            this.checkBox_PrintUsingEditor.Name = "checkBox_PrintUsingEditor";
            this.checkBox_PrintUsingEditor.Size = new System.Drawing.Size(357, 17);
            this.checkBox_PrintUsingEditor.TabIndex = 9;
            this.checkBox_PrintUsingEditor.Text = "Accommodate Special Layout and Formatting in Microsoft Office Word";
            this.checkBox_PrintUsingEditor.UseVisualStyleBackColor = true;
            // 
            // checkBox_markfinal
            // 
            this.checkBox_markfinal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_markfinal.AutoSize = true;
            this.checkBox_markfinal.Location = new System.Drawing.Point(87, 232);
            this.checkBox_markfinal.Name = "checkBox_markfinal";
            this.checkBox_markfinal.Size = new System.Drawing.Size(193, 17);
            this.checkBox_markfinal.TabIndex = 10;
            this.checkBox_markfinal.Text = "Mark this document final (read-only)";
            this.checkBox_markfinal.UseVisualStyleBackColor = true;
            // 
            // panel_LetterType
            // 
            this.panel_LetterType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel_LetterType.Controls.Add(this.radio_FormLetter);
            this.panel_LetterType.Controls.Add(this.radio_ContactLetter);
            this.panel_LetterType.Location = new System.Drawing.Point(78, 166);
            this.panel_LetterType.Name = "panel_LetterType";
            this.panel_LetterType.Size = new System.Drawing.Size(366, 20);
            this.panel_LetterType.TabIndex = 6;
            // 
            // radio_FormLetter
            // 
            this.radio_FormLetter.AutoSize = true;
            this.radio_FormLetter.Location = new System.Drawing.Point(243, 2);
            this.radio_FormLetter.Name = "radio_FormLetter";
            this.radio_FormLetter.Size = new System.Drawing.Size(120, 17);
            this.radio_FormLetter.TabIndex = 1;
            this.radio_FormLetter.TabStop = true;
            this.radio_FormLetter.Text = "Save as Form Letter";
            this.radio_FormLetter.UseVisualStyleBackColor = true;
            this.radio_FormLetter.CheckedChanged += new System.EventHandler(this.radio_FormLetter_CheckedChanged);
            // 
            // radio_ContactLetter
            // 
            this.radio_ContactLetter.AutoSize = true;
            this.radio_ContactLetter.Location = new System.Drawing.Point(9, 2);
            this.radio_ContactLetter.Name = "radio_ContactLetter";
            this.radio_ContactLetter.Size = new System.Drawing.Size(156, 17);
            this.radio_ContactLetter.TabIndex = 0;
            this.radio_ContactLetter.TabStop = true;
            this.radio_ContactLetter.Text = "Save to Contact Letter Log ";
            this.radio_ContactLetter.UseVisualStyleBackColor = true;
            this.radio_ContactLetter.CheckedChanged += new System.EventHandler(this.radio_ContactLetter_CheckedChanged);
            // 
            // label_DocType
            // 
            this.label_DocType.AutoEllipsis = true;
            this.label_DocType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_DocType.Location = new System.Drawing.Point(84, 144);
            this.label_DocType.Name = "label_DocType";
            this.label_DocType.Size = new System.Drawing.Size(273, 20);
            this.label_DocType.TabIndex = 5;
            this.label_DocType.Text = "Document Type";
            this.label_DocType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_solicitation
            // 
            this.checkBox_solicitation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_solicitation.AutoSize = true;
            this.checkBox_solicitation.Location = new System.Drawing.Point(321, 192);
            this.checkBox_solicitation.Name = "checkBox_solicitation";
            this.checkBox_solicitation.Size = new System.Drawing.Size(77, 17);
            this.checkBox_solicitation.TabIndex = 8;
            this.checkBox_solicitation.Text = "Solicitation";
            this.checkBox_solicitation.UseVisualStyleBackColor = true;
            // 
            // label_DocTypeLabel
            // 
            this.label_DocTypeLabel.Location = new System.Drawing.Point(4, 148);
            this.label_DocTypeLabel.Name = "label_DocTypeLabel";
            this.label_DocTypeLabel.Size = new System.Drawing.Size(70, 13);
            this.label_DocTypeLabel.TabIndex = 20;
            this.label_DocTypeLabel.Text = "Letter Type";
            this.label_DocTypeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBox_private
            // 
            this.checkBox_private.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_private.AutoSize = true;
            this.checkBox_private.Location = new System.Drawing.Point(87, 191);
            this.checkBox_private.Name = "checkBox_private";
            this.checkBox_private.Size = new System.Drawing.Size(59, 17);
            this.checkBox_private.TabIndex = 7;
            this.checkBox_private.Text = "Private";
            this.checkBox_private.UseVisualStyleBackColor = true;
            // 
            // label_ContactName
            // 
            this.label_ContactName.AutoEllipsis = true;
            this.label_ContactName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ContactName.Location = new System.Drawing.Point(84, 124);
            this.label_ContactName.Name = "label_ContactName";
            this.label_ContactName.Size = new System.Drawing.Size(273, 20);
            this.label_ContactName.TabIndex = 4;
            this.label_ContactName.Text = "Contact Name";
            this.label_ContactName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Purpose
            // 
            this.label_Purpose.Location = new System.Drawing.Point(4, 100);
            this.label_Purpose.Name = "label_Purpose";
            this.label_Purpose.Size = new System.Drawing.Size(70, 13);
            this.label_Purpose.TabIndex = 14;
            this.label_Purpose.Text = "Purpose";
            this.label_Purpose.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ContactNameLabel
            // 
            this.label_ContactNameLabel.Location = new System.Drawing.Point(4, 128);
            this.label_ContactNameLabel.Name = "label_ContactNameLabel";
            this.label_ContactNameLabel.Size = new System.Drawing.Size(70, 13);
            this.label_ContactNameLabel.TabIndex = 18;
            this.label_ContactNameLabel.Text = "Contact";
            this.label_ContactNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_purpose
            // 
            this.comboBox_purpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_purpose.FormattingEnabled = true;
            this.comboBox_purpose.Location = new System.Drawing.Point(87, 97);
            this.comboBox_purpose.Name = "comboBox_purpose";
            this.comboBox_purpose.Size = new System.Drawing.Size(357, 21);
            this.comboBox_purpose.TabIndex = 3;
            // 
            // label_Category
            // 
            this.label_Category.Location = new System.Drawing.Point(4, 73);
            this.label_Category.Name = "label_Category";
            this.label_Category.Size = new System.Drawing.Size(70, 13);
            this.label_Category.TabIndex = 12;
            this.label_Category.Text = "Category";
            this.label_Category.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Keyword
            // 
            this.label_Keyword.Location = new System.Drawing.Point(4, 46);
            this.label_Keyword.Name = "label_Keyword";
            this.label_Keyword.Size = new System.Drawing.Size(70, 13);
            this.label_Keyword.TabIndex = 11;
            this.label_Keyword.Text = "Keyword";
            this.label_Keyword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Title
            // 
            this.label_Title.Location = new System.Drawing.Point(4, 21);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(70, 13);
            this.label_Title.TabIndex = 10;
            this.label_Title.Text = "Title";
            this.label_Title.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_category
            // 
            this.comboBox_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_category.FormattingEnabled = true;
            this.comboBox_category.Location = new System.Drawing.Point(87, 70);
            this.comboBox_category.Name = "comboBox_category";
            this.comboBox_category.Size = new System.Drawing.Size(357, 21);
            this.comboBox_category.TabIndex = 2;
            // 
            // comboBox_keyword
            // 
            this.comboBox_keyword.FormattingEnabled = true;
            this.comboBox_keyword.Location = new System.Drawing.Point(87, 43);
            this.comboBox_keyword.Name = "comboBox_keyword";
            this.comboBox_keyword.Size = new System.Drawing.Size(357, 21);
            this.comboBox_keyword.TabIndex = 1;
            // 
            // textBox_title
            // 
            this.textBox_title.Location = new System.Drawing.Point(87, 17);
            this.textBox_title.Name = "textBox_title";
            this.textBox_title.Size = new System.Drawing.Size(357, 20);
            this.textBox_title.TabIndex = 0;
            this.textBox_title.TextChanged += new System.EventHandler(this.textBox_title_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.button_cancel);
            this.panel1.Controls.Add(this.button_save);
            this.panel1.Location = new System.Drawing.Point(13, 272);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 36);
            this.panel1.TabIndex = 1;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(232, 10);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 1;
            this.button_cancel.Text = "&Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // button_save
            // 
            this.button_save.Location = new System.Drawing.Point(151, 10);
            this.button_save.Name = "button_save";
            this.button_save.Size = new System.Drawing.Size(75, 23);
            this.button_save.TabIndex = 0;
            this.button_save.Text = "&Save";
            this.button_save.UseVisualStyleBackColor = true;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // FormSaveFormLetter
            // 
            this.AcceptButton = this.button_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(483, 316);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox_save);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveFormLetter";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Form Letter";
            this.Load += new System.EventHandler(this.FormSaveFormLetter_Load);
            this.groupBox_save.ResumeLayout(false);
            this.groupBox_save.PerformLayout();
            this.panel_LetterType.ResumeLayout(false);
            this.panel_LetterType.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
