// Also compiled into 006, 016, 018, 022 and 026 (see their csproj), whose global using aliases bind Util (and, in 006 and 022, SmartProgressBar) to their own.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
	/// <summary>
	/// Borderless wait window with a label and an animated SmartProgressBar. A caller places it
	/// with SetLocation before it loads, updates it with SetText, and ends it with CloseForm. Each
	/// of these marshals itself onto the form's thread when called from another.
	/// </summary>
	internal class FormProgressBar : System.Windows.Forms.Form
	{
		/// <summary>
		/// Overloaded function to display the form in the center of the Smartbinder Form.
		/// This function is only being called when the Form is to be closed since we are setting the
		/// parameters of the parent explicitly
		/// </summary>
		/// <param name="parentSize"></param>
		/// <param name="parentLocation"></param>
		public delegate void SetLocationDelegate(System.Drawing.Size parentSize,System.Drawing.Point parentLocation);
		public delegate void SetTextDelegate(string text);
		public delegate void CloseFormDelegate();
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label_progress;
		private System.Windows.Forms.GroupBox groupBox_border;
		
		private SmartProgressBar smartPBar;
		/// <summary>
		/// Position chosen by SetLocation and applied once in Load; a call after Load only changes
		/// these fields and does not move the window.
		/// </summary>
		private int m_nPosX = 0,m_nPosY = 0;
		
		private bool m_bShowAsPopup = false;
		/// <summary>
		/// Load moves the group box up by 2 × OFFSET = 6 px and makes the form 6 px shorter than
		/// the box. With the 328 × 73 box, the form becomes 328 × 67 and the box's top edge sits
		/// above the window.
		/// </summary>
		private readonly int OFFSET = 3;

		private System.ComponentModel.IContainer components = null;
		
		public FormProgressBar()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Invoke is synchronous, so a call from another thread returns only after the bar has
		/// stopped and the form has closed on its own thread.
		/// </summary>
		public void CloseForm()
		{
			try
			{
				if (this.InvokeRequired) this.Invoke(new CloseFormDelegate(CloseForm));
				else
				{
					smartPBar.Stop();
					smartPBar.Dispose();
					// Under Mono, Close is ignored while a modal dialog of another thread is active
					// (013's sign-in dialog); a hidden form still ends the popup's modal loop.
					Hide();
					Close();	
				}
			}
			catch(Exception ex) { Util.LogException(ex); }
		}
		
		/// <summary>
		/// Every exception is ignored here, unlike the other methods, which log them.
		/// </summary>
		public void SetText(string text)
		{
			try
			{
				if (label_progress.InvokeRequired) label_progress.Invoke(new SetTextDelegate(SetText), new object[]{text});
				else label_progress.Text = text;
				this.Refresh();
			}
			catch(Exception) {}
		}
		
		/// <summary>
		/// Centres the form on the given parent rectangle and clamps it to the screen. For example,
		/// a parent at (100, 100) of 800 × 600 and a 328 × 67 form give x = 100 + 472/2 = 336 and y
		/// = 100 + 533/2 = 366.
		/// </summary>
		public void SetLocation(System.Drawing.Size parentSize,System.Drawing.Point parentLocation)
		{
			try
			{
				if (this.InvokeRequired) 
				{
					object[] objParam = new object[]{parentSize,parentLocation};
					this.Invoke(new SetLocationDelegate(SetLocation),objParam);
				}
				else
				{
					if(m_bShowAsPopup)
					{
						// In popup mode the parent is ignored, and the form goes to the
						// bottom-right corner of the primary screen's working area.
						Rectangle rect = Screen.PrimaryScreen.WorkingArea;
						int xx = rect.Width-this.Width;
						int yy = rect.Height-this.Height;
						m_nPosX = xx + rect.X;
						m_nPosY = yy + rect.Y;
					}
					else
					{
						
						int x = parentLocation.X + (parentSize.Width - this.Width)/2;
						int y = parentLocation.Y + (parentSize.Height - this.Height)/2;
						Rectangle rectScreen = Screen.GetBounds(this.Bounds);
		    
						// Keeps the whole form on the screen: x and y are held between 0 and the
						// screen size minus the form size.
						x = x<0?0:x;
						x = x>rectScreen.Width-this.Width?rectScreen.Width-this.Width:x;
						y = y<0?0:y;
						y = y>rectScreen.Height-this.Height?rectScreen.Height-this.Height:y;
						m_nPosX = x;
						m_nPosY = y;
					}
				}         
			}
			catch(Exception ex) { Util.LogException(ex); }
		} 
		
		/// <summary>
		/// Sizes and places the form, then restarts the bar with faster settings than the
		/// designer's. With the 298 px bar, the fade length becomes 298 × 3 / 4 = 223 px.
		/// </summary>
		private void FormProgressBar_Load(object sender, System.EventArgs e)
		{
			try
			{
				groupBox_border.Location = new System.Drawing.Point(0,(-2)*OFFSET);
		
				System.Drawing.Size size = groupBox_border.Size;
				this.Size = new System.Drawing.Size(size.Width, size.Height + (-2)*OFFSET);

				TopMost						= false;
				this.TopLevel				= true;
				this.StartPosition			= FormStartPosition.CenterScreen;
				this.FormBorderStyle		= FormBorderStyle.None;
		
				System.Drawing.Point point = new Point(m_nPosX,m_nPosY);
				this.Location = point;

				//setting the autoellipsis if the text goes beyond the label width
				label_progress.AutoEllipsis = true;
				//move in steps of 5
				smartPBar.StepSize = 5;
				//Fast movement - 50 ms
				smartPBar.StepTimeout = 50;
				//three quarter fade length
				smartPBar.FadeLength = (smartPBar.Width * 3)/4;
				//start after setting the above
				smartPBar.Start();
			}
			catch(Exception ex) { Util.LogException(ex); }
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.smartPBar = new SmartProgressBar();
			this.label_progress = new System.Windows.Forms.Label();
			this.groupBox_border = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.groupBox_border.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.smartPBar);
			this.panel1.Controls.Add(this.label_progress);
			this.panel1.Location = new System.Drawing.Point(8, 11);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(313, 55);
			this.panel1.TabIndex = 0;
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
			this.label_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label_progress.Location = new System.Drawing.Point(5, 6);
			this.label_progress.Name = "label_progress";
			this.label_progress.Size = new System.Drawing.Size(297, 23);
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
			this.ClientSize = new System.Drawing.Size(340, 84);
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
			this.Text = Application.ProductName;
			this.Load += new System.EventHandler(this.FormProgressBar_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox_border.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
