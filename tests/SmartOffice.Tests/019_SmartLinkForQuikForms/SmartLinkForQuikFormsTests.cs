/*
 * Runs the link program and a registration tool as separate Mono processes. Environment variables
 * point each process at a registry and a home folder under a per-test temporary folder, so these
 * runs leave the machine's registry untouched. The constructor finds the build's out folder, sets
 * up a copy of the form program with an ini file, and runs its /install. Register then runs the
 * registration tool and reads the resulting values straight from Mono's values.xml files. HandOver
 * starts the link program with a file and reads the log that the form program writes when it is
 * started. The settings dialog test instead runs in this process against the machine's registry
 * and restores the two values it changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartLinkForQuikForms;
using Xunit;

namespace SmartOffice.Tests.SmartLinkForQuikForms
{
    /// <summary>
    /// SmartLinkForQuikForms (019) run as its own process under Mono (MONO_IOMAP=all) with a
    /// registry and a home folder of its own in a temporary folder: the Quik! Forms stand-in is
    /// installed there (Quik.exe /install) and the part registered by the regasm stand-in, as the
    /// README's install steps do.
    /// </summary>
    public class SmartLinkForQuikFormsTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives every test its own folder, since xunit creates a new instance
        /// per test, and Dispose deletes the whole folder.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "qkf-tests-" + Guid.NewGuid().ToString("N"));
        readonly string _out;

        public SmartLinkForQuikFormsTests()
        {
            // Climbs from the output folder to the first parent that holds
            // out/SmartLinkForQuikForms.exe, and every process later runs with that out folder as
            // its working directory.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "out", "SmartLinkForQuikForms.exe"))) root = Path.GetDirectoryName(root);
            _out = Path.Combine(root, "out");
            Directory.CreateDirectory(Path.Combine(_dir, "Quik", "System"));
            Directory.CreateDirectory(Path.Combine(_dir, "home"));
            // The form program is copied into the temporary folder, and later checks expect the
            // registered program path to point at this copy.
            File.Copy(Path.Combine(_out, "QuikForms", "Quik.exe"), Path.Combine(_dir, "Quik", "Quik.exe"));
            // The ini holds one active LocalDBPath line, one commented-out LocalDBPath line and
            // one other setting. This lets the rewrite test show that both LocalDBPath lines are
            // replaced while Language is kept.
            File.WriteAllText(Path.Combine(_dir, "Quik", "System", "Quik.ini"), "[Settings]\r\nLocalDBPath=C:\\Old\\\r\n;LocalDBPath=C:\\Older\\\r\nLanguage=en\r\n");
            // /install must exit with 0, and it runs under the same private registry and home as
            // the later processes.
            Assert.Equal(0, Mono(Path.Combine(_dir, "Quik", "Quik.exe"), "/install"));
        }

        public void Dispose() => Directory.Delete(_dir, true);

        int Mono(params string[] args)
        {
            // Every argument is wrapped in quotes so that paths with spaces stay whole on the mono
            // command line.
            var start = new ProcessStartInfo("mono", string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, WorkingDirectory = _out };
            // MONO_IOMAP=all lets paths with backslashes and any letter case resolve on a
            // case-sensitive file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // MONO_REGISTRY_PATH moves Mono's file-based registry into the test folder, and HOME
            // moves the home folder there, which decides the default data folder checked later.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "reg");
            start.EnvironmentVariables["HOME"] = Path.Combine(_dir, "home");
            using (Process process = Process.Start(start))
            {
                // Fails the test if the process has not ended within 60 seconds, and the exit code
                // is read only after that.
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        /// <summary>A value of the temporary registry, read from Mono's file for its key.</summary>
        string RegValue(string key, string name)
        {
            // Mono keeps each key as a folder of lower-cased names holding values.xml. For
            // example, SOFTWARE\Classes\.qkf maps to
            // reg/LocalMachine/software/classes/.qkf/values.xml.
            string file = Path.Combine(new[] { _dir, "reg", "LocalMachine" }.Concat(key.ToLowerInvariant().Split('\\')).Concat(new[] { "values.xml" }).ToArray());
            // Returns the text of the first value element whose name matches, or null when the
            // key's file or the value is absent. The default value has the empty name.
            return File.Exists(file) ? XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault() : null;
        }

        // The regasm stand-in takes arguments starting with "/" as options, so the file is named from out/.
        string Register() => Mono(Path.Combine(_out, "RegAsm.exe"), "/codebase", "SmartLinkForQuikForms.exe") == 0 ? RegValue(@"SOFTWARE\SmartOffice\SmartLinkForQuikForms", "DataPath") : null;

        string HandOver(string file)
        {
            // The exit code is not checked, and the result is judged only by the log.
            Mono(Path.Combine(_out, "SmartLinkForQuikForms.exe"), file);
            string log = Path.Combine(_dir, "Quik", "Quik.log");
            // Waits up to 200 times 100 ms, about 20 seconds, for the log, then 200 ms more so
            // writing can finish. A null result means the form program was never started.
            for (int i = 0; i < 200 && !File.Exists(log); i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.Exists(log) ? File.ReadAllText(log) : null;
        }

        [Fact]
        public void RegisterWritesTheAssociationAndPathsAndUnregisterRemovesIt()
        {
            string dataPath = Register();
            // With HOME inside the test folder, the default data folder is home/QuikForms, and
            // registration also creates it.
            Assert.Equal(Path.Combine(_dir, "home", "QuikForms"), dataPath);
            Assert.True(Directory.Exists(dataPath));
            Assert.Equal("qkffile", RegValue(@"SOFTWARE\Classes\.qkf", ""));
            // The open command quotes both the program path and %1, so a file path with spaces
            // arrives as one argument.
            Assert.Equal("\"" + Path.Combine(_out, "SmartLinkForQuikForms.exe") + "\" \"%1\"", RegValue(@"SOFTWARE\Classes\qkffile\shell\open\command", ""));
            Assert.Equal("8", RegValue(@"SOFTWARE\Classes\qkffile", "BrowserFlags"));
            // The program path is stored with backslashes, so the Unix path of the copy is
            // converted before comparing.
            Assert.Equal(Path.Combine(_dir, "Quik").Replace('/', '\\') + "\\Quik.exe", RegValue(@"SOFTWARE\SmartOffice\SmartLinkForQuikForms", "QuikPath"));

            // Unregistering with /u must remove both the extension's default value and the file
            // type's key.
            Assert.Equal(0, Mono(Path.Combine(_out, "RegAsm.exe"), "/u", "SmartLinkForQuikForms.exe"));
            Assert.Null(RegValue(@"SOFTWARE\Classes\.qkf", ""));
            Assert.Null(RegValue(@"SOFTWARE\Classes\qkffile", ""));
        }

        [Fact]
        public void HandOverCopiesTheFileAndStartsQuikWithIt()
        {
            string dataPath = Register();
            string qkf = Path.Combine(_dir, "client.qkf");
            File.WriteAllText(qkf, "FirstName,LastName\r\nAnna,Berg\r\n");

            // The log line is the target path inside the data folder, a tab, and the file size in
            // bytes. The copy's text must equal the source's.
            Assert.Equal(dataPath + "\\SmartOffice.qkf\t" + new FileInfo(qkf).Length + Environment.NewLine, HandOver(qkf));
            Assert.Equal(File.ReadAllText(qkf), File.ReadAllText(Path.Combine(dataPath, "SmartOffice.qkf")));
        }

        [Fact]
        public void HandOverPassesADataFolderWithASpaceAsOneArgument()
        {
            Register();
            // The data folder as the settings dialog stores it, under a profile folder with a space.
            string dataPath = Path.Combine(_dir, "My Documents", "QuikForms");
            // Writes DataPath into Mono's registry file directly, as the settings dialog would
            // store it, using a folder path that contains a space.
            string values = Path.Combine(_dir, "reg", "LocalMachine", "software", "smartoffice", "smartlinkforquikforms", "values.xml");
            XDocument doc = XDocument.Load(values);
            doc.Root.Elements("value").Single(v => (string)v.Attribute("name") == "DataPath").Value = dataPath;
            doc.Save(values);
            string qkf = Path.Combine(_dir, "client.qkf");
            File.WriteAllText(qkf, "x");

            // The one-byte file gives a size of 1, and the full path with its space must reach the
            // form program as a single argument.
            Assert.Equal(dataPath + "\\SmartOffice.qkf\t1" + Environment.NewLine, HandOver(qkf));
        }

        [Fact]
        public void HandOverRewritesEveryLocalDBPathLineOfTheQuikIni()
        {
            string dataPath = Register();
            string qkf = Path.Combine(_dir, "client.qkf");
            File.WriteAllText(qkf, "x");
            Assert.NotNull(HandOver(qkf));

            string ini = Path.Combine(_dir, "Quik", "System", "Quik.ini");
            // Both LocalDBPath lines, the commented one included, now point at the data folder
            // with a trailing backslash, and the other lines are kept.
            Assert.Equal(new[] { "[Settings]", "LocalDBPath=" + dataPath + "\\", "LocalDBPath=" + dataPath + "\\", "Language=en" }, File.ReadAllLines(ini));
            // The ini as it was before the rewrite is kept beside it with a .bak extension.
            Assert.Contains("LocalDBPath=C:\\Old\\", File.ReadAllText(ini + ".bak"));
        }

        [Fact]
        public void AMissingFileStartsNothingAndRemovesThePreviousCopy()
        {
            string dataPath = Register();
            File.WriteAllText(Path.Combine(dataPath, "SmartOffice.qkf"), "old");

            // A missing source file produces no log, so nothing was started, and the earlier
            // SmartOffice.qkf copy is deleted.
            Assert.Null(HandOver(Path.Combine(_dir, "missing.qkf")));
            Assert.False(File.Exists(Path.Combine(dataPath, "SmartOffice.qkf")));
        }

        [Fact]
        public void SettingsDialogWritesBothRegistryValues()
        {
            // In this process (the machine's registry): the values are put back afterwards.
            string key = @"SOFTWARE\SmartOffice\SmartLinkForQuikForms";
            // The current values are read first so the finally block can restore them, and a
            // missing value comes back as an empty string, not as a removed value.
            string oldQuik = Util.GetRegValue(key, "QuikPath"), oldData = Util.GetRegValue(key, "DataPath");
            string exe = Path.Combine(_dir, "Quik", "Quik.exe");
            // A WinForms timer ticks on the thread that runs the message loop, so it can fill in
            // and confirm the dialog while the entry point blocks.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Ticks that come before the dialog is open find no form and wait for the next
                // tick.
                Form form = Application.OpenForms.OfType<FormSelection>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                form.Controls.Find("textBoxQuikPath", false)[0].Text = exe;
                form.Controls.Find("textBoxDataPath", false)[0].Text = Path.Combine(_dir, "data");
                ((Button)form.Controls.Find("buttonOK", false)[0]).PerformClick();
            };
            timer.Start();
            try
            {
                // With no arguments the entry point shows the settings dialog, and it returns once
                // the timer has clicked OK.
                typeof(FormSelection).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                // The program path is stored with backslashes, and the data path is stored as
                // entered.
                Assert.Equal(exe.Replace('/', '\\'), Util.GetRegValue(key, "QuikPath"));
                Assert.Equal(Path.Combine(_dir, "data"), Util.GetRegValue(key, "DataPath"));
            }
            finally
            {
                timer.Dispose();
                Util.SetRegValue(key, "QuikPath", oldQuik ?? string.Empty);
                Util.SetRegValue(key, "DataPath", oldData ?? string.Empty);
            }
        }
    }
}
