using System;
using System.Threading;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Singleton class to handle the progress bar with start and end functions across the DLL
    /// </summary>
    public class ProgressBar
    {
        /// <summary>
        /// Shared static state allows one dialog at a time. A non-null thread means Start ran and
        /// End has not yet run.
        /// </summary>
        static Thread m_PBThread = null;
        static object m_object = null;
        static Form m_parentForm=null;
        static string m_text = string.Empty;

        /// <summary>
        /// Internal implementation of showing progress bar
        /// </summary>
        static void ShowProgressbar()
        {
            try
            {
                System.Drawing.Size siz;
                System.Drawing.Point pt;
                if (m_parentForm != null)
                {
                    //Get details about form
                    siz = m_parentForm.Size;
                    pt = m_parentForm.Location;
                }
                else
                {
                    //Get details about system
                    siz = Screen.PrimaryScreen.WorkingArea.Size;
                    pt = Screen.PrimaryScreen.WorkingArea.Location;
                }
                // The dialog is created and shown modally on its own thread, so it keeps painting
                // while the caller's thread is busy. ShowDialog blocks this thread until the form
                // closes.
                m_object = new Form_ProgressBar();
                ((Form_ProgressBar)m_object).SetText(m_text);
                ((Form_ProgressBar)m_object).SetLocation(siz, pt);
                ((Form_ProgressBar)m_object).ShowDialog();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Start the Progress Bar logic but pass the parent as the param
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="parent">Parent form to center the progress bar</param>
        public static void Start(string text, Form parent)
        {
            try
            {
                if (m_PBThread == null)
                {
                    // The parent is recorded only when no dialog is running; otherwise it is
                    // ignored.
                    m_parentForm = parent;
                    Start(text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Using workingarea of primary screen and pass it to the PB to center on the screen
        /// </summary>
        /// <param name="text">Text to display</param>
        public static void Start(string text)
        {
            try
            {


                // Form.ActiveForm can be null. In that case ShowProgressbar centres on the primary
                // screen's working area.
                if (m_PBThread == null)
                {
                    //If the parent form is not passed and program is started for the first time then 
                    //get the last known active form information to center the progress bar on it
                    if (m_parentForm == null)
                    {
                        //Obtain the last access form to position the progress bar
                        m_parentForm = Form.ActiveForm;
                    }

                    m_text = text;
                    //Create a thread and start to display the progress bar
                    m_PBThread = new Thread(ShowProgressbar);
                    m_PBThread.Start();
                    // The pause gives the new thread time to create the form. Until then, SetText
                    // finds no form and does nothing to it.
                    Thread.Sleep(200);         //wait for sometime to form to display
                }
                else
                {
                    //Call to update the progress bar
                    SetText(text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To end the progress bar
        /// </summary>
        public static void End()
        {
            try
            {
                // Under Mono the dialog thread can still be making its form after Start's wait: the
                // form is waited for until its thread owns its window (IsHandleCreated is true already
                // while the window is being made), so that it is closed through its thread, not shown later.
                for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((Form_ProgressBar)m_object).InvokeRequired); i++)
                    Thread.Sleep(100);
                if (m_object != null && !((Form_ProgressBar)m_object).IsDisposed)
                {
                    //call the progress method on the drawing thread cross-thread safe
                    ((Form_ProgressBar)m_object).CloseForm();
                    //Dispose the form
                    ((Form_ProgressBar)m_object).Dispose();
                    // After closing, the text and parent are cleared, so the next Start picks up a
                    // fresh active form.
                    Thread.Sleep(200);         //wait for sometime for form to close
                    m_text = string.Empty;
                    m_object = null;
                    m_parentForm = null;

                }
                else
                {
                    m_object = null;
                }
                if (m_PBThread != null)
                {

                    // Clearing the reference lets the next Start create a new thread.
                    m_PBThread = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set the text of the form from the desired thread
        /// </summary>
        /// <param name="text">Text to display on the form</param>
        public static void SetText(string text)
        {
            try
            {
                // Text sent before the form exists, or after End, is dropped.
                if (m_object != null)
                {
                    if (!((Form_ProgressBar)m_object).IsDisposed)
                    {
                        ((Form_ProgressBar)m_object).SetText(text);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
