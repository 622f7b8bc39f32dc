using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch.Forms
{
	/// <summary>
	/// Summary description for Form_PostList.
	/// </summary>
	internal class Form_PostList : Form
	{
		private System.Windows.Forms.ListView list_PostFileList;
		private System.Windows.Forms.ColumnHeader col_FileName;
		private System.Windows.Forms.Button btn_Post;
		private System.Windows.Forms.Button btn_Remove;
		private System.Windows.Forms.GroupBox groupBox_main;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.ColumnHeader col_FilePath;
		private System.Windows.Forms.ColumnHeader col_select;
		private System.Windows.Forms.CheckBox check_All;
		private System.Windows.Forms.Label label_main;
		/// <summary>
		/// Set while check_All ticks or unticks every item, so the per-item handler skips the
		/// ItemChecked events that this raises.
		/// </summary>
		private bool InsideCheckAll = false;
		/// <summary>
		/// Set while the per-item handler updates check_All, so that change is not pushed back onto
		/// every item.
		/// </summary>
		private bool InsideItemCheck = false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form_PostList()
		{			
			// Required for Windows Form Designer support
			this.InitializeComponent();

			// Get the text.
			this.Text = ResourceHelper.STR_POSTLIST_TITLE;
			btn_Post.Text = ResourceHelper.STR_POSTLIST_POST;
			btn_Remove.Text = ResourceHelper.STR_POSTLIST_REMOVE;
			btn_Cancel.Text = ResourceHelper.STR_CLOSE;
			col_FileName.Text = ResourceHelper.STR_POSTLIST_NAME;
			col_FilePath.Text = ResourceHelper.STR_POSTLIST_PATH;
		}

		/// <summary>
		/// Form load.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form_PostList_Load(object sender, System.EventArgs e)
		{						
			Icon = Resources.App;

			// Set the width of the columns in the pending listview.
			list_PostFileList.Columns[0].Width = 22;
			// These widths replace the designer's. Column 0 holds only the checkbox.
			list_PostFileList.Columns[1].Width = 135;
			list_PostFileList.Columns[2].Width = 262;

			// Get the text.
			groupBox_main.Text = ResourceHelper.STR_POSTLIST_GROUPBOX_LABEL;
			label_main.Text = ResourceHelper.STR_POSTLIST_LABELMSG;

			// Populate the pending list.
			PopulatePostList();
		}

		/// <summary>
		/// Reads all the files in the pending list and populates the listview.
		/// </summary>
		private void PopulatePostList()
		{
			try
			{
				// Gets the file information about the files in the pending list
				// and populates the listview.
				System.Collections.ArrayList listFiles = SmartUtil.GetPendingFiles();
				foreach(string fileString in listFiles)
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileString);
					string[] subItems = new string[3];
					subItems.SetValue("", 1);
					subItems.SetValue(fileInfo.Name, 1);
					subItems.SetValue(fileInfo.DirectoryName, 2);

					// Populate the listview.
					ListViewItem listViewItem = new ListViewItem(subItems);
					this.list_PostFileList.Items.Add(listViewItem);
				}

				// Let all the files be checked for posting during the first load.
				check_All.Checked = true;
			}
			catch (Exception exception)
			{
				SmartUtil.LogException(exception);
			}
		}

		/// <summary>
		/// Remove the selected files in the listview when the user clicks on the
		/// "Remove from list" button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btn_Remove_Click(object sender, System.EventArgs e)
		{

			try
			{
				int checkedItemsCount = list_PostFileList.CheckedIndices.Count;
				if(checkedItemsCount == 0)
				{					
					System.Windows.Forms.MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_POSTLIST_REMMSG, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// The first checked index is always the one removed. The count is read before each
				// removal, and the loop stops once it has removed the last one. With 3 checked,
				// the counts read are 3, 2, 1.
				do
				{
					int i = list_PostFileList.CheckedIndices[0];
					checkedItemsCount = list_PostFileList.CheckedIndices.Count;
					list_PostFileList.Items.RemoveAt(i);
				}while(checkedItemsCount > 1);

				// Every checked row has just been removed, so any rows left are unchecked and
				// check_All must follow.
				check_All.Checked = false;
			}
			catch(Exception exception)
			{
				SmartUtil.LogException(exception);
			}

		}

		/// <summary>
		/// Post the side brand files to S.O when the user clicks on the
		/// "Post to SmartOffice" button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btn_Post_Click(object sender, System.EventArgs e)
		{			
			try
			{
				if(this.list_PostFileList.CheckedItems.Count == 0)
				{
					//Display an error message if no items are checked for posting.
					System.Windows.Forms.MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_POSTLIST_POSTMSG, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				
				// Gets the file paths of all the files that the user has checked to post and posts it to S.O
				System.Collections.ArrayList checkedItemIndices = new System.Collections.ArrayList(this.list_PostFileList.CheckedItems.Count);
				string files = string.Empty;
				foreach(ListViewItem fileList in this.list_PostFileList.CheckedItems)
				{
					checkedItemIndices.Add(fileList.Index);
					// The path is rebuilt as directory + "\" + name, matching the columns filled
					// in PopulatePostList. A checked file that no longer exists is not posted, but
					// its row is still removed if the post succeeds.
					string file = fileList.SubItems[2].Text + "\\" + fileList.SubItems[1].Text;
					if(System.IO.File.Exists(file))
						files +=file + "|";
				}
				
				//hide the form as it can create confusions as to whether the process is complete.

				this.Visible = false;																

				// Post to S.O
				bool isSuccess = false;
				// If none of the checked files exist, nothing is posted and isSuccess stays false,
				// so the list is left unchanged.
				if(files != string.Empty)
				{
					// Paths are joined by '|' with a trailing separator, for example
					// "C:\a\x.doc|C:\b\y.doc|". The trailing '|' is trimmed here before posting.
					files = files.TrimEnd(new char[]{'|'});
                    SmartPostHelper smartPostHelper = new SmartPostHelper();
                    isSuccess = smartPostHelper.PostToSO(files);
				}
				
				if(isSuccess)
				{
					// Remove the posted lines from the listview and the pending list if S.O post
					// was successful 
					for(int i = checkedItemIndices.Count; i > 0; i--)
					{
						int index = (int)checkedItemIndices[i-1];
						list_PostFileList.Items[index].Remove();
					}

					string[] filePaths = files.Split(new string[]{"|"}, StringSplitOptions.RemoveEmptyEntries);
					foreach(string filePath in filePaths)
					{
                        Util.SmartUtil.RemoveFromPendingList(filePath);
					}
                    check_All.Checked = false;
				}
			}
			catch(Exception exception)
			{
				SmartUtil.LogException(exception);
			}
			finally
			{
				// Show the dialog to the user.
				this.Visible = true;
				
				// Close the form if the files are successfully posted
				if(!(list_PostFileList.Items.Count > 0))
					this.Close();
			}
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
						
		}

		/// <summary>
		/// Checks or Unchecks the listview items when the "check_All" checkbox is toggled (clicked).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void check_All_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Without this guard, unticking one item would untick check_All, and that would
				// untick every other item.
				if(this.InsideItemCheck)
					return;

				this.InsideCheckAll = true;
				ListView.ListViewItemCollection listViewItemCollection = list_PostFileList.Items;
				foreach(ListViewItem listviewItem in listViewItemCollection)
				{
					if(check_All.Checked)
						listviewItem.Checked = true;
					else
						listviewItem.Checked = false;
				}
			}
			catch(Exception exception)
			{
				SmartUtil.LogException(exception);
			}
			finally
			{
				this.InsideCheckAll = false;
			}
		}

		/// <summary>
		/// Restore the file paths in the listview to the pending XML list when the form closes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form_PostList_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This also runs when Post empties the list and closes the form.
			this.RestoreList();
		}
		
		/// <summary>
		/// Restores the files in the listview to the pending XML list.
		/// </summary>
		private void RestoreList()
		{
			try
			{
				// The stored list is rebuilt from the rows left in the view, so files removed or
				// posted in this dialog stay out of it.
				SmartUtil.ClearPendingList();
				int count = list_PostFileList.Items.Count;
				for(int i = 0; i < count; i++)
				{
					string fileName = list_PostFileList.Items[i].SubItems[1].Text;
					string directory = list_PostFileList.Items[i].SubItems[2].Text;
					string file = directory + "\\" + fileName;
					SmartUtil.AddToPendingList(file);
				}
			}
			catch(Exception exception)
			{
				SmartUtil.LogException(exception);
			}
		}

		/// <summary>
		/// Checks the 'Check All' checkbox if all the listviewitems are checked.
		/// Unchecks it if any of the listview items are unchecked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void list_PostFileList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				// Each item ticked by check_All raises ItemChecked. This return stops check_All
				// from being recalculated part-way through that loop.
				if(InsideCheckAll)
					return;

				InsideItemCheck = true;
				int checkedItemsCount = this.list_PostFileList.CheckedItems.Count;
				int totalItemsCount = this.list_PostFileList.Items.Count;
				// An empty list gives 0 == 0, so check_All ends up ticked.
				if(checkedItemsCount == totalItemsCount)
					check_All.Checked = true;
				else
					check_All.Checked = false;
			}
			catch(Exception exception)
			{
				SmartUtil.LogException(exception);
			}
			finally
			{
				InsideItemCheck = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
			this.list_PostFileList = new System.Windows.Forms.ListView();
			this.col_select = new System.Windows.Forms.ColumnHeader();
			this.col_FileName = new System.Windows.Forms.ColumnHeader();
			this.col_FilePath = new System.Windows.Forms.ColumnHeader();
			this.btn_Post = new System.Windows.Forms.Button();
			this.btn_Remove = new System.Windows.Forms.Button();
			this.groupBox_main = new System.Windows.Forms.GroupBox();
			this.check_All = new System.Windows.Forms.CheckBox();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.label_main = new System.Windows.Forms.Label();
			this.groupBox_main.SuspendLayout();
			this.SuspendLayout();
			// 
			// list_PostFileList
			// 
			this.list_PostFileList.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.list_PostFileList.CheckBoxes = true;
			this.list_PostFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.col_select,
																								 this.col_FileName,
																								 this.col_FilePath});
			this.list_PostFileList.ForeColor = System.Drawing.Color.Black;
			this.list_PostFileList.FullRowSelect = true;
			this.list_PostFileList.GridLines = true;
			this.list_PostFileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.list_PostFileList.Location = new System.Drawing.Point(9, 18);
			this.list_PostFileList.Name = "list_PostFileList";
			this.list_PostFileList.ShowGroups = false;
			this.list_PostFileList.ShowItemToolTips = true;
			this.list_PostFileList.Size = new System.Drawing.Size(439, 150);
			this.list_PostFileList.TabIndex = 0;
			this.list_PostFileList.UseCompatibleStateImageBehavior = false;
			this.list_PostFileList.View = System.Windows.Forms.View.Details;
			this.list_PostFileList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(list_PostFileList_ItemChecked);
			// 
			// col_select
			// 
			this.col_select.Text = "";
			this.col_select.Width = 20;
			// 
			// col_FileName
			// 
			this.col_FileName.Text = "File Name";
			this.col_FileName.Width = 101;
			// 
			// col_FilePath
			// 
			this.col_FilePath.Text = "File Path";
			this.col_FilePath.Width = 315;
			// 
			// btn_Post
			// 
			this.btn_Post.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Post.Location = new System.Drawing.Point(113, 175);
			this.btn_Post.Name = "btn_Post";
			this.btn_Post.Size = new System.Drawing.Size(114, 27);
			this.btn_Post.TabIndex = 2;
			this.btn_Post.Text = "Post to SmartOffice";
			this.btn_Post.UseVisualStyleBackColor = true;
			this.btn_Post.Click += new System.EventHandler(btn_Post_Click);
			// 
			// btn_Remove
			// 
			this.btn_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Remove.Location = new System.Drawing.Point(234, 175);
			this.btn_Remove.Name = "btn_Remove";
			this.btn_Remove.Size = new System.Drawing.Size(106, 27);
			this.btn_Remove.TabIndex = 3;
			this.btn_Remove.Text = "Remove from list";
			this.btn_Remove.UseVisualStyleBackColor = true;
			this.btn_Remove.Click += new System.EventHandler(btn_Remove_Click);
			// 
			// groupBox_main
			// 
			this.groupBox_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_main.Controls.Add(this.check_All);
			this.groupBox_main.Controls.Add(this.list_PostFileList);
			this.groupBox_main.Controls.Add(this.btn_Remove);
			this.groupBox_main.Controls.Add(this.btn_Post);
			this.groupBox_main.Location = new System.Drawing.Point(11, 71);
			this.groupBox_main.Name = "groupBox_main";
			this.groupBox_main.Size = new System.Drawing.Size(455, 209);
			this.groupBox_main.TabIndex = 0;
			this.groupBox_main.TabStop = false;
			this.groupBox_main.Text = "pending list";
			// 
			// check_All
			// 
			this.check_All.AutoSize = true;
			this.check_All.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.check_All.Location = new System.Drawing.Point(15, 22);
			this.check_All.Name = "check_All";
			this.check_All.Size = new System.Drawing.Size(12, 11);
			this.check_All.TabIndex = 1;
			this.check_All.UseVisualStyleBackColor = true;
			this.check_All.CheckedChanged += new System.EventHandler(this.check_All_CheckedChanged);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(208, 283);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(64, 26);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Close";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(btn_Cancel_Click);
			// 
			// label_main
			// 
			this.label_main.Location = new System.Drawing.Point(11, 13);
			this.label_main.Name = "label_main";
			this.label_main.Size = new System.Drawing.Size(456, 55);
			this.label_main.TabIndex = 4;
			this.label_main.Text = "label1";
			// 
			// Form_PostList
			// 
			this.AcceptButton = this.btn_Cancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(477, 318);
			this.Controls.Add(this.label_main);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.groupBox_main);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form_PostList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SmartOffice Folder Watch - Pending File List";
			this.Load += new System.EventHandler(this.Form_PostList_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_PostList_FormClosing);
			this.groupBox_main.ResumeLayout(false);
			this.groupBox_main.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
