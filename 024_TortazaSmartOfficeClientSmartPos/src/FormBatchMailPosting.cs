/*
 * Lets the user pick which mails of a batch to post. The Load handler lists every mail in a
 * checkbox list laid out by the BatchPost SSInfo from ConfigManager, and OK collects the checked
 * rows into SelectedContacts. A caller should read SelectedContacts only after ShowDialog returns
 * OK, because it stays null otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Asked when some of the mails of a batch were posted before: lists every mail (received
    /// date, subject, who posted it) by the columns of the BatchPost form. The mails not posted
    /// before start checked; the checked mails are the ones to post (SelectedContacts).
    /// </summary>
    internal class FormBatchMailPosting : Form
    {
        private SmartObjectArray m_Mails;
        /// <summary>
        /// Null until btnOK_Click accepts at least one checked row.
        /// </summary>
        private SmartObjectArray m_SelectedMails;
        private SSInfo m_SSInfo;
        private GroupBox groupBox_BatchPost;
        private ListView listView_Mails;
        private Button btnOK;
        private Button btnCancel;

        public FormBatchMailPosting(SmartObjectArray oMails)
        {
            m_Mails = oMails;
            m_SSInfo = ConfigManager.Instance.GetFormInfo(Constants.SSInfoIds.BatchPost);
            InitializeComponent();
        }

        public SmartObjectArray SelectedContacts
        {
            get { return m_SelectedMails; }
        }

        private void FormBatchMailPosting_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                Text = ConfigManager.Instance.AppName;
                groupBox_BatchPost.Text = ResourceHelper.GRPBOX_BATCHPOST;
                btnOK.Text = ResourceHelper.BTN_POST_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                // If ConfigManager has no BatchPost entry the list stays empty, so OK can only
                // show the selection message.
                if (m_SSInfo == null)
                    return;
                UIManager.InitListView(listView_Mails, ref m_SSInfo);
                for (int i = 0; !SmartObjectArray.IsNullOrEmpty(m_Mails) && i < m_Mails.Count; i++)
                {
                    SmartObject oMail = m_Mails.GetAt(i);
                    ListViewItem item = UIManager.AddToList(oMail, listView_Mails, m_SSInfo, true, null);
                    if (item != null)
                    {
                        // Each row keeps its mail in Tag; a mail whose _PostedBy is empty starts
                        // checked, while one with a poster starts unchecked.
                        item.Tag = oMail;
                        item.Checked = string.IsNullOrEmpty(oMail.GetAttrValue(Constants.Attributes._PostedBy));
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing checked, warn and return without setting DialogResult, so the dialog
            // stays open for another choice.
            if (listView_Mails.CheckedItems.Count <= 0)
            {
                EzMessageBox.ShowMessage(ResourceHelper.MSG_SELECT_CONTACT, string.Empty, ConfigManager.Instance.AppName);
                return;
            }
            m_SelectedMails = UIManager.GetSelectedRecords(listView_Mails);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            groupBox_BatchPost = new GroupBox { Location = new Point(8, 8), Size = new Size(584, 250), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            listView_Mails = new ListView { Location = new Point(8, 20), Size = new Size(568, 222), CheckBoxes = true, FullRowSelect = true, GridLines = true, View = View.Details, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            groupBox_BatchPost.Controls.Add(listView_Mails);
            btnOK = new Button { Location = new Point(436, 266), Size = new Size(75, 25), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Location = new Point(517, 266), Size = new Size(75, 25), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ClientSize = new Size(600, 298);
            Controls.AddRange(new Control[] { groupBox_BatchPost, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormBatchMailPosting_Load;
        }
    }
}
