/*
 * Starts a Windows Forms program through the Visual Basic application framework as a single
 * instance with visual styles. Both constructors set those two flags, and Run(Form) stores the
 * main form, then starts the framework with the process's own command-line arguments.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO {
    class ApplicationEx : WindowsFormsApplicationBase {
        public ApplicationEx(AuthenticationMode mode)
            : base(mode) {
            InitializeAppProperties();
        }

        public ApplicationEx() {
            InitializeAppProperties();
        }

        protected virtual void InitializeAppProperties() {
            this.IsSingleInstance = true;
            this.EnableVisualStyles = true;
        }

        /// <summary>
        /// Runs the application with the given main form
        /// </summary>
        /// <param name="mainForm"></param>
        public virtual void Run(Form mainForm) {
            this.MainForm = mainForm;
            this.Run(this.CommandLineArgs);
        }

        private void Run(ReadOnlyCollection<string> commandLineArgs) {
            // The framework's Run takes a string array, so the read-only argument collection is
            // copied into one first.
            string[] args = (string[])new ArrayList(commandLineArgs).ToArray(typeof(string));
            base.Run(args);
        }
    }
}
