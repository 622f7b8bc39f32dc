/*
 * Tests the sign-in program against a local HTTP server that is started for each test on a copy of
 * stubs/server/data.xml, so writes never reach the shared file. The constructor climbs from the
 * binaries' folder until it finds that data file, copies it to a temp file, picks a free loopback
 * port and starts the server there; Dispose stops the server and deletes the copy. Each test
 * builds its sign-in XML with Dxo, which points the engine and root URLs at that server. The tests
 * then check the published session, the validator results, argument parsing, the sign-in dialog,
 * the profile folder and registry settings.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Xunit;
using BridgeUtil = Tortaza.SmartOffice.Client.SmartBridgeDXO.Util;
using Constants = Tortaza.SmartOffice.Client.SmartBridgeDXO.Constants;
using ResourceHelper = Tortaza.SmartOffice.Client.SmartBridgeDXO.ResourceHelper;

namespace SmartOffice.Tests.SmartBridgeDXO
{
    /// <summary>
    /// SmartBridgeDXO (013) signing in against the server stand-in (stubs/server, on a copy of its
    /// data file) and publishing the session that 023's SBDXOLinkHelper reads.
    /// </summary>
    [Collection("ROT")]
    public class SmartBridgeDXOTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp copy and starts
        /// from the same data.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly string _url;
        readonly SmartOfficeServer.Server _server;

        public SmartBridgeDXOTests()
        {
            // Climbs one folder at a time. If no ancestor holds stubs/server/data.xml,
            // GetDirectoryName eventually returns null at the root and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            // Overwrite must be true because GetTempFileName has already created the empty target
            // file.
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // The server listens on the port that FreePort just released.
            int port = FreePort();
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
        }

        /// <summary>
        /// The server is disposed before its data file is removed.
        /// </summary>
        public void Dispose() { _server.Dispose(); File.Delete(_data); }

        /// <summary>
        /// Binding to port 0 makes the OS assign a free ephemeral port. The port is read and the
        /// listener is stopped at once, so the caller can bind that number next.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The engine URL goes under &lt;url&gt; and the server root under &lt;sourl&gt;. The extra
        /// text is inserted directly after &lt;dxo&gt;, e.g. a &lt;createdon&gt; stamp.
        /// </summary>
        string Dxo(string password, string extra = "") =>
            $"<dxo>{extra}<url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>{password}</password></dxo>";

        [Fact]
        public void FileSignInPublishesSessionUntilLogout()
        {
            using (var form = new FormMain())
            {
                var helper = new SBDXOLinkHelper("Tests");
                Assert.True(form.LoginFromDXOXml(Dxo("Passw0rd!")));
                // The user id User.1.1 and role 1 come from the copied data file.
                Assert.Equal("jdoe", helper.GetUserName());
                Assert.Equal("User.1.1", helper.GetUserIDStr());
                Assert.True(helper.HasUserRole("1"));
                Assert.True(helper.CheckSession());

                // After Logout the same helper sees no session and the static login-detail flag is
                // cleared, so the signed-out state holds for later tests in the collection.
                form.Logout();
                Assert.False(helper.CheckSession());
                Assert.False(Constants._HasLoginDetail);
            }
        }

        [Fact]
        public void WrongPasswordAndExpiredFileAreRefused()
        {
            using (var form = new FormMain())
            {
                Assert.False(form.LoginFromDXOXml(Dxo("wrong")));
                Assert.False(form.LoginFromDXOXml(Dxo("Passw0rd!", "<createdon>" + DateTime.UtcNow.AddMinutes(-10).ToString("u") + "</createdon>")));
                // The two refused attempts leave no login detail behind.
                Assert.False(Constants._HasLoginDetail);
                Assert.True(form.LoginFromDXOXml(Dxo("Passw0rd!", "<createdon>" + DateTime.UtcNow.ToString("u") + "</createdon>")));
                // Signs out so the static session does not carry into other tests.
                form.Logout();
            }
        }

        [Fact]
        public void DXOAdapterAndProxySignInsGiveTheSiteSession()
        {
            var adapter = new SessionValidator();
            // The adapter sign-in goes to the server's proxy endpoint for site S1. The asserts
            // show site, office and user joined by underscores into the DXO user name, and the
            // server's timeout of 30 carried into the validator.
            Assert.True(adapter.ValidateDXOAdpaterLogin(_url + "proxy", "S1", _url, "Main", "jdoe", "Passw0rd!"));
            Assert.Contains("<sitename>S1</sitename>", adapter.SessionDetail);
            Assert.Contains("<dxousername>S1_Main_jdoe</dxousername>", adapter.CredentialXml);
            Assert.Equal(30, adapter.SBDXOSessionTimeout);

            var proxy = new SessionValidator();
            Assert.True(proxy.ValidateDXOProxyLogin(_url + "proxy", "S1", "Main", "jdoe"));
            Assert.Contains("<sourl>" + _url + "</sourl>", proxy.SessionDetail);
            // Site S2 is not in the data file, so the proxy sign-in fails.
            Assert.False(new SessionValidator().ValidateDXOProxyLogin(_url + "proxy", "S2", "Main", "jdoe"));
        }

        [Fact]
        public void ARequestNoServerAnswersIsReportedAsFailed()
        {
            string response = "";
            // The port comes from FreePort, whose probe listener is already stopped, so nothing
            // accepts the connection.
            var info = new DXOInfo("http://127.0.0.1:" + FreePort() + "/proxy", "S1", "S1_Main_jdoe", "SOProxy", "dxoproxy", "proxy-pass");
            Assert.False(DXOHelper.Instance.SendRequest(info, "<request><header/></request>", ref response));
            // On failure the ref response keeps the empty value it was given.
            Assert.Equal("", response);
        }

        [Fact]
        public void EncryptedSbdxoFileGivesItsDxoElement()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sbdxo");
            // The file holds the AES-encrypted text of an <sbdxo> element that wraps a full <dxo>
            // element.
            File.WriteAllText(file, new AESEncryption().Encrypt("<sbdxo>" + Dxo("Passw0rd!") + "</sbdxo>"));
            Type program = typeof(FormMain).Assembly.GetType("Tortaza.SmartOffice.Client.SmartBridgeDXO.Program");
            // ProcessArguments is private and static, so reflection calls it with the file path as
            // the only argument.
            program.GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { file } });
            // The parsed XML is already held in the static field, so the file can be removed
            // before the checks.
            File.Delete(file);
            string input = (string)program.GetField("_InputDXOXml", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The <sbdxo> wrapper is gone, and only the inner <dxo> element remains.
            Assert.StartsWith("<dxo>", input);
            Assert.Contains("<user>jdoe</user>", input);
        }

        [Fact]
        public void SignInDialogUsesTheServerSetting()
        {
            // The dialog reads its engine URL from application settings rather than from a DXO
            // file, so the setting is pointed at this test's server. The setting is not reset
            // afterwards.
            Tortaza.SmartOffice.Client.SmartBridgeDXO.Properties.Settings.Default["XmlEngineUrl"] = _url + "xmlengine";
            using (var form = new FormMain())
            using (var login = new FormLogin(form))
            {
                login.textOffice.Text = "Main";
                login.textUser.Text = "jdoe";
                login.textPassword.Text = "nope";
                login.DoLogin();
                // A wrong password leaves the dialog open with the failure text.
                Assert.Equal(ResourceHelper.MSG_LOGIN_FAILED, login.labelMessage.Text);

                login.textPassword.Text = "Passw0rd!";
                login.DoLogin();
                // The correct password sets the dialog result to OK and publishes the login
                // detail.
                Assert.Equal(System.Windows.Forms.DialogResult.OK, login.DialogResult);
                Assert.True(Constants._HasLoginDetail);
                form.Logout();
            }
        }

        // The input focus, which makes a form the active one when no window manager runs (xvfb-run).
        [System.Runtime.InteropServices.DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [System.Runtime.InteropServices.DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        [Fact]
        public void AFailedSignInClosesItsProgressPopupOnABusyDisplay()
        {
            Tortaza.SmartOffice.Client.SmartBridgeDXO.Properties.Settings.Default["XmlEngineUrl"] = _url + "xmlengine";
            // Set by a watcher thread to the progress popup's own thread once ProgressBar creates
            // it, and joined after the dialog has closed.
            Thread popup = null;
            using (var form = new FormMain())
            using (var login = new FormLogin(form))
            {
                login.textOffice.Text = "Main";
                login.textUser.Text = "jdoe";
                login.textPassword.Text = "nope";
                // Signed in while the dialog is modal and active, as in the program: Mono ignores a Close then.
                login.Shown += (s, e) => login.BeginInvoke(new Action(() =>
                {
                    // Polls the private static m_PBThread every 10 ms. The thread is a background
                    // thread, so a popup that never appears cannot keep the process alive.
                    new Thread(() => { while ((popup = (Thread)typeof(ProgressBar).GetField("m_PBThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)) == null) Thread.Sleep(10); }) { IsBackground = true }.Start();
                    // A null display name makes Xlib use the DISPLAY variable.
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    // The dialog's window gets the input focus. revertTo 2 is X11's
                    // RevertToParent, and time 0 is CurrentTime.
                    XSetInputFocus(display, login.Handle, 2, IntPtr.Zero);
                    XCloseDisplay(display);
                    // BusyDisplay keeps the popup's thread from making its form within Start's
                    // wait, so the form only appears after the failed sign-in has ended the popup.
                    using (new BusyDisplay())
                        login.DoLogin();
                    // Setting Cancel ends the modal loop of ShowDialog, so the test can go on.
                    login.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }));
                // The Shown handler queued through BeginInvoke runs inside this modal loop.
                login.ShowDialog();
                Assert.Equal(ResourceHelper.MSG_LOGIN_FAILED, login.labelMessage.Text);
            }
            // Waits up to 10 s for the popup's thread. A thread still running is aborted so it
            // does not outlive the test, and then the assertion fails.
            bool ended = popup.Join(10000);
            if (!ended) popup.Abort();
            Assert.True(ended, "the progress popup stayed up after the failed sign-in");
        }

        [Fact]
        public void ProfileIsCreatedAndCleaned()
        {
            // The path is read before cleaning so the last check can test its parent folder, which
            // CleanProfile removes as a whole.
            string path = BridgeUtil.GetProfilePath();
            BridgeUtil.CleanProfile();
            Assert.False(BridgeUtil.IsProfileExist());
            BridgeUtil.CreateDefaultProfile();
            Assert.True(BridgeUtil.IsProfileExist());
            BridgeUtil.CleanProfile();
            Assert.False(Directory.Exists(Path.GetDirectoryName(path)));
        }

        [Fact]
        public void StartWithOfficeIsKeptInTheRegistry()
        {
            // Setting the value both ways leaves it false whatever it was before.
            BridgeUtil.SetLaunchOnMSOStartup(true);
            Assert.True(BridgeUtil.GetLaunchOnMSOStartup());
            BridgeUtil.SetLaunchOnMSOStartup(false);
            Assert.False(BridgeUtil.GetLaunchOnMSOStartup());
        }

        [Fact]
        public void NewVersionIsFoundInThePageMeta()
        {
            // An uninstall entry in the 64-bit HKLM view, written below and removed in finally.
            const string uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0D13D1C3-0000-4000-8000-000000000013}";
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                var ctx = listener.GetContext();
                byte[] page = Encoding.UTF8.GetBytes("<html><head><meta name=\"version\" content=\"9.1.0.0\"></head></html>");
                ctx.Response.OutputStream.Write(page, 0, page.Length);
                ctx.Response.Close();
            }) { IsBackground = true }.Start();
            try
            {
                // The HKCU install-URL value points the update check at that listener.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ClickOnceNode, Constants.RegKey_ClickOnceInstallationURL, "http://127.0.0.1:" + port + "/", RegistryValueKind.String);
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(uninstall))
                {
                    key.SetValue("Publisher", "Tortaza Inc");
                    key.SetValue("DisplayName", "SmartOffice Desktop Integrations");
                    key.SetValue("DisplayVersion", "9.0.0.0");
                }
                Assert.True(BridgeUtil.IsNewVersionAvailable());
            }
            finally
            {
                // Cleanup runs even when the test fails. The false argument lets DeleteSubKeyTree
                // pass quietly if the key is missing.
                listener.Close();
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).DeleteSubKeyTree(uninstall, false);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.DeleteRegKey(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ClickOnceNode, Constants.RegKey_ClickOnceInstallationURL);
            }
        }
    }
}
