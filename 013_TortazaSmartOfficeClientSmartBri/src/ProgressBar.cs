using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// Static wrapper that shows one FormProgressBar as a modal dialog on its own thread. Only one
    /// can exist at a time; while it is running, Start just updates the text.
    /// </summary>
    internal class ProgressBar
    {
        #region Private Members

        private static Thread m_PBThread = null;
        private static Object m_object = null;
        private static Form m_parentForm = null;
        private static string m_text = string.Empty;
        private static readonly object m_lock = new object();

        #endregion

        #region Ctor

        private ProgressBar()
        { }

        #endregion

        #region Implementation

        /// <summary>
        /// Runs on the progress thread. ShowDialog blocks here until CloseForm. With no parent
        /// form, the dialog is placed using the primary screen's working area.
        /// </summary>
        private static void ShowProgressbar()
        {
            try
            {
                Size workingAreaSize;
                Point workingAreaLocation;

                if (m_parentForm != null)
                {
                    workingAreaSize = m_parentForm.Size;
                    workingAreaLocation = m_parentForm.Location;
                }
                else
                {
                    // Get primary screen working area size and location
                    workingAreaSize = Screen.PrimaryScreen.WorkingArea.Size;
                    workingAreaLocation = Screen.PrimaryScreen.WorkingArea.Location;
                }

                FormProgressBar form = new FormProgressBar();
                lock (m_lock)
                {
                    // End may already have run for this window; it must not open afterwards.
                    if (m_PBThread != Thread.CurrentThread)
                    {
                        form.Dispose();
                        return;
                    }
                    m_object = form;
                }
                ((FormProgressBar)m_object).SetText(m_text);
                ((FormProgressBar)m_object).SetLocation(workingAreaSize, workingAreaLocation);
                ((FormProgressBar)m_object).ShowDialog();
            }
            catch (Exception ex) { }
        }

        public static void Start(string text, Form parent)
        {
            try
            {
                // The parent is recorded only for the first Start; later calls keep the original
                // placement.
                if (m_PBThread == null)
                {
                    m_parentForm = parent;

                    Start(text);
                }
            }
            catch (Exception ex) { }
        }

        public static void Start(string text)
        {
            try
            {
                if (m_PBThread == null)
                {
                    m_text = text;
                    m_PBThread = new Thread(new ThreadStart(ShowProgressbar));
                    m_PBThread.Start();
                    // Gives the thread time to create m_object; calling SetText earlier finds it
                    // still null and does nothing (End waits for it).
                    Thread.Sleep(200);
                }
                else
                {
                    SetText(text);
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// The 200 ms wait lets the dialog close before the state is cleared. m_PBThread is reset
        /// even when no form existed, so a later Start can launch a new one.
        /// </summary>
        public static void End()
        {
            try
            {
                // Under Mono the thread can still be making its form after Start's wait: the form is
                // waited for until it belongs to its thread (Mono records that only once its window is
                // made), so that the dialog is closed through its thread, not shown later.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                    Thread.Sleep(100);
                lock (m_lock)
                {
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).CloseForm();
                    Thread.Sleep(200);
                    m_text = string.Empty;
                    m_object = null;
                    m_parentForm = null;
                }

                if (m_PBThread != null)
                {
                    m_PBThread = null;
                }
                }
            }
            catch { }
        }

        public static void SetText(string text)
        {
            try
            {
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).SetText(text);
                }
            }
            catch (Exception ex) { }
        }

        #endregion
    }
}
