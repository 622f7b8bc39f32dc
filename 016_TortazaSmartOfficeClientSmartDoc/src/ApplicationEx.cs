using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Uses the Visual Basic application model to get single-instance startup; a second launch is
    /// handed to the running instance instead of opening another main form.
    /// </summary>
    internal class ApplicationEx : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        public ApplicationEx(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode mode)
            : base(mode)
        {
            InitializeAppProperties();
        }

        public ApplicationEx()
        {
            InitializeAppProperties();
        }

        /// <summary>
        /// Called from both constructors so every instance is single-instance with visual styles,
        /// whatever authentication mode is passed.
        /// </summary>
        protected virtual void InitializeAppProperties()
        {
            IsSingleInstance = true;
            EnableVisualStyles = true;
        }

        /// <summary>
        /// Starts the application's main event loop using the specified main form.
        /// </summary>
        /// <param name="mainForm">The main form of the application.</param>
        public virtual void Run(Form mainForm)
        {
            MainForm = mainForm;
            Run(CommandLineArgs);
        }

        /// <summary>
        /// Starts the application's main event loop with the given command line arguments.
        /// </summary>
        /// <param name="commandLineArgs">The command line arguments of the application.</param>
        private void Run(System.Collections.ObjectModel.ReadOnlyCollection<string> commandLineArgs)
        {
            // The base Run takes a string array, so the read-only argument collection is copied
            // into one.
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList(commandLineArgs);
            String[] args = (String[])arrayList.ToArray(typeof(string));

            base.Run(args);
        }

    }
}
