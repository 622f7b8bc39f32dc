using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmartOffice.Tests.SmartBridgeDXO
{
    /// <summary>
    /// A display as slow as the busy machine's: Mono's X11 lock is held for two seconds, so that a
    /// progress popup's form is made only after its Start has waited its 200 ms and the job has gone
    /// on to End (013's FormProgressBar is also 016's and 018's; 011 shows 024's). Dispose waits until
    /// the lock is free.
    /// </summary>
    public sealed class BusyDisplay : IDisposable
    {
        readonly Thread _holder;

        public BusyDisplay()
        {
            Assert.False(Screen.PrimaryScreen.WorkingArea.IsEmpty); // the X11 driver is up
            object xlib = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("XlibLock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.NotNull(xlib);
            var held = new ManualResetEvent(false);
            _holder = new Thread(() => { lock (xlib) { held.Set(); Thread.Sleep(2000); } }) { IsBackground = true };
            _holder.Start();
            held.WaitOne();
        }

        public void Dispose() => _holder.Join();

        /// <summary>Whether a progress popup is still open three seconds after the display is free.</summary>
        public static bool PopupLeftOpen()
        {
            Thread.Sleep(3000);
            return Application.OpenForms.Cast<Form>().ToList().Any(f => f.GetType().Name == "FormProgressBar");
        }

        /// <summary>
        /// A part's progress popup (its static m_PBThread) started and ended at once on this busy display, as a
        /// job that ends early does: whether the popup's thread ends. A popup left open is closed, so the test host ends.
        /// </summary>
        public static bool PopupThreadEnds(Type progressBar, Action start, Action end, string form = "FormProgressBar")
        {
            Thread popup;
            using (new BusyDisplay())
            {
                start();
                popup = (Thread)progressBar.GetField("m_PBThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                end();
            }
            if (popup.Join(10000))
                return true;
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == form).ToList())
                f.Invoke((MethodInvoker)f.Close);
            return false;
        }
    }
}
