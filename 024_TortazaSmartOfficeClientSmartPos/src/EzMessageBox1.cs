/*
 * Shows a modal dialog that works like the standard message box but builds all of its controls in
 * code when the form loads. Every public ShowMessage overload funnels into the eight-argument one,
 * which returns DialogResult.None without showing anything outside UI mode and otherwise creates
 * the form and calls ShowDialog. The Load handler lays things out in a fixed order: icon, text,
 * buttons, optional error-details link, close-item removal, positioning, then a "do not show"
 * check box that pushes the buttons and form down 25 pixels. The order matters because each step
 * reads positions and sizes set by the one before. Button handlers set DialogResult from the
 * MessageBoxButtons value, which closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Custom Message box which simulated Microsoft messagebox
    /// </summary>
    public partial class EzMessageBox1 : System.Windows.Forms.Form
    {	
		#region Constants

		/// <summary>
		/// Right padding added after a wide label when the form width is computed.
		/// </summary>
		private const int BORDERMARGIN = 10;
		/// <summary>
		/// HOFFSET and VOFFSET place the icon at (15, 15). VOFFSET is also the vertical gap below
		/// the label and below the buttons.
		/// </summary>
		private const int HOFFSET = 15;
		private const int VOFFSET = 15;
		/// <summary>
		/// A label narrower than 200 pixels gives a fixed 270-pixel form. A wider label sizes the
		/// form to fit it.
		/// </summary>
		private const int MIN_TEXT_WIDTH = 200;
		private const int MIN_FORM_WIDTH = 270;
		/// <summary>
		/// Win32 flag telling RemoveMenu that its index argument is a zero-based position, not a
		/// command id.
		/// </summary>
		private const int MF_BYPOSITION = 0x400;

		#endregion

		#region Class Members

		//Returns the Win32 Window Handle for parent window
		private IntPtr m_Parent;
		
		//custom message for the dialog
		private string m_Text;

		//caption for the dialog
		private string m_Caption;

		//for storing exception information
		private string m_Exception;

		//is the detail link clicked
		private bool m_ShowErrorDetails;

		//what are the buttons displayed
		private MessageBoxButtons m_Buttons;

		//which icon should be displayed
		private MessageBoxIcon m_Icon;
		
		//which is the default button
		private MessageBoxDefaultButton m_DefaultButton;

		//key under which the "do not show" choice is stored
		private const string _FormId = "SpHideCompleteMsg";

		/// <summary>
		/// These controls are created by the helper methods during Load and stay null until then.
		/// m_Button2 and m_Button3 stay null for layouts with fewer buttons, which Load checks
		/// before moving them.
		/// </summary>
		private Label m_lblText;
		private Button m_Button1;
		private Button m_Button2;
		private Button m_Button3;
		private LinkLabel m_LinkLable;
		private RichTextBox m_TextBox;
		private PictureBox m_PictureBox;
		private CheckBox chk_hidedialog;

		#endregion
		/// <summary>
		/// _Flash and _TopMost are filled by the write-only properties before the dialog is shown.
		/// _FlashWindow exists only when _Flash was set, and FormClosing stops it.
		/// </summary>
		bool _Flash      = false;
        bool _TopMost = false;
        FlashWindow _FlashWindow = null;
        #region Windows API's

		/// <summary>
		/// Removes an item from System Menu . Used to remove disable form close button
		/// </summary>
		/// <param name="hMenu"></param>
		/// <param name="nPosition"></param>
		/// <param name="wFlags"></param>
		/// <returns></returns>
		[DllImport("User32")] 
		static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

		/// <summary>
		/// Returns handle to the form's SYSTEMMENU
		/// </summary>
		/// <param name="hWnd"></param>
		/// <param name="bRevert"></param>
		/// <returns></returns>
		[DllImport("User32")] 
		static extern IntPtr GetSystemMenu(IntPtr hWnd,bool bRevert);

		/// <summary>
		/// Gets the Item count of the system menu
		/// </summary>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("User32")] 
		static extern int GetMenuItemCount(IntPtr hWnd);
		#endregion

		#region Public Properties
        /// <summary>
        /// Must be set before Load runs, because only the Load handler reads _Flash. ShowMessage
        /// sets it when the process has no main window handle.
        /// </summary>
        public bool FlashWindow
        {
            set
            {
                _Flash = value;
            }

        }
        /// <summary>
        /// The value is applied only in the Shown handler. Until then the designer's TopMost = true
        /// stays in effect, so passing false makes the box topmost only while it opens.
        /// </summary>
        public bool SetOnTop
        {
            set { _TopMost = value; }
        }
		#endregion

		#region Constructors

		/// <summary>
		/// Default Constructor for dummy
		/// </summary>
		private EzMessageBox1()
		{
			// Neutral defaults: no parent, empty strings and a single OK button. m_Icon None falls
			// to the Information icon through SetIcon's default branch.
			InitializeComponent();
			m_Parent = IntPtr.Zero;
			m_Text = String.Empty;
			m_Caption = String.Empty;
			m_Exception = String.Empty;
			m_Buttons = MessageBoxButtons.OK;
			m_Icon = MessageBoxIcon.None;
			m_DefaultButton = MessageBoxDefaultButton.Button1;
			m_ShowErrorDetails = false;

		}

		/// <summary>
		/// Default calling Usualy called by the Static ShowMessage function. Replaces the MesgBox.Show function
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="text"></param>		
		/// <param name="exception"></param>
		/// <param name="caption"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <param name="defaultButton"></param>
        private EzMessageBox1(IntPtr parent, string text, string exception, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// InitializeComponent runs first so the Load, Shown and FormClosing handlers are wired
			// up. The constructor only stores fields; no controls exist until Load fires inside
			// ShowDialog.
			InitializeComponent();
			m_Parent = parent;
			m_Text = text;
			m_Caption = caption;
			m_Exception = exception;
			m_Buttons = buttons;
			m_Icon = icon;
			m_DefaultButton = defaultButton;
			m_ShowErrorDetails = false;
		}

		#endregion

		#region Static ShowMessage - MessageBox Global Replcement Showall Windows  MessageBoxes

        /// <summary>
        /// The shorter overloads fill in the same defaults: parent IntPtr.Zero, empty exception
        /// text, Information icon, Button1 as default and topmost false, unless the overload takes
        /// that value.
        /// </summary>
        public static DialogResult ShowMessage(string text, string exception, string caption)
		{
			return ShowMessage(IntPtr.Zero ,text , exception, caption,MessageBoxButtons.OK, MessageBoxIcon.Information,MessageBoxDefaultButton.Button1, false);
        }
        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, false);
        }
        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1, false);
        }
        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,bool topmost)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1, topmost);
        }
        public static DialogResult ShowMessage(string text, string exception, string caption, MessageBoxButtons buttons, 
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return  ShowMessage(IntPtr.Zero, text, exception, caption, buttons, icon, defaultButton, false);
        }
        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption)
        {
            return ShowMessage(parent, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, false);
        }
        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, false);
        }
        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1, false);
        }

        /// <summary>
        /// Every overload ends here. The result is whatever the clicked button's handler put in
        /// DialogResult, or None when nothing was shown.
        /// </summary>
        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons,
                                      MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool topmost)
        {
            DialogResult res= DialogResult.None;
            // Outside UI mode no dialog appears and None is returned, so callers testing for OK or
            // Yes take their negative branch.
            if (!ConfigManager.Instance.IsUIMode) return res;
            try
            {
                //Handle to the calling processs window used to decide if window is hidden or not
                Process scall = Process.GetCurrentProcess();
                // MainWindowHandle is IntPtr.Zero when the process has no main window. In that
                // case the box is made to flash and appear in the taskbar.
                IntPtr hwnd = scall.MainWindowHandle;


                //MessageBox Creation setting all its properties
                EzMessageBox1 msgBox = new EzMessageBox1(parent, text, exception, caption, buttons, icon, defaultButton);
                msgBox.SetOnTop = topmost;
                if (hwnd==IntPtr.Zero)
                {       
                   msgBox.FlashWindow =true;
                }
               
                // Reading msgBox.Handle creates the window handle before ShowDialog, so focus can
                // be given to it.
                SmartUtil.SetFocus(msgBox.Handle);
                //Show the MessageBox
              res = msgBox.ShowDialog();
            }
            catch (Exception e)
            {
               // Any failure while building or showing the box is logged and swallowed, and res
               // stays None.
               SmartUtil.LogException(e);
            }

            return res;
		}

		#endregion

		#region Helper Methods		
		
		/// <summary>
		/// Sets the Text of the MessageBox
		/// </summary>
		private void SetText()
		{
			// Needs SetIcon to have run, because the label position is read from m_PictureBox.
			// Otherwise the exception is logged and no label is added.
			try
			{
				m_lblText =new Label();
                // The label's default height is kept to detect text that measures taller than one
                // default line. Such text is then shifted up 6 pixels.
                int height = m_lblText.Height;
                m_lblText.Text = m_Text;
                // Text wraps at 60 percent of the working-area width; a 1920-pixel working area
                // gives a 1152-pixel limit. Convert.ToInt32 rounds halves to even, so 52.5 becomes
                // 52 and 15 * 1.5 becomes 22. The label therefore sits at (67, 22), or at (67, 16)
                // when it grows taller.
                m_lblText.Size = MeasureString(m_Text, Convert.ToInt32(SystemInformation.WorkingArea.Width * 0.6), this.Font);
                if (m_lblText.Height > height)
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(52.5), Convert.ToInt32(m_PictureBox.Location.Y*1.5)-6);
                else
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(52.5), Convert.ToInt32(m_PictureBox.Location.Y*1.5));
				Controls.Add(m_lblText);	
				// Example: a 150-pixel label gives a form width of 270. A 400-pixel label gives 67
				// + 400 + 10 = 477.
				if(m_lblText.Width < MIN_TEXT_WIDTH)
					Width = MIN_FORM_WIDTH;
				else
					Width = m_lblText.Location.X+ m_lblText.Width + BORDERMARGIN;
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Sets the Icon
		/// </summary>
		private void SetIcon()
		{
			try
			{
				//Create Icon based on what is passed from caller
				Icon ico = null;
				// Error, Exclamation and Information also cover their enum aliases (Hand/Stop,
				// Warning, Asterisk). None and any other value fall back to Information, so every
				// box shows an icon.
				switch(m_Icon)
				{
					case MessageBoxIcon.Error:
						ico = SystemIcons.Error;
						break;

					case MessageBoxIcon.Exclamation:
						ico = SystemIcons.Exclamation;
						break;
					
					case MessageBoxIcon.Information:
						ico = SystemIcons.Information;
						break;
				
					case MessageBoxIcon.Question:
						ico = SystemIcons.Question;
						break;

					default:
						ico = SystemIcons.Information;
						break;
				}
				
				//Create Form
				m_PictureBox = new PictureBox();
				m_PictureBox.Size = new Size(32, 32);
				// The system icon is redrawn at 32x32 at the icon offsets. This box is the anchor
				// SetText measures from.
				m_PictureBox.Image = new Bitmap(ico.ToBitmap(), 32, 32);
				m_PictureBox.Location = new Point(HOFFSET, VOFFSET);
				Controls.Add(m_PictureBox);
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Adds the appropiate buttons depending upon message
		/// </summary>
		private void AddButtons()
		{
			try
			{
				// Buttons are centred on the width SetText chose and placed 15 pixels below the
				// label. With default 75-pixel buttons on a 270-pixel form: one button sits at x
				// 95; two sit at 57 and 138; three sit at 16, 98 and 180. The last button becomes
				// CancelButton, so Escape triggers it.
				switch(m_Buttons)
				{
					case MessageBoxButtons.OK:
						m_Button1 = new Button();						
						m_Button1.Location = new Point(this.Width/2-m_Button1.Width/2-3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);						
						m_Button1.Click +=new EventHandler(Button1_Click);
						Controls.Add(m_Button1);
						CancelButton = m_Button1;
						break;

					case MessageBoxButtons.OKCancel:
					case MessageBoxButtons.YesNo:
					case MessageBoxButtons.RetryCancel:
						m_Button1 = new Button();						
						m_Button1.Location = new Point(this.Width/2-m_Button1.Width-3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
						m_Button1.Click +=new EventHandler(Button1_Click);

						m_Button2 = new Button();						
						m_Button2.Location = new Point(this.Width/2+3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
						m_Button2.Click +=new EventHandler(Button2_Click);
						
						Controls.Add(m_Button1);
						Controls.Add(m_Button2);	
						CancelButton = m_Button2;
						break;

					case MessageBoxButtons.AbortRetryIgnore:
					case MessageBoxButtons.YesNoCancel:
						m_Button1 = new Button();
						m_Button2 = new Button();
						m_Button3 = new Button();
						m_Button1.Location = new Point(this.Width/2-m_Button1.Width-m_Button2.Width/2-7, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
						m_Button1.Click +=new EventHandler(Button1_Click);
						m_Button2.Location = new Point(this.Width/2-m_Button2.Width/2, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
						m_Button2.Click +=new EventHandler(Button2_Click);
						m_Button3.Location = new Point(m_Button2.Location.X+m_Button2.Width+7, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
						m_Button3.Click +=new EventHandler(Button3_Click);						
						Controls.Add(m_Button1);
						Controls.Add(m_Button2);
						Controls.Add(m_Button3);
						CancelButton = m_Button3;
						break;
				}

				//Set form height depending upon whether icon or form
				this.Height = m_Button1.Location.Y+m_Button1.Size.Height + VOFFSET+30;
			
				//Set Text based on buttons
				SetButtonText();
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Adds a linke label which if exception is specified allows user to see error details.
		/// </summary>
		private void AddLinkLabel()
		{
			try
			{
				// Shown only when exception text is non-empty. The link sits at the bottom right
				// of the current size, so it must follow AddButtons. The form then grows by the
				// link's height.
				if(!string.IsNullOrEmpty(m_Exception))
				{
					m_LinkLable = new LinkLabel();
					m_LinkLable.Text = "Show Error Details";
					m_LinkLable.Visible =true;
					m_LinkLable.Location = new Point(this.Width-m_LinkLable.Width-VOFFSET, this.Height - m_LinkLable.Height - VOFFSET);
					// Click, not LinkClicked, is wired, so a click anywhere on the label toggles
					// the details.
					m_LinkLable.Click +=new EventHandler(LinkLabel_LinkClicked);
					Controls.Add(m_LinkLable);
					this.Height += m_LinkLable.Height;	
				}

			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Handles the problem of form having no parent. Can be a windows service
		/// </summary>
		private void SetLocation()
		{

			try
			{
				// With a parent, the box is centred over the parent and clamped inside the primary
				// screen. Example: a parent at (-100, 50), 400x300, and a 270x150 box give iX =
				// -35, clamped to 0, and iY = 125. If FromHandle finds no control, the location is
				// left unchanged.
				if( m_Parent != IntPtr.Zero)
				{
					Int32 iX;
					Int32 iY;					
					Control parentControl = Control.FromHandle(m_Parent);

					if(parentControl != null)
					{
						iX = parentControl.Location.X + (parentControl.Size.Width-this.Width)/2;
						iY = parentControl.Location.Y + (parentControl.Size.Height-this.Height)/2;
						Rectangle rvs = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
					    iX = iX < 0 ? 0 : iX ;
					    iX = iX > (rvs.Width - this.Width) ? (rvs.Width - this.Width) : iX;
					    iY = iY < 0 ? 0 : iY;
						 iY = iY > (rvs.Height- this.Height) ? (rvs.Height - this.Height) : iY;
										

					   Location = new Point(iX,iY);
	
					}
				}
				else
				{
					 // Without a parent, the box is centred on the primary screen only if it fits
					 // across it. A wider box keeps its current location.
					 Rectangle rvs = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                     if (this.Width <= rvs.Width)
                     {
                         Location = new Point((rvs.Width - this.Width) / 2, (rvs.Height - this.Height) / 2);
     
                     }
				}
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Sets the text of buttons based on what buttons are there
		/// </summary>
		private void SetButtonText()
		{
			try
			{
				// Each case writes only to the buttons AddButtons created for the same m_Buttons
				// value, so the two switches must stay in step.
				switch(m_Buttons)
				{
					case MessageBoxButtons.OK:
                        m_Button1.Text = ResourceHelper.BTN_OK_TEXT;
						break;

					case MessageBoxButtons.OKCancel:
                        m_Button1.Text = ResourceHelper.BTN_OK_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_CANCEL_TEXT;
						break;

					case MessageBoxButtons.YesNo:
                        m_Button1.Text = ResourceHelper.BTN_YES_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_NO_TEXT;
						break;

					case MessageBoxButtons.RetryCancel:
                        m_Button1.Text = ResourceHelper.BTN_RETRY_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_CANCEL_TEXT;
						break;

					case MessageBoxButtons.YesNoCancel:
                        m_Button1.Text = ResourceHelper.BTN_YES_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_NO_TEXT;
                        m_Button3.Text = ResourceHelper.BTN_CANCEL_TEXT;
						break;

					case MessageBoxButtons.AbortRetryIgnore:
                        m_Button1.Text = ResourceHelper.BTN_ABORT_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_RETRY_TEXT;
                        m_Button3.Text = "Ignore";
						break;
				}
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Sets the default button to be selected on Messgaebox if user presses Enter
		/// </summary>
		private void SetDefaultButton()
		{
			try
			{
				// Maps the default choice onto a button field. A field that was never created
				// leaves AcceptButton null, so Enter does nothing.
				switch(m_DefaultButton)
				{			
					case MessageBoxDefaultButton.Button1: 
						AcceptButton = m_Button1;
						break;

					case MessageBoxDefaultButton.Button2:
						AcceptButton = m_Button2;
						break;

					case MessageBoxDefaultButton.Button3:
						AcceptButton = m_Button3;
						break;
				}
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Diabales teh close button for the message box
		/// </summary>
		private void DisableCloseButton()
		{			
			try
			{
				// For these two layouts the last system-menu item is removed by position. With 7
				// items, index 6 goes. This relies on Close being the last item, and reading
				// Handle forces the window to exist.
				switch(m_Buttons)
				{
					case MessageBoxButtons.AbortRetryIgnore:
					case MessageBoxButtons.YesNo:
						IntPtr hMenu = GetSystemMenu(this.Handle,false); //Get SystemMenu
						int menuItemCount = GetMenuItemCount(hMenu); //Get Count
						RemoveMenu(hMenu,menuItemCount-1, MF_BYPOSITION); //Remove from Last - Close
						break;
				}
			}
			catch(Exception e) 
			{
				SmartUtil.LogException(e);
			}
		}

		/// <summary>
		/// Gets the size of the string
		/// </summary>
		/// <param name="text"></param>
		/// <param name="maxWidth"></param>
		/// <param name="font"></param>
		/// <returns></returns>
		private Size MeasureString(string text, int maxWidth, Font font)
		{
			// The graphics object is tied to this form and disposed at once. The size is rounded
			// up, so 123.2 x 13.1 becomes 124 x 14 and text is not clipped.
			Graphics g = this.CreateGraphics();
			SizeF sizeF  = g.MeasureString(text, font, maxWidth);
			g.Dispose();
			return new Size((int)(Math.Ceiling(sizeF.Width)), (int)(Math.Ceiling(sizeF.Height)));
        }
         #endregion
      
		#region Event Handlers for Buttons

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Setting a value other than None on a modal form closes it and becomes ShowDialog's
			// return value. Only the OK path stores the check box state, as "True" or "False",
			// under _FormId for this application.
			switch(m_Buttons)
			{
				case MessageBoxButtons.OK:
				case MessageBoxButtons.OKCancel:
					DialogResult = DialogResult.OK;
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.WriteDialogSettings(Globals.APP_NAME, _FormId, chk_hidedialog.Checked.ToString());
					break;

				case MessageBoxButtons.YesNoCancel:
				case MessageBoxButtons.YesNo:
					DialogResult = DialogResult.Yes;
					break;

				case MessageBoxButtons.RetryCancel:
					DialogResult = DialogResult.Retry;
					break;

				case MessageBoxButtons.AbortRetryIgnore:
					DialogResult = DialogResult.Abort;
					break;
				default:
                    DialogResult = DialogResult.None;
					break;
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Button2 means Cancel, No or Retry depending on the layout. A layout without a second
			// button keeps None, and the dialog stays open.
			switch(m_Buttons)
			{
				case MessageBoxButtons.OKCancel:
				case MessageBoxButtons.RetryCancel:
					DialogResult = DialogResult.Cancel;
					break;

				case MessageBoxButtons.YesNoCancel:
				case MessageBoxButtons.YesNo:
					DialogResult = DialogResult.No;
					break;

				case MessageBoxButtons.AbortRetryIgnore:
					DialogResult = DialogResult.Retry;
					break;
				default:
					DialogResult = DialogResult.None;
					break;
			}
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			// Only the three-button layouts give Button3 a result. Any other layout keeps None.
			switch(m_Buttons)
			{
				case MessageBoxButtons.YesNoCancel:
					DialogResult = DialogResult.Cancel;
					break;

				case MessageBoxButtons.AbortRetryIgnore:
					DialogResult = DialogResult.Ignore;
					break;
				default:
					DialogResult = DialogResult.None;
					break;
			}
		}

		private void LinkLabel_LinkClicked(object sender, System.EventArgs e)
		{
			try
			{
				// The border is made sizable while the height changes and restored to FixedDialog
				// afterwards.
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

				if(m_ShowErrorDetails == false)
				{
					m_ShowErrorDetails = true;
					m_LinkLable.Text = ResourceHelper.MSG_HIDE_ERROR_DETAILS;
					// The read-only text box is built once, just below the link, and reused on
					// later toggles. Its width is Width minus 22, since 22.5 rounds to even.
					if(m_TextBox == null)
					{
						m_TextBox = new RichTextBox();
						m_TextBox.Width = this.Width - Convert.ToInt32(VOFFSET * 1.5);
						m_TextBox.ReadOnly = true;
						m_TextBox.Multiline = true;
						m_TextBox.Location = new Point(7, m_LinkLable.Location.Y + m_LinkLable.Height);
						m_TextBox.Text = m_Exception;
						Controls.Add(m_TextBox);
					}
					else
						m_TextBox.Visible = true;
					// Showing adds the text box height plus 3 pixels. Hiding subtracts the same
					// amount, so repeated toggles return the form to its original height.
					this.Height = this.Height + m_TextBox.Height +3;
				}
				else
				{
					m_ShowErrorDetails = false;
					m_LinkLable.Text = ResourceHelper.MSG_SHOW_ERROR_DETAILS;
					m_TextBox.Visible = false;
					this.Height = this.Height - m_TextBox.Height -3;
				}
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				// Re-centres and re-clamps, because the height just changed.
				SetLocation();
			}
			catch(Exception ex) 
			{
				SmartUtil.LogException(ex);
			}
		}

		#endregion

		#region Form Events

		private void FormMessageBox_Load(object sender, System.EventArgs e)
		{
			try
			{
				try
				{
					// The calls below must stay in this order. Each one reads sizes or positions
					// that the earlier ones set.
					this.Text = m_Caption;
					SetIcon();
					SetText();
					AddButtons();
					AddLinkLabel();
					DisableCloseButton();
					SetLocation();
	                // Flashing also puts the box in the taskbar. The watcher runs until
	                // FormClosing stops it.
	                if (_Flash)
	                {
	                    ShowInTaskbar = true;
	                    _FlashWindow = new FlashWindow(this.Handle);
	                    _FlashWindow.StartWatching();
	                }
	                // The check box goes 25 pixels under the label's top and is measured with the
	                // same 60 percent wrap limit. If its text is wider, the label takes the check
	                // box's measured size.
	                chk_hidedialog = new CheckBox();
	                chk_hidedialog.AutoSize = true;
	                chk_hidedialog.Location = new Point(m_lblText.Location.X, m_lblText.Location.Y + 25);
	                chk_hidedialog.Text = ResourceHelper.TXT_DONOTSHOWMSG;
	                Size size = MeasureString(chk_hidedialog.Text, Convert.ToInt32(SystemInformation.WorkingArea.Width * 0.6), this.Font);
	                if (size.Width > m_lblText.Size.Width)
	                    m_lblText.Size = size;
	                chk_hidedialog.Size = size;
	                // Every existing button and the form itself move down 25 pixels to make room
	                // for the check box.
	                m_Button1.Location = new Point(m_Button1.Location.X, m_Button1.Location.Y + 25);
	                if (m_Button2 != null)
	                    m_Button2.Location = new Point(m_Button2.Location.X, m_Button2.Location.Y + 25);
	                if (m_Button3 != null)
	                    m_Button3.Location = new Point(m_Button3.Location.X, m_Button3.Location.Y + 25);
	                this.Size = new Size(this.Size.Width, this.Size.Height + 25);
	                this.Controls.Add(chk_hidedialog);
					FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
					this.Refresh();
				}
				catch(Exception ex) 
				{
					SmartUtil.LogException(ex);
				}
			}
			finally
			{
				// Runs whether or not the layout above succeeded, so the progress bar is always
				// ended once the box loads.
				Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar.End();
			}

		}
        private void EzMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // _FlashWindow is null unless flashing was requested, so the check avoids a call
                // on null.
                if(_FlashWindow!= null)
                _FlashWindow.StopWatching();
            }
            catch(Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void EzMessageBox_Shown(object sender, EventArgs e)
        {
            // Focus is taken when the box first appears, and only then is the caller's topmost
            // choice applied over the designer default.
            SmartUtil.SetFocus(this.Handle);
            TopMost = _TopMost;
        }
        #endregion
    }
}
