/*
 * Runs SmartBinderPro's entry point in-process on .sbpro files. It checks the letters, uploads and
 * record changes they produce against a local HTTP server backed by a temp copy of a data file.
 * The constructor copies the data, starts the server on a free loopback port and signs in through
 * FormMain; the logged-out test shows that the program depends on this session. Dispose signs out
 * and stops everything. Modal dialogs are answered by OnDialog timers, and Record reloads the data
 * file so that server-side writes are visible. Other tests reach the COM class, its private
 * session check and its file-type registration directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SmartOffice.Tests.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartBinderPro;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Xunit;
using MessageBoxEx = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms.MessageBoxEx;

namespace SmartOffice.Tests.SmartBinderPro
{
    /// <summary>
    /// SmartBinderPro (011): its .sbpro files (a letter, correspondence batches), the session check
    /// between letters, the COM class and the .sbpro registration, against the server stand-in (on
    /// a copy of its data file) with SmartBridgeDXO's session (013).
    /// </summary>
    [Collection("ROT")]
    public class SmartBinderProTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates an empty file, which is why the copy below has to
        /// overwrite.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _dxo = new FormMain();
        /// <summary>
        /// Work folder where the program puts downloaded letters and master files.
        /// </summary>
        readonly string _temp = Path.Combine(Path.GetTempPath(), "Tortaza Inc", "SmartBinderPro", "Logs", "TempFolder");

        public SmartBinderProTests()
        {
            // Walks up from the test binaries to the folder that contains stubs/server/data.xml.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Port 0 lets the OS pick a free port; the listener is stopped at once, and the server
            // is started on that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            string url = "http://127.0.0.1:" + port + "/";
            // Signs in with the server's xmlengine and base URLs; the letter runs below depend on
            // this session.
            Assert.True(_dxo.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
        }

        public void Dispose()
        {
            _dxo.Logout();
            _dxo.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        static void RunSmartBinderPro(string xml, bool encrypt = false)
        {
            // A uniquely named .sbpro file in temp, optionally AES-encrypted; the tests use both
            // forms.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sbpro");
            File.WriteAllText(file, encrypt ? new AESEncryption().Encrypt(xml) : xml);
            // Invokes the assembly's Main with a single string[] argument holding the file path,
            // so the whole program runs inside the test process and returns before the file is
            // deleted.
            typeof(SIHelper).Assembly.EntryPoint.Invoke(null, new object[] { new[] { file } });
            File.Delete(file);
        }

        /// <summary>Acts on each open form of type T as a modal dialog shows it.</summary>
        static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            // At 200 ms this WinForms timer ticks inside the modal dialog's message loop. Each
            // tick acts on the first visible form of type T, and does so again on every tick while
            // that form stays visible.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null) act(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Reloads the data file on each call, so it sees everything the server has written since,
        /// and returns the first element with a matching id; First throws if there is none.
        /// </summary>
        XElement Record(string id) => XDocument.Load(_data).Descendants().First(e => (string)e.Attribute("id") == id);

        [Fact]
        public void AProcessLetterFileWritesTheUsersTemplateLetterAndItsDataFile()
        {
            // A batch's letter that 001's refused licence could not convert leaves a blank master file behind.
            if (Directory.Exists(Path.Combine(_temp, "MasterFiles"))) Directory.Delete(Path.Combine(_temp, "MasterFiles"), true);
            // A contact letter of type 1, written encrypted.
            RunSmartBinderPro("<sbpro><processletter contactid=\"Contact.1.2\" lettertype=\"1\" modulename=\"Contact\"/></sbpro>", true);

            // The newest XML anywhere under Download is taken as this run's data file; the .docx
            // with the same name next to it is the letter.
            string data = Directory.GetFiles(Path.Combine(_temp, "Download"), "*.xml", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTimeUtc).Last();
            // Opens intact: the template passes through Encoding.Default (the Latin-1 locale).
            Assert.Contains("Dear customer, thank you for your business.", new Aspose.Words.Document(Path.ChangeExtension(data, ".docx")).GetText());
            Assert.Equal("Contact.1.2", XElement.Load(data).Element("ContactId").Value);
        }

        [Fact]
        public void AFormLetterIsKeptWhenItsHeaderFooterCopyFails()
        {
            if (Directory.Exists(Path.Combine(_temp, "MasterFiles"))) Directory.Delete(Path.Combine(_temp, "MasterFiles"), true);
            // The copy goes through 001, whose licence refuses: the letter is left as it was.
            int boxes = 0;
            // Counts and closes every message box; none is expected, since the letter is kept as
            // it was.
            using (OnDialog<MessageBoxEx>(f => { boxes++; f.Close(); }))
                RunSmartBinderPro("<sbpro><processletter contactid=\"Contact.1.2\" lettertype=\"2\" modulename=\"Contact\"/></sbpro>", true);
            Assert.Equal(0, boxes);

            string data = Directory.GetFiles(Path.Combine(_temp, "Download"), "*.xml", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTimeUtc).Last();
            Assert.Contains("Dear customer, thank you for your business.", new Aspose.Words.Document(Path.ChangeExtension(data, ".docx")).GetText());
        }

        [Fact]
        public void WithoutASessionALetterFileShowsItsMessageAndClosesItsPopup()
        {
            // Signing out removes the session that the letter run needs.
            _dxo.Logout();
            int boxes = 0;
            // BusyDisplay, from the bridge tests, watches the progress popup; PopupLeftOpen
            // reports a popup that is still up afterwards.
            using (OnDialog<MessageBoxEx>(f => { boxes++; f.Close(); }))
            using (new BusyDisplay())
                RunSmartBinderPro("<sbpro><processletter contactid=\"Contact.1.2\" lettertype=\"1\" modulename=\"Contact\"/></sbpro>");
            Assert.Equal(1, boxes); // the letter was not found
            Assert.False(BusyDisplay.PopupLeftOpen(), "the progress popup made after End stayed up");
        }

        [Fact]
        public void ATransactionFileRunsTheBatchesPrintingAndUploadingTheLetters()
        {
            // Existing print files are recorded here, so the file printed by this run is the
            // single new one found below. Each Form_Main shown gets its private print button
            // clicked through reflection and is cancelled if it is still open; every MessageBoxEx1
            // is closed.
            string[] printed = Directory.GetFiles(Path.GetTempPath(), "*.prn.txt");
            // Print/Send needs a printer (the install step's CUPS printer); without one the dialog stays open.
            using (OnDialog<Form_Main>(f => { ((Button)typeof(Form_Main).GetField("button_print", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick(); if (f.Visible) f.DialogResult = DialogResult.Cancel; }))
            using (OnDialog<MessageBoxEx1>(f => f.Close()))
                RunSmartBinderPro("<sbpro uid=\"User.1.1\"><transaction id=\"SBPRO-T1\"/><transaction id=\"SBPRO-T2\"/></sbpro>");

            // Single fails unless exactly one new print file appeared.
            Assert.StartsWith("Printer: SmartOfficePrinter", File.ReadAllText(Directory.GetFiles(Path.GetTempPath(), "*.prn.txt").Except(printed).Single()));
            // John's letter was printed on it, Ann's went to the server as a zip; Ann's first letter could
            // not be built (the Aspose licence refuses), so both batches end part done.
            Assert.Equal("2", Record("CorrTransaction.1.2").Element("Status").Value);
            Assert.Equal("2", Record("CorrTransaction.1.3").Element("Status").Value);
            Assert.NotEmpty(Record("CorrTransaction.1.3").Element("CntLetterEmailUpdated").Value);
            Assert.Equal("0", Record("CorrTransaction.1.1").Element("Status").Value);
            // The settings record ends with the PARTIALDONE code, compared as its number in text
            // form.
            Assert.Equal(((int)EnumInfo.eTransactionStatus.PARTIALDONE).ToString(), Record("CorrTransSettings.1.1").Element("Status").Value);
            Assert.Equal("0", Record("User.1.1").Element("CorrRunning").Value);
        }

        [Fact]
        public void TheLetterLoopStopsOnceTheSessionIsGone()
        {
            var corr = new Correspondence();
            // Parse takes the batch XML directly, without running anything.
            Assert.True(corr.Parse("<sbpro uid=\"User.1.1\"><transaction id=\"SBPRO-T1\"/></sbpro>"));
            // HasValidSession is private, so it is called through reflection.
            MethodInfo hasValidSession = typeof(Correspondence).GetMethod("HasValidSession", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)hasValidSession.Invoke(corr, null));

            _dxo.Logout();
            // Once signed out, the check returns false and shows a message box, which the timer
            // closes.
            using (OnDialog<MessageBoxEx>(f => f.Close()))
                Assert.False((bool)hasValidSession.Invoke(corr, null));
        }

        [Fact]
        public void TheComClassReportsTheRefusedLicenceOnlyWhereItsCallersExpectIt()
        {
            var com = new Tortaza.SmartOffice.Client.SmartBinderPro.SmartBinderPro();
            Assert.Equal("SmartOffice.SmartBinderPro", typeof(Tortaza.SmartOffice.Client.SmartBinderPro.SmartBinderPro).GetCustomAttribute<System.Runtime.InteropServices.ProgIdAttribute>().Value);
            // Given the data file, SaveDocToHTML returns an empty string rather than throwing.
            Assert.Equal(string.Empty, com.SaveDocToHTML(_data));
            bool header = false, footer = false;
            // HasHeaderFooter, by contrast, throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => com.HasHeaderFooter("Letter.1.9", ref header, ref footer));
        }

        [Fact]
        public void RegisteringAssociatesSbproFilesWithThisProgram()
        {
            var type = typeof(Tortaza.SmartOffice.Client.SmartBinderPro.SmartBinderPro);
            try
            {
                // Unregistering must remove the per-user .sbpro key.
                Tortaza.SmartOffice.Client.SmartBinderPro.SmartBinderPro.CustomUnregister(type);
                Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\.sbpro"));
            }
            finally
            {
                // Registration is restored in finally, so a failed assertion does not leave .sbpro
                // unregistered.
                Tortaza.SmartOffice.Client.SmartBinderPro.SmartBinderPro.CustomRegister(type);
            }
            // The .sbpro key's default value names the ProgId, and that ProgId's open command must
            // contain this assembly's path.
            string progId = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\.sbpro").GetValue("");
            string command = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + progId + @"\shell\open\command").GetValue("");
            Assert.Contains(type.Assembly.Location, command);
        }
    }
}
