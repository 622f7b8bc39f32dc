/*
 * Runs the updater's entry point with "-rc" in this process against a local HTTP server, which
 * works on a temporary copy of the server data file. It does this once while a session is signed
 * in and once without one, then checks the cache files, the SODI registry values and the log. The
 * constructor finds data.xml by walking up from the test's base directory, copies it, picks a free
 * loopback port and starts the server. Dispose stops the server, deletes the copy and removes the
 * registry subkey for the scope's version before disposing the scope.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Registry = Microsoft.Win32.Registry;
using SmartOffice.Tests.SOCache;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SOCacheLib;
using Tortaza.SmartOffice.Client.SOUpdater;
using Xunit;

namespace SmartOffice.Tests.SOUpdater
{
    /// <summary>Alone: it publishes a session in the ROT and sets HKCU SODI\SOVersion.</summary>

    /// <summary>
    /// SOUpdater.exe -rc (030) against the server stand-in (on a copy of its data file), with the
    /// session of SmartBridgeDXO (013); SOCacheLib (027) reads the cache back.
    /// </summary>
    [Collection("ROT")]
    public class SOUpdaterTests : IDisposable
    {
        /// <summary>
        /// The server works on this copy, so records written during a test never reach the data
        /// file under stubs.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly string _url;
        readonly SmartOfficeServer.Server _server;
        /// <summary>
        /// Supplies the Version used in registry paths and the Folder checked for cache files;
        /// Dispose still reads Version before disposing it.
        /// </summary>
        readonly SOVersionScope _cache = new SOVersionScope("SmartBridgeDXOCache");

        public SOUpdaterTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Binding port 0 makes the OS pick a free port; the probe is stopped so the server can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
        }

        public void Dispose()
        {
            _server.Dispose();
            File.Delete(_data);
            // Passing false means no exception when the key is absent, as after the test that
            // writes nothing.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Tortaza Inc\SODI\" + _cache.Version, false);
            _cache.Dispose();
        }

        /// <summary>
        /// The object array holds a single argument, the string array, so the entry point receives
        /// "-rc" as its only argument.
        /// </summary>
        static void RunRefreshCache() => typeof(SIHelper).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-rc" } });

        /// <summary>
        /// The null-conditional returns null when the version key does not exist, which the
        /// no-session test relies on.
        /// </summary>
        static string SODIValue(string version, string name) =>
            (string)Registry.CurrentUser.OpenSubKey(@"Software\Tortaza Inc\SODI\" + version)?.GetValue(name);

        [Fact]
        public void RefreshCacheWritesWhatSOCacheLibReadsAndCopiesTheSettings()
        {
            using (var form = new FormMain())
            {
                // url points at the server's xmlengine path and sourl at its root, both on the
                // port picked in the constructor.
                Assert.True(form.LoginFromDXOXml($"<dxo><url>{_url}xmlengine</url><sourl>{_url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
                // Runs while the form is still signed in, so the updater can find the session;
                // Logout comes only afterwards.
                RunRefreshCache();
                form.Logout();
            }

            // Created after logout, so these checks read what the refresh left on disk and in the
            // registry, not the live session.
            var cache = new Instance();
            Assert.Equal(1, cache.HasUserRole("1"));
            Assert.Equal(0, cache.HasUserRole("2"));
            Assert.NotEqual(1, cache.HasUserLicense("SOAG0"));
            Assert.Equal(1, cache.HasAddRight("1"));
            Assert.Equal(0, cache.HasDeleteRight("1"));
            Assert.Contains("Meeting", cache.GetLookup("19"));
            Assert.Contains("Client", cache.GetLookupRelation("CLT0412CD", "AUTH"));
            Assert.Contains("PolicyNumber", cache.GetCatalog("Policy"));
            Assert.Contains("10.2.0", cache.GetSOConfig("soconfig.versioninfo"));
            Assert.NotNull(SODIValue(_cache.Version, "LastCacheDownloadTime"));
            // Post-start-up settings from soconfig
            Assert.Equal("60", SODIValue(_cache.Version, "SODMUpdateCacheInterval"));
            Assert.Equal("60", SODIValue(_cache.Version, "TempFileExpirationInMinutes"));
        }

        [Fact]
        public void WithoutSessionNothingIsWrittenAndTheLogSaysWhy()
        {
            // The log's length before the run is recorded so that only text appended by this run
            // is searched.
            string log = LogWriterFactory.GetLogWriter("").LogFilePath;
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            RunRefreshCache();

            Assert.Empty(Directory.GetFiles(_cache.Folder));
            Assert.Null(SODIValue(_cache.Version, "LastCacheDownloadTime"));
            // FileShare.ReadWrite lets the file open even while the log writer still holds it open
            // for writing.
            using (var fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs))
            {
                fs.Seek(before, SeekOrigin.Begin);
                Assert.Contains("SmartBridgeDXOLink not found in ROT.", reader.ReadToEnd());
            }
        }
    }
}
