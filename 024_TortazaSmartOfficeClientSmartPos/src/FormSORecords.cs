/*
 * Shows server records in a checkable list and hands back which ones the user ticked. The caller
 * builds the form with the records and their SSInfo, then sets the flags, display text, grouping,
 * attachment SSInfo and attachments before showing it, because only the Load handler reads those
 * values. Load fills the records list, either grouped or flat, and fills the attachments list only
 * when both attachments and their SSInfo are present. OK needs at least one ticked row; it splits
 * the rows into selected and unselected through UIManager and writes the attachment choice into
 * the caller's Flags object. Exceptions in Load or OK are logged and not rethrown, so a failing OK
 * leaves the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Picker over records found on the server (policies, pending cases, records of a module):
    /// the records are listed by the columns of their SSInfo form, grouped by the named arrays
    /// of the first record when ShowGroups is set. When mail attachments are handed in, they are
    /// listed below and the "post attachments" choice goes back in the Flags.
    /// </summary>
    internal class FormSORecords : Form
    {
        /// <summary>
        /// In grouped mode only the first record is read, and its named arrays supply every row.
        /// </summary>
        private SmartObjectArray m_Records;
        private SmartObjectArray m_Attachments;
        /// <summary>
        /// Both result arrays stay null until OK succeeds, so after Cancel they are still null.
        /// </summary>
        private SmartObjectArray m_SelectedRecords;
        private SmartObjectArray m_UnSelectedRecords;
        private SSInfo m_SSInfo;
        private SSInfo m_SSMailAttachment;
        /// <summary>
        /// May be null, in which case the attachment box starts ticked and no choice is written
        /// back.
        /// </summary>
        private Flags m_Flags;
        private bool m_ShowGroups;

        private Label label_DisplayText;
        private ListView listView_Records;
        private CheckBox checkBox_Attachments;
        private ListView listView_Attachments;
        private Label label_Total;
        private Button btnOK;
        private Button btnCancel;

        public FormSORecords(SmartObjectArray oRecords, SSInfo oSSInfo)
        {
            m_Records = oRecords;
            m_SSInfo = oSSInfo;
            InitializeComponent();
        }

        public Flags SetFlags
        {
            set { m_Flags = value; }
        }

        public string DisplayText
        {
            set { label_DisplayText.Text = value; }
        }

        public bool ShowGroups
        {
            set { m_ShowGroups = value; }
        }

        public SSInfo SSMailAttachment
        {
            set { m_SSMailAttachment = value; }
        }

        public void AddAttachments(SmartObjectArray oAttachments)
        {
            m_Attachments = oAttachments;
        }

        public SmartObjectArray SelectedRecords
        {
            get { return m_SelectedRecords; }
        }

        public SmartObjectArray UnSelectedRecords
        {
            get { return m_UnSelectedRecords; }
        }

        private void FormSORecords_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                if (m_SSInfo != null)
                    Text = UIManager.GetFormCaption(m_SSInfo.Desc);
                btnOK.Text = ResourceHelper.BTN_OK_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;

                // InitListView takes m_SSInfo by ref and may replace it; AddRecord uses the
                // field's value after this call. This form adds no groups itself, so grouped mode
                // iterates whatever groups exist once this call returns, and with none it lists
                // nothing.
                UIManager.InitListView(listView_Records, ref m_SSInfo);
                listView_Records.Items.Clear();
                // Each group's rows come from the first record's array whose name matches the
                // group's Name. For example, groups A then B give A's array rows first, then B's
                // rows.
                if (m_ShowGroups && !SmartObjectArray.IsNullOrEmpty(m_Records))
                {
                    SmartObject oTop = m_Records.GetAt(0);
                    foreach (ListViewGroup group in listView_Records.Groups)
                    {
                        SmartObjectArray groupArray = oTop.GetArrayByName(group.Name);
                        // Putting IsNullOrEmpty in the loop condition skips a group whose named
                        // array is missing or empty.
                        for (int i = 0; !SmartObjectArray.IsNullOrEmpty(groupArray) && i < groupArray.Count; i++)
                            AddRecord(groupArray.GetAt(i), group);
                    }
                }
                else
                {
                    for (int i = 0; !SmartObjectArray.IsNullOrEmpty(m_Records) && i < m_Records.Count; i++)
                        AddRecord(m_Records.GetAt(i), null);
                }
                // A lone row is ticked in advance so that OK can be pressed at once.
                if (listView_Records.Items.Count == 1)
                    listView_Records.Items[0].Checked = true;
                // The total counts list items, which can be fewer than the records when AddToList
                // returns null for some of them.
                label_Total.Text = ResourceHelper.LBL_SEARCHEDRECORDS_TOTAL + listView_Records.Items.Count;

                bool bAttachments = !SmartObjectArray.IsNullOrEmpty(m_Attachments) && m_SSMailAttachment != null;
                checkBox_Attachments.Visible = listView_Attachments.Visible = bAttachments;
                if (bAttachments)
                {
                    checkBox_Attachments.Text = UIManager.GetFormCaption(m_SSMailAttachment.Desc);
                    // A null Flags defaults the box to ticked.
                    checkBox_Attachments.Checked = m_Flags == null || m_Flags.PostAttachements;
                    UIManager.InitListView(listView_Attachments, ref m_SSMailAttachment);
                    for (int i = 0; i < m_Attachments.Count; i++)
                    {
                        ListViewItem item = UIManager.AddToList(m_Attachments.GetAt(i), listView_Attachments, m_SSMailAttachment, true, null);
                        if (item != null)
                            item.Tag = m_Attachments.GetAt(i);
                    }
                }
                else
                    listView_Records.Height += listView_Attachments.Bottom - listView_Records.Bottom;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Tag keeps the source record on its row. Rows that AddToList does not create are skipped.
        /// </summary>
        private void AddRecord(SmartObject oRecord, ListViewGroup group)
        {
            ListViewItem item = UIManager.AddToList(oRecord, listView_Records, m_SSInfo, false, group);
            if (item != null)
                item.Tag = oRecord;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView_Records.CheckedItems.Count <= 0)
                {
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_SELECT_CONTACT, string.Empty, ConfigManager.Instance.AppName);
                    return;
                }
                m_SelectedRecords = UIManager.GetSelectedRecords(listView_Records);
                m_UnSelectedRecords = UIManager.GetUnSelectedRecords(listView_Records);
                // The caller's Flags changes only when the attachment box was shown, so a hidden
                // box never overrides it.
                if (m_Flags != null && checkBox_Attachments.Visible)
                    m_Flags.PostAttachements = checkBox_Attachments.Checked;
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// A column click turns grouping off before sorting, so the list stays ungrouped from then
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            label_DisplayText = new Label { Location = new Point(8, 8), Size = new Size(584, 20), AutoEllipsis = true };
            listView_Records = new ListView { Location = new Point(8, 32), Size = new Size(584, 200), CheckBoxes = true, FullRowSelect = true, GridLines = true, View = View.Details, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            listView_Records.ColumnClick += (s, e) => { listView_Records.ShowGroups = false; ListViewHelper.ListViewHeaderClick(listView_Records, e); };
            checkBox_Attachments = new CheckBox { Location = new Point(8, 238), Size = new Size(584, 20), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
            listView_Attachments = new ListView { Location = new Point(8, 260), Size = new Size(584, 90), FullRowSelect = true, View = View.Details, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            label_Total = new Label { Location = new Point(8, 362), Size = new Size(300, 20), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
            btnOK = new Button { Location = new Point(436, 358), Size = new Size(75, 25), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Location = new Point(517, 358), Size = new Size(75, 25), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ClientSize = new Size(600, 390);
            Controls.AddRange(new Control[] { label_DisplayText, listView_Records, checkBox_Attachments, listView_Attachments, label_Total, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormSORecords_Load;
        }
    }
}
