using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartBinder;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Xunit;
using Registry = Microsoft.Win32.Registry;

namespace SmartOffice.Tests.SmartBinder
{
    /// <summary>
    /// SmartBinder (008): SmartBinder.exe's modes and the SmartBinderConnect jobs of the Word
    /// add-in, against the server stand-in (on a copy of its data file) with SmartBridgeDXO's
    /// session (013).
    /// </summary>
    [Collection("ROT")]
    public class SmartBinderTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates an empty file here, which is why the copy below must
        /// overwrite.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _dxo = new FormMain();

        public SmartBinderTests()
        {
            // Walks up from the test binary's folder to the first ancestor that holds
            // stubs/server/data.xml; if no ancestor has it, the walk ends in an exception past the
            // file system root.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            // The server saves changes back to the file it was given, so it gets this copy and the
            // checked-in data.xml is never written.
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Binding port 0 lets the OS pick a free port; the listener is stopped only to free
            // that number for the server started just below.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            // The engine URL carries an xmlengine path, which the server accepts since it answers
            // on any path; a failed login fails the constructor and with it every test.
            Assert.True(_dxo.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            _dxo.Logout();
            _dxo.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>
        /// Invokes SmartBinder.exe's Main in this process, found as the entry point of the assembly
        /// that declares SIHelper; the args array is wrapped in an object[] because Main takes one
        /// string[] parameter, and its return value is ignored.
        /// </summary>
        static void RunSmartBinder(params string[] args) => typeof(SIHelper).Assembly.EntryPoint.Invoke(null, new object[] { args });

        /// <summary>
        /// The program's SmartObject argument is passed as Base64 of its UTF-8 bytes, as the
        /// letter-opening tests do.
        /// </summary>
        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>Acts on the first open form of type T once a modal dialog shows it.</summary>
        static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            // This is the WinForms timer, so Tick runs on the UI thread and fires while a modal
            // dialog's message loop pumps, polling every 200 ms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Stopped before act runs, so a slow act or one that opens another dialog cannot
                // be entered a second time for the same form.
                timer.Stop();
                act(form);
            };
            timer.Start();
            // Returned for a using block, which stops the polling even when the dialog never
            // appeared.
            return timer;
        }

        static T Member<T>(object o, Func<Type, T> find) where T : MemberInfo
        {
            // Walks from the runtime type up through base types, because GetField and GetMethod on
            // a derived type do not return a base class's private members; the loop has no stop
            // condition, so a missing name ends in an exception once past object.
            for (Type t = o.GetType(); ; t = t.BaseType)
                if (find(t) is T member) return member;
        }

