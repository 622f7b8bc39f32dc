// The three hosts of examples/OfficeHost: each creates its stand-in application (stubs/Office),
// raises the events the add-ins hook when asked, and prints what it holds.
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace Examples.OfficeHost
{
    /// <summary>
    /// Program calls Start with the --open value before the add-in loads, then Hand (only for
    /// IDTExtensibility2 add-ins), then Raise once per event step, and Print at the end; subclasses
    /// keep whatever state those calls need in their own fields.
    /// </summary>
    abstract class Host
    {
        public abstract string Name { get; }
        public abstract object App { get; }
        /// <summary>
        /// A null RibbonId makes Ribbon's constructor return before calling GetCustomUI, so presses
        /// fall through to command-bar buttons.
        /// </summary>
        public abstract string RibbonId { get; }
        /// <summary>IRibbonControl.Context: the window the control sits in.</summary>
        public abstract object Context { get; }
        /// <summary>The item the user has open or selected (for form regions).</summary>
        public virtual object Item => null;
        /// <summary>The toolbars an add-in builds (older Office versions), kept by the host.</summary>
        public readonly HostObject CommandBars = new HostObject("CommandBars");
        /// <summary>
        /// The open argument is the path after --open, or null when none was given.
        /// </summary>
        public abstract void Start(string open);
        /// <summary>
        /// The default does nothing; Outlook and Excel override it to give their application this
        /// host's CommandBars, and Word keeps the default.
        /// </summary>
        public virtual void Hand(object addIn) { }
        /// <summary>
        /// The name is the step's text after "event:"; unknown names print a line instead of
        /// throwing, and Program wraps the call in Callbacks.Guard.
        /// </summary>
        public abstract void Raise(string name);
        public abstract void Print();
        /// <summary>
        /// Cuts first and then rewrites line breaks, so a CRLF counts as two characters toward n;
        /// for example, a 400-character body keeps its first 300 characters plus "...", and each
        /// newline is then written as backslash-n so the output stays on one line. A null input
        /// gives "".
        /// </summary>
        protected static string Cut(string s, int n = 300) => s == null ? "" : (s.Length > n ? s.Substring(0, n) + "..." : s).Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\\n");
    }

    class OutlookHost : Host
    {
        /// <summary>
        /// Created with the host, so App and Context are valid before Start runs.
        /// </summary>
        readonly Outlook.Application app = new Outlook.Application();
        public override string Name => "Outlook";
        public override object App => app;
        public override string RibbonId => "Microsoft.Outlook.Explorer";
        public override object Context => app.ActiveExplorer();
        /// <summary>
        /// An open draft wins; otherwise the first selected item, using Outlook's 1-based Selection
        /// index, and the Count check keeps an empty selection from being indexed.
        /// </summary>
        public override object Item => draft ?? (app.ActiveExplorer().Selection.Count > 0 ? (object)app.ActiveExplorer().Selection[1] : null);
        /// <summary>The new appointment or task open in its own window (event:NewAppointment, event:NewTask).</summary>
        object draft;

        /// <summary>A received mail in the Inbox, selected in the explorer (or the .eml/.msg given).</summary>
        public override void Start(string open)
        {
            // OFFICEHOST_OUTLOOK_VERSION=12.0 plays Outlook 2007 (command bars instead of the ribbon).
            app.Version = Environment.GetEnvironmentVariable("OFFICEHOST_OUTLOOK_VERSION") ?? app.Version;
            var inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            // An existing directory is taken as a folder of mails; any other non-null path goes to
            // CreateItemFromTemplate as a single file.
            if (open != null && System.IO.Directory.Exists(open))
            {
                // A folder: each .eml/.msg in it is a received mail, all of them selected.
                var mails = System.IO.Directory.GetFiles(open).Where(f => f.EndsWith(".eml") || f.EndsWith(".msg")).OrderBy(f => f).Select(f => Received((Outlook.MailItem)app.CreateItemFromTemplate(f), inbox)).ToArray();
                // Every selecting path in this class sets CurrentFolder first and then calls
                // Select.
                app.ActiveExplorer().CurrentFolder = inbox;
                app.ActiveExplorer().Select(mails);
                // Returns here so the single-mail path below does not add another mail.
                return;
            }
            Outlook.MailItem mail;
            // The cast to MailItem throws if the file does not produce a mail.
            if (open != null) mail = (Outlook.MailItem)app.CreateItemFromTemplate(open);
            else
            {
                // Without --open, a sample mail with an attachment, addressed to the session's
                // current user, stands in for a received one.
                mail = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
                mail.Subject = "Policy renewal";
                mail.Body = "Please find the renewal notice attached.";
                mail.Attachments.Add("renewal.txt", System.Text.Encoding.UTF8.GetBytes("Renewal notice"));
                mail.To = app.Session.CurrentUser.Address;
            }
            Received(mail, inbox);
            app.ActiveExplorer().CurrentFolder = inbox;
            app.ActiveExplorer().Select(mail);
        }

        /// <summary>
        /// Sender fields are filled only when null, so values read from a file are kept;
        /// ReceivedTime is stamped, and the mail is saved and put in the inbox. Returning object
        /// lets the folder path collect these into the array passed to Select.
        /// </summary>
        static object Received(Outlook.MailItem mail, Outlook.MAPIFolder inbox)
        {
            mail.SenderName = mail.SenderName ?? "Client";
            mail.SenderEmailAddress = mail.SenderEmailAddress ?? "client@example.com";
            mail.ReceivedTime = DateTime.Now;
            mail.Save();
            inbox.Items.Put(mail);
            return mail;
        }

        /// <summary>
        /// The add-in's toolbars land in this host's CommandBars, which Print lists and
        /// Ribbon.Press searches by caption or tag.
        /// </summary>
        public override void Hand(object addIn) => app.ActiveExplorer().CommandBars = CommandBars.Proxy;

        public override void Raise(string name)
        {
            var explorer = app.ActiveExplorer();
            // Checked before the switch because the name carries a value; "NewMail:" is 8
            // characters, so "NewMail:x@y" gives the address "x@y".
            if (name.StartsWith("NewMail:"))
            {
                // As "OUTLOOK.EXE /c ipm.note /m <address>": a new mail to that address, in its own window.
                var compose = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
                compose.To = name.Substring(8);
                compose.Display();
                return;
            }
            switch (name)
            {
                case "ItemSend":
                    // A new mail is sent, and Sent still being false afterwards is reported as the
                    // add-in cancelling the send.
                    var mail = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
                    mail.To = "client@example.com";
                    mail.Subject = "Reply from the host";
                    mail.Body = "Sent through OfficeHost.";
                    mail.Send();
                    Console.WriteLine(mail.Sent ? "  sent" : "  send cancelled by the add-in");
                    break;
                case "NewInspector":
                    // Opens an inspector on the first selected item, or on a new mail when nothing
                    // is selected.
                    object item = explorer.Selection.Count > 0 ? explorer.Selection[1] : app.CreateItem(Outlook.OlItemType.olMailItem);
                    app.Inspectors.Add(item);
                    break;
                case "OptionsPagesAdd":
                    var pages = app.RaiseOptionsPagesAdd();
                    Console.WriteLine("  option pages: " + string.Join(", ", pages.Titles));
                    break;
                case "FolderSwitch":
                    // Moves the explorer to the Sent Items folder to raise FolderSwitch.
                    explorer.CurrentFolder = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);
                    Console.WriteLine("  current folder: " + explorer.CurrentFolder.Name);
                    break;
                case "SelectionChange":
                    var inbox = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                    explorer.CurrentFolder = inbox;
                    // Selects every item in the inbox at once.
                    explorer.Select(inbox.Items.Cast<object>().ToArray());
                    break;
                case "NewAppointment":
                case "NewTask":
                case "SelectAppointment":
                case "SelectTask":
                    // One flag picks the folder, the item type, the subject and the dates:
                    // SelectTask gives false, so a TaskItem in the Tasks folder starting today and
                    // due tomorrow.
                    bool appt = name.EndsWith("Appointment");
                    var folder = app.Session.GetDefaultFolder(appt ? Outlook.OlDefaultFolders.olFolderCalendar : Outlook.OlDefaultFolders.olFolderTasks);
                    var entry = (Outlook.OutlookItem)app.CreateItem(appt ? Outlook.OlItemType.olAppointmentItem : Outlook.OlItemType.olTaskItem);
                    entry.Subject = appt ? "Client meeting" : "Call the client";
                    // An appointment runs from 10:00 to 11:00 today.
                    if (entry is Outlook.AppointmentItem a) { a.Start = DateTime.Today.AddHours(10); a.End = a.Start.AddHours(1); }
                    if (entry is Outlook.TaskItem t) { t.StartDate = DateTime.Today; t.DueDate = DateTime.Today.AddDays(1); }
                    // A new one is written in its own window and not saved yet.
                    if (name.StartsWith("New")) { entry.Display(); draft = entry; break; }
                    // Select* items are saved and then selected in their folder. draft is not
                    // cleared, so after any New* event Item keeps returning that draft instead of
                    // the selection.
                    entry.Save();
                    explorer.CurrentFolder = folder;
                    explorer.Select(entry);
                    break;
                case "SelectContact":
                    var contacts = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                    // The contact is saved and then selected in the Contacts folder, in the same
                    // folder-then-select order.
                    var contact = (Outlook.ContactItem)app.CreateItem(Outlook.OlItemType.olContactItem);
                    contact.FirstName = "Mary";
                    contact.LastName = "Brown";
                    contact.FullName = "Mary Brown";
                    contact.Email1Address = "mary.brown@example.com";
                    contact.Save();
                    explorer.CurrentFolder = contacts;
                    explorer.Select(contact);
                    break;
                case "Startup": app.RaiseStartup(); break;
                case "Close": explorer.Close(); break;
                case "Quit": app.Quit(); break;
                default: Console.WriteLine("  Outlook raises no event " + name); break;
            }
        }

        /// <summary>
        /// Prints each non-empty folder with its items, then open inspector windows holding mails,
        /// then the toolbars an add-in built.
        /// </summary>
        public override void Print()
        {
            foreach (Outlook.MAPIFolder f in app.Session.Folders)
            {
                // Empty folders are skipped so the output lists only folders that hold something.
                if (f.Items.Count == 0) continue;
                Console.WriteLine("Folder " + f.Name + " (" + f.Items.Count + ")");
                foreach (object o in f.Items)
                {
                    if (o is Outlook.MailItem m)
                    {
                        // CC, BCC and the sent time are appended only when CC or BCC differ from
                        // "" and when the mail is marked sent.
                        Console.WriteLine("  Mail '" + m.Subject + "' from " + m.SenderEmailAddress + " to " + m.To + (m.CC != "" ? " cc " + m.CC : "") + (m.BCC != "" ? " bcc " + m.BCC : "") + (m.Sent ? " sent " + m.SentOn : ""));
                        if (!string.IsNullOrEmpty(m.Body)) Console.WriteLine("    body: " + Cut(m.Body));
                        foreach (Outlook.Attachment a in m.Attachments) Console.WriteLine("    attachment: " + a.FileName + " (" + a.Size + " bytes)");
                        foreach (Outlook.UserProperty p in m.UserProperties) Console.WriteLine("    property " + p.Name + " = " + p.Value);
                    }
                    else if (o is Outlook.OutlookItem i)
                    {
                        // Non-mail items print by type name, and tasks are flagged when complete.
                        Console.WriteLine("  " + o.GetType().Name + " '" + i.Subject + "'" + (o is Outlook.TaskItem t && t.Complete ? " (complete)" : ""));
                        foreach (Outlook.UserProperty p in i.UserProperties) Console.WriteLine("    property " + p.Name + " = " + p.Value);
                    }
                }
            }
            // Lists only inspector mails whose Parent is null, with the fields a composing window
            // carries.
            foreach (Outlook.Inspector ins in app.Inspectors)
                if (ins.CurrentItem is Outlook.MailItem m && m.Parent == null)
                {
                    Console.WriteLine("Open window: mail '" + m.Subject + "' to " + m.To + (m.CC != "" ? " cc " + m.CC : "") + (m.BCC != "" ? " bcc " + m.BCC : "") + (m.SentOnBehalfOfName != null ? " on behalf of " + m.SentOnBehalfOfName : "") + (m.Importance != Outlook.OlImportance.olImportanceNormal ? " importance " + m.Importance : ""));
                    if (!string.IsNullOrEmpty(m.HTMLBody)) Console.WriteLine("    html body: " + Cut(m.HTMLBody));
                    foreach (Outlook.Attachment a in m.Attachments) Console.WriteLine("    attachment: " + a.FileName + " (" + a.Size + " bytes)");
                    foreach (Outlook.UserProperty p in m.UserProperties) Console.WriteLine("    property " + p.Name + " = " + p.Value);
                }
            // For each toolbar, prints the captions of all controls under it, taken from the Props
            // the add-in set.
            foreach (var bar in CommandBars.Children)
                Console.WriteLine("Command bar " + bar.Props.GetValueOrDefault("Name") + ": " + string.Join(", ", bar.All().Select(c => c.Props.GetValueOrDefault("Caption"))));
        }
    }

    class WordHost : Host
    {
        readonly Word.Application app = new Word.Application();
        public override string Name => "Word";
        public override object App => app;
        public override string RibbonId => "Microsoft.Word.Document";
        /// <summary>
        /// Null while no document is open, so a ribbon control's Context is null then.
        /// </summary>
        public override object Context => app.Documents.Count > 0 ? app.ActiveWindow : null;
        /// <summary>
        /// Keeps the --open path so a later DocumentOpen event can open the same file again.
        /// </summary>
        string opened;

        public override void Start(string open)
        {
            opened = open;
            if (open != null) app.Documents.Open(open); else app.Documents.Add();
        }

        public override void Raise(string name)
        {
            switch (name)
            {
                case "DocumentOpen":
                    // Without --open there is no file to reopen, so a hint is printed instead of
                    // raising the event.
                    if (opened == null) { Console.WriteLine("  give --open <file> for DocumentOpen"); break; }
                    app.Documents.Open(opened);
                    break;
                case "NewDocument": app.Documents.Add(); break;
                case "DocumentChange":
                case "WindowActivate":
                    // Activates any document other than the active one; with only one open, a new
                    // one is added and activated.
                    var other = app.Documents.Cast<Word.Document>().FirstOrDefault(d => d != app.ActiveDocument) ?? app.Documents.Add();
                    other.Activate();
                    break;
                case "DocumentBeforeClose":
                    var doc = app.ActiveDocument;
                    doc.Close();
                    // A document still in Documents after Close means the add-in cancelled the
                    // close.
                    Console.WriteLine(app.Documents.Cast<Word.Document>().Contains(doc) ? "  close cancelled by the add-in" : "  closed " + doc.Name);
                    break;
                case "Quit": app.Quit(); break;
                default: Console.WriteLine("  Word raises no event " + name); break;
            }
        }

        public override void Print()
        {
            foreach (Word.Document d in app.Documents)
            {
                // Saved false shows as changed; protection is shown only when it is not
                // wdNoProtection.
                Console.WriteLine("Document " + d.FullName + (d.Saved ? "" : " (changed)") + (d.ProtectionType != Word.WdProtectionType.wdNoProtection ? " protected " + d.ProtectionType : ""));
                Console.WriteLine("  text: " + Cut(d.Content.Text));
                // Stories other than the main text print only when they hold text.
                foreach (Word.Range r in d.StoryRanges)
                    if (r.StoryType != Word.WdStoryType.wdMainTextStory && r.Text.Length > 0) Console.WriteLine("  " + r.StoryType + ": " + Cut(r.Text));
                foreach (Word.Field f in d.Content.Fields) Console.WriteLine("  field {" + f.Code.Text + "}");
                foreach (Microsoft.Office.Core.DocumentProperty p in (Microsoft.Office.Core.DocumentProperties)d.CustomDocumentProperties) Console.WriteLine("  property " + p.Name + " = " + p.Value);
            }
        }
    }

    class ExcelHost : Host
    {
        readonly Excel.Application app = new Excel.Application();
        public override string Name => "Excel";
        public override object App => app;
        // Excel 2003 and older have no ribbon (command bars only).
        public override string RibbonId => double.Parse(app.Version, System.Globalization.CultureInfo.InvariantCulture) < 12 ? null : "Microsoft.Excel.Workbook";
        public override object Context => app.ActiveWorkbook;

        public override void Start(string open)
        {
            // OFFICEHOST_EXCEL_VERSION=11.0 plays Excel 2003 (command bars instead of the ribbon).
            app.Version = Environment.GetEnvironmentVariable("OFFICEHOST_EXCEL_VERSION") ?? app.Version;
            // Opens the given file, or adds a blank workbook when there is none.
            if (open != null) app.Workbooks.Open(open); else app.Workbooks.Add();
        }

        /// <summary>
        /// Same as Outlook: toolbars the add-in builds go into this host's CommandBars.
        /// </summary>
        public override void Hand(object addIn) => app.CommandBars = CommandBars.Proxy;

        public override void Raise(string name)
        {
            switch (name)
            {
                case "NewWorkbook": app.Workbooks.Add(); break;
                // SheetActivate is triggered by adding a sheet to the active workbook.
                case "SheetActivate": app.ActiveWorkbook.Sheets.Add(); break;
                case "WorkbookActivate":
                    // As in Word: another workbook is activated, adding one if the active one is
                    // alone.
                    var other = app.Workbooks.Cast<Excel.Workbook>().FirstOrDefault(w => w != app.ActiveWorkbook) ?? app.Workbooks.Add();
                    other.Activate();
                    break;
                // Close(false) closes without saving changes.
                case "WorkbookBeforeClose": app.ActiveWorkbook.Close(false); break;
                case "Quit": app.Quit(); break;
                default: Console.WriteLine("  Excel raises no event " + name); break;
            }
        }

        public override void Print()
        {
            foreach (Excel.Workbook wb in app.Workbooks)
            {
                Console.WriteLine("Workbook " + wb.FullName + (wb.Saved ? "" : " (changed)"));
                foreach (Excel.Worksheet s in wb.Sheets)
                {
                    // Only the used range is walked, and its address is printed beside the sheet
                    // name.
                    var used = s.UsedRange;
                    Console.WriteLine("  Sheet " + s.Name + " " + used.Address);
                    int shown = 0;
                    foreach (Excel.Range c in used)
                    {
                        if (c.Value2 == null) continue;
                        // Empty cells are skipped before counting, so at most 60 non-empty cells
                        // print per sheet; the 61st prints "..." and stops the loop.
                        if (++shown > 60) { Console.WriteLine("    ..."); break; }
                        Console.WriteLine("    " + c.Address + " = " + c.Value2);
                    }
                }
            }
            // Prints the toolbars here just as OutlookHost.Print does.
            foreach (var bar in CommandBars.Children)
                Console.WriteLine("Command bar " + bar.Props.GetValueOrDefault("Name") + ": " + string.Join(", ", bar.All().Select(c => c.Props.GetValueOrDefault("Caption"))));
        }
    }
}
