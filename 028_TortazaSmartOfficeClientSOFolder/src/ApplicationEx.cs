/*
 * Sets up a Windows Forms application host that allows only one running instance and turns on
 * visual styles. It also provides an owner-window object that reports the current foreground
 * window. ApplicationEx configures itself in both constructors. Run(Form) stores the form as the
 * main form before passing the process's command-line arguments to the base run loop.
 * ForegroundWindow is one shared instance whose handle is fetched from user32 each time it is
 * read.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Forms;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    internal class ApplicationEx : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {

        [DebuggerStepThrough()]
        public ApplicationEx(AuthenticationMode mode) : base(mode)
        {
            InitializeAppProperties();
        }

        [DebuggerStepThrough()]
        public ApplicationEx() : base()
        {
            InitializeAppProperties();
        }

        /// <summary>
        /// Called from both constructors, so an override runs before a derived class's own
        /// constructor body. IsSingleInstance makes a second launch hand off to the running
        /// instance instead of starting its own.
        /// </summary>
        protected virtual void InitializeAppProperties()
        {
            this.IsSingleInstance = true;
            this.EnableVisualStyles = true;
        }

        [DebuggerStepThrough()]
        public virtual void Run(Form mainForm)
        {
            // MainForm has to be set before the base run starts, because the base class opens that
            // form as the main window.
            this.MainForm = mainForm;
            Run(this.CommandLineArgs);
        }
        [DebuggerStepThrough()]
        private void Run(System.Collections.ObjectModel.ReadOnlyCollection<string> commandLineArgs)
        {
            // The read-only collection is copied through an ArrayList to get the string[] the base
            // Run overload takes; no arguments gives an empty array.
            System.Collections.ArrayList args = new System.Collections.ArrayList(commandLineArgs);
            var argsCollection = (string[])(args.ToArray(typeof(string)));
            base.Run(argsCollection);
        }

    }

    public class ForegroundWindow : IWin32Window
    {

        #region Private members

        static ForegroundWindow _window = new ForegroundWindow();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the static instance behind Instance is the only one.
        /// </summary>
        ForegroundWindow()
        {
        }

        #endregion

        #region Public methods

        public static IWin32Window Instance
        {
            get { return _window; }
        }

        #endregion

        #region IWin32Window

        /// <summary>
        /// This is an explicit interface member, so Handle can only be reached through an
        /// IWin32Window reference. Each read returns whichever window is in front at that moment,
        /// which may belong to another process.
        /// </summary>
        IntPtr IWin32Window.Handle
        {
            get { return GetForegroundWindow(); }
        }

        #endregion

    }
}
