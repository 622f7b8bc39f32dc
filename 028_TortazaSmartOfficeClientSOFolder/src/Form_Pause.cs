/*
 * Dialog that asks how long folder monitoring should pause. The constructor fills a drop-down list
 * with six intervals in fixed order, from 5 minutes to 1 hour, and the load handler preselects the
 * third. On OK the chosen index is turned into milliseconds and stored in the public
 * m_nPauseInterval field, which the caller reads after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	/// <summary>
	/// Summary description for Form_Pause.
	/// </summary>
	class Form_Pause : System.Windows.Forms.Form
	{
		#region Constructor, Destructor, Init

		public Form_Pause()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			Text = ResourceHelper.STR_PAUSE_TITLE;
			btn_OK.Text = ResourceHelper.STR_OK;
			btn_Cancel.Text = ResourceHelper.STR_CANCEL;
			label_header.Text = ResourceHelper.STR_PAUSE_HEADER;
			label_text.Text = ResourceHelper.STR_PAUSE_TEXT;
			// The order of these six items must match the index checks in btn_OK_Click. Inserting
			// or reordering an item here shifts which interval every index stands for.
			string sText = string.Format( "5 {0}", ResourceHelper.STR_PAUSE_MINUTES );
			cmb_PauseInterval.Items.Add( sText );
			sText = string.Format( "10 {0}", ResourceHelper.STR_PAUSE_MINUTES );
			cmb_PauseInterval.Items.Add( sText );
			sText = string.Format( "15 {0}", ResourceHelper.STR_PAUSE_MINUTES );
			cmb_PauseInterval.Items.Add( sText );
			sText = string.Format( "20 {0}", ResourceHelper.STR_PAUSE_MINUTES );
			cmb_PauseInterval.Items.Add( sText );
			sText = string.Format( "30 {0}", ResourceHelper.STR_PAUSE_MINUTES );
			cmb_PauseInterval.Items.Add( sText );
			sText = string.Format( "1 {0}", ResourceHelper.STR_PAUSE_HOUR );
			cmb_PauseInterval.Items.Add( sText );
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_header = new System.Windows.Forms.Label();
			this.label_text = new System.Windows.Forms.Label();
			this.cmb_PauseInterval = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label_header
			// 
			this.label_header.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label_header.Location = new System.Drawing.Point(5, 13);
			this.label_header.Name = "label_header";
			this.label_header.Size = new System.Drawing.Size(277, 39);
			this.label_header.TabIndex = 0;
			this.label_header.Text = "SmartOffice Folder Watch will not monitor the folders specified in the setup for" +
				" the selected time interval.";
			// 
			// label_text
			// 
			this.label_text.Location = new System.Drawing.Point(5, 16);
			this.label_text.Name = "label_text";
			this.label_text.Size = new System.Drawing.Size(277, 16);
			this.label_text.TabIndex = 0;
			this.label_text.Text = "How long would you like to pause Folder Monitoring:";
			// 
			// cmb_PauseInterval
			// 
			this.cmb_PauseInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_PauseInterval.Location = new System.Drawing.Point(8, 35);
			this.cmb_PauseInterval.Name = "cmb_PauseInterval";
			this.cmb_PauseInterval.Size = new System.Drawing.Size(100, 21);
			this.cmb_PauseInterval.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(105, 151);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(53, 26);
			this.btn_OK.TabIndex = 3;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(168, 151);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(53, 26);
			this.btn_Cancel.TabIndex = 4;
			this.btn_Cancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label_header);
			this.groupBox1.Location = new System.Drawing.Point(19, 11);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 55);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cmb_PauseInterval);
			this.groupBox2.Controls.Add(this.label_text);
			this.groupBox2.Location = new System.Drawing.Point(19, 69);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(288, 63);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(7, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(312, 143);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			// 
			// Form_Pause
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(327, 186);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Pause";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SmartOffice Folder Watch - Pause";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Form_Pause_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
        
		#region Data Members

		// Number of milliseconds to Pause for
		public int m_nPauseInterval;

		// Designer variable
		private System.Windows.Forms.Label label_header;
		private System.Windows.Forms.Label label_text;
		private System.Windows.Forms.ComboBox cmb_PauseInterval;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			int nIdx = cmb_PauseInterval.SelectedIndex;
			// Index -1 means nothing is chosen: the user is warned and focus goes back to the
			// list.
			if (nIdx == -1) {
				MessageBox.Show( ForegroundWindow.Instance, ResourceHelper.STR_PAUSE_SELECT, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				cmb_PauseInterval.Focus();
			} else {
				// Each value is minutes times 60,000. Index 2 (15 minutes) gives 15 × 60,000 =
				// 900,000 ms, and index 5 (1 hour) gives 60 × 60,000 = 3,600,000 ms.
				if (nIdx == 0)
					m_nPauseInterval = 300000;
				if (nIdx == 1)
					m_nPauseInterval = 600000;
				if (nIdx == 2)
					m_nPauseInterval = 900000;
				if (nIdx == 3)
					m_nPauseInterval = 1200000;
				if (nIdx == 4)
					m_nPauseInterval = 1800000;
				if (nIdx == 5)
					m_nPauseInterval = 3600000;
				Close();
			}
		}

		private void Form_Pause_Load(object sender, System.EventArgs e)
		{
			Icon = Resources.App;
			// Preselects the 15-minute entry, so pressing Enter at once sets a pause of 900,000
			// ms.
			cmb_PauseInterval.SelectedIndex = 2;
		}
	}
}
