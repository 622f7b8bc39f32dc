/*
 * Tests the viewer's Program.ProcessArguments through reflection. It takes an optional switch and
 * a param file path, and stores the parsed ids and flags in static fields that the tests read back
 * by name. Because these fields are static, each call builds on the state the previous call left,
 * which is what the second test checks. The last test round-trips one file through ZipHelper's
 * MakeZip, GetFileCount and UnZip.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
using Form_Main = Tortaza.SmartOffice.Client.SmartDocumentViewer.Form_Main;
using ZipHelper = Tortaza.SmartOffice.Client.SmartDocumentViewer.ZipHelper;

namespace SmartOffice.Tests.SmartDocumentViewer
{
    /// <summary>
    /// SmartDocumentViewer (016): its command line (/svc, /exit, param.xml) and the zip handling of
    /// compressed documents.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Program is fetched by its full name from the assembly that holds Form_Main, so that its
        /// non-public static fields and methods can be reached.
        /// </summary>
        static readonly Type ProgramType = typeof(Form_Main).Assembly.GetType("Tortaza.SmartOffice.Client.SmartDocumentViewer.Program");

        static object Field(string name) => ProgramType.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// The params array is wrapped in a new object array so the whole string array goes to
        /// ProcessArguments as its one parameter.
        /// </summary>
        static void Arguments(params string[] args) =>
            ProgramType.GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });

        [Fact]
        public void ParamFileGivesIdsAndSwitchesGiveServiceMode()
        {
            string param = Path.GetTempFileName();
            // Ids are built from the attributes: officeId 1 with imageId 7 gives Image.1.7, and
            // officeId 1 with linkId 3 gives 1.3. readOnly 1 sets _Readonly.
            File.WriteAllText(param, "<image officeId=\"1\" imageId=\"7\" linkId=\"3\" readOnly=\"1\" ezmailattachId=\"\"/>");
            Arguments("/svc", param);
            Assert.True((bool)Field("_StartService"));
            Assert.Equal("Image.1.7", Field("_ImageId"));
            Assert.Equal("1.3", Field("_LinkId"));
            Assert.True((bool)Field("_Readonly"));

            // The ezmail element uses lower-case officeid and ezmailid, and 1 with 9 gives
            // EZMail.1.9.
            File.WriteAllText(param, "<ezmail officeid=\"1\" ezmailid=\"9\"/>");
            Arguments("/exit", param);
            Assert.True((bool)Field("_EndService"));
            // /exit sets _EndService and clears the _StartService flag that the previous /svc call
            // left on.
            Assert.False((bool)Field("_StartService"));
            Assert.Equal("EZMail.1.9", Field("_EzmailId"));
        }

        [Fact]
        public void ALaterRequestOfTheOtherKindDropsTheEarlierIds()
        {
            string param = Path.GetTempFileName();
            File.WriteAllText(param, "<ezmail officeid=\"1\" ezmailid=\"9\"/>");
            Arguments(param);
            File.WriteAllText(param, "<image officeId=\"1\" imageId=\"7\"/>");
            // An image request that follows an ezmail request clears _EzmailId.
            Arguments(param);
            Assert.Equal("Image.1.7", Field("_ImageId"));
            Assert.Null(Field("_EzmailId"));

            File.WriteAllText(param, "<image officeId=\"1\" imageId=\"7\" linkId=\"3\" readOnly=\"1\"/>");
            Arguments(param);
            File.WriteAllText(param, "<ezmail officeid=\"1\" ezmailid=\"9\"/>");
            // An ezmail request that follows an image request with linkId and readOnly clears
            // _ImageId and _LinkId and resets _Readonly to false.
            Arguments(param);
            Assert.Equal("EZMail.1.9", Field("_EzmailId"));
            Assert.Null(Field("_ImageId"));
            Assert.Null(Field("_LinkId"));
            Assert.False((bool)Field("_Readonly"));
        }

        [Fact]
        public void SingleFileZipRoundTrips()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string doc = Path.Combine(dir, "report.txt");
            File.WriteAllText(doc, "report");

            // MakeZip returns the path of the archive it builds from the one document, and
            // GetFileCount on that archive must give 1.
            string zip = new ZipHelper().MakeZip(doc);
            Assert.Equal(1, new ZipHelper().GetFileCount(zip));
            // UnZip returns the folder it extracted into, where the file keeps its name and text.
            string folder = new ZipHelper().UnZip(zip);
            Assert.Equal("report", File.ReadAllText(Path.Combine(folder, "report.txt")));
        }
    }
}
