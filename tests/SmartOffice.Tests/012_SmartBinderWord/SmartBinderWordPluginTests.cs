/*
 * Exercises the Word add-in's Connect object end to end against a live server and Word
 * application. Each test gets a fresh copy of the server's data file, a server on a free loopback
 * port, a logged-in FormMain session and a Word application, and then connects the add-in as Word
 * does at startup. Ribbon callbacks are called by reflection with a proxy posing as the ribbon
 * control. Modal dialogs opened by those callbacks are answered by timers that set the dialog's
 * private controls and call its private click handlers. Assertions read back Word's document text
 * and fields, the server's data file or the registry.
 */
extern alias SmartBinderWord;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using System.Xml.Linq;
using SmartOffice.Tests.SOCache;
using Tortaza.SmartOffice.Client.SmartBinder;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using SmartBinderWord::Tortaza.SmartOffice.Client.SmartBinderWordPlugin;
using Xunit;
using Registry = Microsoft.Win32.Registry;
using Word = Microsoft.Office.Interop.Word;

namespace SmartOffice.Tests.SmartBinderWord
{
    /// <summary>
    /// The Word add-in (012) in the Word stand-in, against the server stand-in (on a copy of its
    /// data file) with SmartBridgeDXO's session (013).
    /// </summary>
    [Collection("ROT")]
    public class SmartBinderWordPluginTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor overwrites with a copy so
        /// that tests never write to the source data file.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        /// <summary>
        /// A per-instance folder for generated letters, removed recursively in Dispose.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "012_" + Guid.NewGuid().ToString("N"));
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _dxo = new FormMain();
        readonly Word.Application _word = new Word.Application();
        readonly Connect _connect = new Connect();

