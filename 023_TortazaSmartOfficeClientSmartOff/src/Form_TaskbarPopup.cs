/*
 * Shows short text messages in a borderless, topmost strip at the bottom-right of the primary
 * screen's working area. On load, Initialize sizes the form from percentages of the working area,
 * lays out the logo, message label and close button, and hides the form with zero opacity. The
 * form then claims a registry value and starts a 100 ms timer. Other threads queue text through
 * AddMessage and call ShowLastMessage and CloseForm, all marshalled onto the UI thread with
 * Invoke. Each tick moves the oldest queued message into the label and makes the form visible.
 * Closing the form deletes the registry value again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    internal partial class Form_TaskbarPopup : Form
    {
        private enum ePopUpState
        {
            NONE,
            APPEARING,
            VISIBLE,
            DISAPPEARING
        }

        /// <summary>
        /// Width and height of the popup as integer percentages of the primary screen's working
        /// area; the division truncates.
        /// </summary>
        private const int SCREEN_WIDTH_PERCENT = 30;
        private const int SCREEN_HEIGHT_PERCENT = 6;
        /// <summary>
        /// Timer intervals in milliseconds: 100 ms between queue checks, and a 10 s delay before
        /// the popup reappears after being hidden.
        /// </summary>
        private const int INTERVAL_MESSAGECHECK = 100;
        private const int INTERVAL_APPEARING = 10000;

        /// <summary>
        /// True whenever a value named IsTrayRunning exists under RegPath_SODI, whatever its
        /// content; the load handler uses this as a one-instance guard.
        /// </summary>
        public static bool IsTrayRunning()
        {
            return (Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, "IsTrayRunning") != null);
        }

        /// <summary>
        /// FIFO queue of message strings: AddMessage appends at the end, and the timer tick takes
        /// from index 0.
        /// </summary>
        private ArrayList _MessageQueue = new ArrayList();
        private Timer _Timer1 = new Timer();
        /// <summary>
        /// When false, a tick still updates the label but leaves the opacity unchanged;
        /// ShowLastMessage sets it back to true.
        /// </summary>
        private bool _Show = true;
        /// <summary>
        /// Screen rectangle recorded by SetPosition, so IsMouseOver can compare it against the
        /// cursor position.
        /// </summary>
        private Rectangle _PopupRect = Rectangle.Empty;
        private string _CurrentMessage = string.Empty;

        public Form_TaskbarPopup()
        {
            InitializeComponent();
        }

        public void CloseForm()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke runs synchronously on the UI thread, so the caller returns only after
                    // the form has closed.
                    this.Invoke(new CloseFormDelegate(CloseForm));
                }
                else
                {
                    // CloseCurrentPopUp restarts the timer, so the timer must be stopped and
                    // disposed after it rather than before. Close then raises FormClosed, which
                    // removes the registry value.
                    CloseCurrentPopUp();
                    _Timer1.Stop();
                    _Timer1.Dispose();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        public delegate void CloseFormDelegate();
        public delegate void AddMessageDelegate(string text);
        public delegate void ShowLastMessageDelegate();

        public void AddMessage(string pMessage)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddMessageDelegate(AddMessage), new object[] { pMessage });
                }
                else
                {
                    // Null and empty strings are dropped; inserting at Count is the same as
                    // appending.
                    if (!string.IsNullOrEmpty(pMessage))
                        _MessageQueue.Insert(_MessageQueue.Count, pMessage);
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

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
                    // Hides the popup now, then keeps only the newest message and shows it 10 s
                    // later. For example, a queue of a, b, c becomes just c; after 10 s the tick
                    // puts c in the label and empties the queue.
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
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void Form_TaskbarPopup_Load(object sender, EventArgs e)
        {
            try
            {
                this.Initialize();
                // Check to singleton the application
                if (!IsTrayRunning())
                {
                    // The value is written before the timer gets its Tick handler. If the value
                    // already exists, no handler is attached and ticks do nothing.
                    Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_IsTrayRunning, "1", Microsoft.Win32.RegistryValueKind.String);
                    // Start the timer
                    _Timer1.Enabled = true;
                    _Timer1.Interval = INTERVAL_MESSAGECHECK;
                    _Timer1.Tick += new EventHandler(_Timer1_Tick);
                    _Timer1.Start();
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private bool IsMouseOver()
        {
            try
            {
                int screenX = Cursor.Position.X;
                int screenY = Cursor.Position.Y;
                // Strict comparisons treat edge pixels as outside: with X=100 and Width=50, only
                // cursor X values 101 to 149 count.
                if ((screenX > _PopupRect.X && screenX < _PopupRect.Width + _PopupRect.X) && (screenY > _PopupRect.Y && screenY < _PopupRect.Height + _PopupRect.Y))
                    return true;
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
            return false;
        }

        private void SetPosition()
        {
            try
            {
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                // Aligns the form's bottom-right corner with the working area's. Adding the area's
                // X and Y handles a taskbar on the top or left. For example, area (0,0,1920,1040)
                // and a 576x62 form give location (1344,978).
                int posX = workingArea.Width - this.Width;
                int posY = workingArea.Height - this.Height;
                Location = new Point(posX + workingArea.X, posY + workingArea.Y);
                _PopupRect = new Rectangle(Location, Size);
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void Initialize()
        {
            try
            {
                // first call of the load event
                this.FormBorderStyle = FormBorderStyle.None;
                // The black back colour shows through the 1-pixel padding around the docked panel,
                // drawing a thin border.
                this.BackColor = Color.Black;
                this.Padding = new Padding(1);

                // Set the dimensions of the parent form
                Rectangle workingRect = Screen.PrimaryScreen.WorkingArea;
                // With a 1920x1040 working area this gives 576x62 (1040*6/100 = 62.4, truncated).
                int width = ((workingRect.Width * SCREEN_WIDTH_PERCENT) / 100);
                int height = ((workingRect.Height * SCREEN_HEIGHT_PERCENT) / 100);
                this.Size = new Size(width, height);

                panel_main.BackColor = System.Drawing.SystemColors.Control;
                panel_main.Dock = DockStyle.Fill;

                pictureBox_ezd.Dock = System.Windows.Forms.DockStyle.None;
                // The logo is a square 4 pixels shorter than the form: 58x58 in the example above.
                pictureBox_ezd.Size = new System.Drawing.Size(height - 4, height - 4);
                pictureBox_ezd.Location = new Point(1, 1);
                pictureBox_ezd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                pictureBox_ezd.Image = (Image)Converter.IconToBitmap(Resources.tortaza_logo24);

                pictureBox_close.Dock = System.Windows.Forms.DockStyle.None;
                pictureBox_close.Size = new System.Drawing.Size(20, 20);
                // Keeps the close button 4 pixels from the right edge: at X=552 when the width is
                // 576.
                pictureBox_close.Location = new Point(width - (pictureBox_close.Size.Width + 4), 1);
                pictureBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                pictureBox_close.Image = (Image)Converter.IconToBitmap(Resources.cross1);

                // The label fills the gap between the logo's right edge and the close button, less
                // 2 pixels: 552-(1+58)-2 = 491 wide, starting at X=60.
                label_message.Size = new Size((pictureBox_close.Location.X - (pictureBox_ezd.Location.X + pictureBox_ezd.Width)) - 2, height - 4);
                label_message.Location = new Point(pictureBox_ezd.Size.Width + 2, 1);
                label_message.TextAlign = ContentAlignment.MiddleLeft;
                label_message.AutoEllipsis = true;

                // set the position of the form
                SetPosition();

                this.Text = "SmartOffice";
                // Zero opacity keeps the form invisible until a timer tick sets it to 1.
                this.Opacity = 0;
                this.ShowInTaskbar = false;
                this.TopMost = true;
                this.WindowState = FormWindowState.Normal;
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void _Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Every tick resets the interval to 100 ms, ending any 10 s delay set by
                // CloseCurrentPopUp or ShowLastMessage.
                _Timer1.Interval = INTERVAL_MESSAGECHECK;
                if (_MessageQueue.Count <= 0)
                {
                    // With an empty queue, the popup becomes visible again and shows whatever text
                    // the label last held.
                    Opacity = 1;
                }
                else
                {
                    if (_Show)
                        Opacity = 1;
                    _CurrentMessage = (string)_MessageQueue[0];
                    label_message.Text = _CurrentMessage;
                    _MessageQueue.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void CloseCurrentPopUp()
        {
            try
            {
                // Hides the popup without closing it. The restarted 10 s timer makes the next tick
                // bring it back to full opacity.
                Opacity = 0;
                _Timer1.Interval = INTERVAL_APPEARING;
                _Timer1.Start();
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Swaps between the two cross images on hover and sets the hand cursor to show the
                // button is clickable.
                pictureBox_close.Image = (Image)Converter.IconToBitmap(Resources.cross2);
                this.Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictureBox_close.Image = (Image)Converter.IconToBitmap(Resources.cross1);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter().LogException(ex);
            }
        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private void Form_TaskbarPopup_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing the value lets the IsTrayRunning check succeed again for the next popup
            // that loads.
            Registry.DeleteRegKey(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_IsTrayRunning);
        }
    }
}
