/*
 * Tests the client library's static helpers: the Registry wrapper (Microsoft.Win32 is aliased as
 * Win32 so the two names stay apart), the Xml path helpers, SmartObject and SmartObjectArray
 * serialization, SIRequestStatus parsing, SorcHelper's language file and SBDXOLinkHelper's session
 * check. Each test writes its own registry keys or files and removes them in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
using Xunit;
using Win32 = Microsoft.Win32;

namespace SmartOffice.Tests.ClientLib
{
    /// <summary>
    /// Sharing the ROT collection makes xUnit run these tests one at a time with the other classes
    /// in it, since they all touch the same registry hives and temp folders.
    /// </summary>
    [Collection("ROT")]
    public class ClientLibTests
    {
        [Fact]
        public void RegistryValuesExtensionsAndMimeTypes()
        {
            const string path = @"Software\Tortaza Inc\SODI\ClientLibTests";
            Registry.SetRegValue(Win32.Registry.CurrentUser, path, "Name", "v1", Win32.RegistryValueKind.String);
            Assert.Equal("v1", Registry.GetRegValue(Win32.Registry.CurrentUser, path, "Name"));
            // DeleteRegKey with a value name removes just that value, so the read returns null.
            Registry.DeleteRegKey(Win32.Registry.CurrentUser, path, "Name");
            Assert.Null(Registry.GetRegValue(Win32.Registry.CurrentUser, path, "Name"));

            try
            {
                // The extension is stored lowercased, and its class name is the extension without
                // the dot plus "_auto_file": ".SoTst" gives "sotst_auto_file".
                Registry.RegisterExtn(".SoTst", "SO test file", "/opt/so/SoTest.exe");
                Assert.Equal("sotst_auto_file", Registry.GetRegValue(Win32.Registry.CurrentUser, @"Software\Classes\.sotst", string.Empty));
                string command = (string)Registry.GetRegValue(Win32.Registry.CurrentUser, @"Software\Classes\sotst_auto_file\Shell\Open\Command", string.Empty);
                Assert.Equal("\"/opt/so/SoTest.exe\" \"%1\"", command);

                // Windows shows HKCU\Software\Classes inside HKCR; Mono keeps HKCR apart, so the
                // entries are put there as Windows would show them.
                using (var ext = Win32.Registry.ClassesRoot.CreateSubKey(".sotst"))
                {
                    ext.SetValue(string.Empty, "sotst_auto_file");
                    ext.SetValue("Content Type", "application/x-sotest");
                }
                using (var cmd = Win32.Registry.ClassesRoot.CreateSubKey(@"sotst_auto_file\shell\Open\command"))
                    cmd.SetValue(string.Empty, command);
                using (var mime = Win32.Registry.ClassesRoot.CreateSubKey(@"MIME\Database\Content Type\application/x-sotest"))
                    mime.SetValue("Extension", ".sotst");

                // The lookup ignores the extension's case and returns the command's path without
                // quotes or "%1", lowercased: "/opt/so/SoTest.exe" becomes "/opt/so/sotest.exe".
                Assert.Equal("/opt/so/sotest.exe", Registry.GetRegisteredAppByExtn(".SOTST"));
                Assert.Equal(".sotst", Registry.GetExtnByMIMEType("application/x-sotest"));
                Assert.Equal("application/x-sotest", Registry.GetMIMETypeByExtn(".sotst"));
                // application/rtf resolves to .rtf even though this test writes no entry for it.
                Assert.Equal(".rtf", Registry.GetExtnByMIMEType("application/rtf"));

                // Unregistering takes the extension without a dot, and it removes the HKCU class
                // key checked at the end.
                Registry.UnRegisterExtn("sotst");

                // A .NET class registered with /codebase: mscoree.dll serves it, and CodeBase holds
                // its assembly as a file URL, here one with an escaped space.
                string server = Path.Combine(Path.GetTempPath(), "So Test", "SoTest.dll");
                Directory.CreateDirectory(Path.GetDirectoryName(server));
                File.WriteAllText(server, string.Empty);
                using (var progId = Win32.Registry.ClassesRoot.CreateSubKey(@"SoTest.Server\CLSID"))
                    progId.SetValue(string.Empty, "{5D0E8C9A-1B2F-4C3D-8E7F-6A5B4C3D2E1F}");
                using (var inproc = Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\CLSID\{5D0E8C9A-1B2F-4C3D-8E7F-6A5B4C3D2E1F}\InprocServer32"))
                {
                    inproc.SetValue(string.Empty, "mscoree.dll");
                    // AbsoluteUri escapes the space in "So Test" as %20; GetPathFromProgid goes
                    // from the ProgID to the CLSID and then to InprocServer32, sees mscoree.dll,
                    // and turns CodeBase back into the plain local path.
                    inproc.SetValue("CodeBase", new Uri(server).AbsoluteUri);
                }
                Assert.Equal(server, Registry.GetPathFromProgid("SoTest.Server"));
                Assert.Null(Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\sotst_auto_file"));
            }
            finally
            {
                // false makes each delete quiet when the key is already gone, so cleanup runs
                // fully after an early failure.
                Win32.Registry.ClassesRoot.DeleteSubKeyTree(".sotst", false);
                Win32.Registry.ClassesRoot.DeleteSubKeyTree("SoTest.Server", false);
                Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{5D0E8C9A-1B2F-4C3D-8E7F-6A5B4C3D2E1F}", false);
                Win32.Registry.ClassesRoot.DeleteSubKeyTree("sotst_auto_file", false);
                Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"MIME\Database\Content Type\application/x-sotest", false);
            }
        }

        [Fact]
        public void XmlHelpersReadAndChangeNodes()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<request><header/><search><Contact id=\"Contact.1.2\"><LastName>Doe</LastName><EMail/></Contact></search></request>");

            // Paths are relative to the node passed in, so "search/Contact/LastName" starts below
            // request.
            Assert.Equal("Doe", Xml.GetNodeValue(doc.DocumentElement, "search/Contact/LastName"));
            Assert.Equal("Contact.1.2", Xml.GetAttributeValue(doc.DocumentElement, "search/Contact", "id"));
            Xml.SetNodeValue(doc.DocumentElement, "search/Contact/LastName", "Smith");
            Xml.SetNodeInnerXml(doc.DocumentElement, "header", "<KeepSession/>");
            // After this call the empty EMail is gone while KeepSession, just put into header,
            // stays.
            Xml.RemoveEmptyElements(doc.DocumentElement);

            // GetNodeValue also takes the XML as a string, here the document's OuterXml.
            Assert.Equal("Smith", Xml.GetNodeValue(doc.OuterXml, "search/Contact/LastName"));
            Assert.NotNull(doc.SelectSingleNode("request/header/KeepSession"));
            Assert.Null(doc.SelectSingleNode("request/search/Contact/EMail"));
        }

        [Fact]
        public void SmartObjectAndArrayRoundTripThroughXml()
        {
            var contact = new SmartObject { Name = "Contact", Id = "Contact.1.1" };
            contact.SetAttrValue("LastName", "Doe");
            var office = contact.AddNewSmartObject();
            office.Name = "Office";
            office.SetAttrValue("OfficeName", "Main");
            var phones = new SmartObjectArray("Phones");
            var phone = new SmartObject { Name = "Phone", Id = "Phone.1.1" };
            phone.SetAttrValue("Number", "0100");
            phones.Add(phone);
            contact.AppendSmartObjectArray(phones);

            // The round trip keeps the id, plain attributes, the nested Office object and the
            // Phones array with its item ids.
            SmartObject back = SmartObject.FromXml(contact.ToXml());
            Assert.Equal("Contact.1.1", back.Id);
            Assert.Equal("Doe", back.GetAttrValue("LastName"));
            Assert.Equal("Main", back.GetObjectByName("Office").GetAttrValue("OfficeName"));
            Assert.Equal("0100", back.GetArrayByName("Phones").GetById("Phone.1.1").GetAttrValue("Number"));
            // IsStatusOK holds for an object that was built here with no status set.
            Assert.True(SmartObject.IsStatusOK(back));

            SmartObjectArray array = SmartObjectArray.FromXml(phones.ToXml());
            Assert.Equal(1, array.Count);
            Assert.Equal("0100", array.GetByAttrValue("Number", "0100").GetAttrValue("Number"));
        }

        [Fact]
        public void SIRequestStatusReadsErrorAnswers()
        {
            var status = new SIRequestStatus();
            // An error answer is read from an error element with a code attribute.
            status.ValidateResponse("<response version=\"1.0\"><error code=\"2002\">Login failed</error></response>");
            Assert.Equal(SIRequestStatus.eStatus.Error, status.Status);
            Assert.Equal(2002, status.ErrorCode);
            Assert.Equal("Login failed", status.ErrorText);

            status = new SIRequestStatus();
            // It is also read from separate ErrorCode and ErrorDescription elements.
            status.ValidateResponse("<response><ErrorCode>1001</ErrorCode><ErrorDescription>Unknown</ErrorDescription></response>");
            Assert.Equal(1001, status.ErrorCode);
            Assert.Equal("Unknown", status.ErrorText);

            status = new SIRequestStatus();
            status.ValidateResponse("<response version=\"1.0\"><_status>OK</_status></response>");
            Assert.Equal(SIRequestStatus.eStatus.OK, status.Status);
        }

        [Fact]
        public void SorcHelperReadsTheLanguageFile()
        {
            // Without Office the file is looked up under Common Files (x86), which Mono leaves empty,
            // so the relative folder "Tortaza Inc" of the current directory is used.
            string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
            string dir = Path.Combine(root, "Tortaza Inc");
            // The file name uses the culture's three-letter ISO language, so an English culture
            // reads ezres_eng.xml.
            string lang = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.LCID).ThreeLetterISOLanguageName;
            string file = Path.Combine(dir, "ezres_" + lang + ".xml");
            Directory.CreateDirectory(dir);
            // Group 901 holds MSG_HELLO twice and group 902 holds MSG_OTHER, which checks both
            // duplicate handling and group scoping.
            File.WriteAllText(file, "<EzStr><group id=\"901\"><item id=\"MSG_HELLO\">Hello</item><item id=\"MSG_HELLO\">Again</item></group><group id=\"902\"><item id=\"MSG_OTHER\">Other</item></group></EzStr>");
            try
            {
                var sorc = new SorcHelper(901, "10.2.0");
                // Only group 901 is read: the first MSG_HELLO wins, and an id from another group
                // yields an empty string.
                Assert.Equal("Hello", sorc.GetStrByResourceId("MSG_HELLO"));
                Assert.Equal(string.Empty, sorc.GetStrByResourceId("MSG_OTHER"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CheckSessionWithoutSessionIsFalseAndLogged()
        {
            string log = LogWriterFactory.GetLogWriter("").LogFilePath;
            // The log's length before the call marks where this test's lines begin; it is 0 when
            // there is no log yet.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            Assert.False(new SBDXOLinkHelper("ClientLibTests").CheckSession());

            string text;
            // FileShare.ReadWrite lets the log be read while its writer may still hold it open,
            // and reading starts at the saved length.
            using (var fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs))
            {
                fs.Seek(before, SeekOrigin.Begin);
                text = reader.ReadToEnd();
            }
            Assert.Contains("SmartBridgeDXOLink not found in ROT.", text);
        }
    }
}
