/*
 * Runs Connect's custom registration after the installer finishes installing, and its custom
 * unregistration after uninstalling.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Configuration.Install;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    [RunInstaller(true)]
    public partial class Installer1 : Installer
    {
        public Installer1()
        {
            InitializeComponent();
            // The handlers are attached in the constructor, so they are already in place when the
            // installer framework raises AfterInstall or AfterUninstall.
            AfterInstall += new InstallEventHandler(AfterInstallEventHandler);
            AfterUninstall += new InstallEventHandler(AfterUninstallEventHandler);
        }

        private void AfterInstallEventHandler(object sender, InstallEventArgs e)
        {
            Connect.CustomRegister(e.GetType());
        }
        private void AfterUninstallEventHandler(object sender, InstallEventArgs e)
        {
            Connect.CustomUnregister(e.GetType());
        }
    }
}
