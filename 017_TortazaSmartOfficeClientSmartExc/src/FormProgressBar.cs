/*
 * A borderless progress window with a status label, an animated SmartProgressBar and an optional
 * close button. Callers on other threads use SetLocation to place it, SetText to update the label,
 * SetFocus to bring it forward and CloseForm to end it; each one re-invokes itself on the form's
 * UI thread when needed. SetLocation only stores coordinates, and the Load handler applies them,
 * so it takes effect only if called before the form is first shown. The close button raises
 * ForceCloseProgressBar and leaves closing the form to the subscriber.
 */
using SmartProgressBar = Tortaza.SmartOffice.Client.SmartPost.SmartProgressBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
	/// <summary>
	/// Summary description for FormProgressBar.
	/// </summary>
	/// 
	internal class FormProgressBar : Form
	{
		public delegate void CloseFormDelegate();
		public delegate void SetLocationDelegate(Size parentSize, Point parentLocation);
		public delegate void SetTextDelegate(string text);
		public delegate void ForceClose();
		/// <summary>
		/// Raised when the close button is clicked; the click only hides the button and does not
		/// close the form.
		/// </summary>
		public event ForceClose ForceCloseProgressBar;

		/// <summary>
		/// This points holds where the form needs to be displaying
		/// It will be set by the calling program.
		/// </summary>
		private	int	m_nPosX;
		private int m_nPosY;
		
		/// <summary>
		/// Used in Load to pull the group box up by 2 * OFFSET (6 px), which hides its top edge,
		/// and to shrink the form height by the same amount.
		/// </summary>
		private readonly int OFFSET = 3;
		private bool _closeButton = false;

		public int GetTextLabelWidth
		{
			get { return label_progress.Width; }
		}

		public Font GetTextLabelFont
		{
			get { return label_progress.Font; } 
		}

		/// <summary>
		/// Read only in the Load handler, so a change made after the form has loaded does not show
		/// or hide the button.
		/// </summary>
		public bool ShowCloseButton
		{
			get
			{
				return _closeButton;
			}
			set
			{
				_closeButton = value;
			}
		}

		public FormProgressBar()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

		}

		#region FormMethods
		public void CloseForm()
		{
			try
			{
				if (this.InvokeRequired)
				{
					// Invoke blocks the calling thread until CloseForm has run on the UI thread.
					this.Invoke(new CloseFormDelegate(CloseForm), null);
					return;
				}
				// The animation is stopped before the bar is disposed.
				smartPBar.Stop();
				smartPBar.Dispose();
				// Under Mono a modal dialog of another thread (the report search) disables this
				// form, and a disabled form ignores Close.
				Enabled = true;
				Close();
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void SetFocus()
		{
			try
			{
				if (Disposing)
					return;
				if (this.InvokeRequired)
				{
					// Reuses CloseFormDelegate because SetFocus has the same parameterless
					// signature.
					this.Invoke(new CloseFormDelegate(SetFocus), null);
					return;
				}
				this.BringToFront();
				this.Activate();
			}
			catch(Exception)
			{
			}
		}

		public void	SetText(string text)
		{
			try
			{
				if (label_progress.InvokeRequired)
				{
					object[] oTempArr = new object[1]{text};
					label_progress.Invoke(new SetTextDelegate(SetText), oTempArr);
					return;
				}
				label_progress.Text = text;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void SetLocation(Size parentSize, Point parentLocation)
		{
			try
			{
				if (this.InvokeRequired)
				{
					object[] oTempArr = new object[2]{parentSize, parentLocation};
					this.Invoke(new SetLocationDelegate(SetLocation), oTempArr);
					return;
				}
				// Centers the form on the parent. For a parent at (100,50) sized 800x600 and a
				// form sized 328x67, x = 100 + 236 = 336 and y = 50 + 266 = 316.
				int xPos = parentLocation.X + (parentSize.Width- Width) / 2;
				int yPos = parentLocation.Y + (parentSize.Height - Height) / 2;
				// The clamping below uses only the width and height of the screen that holds the
				// form, not that screen's origin.
				Rectangle boundsRect = Screen.GetBounds(Bounds);
				xPos = (xPos < 0) ? 0 : xPos;
				xPos = (xPos > (boundsRect.Width - Width)) ? boundsRect.Width - Width : xPos;
				yPos = (yPos < 0) ? 0 : yPos;
				yPos = (yPos > (boundsRect.Height - Height)) ? boundsRect.Height - Height : yPos;
				m_nPosX = xPos;
				m_nPosY = yPos;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		#endregion

		#region FormEvents
		#endregion

		#region FormControlsEvents

		private void FormProgressBar_Load(object sender, EventArgs e)
		{
			try
			{
				groupBox_border.Location = new Point(0, -2 * OFFSET);
				Size groupBoxSize = groupBox_border.Size;
				// With the designer group box size of 328x73, the form becomes 328x67.
				Size = new Size(groupBoxSize.Width, groupBoxSize.Height + (-2 * OFFSET));

				TopMost = false;
				TopLevel = true;

				StartPosition = FormStartPosition.CenterScreen;

				FormBorderStyle = FormBorderStyle.None;
				Point centerPoint = new Point(m_nPosX, m_nPosY);
				Location = centerPoint;
				label_progress.AutoEllipsis = true;
				smartPBar.StepSize = 5;
				smartPBar.StepTimeout = 50;
				// With the designer bar width of 298, integer arithmetic gives a fade length of
				// 223.
				smartPBar.FadeLength = (smartPBar.Width*3)/4;
				smartPBar.Start();

				button_Close.Visible = _closeButton;
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		private void button_Close_Click(object sender, EventArgs e)
		{		
			// Hide the close button
			this.button_Close.Visible = false;

			// Call the delegated function made available to the consumer
			if (this.ForceCloseProgressBar != null)
				this.ForceCloseProgressBar();
		}

		#endregion

		#region Windows Form Designer generated code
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

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label_progress;
		private System.Windows.Forms.GroupBox groupBox_border;
		private SmartProgressBar smartPBar;
		private System.Windows.Forms.Button button_Close;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgressBar));
			this.panel1 = new System.Windows.Forms.Panel();
			this.button_Close = new System.Windows.Forms.Button();
			this.smartPBar = new SmartProgressBar();
			this.label_progress = new System.Windows.Forms.Label();
			this.groupBox_border = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.groupBox_border.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.button_Close);
			this.panel1.Controls.Add(this.smartPBar);
			this.panel1.Controls.Add(this.label_progress);
			this.panel1.Location = new System.Drawing.Point(8, 11);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(313, 55);
			this.panel1.TabIndex = 0;
			// 
			// button_Close
			// 
			this.button_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Close.BackgroundImage")));
			this.button_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button_Close.Cursor = System.Windows.Forms.Cursors.Default;
			this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_Close.Location = new System.Drawing.Point(294, 1);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(18, 16);
			this.button_Close.TabIndex = 4;
			this.button_Close.UseVisualStyleBackColor = true;
			this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
			// 
			// smartPBar
			// 
			this.smartPBar.BackColor = System.Drawing.SystemColors.Control;
			this.smartPBar.BorderStyle3D = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.smartPBar.FadeLength = -1;
			this.smartPBar.ForeColor = System.Drawing.SystemColors.Highlight;
			this.smartPBar.Location = new System.Drawing.Point(8, 33);
			this.smartPBar.Name = "smartPBar";
			this.smartPBar.Size = new System.Drawing.Size(298, 17);
			this.smartPBar.StepSize = 1;
			this.smartPBar.StepTimeout = 250;
			this.smartPBar.TabIndex = 3;
			// 
			// label_progress
			// 
			this.label_progress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label_progress.Location = new System.Drawing.Point(5, 6);
			this.label_progress.Name = "label_progress";
			this.label_progress.Size = new System.Drawing.Size(287, 23);
			this.label_progress.TabIndex = 2;
			this.label_progress.Text = "Processing...";
			// 
			// groupBox_border
			// 
			this.groupBox_border.Controls.Add(this.panel1);
			this.groupBox_border.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox_border.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox_border.Location = new System.Drawing.Point(10, 9);
			this.groupBox_border.Name = "groupBox_border";
			this.groupBox_border.Padding = new System.Windows.Forms.Padding(0);
			this.groupBox_border.Size = new System.Drawing.Size(328, 73);
			this.groupBox_border.TabIndex = 3;
			this.groupBox_border.TabStop = false;
			// 
			// FormProgressBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 106);
			this.Controls.Add(this.groupBox_border);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProgressBar";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SmartPost";
			this.Load += new System.EventHandler(this.FormProgressBar_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox_border.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
