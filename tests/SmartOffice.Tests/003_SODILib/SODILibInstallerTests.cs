/*
 * Tests SODILibInstaller in two ways: by calling Install, Commit, Rollback and Uninstall directly,
 * and by running InstallerHost under mono in a separate process. Commit, Rollback and Uninstall
 * take the state Hashtable that Install filled, so every direct test calls Install first. Each
 * test gets a new temp target folder. Dispose removes that folder along with every registry entry
 * the tests can write: the DNC key, the IsSSOEnabled value, the fake SID's hive under HKU and its
 * ProfileList entry. The collection turns off parallel runs because these keys are shared.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SODILib;
using Xunit;

namespace SmartOffice.Tests.SODILib
{
    // Uninstall kills any SmartBridgeDXO process, so these run alone.
    [CollectionDefinition("SODILib installer", DisableParallelization = true)]
    public class SODILibInstallerCollection { }

    [Collection("SODILib installer")]
    public class SODILibInstallerTests : IDisposable
    {
        const string RunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
        const string DncPath = @"SOFTWARE\Tortaza Inc\SODI";
        const string SsoPath = @"SOFTWARE\Tortaza Inc\ClickOnce Deployment";
        /// <summary>
        /// A made-up SID that the tests use only as a key name under HKU and ProfileList.
        /// </summary>
        const string Sid = "S-1-5-21-1000-2000-3000-1001";
        const string ProfileList = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";
        /// <summary>
        /// The separator is appended after Combine, so _target always ends in one;
        /// Install_SavesTargetDir compares the saved state to this exact string.
        /// </summary>
        readonly string _target = Path.Combine(Path.GetTempPath(), "sodilib-test" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public SODILibInstallerTests()
        {
            Directory.CreateDirectory(_target);
        }

        public void Dispose()
        {
            Directory.Delete(_target, true);
            Registry.CurrentUser.DeleteSubKeyTree(DncPath, false);
            using (RegistryKey sso = Registry.CurrentUser.OpenSubKey(SsoPath, true))
            {
                if (sso != null) sso.DeleteValue("IsSSOEnabled", false);
            }
            Registry.Users.DeleteSubKeyTree(Sid, false);
            Registry.LocalMachine.DeleteSubKeyTree(ProfileList + @"\" + Sid, false);
        }

        static SODILibInstaller Installer(params string[] parameters)
        {
            SODILibInstaller installer = new SODILibInstaller();
            // With a null log file and no arguments the context starts with empty Parameters, and
            // the loop below fills them.
            installer.Context = new InstallContext(null, new string[0]);
            // Arguments are read as name/value pairs: ("DP_TargetDir", dir, "DNC", "1") sets two
            // parameters. An odd count would index past the end.
            for (int i = 0; i < parameters.Length; i += 2)
            {
                installer.Context.Parameters[parameters[i]] = parameters[i + 1];
            }
            return installer;
        }

        static object Value(RegistryKey root, string path, string name)
        {
            using (RegistryKey key = root.OpenSubKey(path))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        /// <summary>examples/InstallerHost as the setup program runs the custom action, with a home (registry) of its own in the target folder.</summary>
        int InstallerHost(params string[] args)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "out", "InstallerHost.exe"))) root = Path.GetDirectoryName(root);
            // Every argument is quoted, and /InstallStateDir is added so the saved state lands in
            // the target folder. For ("rollback") the command line becomes: InstallerHost.exe
            // <library dll> "rollback" "/InstallStateDir=<target>".
            var start = new ProcessStartInfo("mono", "InstallerHost.exe Tortaza.SmartOffice.Client.SODILib.dll " + string.Join(" ", args.Concat(new[] { "/InstallStateDir=" + _target }).Select(a => "\"" + a + "\"")))
                { UseShellExecute = false, WorkingDirectory = Path.Combine(root, "out") };
            // MONO_IOMAP=all has Mono map backslash paths and ignore case in file names.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Pointing HOME at the target moves Mono's file-based registry into the target folder,
            // apart from the test process's own registry.
            start.EnvironmentVariables["HOME"] = _target;
            using (Process process = Process.Start(start))
            {
                // Fails the test if the host has not exited within 60 seconds.
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        /// <summary>A value of that home's HKCU, read from Mono's file for its key.</summary>
        string UserValue(string key, string name)
        {
            // Only the key parts are lowercased. The Run key maps to
            // <target>/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run/values.xml.
            string file = Path.Combine(new[] { _target, ".mono", "registry", "CurrentUser" }.Concat(key.ToLowerInvariant().Split('\\')).Concat(new[] { "values.xml" }).ToArray());
            // Returns the first value element with that name, or null when the file or the name is
            // missing.
            return File.Exists(file) ? XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault() : null;
        }

        [Fact]
        public void InstallerHostRunsInstallAndCommitWithItsParametersThenRollbackAndUninstallWithTheSavedState()
        {
            // Install with DNC=1 should leave a quoted path to SOFileManager.exe under the Common
            // Files folder beneath the target, along with ShowDNC=1.
            Assert.Equal(0, InstallerHost("install", "/DP_TargetDir=" + _target, "/DNC=1"));
            Assert.Equal("\"" + Path.Combine(Path.Combine(_target, @"Tortaza Inc\Common Files\"), "SOFileManager.exe") + "\"", UserValue(RunPath, "SOFileManager"));
            Assert.Equal("1", UserValue(DncPath, "ShowDNC"));

            // Rollback and uninstall run as new processes with no target parameter, so they depend
            // on the state that install saved in the target folder.
            Assert.Equal(0, InstallerHost("rollback"));
            Assert.Null(UserValue(RunPath, "SOFileManager"));
            Assert.Equal(0, InstallerHost("uninstall"));
        }

        [Fact]
        public void Install_SavesTargetDir()
        {
            Hashtable state = new Hashtable();
            Installer("DP_TargetDir", _target).Install(state);

            Assert.Equal(_target, state["TargetDir"]);
        }

        [Fact]
        public void Install_WithoutTargetDir_Fails()
        {
            // ThrowsAny accepts any exception type, because the test only requires that Install
            // fails.
            Assert.ThrowsAny<Exception>(() => Installer().Install(new Hashtable()));
        }

        [Fact]
        public void Commit_WritesRunValueAndCustomParams_UninstallRemovesRunValue()
        {
            Hashtable state = new Hashtable();
            SODILibInstaller installer = Installer("DP_TargetDir", _target, "DNC", "1", "SSO", "true");
            installer.Install(state);

            // Commit writes the Run value, ShowDNC and IsSSOEnabled into HKCU from the parameters
            // given before Install.
            installer.Commit(state);

            Assert.Equal("\"" + Path.Combine(Path.Combine(_target, @"Tortaza Inc\Common Files\"), "SOFileManager.exe") + "\"", Value(Registry.CurrentUser, RunPath, "SOFileManager"));
            Assert.Equal("1", Value(Registry.CurrentUser, DncPath, "ShowDNC"));
            Assert.Equal("true", Value(Registry.CurrentUser, SsoPath, "IsSSOEnabled"));

            installer.Uninstall(state);

            Assert.Null(Value(Registry.CurrentUser, RunPath, "SOFileManager"));
        }

        [Fact]
        public void Commit_WithProfileOfKnownSid_WritesUnderThatUser()
        {
            // This profile entry makes the SID own C:\Users\sodilib. The appData parameter below
            // lies inside that profile, with its backslashes doubled, and the asserts expect
            // ShowDNC under HKU\<SID> instead of HKCU.
            using (RegistryKey profile = Registry.LocalMachine.CreateSubKey(ProfileList + @"\" + Sid))
            {
                profile.SetValue("ProfileImagePath", @"C:\Users\sodilib");
            }
            Hashtable state = new Hashtable();
            SODILibInstaller installer = Installer("DP_TargetDir", _target, "appData", @"C:\\Users\\sodilib\\AppData\\Roaming", "DNC", "0");
            installer.Install(state);

            installer.Commit(state);
            // Rollback clears the HKCU Run value, but the ShowDNC written under the SID's hive is
            // still expected afterwards.
            installer.Rollback(state);

            Assert.Equal("0", Value(Registry.Users, Sid + @"\" + DncPath, "ShowDNC"));
            Assert.Null(Value(Registry.CurrentUser, DncPath, "ShowDNC"));
            Assert.Null(Value(Registry.CurrentUser, RunPath, "SOFileManager"));
        }

        [Fact]
        public void Commit_WithAppDataOutsideProfile_SkipsCustomParams()
        {
            Hashtable state = new Hashtable();
            // D:\Data falls inside no profile, so the custom parameters are written nowhere and
            // HKCU has no ShowDNC.
            SODILibInstaller installer = Installer("DP_TargetDir", _target, "appData", @"D:\Data", "DNC", "1");
            installer.Install(state);

            installer.Commit(state);
            installer.Rollback(state);

            Assert.Null(Value(Registry.CurrentUser, DncPath, "ShowDNC"));
        }
    }
}
