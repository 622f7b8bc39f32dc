// Stand-in for the SmartOffice server: HTTP listener, sign-in checks and the request operations
// described in Program.cs, working on the records of the data file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace SmartOfficeServer
{
    public class Server : IDisposable
    {
        private readonly string _path;
        private XDocument _data;
        private HttpListener _listener;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Cursor> _cursors = new Dictionary<string, Cursor>();
        /// <summary>Elements inserted with a refid in the current request: "@refid" in a later column is that record's id, "@refid.Column" its column.</summary>
        private readonly Dictionary<string, XElement> _refs = new Dictionary<string, XElement>();
        private int _searchNo;

        private class Cursor { public List<XElement> Rows; public int Sent; public XElement Heading; }

        private class SIError : Exception
        {
            public readonly int Code;
            public SIError(int code, string text) : base(text) { Code = code; }
        }

        public Server(string dataPath)
        {
            _path = dataPath;
            _data = XDocument.Load(dataPath);
        }

        private XElement Records => _data.Root.Element("records");
        private string OfficeNo => (string)_data.Root.Attribute("office") ?? "1";

        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { _listener?.Close(); } catch (Exception) { }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                string answer = Handle(body, ctx.Request.Headers, ctx.Request.Url.Authority);
                if (answer.StartsWith("<dxoproxy-response"))
                    ctx.Response.Headers.Add("Set-Cookie", "JSESSIONID=" + Guid.NewGuid().ToString("N") + "; Path=/");
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
        }

        /// <summary>Answers one request body; headers are the HTTP headers (adapter credentials).</summary>
        public string Handle(string body, NameValueCollection headers, string host)
        {
            lock (_lock)
            {
                XElement root;
                try { root = XElement.Parse(body); }
                catch (Exception) { return Error(1000, "Malformed request").ToString(); }
                if (root.Name == "request")
                    return Guard(() => Process(root, SignIn(Header(root, "office"), Header(root, "user"), Header(root, "password")))).ToString();
                if (root.Name != "dxo-request")
                    return Error(1001, "Unknown request " + root.Name).ToString();
                var answer = new XElement("dxoproxy-response", new XComment("Cost 0 ms"), Guard(() => Dxo(root, headers, host)));
                return answer.ToString();
            }
        }

        private XElement Guard(Func<XElement> work)
        {
            XDocument before = new XDocument(_data);
            try { return work(); }
            catch (SIError e) { _data = before; return Error(e.Code, e.Message); }
            catch (Exception e) { _data = before; return Error(1001, "Bad request: " + e.Message); }
        }

        private static XElement Error(int code, string text) =>
            new XElement("response", new XAttribute("version", "1.0"), new XElement("error", new XAttribute("code", code), text));

        private static XElement Ok(params object[] content) =>
            new XElement("response", new XAttribute("version", "1.0"), content, new XElement("_status", "OK"));

        private static string Header(XElement request, string name) =>
            request.Elements("header").Elements(name).Select(e => e.Value).LastOrDefault(v => v.Length > 0) ?? "";

        #region Sign-in

        private XElement SignIn(string office, string user, string password, bool checkPassword = true)
        {
            XElement found = Records.Elements("User").FirstOrDefault(u =>
                Same(Field(u, "UserName"), user) && Same(Field(Resolve(Field(u, "Office")), "OfficeName"), office)
                && (!checkPassword || Field(u, "Password") == password));
            if (found == null || user.Length == 0) throw new SIError(2002, "Login failed");
            return found;
        }

        private XElement Dxo(XElement root, NameValueCollection headers, string host)
        {
            bool adapter = _data.Root.Elements("adapter").Any(a => (string)a.Attribute("name") == headers?["adpName"]
                && (string)a.Attribute("user") == headers?["user"] && (string)a.Attribute("password") == headers?["password"]);
            if (!adapter) throw new SIError(2002, "Login failed");
            string method = (string)root.Attribute("method") ?? "";
            XElement inner = root.Element("siData")?.Element("request");
            if (inner != null)
            {
                string site = root.Element("siteName")?.Value ?? "", name = root.Element("DXOUserName")?.Value ?? "";
                if (!KnownSite(site) || !name.StartsWith(site + "_") || name.LastIndexOf('_') <= site.Length)
                    throw new SIError(2002, "Login failed");
                string rest = name.Substring(site.Length + 1);
                int cut = rest.LastIndexOf('_');
                return Process(inner, SignIn(rest.Substring(0, cut), rest.Substring(cut + 1), null, false));
            }
            if (method == "SOUserAthentication")
            {
                SignIn(root.Element("office")?.Value ?? "", root.Element("user")?.Value ?? "", root.Element("password")?.Value ?? "");
                return Ok();
            }
            if (method == "GetSiteDetails")
            {
                if (!KnownSite(root.Element("siteName")?.Value)) throw new SIError(2002, "Unknown site");
                return Ok(new XElement("SOUrl", "http://" + host + "/"));
            }
            throw new SIError(1001, "Unknown request " + method);
        }

        private bool KnownSite(string site) => _data.Root.Elements("site").Any(s => (string)s.Attribute("name") == site);

        #endregion

        #region Operations

        private XElement Process(XElement request, XElement user)
        {
            _refs.Clear();
            var results = request.Elements().Where(e => e.Name != "header").Select(Operation).ToList();
            if (request.Elements().Any(e => e.Name == "insert" || e.Name == "update" || e.Name == "delete" || e.Name == "transaction" || e.Name == "rma"))
                _data.Save(_path);
            return Ok(results);
        }

        private XElement Operation(XElement op)
        {
            switch (op.Name.LocalName)
            {
                case "search": return Search(op);
                case "rma": return Rma(op);
                case "insert": return new XElement("insert", op.Elements().Select(Insert));
                case "update": return new XElement("update", op.Elements().Select(Update));
                case "delete": return Delete(op);
                case "transaction":
                    return new XElement("transaction", op.Elements().SelectMany(e => e.Name == "request"
                        ? e.Elements().Where(c => c.Name != "header") : new[] { e }).Select(Operation).ToList());
                case "get":
                    return new XElement("get", op.Elements("lookup").Select(l =>
                        new XElement(_data.Root.Elements("lookups").Elements("lookup").FirstOrDefault(s => (string)s.Attribute("id") == (string)l.Attribute("id"))
                                     ?? new XElement("lookup", new XAttribute("id", (string)l.Attribute("id") ?? "")))));
                case "catalog": return new XElement("catalog", op.Elements().Select(Catalog));
                case "method": return new XElement("method", op.Elements().Select(Method));
                case "mnemonic": return Mnemonic(op);
                case "mergecodes": return new XElement("mergecodes", _data.Root.Elements("mergecodes").Elements());
            }
            throw new SIError(1001, "Unknown request element " + op.Name);
        }

        private XElement Search(XElement op)
        {
            XElement shape = op.Element("object")?.Elements().FirstOrDefault();
            if (shape == null) throw new SIError(1001, "Search without object");
            string searchId = (string)op.Attribute("searchid") ?? "";
            if (!_cursors.ContainsKey(searchId))
            {
                searchId = "s" + (++_searchNo);
                string byId = (string)shape.Attribute("id") ?? "";
                _cursors[searchId] = new Cursor { Rows = Find(shape.Name.LocalName, op.Element("condition"))
                    .Where(r => byId.Length == 0 || (string)r.Attribute("id") == byId).ToList() };
            }
            Cursor cursor = _cursors[searchId];
            int total = cursor.Rows.Count, size = (int?)op.Attribute("pagesize") ?? 0;
            var page = cursor.Rows.Skip(cursor.Sent).Take(size > 0 ? size : int.MaxValue).ToList();
            cursor.Sent += page.Count;
            bool more = cursor.Sent < total;
            if (!more) _cursors.Remove(searchId);
            return new XElement("search", new XAttribute("total", total), new XAttribute("more", more ? "true" : "false"),
                new XAttribute("searchid", more ? searchId : ""), page.Select(r => Project(r, shape)));
        }

        /// <summary>Retrieve or make: the search's answer, or when nothing matches, the insert's records made and
        /// the search run again (so the new record comes back shaped as the search asks).</summary>
        private XElement Rma(XElement op)
        {
            XElement search = op.Element("search") ?? throw new SIError(1001, "rma without search");
            XElement found = Search(search);
            if ((int)found.Attribute("total") > 0 || op.Element("insert") == null) return new XElement("rma", found);
            foreach (XElement item in op.Element("insert").Elements()) Insert(item);
            return new XElement("rma", Search(search));
        }

        private IEnumerable<XElement> Find(string objectName, XElement condition)
        {
            if (objectName.IndexOf("License", StringComparison.OrdinalIgnoreCase) >= 0) return Enumerable.Empty<XElement>();
            return Records.Elements(objectName).Where(r => condition == null || Test(r, condition)).ToList();
        }

        private XElement Insert(XElement item)
        {
            string name = item.Name.LocalName, prefix = name + "." + OfficeNo + ".";
            int next = Records.Elements(name).Select(r => (string)r.Attribute("id") ?? "")
                .Where(id => id.StartsWith(prefix)).Select(id => int.TryParse(id.Substring(prefix.Length), out int n) ? n : 0)
                .DefaultIfEmpty(0).Max() + 1;
            var record = new XElement(item);
            record.SetAttributeValue("id", prefix + next);
            ResolveRefs(record);
            foreach (XElement referred in record.DescendantsAndSelf().Where(e => e.Attribute("refid") != null))
            {
                if (referred.Attribute("id") == null) referred.SetAttributeValue("id", prefix + next);
                _refs[(string)referred.Attribute("refid")] = referred;
            }
            Records.Add(record);
            return new XElement(name, new XAttribute("id", prefix + next));
        }

        /// <summary>Replaces "@refid" / "@refid.Column" values by what an earlier insert of the request holds.</summary>
        private void ResolveRefs(XElement record)
        {
            foreach (XElement column in record.Descendants().Where(e => !e.HasElements && e.Value.StartsWith("@")).ToList())
            {
                string[] parts = column.Value.Substring(1).Split(new[] { '.' }, 2);
                if (_refs.TryGetValue(parts[0], out XElement target))
                    column.Value = parts.Length == 1 ? (string)target.Attribute("id") ?? "" : target.Element(parts[1])?.Value ?? "";
            }
        }

        private XElement Update(XElement item)
        {
            item = new XElement(item);
            ResolveRefs(item);
            XElement record = ById(item);
            foreach (XElement column in item.Elements())
            {
                // A collection of new nested records (no ids, each with columns) is added to, not replaced.
                if (column.HasElements && column.Elements().All(c => c.HasElements && c.Attribute("id") == null) && record.Element(column.Name) != null)
                {
                    record.Element(column.Name).Add(column.Elements());
                    continue;
                }
                record.Elements(column.Name).Remove();
                record.Add(new XElement(column));
            }
            return new XElement(item.Name, new XAttribute("id", (string)record.Attribute("id")));
        }

        private XElement Delete(XElement op)
        {
            XElement shape = op.Element("object")?.Elements().FirstOrDefault();
            List<XElement> gone = shape != null ? Find(shape.Name.LocalName, op.Element("condition")).ToList()
                                                : op.Elements().Select(ById).ToList();
            gone.ForEach(r => r.Remove());
            return new XElement("delete", gone.Select(r => new XElement(r.Name, new XAttribute("id", (string)r.Attribute("id")))));
        }

        private XElement ById(XElement item)
        {
            string id = (string)item.Attribute("id") ?? "";
            return Records.Descendants(item.Name).FirstOrDefault(r => (string)r.Attribute("id") == id)
                ?? throw new SIError(1002, "Record not found: " + item.Name + " " + id);
        }

        /// <summary>Merge code values: each code is a column (or dotted path) of the given policy, else of the contact.</summary>
        private XElement Mnemonic(XElement op)
        {
            var records = op.Element("object")?.Elements().Select(ById).ToList() ?? new List<XElement>();
            return new XElement("mnemonic", op.Element("codes")?.Elements("code").Select(code =>
            {
                string name = (string)code.Attribute("name") ?? "";
                bool column = name != "Password" && name.Split('.').All(part => { try { System.Xml.XmlConvert.VerifyNCName(part); return true; } catch (Exception) { return false; } });
                string value = !column ? null : records.Select(r => Values(r, (name.StartsWith(r.Name + ".") ? name.Substring(r.Name.LocalName.Length + 1) : name).Split('.'), 0)
                    .FirstOrDefault()).FirstOrDefault(v => v != null);
                return new XElement("code", new XAttribute("name", name), value == null ? new XAttribute("error", "Unknown merge code") : null, value);
            }));
        }

        private XElement Catalog(XElement item)
        {
            var names = Records.Elements(item.Name).Elements().Select(e => e.Name.LocalName)
                .Where(n => n != "Password").Distinct();
            return new XElement(item.Name, names.Select(n => new XElement("prop", new XAttribute("name", n), new XAttribute("search", "true"))));
        }

        private XElement Method(XElement call)
        {
            string text;
            switch (call.Name.LocalName)
            {
                case "GetConfiguration":
                    string key = call.Element("key")?.Value.Trim() ?? "";
                    text = string.Concat(_data.Root.Elements("config").Elements("entry")
                        .Where(e => key.Length == 0 || (string)e.Attribute("name") == key || ((string)e.Attribute("name")).StartsWith(key + "."))
                        .Select(e => new XElement((string)e.Attribute("name"), e.Value).ToString()));
                    break;
                case "GetLookupRelation":
                    string child = call.Element("childLookupId")?.Value.Trim(), parent = call.Element("parentLookupValue")?.Value.Trim();
                    text = string.Concat(_data.Root.Elements("relations").Elements("relation").Where(r => (string)r.Attribute("id") == child)
                        .Select(r => new XElement(r.Name, r.Attributes(), r.Elements("parent").Where(p => parent == "-1" || (string)p.Attribute("index") == parent))
                        .ToString(SaveOptions.DisableFormatting)));
                    break;
                case "GetContactsForEmail":
                    // One WebAddress per address asked, with the contacts whose EMail it is (none: no Contact element).
                    return new XElement(call.Name, call.Attributes(), (call.Element("EmailAddresses")?.Value ?? "")
                        .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Select(address =>
                        new XElement("WebAddress", new XElement("Address", address), Records.Elements("Contact").Where(c => Same(Field(c, "EMail"), address))
                            .Select(c => new XElement("Contact", new XAttribute("id", (string)c.Attribute("id")), c.Elements().Where(e => e.Name != "Phones"))))));
                case "ProcessCorrTransData":
                    // 011: marks the recipient's CorrTransaction processed (Status 2); the clean-up call (id 0) only answers.
                    string trans = call.Element("TransactionID")?.Value.Trim() ?? "", corr = call.Element("CorrTransactionID")?.Value.Trim() ?? "";
                    foreach (XElement ct in Records.Elements("CorrTransaction").Where(c => Same(Field(c, "TransactionID"), trans) && Field(c, "CorrTransactionID") == corr))
                        ct.SetElementValue("Status", "2");
                    text = "";
                    break;
                case "DynamicReport": return DynamicReport(call);
                case "DynamicReportFilterDetail":
                    // The report's runtime filter (its FilterData text), for the client's filter dialog.
                    XElement filtered = Resolve(call.Element("reportId")?.Value.Trim()) ?? throw new SIError(1002, "Report not found");
                    return new XElement(call.Name, new XElement("reportId", (string)filtered.Attribute("id")), new XElement("FilterData", Field(filtered, "FilterData")));
                default: throw new SIError(1001, "Unknown method " + call.Name);
            }
            return new XElement(call.Name, text);
        }

        /// <summary>
        /// Runs a DynamicReport record (reportName = its id): the records of its Object that pass the
        /// runtime filter, one row per record with its Columns' paths, PageSize rows a page. The page is
        /// escaped text "&lt;DynamicReport&gt;&lt;heading&gt;&lt;col type=.. [width=..]&gt;..&lt;/heading&gt;&lt;rows&gt;&lt;row&gt;&lt;col id="0"&gt;..";
        /// searchKey = the searchid of the previous page's export element.
        /// </summary>
        private XElement DynamicReport(XElement call)
        {
            string key = call.Element("searchKey")?.Value.Trim() ?? "";
            if (!_cursors.ContainsKey(key))
            {
                XElement report = Resolve(call.Element("reportName")?.Value.Trim()) ?? throw new SIError(1002, "Report not found");
                var columns = report.Element("Columns")?.Elements("Column").ToList() ?? new List<XElement>();
                var filter = RuntimeFilter(call.Element("runtimefilter"));
                key = "r" + (++_searchNo);
                _cursors[key] = new Cursor
                {
                    Heading = new XElement("heading", columns.Select(c => new XElement("col", new XAttribute("type", (string)c.Attribute("type") ?? "string"), c.Attribute("width"), c.Value))),
                    Rows = Find(Field(report, "Object"), null).Where(r => filter.All(f => f(r))).Select(r => new XElement("row", columns.Select((c, i) =>
                        new XElement("col", new XAttribute("id", i), Values(r, ((string)c.Attribute("path") ?? "").Split('.'), 0).FirstOrDefault() ?? "")))).ToList()
                };
            }
            Cursor cursor = _cursors[key];
            int size = int.TryParse(Field(Resolve(call.Element("reportName")?.Value.Trim()), "PageSize"), out int n) && n > 0 ? n : 100;
            var page = cursor.Rows.Skip(cursor.Sent).Take(size).ToList();
            cursor.Sent += page.Count;
            bool more = cursor.Sent < cursor.Rows.Count;
            if (!more) _cursors.Remove(key);
            return new XElement(call.Name, new XElement("export", new XAttribute("total", cursor.Rows.Count), new XAttribute("more", more ? "true" : "false"),
                new XAttribute("searchid", more ? key : ""), new XElement("DynamicReport", cursor.Heading, new XElement("rows", page)).ToString(SaveOptions.DisableFormatting)));
        }

        /// <summary>
        /// The runtime filter's element terms (colName, sqlop, value or value1/value2; "not ..." negates) as
        /// tests on a record. Date-template values ("bs:...") and popular dates are not computed here.
        /// </summary>
        private List<Func<XElement, bool>> RuntimeFilter(XElement runtime)
        {
            var tests = new List<Func<XElement, bool>>();
            if (runtime == null || (!runtime.HasElements && runtime.Value.Trim().Length == 0)) return tests;
            XElement filter = runtime.HasElements ? runtime : XElement.Parse("<f>" + runtime.Value + "</f>");
            foreach (XElement e in filter.Descendants("element"))
            {
                string col = (string)e.Attribute("colName") ?? "", sqlop = ((string)e.Attribute("sqlop") ?? "").Trim().ToLowerInvariant();
                string value = (string)e.Attribute("value") ?? "", v1 = (string)e.Attribute("value1") ?? "", v2 = (string)e.Attribute("value2") ?? "";
                bool not = sqlop.StartsWith("not ");
                string op = not ? sqlop.Substring(4) : sqlop;
                if (col.Length == 0 || value.StartsWith("bs:") || v1.StartsWith("bs:") || op == "popular dates") continue;
                var terms = new List<XElement>();
                XElement Term(string o, string v) => new XElement("expr", new XAttribute("prop", col), new XAttribute("op", o), new XElement("v", v));
                switch (op)
                {
                    case "eq": case "lt": case "gt": case "like": terms.Add(Term(op, value)); break;
                    case "contn": terms.Add(Term("contains", value)); break;
                    case "isnull": case "blank": terms.Add(Term("isnull", "")); break;
                    case "notnull": case "notblank": terms.Add(Term("notnull", "")); break;
                    case "bt": case "range": terms.Add(Term("ge", v1)); terms.Add(Term("le", v2)); break;
                    default: throw new SIError(1001, "Unknown filter operator " + sqlop);
                }
                tests.Add(r => terms.All(t => Expr(r, t)) != not);
            }
            return tests;
        }

        #endregion

        #region Records

        /// <summary>Copies the columns asked for by shape from a stored element, following record ids.</summary>
        private XElement Project(XElement stored, XElement shape)
        {
            var result = new XElement(shape.Name, shape.Attributes().Where(a => a.Name != "id"));
            if (stored.Attribute("id") != null) result.SetAttributeValue("id", (string)stored.Attribute("id"));
            if (!shape.HasElements)
            {
                if (stored.HasElements) result.Add(stored.Elements().Where(e => e.Name != "Password"));
                else result.Value = stored.Value;
                return result;
            }
            foreach (XElement column in shape.Elements().Where(c => c.Name != "Password"))
            {
                var matches = stored.Elements(column.Name).ToList();
                if (matches.Count == 0) result.Add(column.HasElements ? Project(new XElement(column.Name), column) : new XElement(column.Name));
                foreach (XElement m in matches)
                {
                    XElement target = !m.HasElements && (column.HasElements || column.Attribute("id") != null) ? Resolve(m.Value) : null;
                    result.Add(Project(target ?? m, column));
                }
            }
            return result;
        }

        private XElement Resolve(string id)
        {
            if (string.IsNullOrEmpty(id) || id.IndexOf('.') < 0) return null;
            return Records.Elements(id.Substring(0, id.IndexOf('.'))).FirstOrDefault(r => (string)r.Attribute("id") == id);
        }

        private static string Field(XElement record, string name) => record?.Element(name)?.Value ?? "";

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>The values at a dotted path: sub-elements, "id" attributes, and referenced records.</summary>
        private IEnumerable<string> Values(XElement at, string[] path, int i)
        {
            if (i == path.Length) return new[] { at.HasElements ? "" : at.Value };
            if (path[i] == "id" && i == path.Length - 1) return new[] { (string)at.Attribute("id") ?? "" };
            return at.Elements(path[i]).SelectMany(e =>
            {
                XElement next = i < path.Length - 1 && !e.HasElements ? Resolve(e.Value) ?? e : e;
                return Values(next, path, i + 1);
            });
        }

        /// <summary>Evaluates a condition: terms joined by and/or, and binding tighter than or.</summary>
        private bool Test(XElement record, XElement condition)
        {
            bool any = false, all = true, started = false;
            foreach (XElement term in condition.Elements())
            {
                switch (term.Name.LocalName)
                {
                    case "or": any |= started && all; all = true; started = false; break;
                    case "and": break;
                    case "condition": all &= Test(record, term); started = true; break;
                    case "expr": all &= Expr(record, term); started = true; break;
                }
            }
            return any || (all && started) || !condition.HasElements;
        }

        private bool Expr(XElement record, XElement expr)
        {
            string op = ((string)expr.Attribute("op") ?? "eq").ToLowerInvariant();
            var wanted = expr.Elements("v").SelectMany(v => op == "in" ? v.Value.Split(',') : new[] { v.Value }).ToList();
            var have = Values(record, ((string)expr.Attribute("prop") ?? "").Split('.'), 0).ToList();
            if (op == "isnull") return have.All(string.IsNullOrEmpty);
            if (op == "notnull") return have.Any(h => !string.IsNullOrEmpty(h));
            if (op == "ne") return !have.Any(h => wanted.Any(w => Compare(h, w, "eq")));
            return have.Any(h => wanted.Any(w => Compare(h, w, op == "in" ? "eq" : op)));
        }

        private static bool Compare(string have, string want, string op)
        {
            switch (op)
            {
                case "eq":
                    return Same(have, want) || (Regex.IsMatch(have, @"^\w+\.\d+\.\d+$") && have.Substring(have.LastIndexOf('.') + 1) == want);
                case "starts": return have.StartsWith(want, StringComparison.OrdinalIgnoreCase);
                case "contains": return have.IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0;
                case "like":
                    return Regex.IsMatch(have, "^" + Regex.Escape(want).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);
                case "lt": case "le": case "gt": case "ge":
                    int c;
                    if (double.TryParse(have, NumberStyles.Float, CultureInfo.InvariantCulture, out double a)
                        && double.TryParse(want, NumberStyles.Float, CultureInfo.InvariantCulture, out double b)) c = a.CompareTo(b);
                    else if (DateTime.TryParse(have, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime da)
                        && DateTime.TryParse(want, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime db)) c = da.CompareTo(db);
                    else c = string.Compare(have, want, StringComparison.OrdinalIgnoreCase);
                    return op == "lt" ? c < 0 : op == "le" ? c <= 0 : op == "gt" ? c > 0 : c >= 0;
            }
            throw new SIError(1001, "Unknown operator " + op);
        }

        #endregion
    }
}
