/*
 * Shows a borderless popup next to the mouse pointer, holding a cached thumbnail of an image file.
 * Initialize shows the form fully transparent, which raises Load and fills the extension list. Add
 * then reads each file once and keeps a scaled copy, keyed by its upper-cased path. Show looks a
 * path up, sizes the form to the image, places it by the pointer and makes it opaque. Hide and
 * unknown paths only set the opacity back to zero, so the window stays open, and Add must follow
 * Initialize or every file is rejected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartPost.Util;


namespace Tortaza.SmartOffice.Client.SmartPost 
{
	#region class FormThumbnail
	internal class FormThumbnail : System.Windows.Forms.Form
	{
		#region Declared Constants
		/// <summary>
		/// Bounding box for thumbnails: the longer side of each cached image is scaled to 150
		/// pixels.
		/// </summary>
		private const int DEF_Width = 150;
		private const int DEF_Height = 150;
		#endregion
		
		#region Declared Variables
		SIManager _SIManager = SIManager.Instance;
		/// <summary>
		/// Maps an upper-cased file path to its thumbnail Image; entries are only ever added, never
		/// removed or replaced.
		/// </summary>
		Hashtable _Collections = new Hashtable();
		string _CurrentFile = string.Empty;
		/// <summary>
		/// Lower-case extensions that GetThumbnailImage accepts; the list stays empty until Load
		/// runs.
		/// </summary>
		ArrayList _SupportedExtn = new ArrayList();
		private System.Windows.Forms.PictureBox pictureBox_main;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor
		public FormThumbnail()
		{
			InitializeComponent();
		}
		#endregion
		
		#region Events Handlers
		private void FormThumbnail_Load(object sender, EventArgs e)
		{
			try
			{
				Width = DEF_Width;
				Height = DEF_Height;
				
				pictureBox_main.Location = new Point(0,0);
				pictureBox_main.Width = Width;
				pictureBox_main.Height = Height;

				_SupportedExtn.AddRange(new String[] { ".bmp", ".dib", ".gif", 
													   ".ico", ".jfif", ".jpe", 
													   ".jpeg", ".jpg", ".png", 
													   ".tif", ".tiff" });
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Public Methods
		public void Initialize()
		{
			try
			{
				// Showing at zero opacity raises Load and keeps the window invisible until Show
				// finds an image.
				this.Opacity = 0;
				this.Show();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void Add(string FilePath)
		{
			try
			{
				// Keys are upper-cased so lookups ignore case. Show must upper-case the same way,
				// and the extension check lower-cases it back. The image is read from the path as
				// given (file names are case-sensitive outside Windows).
				string strPath = FilePath;
				FilePath = FilePath.ToUpper();

				if(!_Collections.ContainsKey(FilePath))
				{
					Image _Image = GetThumbnailImage(strPath);
					if(_Image != null)
						_Collections.Add(FilePath, _Image);
				}
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void Show(string FilePath)
		{
			try
			{
				FilePath = FilePath.ToUpper();
				
				if(_Collections.ContainsKey(FilePath))
				{
					_CurrentFile = FilePath;

					pictureBox_main.Image = (Image)_Collections[_CurrentFile];

					// ResetLocation must run after ResetSize because it uses the width and height
					// just set here.
					ResetSize();
					ResetLocation();
					
					this.Opacity = 1;
				}
				else
					this.Opacity = 0;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void Hide()
		{
			try
			{
				this.Opacity = 0;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void ResetSize()
		{
			try
			{
				Size ThumbSize = pictureBox_main.Image.Size;
				this.Size = ThumbSize;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void ResetLocation()
		{
			try
			{
				Point FormLocation = new Point();
				Point CurrentLocation = Cursor.Position;
				Rectangle ScreenArea = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

				// The form goes 10 pixels right of and below the pointer, or flips to the other
				// side if it would pass the primary screen's width or height: with the pointer at
				// X 1850, a 150-wide form and a 1920-wide screen, 2010 exceeds 1920, so X becomes
				// 1690.
				if((CurrentLocation.X + 10 + this.Width) > ScreenArea.Width)
					FormLocation.X = CurrentLocation.X - (this.Width + 10);
				else
					FormLocation.X = CurrentLocation.X + 10;

				if((CurrentLocation.Y + 10 + this.Height) > ScreenArea.Height)
					FormLocation.Y = CurrentLocation.Y - (this.Height + 10);
				else
					FormLocation.Y = CurrentLocation.Y + 10;

				this.Location = FormLocation;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region Private Methods
		private System.Drawing.Image GetThumbnailImage(string FilePath)
		{
			Image _thumbImage = null;
			
			try
			{
				System.IO.FileInfo FileInfo = new System.IO.FileInfo(FilePath);
				// Unsupported extensions return null, so Add caches nothing for them.
				if (!_SupportedExtn.Contains(FileInfo.Extension.ToLower()))
					return _thumbImage;
				
				using (Image _actualImage = System.Drawing.Image.FromFile(FilePath))
				{
					int _width = 0;
					int _height = 0;
			
					// A landscape or square image gets width 150 and a height scaled by the ratio,
					// and a portrait image gets height 150: 600x300 gives ratio 2 and a 150x75
					// thumbnail, while 300x600 gives 75x150.
					double _aspectRatio = (double)_actualImage.Width/(double)_actualImage.Height;

					if (_aspectRatio >= 1)
					{
						_width = DEF_Width ;
						_height = (int)(DEF_Width/_aspectRatio);
					}
					else
					{
						_height = DEF_Height;
						_width = (int)(DEF_Height*_aspectRatio);
					}

					// The thumbnail is a separate image, so it outlives the using block that
					// disposes the full-size image.
					_thumbImage = _actualImage.GetThumbnailImage(_width, _height, null, IntPtr.Zero);
				}

			}
			catch(Exception ex)
			{
				// On any failure the path is logged and null is returned, so Add skips the file.
				SmartUtil.LogMessage(FilePath);
				SmartUtil.LogException(ex);
			}

			return _thumbImage;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox_main = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_main)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox_main
			// 
			this.pictureBox_main.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.pictureBox_main.Location = new System.Drawing.Point(3, 4);
			this.pictureBox_main.Name = "pictureBox_main";
			this.pictureBox_main.Size = new System.Drawing.Size(93, 92);
			this.pictureBox_main.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox_main.TabIndex = 0;
			this.pictureBox_main.TabStop = false;
			// 
			// FormThumbnail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox_main);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormThumbnail";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "FormThumbnail";
			this.Load += new System.EventHandler(this.FormThumbnail_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_main)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
