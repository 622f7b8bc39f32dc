namespace Tortaza.SmartOffice.Client.SmartPost
{
    partial class EzMessageBox1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The controls added in code are children in Controls, so base.Dispose disposes them
            // along with the form.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EzMessageBox));
            this.SuspendLayout();
            // 
            // EzMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 68);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EzMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EzMessageBox";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormMessageBox_Load);
            this.Shown += new System.EventHandler(this.EzMessageBox_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EzMessageBox_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
