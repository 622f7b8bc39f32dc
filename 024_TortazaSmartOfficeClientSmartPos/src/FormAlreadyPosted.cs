/*
 * Shows records handed in by the caller as rows of a list laid out by the given SSInfo. The
 * constructor only stores both; the Load handler that InitializeComponent wires up sets the texts
 * and fills the rows when the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Shows the contacts (and who posted, when) that the mail was posted to before, by the
    /// columns of the AlreadyPosted form.
    /// </summary>
    internal class FormAlreadyPosted : Form
    {
        private SmartObjectArray m_Records;
        private SSInfo m_SSInfo;
        private Label label_Text;
        private ListView listView_AlreadyPosted;
        private Button btnOK;

        public FormAlreadyPosted(SmartObjectArray oRecords, SSInfo oSSInfo)
        {
            m_Records = oRecords;
            m_SSInfo = oSSInfo;
            InitializeComponent();
        }

        private void FormAlreadyPosted_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                Text = UIManager.GetFormCaption(m_SSInfo != null ? m_SSInfo.Desc : ResourceHelper.LBL_ALREADY_POSTED);
                label_Text.Text = ResourceHelper.LBL_TEXT_ALREADYPOSTED;
                btnOK.Text = ResourceHelper.BTN_OK_TEXT;
                // Without an SSInfo the caption falls back to the fixed label and the list is left
                // with no columns or rows.
                if (m_SSInfo == null)
                    return;
                UIManager.InitListView(listView_AlreadyPosted, ref m_SSInfo);
                // A null or empty record array adds no rows; any exception is logged and the
                // dialog stays open.
                for (int i = 0; !SmartObjectArray.IsNullOrEmpty(m_Records) && i < m_Records.Count; i++)
                    UIManager.AddToList(m_Records.GetAt(i), listView_AlreadyPosted, m_SSInfo, true, null);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void InitializeComponent()
        {
            label_Text = new Label { Location = new Point(8, 8), Size = new Size(484, 20) };
            listView_AlreadyPosted = new ListView { Location = new Point(8, 32), Size = new Size(484, 220), FullRowSelect = true, GridLines = true, View = View.Details, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            btnOK = new Button { Location = new Point(417, 260), Size = new Size(75, 25), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ClientSize = new Size(500, 292);
            Controls.AddRange(new Control[] { label_Text, listView_AlreadyPosted, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormAlreadyPosted_Load;
        }
    }
}
