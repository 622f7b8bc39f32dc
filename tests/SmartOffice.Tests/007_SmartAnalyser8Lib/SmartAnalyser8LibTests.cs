/*
 * Checks that Instance reads the IE version and the Office bitness from the registry values the
 * test writes.
 */
using System;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartAnalyser8Lib;
using Xunit;

namespace SmartOffice.Tests.SmartAnalyser8
{
    [Collection("Office registry")]
    public class SmartAnalyser8LibTests
    {
        [Fact]
        public void OfficeBitnessAndIEVersionFromTheRegistry()
        {
            const string ie = @"Software\Microsoft\Internet Explorer";
            const string outlook = @"Software\Microsoft\Office\16.0\Outlook";
            var instance = new Instance();
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(ie))
                {
                    key.SetValue("Version", "9.11.9600.0");
                    key.SetValue("svcVersion", "11.0.9600.17843");
                }
                // Version starts with 9 but svcVersion with 11, and 11 is expected, so svcVersion
                // takes priority.
                Assert.Equal(11, instance.GetIEVersion());

                using (var key = Registry.ClassesRoot.CreateSubKey(@"Outlook.Application\CurVer"))
                    key.SetValue(string.Empty, "Outlook.Application.16");
                using (var key = Registry.LocalMachine.CreateSubKey(outlook))
                    key.SetValue("Bitness", "x64");
                // With CurVer at 16 and Bitness x64, the answer follows the operating system: it
                // is true only on a 64-bit one.
                Assert.Equal(Environment.Is64BitOperatingSystem, instance.HasOffice64());

                using (var key = Registry.LocalMachine.CreateSubKey(outlook))
                    key.SetValue("Bitness", "x86");
                Assert.False(instance.HasOffice64());
            }
            finally
            {
                // Deletes the three key trees outright; false keeps an already missing tree from
                // throwing.
                Registry.LocalMachine.DeleteSubKeyTree(ie, false);
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\16.0", false);
                Registry.ClassesRoot.DeleteSubKeyTree("Outlook.Application", false);
            }
        }
    }
}
