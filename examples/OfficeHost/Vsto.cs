// The VSTO runtime's part for a VSTO add-in (ThisAddIn): creates it with the runtime factory,
// runs its start-up, shows its designer ribbons and form regions, clicks ribbon buttons by name or
// label, and shuts it down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using OL = Microsoft.Office.Interop.Outlook;

namespace Examples.OfficeHost
{
    /// <summary>
    /// Passed to the add-in's constructor as its service provider, and owns the ribbons and form
    /// regions that the add-in exposes.
    /// </summary>
    class VstoAddIn : IServiceProvider
    {
        readonly Host host;
        /// <summary>
        /// The created add-in instance, reached through AddInBase or by method name via Callbacks.
        /// </summary>
        readonly object addIn;
        /// <summary>
        /// Only the ribbons whose RibbonType admits the host's ribbon id, in the order they were
        /// made.
        /// </summary>
        readonly List<RibbonBase> ribbons = new List<RibbonBase>();
        readonly List<IFormRegionFactory> regionFactories = new List<IFormRegionFactory>();
        /// <summary>
        /// Regions currently open; filled by ShowFormRegions and emptied by CloseFormRegions.
        /// </summary>
        readonly List<FormRegionBase> regions = new List<FormRegionBase>();

        /// <summary>
        /// Any concrete subclass of AddInBase qualifies.
        /// </summary>
        public static bool IsVsto(Type t) => typeof(Microsoft.Office.Tools.AddInBase).IsAssignableFrom(t) && !t.IsAbstract;

        public VstoAddIn(Type type, Host host)
        {
            this.host = host;
            // Takes the first constructor of any visibility with exactly two parameters; First
            // throws when the type has none.
            var ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(c => c.GetParameters().Length == 2);
            addIn = ctor.Invoke(new object[] { new RuntimeFactory(), this });
            Console.WriteLine("VSTO add-in: " + type.FullName);
        }

        /// <summary>
        /// Only the host application object is offered, and only when it is an instance of the
        /// requested type; any other request gets null.
        /// </summary>
        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(host.App) ? host.App : null;

