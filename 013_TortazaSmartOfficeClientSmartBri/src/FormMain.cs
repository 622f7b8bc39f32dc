/*
 * Runs a hidden tray form that signs the user in through SessionValidator, either from dxo XML
 * passed in through InputDXOXml or from the FormLogin dialog. A successful sign-in ends in
 * StartSession. It stores the credential and session detail in the shared Constants fields and
 * writes timeout and version values to the registry. It also registers an SBDXOLink in the running
 * object table, where other processes read the session and ask for the credential encrypted with
 * their own key. A one-minute timer counts session minutes and logs out at the timeout. Logout and
 * ExitApp unpublish the link and clear the Constants state, and FormOptions edits the two start-up
 * settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// Hidden main form: owns the tray icon and its menu, signs in (dialog or dxo input) through
    /// SessionValidator, and publishes the session through SBDXOLink in the running object table,
    /// where the other programs read it. Logout and exit revoke it.
    /// </summary>
    class FormMain : Form
    {
        /// <summary>
        /// Init vector SBDXOLinkHelper asks the link's GetLoginCredential with.
        /// </summary>
        internal const string LINK_INIT_VECTOR = "YOUR-CREDENTIAL-KEY-GUID";

        private NotifyIcon _tray;
        private ToolStripMenuItem _miLogin, _miLogout, _miStartWindows, _miStartOffice;
        private Timer _sessionTimer;
        /// <summary>
        /// Minutes since the current session started: incremented once per tick of _sessionTimer
        /// and reset to zero by StartSession.
        /// </summary>
        private int _sessionMinutes;
        /// <summary>
        /// Null whenever no session is published; StartSession creates a fresh link and Logout
        /// disposes and clears it.
        /// </summary>
        private SBDXOLink.SBDXOLink _link;
        /// <summary>
        /// Pending dxo XML for the next FormShow. It is never null, because the setter maps null to
        /// an empty string.
        /// </summary>
        private string _inputDXOXml = string.Empty;

        public string InputDXOXml
        {
            set { _inputDXOXml = value ?? string.Empty; }
        }

        /// <summary>
        /// Builds the tray menu and the timer, shows the logged-off tray state, and defers FormShow
        /// until Load has finished by posting it with BeginInvoke.
        /// </summary>
        public FormMain()
        {
            Text = ResourceHelper.APP_NAME;
            Icon = Resources.ezlogo;

            ContextMenuStrip menu = new ContextMenuStrip();
            _miLogin = new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_LOGIN, null, (s, e) => FormShow());
            _miLogout = new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_LOGOUT, null, (s, e) => Logout());
            // Each start-with item flips the setting it reads from Util, not its own Checked
            // state, which is refreshed only when the submenu opens.
            _miStartWindows = new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_STARTWITH_WINDOWS, null, (s, e) => Util.SetLaunchOnWinStartup(!Util.GetLaunchOnWinStartup()));
            _miStartOffice = new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_STARTWITH_MSO, null, (s, e) => Util.SetLaunchOnMSOStartup(!Util.GetLaunchOnMSOStartup()));
            ToolStripMenuItem miStartWith = new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_STARTWITH, null, _miStartWindows, _miStartOffice);
            miStartWith.DropDownOpening += (s, e) =>
            {
                _miStartWindows.Checked = Util.GetLaunchOnWinStartup();
                _miStartOffice.Checked = Util.GetLaunchOnMSOStartup();
            };
            menu.Items.AddRange(new ToolStripItem[] {
                _miLogin, _miLogout, miStartWith,
                new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_OPTIONS, null, (s, e) => new FormOptions().ShowDialog()),
                new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_VIEWLOG, null, (s, e) => Util.RunSmartOfficeAnalyzer()),
                new ToolStripMenuItem(ResourceHelper.TRAY_MENU_ITEM_EXIT, null, (s, e) => ExitApp()) });

            _tray = new NotifyIcon { ContextMenuStrip = menu, Visible = true };
            _tray.DoubleClick += (s, e) => FormShow();

            // Ticks every 60,000 ms; SessionTimer_Tick counts each tick as one minute of the
            // session.
            _sessionTimer = new Timer { Interval = 60 * 1000 };
            _sessionTimer.Tick += SessionTimer_Tick;

            SetTrayState(null);
            Load += (s, e) => BeginInvoke(new Action(FormShow));
        }

        /// <summary>
        /// Signs in from the dxo input when there is one, else shows the sign-in dialog unless a
        /// session is already active.
        /// </summary>
        public void FormShow()
        {
            try
            {
                // A default profile is created before any sign-in path runs.
                if (!Util.IsProfileExist())
                    Util.CreateDefaultProfile();

                if (!string.IsNullOrEmpty(_inputDXOXml))
                {
                    // The pending XML is cleared before it is used, so it is tried only once, even
                    // if parsing or validation throws. That exception is logged by the catch
                    // below.
                    string dxoXml = _inputDXOXml;
                    _inputDXOXml = string.Empty;
                    if (!LoginFromDXOXml(dxoXml))
                        ShowBalloon(ResourceHelper.MSG_LOGIN_FAILED, ToolTipIcon.Error);
                }
                else if (Constants._HasLoginDetail)
                {
                    // With an active session only the login balloon is shown, not a second dialog.
                    ShowBalloon(ResourceHelper.BALLOON_TXT_LOGIN, ToolTipIcon.Info);
                }
                else
                {
                    using (FormLogin login = new FormLogin(this))
                        login.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Signs in with a dxo element, whose values are attributes or child elements (url, sourl,
        /// office, user, password, dxourl, sitename, adpname, adpuser, adppwd, createdon): dxourl with
        /// a password uses the DXO adapter, dxourl alone the DXO proxy, else the XML engine url.
        /// A dxo created more than FileCreationTimeOut minutes ago (UTC) is refused.
        /// </summary>
        internal bool LoginFromDXOXml(string dxoXml)
        {
            // XElement.Parse throws on malformed XML; the exception reaches the caller, which in
            // FormShow logs it.
            XElement dxo = XElement.Parse(dxoXml);
            // An attribute wins over a child element of the same name. A value missing from both
            // becomes an empty string, and every value is trimmed.
            Func<string, string> val = name => ((string)dxo.Attribute(name) ?? (string)dxo.Element(name) ?? string.Empty).Trim();

            DateTime created;
            // A missing or unparsable createdon skips the age check entirely. A time without a
            // zone is read as UTC. For example, if FileCreationTimeOut were 10, a file created 11
            // minutes ago is refused and one created 9 minutes ago goes on.
            if (DateTime.TryParse(val("createdon"), null, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out created)
                && DateTime.UtcNow - created > TimeSpan.FromMinutes(Constants.FileCreationTimeOut))
            {
                Util.LogMessage("Sign-in file has expired.");
                return false;
            }

            SessionValidator validator = new SessionValidator();
            // Only the presence of dxourl picks the DXO paths; a password then selects the adapter
            // login, and its absence the proxy login with the adp values.
            bool isDXO = !string.IsNullOrEmpty(val("dxourl"));
            bool valid;
            if (isDXO && !string.IsNullOrEmpty(val("password")))
                valid = validator.ValidateDXOAdpaterLogin(val("dxourl"), val("sitename"), val("sourl"), val("office"), val("user"), val("password"));
            else if (isDXO)
                valid = validator.ValidateDXOProxyLogin(val("dxourl"), val("sitename"), val("office"), val("user"), val("adpname"), val("adpuser"), val("adppwd"));
            else
                valid = validator.ValidateXmlEngineLogin(val("url"), val("sourl"), val("office"), val("user"), val("password"));

            // StartSession runs only when validation succeeded.
            return valid && StartSession(validator, isDXO);
        }

        /// <summary>
        /// Signs in to the XML engine of the XmlEngineUrl setting (the sign-in dialog).
        /// </summary>
        internal bool LoginXmlEngine(string officename, string username, string password)
        {
            // The second url is the engine url cut to scheme, host and port plus a trailing slash.
            // new Uri throws on an empty or relative url, which is why DoLogin refuses an empty
            // XmlEngineUrl before calling this.
            string url = Properties.Settings.Default.XmlEngineUrl;
            SessionValidator validator = new SessionValidator();
            return validator.ValidateXmlEngineLogin(url, new Uri(url).GetLeftPart(UriPartial.Authority) + "/", officename, username, password)
                && StartSession(validator, false);
        }

        private bool StartSession(SessionValidator validator, bool isDXO)
        {
            // An empty SessionDetail counts as a failed sign-in, even when validation returned
            // true.
            if (string.IsNullOrEmpty(validator.SessionDetail))
                return false;

            // An existing session is logged out first, so its link is unpublished before _link is
            // replaced.
            if (Constants._HasLoginDetail)
                Logout();

            // The credential XML is held as a SecureString; Link_OnGetLoginCredentialEvent turns
            // it back into text through NetworkCredential.Password.
            Constants._credential = new NetworkCredential(string.Empty, validator.CredentialXml).SecurePassword;
            Constants._sessionDetail = validator.SessionDetail;
            Constants._sessionTimeout = validator.SBDXOSessionTimeout;
            Constants._IsDXOLogin = isDXO;
            Constants._HasLoginDetail = true;

            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_LoginTimeoutSBDXO, validator.LoginTimeOut.ToString(), RegistryValueKind.String);
            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_SOVersionSBDXO, validator.SOVersion, RegistryValueKind.String);

            // Publish the session for the other programs.
            _link = new SBDXOLink.SBDXOLink();
            // The credential handler is attached before the link is registered and given the
            // session.
            _link.OnGetLoginCredentialEvent += Link_OnGetLoginCredentialEvent;
            // A failed registration is only logged: the session still starts and the method still
            // returns true.
            if (!_link.RegisterInRot(LINK_INIT_VECTOR))
                Util.LogException("SBDXOLink could not be registered in the ROT.");
            _link.SetSession(Constants._sessionDetail);

            _sessionMinutes = 0;
            _sessionTimer.Start();
            SetTrayState(validator.LoggedInUserName + " / " + validator.LoggedInOfficeName);
            ShowBalloon(ResourceHelper.BALLOON_TXT_LOGIN, ToolTipIcon.Info);

            Util.RunSOFileManager();
            // The version check runs on a thread-pool thread, and BeginInvoke brings the balloon
            // back to the UI thread that owns the tray icon.
            Task.Run(() =>
            {
                if (Util.IsNewVersionAvailable())
                {
                    BeginInvoke(new Action(() => ShowBalloon(ResourceHelper.LBL_TXT_NEWVERSION_AVAILABLE, ToolTipIcon.Info)));
                }
            });
            return true;
        }

        /// <summary>
        /// Hands the credential XML, encrypted with the key the asking side chose.
        /// </summary>
        private string Link_OnGetLoginCredentialEvent(string key)
        {
            // Without an active session, or with no stored credential, the caller gets an empty
            // string.
            if (!Constants._HasLoginDetail || Constants._credential == null)
                return string.Empty;
            // The key comes from the asking side, so each caller gets the credential XML encrypted
            // with the key it chose.
            Encryption enc = new Encryption();
            enc.EncryptionKey = key;
            return enc.Encrypt(new NetworkCredential(string.Empty, Constants._credential).Password);
        }

        public void Logout()
        {
            try
            {
                // The timer is stopped first, so no tick can call Logout again while this one
                // runs.
                _sessionTimer.Stop();
                if (_link != null)
                {
                    // The link's session is blanked before the link is disposed and dropped.
                    _link.SetSession(string.Empty);
                    _link.Dispose();
                    _link = null;
                }

                // _sessionTimeout is left as it is; StartSession sets it again before the next
                // session.
                Constants._credential = null;
                Constants._sessionDetail = string.Empty;
                Constants._IsDXOLogin = false;
                Constants._HasLoginDetail = false;

                SetTrayState(null);
                ShowBalloon(ResourceHelper.BALLOON_TXT_LOGOUT, ToolTipIcon.Info);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void ExitApp()
        {
            // Logging out first unpublishes the session before the form closes and the message
            // loop ends.
            if (Constants._HasLoginDetail)
                Logout();
            Close();
            Application.Exit();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Disposes a link still held, and hides the tray icon before the form goes.
            if (_link != null)
                _link.Dispose();
            _tray.Visible = false;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Reminds the user _sessionTimeoutWarning minutes before the session ends, then logs out.
        /// </summary>
        private void SessionTimer_Tick(object sender, EventArgs e)
        {
            // Example: with _sessionTimeout 30 and _sessionTimeoutWarning 5, the 25th tick leaves
            // 5 and shows the reminder, and the 30th leaves 0 and logs out. The reminder shows
            // only on that exact minute, and a timeout of 0 or less logs out on the first tick.
            _sessionMinutes++;
            int left = Constants._sessionTimeout - _sessionMinutes;
            if (left <= 0)
                Logout();
            else if (left == Constants._sessionTimeoutWarning)
                ShowBalloon(string.Format(ResourceHelper.MSG_AUTOLOGOFF_REMINDER, left), ToolTipIcon.Warning);
        }

        private void SetTrayState(string session)
        {
            // A null session means logged off: logoff icon, inactive text, and only the Login item
            // visible.
            bool active = session != null;
            _tray.Icon = active ? Resources.tray_login : Resources.tray_logoff;
            string text = active ? string.Format(ResourceHelper.TRAY_TXT_ACTIVE_SESSION, session) : ResourceHelper.TRAY_TXT_INACTIVE_SESSION;
            // The tooltip text is cut to its first 63 characters; for example, a 70-character text
            // keeps characters 0 to 62.
            _tray.Text = text.Length > 63 ? text.Substring(0, 63) : text;
            _miLogin.Visible = !active;
            _miLogout.Visible = active;
        }

        private void ShowBalloon(string text, ToolTipIcon icon)
        {
            // Error balloons go to the exception log and all others to the message log; the
            // balloon itself is shown for 5,000 ms.
            if (icon == ToolTipIcon.Error)
                Util.LogException(text);
            else
                Util.LogMessage(text);
            _tray.ShowBalloonTip(5000, ResourceHelper.APP_NAME, text, icon);
        }
    }

    /// <summary>
    /// Sign-in dialog: office, user name and password; the last office and user are remembered.
    /// </summary>
    class FormLogin : Form
    {
        private readonly FormMain _main;
        internal TextBox textOffice = new TextBox(), textUser = new TextBox(), textPassword = new TextBox { UseSystemPasswordChar = true };
        internal CheckBox checkRemember = new CheckBox { Text = ResourceHelper.LBL_TXT_REMEMBERME, AutoSize = true };
        internal Label labelMessage = new Label { AutoSize = true, ForeColor = Color.Red };
        internal Button buttonLogin = new Button { Text = ResourceHelper.BTN_TXT_LOGIN };

        public FormLogin(FormMain main)
        {
            _main = main;
            Text = ResourceHelper.TITLE_FORM_LOGIN;
            Icon = Resources.ezlogo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 210);

            Button buttonCancel = new Button { Text = ResourceHelper.BTN_TXT_CANCEL, DialogResult = DialogResult.Cancel };
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            table.Controls.Add(new Label { Text = ResourceHelper.LBL_SDILogin, AutoSize = true }, 0, 0);
            // The heading label at row 0 spans both columns.
            table.SetColumnSpan(table.GetControlFromPosition(0, 0), 2);
            AddRow(table, 1, ResourceHelper.LBL_TXT_OFFICENAME, textOffice);
            AddRow(table, 2, ResourceHelper.LBL_TXT_USERNAME, textUser);
            AddRow(table, 3, ResourceHelper.LBL_TXT_PASSWORD, textPassword);
            table.Controls.Add(checkRemember, 1, 4);
            table.Controls.Add(labelMessage, 0, 5);
            table.SetColumnSpan(labelMessage, 2);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { buttonLogin, buttonCancel });
            table.Controls.Add(buttons, 1, 6);
            Controls.Add(table);
            AcceptButton = buttonLogin;
            CancelButton = buttonCancel;

            // A missing or non-string registry value gives an empty box.
            textOffice.Text = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_LastLoginOfficeSBDXO) as string ?? string.Empty;
            textUser.Text = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_LastLoginUserSBDXO) as string ?? string.Empty;
            // Remember me starts checked exactly when a user name was remembered.
            checkRemember.Checked = textUser.Text.Length > 0;
            buttonLogin.Click += (s, e) => DoLogin();
        }

        private static void AddRow(TableLayoutPanel table, int row, string label, TextBox box)
        {
            box.Width = 180;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(box, 1, row);
        }

        internal void DoLogin()
        {
            // Without a server url no request is made, and the message stays in the dialog.
            if (string.IsNullOrEmpty(Properties.Settings.Default.XmlEngineUrl))
            {
                labelMessage.Text = ResourceHelper.MSG_SERVER_EMPTY;
                return;
            }

            // The sign-in call blocks the dialog's thread, so the progress window is shown around
            // it. Office and user are trimmed, but the password is passed as typed.
            ProgressBar.Start(ResourceHelper.MSG_PROCESSING, this);
            bool ok = _main.LoginXmlEngine(textOffice.Text.Trim(), textUser.Text.Trim(), textPassword.Text);
            ProgressBar.End();

            // On failure the dialog stays open for another try.
            if (!ok)
            {
                labelMessage.Text = ResourceHelper.MSG_LOGIN_FAILED;
                Util.LogMessage(ResourceHelper.MSG_LOGIN_FAILED);
                return;
            }

            // With Remember me off, empty strings are written, which clears any previously
            // remembered office and user.
            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_LastLoginOfficeSBDXO, checkRemember.Checked ? textOffice.Text.Trim() : string.Empty, RegistryValueKind.String);
            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_LastLoginUserSBDXO, checkRemember.Checked ? textUser.Text.Trim() : string.Empty, RegistryValueKind.String);
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Options dialog: start with Windows and start with Office.
    /// </summary>
    class FormOptions : Form
    {
        public FormOptions()
        {
            Text = ResourceHelper.TITLE_FORM_OPTIONS;
            Icon = Resources.ezlogo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 130);

            CheckBox checkWindows = new CheckBox { Text = ResourceHelper.CheckBoxText_WindowsStartup, AutoSize = true, Checked = Util.GetLaunchOnWinStartup() };
            CheckBox checkOffice = new CheckBox { Text = ResourceHelper.CheckBoxText_OfficeStartup, AutoSize = true, Checked = Util.GetLaunchOnMSOStartup() };
            Button buttonSave = new Button { Text = ResourceHelper.BTN_TXT_SAVE, DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = ResourceHelper.BTN_TXT_CANCEL, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { new Label { Text = ResourceHelper.LBL_TXT_OPTIONS, AutoSize = true }, checkWindows, checkOffice, buttonSave, buttonCancel });
            Controls.Add(panel);
            AcceptButton = buttonSave;
            CancelButton = buttonCancel;

            // The settings are written only by Save; Cancel or closing the window leaves them
            // unchanged.
            buttonSave.Click += (s, e) =>
            {
                Util.SetLaunchOnWinStartup(checkWindows.Checked);
                Util.SetLaunchOnMSOStartup(checkOffice.Checked);
            };
        }
    }
}
