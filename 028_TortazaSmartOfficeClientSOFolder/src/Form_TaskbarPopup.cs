/*
 * Queues file paths and shows them one at a time in a borderless popup that fades in and out at
 * the bottom-right corner of the primary screen's working area. _Timer1 polls the queue every
 * second; when a path is waiting it takes the first one, stops itself and starts _Timer2. _Timer2
 * steps the popup through its states, changing opacity in 0.1 steps and holding while the cursor
 * is over the popup, then hands control back to _Timer1. The close image and the Post button cut
 * the cycle short through CloseCurrentPopUp, and Post then raises OnPostClickEvent with the shown
 * path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;

namespace Tortaza.SmartOffice.Client.SOFolderWatch {
    public partial class Form_TaskbarPopup : Form {
        #region Delegates
        /// <summary>
        /// Receives the full path of the file that was on show when Post was clicked.
        /// </summary>
        public delegate void PostClickEvent(string FilePath);
        public event PostClickEvent OnPostClickEvent;
        #endregion

        #region Enums
        /// <summary>
        /// States of the cycle driven by _Timer2_Tick; each tick acts on the current state and may
        /// move to the next one.
        /// </summary>
        private enum ePopUpState {
            NONE,
            APPEARING,
            VISIBLE, 
            DISAPPEARING
        }
        #endregion

        #region Constants
        private const int INTERVAL_INFINITE = 100000;
        /// <summary>
        /// Intervals are milliseconds on WinForms timers, so all ticks run on the UI thread. Fading
        /// in at 100 ms per 0.1 step takes about one second, and fading out at 50 ms per step about
        /// half a second.
        /// </summary>
        private const int INTERVAL_FILECHECK = 1000;
        private const int INTERVAL_APPEARING = 100;
        private const int INTERVAL_VISIBLE = 3000;
        private const int INTERVAL_DISAPPEARING = 50;
        #endregion

        #region Fields
        /// <summary>
        /// Pending paths in arrival order; AddFile keeps a path out while it is still queued, but
        /// it can be queued again once it has been taken.
        /// </summary>
        private ArrayList _Files = new ArrayList();
        private ePopUpState _PopupState = ePopUpState.NONE;
        private Timer _Timer1 = new Timer();
        private Timer _Timer2 = new Timer();
        /// <summary>
        /// Screen bounds of the popup, cached by SetPosition so that IsMouseOver can test the
        /// cursor without reading the form.
        /// </summary>
        private Rectangle _PopupRect = Rectangle.Empty;
        /// <summary>
        /// Path taken from the queue for the current cycle; it feeds both the message text and the
        /// Post event.
        /// </summary>
        private string _CurrentFile = String.Empty;
        private bool _ShowPostButton = true;
        #endregion

        #region Public Methods
        public Form_TaskbarPopup() {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a file to the queue
        /// </summary>
        /// <param name="file"></param>
        public void AddFile(string file) {
            try {
                if (!_Files.Contains(file)) _Files.Add(file);
            } catch (Exception e) {
                SmartUtil.LogException(e);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true if mouse is over the popup
        /// </summary>
        /// <returns></returns>
        private bool IsMouseOver() {
            try {
                int x = Cursor.Position.X;
                int y = Cursor.Position.Y;
                // The comparisons are strict, so the edge pixels count as outside. With X=1590 and
                // Width=330, x=1590 and x=1920 give false and x=1591 gives true.
                if (x > _PopupRect.X && x < _PopupRect.Width + _PopupRect.X && y > _PopupRect.Y && y < _PopupRect.Height + _PopupRect.Y) return true;
            } catch (Exception e) {
                SmartUtil.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Sets the position of the popup to be at the bottom right hand corner
        /// </summary>
        private void SetPosition() {
            try {
                // WorkingArea leaves out the taskbar. Adding rect.X and rect.Y keeps the corner
                // right when the taskbar sits on the top or left. For a 0,0,1920,1040 area and a
                // 330x96 form, the location is 1590,944.
                Rectangle rect = Screen.PrimaryScreen.WorkingArea;
                int x = rect.Width - this.Width;
                int y = rect.Height - this.Height;
                this.Location = new Point(x+rect.X, y+rect.Y);
                _PopupRect = new Rectangle(this.Location, this.Size);
            } catch (Exception e) {
                SmartUtil.LogException(e);
            }
        }

        /// <summary>
        /// Initializes the popup
        /// </summary>
        private void Initialize() {
            try {
                this.SetPosition();

                this.button_post.Text = ResourceHelper.STR_POPUP_POST;
                this.Text = ResourceHelper.STR_APPNAME;
                this.Icon = Resources.App;
                // The form starts fully transparent; only _Timer2 raises the opacity, so nothing
                // is visible until a file is taken from the queue.
                this.Opacity = 0;
                this.ShowInTaskbar = false;
                this.TopMost = true;
                this.WindowState = FormWindowState.Normal;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

                System.Drawing.Bitmap bmp = Resources.app_bmp;
                bmp.MakeTransparent(System.Drawing.Color.Magenta);
                this.pictureBox_ezd.Image = bmp;
                this.pictureBox_close.Image = Resources.close2_bmp;

                this.BackgroundImage = Resources.skin_bmp;
                this.BackgroundImageLayout = ImageLayout.Stretch;
                this.label_title.Text = ResourceHelper.STR_APPNAME;
                // Applies the value stored by ShowPostButton, which can be set before the form
                // loads.
                this.button_post.Visible = _ShowPostButton;
            } catch (Exception e) {
                SmartUtil.LogException(e);
            }
        }
        #endregion

        #region Events
        private void TaskbarPopup_Load(object sender, EventArgs e) {
            try {
                Initialize();
                // Only _Timer1 is started here; _Timer2 is just configured and is started by
                // _Timer1_Tick when a file is waiting.
                _Timer1.Interval = INTERVAL_FILECHECK;
                _Timer1.Tick += new EventHandler(_Timer1_Tick);
                _Timer1.Start();

                _Timer2.Interval = INTERVAL_APPEARING;
                _Timer2.Tick += new EventHandler(_Timer2_Tick);
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        private void _Timer1_Tick(object sender, EventArgs e) {
            try {
                // Restores the one-second poll, because CloseCurrentPopUp shortens this interval
                // to 100 ms for a quick recheck.
                _Timer1.Interval = INTERVAL_FILECHECK;
                if (_Files.Count > 0) {
                    this.SetPosition();
                    _CurrentFile = (string)_Files[0];
                    _Files.Remove(_CurrentFile);
                    // Stopping the poll means no second file is taken while a popup is in
                    // progress; _Timer2 restarts it when the cycle ends.
                    _Timer1.Stop();
                    _Timer2.Start();
                }
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        private void _Timer2_Tick(object sender, EventArgs e) {
            try {
                // While the popup is visible and hovered, the tick returns without changing state.
                // It checks again every 3000 ms, so fading starts at the first tick after the
                // cursor leaves.
                if (_PopupState == ePopUpState.VISIBLE && IsMouseOver()) return;

                switch (_PopupState) {
                    // The first tick only sets the text, with opacity still 0; fading starts on
                    // the next tick.
                    case ePopUpState.NONE:
                        _PopupState = ePopUpState.APPEARING;
                        // FileInfo.Name is the last segment of the path, so only the file name
                        // appears in the message.
                        FileInfo fi = new FileInfo(_CurrentFile);
                        string message = String.Format(ResourceHelper.STR_POPUP_MESSAGE, fi.Name);
                        this.label_message.Text = message;
                        _Timer2.Interval = INTERVAL_APPEARING;
                        break;

                    case ePopUpState.APPEARING:
                        if (this.Opacity < 1) {
                            this.Opacity += 0.1;
                        } else {
                            _PopupState = ePopUpState.VISIBLE;
                            _Timer2.Interval = INTERVAL_VISIBLE;
                        }
                        break;

                    case ePopUpState.VISIBLE:
                        _PopupState = ePopUpState.DISAPPEARING;
                        _Timer2.Interval = INTERVAL_DISAPPEARING;
                        break;

                    case ePopUpState.DISAPPEARING:
                        // Each tick lowers opacity by 0.1 until it reaches 0; then the state is
                        // reset and polling resumes at whatever interval _Timer1 last had.
                        if (this.Opacity > 0) {
                            this.Opacity -= 0.1;
                        } else {
                            _PopupState = ePopUpState.NONE;
                            _Timer2.Interval = INTERVAL_APPEARING;
                            _Timer2.Stop();
                            _Timer1.Start();
                        }
                        break;
                }
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Stops the current popup
        /// </summary>
        private void CloseCurrentPopUp() {
            try {
                // Hides the popup at once and resets the cycle. _Timer1 then checks the queue
                // after 100 ms, so the next file can appear quickly.
                this.Opacity = 0;
                _PopupState = ePopUpState.NONE;
                _Timer2.Stop();
                _Timer2.Interval = INTERVAL_APPEARING;
                _Timer1.Interval = INTERVAL_APPEARING;
                _Timer1.Start();
            } catch (Exception e) {
                SmartUtil.LogException(e);
            }
        }
        #endregion

        private void pictureBox_close_MouseEnter(object sender, EventArgs e) {
            try {
                this.pictureBox_close.Image = Resources.close1_bmp;
                this.Cursor = Cursors.Hand;
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e) {
            try {
                this.pictureBox_close.Image = Resources.close2_bmp;
                this.Cursor = Cursors.Default;
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        private void pictureBox_close_Click(object sender, EventArgs e) {
            try {
                CloseCurrentPopUp();
            } catch (Exception ex) {
                SmartUtil.LogException(ex);
            }
        }

        private void button_post_Click(object sender, EventArgs e) {
            try {
                CloseCurrentPopUp();
                // The popup is closed and polling is resumed before the handler runs. Any
                // exception from here is discarded without the logging used elsewhere.
                OnPostClickEvent(_CurrentFile);
            } catch (Exception) {
            }
        }

        private void button_post_MouseEnter(object sender, EventArgs e) {
            this.Cursor = Cursors.Hand;
        }

        private void button_post_MouseLeave(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Gets or sets whether the post button will be visible
        /// </summary>
        public bool ShowPostButton {
            // Initialize applies the stored value on Load, so a value assigned before the form
            // loads is kept.
            set {
                // button_post is created by InitializeComponent in the constructor, so the
                // visibility can be applied right away at any time after construction.
                _ShowPostButton = value;
                this.button_post.Visible = value;
            }
        }
    }
}
