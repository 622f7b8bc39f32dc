#region Using Directives
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using FormProgressBar = Tortaza.SmartOffice.Client.SmartPost.FormProgressBar;

#endregion

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Static helper that shows one progress dialog at a time on a separate thread; the state
    /// fields are shared, so only one dialog can exist per process.
    /// </summary>
    internal class ProgressBar
    {
        // Thread that will run the progressbar
        private static Thread m_PBThread = null;

        // Object of the form to run in the thread
        private static Object m_object = null;

        // Text to be displayed in the form
        private static string m_text = String.Empty;

        // Parent form for the Modal  popup
        private static Form m_parentForm = null;

        private ProgressBar()
        {
        }

        private static void ShowProgressbar()
        {
            try
            {
                Size parentSize;
                Point parentLocation;

                // Centre over the parent form when one is known, else over the primary screen's
                // working area.
                if (m_parentForm != null)
                {
                    parentSize = m_parentForm.Size;
                    parentLocation = m_parentForm.Location;
                }
                else
                {
                    parentSize = Screen.PrimaryScreen.WorkingArea.Size;
                    parentLocation = Screen.PrimaryScreen.WorkingArea.Location;
                }
                
                // The form is created on the worker thread so that its message loop runs there
                // and the calling thread is not blocked.
                m_object = new FormProgressBar();

                ((FormProgressBar)m_object).SetText(m_text);
                ((FormProgressBar)m_object).SetLocation(parentSize, parentLocation);
                // A message loop of this thread alone: under Mono a modal dialog disables the
                // forms of every thread, which left the caller's wizard disabled.
                Application.Run((FormProgressBar)m_object);
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// An explicit parent is only taken when no dialog is running; otherwise the call is
        /// ignored rather than updating the text.
        /// </summary>
        public static void Start(string text ,Form parent )
        {
            try
            {
                if (m_PBThread == null)
                {
                    m_parentForm = parent;
                    Start(text);
                }
            }
            catch (Exception )
            {
            }
        }

        public static void Start(string text )
        {
            try
            {
                if (m_PBThread == null)
                {
                    // A parent set by the two-argument overload is kept; only without one is the
                    // active form used, which may be null.
                    if (m_parentForm == null)
                    {
                        //Get the active form and parent it 
                        m_parentForm = Form.ActiveForm;
                    }
                    m_text = text;
                    m_PBThread = new System.Threading.Thread(ShowProgressbar);
                    m_PBThread.Start();
                    // Gives the worker thread time to create the form so that SetText called
                    // right after usually finds it.
                    Thread.Sleep(200);
                }
                else
                {   
                    // While a dialog is already running, a second Start only changes its text.
                    SetText(text);
                }
            }
            catch (Exception )
            {
            }
        }

        public static void End()
        {
            try
            {
                // Under Mono the dialog thread can still be making its form after Start's wait: the
                // form is waited for until its thread owns its window (IsHandleCreated is true already
                // while the window is being made), so that it is closed through its thread, not shown later.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                    Thread.Sleep(100);
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).CloseForm();
                    ((FormProgressBar)m_object).Dispose();
                    // Waits for the close to take effect before clearing the shared state that a
                    // new Start depends on.
                    Thread.Sleep(200);
                    m_text = String.Empty;
                    m_object = null;
                    m_parentForm = null;
                }
                if (m_PBThread != null)
                {
                    // Clearing the thread reference is what allows the next Start to open a new
                    // dialog.
                    m_PBThread = null;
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
                // Text sent before the form exists is dropped.
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).SetText(text);
                }
            }
            catch (Exception )
            {
            }
        }
    }
}
