/*
 * Drives the posting program's entry point end to end for a file post. Each test logs a main form
 * in to a local server that was given a private copy of the data XML. PostFiles then writes a
 * parameter XML naming the files and passes its Base64-encoded path to Main. While Main runs, a
 * timer or an Idle handler finds the posting dialog and the message boxes among the open forms and
 * presses their controls through private fields read by reflection. Afterwards the tests reload
 * the data file to see which Image records were stored. The data copy, the folder and the server
 * belong to one test instance, and Dispose removes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Xunit;

namespace SmartOffice.Tests.SmartPost
{
    /// <summary>
    /// SmartPost.exe (024) file posting as 028 SOFolderWatch and 025 start it: the Base64 path of a "File"
    /// SmartObject XML, against the server stand-in with the session of SmartBridgeDXO (013).
    /// </summary>
    [Collection("ROT")]
    public class FilePostingTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own copy of the server's data file, so records posted by one test
        /// never show in another.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        /// <summary>
        /// Holds the parameter XML and the documents to post; the GUID suffix keeps each test
        /// instance's folder apart.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "smartpost-files-" + Guid.NewGuid().ToString("N"));
        readonly string _url;
        readonly SmartOfficeServer.Server _server;

        public FilePostingTests()
        {
            // Walks up from the test output folder to the first folder that holds
            // stubs/server/data.xml; if none exists the walk reaches the root, where
            // Path.GetDirectoryName returns null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            Directory.CreateDirectory(_dir);
            // Binding port 0 lets the OS choose a free loopback port, which is read back from
            // LocalEndpoint and released so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Base URL for the login XML: the xmlengine path and the root both point at this
            // test's server.
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
        }

        public void Dispose()
        {
            // The server, which was given the data file path, is disposed before that file is
            // removed.
            _server.Dispose();
            File.Delete(_data);
            Directory.Delete(_dir, true);
        }

        /// <summary>Writes the "File" XML as 028's SmartPostHelper does and runs Main with its Base64 path.</summary>
        int PostFiles(string contact, params string[] files)
        {
            // Sets the attributes the folder-watch caller writes: no zip, a real post rather than
            // a link only, and the contact id in __LinkId.
            var file = new SmartObject { Name = "File" };
            file.SetAttrValue("__AppName", "SOFolderWatch");
            file.SetAttrValue("__MakeZip", "0");
            file.SetAttrValue("__LinkOnly", "0");
            file.SetAttrValue("__LinkTable", "1");
            file.SetAttrValue("__LinkId", contact);
            var items = new SmartObjectArray { Name = "__Items" };
            // One __Items entry per path, each without subfolders; an empty files array gives an
            // empty __Items array.
            foreach (string f in files)
            {
                var item = new SmartObject();
                item.SetAttrValue("URL", f);
                item.SetAttrValue("__IncludeSubDir", "0");
                items.Add(item);
            }
            file.AppendSmartObjectArray(items);
            file.SetAttrValue("__UIOptions", "352");
            // The parameter file always has the same name in the test folder, so each call
            // overwrites the previous one.
            string param = Path.Combine(_dir, "file.xml");
            File.WriteAllBytes(param, Encoding.UTF8.GetBytes(file.ToXml()));
            // Main is reached through the assembly's entry point, so the real command-line path
            // runs; its single argument is the Base64 of the parameter path's UTF-8 bytes, and its
            // int return is the exit code the tests check.
            int code = (int)typeof(Tortaza.SmartOffice.Client.SmartPost.SmartPost).Assembly.EntryPoint.Invoke(null,
                new object[] { new[] { Convert.ToBase64String(Encoding.UTF8.GetBytes(param)) } });
            // Whatever the outcome, Main must have removed the parameter file it was handed.
            Assert.False(File.Exists(param));
            return code;
        }

        /// <summary>
        /// Reads a private instance field of a form by name so its controls can be driven; a wrong
        /// name makes GetField return null and the call throw NullReferenceException.
        /// </summary>
        static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void PostsAFileToTheContactNamedByTheLink()
        {
            var form = new FormMain();
            // Each test first logs a main form in to this test's server; Logout in finally ends
            // that session.
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            string doc = Path.Combine(_dir, "renewal.txt");
            File.WriteAllText(doc, "Renewal letter");
            // The dialogs are answered on their own threads from a poller; message boxes with Cancel,
            // which never sends the post back to its dialog.
            var seen = new HashSet<Form>();
            // Stays -1 until the posting dialog is seen, then holds the number of contacts it
            // lists; one is expected for the linked contact.
            int listed = -1;
            // Starts after 500 ms and fires every 300 ms on a thread-pool thread, so each form's
            // work is marshalled to its own UI thread with BeginInvoke.
            var poller = new System.Threading.Timer(_ =>
            {
                // ToList takes a snapshot, so forms may open or close while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // seen.Add is false for a form already handled, so each dialog is answered
                    // once however often the timer fires; forms with no handle yet or not yet
                    // visible are left for a later tick.
                    if (!f.IsHandleCreated || !f.Visible || !seen.Add(f)) continue;
                    if (f.GetType().Name == "FormPostFile")
                        f.BeginInvoke((Action)(() =>
                        {
                            var contacts = Field<ListView>(f, "listView_Contacts");
                            listed = contacts.Items.Count;
                            foreach (ListViewItem item in contacts.Items) item.Checked = true;
                            Field<Button>(f, "btnPost").PerformClick();
                        }));
                    else if (f.GetType().Name.StartsWith("EzMessageBox"))
                        f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.Cancel));
                }
            }, null, 500, 300);
            try
            {
                // The existing document must post with exit code 0, after the dialog has listed
                // exactly one contact.
                Assert.Equal(0, PostFiles("Contact.1.2", doc));
                Assert.Equal(1, listed);
                // A harmless mistake: the file named in the item is gone, so nothing is posted.
                Assert.NotEqual(0, PostFiles("Contact.1.2", Path.Combine(_dir, "missing.txt")));
            }
            finally { poller.Dispose(); form.Logout(); form.Dispose(); }
            // Polls the data file up to 50 times, 200 ms apart (about 10 s); a locked or partly
            // written file raises IOException or XmlException, and the loop simply tries again.
            XElement image = null;
            for (int i = 0; i < 50 && image == null; i++, Thread.Sleep(200))
                try { image = XDocument.Load(_data).Root.Element("records").Elements("Image").SingleOrDefault(m => (string)m.Element("ContactID") == "Contact.1.2"); }
                catch (IOException) { }
                catch (System.Xml.XmlException) { }
            Assert.NotNull(image);
            // ImageData and Description are stored in Base64; decoded as UTF-8 they must give back
            // the file's text and its file name.
            Assert.Equal("Renewal letter", Encoding.UTF8.GetString(Convert.FromBase64String((string)image.Element("ImageData"))));
            Assert.Equal("renewal.txt", Encoding.UTF8.GetString(Convert.FromBase64String((string)image.Element("Description"))));
        }

        [Fact]
        public void AFileOverTheUploadLimitIsNotPosted()
        {
            var form = new FormMain();
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            // The upload limit is 2 MB unless the office's settings name another.
            string doc = Path.Combine(_dir, "scan.pdf");
            // 3 MB of zero bytes, 1 MB over the default limit, so only the size decides the
            // outcome.
            File.WriteAllBytes(doc, new byte[3 * 1024 * 1024]);
            // Keeps only the first message box text; later boxes are still closed with OK.
            string told = null;
            var seen = new HashSet<Form>();
            var poller = new System.Threading.Timer(_ =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.IsHandleCreated || !f.Visible || !seen.Add(f)) continue;
                    if (f.GetType().Name == "FormPostFile")
                        f.BeginInvoke((Action)(() =>
                        {
                            foreach (ListViewItem item in Field<ListView>(f, "listView_Contacts").Items) item.Checked = true;
                            Field<Button>(f, "btnPost").PerformClick();
                        }));
                    else if (f.GetType().Name.StartsWith("EzMessageBox"))
                        f.BeginInvoke((Action)(() => { told = told ?? Field<Label>(f, "m_lblText").Text; f.DialogResult = DialogResult.OK; }));
                }
            }, null, 500, 300);
            // Exit code 2 is expected when the only file was refused for its size.
            try { Assert.Equal(2, PostFiles("Contact.1.2", doc)); }
            finally { poller.Dispose(); form.Logout(); form.Dispose(); }
            Assert.StartsWith("The file is larger than the upload limit", told);
            // No Image record may carry this file's path in URL.
            Assert.DoesNotContain(XDocument.Load(_data).Root.Element("records").Elements("Image"), m => (string)m.Element("URL") == doc);
        }

        [Fact]
        public void LinksAFilePostToARecordOfTheContactWithAdviceTagsLeftOutWithoutLicence()
        {
            var form = new FormMain();
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            string doc = Path.Combine(_dir, "proposal.txt");
            File.WriteAllText(doc, "Rollover proposal");
            // Starts true so the assertion fails if the posting dialog never appears; it becomes
            // false only when all four advice and on-behalf-of controls are hidden.
            bool advice = true;
            var seen = new HashSet<Form>();
            // Application.Idle runs on the thread pumping Main's dialogs, so message boxes here
            // are closed directly without BeginInvoke.
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !seen.Add(f)) continue;
                    if (f.GetType().Name == "FormPostFile")
                        f.BeginInvoke((Action)(() =>
                        {
                            advice = Field<CheckBox>(f, "checkBox_Advice").Visible || Field<LinkLabel>(f, "linkLabel_Advice").Visible
                                || Field<LinkLabel>(f, "Link_OBO").Visible || Field<TextBox>(f, "textBox_OBOUserId").Visible;
                            // The contact is selected before the Opportunity button is pressed,
                            // and checked only afterwards, just before Post.
                            Field<ListView>(f, "listView_Contacts").Items[0].Selected = true;
                            Field<ToolStripButton>(f, "BtnOpportunity").PerformClick();
                            Field<ListView>(f, "listView_Contacts").Items[0].Checked = true;
                            Field<Button>(f, "btnPost").PerformClick();
                        }));
                    else if (f.GetType().Name == "FormSOContacts")
                        f.BeginInvoke((Action)(() =>
                        {
                            // The first record in the chooser is the one the post is linked to;
                            // Opportunity.1.1 is expected below.
                            Field<ListView>(f, "listView_SOContacts").Items[0].Checked = true;
                            Field<Button>(f, "btnOK").PerformClick();
                        }));
                    else if (f.GetType().Name.StartsWith("EzMessageBox"))
                        f.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            try { Assert.Equal(0, PostFiles("Contact.1.26", doc)); }
            finally { Application.Idle -= idle; form.Logout(); form.Dispose(); }
            Assert.False(advice);
            // Single fails if the post stored no record, or more than one, for this file's path.
            XElement image = XDocument.Load(_data).Root.Element("records").Elements("Image").Single(m => (string)m.Element("URL") == doc);
            Assert.Equal("Opportunity.1.1", (string)image.Element("Link"));
        }

        [Fact]
        public void ListsTheRecordsOfAContactToLinkAPostTo()
        {
            var form = new FormMain();
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            try
            {
                // Only Id is set on the contact; the module looks up its records by that id.
                var contact = new SmartObject { Id = "Contact.1.26" };
                var module = new Tortaza.SmartOffice.Client.SmartPost.Module();
                var policies = module.GetModuleRecordsForContact(Tortaza.SmartOffice.Client.SmartPost.ModuleProperties.Policy, contact);
                // Policies must come back in exactly this order, read by position with GetAt.
                Assert.Equal(new[] { "L-2601", "L-2602", "A-2603" }, Enumerable.Range(0, policies.Count).Select(i => policies.GetAt(i).GetAttrValue("PolicyNumber")));
                // The display text is the policy number, then the status in parentheses, then a
                // trailing space.
                Assert.Equal("L-2601 (Active) ", module.GetLinkedWithDisplayText(Tortaza.SmartOffice.Client.SmartPost.ModuleProperties.Policy, policies.GetAt(0)));
                // A contact with no investments yields an empty collection, so Count is 0.
                Assert.Equal(0, module.GetModuleRecordsForContact(Tortaza.SmartOffice.Client.SmartPost.ModuleProperties.Investment, new SmartObject { Id = "Contact.1.27" }).Count);
            }
            finally { form.Logout(); form.Dispose(); }
        }
    }
}
