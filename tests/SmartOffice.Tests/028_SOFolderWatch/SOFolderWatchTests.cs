/*
 * Exercises the folder watcher's setup form, pending list and command-line handling in-process,
 * reaching private fields, handlers and the Program type through reflection. Every test has its
 * own temporary root holding the watched folder and the redirected configuration folder, so saved
 * setup and pending files start empty. The setup is written before the form is constructed because
 * the constructor reads it and starts a watcher per listed folder. Modal dialogs are answered by a
 * UI-thread timer. Program keeps parsed options in static fields, so the command-line tests parse
 * an empty argument before leaving.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SOFolderWatch;
using Tortaza.SmartOffice.Client.SOFolderWatch.Forms;
using SmartUtil = Tortaza.SmartOffice.Client.SOFolderWatch.Util.SmartUtil;
using Xunit;

namespace SmartOffice.Tests.SOFolderWatch
{
    /// <summary>
    /// SOFolderWatch (028): the setup dialog, new files in a watched folder, the pending list and the
    /// command line, through the program's own forms. %APPDATA% (Config.xml, PostList.xml) is a
    /// temporary folder (XDG_CONFIG_HOME under Mono). Needs a display (xvfb-run).
    /// </summary>
    public class SOFolderWatchTests : IDisposable
    {
        /// <summary>
        /// A GUID-named root per test keeps runs apart; Dispose deletes it recursively.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "sofw-" + Guid.NewGuid().ToString("N"));
        readonly string _watch;
        readonly string _config;
        /// <summary>
        /// Captured before the constructor changes it, so Dispose can restore it; setting null
        /// removes the variable again if it was unset.
        /// </summary>
        readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string _upload = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Upload Documents To SmartOffice");
        /// <summary>
        /// Dispose removes the default upload folder only when this flag shows the test created it.
        /// </summary>
        readonly bool _uploadExisted;

        public SOFolderWatchTests()
        {
            _uploadExisted = Directory.Exists(_upload);
            _watch = Directory.CreateDirectory(Path.Combine(_root, "watch")).FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "appdata"));
            // The two nested folders are created now so WriteConfig can save Config.xml without
            // making them itself.
            _config = Path.Combine(Directory.CreateDirectory(Path.Combine(_root, "appdata", "Tortaza Inc", "SOFolderWatch")).FullName, "Config.xml");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Directory.Delete(_root, true);
            // The setup form creates the default upload folder under Documents when it is missing.
            if (!_uploadExisted && Directory.Exists(_upload)) Directory.Delete(_upload, true);
        }

        /// <summary>A saved setup: the watched folder with sub-folders, alert mode, pdf ticked, txt not.</summary>
        void WriteConfig(string alert)
        {
            // Two alert values are used across tests, 1 and 2; the Save test writes 1 and expects
            // 2 in the file after choosing the popup radio button.
            new XDocument(new XElement("SetUpInfo",
                new XElement("WatchList", new XElement("DirInfo", new XElement("RootDir", _watch), new XElement("InclSubDir", "1"))),
                new XElement("DesktopAlert", alert),
                new XElement("FileTypeInfo",
                    new XElement("FileType", new XElement("Type", "*.pdf"), new XElement("Check", "1")),
                    new XElement("FileType", new XElement("Type", "*.txt"), new XElement("Check", "0"))),
                new XElement("StartUp", "0"))).Save(_config);
        }

        static object Call(object target, string name, params object[] args)
        {
            // A Type argument means a static call with a null target, any other object an instance
            // call on it; GetMethod throws AmbiguousMatchException if more than one method has the
            // name.
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target is Type ? null : target, args);
        }

        static T Field<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            // Public is not among the flags, so a public field is not found; GetField then returns
            // null and GetValue throws.
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(target is Type ? null : target);
        }

        [Fact]
        public void Setup_SaveWritesConfigAndRestartsTheWatchers()
        {
            WriteConfig("1");
            string added = Directory.CreateDirectory(Path.Combine(_root, "added")).FullName;
            using (var form = new Form_Setup(string.Empty))
            {
                // The new folder joins the form's list before Save, so both the saved file and the
                // second watcher come from that list.
                form.ValidateAndAddToList(added);
                Field<RadioButton>(form, "radio_PopUp").Checked = true;
                Call(form, "btn_Save_Click", form, EventArgs.Empty);

                XElement setup = XElement.Load(_config);
                // The folder from the config keeps first place and the added one follows, so the
                // file follows list order.
                Assert.Equal(new[] { _watch, added }, setup.Descendants("RootDir").Select(e => e.Value));
                Assert.Equal("2", (string)setup.Element("DesktopAlert"));
                // Save must have restarted the second watcher on the newly added path.
                FileSystemWatcher second = Field<FileSystemWatcher>(form, "watcher2");
                Assert.True(second.EnableRaisingEvents);
                Assert.Equal(added, second.Path);
                form.ExitForm();
            }
        }

        /// <summary>A saved setup that watches the given folders, sub-folders included.</summary>
        void WriteWatchList(params string[] dirs)
        {
            WriteConfig("1");
            XDocument doc = XDocument.Load(_config);
            // ReplaceNodes drops the DirInfo that WriteConfig wrote and puts one per given folder,
            // in the given order.
            doc.Root.Element("WatchList").ReplaceNodes(dirs.Select(d => new XElement("DirInfo", new XElement("RootDir", d), new XElement("InclSubDir", "1"))));
            doc.Save(_config);
        }

        [Fact]
        public void Watchers_AMissingFolderDoesNotStopTheNextOne()
        {
            // The first listed folder does not exist, yet watcher1 is expected on the existing
            // one, so a failed folder must not use up or block the first watcher.
            WriteWatchList(Path.Combine(_root, "gone"), _watch);
            using (var form = new Form_Setup(string.Empty))
            {
                FileSystemWatcher first = Field<FileSystemWatcher>(form, "watcher1");
                Assert.Equal(_watch, first.Path);
                Assert.True(first.EnableRaisingEvents);
                form.ExitForm();
            }
        }

        [Fact]
        public void Watchers_AFolderTakenOffTheListStaysOffOnResume()
        {
            WriteWatchList(_watch, Directory.CreateDirectory(Path.Combine(_root, "b")).FullName);
            using (var form = new Form_Setup(string.Empty))
            {
                // The file is cut to one folder after the form started two watchers;
                // InitializeWatcherObjects rereads it, and Resume must then enable only the first.
                WriteWatchList(_watch);
                form.InitializeWatcherObjects();
                Call(form, "menu_Resume_Click", form, EventArgs.Empty);
                Assert.True(Field<FileSystemWatcher>(form, "watcher1").EnableRaisingEvents);
                Assert.False(Field<FileSystemWatcher>(form, "watcher2").EnableRaisingEvents);
                form.ExitForm();
            }
        }

        [Fact]
        public void WatchList_AFolderWhoseNameStartsWithAnotherIsNotInsideIt()
        {
            // "docs" begins with the letters of "doc", so comparing names by prefix alone would
            // put one inside the other; both are expected to stay listed.
            string doc = Directory.CreateDirectory(Path.Combine(_root, "doc")).FullName, docs = Directory.CreateDirectory(Path.Combine(_root, "docs")).FullName;
            WriteWatchList(docs);
            using (var form = new Form_Setup(string.Empty))
            {
                ListView list = Field<ListView>(form, "list_WatchList");
                form.ValidateAndAddToList(doc);
                CheckBox incl = Field<CheckBox>(form, "check_InclSubDir");
                // Turning the sub-folder option off and on makes the form handle it with both
                // folders listed; both must remain, in the order added.
                incl.Checked = false;
                incl.Checked = true;
                Assert.Equal(new[] { docs, doc }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                form.ExitForm();
            }
        }

        [Fact]
        public void NewFile_OnlyATickedTypeSeenOnceGoesToThePendingList()
        {
            WriteConfig("2");
            string pdf = Path.Combine(_watch, "scan.pdf");
            // Four files exist on disk, while five events are raised below with scan.pdf repeated.
            foreach (string name in new[] { "scan.pdf", "notes.txt", ".hidden.pdf", "README" })
                File.WriteAllText(Path.Combine(_watch, name), "x");
            using (var form = new Form_Setup(string.Empty))
            {
                // Only scan.pdf is expected, once: txt is unticked, the dot-named file and the
                // file with no extension are not taken, and the repeated event is dropped.
                foreach (string name in new[] { "scan.pdf", "scan.pdf", "notes.txt", ".hidden.pdf", "README" })
                    form.OnFileAddEvent(form, new FileSystemEventArgs(WatcherChangeTypes.Created, _watch, name));

                Assert.Equal(new[] { pdf }, SmartUtil.GetPendingFiles().Cast<string>());
                form.ExitForm();
            }
        }

        [Fact]
        public void Prompt_PostLaterListsTheFileOnceAndPauseStopsTheWatchers()
        {
            WriteConfig("2");
            string pdf = Path.Combine(_watch, "scan.pdf");
            File.WriteAllText(pdf, "x");
            int prompts = 0;
            // The modal dialogs are answered from the UI thread: the prompt with "post later", the pause with OK.
            var answer = new Timer { Interval = 200 };
            // A Windows Forms timer ticks on the UI message loop, which keeps running while a
            // modal dialog is open, so it can answer dialogs the test thread is blocked on.
            answer.Tick += (s, e) =>
            {
                // ToList copies the matching forms first, because clicking OK closes a dialog and
                // would change Application.OpenForms during the loop.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f is Form_Prompt || f is Form_Pause)).ToList())
                {
                    if (dialog is Form_Prompt)
                    {
                        prompts++;
                        Field<RadioButton>(dialog, "radio_PostLater").Checked = true;
                    }
                    Field<Button>(dialog, "btn_OK").PerformClick();
                }
            };
            answer.Start();
            using (var form = new Form_Setup(string.Empty))
            {
                // Showing, hiding and showing again brings the form up as a running hidden copy
                // would be shown.
                form.Show();
                form.HideUI();
                form.ShowUI(); // Mono raises Load again here
                // Popup only: the file is pending (as the watcher spells it); the popup's Post opens the prompt.
                form.OnFileAddEvent(form, new FileSystemEventArgs(WatcherChangeTypes.Created, _watch, "scan.pdf"));
                var popup = Field<Form_TaskbarPopup>(form, "_TaskbarPopup");
                // The popup's current file is set directly so its Post handler works on this file
                // and opens the prompt the timer answers.
                typeof(Form_TaskbarPopup).GetField("_CurrentFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(popup, pdf);
                Call(popup, "button_post_Click", popup, EventArgs.Empty);
                // One prompt only, and choosing post later leaves the file in the pending list
                // once rather than adding it again.
                Assert.Equal(1, prompts);
                Assert.Equal(new[] { pdf }, SmartUtil.GetPendingFiles().Cast<string>());

                // Pause disables the watcher and puts Resume into the tray menu; the timer clicks
                // OK on the pause dialog.
                Call(form, "menu_Pause_Click", form, EventArgs.Empty);
                Assert.False(Field<FileSystemWatcher>(form, "watcher1").EnableRaisingEvents);
                Assert.Contains(Field<MenuItem>(form, "menu_Resume"), Field<ContextMenu>(form, "contextMenu1").MenuItems.Cast<MenuItem>());
                // The timer is disposed before ExitForm so it stops clicking dialogs during
                // shutdown.
                answer.Dispose();
                form.ExitForm();
            }
        }

        [Fact]
        public void PendingList_RemoveKeepsOnlyTheUncheckedFiles()
        {
            string a = Path.Combine(_watch, "a.pdf"), b = Path.Combine(_watch, "b.pdf");
            File.WriteAllText(a, "x");
            File.WriteAllText(b, "x");
            // Both files are pending before the form loads, so its load handler fills the list
            // from them.
            SmartUtil.AddToPendingList(a);
            SmartUtil.AddToPendingList(b);
            using (var form = new Form_PostList())
            {
                Call(form, "Form_PostList_Load", form, EventArgs.Empty);
                ListView list = Field<ListView>(form, "list_PostFileList");
                // Only b.pdf is unchecked; after Remove and RestoreList the pending list is
                // expected to hold b alone.
                list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "b.pdf").Checked = false;
                Call(form, "btn_Remove_Click", form, EventArgs.Empty);
                Call(form, "RestoreList");
            }
            Assert.Equal(new[] { b }, SmartUtil.GetPendingFiles().Cast<string>());
        }

        [Fact]
        public void CommandLine_AddReachesAHiddenRunningCopyAndKeepsTheFolder()
        {
            WriteConfig("1");
            string added = Directory.CreateDirectory(Path.Combine(_root, "added")).FullName;
            Type program = typeof(Form_Setup).Assembly.GetType("Tortaza.SmartOffice.Client.SOFolderWatch.Program");
            // The handler a second launch reaches is invoked with a null sender and event
            // arguments built from its parameter's own type, so the test never names that type.
            MethodInfo next = program.GetMethod("OnAppStartupNextInstance", BindingFlags.Static | BindingFlags.NonPublic);
            using (var form = new Form_Setup(string.Empty))
            {
                form.Show();
                form.HideUI();
                // The handler works on Program's static main form, so the hidden test form is
                // placed there first.
                program.GetField("_MainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, form);
                // The second launch's command line, as the single-instance base class hands it over.
                next.Invoke(null, new[] { null, Activator.CreateInstance(next.GetParameters()[1].ParameterType,
                    new System.Collections.ObjectModel.ReadOnlyCollection<string>(new[] { "-a", added }), true) });
                // The hidden form comes back into view and its list gains the folder after the one
                // from the config.
                Assert.True(form.Visible);
                Assert.Equal(new[] { _watch, added }, Field<ListView>(form, "list_WatchList").Items.Cast<ListViewItem>().Select(i => i.Text));
                // Parsed options are static and outlive this test, so they are parsed again from a
                // single empty argument before leaving.
                Call(program, "ProcessArguments", new[] { "" }, false);
                form.ExitForm();
            }
        }

        [Fact]
        public void CommandLine_AddsAFolderOrEnds()
        {
            Type program = typeof(Form_Setup).Assembly.GetType("Tortaza.SmartOffice.Client.SOFolderWatch.Program");
            try
            {
                // -a with a folder sets the add flag and stores the folder; parsing -U afterwards
                // sets the exit flag and clears the add flag, so each parse replaces the earlier
                // options.
                Call(program, "ProcessArguments", new[] { "-a", _watch }, true);
                Assert.True(Field<bool>(program, "_adddir"));
                Assert.Equal(_watch, Field<string>(program, "_dir"));
                Call(program, "ProcessArguments", new[] { "-U" }, false);
                Assert.True(Field<bool>(program, "_exit"));
                Assert.False(Field<bool>(program, "_adddir"));
            }
            finally
            {
                Call(program, "ProcessArguments", new[] { "" }, false);
            }
        }
    }
}
