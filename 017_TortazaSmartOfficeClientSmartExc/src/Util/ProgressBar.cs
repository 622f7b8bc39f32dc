using System;
using System.Threading;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util
{
    /// <summary>
    /// Keeps at most one progress dialog, on a thread of its own, and shares its state through
    /// static fields. A second Start while that thread exists only changes the text.
    /// </summary>
    internal class ProgressBar
    {
        private static Thread m_PBThread = null;

        /// <summary>
        /// Holds the FormProgressBar while it is shown and is null after End.
        /// </summary>
        internal static object m_object = null;

        private static Form m_parentForm = null;
        
        private static string m_text = string.Empty;
        private static bool _closeButton = false;
        internal delegate void ForceClose();
        internal static event ForceClose ForceCloseEvent;

        /// <summary>
        /// Runs on the worker thread. Its message loop runs until the form closes, so the thread lives
        /// exactly as long as the dialog.
        /// </summary>
        private static void ShowProgressbar()
        {
            try
            {
                System.Drawing.Size size;
                System.Drawing.Point point;
                // The owner form's size and location, or else the primary screen's working area,
                // are handed to SetLocation to place the dialog.
                if (m_parentForm != null)
                {
                    size = m_parentForm.Size;
                    point = m_parentForm.Location;
                }
                else
                {
                    size = Screen.PrimaryScreen.WorkingArea.Size;
                    point = Screen.PrimaryScreen.WorkingArea.Location;
                }

                m_object = new FormProgressBar();
                ((FormProgressBar)m_object).SetText(m_text);
                ((FormProgressBar)m_object).SetLocation(size, point);
                ((FormProgressBar)m_object).ShowCloseButton = _closeButton;
                ((FormProgressBar)m_object).ForceCloseProgressBar += new FormProgressBar.ForceClose(ProgressBar_ForceCloseProgressBar);
                // A message loop of this thread alone: under Mono a modal dialog closed from another
                // thread waits for its unmapping while that thread waits for the X lock.
                Application.Run((FormProgressBar)m_object);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Raised from the dialog's close button. Subscribers hear about it first, then the button
        /// is hidden and the abort message is shown.
        /// </summary>
        private static void ProgressBar_ForceCloseProgressBar()
        {
            if (ForceCloseEvent != null)
                ForceCloseEvent();
            _closeButton = false;
            SetText(ResourceHelper.MSG_ABORT);
        }

        internal static void Focus()
        {
            try
            {                
                // Focus is passed on only while the dialog thread is running.
                if (m_PBThread != null && m_PBThread.ThreadState == ThreadState.Running)
                {
                    if (m_object != null)
                        ((FormProgressBar)m_object).SetFocus();
                }
            }
            catch (Exception ex)
            {
            }
        }
        internal static void Start(string text, Form parent)
        {
            try
            {
                // The parent form is kept only when no dialog is up yet. A later call with another
                // parent changes nothing.
                if (m_PBThread == null)
                {
                    m_parentForm = parent;
                    Start(text);
                }
            }
            catch (Exception)
            {
            }
        }

        internal static void Start(string text)
        {
            Start(text, false);
        }

        internal static void Start(string text,bool showCloseBtn)
        {
            try
            {
                // The close-button flag is set on every call, so an update through SetText also
                // picks up the new flag.
                _closeButton = showCloseBtn;
                if (m_PBThread == null)
                {
                    // With no parent given, the form active at this moment is used to size and
                    // place the dialog.
                    if (m_parentForm == null)
                    {
                        m_parentForm = Form.ActiveForm;
                    }
                    m_text = text;
                    // The thread is started without setting an apartment state.
                    m_PBThread = new Thread(ShowProgressbar);
                    m_PBThread.Start();

                    // Need some delay, otherwise the next WaitTillComplete won't work
                    Thread.Sleep(200);
                }
                else
                {
                    // While a dialog already exists, only its text and close button are updated.
                    SetText(text);
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Closes and disposes the dialog and resets all state, so the next Start creates a fresh
        /// thread and dialog.
        /// </summary>
        internal static void End()
        {
            try
            {
                // Under Mono the dialog thread can still be making its form after Start's wait: it is
                // waited for until it belongs to its thread (Mono shows the handle before InvokeRequired),
                // so that the dialog is closed through its thread, not shown later.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                    Thread.Sleep(100);
                if (m_object != null && !((FormProgressBar)m_object).IsDisposed)
                {
                    ((FormProgressBar)m_object).CloseForm();
                    ((FormProgressBar)m_object).Dispose();
                    // Gives the dialog thread a short time to leave its message loop before the state is
                    // cleared.
                    Thread.Sleep(200);
                    m_text = string.Empty;
                    m_object = null;
                    _closeButton = false;
                    m_parentForm = null;
                }
                else 
                {
                    // The dialog thread may still be creating the form; wait for it so it can be closed.
                    while (m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired))
                    {
                        Thread.Sleep(20);
                    }
                    if (m_object != null && !((FormProgressBar)m_object).IsDisposed)
                    {
                        ((FormProgressBar)m_object).CloseForm();
                        ((FormProgressBar)m_object).Dispose();
                    }
                    m_text = string.Empty;
                    m_object = null;
                    _closeButton = false;
                    m_parentForm = null;
                }

                if (m_PBThread != null)
                {
                    // The reference is dropped without joining the thread.
                    m_PBThread = null;
                }
            }
            catch { }
        }
        
        internal static void SetText(string text)
        {
            try
            {
                if (m_object != null)
                {
                    // After End has disposed the form, the update is skipped.
                    if (!((FormProgressBar)m_object).IsDisposed)
                    {
                        ((FormProgressBar)m_object).SetText(text);
                        ((FormProgressBar)m_object).ShowCloseButton = _closeButton;
                        ((FormProgressBar)m_object).Activate();
                    }
                } 
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns 0 while no live dialog exists.
        /// </summary>
        internal static int GetTextLabelWidth()
        {
            if (m_object == null || ((FormProgressBar)m_object).IsDisposed)
            {
                return 0;
            }
            return ((FormProgressBar)m_object).GetTextLabelWidth;
        }
        /// <summary>
        /// Returns null while no live dialog exists.
        /// </summary>
        internal static System.Drawing.Font GetTextLabelFont()
        {
            if (m_object == null || ((FormProgressBar)m_object).IsDisposed)
            {
                return null;
            }

            return ((FormProgressBar)m_object).GetTextLabelFont;
        }
    }
}
