/*
 * Exposes two COM-callable methods that install or remove the sync component. Each hands the
 * folder containing this assembly to a new SODIInstaller and logs any failure instead of throwing
 * it.
 */
using System;
using System.Reflection;
using System.Configuration.Install;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SODI
{
    /// <summary>
    /// COM clients register and create the class by this GUID and ProgID. AutoDual builds a dual
    /// interface from the public members, so changing their order or signatures changes that
    /// interface for early-bound clients.
    /// </summary>
    [Guid("D7531EEC-4AD4-4184-9E6F-29D703DB19BB")]
    [ProgId("Tortaza.SmartOffice.Client.SODI.NordaVik")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Instance
    {
        private string _AssemblyPath = string.Empty;

        public Instance ()
        {
            _AssemblyPath = Assembly.GetExecutingAssembly().Location;
            // Removing the file name leaves the folder with its trailing separator. It only works
            // if the file is named exactly NordaVik.dll, matching case.
            _AssemblyPath = _AssemblyPath.Replace("NordaVik.dll", String.Empty);
        }
        public void InstallSync9()
        {
            try
            {
                // Each call creates a fresh installer. Exceptions go to the log, and the COM
                // caller sees a normal return.
                SODIInstaller installer = new SODIInstaller();
                installer.InstallSync9(_AssemblyPath);
            }
            catch (Exception exception)
            {
                LogWriter.Instance.LogException(exception);
            }
        }

        public void UnInstallSync9()
        {
            try
            {
                SODIInstaller installer = new SODIInstaller();
                installer.UnInstallSync9(_AssemblyPath, true);
            }
            catch (Exception exception)
            {
                LogWriter.Instance.LogException(exception);
            }
        }


    }
}
