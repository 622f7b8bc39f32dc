// Stand-in for the Microsoft Outlook object model (Microsoft.Office.Interop.Outlook). Outlook is a
// host program and is not rebuilt: this plain stand-in keeps the mail store in memory (folders,
// mail items, recipients, attachments, user properties), raises the events the add-ins hook when
// the host (examples/OfficeHost) asks, and writes .msg/.eml files as MIME text.
// Only the members the suite's parts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Imitates a small slice of Outlook's object model as plain in-memory objects: the application
    /// owns one session, one explorer and an inspector list, and the session owns the default
    /// folders whose item lists hold the saved, sent and deleted items. Item, explorer and
    /// application events fire only when the host calls the Raise methods or Select, CurrentFolder,
    /// Display and Quit. The internal Mime class turns a mail item into MIME text and back for
    /// SaveAs and CreateItemFromTemplate.
    /// </summary>
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5, olPostItem = 6, olDistributionListItem = 7 }
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }
    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    public enum OlUserPropertyType { olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7, olKeywords = 11, olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19, olInteger = 20 }
    public enum OlSaveAsType { olTXT = 0, olRTF = 1, olTemplate = 2, olMSG = 3, olDoc = 4, olHTML = 5, olVCard = 6, olVCal = 7, olICal = 8, olMSGUnicode = 9, olMHTML = 10 }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum OlAccountType { olExchange = 0, olImap = 1, olPop3 = 2, olHttp = 3, olEas = 4, olOtherAccount = 5 }
    public enum OlObjectClass { olAppointment = 26, olContact = 40, olExplorer = 34, olInspector = 35, olMail = 43, olTask = 48 }
    public enum OlRecurrenceState { olApptNotRecurring = 0, olApptMaster = 1, olApptOccurrence = 2, olApptException = 3 }
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6 }
    [Flags] public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }
    public enum OlFormRegionMode { olFormRegionRead = 0, olFormRegionCompose = 1, olFormRegionPreview = 2 }
    public enum OlFormRegionSize { olFormRegionTypeSeparate = 0, olFormRegionTypeAdjoining = 1 }
    public enum OlMailingAddress { olNone = 0, olHome = 1, olBusiness = 2, olOther = 3 }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler(PropertyPages Pages);
    public delegate void ApplicationEvents_11_StartupEventHandler();
    public delegate void ApplicationEvents_11_QuitEventHandler();
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;
        event ApplicationEvents_11_StartupEventHandler Startup;
        event ApplicationEvents_11_QuitEventHandler Quit;
    }

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    public interface InspectorsEvents_Event
    {
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
    }

    /// <summary>The Outlook application: one session, one explorer, the open inspectors.</summary>
    public class _Application
    {
        internal int nextId;
        public _Application()
        {
            Session = new NameSpace(this);
            Explorer = new Explorer(this);
            Inspectors = new Inspectors(this);
        }
        public string Name => "Outlook";
        public string Version { get; set; } = "16.0.0.0";
        public NameSpace Session { get; }
        public Inspectors Inspectors { get; }
        internal Explorer Explorer { get; }
        public Application Application => (Application)this;
        public NameSpace GetNamespace(string Type) => Session;
        public Explorer ActiveExplorer() => Explorer;
        public Inspector ActiveInspector() => Inspectors.Count > 0 ? Inspectors[Inspectors.Count] : null;

        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olAppointmentItem: return new AppointmentItem(this);
                case OlItemType.olTaskItem: return new TaskItem(this);
                case OlItemType.olContactItem: return new ContactItem(this);
                default: return new MailItem(this);
            }
        }

        /// <summary>Reads a .msg/.oft/.eml file written as MIME text into a new, unsaved mail item.</summary>
        public object CreateItemFromTemplate(string TemplatePath, object InFolder = null)
        {
            // InFolder is never used here, so the new item has no parent folder until it is saved,
            // and the file must be MIME text rather than Outlook's binary .oft or .msg format.
            var item = new MailItem(this);
            Mime.Read(item, File.ReadAllText(TemplatePath));
            return item;
        }

        internal string NewEntryId() => (++nextId).ToString("X8") + Guid.NewGuid().ToString("N").Substring(0, 24).ToUpperInvariant();
    }

    public class Application : _Application, ApplicationEvents_11_Event
    {
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;
        public event ApplicationEvents_11_StartupEventHandler Startup;
        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit { add { quit += value; } remove { quit -= value; } }
        ApplicationEvents_11_QuitEventHandler quit;

        /// <summary>
        /// Only the Quit handlers run; unlike Outlook, where Quit closes the application, the
        /// session, folders and items all stay as they are.
        /// </summary>
        public void Quit() { quit?.Invoke(); }

        /// <summary>Host side: raises ItemSend; true when no handler cancelled the send.</summary>
        public bool RaiseItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
        /// <summary>Host side: opens the Options dialog, letting the add-ins add their pages.</summary>
        public PropertyPages RaiseOptionsPagesAdd()
        {
            var pages = new PropertyPages();
            OptionsPagesAdd?.Invoke(pages);
            return pages;
        }
        public void RaiseStartup() { Startup?.Invoke(); }
    }

    public class ApplicationClass : Application { }

    public class NameSpace
    {
        readonly _Application app;
        readonly Dictionary<OlDefaultFolders, MAPIFolder> defaults = new Dictionary<OlDefaultFolders, MAPIFolder>();
        internal NameSpace(_Application app)
        {
            this.app = app;
            string user = Environment.UserName;
            // The current user comes from the Windows login name with "@localhost" appended, not
            // from a mail profile as in Outlook.
            CurrentUser = new Recipient(app, user + "@localhost", user) { Resolved = true };
            Accounts = new Accounts();
            Accounts.Add(new Account { SmtpAddress = CurrentUser.Address, DisplayName = CurrentUser.Address, UserName = user, AccountType = OlAccountType.olPop3 });
            Folders = new Folders();
            Add(OlDefaultFolders.olFolderInbox, "Inbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDrafts, "Drafts", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderOutbox, "Outbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderSentMail, "Sent Items", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDeletedItems, "Deleted Items", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderCalendar, "Calendar", OlItemType.olAppointmentItem);
            Add(OlDefaultFolders.olFolderContacts, "Contacts", OlItemType.olContactItem);
            Add(OlDefaultFolders.olFolderTasks, "Tasks", OlItemType.olTaskItem);
        }
        void Add(OlDefaultFolders id, string name, OlItemType type)
        {
            var f = new MAPIFolder(app, name, type);
            defaults[id] = f;
            Folders.Add(f);
        }
        public Application Application => (Application)app;
        public Recipient CurrentUser { get; set; }
        public Accounts Accounts { get; }
        public Folders Folders { get; }
        /// <summary>Exchange directory of the stand-in: name to primary SMTP address.</summary>
        public Dictionary<string, string> ExchangeDirectory { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Only the eight folders added in the constructor exist, so asking for any other default
        /// folder, such as Journal or Notes, throws KeyNotFoundException here, while Outlook
        /// returns that folder.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => defaults[FolderType];
        /// <summary>
        /// An unknown ID gives null here, while Outlook raises an error. Only the items of the
        /// top-level folders are searched, and EntryIDStore is ignored.
        /// </summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            foreach (MAPIFolder f in Folders)
                foreach (object o in f.Items)
                    if (o is OutlookItem i && i.EntryID == EntryIDItem) return o;
            return null;
        }
    }

    public class Account
    {
        public string SmtpAddress { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public OlAccountType AccountType { get; set; }
    }

    /// <summary>1-based collection as in the Outlook object model.</summary>
    public class OutlookCollection<T> : IEnumerable
    {
        internal readonly List<T> list = new List<T>();
        public int Count => list.Count;
        internal void Add(T item) => list.Add(item);
        public void Remove(int Index) => list.RemoveAt(Index - 1);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Accounts : OutlookCollection<Account>
    {
        public Account this[object Index] => Index is string s ? list.FirstOrDefault(a => a.DisplayName == s) : list[Convert.ToInt32(Index) - 1];
        public new void Add(Account a) => base.Add(a);
    }

    public class Folders : OutlookCollection<MAPIFolder>
    {
        /// <summary>
        /// A folder name with no match gives null here, while Outlook raises an error for a name it
        /// cannot find.
        /// </summary>
        public MAPIFolder this[object Index] => Index is string s ? list.FirstOrDefault(f => f.Name == s) : list[Convert.ToInt32(Index) - 1];
        public new void Add(MAPIFolder f) => base.Add(f);
    }

    public class MAPIFolder
    {
        readonly _Application app;
        internal MAPIFolder(_Application app, string name, OlItemType type)
        {
            this.app = app; Name = name; DefaultItemType = type; Items = new Items(this);
            EntryID = app.NewEntryId();
        }
        public string Name { get; set; }
        public string EntryID { get; }
        public OlItemType DefaultItemType { get; }
        public Items Items { get; }
        public Folders Folders { get; } = new Folders();
        public Application Application => (Application)app;
        public override string ToString() => Name;
    }
    public class Folder : MAPIFolder { internal Folder(_Application app, string name, OlItemType type) : base(app, name, type) { } }

    public class Items : OutlookCollection<object>
    {
        internal readonly MAPIFolder folder;
        internal Items(MAPIFolder folder) { this.folder = folder; }
        public dynamic this[object Index] => list[Convert.ToInt32(Index) - 1];
        public object Add(object Type = null)
        {
            var item = folder.Application.CreateItem(Type == null ? folder.DefaultItemType : (OlItemType)Convert.ToInt32(Type));
            Put(item);
            return item;
        }
        /// <summary>Host side: puts an item in this folder (a received mail, a saved draft).</summary>
        public void Put(object item)
        {
            if (item is OutlookItem i) { i.Parent?.Items.list.Remove(item); i.Parent = folder; }
            list.Add(item);
        }
    }

    public class Explorer : ExplorerEvents_10_Event
    {
        readonly _Application app;
        MAPIFolder current;
        internal Explorer(_Application app) { this.app = app; }
        public Application Application => (Application)app;
        public NameSpace Session => app.Session;
        public OlObjectClass Class => OlObjectClass.olExplorer;
        public string Caption => CurrentFolder.Name + " - Outlook";
        public Selection Selection { get; } = new Selection();
        /// <summary>Command bars of the explorer; the host hands in the object it keeps for them.</summary>
        public dynamic CommandBars { get; set; }
        public MAPIFolder CurrentFolder
        {
            get { return current ?? app.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox); }
            set { current = value; Selection.list.Clear(); folderSwitch?.Invoke(); }
        }
        /// <summary>Host side: selects the given items in the current folder.</summary>
        public void Select(params object[] items)
        {
            Selection.list.Clear();
            Selection.list.AddRange(items);
            selectionChange?.Invoke();
        }
        public void Close() { close?.Invoke(); }
        /// <summary>
        /// Does nothing here; Outlook brings the explorer window to the front.
        /// </summary>
        public void Activate() { }

        ExplorerEvents_10_FolderSwitchEventHandler folderSwitch;
        ExplorerEvents_10_SelectionChangeEventHandler selectionChange;
        ExplorerEvents_10_CloseEventHandler close;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch { add { folderSwitch += value; } remove { folderSwitch -= value; } }
        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange { add { selectionChange += value; } remove { selectionChange -= value; } }
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add { close += value; } remove { close -= value; } }
    }

    public class Selection : OutlookCollection<object>
    {
        public dynamic this[object Index] => list[Convert.ToInt32(Index) - 1];
    }

    public class Inspectors : OutlookCollection<Inspector>, InspectorsEvents_Event
    {
        readonly _Application app;
        internal Inspectors(_Application app) { this.app = app; }
        public Inspector this[object Index] => list[Convert.ToInt32(Index) - 1];
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;
        /// <summary>Opens an inspector on the item and raises NewInspector, as Outlook does on open.</summary>
        public Inspector Add(object Item)
        {
            var ins = new Inspector(app, Item);
            base.Add(ins);
            NewInspector?.Invoke(ins);
            // Then the item's Open, as Outlook raises it when the window shows; a cancel closes it.
            if (Item is _MailItem mail && !mail.RaiseOpen()) Closed(ins);
            return ins;
        }
        internal void Closed(Inspector i) => list.Remove(i);
    }

    public class Inspector
    {
        readonly _Application app;
        internal Inspector(_Application app, object item) { this.app = app; CurrentItem = item; }
        public object CurrentItem { get; }
        public OlObjectClass Class => OlObjectClass.olInspector;
        public Application Application => (Application)app;
        public string Caption => (CurrentItem as OutlookItem)?.Subject ?? string.Empty;
        public dynamic CommandBars { get; set; }
        public void Display(object Modal = null) { }
        /// <summary>
        /// SaveMode is ignored: the inspector is only removed from the list, with no save and no
        /// prompt as Outlook gives.
        /// </summary>
        public void Close(object SaveMode) { app.Inspectors.Closed(this); }
    }

    /// <summary>What all Outlook items share.</summary>
    public abstract class OutlookItem
    {
        internal readonly _Application app;
        internal OutlookItem(_Application app) { this.app = app; CreationTime = LastModificationTime = DateTime.Now; }
        public Application Application => (Application)app;
        public NameSpace Session => app.Session;
        public string EntryID { get; internal set; }
        public MAPIFolder Parent { get; internal set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageClass { get; set; }
        public DateTime CreationTime { get; internal set; }
        public DateTime LastModificationTime { get; internal set; }
        public bool Saved { get; internal set; }
        public UserProperties UserProperties { get; } = new UserProperties();
        public Links Links { get; } = new Links();
        /// <summary>
        /// Counts only the UTF-8 bytes of Subject and Body, so it will not match the stored message
        /// size that Outlook reports.
        /// </summary>
        public virtual int Size => Encoding.UTF8.GetByteCount((Subject ?? "") + (Body ?? ""));
        protected abstract OlDefaultFolders DefaultFolder { get; }
        public void Save()
        {
            if (EntryID == null) EntryID = app.NewEntryId();
            if (Parent == null) app.Session.GetDefaultFolder(DefaultFolder).Items.Put(this);
            LastModificationTime = DateTime.Now;
            Saved = true;
        }
        public void Delete()
        {
            var bin = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Parent == bin) { bin.Items.list.Remove(this); Parent = null; }
            else bin.Items.Put(this);
        }
        public void Display(object Modal = null) => app.Inspectors.Add(this);
        /// <summary>
        /// Does nothing here, whatever SaveMode is, while Outlook closes the item's open inspector.
        /// </summary>
        public void Close(object SaveMode) { }
    }

    public class _MailItem : OutlookItem, ItemEvents_10_Event
    {
        public event ItemEvents_10_OpenEventHandler Open;
        /// <summary>Host side: raises Open; false when a handler cancelled it.</summary>
        internal bool RaiseOpen()
        {
            bool cancel = false;
            Open?.Invoke(ref cancel);
            return !cancel;
        }

        internal _MailItem(_Application app) : base(app)
        {
            Recipients = new Recipients(app);
            ReplyRecipients = new Recipients(app);
            MessageClass = "IPM.Note";
        }
        protected override OlDefaultFolders DefaultFolder => OlDefaultFolders.olFolderDrafts;
        public OlObjectClass Class => OlObjectClass.olMail;
        public Recipients Recipients { get; }
        public Recipients ReplyRecipients { get; }
        public Attachments Attachments { get; } = new Attachments();
        public string To { get => Recipients.Join(OlMailRecipientType.olTo); set => Recipients.Set(OlMailRecipientType.olTo, value); }
        public string CC { get => Recipients.Join(OlMailRecipientType.olCC); set => Recipients.Set(OlMailRecipientType.olCC, value); }
        public string BCC { get => Recipients.Join(OlMailRecipientType.olBCC); set => Recipients.Set(OlMailRecipientType.olBCC, value); }
        string html;
        public string HTMLBody
        {
            get => html ?? (Body == null ? null : "<html><body>" + System.Net.WebUtility.HtmlEncode(Body) + "</body></html>");
            set { html = value; BodyFormat = OlBodyFormat.olFormatHTML; Body = value == null ? null : System.Text.RegularExpressions.Regex.Replace(value, "<[^>]*>", "").Trim(); }
        }
        public OlBodyFormat BodyFormat { get; set; } = OlBodyFormat.olFormatPlain;
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; } = "SMTP";
        public string SentOnBehalfOfName { get; set; }
        public bool Sent { get; internal set; }
        public DateTime SentOn { get; internal set; } = new DateTime(4501, 1, 1);
        public DateTime ReceivedTime { get; set; } = new DateTime(4501, 1, 1);
        public bool UnRead { get; set; }
        public object MAPIOBJECT => this;
        public override int Size => base.Size + Attachments.list.Sum(a => a.Size);

        /// <summary>Sends through the host: ItemSend first (an add-in may cancel), then into Sent Items.</summary>
        public void Send()
        {
            if (!Recipients.ResolveAll()) throw new InvalidOperationException("Outlook does not recognize one or more names.");
            if (!((Application)app).RaiseItemSend(this)) return;
            if (EntryID == null) EntryID = app.NewEntryId();
            var me = app.Session.CurrentUser;
            if (SenderEmailAddress == null) { SenderEmailAddress = me.Address; SenderName = me.Name; }
            Sent = true; SentOn = DateTime.Now; Saved = true;
            app.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Put(this);
        }

        public object Reply()
        {
            // Unlike Outlook, the reply's body stays empty instead of quoting the original
            // message.
            var r = new MailItem(app) { Subject = "RE: " + Subject, BodyFormat = BodyFormat };
            if (SenderEmailAddress != null) r.Recipients.Add(SenderEmailAddress).Resolve();
            return r;
        }

        /// <summary>
        /// Only Subject and Body are copied; Outlook's Forward also carries the attachments and
        /// keeps the body format, and neither happens here.
        /// </summary>
        public object Forward() => new MailItem(app) { Subject = "FW: " + Subject, Body = Body };

        /// <summary>Writes the item as MIME text (.msg, .eml, .oft all the same here); .txt/.htm write the body.</summary>
        public void SaveAs(string Path, object Type = null)
        {
            // Every type other than olTXT and olHTML, including olMSG, olRTF and olDoc, is written
            // as MIME text, whereas Outlook writes a binary .msg for olMSG.
            var t = Type == null ? OlSaveAsType.olMSG : (OlSaveAsType)Convert.ToInt32(Type);
            if (t == OlSaveAsType.olTXT) File.WriteAllText(Path, Body ?? "");
            else if (t == OlSaveAsType.olHTML) File.WriteAllText(Path, HTMLBody ?? "");
            else File.WriteAllText(Path, Mime.Write(this));
        }
    }

    public class MailItem : _MailItem
    {
        internal MailItem(_Application app) : base(app) { }
    }

    public class AppointmentItem : OutlookItem
    {
        internal AppointmentItem(_Application app) : base(app) { MessageClass = "IPM.Appointment"; }
        protected override OlDefaultFolders DefaultFolder => OlDefaultFolders.olFolderCalendar;
        public OlObjectClass Class => OlObjectClass.olAppointment;
        /// <summary>
        /// Equals EntryID here, so it stays null until the item is saved; in Outlook it is a
        /// separate identifier.
        /// </summary>
        public string GlobalAppointmentID => EntryID;
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public bool AllDayEvent { get; set; }
        public bool IsRecurring => recurrence != null;
        public OlRecurrenceState RecurrenceState => recurrence == null ? OlRecurrenceState.olApptNotRecurring : OlRecurrenceState.olApptMaster;
        RecurrencePattern recurrence;
        public RecurrencePattern GetRecurrencePattern() => recurrence ?? (recurrence = new RecurrencePattern { PatternStartDate = Start.Date, StartTime = Start, EndTime = End });
        public void ClearRecurrencePattern() => recurrence = null;
    }

    public class TaskItem : OutlookItem
    {
        internal TaskItem(_Application app) : base(app) { MessageClass = "IPM.Task"; }
        protected override OlDefaultFolders DefaultFolder => OlDefaultFolders.olFolderTasks;
        public OlObjectClass Class => OlObjectClass.olTask;
        public DateTime StartDate { get; set; } = new DateTime(4501, 1, 1);
        public DateTime DueDate { get; set; } = new DateTime(4501, 1, 1);
        public bool Complete { get; set; }
        public DateTime DateCompleted { get; set; } = new DateTime(4501, 1, 1);
        public bool IsRecurring => recurrence != null;
        RecurrencePattern recurrence;
        public RecurrencePattern GetRecurrencePattern() => recurrence ?? (recurrence = new RecurrencePattern { PatternStartDate = StartDate });
        public void MarkComplete() { Complete = true; DateCompleted = DateTime.Now; }
    }

    public class ContactItem : OutlookItem
    {
        internal ContactItem(_Application app) : base(app) { MessageClass = "IPM.Contact"; }
        protected override OlDefaultFolders DefaultFolder => OlDefaultFolders.olFolderContacts;
        public OlObjectClass Class => OlObjectClass.olContact;
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email1Address { get; set; }
    }

    public class RecurrencePattern
    {
        public OlRecurrenceType RecurrenceType { get; set; }
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public int Instance { get; set; }
        public int Interval { get; set; } = 1;
        public int Occurrences { get; set; }
        public bool NoEndDate { get; set; } = true;
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; } = new DateTime(4501, 1, 1);
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class Links : OutlookCollection<Link>
    {
        public Link this[object Index] => list[Convert.ToInt32(Index) - 1];
        public Link Add(object Item) { var l = new Link { Item = Item, Name = (Item as ContactItem)?.FullName }; base.Add(l); return l; }
    }
    public class Link
    {
        public string Name { get; set; }
        public object Item { get; internal set; }
    }

    public class Recipients : OutlookCollection<Recipient>
    {
        readonly _Application app;
        internal Recipients(_Application app) { this.app = app; }
        public Recipient this[object Index] => list[Convert.ToInt32(Index) - 1];
        public Recipient Add(string Name)
        {
            var r = new Recipient(app, Name, Name);
            base.Add(r);
            return r;
        }
        public bool ResolveAll() => list.All(r => r.Resolve());
        internal string Join(OlMailRecipientType type) => string.Join("; ", list.Where(r => r.Type == (int)type).Select(r => r.Name));
        internal void Set(OlMailRecipientType type, string value)
        {
            list.RemoveAll(r => r.Type == (int)type);
            foreach (var part in (value ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (part.Trim().Length > 0) Add(part.Trim()).Type = (int)type;
        }
    }

    public class Recipient
    {
        readonly _Application app;
        internal Recipient(_Application app, string address, string name)
        {
            this.app = app; Name = name;
            AddressEntry = new AddressEntry(app, address, name);
        }
        public string Name { get; set; }
        public string Address => AddressEntry.Address;
        public int Type { get; set; } = (int)OlMailRecipientType.olTo;
        public bool Resolved { get; internal set; }
        public AddressEntry AddressEntry { get; }
        /// <summary>Resolves "Name &lt;addr&gt;", a plain address, or a name from the Exchange directory.</summary>
        public bool Resolve()
        {
            string s = Name ?? "";
            var m = System.Text.RegularExpressions.Regex.Match(s, "^\\s*\"?([^\"<]*)\"?\\s*<([^>]+)>\\s*$");
            if (m.Success) { Name = m.Groups[1].Value.Trim().Length > 0 ? m.Groups[1].Value.Trim() : m.Groups[2].Value; AddressEntry.Set(m.Groups[2].Value, "SMTP"); Resolved = true; }
            else if (s.Contains("@")) { AddressEntry.Set(s.Trim(), "SMTP"); Resolved = true; }
            else if (app.Session.ExchangeDirectory.ContainsKey(s)) { AddressEntry.Set("/o=Stand-in/ou=Exchange/cn=Recipients/cn=" + s, "EX"); AddressEntry.smtp = app.Session.ExchangeDirectory[s]; Resolved = true; }
            AddressEntry.Name = Name;
            return Resolved;
        }
    }

    public class AddressEntry
    {
        readonly _Application app;
        internal string smtp;
        internal AddressEntry(_Application app, string address, string name) { this.app = app; Address = address; Name = name; Type = address != null && address.Contains("@") ? "SMTP" : "EX"; }
        internal void Set(string address, string type) { Address = address; Type = type; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public object MAPIOBJECT => this;
        public ExchangeUser GetExchangeUser() => Type == "EX" ? new ExchangeUser { Name = Name, PrimarySmtpAddress = smtp } : null;
    }

    public class ExchangeUser
    {
        public string Name { get; set; }
        public string PrimarySmtpAddress { get; set; }
    }

    public class Attachments : OutlookCollection<Attachment>
    {
        public Attachment this[object Index] => list[Convert.ToInt32(Index) - 1];
        /// <summary>Copies the file's bytes in, as Outlook does for olByValue.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Source must be a file path. The bytes are always copied and Position is ignored,
            // even when Type is olByReference, which in Outlook keeps a link to the file instead.
            string path = Convert.ToString(Source);
            var a = new Attachment
            {
                FileName = System.IO.Path.GetFileName(path),
                PathName = path,
                Data = File.ReadAllBytes(path),
                Type = Type == null || Type == System.Type.Missing ? OlAttachmentType.olByValue : (OlAttachmentType)Convert.ToInt32(Type),
            };
            a.DisplayName = DisplayName is string d ? d : a.FileName;
            base.Add(a);
            a.Index = Count;
            return a;
        }
        /// <summary>Host side: an attachment read from a message.</summary>
        public Attachment Add(string fileName, byte[] data)
        {
            var a = new Attachment { FileName = fileName, DisplayName = fileName, Data = data, Type = OlAttachmentType.olByValue };
            base.Add(a);
            a.Index = Count;
            return a;
        }
    }

    public class Attachment
    {
        internal byte[] Data;
        public string FileName { get; internal set; }
        public string DisplayName { get; set; }
        public string PathName { get; internal set; }
        public int Index { get; internal set; }
        public OlAttachmentType Type { get; internal set; }
        public int Size => Data?.Length ?? 0;
        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, Data ?? new byte[0]);
    }

    public class UserProperties : OutlookCollection<UserProperty>
    {
        public UserProperty this[object Index] => Index is string s ? Find(s) : list[Convert.ToInt32(Index) - 1];
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var p = Find(Name);
            if (p == null) { p = new UserProperty(this) { Name = Name, Type = Type }; base.Add(p); }
            return p;
        }
        public UserProperty Find(string Name, object Custom = null) => list.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
    }

    public class UserProperty
    {
        readonly UserProperties owner;
        internal UserProperty(UserProperties owner) { this.owner = owner; }
        public string Name { get; internal set; }
        public OlUserPropertyType Type { get; internal set; }
        public bool IsUserProperty => true;
        public dynamic Value { get; set; }
        public void Delete() => owner.list.Remove(this);
    }

    /// <summary>A page of Outlook's Options dialog; the add-in's page control implements it.</summary>
    public interface PropertyPage
    {
        bool Dirty { get; }
        void Apply();
        void GetPageInfo(ref string HelpFile, ref int HelpContext);
    }

    public interface PropertyPageSite
    {
        void OnStatusChange();
    }

    public class PropertyPages : OutlookCollection<object>
    {
        public List<string> Titles { get; } = new List<string>();
        public object this[object Index] => list[Convert.ToInt32(Index) - 1];
        public void Add(object Page, string Title) { base.Add(Page); Titles.Add(Title); }
    }

    public class FormRegion
    {
        public object Item { get; set; }
        public Inspector Inspector { get; set; }
        public bool IsExpanded { get; set; } = true;
        public OlFormRegionMode FormRegionMode { get; set; }
        /// <summary>
        /// Does nothing here, while Outlook lays out the form region's controls again.
        /// </summary>
        public void Reflow() { }
    }

    /// <summary>MIME text for .msg/.eml files: what SaveAs writes and CreateItemFromTemplate reads.</summary>
    static class Mime
    {
        static string Enc(string s) => s == null || s.All(c => c < 128) ? s : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s)) + "?=";

        public static string Write(_MailItem m)
        {
            var sb = new StringBuilder();
            string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
            void H(string name, string value) { if (!string.IsNullOrEmpty(value)) sb.Append(name).Append(": ").Append(value).Append("\r\n"); }
            H("From", m.SenderEmailAddress == null ? null : (m.SenderName != null ? Enc(m.SenderName) + " <" + m.SenderEmailAddress + ">" : m.SenderEmailAddress));
            H("Sender", m.SentOnBehalfOfName);
            H("To", Addr(m, OlMailRecipientType.olTo));
            H("Cc", Addr(m, OlMailRecipientType.olCC));
            H("Bcc", Addr(m, OlMailRecipientType.olBCC));
            H("Subject", Enc(m.Subject));
            H("Date", (m.Sent ? m.SentOn : m.CreationTime).ToString("r"));
            H("Importance", m.Importance == OlImportance.olImportanceHigh ? "high" : m.Importance == OlImportance.olImportanceLow ? "low" : null);
            foreach (UserProperty p in m.UserProperties) H("X-User-Property-" + p.Name, Convert.ToString(p.Value));
            H("MIME-Version", "1.0");
            H("Content-Type", "multipart/mixed; boundary=\"" + boundary + "\"");
            sb.Append("\r\n");
            bool html = m.BodyFormat == OlBodyFormat.olFormatHTML;
            sb.Append("--").Append(boundary).Append("\r\n");
            sb.Append("Content-Type: ").Append(html ? "text/html" : "text/plain").Append("; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            sb.Append(B64(Encoding.UTF8.GetBytes((html ? m.HTMLBody : m.Body) ?? ""))).Append("\r\n");
            foreach (Attachment a in m.Attachments)
            {
                sb.Append("--").Append(boundary).Append("\r\n");
                sb.Append("Content-Type: application/octet-stream; name=\"").Append(Enc(a.FileName)).Append("\"\r\n");
                sb.Append("Content-Disposition: attachment; filename=\"").Append(Enc(a.FileName)).Append("\"\r\nContent-Transfer-Encoding: base64\r\n\r\n");
                sb.Append(B64(a.Data)).Append("\r\n");
            }
            sb.Append("--").Append(boundary).Append("--\r\n");
            return sb.ToString();
        }

        static string Addr(_MailItem m, OlMailRecipientType type) =>
            string.Join(", ", m.Recipients.list.Where(r => r.Type == (int)type).Select(r => r.Address != null && r.Address != r.Name && r.Address.Contains("@") ? Enc(r.Name) + " <" + r.Address + ">" : r.Address ?? r.Name));

        static string B64(byte[] data) => System.Text.RegularExpressions.Regex.Replace(Convert.ToBase64String(data ?? new byte[0]), ".{76}", "$0\r\n");

        static string Dec(string s) => System.Text.RegularExpressions.Regex.Replace(s ?? "", "=\\?([^?]+)\\?([BbQq])\\?([^?]*)\\?=", mm =>
        {
            var enc = Encoding.GetEncoding(mm.Groups[1].Value);
            return mm.Groups[2].Value.ToUpperInvariant() == "B" ? enc.GetString(Convert.FromBase64String(mm.Groups[3].Value)) : mm.Groups[3].Value.Replace('_', ' ');
        });

        static Dictionary<string, string> Headers(string text, out string body)
        {
            var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var norm = text.Replace("\r\n", "\n");
            int end = norm.IndexOf("\n\n", StringComparison.Ordinal);
            string head = end < 0 ? norm : norm.Substring(0, end);
            body = end < 0 ? "" : norm.Substring(end + 2);
            string last = null;
            foreach (var line in head.Split('\n'))
            {
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && last != null) { h[last] += " " + line.Trim(); continue; }
                int c = line.IndexOf(':');
                if (c <= 0) continue;
                last = line.Substring(0, c).Trim();
                h[last] = line.Substring(c + 1).Trim();
            }
            return h;
        }

        static byte[] Content(Dictionary<string, string> h, string body)
        {
            h.TryGetValue("Content-Transfer-Encoding", out var cte);
            cte = (cte ?? "").ToLowerInvariant();
            if (cte == "base64") return Convert.FromBase64String(System.Text.RegularExpressions.Regex.Replace(body, "\\s", ""));
            if (cte == "quoted-printable")
            {
                body = System.Text.RegularExpressions.Regex.Replace(body.Replace("=\n", ""), "=([0-9A-Fa-f]{2})", mm => ((char)Convert.ToInt32(mm.Groups[1].Value, 16)).ToString());
                return Encoding.GetEncoding(28591).GetBytes(body);
            }
            return Encoding.UTF8.GetBytes(body.TrimEnd('\n'));
        }

        public static void Read(_MailItem m, string text)
        {
            var h = Headers(text, out string body);
            string v;
            if (h.TryGetValue("To", out v)) m.To = Dec(v);
            if (h.TryGetValue("Cc", out v)) m.CC = Dec(v);
            if (h.TryGetValue("Bcc", out v)) m.BCC = Dec(v);
            if (h.TryGetValue("Subject", out v)) m.Subject = Dec(v);
            if (h.TryGetValue("Sender", out v)) m.SentOnBehalfOfName = v;
            if (h.TryGetValue("From", out v))
            {
                // "Name <address>" as Write puts it (or a bare address).
                string from = Dec(v);
                int lt = from.IndexOf('<');
                m.SenderEmailAddress = lt >= 0 ? from.Substring(lt + 1).TrimEnd('>', ' ') : from.Trim();
                m.SenderName = lt > 0 ? from.Substring(0, lt).Trim().Trim('"') : m.SenderEmailAddress;
            }
            if (h.TryGetValue("Importance", out v)) m.Importance = v == "high" ? OlImportance.olImportanceHigh : v == "low" ? OlImportance.olImportanceLow : OlImportance.olImportanceNormal;
            foreach (var kv in h.Where(k => k.Key.StartsWith("X-User-Property-", StringComparison.OrdinalIgnoreCase)))
            {
                // A yes/no property was written as True/False and comes back as one.
                bool yesNo = kv.Value == "True" || kv.Value == "False";
                m.UserProperties.Add(kv.Key.Substring(16), yesNo ? OlUserPropertyType.olYesNo : OlUserPropertyType.olText).Value = yesNo ? (object)(kv.Value == "True") : kv.Value;
            }
            ReadPart(m, h, body);
            m.Recipients.ResolveAll();
        }

        static void ReadPart(_MailItem m, Dictionary<string, string> h, string body)
        {
            h.TryGetValue("Content-Type", out var ct);
            ct = ct ?? "text/plain";
            var bm = System.Text.RegularExpressions.Regex.Match(ct, "boundary=\"?([^\";]+)\"?");
            if (ct.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && bm.Success)
            {
                string b = "--" + bm.Groups[1].Value;
                foreach (var part in body.Split(new[] { b }, StringSplitOptions.None).Skip(1))
                {
                    if (part.StartsWith("--")) break;
                    var ph = Headers(part.TrimStart('\n'), out string pbody);
                    ReadPart(m, ph, pbody);
                }
                return;
            }
            h.TryGetValue("Content-Disposition", out var cd);
            var fn = System.Text.RegularExpressions.Regex.Match((cd ?? "") + ";" + ct, "(file)?name=\"?([^\";]+)\"?");
            byte[] data = Content(h, body);
            if ((cd ?? "").StartsWith("attachment", StringComparison.OrdinalIgnoreCase) || (!ct.StartsWith("text/") && fn.Success))
                m.Attachments.Add(fn.Success ? Dec(fn.Groups[2].Value) : "attachment.bin", data);
            else if (ct.StartsWith("text/html", StringComparison.OrdinalIgnoreCase))
                m.HTMLBody = Encoding.UTF8.GetString(data);
            else if (m.Body == null)
                m.Body = Encoding.UTF8.GetString(data);
        }
    }
}
