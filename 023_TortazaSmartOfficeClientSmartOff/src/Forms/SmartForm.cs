/*
 * Builds a borderless window with its own title bar: a colored panel at the top holds the caption
 * label and a close box, and a main panel fills the rest. The constructor wires the events.
 * Dragging the bar or the label moves the form through a caption-click message to Windows, the
 * close box swaps icons on hover and closes the form on click, and activation changes the bar's
 * color. Controls added through the Controls property are rerouted into the main panel by a nested
 * collection that finds that panel by its name, so the "__smartform_" names and those checks must
 * stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms
{
    [ComVisible(false)]
    public class SmartForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caption lives in two places: reads come from the title label, and writes update both
        /// the label and the window's own text.
        /// </summary>
        public override string Text
        {
            get
            {
                return __smartform_label_title.Text;
            }
            set 
            {
                __smartform_label_title.Text = value;
                base.Text = value;
            }
        }
        /// <summary>
        /// Hides the base property: reads always give None, and any assigned value is ignored in
        /// favor of None, so only the drawn frame surrounds the form.
        /// </summary>
        public FormBorderStyle FormBorderStyle
        {
            get
            {
                return FormBorderStyle.None;
            }
            set
            {
                base.FormBorderStyle = FormBorderStyle.None;
            }
        }
        /// <summary>
        /// Hides Form.Controls with a collection made on first read; only access through a
        /// SmartForm-typed reference gets it, while access through Control or Form references, and
        /// base.Controls here, reaches the form's original collection.
        /// </summary>
        public Control.ControlCollection Controls
        {
            get
            {
                if (_CustomControlCollection == null)
                {
                    _CustomControlCollection = new CustomControlCollection(this);
                }
                return _CustomControlCollection;
            }
        }
        
        private CustomControlCollection _CustomControlCollection;            
        /// <summary>
        /// Shared by the constructor and InitializeComponent; the black back color with one pixel
        /// of padding leaves a 1-pixel black line around the docked panels, which acts as the
        /// window frame.
        /// </summary>
        private void InitBase()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            base.BackColor = Color.Black;
            Padding = new System.Windows.Forms.Padding(1);
            this.Icon = _Logo;
            base.Text = _Text;
        }

        /// <summary>
        /// Active and paler inactive title bar colors, switched by SmartForm_Activated and
        /// SmartForm_Deactivate.
        /// </summary>
        private Color _ColorActiveTitle = Color.FromArgb(10, 156, 223);
        private Color _ColorDeActiveTitle = Color.FromArgb(180, 224, 244);
        /// <summary>
        /// Normal and hovered close box icons, turned into a new bitmap on every mouse enter and
        /// leave.
        /// </summary>
        private Icon _CloseStandard = Resources.cross1;
        private Icon _CloseHighlight = Resources.cross2;
        private Icon _Logo = Resources.tortaza_logo;private string _Text ="SmartOfficeClientLib.Forms";
        /// <summary>
        /// Protected so derived forms can reach these parts; only the two panels' names start with
        /// "__smartform_", which CustomControlCollection.Add checks.
        /// </summary>
        protected Panel __smartform_panel_titlebar = new Panel();
        protected Panel __smartform_panel_main = new Panel();
        protected PictureBox __smartform_picturebox_close = new PictureBox();
        protected Label __smartform_label_title = new Label();
        /// <summary>
        /// Layout is suspended on the form and both panels while they are set up, then resumed at
        /// the end; an exception is logged and leaves the form partly built instead of failing
        /// construction.
        /// </summary>
        public SmartForm()
        {
            try
            {
                SuspendLayout();
                InitBase();

                #region __smartform_panel_titlebar
                __smartform_panel_titlebar.SuspendLayout();
                __smartform_panel_titlebar.BackColor = _ColorActiveTitle;
                __smartform_panel_titlebar.Dock = System.Windows.Forms.DockStyle.Top;
                __smartform_panel_titlebar.Location = new System.Drawing.Point(0, 0);
                __smartform_panel_titlebar.Name = "__smartform_panel_titlebar";
                __smartform_panel_titlebar.Size = new System.Drawing.Size(100, 32);
                __smartform_panel_titlebar.TabStop = false;
                __smartform_panel_titlebar.MouseDown += panel_titlebar_MouseDown;
                #endregion

                #region __smartform_panel_main
                __smartform_panel_main.SuspendLayout();
                __smartform_panel_main.BackColor = System.Drawing.SystemColors.Control;
                __smartform_panel_main.Dock = System.Windows.Forms.DockStyle.Fill;
                __smartform_panel_main.Location = new System.Drawing.Point(0, 0);
                __smartform_panel_main.Name = "__smartform_panel_main";
                __smartform_panel_main.Size = new System.Drawing.Size(100, 30);
                __smartform_panel_main.TabStop = false;
                #endregion

                #region __smartform_picturebox_close
                // Setting Parent puts the close box on the title bar directly, without going
                // through the rerouting collection.
                __smartform_picturebox_close.Parent = __smartform_panel_titlebar;
                __smartform_picturebox_close.Dock = DockStyle.Right;
                __smartform_picturebox_close.Name = "__picturebox_close";
                __smartform_picturebox_close.Size = new System.Drawing.Size(32, 32);
                __smartform_picturebox_close.TabStop = false;
                __smartform_picturebox_close.SizeMode = PictureBoxSizeMode.CenterImage;
                __smartform_picturebox_close.Image = IconToBitmap(_CloseStandard);
                __smartform_picturebox_close.MouseEnter += picturebox_close_MouseEnter;
                __smartform_picturebox_close.MouseLeave += picturebox_close_MouseLeave;
                __smartform_picturebox_close.MouseClick += picturebox_close_MouseClick;
                // The Resize handler snaps the box back to 32 × 32 whenever docking or layout
                // changes its size.
                __smartform_picturebox_close.Resize += picturebox_close_Resize;
                #endregion

                #region __smartform_label_title
                // Uses the label's default height, read before the 12-point font is set: with a
                // 23-pixel label, (32 − 23) / 2 + 2 = 4 + 2 = 6 pixels of top padding.
                int padding = (__smartform_panel_titlebar.Height - __smartform_label_title.Height) / 2 + 2;
                __smartform_label_title.Font = new System.Drawing.Font(__smartform_label_title.Font.FontFamily, 12f);
                __smartform_label_title.Padding = new Padding(5, padding, 0, 0);
                // Docking runs from the last child added to the first, so the label docks Fill
                // across the whole title bar and the close box lies over its right end.
                __smartform_label_title.Parent = __smartform_panel_titlebar;
                __smartform_label_title.Dock = DockStyle.Fill;
                __smartform_label_title.Name = "__label_title";
                __smartform_label_title.Text = _Text;
                __smartform_label_title.TabStop = false;__smartform_label_title.MouseDown += panel_titlebar_MouseDown;
                #endregion

                Activated += SmartForm_Activated;
                Deactivate += SmartForm_Deactivate;

                // base.Controls is the form's original collection, so the two panels land on the
                // form itself.
                base.Controls.Add(__smartform_panel_titlebar);
                // Added after the title bar, so the Fill panel docks first and spans the whole client
                // area; the title bar lies over its top, and the forms built on SmartForm place their
                // content below it (MessageBoxEx, 011's Form_Main).
                base.Controls.Add(__smartform_panel_main);

                __smartform_panel_titlebar.ResumeLayout(false);
                __smartform_panel_main.ResumeLayout(false);
                this.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
            }
        }
        /// <summary>
        /// 캡션 컨트롤 이동을 위해 사용되는 API
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Flags ORed into CreateParams: WS_MINIMIZEBOX is a window style, and CS_DBLCLKS is a
        /// class style that has Windows send double-click messages.
        /// </summary>
        private const int WS_MINIMIZEBOX = 0x00020000;  // Winuser.h
        private const int CS_DBLCLKS = 0x8;

        /// <summary>
        /// Reruns InitBase, which resets base.Text to _Text but leaves the title label alone, so
        /// the two captions can differ afterwards.
        /// </summary>
        public void InitializeComponent()
        {
            this.InitBase();
        }

        /// <summary>
        /// Draws the icon at its own size onto a new transparent bitmap; if drawing fails, the
        /// exception is logged and the blank bitmap is still returned.
        /// </summary>
        private Bitmap IconToBitmap(Icon icon)
        {
            Bitmap bitmap = new Bitmap(icon.Width, icon.Height);
            try
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);
                    g.DrawIcon(icon, new Rectangle(0, 0, icon.Width, icon.Height));
                }
            }
            catch(Exception ex)
            {
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
            }
            return bitmap;
        }

        private void picturebox_close_Resize(object sender, EventArgs e)
        {
            __smartform_picturebox_close.Size = new Size(32, 32);
        }

        /// <summary>
        /// Any mouse button on the close box closes the form.
        /// </summary>
        private void picturebox_close_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void picturebox_close_MouseLeave(object sender, EventArgs e)
        {
            __smartform_picturebox_close.Image = IconToBitmap(_CloseStandard);
        }

        private void picturebox_close_MouseEnter(object sender, EventArgs e)
        {
            __smartform_picturebox_close.Image = IconToBitmap(_CloseHighlight);
        }

        private void SmartForm_Deactivate(object sender, EventArgs e)
        {
            // Refresh repaints the bar with the new color at once.
            __smartform_panel_titlebar.BackColor = _ColorDeActiveTitle;
            Refresh();
        }

        private void SmartForm_Activated(object sender, EventArgs e)
        {
            __smartform_panel_titlebar.BackColor = _ColorActiveTitle;
            Refresh();
        }

        /// <summary>
        /// Releasing capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the
        /// press as one on a system title bar and run its own move loop; only the left button
        /// starts a drag, and exceptions are dropped.
        /// </summary>
        private void panel_titlebar_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public class CustomControlCollection : Control.ControlCollection
        {
            public CustomControlCollection(Control owner) : base(owner) 
            {
                
            }
            /// <summary>
            /// Owner.Controls is read through a Control reference, so it is the form's original
            /// collection. If no panel named "__smartform_panel_main" is found there, the control
            /// is added nowhere and nothing is reported.
            /// </summary>
            public override void Add(Control value)
            {
                if(value.Name.StartsWith("__smartform_"))
                {
                    base.Add(value);
                    return;
                }
                foreach (Control control in this.Owner.Controls)
                {
                    if (control is Panel && control.Name == "__smartform_panel_main")
                    {
                        control.Controls.Add(value);
                        return;
                    }
                }
            }
            /// <summary>
            /// Removes only controls held by the main panel; controls placed directly on the form
            /// stay where they are.
            /// </summary>
            public override void Remove(Control value)
            {
                foreach (Control control in this.Owner.Controls)
                {
                    if (control is Panel && control.Name == "__smartform_panel_main" && control.Controls.Contains(value))
                    {
                        control.Controls.Remove(value);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Read when the window handle is created, so these styles apply from that point on.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style | WS_MINIMIZEBOX;  // 최소화 가능하게 스타일 추가
                cp.ClassStyle = cp.ClassStyle | CS_DBLCLKS;
                return cp;
            }
        }
    }
}
