using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// One progress window at a time, shown on its own thread and message loop so the caller's thread keeps
    /// working.
    /// </summary>
    class ProgressBar
    {
        static private Thread m_PBThread = null;
        private static object m_object = null;
        private static Form m_parentForm = null;
        private static String m_text = String.Empty;
        private static readonly object m_lock = new object();

        private ProgressBar()
        { }

        private static void ShowProgressbar()
        {
            try
            {
                Size parentSize;
                Point parentLocation;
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
                // The form is created on the background thread. CloseForm and SetText are called
                // from other threads, so FormProgressBar must marshal to its own thread.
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
                ((FormProgressBar)m_object).SetLocation(parentSize, parentLocation);
                // A message loop of this thread alone: under Mono a modal dialog closed from another
                // thread waits for its unmapping while that thread waits for the X lock.
                Application.Run((FormProgressBar)m_object);
            }
            catch (Exception)
            {
            } 
        }

        /// <summary>
        /// The parent is ignored when a window is already running.
        /// </summary>
        public static void Start(String text, Form parent)
        {
            try
            {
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

        public static void Start(String text)
        {
            try
            {
                if (m_PBThread ==null)
                {

                    if (m_parentForm == null)
                    {
                        // With no parent given, the window centres on the active form, or the
                        // primary screen when there is none.
                        m_parentForm = Form.ActiveForm;
                    }
                    m_text = text;
                    m_PBThread = new Thread(new ThreadStart(ShowProgressbar));
                    m_PBThread.Start();
                    // The short wait gives the thread time to create the form, so an immediate
                    // SetText usually finds it. That is not guaranteed (End waits for it).
                    Thread.Sleep(200);
                }
                else
                {
                    // A second Start only updates the text of the open window.
                    SetText(text);
                }
            }
            catch (Exception)
            {
                
            }
        }

        public static void End()
        {
            try
            {
                // On a busy machine the thread can still be making the form after Start's wait: it is
                // waited for (at most 5 s) until it belongs to its thread (under Mono the handle shows
                // before InvokeRequired does), so that it is closed through that thread, not shown later.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
                    Thread.Sleep(100);
                lock (m_lock)
                {
                if(m_object != null)
                {
                    ((FormProgressBar)m_object).CloseForm();
                    ((FormProgressBar)m_object).Dispose();
                    // Gives the window thread time to finish closing before the state is reset for
                    // the next Start.
                    Thread.Sleep(200);
                    m_text = String.Empty;
                    m_object = null;
                    m_parentForm = null;
                }
                if (m_PBThread != null)
                {
                    // Clears the thread even when the form was never created, so a later Start can
                    // begin a new window.
                    m_PBThread = null;
                }
                }
            }
            catch
            {             
            }
        }

        public static void SetText(String text)
        {
            try
            {
                if (m_object != null)
                {
                    ((FormProgressBar)m_object).SetText(text);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
