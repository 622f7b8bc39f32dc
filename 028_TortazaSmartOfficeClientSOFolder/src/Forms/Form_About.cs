using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch.Forms
{
	/// <summary>
	/// About dialog opened from the tray menu: the program's description, its version and the
	/// version of the SmartOffice utilities, the copyright and the legal warning.
	/// </summary>
	internal class Form_About : Form
	{
		private System.Windows.Forms.PictureBox picture_App;
		private System.Windows.Forms.Label label_Desc;
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.Label label_Copyright;
		private System.Windows.Forms.Label label_Warning;
		private System.Windows.Forms.Button btn_OK;

		public Form_About()
		{
			InitializeComponent();

			Text = ResourceHelper.STR_ABOUTDIALOG_TITLE;
			label_Desc.Text = ResourceHelper.STR_ABOUT_DESC;
			label_Version.Text = string.Format( ResourceHelper.STR_ABOUT_VERSION, SmartUtil.GetAssemblyVersion(), SmartUtil.GetUtilitiesVersion() );
			label_Copyright.Text = ResourceHelper.STR_ABOUT_COPYRIGHT;
			label_Warning.Text = ResourceHelper.STR_ABOUT_WARNING;
			btn_OK.Text = ResourceHelper.STR_OK;
			Icon = Resources.App;
			picture_App.Image = Resources.app_bmp;
		}

		private void InitializeComponent()
		{
			this.picture_App = new System.Windows.Forms.PictureBox();
			this.label_Desc = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.label_Copyright = new System.Windows.Forms.Label();
			this.label_Warning = new System.Windows.Forms.Label();
			this.btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// picture_App
			// 
			this.picture_App.Location = new System.Drawing.Point(12, 12);
			this.picture_App.Name = "picture_App";
			this.picture_App.Size = new System.Drawing.Size(48, 48);
			this.picture_App.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// label_Desc
			// 
			this.label_Desc.Location = new System.Drawing.Point(72, 12);
			this.label_Desc.Name = "label_Desc";
			this.label_Desc.Size = new System.Drawing.Size(260, 32);
			// 
			// label_Version
			// 
			this.label_Version.Location = new System.Drawing.Point(72, 48);
			this.label_Version.Name = "label_Version";
			this.label_Version.Size = new System.Drawing.Size(260, 16);
			// 
			// label_Copyright
			// 
			this.label_Copyright.Location = new System.Drawing.Point(72, 68);
			this.label_Copyright.Name = "label_Copyright";
			this.label_Copyright.Size = new System.Drawing.Size(260, 16);
			// 
			// label_Warning
			// 
			this.label_Warning.Location = new System.Drawing.Point(12, 92);
			this.label_Warning.Name = "label_Warning";
			this.label_Warning.Size = new System.Drawing.Size(320, 56);
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(257, 156);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 26);
			this.btn_OK.TabIndex = 0;
			// 
			// Form_About
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_OK;
			this.ClientSize = new System.Drawing.Size(344, 192);
			this.Controls.Add(this.picture_App);
			this.Controls.Add(this.label_Desc);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.label_Copyright);
			this.Controls.Add(this.label_Warning);
			this.Controls.Add(this.btn_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
