using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Xunit;

namespace SmartOffice.Tests.SmartPost
{
    /// <summary>
    /// SmartPost.exe (024) run through its Main as the mail add-ins start it (-m param file, -l), against the
    /// server stand-in with the session of SmartBridgeDXO (013). The dialogs are answered from Application.Idle.
    /// </summary>
    [Collection("ROT")]
    public class SmartPostTests : IDisposable
    {
        readonly string _data = Path.GetTempFileName();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "smartpost-tests-" + Guid.NewGuid().ToString("N"));
        readonly string _url;
        readonly SmartOfficeServer.Server _server;

        public SmartPostTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            Directory.CreateDirectory(_dir);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
        }

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_data);
            Directory.Delete(_dir, true);
        }

        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        string Mail(string uid, string to, string dateSent, bool attach = false)
        {
            string note = Path.Combine(_dir, "note.txt");
            File.WriteAllText(note, "Policy renewal note");
            string att = attach ? "<SmartObject id=\"\" name=\"Attachments\"><SmartObject id=\"\" name=\"att1\"><Name>note.txt</Name><ContentType>text/plain</ContentType>" +
                $"<AttachementPath>{note}</AttachementPath><AttachementDirPath>{_dir}</AttachementDirPath><AttachementSize>20</AttachementSize></SmartObject></SmartObject>" : "";
            return $"<SmartObject id=\"\" name=\"\"><__AppName>SmartMail</__AppName><UniqueID>{uid}</UniqueID><From>jdoe@example.com</From><To>{to}</To>" +
                $"<__FromSelected>0</__FromSelected><OptedOption>4</OptedOption><Body>Hello</Body><ContentType>0</ContentType><Subject>{B64("About " + uid)}</Subject>" +
                $"<Priority>1</Priority><DateSent>{dateSent}</DateSent><DateReceived>{dateSent}</DateReceived>{att}</SmartObject>";
        }

        /// <summary>Writes the add-ins' param file and runs SmartPost's Main with -m; returns its exit code.</summary>
        int PostMail(string detail, bool showUi, bool multiple = false, bool policy = false)
        {
            string param = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(param, $"<smartpost><appname>SmartMail</appname><ui_option>256</ui_option><show_ui>{(showUi ? 1 : 0)}</show_ui>" +
                $"<postmail_to_policy>{(policy ? 1 : 0)}</postmail_to_policy><post_multiple_mailitems>{(multiple ? 1 : 0)}</post_multiple_mailitems><mail_detail>{B64(detail)}</mail_detail></smartpost>");
            return RunMain("-m", param);
        }

        static int RunMain(params string[] args) =>
            (int)typeof(Tortaza.SmartOffice.Client.SmartPost.SmartPost).Assembly.EntryPoint.Invoke(null, new object[] { args });

        FormMain SignIn()
        {
            var form = new FormMain();
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            return form;
        }

        /// <summary>The stored records of the server's data file, once the posting thread has sent them.</summary>
        List<XElement> Stored(string name, Func<XElement, bool> match)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    var found = XDocument.Load(_data).Root.Element("records").Elements(name).Where(match).ToList();
                    if (found.Count > 0) return found;
                }
                catch (IOException) { }
                catch (System.Xml.XmlException) { }
                Thread.Sleep(200);
            }
            return new List<XElement>();
        }

        static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>Answers each dialog named once, when it shows, on the thread that shows it.</summary>
        static IDisposable Answer(Dictionary<string, Action<Form>> answers)
        {
            var done = new HashSet<Form>();
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && !done.Contains(f) && answers.TryGetValue(f.GetType().Name, out var act)) { done.Add(f); act(f); }
            };
            Application.Idle += idle;
            return new Unsubscribe(() => Application.Idle -= idle);
        }

        sealed class Unsubscribe : IDisposable
        {
            readonly Action _a;
            public Unsubscribe(Action a) { _a = a; }
            public void Dispose() => _a();
        }

        static void Click(Form f, string button) => Field<Button>(f, button).PerformClick();

        [Fact]
        public void TheSessionAndThePostingRightAreChecked()
        {
            using (var form = SignIn())
            {
                var smartPost = new Tortaza.SmartOffice.Client.SmartPost.SmartPost(0, "SmartMail");
                Assert.True(smartPost.IsUserLoggedIn(false));
                Assert.True(smartPost.HasPostingRights(4));
                form.Logout();
            }
        }

        [Fact]
        public void PostsOneMailFoundByAddressWithItsAttachment()
        {
            using (var form = SignIn())
            {
                Assert.Equal(0, PostMail(Mail("T-0001", "ann.smith@example.com", "2026-01-02 10:00:00", true), false));
                XElement mail = Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0001").Single();
                string id = (string)mail.Attribute("id");
                Assert.Equal("note.txt", (string)mail.Descendants("EZMailAttachment").Single().Element("Name"));
                Assert.Equal("Contact.1.2", (string)Stored("SmartPad", p => (string)p.Element("LinkID") == id).Single().Element("ContactID"));
                Assert.Single(Stored("Image", p => (string)p.Element("Link") == id && (string)p.Element("Description") == "note.txt"));
                form.Logout();
            }
        }

        [Fact]
        public void PostsTheMailsTickedInTheBatchDialog()
        {
            using (var form = SignIn())
            {
                Assert.Equal(0, PostMail(Mail("T-0010", "ann.smith@example.com", "2026-01-03 10:00:00"), false));
                Stored("SmartPad", p => true);
                var answers = new Dictionary<string, Action<Form>>
                {
                    ["FormBatchMailPosting"] = f => Click(f, "btnOK"),
                    ["FormContacts"] = f => Click(f, "btnPost"),
                };
                using (Answer(answers))
                    Assert.Equal(0, PostMail("<SmartObjectArray name=\"\">" + Mail("T-0011", "ann.smith@example.com", "2026-01-03 10:00:00")
                        + Mail("T-0012", "john.doe@example.com", "2026-01-04 10:00:00") + "</SmartObjectArray>", true, multiple: true));
                Assert.Single(Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0012"));
                Assert.Empty(XDocument.Load(_data).Descendants("UniqueID").Where(u => u.Value == "T-0011"));
                form.Logout();
            }
        }

        [Fact]
        public void PostsAMailToThePolicyFoundByNumber()
        {
            using (var form = SignIn())
            {
                var answers = new Dictionary<string, Action<Form>>
                {
                    ["FormPolicyCase"] = f => { Field<TextBox>(f, "textBox_Search").Text = "L-2601"; Click(f, "btnOK"); },
                    ["FormSORecords"] = f => { Field<ListView>(f, "listView_Records").Items[0].Checked = true; Click(f, "btnOK"); },
                };
                using (Answer(answers))
                    Assert.Equal(0, PostMail(Mail("T-0020", "ann.smith@example.com", "2026-01-05 10:00:00"), true, policy: true));
                XElement mail = Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0020").Single();
                Assert.Equal("26", (string)mail.Element("LinkedTablePKey"));
                XElement note = Stored("Policy", p => (string)p.Attribute("id") == "Policy.1.26").Single().Element("PolicyNotes").Element("SmartPad");
                Assert.Equal((string)mail.Attribute("id"), (string)note.Element("LinkID"));
                form.Logout();
            }
        }

        [Fact]
        public void ZipsTheLogFolder()
        {
            string zip = Path.Combine(Path.GetTempPath(), "SmartPost.zip");
            File.Delete(zip);
            RunMain("-l");
            using (var archive = ZipFile.OpenRead(zip))
                Assert.Contains(archive.Entries, e => e.FullName.EndsWith("SmartPost.log"));
        }
    }
}
