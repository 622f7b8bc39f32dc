/*
 * A modal prompt that asks the user for free text in a multiline box. The caller sets
 * SetUserInputPrompt before showing the form, and Load copies it into the label, clears the text
 * box and centers the form. OK copies the text into GetUserInputValue, while Cancel resets it to
 * empty, so a cancelled dialog gives back an empty string.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Tortaza.SmartOffice.Client.SmartBinder.Util;
    #endregion // Using directives

    public class FormUserInput : System.Windows.Forms.Form
    {
        #region Designer generated
        private System.Windows.Forms.Panel panel_buttons;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox_UserData;
        private System.Windows.Forms.Label label_UserInput;
        private System.ComponentModel.IContainer components = null;
        #endregion // Designer generated

        #region Private variables
        private string _UserInputPrompt = string.Empty;
        private string _UserInputValue = string.Empty;
        #endregion // Private variables

        #region Properties
        /// <summary>
        /// This is write-only and must be set before Load runs, because Load copies it into the
        /// label once.
        /// </summary>
        public string SetUserInputPrompt
        {
            set { _UserInputPrompt = value; }
        }

        /// <summary>
        /// Holds the entered text only after OK; otherwise it is empty.
        /// </summary>
        public string GetUserInputValue
        {
            get { return _UserInputValue; }
        }
        #endregion // Properties

        #region Event handlers
        public FormUserInput()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // The text is captured before closing; the value is whatever was typed, including line
            // breaks.
            _UserInputValue = this.textBox_UserData.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // The value is cleared so that a cancel never leaks text typed earlier.
            _UserInputValue = string.Empty;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The text box is emptied on every load, so a shown form never opens with text already in
        /// it.
        /// </summary>
        private void FormUserInput_Load(object sender, System.EventArgs e)
        {
            try
            {

                this.Icon = Resources.ezlogo;
                this.Text = UIHelper.Instance.GetFormCaption(ResourceHelper.FRM_CAPTION_USERINPUT_DLG);

                button_ok.Text = ResourceHelper.FRM_BTN_TXT_OK;
                button_cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;

                //set propt string, if any set
                label_UserInput.Text = _UserInputPrompt;

                //set edit fiedl to blank
                textBox_UserData.Text = string.Empty;

                //show this screen in the center.
                SmartUtil.CenterScreen(this);
            }
            catch (Exception er)
            {
                SIHelper.Instance.LogException(er);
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
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.button_cancel = new System.Windows.Forms.Button();
            this.button_ok = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label_UserInput = new System.Windows.Forms.Label();
            this.textBox_UserData = new System.Windows.Forms.TextBox();
            this.panel_buttons.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_buttons
            // 
            this.panel_buttons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel_buttons.Controls.Add(this.button_cancel);
            this.panel_buttons.Controls.Add(this.button_ok);
            this.panel_buttons.Location = new System.Drawing.Point(29, 136);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(359, 34);
            this.panel_buttons.TabIndex = 3;
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_cancel.Location = new System.Drawing.Point(183, 8);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 1;
            this.button_cancel.Text = "&Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // button_ok
            // 
            this.button_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_ok.Location = new System.Drawing.Point(102, 8);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = "&OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label_UserInput);
            this.groupBox1.Controls.Add(this.textBox_UserData);
            this.groupBox1.Location = new System.Drawing.Point(3, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(412, 126);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // label_UserInput
            // 
            this.label_UserInput.AutoSize = true;
            this.label_UserInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_UserInput.Location = new System.Drawing.Point(6, 16);
            this.label_UserInput.Name = "label_UserInput";
            this.label_UserInput.Size = new System.Drawing.Size(62, 13);
            this.label_UserInput.TabIndex = 1;
            this.label_UserInput.Text = "UserInput";
            // 
            // textBox_UserData
            // 
            this.textBox_UserData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_UserData.Location = new System.Drawing.Point(6, 41);
            this.textBox_UserData.Multiline = true;
            this.textBox_UserData.Name = "textBox_UserData";
            this.textBox_UserData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_UserData.Size = new System.Drawing.Size(400, 79);
            this.textBox_UserData.TabIndex = 0;
            // 
            // FormUserInput
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 173);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel_buttons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(425, 200);
            this.Name = "FormUserInput";
            this.Text = "Runtime user input";
            this.Load += new System.EventHandler(this.FormUserInput_Load);
            this.panel_buttons.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion // Windows Form Designer generated code
    }
}
