/*
 * Tests the install and removal of the sync program through Instance, using real folders and the
 * current user's registry. The constructor builds a setup folder holding an exe and
 * data/settings.xml. InstallSync9 copies it to the local application data target and writes a
 * value under the Run node. xUnit creates a fresh instance for each test and calls Dispose after
 * it, so each test runs an uninstall and deletes the setup folder when it ends.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SODI;
using Xunit;

namespace SmartOffice.Tests.SODI
{
    public class SODITests : IDisposable
    {
        // Instance takes its setup folder from the location of NordaVik.dll.
        readonly string _setup = Path.Combine(Path.GetDirectoryName(typeof(Instance).Assembly.Location), Constants.SMARTLINK9_FOLDER_NAME);
        /// <summary>
        /// The tests check this target for copied files and expect it to be gone after an
        /// uninstall.
        /// </summary>
        readonly string _target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Constants.DIR_SOS9_INSTALLATION_PATH);

        public SODITests()
        {
            Directory.CreateDirectory(Path.Combine(_setup, "data"));
            File.WriteAllText(Path.Combine(_setup, "SOSync9Test.exe"), "exe");
            File.WriteAllText(Path.Combine(_setup, "data", "settings.xml"), "<settings/>");
        }

        public void Dispose()
        {
            new Instance().UnInstallSync9();
            Directory.Delete(_setup, true);
        }

        /// <summary>
        /// Returns null both when the Run node is absent and when it lacks the value, so one
        /// Assert.Null covers either case.
        /// </summary>
        static object RunValue()
        {
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(Constants.regPath_SORunNode))
            {
                return run == null ? null : run.GetValue(Constants.SMARTLINK9_FOLDER_NAME);
            }
        }

        [Fact]
        public void InstallSync9_CopiesFilesAndAddsRunValue()
        {
            new Instance().InstallSync9();

            Assert.True(File.Exists(Path.Combine(_target, "data", "settings.xml")));
            // The value ends in a closing quote, so the exe path is written wrapped in quotes.
            Assert.EndsWith("SOSync9Test.exe\"", (string)RunValue());
        }

        [Fact]
        public void UnInstallSync9_RemovesFilesRunValueAndProfile()
        {
            new Instance().InstallSync9();
            // The test itself creates this roaming profile folder, to show that uninstall removes
            // it.
            string profile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_SMARTLINK9_PROFILE);
            Directory.CreateDirectory(profile);

            new Instance().UnInstallSync9();

            Assert.False(Directory.Exists(_target));
            Assert.False(Directory.Exists(profile));
            Assert.Null(RunValue());
        }

        [Fact]
        public void InstallSync9_WithoutSetupFolder_InstallsNothingAndDoesNotThrow()
        {
            // The setup folder is removed to force the missing-setup case.
            Directory.Delete(_setup, true);
            new Instance().InstallSync9();
            // The setup folder is recreated empty so that Directory.Delete in Dispose still finds
            // it.
            Directory.CreateDirectory(_setup);

            Assert.False(Directory.Exists(_target));
            Assert.Null(RunValue());
        }

        [Fact]
        public void TelemetryConfig_MapsEventIdsAndHasNoKey()
        {
            ConfigHelper config = ConfigHelper.Instance;

            Assert.True(config.LoadSuccess);
            // The production instrumentation key loads as an empty string while the event map
            // still loads.
            Assert.Equal("", config.InstrumentationKeyProd);
            Assert.True(config.TelemetryEventMap.ContainsKey(TelemetryConstants.INSTALLED_ID));
            Assert.True(config.TelemetryEventMap.ContainsKey(TelemetryConstants.UNINSTALLED_ID));
        }
    }
}
