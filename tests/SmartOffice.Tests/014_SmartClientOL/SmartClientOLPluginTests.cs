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

namespace SmartOffice.Tests.SmartClientOL
{
    /// <summary>
    /// The add-in as Outlook's VSTO runtime starts it (once a test run: its Globals hold one
    /// add-in), on the Outlook stand-in.
    /// </summary>
    static class AddIn
    {
        internal static readonly OL.Application App = new OL.Application();
        static ThisAddIn _started;

        internal static ThisAddIn Started
        {
            get
            {
                if (_started == null)
                {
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
            var ribbon = (Ribbon_SmartOffice)((IRibbonExtension[])Call(Started, "CreateRibbonObjects"))[0];
            ribbon.PerformLoad(App.ActiveExplorer());
            return ribbon;
        }

        internal static void Press(Ribbon_SmartOffice ribbon, string name) =>
            ((RibbonButton)ribbon.Controls.First(c => c.Name == name)).PerformClick();

        internal static object Call(object o, string method) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, null);

        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        class Host : IServiceProvider
        {
            public object GetService(Type t) => t.IsInstanceOfType(App) ? App : null;
        }
    }

    public class SmartClientOLStartupTests
    {
        [Fact]
        public void StartupAddsThePaneAndTheRibbonAndRegistrationWritesTheOutlookAddinsKey()
        {
            var pane = Assert.Single(AddIn.Started.CustomTaskPanes);
            Assert.IsType<OLPluginPane>(pane.Control);
            Assert.True(pane.Visible);
            var ribbon = AddIn.Ribbon();
            Assert.Contains("Microsoft.Outlook.Explorer", ribbon.RibbonType);
            Assert.Equal(new[] { "btn_MarkDone", "btn_ComposeMail", "btn_Correspondence", "btn_Options", "btn_Setup", "btn_ShowhidePane", "btn_Opportunity" },
                ribbon.Controls.Select(c => c.Name));

            const string key = @"SOFTWARE\Microsoft\Office\Outlook\Addins\SmartOffice.SmartClientOLPlugin.Connect";
            Connect.CustomRegister(typeof(Connect));
            Assert.Equal(3, Registry.LocalMachine.OpenSubKey(key).GetValue("LoadBehavior"));
            Connect.CustomUnregister(typeof(Connect));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
        }

        [Fact]
        public void OptionsAreWrittenToThePostingOptionsAndReadBack()
        {
            const string path = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";
            try
            {
                using (var form = new FormOLPluginOptions())
                {
                    form.Show();
                    AddIn.Field<NumericUpDown>(form, "numUpDown_ActNext").Value = 12;
                    AddIn.Field<CheckBox>(form, "checkBox_ShowRegioninCalendarPreview").Checked = true;
                    AddIn.Field<Button>(form, "btnOK").PerformClick();
                }
                Assert.Equal("12", Registry.CurrentUser.OpenSubKey(path).GetValue("ActivityNextDays"));
                Assert.True(SIManager.Instance.ShowRegioninCalendarPreview);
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
        readonly string _data = Path.GetTempFileName();
        SmartOfficeServer.Server _server;
        FormMain _session;

        void SignIn(Action<XDocument> addRecords = null)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            var data = XDocument.Load(Path.Combine(dir, "stubs", "server", "data.xml"));
            addRecords?.Invoke(data);
            data.Save(_data);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            _session = new FormMain();
            Assert.True(_session.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            _session?.Logout();
            _session?.Dispose();
            _server?.Dispose();
            File.Delete(_data);
        }

        /// <summary>Runs the action on each tick of a form timer while the dialogs are open.</summary>
        static Timer OnTick(Action tick)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => tick();
            timer.Start();
            return timer;
        }

        [Fact]
        public void MarkDoneOpensTheOutcomeWizardAndFinishSendsTheOutcome()
        {
            var task = (OL.TaskItem)AddIn.App.CreateItem(OL.OlItemType.olTaskItem);
            task.Subject = "Call the client";
            task.StartDate = DateTime.Today;
            task.DueDate = DateTime.Today.AddDays(1);
            task.Save();
            SignIn(d => d.Root.Element("records").Add(XElement.Parse(
                "<Activity id='Activity.1.40'><Subject>Call the client</Subject><ActivityStatus>1</ActivityStatus><ActivityType>3</ActivityType><ContactID>Contact.1.14</ContactID><ContactName>Paul Green</ContactName><Track>1</Track><OutlookGUID>" + task.EntryID + "</OutlookGUID></Activity>")));
            AddIn.App.ActiveExplorer().CurrentFolder = AddIn.App.Session.GetDefaultFolder(OL.OlDefaultFolders.olFolderTasks);
            AddIn.App.ActiveExplorer().Select(task);
            var ribbon = AddIn.Ribbon();

            string wizardSubject = null;
            using (OnTick(() =>
            {
                var wizard = Application.OpenForms.OfType<Form_ActivityOutcome>().FirstOrDefault();
                if (wizard == null) return;
                wizardSubject = AddIn.Field<TextBox>(wizard, "txt_Subject").Text;
                AddIn.Field<Button>(wizard, "btn_Finish").PerformClick();
                wizard.Close();
            }))
            {
                AddIn.Press(ribbon, "btn_MarkDone");
            }

            Assert.Equal("Call the client", wizardSubject);
            var records = XDocument.Load(_data).Root.Element("records");
            Assert.Equal("1041", (string)records.Elements("Activity").Single(a => (string)a.Attribute("id") == "Activity.1.40").Element("Outcome"));
            Assert.Contains(records.Elements("ActivityHistory"), h => (string)h.Element("ActivityID") == "Activity.1.40" && (string)h.Element("Outcome") == "700");
        }

        [Fact]
        public void ComposeToASetOpensANewMailToTheSetMembers()
        {
            SignIn();
            var ribbon = AddIn.Ribbon();
            AddIn.Press(ribbon, "btn_ComposeMail");
            var sets = (Form)Application.OpenForms["Form_SearchSet"];
            Assert.NotNull(sets);
            var grid = sets.Controls.OfType<DataGridView>().Single();
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => "Newsletter".Equals(c.Value))).Cells[1];
            sets.AcceptButton.PerformClick();

            var members = Application.OpenForms.OfType<Form>().Single(f => f.Name == "Form_SetMember");
            AddIn.Field<CheckBox>(members, "ckBox").Checked = true;
            AddIn.Field<Button>(members, "btnSelect").PerformClick();

            var mails = AddIn.App.Inspectors.Cast<OL.Inspector>().Select(i => i.CurrentItem).OfType<OL.MailItem>().ToList();
            Assert.Contains(mails, m => m.To == "client@example.com");
            Assert.Contains(mails, m => m.To == "rita.grey@example.com");
        }
    }
}
