/*
 * Tests how EzSorc loads strings by group id from a per-language XML file. The first test writes
 * an ezres file through a "Language" SOVersionScope and then reads from it. The second points
 * InitEx at a name that does not exist. The ROT collection runs these tests one at a time with the
 * other ROT tests.
 */
using System;
using System.Globalization;
using System.Threading;
using SmartOffice.Tests.SOCache;
using Tortaza.SmartOffice.Client.LanguageApi;
using Xunit;

namespace SmartOffice.Tests.LanguageApi
{
    [Collection("ROT")]
    public class EzSorcTests
    {
        [Fact]
        public void InitReadsTheStringsOfTheInstalledVersion()
        {
            using (var language = new SOVersionScope("Language"))
            {
                // The file name comes from the current culture, so an en-US thread reads
                // ezres_eng.xml.
                string lang = new CultureInfo(Thread.CurrentThread.CurrentCulture.LCID).ThreeLetterISOLanguageName;
                language.Write("ezres_" + lang + ".xml", "<EzStr><group id=\"901\"><item id=\"MSG_HELLO\">Hello</item><item id=\"MSG_HELLO\">Again</item></group>"
                    + "<group id=\"902\"><item id=\"MSG_OTHER\">Other</item></group></EzStr>");

                var sorc = new EzSorc();
                // Init(901) loads only group 901. MSG_HELLO appears twice there and the first,
                // "Hello", wins. MSG_OTHER belongs to group 902 and returns an empty string.
                Assert.Equal((int)EzSorc.eSORC_ERROR.SUCCESS, sorc.Init(901));
                Assert.Equal("Hello", sorc.GetStrByResourceId("MSG_HELLO"));
                Assert.Equal(string.Empty, sorc.GetStrByResourceId("MSG_OTHER"));
                // Group 903 is not in the file, so Init reports FAIL.
                Assert.Equal((int)EzSorc.eSORC_ERROR.FAIL, sorc.Init(903));
            }
        }

        [Fact]
        public void MissingFileFailsWithTheDownloadMessage()
        {
            var sorc = new EzSorc();
            Assert.Equal((int)EzSorc.eSORC_ERROR.FAIL, sorc.InitEx(901, "missing-" + Guid.NewGuid().ToString("N")));
            // After a failure, GetLastError returns the download message.
            Assert.Equal("Please DownLoad Language Specific ezres Xml File From Our WebSite", sorc.GetLastError());
        }
    }
}
