/*
 * Starts the Outlook add-in once per run, as the VSTO runtime would, and exercises its ribbon,
 * task pane, options form, registration and form regions. AddIn holds that single ThisAddIn and
 * the reflection helpers that call private methods and read private fields.
 * SmartClientOLSessionTests writes a per-test copy of the server's data file, optionally with
 * extra records, starts the server on a free loopback port and signs a FormMain session in. Its
 * tests then press buttons while a 300 ms form timer answers the dialogs found in
 * Application.OpenForms, and Until pumps messages while background work finishes. Each test ends
 * by rereading the data file or checking the Outlook items, and the dialog tests reuse these
 * helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin;
using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.PaneView.Controls;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Xunit;
using OL = Microsoft.Office.Interop.Outlook;
using Registry = Microsoft.Win32.Registry;
using ResourceHelper = Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.ResourceHelper;

namespace SmartOffice.Tests.SmartClientOL
{
    /// <summary>
    /// The add-in as Outlook's VSTO runtime starts it (once a test run: its Globals hold one
    /// add-in), on the Outlook stand-in.
    /// </summary>
    static class AddIn
    {
        /// <summary>
        /// A single application object for every test. Host hands it to the add-in, and the tests
        /// create and select items in its explorer.
        /// </summary>
        internal static readonly OL.Application App = new OL.Application();
        /// <summary>
        /// Null until Started is first read.
        /// </summary>
        static ThisAddIn _started;

        internal static ThisAddIn Started
        {
            get
            {
                // Lazy, with no locking. Initialize runs before OnStartup. Every later read
                // returns the same add-in, so pane and ribbon state carry over from one test to
                // the next.
                if (_started == null)
                {
                    // Host is the service provider the add-in gets its host from.
                    _started = new ThisAddIn(new RuntimeFactory(), new Host());
                    Call(_started, "Initialize");
                    Call(_started, "OnStartup");
                }
                return _started;
            }
        }

        /// <summary>The ribbon the runtime asks the add-in for, shown in the explorer.</summary>
        internal static Ribbon_SmartOffice Ribbon()
        {
            // Only the first ribbon object returned is used. The cast throws if it is not a
            // Ribbon_SmartOffice. Each call asks the add-in again and loads whatever it returns.
            var ribbon = (Ribbon_SmartOffice)((IRibbonExtension[])Call(Started, "CreateRibbonObjects"))[0];
            ribbon.PerformLoad(App.ActiveExplorer());
            return ribbon;
        }

        /// <summary>
        /// Uses the first control with that name. The cast throws if that control is not a button.
        /// </summary>
        internal static void Press(Ribbon_SmartOffice ribbon, string name) =>
            ((RibbonButton)ribbon.Controls.First(c => c.Name == name)).PerformClick();

        /// <summary>
        /// Finds an instance method of any visibility by name and invokes it with no arguments.
        /// GetMethod throws if the name is overloaded, and Invoke fails if the method takes
        /// parameters.
        /// </summary>
        internal static object Call(object o, string method) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, null);

        /// <summary>
        /// Reads a non-public instance field by name from the object's runtime type. The cast
        /// throws if the field holds some other type.
        /// </summary>
        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        class Host : IServiceProvider
        {
            /// <summary>
            /// Returns App for any requested type that App is an instance of, and null for any
            /// other type.
            /// </summary>
            public object GetService(Type t) => t.IsInstanceOfType(App) ? App : null;
        }
    }

    public class SmartClientOLStartupTests
    {
        [Fact]
        public void StartupAddsThePaneAndTheRibbonAndRegistrationWritesTheOutlookAddinsKey()
        {
            // There must be exactly one task pane, holding the add-in's pane control, and it must
            // be visible right after startup.
            var pane = Assert.Single(AddIn.Started.CustomTaskPanes);
            Assert.IsType<OLPluginPane>(pane.Control);
            Assert.True(pane.Visible);
            var ribbon = AddIn.Ribbon();
            Assert.Contains("Microsoft.Outlook.Explorer", ribbon.RibbonType);
            // The ribbon's buttons must appear with exactly these names and in this order.
            Assert.Equal(new[] { "btn_MarkDone", "btn_ComposeMail", "btn_Correspondence", "btn_Options", "btn_Setup", "btn_ShowhidePane", "btn_Opportunity" },
                ribbon.Controls.Select(c => c.Name));

            const string key = @"SOFTWARE\Microsoft\Office\Outlook\Addins\SmartOffice.SmartClientOLPlugin.Connect";
            // Registration writes under LocalMachine. The test checks the LoadBehavior value, then
            // checks that unregistering removes the whole key.
            Connect.CustomRegister(typeof(Connect));
            Assert.Equal(3, Registry.LocalMachine.OpenSubKey(key).GetValue("LoadBehavior"));
            Connect.CustomUnregister(typeof(Connect));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
        }

        [Fact]
        public void OptionsAreWrittenToThePostingOptionsAndReadBack()
        {
            // Deleted in finally so later runs start from no saved options. With false, a missing
            // key does not throw.
            const string path = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";
            try
            {
                using (var form = new FormOLPluginOptions())
                {
                    // Shown before the fields are set, so the form's load has run first.
                    form.Show();
                    AddIn.Field<NumericUpDown>(form, "numUpDown_ActNext").Value = 12;
                    AddIn.Field<CheckBox>(form, "checkBox_ShowRegioninCalendarPreview").Checked = true;
                    // OK saves the options. The count comes back from the registry as the string
                    // "12", and the flag is applied to the SIManager singleton.
                    AddIn.Field<Button>(form, "btnOK").PerformClick();
                }
                Assert.Equal("12", Registry.CurrentUser.OpenSubKey(path).GetValue("ActivityNextDays"));
                Assert.True(SIManager.Instance.ShowRegioninCalendarPreview);
                // A fresh form must read the saved count back into its control.
                using (var form = new FormOLPluginOptions())
                {
                    form.Show();
                    Assert.Equal(12, AddIn.Field<NumericUpDown>(form, "numUpDown_ActNext").Value);
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }
    }

    /// <summary>
    /// The ribbon's server jobs against the server stand-in (on a copy of its data file) with a
    /// SmartBridgeDXO session published in the ROT.
    /// </summary>
    [Collection("ROT")]
    public class SmartClientOLSessionTests : IDisposable
    {
        /// <summary>
        /// A temp file per test-class instance. Dispose deletes it.
        /// </summary>
        internal readonly string _data = Path.GetTempFileName();
        SmartOfficeServer.Server _server;
        FormMain _session;

        /// <summary>
        /// addRecords edits the loaded document before it is saved, so a test can add its own
        /// records to the base data.
        /// </summary>
        internal void SignIn(Action<XDocument> addRecords = null)
        {
            // Walks up the parent directories from the test's base directory until it finds the
            // stubs data file. If it reaches the root without finding it, dir becomes null and
            // Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            var data = XDocument.Load(Path.Combine(dir, "stubs", "server", "data.xml"));
            addRecords?.Invoke(data);
            data.Save(_data);
            // Binding port 0 lets the OS choose a free port. The listener is stopped so the server
            // can then bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            _session = new FormMain();
            // The XML engine endpoint is the base URL plus "xmlengine". Sign-in must succeed or
            // the test fails here.
            Assert.True(_session.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            // The ?. guards cover tests that dispose without calling SignIn. The data file is
            // still deleted, since it was created when the field was set.
            _session?.Logout();
            _session?.Dispose();
            _server?.Dispose();
            File.Delete(_data);
        }

        /// <summary>Runs the action on each tick of a form timer while the dialogs are open.</summary>
        internal static Timer OnTick(Action tick)
        {
            // A Windows Forms timer raises Tick on the UI thread whenever messages are pumped,
            // including inside a modal dialog's loop, so ticks keep running while a press is
            // blocked. The caller disposes the timer to stop it.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => tick();
            timer.Start();
            return timer;
        }

        [Fact]
        public void MarkDoneOpensTheOutcomeWizardAndFinishSendsTheOutcomeAndCompletesTheTask()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit"); // the notes editor's engine, as OfficeHost sets it
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Call the client";
            task.StartDate = DateTime.Today;
            task.DueDate = DateTime.Today.AddDays(1);
            task.Save();
            // The task was saved first so it has an EntryID. The activity record's OutlookGUID
            // holds that id, which links the record to this Outlook task.
            SignIn(d => d.Root.Element("records").Add(XElement.Parse(
                "<Activity id='Activity.1.40'><Subject>Call the client</Subject><ActivityStatus>1</ActivityStatus><ActivityType>3</ActivityType><ContactID>Contact.1.14</ContactID><ContactName>Paul Green</ContactName><Track>1</Track><OutlookGUID>" + task.EntryID + "</OutlookGUID></Activity>")));
            // Selects the task in the Tasks folder so that Mark Done works on it.
            AddIn.App.ActiveExplorer().CurrentFolder = AddIn.App.Session.GetDefaultFolder(OL.OlDefaultFolders.olFolderTasks);
            AddIn.App.ActiveExplorer().Select(task);
            var ribbon = AddIn.Ribbon();

            string wizardSubject = null;
            bool referralAsked = false;
            int referrals = 0;
            using (OnTick(() =>
            {
                // The referral dialog is handled first because, while it is open, it sits on top
                // of the wizard.
                var referral = Application.OpenForms.OfType<Form_AddReferral>().FirstOrDefault();
                if (referral != null)
                {
                    AddIn.Field<TextBox>(referral, "txt_Referral_FName").Text = "Nina";
                    AddIn.Field<TextBox>(referral, "txt_Referral_LName").Text = "Referred";
                    AddIn.Field<Button>(referral, "btn_Ok").PerformClick();
                    return;
                }
                var wizard = Application.OpenForms.OfType<Form_ActivityOutcome>().FirstOrDefault();
                if (wizard == null) return;
                // On the first tick that sees the wizard, the add-referral click is queued with
                // BeginInvoke so its modal dialog opens after the tick returns. A later tick fills
                // in that dialog, and the next one reads the wizard and finishes.
                if (!referralAsked)
                {
                    // The referrals tab: a referral added through its dialog (opened after this tick).
                    referralAsked = true;
                    wizard.BeginInvoke(new Action(AddIn.Field<ToolStripButton>(wizard, "btn_AddReferral").PerformClick));
                    return;
                }
                // Read before Finish, while the wizard still shows its referrals grid.
                referrals = AddIn.Field<DataGridView>(wizard, "grv_Referrals").Rows.Count;
                wizardSubject = AddIn.Field<TextBox>(wizard, "txt_Subject").Text;
                AddIn.Field<Button>(wizard, "btn_Finish").PerformClick();
                wizard.Close();
            }))
            {
                // Blocks until the wizard closes.
                AddIn.Press(ribbon, "btn_MarkDone");
            }

            Assert.Equal("Call the client", wizardSubject);
            var records = XDocument.Load(_data).Root.Element("records");
            var activity = records.Elements("Activity").Single(a => (string)a.Attribute("id") == "Activity.1.40");
            Assert.Equal("1041", (string)activity.Element("Outcome"));
            Assert.Equal("2", (string)activity.Element("ActivityStatus"));
            Assert.True(task.Complete);
            Assert.Equal(1, referrals);
            // The referral is only checked as text inside some record element, not under a
            // particular record type.
            Assert.Contains(records.Elements(), e => e.ToString().Contains("Nina"));
            Assert.Contains(records.Elements("ActivityHistory"), h => (string)h.Element("ActivityID") == "Activity.1.40" && (string)h.Element("Outcome") == "700");
        }

        [Fact]
        public void MarkDoneOnATaskAfterAnAppointmentWithTheSameRibbonCompletesTheTask()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            var meeting = (OL.AppointmentItem)AddIn.App.CreateItem(OL.OlItemType.olAppointmentItem);
            meeting.Subject = "Meet the client";
            meeting.Start = DateTime.Today.AddHours(10);
            meeting.End = DateTime.Today.AddHours(11);
            meeting.Save();
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Send the minutes";
            task.StartDate = DateTime.Today;
            task.DueDate = DateTime.Today.AddDays(1);
            task.Save();
            // The meeting is linked by its GlobalAppointmentID and the task by its EntryID.
            SignIn(d => d.Root.Element("records").Add(
                XElement.Parse("<Activity id='Activity.1.70'><Subject>Meet the client</Subject><ActivityStatus>1</ActivityStatus><ActivityType>1</ActivityType><ContactID>Contact.1.14</ContactID><ContactName>Paul Green</ContactName><Track>1</Track><OutlookGUID>" + meeting.GlobalAppointmentID + "</OutlookGUID></Activity>"),
                XElement.Parse("<Activity id='Activity.1.71'><Subject>Send the minutes</Subject><ActivityStatus>1</ActivityStatus><ActivityType>3</ActivityType><ContactID>Contact.1.14</ContactID><ContactName>Paul Green</ContactName><Track>1</Track><OutlookGUID>" + task.EntryID + "</OutlookGUID></Activity>")));
            // A single ribbon serves both presses, so the second Mark Done runs on the same ribbon
            // object after the first.
            var ribbon = AddIn.Ribbon();
            var explorer = AddIn.App.ActiveExplorer();
            using (OnTick(() =>
            {
                var wizard = Application.OpenForms.OfType<Form_ActivityOutcome>().FirstOrDefault();
                if (wizard == null) return;
                AddIn.Field<Button>(wizard, "btn_Finish").PerformClick();
                wizard.Close();
            }))
            {
                // The folder is switched before each selection so the selected item belongs to the
                // current view.
                explorer.CurrentFolder = AddIn.App.Session.GetDefaultFolder(OL.OlDefaultFolders.olFolderCalendar);
                explorer.Select(meeting);
                AddIn.Press(ribbon, "btn_MarkDone");
                explorer.CurrentFolder = AddIn.App.Session.GetDefaultFolder(OL.OlDefaultFolders.olFolderTasks);
                explorer.Select(task);
                AddIn.Press(ribbon, "btn_MarkDone");
            }

            var activities = XDocument.Load(_data).Root.Element("records").Elements("Activity");
            // Both activity records must end with ActivityStatus "2".
            Assert.Equal(new[] { "2", "2" }, new[] { "Activity.1.70", "Activity.1.71" }.Select(id => (string)activities.Single(a => (string)a.Attribute("id") == id).Element("ActivityStatus")));
            Assert.True(task.Complete);
        }

        [Fact]
        public void MarkDoneInOfficeHostWithNothingSelectedEndsTheHostWhileTheFirstLoadRuns()
        {
            // The assert repeats ten times, and the message passed each time numbers the run from
            // 1 to 10.
            SignIn();
            // The first session check starts the add-in's background load; Outlook quits while it runs.
            for (int i = 0; i < 10; i++)
                Assert.Contains("== host holds", MonoProgram.Run("OfficeHost.exe", "Outlook SmartClientOLPlugin.dll btn_MarkDone",
                    "OfficeHost still running in run " + (i + 1) + ": the add-in's background load holds it"));
        }

        /// <summary>Pumps the message loop until the add-in's background work has shown its result.</summary>
        internal static void Until(Func<bool> done)
        {
            // Pumps messages, sleeps 50 ms and checks again, for up to 15 seconds. The final
            // assert fails if done is still false when time runs out.
            for (DateTime end = DateTime.Now.AddSeconds(15); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(50)) Application.DoEvents();
            Assert.True(done());
        }

        internal static T Open<T>(IFormRegionFactory factory, object item) where T : FormRegionBase
        {
            // The region is created in read mode on the given item, and the cast throws if the
            // factory returns another region type.
            var region = (T)factory.CreateFormRegion(new OL.FormRegion { Item = item, FormRegionMode = OL.OlFormRegionMode.olFormRegionRead });
            // Reading Handle creates the window. A binding context is set before showing so the
            // region's data bindings have one.
            var handle = region.Handle;
            region.BindingContext = new BindingContext();
            // Runs the region's showing step, the point at which it starts loading its data.
            region.PerformShowing();
            return region;
        }

        internal static OL.MailItem MailFrom(string name, string address)
        {
            // Asserts the single pane and keeps its control so the pane's background task can be
            // watched.
            var pane = (OLPluginPane)Assert.Single(AddIn.Started.CustomTaskPanes).Control;
            var mail = (OL.MailItem)AddIn.App.CreateItem(OL.OlItemType.olMailItem);
            mail.SenderName = name;
            mail.SenderEmailAddress = address;
            mail.Save();
            // Selecting the saved mail in the Inbox is what makes the pane check it.
            var inbox = AddIn.App.Session.GetDefaultFolder(OL.OlDefaultFolders.olFolderInbox);
            AddIn.App.ActiveExplorer().CurrentFolder = inbox;
            AddIn.App.ActiveExplorer().Select(mail);
            // The pane checks the selected mail in the background on the session the regions share: its status first.
            Until(() => AddIn.Field<System.Threading.Tasks.Task>(pane, "_task").IsCompleted && AddIn.Field<Label>(pane, "label1").Text != ResourceHelper.MSG_LOADING);
            return mail;
        }

        [Fact]
        public void TaskRegionAddsAnActivityNoteAndShowsItInTheNotesGrid()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            SignIn();
            var started = AddIn.Started;
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Review the policy";
            task.Save();
            using (var region = Open<SOClientTask>(new SOClientTask.SOClientTaskFactory(), task))
            {
                var notes = AddIn.Field<DataGridView>(region, "grv_ActivityNotes");
                // Waits for the region's first background load before the note is added.
                Until(() => !AddIn.Field<System.ComponentModel.BackgroundWorker>(region, "backgroundWorker1").IsBusy);
                // The WriteNote timer runs while the add-note click blocks in the editor dialog.
                using (WriteNote("Policy reviewed"))
                {
                    AddIn.Field<ToolStripButton>(region, "btn_AddActivityNote").PerformClick();
                }
                Until(() => notes.Rows.Count == 1);
                Assert.Equal("Policy reviewed", notes.Rows[0].Cells["HTMLNotes"].Value);
                // Runs the region's close step before the using block disposes it.
                region.PerformClosed();
            }
            Assert.Contains(XDocument.Load(_data).Root.Element("records").Elements("SmartPad"), n => (string)n.Element("Note") == "Policy reviewed");
        }

        /// <summary>Types the text into the SmartPad editor when it opens, then clicks OK.</summary>
        static Timer WriteNote(string text) => OnTick(() =>
        {
            // Nothing happens until the editor is open. Then the editor's document text is
            // replaced and the dialog is confirmed with OK.
            var viewer = Application.OpenForms.OfType<SmarpadViewer>().FirstOrDefault();
            if (viewer == null) return;
            AddIn.Field<WebBrowser>(viewer, "webBrowser_SmartViewer").DocumentText = "<html><body>" + text + "</body></html>";
            AddIn.Field<Button>(viewer, "button_Ok").PerformClick();
        });

        /// <summary>Clicks the button of that text in the open message box.</summary>
        static void Answer(string button) =>
            Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text.Replace("&", "") == button)?.PerformClick();

        [Fact]
        public void TaskRegionModifiesTheSelectedNoteAndDeletesItOnlyOnceConfirmed()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            var started = AddIn.Started;
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Send the quote";
            task.Save();
            SignIn(d => d.Root.Element("records").Add(
                XElement.Parse("<Activity id='Activity.1.60'><Subject>Send the quote</Subject><ActivityStatus>1</ActivityStatus><ActivityType>3</ActivityType><Track>0</Track><OutlookGUID>" + task.EntryID + "</OutlookGUID></Activity>"),
                XElement.Parse("<SmartPad id='SmartPad.1.60'><ParentLinkID>Activity.1.60</ParentLinkID><Note>Quote sent</Note><SmartPadType>1</SmartPadType><CreatedByID>User.1.1</CreatedByID><Date>" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "</Date></SmartPad>")));
            // Rereads the file on each call. SingleOrDefault returns null once the note has been
            // deleted.
            Func<XElement> note = () => XDocument.Load(_data).Root.Element("records").Elements("SmartPad").SingleOrDefault(n => (string)n.Attribute("id") == "SmartPad.1.60");
            using (var region = Open<SOClientTask>(new SOClientTask.SOClientTaskFactory(), task))
            {
                var notes = AddIn.Field<DataGridView>(region, "grv_ActivityNotes");
                Func<bool> idle = () => !AddIn.Field<System.ComponentModel.BackgroundWorker>(region, "backgroundWorker1").IsBusy;
                // Waits until the grid is visible with one row, then picks the first visible cell,
                // because DataGridView refuses to make a hidden cell the current one.
                Action select = () =>
                {
                    Until(() => idle() && notes.Visible && notes.Rows.Count == 1);
                    notes.CurrentCell = notes.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    notes.Rows[0].Selected = true;
                };
                select();
                using (WriteNote("Quote sent and signed"))
                {
                    AddIn.Field<ToolStripButton>(region, "btn_Modify").PerformClick();
                }
                Assert.Equal("Quote sent and signed", (string)note().Element("Note"));

                select();
                var delete = AddIn.Field<ToolStripButton>(region, "btn_ActivityNoteDelete");
                // The tick clicks the button whose text matches once & is removed (the mnemonic
                // marker). No must leave the row, and Yes must remove it.
                using (OnTick(() => Answer("No"))) delete.PerformClick();
                Assert.Equal(1, notes.Rows.Count);
                using (OnTick(() => Answer("Yes"))) delete.PerformClick();
                Assert.Equal(0, notes.Rows.Count);
                region.PerformClosed();
            }
            Assert.Null(note());
        }

        [Fact]
        public void TaskRegionFindsTheActivityOfATaskWhoseSubjectHasAnAmpersand()
        {
            var started = AddIn.Started;
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            // The record stores the subject XML-escaped as &amp;, so the region has to match an
            // ampersand.
            task.Subject = "Q&A with the client";
            task.Save();
            SignIn(d => d.Root.Element("records").Add(XElement.Parse(
                "<Activity id='Activity.1.80'><Subject>Q&amp;A with the client</Subject><ActivityStatus>1</ActivityStatus><ActivityType>3</ActivityType><Track>0</Track><OutlookGUID>" + task.EntryID + "</OutlookGUID></Activity>")));
            using (var region = Open<SOClientTask>(new SOClientTask.SOClientTaskFactory(), task))
            {
                // The region's private activity id is set once the region has found the record.
                Until(() => AddIn.Field<string>(region, "_ActivityID") == "Activity.1.80");
                region.PerformClosed();
            }
        }

        [Fact]
        public void TaskRegionHandsANewTaskToTheSyncEngineAndAddsItToSmartOfficeFromItsLink()
        {
            SignIn();
            var started = AddIn.Started;
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Plan the review"; // new, not saved: not in SmartOffice
            using (var region = Open<SOClientTask>(new SOClientTask.SOClientTaskFactory(), task))
            {
                var heading = AddIn.Field<LinkLabel>(region, "lbl_Heading");
                // The heading's link text is what the region shows for an item with no SmartOffice
                // record.
                Until(() => heading.Text.EndsWith("Add to SmartOffice"));
                // Yes to the sync question, then OK to the notice that the sync engine (no part of the suite) did not start.
                using (OnTick(() => { Answer("Yes"); Answer("OK"); }))
                    AddIn.Field<ToolStripButton>(region, "btn_AddActivityNote").PerformClick();
                // The export file in the add-in's temp directory must list the task's EntryID in
                // its record_ids element.
                Assert.Contains(Directory.GetFiles(Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Util.GetTempDirPath(), "QuickSyncExport_*.xml"), f => File.ReadAllText(f).Contains("<record_ids>" + task.EntryID + "</record_ids>"));
                // Raises the heading's first link as a click would.
                heading.GetType().GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(heading, new object[] { new LinkLabelLinkClickedEventArgs(heading.Links[0]) });
                Until(() => AddIn.Field<string>(region, "_ActivityID") != "");
                region.PerformClosed();
            }
            // Exactly one activity record must point at the task's EntryID.
            var activity = Assert.Single(XDocument.Load(_data).Root.Element("records").Elements("Activity"), a => (string)a.Element("OutlookGUID") == task.EntryID);
            Assert.Equal("3", (string)activity.Element("ActivityType"));
        }

        [Fact]
        public void MailPaneShowsThePostedStatusTheSendersPersonalInfoAndSmartPads()
        {
            // The contact has two phones and two addresses, and the second of each is flagged
            // Preferred 1. The pane shows those two. The expected address has no state part
            // because that entry has no State element.
            SignIn(d => d.Root.Element("records").Add(
                XElement.Parse("<Contact id='Contact.1.31'><ContactType>1</ContactType><FullName>Lena Park</FullName><ClientTypeText>Client</ClientTypeText><EMail>lena.park@example.com</EMail><PrimaryAgent>Contact.1.1</PrimaryAgent>"
                    + "<Phones><Phone><AreaCode>555</AreaCode><Number>0399</Number><Preferred>0</Preferred></Phone><Phone><AreaCode>555</AreaCode><Number>0310</Number><Preferred>1</Preferred></Phone></Phones>"
                    + "<Addresses><Address><Line1>9 Mill Ln</Line1><City>Salem</City><State>OR</State><Country>US</Country><Preferred>0</Preferred></Address><Address><Line1>12 Harbor Rd</Line1><City>Portland</City><Country>US</Country><Preferred>1</Preferred></Address></Addresses>"
                    + "<WebAddresses><WebAddress><Address>lena.park@example.com</Address><Preferred>1</Preferred></WebAddress></WebAddresses></Contact>"),
                XElement.Parse("<SmartPad id='SmartPad.1.31'><ContactID>Contact.1.31</ContactID><Note>Asked about a savings plan</Note><SmartPadType>1</SmartPadType><CreatedByID>User.1.1</CreatedByID><Date>" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "</Date></SmartPad>")));
            MailFrom("Lena Park", "lena.park@example.com");
            var pane = ShowPersonalInfo();
            Assert.Equal("Not Posted to SmartOffice", AddIn.Field<Label>(pane, "label1").Text);
            Func<string, string> text = name => AddIn.Field<Label>(pane, name).Text;
            Assert.Equal(new[] { "Lena Park", "John Doe", "(555) - 0310", "lena.park@example.com", "12 Harbor Rd, Portland, US" },
                new[] { "lbl_Name_Value", "lbl_Advisor_Value", "lbl_Phone_Value", "lbl_Email_Value", "lbl_Address_Value" }.Select(text));

            // Opens the SmartPad section, which then loads the grid.
            Expand(pane, "picBox_SmartPad");
            var grid = AddIn.Field<DataGridView>(pane, "grv_SmartPad");
            Until(() => grid.Rows.Count == 1);
            Assert.Equal("Asked about a savings plan", grid.Rows[0].Cells["HTMLNotes"].Value);
            // The Note column must be the only visible column in the grid.
            Assert.Equal(new[] { "Note" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name));
        }

        [Fact]
        public void MailPaneShowsNoPersonalInfoAndNoSmartPadsForASenderNoContactHas()
        {
            SignIn();
            MailFrom("Stranger", "nobody@unknown.example");
            var pane = ShowPersonalInfo();
            // None of the info labels may be visible for a sender that no contact matches, and the
            // SmartPad panel must be disabled.
            Assert.All(new[] { "lbl_Name_Value", "lbl_Advisor_Value", "lbl_Phone_Value", "lbl_Email_Value" }, name => Assert.False(AddIn.Field<Label>(pane, name).Visible));
            Assert.False(AddIn.Field<Panel>(pane, "pnl_SmartpadTop").Enabled);
        }

        /// <summary>The user opens the pane's personal info of the selected mail (once open, it stays open for the next mail).</summary>
        static OLPluginPane ShowPersonalInfo()
        {
            var pane = (OLPluginPane)AddIn.Started.CustomTaskPanes[0].Control;
            // Expanded only when the panel is hidden, because the shared add-in keeps the panel
            // open from an earlier test's mail.
            if (!AddIn.Field<Panel>(pane, "pnl_PersonalInfo").Visible) Expand(pane, "picbox_PersonalInfo");
            // The test waits until the pane's pictureBox1 no longer holds an image.
            Until(() => AddIn.Field<PictureBox>(pane, "pictureBox1").Image == null);
            return pane;
        }

        /// <summary>The user's click on a section's expander in the pane.</summary>
        static void Expand(OLPluginPane pane, string box) =>
            pane.GetType().GetMethod("picbox_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pane, new object[] { AddIn.Field<PictureBox>(pane, box), EventArgs.Empty });

        [Fact]
        public void MailRegionShowsTheSendersRecordsFromTheContactLoaders()
        {
            SignIn(d => d.Root.Element("records").Add(XElement.Parse(
                "<SmartPad id='SmartPad.1.90'><ContactID>Contact.1.26</ContactID><Note>Asked for a policy summary</Note><SmartPadType>1</SmartPadType><CreatedByID>User.1.1</CreatedByID><Date>" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "</Date></SmartPad>")));
            var started = AddIn.Started;
            var mail = MailFrom("Mary Brown", "mary.brown@example.com");
            using (var region = Open<SOClientInfo>(new SOClientInfo_Email.SOClientInfo_EmailFactory(), mail))
            {
                // The heading shows the contact matched from the sender's address.
                Assert.Equal("Mary Brown", AddIn.Field<Label>(region, "heading").Text);
                // The first tab's grid is bound to a DataTable, and one of its rows must hold the
                // note added for this contact.
                var grid = (DataGridView)region.Tabs.First().Controls[0];
                Assert.Contains(((System.Data.DataTable)grid.DataSource).Rows.Cast<System.Data.DataRow>(), r => r.ItemArray.Contains("Asked for a policy summary"));
                // Sixteen of the region's tabs must hold a grid as their first control.
                Assert.Equal(16, region.Tabs.Count(t => t.Controls[0] is DataGridView));
            }
        }

        [Fact]
        public void ComposeToASetOpensANewMailToTheSetMembers()
        {
            SignIn();
            var ribbon = AddIn.Ribbon();
            // The set picker is shown without blocking, so it can be found afterwards in OpenForms
            // by name.
            AddIn.Press(ribbon, "btn_ComposeMail");
            var sets = (Form)Application.OpenForms["Form_SearchSet"];
            Assert.NotNull(sets);
            var grid = sets.Controls.OfType<DataGridView>().Single();
            // Picks the row where any cell equals "Newsletter" and makes its second cell current.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => "Newsletter".Equals(c.Value))).Cells[1];
            sets.AcceptButton.PerformClick();

            var members = Application.OpenForms.OfType<Form>().Single(f => f.Name == "Form_SetMember");
            AddIn.Field<CheckBox>(members, "ckBox").Checked = true;
            AddIn.Field<Button>(members, "btnSelect").PerformClick();

            // Collects the mail items of the open inspectors. There must be one addressed to each
            // of the two set members.
            var mails = AddIn.App.Inspectors.Cast<OL.Inspector>().Select(i => i.CurrentItem).OfType<OL.MailItem>().ToList();
            Assert.Contains(mails, m => m.To == "client@example.com");
            Assert.Contains(mails, m => m.To == "rita.grey@example.com");
        }
    }
}
