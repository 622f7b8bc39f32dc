namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    internal partial class Form_TaskbarPopup
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Label label_message;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.PictureBox pictureBox_ezd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_TaskbarPopup_FormClosed);
            this.Load += new System.EventHandler(this.Form_TaskbarPopup_Load);
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
