/*
 * Asks whether a new contact is an individual or a business, with Individual chosen in advance. OK
 * and Cancel close the dialog through their DialogResult alone, with no click handler, and the
 * caller then reads ContactSearchType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Asks whether a new contact is an individual or a business (eContactSearchType CONTACT or
    /// BUSINESS) before the new-contact form opens.
    /// </summary>
    internal class FrmContactType : Form
    {
        private RadioButton radioButton_Individual;
        private RadioButton radioButton_Business;
        private Button btnOK;
        private Button btnCancel;

        public FrmContactType()
        {
            InitializeComponent();
        }

        public int ContactSearchType
        {
            // The value depends only on the Business button, so it is defined even after Cancel
            // and falls back to CONTACT.
            get { return (int)(radioButton_Business.Checked ? eContactSearchType.BUSINESS : eContactSearchType.CONTACT); }
        }

        /// <summary>
        /// Load only sets the icon and the localized texts.
        /// </summary>
        private void FrmContactType_Load(object sender, EventArgs e)
        {
            Icon = SmartPostResource.ezlogo;
            Text = ResourceHelper.CONTACTTYPE;
            radioButton_Individual.Text = ResourceHelper.BTN_SEARCH_CONTACT;
            radioButton_Business.Text = ResourceHelper.BTN_SEARCH_BUSINESS;
            btnOK.Text = ResourceHelper.BTN_OK_TEXT;
            btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
        }

        private void InitializeComponent()
        {
            radioButton_Individual = new RadioButton { Location = new Point(12, 10), Size = new Size(200, 22), Checked = true };
            radioButton_Business = new RadioButton { Location = new Point(12, 36), Size = new Size(200, 22) };
            btnOK = new Button { Location = new Point(56, 68), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            btnCancel = new Button { Location = new Point(137, 68), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(220, 100);
            Controls.AddRange(new Control[] { radioButton_Individual, radioButton_Business, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FrmContactType_Load;
        }
    }
}
