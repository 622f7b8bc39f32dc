/*
 * Runs SmartExportPro jobs in-process against a SmartOfficeServer.Server that serves a temporary
 * copy of stubs/server/data.xml on a free loopback port. The constructor signs in a FormMain
 * session, and Dispose signs it out. Each job's result is read from what it leaves behind: the one
 * new XML file in the Download folder (found by comparing the folder before and after), the
 * server's data file, static fields read by reflection, or the .label file in a temporary printer
 * folder. Modal dialogs the jobs raise are answered by a WinForms timer that clicks their private
 * OK buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using SmartOffice.Tests.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartExportPro;
using Xunit;

namespace SmartOffice.Tests.SmartExportPro
{
    /// <summary>
    /// SmartExportPro's jobs against the server stand-in (a copy of its data file), with the session
    /// of SmartBridgeDXO. Workbooks cannot be written (the Aspose licence check refuses), so the
    /// report jobs are checked by the data copy they keep in the Download folder.
    /// </summary>
    [Collection("ROT")]
    public class SmartExportProTests : IDisposable
    {
        /// <summary>
        /// Receives the copy of data.xml that the server reads and changes, so each test instance
        /// starts from the same data; Dispose deletes it.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        /// <summary>
        /// Signed in by the constructor before any test runs; the session-less test logs it out
        /// first.
        /// </summary>
        readonly FormMain _session = new FormMain();

        public SmartExportProTests()
        {
            // Walks up from the test binaries' folder until an ancestor holds
            // stubs/server/data.xml; past the root, GetDirectoryName returns null and Path.Combine
            // throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Port 0 lets the OS pick a free loopback port; the listener is stopped so the server
            // can bind that same port next.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            // The login XML points the engine at url plus xmlengine and the service root at url
            // itself, so url needs its trailing slash.
            string url = "http://127.0.0.1:" + port + "/";
            Assert.True(_session.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            // The session is logged out before the server stops, and the data copy is removed only
            // after the server that uses it is disposed.
            _session.Logout();
            _session.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>The text of the data copy the job writes to the Download folder.</summary>
        static string DownloadedData(Action job)
        {
            // Lists every .xml under the Download folder, runs the job, and returns the text of
            // the one new path. Single throws if the job wrote none or several, and a file that
            // overwrites an existing path does not count as new.
            string download = Tortaza.SmartOffice.Client.SmartExportPro.Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD);
            var before = Directory.GetFiles(download, "*.xml", SearchOption.AllDirectories);
            job();
            string file = Directory.GetFiles(download, "*.xml", SearchOption.AllDirectories).Except(before).Single();
            return File.ReadAllText(file);
        }

        /// <summary>Answers the job's dialogs as a user would: OK on the filter list and the address list (its only address is checked already), Print on the label layout.</summary>
        static Timer AnswerDialogs()
        {
            // A WinForms timer ticks through the creating thread's message loop, so it fires only
            // while a job pumps messages, such as inside a modal dialog.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied to a list first because a click can close a form and change
                // the collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Maps each dialog type to the name of its private OK-button field; other
                    // forms, and hidden ones, are left alone.
                    string button = form is FormContactDetail ? "btnOK" : form is Form_DymoBarcode ? "btn_OK" : form is Form_FilterList ? "button_OK" : null;
                    if (button != null && form.Visible)
                        ((Button)form.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void DynamicReportMergesTheServersPagesIntoItsData()
        {
            // Templates already in the documents folder are listed first, so the report's own
            // PolicyTemplate_*.xlsx can be picked out as the single new file.
            string docs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents for SmartOffice", "SmartExportPro");
            var templates = Directory.Exists(docs) ? Directory.GetFiles(docs) : new string[0];
            string data;
            // The using stops the dialog answering as soon as the report returns.
            using (AnswerDialogs())
                data = DownloadedData(() => new DynamicReport().Run("<dynamicreport id=\"DynReport.1.1\" format=\"1\" />"));

            // Its template (an .xlsx, its bytes written as decoded) opens intact.
            using (var template = new System.IO.Compression.ZipArchive(File.OpenRead(Directory.GetFiles(docs, "PolicyTemplate_*.xlsx").Except(templates).Single())))
                Assert.NotNull(template.GetEntry("xl/workbook.xml"));

            // The report's own filter (face amount over 80000) on two-row pages: every such policy of the data, once.
            int policies = System.Xml.Linq.XDocument.Load(_data).Root.Element("records").Elements("Policy").Count(p => (decimal?)p.Element("FaceAmount") > 80000);
            // Splitting on <row> gives one more piece than there are rows, so 3 rows give 4 pieces
            // and a count of 3. This must equal the number of Policy records with FaceAmount above
            // 80000; a record without FaceAmount casts to null, and null > 80000 is false, so it
            // is not counted.
            Assert.Equal(policies, data.Split(new[] { "<row>" }, StringSplitOptions.None).Length - 1);
            // One policy number the filter should keep and one it should drop.
            Assert.Contains("L-2606", data);
            Assert.DoesNotContain("L-2604", data);
        }

        [Fact]
        public void WithoutASessionADynamicReportShowsItsMessageAndClosesItsPopup()
        {
            // Logging the shared session out makes the job run without a session.
            _session.Logout();
            using (var boxes = new SmartOffice.Tests.SmartOfficeAnalyzer.MessageBoxCloser())
            {
                using (new BusyDisplay())
                    new DynamicReport().Run("<dynamicreport id=\"DynReport.1.1\" format=\"1\" />");
                // The expected caption is APPNAME followed directly by APPNAME_DYNAMIC_REPORT.
                Assert.Contains(Tortaza.SmartOffice.Client.SmartExportPro.ResourceHelper.APPNAME + Tortaza.SmartOffice.Client.SmartExportPro.ResourceHelper.APPNAME_DYNAMIC_REPORT, boxes.Captions);
            }
            // Checked after BusyDisplay is disposed, so a popup made late has had its chance to
            // close.
            Assert.False(BusyDisplay.PopupLeftOpen(), "the progress popup made after End stayed up");
        }

        [Fact]
        public void ExportListKeepsTheExportsSheetsAndDeletesItOnTheServer()
        {
            string data = DownloadedData(() => new ExportList().Run("<export id=\"SSExport.1.2\" />"));

            Assert.Contains("<name>Household</name>", data);
            // The data file is reloaded after the job, so the id's absence shows the server
            // removed the export record.
            Assert.DoesNotContain("SSExport.1.2", File.ReadAllText(_data));
        }

        [Fact]
        public void UploadFileIsRecognisedAsTheUploadJob()
        {
            // A random name keeps repeated runs from sharing the file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".soxls");
            File.WriteAllText(file, "<soxls><upload /></soxls>");
            try
            {
                // Program, ProcessArguments and _ProcessType are non-public, so they are reached
                // by reflection; the static method takes the argument array as its single
                // parameter.
                Type program = typeof(DynamicReport).Assembly.GetType("Tortaza.SmartOffice.Client.SmartExportPro.Program");
                Assert.True((bool)program.GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { file } }));
                Assert.Equal(EnumInfo.eProcessType.UPLOAD_TEMPLATE, program.GetField("_ProcessType", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DymoLabelPrintsTheChosenAddress()
        {
            // A fresh folder, named to the job through DYMO_PRINTER_DIR, so Single finds only the
            // label this run printed.
            string printer = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(printer);
            string input = Path.Combine(printer, "in.elb");
            File.WriteAllText(input, "<soelb><User id=\"User.1.1\" /><ModuleName>Contact</ModuleName><data><Contact id=\"Contact.1.2\" /></data></soelb>");
            Environment.SetEnvironmentVariable("DYMO_PRINTER_DIR", printer);
            // Started before Run so the address list and the label layout dialogs are answered
            // while the job waits on them.
            var timer = AnswerDialogs();
            try
            {
                new DymoLabels().Run(input);
            }
            finally
            {
                // The finally stops the timer and clears the variable even if the job throws, so
                // neither affects later tests.
                timer.Dispose();
                Environment.SetEnvironmentVariable("DYMO_PRINTER_DIR", null);
            }

            // The label is read before its folder is deleted; it must carry the contact's name,
            // city line and country.
            string label = File.ReadAllText(Directory.GetFiles(printer, "*.label").Single());
            Directory.Delete(printer, true);
            Assert.Contains("Ann Smith", label);
            Assert.Contains("Toronto, ON M5H 1A1", label);
            Assert.Contains("Canada", label);
        }
    }
}
