/*
 * Shows merge codes or table field names, grouped by category, and reports the code the user picks
 * to subscribers of OnSelectFormMergeCode. Load fills the code tables, restores the saved position
 * and checks the merge-code radio button. That starts a chain of events: CheckedChanged loads the
 * sorted categories, and selecting the first category loads its codes into the list. CurrentList
 * decides which of the two tables every step reads. Insert, a double-click and the search dialog
 * all end in SelectMergeCode, and closing saves the window position for the next Load.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// The modeless merge-code browser opened by SmartBinderConnect.OpenMergeCodeBrowser: merge
    /// codes or table field names by category; Insert (or a double-click) raises
    /// OnSelectFormMergeCode with the code's name, and the search button picks one through
    /// FormMergeCodeSearch. The window position is kept in the settings.
    /// </summary>
    internal class FormMergeCodeBrowser : Form
    {
        public delegate void FormMergeCodeHandler(object sender, SmartBinderEventArgs e);
        public event FormMergeCodeHandler OnSelectFormMergeCode;

        private SIHelper _SIHelper = SIHelper.Instance;
        private RadioButton radio_MergeCodes;
        private RadioButton radio_FieldCodes;
        private ComboBox comboBox_category;
        private ListView listView_MCList;
        private Button button_search;
        private Button button_insert;
        private Button button_close;

        public FormMergeCodeBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Follows the radio buttons: it returns the field names when the table-field button is
        /// checked and the merge codes otherwise. Each table maps a category to its list of codes.
        /// </summary>
        private Hashtable CurrentList
        {
            get { return radio_FieldCodes.Checked ? _SIHelper.FieldCodeList : _SIHelper.MergeCodeList; }
        }

        private void FormMergeCodeBrowser_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.ezlogo;
                this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_MERGECODE_DLG);
                radio_MergeCodes.Text = ResourceHelper.FRM_RADIO_TXT_MERGE_CODE_LIST;
                radio_FieldCodes.Text = ResourceHelper.FRM_RADIO_TXT_TABLE_FIELD_NAMES;
                button_insert.Text = ResourceHelper.FRM_BTN_TXT_INSERT;
                button_close.Text = ResourceHelper.FRM_BTN_TXT_CLOSE;
                button_search.Image = Resources.MCBrowserSearch;
                listView_MCList.Columns.Add(ResourceHelper.SS_CC_MERGECODE, 150);
                listView_MCList.Columns.Add(ResourceHelper.SS_CC_DESCRIPTION, 200);

                Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_INIT_MCODES);
                // The tables must be loaded before the radio button is checked below, since that
                // check triggers the first read of CurrentList.
                _SIHelper.LoadMergeCodes();
                Util.ProgressBar.End();

                // Only a stored Point is used; any other value, or no value, centers the form on
                // its parent.
                object pos = new Setting().Get(Setting.key_MCBROWSER_POS);
                if (pos is Point)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = (Point)pos;
                }
                else
                    SmartUtil.CenterParent(this);

                radio_MergeCodes.Checked = true;
            }
            catch (Exception ex)
            {
                // The progress bar is ended here too, so a failed load does not leave it showing.
                Util.ProgressBar.End();
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the category list from the chosen table; the first category is shown.
        /// </summary>
        private void LoadCategories()
        {
            comboBox_category.Items.Clear();
            ArrayList categories = new ArrayList(CurrentList.Keys);
            // The keys are sorted so the categories appear in alphabetical order rather than in
            // the Hashtable's own key order.
            categories.Sort();
            foreach (object category in categories)
                comboBox_category.Items.Add(category);
            // Selecting index 0 raises SelectedIndexChanged, which fills the list. With no
            // categories no such event fires, so the list is cleared here instead.
            if (comboBox_category.Items.Count > 0)
                comboBox_category.SelectedIndex = 0;
            else
                listView_MCList.Items.Clear();
        }

        private void LoadCodes()
        {
            listView_MCList.Items.Clear();
            // A category whose value is not a SmartObjectArray leaves the list empty.
            SmartObjectArray codes = CurrentList[comboBox_category.SelectedItem] as SmartObjectArray;
            if (codes == null)
                return;
            for (int index = 0; index < codes.Count; index++)
            {
                SmartObject code = codes.GetAt(index);
                ListViewItem lvi = listView_MCList.Items.Add(code.GetAttrValue(MCSearchAll.COL_NAME));
                lvi.SubItems.Add(code.GetAttrValue(MCSearchAll.COL_HELP));
            }
            // The first code is preselected so Insert works without a click in the list.
            if (listView_MCList.Items.Count > 0)
                listView_MCList.Items[0].Selected = true;
        }

        private void SelectMergeCode(string mergeCode)
        {
            // The handler is copied first so it cannot become null between the check and the call.
            FormMergeCodeHandler handler = OnSelectFormMergeCode;
            if (handler != null)
                handler(this, new SmartBinderEventArgs(mergeCode));
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching buttons raises CheckedChanged on both of them. Only the newly checked
                // one reloads, so the categories load once per switch.
                if (((RadioButton)sender).Checked)
                    LoadCategories();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void comboBox_category_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadCodes();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void button_insert_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the user is told to pick a code and no event is raised.
                if (listView_MCList.SelectedItems.Count == 0)
                {
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.TXT_SELECT_A_MERGECODE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SelectMergeCode(listView_MCList.SelectedItems[0].Text);
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void button_search_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormMergeCodeSearch search = new FormMergeCodeSearch())
                {
                    // A code is reported only when the search dialog closes with OK and holds a
                    // result.
                    if (search.ShowDialog(this) == DialogResult.OK && search.SearchResult != null)
                        SelectMergeCode(search.SearchResult.GetAttrValue(MCSearchAll.COL_NAME));
                }
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormMergeCodeBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Setting setting = new Setting();
                // The position is saved on every close, whether from the Close button or the
                // window frame, so the next Load can restore it.
                setting.Set(Setting.key_MCBROWSER_POS, this.Location);
                setting.Save();
            }
            catch (Exception ex)
            {
                _SIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the controls in code. A double-click in the list is routed to the Insert handler,
        /// and the form stays on top as a tool window with no taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            this.radio_MergeCodes = new RadioButton();
            this.radio_FieldCodes = new RadioButton();
            this.comboBox_category = new ComboBox();
            this.listView_MCList = new ListView();
            this.button_search = new Button();
            this.button_insert = new Button();
            this.button_close = new Button();
            this.SuspendLayout();
            this.radio_MergeCodes.Location = new Point(8, 8);
            this.radio_MergeCodes.Size = new Size(150, 20);
            this.radio_MergeCodes.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radio_FieldCodes.Location = new Point(165, 8);
            this.radio_FieldCodes.Size = new Size(150, 20);
            this.radio_FieldCodes.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.comboBox_category.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_category.Location = new Point(8, 34);
            this.comboBox_category.Size = new Size(330, 21);
            this.comboBox_category.SelectedIndexChanged += new EventHandler(this.comboBox_category_SelectedIndexChanged);
            this.button_search.Location = new Point(344, 33);
            this.button_search.Size = new Size(24, 23);
            this.button_search.Click += new EventHandler(this.button_search_Click);
            this.listView_MCList.FullRowSelect = true;
            this.listView_MCList.HideSelection = false;
            this.listView_MCList.MultiSelect = false;
            this.listView_MCList.View = View.Details;
            this.listView_MCList.Location = new Point(8, 62);
            this.listView_MCList.Size = new Size(360, 220);
            this.listView_MCList.MouseDoubleClick += new MouseEventHandler((s, e) => button_insert_Click(s, e));
            this.button_insert.Location = new Point(212, 290);
            this.button_insert.Size = new Size(75, 23);
            this.button_insert.Click += new EventHandler(this.button_insert_Click);
            this.button_close.Location = new Point(293, 290);
            this.button_close.Size = new Size(75, 23);
            this.button_close.Click += new EventHandler(this.button_close_Click);
            this.ClientSize = new Size(376, 321);
            this.Controls.AddRange(new Control[] { radio_MergeCodes, radio_FieldCodes, comboBox_category, button_search, listView_MCList, button_insert, button_close });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.Name = "FormMergeCodeBrowser";
            this.Load += new EventHandler(this.FormMergeCodeBrowser_Load);
            this.FormClosing += new FormClosingEventHandler(this.FormMergeCodeBrowser_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
