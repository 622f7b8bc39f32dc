using System;
using System.IO;
using System.Reflection;
using Tortaza.SmartOffice.Client.SmartDocumentBridge;
using Xunit;

namespace SmartOffice.Tests.SmartDocumentBridge
{
    /// <summary>
    /// SmartDocumentBridge (015): reading a .sodoc file and handing its element on in a param file.
    /// </summary>
    public class SmartDocumentBridgeTests
    {
        static readonly Type ProgramType = typeof(Instance).Assembly.GetType("Tortaza.SmartOffice.Client.SmartDocumentBridge.Program");

        static object Call(string name, params object[] args) =>
            ProgramType.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        static object Field(string name) =>
            ProgramType.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        static string SodocFile(string ext, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void SodocElementGoesToParamFileAndUploadIsRecognised()
        {
            string image = SodocFile(".sodoc", "<sodoc><image uid=\"User.1.1\" officeId=\"1\" imageId=\"1\" currentcontact=\"null\" currentcontext=\"Contact.1.2\"/></sodoc>");
            Assert.True((bool)Call("ProcessArguments", (object)new[] { image }));
            Assert.Equal("User.1.1", Field("_UserID"));
            Assert.False((bool)Field("_IsFileUpload"));
            string param = (string)Call("CreateParamFile");
            string written = File.ReadAllText(param);
            Assert.Contains("currentcontact=\"\"", written);
            Assert.Contains("currentcontext=\"Contact.1.2\"", written);

            string upload = SodocFile(".sodoc", "<sodoc><upload uid=\"User.1.1\" file=\"a.txt\"/></sodoc>");
            Assert.True((bool)Call("ProcessArguments", (object)new[] { upload }));
            Assert.True((bool)Field("_IsFileUpload"));

            // Only *.sodoc files are read.
            Assert.False((bool)Call("ProcessArguments", (object)new[] { SodocFile(".xml", "<sodoc><image uid=\"1\"/></sodoc>") }));
        }

        [Fact]
        public void InstanceWritesTheScriptsXmlAsParamFile()
        {
            // Open's first step (its second starts SmartDocumentViewer.exe, left out here).
            string xml = "<image officeId=\"1\" imageId=\"" + Guid.NewGuid().ToString("N") + "\"/>";
            string param = (string)typeof(Instance).GetMethod("CreateParamFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Instance(), new object[] { xml });
            Assert.Equal(xml, File.ReadAllText(param));
        }
    }
}
