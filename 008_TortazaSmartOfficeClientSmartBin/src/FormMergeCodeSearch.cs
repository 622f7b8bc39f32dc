/*
 * A dialog that lets the user pick one merge code or field code from a searchable list. On load it
 * gathers every entry from the helper's merge code and field code tables into one hashtable keyed
 * by name. It then fills a two-column list with each name and its help text. Typing in the
 * look-for box filters that list. OK or a double-click stores the chosen entry, which callers read
 * through SearchResult once the dialog has returned OK. Each handler logs its exceptions rather
 * than letting them escape.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    internal class FormMergeCodeSearch : Form
    {
        #region Members
        private SIHelper _SIHelper = SIHelper.Instance;
        /// <summary>
        /// Maps each code name to its SmartObject. InitForm fills it once, and RefreshMCList only
        /// reads it. Each list item's Tag holds its name so the OK handler can look the object up
        /// here.
        /// </summary>
        private Hashtable _HTMCList;
        //this will hold the selected merge code.
        private SmartObject _SelectedMergeCode = null;
        #endregion

        /// <summary>
        /// Null until OK is pressed with an item selected, so it stays null after Close or a
        /// cancelled dialog.
        /// </summary>
        public SmartObject SearchResult
        {
            get { return _SelectedMergeCode; }
        }
        #region Ctor
        public FormMergeCodeSearch()
        {
            InitializeComponent();
            _HTMCList = new Hashtable();
        }
        #endregion

        private void button_ok_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK returns without setting DialogResult, so the dialog stays
            // open.
            if (listView_MCList.SelectedItems.Count == 0)
                return;
            // The designer sets MultiSelect to false, so index 0 is the only possible selection.
            _SelectedMergeCode = (SmartObject)_HTMCList[listView_MCList.SelectedItems[0].Tag];
            // When the form is shown with ShowDialog, setting DialogResult closes it and hands
            // this value back to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormMergeCodeSearch_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.ezlogo;

                this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_MERGECODE_SEARCH_DLG);

                label_lookfor.Text = ResourceHelper.FRM_LBL_TXT_LOOKFOR;
                button_close.Text = ResourceHelper.FRM_BTN_TXT_CLOSE;
                button_ok.Text = ResourceHelper.FRM_BTN_TXT_INSERT;

                InitForm();

                Util.SmartUtil.CenterParent(this); 
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void InitForm()
        {
            try
            {
                // Worked example, assuming a 17-pixel scroll bar and a margin of 5: cxFixed is 27.
                // The 490-pixel list then gets columns of 463*45/100 = 208 and 463*55/100 = 254,
                // and integer division leaves one pixel unused.
                int cxFixed = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth + Constants.MARGIN_OFFSET * 2; //start with margin and the count.

                listView_MCList.Columns.Add(ResourceHelper.SS_CC_MERGECODE, (listView_MCList.Width - cxFixed) * 45 / 100);
                listView_MCList.Columns.Add(ResourceHelper.SS_CC_DESCRIPTION, (listView_MCList.Width - cxFixed) * 55 / 100);
                // Ascending sorting orders rows by name, because Hashtable enumeration order is
                // unspecified.
                listView_MCList.Sorting = SortOrder.Ascending;
                listView_MCList.HideSelection = false;

                listView_MCList.Items.Clear();
                _HTMCList.Clear();

                // Must run before the loop below, which reads the keys it adds.
                GetAllMCList();
                IEnumerator ie = _HTMCList.Keys.GetEnumerator();
                string strMC = string.Empty;
                string strMCHelp = string.Empty;
                while (ie.MoveNext())
                {
                    strMC = (string)ie.Current;
                    ListViewItem lvi = listView_MCList.Items.Add(strMC);
                    lvi.Tag = strMC;
                    SmartObject soMCDetails = (SmartObject)_HTMCList[strMC];
                    strMCHelp = soMCDetails.GetAttrValue(MCSearchAll.COL_HELP);
                    lvi.SubItems.Add(strMCHelp);
                }

                // Only RefreshMCList re-enables OK, once a filter produces at least one match.
                if (listView_MCList.Items.Count > 0)
                {
                    listView_MCList.Items[0].Selected = true;
                    listView_MCList.Items[0].Focused = true;
                }
                else
                {
                    button_ok.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the list from _HTMCList, keeping names that contain strMatch. The caller passes
        /// strMatch already upper-cased, and keys are upper-cased here, so matching ignores case.
        /// For example, typing "addr" becomes "ADDR" and keeps a name such as "ClientAddress".
        /// </summary>
        private void RefreshMCList(string strMatch)
        {
            try
            {
                listView_MCList.Items.Clear();
                IEnumerator ie = _HTMCList.Keys.GetEnumerator();
                while (ie.MoveNext())
                {
                    string strMC = (string)ie.Current;
                    string strUCKey = strMC.ToUpper();
                    string strMCHelp = string.Empty;
                    // An empty match string is contained in every key, so clearing the box
                    // restores the full list.
                    if (strUCKey.Contains(strMatch))
                    {
                        ListViewItem lvi = listView_MCList.Items.Add(strMC);
                        lvi.Tag = strMC;
                        SmartObject soMCDetails = (SmartObject)_HTMCList[strMC];
                        strMCHelp = soMCDetails.GetAttrValue(MCSearchAll.COL_HELP);
                        lvi.SubItems.Add(strMCHelp);
                    }
                }
                if (listView_MCList.Items.Count > 0)
                {
                    listView_MCList.Items[0].Selected = true;
                    listView_MCList.Items[0].Focused = true;
                    button_ok.Enabled = true;
                }
                else
                {
                    button_ok.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Merges the merge code table first and the field code table second, where each maps a key
        /// to a SmartObjectArray of entries. If two entries share a name, the first one added wins,
        /// so a merge code hides a field code of the same name.
        /// </summary>
        private void GetAllMCList()
        {
            try
            {
                Hashtable levelMCS = _SIHelper.MergeCodeList;
                IEnumerator ie = levelMCS.Keys.GetEnumerator();
                while (ie.MoveNext())
                {
                    string key = (string) ie.Current;
                    SmartObjectArray soaMergeCode = (SmartObjectArray)levelMCS[key];
                    int nCount = soaMergeCode.Count;
                    for (int index = 0; index < nCount; index++)
                    {
                        SmartObject soMergeCodeDetail = soaMergeCode.GetAt(index);
                        string mc = soMergeCodeDetail.GetAttrValue(MCSearchAll.COL_NAME);
                        // Hashtable.Add throws on a duplicate key, so this check is what keeps one
                        // repeated name from aborting the whole load.
                        if (!_HTMCList.ContainsKey(mc))
                            _HTMCList.Add(mc, soMergeCodeDetail);
                    }
                }

                Hashtable fieldCodes = _SIHelper.FieldCodeList;
                ie = fieldCodes.Keys.GetEnumerator();
                while (ie.MoveNext())
                {
                    string key = (string)ie.Current;
                    SmartObjectArray soaFieldCode = (SmartObjectArray)fieldCodes[key];
                    int nCount = soaFieldCode.Count;
                    for (int index = 0; index < nCount; index++)
                    {
                        SmartObject soFieldCodeDetail = soaFieldCode.GetAt(index);
                        string fc = soFieldCodeDetail.GetAttrValue(MCSearchAll.COL_NAME);
                        if (!_HTMCList.ContainsKey(fc))
                            _HTMCList.Add(fc, soFieldCodeDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void textBox_lookfor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string currentValue = textBox_lookfor.Text;
                // Upper-casing here is the half of the case-insensitive match that RefreshMCList
                // relies on.
                RefreshMCList(currentValue.ToUpper());
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void listView_MCList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView lv = (ListView)sender;
                // Marking the focused item as selected keeps the selection in step with the row
                // that was clicked.
                lv.FocusedItem.Selected = true;
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void listView_MCList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Reuses the OK logic, and passes null because button_ok_Click never reads its
                // EventArgs.
                button_ok_Click(sender, null);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here, and only on an explicit
            // dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required private variable for the Designer
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        // NOTE: The following procedure is required by the Windows Form Designer
        // You can modify it using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox_lookfor = new System.Windows.Forms.TextBox();
            this.listView_MCList = new System.Windows.Forms.ListView();
            this.label_lookfor = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.textBox_lookfor);
            this.groupBox1.Controls.Add(this.listView_MCList);
            this.groupBox1.Controls.Add(this.label_lookfor);
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(505, 220);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // textBox_lookfor
            // 
            this.textBox_lookfor.Location = new System.Drawing.Point(7, 38);
            this.textBox_lookfor.Name = "textBox_lookfor";
            this.textBox_lookfor.Size = new System.Drawing.Size(490, 20);
            this.textBox_lookfor.TabIndex = 0;
            this.textBox_lookfor.TextChanged += new System.EventHandler(this.textBox_lookfor_TextChanged);
            // 
            // listView_MCList
            // 
            this.listView_MCList.FullRowSelect = true;
            this.listView_MCList.GridLines = true;
            this.listView_MCList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_MCList.Location = new System.Drawing.Point(7, 64);
            this.listView_MCList.MultiSelect = false;
            this.listView_MCList.Name = "listView_MCList";
            this.listView_MCList.ShowItemToolTips = true;
            this.listView_MCList.Size = new System.Drawing.Size(490, 149);
            this.listView_MCList.TabIndex = 1;
            this.listView_MCList.UseCompatibleStateImageBehavior = false;
            this.listView_MCList.View = System.Windows.Forms.View.Details;
            this.listView_MCList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MCList_MouseDoubleClick);
            this.listView_MCList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_MCList_MouseClick);
            // 
            // label_lookfor
            // 
            this.label_lookfor.AutoSize = true;
            this.label_lookfor.Location = new System.Drawing.Point(5, 18);
            this.label_lookfor.Name = "label_lookfor";
            this.label_lookfor.Size = new System.Drawing.Size(49, 13);
            this.label_lookfor.TabIndex = 0;
            this.label_lookfor.Text = "Look For";
            // 
            // button_ok
            // 
            this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_ok.Location = new System.Drawing.Point(178, 228);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "&OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_close
            // 
            this.button_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_close.Location = new System.Drawing.Point(259, 228);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(75, 23);
            this.button_close.TabIndex = 2;
            this.button_close.Text = "&Close";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // FormMergeCodeSearch
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 258);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMergeCodeSearch";
            this.Text = "FormMergeCodeSearch";
            this.Load += new System.EventHandler(this.FormMergeCodeSearch_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        private GroupBox groupBox1;
        private Label label_lookfor;
        private ListView listView_MCList;
        private Button button_ok;
        private Button button_close;
        /// <summary>
        /// Its TextChanged event re-filters the list on every edit, including each keystroke.
        /// </summary>
        private TextBox textBox_lookfor;
        #endregion
    }
}