        public SmartBinderWordPluginTests()
        {
            // Walks up from the test binary folder until an ancestor holds the server's data.xml.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            Directory.CreateDirectory(_dir);
            // Binding to port 0 lets the OS choose a free port, and stopping the listener releases
            // it so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            // The session is logged in before OnConnection runs, so the add-in starts against a
            // connected client; the engine URL is the server root plus "xmlengine".
            Assert.True(_dxo.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            // The same empty array is passed by ref to each lifecycle call that takes custom
            // arguments.
            Array custom = new object[0];
            var connection = typeof(Connect).GetMethod("OnConnection");
            // OnConnection is called by reflection because its second parameter is an interop enum
            // type; Enum.ToObject builds the value 1 in whatever type that parameter has.
            connection.Invoke(_connect, new object[] { _word, Enum.ToObject(connection.GetParameters()[1].ParameterType, 1 /* ext_cm_Startup */), null, custom });
            _connect.OnStartupComplete(ref custom);
        }

        public void Dispose()
        {
            Array custom = new object[0];
            // Shutdown runs first, while the session and server are still up for the add-in to
            // use.
            _connect.OnBeginShutdown(ref custom);
            _dxo.Logout();
            _dxo.Dispose();
            _server.Dispose();
            File.Delete(_data);
            Directory.Delete(_dir, true);
        }

        /// <summary>The ribbon control Office hands in (the add-in's IRibbonControl is an embedded interop type).</summary>
        class Control : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
        {
            readonly string _id;
            /// <summary>
            /// The proxy's declared type is MarshalByRefObject, but CanCastTo lets the add-in cast
            /// it to its embedded IRibbonControl.
            /// </summary>
            public Control(string id) : base(typeof(MarshalByRefObject)) { _id = id; }
            public string TypeName { get; set; }
            /// <summary>
            /// True for any interface named IRibbonControl, whatever its assembly, since the
            /// add-in's embedded copy is a distinct type.
            /// </summary>
            public bool CanCastTo(Type t, object o) => t.Name == "IRibbonControl";
            /// <summary>
            /// Every call on the proxy returns the id, so reading the control's Id gives the button
            /// id passed to Button.
            /// </summary>
            public override IMessage Invoke(IMessage msg) => new ReturnMessage(_id, null, 0, null, (IMethodCallMessage)msg);
        }

        static object Button(string id) => new Control(id).GetTransparentProxy();

        /// <summary>Calls a ribbon callback of the add-in as Office does.</summary>
        object Ribbon(string callback, string id) => typeof(Connect).GetMethod(callback).Invoke(_connect, new[] { Button(id) });

        /// <summary>Acts on the first open form of type T once a modal dialog shows it.</summary>
        static Timer OnDialog<T>(Action<T> act, string typeName = null) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, and the modal dialog's message loop
            // keeps pumping those ticks while the ribbon callback is blocked inside it; the timer
            // polls every 200 ms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // typeName narrows the search when T is a base type such as Form.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form == null) return;
                // Stopped before act runs, so the action fires once even if act pumps messages;
                // callers dispose the timer with using once the callback returns.
                timer.Stop();
                act(form);
            };
            timer.Start();
            return timer;
        }

        static T Member<T>(object o, Func<Type, T> find) where T : MemberInfo
        {
            // Walks from the runtime type up through base types, because a private member declared
            // on a base class is not found through the derived type. If no type has the member, t
            // reaches null and find throws.
            for (Type t = o.GetType(); ; t = t.BaseType)
                if (find(t) is T member) return member;
        }

        static object Field(object o, string name) =>
            Member(o, t => t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(o);

        /// <summary>
        /// Private click handlers are called with a null sender and EventArgs.Empty, as a button
        /// click would pass.
        /// </summary>
        static void Call(object o, string method) =>
            Member(o, t => t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)).Invoke(o, new object[] { null, EventArgs.Empty });

        /// <summary>A .docx "Dear «FirstName» «LastName»," with its two merge fields.</summary>
        string Letter(string name)
        {
            string path = Path.Combine(_dir, name + ".docx");
            // Builds "Dear ", a FirstName field, a space, a LastName field and a comma; each field
            // is added at a range collapsed to the current end of the document.
            var doc = _word.Documents.Add();
            doc.Content.Text = "Dear ";
            doc.MailMerge.Fields.Add(End(doc), "FirstName");
            doc.Content.InsertAfter(" ");
            doc.MailMerge.Fields.Add(End(doc), "LastName");
            doc.Content.InsertAfter(",");
            doc.SaveAs(path);
            doc.Close();
            return path;
        }

        /// <summary>
        /// Setting Start to End collapses the content range to an empty range at the end of the
        /// document.
        /// </summary>
        static Word.Range End(Word.Document doc) { var r = doc.Content; r.Start = r.End; return r; }

        /// <summary>
        /// Reloaded on each access so that it reflects what the server has written since.
        /// </summary>
        XElement Data => XDocument.Load(_data).Root.Element("records");

        [Fact]
        public void RibbonLabelsComeFromTheResourcesAndTheReportGroupFollowsTheSetting()
        {
            var ribbon = XDocument.Parse(_connect.GetCustomUI("Microsoft.Word.Document"));
            XNamespace ui = "http://schemas.microsoft.com/office/2006/01/customui";
            Assert.Equal("Expand Merge Codes", (string)ribbon.Descendants(ui + "button").Single(b => (string)b.Attribute("id") == "ExpandMergeCodes").Attribute("label"));
            // Any ribbon id other than the Word document's gets an empty string.
            Assert.Equal("", _connect.GetCustomUI("Microsoft.Outlook.Explorer"));

            // The report group is visible only while Enable_SmartReportPro is "1"; the value is
            // deleted before the second check, so that check sees it missing.
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Tortaza Inc\SODI"))
            {
                key.SetValue("Enable_SmartReportPro", "1");
                Assert.True((bool)Ribbon("IsGroupVisible", "SmartOfficeReportTemplate"));
                key.DeleteValue("Enable_SmartReportPro");
            }
            Assert.False((bool)Ribbon("IsGroupVisible", "SmartOfficeReportTemplate"));
        }

        [Fact]
        public void OpeningATrackedLetterExpandsItsMergeCodesForItsContact()
        {
            string path = Letter("tracked");
            // A same-named .xml file beside the .docx carries the tracking data; opening the
            // document expands its fields for the contact in ContactId.
            File.WriteAllText(Path.ChangeExtension(path, ".xml"), "<SmartObject><ContactId>Contact.1.2</ContactId><ReadOnly>0</ReadOnly></SmartObject>");
            var doc = _word.Documents.Open(path);
            Assert.Equal("Dear Ann Smith,", doc.Content.Text);
        }

        [Fact]
        public void ExpandAsksForTheContactAndUndoBringsTheCodesBack()
        {
            var doc = _word.Documents.Open(Letter("expand"));
            // Both timers run at once: the first answers the search dialog, the second ticks its
            // selection into the results dialog that follows.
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
                Ribbon("BtnExpand_Click_Event", "ExpandMergeCodes");
            Assert.Equal("Dear Ann Smith,", doc.Content.Text);

            // Undo restores both merge fields, FirstName and LastName.
            Ribbon("BtnUndo_Click_Event", "UndoMergeCodes");
            Assert.Equal(2, doc.MailMerge.Fields.Count);
        }

        [Fact]
        public void TheChosenMergeCodeIsInsertedAtTheSelection()
        {
            var doc = _word.Documents.Add();
            Ribbon("BtnInsert_Click_Event", "InsertMergeCodes");
            // The browser is shown without blocking the callback, so DoEvents lets it appear
            // before it is looked up.
            Application.DoEvents();
            var browser = Application.OpenForms.OfType<FormMergeCodeBrowser>().Single();
            // With nothing else chosen, inserting gives a FirstName merge field.
            Call(browser, "button_insert_Click");
            Assert.Equal(" MERGEFIELD FirstName ", doc.MailMerge.Fields[1].Code.Text);
        }

        [Fact]
        public void HeaderFooterInsertsTheChosenLettersHeaderAndFooter()
        {
            var doc = _word.Documents.Add();
            // The message box is matched by its form type's name and answered Yes, which leads on
            // to the form letter dialog.
            using (OnDialog<Form>(f => f.DialogResult = DialogResult.Yes, "MessageBoxForm"))
            using (OnDialog<FormSelectFormLetter>(f =>
            {
                ((ListView)Field(f, "listView_formletters")).Items.Cast<ListViewItem>().Single(i => i.Text == "Letterhead").Selected = true;
                Call(f, "button_ok_Click");
            }))
                Ribbon("BtnHeaderFooter_Click_Event", "InsertHeaderFooter");
            Assert.Equal("Main office letterhead", doc.Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text);
            Assert.Equal("Main office, 1 Main Street", doc.Sections[1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text);
        }

        [Fact]
        public void HeaderFooterIsOfferedAgainForADocumentOpenedAfterAnAttachment()
        {
            string path = Letter("attachment");
            // A tracked document of Type 8 disables the header/footer button; adding a new
            // document enables it again.
            File.WriteAllText(Path.ChangeExtension(path, ".xml"), "<SmartObject><Type>8</Type><ReadOnly>0</ReadOnly></SmartObject>");
            _word.Documents.Open(path);
            Assert.False((bool)Ribbon("IsBtnEnable", "InsertHeaderFooter"));

            _word.Documents.Add();
            Assert.True((bool)Ribbon("IsBtnEnable", "InsertHeaderFooter"));
        }

        [Fact]
        public void SaveUploadsTheLetterAndTracksIt()
        {
            var doc = _word.Documents.Open(Letter("save"));
            using (OnDialog<FormSave>(f =>
            {
                ((TextBox)Field(f, "textBox_title")).Text = "Word add-in letter";
                Call(f, "button_save_Click");
            }))
                Ribbon("BtnSave_Click_Event", "Save");

            Assert.Single(Data.Elements("Letter").Where(l => (string)l.Element("Title") == "Word add-in letter"));
            // Saving also stamps a non-empty SIInfo custom property on the document.
            Assert.False(string.IsNullOrEmpty(((Microsoft.Office.Core.DocumentProperties)doc.CustomDocumentProperties)["SIInfo"].Value as string));
        }

        [Fact]
        public void DocumentHelperSavesAnEnvelopeAndPrintsOnItsTray()
        {
            string src = Letter("envelope"), dest = Path.Combine(_dir, "envelope_out.docx");
            var helper = new DocumentHelper();
            helper.SaveAs(src, dest, (int)Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants.eLetterType.Envelope);
            // Saving as an envelope keeps the merge fields as fields, shown in the text with their
            // «» results.
            Assert.Equal("Dear «FirstName» «LastName»,", _word.Documents.Open(dest).Content.Text);

            string printed = Path.Combine(Path.GetTempPath(), "envelope_out.prn.txt");
            // The print output lands in this temp file; deleting it first means the assertion
            // reads only this run's output.
            File.Delete(printed);
            helper.Print("", dest, (int)Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants.eLetterType.Envelope);
            Assert.Contains("Tray: wdPrinterManualEnvelopeFeed", File.ReadAllText(printed));
        }

        [Fact]
        public void RefreshRunsSOUpdaterFromCommonFilesAndTheCacheIsRewritten()
        {
            // The installed layout: "Common Files" beside the add-in's folder holds SOUpdater.exe.
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            // Links "Common Files" beside the binary folder to that folder with ln, so the add-in
            // finds SOUpdater.exe where the installed layout puts it.
            System.Diagnostics.Process.Start("ln", $"-sfn \"{bin}\" \"{Path.Combine(Path.GetDirectoryName(bin), "Common Files")}\"").WaitForExit();
            using (var cache = new SOVersionScope("SmartBridgeDXOCache"))
            {
                Ribbon("BtnRefresh_Click_Event", "Refresh");
                string catalogs = Path.Combine(cache.Folder, "catalogs.xml");
                // The refresh finishes in the background, so this polls for the catalog file for
                // up to 120 × 500 ms, that is 60 seconds.
                for (int i = 0; i < 120 && !File.Exists(catalogs); i++) System.Threading.Thread.Sleep(500);
                Assert.Contains("PolicyNumber", File.ReadAllText(catalogs));
            }
        }

        [Fact]
        public void TheUtilitiesVersionIsTheFileVersionOfSmartBinderConnect()
        {
            // Resolves the registered path of the SmartBinderConnect ProgID, whose file version
            // must match the utilities version.
            string binder = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid("SmartOffice.SmartBinder.SmartBinderConnect");
            Assert.True(File.Exists(binder));
            Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(binder).FileVersion, SmartBinderWord::Tortaza.SmartOffice.Client.SmartBinderWordPlugin.Util.GetUtilitiesVersion());
        }

        [Fact]
        public void RegisteringTheAddInMakesWordLoadItAtStartup()
        {
            // Registration writes LoadBehavior 3 under Word's add-in key, which this reads back;
            // unregistering removes the whole key.
            Connect.CustomRegister(typeof(Connect));
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\SmartOffice.SmartBinderWordPlugin.Connect"))
                Assert.Equal(3, key.GetValue("LoadBehavior"));
            Connect.CustomUnregister(typeof(Connect));
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\SmartOffice.SmartBinderWordPlugin.Connect"));
        }
    }
}
