/*
 * Asks SIHelper whether a session exists. When none does, it starts SmartBridgeDXO.exe from the
 * folder of the file registered for the SmartOffice.SBDXOLink progid. CheckSession returns only
 * SESSION_VALID or SESSION_NOT_FOUND. It returns NOT_FOUND right after launching, without waiting
 * for the new process.
 */
using System;
using System.IO;
using System.Diagnostics;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Helper class to open SBDXO if session not found.
    /// </summary>
    class SBDXOSession
    {
        public enum eSessionStatus
        {
            SESSION_NOT_FOUND,
            SESSION_VALID,
            SESSION_NOT_VALID
        }

        public eSessionStatus CheckSession()
        {
            eSessionStatus result = eSessionStatus.SESSION_NOT_FOUND;
            try
            {
                if (SIHelper.Instance.CheckSession())
                {
                    result = eSessionStatus.SESSION_VALID;
                    return result;
                }
                // Launch failures are logged inside OpenSBDXO, so the caller still receives
                // NOT_FOUND.
                OpenSBDXO();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        private void OpenSBDXO()
        {
            try
            {
                FileInfo fi = new FileInfo(Registry.GetPathFromProgid("SmartOffice.SBDXOLink"));
                Process.Start(Path.Combine(fi.Directory.FullName, "SmartBridgeDXO.exe"));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
