/*
 * A small borderless, topmost popup at the bottom right of the primary screen's working area that
 * shows status messages one at a time. Other threads call AddMessage, ShowLastMessage and
 * CloseForm, which re-run themselves on the UI thread through Invoke, so _MessageQueue is only
 * touched there alongside the timer. Each timer tick resets the interval to 100 ms, shows the
 * popup while _Show is true, and moves the oldest queued message into the label. CloseCurrentPopUp
 * hides the popup by setting opacity to 0 and delays the next tick by 5 seconds, after which it
 * reappears with the last text unless _Show was cleared.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    #region Using directives
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    #endregion // Using directives
    public class FormTaskbarPopup : System.Windows.Forms.Form
    {
        #region Designer generated
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.PictureBox pictureBox_ezd;
        private System.Windows.Forms.Label label_message;
        private System.ComponentModel.IContainer components = null;
        #endregion // Designer generated

        #region Private variables
        /// <summary>
        /// Polling period between ticks, in milliseconds.
        /// </summary>
        private const int INTERVAL_MESSAGECHECK = 100;
        /// <summary>
        /// Delay in milliseconds after the popup is hidden before the next tick shows it again.
        /// </summary>
        private const int INTERVAL_APPEARING = 5000;

        private SIHelper _SIHelper = SIHelper.Instance;
        /// <summary>
        /// A FIFO of message strings; the tick handler removes the oldest, and ShowLastMessage cuts
        /// it down to the newest.
        /// </summary>
        private System.Collections.ArrayList _MessageQueue = new System.Collections.ArrayList();

        private System.Windows.Forms.Timer _Timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// When false, ticks stop restoring opacity, so the popup stays hidden; only
        /// ShowLastMessage sets it back to true.
        /// </summary>
        private bool _Show = true;
        /// <summary>
        /// The popup's screen rectangle, set by SetPosition and used for the cursor hit test.
        /// </summary>
        private Rectangle _PopupRect = Rectangle.Empty;
        private string _CurrentMessage = string.Empty;
        #endregion // Private variables

        #region Public enums and delegate types
        private enum ePopUpState
        {
            NONE = 0,
            APPEARING = 1,
            VISIBLE = 2,
            DISAPPEARING = 3,
        }

        /// <summary>
        /// These delegates let the public methods marshal themselves onto the UI thread through
        /// Invoke.
        /// </summary>
        public delegate void CloseFormDelegate();
        public delegate void AddMessageDelegate(string text);
        public delegate void ShowLastMessageDelegate();
        #endregion // enum
     
        #region Event handlers

        public FormTaskbarPopup()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// CloseCurrentPopUp restarts the timer, so the Stop and Dispose that follow must come
        /// after it.
        /// </summary>
        public void CloseForm()
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new CloseFormDelegate(this.CloseForm));
                else
                {
                    CloseCurrentPopUp();
                    _Timer1.Stop();
                    _Timer1.Dispose();
                    this.Close();
                }
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        public void AddMessage(string pMessage)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new AddMessageDelegate(this.AddMessage), new object[] { pMessage });
                else
                {
                    // Null or empty messages are dropped; inserting at Count appends to the end of
                    // the queue.
                    if (!string.IsNullOrEmpty(pMessage))
                        _MessageQueue.Insert(_MessageQueue.Count, pMessage);
                }
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        /// <summary>
        /// This stops polling, hides the popup and keeps only the newest message. For example, a
        /// queue of [a, b, c] becomes [c], and c is shown on the tick 5 seconds later. An empty
        /// queue leaves the popup hidden, with ticks every 5 seconds.
        /// </summary>
        public void ShowLastMessage()
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new ShowLastMessageDelegate(this.ShowLastMessage));
                else
                {
                    _Timer1.Stop();
                    CloseCurrentPopUp();

                    if (_MessageQueue.Count > 0)
                    {
                        _Show = true;
                        _CurrentMessage = (string)_MessageQueue[_MessageQueue.Count - 1];
                        _MessageQueue.Clear();
                        _MessageQueue.Add(_CurrentMessage);
                        _Timer1.Interval = INTERVAL_APPEARING;
                        _Timer1.Start();
                    }
                }
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        /// <summary>
        /// The popup starts at opacity 0, and the first 100 ms tick makes it visible.
        /// </summary>
        private void FormTaskbarPopup_Load(object sender, EventArgs e)
        {
            try
            {
                Initialize();
                _Timer1.Interval = INTERVAL_MESSAGECHECK;
                _Timer1.Tick += new EventHandler(this._Timer1_Tick);
                _Timer1.Start();
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        /// <summary>
        /// The bounds are strict, so edges do not count; with X = 100 and Width = 50, only x from
        /// 101 to 149 is inside.
        /// </summary>
        private bool IsMouseOver()
        {
            try
            {
                int x = Cursor.Position.X;
                int y = Cursor.Position.Y;
                if (x > _PopupRect.X && x < _PopupRect.Width + _PopupRect.X)
                    if (y > _PopupRect.Y && y < _PopupRect.Height + _PopupRect.Y)
                        return true;
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
            return false;
        }

        /// <summary>
        /// For example, a working area of 1920 by 1040 at (0, 0) and a 231 by 32 form give a
        /// location of (1689, 1008). Adding oWA.X and oWA.Y keeps the popup correct when the
        /// working area does not start at the origin.
        /// </summary>
        private void SetPosition()
        {
            try
            {
                Rectangle oWA = Screen.PrimaryScreen.WorkingArea;
                int x = oWA.Width - this.Width;
                int y = oWA.Height - this.Height;
                this.Location = new Point(x + oWA.X, y + oWA.Y);
                _PopupRect = new Rectangle(this.Location, this.Size);
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void Initialize()
        {
            try
            {
                SetPosition();
                this.Text = ResourceHelper.APP_NAME;
                // The popup stays invisible until the first tick sets opacity to 1.
                this.Opacity = 0;
                this.ShowInTaskbar = false;
                this.TopMost = true;
                this.WindowState = FormWindowState.Normal;

                System.Drawing.Bitmap bmp = Resources.ezlogo_bmp;
                // Magenta pixels in the logo bitmap become see-through.
                bmp.MakeTransparent(Color.Magenta);
                this.pictureBox_ezd.Image = bmp;
                this.pictureBox_close.Image = Resources.close2_bmp;
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void _Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Resetting the interval here returns polling to 100 ms after any 5-second delay.
                _Timer1.Interval = INTERVAL_MESSAGECHECK;
                if (_MessageQueue.Count <= 0)
                {
                    if (_Show)
                        this.Opacity = 1;
                }
                else
                {
                    if (_Show)
                        this.Opacity = 1;

                    // One message is moved per tick, so three queued messages show 100 ms apart
                    // and the last one stays on screen.
                    _CurrentMessage = (string)_MessageQueue[0];
                    this.label_message.Text = _CurrentMessage;
                    _MessageQueue.RemoveAt(0);
                }
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void CloseCurrentPopUp()
        {
            try
            {
                // The popup is hidden by opacity rather than closed, so the form and its timer
                // keep running.
                this.Opacity = 0;
                _Timer1.Interval = INTERVAL_APPEARING;
                _Timer1.Start();
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                this.pictureBox_close.Image = Resources.close1_bmp;
                this.Cursor = Cursors.Hand;
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.pictureBox_close.Image = Resources.close2_bmp;
                this.Cursor = Cursors.Default;
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes sets the StopCorrespondence flag and leaves the popup as it is. No clears
                // _Show and hides the popup until ShowLastMessage is called.
                DialogResult result = UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_CONFIRM_PROCESS_STOP, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _SIHelper.StopCorrespondence = true;
                    _SIHelper.LogMessage("Correspondence process stopped by user.");
                }
                else
                {
                    _Show = false;
                    CloseCurrentPopUp();
                }
            }
            catch (Exception er)
            {
                _SIHelper.LogException(er);
            }
        }

        private void FormTaskbarPopup_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }
        #endregion // Event handlers

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.panel_main.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel_main.Controls.Add(this.label_message);
            this.panel_main.Controls.Add(this.pictureBox_close);
            this.panel_main.Controls.Add(this.pictureBox_ezd);
            this.panel_main.Location = new System.Drawing.Point(4, 4);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(223, 24);
            this.panel_main.TabIndex = 0;
            // 
            // label_message
            // 
            this.label_message.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_message.AutoEllipsis = true;
            this.label_message.Location = new System.Drawing.Point(26, 2);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(176, 18);
            this.label_message.TabIndex = 3;
            this.label_message.Text = "SmartOffice";
            this.label_message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox_close
            // 
            this.pictureBox_close.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBox_close.Location = new System.Drawing.Point(207, 5);
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.Size = new System.Drawing.Size(15, 14);
            this.pictureBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_close.TabIndex = 1;
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.pictureBox_close_MouseLeave);
            this.pictureBox_close.Click += new System.EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.pictureBox_close_MouseEnter);
            // 
            // pictureBox_ezd
            // 
            this.pictureBox_ezd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox_ezd.Location = new System.Drawing.Point(1, 1);
            this.pictureBox_ezd.Name = "pictureBox_ezd";
            this.pictureBox_ezd.Size = new System.Drawing.Size(22, 22);
            this.pictureBox_ezd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_ezd.TabIndex = 0;
            this.pictureBox_ezd.TabStop = false;
            // 
            // FormTaskbarPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 32);
            this.ControlBox = false;
            this.Controls.Add(this.panel_main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTaskbarPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "FormTaskbarPopup";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormTaskbarPopup_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormTaskbarPopup_Paint);
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion // Windows Form Designer generated code
    }
}
