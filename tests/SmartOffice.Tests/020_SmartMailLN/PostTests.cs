/*
 * Tests the mail plug-in's Post class in this process. The areas covered are posting options in
 * the current user's registry, the param file and the SmartPost.exe start, the export file, the
 * two options dialogs, and the login check against a local server session. The options key is
 * deleted before and after each test, so each test starts from the defaults Post writes on first
 * run. Dialogs are answered by WinForms timers that poll Application.OpenForms and act through
 * private fields read by reflection, because ShowDialog blocks the test. Tests that start
 * SmartPost.exe find its process in /proc by the param file name and kill it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartMailLNPlugin;
using Xunit;
using LNUtil = Tortaza.SmartOffice.Client.SmartMailLNPlugin.Util;
using Registry = Microsoft.Win32.Registry;

namespace SmartOffice.Tests.SmartMailLN
{
    /// <summary>
    /// 020 Post as the Notes agent calls it (posting options in HKCU, SmartPost.exe started with
    /// the param file, the export file SmartOffice writes, the options dialogs, the login check).
    /// </summary>
    [Collection("ROT")]
    public class PostTests : IDisposable
    {
        /// <summary>
        /// The key under HKEY_CURRENT_USER that holds the posting options, each stored as a string
        /// value.
        /// </summary>
        const string Options = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";

        /// <summary>
        /// The false argument lets the delete pass silently when the key is absent.
        /// </summary>
        public PostTests() => Registry.CurrentUser.DeleteSubKeyTree(Options, false);

        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(Options, false);

        /// <summary>
        /// Returns null when the key or the value is missing.
        /// </summary>
        static string Option(string key) => (string)Registry.CurrentUser.OpenSubKey(Options)?.GetValue(key);

        /// <summary>
        /// Reads a private instance field by name to reach a form's controls, and the field must be
        /// declared on the object's own type, not on a base class.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Base64 of the UTF-8 bytes, which is the form in which the export and param files carry
        /// their inner XML.
        /// </summary>
        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        [Fact]
        public void FirstRunWritesTheDefaultPostingOptions()
        {
            // Constructing a Post is enough to write the defaults into the emptied key.
            new Post();

            Assert.Equal("1", Option("SENT_FROM_LOTUSNOTES"));   // prompt
            Assert.Equal("2", Option("SENT_FROM_SMARTOFFICE"));  // post without asking
            Assert.Equal("0", Option("TO"));
        }

        [Fact]
        public void PostMailHonoursTheOptionsAndStartsSmartPostWithTheParamFile()
        {
            var post = new Post();
            // 4 is the manual choice, the same value the options dialog test stores for the manual
            // radio button.
            LNUtil.SetPostingOption("SENT_FROM_LOTUSNOTES", "4");
            post.AddMail();
            Assert.Equal(0, post.ApplyPostingOptions(false));    // manual: not posted

            // 2 posts without asking, and TAG_CONTACTS 1 later appears as ui_option 256 in the
            // param file.
            LNUtil.SetPostingOption("SENT_FROM_LOTUSNOTES", "2");
            LNUtil.SetPostingOption("TAG_CONTACTS", "1");
            // The attachment must already sit in the attachment folder, where the name given to
            // AddAttachment is found, and the returned folder path already ends with a separator.
            File.WriteAllText(LNUtil.GetTempNotesAttachFolder() + "claim.txt", "Claim form");
            // One second of slack so that a param file written within the same second still counts
            // as new.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string id = Guid.NewGuid().ToString("N");
            post.AddMail();
            post.Id = id;
            post.Subject = "Claim";
            post.To = "ann.lee@client.example";
            // The trailing semicolon is dropped in the exported Cc.
            post.CC = "bob@client.example;carl@client.example;";
            // The double space and the tab are collapsed to single spaces in the exported body.
            post.BodyText = "Please  find\tattached.";
            post.AddAttachment("claim.txt", 10);
            // With automatic posting one mail is ready, and AutoPostToECP then writes the param
            // file and starts SmartPost.exe.
            Assert.Equal(1, post.ApplyPostingOptions(false));
            post.AutoPostToECP();

            // Takes the newest param file written since the test began, since earlier runs may
            // have left others in the folder.
            string param = new DirectoryInfo(LNUtil.GetTempNotesDirPath()).GetFiles("SmartPostParam_*.xml")
                .Where(f => f.LastWriteTime >= start).OrderBy(f => f.LastWriteTime).Last().FullName;
            // SmartPost.exe is stopped before the file is read so that it does not outlive the
            // test.
            StopSmartPost(param);
            var dom = new XmlDocument();
            dom.Load(param);
            Assert.Equal("0", dom.SelectSingleNode("smartpost/show_ui").InnerText);
            Assert.Equal("256", dom.SelectSingleNode("smartpost/ui_option").InnerText);   // tag contacts
            // mail_detail holds the mail XML as base64 of its UTF-8 bytes.
            string mail = Encoding.UTF8.GetString(Convert.FromBase64String(dom.SelectSingleNode("smartpost/mail_detail").InnerText));
            Assert.Contains("<UniqueID>" + id + "</UniqueID>", mail);
            Assert.Contains("<To>ann.lee@client.example</To>", mail);
            Assert.Contains("<Cc>bob@client.example;carl@client.example</Cc>", mail);
            Assert.Contains("<Body>Please find attached.</Body>", mail);
            Assert.Contains("NotesAttachments/claim.txt</AttachementPath>", mail.Replace('\\', '/'));
        }

        /// <summary>Ends the SmartPost.exe this test started (the one given this param file).</summary>
        static void StopSmartPost(string param)
        {
            // Tries 20 times, 250 ms apart, for the process to appear, and gives up quietly after
            // about five seconds.
            for (int i = 0; i < 20; i++)
            {
                // Each all-digit folder in /proc is a process whose cmdline file holds its command
                // line, so this search works only on Linux.
                foreach (string dir in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                {
                    string cmd;
                    // A process can end between the listing and the read, so unreadable entries
                    // are skipped.
                    try { cmd = File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\\', '/'); } catch { continue; }
                    // Matching on the param file name picks the process this test started rather
                    // than another SmartPost.exe.
                    if (cmd.Contains("SmartPost.exe") && cmd.Contains(Path.GetFileName(param)))
                    {
                        // Kill fails if the process has already exited, and that failure is
                        // ignored.
                        try { System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill(); } catch { }
                        return;
                    }
                }
                System.Threading.Thread.Sleep(250);
            }
        }

        [Fact]
        public void ComposeReadsTheExportFileOfSmartOfficeOnceAndDeletesIt()
        {
            string export = LNUtil.GetExportDirectory() + "\\SmartPostExport.xml";
            // Compose type 4 turns the subject into Forward: plus the original subject. The body
            // and attachment are base64 inside the mail XML, which is itself base64 inside the
            // post element.
            string mail = "<composetype>4</composetype><maildata><SmartObject name=\"EZMail\"><Subject>Re: Cover</Subject><Body>" + B64("<p>Covered?</p>")
                + "</Body><SmartObjectArray name=\"EZMailAttachments\"><SmartObject name=\"a\"><Name>note.txt</Name><Attachment>" + B64("note")
                + "</Attachment></SmartObject></SmartObjectArray></SmartObject></maildata>";
            File.WriteAllText(export, "<post><clsid>55B82066-9255-4f0e-BF13-46D851C8F261</clsid><mail>" + B64(mail) + "</mail></post>");
            var post = new Post();

            // Returns true when the export file was found and read, and the file is gone
            // afterwards.
            Assert.True(post.SetSmartMailProperties());

            Assert.False(File.Exists(export));
            Assert.True(post.SentFromSO);
            Assert.Equal("Forward: Re: Cover", post.Subject);
            Assert.Equal("<p>Covered?</p>", post.Body);
            // The attachment is written out to a file with its decoded content, and Attachments
            // holds that file's path.
            Assert.Equal("note", File.ReadAllText(post.Attachments.Single()));
            // A second Post finds no export file, so the call returns false.
            Assert.False(new Post().SetSmartMailProperties());   // read once
        }

        [Fact]
        public void ComposeKeepsTheAccentsOfTheExportFilesUtf8Text()
        {
            string export = LNUtil.GetExportDirectory() + "\\SmartPostExport.xml";
            // Compose type 1 takes the recipient and the subject from their own elements, and
            // accented letters must survive the UTF-8 and base64 round trip.
            string mail = "<composetype>1</composetype><to>jörg@client.example</to><subject>Angebot für Müller</subject><maildata>Grüße</maildata>";
            File.WriteAllText(export, "<post><clsid>55B82066-9255-4f0e-BF13-46D851C8F261</clsid><mail>" + B64(mail) + "</mail></post>");
            var post = new Post();

            Assert.True(post.SetSmartMailProperties());

            Assert.Equal("Angebot für Müller", post.Subject);
            Assert.Equal("jörg@client.example", post.To);
        }

        [Fact]
        public void PostingOptionsAndAdvancedOptionsDialogsSaveTheChoices()
        {
            // PostingOptions shows the main dialog modally, and the timer answers both that dialog
            // and the advanced dialog opened from it.
            var post = new Post();
            bool mainDone = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // By name in this part's assembly: 021 builds FormAdvancedOptions from 020's file too.
                Form advanced = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Assembly == typeof(Post).Assembly && f.GetType().Name == "FormAdvancedOptions");
                // The advanced dialog is checked first because the main dialog is still visible
                // beneath it while it is open.
                if (advanced != null)
                {
                    Field<CheckBox>(advanced, "checkBox_TagContacts").Checked = true;
                    // OK on the advanced dialog saves TAG_CONTACTS as 1 and returns to the click
                    // on the main dialog's advanced button.
                    Field<Button>(advanced, "btnOK").PerformClick();
                    return;
                }
                Form main = Application.OpenForms.OfType<PostingOption>().FirstOrDefault(f => f.Visible);
                // mainDone stops later ticks from clicking again while the main dialog stays open
                // behind the advanced one.
                if (main != null && !mainDone)
                {
                    mainDone = true;
                    // On OK, this radio button stores 4 for SENT_FROM_LOTUSNOTES.
                    Field<RadioButton>(main, "radio_Manual_1").Checked = true;
                    // Outside this Tick, so that the timer answers the nested modal dialog above.
                    main.BeginInvoke((Action)(() =>
                    {
                        Field<Button>(main, "btnAdvanedOptions").PerformClick();
                        // OK on the main dialog runs only after the advanced dialog has closed,
                        // because the click that opened it blocks until then.
                        Field<Button>(main, "btnOK").PerformClick();
                    }));
                }
            };
            using (timer)
            {
                timer.Start();
                post.PostingOptions();
            }

            Assert.Equal("4", Option("SENT_FROM_LOTUSNOTES"));
            Assert.Equal("1", Option("TAG_CONTACTS"));
        }

        [Fact]
        public void AddEmailToContactBoxUncheckedWithoutServerCanBeCheckedAgain()
        {
            // Two separate showings check that a box unchecked and saved without a server session
            // is still enabled when the dialog opens again.
            bool enabledOnReopen = false;
            void Show(Action<Form> answer)
            {
                // Each showing gets its own timer, which stops on its first tick that finds the
                // dialog, so the answer runs only once.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.OfType<FormAdvancedOptions>().FirstOrDefault(f => f.Visible);
                    if (form == null) return;
                    timer.Stop();
                    answer(form);
                };
                using (timer)
                using (var dialog = new FormAdvancedOptions())
                {
                    timer.Start();
                    // ShowDialog runs a modal loop that still delivers the timer's ticks.
                    dialog.ShowDialog();
                }
            }

            Show(form =>
            {
                Field<CheckBox>(form, "checkBox_AddEmailToSOContact").Checked = false;
                Field<Button>(form, "btnOK").PerformClick();
            });
            Show(form =>
            {
                // Only Enabled is read, and Cancel then closes the second showing.
                enabledOnReopen = Field<CheckBox>(form, "checkBox_AddEmailToSOContact").Enabled;
                Field<Button>(form, "btnCancel").PerformClick();
            });

            Assert.True(enabledOnReopen);
        }

        /// <summary>Runs body with the server stand-in and a SmartBridgeDXO session.</summary>
        static void InSession(Action body)
        {
            // The server gets a temporary copy of its data file, found by climbing from the output
            // folder until stubs/server/data.xml exists.
            string data = Path.GetTempFileName();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), data, true);
            // Port 0 lets the OS choose a free port, which is released at once and then taken by
            // the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            using (var server = new SmartOfficeServer.Server(data))
            using (var form = new FormMain())
            {
                server.Start(port);
                // Here the URL ends in xmlengine, while the service URL is the server root.
                Assert.True(form.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
                // Logout runs even when body fails, and before the server is disposed.
                try { body(); } finally { form.Logout(); }
            }
            File.Delete(data);
        }

        [Fact]
        public void LoginCheckSeesTheSmartBridgeDXOSession() => InSession(() => Assert.True(new Post().GetSODetails()));

        [Fact]
        public void SeveralMailsPostInOneCallUpToTheServersLimit() => InSession(() =>
        {
            string message = null;
            // The timer records the text of any visible message box and closes it, so a warning
            // does not block AutoPostToECP.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.OfType<EzMessageBox>().FirstOrDefault(f => f.Visible);
                if (box == null) return;
                message = Field<Label>(box, "m_lblText").Text;
                box.Close();
            };
            void Post(int count)
            {
                var post = new Post();
                // Each AddMail starts a new mail, and the properties set right after it belong to
                // that mail.
                for (int i = 0; i < count; i++)
                {
                    post.AddMail();
                    post.Id = Guid.NewGuid().ToString("N");
                    post.Subject = "Renewal " + i;
                    post.To = "ann.lee@client.example";
                }
                post.AutoPostToECP();
            }
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (var cache = new SmartOffice.Tests.SOCache.SOVersionScope("SmartBridgeDXOCache"))
            using (timer)
            {
                // The session's cache, as SOUpdater -rc writes it: the server's configuration holds the limit.
                typeof(Tortaza.SmartOffice.Client.SOUpdater.SIHelper).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-rc" } });
                // The SODI subkey for the scope's version is removed before posting, and the false
                // argument makes this a no-op when it is absent.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Tortaza Inc\SODI\" + cache.Version, false);
                timer.Start();
                // Two mails are within the limit, so no message box appears.
                Post(2);
                Assert.Null(message);
                // The server (stubs/server/data.xml) allows 10 at a time.
                Post(11);
            }
            // Eleven mails exceed the limit of 10 and produce this message. Only the two-mail call
            // wrote a param file, as Single below requires.
            Assert.Equal("Select at most 10 e-mails to post at one time.", message);
            FileInfo param = new DirectoryInfo(LNUtil.GetTempNotesDirPath()).GetFiles("SmartPostParam_*.xml").Single(f => f.LastWriteTime >= start);
            StopSmartPost(param.FullName);
            var dom = new XmlDocument();
            dom.Load(param.FullName);
            // post_multiple_mailitems is 1 for the two-mail post.
            Assert.Equal("1", dom.SelectSingleNode("smartpost/post_multiple_mailitems").InnerText);
            string mails = Encoding.UTF8.GetString(Convert.FromBase64String(dom.SelectSingleNode("smartpost/mail_detail").InnerText));
            // Each subject appears base64-encoded inside the decoded mail list, so the search
            // looks for the encoded subject of the second mail.
            Assert.Contains(B64("Renewal 1"), mails);
        });
    }
}
