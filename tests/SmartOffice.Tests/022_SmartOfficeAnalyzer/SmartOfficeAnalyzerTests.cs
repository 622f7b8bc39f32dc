/*
 * Runs the analyzer's entry point with one switch against a server started on a free port. The
 * server works on a data file copied with two extra SmartAnalyzer records of the same user.
 * SignedIn wraps a job in a FormMain login and always logs out afterwards. Tests then reload the
 * data copy to see which records the analyzer rewrote or removed. The upload test runs azurite
 * under node as blob storage and points the analyzer at it through a config.xml in a cache scope,
 * then reads the uploaded blob back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using SmartOffice.Tests.SOCache;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Xunit;

namespace SmartOffice.Tests.SmartOfficeAnalyzer
{
    /// <summary>
    /// SmartOfficeAnalyzer.exe (022) /a /u /d, run through its Main with the session of
    /// SmartBridgeDXO (013) on the server stand-in (a copy of its data file).
    /// </summary>
    [Collection("ROT")]
    public class SmartOfficeAnalyzerTests : IDisposable
    {
        /// <summary>
        /// The same key goes into the analyzer's config.xml and into the connection string used to
        /// read the blob back, so both reach the same account.
        /// </summary>
        const string AzuriteKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
        readonly string _root;
        readonly string _data = Path.GetTempFileName();
        readonly string _url;
        readonly SmartOfficeServer.Server _server;

        public SmartOfficeAnalyzerTests()
        {
            _root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(_root, "stubs", "server", "data.xml"))) _root = Path.GetDirectoryName(_root);
            // This user's record (SmartAnalyzer.<office>.<office><user>) and an older one of the same user.
            XDocument data = XDocument.Load(Path.Combine(_root, "stubs", "server", "data.xml"));
            // The analyze test expects 1.11 to be kept and updated and 1.5 to be removed; without
            // a session both remain, giving a count of 2.
            data.Root.Element("records").Add(
                XElement.Parse("<SmartAnalyzer id=\"SmartAnalyzer.1.11\"><UserID>User.1.1</UserID><ReportDate>2001-01-01 00:00:00</ReportDate></SmartAnalyzer>"),
                XElement.Parse("<SmartAnalyzer id=\"SmartAnalyzer.1.5\"><UserID>User.1.1</UserID></SmartAnalyzer>"));
            data.Save(_data);
            int port = FreePort();
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
        }

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_data);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Main takes one string[] parameter, so the argument array is wrapped once more in the
        /// object[] passed to Invoke.
        /// </summary>
        static void Run(string arg) =>
            typeof(Tortaza.SmartOffice.Client.SmartOfficeAnalyzer.SAUpdater).Assembly.EntryPoint.Invoke(null, new object[] { new[] { arg } });

        void SignedIn(Action job)
        {
            using (var form = new FormMain())
            {
                Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
                // Logout runs even when the job throws, so the session never outlives the test.
                try { job(); }
                finally { form.Logout(); }
            }
        }

        [Fact]
        public void AnalyzeUpdatesThisUsersRecordAndClearsTheOlderOnes()
        {
            SignedIn(() => Run("/a"));

            XElement[] records = XDocument.Load(_data).Descendants("SmartAnalyzer").ToArray();
            XElement mine = Assert.Single(records);
            Assert.Equal("SmartAnalyzer.1.11", (string)mine.Attribute("id"));
            Assert.NotEqual("2001-01-01 00:00:00", (string)mine.Element("ReportDate"));
            Assert.Matches(@"^\d+x\d+$", (string)mine.Element("MonitorResolution"));
            Assert.NotNull(mine.Element("WindowsAdminRight"));
        }

        [Fact]
        public void AnalyzeStoresTheReportDateInTheServersFormatWhateverTheCalendar()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The th-TH culture counts years on the Thai Buddhist calendar, so a date formatted by
            // the culture would not start with the Gregorian year; the culture is restored in
            // finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
            try { SignedIn(() => Run("/a")); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

            XElement mine = Assert.Single(XDocument.Load(_data).Descendants("SmartAnalyzer"));
            Assert.StartsWith(DateTime.UtcNow.Year + "-", (string)mine.Element("ReportDate"));
        }

        [Fact]
        public void AnalyzeWithoutSessionSendsNothing()
        {
            Run("/a");

            Assert.Equal(2, XDocument.Load(_data).Descendants("SmartAnalyzer").Count());
        }

        [Fact]
        public void UploadPutsTheZippedLogsInTheBlobContainerOfTheConfiguredAccount()
        {
            int port = FreePort();
            string location = Path.Combine(Path.GetTempPath(), "azurite-" + Guid.NewGuid().ToString("N"));
            string endpoint = $"http://127.0.0.1:{port}/devstoreaccount1";
            // azurite binds the blob service to the chosen port and keeps its files in a unique
            // temp folder.
            var azurite = Process.Start(new ProcessStartInfo("node",
                $"\"{Path.Combine(_root, "stubs", "azurite", "node_modules", "azurite", "dist", "src", "blob", "main.js")}\" --blobHost 127.0.0.1 --blobPort {port} --location \"{location}\" --skipApiVersionCheck --loose --silent")
            { UseShellExecute = false });
            try
            {
                WaitForPort(port);
                using (var cache = new SOVersionScope("SmartBridgeDXOCache"))
                {
                    // The account section of config.xml gives the analyzer the endpoint, account
                    // name and key for the log upload.
                    cache.Write("config.xml", $"<return><devcpp><azure_sdi_logs><end_point>{endpoint}</end_point><account_name>devstoreaccount1</account_name><account_key>{AzuriteKey}</account_key></azure_sdi_logs></devcpp></return>");
                    // The folder that is zipped must exist; the entries checked below start with
                    // "Tortaza Inc/".
                    Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Tortaza Inc"));

                    SignedIn(() => Run("/u"));
                }

                CloudBlobContainer container = CloudStorageAccount.Parse($"DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey={AzuriteKey};BlobEndpoint={endpoint}")
                    .CreateCloudBlobClient().GetContainerReference("sdilogs");
                // The blob name is made of the host, office, user, today's local date as
                // yyyy_MM_dd, and the zip name, in that order.
                string name = $"127.0.0.1/Main/jdoe/{DateTime.Now:yyyy_MM_dd}/Tortaza Inc.zip";
                CloudBlockBlob blob = container.GetBlockBlobReference(name);
                Assert.True(blob.Exists(), name);
                using (var zip = new System.IO.Compression.ZipArchive(blob.OpenRead()))
                    Assert.Contains(zip.Entries, e => e.FullName.StartsWith("Tortaza Inc/"));
            }
            finally
            {
                // The process is killed and awaited before its storage folder is deleted.
                azurite.Kill();
                azurite.WaitForExit();
                Directory.Delete(location, true);
            }
        }

        /// <summary>
        /// Tries to connect 100 times, 100 ms apart (about 10 s), before giving up with a
        /// TimeoutException.
        /// </summary>
        static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            throw new TimeoutException("azurite did not start on port " + port);
        }

        [Fact]
        public void ResetDeletesTheDialogSettingsAndSaysSo()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc", "SODI Cache", "DialogSettings.xml");
            // Keeps any existing DialogSettings.xml so that finally can put it back after /d
            // deletes it.
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<DialogSettings/>");
            try
            {
                using (var boxes = new MessageBoxCloser())
                {
                    Run("/d");
                    Assert.False(File.Exists(file));
                    Assert.Contains("SmartOffice Desktop Integration", boxes.Captions);
                }
            }
            finally
            {
                if (kept != null) File.WriteAllText(file, kept);
            }
        }
    }
}
