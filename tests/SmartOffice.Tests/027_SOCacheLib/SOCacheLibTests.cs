/*
 * Tests the cache reader against XML files it reads from a per-version folder under the user's
 * application data. SOVersionScope points the HKCU SOVersion value at a fresh random version and
 * creates an empty folder for it. Each test writes only the files it needs, so the reader finds
 * nothing else. Dispose puts the previous value back and removes the folder. The tests check the
 * reader's answers and, through SBDXOLinkHelper, the client library's fallback to the same cache.
 * They cover the -1 answers for absent files and a rights reload after a newer download time.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SOCacheLib;
using Xunit;
using SOClient = Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace SmartOffice.Tests.SOCache
{
    /// <summary>Sets HKCU SODI\SOVersion to a version of its own, with an empty cache folder for it.</summary>
    public sealed class SOVersionScope : IDisposable
    {
        const string SODI = @"Software\Tortaza Inc\SODI";
        readonly object _previous;
        /// <summary>
        /// "T" plus eight hex digits of a new GUID, so each scope's version and folder are new.
        /// </summary>
        public readonly string Version = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SOVersionScope(params string[] folder)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(SODI))
            {
                // The earlier value, or null when there was none, is kept so Dispose can restore
                // the key exactly.
                _previous = key.GetValue("SOVersion");
                key.SetValue("SOVersion", Version);
            }
            // The params segments are joined into one path, giving application data, the vendor
            // folder, the segments and then the version.
            Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc", Path.Combine(folder), Version);
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; }

        public void Write(string name, string xml) => File.WriteAllText(Path.Combine(Folder, name), xml);

        public void Dispose()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(SODI))
            {
                // DeleteValue with false does not throw when the value is already absent.
                if (_previous == null) key.DeleteValue("SOVersion", false);
                else key.SetValue("SOVersion", _previous);
            }
            Directory.Delete(Folder, true);
        }
    }

    [Collection("ROT")]
    public class SOCacheLibTests
    {
        [Fact]
        public void EachReaderAnswersFromItsCacheFile()
        {
            using (var cache = new SOVersionScope("SmartBridgeDXOCache"))
            {
                // GetSOConfig takes a dotted path under devcpp and answers one element named after
                // the full dotted path, as asserted below.
                cache.Write("config.xml", "<return><devcpp><tracking><functionlevelloging>1</functionlevelloging></tracking><sodownloads><old/></sodownloads></devcpp></return>");
                cache.Write("sodownloads.xml", "<return><devcpp.sodownloads><file name=\"a.msi\"/></devcpp.sodownloads></return>");
                cache.Write("userrights.xml", "<return><user_rights><module><ModuleID>1</ModuleID><CanAdd>1</CanAdd><CanUpdate>true</CanUpdate><CanDelete>0</CanDelete><CanRunReport>1</CanRunReport></module></user_rights></return>");
                // The empty entry between the two commas is dropped when the roles are read back.
                cache.Write("userroles.xml", "<return><user_roles>AG1,,AG2</user_roles></return>");
                cache.Write("lookups.xml", "<return><lookups><lookup id=\"CLT0412CD\"><value index=\"P\">Prospect</value><value index=\"C\">Client</value><value index=\"T\">Terminated</value></lookup></lookups></return>");
                cache.Write("lookuprelations.xml", "<return><lookup_relations><relation id=\"CLT0412CD\"><parent index=\"AUTH\" exclude=\"0\"><value index=\"P\"><xml_txt>Prospect</xml_txt></value></parent></relation></lookup_relations></return>");
                cache.Write("catalogs.xml", "<return><catalogs><Contact><prop name=\"LastName\"/></Contact></catalogs></return>");
                cache.Write("licenses.xml", "<return><user_licenses>SOAG0,SOAG1</user_licenses></return>");

                var instance = new Instance();
                Assert.Equal("<return><devcpp.tracking.functionlevelloging>1</devcpp.tracking.functionlevelloging></return>", instance.GetSOConfig("tracking.functionlevelloging"));
                Assert.Equal("<return><devcpp.sodownloads><file name=\"a.msi\" /></devcpp.sodownloads></return>", instance.GetSOConfig("sodownloads"));

                Assert.StartsWith("<user_rights>", instance.GetUserRights());
                // CanAdd "1" and CanUpdate "true" both count as granted, while CanDelete "0" does
                // not.
                Assert.Equal(1, instance.HasAddRight("1"));
                Assert.Equal(1, instance.HasModifyRight("1"));
                Assert.Equal(0, instance.HasDeleteRight("1"));
                // Module 9 is not listed: the add right answers 0, while the report right still
                // answers 1.
                Assert.Equal(0, instance.HasAddRight("9"));
                Assert.Equal(1, instance.HasRunReportRight("9"));

                Assert.Equal("AG1,AG2", instance.GetUserRoles());
                Assert.Equal(1, instance.HasUserRole("AG2"));
                Assert.Equal(0, instance.HasUserRole("AG3"));

                Assert.Contains("Terminated", instance.GetLookup("CLT0412CD"));
                // Only values under the AUTH parent come back, so Prospect is present and Client
                // is not.
                string related = instance.GetLookupRelation("CLT0412CD", "AUTH");
                Assert.Contains("Prospect", related);
                Assert.DoesNotContain("Client", related);

                Assert.Contains("LastName", instance.GetCatalog("Contact"));
                // A catalog missing from the file answers an empty string.
                Assert.Equal(string.Empty, instance.GetCatalog("Policy"));

                Assert.Equal(1, instance.HasUserLicense("SOAG1"));
                Assert.Equal(0, instance.HasUserLicense("SOAG9"));

                // SmartOfficeClientLib falls back to this cache when no session is in the ROT.
                var helper = new SOClient.SBDXOLinkHelper("SOCacheLibTests");
                Assert.True(helper.HasUserLicense("SOAG1"));
                Assert.False(helper.HasUserLicense("SOAG9"));
                Assert.True(helper.HasUserRole("AG1"));
                Assert.Equal(instance.GetSOConfig("tracking.functionlevelloging"), helper.GetSOConfigInfo("tracking.functionlevelloging"));
                Assert.Equal(related, helper.GetLookupRelation("CLT0412CD", "AUTH"));
            }
        }

        [Fact]
        public void ANewerRightsFileRevokesTheRightsOfAModuleItNoLongerLists()
        {
            using (var cache = new SOVersionScope("SmartBridgeDXOCache"))
            {
                // Per-version key under SODI that holds the download time; finally removes it
                // whatever happens.
                string downloads = @"Software\Tortaza Inc\SODI\" + cache.Version;
                try
                {
                    cache.Write("userrights.xml", "<return><user_rights>"
                        + "<module><ModuleID>1</ModuleID><CanAdd>1</CanAdd><CanUpdate>1</CanUpdate><CanDelete>1</CanDelete><CanRunReport>1</CanRunReport></module>"
                        + "<module><ModuleID>2</ModuleID><CanAdd>1</CanAdd><CanUpdate>1</CanUpdate><CanDelete>1</CanDelete><CanRunReport>1</CanRunReport></module>"
                        + "</user_rights></return>");
                    var instance = new Instance();
                    Assert.Equal(1, instance.HasDeleteRight("2"));

                    // SOUpdater writes the new file and then the download time.
                    cache.Write("userrights.xml", "<return><user_rights>"
                        + "<module><ModuleID>1</ModuleID><CanAdd>1</CanAdd><CanUpdate>1</CanUpdate><CanDelete>1</CanDelete><CanRunReport>1</CanRunReport></module>"
                        + "</user_rights></return>");
                    // A download time one minute ahead marks the cache as newer than what the
                    // instance read, so its next rights query rereads userrights.xml.
                    using (var key = Registry.CurrentUser.CreateSubKey(downloads))
                        key.SetValue("LastCacheDownloadTime", DateTime.Now.AddMinutes(1).ToString());

                    // Module 2 is no longer listed, so its delete right drops to 0, while module 1
                    // keeps its right.
                    Assert.Equal(0, instance.HasDeleteRight("2"));
                    Assert.Equal(1, instance.HasDeleteRight("1"));
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(downloads, false);
                }
            }
        }

        [Fact]
        public void MissingCacheFilesAnswerMinusOne()
        {
            // The scope's folder stays empty, so every cache file is missing.
            using (new SOVersionScope("SmartBridgeDXOCache"))
            {
                var instance = new Instance();
                // For a missing file, numeric queries answer -1 and string queries an empty
                // string.
                Assert.Equal(-1, instance.HasUserRole("AG1"));
                Assert.Equal(-1, instance.HasUserLicense("SOAG0"));
                Assert.Equal(-1, instance.HasAddRight("1"));
                Assert.Equal(string.Empty, instance.GetSOConfig("tracking.functionlevelloging"));
                Assert.Equal(string.Empty, instance.GetLookup("CLT0412CD"));

                // An unknown licence answer grants no licence.
                Assert.False(new SOClient.SBDXOLinkHelper("SOCacheLibTests").HasUserLicense("SOAG0"));
            }
        }
    }
}
