/*
 * Checks whether a SmartOffice desktop-integration session exists and belongs to a given user. It
 * can first launch the integration executable and poll for a login until a timeout.
 * CheckUserSession calls Launch when waiting is requested, and Launch blocks on WaitForLogin.
 * CheckUserSession then turns ValidateSession's three-state result into a bool and shows a message
 * for each failure. All session state is read through SIHelper.Instance, and exceptions are logged
 * and swallowed, so failures come back as false or SESSION_NOT_FOUND.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;
namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    class SBDXOSession
    {
        #region - Declarations -

        public enum eSessionStatus { SESSION_NOT_FOUND, SESSION_VALID, SESSION_NOT_VALID };
        /// <summary>
        /// Polling timeout in seconds for WaitForLogin, and also the starting value of the
        /// countdown shown in the tray popup.
        /// </summary>
        int _seconds2Wait = 60;

        #endregion

        #region - Public methods -

        /// <summary>
        /// When waitForLogin is false nothing is launched up front. A missing session then shows a
        /// message and starts the integration executable, so the user can log in before trying
        /// again.
        /// </summary>
        public bool CheckUserSession(string userID, bool waitForLogin = true)
        {
            bool _valid = false;
            try
            {
                if (waitForLogin) { Launch(); }

                switch (ValidateSession(userID))
                {
                    case eSessionStatus.SESSION_VALID:
                        _valid = true;
                        break;
                    case eSessionStatus.SESSION_NOT_VALID:
                        _valid = false;
                        MessageBoxEx.Show(ResourceHelper.MSG_SDI_WRONG_CREDENTIAL, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        Util.LogMessage("'SmartOffice' and 'SmartOffice Desktop Integration' logged-in credential mismatch.");
                        break;
                    case eSessionStatus.SESSION_NOT_FOUND:
                        _valid = false;
                        if (waitForLogin) { MessageBoxEx.Show(ResourceHelper.MSG_NOSESSION_TIMER_UP, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop); }
                        else { MessageBoxEx.Show(ResourceHelper.MSG_NOSESSION_BEFORE_WORKFLOW, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop); OpenSBDXO(); }
                        break;
                }
            }
            catch (Exception ex) { Util.LogException(ex); }
            return _valid;
        }
        public eSessionStatus ValidateSession(string userID)
        {
            eSessionStatus _status = eSessionStatus.SESSION_NOT_FOUND;
            // A missing session gives SESSION_NOT_FOUND. An existing session gives SESSION_VALID
            // only when SOUserIdTxt equals userID by an ordinal, case-sensitive string comparison,
            // and SESSION_NOT_VALID otherwise.
            try { _status = SIHelper.Instance.CheckSession() ? SIHelper.Instance.SOUserIdTxt.Equals(userID) ? eSessionStatus.SESSION_VALID : eSessionStatus.SESSION_NOT_VALID : eSessionStatus.SESSION_NOT_FOUND; }
            catch (Exception ex) { Util.LogException(ex); }
            return _status;
        }

        #endregion        

        #region - Private methods -

        void Launch()
        {
            try
            {
                // If a session already exists, nothing is launched and CheckUserSession validates
                // right away.
                if (!SIHelper.Instance.CheckSession())
                {
                    Util.ProgressBar.End();
                    Util.TrayPopUp.Start("Please log into 'SmartOffice Desktop Integration'");
                    OpenSBDXO();
                    // Blocks the caller until polling ends; ConfigureAwait(false) inside
                    // WaitForLogin means its continuations do not need this blocked thread.
                    WaitForLogin().Wait();
                }
            }
            catch (Exception ex) { Util.LogException(ex); }
        }
        async Task WaitForLogin()
        {
            DateTime dtStart = DateTime.Now;
            int secElapsed;
            // Elapsed time is read before each one-second delay, so the loop can run about one
            // second past the limit. For example, with 60 seconds it reads 59, waits, passes 59 <
            // 60, then reads 60, shows 0, waits again and exits. The loop also stops as soon as a
            // session appears or SIHelper reports StopCorrespondence.
            do
            {
                secElapsed = (int)(DateTime.Now - dtStart).TotalSeconds;
                Util.TrayPopUp.SetText(string.Format("Please log into 'SmartOffice Desktop Integration'... {0}", _seconds2Wait - secElapsed));
                await Task.Delay(1000).ConfigureAwait(false);
            }
            while (!SIHelper.Instance.CheckSession() && !SIHelper.Instance.StopCorrespondence && secElapsed < _seconds2Wait);
            Util.TrayPopUp.End();
        }
        void OpenSBDXO()
        {
            try
            {
                // Finds the executable in the directory of the file registered for the
                // "SmartOffice.SBDXOLink" ProgID; a missing registration or file throws here and
                // is only logged.
                FileInfo fiProgid = new FileInfo(Registry.GetPathFromProgid("SmartOffice.SBDXOLink"));
                Process.Start(Path.Combine(fiProgid.Directory.FullName, "SmartBridgeDXO.exe"));
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        #endregion
    }
}
