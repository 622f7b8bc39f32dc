/*
 * Static helpers for the add-in: Outlook registry entries, per-user app-data folders and request
 * files, reading and creating Outlook items, requests to the SmartOffice server, lookup texts,
 * grid formatting, posting options and Brazilian tax-number checks. Most server helpers follow one
 * pattern: fetch a request template from the SIManager singleton, fill it with string.Format or
 * LINQ to XML, send it with SI.SendFile, check SI.IsResponseStatusOK, then parse the returned XML.
 * GetDataFromResponse drives the paged searches and hands each page to RecordsToTable, which names
 * columns through GetHeaderText and Constants.HeaderTextDoc. Lookup texts come from the lookup
 * document kept in the application settings, with a server fetch as a fallback in PopulateTypes.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Outlook = Microsoft.Office.Interop.Outlook;
using OutlookHelper = Tortaza.SmartOffice.Client.SmartMailOLPlugin.OutlookHelper;
#endregion

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The add-in's shared helpers: registration, folders and request files, Outlook items, the
    /// server requests behind the grids, lookups and posting options.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// Reads SIManager.Instance on every access, so each helper uses the current singleton
        /// rather than one captured when the class loads.
        /// </summary>
        private static SIManager SI { get { return SIManager.Instance; } }
        /// <summary>
        /// Outlook reads its add-in list from this key; the add-in's own subkey sits under it and
        /// is named by AddinProgId.
        /// </summary>
        private const string AddinsKey = @"SOFTWARE\Microsoft\Office\Outlook\Addins";
        private const string AddinProgId = "SmartOffice.SmartClientOLPlugin.Connect";

        #region Registration
        /// <summary>
        /// Registers the add-in with Outlook for every user of the machine (LoadBehavior 3: load at start-up).
        /// </summary>
        internal static void CustomRegister(Type t)
        {
            try
            {
                // CreateSubKey opens the key when it already exists, so registering again
                // overwrites the values instead of failing; it writes under HKEY_LOCAL_MACHINE,
                // which needs administrator rights.
                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AddinsKey + "\\" + AddinProgId);
                rk.SetValue("FriendlyName", "SmartOffice Client Plugin for Outlook");
                rk.SetValue("Description", "SmartOffice contact, activity and correspondence details in Outlook.");
                rk.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                // The manifest value is the assembly's file URI with ".vsto" appended, and
                // "|vstolocal" makes the VSTO runtime load the add-in from that local folder.
                rk.SetValue("Manifest", new Uri(t.Assembly.Location).AbsoluteUri + ".vsto|vstolocal");
                rk.Close();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Removes the add-in's subkey and everything beneath it; any failure, such as missing
        /// rights, is swallowed and the method returns silently.
        /// </summary>
        internal static void CustomUnregister(Type t)
        {
            try
            {
                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(AddinsKey, true);
                if (rk != null)
                {
                    // Passing false means an add-in that was never registered raises no error.
                    rk.DeleteSubKeyTree(AddinProgId, false);
                    rk.Close();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Removes the class's CLSID hive and its ProgID hive, for a registration left half done.
        /// </summary>
        internal static void CleanRegistry(Type t)
        {
            RegistryKey HKCR = Microsoft.Win32.Registry.ClassesRoot;
            try
            {
                // CLSID subkeys are named by the GUID in upper case inside braces, so the type's
                // GUID is formatted the same way for the match.
                string GuidStr = "{" + t.GUID.ToString().ToUpper() + "}";
                RegistryKey rk = HKCR.OpenSubKey("CLSID\\" + GuidStr + "\\ProgId", false);
                // The ProgID is read before the CLSID tree is deleted, because the ProgId subkey
                // lives inside that tree; if the subkey is missing, rk is null, the call throws,
                // and the catch leaves the registry untouched.
                string ProgID = (string)rk.GetValue("", String.Empty);
                rk.Close();
                rk = HKCR.OpenSubKey("CLSID\\", true);
                rk.DeleteSubKeyTree(GuidStr);
                // An empty default value means no ProgID hive is known, so only the CLSID tree is
                // removed.
                if (!string.IsNullOrEmpty(ProgID))
                    HKCR.DeleteSubKeyTree(ProgID);
                rk.Close();
            }
            catch (Exception)
            { }
        }
        #endregion

        #region Folders and files
        private static string GetAppDataDir(string sub)
        {
            // The root folder name from Constants may hold backslashes, which are turned into the
            // platform separator before the path is joined under the local application data
            // folder.
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Constants.DIR_ROOT_NAME.Replace('\\', Path.DirectorySeparatorChar)), sub);
            // Every caller gets a folder that exists, since it is created on first use;
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }

        internal static string GetLogDirPath() { return GetAppDataDir(Constants.DIR_LOG_NAME); }

        internal static string GetTempDirPath() { return GetAppDataDir(Constants.DIR_TEMP_NAME); }

        /// <summary>
        /// Writes the request to a new file in the cache folder and returns its path.
        /// </summary>
        internal static string GetRequestFile(string RequestXml)
        {
            // Guid.NewGuid with format "N" gives 32 hex digits without hyphens, so each request
            // gets its own file and concurrent requests do not overwrite one another.
            string path = Path.Combine(GetAppDataDir(Constants.DIR_CACHE_NAME), "request_" + Guid.NewGuid().ToString("N") + ".ezd");
            // A null request is written as an empty file; Encoding.UTF8.GetBytes writes no
            // byte-order mark.
            File.WriteAllBytes(path, Encoding.UTF8.GetBytes(RequestXml ?? string.Empty));
            return path;
        }

        /// <summary>
        /// Creates an empty response file in the cache folder and returns its path.
        /// </summary>
        internal static string GetResponseFile()
        {
            // The empty file exists before it is handed out, so the path can be given to code that
            // writes the response into an existing file.
            string path = Path.Combine(GetAppDataDir(Constants.DIR_CACHE_NAME), "response_" + Guid.NewGuid().ToString("N") + ".ezd");
            File.WriteAllBytes(path, new byte[0]);
            return path;
        }
        #endregion

        #region Outlook items and e-mail
        /// <summary>
        /// Builds an activity from an appointment with type "1"; its Guid follows the same identity
        /// rule as the quick sync in SOClientTask, so both code paths key the same occurrence
        /// identically.
        /// </summary>
        internal static ActivityInfo ReadOutlookActivity(Outlook.AppointmentItem item)
        {
            ActivityInfo info = new ActivityInfo();
            info.IsAppointmentItem = true;
            info.IsAllDayEvent = item.AllDayEvent;
            info.Subject = StripContactNameinSubject(item.Subject);
            info.StartTime = item.Start;
            info.EndTime = item.End;
            info.Location = item.Location;
            info.ActivityType = "1";
            info.Guid = item.GlobalAppointmentID;
            if (item.IsRecurring)
            {
                // A recurring item's occurrences share one GlobalAppointmentID, so the start is
                // appended: local date with a fixed noon time for all-day items, UTC start in
                // Constants.UTCDBDateFormat for timed ones.
                info.Guid = item.GlobalAppointmentID + "_" + (item.AllDayEvent
                    ? string.Format("{0:yyyy-MM-dd 12:00:00}", item.Start)
                    : string.Format("{0:" + Constants.UTCDBDateFormat + "}", item.Start.ToUniversalTime()));
            }
            return info;
        }

        /// <summary>
        /// Tasks have no global appointment ID, so the EntryID is their identity; the activity type
        /// is "3" and IsAllDayEvent keeps its default.
        /// </summary>
        internal static ActivityInfo ReadOutlookTask(Outlook.TaskItem item)
        {
            ActivityInfo info = new ActivityInfo();
            info.IsAppointmentItem = false;
            info.Subject = StripContactNameinSubject(item.Subject);
            info.StartTime = item.StartDate;
            info.EndTime = item.DueDate;
            info.ActivityType = "3";
            info.Guid = item.EntryID;
            return info;
        }

        /// <summary>
        /// Sync writes "Subject (Contact Name)"; the contact part is dropped.
        /// </summary>
        internal static string StripContactNameinSubject(string subject)
        {
            if (string.IsNullOrEmpty(subject)) return string.Empty;
            // Removes only a final parenthesised group with the spaces around it, e.g. "Call
            // (Contact)" becomes "Call"; nested parentheses such as "A (b (c))" do not match and
            // the subject is returned whole.
            return Regex.Replace(subject, @"\s*\([^()]*\)\s*$", string.Empty);
        }

        internal static void ReadContactInfo(Outlook.ContactItem contact, ContactInfo info, OutlookHelper helper)
        {
            // Either argument being null leaves info unchanged, with no error raised.
            if (contact == null || info == null) return;
            info.FirstName = contact.FirstName;
            info.LastName = contact.LastName;
            info.FullName = contact.FullName;
            info.CompanyName = contact.CompanyName;
            // With an OutlookHelper the stored address is resolved through GetSMTPAddress; without
            // one the raw Email1Address is kept.
            info.EmailAddress = helper != null ? helper.GetSMTPAddress(contact.Email1Address) : contact.Email1Address;
        }

        /// <summary>
        /// Sends the activity of the Outlook item to SmartOffice (INSERT_ACTIVITY) with its contact
        /// and keeps it in the activity map under its Guid.
        /// </summary>
        internal static void InsertActivities(ActivityInfo info)
        {
            InsertActivity.Transaction = "insert";
            InsertActivity.InitializeStrings();
            XmlNode requestNode = SI.LoadXMLTemplate(SIRequestXMLIds.InsertActivity);
            string fullDateTime = Constants.UTCDBDateFormat;
            SI.SetNodeValue(requestNode, InsertActivity.ActivityType, info.ActivityType);
            SI.SetNodeValue(requestNode, InsertActivity.Subject, info.Subject);
            // Date, Time and EndDate are all filled with the full UTC date-time in the database
            // format, so the server gets the time of day in both the Date and the Time node.
            SI.SetNodeValue(requestNode, InsertActivity.Date, info.StartTime.ToUniversalTime().ToString(fullDateTime));
            SI.SetNodeValue(requestNode, InsertActivity.Time, info.StartTime.ToUniversalTime().ToString(fullDateTime));
            SI.SetNodeValue(requestNode, InsertActivity.EndDate, info.EndTime.ToUniversalTime().ToString(fullDateTime));
            SI.SetNodeValue(requestNode, InsertActivity.AllDayEvent, info.IsAllDayEvent ? "1" : "0");
            SI.SetNodeValue(requestNode, InsertActivity.Place, info.Location);
            SI.SetNodeValue(requestNode, InsertActivity.ToDo, (info.IsAppointmentItem ? Constants.OutToDoFields.AppointmentItem : Constants.OutToDoFields.TaskItem).ToString());
            SI.SetNodeValue(requestNode, InsertActivity.GetXPath("OutlookGUID"), info.Guid);
            // Without a contact, the ContactID element is taken out of the template altogether, so
            // the request carries no empty contact reference.
            if (string.IsNullOrEmpty(info.ActivityContactID))
            {
                XmlNode contactNode = requestNode.SelectSingleNode(InsertActivity.ContactID);
                if (contactNode != null) contactNode.ParentNode.RemoveChild(contactNode);
            }
            else
            {
                SI.SetNodeValue(requestNode, InsertActivity.ContactID, info.ActivityContactID);
            }
            string response = SI.SendFile(requestNode.OuterXml);
            if (SI.IsResponseStatusOK)
            {
                // The new id is the first Activity under the response's insert element; a response
                // without one gives an empty string rather than null.
                info.ActivityID = GetIds(response, XMLTags.insert, XMLTags.Activity).FirstOrDefault() ?? string.Empty;
                info.ActivityStatus = "1";
                // The map is keyed by Guid, so a second insert of the same Outlook item replaces
                // the earlier entry; a failed response leaves info and the map untouched.
                if (!string.IsNullOrEmpty(info.Guid)) SI.ActivityMap[info.Guid] = info;
            }
        }

        /// <summary>
        /// A new mail in Outlook to the addresses (";" separated), one mail each when
        /// isMultiMail is set, with the body (HTML when it looks like HTML) and subject.
        /// </summary>
        internal static void LaunchEmail(string to, Outlook.Application app, bool isMultiMail, string body, string subject)
        {
            // Addresses may be split by ";" or ","; blanks are trimmed and dropped. For "A, B;"
            // this gives A and B.
            List<string> addresses = (to ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0).ToList();
            // Without isMultiMail the addresses are joined into one To line, "A; B"; with it, each
            // gets its own mail. A null or empty list then yields one mail with an empty To, or no
            // mail at all in multi-mail mode.
            List<string> targets = isMultiMail ? addresses : new List<string>() { string.Join("; ", addresses) };
            foreach (string target in targets)
            {
                Outlook.MailItem mail = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
                mail.To = target;
                mail.Subject = subject;
                // A body whose first non-blank character is "<" is taken as HTML; any other body,
                // including null, goes to the plain-text Body.
                if (!string.IsNullOrEmpty(body) && body.TrimStart().StartsWith("<"))
                    mail.HTMLBody = body;
                else
                    mail.Body = body;
                // Display(false) opens the mail without blocking, so the loop opens every mail
                // before the user acts on any of them.
                mail.Display(false);
            }
        }

        /// <summary>
        /// Puts the HTML letter into the mail being composed (the inspector's item), or into a new
        /// mail when there is none.
        /// </summary>
        internal static void LaunchEmailEx(string to, Outlook.Inspector inspector, string htmlPath, string subject)
        {
            // The file is read first, so a missing or unreadable file throws before any mail is
            // created or changed.
            string html = File.ReadAllText(htmlPath);
            // An inspector showing something other than a mail gives null from the cast, so a new
            // mail is created as if there were no inspector.
            Outlook.MailItem mail = inspector != null ? inspector.CurrentItem as Outlook.MailItem : null;
            if (mail == null)
            {
                mail = (Outlook.MailItem)Globals.ThisAddIn.Application.CreateItem(Outlook.OlItemType.olMailItem);
            }
            // Empty To or subject values leave the composed mail's own values in place; the HTML
            // body is always replaced.
            if (!string.IsNullOrEmpty(to)) mail.To = to;
            if (!string.IsNullOrEmpty(subject)) mail.Subject = subject;
            mail.HTMLBody = html;
            mail.Display(false);
        }

        /// <summary>
        /// Makes the relative src/href of an HTML file absolute (the file's folder), so that the
        /// mail's images resolve; returns the file's path.
        /// </summary>
        internal static string AppendFullPathForHtml(string htmlPath)
        {
            string dir = Path.GetDirectoryName(htmlPath);
            string html = File.ReadAllText(htmlPath);
            // Matches only double-quoted src and href values that do not start with a URI scheme
            // (such as "http:" or "cid:"), "/" or "#". For example, src="img/a.png" becomes the
            // folder path joined with "img/a.png". A drive path such as "C:\..." looks like a
            // scheme, so a second run leaves paths already made absolute unchanged.
            html = Regex.Replace(html, "(src|href)=\"(?![a-zA-Z][a-zA-Z0-9+.-]*:|/|#)([^\"]+)\"", m => m.Groups[1].Value + "=\"" + Path.Combine(dir, m.Groups[2].Value) + "\"");
            // The file is overwritten in place, and the same path is returned for the caller to
            // read back.
            File.WriteAllText(htmlPath, html);
            return htmlPath;
        }

        /// <summary>
        /// Late-bound call of a method of a COM class by ProgID. The arguments are by reference
        /// (their new values are written back to args); result gets the return value too.
        /// </summary>
        internal static object RunComMethods(string progId, string method, object[] args, ref object result)
        {
            // result is reset first, so on any failure, logged below, both the return value and
            // result are null.
            result = null;
            try
            {
                Type type = Type.GetTypeFromProgID(progId);
                if (type == null)
                {
                    SI.LogMessage("ProgID not registered: " + progId);
                    return null;
                }
                object obj = Activator.CreateInstance(type);
                // ParameterModifier needs a count of at least one, hence the Math.Max for a method
                // with no arguments; a null args array throws here and ends up in the catch.
                ParameterModifier modifier = new ParameterModifier(Math.Max(1, args.Length));
                // Marking every argument by reference makes InvokeMember copy the callee's out and
                // ref values back into args.
                for (int i = 0; i < args.Length; i++) modifier[i] = true;
                result = type.InvokeMember(method, BindingFlags.InvokeMethod, null, obj, args, new[] { modifier }, null, null);
            }
            catch (Exception ex)
            {
                SI.LogException(ex);
            }
            return result;
        }
        #endregion

        #region Server requests
        /// <summary>
        /// Sends the request named in info (its template filled with info.Args), pages through
        /// the answer unless SkipMoreRecords, and puts the records of info.TableName into info.dt
        /// with the header texts of info.HeaderTextNode as column names (and the whole answer in
        /// info.ResponseDataset when IsDatasetNeeded).
        /// </summary>
        internal static void GetDataFromResponse(RequestInfo info)
        {
            XmlNode template = SI.GetRequestxml(info.Request);
            if (template == null)
            {
                SI.LogMessage("No request template: " + info.Request);
                return;
            }
            // The template's InnerXml doubles as a format string, so {0}, {1}... take info.Args in
            // order; the result must still parse as XML.
            XDocument request = XDocument.Parse(info.Args != null ? string.Format(template.InnerXml, info.Args) : template.InnerXml);
            if (!string.IsNullOrEmpty(info.NodeToRemove))
            {
                // Every element with that name is removed, wherever it sits in the request.
                request.Descendants(info.NodeToRemove).Remove();
            }
            DataTable dt = null;
            DataSet ds = info.IsDatasetNeeded ? new DataSet() : null;
            string searchId = string.Empty;
            // Each pass sends one page; the first pass sends no searchid, and later passes put the
            // server's searchid onto the request's search element to ask for the next page.
            do
            {
                XElement search = request.Descendants("search").FirstOrDefault();
                if (search != null && !string.IsNullOrEmpty(searchId)) search.SetAttributeValue("searchid", searchId);
                string response = SI.SendFile(request.ToString(SaveOptions.DisableFormatting));
                // A failed status or empty answer ends paging; if this happens on the first page,
                // info.dt is left null.
                if (!SI.IsResponseStatusOK || string.IsNullOrEmpty(response)) break;
                XDocument xresp = XDocument.Parse(response);
                if (ds != null)
                {
                    // With IsDatasetNeeded, every page is read into the same DataSet, so it ends
                    // up holding all pages rather than just the last.
                    ds.ReadXml(new StringReader(response));
                }
                // Only records that are direct children of a search element count, so nested
                // elements with the same name are not taken as rows.
                DataTable page = RecordsToTable(xresp.Descendants(info.TableName).Where(e => e.Parent != null && e.Parent.Name == "search"), info);
                if (dt == null) dt = page;
                else dt.Merge(page, false, MissingSchemaAction.Add);
                XElement sresp = xresp.Descendants("search").FirstOrDefault();
                // Paging goes on only while the response's search element says more="true"; any
                // other value or a missing element clears searchId and ends the loop.
                searchId = sresp != null && (string)sresp.Attribute("more") == "true" ? (string)sresp.Attribute("searchid") : string.Empty;
            }
            while (!info.SkipMoreRecords && !string.IsNullOrEmpty(searchId));
            info.dt = dt;
            info.ResponseDataset = ds;
        }

        /// <summary>
        /// One row a record: "id" and each column (a nested column gives its text, or the id it
        /// points to), named by the header text when HeaderText has one.
        /// </summary>
        private static DataTable RecordsToTable(IEnumerable<XElement> records, RequestInfo info)
        {
            DataTable dt = new DataTable(info.TableName);
            // Leading and trailing slashes are trimmed so the section path joins cleanly with "/"
            // and the column name below.
            string headerNode = (info.HeaderTextNode ?? string.Empty).Trim('/');
            foreach (XElement record in records)
            {
                DataRow row = dt.NewRow();
                if (!info.DeleteID)
                {
                    // The id column is created on the first record, so an empty record set gives a
                    // table with no columns at all.
                    if (!dt.Columns.Contains("id")) dt.Columns.Add("id");
                    row["id"] = (string)record.Attribute("id");
                }
                // The columns of a nested record named in TablestoMerge (e.g. the party's Contact) join the row.
                foreach (XElement col in record.Elements().SelectMany(c => info.TablestoMerge != null && info.TablestoMerge.Contains(c.Name.LocalName) ? c.Elements() : new[] { c }))
                {
                    // Columns with a HeaderText entry are named by that text; all others keep the
                    // XML element name.
                    string name = GetHeaderText(headerNode + "/" + col.Name.LocalName);
                    if (string.IsNullOrEmpty(name)) name = col.Name.LocalName;
                    if (!dt.Columns.Contains(name))
                    {
                        Type type = typeof(string);
                        XmlNode node = Constants.HeaderTextDoc.DocumentElement == null ? null : Constants.HeaderTextDoc.SelectSingleNode("/Root/" + headerNode + "/" + col.Name.LocalName);
                        // A "type" attribute such as "DateTime" is resolved as System.DateTime; an
                        // unknown name falls back to string.
                        if (node != null && node.Attributes["type"] != null) type = Type.GetType("System." + node.Attributes["type"].Value) ?? typeof(string);
                        dt.Columns.Add(name, type);
                    }
                    // For an element with children, its id attribute is used when present,
                    // otherwise the text of its first child; a plain element gives its text.
                    string value = col.HasElements && col.Attribute("id") == null ? col.Elements().First().Value : col.HasElements ? (string)col.Attribute("id") : col.Value;
                    // A plain element that carries an id attribute contributes the id, not its
                    // text, so references to other records keep their key.
                    if (col.Attribute("id") != null && !col.HasElements) value = (string)col.Attribute("id");
                    if (string.IsNullOrEmpty(value)) row[name] = DBNull.Value;
                    else
                    {
                        // Values are converted with the invariant culture; any value that does not
                        // fit the column type is stored as DBNull instead of failing the whole
                        // page.
                        try { row[name] = Convert.ChangeType(value, dt.Columns[name].DataType, CultureInfo.InvariantCulture); }
                        catch (Exception) { row[name] = DBNull.Value; }
                    }
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// The ids of the records of the table in the answer's element tag (insert, update...).
        /// </summary>
        internal static List<string> GetIds(string response, string tag, string table)
        {
            List<string> ids = new List<string>();
            try
            {
                // Only the direct table children of each tag element are read, e.g. Activity
                // elements directly under insert.
                foreach (XElement el in XDocument.Parse(response).Descendants(tag).Elements(table))
                {
                    string id = (string)el.Attribute("id");
                    if (!string.IsNullOrEmpty(id)) ids.Add(id);
                }
            }
            catch (Exception ex) { SI.LogException(ex); }
            return ids;
        }

        /// <summary>
        /// The number part of a record id ("Activity.1.23" gives "23").
        /// </summary>
        internal static string GetId(string id)
        {
            if (string.IsNullOrEmpty(id)) return string.Empty;
            string[] parts = id.Split('.');
            // A string without a dot is returned whole, since Split then yields one part.
            return parts[parts.Length - 1];
        }

        /// <summary>
        /// Deletes the record of the grid's current row (id column), or the given id when there is
        /// no grid, and takes the row out of the grid.
        /// </summary>
        internal static void DeleteRecord(DataGridView grid, string table, string id)
        {
            // When the grid has a current row, its id cell takes the place of the id argument.
            if (grid != null && grid.CurrentRow != null)
                id = Convert.ToString(grid.CurrentRow.Cells["id"].Value);
            if (string.IsNullOrEmpty(id)) return;
            XDocument request = XDocument.Parse(SI.GetRequestxml(Constants.DeleteRecord).InnerXml);
            // The template's first record element under delete is renamed to the target table, so
            // one template serves any table.
            XElement record = request.Descendants("delete").Elements().First();
            record.Name = table;
            record.SetAttributeValue("id", id);
            SI.SendFile(request.ToString(SaveOptions.DisableFormatting));
            if (SI.IsResponseStatusOK && grid != null && grid.CurrentRow != null)
            {
                // A grid bound to a DataTable has the row removed from the table at the current
                // row's index, then AcceptChanges commits the table's pending changes; an unbound
                // grid has the row removed directly.
                if (grid.DataSource is DataTable dt)
                {
                    dt.Rows.RemoveAt(grid.CurrentRow.Index);
                    dt.AcceptChanges();
                }
                else grid.Rows.Remove(grid.CurrentRow);
            }
        }

        /// <summary>
        /// Links each record (table id, record ids) to each selected DOL advice.
        /// </summary>
        internal static void ProcessDolAdvice(string tableId, List<string> ids, List<string> adviceIds)
        {
            if (ids == null || adviceIds == null || adviceIds.Count == 0) return;
            XmlNode template = SI.GetRequestxml(Constants.DolAdviceLink_Insert);
            if (template == null) return;
            // One request is sent for each record and advice pair, e.g. 2 records and 3 advices
            // give 6 requests; responses are not checked.
            foreach (string id in ids)
                foreach (string adviceId in adviceIds)
                    SI.SendFile(string.Format(template.InnerXml, tableId, id, adviceId));
        }

        /// <summary>
        /// The DOL advice links of a record: link id, advice id and name.
        /// </summary>
        internal static List<AdviceLinkInfo> GetAdviceInfo(string linkId)
        {
            List<AdviceLinkInfo> list = new List<AdviceLinkInfo>();
            XmlNode template = SI.GetRequestxml(Constants.SELECTEDADVICES);
            if (template == null) return list;
            string response = SI.SendFile(string.Format(template.InnerXml, linkId));
            if (!SI.IsResponseStatusOK) return list;
            foreach (XElement link in XDocument.Parse(response).Descendants("DolAdviceLink"))
            {
                // A link missing the DolAdviceID element or any DolAdviceName gets null in that
                // field.
                list.Add(new AdviceLinkInfo()
                {
                    DolAdviceLinkId = (string)link.Attribute("id"),
                    DolAdviceId = (string)link.Element("DolAdviceID"),
                    DolAdviceName = link.Descendants("DolAdviceName").Select(e => e.Value).FirstOrDefault()
                });
            }
            return list;
        }

        /// <summary>
        /// Removes the record's advice links that are no longer selected.
        /// </summary>
        internal static void DeleteExistingAdvices(string linkId, List<string> keepAdviceIds)
        {
            // Each link GetAdviceInfo returns is deleted through DeleteRecord with no grid, so the
            // link's own id is used, at one request per link.
            foreach (AdviceLinkInfo link in GetAdviceInfo(linkId))
            {
                DeleteRecord(null, "DolAdviceLink", link.DolAdviceLinkId);
            }
        }

        /// <summary>
        /// The ids of the contact's policies (of the holding type when given).
        /// </summary>
        internal static void GetPolicyIDList(string contactId, out List<string> policies, string holdingType)
        {
            // The out list is set before any early return, so callers always get a list, empty
            // when the template is missing or the request fails.
            policies = new List<string>();
            XmlNode template = SI.GetRequestxml(Constants.PolicyIDList);
            if (template == null) return;
            string response = SI.SendFile(string.Format(template.InnerXml, contactId, holdingType));
            if (!SI.IsResponseStatusOK) return;
            policies = PolicyIds(response);
        }

        internal static void GetGrpPolicyIDs(string contactId, out List<string> policies)
        {
            policies = new List<string>();
            XmlNode template = SI.GetRequestxml(Constants.GetGroupPolicyList);
            if (template == null) return;
            string response = SI.SendFile(string.Format(template.InnerXml, contactId));
            if (!SI.IsResponseStatusOK) return;
            policies = PolicyIds(response);
        }

        /// <summary>
        /// The policies of the contact's interest parties (search/InterestParty/Policy ids), each once.
        /// </summary>
        private static List<string> PolicyIds(string response)
        {
            // Policy ids repeated across interest parties are kept once, and elements without an
            // id are dropped.
            return XDocument.Parse(response).Descendants("InterestParty").Elements("Policy").Select(e => (string)e.Attribute("id")).Where(s => !string.IsNullOrEmpty(s)).Distinct().ToList();
        }

        /// <summary>
        /// The interest parties of a holding (InterestPartySearch) into dt.
        /// </summary>
        internal static void GetInterestParties(ref DataTable dt, string holdingId)
        {
            RequestInfo info = new RequestInfo();
            info.Request = Constants.InterestPartySearch;
            info.Args = new object[] { holdingId };
            info.TableName = "InterestParty";
            info.HeaderTextNode = "InterestParty";
            // Merging Contact makes the contact's fields columns of each interest-party row.
            info.TablestoMerge = new List<string>() { "Contact" };
            GetDataFromResponse(info);
            dt = info.dt;
        }

        /// <summary>
        /// Opens the contact search (FormSearchContacts) and returns the picked name and id (and in dt the found contacts' e-mail addresses).
        /// </summary>
        internal static void SearchContact(ref string name, ref string id, eContactSearchType type)
        {
            // Runs the full search and discards the e-mail address table the longer overload
            // builds.
            DataTable dt = null;
            SearchContact(ref name, ref id, type, ref dt);
        }

        internal static void SearchContact(ref string name, ref string id, eContactSearchType type, ref DataTable dt)
        {
            FormSearchContacts form = new FormSearchContacts();
            form.ContactSearchType = type;
            // A cancelled search dialog returns at once, leaving name, id and dt as the caller
            // passed them.
            if (form.ShowDialog() != DialogResult.OK) return;
            DataTable found = null;
            // The e-mail addresses of the contacts found: ContactID, Preferred and the address.
            DataTable addresses = new DataTable("WebAddress");
            addresses.Columns.Add("ContactID");
            addresses.Columns.Add("Preferred");
            addresses.Columns.Add(ResourceHelper.TXT_SPTYPE_EMAIL);
            // Up to two searches run, the general condition and the business one; an empty
            // expression is skipped.
            foreach (string expr in new[] { form.SIExpr, form.SIExpr_Business })
            {
                if (string.IsNullOrEmpty(expr)) continue;
                // The template is cloned so the shared cached request is not altered by the
                // condition written into it.
                XmlNode requestNode = SI.GetRequestxml(Constants.SEARCHCONTACTS).Clone();
                requestNode.SelectSingleNode("request/search/condition").InnerXml = expr;
                DataSet ds = new DataSet();
                string response = SI.SendFile(requestNode.InnerXml);
                ds.ReadXml(new StringReader(response));
                foreach (XElement web in XDocument.Parse(response).Descendants("WebAddress").Where(w => !string.IsNullOrEmpty((string)w.Element("Address"))))
                    addresses.Rows.Add((string)web.Ancestors("Contact").First().Attribute("id"), (string)web.Element("Preferred"), (string)web.Element("Address"));
                DataTable part = ds.Tables["Contact"];
                if (part == null) continue;
                if (found == null) found = part;
                else found.Merge(part, true, MissingSchemaAction.Ignore);
            }
            // dt gets the address table even when no contact is found below.
            dt = addresses;
            if (found == null || found.Rows.Count == 0)
            {
                MessageBox.Show(ResourceHelper.MSG_RECORD_UNAVAILABLE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FormContacts contacts = new FormContacts();
            contacts.contacts = found;
            // Cancelling the contact list leaves name and id unchanged.
            if (contacts.ShowDialog() == DialogResult.OK)
            {
                name = contacts.SelectedName;
                id = contacts.SelectedContactID;
            }
        }
        #endregion

        #region Lookups and grids
        /// <summary>
        /// The text of a lookup value (index) from the lookups kept after sign-in; the value
        /// itself when it is not found.
        /// </summary>
        internal static string GetLookupstringvalues(string value, Constants.eLookupId lookupId)
        {
            try
            {
                XmlDocument doc = Properties.Settings.Default.LookUpDocument;
                if (doc == null || string.IsNullOrEmpty(value)) return value;
                // The XPath is built by joining strings; a value that breaks the expression
                // throws, is logged, and comes back unchanged from the catch below.
                XmlNode node = doc.SelectSingleNode("response/get/lookup[@id='" + (int)lookupId + "']/value[@index='" + value + "']");
                return node != null ? node.InnerText : value;
            }
            catch (Exception ex)
            {
                SI.LogException(ex);
                return value;
            }
        }

        internal static void GetLookupstringvalues(ref DataTable dt, string column, Constants.eLookupId lookupId)
        {
            if (dt == null || !dt.Columns.Contains(column)) return;
            // ReadOnly is cleared so the lookup text can be written over the stored index.
            dt.Columns[column].ReadOnly = false;
            foreach (DataRow row in dt.Rows)
            {
                // DBNull cells are skipped; each other cell takes its lookup text, or keeps its
                // value when no text is found.
                if (row[column] != DBNull.Value)
                    row[column] = GetLookupstringvalues(Convert.ToString(row[column]), lookupId);
            }
        }

        /// <summary>
        /// Puts the user's name in place of the user id in the column.
        /// </summary>
        internal static DataTable PopulateUserNames(DataTable dt, string column)
        {
            if (dt == null || !dt.Columns.Contains(column)) return dt;
            dt.Columns[column].ReadOnly = false;
            foreach (DataRow row in dt.Rows)
            {
                string id = Convert.ToString(row[column]);
                if (string.IsNullOrEmpty(id)) continue;
                string name = SI.GetUserName(id);
                // An id without a known user name keeps the id in the cell.
                if (!string.IsNullOrEmpty(name)) row[column] = name;
            }
            return dt;
        }

        /// <summary>
        /// Fills the combo box with the values of a lookup (an empty first item when asked).
        /// </summary>
        internal static void PopulateTypes(string lookupId, ref ComboBox combo, bool addEmpty)
        {
            combo.Items.Clear();
            if (addEmpty) combo.Items.Add(new ComboboxItem(string.Empty, string.Empty));
            XmlDocument doc = Properties.Settings.Default.LookUpDocument;
            // The lookup document kept in the settings is tried first; the server is asked only
            // when it holds no values for this lookup.
            XmlNodeList values = doc == null ? null : doc.SelectNodes("response/get/lookup[@id='" + lookupId + "']/value");
            if (values == null || values.Count == 0)
            {
                string response = SI.GetLookup(lookupId);
                if (!string.IsNullOrEmpty(response))
                {
                    XmlDocument fresh = new XmlDocument();
                    fresh.LoadXml(response);
                    // The fresh response is searched for the lookup element at any depth, not only
                    // under response/get.
                    values = fresh.SelectNodes("//lookup[@id='" + lookupId + "']/value");
                }
            }
            if (values != null)
            {
                foreach (XmlNode value in values)
                    combo.Items.Add(new ComboboxItem(value.InnerText, value.Attributes["index"] != null ? value.Attributes["index"].Value : value.InnerText));
            }
            combo.DisplayMember = "Text";
            combo.ValueMember = "Value";
            // The callers read SelectedItem whenever the list has items: the first (or the empty) choice.
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows only the grid's columns that HeaderText marks visible in the section.
        /// </summary>
        internal static void ShowHideGridColumns(ref DataGridView grid, string sectionId)
        {
            List<string> visible;
            // A section without an entry in VisibleColumns leaves every column's visibility as it
            // was.
            if (!SI.VisibleColumns.TryGetValue(sectionId, out visible)) return;
            foreach (DataGridViewColumn col in grid.Columns)
            {
                // A column stays visible when its name or its header text is in the list.
                col.Visible = visible.Contains(col.Name) || visible.Contains(col.HeaderText);
            }
        }

        /// <summary>
        /// The HTML of the column as plain text, for a grid cell.
        /// </summary>
        internal static void ShowHtmlColInGridcell(ref DataTable dt, string column)
        {
            if (dt == null || !dt.Columns.Contains(column)) return;
            dt.Columns[column].ReadOnly = false;
            foreach (DataRow row in dt.Rows)
            {
                if (row[column] == DBNull.Value) continue;
                // Tags become spaces before whitespace is collapsed and entities decoded, e.g.
                // "<p>A&amp;B</p><p>C</p>" gives "A&B C"; decoding comes last so a decoded "<" is
                // not stripped as a tag.
                string text = Regex.Replace(Convert.ToString(row[column]), "<[^>]+>", " ");
                row[column] = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, @"\s+", " ").Trim());
            }
        }

        internal static void SetLinkCursoronGrid(ref DataGridView grid, int row, int col)
        {
            // DataGridView events report -1 for header rows and columns, which have no cell here.
            if (row < 0 || col < 0) return;
            grid.Cursor = grid.Columns[col] is DataGridViewLinkColumn || grid.Rows[row].Cells[col] is DataGridViewLinkCell ? Cursors.Hand : Cursors.Default;
        }

        /// <summary>
        /// Shows a URL cell as a link.
        /// </summary>
        internal static void ShowCellValueAsLink(ref DataGridView grid, int row, int col)
        {
            if (row < 0 || col < 0) return;
            DataGridViewCell cell = grid.Rows[row].Cells[col];
            string value = Convert.ToString(cell.Value);
            // Only absolute, well-formed URIs become links, and a cell already converted is left
            // alone.
            if (cell is DataGridViewLinkCell || !Uri.IsWellFormedUriString(value, UriKind.Absolute)) return;
            grid.Rows[row].Cells[col] = new DataGridViewLinkCell() { Value = value };
        }

        /// <summary>
        /// Copies src into dt with each column named by its header text under xpath.
        /// </summary>
        internal static void FormatColumnHeader(ref DataTable dt, DataTable src, string xpath)
        {
            // The source table is copied, so src keeps its original column names.
            dt = src.Copy();
            foreach (DataColumn col in dt.Columns)
            {
                // xpath is joined to the column name as is, so it has to end with "/".
                string header = GetHeaderText(xpath + col.ColumnName);
                // A header text already used as a column name is skipped, which avoids the
                // duplicate-name error that renaming would raise.
                if (!string.IsNullOrEmpty(header) && !dt.Columns.Contains(header)) col.ColumnName = header;
            }
        }

        /// <summary>
        /// The participants as grid rows (name, e-mail, primary).
        /// </summary>
        internal static void PopulateParticipantsGrid(DataGridView grid, Dictionary<string, DataGridViewRow> selected, Dictionary<string, Participant> participants)
        {
            foreach (KeyValuePair<string, DataGridViewRow> user in selected)
            {
                // Users already in the dictionary are skipped, so details the user changed, such
                // as IsPrimary, survive a repeat call.
                if (participants.ContainsKey(user.Key)) continue;
                participants.Add(user.Key, new Participant()
                {
                    UserID = user.Key,
                    Name = Convert.ToString(user.Value.Cells[0].Value),
                    Email = user.Value.DataGridView != null && user.Value.DataGridView.Columns.Contains("Email") ? Convert.ToString(user.Value.Cells["Email"].Value) : string.Empty,
                    IsPrimary = participants.Count == 0
                });
            }
            // The grid is bound to a snapshot list of anonymous objects, so later changes to the
            // dictionary show only after this method runs again.
            grid.DataSource = participants.Values.Select(p => new { p.UserID, p.Name, p.Email, p.IsPrimary }).ToList();
            if (grid.Columns.Contains("UserID")) grid.Columns["UserID"].Visible = false;
        }

        internal static void MarkPrimary(DataGridView grid, Dictionary<string, Participant> participants)
        {
            if (grid.CurrentRow == null) return;
            string userId = Convert.ToString(grid.CurrentRow.Cells["UserID"].Value);
            // Every participant is reset, so at most one is primary; an id that matches no
            // participant leaves none primary.
            foreach (Participant p in participants.Values) p.IsPrimary = p.UserID == userId;
        }

        /// <summary>
        /// Takes the current participant out; one already in SmartOffice is kept for removal there.
        /// </summary>
        internal static void DeleteParticipant(DataGridView grid, Dictionary<string, DataGridViewRow> selected, Dictionary<string, Participant> participants, List<Participant> toRemove)
        {
            if (grid.CurrentRow == null) return;
            string userId = Convert.ToString(grid.CurrentRow.Cells["UserID"].Value);
            if (participants.TryGetValue(userId, out Participant p))
            {
                // Participants with a ParticipantID already exist on the server, so they are
                // queued in toRemove for deletion there; new ones are simply dropped.
                if (!string.IsNullOrEmpty(p.ParticipantID)) toRemove.Add(p);
                participants.Remove(userId);
            }
            selected.Remove(userId);
        }

        /// <summary>
        /// Opens the SmartPad of the grid's current row in the SmartPad viewer.
        /// </summary>
        internal static void OpenSmartPadRecord(ref DataGridView grid, ContactInfo contact)
        {
            if (grid.CurrentRow == null) return;
            DataGridViewRow row = grid.CurrentRow;
            SmarpadViewer viewer = new SmarpadViewer();
            viewer.IsNewNote = false;
            viewer.ContactId = contact != null ? contact.ContactID : string.Empty;
            viewer.FullName = contact != null ? contact.FullName : string.Empty;
            // HTMLNotes is preferred over the plain notes column when the grid has both.
            if (grid.Columns.Contains("HTMLNotes")) viewer.Note = row.Cells["HTMLNotes"].Value + "";
            else if (grid.Columns.Contains(ResourceHelper.COL_SP_NOTES)) viewer.Note = row.Cells[ResourceHelper.COL_SP_NOTES].Value + "";
            // The memo date is set only when the cell holds a DateTime; text or DBNull leaves the
            // viewer's default.
            if (grid.Columns.Contains(ResourceHelper.COL_SP_DATE) && row.Cells[ResourceHelper.COL_SP_DATE].Value is DateTime date) viewer.MemoDate = date;
            if (grid.Columns.Contains(ResourceHelper.COL_SP_CREATEDBY)) viewer.CreatedBy = row.Cells[ResourceHelper.COL_SP_CREATEDBY].Value + "";
            // Private counts as set only for the string "1".
            if (grid.Columns.Contains("Private")) viewer.MakePrivate = object.Equals(row.Cells["Private"].Value, "1");
            viewer.ShowDialog();
        }

        /// <summary>
        /// The small icon of the file type (the system's associated icon of an empty file with
        /// that extension).
        /// </summary>
        internal static Bitmap GetIconForFileType(int handle, string extension)
        {
            try
            {
                string file = Path.Combine(GetTempDirPath(), "icon" + extension);
                // An empty file with the extension is created once in the temp folder and reused
                // on later calls, so Windows can report the icon associated with that type.
                if (!File.Exists(file)) File.WriteAllBytes(file, new byte[0]);
                using (Icon icon = Icon.ExtractAssociatedIcon(file))
                    return Converter.IconToBitmap(icon);
            }
            catch (Exception)
            {
                // Any failure, such as an extension with no association, gives null rather than an
                // exception.
                return null;
            }
        }
        #endregion

        #region XML and settings
        /// <summary>
        /// Removes the named elements that are empty and returns the request text from the root.
        /// </summary>
        internal static string RemoveEmptyNodes(ref XDocument doc, List<string> names, string root)
        {
            foreach (string name in names)
            {
                // An element is removed only when it has no child elements, no attributes and no
                // text beyond whitespace.
                doc.Descendants(name).Where(e => !e.HasElements && string.IsNullOrWhiteSpace(e.Value) && !e.HasAttributes).Remove();
            }
            // The whole document is returned without formatting whitespace.
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        internal static string ReadXdocument(XDocument doc)
        {
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        internal static string GetElementValue(ref XDocument doc, string name)
        {
            XElement el = doc == null ? null : doc.Descendants(name).FirstOrDefault();
            // Value joins the text of all descendants of the first match; no match, or a null
            // document, gives an empty string.
            return el != null ? el.Value : string.Empty;
        }

        internal static string GetAttributeValue(ref XDocument doc, string element, string attribute)
        {
            XElement el = doc == null ? null : doc.Descendants(element).FirstOrDefault();
            XAttribute at = el != null ? el.Attribute(attribute) : null;
            return at != null ? at.Value : string.Empty;
        }

        /// <summary>
        /// The header text of a column: the text of the resource that HeaderText names under
        /// Root/Section/Column.
        /// </summary>
        internal static string GetHeaderText(string path)
        {
            try
            {
                if (Constants.HeaderTextDoc.DocumentElement == null) return string.Empty;
                // Slashes at either end are trimmed, so "/Section/Column" and "Section/Column"
                // find the same node.
                XmlNode node = Constants.HeaderTextDoc.SelectSingleNode("/Root/" + path.Trim('/'));
                if (node == null) return string.Empty;
                // The node's text names a resource; when no resource has that name, the text
                // itself is the header.
                string text = ResourceHelper.GetString(node.InnerText);
                return string.IsNullOrEmpty(text) ? node.InnerText : text;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        internal static string GetPostingOption(string key)
        {
            return Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.SettingsRegPath, key));
        }

        internal static void SetPostingOption(string key, string value)
        {
            // CreateSubKey opens the key when it exists, and a null value is stored as an empty
            // string.
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Constants.SettingsRegPath);
            rk.SetValue(key, value ?? string.Empty);
            rk.Close();
        }

        /// <summary>
        /// "Add to SmartOffice" is offered only to users who may add activities.
        /// </summary>
        internal static bool ShowAddtoSOLink(Constants.eModule module)
        {
            return SI.ShowAddButton(Constants.eSOModuleID.ACTIVITIES);
        }

        internal static bool CheckLocale(string language)
        {
            // Compares three-letter ISO codes such as "por" or "eng", ignoring case.
            return string.Equals(CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName, language, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Brazilian CPF: 11 digits, not all the same, with its two check digits.
        /// </summary>
        internal static bool IsValidCPF(string cpf)
        {
            // Non-digits are stripped first, so "123.456.789-09" and "12345678909" are checked
            // alike.
            string d = new string((cpf ?? string.Empty).Where(char.IsDigit).ToArray());
            // Strings of one repeated digit are rejected up front because they pass the
            // check-digit arithmetic, e.g. eleven ones yield check digit 1.
            if (d.Length != 11 || d.Distinct().Count() == 1) return false;
            // The first check digit weighs the first 9 digits from 10 down to 2; the second weighs
            // the first 10 digits, including the first check digit, from 11 down to 2.
            return CheckDigit(d, 9, 10) == d[9] - '0' && CheckDigit(d, 10, 11) == d[10] - '0';
        }

        private static int CheckDigit(string d, int count, int weight)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += (d[i] - '0') * (weight - i);
            int r = sum % 11;
            // A remainder of 0 or 1 gives check digit 0; otherwise it is 11 minus the remainder,
            // e.g. a sum of 162 leaves 8 and gives 3.
            return r < 2 ? 0 : 11 - r;
        }

        /// <summary>
        /// Brazilian CNPJ: 14 digits, not all the same, with its two check digits.
        /// </summary>
        internal static bool IsValidCNPJ(string cnpj)
        {
            string d = new string((cnpj ?? string.Empty).Where(char.IsDigit).ToArray());
            if (d.Length != 14 || d.Distinct().Count() == 1) return false;
            // w1 weighs the first 12 digits for the first check digit; w2 weighs the first 13,
            // including that digit, for the second.
            int[] w1 = { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] w2 = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            Func<int[], int> check = w =>
            {
                int sum = 0;
                for (int i = 0; i < w.Length; i++) sum += (d[i] - '0') * w[i];
                int r = sum % 11;
                return r < 2 ? 0 : 11 - r;
            };
            return check(w1) == d[12] - '0' && check(w2) == d[13] - '0';
        }

        internal static string ReplaceSpeclCharsByEntityReference(string text)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' with XML entity references; null is
            // treated as an empty string.
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        internal static string GetUniqueString(int length)
        {
            return Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(length);
        }

        internal static string GetSubStrByIndex(string text, string delimiter, int index)
        {
            return Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(text, delimiter, index);
        }
        #endregion
    }
}
