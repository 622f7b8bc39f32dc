/*
 * Shows a modal message dialog, like the standard message box, whose controls are all built in
 * code at load time and which can also show an expandable panel of error-details text. Every
 * static ShowMessage overload fills in defaults and calls the seven-argument overload, which
 * builds the form and runs ShowDialog. On Load the steps run in a fixed order: the icon, then the
 * label placed off the icon (which also sets the form width), then the buttons under the label
 * (which set the height), then the details link at the bottom, and last the position on screen.
 * Each step catches its own exceptions and logs them through Util.LogException, so a failed step
 * leaves the dialog partly built but still shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    public class EzMessageBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// The layout uses only fixed pixel offsets from these constants and never uses automatic
        /// layout, so changing one moves every control placed after it.
        /// </summary>
        private const int HOFFSET = 15; //Gap between edge of window & any controls from left
        private const int VOFFSET = 15; //Gap between edge of window & any controls from top
        /// <summary>
        /// SetText compares the measured label width against this value to decide whether the label
        /// or MIN_FORM_WIDTH sets the form width.
        /// </summary>
        private const int MIN_TEXT_WIDTH = 200; //Minimum width to place buttons, else Text and Icon will be misaligned
        private const int MIN_FORM_WIDTH = 270; //Minimum width of Form, else misaligned of buttons or any controls

        //For removing the system menu Close button from the Form, so that user cannot close the form
        //from title bar
        private const int MF_BYPOSITION = 0x400;
        /// <summary>
        /// With bRevert false, GetSystemMenu returns the handle of the window's current system
        /// menu, which RemoveMenu then edits in place.
        /// </summary>
        [DllImport("User32", EntryPoint = "RemoveMenu")]
        private static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);
        [DllImport("User32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        /// <summary>
        /// The count is used to find the index of the last system-menu item, which is the one
        /// DisableCloseButton removes.
        /// </summary>
        [DllImport("User32", EntryPoint = "GetMenuItemCount")]
        private static extern int GetMenuItemCount(IntPtr hWnd);

        /// <summary>
        /// This is the owner window handle. It is used only by SetLocation to centre the dialog
        /// over that window, and IntPtr.Zero means the dialog is centred on the primary screen
        /// instead.
        /// </summary>
        IntPtr m_Parent;
        string m_Text;
        string m_Caption;
        /// <summary>
        /// This holds the error-details text. When it is empty or null, no details link is added.
        /// </summary>
        string m_Exception;
        /// <summary>
        /// This tracks whether the details box is currently expanded, and it flips on each click of
        /// the link.
        /// </summary>
        bool m_ShowErrorDetails;

        System.Windows.Forms.MessageBoxButtons m_Buttons;
        System.Windows.Forms.MessageBoxIcon m_Icon;
        System.Windows.Forms.MessageBoxDefaultButton m_DefaultButton;

        /// <summary>
        /// These controls are created in the Load steps and not in InitializeComponent, so they are
        /// null until Load runs. m_Button2 and m_Button3 stay null for button sets with fewer
        /// buttons.
        /// </summary>
        System.Windows.Forms.Label m_lblText;
        System.Windows.Forms.Button m_Button1;
        System.Windows.Forms.Button m_Button2;
        System.Windows.Forms.Button m_Button3;
        System.Windows.Forms.LinkLabel m_LinkLable;
        System.Windows.Forms.RichTextBox m_TextBox;
        PictureBox m_PictureBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private EzMessageBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_Parent = IntPtr.Zero;
            m_Text = string.Empty;
            m_Caption = string.Empty;
            m_Exception = string.Empty;
            m_Buttons = MessageBoxButtons.OK;
            m_Icon = MessageBoxIcon.None;
            m_DefaultButton = MessageBoxDefaultButton.Button1;
            m_ShowErrorDetails = false;
        }

        /// <summary>
        /// The constructor is private, so instances exist only inside ShowMessage. It only stores
        /// the arguments, and all control creation waits for the Load event.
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

        #region Message Box Calling Methods

        //basic method
        public static DialogResult ShowMessage(string text, string exception, string caption)
        {
            return ShowMessage(IntPtr.Zero, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        //Icon = Information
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

        //basic method
        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption)
        {
            return ShowMessage(parent, text, exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        //Icon = Information
        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(parent, text, string.Empty, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult ShowMessage(IntPtr parent, string text, string exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // If building or showing the form throws, the exception is logged and
            // DialogResult.None is returned, so callers cannot tell a failure apart from a dialog
            // that closed without a choice.
            DialogResult result = DialogResult.None;
            try
            {
                EzMessageBox msgbox = new EzMessageBox(parent, text, exception, caption, buttons, icon, defaultButton);
                result = msgbox.ShowDialog();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }
        #endregion

        #region Implementation

        private void SetText()
        {
            try
            {
                // heightofText captures the default height of a fresh Label before it is resized.
                // It is the baseline for telling whether the text needed more than one line.
                m_lblText = new System.Windows.Forms.Label();

                int heightofText = m_lblText.Height;
                m_lblText.Text = m_Text;
                // The text wraps at 60% of the working-area width, so on a 1920-pixel-wide working
                // area it wraps at 1152 pixels.
                m_lblText.Size = MeasureString(m_Text, Convert.ToInt32(SystemInformation.WorkingArea.Width * 0.6), this.Font);

                if (m_lblText.Height > heightofText)
                {
                    // When the measured text is taller than one default line, the label is raised
                    // 6 pixels. With the icon at (15,15), X = 15 + Convert.ToInt32(52.5) = 15 + 52
                    // = 67, because Convert rounds half to even. Y = Convert.ToInt32(22.5) - 6 =
                    // 22 - 6 = 16.
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(HOFFSET * 3.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5) - 6);
                }
                else
                {
                    m_lblText.Location = new Point(m_PictureBox.Location.X + Convert.ToInt32(HOFFSET * 3.5), Convert.ToInt32(m_PictureBox.Location.Y * 1.5));
                }

                this.Controls.Add(m_lblText);

                //To protect minimum width availabe to place buttons, else container controls of Form
                //will look misaligned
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

        private void SetIcon()
        {
            try
            {
                System.Drawing.Icon icon = null;
                // Stop maps to the same enum value as Error in MessageBoxIcon, and Asterisk maps
                // to the same value as Information. Only None and any unlisted value fall to the
                // default case.
                switch (m_Icon)
                {
                    case MessageBoxIcon.Error:
                        icon = System.Drawing.SystemIcons.Error;
                        break;
                    case MessageBoxIcon.Warning:
                        icon = System.Drawing.SystemIcons.Exclamation;
                        break;
                    case MessageBoxIcon.Information:
                        icon = System.Drawing.SystemIcons.Information;
                        break;
                    case MessageBoxIcon.Question:
                        icon = System.Drawing.SystemIcons.Question;
                        break;
                    default:
                        icon = System.Drawing.SystemIcons.Information;
                        break;
                }

                m_PictureBox = new PictureBox();
                m_PictureBox.Size = new System.Drawing.Size(32, 32);
                // The system icon is redrawn as a fixed 32x32 bitmap. SetText offsets the label
                // from this box's location, so SetIcon must run first.
                m_PictureBox.Image = new Bitmap(icon.ToBitmap(), 32, 32);
                m_PictureBox.Location = new Point(HOFFSET, VOFFSET);

                this.Controls.Add(m_PictureBox);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void AddButtons()
        {
            try
            {
                // This relies on m_lblText and this.Width already set by SetText. Every button
                // sits 15 pixels below the bottom of the label.
                switch (m_Buttons)
                {
                    case MessageBoxButtons.OK:
                        m_Button1 = new System.Windows.Forms.Button();
                        // This centres the button on the form width. With the default Button width
                        // of 75 and a form 270 wide: 135 - 37 - 3 = 95.
                        m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width / 2 - 3, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button1.Click += new EventHandler(this.Button1_Click);
                        this.Controls.Add(m_Button1);
                        // Setting CancelButton to the only button makes Escape click OK, so Escape
                        // returns DialogResult.OK.
                        this.CancelButton = m_Button1;
                        break;

                    case MessageBoxButtons.OKCancel:
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.RetryCancel:
                        m_Button1 = new System.Windows.Forms.Button();
                        // The two buttons sit either side of the centre with a 6-pixel gap. With
                        // width 270, Button1 is at 135 - 75 - 3 = 57 and Button2 at 138.
                        m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width - 3, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button1.Click += new EventHandler(this.Button1_Click);

                        m_Button2 = new System.Windows.Forms.Button();
                        m_Button2.Location = new Point(this.Width / 2 + 3, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button2.Click += new EventHandler(this.Button2_Click);

                        this.Controls.Add(m_Button1);
                        this.Controls.Add(m_Button2);
                        // Escape clicks the second button, which gives Cancel, No, or Cancel for
                        // OKCancel, YesNo and RetryCancel.
                        this.CancelButton = m_Button2;
                        break;

                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNoCancel:
                        m_Button1 = new System.Windows.Forms.Button();
                        m_Button2 = new System.Windows.Forms.Button();
                        m_Button3 = new System.Windows.Forms.Button();

                        // The middle button is centred and the outer ones sit 7 pixels away on
                        // each side. With width 270 and width 75 buttons: Button1 = 135 - 75 - 37
                        // - 7 = 16, Button2 = 135 - 37 = 98, Button3 = 98 + 75 + 7 = 180.
                        m_Button1.Location = new Point(this.Width / 2 - m_Button1.Width - m_Button2.Width / 2 - 7, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button1.Click += new EventHandler(this.Button1_Click);

                        m_Button2.Location = new Point(this.Width / 2 - m_Button2.Width / 2, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button2.Click += new EventHandler(this.Button2_Click);

                        m_Button3.Location = new Point(m_Button2.Location.X + m_Button2.Width + 7, m_lblText.Location.Y + m_lblText.Height + 15);
                        m_Button3.Click += new EventHandler(this.Button3_Click);

                        this.Controls.Add(m_Button1);
                        this.Controls.Add(m_Button2);
                        this.Controls.Add(m_Button3);
                        this.CancelButton = m_Button3;
                        break;
                }

                // The form height is taken from the first button's bottom edge plus 45 pixels for
                // the title bar and margin. If no case above matched, m_Button1 is null and the
                // exception is logged here.
                this.Height = m_Button1.Location.Y + m_Button1.Size.Height + 45;
                // Captions are set only after the buttons exist, and they come from ResourceHelper
                // apart from the Ignore caption.
                SetButtonText();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void AddLinkLabel()
        {
            try
            {
                if (!string.IsNullOrEmpty(m_Exception))
                {
                    m_LinkLable = new System.Windows.Forms.LinkLabel();
                    m_LinkLable.Text = "Show Error Details";
                    m_LinkLable.Visible = true;
                    // The link is placed at the bottom-right, 15 pixels in from the current width
                    // and height. The form then grows by the link's height, so AddButtons must run
                    // first to fix the height.
                    m_LinkLable.Location = new Point(this.Width - m_LinkLable.Width - 15, this.Height - m_LinkLable.Height - 15);
                    // This handles Click rather than LinkClicked, so a click anywhere on the
                    // control toggles the details.
                    m_LinkLable.Click += new EventHandler(this.LinkLabel_LinkClicked);

                    this.Controls.Add(m_LinkLable);

                    this.Height += m_LinkLable.Height;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void SetLocation()
        {
            try
            {
                // With an owner handle, the dialog is centred over the owner and then clamped to
                // the primary screen. For example, an owner at (100,100) of size 800x600 and a
                // form of 367x150 gives x = 100 + 216 = 316 and y = 100 + 225 = 325.
                if (m_Parent != IntPtr.Zero)
                {
                    int x, y;
                    // When the handle does not belong to a WinForms control in this process,
                    // FromHandle returns null and the location is left unchanged.
                    Control parent = Control.FromHandle(m_Parent);
                    if (parent != null)
                    {
                        x = parent.Location.X + (parent.Size.Width - this.Width) / 2;
                        y = parent.Location.Y + (parent.Size.Height - this.Height) / 2;

                        System.Drawing.Rectangle rect = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                        // These lines clamp x into the range 0 to screen width minus form width. y
                        // is clamped the same way below, so the dialog stays within the primary
                        // screen's size.
                        x = (x < 0) ? 0 : x;
                        x = (x > rect.Width - this.Width) ? rect.Width - this.Width : x;

                        y = (y < 0) ? 0 : y;
                        y = (y > rect.Height - this.Height) ? rect.Height - this.Height : y;

                        this.Location = new Point(x, y);
                    }
                }
                else
                {
                    System.Drawing.Rectangle rect = Screen.GetBounds(Screen.PrimaryScreen.Bounds);
                    // Without an owner, the dialog is centred on the primary screen, but only when
                    // it fits the screen width. A wider dialog keeps its existing location.
                    if (this.Width <= rect.Width)
                        this.Location = new Point((rect.Width - this.Width) / 2, (rect.Height - this.Height) / 2);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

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

        private void SetDefaultButton()
        {
            try
            {
                switch (m_DefaultButton)
                {
                    case MessageBoxDefaultButton.Button1:
                        this.AcceptButton = m_Button1;
                        break;
                    case MessageBoxDefaultButton.Button2:
                        this.AcceptButton = m_Button2;
                        break;
                    case MessageBoxDefaultButton.Button3:
                        this.AcceptButton = m_Button3;
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void DisableCloseButton()
        {
            try
            {
                switch (m_Buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNo:
                        // Only AbortRetryIgnore and YesNo lose the system-menu Close item, because
                        // those sets have no Cancel choice to return. This needs the window
                        // handle, which is why it runs in Load and not in the constructor.
                        IntPtr handle = GetSystemMenu(this.Handle, false);
                        int count = GetMenuItemCount(handle);
                        // This removes the last item by position, and in the standard system menu
                        // that is Close. Removing it also disables the title-bar close box.
                        RemoveMenu(handle, count - 1, MF_BYPOSITION);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private System.Drawing.Size MeasureString(string text, int maxWidth, Font font)
        {
            // A Graphics object from this form is used so the measurement matches the form's
            // device and font. It is disposed right after measuring.
            Graphics g = this.CreateGraphics();
            SizeF size = g.MeasureString(text, font, maxWidth);
            g.Dispose();
            // The float size is rounded up, so the label is never narrower or shorter than the
            // measured text.
            return new System.Drawing.Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it, and ShowDialog returns that value.
        /// Button1 is the first button of every set.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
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
        /// Button2 exists only for the two- and three-button sets. Its meaning depends on the set:
        /// Cancel, No or Retry.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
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
        /// Button3 exists only for AbortRetryIgnore and YesNoCancel.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
        {
            switch (m_Buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    this.DialogResult = DialogResult.Ignore;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.DialogResult = DialogResult.Cancel;
                    break;
                default:
                    this.DialogResult = DialogResult.None;
                    break;
            }
        }

        private void LinkLabel_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                // The border is made Sizable while the height changes and set back to FixedDialog
                // afterwards.
                this.FormBorderStyle = FormBorderStyle.Sizable;
                if (!m_ShowErrorDetails)
                {
                    m_ShowErrorDetails = true;
                    m_LinkLable.Text = ResourceHelper.MSG_HIDE_ERROR_DETAILS;
                    // The details box is created once, on the first expand, and positioned just
                    // below the link. Later expands only make it visible again.
                    if (m_TextBox == null)
                    {
                        m_TextBox = new RichTextBox();
                        m_TextBox.Width = this.Width - Convert.ToInt32(HOFFSET * 1.5);
                        m_TextBox.ReadOnly = true;
                        m_TextBox.Multiline = true;
                        // HOFFSET / 2 is integer division, so the box starts at X 7. Its width is
                        // the form width minus Convert.ToInt32(22.5), which is 22.
                        m_TextBox.Location = new Point(HOFFSET / 2, m_LinkLable.Location.Y + m_LinkLable.Height);
                        m_TextBox.Text = m_Exception;
                        this.Controls.Add(m_TextBox);
                    }
                    else
                    {
                        m_TextBox.Visible = true;
                    }
                    // Expanding adds the box height plus 3, and collapsing subtracts the same
                    // amount, so repeated toggles return the form to the same height.
                    this.Height = this.Height + m_TextBox.Height + 3;
                }
                else
                {
                    m_ShowErrorDetails = false;
                    m_LinkLable.Text = ResourceHelper.MSG_SHOW_ERROR_DETAILS;
                    m_TextBox.Visible = false;
                    this.Height = this.Height - m_TextBox.Height - 3;
                }

                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                // The form is centred again after each resize so that the taller or shorter dialog
                // stays in place over its owner or the screen.
                SetLocation();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        private void FormMessageBox_Load(object sender, System.EventArgs e)
        {
            this.Text = m_Caption;
            // This is the required build order. The icon gives the label its anchor, the label
            // gives the width, the buttons give the height, the link uses that height, and
            // SetLocation needs the final size.
            SetIcon();
            SetText();
            AddButtons();
            AddLinkLabel();
            DisableCloseButton();
            SetLocation();
            // FixedDialog is applied after sizing, which stops the user from resizing the dialog.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Refresh();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The controls created at run time were added to Controls, so the base Form disposes
            // them along with the form.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
