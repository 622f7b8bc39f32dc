/*
 * Shows a modal message dialog that is built at run time as a Windows Forms form. It has an icon,
 * wrapped text, a row of one to three buttons and, when exception text is given, a link that
 * expands a read-only box holding that text. Every public ShowMessage overload fills in defaults
 * and calls the seven-argument one, which constructs the form and returns the result of
 * ShowDialog. Controls are created in the Load handler in a fixed order, because each layout step
 * reads positions and sizes set by the step before it. The icon anchors the label, the label sets
 * the width and the button row, the buttons set the height, and SetLocation places the final size.
 * Button clicks turn the button's position within the chosen set into a DialogResult, which closes
 * the dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    public class EzMessageBox : Form
    {
        #region Constants

        // constants
        private const int HOFFSET = 15;
        /// <summary>
        /// HOFFSET and VOFFSET are pixel margins, and they are also scaled into other offsets: the
        /// label sits HOFFSET * 3.5 right of the icon, and the form ends VOFFSET * 3 below the
        /// buttons.
        /// </summary>
        private const int VOFFSET = 15;
        /// <summary>
        /// A measured label at most this wide leaves the form at MIN_FORM_WIDTH. A wider label sets
        /// the form width to the label's right edge.
        /// </summary>
        private const int MIN_TEXT_WIDTH = 200;
        private const int MIN_FORM_WIDTH = 270;
        /// <summary>
        /// Flag for RemoveMenu that makes it read the item argument as a zero-based position rather
        /// than a command id.
        /// </summary>
        private const int MF_BYPOSITION = 0x400;

        #endregion

        #region Private Members

        // members
        private IntPtr m_Parent = IntPtr.Zero;
        private string m_Text = string.Empty;
        private string m_Caption = string.Empty;
        /// <summary>
        /// Detail text. When it is non-empty, AddLinkLabel adds the link that reveals it in
        /// m_TextBox.
        /// </summary>
        private string m_Exception = string.Empty;
        /// <summary>
        /// Whether the detail box is currently shown. LinkLabel_LinkClicked flips it on each click,
        /// starting from hidden.
        /// </summary>
        private bool m_ShowErrorDetails = false;
        private MessageBoxButtons m_Buttons = MessageBoxButtons.OK;
        private MessageBoxIcon m_Icon = MessageBoxIcon.None;
        private MessageBoxDefaultButton m_DefaultButton = MessageBoxDefaultButton.Button1;

        // controls
        private Label m_lblText;
        /// <summary>
        /// Button1 is always the leftmost. Button2 and Button3 are created only for the two- and
        /// three-button sets, and each click handler interprets its button according to m_Buttons.
        /// </summary>
        private Button m_Button1, m_Button2, m_Button3;
        private LinkLabel m_LinkLable;
        /// <summary>
        /// Created on the first request to show details, and after that only hidden and shown
        /// again.
        /// </summary>
        private RichTextBox m_TextBox;
        private PictureBox m_PictureBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every setting at its default: one OK button, no icon (which SetIcon draws as
        /// information) and no details link.
        /// </summary>
        private EzMessageBox()
        {
            InitializeComponent();

            m_Parent = System.IntPtr.Zero;
            m_Text = string.Empty;
            m_Caption = string.Empty;
            m_Exception = string.Empty;
            m_Buttons = MessageBoxButtons.OK;
            m_Icon = MessageBoxIcon.None;
            m_DefaultButton = MessageBoxDefaultButton.Button1;
            m_ShowErrorDetails = false;
        }
        
        /// <summary>
        /// Only stores the arguments. No control beyond the designer's is built until the Load
        /// event runs.
        /// </summary>
        private EzMessageBox(IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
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

        #region Public Interface

        /// <summary>
        /// Overloads without a parent pass IntPtr.Zero, so SetLocation centers on the primary
        /// screen. Those without an exception pass an empty string, so no details link appears. The
        /// icon defaults to Information and the default button to Button1.
        /// </summary>
        public static DialogResult ShowMessage(string text, string exception, string caption)
        {
            return ShowMessage(IntPtr.Zero, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Same argument count as the overload above, but the third argument is MessageBoxButtons,
        /// so the second string here is the caption, not exception text.
        /// </summary>
        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(IntPtr.Zero, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowMessage(IntPtr.Zero, text, exception, caption, buttons, icon, defaultButton);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption)
        {
            return ShowMessage(parent, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Errors while constructing or showing the dialog are logged and reported as
        /// DialogResult.None instead of being thrown.
        /// </summary>
        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult result = DialogResult.None;
            try
            {
                EzMessageBox msgBox = new EzMessageBox(parent, text, exception, caption, buttons, icon, defaultButton);
                // Blocks until a button handler sets DialogResult or the window is closed. Closing
                // through the title bar yields Cancel.
                result = msgBox.ShowDialog();

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return result;
        }

        #endregion

        #region UI Support

        /// <summary>
        /// Measures the message against a width cap of 60% of the working area, so long text wraps
        /// onto more lines instead of widening past that. The label's X is 15 +
        /// Convert.ToInt32(52.5) = 52, since ties round to even. Its Y is Convert.ToInt32(22.5) =
        /// 22, raised by 6 to 16 when the text needs more height than a new Label's default. Must
        /// run after SetIcon, which creates m_PictureBox.
        /// </summary>
        private void SetText() 
        {
            try
            {
                m_lblText = new Label();
                // A new Label's default height, used below as the threshold for a one-line
                // message.
                int oldHeight = m_lblText.Height;
                m_lblText.Text = m_Text;
                m_lblText.Size = MeasureString(m_Text, Convert.ToInt32(SystemInformation.WorkingArea.Width * 0.6), 
                                                this.Font);
                if (m_lblText.Height > oldHeight)
                {
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(HOFFSET * 3.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5) - 6);
                }
                else
                {
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(HOFFSET * 3.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5));
                }
                this.Controls.Add(m_lblText);

                // Example: a 300-pixel label at X 52 makes the form 352 wide, while a 150-pixel
                // label leaves it at 270. This is the outer form width, which AddButtons centers
                // on.
                if (m_lblText.Width > MIN_TEXT_WIDTH) 
                    this.Width = m_lblText.Location.X + m_lblText.Width;
                else
                    this.Width = MIN_FORM_WIDTH;
            }
            catch (Exception ex) 
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Hand, Exclamation and Asterisk are the same enum values as Error, Warning and
        /// Information, so each pair maps to one system icon. None and any other value fall back to
        /// the information icon, so SetText always has a picture box to position against.
        /// </summary>
        private void SetIcon() 
        {
            try
            {
                Icon icon = null;

                switch (m_Icon) 
                {
                    case MessageBoxIcon.Hand:           // = Error
                        icon = SystemIcons.Error; break;
                    case MessageBoxIcon.Exclamation:    //= Warning
                        icon = SystemIcons.Exclamation; break;
                    case MessageBoxIcon.Asterisk:       // = Information
                        icon = SystemIcons.Information; break;
                    case MessageBoxIcon.Question: 
                        icon = SystemIcons.Question; break;
                    default:
                        icon = SystemIcons.Information; break;
                }

                m_PictureBox = new PictureBox();
                m_PictureBox.Size = new Size(32, 32);
                // The system icon is converted to a bitmap and drawn at 32 by 32 to fill the
                // picture box.
                m_PictureBox.Image = new Bitmap((System.Drawing.Image)icon.ToBitmap(), 32, 32);
                m_PictureBox.Location = new Point(HOFFSET, VOFFSET);            
                this.Controls.Add(m_PictureBox);

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        
        /// <summary>
        /// Lays the buttons in one row, VOFFSET below the label's bottom and centered on the width
        /// set by SetText, so it must follow SetText. With default 75-pixel buttons and a 270-wide
        /// form, a single OK sits at 135 - 37 - 3 = 95. A pair sits at 57 and 138, six pixels
        /// apart. A triple puts the middle button at 98, the first at 16 and the third at 180.
        /// </summary>
        private void AddButtons() 
        {
            try
            {
                switch (m_Buttons) 
                {
                    case MessageBoxButtons.OK:
                        m_Button1 = new Button();
                        m_Button1.Location = new Point((this.Width / 2) - (m_Button1.Width / 2) - 3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button1.Click += new EventHandler(this.Button1_Click);
                        this.Controls.Add(m_Button1);
                        // Esc clicks the CancelButton, which runs the same click handler, so a
                        // lone OK button answers Esc with OK.
                        CancelButton = m_Button1;
                        break;

                    case MessageBoxButtons.OKCancel:
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.RetryCancel:
                        m_Button1 = new Button();
                        m_Button1.Location = new Point((this.Width / 2) - m_Button1.Width - 3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button1.Click += new EventHandler(this.Button1_Click);
                        m_Button2 = new Button();
                        m_Button2.Location = new Point((this.Width / 2) + 3, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button2.Click += new EventHandler(this.Button2_Click);
                        this.Controls.Add(m_Button1);
                        this.Controls.Add(m_Button2);
                        // Esc acts as the second button: Cancel, or No for YesNo.
                        CancelButton = m_Button2;
                        break;

                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNoCancel:
                        m_Button1 = new Button();
                        m_Button2 = new Button();
                        m_Button3 = new Button();
                        m_Button1.Location = new Point((this.Width / 2) - m_Button1.Width - (m_Button2.Width / 2) - 7, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button1.Click += new EventHandler(this.Button1_Click);
                        m_Button2.Location = new Point((this.Width / 2) - (m_Button2.Width / 2), m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button2.Click += new EventHandler(this.Button2_Click);
                        m_Button3.Location = new Point(m_Button2.Location.X + m_Button2.Width + 7, m_lblText.Location.Y + m_lblText.Height + VOFFSET);
                        m_Button3.Click += new EventHandler(this.Button3_Click);
                        this.Controls.Add(m_Button1);
                        this.Controls.Add(m_Button2);
                        this.Controls.Add(m_Button3);
                        // Esc acts as the third button, giving Cancel or Ignore.
                        CancelButton = m_Button3;
                        break;
                }

                // Form height is the bottom of the button row plus 45 pixels. AddLinkLabel may add
                // to this.
                this.Height = m_Button1.Location.Y + m_Button1.Size.Height + VOFFSET * 3;

                // Captions come from SetButtonText, which switches on the same button set, so the
                // two switches have to stay in step.
                SetButtonText();

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// With empty exception text nothing is added and m_LinkLable stays null. Otherwise the
        /// link goes in the bottom-right corner of the height AddButtons computed, and the form
        /// then grows by the link's own height.
        /// </summary>
        private void AddLinkLabel()     
        {
            try
            {
                if (!string.IsNullOrEmpty(m_Exception))
                {
                    m_LinkLable = new LinkLabel();
                    m_LinkLable.Text = "Show Error Details";
                    m_LinkLable.Visible = true;
                    m_LinkLable.Location = new Point(this.Width - m_LinkLable.Width - HOFFSET, this.Height - m_LinkLable.Height - VOFFSET);
                    // Wired to Click rather than LinkClicked, so a click anywhere on the control
                    // toggles the details.
                    m_LinkLable.Click += new EventHandler(LinkLabel_LinkClicked);
                    this.Controls.Add(m_LinkLable);
                    this.Height += m_LinkLable.Height;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// A parent handle that maps to a Windows Forms control centers the dialog over that
        /// control and then clamps it into the primary screen. Example: a 400x300 parent at
        /// (100,100) and a 352x150 dialog give (124,175). A handle that maps to no control leaves
        /// the location as it is.
        /// </summary>
        private void SetLocation()
        {
            try 
            {
                if (m_Parent != IntPtr.Zero)
                {
                    int x, y;
                    Control parent = Control.FromHandle(m_Parent);
                    if (parent != null)
                    {
                        x = parent.Location.X + (parent.Size.Width - this.Width) / 2;
                        y = parent.Location.Y + (parent.Size.Height - this.Height) / 2;

                        // GetBounds on the primary screen's own rectangle returns that screen's
                        // bounds, so the clamping considers the primary monitor alone.
                        Rectangle r = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                        x = x < 0 ? 0 : x;
                        x = (x > r.Width-this.Width) ? r.Width-this.Width : x;
                        y = y < 0 ? 0 : y;
                        y = (y > r.Height - this.Height) ? r.Height - this.Height : y;

                        this.Location = new Point(x, y);
                    }
                }
                else
                {
                    Rectangle rect = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                    // we don't want MessageBox off-screen
                    if(this.Width > rect.Width)
                    {
                        // A dialog wider than the screen keeps its current location instead of
                        // getting a negative X.
                        return;
                    }
                    else
                    {
                        this.Location = new Point((rect.Width - this.Width) / 2,
                                                    (rect.Height - this.Height) / 2);
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Captions follow each button's position within the set. The third AbortRetryIgnore
        /// caption is a literal, while every other caption comes from ResourceHelper.
        /// </summary>
        private void SetButtonText()
        {
            try
            {
                switch (m_Buttons)
                {
                    case MessageBoxButtons.OK:
                        m_Button1.Text = ResourceHelper.BtnOK_Text;
                        break;

                    case MessageBoxButtons.OKCancel:
                        m_Button1.Text = ResourceHelper.BtnOK_Text;
                        m_Button2.Text = ResourceHelper.BtnCancel_Text;
                        break;

                    case MessageBoxButtons.YesNo:
                        m_Button1.Text = ResourceHelper.BTN_YES_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_NO_TEXT;
                        break;

                    case MessageBoxButtons.RetryCancel:
                        m_Button1.Text = ResourceHelper.BTN_RETRY_TEXT;
                        m_Button2.Text = ResourceHelper.BtnCancel_Text;
                        break;

                    case MessageBoxButtons.YesNoCancel:
                        m_Button1.Text = ResourceHelper.BTN_YES_TEXT;
                        m_Button2.Text = ResourceHelper.BTN_NO_TEXT;
                        m_Button3.Text = ResourceHelper.BtnCancel_Text;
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
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Maps the requested default to AcceptButton, so Enter clicks it. Button2 and Button3 here
        /// are the buttons AddButtons creates only for the larger sets.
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
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// For the two sets without a Cancel-style button, removes the last item of the window's
        /// system menu by position. In the standard menu that item is Close, and removing it also
        /// disables the title-bar close box.
        /// </summary>
        private void DisableCloseButton()
        {
            try
            {
                switch (m_Buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNo:
                        IntPtr menu = GetSystemMenu(this.Handle, false);
                        int cnt = GetMenuItemCount(menu);
                        RemoveMenu(menu, cnt - 1, MF_BYPOSITION);
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Measures with wrapping at maxWidth and rounds each dimension up, so 123.2 by 26.1
        /// becomes 124 by 27 instead of being cut down by an integer cast.
        /// </summary>
        private System.Drawing.Size MeasureString(string text, int maxWidth, Font font)
        {
            Graphics g = this.CreateGraphics();
            SizeF sizeF = g.MeasureString(text, font, maxWidth);
            g.Dispose();

            return new Size((int)Math.Ceiling(sizeF.Width), (int)Math.Ceiling(sizeF.Height));
        }
        #endregion

        #region Button Click Handlers

        /// <summary>
        /// Each handler turns a button's position into the result that button stands for in the
        /// current set. Assigning a result other than None closes the modal dialog.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.OKCancel:
                    DialogResult = DialogResult.OK;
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

        private void Button2_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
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
                    // In AbortRetryIgnore the middle button is Retry.
                    DialogResult = DialogResult.Retry;
                    break;
                default:
                    DialogResult = DialogResult.None;
                    break;
            }
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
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

        /// <summary>
        /// Toggles the details pane, switching the border to Sizable while the height changes and
        /// back to FixedDialog afterwards. Showing adds the text box height plus VOFFSET/5 = 3
        /// pixels, and hiding subtracts the same amount, so two clicks restore the original height.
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

                    // Created once at X = 7 and 22 pixels narrower than the form
                    // (Convert.ToInt32(22.5) rounds to even), directly under the link and holding
                    // m_Exception. Later shows only unhide it.
                    if (m_TextBox == null)
                    {
                        m_TextBox = new RichTextBox();
                        m_TextBox.Width = this.Width - Convert.ToInt32(HOFFSET * 1.5);
                        m_TextBox.ReadOnly = true;
                        m_TextBox.Multiline = true;
                        m_TextBox.Location = new Point(HOFFSET / 2, m_LinkLable.Location.Y + m_LinkLable.Height);

                        m_TextBox.Text = m_Exception;

                        this.Controls.Add(m_TextBox);
                    }
                    else
                        m_TextBox.Visible = true;

                    this.Height = this.Height + m_TextBox.Height + VOFFSET/5;
                }
                else
                {
                    m_ShowErrorDetails = false;
                    m_LinkLable.Text = ResourceHelper.MSG_SHOW_ERROR_DETAILS;
                   
                    // Hiding relies on m_TextBox existing, which holds because the first click
                    // always takes the show branch.
                    m_TextBox.Visible = false;
                    this.Height = this.Height - m_TextBox.Height - VOFFSET/5;
                }

                FormBorderStyle = FormBorderStyle.FixedDialog;
            }
            catch (Exception ex)
            {
               Util.LogException(ex);
            }
        }
        #endregion

        #region Object event handlers
        private void FormMessageBox_Load(object sender, EventArgs e)
        {
            this.Text = m_Caption;

            // Controls
            SetIcon();
            SetText();
            AddButtons();
            AddLinkLabel();
            // Needs the window handle, which exists by the time Load fires.
            DisableCloseButton();
            SetLocation();

            // Set after all layout steps, so the computed size is not changed by dragging the
            // border.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Extenal Methods
        /// <summary>
        /// user32 imports used only by DisableCloseButton.
        /// </summary>
        [DllImport("User32", EntryPoint = "RemoveMenu")]
        private static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

        [DllImport("User32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("User32", EntryPoint = "GetMenuItemCount")]
        private static extern int GetMenuItemCount(IntPtr hWnd);
        #endregion

        #region Start Designer Section

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer setup. The initial 544x68 client size is replaced by the Width and Height that
        /// the Load handler computes, and that handler is wired here.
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
            this.Load += new System.EventHandler(this.FormMessageBox_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
