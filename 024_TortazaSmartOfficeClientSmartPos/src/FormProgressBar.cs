/*
 * Shows a borderless busy window with a progress label, a login detail label and an animated
 * SmartProgressBar. Its public setters can be called from any thread: each checks InvokeRequired
 * and, if needed, calls itself again on the UI thread through Invoke with a matching delegate.
 * SetLocation only computes and stores a position centered on a parent window and clamped to the
 * screen. Load applies that position, so SetLocation has effect only if it is called before the
 * form loads. Load also trims the form to its border group box and starts the bar, and CloseForm
 * stops and disposes the bar before closing.
 */
#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#region[Tortaza Smart Office Directives]
using Tortaza.SmartOffice.Client.SmartPost.Util;
#endregion[Tortaza Smart Office Directives]

#endregion


namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class FormProgressBar : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Holds the position computed by SetLocation, which Load applies. It stays 0 if
        /// SetLocation is never called.
        /// </summary>
        private int m_nPosX = 0;
        private int m_nPosY = 0;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_progress;
        private System.Windows.Forms.GroupBox groupBox_border;
        /// <summary>
        /// Load uses twice this value to pull the group box up and shorten the form.
        /// </summary>
        private readonly int OFFSET = 3;
        #endregion

        #region Constructors

        public FormProgressBar()
        {
            InitializeComponent();
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Each delegate matches one public method, so that method can pass itself to Invoke when
        /// called off the UI thread.
        /// </summary>
        public delegate void CloseFormDelegate();
        public delegate void SetTextDelegate(string text);
        public delegate void SetLoginDetailDelegate(string text);
        public delegate void SetLocationDelegate(Size parentSize, Point parentLocation);
        #endregion Delgates

        public void CloseForm()
        {
            try
            {                
                // Invoke is synchronous, so a worker thread calling this waits until the UI thread
                // has run the close.
                if (this.InvokeRequired ==true)
                    this.Invoke(new CloseFormDelegate(this.CloseForm));
                else
                {
                    this.smartPBar.Stop();
                    this.smartPBar.Dispose();
                    // Under Mono a modal dialog of another thread disables this form, and a
                    // disabled form ignores Close.
                    this.Enabled = true;
                    this.Close();
                }
            }
            catch(Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }		

        public void SetText(string text)
        {
            try
            {
                // Checks the label instead of the form; the label belongs to this form, so the
                // call is marshalled to the same UI thread.
                if (label_progress.InvokeRequired == true)
                    this.label_progress.Invoke(new SetTextDelegate(this.SetText),
                        new object[]{ text });
                else
                    label_progress.Text = text;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        public void SetLoginDetail(string text)
        {
            try
            {
                if (this.label_LoginDetail.InvokeRequired == true)
                    this.label_LoginDetail.Invoke(new SetLoginDetailDelegate(this.SetLoginDetail),
                        new object[] { text });
                else
                    this.label_LoginDetail.Text = text;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        public void SetLocation(Size parentSize, Point parentLocation)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    object[] args = new object[] { parentSize, parentLocation };
                    this.Invoke(new SetLocationDelegate(this.SetLocation), args);
                }
                else
                {
                	// Centers the form on the parent using the form's current size. For example, a
                	// parent at (100, 50) sized 800x600 and a form of 362x106 give x = 100 + 438/2
                	// = 319 and y = 50 + 494/2 = 297. Integer division drops any odd pixel.
                	int x = parentLocation.X + (parentSize.Width  - this.Width) /2;
					int y = parentLocation.Y + (parentSize.Height - this.Height) /2;
					// Screen.GetBounds returns the screen holding most of the form's current
					// rectangle. Only its Width and Height are used, so x and y are clamped
					// between 0 and the screen size minus the form size; for example, x = -40
					// becomes 0.
					Rectangle bounds  = Screen.GetBounds(this.Bounds);
					x = ( x < 0? 0 : x );     
					x = ( x > bounds.Width - this.Width? bounds.Width - this.Width : x );		
					y = ( y < 0? 0:y );
					y = ( y > bounds.Height - this.Height? bounds.Height - this.Height : y );
					// Only stored here; the form is not moved until Load runs.
					m_nPosX = x;
					m_nPosY = y;					
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }        

        #region Event Handlers

        private void FormProgressBar_Load(object sender, System.EventArgs e)
        {
            try
            {
                
                // Moving the box 6 pixels up and making the form 6 pixels shorter than the box
                // hides the box's top edge. For example, an 85-pixel box gives a 79-pixel form
                // whose bottom lines up with the box's bottom.
                groupBox_border.Location = new Point(0, -2*OFFSET);
                Size size =groupBox_border.Size;
                this.Size = new Size(size.Width, size.Height + -2*OFFSET);
                
                //flag for the progressbar
                this.TopMost = false;
                
                //set this as top level form
                this.TopLevel  = true;
                
                //set the start position to the screen center
                this.StartPosition = FormStartPosition.CenterScreen;
                
                //Hide the title bar  of the form
                this.FormBorderStyle = FormBorderStyle.None;
                
                //set the title of the form, however, form titlebar is not displayed
                this.label_progress.Text = ResourceHelper.LBL_PROCESSING;                    
                
                //move the form to the position computed in SetLocation
                Point location = new Point(m_nPosX, m_nPosY);
                this.Location = location;	
                this.label_progress.AutoEllipsis = true;
                
                // These values replace the designer's StepSize 1, StepTimeout 250 and FadeLength
                // -1 before Start. FadeLength follows the bar's width at load time, e.g. 311 * 3 /
                // 4 = 233.
                this.smartPBar.StepSize = 5;
                this.smartPBar.StepTimeout = 50;
                this.smartPBar.FadeLength = smartPBar.Width*3/4;
                this.smartPBar.Start();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }		
        #endregion

        #region Dispose

        /// <summary>
        /// InitializeComponent never creates a container, so components stays null and only the
        /// base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private SmartProgressBar smartPBar;

        private System.Windows.Forms.Label label_LoginDetail;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Places both labels and the bar on a panel inside the border group box. Load later
        /// overrides the form's size, border, start position and the text of label_progress.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.smartPBar = new SmartProgressBar();
            this.label_progress = new System.Windows.Forms.Label();
            this.groupBox_border = new System.Windows.Forms.GroupBox();
            this.label_LoginDetail = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox_border.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label_LoginDetail);
            this.panel1.Controls.Add(this.smartPBar);
            this.panel1.Controls.Add(this.label_progress);
            this.panel1.Location = new System.Drawing.Point(8, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(326, 67);
            this.panel1.TabIndex = 0;
            // 
            // smartPBar
            // 
            this.smartPBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.smartPBar.BackColor = System.Drawing.SystemColors.Control;
            this.smartPBar.BorderStyle3D = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.smartPBar.FadeLength = -1;
            this.smartPBar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.smartPBar.Location = new System.Drawing.Point(8, 46);
            this.smartPBar.Name = "smartPBar";
            this.smartPBar.Size = new System.Drawing.Size(311, 17);
            this.smartPBar.StepSize = 1;
            this.smartPBar.StepTimeout = 250;
            this.smartPBar.TabIndex = 3;
            // 
            // label_progress
            // 
            this.label_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_progress.Location = new System.Drawing.Point(5, 5);
            this.label_progress.Name = "label_progress";
            this.label_progress.Size = new System.Drawing.Size(310, 18);
            this.label_progress.TabIndex = 2;
            this.label_progress.Text = "Processing...";
            // 
            // groupBox_border
            // 
            this.groupBox_border.Controls.Add(this.panel1);
            this.groupBox_border.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox_border.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_border.Location = new System.Drawing.Point(10, 9);
            this.groupBox_border.Name = "groupBox_border";
            this.groupBox_border.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox_border.Size = new System.Drawing.Size(341, 85);
            this.groupBox_border.TabIndex = 3;
            this.groupBox_border.TabStop = false;
            // 
            // label_LoginDetail
            // 
            this.label_LoginDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_LoginDetail.Location = new System.Drawing.Point(6, 25);
            this.label_LoginDetail.Name = "label_LoginDetail";
            this.label_LoginDetail.Size = new System.Drawing.Size(310, 18);
            this.label_LoginDetail.TabIndex = 4;
            this.label_LoginDetail.Text = "LoginDetail...";
            // 
            // FormProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 106);
            this.Controls.Add(this.groupBox_border);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgressBar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SmartPost";
            this.Load += new System.EventHandler(this.FormProgressBar_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox_border.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        
    } //end of class

}
