/*
 * Letter search dialog. On load it fills the keyword and purpose combo boxes from lookup values
 * while a progress bar runs. On Search it joins the entered filters into one expression string
 * through SIHelper's expression builders. The caller sets ModeInsert and ReportLetter before
 * showing the dialog and reads SearchExpression after it closes with OK. _purposeMap is filled
 * during loading and translates a purpose's display text back into the Id used in the expression.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartBinder.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	internal class FormSearchFormLetters : System.Windows.Forms.Form
	{
        #region Variables
        
        //Start: Hashtables
        private            Hashtable                _purposeMap                         = null;
        //End  : Hashtables

        //Start: Controls
        private System.Windows.Forms.GroupBox       groupBox_search;
        private System.Windows.Forms.Label          label_purpose;
        private System.Windows.Forms.Label          label_keyword;
        private System.Windows.Forms.Label          label_title;
        private System.Windows.Forms.ComboBox       comboBox_purpose;
        private System.Windows.Forms.ComboBox       comboBox_keyword;
        private System.Windows.Forms.TextBox        textBox_title;
        private System.Windows.Forms.Panel          panel1;
        private System.Windows.Forms.Button         button_close;
        private System.Windows.Forms.Button         button_search;
        private System.Windows.Forms.PictureBox     pictureBox_lettersearch;
        //End  : Controls

        //Start: Value holders
        private            string                   _searchExpression                 = string.Empty;
        /// <summary>
        /// Set through ModeInsert. When true and ReportLetter is false, the type filter accepts
        /// type 2 or type 5.
        /// </summary>
        private            bool                     _modeInsert                         = false;
        /// <summary>
        /// Set through ReportLetter; it takes precedence over _modeInsert and restricts the type
        /// filter to the REPORT letter type.
        /// </summary>
        private            bool                     _reportLetter                     = false;
        //End  : Value holders

        private System.ComponentModel.IContainer components = null;

        #endregion Variables

        #region Properties
        /// <summary>
        /// Filled only by the Search button; if the dialog is cancelled before any search, it stays
        /// empty.
        /// </summary>
        public string SearchExpression
        {
            get { return _searchExpression; }
        }

        public bool ModeInsert
        {
            set { _modeInsert = value; }
        }

        public bool ReportLetter
        {
            set { _reportLetter = value; }
        }

        #endregion

		#region		Constructor/Dispose

		public FormSearchFormLetters()
		{
			InitializeComponent();
			_modeInsert = false;
			
			_purposeMap = new Hashtable();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion		

		#region		Event Handlers
		
		private void button_close_Click(object sender, System.EventArgs e)
		{
			// Cancel tells the caller to ignore SearchExpression.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void button_search_Click(object sender, System.EventArgs e)
		{
            SIHelper                                si         = SIHelper.Instance;
			try
			{
				// Title and keyword go through entity replacement before being embedded in the
				// expression. Purpose does not, because it is swapped for an Id below.
				string                                title                         = SmartUtil.ReplaceSpeclCharsByEntityRef(textBox_title.Text);
				string                                keyword                     = SmartUtil.ReplaceSpeclCharsByEntityRef(comboBox_keyword.Text);
				string                                purpose                     = comboBox_purpose.Text;
									
				//Letters that would be searched are not private ones (private could be 0 or 1) whose originalId is null
				_searchExpression = si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_ORIGINALID, string.Empty, "isnull");

				// Every search starts with three ANDed conditions: originalId is null, private
				// below 2, and the type condition chosen below.
				_searchExpression += si.GetSIAnd();
				_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_PRIVATE, "2", "lt");

				_searchExpression += si.GetSIAnd();
				//Type being either 2(Application) or 5(Both Application&Memo)
				if(_reportLetter)
				{
					//type 100 is Report Letter
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TYPE, Convert.ToString((int)SmartBinderConstants.eLetterType.REPORT), "eq");
				}
				else if(_modeInsert)
				{
					//this is in order to show Memos &(or) Applications in the search
					_searchExpression += "<condition>";
					// Literal condition markup is placed around the two type tests, so the OR'd
					// pair forms one nested term among the ANDed ones.
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TYPE, Convert.ToString(2), "eq");
					_searchExpression += si.GetSIOr();
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TYPE, Convert.ToString(5), "eq");
					_searchExpression += "</condition>";
				}
				else
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TYPE, Convert.ToString(2), "eq");
                //title
				if(!string.IsNullOrEmpty(title))
				{
					_searchExpression += si.GetSIAnd();
					// Title is a prefix match and keyword a substring match. For example, title
					// "Offer" becomes like "Offer%", and keyword "tax" becomes like "%tax%".
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TITLE, title + "%", "like");
				}
                //keyword
				if(!string.IsNullOrEmpty(keyword))
				{
					_searchExpression += si.GetSIAnd();
					_searchExpression += si.GetSIExpr(SmartBinderConstants.LetterSearch.COL_KEYWORD, "%" + keyword + "%", "like");
				}
                //purpose
				if(!string.IsNullOrEmpty(purpose))
				{
					// The purpose combo is a DropDownList, so its text is one of the loaded items.
					// The map turns that text into the lookup Id, compared against the column
					// qualified with the letter system table name.
					purpose = (string) _purposeMap[purpose];
					string                        purposeColName = SmartBinderConstants.LetterSearch.TBL_NAME_LETTERSYSTEM + "." + SmartBinderConstants.LetterSearch.COL_PURPOSE;
					
					_searchExpression += si.GetSIAnd();
					_searchExpression += si.GetSIExpr(purposeColName, purpose, "eq");
				}
			}
			catch(Exception ex) { si.LogException(ex); }
			// Runs even after a logged exception, so the dialog still returns OK with whatever was
			// appended before the failure.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void FormSearchFormLetters_Load(object sender, System.EventArgs e)
		{
            SIHelper                                        si = SIHelper.Instance;
			try
			{
				try
				{
					// The inner catch logs setup errors. The outer finally ends the progress bar
					// and refocuses the dialog whether or not setup succeeded.
					ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
					this.Icon							= Resources.ezlogo;
					this.Text							= UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SEARCH_DLG);
					groupBox_search.Text				= ResourceHelper.FRM_GBOX_TXT_SEARCH;
					label_title.Text					= ResourceHelper.FRM_LBL_LETTER_TITLE;
					label_purpose.Text					= ResourceHelper.FRM_LBL_TXT_PURPOSE;
					label_keyword.Text					= ResourceHelper.FRM_LBL_TXT_KEYWORD;
					button_close.Text					= ResourceHelper.FRM_BTN_TXT_CLOSE;
					button_search.Text					= ResourceHelper.FRM_BTN_TXT_SEARCH;
					pictureBox_lettersearch.Image       = Image.FromHbitmap(Resources.LetterSearch.GetHbitmap());

					PopulateKeyword();
					PopulatePurpose();
				}
				catch(Exception ex) { si.LogException(ex); }
			}
			finally { ProgressBar.End(); SmartUtil.SetFocus(this.Handle); }
		}

		/// <summary>
		/// Populate the Keyword Combo
		/// </summary>
		private void PopulateKeyword()
		{
			try
			{
                SIHelper                            si         = SIHelper.Instance;
                SmartObjectArray                    soArray      = si.GetLookupValues(SmartBinderConstants.LookUpIds.KEYWORDS);

				comboBox_keyword.Items.Clear();
				// With Sorted on, the blank entry sorts before every non-empty one, so index 0
				// stays the "no keyword filter" choice.
				comboBox_keyword.Sorted = true;
				comboBox_keyword.Items.Add(string.Empty); //empty in the first row
				
				// With no lookup values the method returns before setting SelectedIndex, leaving
				// only the blank item.
				if(SmartObjectArray.IsNullOrEmpty(soArray)) return;
				
				for(int i = 0; i < soArray.Count; i++)
				{
					SmartObject                       currKeyword = soArray.GetAt(i);					
					string                            keyword       = currKeyword.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
					
					if(!string.IsNullOrEmpty(keyword))
						comboBox_keyword.Items.Add(keyword);
				}
				comboBox_keyword.SelectedIndex = 0;	
			}
			catch(Exception ex) { SIHelper.Instance.LogException(ex); }
		}

		/// <summary>
		/// Populate the Purpose Combo
		/// </summary>
		private void PopulatePurpose()
		{
			try
			{
                SIHelper                            si         = SIHelper.Instance;
                SmartObjectArray                    soArray      = si.GetLookupValues(SmartBinderConstants.LookUpIds.PURPOSE);

				// Map and items are cleared together, so a reload does not keep entries from an
				// earlier fill.
				_purposeMap.Clear();
				comboBox_purpose.Items.Clear();
				comboBox_purpose.Sorted = true;
				comboBox_purpose.Items.Add(string.Empty); //empty in the first row
				
				if(SmartObjectArray.IsNullOrEmpty(soArray)) return;
				
				for(int i = 0; i < soArray.Count; i++)
				{
					SmartObject                       currPurpose = soArray.GetAt(i);					
					// Purposes are read from the same COL_KEYWORD attribute as keywords, with the
					// object's Id as the value stored in the map.
					string                            purpose       = currPurpose.GetAttrValue(SmartBinderConstants.LookupSearch.COL_KEYWORD);
					string                            purposeId   = currPurpose.Id;
					
					if(!string.IsNullOrEmpty(purpose))
					{	
						comboBox_purpose.Items.Add(purpose);
						// The item is added to the combo before the map entry. Hashtable.Add
						// throws on a duplicate display text, which the catch logs, leaving later
						// purposes unloaded and no selection set.
						_purposeMap.Add(purpose, purposeId);
					}
				}
				comboBox_purpose.SelectedIndex = 0;	
			}
			catch(Exception ex) { SIHelper.Instance.LogException(ex); }
		}

		private void comboBox_DropDown(object sender, System.EventArgs e)
		{
			// Shared by both combos' DropDown events, it passes the sender to
			// Display.AdjustcomboBoxWidth by ref before the list opens; errors are logged.
			try { ComboBox comboBox = (ComboBox) sender; Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.AdjustcomboBoxWidth(ref comboBox); }
			catch(Exception ex) { SIHelper.Instance.LogException(ex); }
		}
		#endregion		

		#region		Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox_search = new System.Windows.Forms.GroupBox();
			this.label_purpose = new System.Windows.Forms.Label();
			this.label_keyword = new System.Windows.Forms.Label();
			this.label_title = new System.Windows.Forms.Label();
			this.comboBox_purpose = new System.Windows.Forms.ComboBox();
			this.comboBox_keyword = new System.Windows.Forms.ComboBox();
			this.textBox_title = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button_close = new System.Windows.Forms.Button();
			this.button_search = new System.Windows.Forms.Button();
			this.pictureBox_lettersearch = new System.Windows.Forms.PictureBox();
			this.groupBox_search.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_lettersearch)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_search
			// 
			this.groupBox_search.Controls.Add(this.label_purpose);
			this.groupBox_search.Controls.Add(this.label_keyword);
			this.groupBox_search.Controls.Add(this.label_title);
			this.groupBox_search.Controls.Add(this.comboBox_purpose);
			this.groupBox_search.Controls.Add(this.comboBox_keyword);
			this.groupBox_search.Controls.Add(this.textBox_title);
			this.groupBox_search.Location = new System.Drawing.Point(136, 8);
			this.groupBox_search.Name = "groupBox_search";
			this.groupBox_search.Size = new System.Drawing.Size(328, 132);
			this.groupBox_search.TabIndex = 0;
			this.groupBox_search.TabStop = false;
			this.groupBox_search.Text = "Search";
			// 
			// label_purpose
			// 
			this.label_purpose.Location = new System.Drawing.Point(4, 85);
			this.label_purpose.Name = "label_purpose";
			this.label_purpose.Size = new System.Drawing.Size(96, 13);
			this.label_purpose.TabIndex = 6;
			this.label_purpose.Text = "Purpose";
			this.label_purpose.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_keyword
			// 
			this.label_keyword.Location = new System.Drawing.Point(4, 57);
			this.label_keyword.Name = "label_keyword";
			this.label_keyword.Size = new System.Drawing.Size(96, 13);
			this.label_keyword.TabIndex = 5;
			this.label_keyword.Text = "Keyword";
			this.label_keyword.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_title
			// 
			this.label_title.Location = new System.Drawing.Point(4, 31);
			this.label_title.Name = "label_title";
			this.label_title.Size = new System.Drawing.Size(96, 13);
			this.label_title.TabIndex = 4;
			this.label_title.Text = "Title";
			this.label_title.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBox_purpose
			// 
			this.comboBox_purpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_purpose.FormattingEnabled = true;
			this.comboBox_purpose.Location = new System.Drawing.Point(106, 82);
			this.comboBox_purpose.Name = "comboBox_purpose";
			this.comboBox_purpose.Size = new System.Drawing.Size(213, 21);
			this.comboBox_purpose.TabIndex = 3;
			this.comboBox_purpose.DropDown += new System.EventHandler(this.comboBox_DropDown);
			// 
			// comboBox_keyword
			// 
			this.comboBox_keyword.FormattingEnabled = true;
			this.comboBox_keyword.Location = new System.Drawing.Point(106, 54);
			this.comboBox_keyword.Name = "comboBox_keyword";
			this.comboBox_keyword.Size = new System.Drawing.Size(213, 21);
			this.comboBox_keyword.TabIndex = 2;
			this.comboBox_keyword.DropDown += new System.EventHandler(this.comboBox_DropDown);
			// 
			// textBox_title
			// 
			this.textBox_title.Location = new System.Drawing.Point(106, 27);
			this.textBox_title.Name = "textBox_title";
			this.textBox_title.Size = new System.Drawing.Size(213, 20);
			this.textBox_title.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.button_close);
			this.panel1.Controls.Add(this.button_search);
			this.panel1.Location = new System.Drawing.Point(9, 145);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(455, 34);
			this.panel1.TabIndex = 1;
			// 
			// button_close
			// 
			this.button_close.Location = new System.Drawing.Point(221, 9);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(75, 23);
			this.button_close.TabIndex = 1;
			this.button_close.Text = "&Close";
			this.button_close.UseVisualStyleBackColor = true;
			this.button_close.Click += new System.EventHandler(this.button_close_Click);
			// 
			// button_search
			// 
			this.button_search.Location = new System.Drawing.Point(140, 9);
			this.button_search.Name = "button_search";
			this.button_search.Size = new System.Drawing.Size(75, 23);
			this.button_search.TabIndex = 0;
			this.button_search.Text = "&Search";
			this.button_search.UseVisualStyleBackColor = true;
			this.button_search.Click += new System.EventHandler(this.button_search_Click);
			// 
			// pictureBox_lettersearch
			// 
			this.pictureBox_lettersearch.Location = new System.Drawing.Point(9, 14);
			this.pictureBox_lettersearch.Name = "pictureBox_lettersearch";
			this.pictureBox_lettersearch.Size = new System.Drawing.Size(125, 125);
			this.pictureBox_lettersearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox_lettersearch.TabIndex = 2;
			this.pictureBox_lettersearch.TabStop = false;
			// 
			// FormSearchFormLetters
			// 
			this.AcceptButton = this.button_search;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(468, 184);
			this.Controls.Add(this.pictureBox_lettersearch);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBox_search);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSearchFormLetters";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormLetters";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormSearchFormLetters_Load);
			this.groupBox_search.ResumeLayout(false);
			this.groupBox_search.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_lettersearch)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
