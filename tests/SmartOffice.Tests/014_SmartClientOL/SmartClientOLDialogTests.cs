/*
 * Drives the dialogs behind a contact form region's tool-strip buttons and checks what they show
 * and what they write to the server's data file. Each test signs in and opens a region through the
 * session tests' helpers, then runs a form timer (OnTick) whose tick looks through
 * Application.OpenForms and fills in and confirms whichever dialog is open. Because the dialogs
 * are modal, pressing a button blocks inside the dialog's message loop until a tick closes it, and
 * the timer keeps firing in that loop. Once the region and timer are disposed, a test either
 * reloads the data XML and checks the records or checks values the ticks captured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin;
using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Controls;
using Xunit;
using OL = Microsoft.Office.Interop.Outlook;
using static SmartOffice.Tests.SmartClientOL.SmartClientOLSessionTests;

namespace SmartOffice.Tests.SmartClientOL
{
    /// <summary>
    /// The dialogs the contact regions open from their tabs (the tool strips above the grids),
    /// against the server stand-in with a SmartBridgeDXO session.
    /// </summary>
    [Collection("ROT")]
    public class SmartClientOLDialogTests : IDisposable
    {
        /// <summary>
        /// A new session-tests instance for each test. Only its SignIn, its data file path and its
        /// Dispose are used here; its own facts do not run through this field.
        /// </summary>
        readonly SmartClientOLSessionTests _s = new SmartClientOLSessionTests();

        /// <summary>
        /// Logs the session out, stops the server and deletes this test's copy of the data file.
        /// </summary>
        public void Dispose() => _s.Dispose();

        /// <summary>
        /// Pre-order walk over every descendant control: each child comes first, then everything
        /// inside it. The tool strips and grids sit inside nested containers of the region, so
        /// searching only the region's direct children would not reach them.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Searches the items of every tool strip in the region. Single throws unless exactly one
        /// item has the name. PerformClick runs the click handler at once, so the call returns only
        /// after any modal dialog it opens has closed.
        /// </summary>
        static void Press(Control region, string name) =>
            All(region).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == name).PerformClick();

        /// <summary>
        /// Same rule as Press: exactly one grid of that name must exist anywhere in the region.
        /// </summary>
        static DataGridView Grid(Control region, string name) => All(region).OfType<DataGridView>().Single(g => g.Name == name);

        /// <summary>
        /// Reloads the file on every call so it sees what the server has written. Throws if no
        /// contact record has the id, or if more than one does.
        /// </summary>
        XElement Contact(string id) => XDocument.Load(_s._data).Root.Element("records").Elements("Contact").Single(c => (string)c.Attribute("id") == id);

        SOClientInfo OpenMary()
        {
            _s.SignIn();
            // Reading Started starts the add-in on first use. The local only makes that happen
            // before the region opens.
            var started = AddIn.Started;
            var mary = (OL.ContactItem)AddIn.App.CreateItem(OL.OlItemType.olContactItem);
            mary.FirstName = "Mary";
            mary.LastName = "Brown";
            mary.FullName = "Mary Brown";
            mary.Email1Address = "mary.brown@example.com";
            mary.Save();
            // The region opens in read mode on the saved contact item, with the window handle and
            // binding context already set up by Open.
            return Open<SOClientInfo>(new SOClientInfo.SOClientInfoFactory(), mary);
        }

        [Fact]
        public void ActivityLogAddsAnAppointmentForTheContactAndEditsIt()
        {
            // The tick's closure captures this variable. Changing it between the two presses makes
            // the add dialog save one subject and the edit dialog a different one.
            string subject = "Annual review";
            using (var region = OpenMary())
            using (OnTick(() =>
            {
                // The tick does nothing until the add-activity dialog exists, so the timer can
                // start before the button is pressed.
                var form = Application.OpenForms.OfType<FormAddActivity>().FirstOrDefault();
                if (form == null) return;
                AddIn.Field<ComboBox>(form, "comboBox_Subject").Text = subject;
                AddIn.Field<Button>(form, "button_Save").PerformClick();
            }))
            {
                Press(region, "btn_AddActivity");
                var log = Grid(region, "grv_ActivityLog");
                Assert.Equal("Annual review", log.Rows[0].Cells[ResourceHelper.COL_ACTLOG_SUBJECT].Value);
                // Sets the current cell to the new row so the edit button works on that activity.
                log.CurrentCell = log.Rows[0].Cells[ResourceHelper.COL_ACTLOG_SUBJECT];
                subject = "Annual review (moved)";
                Press(region, "btn_EditActivity");
                Assert.Equal("Annual review (moved)", log.Rows[0].Cells[ResourceHelper.COL_ACTLOG_SUBJECT].Value);
            }
            // Only not-done activities of this contact are kept. Assert.Single then shows that the
            // edit changed the existing record instead of adding a second one.
            var added = XDocument.Load(_s._data).Root.Element("records").Elements("Activity").Where(a => (string)a.Element("ContactID") == "Contact.1.26" && (string)a.Element("ToDo") == "0");
            Assert.Equal("Annual review (moved)", (string)Assert.Single(added).Element("Subject"));
        }

        [Fact]
        public void RelationsTabsRelateAPickedContactAndAPickedBusiness()
        {
            // Captured by the tick. The contact picker searches for this text first, and the text
            // is changed before the business press.
            string search = "Grey";
            using (var region = OpenMary())
            using (OnTick(() =>
            {
                // ToList copies OpenForms first, because clicks inside the loop can close forms
                // and change the collection while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is FormSearchContacts)
                    {
                        AddIn.Field<TextBox>(f, "txtSearch").Text = search;
                        AddIn.Field<Button>(f, "btnSearch").PerformClick();
                    }
                    else if (f is FormContacts) f.AcceptButton.PerformClick();
                    else if (f is Form_AddKeyRelation) AddIn.Field<Button>(f, "button_OK").PerformClick();
                    else if (f is Form_AddBusinessRelation)
                    {
                        // Picks the first role in the list. The relation type checked later comes
                        // from the other dialog's OK.
                        AddIn.Field<ComboBox>(f, "Cmb_Roles").SelectedIndex = 0;
                        AddIn.Field<Button>(f, "button_OK").PerformClick();
                    }
                }
            }))
            {
                // Returns only after the whole chain of search, pick and relation dialogs has
                // closed.
                Press(region, "btn_AddKeyRelation");
                search = "Acme";
                Press(region, "btn_AddBusinessRelation");
                Assert.Equal("Rita Grey", Grid(region, "grv_Relations").Rows[0].Cells["FullName"].Value);
                Assert.Equal("Acme Insurance", Grid(region, "grv_BusinessRelations").Rows[0].Cells["FullName"].Value);
            }
            // Element returns the first child with a given name, so only the first relation and
            // the first business link of the contact are checked.
            var mary = Contact("Contact.1.26");
            Assert.Equal("Contact.1.15", (string)mary.Element("Relations").Element("Relation").Element("RelatedTo"));
            Assert.Equal("2", (string)mary.Element("Relations").Element("Relation").Element("RelationType"));
            Assert.Equal("Contact.1.3", (string)mary.Element("ContactBusiness").Element("ContactBus").Element("Business"));
        }

        [Fact]
        public void PendingCaseDetailsShowThePolicyItsPartiesAndItsRequirements()
        {
            _s.SignIn();
            var started = AddIn.Started;
            string number = null;
            object party = null, requirement = null;
            // The region is opened on a mail from a sender. MailFrom waits until the pane's
            // background check of that mail is done.
            using (var region = Open<SOClientInfo>(new SOClientInfo_Email.SOClientInfo_EmailFactory(), MailFrom("Paul Green", "client@example.com")))
            using (OnTick(() =>
            {
                // The details form is found by its content, a PolicyDetails control, not by its
                // form type.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<PolicyDetails>().Any());
                if (form == null) return;
                var details = form.Controls.OfType<PolicyDetails>().Single();
                number = AddIn.Field<Label>(details, "lbl_PolicyNum_Value").Text;
                // With ?. an empty grid leaves the value null. The assert then fails on the value
                // instead of an exception being thrown inside the timer tick.
                party = AddIn.Field<DataGridView>(details, "grv_InterestParty").Rows.Cast<DataGridViewRow>().FirstOrDefault()?.Cells["FirstName"].Value;
                requirement = AddIn.Field<DataGridView>(form.Controls.OfType<PolicyRequirement>().Single(), "grv_requirements").Rows.Cast<DataGridViewRow>()
                    .FirstOrDefault()?.Cells[ResourceHelper.COL_REQUIREMENT_DESCRIPTION].Value;
                // Closing the form lets the Press below return.
                form.Close();
            }))
            {
                var cases = Grid(region, "grv_PendingCases");
                // Selects the first pending case so the details button opens that policy.
                cases.CurrentCell = cases.Rows[0].Cells[ResourceHelper.COL_POLICY_POLICYNUM];
                Press(region, "btn_PolicyDetails");
            }
            Assert.Equal("L-1401", number);
            Assert.Equal("Paul", party);
            Assert.Equal("Medical exam", requirement);
        }

        [Fact]
        public void CorrespondenceAsksForBothPicksThenTakesTheLetterAndTheContactsPreferredAddress()
        {
            // warned records that a message box appeared. running stops a tick from queueing
            // another step while one is still in progress. step counts the steps.
            bool warned = false, running = false;
            int step = 0;
            string letter = null, contact = null, to = null;
            // Calls a private link handler by name with a null sender and null event args, the
            // same as a click on the link would.
            Action<Form, string> link = (f, handler) => f.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
            using (var region = OpenMary())
            using (OnTick(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The first step presses OK before anything has been picked, which brings up
                    // this message box. The test later asserts that it appeared.
                    if (f.GetType().Name == "MessageBoxForm") { warned = true; f.Close(); }
                    else if (f is FormSearchContacts)
                    {
                        AddIn.Field<TextBox>(f, "txtSearch").Text = "Green";
                        AddIn.Field<Button>(f, "btnSearch").PerformClick();
                    }
                    else if (f is FormContacts || f is Form_SearchLetter) f.AcceptButton.PerformClick();
                    else if (f is Form_Correspondence c && !running)
                    {
                        // Each step after the tick: its dialogs are modal.
                        running = true;
                        // running is reset only when the queued step finishes, after the modal
                        // dialogs it opened have closed. Ticks in between answer those dialogs but
                        // do not queue another step.
                        c.BeginInvoke(new Action(() =>
                        {
                            // Step 0 presses OK with no picks. The next step picks a letter and
                            // then a contact through the links, reads the results and closes the
                            // form.
                            if (step++ == 0) AddIn.Field<Button>(c, "btn_Ok").PerformClick();
                            else
                            {
                                link(c, "linkLabel_Template_LinkClicked");
                                link(c, "linkLabel_Contact_LinkClicked");
                                letter = c.LetterID;
                                contact = c.ContactID;
                                // Reads the private address buffer, which the form fills from the
                                // picked contact's preferred address.
                                to = AddIn.Field<StringBuilder>(c, "_sbAddresses").ToString();
                                c.Close();
                            }
                            running = false;
                        }));
                    }
                }
            }))
            {
                // Returns once the queued step has closed the correspondence form.
                Press(region, "btn_Correspondence");
            }
            Assert.True(warned);
            Assert.Equal("Letter.1.8", letter);
            Assert.Equal("Contact.1.14", contact);
            Assert.Equal("client@example.com", to);
        }
    }
}
