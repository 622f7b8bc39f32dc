/*
 * Shows Windows Forms message boxes whose caption is always ResourceHelper.APP_NAME. The
 * three-argument overload makes the first button the default.
 */
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    class WMessageBox
    {
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defBtn)
        {
            return MessageBox.Show(text, ResourceHelper.APP_NAME, buttons, icon, defBtn);
        }
    }
}
