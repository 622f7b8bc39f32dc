/*
 * Shows a standard message box owned by a throwaway 1×1 form that carries the application icon,
 * uses the message as its window text, is topmost and appears on the taskbar, so the dialog gets
 * its own taskbar entry. The shorter overloads all funnel into the five-argument one, filling in
 * CAPTION and the first button as the default. Any failure is logged and reported as Abort.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    internal class MessageBoxEx
    {
        public static DialogResult Show(string message)
        {
            return Show(message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(message, CAPTION, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defbutton)
        {
            return Show(message, CAPTION, buttons, icon, defbutton);
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultbutton)
        {
            // Abort is what callers see when building the owner form or showing the box throws,
            // because the catch only logs.
            DialogResult curresult = DialogResult.Abort;
            try
            {
                Form form = new Form();
                form.Icon = Resources.ezlogo;
                form.Text = message;
                form.Size = new Size(1, 1);
                form.StartPosition = FormStartPosition.Manual;
                Rectangle rect = SystemInformation.VirtualScreen;
                form.Location = new Point(rect.Bottom + 10, rect.Right + 10);

                form.Show();        //From version 8.1 add this 3 lines to fix the task bar issue
                form.Focus();
                form.BringToFront();

                form.TopMost = true;
                form.ShowIcon = true;
                form.ShowInTaskbar = true;
                curresult = MessageBox.Show(form, message, caption, buttons, icon, defaultbutton);
                form.Dispose();

            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
            return curresult;
        }

        /// <summary>
        /// Built once, when the class initializes, from the two constants. It is public and not
        /// readonly, so code that assigns it changes the caption for every later call.
        /// </summary>
        public static string CAPTION = Constants.CAPTION_PREFIX + Constants.APPNAME;
    }
}
