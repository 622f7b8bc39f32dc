/*
 * Tests the Outlook mail add-in's Connect class end to end. Each test instance copies the server's
 * data file and starts a server on a free loopback port. It then signs a FormMain session into
 * that server and opens an Outlook Application with its inbox. A WinForms timer closes every
 * visible form on the test thread and records the texts of its controls, so tests can check what a
 * dialog said. Start must run before Press, which calls a ribbon callback by name. Posting is
 * checked through the SmartPostParam_*.xml files that appear after construction, and Dispose kills
 * the SmartPost process started for each of them.
 */
extern alias SmartMailOL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using SmartOffice.Tests.SOCache;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using SmartMailOL::Tortaza.SmartOffice.Client.SmartMailOLPlugin;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SmartOffice.Tests.SmartMailOL
{
    /// <summary>
    /// The Outlook mail add-in (021) in the Outlook stand-in, signed in through SmartBridgeDXO (013)
    /// against the server stand-in (on a copy of its data file); its message boxes are closed and
    /// their texts kept.
    /// </summary>
    [Collection("ROT")]
    public class SmartMailOLPluginTests : IDisposable
    {
        /// <summary>
        /// Registry key under HKCU that holds the posting options; tests delete it or set values in
        /// it directly.
        /// </summary>
        const string OPTIONS = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";
        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor overwrites with the copy of
        /// data.xml, so the server's writes never reach the source file; Dispose deletes it.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _session = new FormMain();
        readonly Outlook.Application _app = new Outlook.Application();
        readonly Outlook.MAPIFolder _inbox;
        readonly Connect _connect = new Connect();
        /// <summary>
        /// A WinForms timer ticks through the message loop, so it can close a dialog only while
        /// messages are being pumped, such as inside a modal dialog's own loop.
        /// </summary>
        readonly Timer _dialogs = new Timer { Interval = 300 };
        readonly List<string> _messages = new List<string>();
        /// <summary>
        /// Field initializers run before the constructor body, so this snapshot excludes param
        /// files left by earlier runs from NewParamFiles.
        /// </summary>
        readonly string[] _before = ParamFiles();

        public SmartMailOLPluginTests()
        {
            // Walks up from the output folder until it finds a folder that contains
            // stubs/server/data.xml.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Binding to port 0 makes the OS pick a free port; the listener is stopped so the
            // server can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            // The session must log in here, because the add-in's posting and refresh tests use it;
            // the url element points at the xmlengine endpoint and sourl points at the root.
            Assert.True(_session.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            _inbox = _app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            _dialogs.Tick += (s, e) =>
            {
                // Only forms owned by this thread (InvokeRequired false) are closed directly;
                // ToList copies the list because Close changes OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.InvokeRequired).ToList())
                {
                    // Only child controls are joined, not the form's own caption; a label "Done"
                    // and a button "OK" give "Done | OK".
                    _messages.Add(string.Join(" | ", All(f).Select(c => c.Text)));
                    f.Close();
                }
            };
            _dialogs.Start();
        }

        public void Dispose()
        {
            _dialogs.Dispose();
            // Only the param files created since construction are matched to a SmartPost process
            // and ended.
            foreach (string param in NewParamFiles()) StopSmartPost(param);
            _session.Logout();
            _session.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>
        /// Depth-first: each child is followed by its own descendants, and c itself is left out.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        /// <summary>
        /// The add-in writes the subject as Base64 of UTF-8, so expected values are encoded the
        /// same way.
        /// </summary>
        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        /// <summary>Start-up as Outlook does it: OnConnection (ext_cm_Startup), OnStartupComplete.</summary>
        void Start(Connect addIn)
        {
            MethodInfo connection = typeof(Connect).GetMethod("OnConnection");
            // Enum.ToObject builds the mode as the second parameter's own enum type, with the
            // value 1.
            connection.Invoke(addIn, new object[] { _app, Enum.ToObject(connection.GetParameters()[1].ParameterType, 1), null, new object[0] });
            Array custom = new object[0];
            addIn.OnStartupComplete(ref custom);
        }

        /// <summary>A ribbon button's callback (Office passes the IRibbonControl; the add-in does not use it).</summary>
        void Press(string callback) => typeof(Connect).GetMethods().First(m => m.Name == callback && m.IsPublic).Invoke(_connect, new object[] { null });

        /// <summary>
        /// Builds a saved mail with a sender, a recipient and one attachment holding "claim", puts
        /// it in the inbox and returns it for selection.
        /// </summary>
        Outlook.MailItem Received(string subject, bool fromSmartOffice = false)
        {
            var mail = (Outlook.MailItem)_app.CreateItem(Outlook.OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Body = "About " + subject;
            mail.To = "jdoe@example.com";
            mail.SenderEmailAddress = "ann.smith@example.com";
            mail.Attachments.Add("claim.txt", Encoding.UTF8.GetBytes("claim"));
            // Marks the mail as posted from SmartOffice; the mixed-selection test relies on this
            // user property.
            if (fromSmartOffice) mail.UserProperties.Add("PostedFromSmartOffice", Outlook.OlUserPropertyType.olYesNo).Value = true;
            mail.Save();
            _inbox.Items.Put(mail);
            return mail;
        }

        /// <summary>
        /// Returns null when the key or the value is missing; ?. covers the missing key.
        /// </summary>
        static string Option(string key) => (string)Registry.CurrentUser.OpenSubKey(OPTIONS)?.GetValue(key);
        static void SetOption(string key, string value) => Registry.CurrentUser.CreateSubKey(OPTIONS).SetValue(key, value);

        /// <summary>
        /// Except also drops duplicates, because it works as a set difference.
        /// </summary>
        string[] NewParamFiles() => ParamFiles().Except(_before).ToArray();

        static string[] ParamFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Tortaza Inc", "SmartPost", "TempFolder");
            return !Directory.Exists(dir) ? new string[0]
                : new DirectoryInfo(dir).GetFiles("SmartPostParam_*.xml").Select(f => f.FullName).ToArray();
        }

        /// <summary>
        /// The mail_detail element holds Base64 of UTF-8 XML, which is decoded here to a string.
        /// </summary>
        static string MailDetail(string param) =>
            Encoding.UTF8.GetString(Convert.FromBase64String(XDocument.Load(param).Root.Element("mail_detail").Value));

        /// <summary>Ends the SmartPost.exe the add-in started for this param file.</summary>
        static void StopSmartPost(string param)
        {
            // Tries 12 times, 250 ms apart (about 3 s), for the process to appear, and returns
            // without error if it never does.
            for (int i = 0; i < 12; i++)
            {
                // Numeric /proc entries are process ids; a process that exits during the scan
                // makes its cmdline unreadable and is skipped.
                foreach (string dir in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                {
                    string cmd;
                    try { cmd = File.ReadAllText(Path.Combine(dir, "cmdline")); } catch { continue; }
                    // Both the exe name and the param file name must match, so only the process
                    // for this file is killed.
                    if (cmd.Contains("SmartPost.exe") && cmd.Contains(Path.GetFileName(param)))
                    {
                        try { System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill(); } catch { }
                        return;
                    }
                }
                System.Threading.Thread.Sleep(250);
            }
        }

        [Fact]
        public void StartUpSetsTheDefaultsThenRepairsOnlyWhatIsMissing()
        {
            // Removing the whole key makes start-up see a first run; false means no error when the
            // key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(OPTIONS, false);
            Start(_connect);
            Assert.Equal("1", Option("TO"));
            Assert.Equal("1", Option("SENT_FROM_OUTLOOK"));
            Assert.Equal(_app.Session.CurrentUser.Address,
                Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Tortaza Inc\SmartMail\System").GetValue("OLDefaultEmailAddress"));

            // The second start-up keeps the explicit "0" for TO and restores the deleted CONTACT
            // as "0".
            SetOption("TO", "0");
            Registry.CurrentUser.OpenSubKey(OPTIONS, true).DeleteValue("CONTACT");
            Start(new Connect());
            Assert.Equal("0", Option("TO"));
            Assert.Equal("0", Option("CONTACT"));
        }

        [Fact]
        public void RibbonCallsOnlyCallbacksTheAddInHasAndShowsTexts()
        {
            Start(_connect);
            var ui = XDocument.Parse(_connect.GetCustomUI("Microsoft.Outlook.Explorer"));
            // Attributes named on*, get* or loadImage hold callback names, and Office finds
            // callbacks by name, so each one must be a method of Connect.
            var callbacks = ui.Descendants().SelectMany(e => e.Attributes()).Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get") || a.Name.LocalName == "loadImage");
            Assert.NotEmpty(callbacks);
            Assert.All(callbacks, a => Assert.Contains(typeof(Connect).GetMethods(), m => m.Name == a.Value));
            Assert.Contains(ui.Descendants(), e => (string)e.Attribute("label") == "Post to SmartOffice");
        }

        [Fact]
        public void PostSavesTheAttachmentsAndHandsTheRecordToSmartPost()
        {
            Start(_connect);
            // Selects the received mail in the active explorer, so the post button acts on it.
            _app.ActiveExplorer().Select(Received("Claim 42"));
            Press("SmartMailButton_Click_Event");

            string mail = MailDetail(Assert.Single(NewParamFiles()));
            Assert.Contains("<Subject>" + B64("Claim 42") + "</Subject>", mail);
            Assert.Contains("<From>ann.smith@example.com</From>", mail);
            // The element name is spelled as the add-in writes it; backslashes are turned into
            // forward slashes so the saved attachment can be read on this file system.
            string path = XElement.Parse(mail).Descendants("AttachementPath").Single().Value;
            Assert.Equal("claim", File.ReadAllText(path.Replace('\\', '/')));
        }

        [Fact]
        public void MailsSentFromSmartOfficeAndFromOutlookAreNotPostedTogether()
        {
            Start(_connect);
            _app.ActiveExplorer().Select(Received("From Outlook"), Received("From SmartOffice", true));
            Press("SmartMailButton_Click_Event");

            // A selection that mixes both kinds only shows a message and writes no param file.
            Assert.Contains(_messages, m => m.Contains("sent from SmartOffice and from Outlook"));
            Assert.Empty(NewParamFiles());
        }

        [Fact]
        public void SendingPostsWithoutAskingOnlyWhenTheOptionSaysSo()
        {
            Start(_connect);
            // With "4" a sent mail is not posted; with "2" it is posted with show_ui 0 and no
            // dialog is captured.
            SetOption("SENT_FROM_OUTLOOK", "4");
            Send("Not posted");
            Assert.Empty(NewParamFiles());

            SetOption("SENT_FROM_OUTLOOK", "2");
            Send("Posted");
            string param = Assert.Single(NewParamFiles());
            Assert.Equal("0", XDocument.Load(param).Root.Element("show_ui").Value);
            Assert.Empty(_messages);
        }

        void Send(string subject)
        {
            var mail = (Outlook.MailItem)_app.CreateItem(Outlook.OlItemType.olMailItem);
            mail.To = "ann.smith@example.com";
            mail.Subject = subject;
            mail.Send();
            Assert.True(mail.Sent);
        }

        [Fact]
        public void ComposeRequestOfSmartOfficeFillsTheNewMailAsAReply()
        {
            Start(_connect);
            string export = Path.Combine(Path.GetTempPath(), "soexport_021.xml");
            string ezmail = "<SmartObject name=\"EZMail\"><From>ann.smith@example.com</From><Subject>FW: Renewal</Subject><Body>" + B64("<p>Renew?</p>") + "</Body></SmartObject>";
            // The export file names the class id and carries a Base64 compose request: compose
            // type 2, the EZMail object, and a context.
            File.WriteAllText(export, "<post><clsid>D402371F-78D6-4A2F-BE15-8FD213F7295A</clsid><mail>"
                + B64("<composetype>2</composetype><maildata>" + ezmail + "</maildata><context>23,77</context>") + "</mail></post>");

            var compose = (Outlook.MailItem)_app.CreateItem(Outlook.OlItemType.olMailItem);
            // The compose request reaches the add-in as the Base64 of the export file's path in
            // To, and it is read when the item is displayed.
            compose.To = B64(export);
            compose.Display();

            // The reply goes to the original sender, "FW: Renewal" becomes "RE: Renewal", and the
            // export file is removed once it has been read.
            Assert.Equal("ann.smith@example.com", compose.To);
            Assert.Equal("RE: Renewal", compose.Subject);
            Assert.Contains("<p>Renew?</p>", compose.HTMLBody);
            Assert.Equal(true, compose.UserProperties.Find("PostedFromSmartOffice").Value);
            Assert.Equal("23,77", compose.UserProperties.Find("ContextId").Value);
            Assert.False(File.Exists(export));
        }

        [Fact]
        public void RefreshRunsSOUpdaterFromCommonFilesAndTheCacheIsRewritten()
        {
            // The installed layout: "Common Files" beside the add-in's folder holds SOUpdater.exe.
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            // ln -sfn makes "Common Files" beside the output folder a link to that folder, so the
            // installed layout is found there.
            System.Diagnostics.Process.Start("ln", $"-sfn \"{bin}\" \"{Path.Combine(Path.GetDirectoryName(bin), "Common Files")}\"").WaitForExit();
            using (var cache = new SOVersionScope("SmartBridgeDXOCache"))
            {
                Start(_connect);
                Press("SmartMailRefreshButton_Click_Event");
                string catalogs = Path.Combine(cache.Folder, "catalogs.xml");
                // Polls up to 120 times, 500 ms apart (60 s), for the updater to write
                // catalogs.xml.
                for (int i = 0; i < 120 && !File.Exists(catalogs); i++) System.Threading.Thread.Sleep(500);
                Assert.Contains("PolicyNumber", File.ReadAllText(catalogs));
            }
        }

        [Fact]
        public void OptionsDialogSavesTheChosenPostingOption()
        {
            Start(_connect);
            SetOption("SENT_FROM_OUTLOOK", "1");
            // Stops the dialog closer so it does not close the options form under test.
            _dialogs.Stop();
            using (var form = new FormOptionPage())
            {
                form.Show();
                // DoEvents lets the shown form finish loading before its controls are changed.
                Application.DoEvents();
                All(form).OfType<RadioButton>().Single(r => r.Name == "radio_Manual_1").Checked = true;
                // btnApply is private and is reached by reflection; choosing radio_Manual_1 must
                // enable it, and applying stores "4".
                var apply = (Button)typeof(FormOptionPage).GetField("btnApply", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.True(apply.Enabled);
                apply.PerformClick();
            }
            Assert.Equal("4", Option("SENT_FROM_OUTLOOK"));
        }
    }
}
