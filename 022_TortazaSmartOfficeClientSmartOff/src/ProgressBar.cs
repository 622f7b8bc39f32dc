using System;
using System.Threading;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
	/// <summary>
	/// Shows a modal progress form on its own thread; only one can be open at a time, tracked
	/// through the static fields.
	/// </summary>
	internal class ProgressBar
	{
		private static Thread m_PBThread = null;

		private static object m_object = null;

		private static System.Windows.Forms.Form m_parentForm = null;

		private static string m_text = string.Empty;

		private ProgressBar()
		{
		}

		/// <summary>
		/// ShowDialog blocks this worker thread until CloseForm is called. Every error is swallowed
		/// so the caller never sees a failure here.
		/// </summary>
		private static void ShowProgressbar()
		{
			try
			{
				System.Drawing.Size size;
				System.Drawing.Point location;
				if (m_parentForm != null)
				{
					size = m_parentForm.Size;
					location = m_parentForm.Location;
				}
				else
				{
					// With no parent form, the progress form is placed against the primary
					// screen's working area.
					size = Screen.PrimaryScreen.WorkingArea.Size;
					location = Screen.PrimaryScreen.WorkingArea.Location;
				}
				m_object = new FormProgressBar();
				(m_object as FormProgressBar).SetText(m_text);
				(m_object as FormProgressBar).SetLocation(size, location);
				(m_object as FormProgressBar).ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		public static void Start(string text, System.Windows.Forms.Form parent)
		{
			try
			{
				if (m_PBThread == null)
				{
					// The parent is taken only when no progress form is running; otherwise this
					// call does nothing.
					m_parentForm = parent;
					Start(text);
				}
			}
			catch (Exception)
			{
			}
		}

		public static void Start(string text)
		{
			try
			{
				if (m_PBThread == null)
				{
					if (m_parentForm == null)
					{
						m_parentForm = System.Windows.Forms.Form.ActiveForm;
					}
					m_text = text;
					m_PBThread = new Thread(ShowProgressbar);
					m_PBThread.Start();
					// Gives the worker thread time to create the form, since SetText does nothing
					// while m_object is still null.
					Thread.Sleep(200);
				}
				else
				{
					// Calling Start again while a form is running only changes its text.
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
				// Under Mono the dialog thread can still be making its form after Start's wait: the
				// form is waited for until its thread owns its window (IsHandleCreated is true already
				// while the window is being made), so that it is closed through its thread, not shown later.
				for (int i = 0; i < 50 && m_PBThread != null && m_PBThread.IsAlive && (m_object == null || !(m_object as FormProgressBar).InvokeRequired); i++)
					Thread.Sleep(100);
				if (m_PBThread != null)
				{
					// Keeps waiting past that limit while the thread lives, so that a form made later is
					// still closed through its thread.
					while (m_PBThread.IsAlive && (m_object == null || !(m_object as FormProgressBar).InvokeRequired))
					{
						Thread.Sleep(10);
					}
				}
				if (m_object != null)
				{
					(m_object as FormProgressBar).CloseForm();
					(m_object as FormProgressBar).Dispose();
					// Waits for the form to close before the fields are reset for the next Start.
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
			catch
			{
			}
		}

		public static void SetText(string text)
		{
			try
			{
				if (m_object != null)
				{
					(m_object as FormProgressBar).SetText(text);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
