/*
 * Hooks into the .NET installer pipeline. The RunInstaller attribute lets installation tools find
 * this class, and the constructor subscribes handlers to the AfterInstall and AfterUninstall
 * events.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        private IContainer components = null;

        public Installer1()
            : base()
        {
            InitializeComponent();
            AfterInstall += new InstallEventHandler(AfterInstallEventHandler);
            AfterUninstall += new InstallEventHandler(AfterUninstallEventHandler);
        }

        private void AfterInstallEventHandler( Object sender, InstallEventArgs e )
        {
        }

        private void AfterUninstallEventHandler( Object sender, InstallEventArgs e )
        {
            // Runs after uninstallation has finished and passes the runtime type of the event
            // arguments object to CustomUnregister.
            SmartPost.CustomUnregister(e.GetType());
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container only on an explicit Dispose call, not from a finalizer, and
            // only once InitializeComponent has created it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
