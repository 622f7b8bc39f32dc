/*
 * Runs SmartPost's entry point in-process with the -m and -l arguments the mail add-ins pass. Each
 * test signs in its own FormMain session against a SmartOfficeServer.Server that serves a
 * temporary copy of data.xml. A posting test builds mail XML with Mail, wraps it base64-encoded in
 * a param file with PostMail, and runs Main. Handlers hooked to Application.Idle by Answer meet
 * the dialogs Main shows and work their private controls through Field and Click. Stored reads
 * results back from the data file and polls, because posting can finish after Main returns. The
 * remaining tests call SmartPost types directly: the rights check, the column settings and the
 * contact list filling.
 */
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
        /// <summary>
        /// Copy of data.xml that the server updates; Stored reloads it to see what was posted.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        /// <summary>
        /// Folder for this instance's param files and attachments; Dispose removes it with its
        /// contents.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "smartpost-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Server root with its trailing slash; SignIn appends xmlengine to it for the engine URL.
        /// </summary>
        readonly string _url;
        readonly SmartOfficeServer.Server _server;

        public SmartPostTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            Directory.CreateDirectory(_dir);
            // Binding port 0 gets a free loopback port from the OS; stopping the listener frees it
            // for the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            // Nobody is signed in yet; each test that needs a session calls SignIn itself.
            _server.Start(port);
        }

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_data);
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The mail Subject and the param file's mail_detail both carry UTF-8 text base64-encoded.
        /// </summary>
        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        /// <summary>
        /// With file null, writes note.txt into _dir and attaches it; otherwise attaches the given
        /// file without writing it. The attachment block is included only when attach is true, and
        /// its Name is note.txt whatever file is used.
        /// </summary>
        string Mail(string uid, string to, string dateSent, bool attach = false, string file = null)
        {
            string note = file ?? Path.Combine(_dir, "note.txt");
            if (file == null) File.WriteAllText(note, "Policy renewal note");
            string att = attach ? "<SmartObject id=\"\" name=\"Attachments\"><SmartObject id=\"\" name=\"att1\"><Name>note.txt</Name><ContentType>text/plain</ContentType>" +
                $"<AttachementPath>{note}</AttachementPath><AttachementDirPath>{_dir}</AttachementDirPath><AttachementSize>20</AttachementSize></SmartObject></SmartObject>" : "";
            // The Subject is the base64 of "About " plus uid, so uid T-0031 decodes to "About
            // T-0031", the subject the activity test then looks for on the server.
            return $"<SmartObject id=\"\" name=\"\"><__AppName>SmartMail</__AppName><UniqueID>{uid}</UniqueID><From>jdoe@example.com</From><To>{to}</To>" +
                $"<__FromSelected>0</__FromSelected><OptedOption>4</OptedOption><Body>Hello</Body><ContentType>0</ContentType><Subject>{B64("About " + uid)}</Subject>" +
                $"<Priority>1</Priority><DateSent>{dateSent}</DateSent><DateReceived>{dateSent}</DateReceived>{att}</SmartObject>";
        }

        /// <summary>Writes the add-ins' param file and runs SmartPost's Main with -m; returns its exit code.</summary>
        int PostMail(string detail, bool showUi, bool multiple = false, bool policy = false)
        {
            // A fresh GUID name stops two posts in one test from overwriting each other's param
            // file.
            string param = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".xml");
            // The three flags are written as 1 or 0, and ui_option is fixed at 256. mail_detail is
            // the base64 of detail, which may be one SmartObject or a SmartObjectArray of several.
            File.WriteAllText(param, $"<smartpost><appname>SmartMail</appname><ui_option>256</ui_option><show_ui>{(showUi ? 1 : 0)}</show_ui>" +
                $"<postmail_to_policy>{(policy ? 1 : 0)}</postmail_to_policy><post_multiple_mailitems>{(multiple ? 1 : 0)}</post_multiple_mailitems><mail_detail>{B64(detail)}</mail_detail></smartpost>");
            return RunMain("-m", param);
        }

        /// <summary>
        /// Invokes the assembly's entry point with args as its one parameter and unboxes the int
        /// exit code; the tests expect 0 after a completed post and 2 in the repeated-post test.
        /// </summary>
        static int RunMain(params string[] args) =>
            (int)typeof(Tortaza.SmartOffice.Client.SmartPost.SmartPost).Assembly.EntryPoint.Invoke(null, new object[] { args });

        FormMain SignIn()
        {
            // The session stays signed in while the test holds the form; each test calls Logout
            // before the form is disposed.
            var form = new FormMain();
            Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            return form;
        }

        /// <summary>The stored records of the server's data file, once the posting thread has sent them.</summary>
        List<XElement> Stored(string name, Func<XElement, bool> match)
        {
            // Up to 100 tries, 200 ms apart (about 20 seconds), returning the first non-empty
            // match; on timeout it returns an empty list, so a caller's Single or Assert.Single
            // fails instead of hanging.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // The server may be writing the file while it loads, so an IOException or
                    // XmlException just leads to another try.
                    var found = XDocument.Load(_data).Root.Element("records").Elements(name).Where(match).ToList();
                    if (found.Count > 0) return found;
                }
                catch (IOException) { }
                catch (System.Xml.XmlException) { }
                Thread.Sleep(200);
            }
            return new List<XElement>();
        }

        /// <summary>
        /// Reads a private instance field declared on the form's own type; a wrong name gives a
        /// null FieldInfo and a NullReferenceException.
        /// </summary>
        static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>Answers each dialog named once, when it shows, on the thread that shows it.</summary>
        static IDisposable Answer(Dictionary<string, Action<Form>> answers)
        {
            // Forms already answered, so an Idle that fires again while a dialog stays open does
            // not click it twice.
            var done = new HashSet<Form>();
            // Answers are looked up by the form's type name, and only visible forms are answered.
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && !done.Contains(f) && answers.TryGetValue(f.GetType().Name, out var act))
                    {
                        // A form still loading (its list empty) is answered at a later idle.
                        done.Add(f);
                        // An ArgumentOutOfRangeException, as from Items[0] on an empty list, takes
                        // the form out of done so a later idle tries again.
                        try { act(f); } catch (ArgumentOutOfRangeException) { done.Remove(f); }
                    }
            };
            Application.Idle += idle;
            // Disposing the result removes the handler, so answering stops at the end of the using
            // block.
            return new Unsubscribe(() => Application.Idle -= idle);
        }

        /// <summary>
        /// Runs the given action on Dispose, which lets Answer be used in a using statement.
        /// </summary>
        sealed class Unsubscribe : IDisposable
        {
            readonly Action _a;
            public Unsubscribe(Action a) { _a = a; }
            public void Dispose() => _a();
        }

        /// <summary>
        /// Clicks the form's private Button field of that name through PerformClick.
        /// </summary>
        static void Click(Form f, string button) => Field<Button>(f, button).PerformClick();

        [Fact]
        public void TheSessionAndThePostingRightAreChecked()
        {
            using (var form = SignIn())
            {
                // Built directly rather than through Main, to check the session and the posting
                // right with 4, the same value the mails send as OptedOption.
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
                // show_ui 0 and a recipient address of an existing contact: the mail is posted
                // with no dialog, and the exit code is 0.
                Assert.Equal(0, PostMail(Mail("T-0001", "ann.smith@example.com", "2026-01-02 10:00:00", true), false));
                XElement mail = Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0001").Single();
                string id = (string)mail.Attribute("id");
                Assert.Equal("note.txt", (string)mail.Descendants("EZMailAttachment").Single().Element("Name"));
                // The SmartPad links the stored mail's id to the contact found by address, and an
                // Image record holds the attachment under its file name.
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
                // A first post, then a wait until any SmartPad is stored, so that post has reached
                // the data file before the batch runs.
                Assert.Equal(0, PostMail(Mail("T-0010", "ann.smith@example.com", "2026-01-03 10:00:00"), false));
                Stored("SmartPad", p => true);
                var answers = new Dictionary<string, Action<Form>>
                {
                    ["FormBatchMailPosting"] = f => Click(f, "btnOK"),
                    ["FormContacts"] = f => Click(f, "btnPost"),
                };
                // T-0011 has the same recipient and send time as the T-0010 mail posted just
                // before it; only T-0012 is expected to be stored.
                using (Answer(answers))
                    Assert.Equal(0, PostMail("<SmartObjectArray name=\"\">" + Mail("T-0011", "ann.smith@example.com", "2026-01-03 10:00:00")
                        + Mail("T-0012", "john.doe@example.com", "2026-01-04 10:00:00") + "</SmartObjectArray>", true, multiple: true));
                Assert.Single(Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0012"));
                // Searches the whole file, not just records, so T-0011 must appear nowhere.
                Assert.Empty(XDocument.Load(_data).Descendants("UniqueID").Where(u => u.Value == "T-0011"));
                form.Logout();
            }
        }

        [Fact]
        public void PostsABatchWithThePostingDialogOff()
        {
            using (var form = SignIn())
            {
                // As 020 starts it with the Automatic option: show_ui 0; the batch still shows its contact dialog.
                var answers = new Dictionary<string, Action<Form>>
                {
                    ["FormContacts"] = f => { Click(f, "btnPost"); if (f.DialogResult != DialogResult.OK) Click(f, "btnCancel"); },
                };
                // If btnPost leaves DialogResult other than OK, Cancel closes the dialog so Main
                // can return; both mails must still be stored.
                using (Answer(answers))
                    Assert.Equal(0, PostMail("<SmartObjectArray name=\"\">" + Mail("T-0013", "ann.smith@example.com", "2026-01-09 10:00:00")
                        + Mail("T-0014", "john.doe@example.com", "2026-01-09 11:00:00") + "</SmartObjectArray>", false, multiple: true));
                Assert.Single(Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0013"));
                Assert.Single(Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0014"));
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
                // The policy search for L-2601 ticks the first record found; the stored mail must
                // carry table key 26, and a SmartPad under Policy.1.26's notes must link to it.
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
        public void CreatesAContactNotFoundAndKeepsTheColumnChoice()
        {
            // The names typed into the two contact searches, in the order the searches open.
            var names = new Queue<string>(new[] { "Zed", "Smith" });
            var answers = new Dictionary<string, Action<Form>>
            {
                ["FormContacts"] = f =>
                {
                    // Read only to throw ArgumentOutOfRangeException while the list is still
                    // empty, which makes Answer retry this dialog at a later idle.
                    _ = Field<ListView>(f, "listView_Contacts").Items[0];
                    Field<ToolStripButton>(f, "BtnSearch").PerformClick();
                    Field<ToolStripButton>(f, "BtnSearch").PerformClick();
                    foreach (ListViewItem item in Field<ListView>(f, "listView_Contacts").Items) item.Checked = true;
                    Click(f, "btnPost");
                },
                ["FormSearchContacts"] = f => { Field<TextBox>(f, "txtSearch").Text = names.Dequeue(); Click(f, "btnSearch"); },
                ["EzMessageBox"] = f => f.DialogResult = DialogResult.OK,
                ["FrmContactType"] = f => Click(f, "btnOK"),
                ["FormNewContact"] = f => { Field<TextBox>(f, "textBox_FName").Text = "Zoe"; Click(f, "button_Save"); },
                ["FormSOContacts"] = f => f.BeginInvoke((Action)(() =>
                {
                    // BeginInvoke runs this from the dialog's own message loop after the Idle
                    // handler returns; the column dialog opened by Customize is answered the same
                    // way.
                    Field<ToolStripButton>(f, "BtnCustomize").PerformClick();
                    Field<ListView>(f, "listView_SOContacts").Items[0].Checked = true;
                    Click(f, "btnOK");
                })),
                ["FormColumnCustomize"] = f => f.BeginInvoke((Action)(() =>
                {
                    // Ticks every column and saves, which the test later reads back as the
                    // SOContacts option.
                    foreach (ListViewItem item in Field<ListView>(f, "lvColumns").Items) item.Checked = true;
                    Click(f, "btnSave");
                })),
            };
            // The finally clears SOContacts and logs out even when an assertion fails, so later
            // tests start with no saved column choice.
            using (var form = SignIn())
                try
                {
                    using (Answer(answers))
                        Assert.Equal(0, PostMail(Mail("T-0030", "zoe.zed@example.com", "2026-01-06 10:00:00"), true));
                    string zoe = (string)Stored("Contact", c => (string)c.Element("LastName") == "Zed" && (string)c.Element("FirstName") == "Zoe").Single().Attribute("id");
                    string mail = (string)Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0030").Single().Attribute("id");
                    // Two SmartPads are expected for the mail, sorted by contact id: the existing
                    // Contact.1.2 and the contact the dialogs created.
                    Assert.Equal(new[] { "Contact.1.2", zoe }, Stored("SmartPad", p => (string)p.Element("LinkID") == mail).Select(p => (string)p.Element("ContactID")).OrderBy(c => c));
                    // Each ticked column index is followed by a comma, so four ticked columns give
                    // 0,1,2,3,.
                    Assert.Equal("0,1,2,3,", Tortaza.SmartOffice.Client.SmartPost.Setting.GetOption("SOContacts"));
                }
                finally { Tortaza.SmartOffice.Client.SmartPost.Setting.SetOption("SOContacts", ""); form.Logout(); }
        }

        [Fact]
        public void CreatesAnActivityAndTheSmartPadOfTheLinkedActivity()
        {
            var answers = new Dictionary<string, Action<Form>>
            {
                ["FormContacts"] = f =>
                {
                    // Selects the first contact, opens the activity search, ticks the confirm box,
                    // then posts.
                    Field<ListView>(f, "listView_Contacts").Items[0].Selected = true;
                    Field<ToolStripButton>(f, "BtnActivity").PerformClick();
                    Field<CheckBox>(f, "checkBox_confirm").Checked = true;
                    Click(f, "btnPost");
                },
                ["FormSearchActivities"] = f =>
                {
                    // A range wide enough to list the activity the post is to be linked to.
                    Field<DateTimePicker>(f, "dateTimePicker_From").Value = new DateTime(2026, 1, 1);
                    Field<DateTimePicker>(f, "dateTimePicker_To").Value = new DateTime(2030, 1, 1);
                    Click(f, "btnOK");
                },
                ["FormSOContacts"] = f => { Field<ListView>(f, "listView_SOContacts").Items[0].Checked = true; Click(f, "btnOK"); },
            };
            using (var form = SignIn())
            {
                using (Answer(answers))
                    Assert.Equal(0, PostMail(Mail("T-0031", "mary.brown@example.com", "2026-01-07 10:00:00"), true));
                string mail = (string)Stored("EZMail", m => (string)m.Element("UniqueID") == "T-0031").Single().Attribute("id");
                // The SmartPad's ParentLinkID must name Activity.1.26, and an activity with the
                // mail's decoded subject must be stored for Contact.1.26.
                Assert.Equal("Activity.1.26", (string)Stored("SmartPad", p => (string)p.Element("LinkID") == mail).Single().Element("ParentLinkID"));
                Assert.Equal("Contact.1.26", (string)Stored("Activity", a => (string)a.Element("Subject") == "About T-0031").Single().Element("ContactID"));
                form.Logout();
            }
        }

        [Fact]
        public void CancelLeavesTheColumnChoiceAsItWas()
        {
            // Form info from the config gives the columns the dialog lists.
            var ssInfo = Tortaza.SmartOffice.Client.SmartPost.ConfigManager.Instance.GetFormInfo("SOContacts");
            Tortaza.SmartOffice.Client.SmartPost.Setting.SetOption("SOContacts", "0,1,");
            try
            {
                using (var dialog = new Tortaza.SmartOffice.Client.SmartPost.FormColumnCustomize(ssInfo))
                {
                    // Posted after Shown so the list is filled; every column is ticked and then
                    // Cancel is pressed.
                    dialog.Shown += (s, e) => dialog.BeginInvoke((Action)(() =>
                    {
                        foreach (ListViewItem item in Field<ListView>(dialog, "lvColumns").Items) item.Checked = true;
                        Click(dialog, "btnCancel");
                    }));
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                }
                // Despite the ticks, Cancel must leave the saved option at the two columns set
                // before.
                Assert.Equal("0,1,", Tortaza.SmartOffice.Client.SmartPost.Setting.GetOption("SOContacts"));
            }
            finally { Tortaza.SmartOffice.Client.SmartPost.Setting.SetOption("SOContacts", ""); }
        }

        [Fact]
        public void ListsWhereAMailWasPostedBeforeAndPreviewsItsImage()
        {
            // An image file to attach, so that hovering over its attachment row can open a
            // thumbnail.
            string png = Path.Combine(_dir, "scan.png");
            File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
            // Set by the dialog handlers and checked after Main returns.
            string postedTo = null;
            double preview = 0;
            var answers = new Dictionary<string, Action<Form>>
            {
                ["EzMessageBox"] = f => f.DialogResult = DialogResult.Yes,
                ["FormAlreadyPosted"] = f => { postedTo = Field<ListView>(f, "listView_AlreadyPosted").Items[0].Text; f.Close(); },
                ["FormContacts"] = f =>
                {
                    var list = Field<ListView>(f, "listView_ViewAttachments");
                    // The point lies five pixels past the first five columns' total width and
                    // three pixels below the first row's top; with five 100-pixel columns, x is
                    // 505.
                    var atIcon = new MouseEventArgs(MouseButtons.None, 0, list.Columns.Cast<ColumnHeader>().Take(5).Sum(c => c.Width) + 5, list.Items[0].Bounds.Top + 3, 0);
                    Click(f, "btnPreviouslyPostedTo");
                    // The private MouseMove handler is called directly with that point, since no
                    // real mouse moves.
                    f.GetType().GetMethod("listView_ViewAttachments_MouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { list, atIcon });
                    preview = Field<Form>(f, "_FrmThumbnail").Opacity;
                    Click(f, "btnCancel");
                },
            };
            using (var form = SignIn())
            {
                // The same mail is posted twice. The first time it is silent and returns 0; the
                // second time it shows the UI, answers Yes, lists where the mail was posted, and
                // cancels, which is expected to return 2.
                string mail = Mail("T-0032", "ann.smith@example.com", "2026-01-08 10:00:00", true, png);
                Assert.Equal(0, PostMail(mail, false));
                using (Answer(answers))
                    Assert.Equal(2, PostMail(mail, true));
                Assert.Equal("Ann Smith", postedTo);
                Assert.Equal(1, preview);
                form.Logout();
            }
        }

        [Fact]
        public void ZipsTheLogFolder()
        {
            // Main with -l writes SmartPost.zip to the temp folder; any old zip is deleted first
            // so the archive opened is this run's.
            string zip = Path.Combine(Path.GetTempPath(), "SmartPost.zip");
            File.Delete(zip);
            RunMain("-l");
            using (var archive = ZipFile.OpenRead(zip))
                Assert.Contains(archive.Entries, e => e.FullName.EndsWith("SmartPost.log"));
        }

        [Fact]
        public void ARecordAddedAgainIsRefreshedUnderItsColumnsWhenTheFirstIsHidden()
        {
            // Three columns read from XML: FullName hidden by visible 0, then Address and Employer
            // shown.
            var ss = new Tortaza.SmartOffice.Client.SmartPost.SSInfo();
            var reader = new System.Xml.XmlTextReader(new StringReader("<SS id=\"SOContacts\"><Column CaptionId=\"TXT_FULLNAME\" SIcol=\"FullName\" Width=\"160\" visible=\"0\"/>" +
                "<Column CaptionId=\"SS_CC_EMAIL_ADDRESS\" SIcol=\"Address\" Width=\"180\"/><Column CaptionId=\"SS_CC_EMPLOYER\" SIcol=\"Employer\" Width=\"120\"/></SS>"));
            reader.MoveToContent();
            ss.ReadFormXml(reader);
            var list = new ListView();
            Tortaza.SmartOffice.Client.SmartPost.UIManager.InitListColumns(list, ss);
            var contact = new Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic.SmartObject { Id = "Contact.1.2" };
            contact.SetAttrValue("Address", "ann.smith@example.com");
            contact.SetAttrValue("Employer", "Acme");
            // The same contact is added twice with Employer changed in between. The list keeps one
            // row with the current values of the shown columns: the address, then Globex instead
            // of Acme.
            Tortaza.SmartOffice.Client.SmartPost.UIManager.AddToList(contact, list, ss, false);
            contact.SetAttrValue("Employer", "Globex");
            Tortaza.SmartOffice.Client.SmartPost.UIManager.AddToList(contact, list, ss, false);
            Assert.Equal(new[] { "ann.smith@example.com", "Globex" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text));
        }
    }
}
