namespace Tortaza.SmartOffice.Client.SOFolderWatch {
    partial class Form_TaskbarPopup {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label_message = new System.Windows.Forms.Label();
            this.button_post = new System.Windows.Forms.Button();
            this.panel_main = new System.Windows.Forms.Panel();
            this.pictureBox_ezd = new System.Windows.Forms.PictureBox();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.label_title = new System.Windows.Forms.Label();
            this.panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).BeginInit();
            this.SuspendLayout();
            // 
            // label_message
            // 
            this.label_message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_message.AutoEllipsis = true;
            this.label_message.Location = new System.Drawing.Point(10, 28);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(296, 30);
            this.label_message.TabIndex = 0;
            this.label_message.Text = "message";
            // 
            // button_post
            // 
            this.button_post.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_post.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_post.Location = new System.Drawing.Point(131, 62);
            this.button_post.Name = "button_post";
            this.button_post.Size = new System.Drawing.Size(56, 23);
            this.button_post.TabIndex = 1;
            this.button_post.Text = "Post";
            this.button_post.UseVisualStyleBackColor = true;
            this.button_post.Click += new System.EventHandler(this.button_post_Click);
            this.button_post.MouseEnter += new System.EventHandler(this.button_post_MouseEnter);
            this.button_post.MouseLeave += new System.EventHandler(this.button_post_MouseLeave);
            // 
            // panel_main
            // 
            this.panel_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_main.BackColor = System.Drawing.Color.Transparent;
            this.panel_main.Controls.Add(this.pictureBox_ezd);
            this.panel_main.Controls.Add(this.pictureBox_close);
            this.panel_main.Controls.Add(this.label_title);
            this.panel_main.Controls.Add(this.label_message);
            this.panel_main.Controls.Add(this.button_post);
            this.panel_main.Location = new System.Drawing.Point(6, 5);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(319, 87);
            this.panel_main.TabIndex = 2;
            // 
            // pictureBox_ezd
            // 
            this.pictureBox_ezd.Location = new System.Drawing.Point(8, 4);
            this.pictureBox_ezd.Name = "pictureBox_ezd";
            this.pictureBox_ezd.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_ezd.TabIndex = 4;
            this.pictureBox_ezd.TabStop = false;
            // 
            // pictureBox_close
            // 
            this.pictureBox_close.Location = new System.Drawing.Point(300, 4);
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.Size = new System.Drawing.Size(15, 15);
            this.pictureBox_close.TabIndex = 3;
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new System.EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.pictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.pictureBox_close_MouseLeave);
            // 
            // label_title
            // 
            this.label_title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_title.AutoEllipsis = true;
            this.label_title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_title.Location = new System.Drawing.Point(37, 6);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(250, 16);
            this.label_title.TabIndex = 2;
            this.label_title.Text = "title";
            // 
            // Form_TaskbarPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 96);
            this.ControlBox = false;
            this.Controls.Add(this.panel_main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TaskbarPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Taskbar";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TaskbarPopup_Load);
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ezd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label_message;
        private System.Windows.Forms.Button button_post;
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.PictureBox pictureBox_ezd;

    }
}
