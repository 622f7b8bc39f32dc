/*
 * Shows one taskbar popup on a background task and lets other code update, query and close it
 * through static members. Start runs ShowTrayPopup as a Task that blocks in ShowDialog while
 * _TrayVisible is true. While the popup is visible, Start and SetText add messages to the open
 * form through _taskbarForm. End shows the last message, closes the form and clears the reference.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    class TrayPopUp
    {
        private static bool _TrayVisible = false;

        private static Form_TaskbarPopup _taskbarForm = null;

        public static bool IsTrayClosed { get { return !_TrayVisible; } }

        private TrayPopUp()
        {
        }

        private static void ShowTrayPopup(string text)
        {
            try
            {
                _TrayVisible = true;
                _taskbarForm = new Form_TaskbarPopup();
                _taskbarForm.AddMessage(text);
                _taskbarForm.ShowDialog();
                _taskbarForm.Dispose();
            }
            catch (Exception)
            {
                ;
            }
            finally
            {
                // Runs whether the dialog closes normally or throws, so IsTrayClosed reports true
                // as soon as the dialog ends.
                _TrayVisible = false;
            }
        }

        public static void Start(string text)
        {
            try
            {
                Action<object> a = (object traytext) =>
                {
                    ShowTrayPopup((string)traytext);
                };

                if (_TrayVisible)
                {
                    _taskbarForm.AddMessage(text);
                }
                else
                {
                    Task tstart = new Task(a, text);
                    tstart.Start();

                    // Gives the new task time to set _TrayVisible and create the form, so a
                    // SetText right after this call adds to this popup rather than starting
                    // another.
                    Thread.Sleep(200); //Delay appr 200ms
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        public static void End()
        {
            try
            {
                if (_taskbarForm != null)
                {
                    _taskbarForm.ShowLastMessage();
                    // Keeps the last message on screen for two seconds, so End blocks its caller
                    // for about 2.2 seconds in all.
                    Thread.Sleep(2000);
                    _taskbarForm.CloseForm();
                    Thread.Sleep(200);
                    _taskbarForm = null;
                }
            }
            catch
            {
            }
        }

        public static void SetText(string text)
        {
            try
            {
                if (_TrayVisible)
                {
                    _taskbarForm.AddMessage(text);
                }
                else
                {
                    // With no popup visible, a text update opens a new popup.
                    Start(text);
                }
            }
            catch (Exception)
            {
                ;
            }
        }
    }
}