        static object Field(object o, string name) =>
            Member(o, t => t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(o);

        /// <summary>
        /// Passes a null sender and EventArgs.Empty to fit the (object, EventArgs) shape of the
        /// private click handlers named by the tests.
        /// </summary>
        static void Call(object o, string method) =>
            Member(o, t => t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)).Invoke(o, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Reloaded from disk on every access, so each read shows what the server has saved so far.
        /// </summary>
        XElement Data => XDocument.Load(_data).Root.Element("records");

        [Fact]
        public void ResetClearsThePrintingFlagAndTheNotesPassword()
        {
            // Seeds both values so the assertions can only pass if the -r run changes them:
            // PrintingStatus 1 becomes 0 and LNPWD "secret" becomes empty.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Tortaza Inc\SmartOffice Binder"))
            {
                key.SetValue("PrintingStatus", 1);
                key.SetValue("LNPWD", "secret");
            }
            RunSmartBinder("-r");
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Tortaza Inc\SmartOffice Binder"))
            {
                Assert.Equal(0, key.GetValue("PrintingStatus"));
                Assert.Equal("", key.GetValue("LNPWD"));
            }
        }

        [Fact]
        public void OpeningAContactLetterWritesTheDocumentAndItsTrackingFile()
        {
            string temp = SmartUtil.GetTempDirectoryEx(false, false);
            // Snapshots the temp subfolders so the folder the run creates is the single new one;
            // Single fails if none or several appeared.
            var before = Directory.GetDirectories(temp);

            // The argument uses underscore ids; the tracking XML is asserted to hold the letter id
            // in its dotted LetterContact.1.1 form.
            RunSmartBinder(B64("<SmartObject><LetterId>1_1</LetterId><Type>1</Type><ContactId>1_2</ContactId></SmartObject>"));

            string folder = Directory.GetDirectories(temp).Except(before).Single();
            Assert.True(File.Exists(Path.Combine(folder, "Renewal reminder.docx")));
            Assert.Contains("<LetterId>LetterContact.1.1</LetterId>", File.ReadAllText(Path.Combine(folder, "Renewal reminder.xml")));
        }

        [Fact]
        public void MailModeTakesTheContactsAddressesFromTheServer()
        {
            var opener = new MailClientOpener();
            opener.Open($"<SmartObject><To>1_2</To><Cc>1_1</Cc><Subject>Renewal</Subject><Body>{B64("<p>Due</p>")}</Body></SmartObject>");

            // The address table is read through its private field and is keyed by the dotted
            // contact ids, though the request gave 1_2 and 1_1.
            var addresses = (Hashtable)Field(opener, "_WebAddresses");
            Assert.Equal("ann.smith@example.com", addresses["Contact.1.2"]);
            Assert.Equal("john.doe@example.com", addresses["Contact.1.1"]);
        }

        [Fact]
        public void MergeCodeBrowserRaisesTheChosenCode()
        {
            var connect = new SmartBinderConnect("test");
            string chosen = null;
            connect.OnSelectMergeCode += (s, e) => chosen = e.SelectedMergeCode;
            connect.OpenMergeCodeBrowser();
            // Pumps messages so the browser form, opened without blocking, is created and listed
            // in OpenForms.
            Application.DoEvents();
            var browser = Application.OpenForms.OfType<FormMergeCodeBrowser>().Single();
            // No code is selected before insert; the chosen code asserted below is FirstName.
            Call(browser, "button_insert_Click");
            connect.CloseMergeCodeBrowser();
            Assert.Equal("FirstName", chosen);
        }

        [Fact]
        public void MergeCodeValuesComeFromTheContact()
        {
            var codes = new SmartObjectArray();
            foreach (string name in new[] { "FullName", "EMail" })
            {
                var code = new SmartObject();
                code.SetAttrValue("MergeCode", name);
                codes.Add(code);
            }
            // The policy is left empty, so per the server's merge code rules each code is read
            // from the contact; the method fills each code's MergeCodeValue in place.
            string contact = "Contact.1.2", policy = string.Empty;
            Assert.True(new SmartBinderConnect("test").GetMergeCodesValues(ref codes, ref contact, ref policy, false));
            Assert.Equal("Ann Smith", codes.GetAt(0).GetAttrValue("MergeCodeValue"));
            Assert.Equal("ann.smith@example.com", codes.GetAt(1).GetAttrValue("MergeCodeValue"));
        }

        [Fact]
        public void UploadingANewLetterInsertsItAndItsContactLetter()
        {
            string doc = Path.Combine(Path.GetTempPath(), "008_upload.docx");
            File.WriteAllBytes(doc, new byte[] { 0x50, 0x4B, 3, 4 });
            var letter = new SmartObject();
            letter.SetAttrValue("FilePath", doc);
            letter.SetAttrValue("Type", "1");
            letter.SetAttrValue("ContactId", "Contact.1.2");
            letter.SetAttrValue("CallingButton", "0");

            // UploadLetter shows FormSave modally and returns only after it closes, so the timer
            // must be running first and acts from inside that dialog's message loop.
            using (OnDialog<FormSave>(f =>
            {
                ((TextBox)Field(f, "textBox_title")).Text = "Thank you note";
                ((RadioButton)Field(f, "radio_ContactLetter")).Checked = true;
                Call(f, "button_save_Click");
            }))
                Assert.Equal(SmartBinderResult.SUCCESS, new SmartBinderConnect("test").UploadLetter(ref letter));

            var inserted = Data.Elements("Letter").Single(l => (string)l.Element("Title") == "Thank you note");
            Assert.Equal("1", (string)inserted.Element("Type"));
            // The LetterContact record is found through LinkFormletterID pointing at the new
            // Letter's id, and the letter object's LetterId is set to that LetterContact id.
            var log = Data.Elements("LetterContact").Single(l => (string)l.Element("LinkFormletterID") == (string)inserted.Attribute("id"));
            Assert.Equal("Contact.1.2", (string)log.Element("ContactID"));
            Assert.Equal((string)log.Attribute("id"), letter.GetAttrValue("LetterId"));

            // Saving it again updates the letter and its contact letter.
            using (OnDialog<FormSave>(f =>
            {
                ((ComboBox)Field(f, "comboBox_keyword")).Text = "thanks";
                // The second save only sets a keyword; because the letter now carries a LetterId,
                // the upload updates both records rather than inserting new ones.
                Call(f, "button_save_Click");
            }))
                Assert.Equal(SmartBinderResult.SUCCESS, new SmartBinderConnect("test").UploadLetter(ref letter));
            File.Delete(doc);
            Assert.Equal("thanks", (string)Data.Elements("LetterContact").Single(l => (string)l.Attribute("id") == letter.GetAttrValue("LetterId")).Element("Keyword"));
            Assert.Equal("thanks", (string)Data.Elements("Letter").Single(l => l.Attribute("id").Value == inserted.Attribute("id").Value).Element("Keyword"));
        }

        [Fact]
        public void ADocumentLockedByTheEditorIsNotSavedAsAnEmptyLetter()
        {
            string doc = Path.Combine(Path.GetTempPath(), "008_locked.docx");
            File.WriteAllBytes(doc, new byte[] { 0x50, 0x4B, 3, 4 });
            var letter = new SmartObject();
            letter.SetAttrValue("FilePath", doc);
            letter.SetAttrValue("Type", "1");
            letter.SetAttrValue("ContactId", "Contact.1.2");
            letter.SetAttrValue("CallingButton", "0");

            SmartBinderResult result;
            // FileShare.None keeps an exclusive handle on the document for the whole upload, so
            // the file cannot be read while the dialog is saved.
            using (new FileStream(doc, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (OnDialog<FormSave>(f =>
            {
                ((TextBox)Field(f, "textBox_title")).Text = "Locked letter";
                ((RadioButton)Field(f, "radio_ContactLetter")).Checked = true;
                Call(f, "button_save_Click");
            }))
                result = new SmartBinderConnect("test").UploadLetter(ref letter);
            File.Delete(doc);
            Assert.Equal(SmartBinderResult.FAILED, result);
            // Besides the FAILED result, no Letter record with this title may reach the data file.
            Assert.DoesNotContain(Data.Elements("Letter"), l => (string)l.Element("Title") == "Locked letter");
        }

        [Fact]
        public void ANewReportIsSavedUnderItsTitle()
        {
            string doc = Path.Combine(Path.GetTempPath(), "008_report.docx");
            File.WriteAllBytes(doc, new byte[] { 0x50, 0x4B, 3, 4 });
            var letter = new SmartObject();
            letter.SetAttrValue("FilePath", doc);
            // Type 100 with no ContactId makes the upload show FormSaveReport, which is the form
            // type the timer waits for.
            letter.SetAttrValue("Type", "100");
            letter.SetAttrValue("CallingButton", "0");

            SmartBinderResult result;
            using (OnDialog<FormSaveReport>(f =>
            {
                ((TextBox)Field(f, "textBox_TemplateName")).Text = "Quarterly review";
                Call(f, "button_Save_Click");
                // A dialog that stays open is cancelled, so the upload ends either way.
                if (f.DialogResult == DialogResult.None)
                    f.DialogResult = DialogResult.Cancel;
            }))
                result = new SmartBinderConnect("test").UploadLetter(ref letter);
            File.Delete(doc);
            Assert.Equal(SmartBinderResult.SUCCESS, result);
            Assert.Equal("100", (string)Data.Elements("Letter").Single(l => (string)l.Element("Title") == "Quarterly review").Element("Type"));
        }

        [Fact]
        public void FindingAFormLetterDownloadsTheChosenOne()
        {
            SmartObject letter;
            // Two timers run at once, each waiting for its own form type: the search dialog comes
            // first, then the selection dialog its search opens.
            using (OnDialog<FormSearchFormLetters>(f =>
            {
                ((TextBox)Field(f, "textBox_title")).Text = "Welcome";
                Call(f, "button_search_Click");
            }))
            using (OnDialog<FormSelectFormLetter>(f =>
            {
                ((ListView)Field(f, "listView_formletters")).Items[0].Selected = true;
                Call(f, "button_ok_Click");
            }))
                letter = new SmartBinderConnect("test").DownloadLetter(false);
            Assert.Equal("Letter.1.8", letter.Id);
            Assert.True(File.Exists(letter.GetAttrValue("FilePath")));
        }

        [Fact]
        public void ContactSearchReturnsTheCheckedContact()
        {
            string contact = null;
            using (OnDialog<FormSearchContacts>(f =>
            {
                ((RadioButton)Field(f, "rdoIndividual")).Checked = true;
                ((TextBox)Field(f, "txtSearch")).Text = "Smith";
                Call(f, "btnSearch_Click");
            }))
            using (OnDialog<FormShowContacts>(f =>
            {
                ((ListView)Field(f, "listView_SOContacts")).Items[0].Checked = true;
                Call(f, "btnOK_Click");
            }))
                Assert.True(new SmartBinderConnect("test").SearchContact(ref contact));
            Assert.Equal("Contact.1.2", contact);
        }

        [Fact]
        public void LetterDetailsAndPreferredAddressComeFromTheServer()
        {
            var connect = new SmartBinderConnect("test");
            Assert.Equal("Welcome letter", connect.GetLetterDetails("2", "Letter.1.8").GetAttrValue("Title"));
            Assert.Equal("ann.smith@example.com", connect.GetPreferredWebAddr("Contact.1.2"));
        }

        [Fact]
        public void CleaningLocalContentRemovesTheMasterFileCache()
        {
            string master = Path.Combine(SmartUtil.GetTempDirectory(), "MasterFiles");
            Directory.CreateDirectory(master);
            // A file is put in the cache so the test can show that the whole MasterFiles folder is
            // removed, not only its files.
            File.WriteAllText(Path.Combine(master, "1_8.docx"), "x");
            new SmartBinderConnect("test").CleanLocalContent();
            Assert.False(Directory.Exists(master));
        }

        [Fact]
        public void WithoutASessionSmartBinderShowsItsMessageAndEnds()
        {
            // Drops the constructor's session so the program finds none.
            _dxo.Logout();
            bool modal = false;
            using (var boxes = new SmartOffice.Tests.SmartOfficeAnalyzer.MessageBoxCloser())
            using (new System.Threading.Timer(_ => { try { modal |= Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "FormProgressBar" && f.Modal); } catch (InvalidOperationException) { } }, null, 0, 20))
            {
                // A background thread, so a hung run cannot keep the test process alive after the
                // 30 s Join fails.
                var run = new System.Threading.Thread(() => RunSmartBinder(B64("<SmartObject><LetterId>1_1</LetterId></SmartObject>"))) { IsBackground = true };
                run.Start();
                Assert.True(run.Join(30000), "SmartBinder hung after its progress popup");
                // The message box closer recorded a box captioned SmartBinder.
                Assert.Contains("SmartBinder", boxes.Captions);
            }
            // Under Mono a modal popup closed from the program's thread, just before its message box,
            // now and then hung both threads on the X11 lock.
            Assert.False(modal);
        }

        [Fact]
        public void WithoutASessionTheUserIsNotLoggedInAndTheProcessEnds()
        {
            _dxo.Logout();
            // Called as a script does, each time in a new process: there the progress popup's form is made
            // only after Start's wait, just when UserLoggedIn ends it. (Mono may print an X11 error first.)
            for (int run = 0; run < 3; run++)
                Assert.EndsWith("False", ComClient("SmartOffice.SmartBinder.SmartBinderConnect", "UserLoggedIn", "false"));
        }

        [Fact]
        public void TheLogBannersVersionIsTheFileVersionOfSmartBinderConnect()
        {
            // The file registered for the ProgId must exist and its FileVersion must match the
            // version SmartUtil reports.
            string binder = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("SmartOffice.SmartBinder.SmartBinderConnect");
            Assert.True(File.Exists(binder));
            Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(binder).FileVersion, SmartUtil.GetUtilitiesVersion());
        }

        /// <summary>A list layout read as SmartBinder reads its SSDefault entries.</summary>
        static SSInfo Layout(string columns)
        {
            var xml = new System.Xml.XmlDocument();
            // The SS id TestList becomes the prefix of the saved width keys, as
            // TestList_<caption>_WIDTH below shows.
            xml.LoadXml("<SS id=\"TestList\" Customizable=\"1\">" + columns + "</SS>");
            var ss = new SSInfo();
            ss.ReadFormXml(xml.DocumentElement);
            return ss;
        }

        [Fact]
        public void UpdatingARowWritesEachValueUnderItsColumn()
        {
            // Keyword is hidden and comes first, so the visible Title is layout column 1 but
            // ListView column 0; the row's text must still follow the update.
            SSInfo ss = Layout("<Column CaptionId=\"SS_CC_KEYWORD\" SIcol=\"Keyword\" Visible=\"0\"/><Column CaptionId=\"SS_CC_TITLE\" SIcol=\"Title\"/>");
            var list = new ListView();
            UIHelper.Instance.InitListView(ref list, ref ss);
            var letter = new SmartObject { Id = "Letter.1.8" };
            letter.SetAttrValue("Title", "Welcome letter");
            UIHelper.Instance.AddToList(letter, list, ss, false, null);
            letter.SetAttrValue("Title", "Welcome back");
            UIHelper.Instance.UpdateList(letter, list, ss);
            Assert.Equal("Welcome back", list.Items[0].Text);
        }

        [Fact]
        public void ColumnWidthsAreSavedWhenTheLayoutHasAHiddenColumn()
        {
            SSInfo ss = Layout("<Column CaptionId=\"SS_CC_KEYWORD\" SIcol=\"Keyword\" Visible=\"0\"/><Column CaptionId=\"SS_CC_TITLE\" SIcol=\"Title\" Width=\"200\"/>");
            // Clears the width first so a value saved by an earlier run cannot make the test pass.
            string key = "TestList_" + ss[1].Caption + "_WIDTH";
            var old = new Setting();
            old.Set(key, null);
            old.Save();
            var list = new ListView();
            UIHelper.Instance.InitListView(ref list, ref ss);
            // Setting ListView column 0 must save under ss[1]'s caption, since the hidden column
            // has no ListView column.
            list.Columns[0].Width = 123;
            UIHelper.Instance.SaveCustomizableValues(ref list, ref ss);
            Assert.Equal(123, new Setting().Get(key));
        }

        [Fact]
        public void ALetterWithoutADateStillGetsAllItsCells()
        {
            // ModifiedOn has Type 2 and no value on the letter; Keyword, the third cell at
            // SubItems[2], must still be filled.
            SSInfo ss = Layout("<Column CaptionId=\"SS_CC_TITLE\" SIcol=\"Title\"/><Column CaptionId=\"SS_CC_MODIFIEDON\" SIcol=\"ModifiedOn\" Type=\"2\"/><Column CaptionId=\"SS_CC_KEYWORD\" SIcol=\"Keyword\"/>");
            var list = new ListView();
            UIHelper.Instance.InitListView(ref list, ref ss);
            var letter = new SmartObject { Id = "Letter.1.8" };
            letter.SetAttrValue("Title", "Welcome letter");
            letter.SetAttrValue("Keyword", "welcome");
            UIHelper.Instance.AddToList(letter, list, ss, false, null);
            Assert.Equal("welcome", list.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void ALetterWithoutDatesLeavesTheNextLettersDatesShownInLocalTime()
        {
            var records = new SmartObjectArray();
            // The first record has no dates at all; the second one's date must still be converted.
            records.Add(new SmartObject { Id = "Letter.1.9" });
            var letter = new SmartObject { Id = "Letter.1.8" };
            letter.SetAttrValue("ModifiedOn", "1/5/2026");
            records.Add(letter);
            using (var form = new FormSelectFormLetter { Records = records })
                typeof(FormSelectFormLetter).GetMethod("UpdateDateField", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // The expected text is computed with the same parse and local-time conversion in the
            // current culture.
            Assert.Equal(DateTime.Parse("1/5/2026").ToLocalTime().ToString(), letter.GetAttrValue("ModifiedOn"));
        }

        /// <summary>examples/ComClient creating the class by its ProgId and calling it; what it printed.</summary>
        static string ComClient(params string[] args) =>
            MonoProgram.Run("ComClient.exe", string.Join(" ", args), "ComClient still running: the progress popup stayed up");
    }
}
