using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows
{
    public static class Display
    {
        /// <summary>
        /// This method is used to Center the form in P/C.
        /// </summary>
        /// <param name="form">Form to be centered.</param>

        public static void CenterScreen(Form form)
        {
            // Errors are logged and swallowed, so callers get no exception from these helpers.
            try
            {
                // Find screen dimensions.
                Rectangle screenSize;
                screenSize = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                // A form wider than the screen keeps its position. Height is not checked, so a
                // tall form can get a negative Y. For example, a 1920x1080 screen and an 800x600
                // form give (560, 240).
                if (form.Width <= screenSize.Width)
                {
                    // Center horizontally & vertically
                    form.Location = new Point((screenSize.Width - form.Width) / 2,
                                              (screenSize.Height - form.Height) / 2);
                }
            }
            catch (Exception objEx)
            {
                LogWriterFactory.GetLogWriter("").LogException(objEx);
            }
        }

        /// <summary>
        /// This method is used to Center the form on top of its parent.
        /// </summary>
        /// <param name="form">Form to be centered.</param>
        public static void CenterParent(Form form)
        {
            try
            {
                // ParentForm is tried first and Owner second. With neither, the form is centred on
                // the primary screen.
                Form parent = form.ParentForm;
                if (parent == null)
                {
                    parent = form.Owner;
                }

                // If there is no parent then is a nobrainer, just center it.
                if (parent == null)
                {
                    CenterScreen(form);
                }
                else
                {
                    // Center based on parent location and size.
                    Int32 xCenter = parent.Location.X + ((parent.Size.Width - form.Width) / 2);
                    Int32 yCenter = parent.Location.Y + ((parent.Size.Height - form.Height) / 2);

                    // Find screen dimensions.
                    Rectangle screenSize;
                    // Clamping is against the primary screen only, even when the parent is on
                    // another monitor.
                    screenSize = Screen.GetBounds(Screen.PrimaryScreen.Bounds);

                    // Now, a security precaution.
                    // Check if the form is completely visible.
                    xCenter = xCenter < 0 ? 0 : xCenter;
                    // The upper clamp runs last. A form wider than the screen therefore ends up at
                    // a negative X rather than 0.
                    xCenter = xCenter > screenSize.Width - form.Width ? screenSize.Width - form.Width : xCenter;

                    yCenter = yCenter < 0 ? 0 : yCenter;
                    yCenter = yCenter > screenSize.Height - form.Height ? screenSize.Height - form.Height : yCenter;

                    form.Location = new Point(xCenter, yCenter);
                }
            }
            catch (Exception objEx)
            {
                LogWriterFactory.GetLogWriter("").LogException(objEx);
            }
        }

        /// <summary>
        /// This method is used to set the focus on the form.
        /// </summary>
        /// <param name="hwnd">Handle of the form which must be set in focus.</param>
        public static void SetFocus(IntPtr hwnd)
        {
            try
            {
                // Nothing is done when the window is already in the foreground, so a window that
                // is in front but minimized is not restored.
                if (hwnd != Native.GetForegroundWindow())
                {
                    //window is not in focus, let us bring it forward and set focus....
                    IntPtr thisWindowThreadId = Native.GetWindowThreadProcessId(Native.GetForegroundWindow(), IntPtr.Zero);
                    IntPtr appWindowThreadId = Native.GetWindowThreadProcessId(hwnd, IntPtr.Zero);
                    // SetForegroundWindow is often refused for a window owned by another thread.
                    // Joining the input of the two threads for the call lets the focus change take
                    // effect.
                    if (thisWindowThreadId != appWindowThreadId)
                    {
                        Native.AttachThreadInput(thisWindowThreadId, appWindowThreadId, 1); //true = 1 = attach
                        Native.SetForegroundWindow(hwnd);
                        // Detach straight away so the two threads do not keep sharing input state.
                        Native.AttachThreadInput(thisWindowThreadId, appWindowThreadId, 0); //false = 0 = unattach
                    }
                    else
                    {
                        Native.SetForegroundWindow(hwnd);
                    }
                    //is window minimized?
                    Native.ShowWindowAsync(hwnd, 1); // 1 = SW_SHOWNORMAL
                }
            }
            catch (Exception objEx)
            {
                LogWriterFactory.GetLogWriter("").LogException(objEx);
            }
        }

        /// <summary>
        /// This method is used to flash the window passed to it. It uses win32 api FlashWindowEx
        /// </summary>
        /// <param name="hwnd">Handle of the form which must be set in focus.</param>
        /// <param name="FlashWindowConstant">Type of flashing (values are from Native.FlashWindowConstants</param>
        public static void FlashWindow(IntPtr hwnd, int FlashWindowConstant)
        {
            try
            {
                Native.FLASHWINFO fInfo = new Native.FLASHWINFO();

                // FlashWindowEx reads cbSize to check the structure, so it must be the marshalled
                // size of FLASHWINFO.
                fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(Native.FLASHWINFO)));
                fInfo.hwnd = hwnd;
                fInfo.dwFlags = FlashWindowConstant;
                // The maximum count keeps the window flashing until the flags in dwFlags stop it.
                fInfo.uCount = UInt32.MaxValue;
                Native.FlashWindowEx(ref fInfo);
            }
            catch (Exception objEx)
            {
                LogWriterFactory.GetLogWriter("").LogException(objEx);
            }
        }

        /// <summary>
        /// Adjust the width of the combo box as per the contents looking for max length. This method will be called on the dropdown of the combo box.
        /// </summary>
        /// <param name="sender"></param>
        public static void AdjustcomboBoxWidth(ref ComboBox sender)
        {
            try
            {
                // Starting from the current DropDownWidth means the list only ever widens, never
                // shrinks.
                int intWidth = sender.DropDownWidth;

                // The scroll bar only appears when there are more items than MaxDropDownItems, so
                // its width is added only then.
                int vertScrollBarWidth = (sender.Items.Count > sender.MaxDropDownItems) ?
                   SystemInformation.VerticalScrollBarWidth : 0;

                foreach (object item in sender.Items)
                {
                    int intItemWidth = TextRenderer.MeasureText(Convert.ToString(item.ToString()), sender.Font).Width + vertScrollBarWidth;

                    if (intWidth < intItemWidth)
                        intWidth = intItemWidth;
                }
                sender.DropDownWidth = intWidth;
            }
            catch (Exception objEx)
            {
                LogWriterFactory.GetLogWriter("").LogException(objEx);
            }
        }

        /// <summary>
        /// Adds elipises to a string enough to get to width specified if length exceeds it.
        /// </summary>
        /// <param name="value">original string value</param>
        /// <param name="font">font used to measure with</param>
        /// <param name="width">width to restrict to</param>
        /// <returns></returns>
        public static string Truncate(this string value, Font font, int width)
        {
            string retval = string.Empty;
            try
            {
                string shortvalue = string.Empty;
                int i = 0;
                bool flag = false;
                shortvalue = value + "...";
                Size size1 = TextRenderer.MeasureText(value, font);
                // Drops one character per pass and measures the result with "..." added, so the
                // cost grows with the number of characters removed. For example, "abcdef" that
                // only fits as "abc..." takes three passes.
                while (size1.Width > width)
                {
                    i++;
                    // At least one original character is always kept. If even that does not fit,
                    // the last shortened form is returned and may still be wider than width.
                    if (i < value.Length)
                    {
                        flag = true;
                        shortvalue = value.Substring(0, value.Length - i) + "...";
                        size1 = TextRenderer.MeasureText(shortvalue, font);
                    }
                    else
                    {
                        break;
                    }
                }
                // flag stays false when the text already fits, so short text comes back without an
                // ellipsis.
                retval = (flag ? shortvalue : value);
            }
            catch (Exception)
            {
                // On any failure the untouched input is returned instead of throwing.
                retval = value;
            }
            return retval;
        }

        /// <summary>
        /// Gets a Size object from passed in text and font for better measuring.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static Size MeasureString(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font);
        }
    }
}
