using System;
using System.Windows.Forms;
using System.Drawing;


namespace Tortaza.SmartOffice.Client.SmartBinderPro {
    /// <summary>
    /// Layout is fixed in two passes: Load fills in content, and Shown reads the resulting control
    /// sizes to size and place the window.
    /// </summary>
    public class MessageBoxEx : SmartForm {
        const int _ButtonWidth = 80;
        const int _ButtonHeight = 30;

        /// <summary>
        /// Bounds applied in Load to the auto-sized message panel, so wrapping keeps it between 320
        /// and 400 pixels wide.
        /// </summary>
        const int _PanelMinWidth = 320;
        const int _PanelMaxWidth = 400;

        const int _Margin = 3;

        string _message = string.Empty;
        MessageBoxButtons _buttons;
        MessageBoxIcon _icon;
        MessageBoxDefaultButton _defbutton;

        /// <summary>
        /// Used both to pick a start position and to center the dialog over the owner's bounds in
        /// RepositionWindow.
        /// </summary>
        IWin32Window _owner;

        System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel_Main;
        private Label label_Main;
        private FlowLayoutPanel flowLayoutPanel_buttons;
        private PictureBox pictureBox_icon;
        private Label label_separator;

        public MessageBoxEx(string message,string caption,MessageBoxButtons buttons,
                            MessageBoxIcon icon,MessageBoxDefaultButton defaultButton, IWin32Window owner = null) {
            try {
                // The base designer setup runs first, ahead of this class's own, which adjusts the
                // inherited __smartform_ controls.
                base.InitializeComponent();
                InitializeComponent();
                // Building controls is deferred to Load; the constructor only records the
                // arguments it is given.
                this.Load += MessageBoxEx_Load;

                _message = message;
                _buttons = buttons;
                _icon = icon;
                _defbutton = defaultButton;
                _owner = owner;

                this.Text = caption;
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }

        private void MessageBoxEx_Load(object sender, EventArgs e) {

            try {

                var resolution = Screen.FromControl(this).WorkingArea;
                // Keeps the message panel 120 pixels shorter than the screen's working area, so a
                // long message cannot push the buttons off screen.
                int maxHeight = resolution.Height - 120;


                // These settings replace the designer's 300x100 maximum size and FixedSingle
                // borders on both panels.
                flowLayoutPanel_Main.AutoSize = true;
                flowLayoutPanel_Main.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                flowLayoutPanel_Main.MinimumSize = new Size(_PanelMinWidth, 0);
                flowLayoutPanel_Main.MaximumSize = new Size(_PanelMaxWidth, maxHeight);
                flowLayoutPanel_Main.BorderStyle = BorderStyle.None;

                flowLayoutPanel_buttons.AutoSize = true;
                flowLayoutPanel_buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                flowLayoutPanel_buttons.BorderStyle = BorderStyle.None;

                label_Main.Text = _message;
                this.StartPosition = _owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

                try {
                    if (_owner != null) {
                        // Control.FromHandle gives null for a window that is not a managed
                        // control, and the cast fails for a control that is not a Form. The empty
                        // catch then leaves Owner unset, and the dialog still shows.
                        this.Owner = (Form)Control.FromHandle(_owner.Handle);
                    }
                } catch (Exception) {
                }

                // Hooked here rather than in the constructor, so the layout pass in Shown sees the
                // buttons and text added below.
                this.Shown += MessageBoxEx_Shown;

                createButtons(_buttons, _defbutton);

                setIcon();

                this.SetTopLevel(true);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }

        }
        void setIcon() {
            // Any other value, including None, leaves the picture box empty, though it keeps its
            // 32x32 place in the layout.
            switch (_icon) {
                case MessageBoxIcon.Warning:
                    pictureBox_icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    pictureBox_icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Information:

                    pictureBox_icon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    pictureBox_icon.Image = SystemIcons.Question.ToBitmap();
                    break;
            }
        }

        private void MessageBoxEx_Shown(object sender, EventArgs e) {

            try {

                // Width follows the auto-sized message panel plus a 9 pixel right margin; for
                // example, a panel at X 41 and 320 wide gives 41 + 320 + 9 = 370.
                this.Width = flowLayoutPanel_Main.Location.X + flowLayoutPanel_Main.Width + 9;

                // A short message is centered vertically beside the 32 pixel icon; a 13 pixel
                // panel moves down by (32 - 13) / 2 = 9 pixels, using integer division.
                if (flowLayoutPanel_Main.Height < pictureBox_icon.Height) {
                    flowLayoutPanel_Main.Location = new Point(flowLayoutPanel_Main.Location.X, flowLayoutPanel_Main.Location.Y + ((pictureBox_icon.Height - flowLayoutPanel_Main.Height) / 2));
                }


                // The button height doubles as the gap between the message and the button row.
                int y = flowLayoutPanel_Main.Location.Y + flowLayoutPanel_Main.Height + _ButtonHeight;
                int x = (this.Width - flowLayoutPanel_buttons.Width) / 2;

                flowLayoutPanel_buttons.Location = new Point(x, y);

                // The separator sits 6 pixels above the button row, and the window ends 6 pixels
                // below it.
                label_separator.Location = new Point(label_separator.Location.X, flowLayoutPanel_buttons.Location.Y - 6);

                this.Height = flowLayoutPanel_buttons.Location.Y + flowLayoutPanel_buttons.Height + 6;

                // Runs after Width and Height are final, because the centering math uses them.
                RepositionWindow();

                this.SetTopLevel(true);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }


        void createButtons(MessageBoxButtons buttons,MessageBoxDefaultButton defaultButton) {

            try {
                // Buttons are added left to right, and MessageBoxDefaultButton indexes this order,
                // so Button2 of YesNoCancel is No.
                switch (buttons) {
                    case MessageBoxButtons.OK:
                        flowLayoutPanel_buttons.Controls.Add(getButton("OK", DialogResult.OK));
                        break;
                    case MessageBoxButtons.OKCancel:
                        flowLayoutPanel_buttons.Controls.Add(getButton("OK", DialogResult.OK));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Cancel", DialogResult.Cancel));
                        break;
                    case MessageBoxButtons.YesNo:
                        flowLayoutPanel_buttons.Controls.Add(getButton("Yes", DialogResult.Yes));
                        flowLayoutPanel_buttons.Controls.Add(getButton("No", DialogResult.No));
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        flowLayoutPanel_buttons.Controls.Add(getButton("Yes", DialogResult.Yes));
                        flowLayoutPanel_buttons.Controls.Add(getButton("No", DialogResult.No));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Cancel", DialogResult.Cancel));
                        break;
                    case MessageBoxButtons.RetryCancel:
                        flowLayoutPanel_buttons.Controls.Add(getButton("Retry", DialogResult.Retry));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Cancel", DialogResult.Cancel));
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        flowLayoutPanel_buttons.Controls.Add(getButton("Abort", DialogResult.Abort));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Retry", DialogResult.Retry));
                        flowLayoutPanel_buttons.Controls.Add(getButton("Ignore", DialogResult.Ignore));
                        break;

                }

                switch (defaultButton) {
                    case MessageBoxDefaultButton.Button1:
                        base.AcceptButton = flowLayoutPanel_buttons.Controls[0] as Button;
                        break;
                    case MessageBoxDefaultButton.Button2:
                        // If the requested default is past the last button, as with Button3 on
                        // OKCancel, AcceptButton stays unset and Enter selects nothing.
                        if (flowLayoutPanel_buttons.Controls.Count >= 2) {
                            base.AcceptButton = flowLayoutPanel_buttons.Controls[1] as Button;
                        }
                        break;
                    case MessageBoxDefaultButton.Button3:
                        if (flowLayoutPanel_buttons.Controls.Count >= 3) {
                            base.AcceptButton = flowLayoutPanel_buttons.Controls[2] as Button;
                        }
                        break;
                }


            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }

        Button getButton(string text,DialogResult dialogresult) {

            var btn = new System.Windows.Forms.Button {
                Text = text,
                Size = new Size(_ButtonWidth, _ButtonHeight),
                ForeColor = System.Drawing.SystemColors.ButtonHighlight,
                BackColor = System.Drawing.SystemColors.GrayText,
                FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                Tag = dialogresult,
                UseVisualStyleBackColor = false,
            };

            btn.Click += button_Click;
            return btn;
            
        }

        private void button_Click(object sender, EventArgs e) {

            // The result set here is what ShowDialog returns to the Show caller.
            this.DialogResult = (DialogResult)((sender as Button).Tag);
            this.Close();
        }

        void RepositionWindow() {
            try {
                if (_owner != null) {
                    var ownerrect = System.Windows.Forms.Control.FromHandle(_owner.Handle).Bounds;

                    // Centers horizontally over the owner in both branches, since the negative
                    // half difference of a narrow owner is added either way. For example, an owner
                    // at X 100 and 300 wide with a 400 wide dialog gives 100 + (-50) = 50. The Max
                    // on Y keeps the dialog's top from rising above the owner's top.
                    Location = new Point() {
                        X = ownerrect.Width > this.Width
                            ? Math.Max(ownerrect.X, ownerrect.X + (ownerrect.Width - this.Width) / 2)
                            : Math.Min(ownerrect.X, ownerrect.X + (ownerrect.Width - this.Width) / 2),
                        Y = Math.Max(ownerrect.Y, ownerrect.Y + (ownerrect.Height - this.Height) / 2)
                    };
                } else {
                    // Without an owner, the dialog is centered on the working area of its screen,
                    // clamped so it never starts left of or above that area.
                    var resolution = Screen.FromControl(this).WorkingArea;
                    Location = new Point() {
                        X = Math.Max(resolution.X, resolution.X + (resolution.Width - this.Width) / 2),
                        Y = Math.Max(resolution.Y, resolution.Y + (resolution.Height - this.Height) / 2)
                    };
                }
            } catch (Exception Ex) {
                Util.LogException(Ex);
            }
        }

        #region "SHOW"
        public static DialogResult Show(string message,string caption,MessageBoxButtons buttons,
                                        MessageBoxIcon icon,MessageBoxDefaultButton defaultButton,IWin32Window owner = null) {
            // Called before the dialog is built, so every overload runs it, since the shorter ones
            // forward here.
            Tortaza.SmartOffice.Client.SmartBinderPro.Util.ProgressBar.End();
            MessageBoxEx mb = new MessageBoxEx(message, caption, buttons, icon, defaultButton, owner);
            // Blocks until the dialog closes, and ShowDialog returns Cancel if it is closed
            // without a button.
            return mb.ShowDialog();
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon = MessageBoxIcon.None,IWin32Window owner = null) {

            // Uses the first button as the default.
            return Show(message, caption, buttons, icon, MessageBoxDefaultButton.Button1, owner);
        }

        public static DialogResult Show(string message, string caption = "", IWin32Window owner = null) {
            // The minimal form: a single OK button, no icon and an empty caption unless one is
            // given.
            return Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }
        #endregion


        #region "INITIALIZATION"
        /// <summary>
        /// Disposes the designer container, if there is one, before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets the designer layout. Load overrides its panel sizes and borders, and Shown
        /// overrides its positions, so these values only matter before the dialog appears.
        /// </summary>
        private void InitializeComponent() {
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
            this.__smartform_panel_titlebar.ResumeLayout(false);
            this.__smartform_panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).EndInit();
            this.flowLayoutPanel_Main.ResumeLayout(false);
            this.flowLayoutPanel_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_icon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
