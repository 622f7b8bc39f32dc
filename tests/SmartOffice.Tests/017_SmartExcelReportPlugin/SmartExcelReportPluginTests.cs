/*
 * Loads the Excel add-in into the interop Excel object model in-process, signed in through the
 * bridge form against a local server on a copy of stubs/server/data.xml. Ribbon callbacks are
 * pressed by reflection. A WinForms timer started in the constructor calls Answer every 300 ms
 * while this thread pumps messages, so modal dialogs opened by the add-in are filled in, confirmed
 * or closed. Results are read back from worksheets through WaitForSheet, from the server's data
 * file, the registry and the temp folder. Some tests instead run OfficeHost as a child process and
 * check its standard output.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace SmartOffice.Tests.SmartExcelReportPlugin
{
    /// <summary>
    /// The Excel add-in (017) in the Excel stand-in, signed in through SmartBridgeDXO (013) against the
    /// server stand-in (on a copy of its data file). Its dialogs are answered as a user would.
    /// </summary>
    [Collection("ROT")]
    public class SmartExcelReportPluginTests : IDisposable
    {
        /// <summary>
        /// HKCU key where a report request is left for the add-in at startup. One test writes to it
        /// and checks that the request is removed.
        /// </summary>
        const string SOXLS = @"Software\Tortaza Inc\SOPro\soxls";
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _session = new FormMain();
        /// <summary>
        /// Created per test. The constructor adds a workbook before connecting the add-in, so there
        /// is an active sheet.
        /// </summary>
        readonly Excel.Application _app = new Excel.Application();
        readonly Connect _connect = new Connect();
        /// <summary>
        /// A System.Windows.Forms.Timer ticks on this thread's message loop, so Answer runs inside
        /// modal dialogs and DoEvents, never on a worker thread.
        /// </summary>
        readonly Timer _dialogs = new Timer { Interval = 300 };
        /// <summary>
        /// Kept so a test can sign in again after changing the server data.
        /// </summary>
        readonly string _dxo;

        public SmartExcelReportPluginTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            _dxo = $"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>";
            // Signs in before the add-in is connected.
            Assert.True(_session.LoginFromDXOXml(_dxo));
            _app.Workbooks.Add();
            Connect(_connect, _app);
            _dialogs.Tick += (s, e) => Answer();
            _dialogs.Start();
        }

        public void Dispose()
        {
            // The timer stops first, so Answer no longer runs while the session and server go
            // away.
            _dialogs.Dispose();
            _session.Logout();
            _session.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>Search dialogs: the report or contact named; pickers: OK; messages and file dialogs: closed.</summary>
        void Answer()
        {
            // The dialogs of this test's thread, and the add-in's own on its worker threads (not the
            // progress bar, nor other tests' forms).
            var addIn = typeof(Connect).Assembly;
            // ToList copies the forms, because closing them changes Application.OpenForms during
            // the loop. Forms owned by other threads are handled only if they come from the
            // add-in's assembly.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is Tortaza.SmartOffice.Client.SmartExcelReportPlugin.FormProgressBar)
                && (!f.InvokeRequired || f.GetType().Assembly == addIn)).ToList())
            {
                // A form owned by another thread is closed on its own thread through BeginInvoke.
                if (f.InvokeRequired) f.BeginInvoke((Action)f.Close);
                else if (f is FormSearchDynReport)
                {
                    ((TextBox)Field(f, "textBox_ReportName")).Text = "phone";
                    // Searches for the report named phone, then runs it, as a user would.
                    Call(f, "button_Search_Click");
                    Call(f, "button_RunReport_Click");
                }
                else if (f is FormSearchContacts)
                {
                    ((RadioButton)Field(f, "rdoIndividual")).Checked = true;
                    ((TextBox)Field(f, "txtSearch")).Text = "Doe";
                    // Searches individuals for Doe.
                    Call(f, "btnSearch_Click");
                }
                else if (f is Form_SetMember) Call(f, "btn_Select_Click");
                else f.Close();
            }
        }

        /// <summary>OnConnection with ext_cm_Startup (1); the add-in's Office interface copies are called by name, as Office does.</summary>
        static void Connect(Connect addIn, Excel.Application app)
        {
            // The second parameter's enum type is read from the method itself, so the value 1 is
            // converted without naming the interop enum. The last argument is an empty custom
            // array.
            MethodInfo connection = typeof(Connect).GetMethod("OnConnection");
            connection.Invoke(addIn, new object[] { app, Enum.ToObject(connection.GetParameters()[1].ParameterType, 1), null, new object[0] });
        }

        /// <summary>A ribbon button's callback (Office passes the IRibbonControl; the add-in does not use it).</summary>
        void Press(string callback) => typeof(Connect).GetMethods().First(m => m.Name == callback && m.IsPublic).Invoke(_connect, new object[] { null });

        /// <summary>
        /// Reads a private instance field, e.g. a dialog's text box.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Passes null and EventArgs.Empty as sender and e, so it only fits private event-handler
        /// signatures.
        /// </summary>
        static void Call(object o, string name) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });

        /// <summary>Runs the host's message loop until the sheet holds the rows, or 40 s.</summary>
        Excel.Worksheet WaitForSheet(string name, int rows)
        {
            // Every 100 ms it pumps messages first, so queued add-in work and the dialog timer
            // run, then checks all workbooks for the named sheet.
            for (DateTime until = DateTime.Now.AddSeconds(40); DateTime.Now < until; System.Threading.Thread.Sleep(100))
            {
                Application.DoEvents();
                var sheet = _app.Workbooks.Cast<Excel.Workbook>().SelectMany(w => w.Sheets.Cast<Excel.Worksheet>()).FirstOrDefault(s => s.Name == name);
                // The UsedRange row count must reach rows. In these tests that range starts at the
                // header row.
                if (sheet != null && sheet.UsedRange.Rows.Count >= rows) return sheet;
            }
            // After 40 s without the sheet, the test fails with the name and row count.
            throw new TimeoutException("No sheet " + name + " with " + rows + " rows");
        }

        /// <summary>
        /// Rows from..to inclusive, so from 2 to 7 reads six cells. Convert.ToString turns an empty
        /// cell into an empty string.
        /// </summary>
        static string[] Column(Excel.Worksheet sheet, int column, int from, int to) =>
            Enumerable.Range(from, to - from + 1).Select(r => Convert.ToString((object)sheet.Cells[r, column].Value2)).ToArray();

        [Fact]
        public void DynamicReportChosenInTheSearchDialogIsWrittenPageByPage()
        {
            // The timer answers the search dialog that this opens.
            Press("BtnRunDynamicReport_Event");
            var sheet = WaitForSheet("Client phone list", 6);
            // Three pages of two rows under the header row; none overwrites another.
            Assert.Equal(new[] { "Last Name", "Doe", "Smith", "Acme Insurance", "Brown", "Brown" }, Column(sheet, 1, 2, 7));
        }

        [Fact]
        public void ReportRunInOfficeHostClosesItsProgressPopupsAndTheHostEnds()
        {
            // Set on this process, so the OfficeHost child started without the shell inherits
            // them.
            Environment.SetEnvironmentVariable("OFFICEHOST_DIALOG_SET", "textBox_ReportName=phone");
            Environment.SetEnvironmentVariable("OFFICEHOST_DIALOG_CLICK", "button_Search,button_RunReport");
            try { Assert.Contains("A3 = Doe", OfficeHost("16.0", "ReportButton", "wait:8")); }
            finally
            {
                // Cleared so later OfficeHost runs do not get them.
                Environment.SetEnvironmentVariable("OFFICEHOST_DIALOG_SET", null);
                Environment.SetEnvironmentVariable("OFFICEHOST_DIALOG_CLICK", null);
            }
        }

        [Fact]
        public void ReportButtonWithoutASessionOpensTheSignInAndTheHostEndsEachTime()
        {
            // Signed out so the report button finds no session.
            _session.Logout();
            // Only sign-in processes on this test's X display are matched, through the DISPLAY
            // entry in their environment.
            string display = "DISPLAY=" + Environment.GetEnvironmentVariable("DISPLAY");
            var signIns = new HashSet<int>();
            // The sign-in of SmartBridgeDXO that a run opens (on this display) keeps the host's output
            // open: each is closed as it comes.
            using (new System.Threading.Timer(_ =>
            {
                // Every 200 ms, under the lock, each process whose /proc cmdline names
                // SmartBridgeDXO.exe and whose environ holds the same DISPLAY entry is killed and
                // its id is recorded. Processes that end or cannot be read are skipped.
                lock (signIns)
                    foreach (var p in Process.GetProcesses())
                        try
                        {
                            if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("SmartBridgeDXO.exe")
                                && File.ReadAllText("/proc/" + p.Id + "/environ").Split('\0').Contains(display)) { p.Kill(); signIns.Add(p.Id); }
                        }
                        catch { }
            }, null, 0, 200))
            {
                // Under Mono a modal popup closed about 200 ms after it was shown now and then hung the
                // host on the X11 lock.
                for (int i = 0; i < 10; i++)
                    Assert.Contains("== host holds", OfficeHost("16.0", "ReportButton"));
            }
            // Ten runs must give ten distinct sign-in process ids, one per run.
            lock (signIns) Assert.Equal(10, signIns.Count);
        }

        [Fact]
        public void ReportStartedBySmartOfficeRunsAndItsRequestIsRemoved()
        {
            // The request names DynamicReport.1.1 with format 0, and OnStartupComplete picks it
            // up.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SOXLS))
                key.SetValue("dynamicreport", "<dynamicreport id=\"DynamicReport.1.1\" format=\"0\" />");
            Array custom = new object[0];
            _connect.OnStartupComplete(ref custom);
            var sheet = WaitForSheet("Client phone list", 6);
            // Unformatted: no banner row, the header and the three pages from row 2.
            Assert.Equal(new[] { "Last Name", "Doe", "Smith", "Acme Insurance", "Brown", "Brown" }, Column(sheet, 1, 2, 7));
            // With key?., the check also passes if the whole key is gone.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SOXLS))
                Assert.Null(key?.GetValue("dynamicreport"));
        }

        [Fact]
        public void DncExportListsThePhonesOfTheChosenContacts()
        {
            Press("BtnDNC_Export");
            var sheet = WaitForSheet("DNC List", 2);
            // Row 2, columns A to G, holds the first contact's phone split into its parts.
            Assert.Equal(new[] { "Contact.1.1", "Phone.1.1", "Doe, John", "Home", "1", "555", "0100" }, Enumerable.Range(1, 7).Select(c => Convert.ToString((object)sheet.Cells[2, c].Value2)));
            // Column B, the phone id, is hidden.
            Assert.True((bool)sheet.Columns[2, Type.Missing].Hidden);
        }

        [Fact]
        public void DncImportUpdatesThePhonesInOneTransactionAndRefusesASheetWithoutTheHeaders()
        {
            Excel.Worksheet sheet = _app.ActiveWorkbook.ActiveSheet;
            // A header row and three data rows, written from A1 as a 4 by 8 block.
            object[,] rows = { { "ContactID", "PhoneId", "Name", "PhoneType", "CountryCode", "AreaCode", "Number", "DNC" },
                               { "Contact.1.1", "Phone.1.1", "Doe, John", "Home", "1", "555", "0100", "1" },
                               { "Contact.1.2", "Phone.1.2", "Smith, Ann", "Home", "1", "555", "0142", "0" },
                               { "Contact.1.2", "Fax.1.2", "Not a phone", "", "", "", "", "1" } };
            sheet.get_Range("A1", Type.Missing).get_Resize(4, 8).Value2 = rows;
            Press("BtnDNC_Import");
            // Reads the DNC element of the Phone with that id straight from the server's data
            // file. The result is null when the element is absent.
            string DNC(string phone) => XDocument.Load(_data).Descendants("Phone").First(p => (string)p.Attribute("id") == phone).Element("DNC")?.Value;
            Assert.Equal("1", DNC("Phone.1.1"));
            Assert.Equal("0", DNC("Phone.1.2"));

            string before = File.ReadAllText(_data);
            // The new workbook's empty sheet has none of the headers, so the import must leave the
            // data file unchanged byte for byte.
            _app.Workbooks.Add();
            Press("BtnDNC_Import");
            Assert.Equal(before, File.ReadAllText(_data));
        }

        [Fact]
        public void DncImportOfAPhoneListedTwiceTakesItsLastRowAndTheRowsAfterIt()
        {
            Excel.Worksheet sheet = _app.ActiveWorkbook.ActiveSheet;
            object[,] rows = { { "ContactID", "PhoneId", "Name", "PhoneType", "CountryCode", "AreaCode", "Number", "DNC" },
                               { "Contact.1.1", "Phone.1.1", "Doe, John", "Home", "1", "555", "0100", "1" },
                               { "Contact.1.1", "Phone.1.1", "Doe, John", "Home", "1", "555", "0100", "0" },
                               { "Contact.1.2", "Phone.1.2", "Smith, Ann", "Home", "1", "555", "0142", "1" } };
            sheet.get_Range("A1", Type.Missing).get_Resize(4, 8).Value2 = rows;
            Press("BtnDNC_Import");
            string DNC(string phone) => XDocument.Load(_data).Descendants("Phone").First(p => (string)p.Attribute("id") == phone).Element("DNC")?.Value;
            // Phone.1.1 is listed with 1 and then 0 and ends as 0, while Phone.1.2 on the row
            // after it is still imported as 1.
            Assert.Equal("0", DNC("Phone.1.1"));
            Assert.Equal("1", DNC("Phone.1.2"));
        }

        [Fact]
        public void DncListSavedAfterTheExportImportsWhenOpenedAgain()
        {
            Press("BtnDNC_Export");
            // Sets column H, the DNC column, of the first exported row to 1.
            WaitForSheet("DNC List", 2).Cells[2, 8].Value2 = 1;
            string book = Path.Combine(Path.GetTempPath(), "DNC017.xlsx");
            _app.ActiveWorkbook.SaveAs(book);
            // Closed without saving again, then reopened from the saved file.
            _app.ActiveWorkbook.Close(false);
            _app.Workbooks.Open(book);
            Press("BtnDNC_Import");
            Assert.Equal("1", XDocument.Load(_data).Descendants("Phone").First(p => (string)p.Attribute("id") == "Phone.1.1").Element("DNC")?.Value);
        }

        [Fact]
        public void ExportRightWithoutNoticeIsRefusedToAUserWithoutTheDynamicReportRole()
        {
            // The server's private in-memory document is edited directly, removing the user's role
            // with RoleID 81.
            var data = (XDocument)typeof(SmartOfficeServer.Server).GetField("_data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_server);
            data.Descendants("UserRole").Single(r => (string)r.Element("RoleID") == "81").Remove();
            // Signs in again so the new session no longer has that role.
            _session.Logout();
            Assert.True(_session.LoginFromDXOXml(_dxo));
            Assert.False(Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.SmartUtil.HasExportRight(false));
        }

        [Fact]
        public void ContactSearchForAllWithNoTextEndsWithoutAnOr()
        {
            using (var form = new FormSearchContacts())
            {
                ((RadioButton)Field(form, "rdoAll")).Checked = true;
                Call(form, "btnSearch_Click");
                // Wrapping SIExpr in a root element lets the fragment parse. Its last element must
                // be named condition.
                Assert.Equal("condition", XElement.Parse("<condition>" + form.SIExpr + "</condition>").Elements().Last().Name.LocalName);
            }
        }

        [Fact]
        public void ReportTemplateIsWrittenWithTheBytesTheServerSent()
        {
            string file = null;
            // The id is passed in underscore form, while the server record is Image.1.18. The
            // written file must equal that record's ImageData after Base64 decoding.
            Assert.True(Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.SmartUtil.DownloadMasterTemplateFile("Image_1_18", ref file));
            string sent = XDocument.Load(_data).Descendants("Image").Single(i => (string)i.Attribute("id") == "Image.1.18").Element("ImageData").Value;
            Assert.Equal(Convert.FromBase64String(sent), File.ReadAllBytes(file));
        }

        [Fact]
        public void PostToSmartOfficeSavesACopyForSmartPost()
        {
            string book = Path.Combine(Path.GetTempPath(), "Post017.xlsx");
            _app.ActiveWorkbook.SaveAs(book);
            // Set one second early so a copy written in the same second still counts.
            DateTime start = DateTime.Now.AddSeconds(-1);
            Press("BtnPostToSO_Event");
            string upload = Path.Combine(Path.GetTempPath(), @"Tortaza Inc\SmartExcelReportPlugin", "Upload");
            Assert.Contains(Directory.GetFiles(upload, "Post017.xlsx", SearchOption.AllDirectories), f => File.GetLastWriteTime(f) >= start);
        }

        [Fact]
        public void EmailLogZipsTheLogFolder()
        {
            string zip = Path.Combine(Path.GetTempPath(), "SmartExcelReportPlugin.zip");
            // Deleted first so the zip found afterwards is a new one. FileInfo.Length throws if no
            // zip was written.
            File.Delete(zip);
            Press("BtnEmailLogButton_Click_Event");
            Assert.True(new FileInfo(zip).Length > 0);
        }

        [Fact]
        public void ExcelWithoutRibbonGetsTheToolbarWiredToTheButtons()
        {
            var bars = new CommandBars();
            // Version 11.0 makes the add-in build a command bar through the proxy instead of a
            // ribbon.
            var old = new Excel.Application { Version = "11.0", CommandBars = bars.GetTransparentProxy() };
            old.Workbooks.Add();
            var addIn = new Connect();
            Connect(addIn, old);
            Array custom = new object[0];
            addIn.OnStartupComplete(ref custom);
            // Exactly one bar must be added, and its items are the buttons in order.
            var buttons = bars.Items.Single().Items;
            Assert.Equal(new[] { "Dynamic Reports", "Post to SmartOffice", "View Log", "E-mail Log" }, buttons.Select(b => b.Props["Caption"]));
            // Each button's Click value is the delegate that add_Click stored.
            Assert.All(buttons, b => Assert.IsAssignableFrom<Delegate>(b.Props["Click"]));
        }

        [Fact]
        public void Excel2003InOfficeHostGetsTheToolbarAndItsButtonsWork()
        {
            string zip = Path.Combine(Path.GetTempPath(), "SmartExcelReportPlugin.zip");
            File.Delete(zip);
            // OfficeHost plays version 11.0 and clicks the command-bar button captioned E-mail
            // Log.
            string output = OfficeHost("11.0", "E-mail Log");
            Assert.Contains("Command bar SmartOfficeReport: Dynamic Reports, Post to SmartOffice, View Log, E-mail Log", output);
            Assert.Contains("== click command-bar button 'E-mail Log'", output);
            Assert.True(File.Exists(zip));
        }

        /// <summary>examples/OfficeHost playing that Excel version, with the add-in beside it.</summary>
        static string OfficeHost(string version, params string[] steps)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "out", "OfficeHost.exe"))) root = Path.GetDirectoryName(root);
            // Each step is quoted, e.g. ReportButton and wait:8 become "ReportButton" "wait:8".
            var start = new ProcessStartInfo("mono", "OfficeHost.exe Excel SmartExcelReportPlugin.dll \"" + string.Join("\" \"", steps) + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Path.Combine(root, "out") };
            // MONO_IOMAP=all makes Mono ignore case and separator differences in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["OFFICEHOST_EXCEL_VERSION"] = version;
            using (var process = Process.Start(start))
            {
                // Output is read asynchronously before the wait, so a full pipe cannot stall the
                // child while WaitForExit blocks.
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                // A host still running after 60 s is killed, and then the assertion fails.
                if (!ended) process.Kill();
                Assert.True(ended, "OfficeHost still running: a progress popup stayed up");
                return output.Result;
            }
        }

        /// <summary>The command bars an Excel without ribbon hands over: each bar, control and button answers the add-in's own interfaces.</summary>
        class CommandBars : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
        {
            /// <summary>
            /// Child bars or controls made by Add.
            /// </summary>
            public readonly List<CommandBars> Items = new List<CommandBars>();
            /// <summary>
            /// Values stored by setters and event adders, keyed by the member name without its
            /// prefix.
            /// </summary>
            public readonly Dictionary<string, object> Props = new Dictionary<string, object>();
            /// <summary>
            /// The transparent proxy starts out typed as MarshalByRefObject. CanCastTo then lets
            /// the add-in cast it to its own interfaces.
            /// </summary>
            public CommandBars() : base(typeof(MarshalByRefObject)) { }
            public string TypeName { get; set; }
            /// <summary>
            /// Allows a cast only to interfaces declared in the add-in's assembly.
            /// </summary>
            public bool CanCastTo(Type type, object o) => type.IsInterface && type.Assembly == typeof(Connect).Assembly;

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                string name = call.MethodName;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // Defaults to null, or to a zeroed value for value-type returns, so unknown calls
                // still return something valid.
                object ret = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                // Add makes a child and returns its proxy. get_Controls returns this same proxy,
                // so controls land in the bar's own Items. A set_ or add_ call stores its last
                // argument under the name after the four-character prefix, e.g. add_Click under
                // Click. A get_ call returns the stored value if there is one.
                if (name == "Add") { var item = new CommandBars(); Items.Add(item); ret = item.GetTransparentProxy(); }
                else if (name == "get_Controls") ret = GetTransparentProxy();
                else if (name.StartsWith("set_") || name.StartsWith("add_")) Props[name.Substring(4)] = call.Args.Last();
                else if (name.StartsWith("get_") && Props.ContainsKey(name.Substring(4))) ret = Props[name.Substring(4)];
                // The call's own arguments are passed back unchanged.
                return new ReturnMessage(ret, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }
    }
}
