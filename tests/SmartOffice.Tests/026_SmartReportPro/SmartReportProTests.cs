/*
 * Runs the report program's main form end to end. Each test gets a fresh copy of the data file, a
 * server on a free loopback port and a signed-in bridge session. The form is then shown so that
 * its load handler fills the combo boxes. Reflection reads and sets the form's private fields and
 * calls private handlers such as the policy reload and the Run Report click. The tests check
 * labels, combo items and the generated Word and PDF files. The last test skips the form: it edits
 * a template's table and calls the report processor on it directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartBridgeDXO;
using Tortaza.SmartOffice.Client.SmartReportPro;
using Xunit;

namespace SmartOffice.Tests.SmartReportPro
{
    /// <summary>
    /// SmartReportPro (026) jobs on its main form, against the server stand-in (on a copy of its
    /// data file: the Brown household, their policies and report templates) with the session that
    /// SmartBridgeDXO (013) publishes.
    /// </summary>
    [Collection("ROT")]
    public class SmartReportProTests : IDisposable
    {
        /// <summary>
        /// A fresh copy of the data file goes here for each test, so anything the server writes
        /// stays out of the shared file; Dispose deletes it.
        /// </summary>
        readonly string _data = Path.GetTempFileName();
        readonly SmartOfficeServer.Server _server;
        readonly FormMain _bridge = new FormMain();
        readonly Form_Main _form;

        public SmartReportProTests()
        {
            // Walks up from the test binary's folder until one holds stubs/server/data.xml; if no
            // ancestor does, GetDirectoryName reaches null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            // Binding to port 0 lets the OS choose a free port, which is read and released so the
            // server can listen on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(port);
            // Both the xmlengine endpoint and the service URL point at the local server; nothing
            // after this can work if sign-in fails.
            Assert.True(_bridge.LoginFromDXOXml($"<dxo><url>{url}xmlengine</url><sourl>{url}</sourl><office>Main</office><user>jdoe</user><password>Passw0rd!</password></dxo>"));
            // These settings are set before the form is built so its load picks them up as the
            // remembered letter and date format, which the first test checks.
            Tortaza.SmartOffice.Client.SmartReportPro.Properties.Settings.Default.LETTER_ID = "Letter.1.27";
            Tortaza.SmartOffice.Client.SmartReportPro.Properties.Settings.Default.DATE_FORMAT = "yyyy-MM-dd";
            _form = new Form_Main();
            _form.Show();   // Form_Main_Load loads the choices
        }

        /// <summary>
        /// Disposes in roughly reverse order of setup: the form built last goes first, the data
        /// copy is deleted only after the server is disposed.
        /// </summary>
        public void Dispose()
        {
            _form.Dispose();
            _bridge.Logout();
            _bridge.Dispose();
            _server.Dispose();
            File.Delete(_data);
        }

        /// <summary>
        /// These helpers reach private instance members by name; a wrong name makes GetField or
        /// GetMethod return null, and the call then throws NullReferenceException.
        /// </summary>
        T Field<T>(string name) => (T)typeof(Form_Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        void Set(string name, object value) => typeof(Form_Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, value);
        void Call(string name, params object[] args) => typeof(Form_Main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, args);

        [Fact]
        public void LoadsLettersLookupsAndTheRememberedChoices()
        {
            var template = Field<ComboBox>("comboBox_template");
            Assert.Contains("Policy Review Report", template.Items.Cast<object>().Select(i => i.ToString()));
            // The selection comes from the LETTER_ID setting, not from the list, so it differs
            // from the plain report name found among the items above.
            Assert.Equal("Policy Review Report (old)", template.SelectedItem.ToString());
            // Date-format items are ComboBoxItem2 objects whose Value is the format string itself.
            Assert.Equal("yyyy-MM-dd", ((ComboBoxItem2)Field<ComboBox>("comboBox_dateformat").SelectedItem).Value);
            Assert.Equal("Any..", Field<ComboBox>("comboBox_partyRole").Items[0].ToString());
            Assert.Equal("Inforce", Field<ComboBox>("comboBox_policyStage").SelectedItem.ToString());
            Assert.Equal(6, Field<ComboBox>("comboBox_policyType").Items.Count);
        }

        [Fact]
        public void FindsContactsByTypeAheadAndBySearchDialog()
        {
            var contact = Field<ComboBox>("comboBoxExtn_contact");
            // Setting Text alone starts no search here; LoadContactList is called directly with
            // the same text and fills the items as name plus e-mail.
            contact.Text = "Brown";
            Call("LoadContactList", "Brown");
            Assert.Equal(new[] { "Mary Brown (mary.brown@example.com)", "Tom Brown (tom.brown@example.com)" }, contact.Items.Cast<object>().Select(i => i.ToString()));

            using (var dialog = new Form_ContactSearch())
            {
                // The dialog is shown so its controls exist and can be found by name; the search
                // click builds the two expressions that are then wrapped in condition elements for
                // SearchContact.
                dialog.Show();
                dialog.Controls["txtSearch"].Text = "Brown, Tom";
                ((Button)dialog.Controls["btnSearch"]).PerformClick();
                var found = new DataHelper().SearchContact("<condition>" + dialog.SIExpr + "</condition>", "<condition>" + dialog.SIExpr_Business + "</condition>");
                Assert.Equal(1, found.Count);
                Assert.Equal("Contact.1.27", found.GetAt(0).Id);
            }
        }

        [Fact]
        public void ListsPoliciesByFiltersAndHousehold()
        {
            // Sets the contact id directly, skipping the search, and then reloads; the label
            // reports how many policies were listed.
            Set("_contactId", "Contact.1.26");
            Call("ReloadPolicies");
            Assert.Equal("5 Records", Field<Label>("label_records").Text);   // Inforce only, any role

            // Ticking the box raises its handler, so the count changes with no explicit reload
            // call.
            Field<CheckBox>("checkBox_households").Checked = true;           // reloads with Tom's
            Assert.Equal("11 Records", Field<Label>("label_records").Text);

            var role = Field<ComboBox>("comboBox_partyRole");
            // The role is picked by its text so the test does not depend on item order; changing
            // SelectedIndex reloads the list as well.
            role.SelectedIndex = role.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Owner");
            Assert.Equal("5 Records", Field<Label>("label_records").Text);
        }

        [Fact]
        public void ReportExpandsHoldingTablesWithTotalsAndMergeValues()
        {
            Set("_contactId", "Contact.1.26");
            Call("ReloadPolicies");
            var letters = Field<ComboBox>("comboBox_template");
            letters.SelectedIndex = letters.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Policy Review Report");
            Field<ComboBox>("comboBox_dateformat").SelectedIndex = 1;   // MMMM dd, yyyy
            // Files already in the download folder are listed first so the run's new .docx is the
            // set difference; Single fails if the run made none or more than one.
            string download = Tortaza.SmartOffice.Client.SmartReportPro.Util.GetTempDirectory("Download");
            var before = Directory.GetFiles(download, "*.docx", SearchOption.AllDirectories);
            // Run Report downloads the chosen template letter, its bytes as the server sent them.
            Call("button_run_Click", null, EventArgs.Empty);
            string template = Directory.GetFiles(download, "*.docx", SearchOption.AllDirectories).Except(before).Single();

            string text = new Aspose.Words.Document(template).GetText();
            Assert.Contains("Policy review for Mary Brown", text);
            Assert.Contains("$250,000.00", text);
            // The long date follows the MMMM dd, yyyy format chosen above.
            Assert.Contains("January 15, 2020", text);
            Assert.Contains("$350,000.00", text);                 // life total over both insured groups
            Assert.Contains("3.50%", text);
            Assert.DoesNotContain("Premium", text);               // the Auto table has no policy and is removed
            // A PDF with the same base name is expected beside the .docx.
            Assert.True(File.Exists(Path.ChangeExtension(template, ".pdf")));
        }

        [Fact]
        public void ReportExpandsAHoldingTableWithoutSummaryRow()
        {
            // The Policy Review Report template with its Life table cut to the two heading rows
            // and the per-policy row: no subtotal row, no summary row.
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            // The letter body is taken as base64 straight from the data file rather than through
            // the form, and written out as a .docx.
            string data = XDocument.Load(_data).Descendants("Letter").Single(l => (string)l.Attribute("id") == "Letter.1.26").Element("Data").Value;
            File.WriteAllBytes(template, Convert.FromBase64String(data));
            var doc = new Aspose.Words.Document(template);
            var life = (Aspose.Words.Tables.Table)doc.GetChildNodes(Aspose.Words.NodeType.Table, true)[0];
            // The higher index is removed first so the lower one still names the intended row;
            // removing row 3 first would shift the old row 4 down to 3.
            life.Rows.RemoveAt(4);
            life.Rows.RemoveAt(3);
            doc.Save(template);
            try
            {
                // ReportProcessor is not public, so it is looked up by name and built with
                // non-public constructors allowed; Run gets the template path, the contact id,
                // policy ids each mapped to 1, and an empty string.
                Type processor = typeof(Form_Main).Assembly.GetType("Tortaza.SmartOffice.Client.SmartReportPro.ReportProcessor");
                processor.GetMethod("Run").Invoke(Activator.CreateInstance(processor, true),
                    new object[] { template, "Contact.1.26", new Dictionary<string, int> { { "Policy.1.26", 1 }, { "Policy.1.27", 1 } }, "" });

                // Both policy numbers must appear, which shows the single per-policy row was
                // repeated for each policy even though no total row remains.
                string text = new Aspose.Words.Document(template).GetText();
                Assert.Contains("L-2601", text);
                Assert.Contains("L-2602", text);
                Assert.Contains("$250,000.00", text);
            }
            finally
            {
                // Both outputs are deleted even when an assertion fails; File.Delete does not
                // throw when a file is missing.
                File.Delete(template);
                File.Delete(Path.ChangeExtension(template, ".pdf"));
            }
        }
    }
}
