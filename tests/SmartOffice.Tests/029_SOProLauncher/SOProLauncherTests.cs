/*
 * Tests the launcher, which reads a timed, user-tagged XML payload, writes its body to a file and
 * starts the program registered for it. The constructor adds a payload record to a copy of the
 * data file, starts the server on a free port and signs in through the bridge form. It also
 * compiles a tiny executable that writes its own arguments to a file beside itself. Both looked-up
 * ProgIDs are registered to that executable, so every launch lands there. RunAndRecord runs the
 * launcher and polls for that file; the tests decrypt what the launcher wrote and check it.
 * Dispose removes the registry keys before stopping the server and deleting the folder.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Microsoft.CSharp;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Xunit;
using Launcher = Tortaza.SmartOffice.Client.SOProLauncher.SOProLauncher;
using ProcessInfo = Tortaza.SmartOffice.Client.SOProLauncher.ProcessInfo;

namespace SmartOffice.Tests.SOProLauncher
{
    /// <summary>
    /// SOProLauncher (029) on payloads made here, with the server stand-in (a copy of its data
    /// file) and a session signed in by SmartBridgeDXO (013) in this process. The apps it starts
    /// are a small recording program registered under the ProgIDs it looks up (SmartFIDReport,
    /// which no part declares, and one of the test's own), so no real program is started.
    /// </summary>
    [Collection("ROT")]
    public class SOProLauncherTests : IDisposable
    {
        const string RecorderProgId = "SmartOffice.Tests.Recorder";
        /// <summary>
        /// Both ProgIDs point at this class, and its LocalServer32 entry is the compiled recorder.
        /// </summary>
        const string RecorderClsid = "{6A0C2B4E-29D1-4F7B-9E3A-0290C0DE0029}";
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sopro-tests-" + Guid.NewGuid().ToString("N"));
        readonly string _data;
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _bridge = new FormMain();

        public SOProLauncherTests()
        {
            Directory.CreateDirectory(_dir);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "server", "data.xml"))) root = Path.GetDirectoryName(root);
            XDocument data = XDocument.Load(Path.Combine(root, "stubs", "server", "data.xml"));
            // The reference test's ref id 2 resolves to this record, whose base64 body holds a
            // fidreport element with row 7.
            data.Root.Element("records").Add(new XElement("SOProData", new XAttribute("id", "SOProData.1.2"),
                new XElement("Data", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("<p><sbdxo/><fidreport><row>7</row></fidreport></p>")))));
            _data = Path.Combine(_dir, "data.xml");
            data.Save(_data);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            Assert.True(_bridge.LoginFromDXOXml($"<dxo><url>{url}</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));

            // The recorder writes its arguments to <exe>.args.
            string exe = Path.Combine(_dir, "recorder.exe");
            // The recorder's full path is written into its source so the args file lands beside
            // it, with arguments joined by '|'; no arguments give an empty file.
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = exe, GenerateExecutable = true },
                "class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + exe + ".args\", string.Join(\"|\", a)); } }");
            Assert.False(result.Errors.HasErrors);
            // Each ProgID's CLSID default value names the recorder's class, and the machine-wide
            // class entry gives the exe path.
            foreach (string progId in new[] { "SmartOffice.SmartFIDReport", RecorderProgId })
                Registry.ClassesRoot.CreateSubKey(progId + @"\CLSID").SetValue("", RecorderClsid);
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\" + RecorderClsid + @"\LocalServer32").SetValue("", exe);
        }

        public void Dispose()
        {
            // The false argument lets cleanup go on when a key is already gone.
            Registry.ClassesRoot.DeleteSubKeyTree("SmartOffice.SmartFIDReport", false);
            Registry.ClassesRoot.DeleteSubKeyTree(RecorderProgId, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\" + RecorderClsid, false);
            _bridge.Logout();
            _bridge.Dispose();
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Creation time is written to the second; a time three minutes old is treated as expired
        /// below, a current one is not.
        /// </summary>
        static string Payload(string body, DateTime created) =>
            $"<sopro uid=\"User.1.1\" createdon=\"{created:yyyy-MM-dd HH:mm:ss}\" expiration=\"120\">{body}</sopro>";

        /// <summary>Runs the launcher and returns what the recorder was started with.</summary>
        string RunAndRecord(string body)
        {
            string args = Path.Combine(_dir, "recorder.exe.args");
            Assert.True(new Launcher { InputXml = Payload(body, DateTime.UtcNow) }.Run());
            // Polls up to 100 times at 100 ms, about ten seconds, because the recorder runs as a
            // separate process; if the file never appears, ReadAllText throws
            // FileNotFoundException.
            for (int i = 0; i < 100 && !File.Exists(args); i++) Thread.Sleep(100);
            string started = File.ReadAllText(args);
            // Deleted so that a later run cannot read this run's arguments.
            File.Delete(args);
            return started;
        }

        static object Call(Launcher launcher, string name, params object[] args) =>
            typeof(Launcher).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(launcher, args);

        [Fact]
        public void SignInPayloadIsHandedToSmartBridgeDXOUnlessExpired()
        {
            string dxo = "<sbdxo><dxo sitename=\"S1\"><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo></sbdxo>";
            var launcher = new Launcher { InputXml = Payload(dxo, DateTime.UtcNow) };
            // ReadInputInfo's two by-reference results are written back into this array by
            // reflection, and the first is then handed to GetFile.
            object[] refs = { null, null };
            Assert.Equal("ONLY_LOGIN", Call(launcher, "ReadInputInfo", refs).ToString());
            // IsFileExpired takes a single bool, passed false in both calls.
            Assert.False((bool)Call(launcher, "IsFileExpired", false));
            string file = (string)Call(launcher, "GetFile", refs[0]);
            Assert.EndsWith(".sbdxo", file);

            // SmartBridgeDXO reads the file as it does when started with it.
            Type program = typeof(FormMain).Assembly.GetType("Tortaza.SmartOffice.Client.SmartBridgeDXO.Program");
            // The bridge's own argument parser gets the file path as its only argument and keeps
            // the XML it read in a static field.
            program.GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { file } });
            Assert.Contains("<user>jdoe</user>", (string)program.GetField("_InputDXOXml", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

            var expired = new Launcher { InputXml = Payload(dxo, DateTime.UtcNow.AddMinutes(-3)) };
            Assert.Equal("ONLY_LOGIN", Call(expired, "ReadInputInfo", new object[2]).ToString());
            Assert.True((bool)Call(expired, "IsFileExpired", false));
        }

        [Fact]
        public void ProcessFileStartsTheAppRegisteredForItsExtension()
        {
            string file = RunAndRecord("<fidreport><row>1</row></fidreport>");
            Assert.EndsWith(".fidreport", file);
            // The file holds the payload encrypted with AESEncryption; decrypted, it is the
            // fidreport element carrying the payload's uid.
            XElement sent = XElement.Parse(new AESEncryption().Decrypt(File.ReadAllText(file)));
            Assert.Equal("1", sent.Element("row").Value);
            Assert.Equal("User.1.1", (string)sent.Attribute("uid"));
        }

        [Fact]
        public void PayloadByReferenceIsFetchedFromTheServer()
        {
            string file = RunAndRecord("<ref id=\"2\"/>");
            XElement sent = XElement.Parse(new AESEncryption().Decrypt(File.ReadAllText(file)));
            Assert.Equal("fidreport", sent.Name.LocalName);
            Assert.Equal("7", sent.Element("row").Value);
        }

        [Fact]
        public void ProcessCallWithoutMethodStartsTheProgIdsExe()
        {
            string now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
            // An empty method starts the ProgID's exe with no arguments, so the recorder writes an
            // empty string.
            Assert.Equal("", RunAndRecord($"<process createdon=\"{now}\"><progid>{RecorderProgId}</progid><method/></process>"));
        }

        [Fact]
        public void ProcessCallIsTakenOnlyForASmartOfficeProgId()
        {
            string now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
            var smartOffice = new ProcessInfo();
            // Both parse, but only the ProgID from the test's constant counts as valid; the one
            // without its leading namespace part does not.
            Assert.True(smartOffice.Parse($"<process createdon=\"{now}\"><progid>{RecorderProgId}</progid></process>"));
            Assert.True(smartOffice.IsValid);
            var other = new ProcessInfo();
            Assert.True(other.Parse($"<process createdon=\"{now}\"><progid>Tests.Recorder</progid></process>"));
            Assert.False(other.IsValid);
        }

        [Fact]
        public void RegisterAndUnregisterTheExtensionAndProtocol()
        {
            // Registration writes the .sopro extension under the current user, its open command
            // under the local machine, and the sopro protocol command under the current user; only
            // the file command quotes %1.
            Launcher.CustomRegister(typeof(Launcher));
            string exe = typeof(Launcher).Assembly.Location;
            Assert.Equal("sopro_auto_file", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.sopro").GetValue(""));
            Assert.Equal("\"" + exe + "\" \"%1\"", Registry.LocalMachine.OpenSubKey(@"Software\Classes\sopro_auto_file\Shell\Open\Command").GetValue(""));
            Assert.Equal("\"" + exe + "\" %1", Registry.CurrentUser.OpenSubKey(@"Software\Classes\sopro\shell\open\command").GetValue(""));

            // After unregistering, the extension key under the user and the protocol key under the
            // machine must both be gone.
            Launcher.CustomUnregister(typeof(Launcher));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\.sopro"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Classes\sopro"));
        }
    }
}
