/*
 * Closes message boxes from a thread-pool timer that first fires after 300 ms and then every 300
 * ms. It picks forms by the type name MessageBoxForm, adds each caption under a lock, and closes
 * the form through BeginInvoke on its own thread. An InvalidOperationException during the scan is
 * ignored, and that tick ends. Dispose stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SmartOffice.Tests.SmartOfficeAnalyzer
{
    /// <summary>Closes the message boxes a job shows (Mono's MessageBoxForm) and keeps their captions.</summary>
    public sealed class MessageBoxCloser : IDisposable
    {
        readonly System.Threading.Timer _timer;
        public readonly List<string> Captions = new List<string>();

        public MessageBoxCloser()
        {
            _timer = new System.Threading.Timer(_ =>
            {
                try
                {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    lock (Captions) Captions.Add(form.Text);
                    form.BeginInvoke(new Action(form.Close));
                }
                }
                catch (InvalidOperationException) { }
            }, null, 300, 300);
        }

        public void Dispose() => _timer.Dispose();
    }
}
