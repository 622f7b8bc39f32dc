/*
 * Modal prompt for a password. OK closes the form with DialogResult.OK, and the caller then reads
 * Password; Cancel closes it only after the user confirms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
	/// <summary>
	/// Asks for the Lotus Notes ID password when none is saved (or the saved one fails).
	/// </summary>
	internal class FormPassword : Form
	{
		private Label lblMessage;
		private TextBox txtPassword;
		private Button btnOK;
		private Button btnCancel;

		public FormPassword()
		{
			this.lblMessage = new Label();
			this.txtPassword = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Size = new Size(300, 20);
			this.lblMessage.Text = ResourceHelper.LBL_TXT_PASSWORD_MSG;

			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Location = new Point(12, 36);
			this.txtPassword.Size = new Size(300, 20);
			this.txtPassword.UseSystemPasswordChar = true;

			this.btnOK.Name = "btnOK";
			this.btnOK.Location = new Point(156, 68);
			this.btnOK.Text = ResourceHelper.BTN_OK;
			// Setting DialogResult on the button closes the modal form when the button is clicked.
			// Because it is also the AcceptButton, Enter does the same.
			this.btnOK.DialogResult = DialogResult.OK;

			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Location = new Point(237, 68);
			this.btnCancel.Text = ResourceHelper.BTN_CANCEL;
			// Cancel has no DialogResult of its own, so the form stays open unless btnCancel_Click
			// sets one. No CancelButton is assigned, so Escape does not close the form.
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.Text = ResourceHelper.MSG_PASSWORD_DLG_CAPTION;
			this.ClientSize = new Size(324, 102);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AcceptButton = this.btnOK;
			this.Controls.AddRange(new Control[] { this.lblMessage, this.txtPassword, this.btnOK, this.btnCancel });
		}

		public string Password
		{
			// The text is returned as typed and may be empty. It is only cleared when the form is
			// shown again.
			get { return this.txtPassword.Text; }
		}

		/// <summary>
		/// The dialog is shown again after a wrong password: it starts empty each time.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				this.txtPassword.Clear();
				this.txtPassword.Focus();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Answering No leaves the dialog open with the typed text untouched.
			if (MessageBox.Show(this, ResourceHelper.MSG_CANCEL_CONFIRMATION, ResourceHelper.MSG_PASSWORD_DLG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
