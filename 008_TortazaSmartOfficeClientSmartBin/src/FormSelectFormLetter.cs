/*
 * Shows letter records in a list view as a modal dialog and reports which one the user picks and
 * whether the default checkbox was ticked. The caller sets Records, and optionally SSInfo and
 * MarkDefaultVisible, before the form loads, because the Load handler reads them. Load sets up
 * columns from _SSInfo. It then writes category text and local-time dates into the records in
 * place and adds them to the list. OK or double-click stores the first selected row in
 * _SelectRecord and the checkbox state in _SetAsDefault, then closes with DialogResult.OK. Any
 * close saves the list view's customizable values through _SSInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder {

    /// <summary>
    /// FormSelectFormLetter class
    /// </summary>
    internal class FormSelectFormLetter : Form {

        #region Struct Variable

        // Records
        private SmartObjectArray _Records;

        // Selected Record
        private SmartObject _SelectRecord;

        // SSInfo
        private SSInfo _SSInfo;

        #endregion

        #region Ctor

        /// <summary>
        /// Sets the defaults the Load handler relies on: an empty record set, the Letters list
        /// layout, and a visible default checkbox.
        /// </summary>
        public FormSelectFormLetter() {
            InitializeComponent();

            // Constructor
            _Records = new SmartObjectArray();
            // Starts as an empty object rather than null, so SelectedRecord returns this object if
            // the dialog closes before any row is taken.
            _SelectRecord = new SmartObject();
            // Set SSInfo and initialize list
            _SSInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.Letters);
            //make by default visible
            _MarkDefaultVisible = true;
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Must be set before the form loads. Load changes these same objects by writing category
        /// text and converted dates into them, so the caller's records are changed too.
        /// </summary>
        public SmartObjectArray Records {
            set {
                _Records = value;
            }
        }

        /// <summary>
        /// Gets selected record
        /// </summary>
        public SmartObject SelectedRecord {
            get {
                return _SelectRecord;
            }
        }

        /// <summary>
        /// Set SSInfo object
        /// </summary>
        public SSInfo SSInfo {
            // Replaces the Letters layout chosen in the constructor; only useful before Load,
            // which builds the caption and columns from it.
            set {
                _SSInfo = value;
            }
        }
        #endregion

        #region Event Methods

        #region Button
        /// <summary>
        /// Invoked when "ok" button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_ok_Click(object sender, EventArgs e) {
            // ProcessSelectedRecord reports an empty selection with a message but gives no result.
            // The selection is therefore read again here to decide whether to keep the dialog
            // open.
            ProcessSelectedRecord();
            // Keep the dialog open when no letter is selected.
            if (SmartObjectArray.IsNullOrEmpty(UIHelper.Instance.GetSelectedRecords(listView_formletters))) {
                return;
            }
            // Read only on acceptance. When the dialog is cancelled, DefaultTemplate keeps the
            // field's default of false.
            _SetAsDefault = checkBox_MarkDefault.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Invoked when "cancel" button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
       
        #endregion Button
        #region ListView
        /// <summary>
        /// Invoked when column of lisview is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_formletters_ColumnClick(object sender, ColumnClickEventArgs e) {
            ListViewHelper.ListViewHeaderClick(sender as ListView, e);
        }

        /// <summary>
        /// Invoked when Item. of lisview is checked
        /// </summary>
        private void listView_formletters_ItemChecked(object sender, ItemCheckedEventArgs e) {
            ListViewHelper.ListViewItemChecked(sender as ListView, e, _SSInfo);
        }

        /// <summary>
        /// Invoked when item of lisview is double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_formletters_MouseDoubleClick(object sender, MouseEventArgs e) {

            // This path closes with OK without the second selection check the OK button makes.
            // With no row selected, the message shows and SelectedRecord keeps its earlier value.
            ProcessSelectedRecord();
            _SetAsDefault = checkBox_MarkDefault.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion ListView
        #region Form

        /// <summary>
        /// Invoked when dialog is being loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSelectFormLetter_Load(object sender, EventArgs e) {
            try {
                // Ended in the finally block, so the progress bar stops even when a step below
                // throws.
                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                //set the icon for this dialog
                this.Icon = Resources.ezlogo;
                // Set form caption
                Text = UIHelper.Instance.GetFormCaption(_SSInfo.Desc);

                // Set resource related data
                groupBox_main.Text = ResourceHelper.FRM_GBOX_TXT_SELECT_LETTER;
                checkBox_MarkDefault.Text = ResourceHelper.MSG_MARK_DEFAULT;
                button_ok.Text = ResourceHelper.FRM_BTN_TXT_OK;
                button_cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;
                // When the checkbox is hidden, the list is stretched to fill the group box. Say
                // MARGIN_OFFSET were 5: 255 - (205 + 20 + 10) = 20, so the list grows from 205 to
                // 225.
                if(!_MarkDefaultVisible) {
                    checkBox_MarkDefault.Visible = false; 
                    int tempHeight = groupBox_main.Height;
                    int tempHeight1 = listView_formletters.Height;
                    int tempHeight2 = listView_formletters.Location.Y;
                    int tempDiff = tempHeight - (tempHeight1 + tempHeight2 + Constants.MARGIN_OFFSET * 2);
                    listView_formletters.Height = tempHeight1 + tempDiff;  
                }
                UIHelper uiHelper = UIHelper.Instance;

                // Passed by ref, so the helper can replace the list view or the layout object.
                // Later code uses whatever it leaves in the fields.
                uiHelper.InitListView(ref listView_formletters, ref _SSInfo);
                Font forMShoppingFont = new Font(listView_formletters.Font.Name, listView_formletters.Font.Size + 1);
                listView_formletters.Font = forMShoppingFont;
                // Both derivation steps must run before AddToList so the rows show category text
                // and local dates. With no records, the list stays empty but keeps its columns.
                if (!SmartObjectArray.IsNullOrEmpty(_Records)) {
                    FillCategoryText();
                    UpdateDateField();
                    // Adding records to list
                    uiHelper.AddToList(_Records, listView_formletters, _SSInfo, false);
                }
            } catch (Exception x) {
                // Log the errors
                SIHelper.Instance.LogException(x);
            } finally {
                Util.ProgressBar.End();
                // Set focus. Fix for Outlook 2007 TopMost
                SmartUtil.SetFocus(Handle);
            }
        }
        /// <summary>
        /// Fills the category text in the grid.
        /// </summary>
        private void FillCategoryText() {
            // Maps each record's category id to the lookup keyword and stores it in the category
            // text column. If the lookup list is null or empty, the records are left untouched. An
            // exception stops the loop partway and is only logged, so earlier records keep their
            // new text.
            SIHelper siHelper = SIHelper.Instance;
            try {
                SmartObjectArray objLookupValues = siHelper.GetLookupValues(SmartBinderConstants.LookUpIds.CATEGORY);
                if (SmartObjectArray.IsNullOrEmpty(objLookupValues)) {
                    return;
                }
                int count = _Records.Count;
                for (int i = 0; i < count; i++) {
                    SmartObject objSearch = _Records.GetAt(i);
                    string ids = objSearch.GetAttrValue(LetterSearch.COL_CATEGORY);
                    string categorytext = string.Empty;
                    // A record whose id has no lookup entry gets an empty category text rather
                    // than keeping an old value.
                    SmartObject categoryText = objLookupValues.GetById(ids);
                    if (!SmartObject.IsNull(categoryText))
                        categorytext = categoryText.GetAttrValue(LookupSearch.COL_KEYWORD);
                    //set the category text
                    objSearch.SetAttrValue(LetterSearch.COL_CATEGORYTEXT, categorytext);
                }
            } catch (Exception x) {
                siHelper.LogException(x);
            }
        }
        /// <summary>
        /// Update data on Special field
        /// </summary>
        private void UpdateDateField() {
            // Rewrites the created-on and modified-on values of every record in place. An
            // exception ends the loop with the remaining records unconverted and is only logged.
            SIHelper siHelper = SIHelper.Instance;
            try {
                int count = _Records.Count;
                for (int i = 0; i < count;i++ ) {
                    SmartObject objSearch = _Records.GetAt(i);
                    //special handling for date
                    DateTime serverDateTime, localDateTime;
                    // A string without zone information parses as an unspecified kind, which
                    // ToLocalTime treats as UTC. E.g. 10:00 becomes 12:00 on a UTC+2 machine.
                    // Parsing and ToString both use the current culture. Because the records are
                    // changed in place, a second call would shift the times again. An empty or
                    // unreadable date is left as it came.
                    if (DateTime.TryParse(objSearch.GetAttrValue(LetterSearch.COL_CREATEDON), out serverDateTime)) {
                        localDateTime = serverDateTime.ToLocalTime();
                        objSearch.SetAttrValue(LetterSearch.COL_CREATEDON, localDateTime.ToString());
                    }
                    if (DateTime.TryParse(objSearch.GetAttrValue(LetterSearch.COL_MODIFIEDON), out serverDateTime)) {
                        localDateTime = serverDateTime.ToLocalTime();
                        objSearch.SetAttrValue(LetterSearch.COL_MODIFIEDON, localDateTime.ToString());
                    }
                }
            } catch (Exception x) {
                siHelper.LogException(x);
            }
        }
        #endregion Form method

        #endregion Event methods

        #region Internal method

        /// <summary>
        /// Check selected item and return
        /// </summary>
        private void ProcessSelectedRecord() {

            try {
                // Takes the selection from the list view, not from _Records, so a re-sorted list
                // still returns the row the user clicked.
                SmartObjectArray objSelectedRecords = UIHelper.Instance.GetSelectedRecords(listView_formletters);

                // Check records
                if (SmartObjectArray.IsNullOrEmpty(objSelectedRecords)) {

                    // Show message to user
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_RECORD_SELECTED, MessageBoxButtons.OK,
                                                     MessageBoxIcon.Asterisk);
                    return ;
                }
                // Only the first selected record is kept. The list view is built with MultiSelect
                // off, so normally there is just one.
                _SelectRecord = objSelectedRecords.GetAt(0);
            } catch (Exception x) {
                // Log the errors
                SIHelper.Instance.LogException(x);
            }
        }

        #endregion

        /// <summary>
        /// Runs on every close, OK or Cancel, so column changes made in the dialog are saved either
        /// way.
        /// </summary>
        private  void FormSelectFormLetter_FormClosing(object sender, FormClosingEventArgs e)
        {
            UIHelper.Instance.SaveCustomizableValues(ref listView_formletters, ref _SSInfo);
        }
        /// <summary>
        /// Read only in the Load handler, so changing it after the dialog is shown has no effect.
        /// </summary>
        private bool _MarkDefaultVisible;
        private bool _SetAsDefault;

        /// <summary>
        /// Set false before showing to hide the checkbox and give its space to the list.
        /// </summary>
        public bool MarkDefaultVisible
        {
            set { _MarkDefaultVisible = value; }
        }

        /// <summary>
        /// True only when the checkbox was ticked at the moment the letter was accepted.
        /// </summary>
        public bool DefaultTemplate
        {
            get { return _SetAsDefault; }
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        private GroupBox groupBox_main;
        private ListView listView_formletters;
        private Panel panel_buttons;
        private Button button_cancel;
        private Button button_ok;
        private CheckBox checkBox_MarkDefault;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The designer container is disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent() {
            this.groupBox_main = new GroupBox();
            this.checkBox_MarkDefault = new CheckBox();
            this.listView_formletters = new ListView();
            this.panel_buttons = new Panel();
            this.button_cancel = new Button();
            this.button_ok = new Button();
            this.groupBox_main.SuspendLayout();
            this.panel_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_main
            // 
            this.groupBox_main.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBox_main.Controls.Add(this.checkBox_MarkDefault);
            this.groupBox_main.Controls.Add(this.listView_formletters);
            this.groupBox_main.Location = new Point(4, 6);
            this.groupBox_main.Name = "groupBox_main";
            this.groupBox_main.Size = new Size(683, 255);
            this.groupBox_main.TabIndex = 0;
            this.groupBox_main.TabStop = false;
            this.groupBox_main.Text = "Select a Letter to Insert / Open";
            // 
            // checkBox_MarkDefault
            // 
            this.checkBox_MarkDefault.AutoSize = true;
            this.checkBox_MarkDefault.Location = new Point(7, 232);
            this.checkBox_MarkDefault.Name = "checkBox_MarkDefault";
            this.checkBox_MarkDefault.Size = new Size(241, 17);
            this.checkBox_MarkDefault.TabIndex = 1;
            this.checkBox_MarkDefault.Text = "Make this letter the default when word opens.";
            this.checkBox_MarkDefault.UseVisualStyleBackColor = true;
            // 
            // listView_formletters
            // 
            this.listView_formletters.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.listView_formletters.FullRowSelect = true;
            this.listView_formletters.GridLines = true;
            this.listView_formletters.Location = new Point(7, 20);
            this.listView_formletters.MultiSelect = false;
            this.listView_formletters.Name = "listView_formletters";
            this.listView_formletters.ShowItemToolTips = true;
            this.listView_formletters.Size = new Size(670, 205);
            this.listView_formletters.TabIndex = 0;
            this.listView_formletters.UseCompatibleStateImageBehavior = false;
            this.listView_formletters.View = View.Details;
            this.listView_formletters.MouseDoubleClick += new MouseEventHandler(this.listView_formletters_MouseDoubleClick);
            this.listView_formletters.ItemChecked += new ItemCheckedEventHandler(this.listView_formletters_ItemChecked);
            this.listView_formletters.ColumnClick += new ColumnClickEventHandler(this.listView_formletters_ColumnClick);
            // 
            // panel_buttons
            // 
            this.panel_buttons.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel_buttons.Controls.Add(this.button_cancel);
            this.panel_buttons.Controls.Add(this.button_ok);
            this.panel_buttons.Location = new Point(4, 269);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new Size(683, 34);
            this.panel_buttons.TabIndex = 1;
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = AnchorStyles.Bottom;
            this.button_cancel.Location = new Point(345, 8);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new Size(75, 23);
            this.button_cancel.TabIndex = 1;
            this.button_cancel.Text = "&Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
            // 
            // button_ok
            // 
            this.button_ok.Anchor = AnchorStyles.Bottom;
            this.button_ok.Location = new Point(264, 8);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(75, 23);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = "&OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // FormSelectFormLetter
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(692, 307);
            this.Controls.Add(this.panel_buttons);
            this.Controls.Add(this.groupBox_main);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectFormLetter";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Form Letters List";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormSelectFormLetter_Load);
            this.FormClosing += new FormClosingEventHandler(this.FormSelectFormLetter_FormClosing);
            this.groupBox_main.ResumeLayout(false);
            this.groupBox_main.PerformLayout();
            this.panel_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
