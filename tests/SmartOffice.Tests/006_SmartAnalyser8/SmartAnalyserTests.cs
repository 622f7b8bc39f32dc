/*
 * Drives the SmartAnalyser COM object's public methods in-process and checks what they change on
 * disk, in the registry and in the forms the object opens. Registry reads go through Value, which
 * yields null for a missing key or value. Tests that overwrite machine-wide values read the old
 * value first and restore it in a finally block, deleting it if it was absent. Message boxes are
 * dismissed by MessageBoxCloser, whose captured captions prove that a box appeared. ClearCache is
 * pointed at a throwaway folder through the INETCACHE variable, and one test runs it in a new
 * application domain so that the host starts cold.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SmartOffice.Tests.SmartOfficeAnalyzer;
using Tortaza.SmartOffice.Client.SmartAnalyser8;
using Xunit;

namespace SmartOffice.Tests.SmartAnalyser8
{
    /// <summary>
    /// The SmartAnalyser8 ActiveX (006) as the report page's script calls it: its public methods,
    /// on this machine's values and Mono's registry.
    /// </summary>
    [Collection("SmartAnalyser8")]
    public class SmartAnalyserTests
    {
        /// <summary>
        /// Per-user Internet Settings key; zone values sit under its Zones subkey and site mappings
        /// under ZoneMap\Domains.
        /// </summary>
        const string IS = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        /// <summary>
        /// Folder under the user's temp directory where AnalyzePC writes SmartAnalyzer.html.
        /// </summary>
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "Tortaza Inc", "SmartAnalyzer", "Temp");

        /// <summary>
        /// Opens the key read-only and returns the named value, or null when either the key or the
        /// value is absent; the key is disposed before the method returns.
        /// </summary>
        static object Value(RegistryKey root, string path, string name)
        {
            using (RegistryKey key = root.OpenSubKey(path))
                return key?.GetValue(name);
        }

        [Fact]
        public void AnalyzePCWritesTheHtmlReportOfThisMachine()
        {
            // Removes any report from an earlier run, so the read below can only succeed on the
            // file this call writes; deleting a missing file does not throw.
            File.Delete(Path.Combine(Temp, "SmartAnalyzer.html"));

            new SmartAnalyser().AnalyzePC();

            string html = File.ReadAllText(Path.Combine(Temp, "SmartAnalyzer.html"));
            Assert.Contains(Environment.MachineName, html);
            Assert.Contains(Environment.UserName, html);
            Assert.Contains("clsid:81F8D761-F590-4E5F-B22E-0A6432F09503", html);
            Assert.Contains("SmartAnalyzer.RepairPlugins()", html);
            // Corp 7's trusted site is always added.
            Assert.Equal(2, Value(Registry.CurrentUser, IS + @"\ZoneMap\Domains\sdi.smartoffice.example", "*"));
        }

        [Fact]
        public void ClearCacheDeletesTheBrowserCacheEntries()
        {
            // The WinINet stand-in (stubs/wininet) keeps the cache in $INETCACHE.
            string cache = Path.Combine(Path.GetTempPath(), "inetcache-" + Guid.NewGuid().ToString("N"));
            // A fresh, uniquely named folder for each run, holding two files that ClearCache must
            // remove.
            Directory.CreateDirectory(cache);
            File.WriteAllText(Path.Combine(cache, "page.htm"), "<html/>");
            File.WriteAllText(Path.Combine(cache, "logo.png"), "png");
            // The variable is process-wide, so it is cleared again in finally to keep other tests
            // away from this folder.
            Environment.SetEnvironmentVariable("INETCACHE", cache);
            // Set by the timer callback below; because of the |= it stays true once any tick has
            // seen a modal popup.
            bool modal = false;
            try
            {
                // Every 20 ms a thread-pool timer checks whether a form named FormProgressBar is
                // open as a modal dialog. Enumerating OpenForms from a pool thread can throw
                // InvalidOperationException when the collection changes during the walk, and that
                // tick is then skipped.
                using (var boxes = new MessageBoxCloser())
                using (new System.Threading.Timer(_ => { try { modal |= Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "FormProgressBar" && f.Modal); } catch (InvalidOperationException) { } }, null, 0, 20))
                {
                    // ClearCache runs on a background thread, so a hang fails the Join below
                    // instead of blocking the run, and a stuck thread cannot keep the process
                    // alive.
                    var run = new System.Threading.Thread(() => new SmartAnalyser().ClearCache()) { IsBackground = true };
                    run.Start();
                    Assert.True(run.Join(30000), "ClearCache hung after its progress popup");
                    Assert.Contains("SmartAnalyzer", boxes.Captions);
                }
                // Checked only after the closer and the timer are disposed, by which point
                // ClearCache has returned and its deletions are done.
                Assert.Empty(Directory.GetFiles(cache));
                // Under Mono a modal popup closed just before the message box now and then hung both
                // threads on the X11 lock.
                Assert.False(modal);
            }
            finally
            {
                // The variable is reset before the folder goes; Delete with true removes the
                // folder together with anything ClearCache left in it.
                Environment.SetEnvironmentVariable("INETCACHE", null);
                Directory.Delete(cache, true);
            }
        }

        /// <summary>ClearCache without a cache folder (End right after Start) in a freshly started host.</summary>
        static void ClearCacheWithoutCacheFolder()
        {
            // Points the variable at a folder name that is never created, so ClearCache finds no
            // cache folder.
            Environment.SetEnvironmentVariable("INETCACHE", Path.Combine(Path.GetTempPath(), "no-inetcache-" + Guid.NewGuid().ToString("N")));
            // The popup's thread is held in ProgressBar's private static field m_PBThread, which
            // is read through reflection.
            FieldInfo field = typeof(Tortaza.SmartOffice.Client.SmartAnalyser8.ProgressBar).GetField("m_PBThread", BindingFlags.NonPublic | BindingFlags.Static);
            System.Threading.Thread popup = null;
            // A 10 ms timer copies the field into popup the first time it is non-null and keeps
            // that first thread afterwards, so a later reset of the field to null cannot lose it.
            using (new MessageBoxCloser())
            using (new System.Threading.Timer(_ => popup = popup ?? (System.Threading.Thread)field.GetValue(null), null, 0, 10))
                new SmartAnalyser().ClearCache();
            Environment.SetEnvironmentVariable("INETCACHE", null);
            // Waits up to 10 s for the popup thread to finish on its own; this outcome is what the
            // calling test asserts.
            bool ended = popup.Join(10000);
            if (!ended) Tortaza.SmartOffice.Client.SmartAnalyser8.ProgressBar.End(); // closes the popup made after End, so that the test process can end
            // Domain data carries the result back to the calling domain, which reads it with
            // GetData.
            AppDomain.CurrentDomain.SetData("ended", ended);
        }

        [Fact]
        public void ClearCacheInAFreshHostClosesItsPopupAndItsThreadEnds()
        {
            // A new domain is a host just started (ComClient, the browser): WinForms is not warm yet, so the popup's
            // form is made well after Start's 200 ms wait, and without a cache folder End comes at once.
            AppDomain host = AppDomain.CreateDomain("006", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            // DoCallBack runs the static method inside the new domain. That domain's
            // ApplicationBase is this test's directory, so the same assemblies load there.
            host.DoCallBack(ClearCacheWithoutCacheFolder);
            Assert.True((bool)host.GetData("ended"), "the progress popup stayed up after ClearCache: its thread did not end");
        }

        [Fact]
        public void FixIESettingsRewritesTheValuesThatBreakTheRules()
        {
            const string IE = @"Software\Microsoft\Internet Explorer";
            // Keeps the machine's current svcVersion, or null when it is absent, for the finally
            // block.
            object version = Value(Registry.LocalMachine, IE, "svcVersion");
            // Sets svcVersion to an 11.x version, so FixIESettings takes its branch for version 10
            // and above, which the caption check relies on.
            using (RegistryKey ie = Registry.LocalMachine.CreateSubKey(IE))
                ie.SetValue("svcVersion", "11.0.9600.0");
            using (RegistryKey zone = Registry.CurrentUser.CreateSubKey(IS + @"\Zones\2"))
            {
                // Both settings get 0, which the assertions below expect FixIESettings to replace
                // with 3.
                zone.SetValue("1809", 0, RegistryValueKind.DWord);
                zone.SetValue("2500", 0, RegistryValueKind.DWord);
            }
            try
            {
                using (var boxes = new MessageBoxCloser())
                {
                    new SmartAnalyser().FixIESettings(0);
                    Assert.Contains("SmartAnalyzer", boxes.Captions); // restart prompt for 2500 on IE 10+
                }
                Assert.Equal(3, Value(Registry.CurrentUser, IS + @"\Zones\2", "1809"));
                Assert.Equal(3, Value(Registry.CurrentUser, IS + @"\Zones\2", "2500"));
                // SyncMode5 and this ZoneMap entry are not prepared by the test, so these two
                // assertions check values that FixIESettings writes on its own.
                Assert.Equal(3, Value(Registry.CurrentUser, IS, "SyncMode5"));
                Assert.Equal(2, Value(Registry.CurrentUser, IS + @"\ZoneMap\Domains\smartoffice.example", "*"));
            }
            finally
            {
                using (RegistryKey ie = Registry.LocalMachine.CreateSubKey(IE))
                {
                    // DeleteValue with false does not throw when the value is already gone.
                    if (version == null) ie.DeleteValue("svcVersion", false);
                    else ie.SetValue("svcVersion", version);
                }
            }
        }

        [Fact]
        public void FixIESettingsWritesASettingMissingFromBothHives()
        {
            // 1406 (recommended 0, condition eq) is absent: the report asks for it to be set.
            const string IE = @"Software\Microsoft\Internet Explorer";
            object version = Value(Registry.LocalMachine, IE, "svcVersion");
            using (RegistryKey ie = Registry.LocalMachine.CreateSubKey(IE))
                ie.SetValue("svcVersion", "11.0.9600.0");
            using (RegistryKey zone = Registry.CurrentUser.CreateSubKey(IS + @"\Zones\2"))
                zone.DeleteValue("1406", false);
            // The HKLM zone key may not exist, hence the writable open and the null-conditional
            // delete. The value is removed from both hives, so neither of them supplies it.
            using (RegistryKey zone = Registry.LocalMachine.OpenSubKey(IS + @"\Zones\2", true))
                zone?.DeleteValue("1406", false);
            try
            {
                using (new MessageBoxCloser())
                    new SmartAnalyser().FixIESettings(0);
                // The missing setting is written to the per-user zone with its recommended 0.
                Assert.Equal(0, Value(Registry.CurrentUser, IS + @"\Zones\2", "1406"));
            }
            finally
            {
                using (RegistryKey ie = Registry.LocalMachine.CreateSubKey(IE))
                {
                    if (version == null) ie.DeleteValue("svcVersion", false);
                    else ie.SetValue("svcVersion", version);
                }
            }
        }

        [Fact]
        public void RepairPluginsClearsTheDisabledItemsOfTheOfficeVersionInUse()
        {
            const string curVer = @"Outlook.Application\CurVer";
            // Reads the default value of CurVer so it can be put back afterwards.
            object oldCurVer = Value(Registry.ClassesRoot, curVer, "");
            string resiliency = @"Software\Microsoft\Office\16.0\Outlook\Resiliency";
            // 64-bit Office, whose add-ins the regasm stand-in registers (not under Wow6432Node).
            const string outlook16 = @"Software\Microsoft\Office\16.0\Outlook";
            // Keeps the old Bitness value for the finally block.
            object bitness = Value(Registry.LocalMachine, outlook16, "Bitness");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(outlook16))
                key.SetValue("Bitness", "x64");
            // Sets CurVer to version 16, so the Office version in use resolves to 16.0, where the
            // Resiliency keys below live.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(curVer))
                key.SetValue("", "Outlook.Application.16");
            // A disabled-items entry whose removal shows that the repair ran.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(resiliency + @"\DisabledItems"))
                key.SetValue("1", new byte[] { 1, 2 });
            // Replace swaps the single "Outlook" in the path, which gives the Word and Excel
            // Resiliency keys; each key is created empty and its handle is closed at once.
            foreach (string app in new[] { "Word", "Excel" })
                Registry.CurrentUser.CreateSubKey(resiliency.Replace("Outlook", app)).Close();
            try
            {
                using (var boxes = new MessageBoxCloser())
                {
                    new SmartAnalyser().RepairPlugins();
                    Assert.Contains("SmartAnalyzer", boxes.Captions);
                }
                // The whole DisabledItems subkey must be gone, not just its value.
                Assert.Null(Registry.CurrentUser.OpenSubKey(resiliency + @"\DisabledItems"));
                // The suite's add-ins as registered (Mono gives their key names back in lower case).
                Assert.Equal(1, Value(Registry.CurrentUser, resiliency + @"\DoNotDisableAddinList", "smartoffice.smartclientolplugin.connect"));
                Assert.Equal(1, Value(Registry.CurrentUser, resiliency.Replace("Outlook", "Word") + @"\DoNotDisableAddinList", "smartoffice.smartbinderwordplugin.connect"));
                Assert.Equal(1, Value(Registry.CurrentUser, resiliency.Replace("Outlook", "Excel") + @"\DoNotDisableAddinList", "smartoffice.smartexcelreportplugin.connect"));
            }
            finally
            {
                // Puts Bitness back, or deletes it if it was absent before.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(outlook16))
                    if (bitness == null) key.DeleteValue("Bitness", false); else key.SetValue("Bitness", bitness);
                // Removes the Resiliency trees of all three applications, including the
                // DoNotDisableAddinList entries the repair wrote.
                foreach (string app in new[] { "Outlook", "Word", "Excel" })
                    Registry.CurrentUser.DeleteSubKeyTree(resiliency.Replace("Outlook", app), false);
                // When no CurVer existed before, it is deleted. Outlook.Application is deleted as
                // well, but only if nothing else is left in it, so a registration with other
                // content survives.
                if (oldCurVer == null)
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(curVer, false);
                    using (RegistryKey app = Registry.ClassesRoot.OpenSubKey("Outlook.Application"))
                        if (app != null && app.SubKeyCount == 0 && app.ValueCount == 0) Registry.ClassesRoot.DeleteSubKey("Outlook.Application");
                }
                else using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(curVer)) key.SetValue("", oldCurVer);
            }
        }
    }
}
