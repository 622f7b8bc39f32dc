/*
 * Loads the Connect add-in into an Outlook application object and opens compose windows addressed
 * the way the add-in expects. It checks how the add-in fills those windows from an export file,
 * and how it reports a batch folder it cannot send. Each test gets a new application, add-in and
 * temp folder; the constructor connects the add-in, and Dispose shuts it down and removes the
 * folder. Compose carries the export path inside a Base64 To line, and displaying the mail is what
 * lets the add-in act on it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Tortaza.SmartOffice.Client.SmartBinderOLPlugin;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SmartOffice.Tests.SmartBinderOL
{
    /// <summary>
    /// The Outlook correspondence add-in (010) in the Outlook stand-in, given what SmartBinder's
    /// SmartMailer (008) hands to Outlook: a new mail whose To is the Base64 of
    /// "&lt;post&gt;&lt;clsid&gt;..&lt;/clsid&gt;&lt;path&gt;..&lt;/path&gt;&lt;/post&gt;".
    /// </summary>
    public class SmartBinderOLPluginTests : IDisposable
    {
        /// <summary>
        /// Class id written both into the To payload and into the export file's clsid element.
        /// </summary>
        const string CLSID = "B5D9EAF6-BF6C-49F2-A462-13D475FC7FA0";
        readonly Outlook.Application _app = new Outlook.Application();
        readonly Connect _connect = new Connect();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sbol_" + Guid.NewGuid().ToString("N"));

        public SmartBinderOLPluginTests()
        {
            Directory.CreateDirectory(_dir);
            MethodInfo connection = typeof(Connect).GetMethod("OnConnection");
            // OnConnection's second parameter is an enum. Its type is taken from the method itself
            // and 1 is boxed into it, so the argument has the exact declared type without naming
            // the enum.
            connection.Invoke(_connect, new object[] { _app, Enum.ToObject(connection.GetParameters()[1].ParameterType, 1), null, new object[0] });
        }

        public void Dispose()
        {
            Array custom = new object[0];
            // OnBeginShutdown takes its array by ref, hence the local variable.
            _connect.OnBeginShutdown(ref custom);
            Directory.Delete(_dir, true);
        }

        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        Outlook.MailItem Compose(string path)
        {
            var mail = (Outlook.MailItem)_app.CreateItem(Outlook.OlItemType.olMailItem);
            // The whole post element, wrapped in double quotes, is Base64-encoded into To; its
            // path points the add-in at the export file that holds the mail's fields.
            mail.To = B64("\"<post><clsid>" + CLSID + "</clsid><path>" + path + "</path></post>\"");
            // By the time Display returns, the add-in has already replaced the fields that the
            // tests read.
            mail.Display();
            return mail;
        }

        [Fact]
        public void ComposeWindowIsFilledFromTheExportFile()
        {
            string letter = Path.Combine(_dir, "letter.txt");
            File.WriteAllText(letter, "Welcome letter");
            string export = Path.Combine(_dir, "export.xml");
            File.WriteAllText(export, "<mail>" + B64("<from>john.doe@example.com</from><to>ann.smith@example.com</to><cc>broker@example.com</cc><bcc></bcc><reply></reply>"
                + "<subject>" + B64("Welcome") + "</subject><body>" + B64("<p>Dear Ann</p>") + "</body><bodyformat>2</bodyformat>"
                + "<attach>" + B64(letter + ";") + "</attach><clsid>" + CLSID + "</clsid>") + "</mail>");

            Outlook.MailItem mail = Compose(export);

            Assert.Equal("ann.smith@example.com", mail.To);
            Assert.Equal("broker@example.com", mail.CC);
            Assert.Equal("Welcome", mail.Subject);
            // The export's from value becomes the on-behalf-of sender.
            Assert.Equal("john.doe@example.com", mail.SentOnBehalfOfName);
            Assert.Equal("<p>Dear Ann</p>", mail.HTMLBody);
            // Attachments is 1-based, as Outlook collections are.
            Assert.Equal("letter.txt", mail.Attachments[1].FileName);
        }

        [Fact]
        public void PlainTextExportFileKeepsThePlainBodyWithItsLineBreaks()
        {
            string export = Path.Combine(_dir, "export.xml");
            File.WriteAllText(export, "<mail>" + B64("<from>john.doe@example.com</from><to>ann.smith@example.com</to><cc></cc><bcc></bcc><reply></reply>"
                + "<subject>" + B64("Log") + "</subject><body>" + B64("Dear Ann,\r\n\r\n  the log is attached.") + "</body><bodyformat>1</bodyformat>"
                + "<attach></attach><clsid>" + CLSID + "</clsid>") + "</mail>");

            Outlook.MailItem mail = Compose(export);

            Assert.Equal(Outlook.OlBodyFormat.olFormatPlain, mail.BodyFormat);
            // The body keeps its CRLF pairs and leading spaces unchanged.
            Assert.Equal("Dear Ann,\r\n\r\n  the log is attached.", mail.Body);
        }

        [Fact]
        public void BatchFolderThatCannotBeSentIsListedInUnprocessedEmails()
        {
            File.WriteAllText(Path.Combine(_dir, "ann.eml"), "From: john.doe@example.com\r\nTo: ann.smith@example.com\r\nSubject: Welcome\r\n\r\nHello\r\n");

            // The mail library refuses to work without its licence (the stand-in grants none).
            _connect.StartMailProcess(_dir);

            // The folder holding the .eml gets an UnprocessedEmails.txt, and Sent Items stays
            // empty.
            Assert.True(File.Exists(Path.Combine(_dir, "UnprocessedEmails.txt")));
            Assert.Equal(0, _app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Count);
        }
    }
}
