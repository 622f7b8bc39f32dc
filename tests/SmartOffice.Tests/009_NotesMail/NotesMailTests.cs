/*
 * Runs NotesMail's sign-in, signature and send paths against a per-test copy of a sample mail data
 * folder. The constructor copies the data and clears the saved password, and Dispose undoes both,
 * so each test starts signed out with fresh data. A test either stores an encrypted password with
 * SavePassword, which skips the password dialog, or answers that dialog with AnswerPasswordDialog.
 * The mail to send is described by ExportFile, which writes a Base64-wrapped XML file. Results are
 * read back from the mail.box folder and from the user's mail file in the copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
using Xunit;
using Registry = Microsoft.Win32.Registry;

namespace SmartOffice.Tests.NotesMailLib
{
    /// <summary>
    /// 009 NotesMail against the Lotus Notes stand-in (stubs/Notes) on a copy of its sample data
    /// (user password "notes-pass"), as 008's SmartMailer calls it with its export file.
    /// </summary>
    public class NotesMailTests : IDisposable
    {
        /// <summary>
        /// Per-user key where the encrypted password is kept under the value LNPWD.
        /// </summary>
        const string RegPath = @"SOFTWARE\Tortaza Inc\SmartOffice Binder";
        /// <summary>
        /// A unique folder for each test instance, since xUnit builds a new instance for every
        /// test.
        /// </summary>
        readonly string _notes = Path.Combine(Path.GetTempPath(), "notes-" + Guid.NewGuid().ToString("N"));

        public NotesMailTests()
        {
            // Walks up from the test binaries until it reaches a folder that holds
            // stubs/Notes/data.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "Notes", "data"))) dir = Path.GetDirectoryName(dir);
            string src = Path.Combine(dir, "stubs", "Notes", "data");
            foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                // Substring(src.Length + 1) drops the source folder and its separator, so a file
                // at <src>\mail\a.nsf is copied to <copy>\mail\a.nsf.
                string to = Path.Combine(_notes, f.Substring(src.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            // Directs the mail code at the copy; the tests later look for its output inside that
            // folder.
            Environment.SetEnvironmentVariable("NOTES_STANDIN_DIR", _notes);
            // Any saved password is removed, so a test that wants one has to call SavePassword.
            Registry.CurrentUser.CreateSubKey(RegPath).DeleteValue("LNPWD", false);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NOTES_STANDIN_DIR", null);
            // CreateSubKey opens the key if it exists and creates it otherwise, so the delete
            // never runs on a null key.
            Registry.CurrentUser.CreateSubKey(RegPath).DeleteValue("LNPWD", false);
            Directory.Delete(_notes, true);
        }

        /// <summary>
        /// UTF-8 bytes, then Base64: the encoding that each field of the export file uses.
        /// </summary>
        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        /// <summary>The export file as 008's SmartMailer.CreateExportFile writes it.</summary>
        string ExportFile(params string[] attachments)
        {
            // Subject, body and attachment list are each Base64 inside the XML, and the whole XML
            // is Base64 again inside <mail>. Each attachment path is followed by ';', so paths a
            // and b give "a;b;", and no paths give an empty string.
            string inner = "<from>John Doe &lt;jdoe@main.example&gt; (jdoe@main.example);</from><to>ann.lee@client.example;</to><cc>bob@client.example;</cc><bcc></bcc><reply></reply>"
                + "<subject>" + B64("Your policy documents") + "</subject><body>" + B64("<p>Dear Ann,<br/>attached.</p>") + "</body><bodyformat>2</bodyformat>"
                + "<attach>" + B64(string.Concat(attachments.Select(a => a + ";"))) + "</attach><clsid></clsid>";
            string path = Path.Combine(_notes, "export.xml");
            File.WriteAllText(path, "<mail>" + B64(inner) + "</mail>");
            return path;
        }

        /// <summary>
        /// Stores the password as the sign-in test later finds it saved: encrypted with Encryption,
        /// under LNPWD.
        /// </summary>
        static void SavePassword(string password) =>
            Registry.CurrentUser.CreateSubKey(RegPath).SetValue("LNPWD", new Encryption().Encrypt(password));

        /// <summary>Types each password into the password dialog in turn and presses OK.</summary>
        static Timer AnswerPasswordDialog(params string[] passwords)
        {
            int next = 0;
            // A WinForms timer ticks on the UI thread's message loop, so it keeps running while
            // the password dialog's modal loop is up.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<FormPassword>().FirstOrDefault(f => f.Visible);
                // Ticks with no visible dialog do nothing; once every password is used, any later
                // dialog is left alone.
                if (form == null || next >= passwords.Length) return;
                form.Controls.Find("txtPassword", true)[0].Text = passwords[next++];
                ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void SignInAsksForThePasswordUntilNotesTakesItThenSavesItAndReadsTheSignature()
        {
            // The first password is rejected, so the dialog has to come back and take the second
            // one before GetSignature returns.
            using (AnswerPasswordDialog("wrong-pass", "notes-pass"))
                Assert.Equal("John Doe, Main office", new NotesMail().GetSignature());

            string saved = (string)Registry.CurrentUser.OpenSubKey(RegPath).GetValue("LNPWD");
            Assert.Equal("notes-pass", new Encryption().Decrypt(saved));
            // A new instance finds the saved password and signs in without a dialog; no timer is
            // running to answer one.
            Assert.True(new NotesMail().Initialize());   // the saved password: no dialog
        }

        [Fact]
        public void SendMailPutsTheMemoWithRecipientsHtmlBodyAndAttachmentsIntoTheMailBox()
        {
            SavePassword("notes-pass");
            string attachment = Path.Combine(_notes, "schedule.txt");
            File.WriteAllText(attachment, "Policy schedule");

            // false asks for a real send; the compose test below passes true instead.
            Assert.True(new NotesMail().SendMail(ExportFile(attachment), false));

            // Single asserts that exactly one message was written to mail.box.
            string eml = File.ReadAllText(Directory.GetFiles(Path.Combine(_notes, "mail.box")).Single());
            Assert.Contains("To: ann.lee@client.example", eml);
            Assert.Contains("Cc: bob@client.example", eml);
            Assert.Contains("From: jdoe@main.example", eml);
            Assert.Contains("Subject: Your policy documents", eml);
            // The body's <br/> comes back as <br />, so the HTML is rewritten on the way rather
            // than copied verbatim.
            Assert.Contains("<p>Dear Ann,<br />attached.</p>", eml);
            Assert.Contains("filename=\"schedule.txt\"", eml);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Policy schedule")), eml);
            // The calendar profile's owner is put back after the send.
            Assert.Contains("CN=John Doe/O=Main", File.ReadAllText(Path.Combine(_notes, "mail", "jdoe.nsf")));
        }

        [Fact]
        public void AMailNotesCannotSendIsReportedAsNotSentAndTheOwnerIsPutBack()
        {
            SavePassword("notes-pass");
            // No recipient at all: Notes refuses to send it.
            string inner = "<from>John Doe &lt;jdoe@main.example&gt; (jdoe@main.example);</from><to></to><cc></cc><bcc></bcc><reply></reply>"
                + "<subject>" + B64("Draft") + "</subject><body>" + B64("<p>Draft</p>") + "</body><bodyformat>2</bodyformat><attach></attach><clsid></clsid>";
            string export = Path.Combine(_notes, "export.xml");
            File.WriteAllText(export, "<mail>" + B64(inner) + "</mail>");
            var mail = new NotesMail();

            Assert.False(mail.SendMail(export, false));

            Assert.Contains("No names found", mail.GetLastError());
            // The failed send creates no mail.box folder at all.
            Assert.False(Directory.Exists(Path.Combine(_notes, "mail.box")));
            Assert.Contains("CN=John Doe/O=Main", File.ReadAllText(Path.Combine(_notes, "mail", "jdoe.nsf")));
        }

        [Fact]
        public void ComposeInTheUISavesTheMemoAndSendsNothing()
        {
            SavePassword("notes-pass");

            // true saves the memo for composing instead of sending it; ExportFile with no
            // arguments gives an empty attachment list.
            Assert.True(new NotesMail().SendMail(ExportFile(), true));

            Assert.False(Directory.Exists(Path.Combine(_notes, "mail.box")));
            Assert.Contains("ann.lee@client.example", File.ReadAllText(Path.Combine(_notes, "mail", "jdoe.nsf")));
        }

        [Fact]
        public void AFailedSendIsReportedByGetLastErrorAndStackTrace()
        {
            SavePassword("notes-pass");
            var mail = new NotesMail();

            // The export path does not exist.
            Assert.False(mail.SendMail(Path.Combine(_notes, "missing.xml"), false));

            Assert.Contains("missing.xml", mail.GetLastError());
            Assert.Contains("missing.xml", mail.StackTrace());
            // A second StackTrace call returns an empty string, so the first read consumes the
            // trace.
            Assert.Equal(string.Empty, mail.StackTrace());
        }
    }
}
