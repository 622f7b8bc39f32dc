/*
 * Runs the plugin's Main in process with file, folder or upload-parameter arguments and checks the
 * parameter XML it leaves in the shared temp folder for the posting program. A WinForms timer
 * closes every visible dialog and records the texts of its controls, so tests can search them for
 * error messages later. The parameter files present at construction are kept and subtracted, so
 * only files the test caused count. HandedToSmartPost finds the child process started with the new
 * file's Base64 path, kills it and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using SmartPostEX = Tortaza.SmartOffice.Client.SmartPostEXPlugin;

namespace SmartOffice.Tests.SmartPostEXPlugin
{
    /// <summary>
    /// SmartPostEXPlugin.exe's Main: paths and "/u &lt;param.xml&gt;" become a parameter file handed
    /// to SmartPost.exe (stopped by the test once started); its message boxes are closed and their
    /// texts kept.
    /// </summary>
    [Collection("ROT")]
    public class SmartPostEXPluginTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "025_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The snapshot is taken when the test instance is built, before any Main call.
        /// </summary>
        readonly string[] _before = ParamFiles();
        /// <summary>
        /// A Forms timer ticks on the thread pumping messages, so it can close dialogs that Main
        /// shows modally on that thread.
        /// </summary>
        readonly Timer _dialogs = new Timer { Interval = 300 };
        readonly List<string> _messages = new List<string>();

        public SmartPostEXPluginTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "folder", "sub"));
            File.WriteAllText(Path.Combine(_dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(_dir, "folder", "sub", "b.txt"), "b");
            _dialogs.Tick += (s, e) =>
            {
                // Only forms owned by this thread (InvokeRequired false) are closed; each
                // control's text is joined with " | " for later searching.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.InvokeRequired).ToList())
                {
                    _messages.Add(string.Join(" | ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.Close();
                }
            };
            _dialogs.Start();
        }

        public void Dispose()
        {
            _dialogs.Dispose();
            Directory.Delete(_dir, true);
        }

        static string[] ParamFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Tortaza Inc", "SmartPost", "TempFolder");
            return !Directory.Exists(dir) ? new string[0]
                : new DirectoryInfo(dir).GetFiles("SmartPostParam_*.xml").Select(f => f.FullName).ToArray();
        }

        /// <summary>The new parameter file, once the SmartPost.exe started with its Base64 path is stopped.</summary>
        XElement HandedToSmartPost()
        {
            // Exactly one new parameter file must have appeared since the snapshot.
            string param = Assert.Single(ParamFiles().Except(_before));
            XElement file = XElement.Load(param);
            bool started = false;
            // Scans numeric /proc entries for a command line naming SmartPost.exe whose last
            // non-empty argument decodes to a path with the parameter file's name; entries that
            // vanish, or whose argument is not Base64, are skipped.
            foreach (string proc in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                string[] cmd;
                try { cmd = File.ReadAllText(Path.Combine(proc, "cmdline")).Split('\0'); } catch { continue; }
                if (!cmd.Any(a => a.EndsWith("SmartPost.exe"))) continue;
                string path;
                try { path = Encoding.UTF8.GetString(Convert.FromBase64String(cmd.Last(a => a.Length > 0))); } catch { continue; }
                if (Path.GetFileName(path) != Path.GetFileName(param)) continue;
                // The process is killed so it does not act on the file deleted next; a failed kill
                // is ignored and still counts as started.
                try { Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill(); } catch { }
                started = true;
            }
            File.Delete(param);
            Assert.True(started);
            return file;
        }

        [Fact]
        public void PathsArePostedAndAFolderOnlyAlone()
        {
            string folder = Path.Combine(_dir, "folder");
            SmartPostEX.Program.Main(new[] { folder });
            XElement file = HandedToSmartPost();
            Assert.Equal("1", file.Element("__LinkedDirectory").Value);
            Assert.Equal("0", file.Element("__MakeZip").Value);   // stored as the folder, not a zip of it
            XElement item = file.Element("SmartObjectArray").Elements().Single();
            Assert.Equal(folder, item.Element("URL").Value);
            Assert.Equal("1", item.Element("__IncludeSubDir").Value);

            SmartPostEX.Program.Main(new[] { Path.Combine(_dir, "a.txt"), folder });
            // A file given together with a folder is refused, so no new parameter file appears.
            Assert.Empty(ParamFiles().Except(_before));
        }

        [Fact]
        public void UploadCarriesTheContactAndContextOfItsParamFile()
        {
            string param = Path.Combine(_dir, "param_1.xml");
            File.WriteAllText(param, "<upload uid=\"User.1.1\" currentcontact=\"Contact.1.2\" currentcontext=\"Policy.1.1\" />");
            // The switch is matched regardless of case: "/U" here and "/u" below.
            SmartPostEX.Program.Main(new[] { "/U", param });
            XElement file = HandedToSmartPost();
            Assert.Equal("1", file.Element("__InvokeFromSO").Value);
            Assert.Equal("Contact.1.2", file.Element("__CurrentContact").Value);
            Assert.Equal("Policy.1.1", file.Element("__CurrentContext").Value);

            SmartPostEX.Program.Main(new[] { "/u", Path.Combine(_dir, "missing.xml") });
            Assert.Contains(_messages, m => m.Contains("One or more input parameter(s) are incorrect"));
            Assert.Empty(ParamFiles().Except(_before));
        }

        [Fact]
        public void NothingIsPostedWhileSmartPostRuns()
        {
            string smartpost = Path.Combine(_dir, "SmartPost");
            // A copy of sleep named SmartPost, run for 30 seconds, makes a process with that name
            // exist while Main runs.
            File.Copy("/bin/sleep", smartpost);
            Process.Start("chmod", "+x \"" + smartpost + "\"").WaitForExit(5000);
            using (Process running = Process.Start(smartpost, "30"))
            {
                try
                {
                    SmartPostEX.Program.Main(new[] { Path.Combine(_dir, "a.txt") });
                }
                finally
                {
                    // Killed in finally, so the sleep process never outlives a failing test.
                    running.Kill();
                }
            }
            Assert.Contains(_messages, m => m.Contains("as SmartOffice PostEx is running"));
            Assert.Empty(ParamFiles().Except(_before));
        }
    }
}
