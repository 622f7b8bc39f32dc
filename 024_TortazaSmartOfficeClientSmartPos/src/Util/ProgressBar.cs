#region NAMESPACES

using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartPost.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
#endregion
namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    /// <summary>
    /// Shows a modal waiting dialog on its own thread so the caller's thread keeps working while
    /// the dialog stays responsive. All state is static, so only one dialog exists per process.
    /// </summary>
    public class ProgressBar
    {
        #region ATTRIBUTES
        private static Thread m_PBThread = null;
        private static object m_object = null;
        private static Form m_parentForm = null;
        private static string m_text = string.Empty;
        #endregion

        #region PRIVATE METHODS


        /// <summary>
        /// Thread body for the dialog thread. Application.Run runs its own message loop and does not
        /// return until the form is closed, which keeps this thread alive until End.
        /// </summary>
        private static void ShowProgressbar()
        {
            Size formSize;
            Point loc;

            try
            {
                // The dialog is positioned over the parent form; without a parent it uses the
                // primary screen's working area.
                if (m_parentForm != null)
                {
                    formSize  = m_parentForm.Size;
                    loc       = m_parentForm.Location;
                }
                else
                {
                    // to make progress bar at the center of screen.
                    formSize  = Screen.PrimaryScreen.WorkingArea.Size;
                    loc       = Screen.PrimaryScreen.WorkingArea.Location;
                }

                // The form is created on the dialog thread, so it belongs to that thread's message
                // loop.
                m_object  = new FormProgressBar();

                string loginDetail = string.Empty;

                ((FormProgressBar)m_object).SetText(m_text);
                ((FormProgressBar)m_object).SetLoginDetail(loginDetail);
                ((FormProgressBar)m_object).SetLocation(formSize, loc); 
                
                // End may have run before the form existed; then this thread is no longer the
                // progress thread and the dialog is not shown.
                // A message loop of this thread alone: under Mono a modal dialog disables the
                // forms of every thread and can leave the caller's dialog disabled.
                if (m_PBThread == Thread.CurrentThread)
                    Application.Run((FormProgressBar)m_object);
            }
            catch(Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Records the parent only when no dialog thread is running, so a later call cannot move a
        /// dialog that is already shown.
        /// </summary>
        public static void Start(string text, Form parent)
        {
            try
            {
                if (m_PBThread == null)
                {
                    m_parentForm = parent;
                    ProgressBar.Start(text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Start the progress bar
        /// </summary>
        public static void Start(string text)
        {
			// do not started duplicate thread if progress bar and locking form already exists.
			if (!SIManager.Instance.ShowUI) return;
			try
            {
					// A second Start while the dialog is up only updates the text instead of
					// opening another dialog.
					if (m_PBThread == null)
                {
                    // Falls back to whichever form is active at this moment, which may be null if
                    // the app is not in front.
                    if (m_parentForm == null) m_parentForm = Form.ActiveForm;

                    m_text = text;
                    // m_object is assigned on the new thread, so it can still be null right after
                    // Start returns; SetText then does nothing with the form.
                    m_PBThread = new Thread(ShowProgressbar);
                    m_PBThread.IsBackground = true;
                    m_PBThread.Start();

                    // sleep to fix an flow issue. this can be removed if flow issue gets fixed
                    System.Threading.Thread.Sleep(200);
                }
                else
                {
                    SetText(text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Close progress bar.
        /// </summary>
        public static void End()
        {
            if (!SIManager.Instance.ShowUI) return;

            try
            {
                // The form can only be closed through its own thread once that thread owns its
                // window (under Mono IsHandleCreated is true already while the window is being
                // made); the thread can still be making the form after Start's wait.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                    System.Threading.Thread.Sleep(100);
                // The form is closed and disposed from the calling thread, not from the thread
                // that created it.
                if (m_object != null && !((FormProgressBar)m_object).IsDisposed)
                {
                    ((FormProgressBar)m_object).CloseForm();
                    ((FormProgressBar)m_object).Dispose();

                    // sleep to fix an flow issue. this can be removed if flow issue gets fixed
                    System.Threading.Thread.Sleep(200);
                    
                    // State is reset only when a live form was found, so a stale parent or text
                    // can carry over into the next Start.
                    m_text      = string.Empty;
                    m_object    = null;
                    m_parentForm = null;
                }
                else
                    m_object = null;

                if (m_PBThread != null)
                {
                    // The dialog thread is let finish, so its modal loop has ended before the
                    // caller opens another dialog.
                    if (m_PBThread != Thread.CurrentThread)
                        m_PBThread.Join(5000);
                    // The thread reference is cleared without joining, so a new Start may begin
                    // before the old dialog thread has exited.
                    m_PBThread = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set the label to the progress bar
        /// </summary>
        /// <param name="text"></param>
        public static void SetText(string text)
        {
            if (!SIManager.Instance.ShowUI) return;

            try
            {
                if (m_object != null && !((FormProgressBar)m_object).IsDisposed)
                {
                    ((FormProgressBar)m_object).SetText(text);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
