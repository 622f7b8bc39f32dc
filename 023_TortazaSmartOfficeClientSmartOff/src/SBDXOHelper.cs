using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{

    /// <summary>
    /// Starts the desktop integration tool and checks whether it holds a logged-in session for a
    /// given user and site.
    /// </summary>
    public class SBDXOHelper
    {
        private static readonly int DefaultLoginTimeout = 60;
        /// <summary>
        /// Set by the wait loops and read right after Launch, so each check resets it before
        /// launching.
        /// </summary>
        private bool _hasROTIssue = false;

        //Time until which the Tray is popped up
        private static readonly int DefaultSSOLoginTimeout = 60;

        private SBDXOLinkHelper _sbdxolinkhelper;

        /// <summary>
        /// Instance field: a registry value raises it for this instance only and is never lowered
        /// below the default.
        /// </summary>
        int _seconds2Wait = DefaultLoginTimeout;

        public enum eSessionStatus
        {
            SESSION_NOT_FOUND = 0
            , SESSION_VALID = 1
            , SESSION_NOT_VALID = 2
            , HAS_ROT_ISSUE = 3
        }

        /// <summary>
        /// Start up function call that creates a SmartofficeDXO link helper object.
        /// </summary>
        public SBDXOHelper()
        {
            _sbdxolinkhelper = new SBDXOLinkHelper(Constants.APP_NAME);
        }

        /// <summary>
        /// Start up function that launches the Smartoffice Desktop Integration if the session is not present.
        /// Function waits until the login timeout for the Smartoffice login.
        /// </summary>
        /// <param name="userID"></param>
        public eSessionStatus CheckUserSession(string userID = "", bool waitForLogin = true)
        {
            eSessionStatus retValue = eSessionStatus.SESSION_NOT_FOUND;
            try
            {
                _hasROTIssue = false; //To launch the SBDXO

                if(waitForLogin)
                {
                    Launch();
                }

                retValue = ValidateSession(userID);

                // A ROT issue is reported only when a launch was tried. Without waiting, a missing
                // session just opens the tool so it can prompt for login in the background.
                if(waitForLogin && _hasROTIssue)
                { retValue = eSessionStatus.HAS_ROT_ISSUE; }
                else if (!waitForLogin && retValue == eSessionStatus.SESSION_NOT_FOUND) //Open Sbdxo so that next time the login information entered will be used and NEVER!!!Show login screen
                { OpenSBDXO(); }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }
        
        public eSessionStatus CheckUserSessionSSO(string userID, string sbdxoParamFile)
        {
            return CheckUserSessionSSO(userID, string.Empty, sbdxoParamFile);
        }

        /// <summary>
        /// Start up function that launches the Smartoffice Desktop Integration with the SSO param file if the session is not present.
        /// Function waits until the SSO login timeout for the Smartoffice login.
        /// </summary>
        /// <param name="userID"></param>
        public eSessionStatus CheckUserSessionSSO(string userID, string siteName, string sbdxoParamFile)
        {
            eSessionStatus retValue = eSessionStatus.SESSION_NOT_FOUND;
            try
            {
                _hasROTIssue = false; //To launch the SBDXO
                if (string.IsNullOrEmpty(userID))
                {
                    // With no user ID, the session is not treated as valid, so the launch below
                    // always runs when the param file exists.
                    retValue = eSessionStatus.SESSION_NOT_VALID; //Force launch with userID when not provided.
                } else
                {
                    retValue = ValidateSession(userID, siteName);
                }

                if(retValue != eSessionStatus.SESSION_VALID && File.Exists(sbdxoParamFile))
                {
                    Launch(sbdxoParamFile);
                }

                // After a ROT issue, the final check is skipped, since validating again would hide
                // the reported status.
                if(_hasROTIssue)
                {
                    retValue = eSessionStatus.HAS_ROT_ISSUE;
                } else
                {
                    retValue = ValidateSession(userID, siteName); //Final Check
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }


        /// <summary>
        /// This method validates the session where the user ID will be passed.
        /// </summary>
        /// <param name="userID">If provided it will be used as Extra validation.
        ///                       SBDXO's userID will be validated against the passed userID.
        ///                        </param>
        /// <returns>eSessionStatus value.
        ///               *SESSION_NOT_FOUND - if SBDXO is not running.
        ///               *SESSION_NOT_VALID - if SBDXO works fine, but There is no session.
        ///                                    or if userID is provided, but SBDXO user is different.
        ///               *SESSION_VALID - SBDXO ready to work  
        /// </returns>

        public eSessionStatus ValidateSession(string userID)
        {
            return ValidateSession(userID, string.Empty);
        }

        /// <summary>
        /// This method validates the session where the user ID and siteName will be passed.
        /// </summary>
        /// <param name="userID">If provided it will be used as Extra validation.
        ///                       SBDXO's userID will be validated against the passed userID.
        /// </param>
        /// <param name="siteName">If provided it will be used as Extra validation.
        ///                         SBDXO's siteName will be validated against th passed siteName.
        /// </param>
        /// <returns>eSessionStatus value.
        ///               *SESSION_NOT_FOUND - if SBDXO is not running.
        ///               *SESSION_NOT_VALID - if SBDXO works fine, but There is no session.
        ///                                    or if userID is provided, but SBDXO user is different.
        ///               *SESSION_VALID - SBDXO ready to work  
        /// </returns>
        public eSessionStatus ValidateSession(string userID, string siteName)
        {
            eSessionStatus retValue = eSessionStatus.SESSION_NOT_FOUND;

            try
            {
                if(string.IsNullOrEmpty(userID))
                {
                    // Without a user ID, any live session counts as valid, and "no session" is
                    // reported as SESSION_NOT_FOUND rather than NOT_VALID.
                    retValue = _sbdxolinkhelper.CheckSession() 
                        ? eSessionStatus.SESSION_VALID 
                        : eSessionStatus.SESSION_NOT_FOUND;
                }
                else if(_sbdxolinkhelper.CheckSession())
                {
                    string OfficeUserID = _sbdxolinkhelper.GetUserIDStr();
                    string OfficeSiteName = _sbdxolinkhelper.GetSiteName();
                    if (string.IsNullOrEmpty(siteName))
                    {
                        retValue = OfficeUserID.Equals(userID)
                                                ? eSessionStatus.SESSION_VALID
                                                : eSessionStatus.SESSION_NOT_VALID;
                    }
                    else
                    {
                        // The user ID comparison is case-sensitive, while the site name comparison
                        // ignores case.
                        retValue = OfficeUserID.Equals(userID) && OfficeSiteName.Equals(siteName, StringComparison.OrdinalIgnoreCase)
                                                ? eSessionStatus.SESSION_VALID
                                                : eSessionStatus.SESSION_NOT_VALID;
                    }
                }
                else
                {
                    retValue = eSessionStatus.SESSION_NOT_FOUND;
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }
        
        /// <summary>
        /// Private function to launch the SBDXO.
        /// As this function starts up the SBDXO, the LoginSessionID will not be refreshed.
        /// </summary>
        private void Launch(string sbdxoParamFile = "")
        {
            try
            {
                if (File.Exists(sbdxoParamFile))
                {
                    // The path is quoted so a param file path containing spaces reaches the tool
                    // as one argument.
                    string args = "\"" + sbdxoParamFile + "\"";
                    string filePath = Registry.GetPathFromProgid("SmartOffice.SmartBridgeDXO");
                    if (File.Exists(filePath) && File.Exists(sbdxoParamFile))
                    {
                        Process pSBDXO = new Process();
                        pSBDXO.StartInfo.FileName = filePath;
                        pSBDXO.StartInfo.Arguments = args;
                        pSBDXO.StartInfo.UseShellExecute = true;

                        //Starting the SBDXO as Normal User run, if UI is open
                        pSBDXO.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                        pSBDXO.Start();
                        // This blocks the calling thread for up to DefaultSSOLoginTimeout seconds.
                        // ConfigureAwait(false) in the loop avoids deadlocking a UI thread on
                        // Wait().
                        WaitForSSOLogin().Wait();
                    }
                    else
                    {
                        LogWriterFactory.GetLogWriter().LogMessage("SmartBridgeDXO.exe or the SSO param file is missing.");
                    }
                }
                else if (!_sbdxolinkhelper.CheckSession())
                {
                    //Start the background thread without waiting for it to finish
                    TrayPopUp.Start("Please log into 'SmartOffice Desktop Integration'");

                    // The timeout is read before waiting, because the countdown text and the loop
                    // both use _seconds2Wait.
                    GetLoginTimeoutFromSO();

                    OpenSBDXO();
                    WaitForLogin().Wait();
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// Start up function that launches the Smartoffice Desktop Integration without any login interaction
        /// </summary>
        public static void OpenSBDXO()
        {
            try
            {
                String filePath = Registry.GetPathFromProgid("SmartOffice.SmartBridgeDXO");
                
                if (File.Exists(filePath))
                {
                    Process.Start(filePath);
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }
        /// <summary>
        /// Get the Seconds to wait (Login Timeout) from HKCU and set it.
        /// </summary>
        private void GetLoginTimeoutFromSO()
        {
            try
            {
                string filePath = @"Software\Tortaza Inc\SODI";
                string RegKey = "LoginTimeout_SBDXO";
                object regVal = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, filePath, RegKey);
                if (regVal != null)
                {
                    int seVal = Converter.ToInt((string)regVal);
                    // Values below the default, and unparsable ones if Converter yields a smaller
                    // number, are ignored, so the wait is never shorter than 60 seconds.
                    if (seVal >= DefaultLoginTimeout)
                    {
                        _seconds2Wait = seVal;
                    }
                }
            }
            catch(Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// Private function that waits until either the SBDXO session is present,
        /// Or the login timeout,
        /// Or the TrayPopup UI has been closed by the user,
        /// Or a ROT issue is detected.
        /// </summary>
        /// <returns></returns>
        async private Task WaitForLogin()
        {
            try
            {
                DateTime dtStart = DateTime.Now;

                while (true)
                {
                    // Elapsed time is truncated to whole seconds, so the countdown shows
                    // _seconds2Wait down to 0 over about one-second steps.
                    int secElapsed = (int)(DateTime.Now - dtStart).TotalSeconds;

                    TrayPopUp.SetText(string.Format("Please log into 'SmartOffice Desktop Integration'... {0}",
                                                                    (_seconds2Wait - secElapsed)));
                    
                    await Task.Delay(1000).ConfigureAwait(continueOnCapturedContext: false);
                    
                    // Closing the tray popup ends the wait early, before the timeout applies.
                    if (_sbdxolinkhelper.CheckSession() || TrayPopUp.IsTrayClosed || !Form_TaskbarPopup.IsTrayRunning())
                    {
                        break;
                    }

                    // The check comes after the delay using the earlier reading, so the loop runs
                    // about one second past _seconds2Wait.
                    if (secElapsed >= _seconds2Wait)
                    {
                        break;
                    }
                    //Added for ROT Issue. Bypass timeout, if ROT issue is detected.
                     if (_sbdxolinkhelper.HasROTIssue())
                    {
                        _hasROTIssue = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The popup is closed on every exit path; End itself blocks for about 2.2 seconds.
                TrayPopUp.End();
            }
        }
        
        /// <summary>
        /// Private function that waits until either the SBDXO session is present,
        /// Or the SSO login timeout,
        /// Or a ROT issue is detected after the first 5 seconds.
        /// </summary>
        /// <returns></returns>
        async private Task WaitForSSOLogin()
        {
            try
            {
                int seconds2Wait = DefaultSSOLoginTimeout;
                DateTime dtStart = DateTime.Now;

                while (true)
                {
                    int secElapsed = (int)(DateTime.Now - dtStart).TotalSeconds;

                    TrayPopUp.SetText(string.Format("Login into 'SmartOffice Desktop Integration', please wait..."));
                    
                    await Task.Delay(1000).ConfigureAwait(continueOnCapturedContext: false);

                    if (_sbdxolinkhelper.CheckSession()) 
                    { break; }

                    if (secElapsed >= seconds2Wait) 
                    { break; }

                    //Added for ROT Issue. Bypass timeout, if ROT issue is detected.
                    if (secElapsed > 5 && _sbdxolinkhelper.HasROTIssue())
                    {
                        _hasROTIssue = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                TrayPopUp.End();
            }
        }
    }
}
