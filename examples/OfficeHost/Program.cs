// Example host: does Office's part for one of the suite's add-ins and no more. It creates the
// stand-in application (stubs/Office), loads the add-in (assembly path or registered ProgId), calls
// OnConnection/OnAddInsUpdate/OnStartupComplete, loads its ribbon (GetCustomUI), presses the named
// controls through the add-in's own callbacks (command-bar buttons by caption where the add-in
// built a toolbar instead), raises the events asked for, prints what the host holds, and shuts
// the add-in down.
//   mono out/OfficeHost.exe <Outlook|Word|Excel> <add-in assembly or ProgId> [--open <file or folder of mails>] [control id/label | event:<Name> | event:NewMail:<to> | wait:<seconds> | region:<control in an open form region, or row:<grid>> | pane:<control in a task pane>] ...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace Examples.OfficeHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: OfficeHost <Outlook|Word|Excel> <add-in assembly or ProgId> [--open <file>] [control id/label | event:<Name>] ...");
                return 2;
            }
            string open = null;
            var steps = new List<string>();
            for (int i = 2; i < args.Length; i++)
            {
                if (args[i] == "--open" && i + 1 < args.Length) open = args[++i];
                else steps.Add(args[i]);
            }

            Host host;
            switch (args[0].ToLowerInvariant())
            {
                case "outlook": host = new OutlookHost(); break;
                case "word": host = new WordHost(); break;
                case "excel": host = new ExcelHost(); break;
                default: Console.Error.WriteLine("unknown host " + args[0]); return 2;
            }
            // The browser engine of the WinForms WebBrowser controls the add-ins show (Office has
            // Internet Explorer's): under Mono, the HTML-text engine in stubs/mshtml/mono-webkit.
            if (Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE") == null) Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            // Office's own thread has windows and the add-ins' completions come back to it; under Mono
            // the WinForms synchronization context posts to the thread that made it first (not to a
            // progress popup's thread, which ends).
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            DialogCloser.Start();
            host.Start(open);

            Type type = AddInLoader.Find(args[1], host.Name, out string progId);
            if (VstoAddIn.IsVsto(type))
            {
                var vsto = new VstoAddIn(type, host);
                vsto.Start();
                foreach (string step in steps)
                {
                    if (step.Equals("event:FormRegion", StringComparison.OrdinalIgnoreCase)) { Console.WriteLine("== event FormRegion"); vsto.ShowFormRegions(host.Item); }
                    else if (step.StartsWith("event:", StringComparison.OrdinalIgnoreCase)) { Console.WriteLine("== event " + step.Substring(6)); Callbacks.Guard(() => host.Raise(step.Substring(6))); }
                    else if (step.StartsWith("wait:", StringComparison.OrdinalIgnoreCase) && int.TryParse(step.Substring(5), out int pause)) Wait(pause);
                    else if (step.StartsWith("region:", StringComparison.OrdinalIgnoreCase)) { if (!vsto.ClickInRegion(step.Substring(7))) Console.WriteLine("== no control " + step); }
                    else if (step.StartsWith("pane:", StringComparison.OrdinalIgnoreCase)) { if (!vsto.ClickInPane(step.Substring(5))) Console.WriteLine("== no control " + step); }
                    else if (!vsto.Press(step)) Console.WriteLine("== no control " + step);
                    Application.DoEvents();
                }
                vsto.CloseFormRegions();
                vsto.PrintPanes();
                Console.WriteLine("== host holds");
                host.Print();
                vsto.Stop();
                // Outlook's process ends when it quits, even while an add-in's background thread still
                // works (014's first load after sign-in); under Mono the end of Main waits for that thread, and one
                // held in Mono's HttpWebRequest scheduling never ends.
                Environment.Exit(0);
                return 0;
            }

            object addIn = Activator.CreateInstance(type);
            Console.WriteLine("Add-in: " + type.FullName + (progId != null ? " (" + progId + ")" : ""));
            var addInInst = new HostObject("COMAddIn").Set("ProgId", progId ?? type.FullName).Set("Description", type.FullName).Set("Connect", true).Set("Object", addIn);
            host.Hand(addIn);

            Callbacks.Call(addIn, "OnConnection", host.App, 1 /* ext_cm_Startup */, addInInst.Proxy, new object[0]);
            Callbacks.Call(addIn, "OnAddInsUpdate", (object)new object[0]);
            Callbacks.Call(addIn, "OnStartupComplete", (object)new object[0]);

            var ribbon = new Ribbon(addIn, host);
            foreach (string step in steps)
            {
                if (step.StartsWith("event:", StringComparison.OrdinalIgnoreCase)) { Console.WriteLine("== event " + step.Substring(6)); Callbacks.Guard(() => host.Raise(step.Substring(6))); }
                else if (step.StartsWith("wait:", StringComparison.OrdinalIgnoreCase) && int.TryParse(step.Substring(5), out int seconds)) Wait(seconds);
                else ribbon.Press(step);
                Application.DoEvents();
            }

            Console.WriteLine("== host holds");
            host.Print();

            Callbacks.Call(addIn, "OnBeginShutdown", (object)new object[0]);
            Callbacks.Call(addIn, "OnDisconnection", 0 /* ext_dm_HostShutdown */, new object[0]);
            return 0;
        }

        /// <summary>Keeps the host running (its message loop) while the add-in works in the background.</summary>
        static void Wait(int seconds)
        {
            Console.WriteLine("== wait " + seconds + " s");
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        }
    }

    /// <summary>Calls the add-in's members by name, converting the host's values to the add-in's own parameter types.</summary>
    static class Callbacks
    {
        public static MethodInfo Find(object target, string name, int args = -1)
        {
            var t = target.GetType();
            var all = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Concat(t.GetInterfaces().SelectMany(i => i.GetMethods()));
            return all.FirstOrDefault(m => (m.Name == name || m.Name.EndsWith("." + name)) && (args < 0 || m.GetParameters().Length == args));
        }

        public static object Call(object target, string name, params object[] args)
        {
            var m = Find(target, name, args.Length);
            if (m == null) return null;
            var ps = m.GetParameters();
            var values = args.Select((a, i) => Fit(a, ps[i].ParameterType)).ToArray();
            object ret = null;
            Guard(() => ret = m.Invoke(target, values));
            return ret;
        }

        static object Fit(object value, Type t)
        {
            if (t.IsByRef) t = t.GetElementType();
            if (t.IsEnum && value is int i) return Enum.ToObject(t, i);
            return value;
        }

        public static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException ex) { Console.WriteLine("  add-in threw: " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message); }
            catch (Exception ex) { Console.WriteLine("  failed: " + ex.GetType().Name + ": " + ex.Message); }
        }
    }

    /// <summary>Finds and creates the add-in: from an assembly file, or from its ProgId in the registry.</summary>
    static class AddInLoader
    {
        public static Type Find(string spec, string hostName, out string progId)
        {
            progId = null;
            Type type;
            if (File.Exists(spec))
            {
                var asm = Assembly.LoadFrom(Path.GetFullPath(spec));
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                type = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Any(i => i.Name == "IDTExtensibility2"))
                    ?? types.FirstOrDefault(VstoAddIn.IsVsto)
                    ?? throw new ArgumentException("No IDTExtensibility2 or VSTO add-in class in " + spec);
                progId = type.GetCustomAttributes(typeof(System.Runtime.InteropServices.ProgIdAttribute), false).Cast<System.Runtime.InteropServices.ProgIdAttribute>().FirstOrDefault()?.Value;
            }
            else
            {
                progId = spec;
                using (var reg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\" + hostName + @"\Addins\" + spec) ?? Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\" + hostName + @"\Addins\" + spec))
                    if (reg != null) Console.WriteLine("Registered for " + hostName + ": " + reg.GetValue("FriendlyName") + " (LoadBehavior " + reg.GetValue("LoadBehavior") + ")");
                string clsid;
                using (var key = Registry.ClassesRoot.OpenSubKey(spec + @"\CLSID"))
                    clsid = key?.GetValue("") as string ?? throw new ArgumentException("Neither a file nor a registered ProgId: " + spec);
                using (var server = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\InprocServer32") ?? throw new ArgumentException("Class not registered: " + clsid))
                {
                    string codeBase = server.GetValue("CodeBase") as string;
                    var asm = codeBase != null ? Assembly.LoadFrom(new Uri(codeBase).LocalPath) : Assembly.Load((string)server.GetValue("Assembly"));
                    type = asm.GetType((string)server.GetValue("Class"), true);
                }
            }
            return type;
        }
    }

    /// <summary>The add-in's ribbon as Office shows it: GetCustomUI's XML, its onLoad, and the controls' callbacks.</summary>
    class Ribbon
    {
        readonly object addIn;
        readonly Host host;
        readonly List<XElement> controls = new List<XElement>();

        public Ribbon(object addIn, Host host)
        {
            this.addIn = addIn;
            this.host = host;
            if (host.RibbonId == null || Callbacks.Find(addIn, "GetCustomUI", 1) == null) return;
            string xml = Callbacks.Call(addIn, "GetCustomUI", host.RibbonId) as string;
            if (string.IsNullOrEmpty(xml)) { Console.WriteLine("Ribbon " + host.RibbonId + ": none"); return; }
            var doc = XDocument.Parse(xml);
            controls.AddRange(doc.Descendants().Where(e => e.Attribute("id") != null && e.Name.LocalName != "tab" && e.Name.LocalName != "group"));
            Console.WriteLine("Ribbon " + host.RibbonId + ": " + string.Join(", ", controls.Select(c => c.Attribute("id").Value + Label(c, " '{0}'"))));
            string onLoad = (string)doc.Root.Attribute("onLoad");
            if (onLoad != null)
            {
                var ui = new HostObject("IRibbonUI")
                    .On("Invalidate", a => { Console.WriteLine("  ribbon invalidated"); return null; })
                    .On("InvalidateControl", a => { Console.WriteLine("  ribbon control " + a[0] + " invalidated"); return null; });
                Callbacks.Call(addIn, onLoad, ui.Proxy);
            }
        }

        object Control(XElement e) => new HostObject("IRibbonControl").Set("Id", (string)e.Attribute("id")).Set("Tag", (string)e.Attribute("tag")).Set("Context", host.Context).Proxy;

        string Label(XElement e, string format)
        {
            string label = (string)e.Attribute("label");
            string getLabel = (string)e.Attribute("getLabel");
            if (label == null && getLabel != null) label = Callbacks.Call(addIn, getLabel, Control(e)) as string;
            return label == null ? "" : string.Format(format, label);
        }

        /// <summary>Presses a ribbon control (by id or label), else a command-bar button (by caption or tag).</summary>
        public void Press(string name)
        {
            var e = controls.FirstOrDefault(c => (string)c.Attribute("id") == name) ?? controls.FirstOrDefault(c => Label(c, "{0}") == name);
            if (e != null)
            {
                Console.WriteLine("== press " + e.Attribute("id").Value + Label(e, " '{0}'"));
                string getEnabled = (string)e.Attribute("getEnabled");
                bool enabled = (string)e.Attribute("enabled") != "false" && (getEnabled == null || !(Callbacks.Call(addIn, getEnabled, Control(e)) is bool b) || b);
                if (!enabled) { Console.WriteLine("  disabled"); return; }
                string onAction = (string)e.Attribute("onAction");
                if (onAction == null) { Console.WriteLine("  no onAction"); return; }
                var m = Callbacks.Find(addIn, onAction);
                if (m == null) { Console.WriteLine("  the add-in has no callback " + onAction); return; }
                if (m.GetParameters().Length == 2)
                {
                    string getPressed = (string)e.Attribute("getPressed");
                    bool pressed = getPressed != null && Callbacks.Call(addIn, getPressed, Control(e)) is bool p && p;
                    Callbacks.Call(addIn, onAction, Control(e), !pressed);
                }
                else Callbacks.Call(addIn, onAction, Control(e));
                return;
            }
            var button = host.CommandBars.All().FirstOrDefault(c => Equals(c.Props.GetValueOrDefault("Caption"), name) || Equals(c.Props.GetValueOrDefault("Tag"), name));
            if (button != null)
            {
                Console.WriteLine("== click command-bar button '" + button.Props.GetValueOrDefault("Caption") + "'");
                Callbacks.Guard(() => button.Raise("Click", button.Proxy, false));
                return;
            }
            Console.WriteLine("== no control " + name);
        }
    }

    /// <summary>Closes the dialogs an add-in opens, printing what they said; first types the texts of
    /// OFFICEHOST_DIALOG_SET and clicks the buttons and links named in OFFICEHOST_DIALOG_CLICK (comma-separated
    /// control names or button texts, such as Yes, in that order) that a dialog holds.</summary>
    static class DialogCloser
    {
        static Timer timer;
        static readonly HashSet<Form> busy = new HashSet<Form>();
        /// <summary>The Tag of the host's own item windows, which stay open.</summary>
        public const string ItemWindow = "OfficeHost item window";
        public static void Start()
        {
            int seconds = int.TryParse(Environment.GetEnvironmentVariable("OFFICEHOST_DIALOG_SECONDS"), out var s) ? s : 2;
            string[] clicks = (Environment.GetEnvironmentVariable("OFFICEHOST_DIALOG_CLICK") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // OFFICEHOST_DIALOG_SET="name=text;...": what the user types into a dialog's controls first (a WebBrowser gets it as its page's body).
            var sets = (Environment.GetEnvironmentVariable("OFFICEHOST_DIALOG_SET") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToList();
            timer = new Timer { Interval = seconds * 1000 };
            timer.Tick += (o, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A dialog whose clicks wait for the end of a tick (below) is left alone meanwhile.
                    if (!f.Visible || Equals(f.Tag, ItemWindow) || busy.Contains(f)) continue;
                    var texts = All(f).OfType<Label>().Select(l => l.Text).Concat(All(f).OfType<TextBox>().Select(t => t.Text)).Where(t => !string.IsNullOrWhiteSpace(t));
                    Console.WriteLine("  dialog '" + f.Text + "'" + (texts.Any() ? ": " + string.Join(" | ", texts).Replace("\n", " ") : ""));
                    foreach (var c in All(f).ToList())
                    {
                        // Each text is typed once, into the first dialog that has the control.
                        var set = sets.FirstOrDefault(x => x[0] == c.Name);
                        if (set == null) continue;
                        sets.Remove(set);
                        Console.WriteLine("  type into " + c.Name + ": " + set[1]);
                        if (c is WebBrowser w) w.DocumentText = "<html><body>" + set[1] + "</body></html>"; else c.Text = set[1];
                    }
                    // In the order named, after this tick: Mono runs no tick inside another, and a click
                    // may open another dialog (a message, a search), closed on later ticks.
                    var targets = All(f).Where(c => (c is IButtonControl || c is CheckBox || c is RadioButton || c is LinkLabel) && (clicks.Contains(c.Name) || clicks.Contains(c.Text.Replace("&", ""))))
                        .OrderBy(c => Math.Max(Array.IndexOf(clicks, c.Name), Array.IndexOf(clicks, c.Text.Replace("&", "")))).ToList();
                    Action press = () =>
                    {
                        foreach (var b in targets)
                        {
                            Console.WriteLine("  click " + b.Name + " '" + b.Text + "'");
                            if (b is CheckBox box) box.Checked = !box.Checked;
                            else if (b is RadioButton radio) radio.Checked = true;
                            else if (b is LinkLabel link) typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links.Count > 0 ? link.Links[0] : new LinkLabel.Link()) });
                            else ((IButtonControl)b).PerformClick();
                        }
                        if (!f.IsDisposed && f.Visible && f.DialogResult == DialogResult.None) { Console.WriteLine("  (closed)"); f.Close(); }
                    };
                    busy.Add(f);
                    f.BeginInvoke(new Action(() => { press(); busy.Remove(f); }));
                }
            };
            timer.Start();
        }
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
