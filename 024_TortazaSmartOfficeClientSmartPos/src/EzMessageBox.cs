/*
 * Builds a modal dialog at run time that stands in for the standard message box. Every public
 * ShowMessage overload forwards to the eight-argument overload, which builds the form from the
 * arguments and blocks in ShowDialog. Controls are created in the Load handler in a fixed order:
 * icon, then the text label placed from the icon, then buttons placed below the label (which set
 * the form height), then the optional details link, then system-menu trimming and centering. Each
 * click handler turns a button position into a DialogResult, which closes the dialog. When the
 * process has no main window, a flash watcher runs from Load until FormClosing, and most steps log
 * and swallow their own exceptions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Custom message box that shows a text, an icon, a set of buttons
    /// and optional error details.
    /// </summary>
    public class EzMessageBox : System.Windows.Forms.Form
    {

        #region Private Constants
        /// <summary>
        /// BORDERMARGIN is the right margin added after the label when the form width follows the
        /// text. HOFFSET and VOFFSET place the icon, and VOFFSET also insets the details link from
        /// the right and bottom edges.
        /// </summary>
        private const int BORDERMARGIN = 10;
        private const int HOFFSET = 15;
        private const int VOFFSET = 15;

        /// <summary>
        /// When the measured label is narrower than MIN_TEXT_WIDTH, the form gets the fixed
        /// MIN_FORM_WIDTH instead of a width derived from the text.
        /// </summary>
        private const int MIN_TEXT_WIDTH = 200;
        private const int MIN_FORM_WIDTH = 270;

        /// <summary>
        /// Win32 flag (0x400) telling RemoveMenu that its position argument is a zero-based index,
        /// not a command id.
        /// </summary>
        private const int MF_BYPOSITION = 1024;
        #endregion

        #region DLL Imports for Window Customization;

        /// <summary>
        /// User32 imports used only by DisableCloseButton to remove an entry from the window's
        /// system menu.
        /// </summary>
        [DllImport("User32", EntryPoint="RemoveMenu")]
        private static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);
        [DllImport("User32", EntryPoint="GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("User32", EntryPoint="GetMenuItemCount")]
        private static extern int GetMenuItemCount(IntPtr hWnd);
        #endregion

        #region Properties
        #region public/internal Properties
        #region Flash Window
        /// <summary>
        /// Set by ShowMessage before ShowDialog and read once in the Load handler; the property has
        /// no getter.
        /// </summary>
        bool _Flash = false;
        public bool FlashWindow
        {
            set 
            {
                _Flash = value;
            }
        }
        #endregion

        #region SetOnTop
        /// <summary>
        /// Applied to TopMost in the Shown handler. InitializeComponent sets TopMost to true, so
        /// the form stays topmost at least until Shown runs.
        /// </summary>
        bool _TopMost = false;

        public bool SetOnTop
        {
            set
            {
                _TopMost = value;
            }
        }
        #endregion

        #endregion

        #region private Properties
        /// <summary>
        /// Created in Load only when flashing was requested; it stays null otherwise, and
        /// FormClosing checks for that.
        /// </summary>
        private Tortaza.SmartOffice.Client.SmartPost.Util.FlashWindow _FlashWindow = null;

        /// <summary>
        /// Handle of the window to center over. IntPtr.Zero means center on the primary screen.
        /// </summary>
        private IntPtr m_Parent;
		private string m_Text;
        private string m_Caption;
        /// <summary>
        /// Error detail text. When it is null or empty, no details link is added.
        /// </summary>
        private string m_Exception;
        /// <summary>
        /// Tracks whether the details box is expanded; only the link click handler toggles it.
        /// </summary>
        private bool m_ShowErrorDetails;

        MessageBoxButtons m_Buttons;
        MessageBoxIcon m_Icon;
        MessageBoxDefaultButton m_DefaultButton;
        #endregion

        #region private Controls
        /// <summary>
        /// These controls are built in the Load sequence, not in InitializeComponent. m_Button2 and
        /// m_Button3 stay null for button sets that have fewer buttons.
        /// </summary>
        private Label m_lblText;
        private Button m_Button1;
        private Button m_Button2;
        private Button m_Button3;
        private LinkLabel m_LinkLable;
        private RichTextBox m_TextBox;
        private PictureBox m_PictureBox;
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Leaves the dialog with empty strings, no parent, an OK button only, no icon and the
        /// first button as default.
        /// </summary>
        private EzMessageBox()
        {
            InitializeComponent();
			this.m_Parent = IntPtr.Zero;
            this.m_Text = string.Empty;
            this.m_Caption = string.Empty;
            this.m_Exception = string.Empty;

            this.m_Buttons = MessageBoxButtons.OK;
            this.m_Icon = MessageBoxIcon.None;
            this.m_DefaultButton = MessageBoxDefaultButton.Button1;
            
            this.m_ShowErrorDetails = false;
        }

        /// <summary>
        /// Only stores the arguments. Layout waits until Load because text measuring needs the
        /// form's Font and a Graphics from its handle.
        /// </summary>
        private EzMessageBox( IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
			InitializeComponent();
			this.m_Parent = parent;
            this.m_Text = text;
            this.m_Caption = caption;
            this.m_Exception =  exception;
            
            this.m_Buttons = buttons;
            this.m_Icon = icon;
            this.m_DefaultButton = defaultButton;

            this.m_ShowErrorDetails = false;
        }
        #endregion

        #region /* Static Methods */
        /// <summary>
        /// Each convenience overload fills in defaults: no parent, empty exception text, the
        /// Information icon, Button1 as default and not topmost.
        /// </summary>
        public static DialogResult ShowMessage( string text, string exception, string caption)
        {
            return ShowMessage(IntPtr.Zero, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,false);
        }

        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons)
        {
			return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,false);
        }

        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
			return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1,false);
        }

        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon ,bool topmost)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1, topmost);
        }

        public static DialogResult ShowMessage(string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowMessage(IntPtr.Zero, text, exception, caption, buttons, icon, defaultButton, false);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption)
		{
			return ShowMessage(parent, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,false);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,false);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1,false);
        }        

        /// <summary>
        /// Returns DialogResult.None without showing anything when the configuration is not in UI
        /// mode. It also returns None when any step throws, because the exception is logged rather
        /// than rethrown.
        /// </summary>
        public static DialogResult ShowMessage( IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool topmost)
        {
            DialogResult result = DialogResult.None;
            if (ConfigManager.Instance.IsUIMode == false) return result;
            try
            {
                // Process.MainWindowHandle is IntPtr.Zero when the process has no main window; in
                // that case flashing is turned on to draw attention to the dialog.
                System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr ptr = process.MainWindowHandle;

                EzMessageBox messagebox = new EzMessageBox(parent, text, exception, caption, buttons, icon, defaultButton);
                messagebox.SetOnTop = topmost;
                if (ptr == IntPtr.Zero )
                {
                    messagebox.FlashWindow = true;
                }

                // Reading Handle forces the window handle to be created before ShowDialog, so
                // focus can be requested on it.
                SmartUtil.SetFocus(messagebox.Handle);

                // Blocks until a click handler sets DialogResult or the window is closed.
                result = messagebox.ShowDialog();

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return result;
        }


        #endregion

        #region 
        /// <summary>
        /// Needs SetIcon to have run first, because the label position comes from m_PictureBox; if
        /// the picture box is null, the exception is caught and logged. Text wraps at 60% of the
        /// working-area width, so on a 1920-pixel-wide area it wraps at 1152 pixels and the height
        /// grows with the number of lines.
        /// </summary>
        private void SetText()
        {
            try
            {
                this.m_lblText = new Label();
                // Height of a new empty Label, used as the one-line reference to tell whether the
                // text wrapped.
                int heightOneLine = m_lblText.Height;
                this.m_lblText.Text = this.m_Text;
                this.m_lblText.Size = MeasureString(this.m_Text, Convert.ToInt32(SystemInformation.WorkingArea.Width * .6), this.Font);
                if (this.m_lblText.Height > heightOneLine)
                {
                    // Convert.ToInt32 rounds half to even, so 52.5 becomes 52 and the label starts
                    // at x = 15 + 52 = 67. Y is 15 * 1.5 = 22.5, which rounds to 22, and wrapped
                    // text is lifted 6 pixels to y = 16.
                    this.m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(52.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5) - 6);
                }
                else
                {
                    this.m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(52.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5));
                }
                this.Controls.Add(this.m_lblText);

                // Example: a 150-pixel label gives a 270-pixel form, and a 400-pixel label gives
                // 67 + 400 + 10 = 477.
                if (this.m_lblText.Width < MIN_TEXT_WIDTH)
                    this.Width = MIN_FORM_WIDTH;
                else
                    this.Width = this.m_lblText.Location.X + this.m_lblText.Width + BORDERMARGIN;

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// MessageBoxIcon.Error and Stop share Hand's value, Warning shares Exclamation's, and
        /// Information shares Asterisk's, so these four cases cover all of them. None falls to the
        /// default, so the dialog always shows an icon.
        /// </summary>
        private void SetIcon()
        {
            try
            {

                Icon icon = null;
                switch (this.m_Icon)
                {
                    case MessageBoxIcon.Hand:
                        icon = SystemIcons.Error;
                        break;
                    case MessageBoxIcon.Exclamation:
                        icon = SystemIcons.Exclamation;
                        break;
                    case MessageBoxIcon.Asterisk:
                        icon = SystemIcons.Information;
                        break;
                    case MessageBoxIcon.Question:
                        icon = SystemIcons.Question;
                        break;
                    default:
                        icon = SystemIcons.Information;  // Information
                        break;
                }



                this.m_PictureBox = new PictureBox();
                this.m_PictureBox.Size = new Size(32, 32);
                // The system icon is drawn into a 32x32 bitmap at (HOFFSET, VOFFSET), which is the
                // anchor SetText uses to place the label.
                this.m_PictureBox.Image = new Bitmap(icon.ToBitmap(), 32, 32);
                this.m_PictureBox.Location = new Point(HOFFSET, VOFFSET);
                this.Controls.Add(this.m_PictureBox);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            
        }

        /// <summary>
        /// Uses the form width set by SetText and the label bounds, so it must run after SetText.
        /// Buttons are placed at their default WinForms width of 75 before any text is set, and
        /// their row sits 15 pixels below the label's bottom.
        /// </summary>
        private void AddButtons()
        {
            try
            {
                switch (this.m_Buttons)
                {
                    case MessageBoxButtons.OK:
                        {
                            this.m_Button1 = new System.Windows.Forms.Button();
                            // With a 270-pixel form, the single button lands at 135 - 37 - 3 = 95.
                            this.m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width / 2 - 3, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button1.Click += new System.EventHandler(this.Button1_Click);
                            this.Controls.Add(this.m_Button1);
                            // Escape triggers the last button of each set: OK, the second button,
                            // or the third.
                            CancelButton = this.m_Button1;
                            break;
                        }
                    case MessageBoxButtons.OKCancel:
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.RetryCancel:
                        {
                            this.m_Button1 = new System.Windows.Forms.Button();
                            // Two buttons flank the centre with a 6-pixel gap. On a 270-pixel
                            // form, Button1 is at 135 - 75 - 3 = 57 and Button2 at 138.
                            this.m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width - 3, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button1.Click += new System.EventHandler(this.Button1_Click);
                            this.m_Button2 = new System.Windows.Forms.Button();
                            this.m_Button2.Location = new Point(this.Width / 2 + 3, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button2.Click += new System.EventHandler(this.Button2_Click);

                            // Adding Buttons
                            this.Controls.Add(this.m_Button1);
                            this.Controls.Add(this.m_Button2);
                            CancelButton = this.m_Button2;
                            break;
                        }
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNoCancel:
                        {
                            this.m_Button1 = new System.Windows.Forms.Button();
                            this.m_Button2 = new System.Windows.Forms.Button();
                            this.m_Button3 = new System.Windows.Forms.Button();

                            // The middle button is centred and its neighbours sit 7 pixels from
                            // it. On a 270-pixel form that gives x = 16, 98 and 180.
                            this.m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width - m_Button2.Width / 2 - 7, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button1.Click += new System.EventHandler(this.Button1_Click);
                            this.m_Button2.Location = new Point(this.Width / 2 - m_Button2.Width / 2, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button2.Click += new System.EventHandler(this.Button2_Click);
                            this.m_Button3.Location = new Point(m_Button2.Location.X + m_Button2.Width + 7, m_lblText.Location.Y + m_lblText.Height + 15);
                            this.m_Button3.Click += new System.EventHandler(this.Button3_Click);

                            // Adding Buttons
                            this.Controls.Add(this.m_Button1);
                            this.Controls.Add(this.m_Button2);
                            this.Controls.Add(this.m_Button3);
                            CancelButton = this.m_Button3;
                            break;
                        }
                }
                // Resizing Form Height
                this.Height = m_Button1.Location.Y + m_Button1.Size.Height + 45;
                // Texts are set after layout, so button positions do not depend on text length.
                // For a value outside the six handled sets, m_Button1 is null, the height line
                // throws, and the exception is logged.
                SetButtonText();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Must run after AddButtons, because the link is anchored to the form's final width and
        /// height. The form then grows by the link's height to make room for it.
        /// </summary>
        private void AddLinkLabel()
        {
            try
            {
                if (!String.IsNullOrEmpty(m_Exception))
                {
                    m_LinkLable = new LinkLabel();
                    // This literal is the initial text; the click handler switches between the two
                    // resource strings.
                    m_LinkLable.Text = "Show Error Details";
                    m_LinkLable.Visible = true;
                    m_LinkLable.Location = new Point(this.Width - m_LinkLable.Width - VOFFSET, this.Height - m_LinkLable.Height - VOFFSET);
                    this.m_LinkLable.Click += new System.EventHandler(this.LinkLabel_LinkClicked);
                    this.Controls.Add(m_LinkLable);
                    this.Height += m_LinkLable.Height;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Called both from Load and after the details box is toggled, so the dialog is re-centred
        /// whenever its height changes.
        /// </summary>
        private void SetLocation()
        {
            try
            {
                if (m_Parent != IntPtr.Zero)
                {
                    // Control.FromHandle returns null for handles that belong to no WinForms
                    // control in this process. In that case the location is left unchanged.
                    Control control = Control.FromHandle(m_Parent);
                    if (control != null)
                    {
                        // Centres over the parent and then clamps the dialog inside the primary
                        // screen. Example: a parent at (100,100) sized 800x600 and a 270x150
                        // dialog give (365,325).
                        int X = control.Location.X + (control.Size.Width - this.Width) / 2;
                        int Y = control.Location.Y + (control.Size.Height - this.Height) / 2;
                        Rectangle r = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                        X = X < 0 ? 0 : X;
                        X = X > (r.Width - this.Width) ? (r.Width - this.Width) : X;
                        Y = Y < 0 ? 0 : Y;
                        Y = Y > (r.Height - this.Height) ? (r.Height - this.Height) : Y;

                        this.Location = new Point(X, Y);
                    }
                }
                else
                {
                    // With no parent, the dialog is centred on the primary screen, but only when
                    // it is no wider than the screen.
                    Rectangle r = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                    if (this.Width <= r.Width)
                    {
                        this.Location = new Point((r.Width - this.Width) / 2, (r.Height - this.Height) / 2);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Must run after AddButtons, because it writes into the buttons that method created.
        /// Labels come from ResourceHelper except Ignore, which is a literal.
        /// </summary>
        private void SetButtonText()
        {
            try
            {
                switch (m_Buttons)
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
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// AcceptButton lets Enter trigger the chosen button. If the chosen index is beyond the
        /// buttons created, AcceptButton is set to null.
        /// </summary>
        private void SetDefaultButton()
        {
            try
            {
                switch (m_DefaultButton)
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
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Only AbortRetryIgnore and YesNo lose the close command. In a standard system menu the
        /// last item is Close, so removing it disables the title-bar close button and Alt+F4.
        /// </summary>
        private void DisableCloseButton()
        {
            try
            {
                switch (m_Buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNo:
                        IntPtr SysMenu = GetSystemMenu(this.Handle, false);
                        int cnt = GetMenuItemCount(SysMenu);
                        RemoveMenu(SysMenu, cnt - 1, MF_BYPOSITION);
                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Wraps the text at maxWidth and rounds each dimension up, so the label is never cut off
        /// by truncation. For example, 120.3 x 13.2 becomes 121 x 14.
        /// </summary>
        private Size MeasureString(string text, int maxWidth, Font font)
        {
            Graphics gp = this.CreateGraphics();
            SizeF sz_F = gp.MeasureString(text, font, maxWidth);
            gp.Dispose();
            Size size = new Size((int) Math.Ceiling(sz_F.Width), (int) Math.Ceiling(sz_F.Height));
            return size;
        }
        #endregion

        #region Button Click Events
        /// <summary>
        /// On a modal form, setting DialogResult to anything other than None closes it and becomes
        /// the value ShowDialog returns. The meaning of each button position depends on m_Buttons.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            switch (this.m_Buttons)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.OKCancel:
                    this.DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButtons.YesNoCancel:
                case MessageBoxButtons.YesNo:
                    this.DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.DialogResult = DialogResult.Retry;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.DialogResult = DialogResult.Abort;
                    break;
                default:
                    this.DialogResult = DialogResult.None;
                    break;
            }
        }

        /// <summary>
        /// The second position means Cancel, No or Retry depending on the button set; for a set
        /// without a second button, the dialog stays open.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            switch (this.m_Buttons)
            {
                case MessageBoxButtons.OKCancel:
                case MessageBoxButtons.RetryCancel:
                    this.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNoCancel:
                case MessageBoxButtons.YesNo:
                    this.DialogResult = DialogResult.No;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.DialogResult = DialogResult.Retry;
                    break;
                default:
                    this.DialogResult = DialogResult.None;
                    break;
            }
        }

        /// <summary>
        /// The third position exists only in YesNoCancel and AbortRetryIgnore.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
        {
            switch (this.m_Buttons)
            {
                case MessageBoxButtons.YesNoCancel:
                    this.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.DialogResult = DialogResult.Ignore;
                    break;
                default:
                    this.DialogResult = DialogResult.None;
                    break;
            }
        }
        #endregion

        #region Link Events
        /// <summary>
        /// Toggles the details box. The border is switched to Sizable while the height changes and
        /// set back to FixedDialog afterwards.
        /// </summary>
        private void LinkLabel_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                if (!m_ShowErrorDetails)
                {
                    m_ShowErrorDetails = true;
                    m_LinkLable.Text = ResourceHelper.MSG_HIDE_ERROR_DETAILS;
                    // The details box is created on the first expand and only shown or hidden
                    // after that. Its width is the form width minus 22, because 22.5 rounds half
                    // to even.
                    if (m_TextBox == null)
                    {
                        m_TextBox = new RichTextBox();
                        m_TextBox.Width = this.Width - Convert.ToInt32(22.5);
                        m_TextBox.ReadOnly = true;
                        m_TextBox.Multiline = true;
                        m_TextBox.Location = new Point(7, m_LinkLable.Location.Y + m_LinkLable.Height);
                        m_TextBox.Text = m_Exception;
                        this.Controls.Add(m_TextBox);
                    }
                    else
                        m_TextBox.Visible = true;
                    // Expanding adds the box height plus 3 and collapsing subtracts the same
                    // amount, so repeated toggles return the form to its original height.
                    this.Height = this.Height + m_TextBox.Height + 3;
                }
                else
                {
                    m_ShowErrorDetails = false;
                    m_LinkLable.Text = ResourceHelper.MSG_SHOW_ERROR_DETAILS;
                    m_TextBox.Visible = false;
                    this.Height = this.Height - m_TextBox.Height - 3;
                }
                FormBorderStyle = FormBorderStyle.FixedDialog;
                SetLocation();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The order of these calls matters: each layout step reads positions or sizes set by the
        /// one before it. ProgressBar.End runs in finally, so it is called whether or not layout
        /// succeeded.
        /// </summary>
        private void FormMessageBox_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = m_Caption;
                SetIcon();
                SetText();
                AddButtons();
                AddLinkLabel();
                DisableCloseButton();
                SetLocation();

                if (_Flash)
                {
                    this.ShowInTaskbar = true;
                    // The watcher receives this form's handle and is stopped in FormClosing.
                    _FlashWindow = new FlashWindow(this.Handle);
                    _FlashWindow.StartWatching();
                }

                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.Refresh();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Stops the flash watcher, if one was started, before the window goes away.
        /// </summary>
        private void EzMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_FlashWindow != null)
                    _FlashWindow.StopWatching();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }


        /// <summary>
        /// Applies the caller's topmost choice only after the dialog is visible; until then, the
        /// designer's TopMost = true keeps it above other windows.
        /// </summary>
        private void EzMessageBox_Shown(object sender, EventArgs e)
        {
            SmartUtil.SetFocus(this.Handle);
            TopMost = _TopMost;
                
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer component container when disposing, then defers to the base Form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region
		/// <summary>
		/// Private Designer Generated Code
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EzMessageBox));
			this.SuspendLayout();
			// 
			// EzMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(544, 68);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EzMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "EzMessageBox";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormMessageBox_Load);
			this.Shown += new System.EventHandler(this.EzMessageBox_Shown);
			this.FormClosing += new FormClosingEventHandler(EzMessageBox_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

        #endregion
	}
}