        public void Start()
        {
            // The four start-up methods are called by name in exactly this order.
            foreach (var step in new[] { "Initialize", "FinishInitialization", "InitializeDataBindings", "OnStartup" })
                Callbacks.Call(addIn, step);
            // The task panes' windows are Outlook's own: they stay open.
            if (addIn is Microsoft.Office.Tools.AddInBase a)
                foreach (var p in a.CustomTaskPanes) if (p.Control.FindForm() is Form w) w.Tag = DialogCloser.ItemWindow;
            // Ribbons come from the add-in's CreateRibbonObjects; when that yields none, the
            // assembly is scanned instead.
            var made = Callbacks.Call(addIn, "CreateRibbonObjects") as IRibbonExtension[];
            var asm = addIn.GetType().Assembly;
            var types = asm.GetTypes();
            // Each concrete RibbonBase with a parameterless constructor is created; one whose
            // creation doesn't complete leaves null, which the Where drops.
            if (made == null || made.Length == 0)
                made = types.Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .Select(t => { IRibbonExtension r = null; Callbacks.Guard(() => r = (IRibbonExtension)Activator.CreateInstance(t)); return r; }).Where(r => r != null).ToArray();
            foreach (var r in made.OfType<RibbonBase>())
            {
                // RibbonType is a comma-separated list of ribbon ids, trimmed before comparing; a
                // null RibbonType keeps the ribbon for every host.
                if (r.RibbonType != null && !r.RibbonType.Split(',').Any(s => s.Trim() == host.RibbonId)) continue;
                ribbons.Add(r);
                Console.WriteLine("Ribbon " + (r.Name ?? r.GetType().Name) + ": " + string.Join(", ", r.Controls.Select(c => c.Name + " '" + c.Label + "'" + (c.Visible ? "" : " (hidden)"))));
                // Loaded only after being listed, so its load handler runs with the host's
                // context.
                Callbacks.Guard(() => r.PerformLoad(host.Context));
            }
            // Form-region factories need a parameterless constructor and are only collected here;
            // regions are made per item in ShowFormRegions.
            foreach (var t in types.Where(t => typeof(IFormRegionFactory).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                Callbacks.Guard(() => regionFactories.Add((IFormRegionFactory)Activator.CreateInstance(t)));
        }

        /// <summary>Clicks a ribbon button by name or label; false when the add-in has none.</summary>
        public bool Press(string name)
        {
            // Exact, case-sensitive match on Name or Label across all ribbons; the first hit in
            // load order wins.
            var c = ribbons.SelectMany(r => r.Controls).FirstOrDefault(x => x.Name == name || x.Label == name);
            if (c == null) return false;
            Console.WriteLine("== press " + c.Name + " '" + c.Label + "'");
            // A disabled or hidden control still counts as found, so the result is true without a
            // click.
            if (!c.Enabled || !c.Visible) { Console.WriteLine("  disabled"); return true; }
            // Only buttons are clicked; other matching controls return true without any action.
            if (c is RibbonButton b) Callbacks.Guard(b.PerformClick);
            return true;
        }

        /// <summary>Opens the item's window with each form region whose message class fits (closed by CloseFormRegions).</summary>
        public void ShowFormRegions(object item)
        {
            // Falls back to "IPM.Note" when the item isn't an OutlookItem or has no message class.
            string messageClass = (item as OL.OutlookItem)?.MessageClass ?? "IPM.Note";
            foreach (var f in regionFactories)
            {
                var classes = f.GetType().GetCustomAttributes(typeof(FormRegionMessageClassAttribute), true).Cast<FormRegionMessageClassAttribute>().Select(a => a.MessageClass).ToList();
                // A factory with no message-class attribute accepts every item; otherwise the
                // class must match exactly.
                if (classes.Count > 0 && !classes.Contains(messageClass)) continue;
                // Starts true, so a factory whose IsDisplayedForItem doesn't complete still gets
                // its region shown.
                bool shown = true;
                Callbacks.Guard(() => shown = f.IsDisplayedForItem(item, OL.OlFormRegionMode.olFormRegionRead, OL.OlFormRegionSize.olFormRegionTypeAdjoining));
                Console.WriteLine("  form region " + f.Manifest?.FormRegionName + (shown ? " shown" : " declined") + " for " + messageClass);
                if (!shown) continue;
                IFormRegion region = null;
                Callbacks.Guard(() => region = f.CreateFormRegion(new OL.FormRegion { Item = item, FormRegionMode = OL.OlFormRegionMode.olFormRegionRead }));
                // Only FormRegionBase results are prepared, shown and kept; other results are
                // ignored.
                if (region is FormRegionBase b)
                {
                    // As in the item's window: a handle and the window's binding context (grids bind once, at once).
                    Callbacks.Guard(() => { var handle = b.Handle; b.BindingContext = new BindingContext(); });
                    Callbacks.Guard(b.PerformShowing);
                    // Kept for ClickInRegion and CloseFormRegions.
                    regions.Add(b);
                }
            }
        }

        /// <summary>Clicks a control or tool-strip button (by name) in the open form regions, or selects a
        /// grid's first row ("row:&lt;grid&gt;"); false when none has it.</summary>
        public bool ClickInRegion(string name)
        {
            // Regions are tried in the order they were opened, and the first one holding the name
            // wins.
            foreach (var r in regions)
            {
                // "row:<grid>": the user clicks the grid's first row.
                var grid = name.StartsWith("row:") ? All(r).OfType<DataGridView>().FirstOrDefault(g => g.Name == name.Substring(4)) : null;
                // The grid is found by exact name among the region's descendants.
                if (grid != null)
                {
                    Console.WriteLine("== select the first row of " + grid.Name + " in form region " + r.Name);
                    // Takes row 0's first visible cell; null when the grid has no rows or all its
                    // cells are hidden.
                    var cell = grid.Rows.Count > 0 ? grid.Rows[0].Cells.Cast<DataGridViewCell>().FirstOrDefault(x => x.Visible) : null;
                    Callbacks.Guard(() => { if (cell != null) { grid.CurrentCell = cell; grid.Rows[0].Selected = true; } else Console.WriteLine("  no rows"); });
                    return true;
                }
                // A "row:" name whose grid isn't in this region also falls through to an ordinary
                // control lookup.
                if (Click(r, name, "form region " + r.Name)) return true;
            }
            return false;
        }

        /// <summary>Clicks a control (by name) in the add-in's task panes; false when none has it.</summary>
        public bool ClickInPane(string name) =>
            addIn is Microsoft.Office.Tools.AddInBase a && a.CustomTaskPanes.Any(p => p.Control is Control c && Click(c, name, "task pane " + p.Title));

        /// <summary>The user's click on a button, tool-strip button, link or picture.</summary>
        static bool Click(Control root, string name, string where)
        {
            // The lookup covers the root's descendants but not the root, and only the top-level
            // items of tool strips.
            var c = All(root).FirstOrDefault(x => x.Name == name);
            var item = All(root).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Name == name);
            if (c == null && item == null) return false;
            Console.WriteLine("== click " + name + " in " + where);
            // A tool-strip item's Enabled takes precedence over a control found under the same
            // name.
            if (!(item?.Enabled ?? c.Enabled)) { Console.WriteLine("  disabled"); return true; }
            Callbacks.Guard(() =>
            {
                // Tried in this order: tool-strip item, LinkLabel with its first link or a new
                // empty one, button control, then the control's own OnClick.
                if (item != null) item.PerformClick();
                else if (c is LinkLabel l) Protected(l, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(l.Links.Count > 0 ? l.Links[0] : new LinkLabel.Link()));
                else if (c is IButtonControl b) b.PerformClick();
                else Protected(c, "OnClick", EventArgs.Empty);
            });
            return true;
        }

        /// <summary>
        /// Raises the event the way a user action would, by calling the control's non-public
        /// On-method whose parameter type is exactly the argument's type.
        /// </summary>
        static void Protected(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        /// <summary>Prints what the add-in's task panes show (texts and grids).</summary>
        public void PrintPanes()
        {
            // An add-in that isn't an AddInBase has no task panes, so nothing is printed.
            if (!(addIn is Microsoft.Office.Tools.AddInBase a)) return;
            foreach (var pane in a.CustomTaskPanes)
            {
                if (!(pane.Control is Control c)) continue;
                Console.WriteLine("Task pane " + pane.Title + (pane.Visible ? "" : " (hidden)"));
                // Only visible labels and text boxes with non-blank text, with newlines flattened
                // to spaces.
                var texts = All(c).Where(x => x.Visible && (x is Label || x is TextBox) && !string.IsNullOrWhiteSpace(x.Text)).Select(x => x.Text.Replace("\n", " "));
                Console.WriteLine("  texts: " + string.Join(" | ", texts));
                PrintGrids(c);
            }
        }

        static void PrintGrids(Control c)
        {
            foreach (var g in All(c).OfType<DataGridView>())
            {
                // An unnamed grid is named by its TabPage's text; the table's row count is added
                // only when it differs from the grid's, as in "2 row(s) (5 in its table)".
                Console.WriteLine("  grid " + (g.Name != "" ? g.Name : (g.Parent as TabPage)?.Text) + ": " + g.Rows.Count + " row(s)" + (g.DataSource is System.Data.DataTable t && t.Rows.Count != g.Rows.Count ? " (" + t.Rows.Count + " in its table)" : ""));
                // At most five rows, each showing only visible cells that hold a non-null,
                // non-DBNull value.
                foreach (DataGridViewRow row in g.Rows.Cast<DataGridViewRow>().Take(5))
                    Console.WriteLine("    " + string.Join(" | ", row.Cells.Cast<DataGridViewCell>().Where(x => x.Visible && x.Value != null && x.Value != DBNull.Value).Select(x => x.Value.ToString().Replace("\n", " "))));
            }
        }

        /// <summary>Prints the grids of the open form regions, then closes their windows.</summary>
        public void CloseFormRegions()
        {
            foreach (var r in regions)
            {
                Console.WriteLine("Form region " + r.GetType().Name + ": " + string.Join(" | ", All(r).OfType<Label>().Where(l => l.Visible && !string.IsNullOrWhiteSpace(l.Text)).Select(l => l.Text)));
                PrintGrids(r);
                // Each region is printed before it is closed, so its grids still hold their data.
                Callbacks.Guard(r.PerformClosed);
            }
            // After this, ClickInRegion finds nothing until ShowFormRegions opens regions again.
            regions.Clear();
        }

        /// <summary>
        /// Depth-first, each control before its own children, excluding c itself: a panel holding a
        /// button yields panel, then button.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// The shutdown method is called by name, the counterpart of OnStartup in Start.
        /// </summary>
        public void Stop() => Callbacks.Call(addIn, "OnShutdown");
    }
}
