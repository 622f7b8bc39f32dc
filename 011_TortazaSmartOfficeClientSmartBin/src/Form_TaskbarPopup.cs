/*
 * Shows a borderless, topmost strip in the bottom-right corner of the primary screen's working
 * area and displays queued text messages in it one at a time. Other threads call AddMessage,
 * ShowLastMessage and CloseForm. Each of these marshals onto the UI thread with Invoke, so the
 * queue and the WinForms timer are only touched on that thread. On Load the form is sized and laid
 * out, it starts fully transparent, and a 100 ms timer moves the oldest message into the label on
 * each tick. CloseCurrentPopUp hides the strip and stretches the next tick to 10 seconds, while
 * the close button either flags correspondence to stop or hides the strip until ShowLastMessage
 * turns it back on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    internal class Form_TaskbarPopup : Form
    {
        #region Enums

        private enum ePopUpState
        {
            NONE = 0,
            APPEARING = 1,
            VISIBLE = 2,
            DISAPPEARING = 3,
        };

        #endregion Enums

        #region Private Variables
        /// <summary>
        /// Shared singleton; the close button sets its StopCorrespondence flag when the user
        /// confirms.
        /// </summary>
        SIHelper _SIHelper = SIHelper.Instance;
        /// <summary>
        /// Percentages of the primary screen's working area that Initialize uses for the form width
        /// and height.
        /// </summary>
        private const int SCREEN_WIDTH_PERCENT = 30;
        private const int SCREEN_HEIGHT_PERCENT = 6;
        /// <summary>
        /// Timer intervals in milliseconds: the normal per-tick check, and the longer delay set
        /// whenever the strip is hidden or a last message is rescheduled.
        /// </summary>
        private const int INTERVAL_MESSAGECHECK = 100;
        private const int INTERVAL_APPEARING = 10000;
        /// <summary>
        /// FIFO of pending strings; AddMessage appends to the end and each tick removes index 0.
        /// </summary>
        System.Collections.ArrayList _MessageQueue = new System.Collections.ArrayList();
        System.Windows.Forms.Timer _Timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// While false, ticks still take messages off the queue but leave Opacity at 0; only
        /// ShowLastMessage sets it back to true.
        /// </summary>
        bool _Show = true;
        /// <summary>
        /// Screen bounds of the form, filled by SetPosition and read by IsMouseOver; it stays empty
        /// until Load runs.
        /// </summary>
        private System.Drawing.Rectangle _PopupRect = Rectangle.Empty;
        string _CurrentMessage = string.Empty;
        #endregion Private Variables

        #region Designer Variables
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Label label_message;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.PictureBox pictureBox_ezd;
        #endregion Designer Variables

        #region Constructor

        public Form_TaskbarPopup()
        {
            InitializeComponent();
        }
        #endregion Constructor

        public delegate void CloseFormDelegate();

        //this will close the taskbar
        public void CloseForm()
        {
            try
            {
                // Called from another thread, the method runs itself again on the UI thread
                // through Invoke, which blocks the caller until that inner call finishes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new CloseFormDelegate(CloseForm));
                }
                else
                {
                    // CloseCurrentPopUp restarts the timer, so the stop and dispose must come
                    // after it, or a tick could fire on a closing form.
                    CloseCurrentPopUp();
                    //Close popup
                    _Timer1.Stop();
                    _Timer1.Dispose();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so callers never see them.
                Util.LogException(ex);
            }
        }
        public delegate void AddMessageDelegate(string text);

        //this will queue a message for the taskbar
        public void AddMessage(string pMessage)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddMessageDelegate(AddMessage), pMessage);
                }
                else
                {
                    // Null and empty strings are dropped without notice.
                    if (!string.IsNullOrEmpty(pMessage))
                    {
                        // Inserting at Count appends, keeping the oldest message at index 0.
                        _MessageQueue.Insert(_MessageQueue.Count, pMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public delegate void ShowLastMessageDelegate();

        //this will show only the last queued message
        public void ShowLastMessage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowLastMessageDelegate(ShowLastMessage));
                }
                else
                {
                    // Hiding happens first, so the strip goes transparent even when the queue is
                    // empty, and the timer is left running at the 10000 ms interval either way.
                    _Timer1.Stop();
                    CloseCurrentPopUp();
                    if (_MessageQueue.Count > 0)
                    {
                        _Show = true;
                        // Example: a queue of a, b, c becomes just c; after the 10-second interval
                        // the next tick shows c and makes the strip opaque, because _Show was
                        // reset to true.
                        _CurrentMessage = (string)_MessageQueue[_MessageQueue.Count - 1];
                        _MessageQueue.Clear();
                        _MessageQueue.Add(_CurrentMessage);
                        _Timer1.Interval = INTERVAL_APPEARING;
                        _Timer1.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        
        #region Override Methods
        private void Form_TaskbarPopup_Load(object sender, EventArgs e)
        {
            try
            {
                Initialize();
                // The tick handler is attached here, so the first check comes about 100 ms after
                // Load.
                _Timer1.Enabled = true;
                _Timer1.Interval = INTERVAL_MESSAGECHECK;
                _Timer1.Tick += new System.EventHandler(_Timer1_Tick);
                _Timer1.Start();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases only the designer components container before the base form disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Override Methods

        #region Private Methods

        private bool IsMouseOver()
        {
            try
            {
                int tmpX = Cursor.Position.X;
                int tmpY = Cursor.Position.Y;
                // The comparisons are strict, so edges do not count: with X 100 and Width 50, only
                // cursor X values from 101 to 149 match; any error also yields false.
                if (tmpX > _PopupRect.X && tmpX < _PopupRect.Width + _PopupRect.X && tmpY > _PopupRect.Y && tmpY < _PopupRect.Height + _PopupRect.Y)
                    return true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return false;
        }

        private void SetPosition()
        {
            try
            {
                // Example: a working area of 1920 by 1040 at origin with a 576 by 62 form gives
                // Location 1344, 978, flush with the bottom-right corner.
                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                int tmpX = r.Width - this.Width;
                int tmpY = r.Height - this.Height;
                Location = new System.Drawing.Point(tmpX + r.X, tmpY + r.Y);
                _PopupRect = new System.Drawing.Rectangle(this.Location, this.Size);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void Initialize()
        {
            try
            {
                // No border plus a 1-pixel padding on a black form, with the panel fill-docked
                // inside, leaves a 1-pixel black frame around the strip.
                this.FormBorderStyle = FormBorderStyle.None;
                this.BackColor = Color.Black;
                this.Padding = new System.Windows.Forms.Padding(1);
                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                // Integer division truncates: 1040 * 6 / 100 gives 62, and 1920 * 30 / 100 gives
                // 576.
                int formWidth = r.Width * SCREEN_WIDTH_PERCENT / 100;
                int formHeight = r.Height * SCREEN_HEIGHT_PERCENT / 100;
                this.Size = new System.Drawing.Size(formWidth, formHeight);

                panel_main.BackColor = System.Drawing.SystemColors.Control;
                panel_main.Dock = DockStyle.Fill;

                //picbox ezlogo
                pictureBox_ezd.Dock = DockStyle.None;
                // The logo is a square 4 pixels shorter than the form, for example 58 by 58 when
                // the height is 62.
                pictureBox_ezd.Size = new System.Drawing.Size(formHeight - 4, formHeight - 4);
                pictureBox_ezd.Location = new System.Drawing.Point(1, 1);
                pictureBox_ezd.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox_ezd.Image = Converter.IconToBitmap(Resources.ezlogo);


                pictureBox_close.Dock = DockStyle.None;
                pictureBox_close.Size = new System.Drawing.Size(20, 20);
                // Places the 20-pixel close box 4 pixels from the right edge, for example at X 552
                // for width 576.
                pictureBox_close.Location = new System.Drawing.Point((formWidth - (pictureBox_close.Size.Width + 4)), 1);
                pictureBox_close.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox_close.Image = Converter.IconToBitmap(Resources.cross1);

                // The label fills the gap between the logo and the close box: 552 - (1 + 58) - 2
                // gives width 491 at X 60.
                label_message.Size = new System.Drawing.Size((pictureBox_close.Location.X - (pictureBox_ezd.Location.X + pictureBox_ezd.Width) - 2), formHeight - 4);
                label_message.Location = new System.Drawing.Point(pictureBox_ezd.Size.Width + 2, 1);
                label_message.TextAlign = ContentAlignment.MiddleLeft;
                label_message.AutoEllipsis = true;

                // SetPosition reads Width and Height, so it must follow the Size assignment above.
                SetPosition();


                Text = ResourceHelper.APP_NAME;
                // The form starts invisible; the first tick makes it opaque while _Show is true.
                Opacity = 0;
                ShowInTaskbar = false;
                TopMost = true;
                WindowState = FormWindowState.Normal;

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion Private Methods

        private void _Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // The 10-second delay set elsewhere therefore applies to a single tick only; after
                // it, checks return to every 100 ms.
                _Timer1.Interval = INTERVAL_MESSAGECHECK;
                if (_MessageQueue.Count <= 0)
                {
                    // With an empty queue the window is made fully visible unless _Show is false.
                    if (_Show)
                        Opacity = 1;
                    return;
                }
                else
                {
                    if (_Show)
                    {
                        Opacity = 1;
                    }
                    // One message is shown per tick, so five queued messages pass through in about
                    // half a second and the last one stays in the label.
                    _CurrentMessage = (string)_MessageQueue[0];
                    label_message.Text = _CurrentMessage;
                    _MessageQueue.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void CloseCurrentPopUp()
        {
            try
            {
                // The strip is hidden but not closed; the timer keeps running, so queued messages
                // are still consumed.
                Opacity = 0;
                _Timer1.Interval = INTERVAL_APPEARING;
                _Timer1.Start();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The hover image and hand cursor are reverted by the MouseLeave handler below.
                pictureBox_close.Image = Converter.IconToBitmap(Resources.cross2);
                Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictureBox_close.Image = Converter.IconToBitmap(Resources.cross1);
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            try
            {
                // Button2 is the default, so pressing Enter answers No.
                if (MessageBoxEx.Show(ResourceHelper.MSG_CONFIRM_CORR_STOP, ResourceHelper.APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Only the flag is set here; the strip stays as it is and the timer keeps
                    // running.
                    _SIHelper.StopCorrespondence = true;

                    Util.LogMessage("Correspondence process stopped by user.");
                }
                else
                {
                    // Answering No hides the strip until ShowLastMessage sets _Show back to true.
                    _Show = false;
                    CloseCurrentPopUp();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }

        private void Form_TaskbarPopup_Paint(object sender, PaintEventArgs e)
        {

        }

        #region Designer Methods

        /// <summary>
        /// Designer layout; Initialize at Load then replaces the border style, the sizes and the
        /// positions set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_main = new System.Windows.Forms.Panel();
            this.label_message = new System.Windows.Forms.Label();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.pictureBox_ezd = new System.Windows.Forms.PictureBox();
            this.panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_main
            // 
            this.panel_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_main.AutoScroll = true;
            this.panel_main.Controls.Add(this.label_message);
            this.panel_main.Controls.Add(this.pictureBox_close);
            this.panel_main.Controls.Add(this.pictureBox_ezd);
            this.panel_main.Location = new System.Drawing.Point(0, 0);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(323, 24);
            this.panel_main.TabIndex = 1;
            // 
            // label_message
            // 
            this.label_message.AutoEllipsis = true;
            this.label_message.Location = new System.Drawing.Point(26, 3);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(276, 18);
            this.label_message.TabIndex = 3;
            this.label_message.Text = "SmartOffice";
            this.label_message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox_close
            // 
            this.pictureBox_close.Location = new System.Drawing.Point(307, 5);
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.Size = new System.Drawing.Size(15, 14);
            this.pictureBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_close.TabIndex = 1;
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new System.EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.pictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.pictureBox_close_MouseLeave);
            // 
            // pictureBox_ezd
            // 
            this.pictureBox_ezd.Location = new System.Drawing.Point(1, 1);
            this.pictureBox_ezd.Name = "pictureBox_ezd";
            this.pictureBox_ezd.Size = new System.Drawing.Size(22, 22);
            this.pictureBox_ezd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_ezd.TabIndex = 0;
            this.pictureBox_ezd.TabStop = false;
            // 
            // Form_TaskbarPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 24);
            this.ControlBox = false;
            this.Controls.Add(this.panel_main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form_TaskbarPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Taskbar Popup";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_TaskbarPopup_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form_TaskbarPopup_Paint);
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer Methods
    }
}
