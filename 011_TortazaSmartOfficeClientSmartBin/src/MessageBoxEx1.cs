/*
 * A custom modal message box built on SmartForm: a static Show call constructs it and blocks in
 * ShowDialog until one of its generated buttons is clicked, then returns that button's
 * DialogResult. The constructor only stores the message, buttons, icon, default button and owner.
 * The Load handler applies them: it sets up the auto-sizing panels, adds the buttons and the icon,
 * and attaches the owner. The Shown handler runs after those panels have sized themselves; it
 * derives the window's width and height from them, places the button row and the separator, and
 * then centres the window. Each click also saves the "do not show" checkbox state under a fixed
 * dialog id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;
using System.Drawing.Printing;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    public class MessageBoxEx1 : SmartForm
    {
        private string _message = string.Empty;
        /// <summary>
        /// Fixed size of each generated button; the height also serves as the vertical gap between
        /// the message panel and the button row in MessageBoxEx_Shown.
        /// </summary>
        private const int _ButtonWidth = 80;
        private const int _ButtonHeight = 30;
        /// <summary>
        /// Width bounds for the message panel, applied at Load; they replace the designer's 300x100
        /// maximum.
        /// </summary>
        private const int _PanelMinWidth = 320;
        private const int _PanelMaxWidth = 400;
        private const int _Margin = 3;
        /// <summary>
        /// Key under which button_Click stores the checkbox state through Util.WriteDialogSettings.
        /// </summary>
        private const string _FormId = "SbHideCompleteMsg";
        private MessageBoxButtons _buttons;
        private MessageBoxIcon _icon;
        private MessageBoxDefaultButton _defbutton;
        /// <summary>
        /// Used twice: to set the modal Owner during Load, and to centre the window over the
        /// owner's bounds in RepositionWindow.
        /// </summary>
        private IWin32Window _owner;

        #region class constructors
        public MessageBoxEx1(string message, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner = null)
        {

            try
            {
                // Runs before the form's own InitializeComponent, whose code suspends layout on
                // the inherited __smartform_ panels and adds controls to them.
                base.InitializeComponent();
                InitializeComponent();
                // Only stored values are assigned here; building buttons and icon is deferred to
                // Load, after the fields below are set.
                this.Load += new EventHandler(MessageBoxEx_Load);

                this._message = message;
                this._buttons = buttons;
                this._icon = icon;
                this._defbutton = defaultButton;
                this._owner = owner;
                this.Text = caption;
            }
            catch (Exception ex)
            {
                // A failure is logged and the caller still receives the form, possibly only partly
                // initialised.
                Util.LogException(ex);
            }
        }
        #endregion class constructors

        /// <summary>
        /// load event for the MessageBoxEx 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBoxEx_Load(object sender, EventArgs e)
        {
            try
            {
                Rectangle r = Screen.FromControl(this).WorkingArea;
                // Panel height is capped at the screen's working area minus 120 pixels; e.g. a
                // 1040-pixel working area gives a 920-pixel cap.
                int maxHeight = (r.Height) - (120);

                // These settings replace the designer's FixedSingle borders and its 300x100
                // maximum size.
                this.flowLayoutPanel_Main.AutoSize = true;
                this.flowLayoutPanel_Main.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.flowLayoutPanel_Main.MinimumSize = new System.Drawing.Size(_PanelMinWidth, 0);
                this.flowLayoutPanel_Main.MaximumSize = new System.Drawing.Size(_PanelMaxWidth, maxHeight);
                this.flowLayoutPanel_Main.BorderStyle = BorderStyle.None;

                this.flowLayoutPanel_buttons.AutoSize = true;
                this.flowLayoutPanel_buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.flowLayoutPanel_buttons.BorderStyle = BorderStyle.None;

                this.label_Main.Text = this._message;
                // Only a starting hint; MessageBoxEx_Shown later sets Location explicitly through
                // RepositionWindow.
                this.StartPosition = (_owner != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

                // for modal for owner
                try
                {
                    if (_owner != null)
                    {
                        // Control.FromHandle yields null for a handle that is not a WinForms
                        // control, leaving Owner null; a control that is not a Form makes the cast
                        // throw, which the empty catch swallows.
                        this.Owner = (Form)Control.FromHandle(_owner.Handle);
                    }
                }
                catch (Exception)
                {
                }

                // raise the child window handle in the form shown event
                this.Shown += new EventHandler(MessageBoxEx_Shown);
                // Buttons are added during Load so the auto-sized button panel already has its
                // final width when Shown centres it.
                createButtons(this._buttons, this._defbutton);
                setIcon();
                // Replaces the designer's checkbox text with the resource string.
                this.chk_hidedialog.Text = ResourceHelper.TXT_DONOTSHOWMSG;
                this.SetTopLevel(true);
                Display.SetFocus(this.Handle);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// method to set the messagebox icon
        /// </summary>
        private void setIcon()
        {
            // WinForms gives Information the same value as Asterisk, Error the same as Hand and
            // Stop, and Exclamation the same as Warning, so those aliases land here too; None and
            // any other value leave the picture box empty.
            switch (_icon)
            {
                case MessageBoxIcon.Asterisk:
                    this.pictureBox_icon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    this.pictureBox_icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Warning:
                    this.pictureBox_icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    this.pictureBox_icon.Image = SystemIcons.Question.ToBitmap();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// show the child window on top of parent and dont remove the focus from the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBoxEx_Shown(object sender, EventArgs e)
        {
            try
            {
                // Set window width here
                this.Width = flowLayoutPanel_Main.Location.X + flowLayoutPanel_Main.Width + 9;
                // A message shorter than the 32-pixel icon is centred against it; a 20-pixel panel
                // moves down by (32 - 20) / 2 = 6.
                if (flowLayoutPanel_Main.Height < pictureBox_icon.Height)
                {
                    this.flowLayoutPanel_Main.Location = new Point(flowLayoutPanel_Main.Location.X,
                        flowLayoutPanel_Main.Location.Y + ((pictureBox_icon.Height - flowLayoutPanel_Main.Height) / 2));
                }
                // The button row starts _ButtonHeight (30) pixels below the message panel's bottom
                // edge.
                int Top = this.flowLayoutPanel_Main.Location.Y + this.flowLayoutPanel_Main.Height + _ButtonHeight;
                // Centres the button row; e.g. a 370-wide window and a 180-wide row give a left of
                // 95.
                int buttonsLeft = (this.Width - this.flowLayoutPanel_buttons.Width) / 2;
                this.flowLayoutPanel_buttons.Location = new Point(buttonsLeft, Top);

                // The separator sits 6 pixels above the button row, and the height below leaves 6
                // pixels under it.
                this.label_separator.Location = new Point(label_separator.Location.X, this.flowLayoutPanel_buttons.Location.Y - 6);
                // Set window height here
                this.Height = this.flowLayoutPanel_buttons.Location.Y + this.flowLayoutPanel_buttons.Height + 6;

                // Must follow the sizing above, because the centring maths uses the final Width
                // and Height.
                RepositionWindow();
                this.SetTopLevel(true);
                Display.SetFocus(this.Handle);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// adjust and position the buttons as per platter available and number of buttons
        /// </summary>
        /// <param name="buttons"></param>
        /// <param name="defaultButton"></param>
        private void createButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            try
            {
                // Buttons are added left to right in the order listed, which is the order the
                // default-button indexes below refer to.
                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("OK", DialogResult.OK));
                            break;
                        }
                    case MessageBoxButtons.OKCancel:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("OK", DialogResult.OK));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Cancel", DialogResult.Cancel));
                            break;
                        }
                    case MessageBoxButtons.YesNo:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Yes", DialogResult.Yes));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("No", DialogResult.No));
                            break;
                        }
                    case MessageBoxButtons.YesNoCancel:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Yes", DialogResult.Yes));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("No", DialogResult.No));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Cancel", DialogResult.Cancel));
                            break;
                        }
                    case MessageBoxButtons.RetryCancel:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Retry", DialogResult.Retry));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Cancel", DialogResult.Cancel));
                            break;
                        }
                    case MessageBoxButtons.AbortRetryIgnore:
                        {
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Abort", DialogResult.Abort));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Retry", DialogResult.Retry));
                            this.flowLayoutPanel_buttons.Controls.Add(this.getButton("Ignore", DialogResult.Ignore));
                            break;
                        }
                    default:
                        {
                            // An unlisted value adds no buttons; the Button1 branch then indexes
                            // Controls[0] on an empty collection, which throws, and the exception
                            // is logged.
                            break;
                        }
                }

                // AcceptButton makes Enter trigger that button. Button2 or Button3 with too few
                // buttons (e.g. Button3 with OKCancel) fails the count check, so no AcceptButton
                // is set.
                if (defaultButton == MessageBoxDefaultButton.Button1)
                {
                    this.AcceptButton = (flowLayoutPanel_buttons.Controls[0] as Button);
                }
                else if (defaultButton == MessageBoxDefaultButton.Button2 &&
                    flowLayoutPanel_buttons.Controls.Count >= 2)
                {
                    this.AcceptButton = (flowLayoutPanel_buttons.Controls[1] as Button);

                }
                else if (defaultButton == MessageBoxDefaultButton.Button3 &&
                    flowLayoutPanel_buttons.Controls.Count >= 3)
                {
                    this.AcceptButton = (flowLayoutPanel_buttons.Controls[2] as Button);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// method to create and format the buttons as per the requirement
        /// </summary>
        /// <param name="text"></param>
        /// <param name="dialogresult"></param>
        /// <returns></returns>
        private Button getButton(string text, DialogResult dialogresult)
        {
            // The button's DialogResult property is not set; the result travels in Tag and is
            // applied by button_Click.
            Button btn = new Button
            {
                Text = text,
                Size = new Size(_ButtonWidth, _ButtonHeight),
                ForeColor = System.Drawing.SystemColors.ButtonHighlight,
                BackColor = System.Drawing.SystemColors.GrayText,
                FlatStyle = FlatStyle.Flat,
                Tag = dialogresult,
                UseVisualStyleBackColor = false,
            };
            btn.Click += new EventHandler(button_Click);
            return btn;
        }
        private void button_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult on a form shown with ShowDialog ends the modal loop, and the
            // value becomes the return value of Show.
            this.DialogResult = (DialogResult)(sender as Button).Tag;
            // The checkbox state is written as "True" or "False" whichever button was pressed.
            SmartOfficeClientLib.Util.WriteDialogSettings(Globals.APP_NAME, _FormId, chk_hidedialog.Checked.ToString());
            this.Close();
        }
        /// <summary>
        /// RepositionWindow 
        /// </summary>
        private void RepositionWindow()
        {
            try
            {
                if (_owner != null)
                {
                    // Control.FromHandle returning null here throws a NullReferenceException,
                    // which is logged and leaves the location unchanged.
                    Rectangle parentRect = Control.FromHandle(_owner.Handle).Bounds;
                    // Both X branches resolve to the centred value: for a wider parent the centre
                    // exceeds parent.X, so Max picks it; otherwise it is below parent.X, so Min
                    // picks it. E.g. parent X 100 and width 300 with a 370-wide box give 100 +
                    // (-35) = 65. Y is clamped so the top never goes above the parent's top.
                    this.Location = new Point
                    {
                        X = ((parentRect.Width > this.Width) ?
                                        Math.Max(parentRect.X, parentRect.X + (parentRect.Width - this.Width) / 2) :
                                        Math.Min(parentRect.X, parentRect.X + (parentRect.Width - this.Width) / 2)),
                        Y = Math.Max(parentRect.Y, parentRect.Y + (parentRect.Height - this.Height) / 2)
                    };
                }
                else
                {
                    Rectangle screenRect = Screen.FromControl(this).WorkingArea;
                    // Without an owner, the box is centred on the working area, clamped so neither
                    // edge goes above or left of it.
                    this.Location = new Point
                    {
                        X = Math.Max(screenRect.X, screenRect.X + (screenRect.Width - this.Width) / 2),
                        Y = Math.Max(screenRect.Y, screenRect.Y + (screenRect.Height - this.Height) / 2)
                    };
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }
        #region show methods
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, IWin32Window owner = null)
        {
            // The progress bar is ended before the modal dialog appears.
            Util.ProgressBar.End();
            MessageBoxEx1 ebox = new MessageBoxEx1(message, caption, buttons, icon, defaultButton, owner);
            // ShowDialog gets no owner argument; the Load handler has already assigned Owner from
            // _owner.
            return ebox.ShowDialog();
        }
        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon = MessageBoxIcon.None, IWin32Window owner = null)
        {
            // Defaults the default button to the first button.
            return Show(message, caption, buttons, icon, MessageBoxDefaultButton.Button1, owner);
        }
        public static DialogResult Show(string message, string caption = "", IWin32Window owner = null )
        {
            // Single OK button, no icon, first button as default.
            return Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }
        #endregion show methods
        #region designer code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Main;
        private System.Windows.Forms.Label label_Main;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_buttons;
        private System.Windows.Forms.PictureBox pictureBox_icon;
        private System.Windows.Forms.Label label_separator;
        private System.Windows.Forms.CheckBox chk_hidedialog;

        /// <summary>
        /// Disposes the designer components container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Several values set here are replaced at Load: panel maximum size and borders, the label
        /// text, and the checkbox text.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel_Main = new System.Windows.Forms.FlowLayoutPanel();
            this.label_Main = new System.Windows.Forms.Label();
            this.chk_hidedialog = new System.Windows.Forms.CheckBox();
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
            // 
            // flowLayoutPanel_Main
            // 
            this.flowLayoutPanel_Main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel_Main.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel_Main.Controls.Add(this.label_Main);
            this.flowLayoutPanel_Main.Controls.Add(this.chk_hidedialog);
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
            // chk_hidedialog
            // 
            this.chk_hidedialog.AutoSize = true;
            this.chk_hidedialog.Location = new System.Drawing.Point(3, 23);
            this.chk_hidedialog.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.chk_hidedialog.Name = "chk_hidedialog";
            this.chk_hidedialog.Size = new System.Drawing.Size(179, 17);
            this.chk_hidedialog.TabIndex = 1;
            this.chk_hidedialog.Text = "Do not show this message again";
            this.chk_hidedialog.UseVisualStyleBackColor = true;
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
            // MessageBoxEx1
            // 
            this.ClientSize = new System.Drawing.Size(343, 185);
            this.Name = "MessageBoxEx1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.__smartform_panel_titlebar.ResumeLayout(false);
            this.__smartform_panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).EndInit();
            this.flowLayoutPanel_Main.ResumeLayout(false);
            this.flowLayoutPanel_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_icon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion designer code
    }
}
