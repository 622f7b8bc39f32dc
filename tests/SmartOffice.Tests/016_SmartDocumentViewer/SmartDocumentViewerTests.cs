/*
 * Tests the document viewer's private download, upload, watch and open paths against a local
 * server started for each test on a copy of stubs/server/data.xml. The constructor signs in
 * through the bridge form first, so the viewer finds a session. Private members of the viewer form
 * are reached by reflection through Call and the Any binding flags. Tests fill the _FilesToWatch
 * table by hand or through Run and Show, write to the watched copy, and then read the server's
 * data file to see what arrived. Dispose signs out before disposing the forms and the server, so
 * no session outlives the test.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SmartOffice.Tests.SmartBridgeDXO;
using SmartOffice.Tests.SmartOfficeAnalyzer;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Xunit;
using Config = Tortaza.SmartOffice.Client.SmartDocumentViewer.Config;
using Form_Main = Tortaza.SmartOffice.Client.SmartDocumentViewer.Form_Main;
using ImageObject = Tortaza.SmartOffice.Client.SmartDocumentViewer.ImageObject;
using SmartFileWatcher = Tortaza.SmartOffice.Client.SmartDocumentViewer.SmartFileWatcher;
using ViewerUtil = Tortaza.SmartOffice.Client.SmartDocumentViewer.Util;

namespace SmartOffice.Tests.SmartDocumentViewer
{
    /// <summary>
    /// SmartDocumentViewer (016) against the server stand-in (on a copy of its data file), with the
    /// session of SmartBridgeDXO (013).
    /// </summary>
    [Collection("ROT")]
    public class SmartDocumentViewerTests : IDisposable
    {
        /// <summary>
        /// Public and private, instance and static, so one GetMethod or GetField call finds a
        /// member of any kind.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        /// <summary>
        /// Created per test and signed in at the end of the constructor. A failed sign-in fails
        /// every test in setup.
        /// </summary>
        readonly FormMain _bridge = new FormMain();
        readonly Form_Main _viewer = new Form_Main();

        public SmartDocumentViewerTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Port 0 makes the OS assign a free port, which is read and released for the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            // Here <url> is the server root itself, with no xmlengine suffix.
            Assert.True(_bridge.LoginFromDXOXml($"<dxo><url>{url}</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            _bridge.Logout();
            _bridge.Dispose();
            _viewer.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>
        /// Invokes a viewer method by name, with positional arguments, and returns its boxed
        /// result. The name must match exactly one method, or GetMethod throws
        /// AmbiguousMatchException.
        /// </summary>
        object Call(string name, params object[] args) => typeof(Form_Main).GetMethod(name, Any).Invoke(_viewer, args);

        [Fact]
        public void ImageIsDownloadedAndSavedChangesAreUploaded()
        {
            _viewer.ImageId = "Image.1.1";
            // The returned object's FILETOWATCH attribute holds the local path. For Image.1.1 that
            // file ends in SCAN.PNG and has 67 bytes.
            var image = (SmartObject)Call("DownloadFile", false);
            string file = image.GetAttrValue(ImageObject.FILETOWATCH);
            Assert.EndsWith("SCAN.PNG", file);
            Assert.Equal(67, new FileInfo(file).Length);

            // Run adds the document to the watch list once watching starts; the user then saves it.
            ((Hashtable)typeof(Form_Main).GetField("_FilesToWatch", Any).GetValue(_viewer)).Add("Image.1.1", image);
            // Three new bytes replace the download. After UploadFile returns true, the server's
            // data file holds the new content as ImageData.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            Assert.True((bool)Call("UploadFile", file));
            Assert.Contains("<ImageData>AQID</ImageData>", File.ReadAllText(_data));

            // An unknown document gives nothing to open.
            _viewer.ImageId = "Image.1.99";
            Assert.Null(Call("DownloadFile", true));
        }

        [Fact]
        public void AnUnknownDocumentEndsTheViewerAndClosesItsProgressPopup()
        {
            // Image.1.99 is not in the data file.
            _viewer.ImageId = "Image.1.99";
            using (new MessageBoxCloser())
            using (new BusyDisplay())
                _viewer.Run();
            Assert.False(BusyDisplay.PopupLeftOpen(), "the progress popup made after End stayed up");
        }

        [Fact]
        public void DocumentOpensInWordUnderAnOrdinaryHomeAndASaveIsUploaded()
        {
            // Searches upward for out/winword.exe, the same way the constructor finds the data
            // file.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "out", "winword.exe"))) root = Path.GetDirectoryName(root);
            // 023 lower-cases the registered program's path (Windows paths ignore case): register it from a lower-case one.
            string lower = Directory.CreateDirectory("/tmp/so-" + Guid.NewGuid().ToString("N")).FullName;
            // The program is copied into a lower-case /tmp folder. Its entry point then runs
            // in-process, with /r to register and with /u in finally to unregister.
            File.Copy(Path.Combine(root, "out", "winword.exe"), Path.Combine(lower, "winword.exe"));
            MethodInfo word = Assembly.LoadFrom(Path.Combine(lower, "winword.exe")).EntryPoint;
            word.Invoke(null, new object[] { new[] { "/r" } });
            // Declared outside try so finally can end the process that opened the file and then
            // delete it.
            string file = null;
            try
            {
                using (new MessageBoxCloser())
                {
                    _viewer.ImageId = "Image.1.2";
                    _viewer.Show(); // Load: the watcher, then Run
                    // Show has run Run, so the watch table now holds Image.1.2 with the path of
                    // its local copy.
                    var watched = (SmartObject)((Hashtable)typeof(Form_Main).GetField("_FilesToWatch", Any).GetValue(_viewer))["Image.1.2"];
                    file = watched.GetAttrValue(ImageObject.FILETOWATCH);
                    // On this platform the Personal folder is the user's home folder.
                    Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal), file);
                    File.AppendAllText(file, "Edited\n"); // the Word stand-in's Save
                    // Polls every 500 ms, up to 60 times (30 s), because the upload does not
                    // finish within the append.
                    for (int i = 0; i < 60 && !File.ReadAllText(_data).Contains("UmVwb3J0IGRyYWZ0CkVkaXRlZAo="); i++) System.Threading.Thread.Sleep(500);
                    Assert.Contains("<ImageData>UmVwb3J0IGRyYWZ0CkVkaXRlZAo=</ImageData>", File.ReadAllText(_data));
                }
            }
            finally
            {
                word.Invoke(null, new object[] { new[] { "/u" } });
                Directory.Delete(lower, true);
                if (file != null)
                {
                    // Kills every process whose /proc command line names the watched file. Entries
                    // that cannot be read or have already ended fall into the empty catch.
                    foreach (string dir in Directory.GetDirectories("/proc"))
                        try { if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(file)) System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill(); } catch { }
                    // Deleted only after the kill, so no process still holds the file open.
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void AFileStoredOutsideTheTempFolderKeepsItsFolderWhenCopiedForWatching()
        {
            // The file takes its folder's name, so it sits alone in a new folder under the temp
            // path.
            string stored = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(stored, Path.GetFileName(stored) + ".txt");
            File.WriteAllText(file, "keep me");
            // MoveFileToWatchFolder returns the path of the copy.
            string copy = (string)Call("MoveFileToWatchFolder", file);
            try
            {
                Assert.Equal("keep me", File.ReadAllText(copy));
                // The original, and with it its folder, must still exist after the copy.
                Assert.True(File.Exists(file), "the stored file's folder was deleted");
            }
            finally
            {
                File.Delete(copy);
                // Removed only if the folder still exists.
                if (Directory.Exists(stored)) Directory.Delete(stored, true);
            }
        }

        [Fact]
        public void WithTheWatchFolderOnTheNetworkTheOpenedDocumentEndsTheViewer()
        {
            FieldInfo folder = typeof(Config).GetField("_FolderToWatch", Any);
            // The private folder of the singleton Config is set to a UNC share for this test only.
            folder.SetValue(Config.Instance, @"\\server\share");
            try
            {
                _viewer.ImageId = "Image.1.2";
                using (new MessageBoxCloser())
                    _viewer.Run();
                // Run must have disposed the viewer by the time it returns.
                Assert.True(_viewer.IsDisposed, "the viewer stayed with nothing to watch");
            }
            finally
            {
                // Reset to empty, not to the value that was there before the test.
                folder.SetValue(Config.Instance, string.Empty);
            }
        }

        [Fact]
        public void OneSaveIsReportedOnceWhenItsChangeEventsArriveTogether()
        {
            using (var watcher = new SmartFileWatcher())
            using (var release = new ManualResetEventSlim())
            {
                // Counts the handler runs. Each run then blocks on release, like a save prompt the
                // user has not yet answered.
                int reports = 0;
                watcher.OnFileModified += (object sender, Tortaza.SmartOffice.Client.SmartDocumentViewer.SmartFileWatcherEventArgs e, ref bool remove) =>
                {
                    Interlocked.Increment(ref reports);
                    release.Wait(); // the user's answer to the save prompt
                };
                // Binds the private AsyncOnFileModified to this watcher as an Action<string>, so
                // the test threads can call it directly.
                var modified = (Action<string>)Delegate.CreateDelegate(typeof(Action<string>), watcher, typeof(SmartFileWatcher).GetMethod("AsyncOnFileModified", Any));
                // Fifty rounds, each a burst of four calls for the same file. Every round must add
                // exactly one report.
                for (int save = 1; save <= 50; save++)
                {
                    bool go = false;
                    int ready = 0, passed = 0;
                    release.Reset();
                    var events = new Thread[4];
                    for (int i = 0; i < events.Length; i++)
                    {
                        // Each thread signals ready and then spins on go, so all four calls start
                        // as close together as possible.
                        events[i] = new Thread(() => { Interlocked.Increment(ref ready); while (!Volatile.Read(ref go)) { } modified("REPORT.DOCX"); Interlocked.Increment(ref passed); });
                        events[i].Start();
                    }
                    // Go is raised only after all four threads are spinning.
                    while (Volatile.Read(ref ready) < events.Length) { }
                    Volatile.Write(ref go, true);
                    // Waits up to 2 s for three of the four calls to return. One call stays held
                    // in the handler, and the others must not wait behind it.
                    SpinWait.SpinUntil(() => Volatile.Read(ref passed) >= events.Length - 1, 2000);
                    // Release lets the held call return, and Join waits for all four threads.
                    release.Set();
                    foreach (var t in events) t.Join();
                    // After round n the count must be exactly n, e.g. 3 after round 3, so a
                    // duplicate report shows in the round that made it.
                    Assert.Equal(save, reports);
                }
            }
        }

        [Fact]
        public void AttachmentAndArchivedMailAreWrittenForOpening()
        {
            // The attachment is written as NOTE.TXT with its stored text.
            string attachment = (string)Call("GetLinkedFile", "EZMailAttachment.1.1", false);
            Assert.EndsWith("NOTE.TXT", attachment);
            Assert.Equal("Policy P-1001 renewal note.\n", File.ReadAllText(attachment));

            // The download folder is read first. OpenEzmail writes Renewal.eml somewhere below it,
            // and [0] throws if it is missing.
            string download = ViewerUtil.SmartUtil.GetTempDirectory(false, true);
            _viewer.EzmailId = "EZMail.1.1";
            Call("OpenEzmail");
            FileInfo mail = new DirectoryInfo(download).GetFiles("Renewal.eml", SearchOption.AllDirectories)[0];
            Assert.Contains("Please renew policy P-1001.", File.ReadAllText(mail.FullName));
        }
    }
}
