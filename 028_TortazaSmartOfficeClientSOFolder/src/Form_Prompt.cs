/*
 * Shows a dialog that lists files and lets the user post the checked ones, queue them as pending,
 * or pause watching for a chosen interval. Callers fill the list through ClearList and AddToList,
 * set the title and show the form. The radio handlers set public flags, btn_OK_Click acts on them,
 * and the caller reads the chosen interval and flags from the public fields afterwards. Posting or
 * queuing removes the handled rows, and the form closes by itself only when no rows remain or a
 * pause is chosen. On any close, rows still listed can be added to the pending list after a Yes/No
 * prompt.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	internal class Form_Prompt : System.Windows.Forms.Form
	{
		#region Variables related to Properties
		string m_strTitle;
		string m_strMessage;

		/// <summary>
		/// Pause length in milliseconds, set only when the pause option is confirmed; callers read
		/// it together with the three option flags below.
		/// </summary>
		public int m_nPauseInterval;
		public bool m_bPostFile;
		public bool m_bPauseWatch;
		public bool m_bPostLater;
		#endregion

		#region Windows Designer Code

		#region Windows Controls
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radio_Pause;
		private System.Windows.Forms.RadioButton radio_Post;
		private System.Windows.Forms.ComboBox cmb_Pause;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.RadioButton radio_PostLater;
		private System.Windows.Forms.Label label_text;
		private System.Windows.Forms.ColumnHeader column_Name;
		private System.Windows.Forms.ColumnHeader column_Path;
		public System.Windows.Forms.ListView list_Prompt;
		private System.Windows.Forms.ColumnHeader column_chk;
		private System.Windows.Forms.CheckBox check_All;
		#endregion

		#region Designer Code
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Prompt));
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label_text = new System.Windows.Forms.Label();
			this.radio_PostLater = new System.Windows.Forms.RadioButton();
			this.cmb_Pause = new System.Windows.Forms.ComboBox();
			this.radio_Pause = new System.Windows.Forms.RadioButton();
			this.radio_Post = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.check_All = new System.Windows.Forms.CheckBox();
			this.list_Prompt = new System.Windows.Forms.ListView();
			this.column_chk = new System.Windows.Forms.ColumnHeader();
			this.column_Name = new System.Windows.Forms.ColumnHeader();
			this.column_Path = new System.Windows.Forms.ColumnHeader();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.groupBox2);
			this.groupBox3.Controls.Add(this.groupBox1);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.label_text);
			this.groupBox2.Controls.Add(this.radio_PostLater);
			this.groupBox2.Controls.Add(this.cmb_Pause);
			this.groupBox2.Controls.Add(this.radio_Pause);
			this.groupBox2.Controls.Add(this.radio_Post);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label_text
			// 
			resources.ApplyResources(this.label_text, "label_text");
			this.label_text.Name = "label_text";
			// 
			// radio_PostLater
			// 
			resources.ApplyResources(this.radio_PostLater, "radio_PostLater");
			this.radio_PostLater.Name = "radio_PostLater";
			this.radio_PostLater.TabStop = true;
			this.radio_PostLater.UseVisualStyleBackColor = true;
			this.radio_PostLater.CheckedChanged += new System.EventHandler(this.radio_PostLater_CheckedChanged);
			// 
			// cmb_Pause
			// 
			this.cmb_Pause.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmb_Pause, "cmb_Pause");
			this.cmb_Pause.Name = "cmb_Pause";
			// 
			// radio_Pause
			// 
			resources.ApplyResources(this.radio_Pause, "radio_Pause");
			this.radio_Pause.Name = "radio_Pause";
			this.radio_Pause.TabStop = true;
			this.radio_Pause.UseVisualStyleBackColor = true;
			this.radio_Pause.CheckedChanged += new System.EventHandler(this.radio_Pause_CheckedChanged);
			// 
			// radio_Post
			// 
			resources.ApplyResources(this.radio_Post, "radio_Post");
			this.radio_Post.Name = "radio_Post";
			this.radio_Post.TabStop = true;
			this.radio_Post.UseVisualStyleBackColor = true;
			this.radio_Post.CheckedChanged += new System.EventHandler(this.radio_Post_CheckedChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.check_All);
			this.groupBox1.Controls.Add(this.list_Prompt);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// check_All
			// 
			resources.ApplyResources(this.check_All, "check_All");
			this.check_All.Name = "check_All";
			this.check_All.UseVisualStyleBackColor = true;
			this.check_All.CheckedChanged += new System.EventHandler(this.check_All_CheckedChanged);
			// 
			// list_Prompt
			// 
			resources.ApplyResources(this.list_Prompt, "list_Prompt");
			this.list_Prompt.CheckBoxes = true;
			this.list_Prompt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column_chk,
            this.column_Name,
            this.column_Path});
			this.list_Prompt.ForeColor = System.Drawing.Color.Black;
			this.list_Prompt.FullRowSelect = true;
			this.list_Prompt.GridLines = true;
			this.list_Prompt.Name = "list_Prompt";
			this.list_Prompt.ShowItemToolTips = true;
			this.list_Prompt.UseCompatibleStateImageBehavior = false;
			this.list_Prompt.View = System.Windows.Forms.View.Details;
			this.list_Prompt.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.list_Prompt_ItemChecked);
			// 
			// column_chk
			// 
			resources.ApplyResources(this.column_chk, "column_chk");
			// 
			// column_Name
			// 
			resources.ApplyResources(this.column_Name, "column_Name");
			// 
			// column_Path
			// 
			resources.ApplyResources(this.column_Path, "column_Path");
			// 
			// btn_OK
			// 
			resources.ApplyResources(this.btn_OK, "btn_OK");
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// Form_Prompt
			// 
			this.AcceptButton = this.btn_OK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btn_Cancel;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form_Prompt";
			this.Load += new System.EventHandler(this.Form_Post_Load);
			this.Shown += new System.EventHandler(this.Form_Prompt_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Prompt_FormClosing);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#region Properties
		public string SetTitle
		{
			set { m_strTitle = value; }
		}
		public string SetMessage
		{
			set { m_strMessage = value; }
		}
		#endregion

		#region Variables
		private bool m_Exit = false;
		private bool m_ExitProcessDone = false;
		/// <summary>
		/// Guards against re-entry: while the check-all loop runs, per-item events must not
		/// recompute check_All, and while an item event sets check_All, the loop must not run.
		/// </summary>
		private bool InsideCheckAll = false;
		private bool InsideItemCheck = false;
		#endregion

		#region Constructor
		/// <summary>
		/// Pause choices are added as 5, 10, 15, 20 and 30 minutes, then 1 hour; btn_OK_Click turns
		/// the selected index into milliseconds, so this order must match that mapping.
		/// </summary>
		public Form_Prompt()
		{
			try
			{
				InitializeComponent();

				ListView.ColumnHeaderCollection col = this.list_Prompt.Columns;
				col[1].Text = ResourceHelper.STR_POSTLIST_NAME;
				col[2].Text = ResourceHelper.STR_POSTLIST_PATH;

				string mtr = String.Format("5 {0}", ResourceHelper.STR_PAUSE_MINUTES);
				cmb_Pause.Items.Add(mtr);
				mtr = String.Format("10 {0}", ResourceHelper.STR_PAUSE_MINUTES);
				cmb_Pause.Items.Add(mtr);
				mtr = String.Format("15 {0}", ResourceHelper.STR_PAUSE_MINUTES);
				cmb_Pause.Items.Add(mtr);
				mtr = String.Format("20 {0}", ResourceHelper.STR_PAUSE_MINUTES);
				cmb_Pause.Items.Add(mtr);
				mtr = String.Format("30 {0}", ResourceHelper.STR_PAUSE_MINUTES);
				cmb_Pause.Items.Add(mtr);
				mtr = String.Format("1 {0}", ResourceHelper.STR_PAUSE_HOUR);
				cmb_Pause.Items.Add(mtr);
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		#endregion

		#region Public Methods
		public void ClearList()
		{
			try
			{
				this.list_Prompt.Items.Clear();
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		/// <summary>
		/// Paths that no longer exist are skipped without notice. The row holds a blank cell under
		/// the checkbox column, the file name and the directory, and starts checked.
		/// </summary>
		public void AddToList(string filepath)
		{
			try
			{
				if (File.Exists(filepath))
				{
					FileInfo finfo = new FileInfo(filepath);
					string[] rowitems = new string[3];
					rowitems.SetValue("", 0);
					rowitems.SetValue(finfo.Name, 1);
					rowitems.SetValue(finfo.DirectoryName, 2);
					ListViewItem lvi = new ListViewItem(rowitems);
					this.list_Prompt.Items.Add(lvi).Checked = true;
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		#endregion

		#region EventProcedures
		/// <summary>
		/// Defaults to the post option with the pause combo disabled but preset to index 2, which
		/// is 15 minutes.
		/// </summary>
		private void Form_Post_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Icon = Resources.App;
				this.Text = m_strTitle;

				this.btn_OK.Text = ResourceHelper.STR_APPLY;
				this.btn_Cancel.Text = ResourceHelper.STR_CLOSE;

				this.label_text.Text = ResourceHelper.STR_PROMPT_TEXT;
				this.radio_Post.Text = ResourceHelper.STR_PROMPT_POST;
				this.radio_PostLater.Text = ResourceHelper.STR_PROMPT_PENDING;
				this.radio_Pause.Text = ResourceHelper.STR_PROMPT_PAUSE;
				radio_Post.Checked = true;
				cmb_Pause.Enabled = false;
				cmb_Pause.SelectedIndex = 2;

				this.list_Prompt.Columns[0].Width = 22;
				// The checkbox column takes 22 px, and the list width minus 44 is split 40/60; a
				// 544 px list gives 500, so 200 px for the name and 300 px for the path.
				this.list_Prompt.Columns[1].Width = (this.list_Prompt.Width - 44) * 4 / 10;
				this.list_Prompt.Columns[2].Width = (this.list_Prompt.Width - 44) * 6 / 10;
				// Places the combo 10 px to the right of the pause radio, whose width follows its
				// localized text.
				this.cmb_Pause.Location = new Point(radio_Pause.Location.X + radio_Pause.Width + 10, cmb_Pause.Location.Y);
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		private void radio_Post_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (radio_Post.Checked)
				{
					cmb_Pause.Enabled = false;
					m_bPostFile = true;
					m_bPauseWatch = false;
					m_bPostLater = false;
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		private void radio_Pause_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				cmb_Pause.Enabled = true;
				m_bPostFile = false;
				m_bPauseWatch = true;
				m_bPostLater = false;
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		private void radio_PostLater_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				cmb_Pause.Enabled = false;
				m_bPostFile = false;
				m_bPauseWatch = false;
				m_bPostLater = true;
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		/// <summary>
		/// For post or pending, at least one row must be checked. Afterwards the form stays open
		/// for the remaining rows and closes only once the list is empty.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Post Requirement
				if (m_bPostFile || m_bPostLater)
				{
					if (list_Prompt.CheckedIndices.Count == 0)
					{
						if (m_bPostFile)
							MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_POSTLIST_POSTMSG,
								ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						else if (m_bPostLater)
							MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_SELECT_PENDING,
								ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (m_bPostFile)
						PostFilesToSO();
					if (m_bPostLater)
						AddFilesToPendingList();
					// Closing here only when nothing is left keeps unchecked rows visible for a
					// later decision.
					if (list_Prompt.Items.Count == 0)
					{
						DialogResult = DialogResult.OK;
						m_Exit = true;
						this.Close();
					}
				}
				// Pause Watch Requirement
				else
				{
					int idx = cmb_Pause.SelectedIndex;
					if (idx == -1)
					{
						MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_PAUSE_SELECT,
							ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						cmb_Pause.Focus();
					}
					else
					{
						// Index to milliseconds: index 2 gives 15 * 60 * 1000 = 900000; index 5
						// gives one hour.
						if (idx == 0) m_nPauseInterval = 5 * 60 * 1000;
						if (idx == 1) m_nPauseInterval = 10 * 60 * 1000;
						if (idx == 2) m_nPauseInterval = 15 * 60 * 1000;
						if (idx == 3) m_nPauseInterval = 20 * 60 * 1000;
						if (idx == 4) m_nPauseInterval = 30 * 60 * 1000;
						if (idx == 5) m_nPauseInterval = 60 * 60 * 1000;

						DialogResult = DialogResult.OK;
						m_Exit = true;
						this.Close();
					}
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		/// <summary>
		/// Setting DialogResult closes the modal dialog, so FormClosing still runs
		/// ProcessBeforeClose.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Checks or unchecks every row to match check_All. Each change raises ItemChecked, which
		/// returns early while InsideCheckAll is set. The finally block clears the flag even if the
		/// loop throws.
		/// </summary>
		private void check_All_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (InsideItemCheck) return;
				InsideCheckAll = true;
				ListView.ListViewItemCollection coll = this.list_Prompt.Items;
				foreach (ListViewItem lvitem in coll)
				{
					if (check_All.Checked)
						lvitem.Checked = true;
					else
						lvitem.Checked = false;
				}
				InsideCheckAll = false;
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
			finally { InsideCheckAll = false; }
		}
		/// <summary>
		/// check_All ends up checked only when every row is checked; with an empty list both counts
		/// are 0, so it is checked. Setting it raises check_All_CheckedChanged, which returns early
		/// because InsideItemCheck is set.
		/// </summary>
		private void list_Prompt_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			try
			{
				if (InsideCheckAll) return;
				InsideItemCheck = true;
				int cc = this.list_Prompt.CheckedItems.Count;
				int ic = this.list_Prompt.Items.Count;

				check_All.Checked = (cc == ic);
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
			finally { InsideItemCheck = false; }
		}

		private void Form_Prompt_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.ProcessBeforeClose();
		}
		/// <summary>
		/// Resets the close guard so that the prompt in ProcessBeforeClose runs again each time the
		/// form is shown. It also checks every row through the check-all handler.
		/// </summary>
		private void Form_Prompt_Shown(object sender, EventArgs e)
		{
			m_ExitProcessDone = false;
			check_All.Checked = true;
		}
		#endregion

		#region Helper Routines
		/// <summary>
		/// Runs on every close, including after OK with the pause option. If rows remain, it asks
		/// whether to add all of them to the pending list, checked or not, rebuilding each path as
		/// directory plus "\" plus name. The flag is set before the prompt, so later close events
		/// in the same showing skip it.
		/// </summary>
		private void ProcessBeforeClose()
		{
			try
			{
				if (!m_ExitProcessDone)
				{
					m_ExitProcessDone = true;
					int icount = this.list_Prompt.Items.Count;
					if (icount > 0)
					{
						DialogResult dlgres = MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_CLOSE_PENDING,
							ResourceHelper.STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (dlgres == DialogResult.Yes)
						{
							for (int i = 0; i < icount; i++)
							{
								string fname = list_Prompt.Items[i].SubItems[1].Text;
								string fpath = list_Prompt.Items[i].SubItems[2].Text;
								SmartUtil.AddToPendingList(fpath + "\\" + fname);
							}
						}
					}
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		/// <summary>
		/// Joins the checked files that still exist into one "|"-separated string and trims the
		/// trailing separator; two files give "dir\a.doc|dir\b.doc". The form stays minimized while
		/// posting and is restored in finally.
		/// </summary>
		private void PostFilesToSO()
		{
			try
			{
				string postFileList = string.Empty;
				foreach (ListViewItem lvitem in this.list_Prompt.CheckedItems)
				{
					string postFile = lvitem.SubItems[2].Text + "\\" + lvitem.SubItems[1].Text;
					if (File.Exists(postFile)) postFileList += (postFile + "|");
				}

				this.WindowState = FormWindowState.Minimized;
				bool isPosted = false;
				if (!String.IsNullOrEmpty(postFileList))
				{
					postFileList = postFileList.TrimEnd(new char[] { '|' });
					SmartPostHelper helper = new SmartPostHelper();
					isPosted = helper.PostToSO(postFileList);
				}
				// Only on success are rows removed: every checked row goes, including any skipped
				// as missing, and each posted path is dropped from the pending list.
				if (isPosted)
				{
					ArrayList lv_postindices = new ArrayList(this.list_Prompt.CheckedItems.Count);
					foreach (ListViewItem lvitem in this.list_Prompt.CheckedItems)
						lv_postindices.Add(lvitem.Index);

					// Indices are collected first and then removed from the last collected to the
					// first, so each removal does not shift an index still to be used.
					for (int i = lv_postindices.Count; i > 0; i--)
					{
						int index = (int)lv_postindices[i - 1];
						this.list_Prompt.Items[index].Remove();
					}

					string[] postList = postFileList.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string postFile in postList)
					{
						SmartUtil.RemoveFromPendingList(postFile);
					}
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
			finally { this.WindowState = FormWindowState.Normal; }
		}
		/// <summary>
		/// Queues each checked file that still exists, then removes every checked row from last to
		/// first, in the same way as PostFilesToSO.
		/// </summary>
		private void AddFilesToPendingList()
		{
			try
			{
				ArrayList lv_postindices = new ArrayList(this.list_Prompt.CheckedItems.Count);
				foreach (ListViewItem lvitem in this.list_Prompt.CheckedItems)
				{
					lv_postindices.Add(lvitem.Index);
					string postFile = lvitem.SubItems[2].Text + "\\" + lvitem.SubItems[1].Text;
					if (File.Exists(postFile)) SmartUtil.AddToPendingList(postFile);
				}

				for (int i = lv_postindices.Count; i > 0; i--)
				{
					int index = (int)lv_postindices[i - 1];
					this.list_Prompt.Items[index].Remove();
				}
			}
			catch (Exception ex) { SmartUtil.LogException(ex); }
		}
		#endregion
	}
}
