using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ProgressBar = Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.ProgressBar;
using Xunit;

namespace SmartOffice.Tests.SmartClientOL
{
    /// <summary>
    /// 014's progress popup ended right after Start, as Mark Done does when nothing is selected, while the
    /// popup's thread cannot make its form within Start's wait, as on a busy machine (here another thread holds
    /// Mono's X11 lock for 1 s): the popup's thread must end.
    /// </summary>
    [Collection("ROT")]
    public class ProgressPopupTests
    {
        [Fact]
        public void EndRightAfterStartClosesThePopupMadeLater()
        {
            Assert.False(Screen.PrimaryScreen.WorkingArea.IsEmpty); // the X11 driver is up
            object xlib = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("XlibLock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var held = new ManualResetEvent(false);
            new Thread(() => { lock (xlib) { held.Set(); Thread.Sleep(1000); } }).Start();
            held.WaitOne();
            ProgressBar.Start("Processing...");
            var popup = (Thread)typeof(ProgressBar).GetField("m_PBThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ProgressBar.End();
            try { Assert.True(popup.Join(10000), "the progress popup is still open"); }
            finally { if (popup.IsAlive) foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "FormProgressBar").ToList()) f.Invoke((MethodInvoker)f.Close); }
        }
    }
}
