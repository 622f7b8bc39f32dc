using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.SmartBinder.Util
{
  /// <summary>
  /// Static helper that shows one progress dialog on its own thread and message loop, so the calling thread
  /// can keep working while the dialog stays responsive. Only one dialog exists at a time, and it
  /// is tracked by the static fields below.
  /// </summary>
  internal class ProgressBar
  {
    #region Private Members
    /// <summary>
    /// Thread to display the progress dialog
    /// </summary>
    static Thread m_PBThread = null;
    
    /// <summary>
    /// Object to hold the dialog
    /// </summary>
    static object m_object = null;

    /// <summary>
    /// Use to get the location of the progress dialog.
    /// It will be centered on the parent form.
    /// </summary>
    static Form m_parentForm = null;

    /// <summary>
    /// Store the message to be displayed in the dialog.
    /// </summary>
    static string m_text = String.Empty;
    #endregion

    #region Constructor

    /// <summary>
    /// Do not allow to create instance for this class.
    /// </summary>
    private ProgressBar()
    {
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Called when the thread created then this methods run in the thread.
    /// </summary>
    static void ShowProgressbar()
    {
      // Any failure while building or showing the dialog is swallowed, so a broken dialog never
      // stops the task it reports on.
      try
      {
        Size parentSize;
        Point parentLocation;
        // With no parent form, the dialog is centred on the primary screen's working area, so the
        // taskbar is left out.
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

        // The form is created on this thread, so this thread owns it. Its message loop runs here
        // until End closes the form.
        m_object = new FormProgressBar();
        ((FormProgressBar)m_object).SetText(m_text);
        ((FormProgressBar)m_object).SetLocation(parentSize, parentLocation);
        // A message loop of this thread alone: under Mono a modal dialog closed from another
        // thread waits for its unmapping while that thread waits for the X lock.
        Application.Run((FormProgressBar)m_object);
      }
      catch (Exception) { }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Start the progress dialog with the specified text.
    /// </summary>
    /// <param name="text">Text for Progress Dialog.</param>
    /// <param name="parent">Form on which the dialog is centered.</param>
    public static void Start(string text, Form parent)
    {
      // A dialog that is already running keeps its first parent. A second call with a new parent
      // is ignored and does not even update the text.
      try
      {
        if (m_PBThread == null)
        {
          // The parent is stored before the one-argument overload runs, so that overload will not
          // replace it with Form.ActiveForm.
          m_parentForm = parent;
          Start(text);
        }
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Start the progress dialog with the specified text.
    /// </summary>
    /// <param name="text">Text for Progress Dialog.</param>
    public static void Start(string text)
    {
      // When progress goes to the tray, this dialog is never shown, and End and SetText return
      // early in the same way.
      if ( SIHelper.Instance.ProgressInTray )
        return;

      try
      {
        // Only one dialog thread at a time. Calling this while a dialog is up only changes its
        // text.
        if (m_PBThread == null)
        {
          // Form.ActiveForm can itself be null, and then the dialog centres on the screen.
          if (m_parentForm == null)
            m_parentForm = Form.ActiveForm;

          m_text = text;

          // Starts the new thread.
          m_PBThread = new Thread(new ThreadStart(ShowProgressbar));
          m_PBThread.Start();
          // Gives the new thread time to create m_object, so that a SetText or End called right
          // after Start is likely to find the form. This is a timed wait, not a guarantee.
          Thread.Sleep(200);
        }
        else
          SetText(text);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Stop the progress dialog.
    /// </summary>
    public static void End()
    {
      if ( SIHelper.Instance.ProgressInTray )
        return;

      try
      {
        // On a busy machine the thread can still be making the form after Start's wait: its window
        // is waited for (at most 5 s), so that the form made a moment later is closed too, through
        // its own thread (under Mono the handle shows before InvokeRequired does).
        for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !((FormProgressBar)m_object).InvokeRequired); i++)
          Thread.Sleep(100);
        if (m_object != null)
        {
          ((FormProgressBar)m_object).CloseForm();
          ((FormProgressBar)m_object).Dispose();

          // Wait some time.
          Thread.Sleep(200);

          // The shared state is reset so the next Start begins with a fresh dialog and fresh
          // centring.
          m_text = string.Empty;
          m_object = null;
          m_parentForm = null;
        }

        // Release the thread.
        if (m_PBThread != null)
        {
          // The thread reference is cleared even when no form was found, so that Start can create
          // a new thread.
          m_PBThread = null;
        }
      }
      catch { } // Catch all exception
    }

    /// <summary>
    /// Change the text in the progress dialog.
    /// </summary>
    /// <param name="text">Change the text in the progress dialog.</param>
    public static void SetText(string text)
    {
      if ( SIHelper.Instance.ProgressInTray )
        return;

      try
      {
        if (m_object != null)
        {
          ((FormProgressBar)m_object).SetText(text);
        }
      }
      catch (Exception) { }
    }
    #endregion
  }
}
