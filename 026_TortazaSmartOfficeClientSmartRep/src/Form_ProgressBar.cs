using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Borderless "please wait" popup shown by ProgressBar on its own thread: the same members as
    /// the other parts' FormProgressBar (SetText, SetLocation, CloseForm), each re-invoked on the
    /// form's thread when called from another one.
    /// </summary>
    internal class Form_ProgressBar : Form
    {
        private delegate void SetLocationDelegate(Size parentSize, Point parentLocation);
        private delegate void SetTextDelegate(string text);
        private delegate void CloseFormDelegate();

        private Label label_progress;
        private System.Windows.Forms.ProgressBar progressBar;

        public Form_ProgressBar()
        {
            label_progress = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
            progressBar = new System.Windows.Forms.ProgressBar { Dock = DockStyle.Bottom, Height = 20, Style = ProgressBarStyle.Marquee };
            Controls.Add(progressBar);
            Controls.Add(label_progress);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Text = Constants.APP_NAME_CAPTION;
            ClientSize = new Size(340, 56);
        }

        public void SetText(string text)
        {
            if (InvokeRequired) Invoke(new SetTextDelegate(SetText), text);
            else label_progress.Text = text;
        }

        /// <summary>Centres the popup on the parent's bounds, kept inside the screen.</summary>
        public void SetLocation(Size parentSize, Point parentLocation)
        {
            if (InvokeRequired) { Invoke(new SetLocationDelegate(SetLocation), parentSize, parentLocation); return; }
            Rectangle screen = Screen.GetBounds(new Point(parentLocation.X, parentLocation.Y));
            int x = parentLocation.X + (parentSize.Width - Width) / 2;
            int y = parentLocation.Y + (parentSize.Height - Height) / 2;
            Location = new Point(Math.Max(0, Math.Min(x, screen.Width - Width)), Math.Max(0, Math.Min(y, screen.Height - Height)));
        }

        public void CloseForm()
        {
            try
            {
                if (InvokeRequired) Invoke(new CloseFormDelegate(CloseForm));
                else Close();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
