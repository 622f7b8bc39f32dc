/*
 * Tests the document bridge by calling its non-public static Program members through reflection
 * and by using its Instance class directly. ProcessArguments parses a .sodoc file into static
 * fields, and CreateParamFile then writes them out, so each test calls the two in that order and
 * later calls see the state that earlier calls left. The ROT collection keeps these tests from
 * running in parallel with other tests in that collection. The last test starts a local HTTP
 * server on a free port and signs in through the bridge form. It then runs Open in a fresh
 * AppDomain and waits for SCAN.PNG to appear in the Personal folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartDocumentBridge;
using Xunit;

namespace SmartOffice.Tests.SmartDocumentBridge
{
    /// <summary>
    /// SmartDocumentBridge (015): reading a .sodoc file and handing its element on in a param file; Open starts
    /// SmartDocumentViewer (016) with it, signed in through SmartBridgeDXO (013) to the server stand-in.
    /// </summary>
    [Collection("ROT")]
    public class SmartDocumentBridgeTests
    {
        /// <summary>
        /// Program is fetched by its full name from the assembly that holds Instance, so that its
        /// non-public static members can be reached.
        /// </summary>
        static readonly Type ProgramType = typeof(Instance).Assembly.GetType("Tortaza.SmartOffice.Client.SmartDocumentBridge.Program");

        /// <summary>
        /// A wrong name gives a null MethodInfo and a NullReferenceException here, and any
        /// exception thrown by the method arrives wrapped in TargetInvocationException.
        /// </summary>
        static object Call(string name, params object[] args) =>
            ProgramType.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        /// <summary>
        /// Reads the current value of a static field, so it shows whatever the last
        /// ProcessArguments call left there.
        /// </summary>
        static object Field(string name) =>
            ProgramType.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        static string SodocFile(string ext, string content)
        {
            // A GUID name keeps repeated runs from sharing a file, and the extension is passed in
            // because ProcessArguments decides by it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void SodocElementGoesToParamFileAndUploadIsRecognised()
        {
            string image = SodocFile(".sodoc", "<sodoc><image uid=\"User.1.1\" officeId=\"1\" imageId=\"1\" currentcontact=\"null\" currentcontext=\"Contact.1.2\"/></sodoc>");
            // The string array is cast to object so that it is passed as the single argument
            // instead of being spread over the params array.
            Assert.True((bool)Call("ProcessArguments", (object)new[] { image }));
            Assert.Equal("User.1.1", Field("_UserID"));
            Assert.False((bool)Field("_IsFileUpload"));
            string param = (string)Call("CreateParamFile");
            string written = File.ReadAllText(param);
            // The literal text null in currentcontact comes out as an empty attribute, while a
            // real context value is copied unchanged.
            Assert.Contains("currentcontact=\"\"", written);
            Assert.Contains("currentcontext=\"Contact.1.2\"", written);

            // A second file whose element is upload turns _IsFileUpload on, where the image
            // element above left it off.
            string upload = SodocFile(".sodoc", "<sodoc><upload uid=\"User.1.1\" file=\"a.txt\"/></sodoc>");
            Assert.True((bool)Call("ProcessArguments", (object)new[] { upload }));
            Assert.True((bool)Field("_IsFileUpload"));

            // Only *.sodoc files are read.
            Assert.False((bool)Call("ProcessArguments", (object)new[] { SodocFile(".xml", "<sodoc><image uid=\"1\"/></sodoc>") }));
        }

        [Fact]
        public void InstanceWritesTheScriptsXmlAsParamFile()
        {
            // Open's first step (its second starts SmartDocumentViewer.exe, left out here).
            string xml = "<image officeId=\"1\" imageId=\"" + Guid.NewGuid().ToString("N") + "\"/>";
            // CreateParamFile on Instance is non-public and takes the XML, so it is reached by
            // reflection. The file must hold exactly that XML with nothing added.
            string param = (string)typeof(Instance).GetMethod("CreateParamFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Instance(), new object[] { xml });
            Assert.Equal(xml, File.ReadAllText(param));
        }

        /// <summary>
        /// This is static so it can be passed to DoCallBack, and it runs inside the new AppDomain,
        /// which loads Instance from that domain's ApplicationBase.
        /// </summary>
        static void OpenScan() => new Instance().Open("<image officeId=\"1\" imageId=\"1\"/>");

        [Fact]
        public void OpenStartsTheViewerAndTheDocumentIsDownloaded()
        {
            // Climbs from the output folder until stubs/server/data.xml is found, and the server
            // works on a temporary copy so the file under stubs is not changed. If the file is
            // never found, dir becomes null and Path.Combine throws.
            string data = Path.GetTempFileName(), dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), data, true);
            // Binding to port 0 lets the OS pick a free port, which is read and then released for
            // the server to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string scan = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SCAN.PNG");
            // Any earlier SCAN.PNG is deleted first, otherwise the wait below would end at once.
            File.Delete(scan);
            using (var server = new SmartOfficeServer.Server(data))
            using (var bridge = new FormMain())
            {
                server.Start(port);
                // Both URLs point at the local server, and the login must succeed before Open
                // runs.
                Assert.True(bridge.LoginFromDXOXml($"<dxo><url>http://127.0.0.1:{port}/</url><sourl>http://127.0.0.1:{port}/</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
                // In a domain without xunit's shadow copy, so the viewer is looked for beside the part as installed.
                AppDomain domain = AppDomain.CreateDomain("015", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
                domain.DoCallBack(OpenScan);
                AppDomain.Unload(domain);
                // Polls up to 120 times at 500 ms, about one minute, for the file to appear.
                // Logout runs only after this wait.
                for (int i = 0; i < 120 && !File.Exists(scan); i++) System.Threading.Thread.Sleep(500);
                bridge.Logout();
            }
            // The saved file must be 67 bytes long. If it never appeared, reading Length throws
            // FileNotFoundException.
            Assert.Equal(67, new FileInfo(scan).Length);
            File.Delete(scan);
            File.Delete(data);
        }
    }
}
