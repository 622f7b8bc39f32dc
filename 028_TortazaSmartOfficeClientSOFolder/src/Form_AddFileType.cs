/*
 * Dialog that lets the user pick or type one file-type pattern to add. The caller passes the
 * patterns it already has through SetSelectedFileTypes before showing the form, and on load the
 * combo box lists only the built-in patterns not among those keys. On OK the text is cut down to
 * the part after its last dot and must be three or four characters long. It is then stored as a
 * lower-case "*.ext" pattern, read back through GetSelectedFileType once DialogResult is OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
	/// <summary>
	/// Summary description for Form_AddFileType.
	/// </summary>
	class Form_AddFileType : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_description;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Label label_header;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox combobox_FileType;
		
		
		public string GetSelectedFileType
		{
			get { return _SelectedFileType; }
		}

		/// <summary>
		/// Must be set before the form loads, because Form_AddFileType_Load filters the list
		/// against these keys. Matching is by key only, with the default Hashtable string
		/// comparison, so keys must look like the FILE_TYPES entries, such as "*.doc".
		/// </summary>
		public Hashtable SetSelectedFileTypes
		{
			set { _SelectedFileTypes= value; }
		}

		#region local data members

		// Holds list of all supported file types
		string[] FILE_TYPES = new string[] { "*.bmp", "*.doc", "*.docx", "*.gif", "*.jpg"
											 , "*.png", "*.pdf", "*.pptx", "*.rtf", "*.tif"
											 , "*.xlsx", "*.zip" };

		// Holds list of file types already selected by user.
		Hashtable _SelectedFileTypes = new Hashtable();

		// Holds value of file type selected in this dialog.
		string _SelectedFileType = string.Empty;
	
		#endregion
    
		/// <summary>
		/// Required designer variable.
		/// </summary> 
		private System.ComponentModel.Container components = null;

		#region Constructor, Destructor, Init

		public Form_AddFileType()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing ) {
				if (components != null) {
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
			this.label_description = new System.Windows.Forms.Label();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.label_header = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.combobox_FileType = new System.Windows.Forms.ComboBox();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label_description
			// 
			this.label_description.Anchor = ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.label_description.Location = new System.Drawing.Point(7, 15);
			this.label_description.Name = "label_description";
			this.label_description.Size = new System.Drawing.Size(289, 30);
			this.label_description.TabIndex = 0;
			this.label_description.Text = "description";
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btn_OK.Location = new System.Drawing.Point(96, 143);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(68, 25);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(170, 143);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(68, 25);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			// 
			// label_header
			// 
			this.label_header.Anchor = ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label_header.Location = new System.Drawing.Point(15, 10);
			this.label_header.Name = "label_header";
			this.label_header.Size = new System.Drawing.Size(303, 38);
			this.label_header.TabIndex = 5;
			this.label_header.Text = "header";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.combobox_FileType);
			this.groupBox2.Controls.Add(this.label_description);
			this.groupBox2.Location = new System.Drawing.Point(15, 53);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(303, 79);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			// 
			// combobox_FileType
			// 
			this.combobox_FileType.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.combobox_FileType.FormattingEnabled = true;
			this.combobox_FileType.Location = new System.Drawing.Point(10, 52);
			this.combobox_FileType.Name = "combobox_FileType";
			this.combobox_FileType.Size = new System.Drawing.Size(122, 21);
			this.combobox_FileType.TabIndex = 1;
			// 
			// Form_AddFileType
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(335, 175);
			this.Controls.Add(this.label_header);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_AddFileType";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SmartOffice Folder Watch";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Form_AddFileType_Load);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region events
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            try
            {
				// The combo box is editable, so Text may be a listed pattern or anything the user
				// typed.
				string selType = combobox_FileType.Text;
				string fileType = selType;
				// Only the text after the last dot counts: "report.PDF" and "*.PDF" both give
				// "PDF", while text with no dot, such as "tiff", is used whole.
				int dotIdx = selType.LastIndexOf( '.' );
				if (dotIdx != -1) fileType = selType.Substring(dotIdx+1);

				// Extensions of any other length are refused, so "js" and "jpeg2" show a warning
				// and focus returns to the combo box.
				if (fileType.Length < 3 || fileType.Length > 4) {
					MessageBox.Show( ForegroundWindow.Instance, ResourceHelper.STR_FILETYPE_INVALID, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					combobox_FileType.Focus();
				} else {
					string sType = string.Format( "*.{0}", fileType );
					// Lower-casing turns "*.PDF" into "*.pdf", the same form as the FILE_TYPES
					// entries and the keys compared on load.
					_SelectedFileType = sType.ToLower();
					DialogResult = DialogResult.OK;
					Close();
				}
            }
            catch( Exception oE ) {
                SmartUtil.LogException( oE );
            }
        }

		private void Form_AddFileType_Load( object sender,System.EventArgs e ) {
			try {
				Icon = Resources.App;
				Text = ResourceHelper.STR_APPNAME;
				btn_OK.Text = ResourceHelper.STR_OK;
				btn_Cancel.Text = ResourceHelper.STR_CANCEL;
				label_header.Text = ResourceHelper.STR_FILETYPE_HEADER;
				label_description.Text = ResourceHelper.STR_FILETYPE_TEXT;

				// Cleared on every load so that closing with Cancel leaves GetSelectedFileType
				// empty.
				_SelectedFileType = string.Empty;

				// Populate combobox with types not already selected.
				foreach( string sFileType in FILE_TYPES ) {
					if (!_SelectedFileTypes.ContainsKey(sFileType))
						combobox_FileType.Items.Add( sFileType );
				}

				combobox_FileType.Focus();
			} catch( Exception oEx ) {
				SmartUtil.LogException( oEx );
			}
		}

		#endregion
	}
}
