/*
 * A modal message dialog built on SmartForm that copies the standard MessageBox call pattern
 * through static Show overloads. The constructor only stores the message, buttons, icon, default
 * button and owner; the Load handler reads them to size the text panel, attach the owner, build
 * the buttons and set the icon. The Shown handler runs once the auto-sized panels have their real
 * sizes, computes the form's width and height, and centers it on the owner or the screen. Each
 * button keeps its DialogResult in Tag, and a click sets the form's result and closes it, which
 * ends ShowDialog. Most steps catch and log exceptions instead of throwing them to the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;


namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms
{
    public class MessageBoxEx : SmartForm
    {
        /// <summary>
        /// Fixed size of every generated button; the height also serves in the Shown handler as the
        /// vertical gap between the text panel and the button row.
        /// </summary>
        private const int _ButtonWidth = 80;
        private const int _ButtonHeight = 30;
        
        /// <summary>
        /// Width bounds for the auto-sized text panel, set in Load; they replace the designer's
        /// MaximumSize of 300x100.
        /// </summary>
        private const int _PanelMinWidth = 320;
        private const int _PanelMaxWidth = 400;

        private const int _Margin = 3;

        private string _message = String.Empty;
        private MessageBoxButtons _buttons;
        private MessageBoxIcon _icon;
        private MessageBoxDefaultButton _defbutton;
        /// <summary>
        /// When set, the dialog is owned by and centered on this window; when null, it is centered
        /// on the screen's working area.
        /// </summary>
        private IWin32Window _owner;
        
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Main;
        private System.Windows.Forms.Label label_Main;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_buttons;
        private System.Windows.Forms.PictureBox pictureBox_icon;
        private System.Windows.Forms.Label label_separator;
        
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        public MessageBoxEx(String message, String caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner = null)
        {
            try
            {
                // SmartForm's own setup must run first, because the local InitializeComponent
                // configures the title bar and main panel that the base creates.
                base.InitializeComponent();
                this.InitializeComponent();
                // The stored fields below are read only when Load fires during ShowDialog, so
                // assigning them after this subscription is still in time.
                Load += MessageBoxEx_Load;

                _message = message;
                _buttons = buttons;
                _icon = icon;
                _defbutton = defaultButton;
                _owner = owner;

                this.Text = caption;
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the caller may still get a partly initialized
                // form.
                LogWriterFactory.GetLogWriter(String.Empty).LogException(ex);
            }
        }

        // Load Form
        void MessageBoxEx_Load(object sender, EventArgs e)
        {
            try
            {
                Rectangle rect = Screen.FromControl(this).WorkingArea;
                // Caps the text panel at the working-area height minus 120, leaving room for the
                // title bar and buttons; a 1040-pixel-high area gives 920.
                int _maxTextBoxHeight = rect.Height - 120;

                flowLayoutPanel_Main.AutoSize = true;
                flowLayoutPanel_Main.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                flowLayoutPanel_Main.MinimumSize = new Size(_PanelMinWidth, 0);
                // With GrowAndShrink, the panel follows the label's size but stays between 320 and
                // 400 pixels wide and no taller than the cap above.
                flowLayoutPanel_Main.MaximumSize = new Size(_PanelMaxWidth, _maxTextBoxHeight);
                // The designer gives both panels a FixedSingle border; it is turned off here at
                // runtime.
                flowLayoutPanel_Main.BorderStyle = BorderStyle.None;

                flowLayoutPanel_buttons.AutoSize = true;
                flowLayoutPanel_buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                flowLayoutPanel_buttons.BorderStyle = BorderStyle.None;

                label_Main.Text = _message;

                StartPosition =  (_owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen);

                try
                {
                    if (_owner != null)
                    {
                        // Any failure here, such as an InvalidCastException when the handle
                        // belongs to a control that is not a Form, is swallowed and the dialog
                        // shows without an Owner.
                        Owner = (Form)Form.FromHandle(_owner.Handle);
                    }
                }
                catch (Exception)
                { 
                }

                // Final sizing waits for Shown, because the auto-sized panel sizes are only
                // reliable once the form is on screen.
                this.Shown += MessageBoxEx_Shown;

                createButtons(_buttons, _defbutton);

                setIcon();

                this.SetTopLevel(true);
                // Pushes the dialog to the top and gives its window handle focus, so it does not
                // open behind other windows.
                Display.SetFocus(this.Handle);
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(String.Empty).LogException(ex);
            }
        }

        private void setIcon()
        {
            // MessageBoxIcon members share values (Warning with Exclamation, Hand and Stop with
            // Error, Asterisk with Information), so those aliases match here too; None leaves the
            // 32x32 box empty, but its space stays.
            switch (_icon)
            {
                case MessageBoxIcon.Exclamation:
                    pictureBox_icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    pictureBox_icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    pictureBox_icon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Information:
                    pictureBox_icon.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
        }

        // Resize Form
        void MessageBoxEx_Shown(object sender, EventArgs e)
        {
            try
            {
                // The right edge of the text panel plus 9 pixels gives the form width; a panel at
                // X 41 that is 320 wide yields 370.
                this.Width = flowLayoutPanel_Main.Location.X + flowLayoutPanel_Main.Width + 9;
                
                // Reposition flowLayoutPanel_Main Vertically
                if (flowLayoutPanel_Main.Height < pictureBox_icon.Height)
                {
                    // Centers short text against the 32-pixel icon: a panel 20 high at Y 38 moves
                    // to 38 + (32 - 20) / 2 = 44.
                    flowLayoutPanel_Main.Location = new Point(flowLayoutPanel_Main.Location.X, (flowLayoutPanel_Main.Location.Y + ((pictureBox_icon.Height - flowLayoutPanel_Main.Height) / 2)));
                }

                // The button row starts one button height below the text panel; continuing the
                // example above, 44 + 20 + 30 = 94.
                int _mainHeight = flowLayoutPanel_Main.Location.Y + flowLayoutPanel_Main.Height + _ButtonHeight;
                // Reposition flowLayoutPanel_buttons
                int x = ((this.Width - flowLayoutPanel_buttons.Width) / 2);
                flowLayoutPanel_buttons.Location = new Point(x, _mainHeight);
                
                // Reposition label_separator
                label_separator.Location = new Point(label_separator.Location.X, flowLayoutPanel_buttons.Location.Y - 6);

                // Set MessageBox Height
                this.Height = flowLayoutPanel_buttons.Location.Y + flowLayoutPanel_buttons.Height + 6;

                // Centering needs the final Width and Height, so it runs only after both are set
                // above.
                RepositionWindow();
                this.SetTopLevel(true);
                Display.SetFocus(this.Handle);
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(String.Empty).LogException(ex);
            }
        }
        // End Resize Form

        // Create and set buttons
        private void createButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            try
            {
                // Holds the button that Esc triggers: Cancel where there is one, No for YesNo,
                // Ignore for AbortRetryIgnore, and OK for the single OK button, so Esc then
                // returns OK.
                Button cancelButton = null;

                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                        cancelButton = null;
                        cancelButton = getButton("OK", DialogResult.OK);
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                    case MessageBoxButtons.OKCancel:
                        cancelButton = null;
                        cancelButton = getButton("Cancel", DialogResult.Cancel);
                        flowLayoutPanel_buttons.Controls.Add(getButton("OK", DialogResult.OK));
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                    case MessageBoxButtons.YesNo:
                        cancelButton = null;		// it could close the msgbox when the user presses [Esc]
                        cancelButton = getButton("No", DialogResult.No);
                        flowLayoutPanel_buttons.Controls.Add(getButton("Yes", DialogResult.Yes));
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        cancelButton = null;
                        cancelButton = getButton("Cancel", DialogResult.Cancel);
                        flowLayoutPanel_buttons.Controls.Add(getButton("Yes", DialogResult.Yes));
                        flowLayoutPanel_buttons.Controls.Add(getButton("No", DialogResult.No));
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                    case MessageBoxButtons.RetryCancel:
                        cancelButton = null;
                        cancelButton = getButton("Cancel", DialogResult.Cancel);
                        flowLayoutPanel_buttons.Controls.Add(getButton("Retry", DialogResult.Retry));
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        cancelButton = null;
                        cancelButton = getButton("Ignore", DialogResult.Ignore);
                        flowLayoutPanel_buttons.Controls.Add(getButton("Abort", DialogResult.Abort));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Retry", DialogResult.Retry));
                        flowLayoutPanel_buttons.Controls.Add(cancelButton);
                        break;
                }

                if (cancelButton != null)
                {
                    CancelButton = cancelButton;
                }
                // The order buttons are added in matches Button1, Button2 and Button3. A default
                // beyond the button count, such as Button3 with OKCancel, sets no AcceptButton.
                if (_defbutton == MessageBoxDefaultButton.Button1)
                {
                    AcceptButton = flowLayoutPanel_buttons.Controls[0] as Button;
                }
                else if (_defbutton == MessageBoxDefaultButton.Button2 && flowLayoutPanel_buttons.Controls.Count >= 2)
                {
                    AcceptButton = flowLayoutPanel_buttons.Controls[1] as Button;
                }
                else if (_defbutton == MessageBoxDefaultButton.Button3 && flowLayoutPanel_buttons.Controls.Count >= 3)
                {
                    AcceptButton = flowLayoutPanel_buttons.Controls[2] as Button;
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(String.Empty).LogException(ex);
            }
        }

        // Create a button
        private Button getButton(String text, DialogResult dialogresult)
        {
            // Tag carries the result that button_Click reads back; the flat style and system
            // colors give every button the same look.
            var btn = new Button
            {
                Text = text,
                Size = new Size(_ButtonWidth, _ButtonHeight),
                ForeColor = SystemColors.ButtonHighlight,
                BackColor = SystemColors.GrayText,
                FlatStyle = FlatStyle.Flat,
                Tag = dialogresult,
                UseVisualStyleBackColor = false,
            };

            btn.Click += button_Click;
            return btn;
        }

        // Button event
        private void button_Click(object sender, EventArgs e)
        {
            // Unboxes the DialogResult stored in Tag; only buttons made by getButton are wired to
            // this handler.
            this.DialogResult = (DialogResult)(sender as Button).Tag;
            this.Close();
        }

        // Resize Window Location
        private void RepositionWindow()
        {
            try
            {
                if (_owner != null)
                {
                    // Centers on the owner's bounds; the Math.Max and Math.Min choice depends on
                    // which window is wider.
                    Rectangle theBoundsOfTheForm = Form.FromHandle(_owner.Handle).Bounds;

                    this.Location = new Point
                    {
                        X = theBoundsOfTheForm.Width > this.Width ? Math.Max(theBoundsOfTheForm.X, theBoundsOfTheForm.X + (theBoundsOfTheForm.Width - this.Width) / 2)
                                                : Math.Min(theBoundsOfTheForm.X, theBoundsOfTheForm.X + (theBoundsOfTheForm.Width - this.Width) / 2),
                        Y = Math.Max(theBoundsOfTheForm.Y, theBoundsOfTheForm.Y + (theBoundsOfTheForm.Height - this.Height) / 2)
                    };
                }
                else
                {
                    Rectangle screenRect = Screen.FromControl(this).WorkingArea;
                    this.Location = new Point
                    {
                        X = Math.Max(screenRect.X, screenRect.X + (screenRect.Width - this.Width) / 2),
                        Y = Math.Max(screenRect.Y, screenRect.Y + (screenRect.Height - this.Height) / 2)
                    };
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(String.Empty).LogException(ex);
            }
        }

        // Show the dialog
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner = null)
        {
            MessageBoxEx msgbox = new MessageBoxEx(message, caption, buttons, icon, defaultButton, owner);

            // Blocks until a button or Esc sets DialogResult.
            return msgbox.ShowDialog();
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None, IWin32Window owner = null)
        {
            // Uses the first button as the default.
            return Show(message, caption, buttons, icon, MessageBoxDefaultButton.Button1, owner);
        }

        public static DialogResult Show(string message, string caption="", IWin32Window owner = null)
        {
            // Shows a single OK button with no icon.
            return Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer components before the base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the panels, label, icon and separator. Load and Shown later override
        /// the borders, panel sizes, label text and positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel_Main = new System.Windows.Forms.FlowLayoutPanel();
            this.label_Main = new System.Windows.Forms.Label();
            this.flowLayoutPanel_buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox_icon = new System.Windows.Forms.PictureBox();
            this.label_separator = new System.Windows.Forms.Label();
            this.__smartform_panel_titlebar.SuspendLayout();
            this.__smartform_panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).BeginInit();
            this.flowLayoutPanel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // __smartform_panel_titlebar
            // 
            this.__smartform_panel_titlebar.Location = new System.Drawing.Point(1, 1);
            this.__smartform_panel_titlebar.Size = new System.Drawing.Size(341, 32);
            // 
            // __smartform_panel_main
            // 
            this.__smartform_panel_main.Controls.Add(this.label_separator);
            this.__smartform_panel_main.Controls.Add(this.pictureBox_icon);
            this.__smartform_panel_main.Controls.Add(this.flowLayoutPanel_buttons);
            this.__smartform_panel_main.Controls.Add(this.flowLayoutPanel_Main);
            this.__smartform_panel_main.Size = new System.Drawing.Size(341, 183);
            // 
            // __smartform_picturebox_close
            // 
            this.__smartform_picturebox_close.Location = new System.Drawing.Point(309, 0);
            // 
            // __smartform_label_title
            // 
            this.__smartform_label_title.Size = new System.Drawing.Size(341, 32);
            this.__smartform_label_title.Text = "SmartOffice";
            // 
            // flowLayoutPanel_Main
            // 
            this.flowLayoutPanel_Main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel_Main.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel_Main.Controls.Add(this.label_Main);
            this.flowLayoutPanel_Main.Location = new System.Drawing.Point(41, 38);
            this.flowLayoutPanel_Main.MaximumSize = new System.Drawing.Size(300, 100);
            this.flowLayoutPanel_Main.Name = "flowLayoutPanel_Main";
            this.flowLayoutPanel_Main.Size = new System.Drawing.Size(259, 64);
            this.flowLayoutPanel_Main.TabIndex = 0;
            // 
            // label_Main
            // 
            this.label_Main.AutoSize = true;
            this.label_Main.Location = new System.Drawing.Point(3, 0);
            this.label_Main.Name = "label_Main";
            this.label_Main.Size = new System.Drawing.Size(74, 13);
            this.label_Main.TabIndex = 0;
            this.label_Main.Text = "Text Message";
            // 
            // flowLayoutPanel_buttons
            // 
            this.flowLayoutPanel_buttons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel_buttons.Location = new System.Drawing.Point(41, 116);
            this.flowLayoutPanel_buttons.Name = "flowLayoutPanel_buttons";
            this.flowLayoutPanel_buttons.Size = new System.Drawing.Size(259, 57);
            this.flowLayoutPanel_buttons.TabIndex = 1;
            // 
            // pictureBox_icon
            // 
            this.pictureBox_icon.Location = new System.Drawing.Point(3, 38);
            this.pictureBox_icon.Name = "pictureBox_icon";
            this.pictureBox_icon.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_icon.TabIndex = 2;
            this.pictureBox_icon.TabStop = false;
            // 
            // label_separator
            // 
            this.label_separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_separator.Location = new System.Drawing.Point(3, 106);
            this.label_separator.Name = "label_separator";
            this.label_separator.Size = new System.Drawing.Size(335, 2);
            this.label_separator.TabIndex = 3;
            // 
            // MessageBoxEx
            // 
            this.ClientSize = new System.Drawing.Size(343, 185);
            this.Name = "MessageBoxEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice";
            this.__smartform_panel_titlebar.ResumeLayout(false);
            this.__smartform_panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).EndInit();
            this.flowLayoutPanel_Main.ResumeLayout(false);
            this.flowLayoutPanel_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_icon)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
