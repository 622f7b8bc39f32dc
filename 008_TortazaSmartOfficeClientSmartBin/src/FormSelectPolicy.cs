/*
 * Shows policy records in a modal dialog and returns the row the user picks. Load widens the form
 * to fit the policy columns, sets up the list view from the Policies layout and adds the records
 * the caller supplied. OK and double-click both go through ProcessSelectedRecord, and the dialog
 * closes with DialogResult.OK only when it returns true. After that the caller reads
 * SelectedRecord. Unlike the letter dialog, nothing is saved when the form closes and the records
 * are shown unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder {

    /// <summary>
    /// FormSelectPolicy class
    /// </summary>
    internal class FormSelectPolicy : Form {

        #region Struct Variable

        // Records
        private SmartObjectArray _Records;

        // Selected Record
        private SmartObject _SelectRecord;

        // SSInfo
        private SSInfo _SSInfo;

        #endregion Structure Variable

        #region Method

        /// <summary>
        /// The layout is always Policies here; there is no setter to replace it.
        /// </summary>
        public FormSelectPolicy() {
            InitializeComponent();

            // Constructor
            _Records = new SmartObjectArray();
            // Starts as an empty object rather than null, so SelectedRecord still returns an
            // object after a cancel.
            _SelectRecord = new SmartObject();
            _SSInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.Policies);
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Sets records to show
        /// </summary>
        public SmartObjectArray Records {
            // Must be set before the form loads, because only the Load handler adds records to the
            // list.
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
        #endregion

        #region Event Methods

        #region Button
        /// <summary>
        /// Invoked when "ok" button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_ok_Click(object sender, EventArgs e) {
            // A false result means no row was selected and the message was shown, so the dialog
            // stays open for another try.
            if (ProcessSelectedRecord()) {
                DialogResult = DialogResult.OK;
                Close();
            }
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
        /// Invoked when column of SoSearch lisview is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_formpolicy_ColumnClick(object sender, ColumnClickEventArgs e) {
            ListViewHelper.ListViewHeaderClick(sender as ListView, e);
        }

        /// <summary>
        /// Invoked when item of SoSearch lisview is double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_formpolicy_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (ProcessSelectedRecord()) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion ListView

        #region Form

        /// <summary>
        /// Invoked when FormSelectPolicy is loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSelectPolicy_Load(object sender, EventArgs e) {
            try {
                //set the icon for this dialog
                this.Icon = Resources.ezlogo;
                // The picture box stretches this image over its fixed 115 by 208 area.
                pictureBox_policy.Image = Image.FromHbitmap(Resources.LetterSum.GetHbitmap());
                // Set form caption
                Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_SELECT_POLICY_DLG);

                // Set resource related data
                groupBox_main.Text = ResourceHelper.FRM_GBOX_TXT_SELECT_POLICY;
                button_ok.Text = ResourceHelper.FRM_BTN_TXT_OK;
                button_cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;

                // Calculate Sum of SSwidth + offset
                var surplusWidth = this.Bounds.Width -
                                   listView_formpolicy.Bounds.Width + SmartBinderConstants.Constants.MARGIN_OFFSET * 7 ;
                // The surplus covers everything in the form besides the list, plus seven margins.
                // Say the form were 640 wide, the list 484 and MARGIN_OFFSET 5: surplus = 640 -
                // 484 + 35 = 191. Column widths summing to 600 then give 791.
                var inWidth = _SSInfo.GetSSWidth() + surplusWidth;

                // Check Calculated value and width and resize the columns
                if (inWidth < Screen.PrimaryScreen.Bounds.Width) {
                    // Only applied when the result fits the primary screen; otherwise the designer
                    // width stays. The list is anchored left and right, so it widens with the
                    // form.
                    this.Width = inWidth;
                    Util.SmartUtil.CenterScreen(this);
                }

                UIHelper uiHelper = UIHelper.Instance;

                // Runs after the resize so the columns are built against the final list width.
                uiHelper.InitListView(ref listView_formpolicy, ref _SSInfo);

                Font forMShoppingFont = new Font(listView_formpolicy.Font.Name, listView_formpolicy.Font.Size + 1);
                listView_formpolicy.Font = forMShoppingFont;

                if (!SmartObjectArray.IsNullOrEmpty(_Records)) {

                    // Adding records to list
                    uiHelper.AddToList(_Records, listView_formpolicy, _SSInfo, false);
                }
            } catch (Exception x) {
                // Log the errors
                SIHelper.Instance.LogException(x);
            } finally {
                // Set focus. Fix for Outlook 2007 TopMost
                SmartUtil.SetFocus(Handle);
            }
        }
        #endregion Form method

        #endregion Event methods

        #region Internal method

        /// <summary>
        /// Check selected item and return
        /// </summary>
        /// <returns>True on success</returns>
        private bool ProcessSelectedRecord() {

            try {
                SmartObjectArray objSelectedRecords = UIHelper.Instance.GetSelectedRecords(listView_formpolicy);

                // Check records
                if (SmartObjectArray.IsNullOrEmpty(objSelectedRecords)) {

                    // Show message to user
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_RECORD_SELECTED, MessageBoxButtons.OK,
                                                     MessageBoxIcon.Asterisk);
                    // Tells the callers to keep the dialog open.
                    return false;
                }
                // Only the first selected record is kept. MultiSelect is off, so normally there is
                // only one.
                _SelectRecord = objSelectedRecords.GetAt(0);
            } catch (Exception x) {
                // Log the errors
                SIHelper.Instance.LogException(x);
            }
            // Also reached after a logged exception, so the dialog then closes with OK and
            // SelectedRecord keeps its earlier value.
            return true;
        }

        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        private GroupBox groupBox_main;
        private ListView listView_formpolicy;
        private Panel panel_buttons;
        private Button button_cancel;
        private Button button_ok;
        private PictureBox pictureBox_policy;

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
            this.listView_formpolicy = new ListView();
            this.panel_buttons = new Panel();
            this.button_cancel = new Button();
            this.button_ok = new Button();
            this.pictureBox_policy = new PictureBox();
            this.groupBox_main.SuspendLayout();
            this.panel_buttons.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_policy)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_main
            // 
            this.groupBox_main.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBox_main.Controls.Add(this.listView_formpolicy);
            this.groupBox_main.Location = new Point(124, 6);
            this.groupBox_main.Name = "groupBox_main";
            this.groupBox_main.Size = new Size(497, 215);
            this.groupBox_main.TabIndex = 1;
            this.groupBox_main.TabStop = false;
            this.groupBox_main.Text = "Select Policy";
            // 
            // listView_formpolicy
            // 
            this.listView_formpolicy.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.listView_formpolicy.FullRowSelect = true;
            this.listView_formpolicy.GridLines = true;
            this.listView_formpolicy.Location = new Point(7, 20);
            this.listView_formpolicy.MultiSelect = false;
            this.listView_formpolicy.Name = "listView_formpolicy";
            this.listView_formpolicy.Size = new Size(484, 189);
            this.listView_formpolicy.TabIndex = 0;
            this.listView_formpolicy.UseCompatibleStateImageBehavior = false;
            this.listView_formpolicy.View = View.Details;
            this.listView_formpolicy.MouseDoubleClick += new MouseEventHandler(this.listView_formpolicy_MouseDoubleClick);
            this.listView_formpolicy.ColumnClick += new ColumnClickEventHandler(this.listView_formpolicy_ColumnClick);
            // 
            // panel_buttons
            // 
            this.panel_buttons.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel_buttons.Controls.Add(this.button_cancel);
            this.panel_buttons.Controls.Add(this.button_ok);
            this.panel_buttons.Location = new Point(3, 229);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new Size(618, 34);
            this.panel_buttons.TabIndex = 2;
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = AnchorStyles.Bottom;
            this.button_cancel.Location = new Point(313, 8);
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
            this.button_ok.Location = new Point(232, 8);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(75, 23);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = "&OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // pictureBox_policy
            // 
            this.pictureBox_policy.Location = new Point(3, 12);
            this.pictureBox_policy.Name = "pictureBox_policy";
            this.pictureBox_policy.Size = new Size(115, 208);
            this.pictureBox_policy.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_policy.TabIndex = 3;
            this.pictureBox_policy.TabStop = false;
            // 
            // FormSelectPolicy
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(627, 265);
            this.Controls.Add(this.pictureBox_policy);
            this.Controls.Add(this.panel_buttons);
            this.Controls.Add(this.groupBox_main);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectPolicy";
            this.Text = "Form Select Policy";
            this.Load += new EventHandler(this.FormSelectPolicy_Load);
            this.groupBox_main.ResumeLayout(false);
            this.panel_buttons.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox_policy)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
