using System;
using System.Threading;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinder.Util
{
  /// <summary>
  /// Static helper that shows one taskbar popup on its own thread. It follows the same
  /// single-instance pattern as ProgressBar, but it ignores the tray setting and stacks messages
  /// instead of replacing them.
  /// </summary>
  internal class TrayPopUp
  {
    #region Private Members
    /// <summary>
    /// Thread to display the tray popup
    /// </summary>
    static Thread m_PBThread = null;

    /// <summary>
    /// Object to hold the popup
    /// </summary>
    static object m_object = null;

    /// <summary>
    /// Store the message to be displayed in the popup.
    /// </summary>
    static string m_text = String.Empty;

    /// <summary>
    /// Signalled once the popup form has been created, or its creation has failed.
    /// </summary>
    static ManualResetEvent m_created = new ManualResetEvent(false);
    #endregion

    #region Constructor

    /// <summary>
    /// Do not allow to create instance for this class.
    /// </summary>
    private TrayPopUp()
    {
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Called when the thread created then this methods run in the thread.
    /// </summary>
    static void ShowTrayPopup()
    {
      try
      {
        // The form is created on this thread, and ShowDialog blocks it until End closes the popup.
        m_object = new FormTaskbarPopup();
        ((FormTaskbarPopup)m_object).AddMessage(m_text);
        m_created.Set();
        ((FormTaskbarPopup)m_object).ShowDialog();

      }
      catch (Exception) { m_created.Set(); }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Start the tray popup with the specified text.
    /// </summary>
    /// <param name="text">Text for the tray popup.</param>
    public static void Start(string text)
    {
      try
      {
        // Later calls while the popup is open add the text as another message rather than starting
        // a second popup.
        if (m_PBThread == null)
        {
          m_text = text;

          // Starts the new thread.
          m_created.Reset();
          m_PBThread = new Thread(new ThreadStart(ShowTrayPopup));
          m_PBThread.Start();
          // Wait until the popup form is created so that m_object is set before the caller's next
          // SetText or End.
          m_created.WaitOne();
        }
        else
          SetText(text);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Stop the tray popup.
    /// </summary>
    public static void End()
    {
      try
      {
        if (m_object != null)
        {
          ((FormTaskbarPopup)m_object).ShowLastMessage();
          // Holds the final message on screen for 2000 ms before closing. The calling thread is
          // blocked for this time.
          Thread.Sleep(2000);
          ((FormTaskbarPopup)m_object).CloseForm();
          ((FormTaskbarPopup)m_object).Dispose();
          
          // Wait some time.
          Thread.Sleep(200);

          // The state is reset so the next Start opens a fresh popup with its own message list.
          m_text = string.Empty;
          m_object = null;
        }

        // Release the thread.
        if (m_PBThread != null)
        {
          // The thread reference is cleared even if the popup was never created, so Start can run
          // again.
          m_PBThread = null;
        }
      }
      catch { } // Catch all exception
    }

    /// <summary>
    /// Add the text to the tray popup.
    /// </summary>
    /// <param name="text">Text to add to the tray popup.</param>
    public static void SetText(string text)
    {
      try
      {
        // Text sent before the popup form exists is dropped.
        if (m_object != null)
        {
          ((FormTaskbarPopup)m_object).AddMessage(text);
        }
      }
      catch (Exception) { }
    }
    #endregion
  }
}
