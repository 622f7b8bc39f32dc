// The VSTO runtime's part for a VSTO add-in (ThisAddIn): creates it with the runtime factory,
// runs its start-up, shows its designer ribbons and form regions, clicks ribbon buttons by name or
// label, and shuts it down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using OL = Microsoft.Office.Interop.Outlook;

namespace Examples.OfficeHost
{
    class VstoAddIn : IServiceProvider
    {
        readonly Host host;
        readonly object addIn;
        readonly List<RibbonBase> ribbons = new List<RibbonBase>();
        readonly List<IFormRegionFactory> regionFactories = new List<IFormRegionFactory>();

        public static bool IsVsto(Type t) => typeof(Microsoft.Office.Tools.AddInBase).IsAssignableFrom(t) && !t.IsAbstract;

        public VstoAddIn(Type type, Host host)
        {
            this.host = host;
            var ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(c => c.GetParameters().Length == 2);
            addIn = ctor.Invoke(new object[] { new RuntimeFactory(), this });
            Console.WriteLine("VSTO add-in: " + type.FullName);
        }

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(host.App) ? host.App : null;

        public void Start()
        {
            foreach (var step in new[] { "Initialize", "FinishInitialization", "InitializeDataBindings", "OnStartup" })
                Callbacks.Call(addIn, step);
            var made = Callbacks.Call(addIn, "CreateRibbonObjects") as IRibbonExtension[];
            var asm = addIn.GetType().Assembly;
            var types = asm.GetTypes();
            if (made == null || made.Length == 0)
                made = types.Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .Select(t => { IRibbonExtension r = null; Callbacks.Guard(() => r = (IRibbonExtension)Activator.CreateInstance(t)); return r; }).Where(r => r != null).ToArray();
            foreach (var r in made.OfType<RibbonBase>())
            {
                if (r.RibbonType != null && !r.RibbonType.Split(',').Any(s => s.Trim() == host.RibbonId)) continue;
                ribbons.Add(r);
                Console.WriteLine("Ribbon " + (r.Name ?? r.GetType().Name) + ": " + string.Join(", ", r.Controls.Select(c => c.Name + " '" + c.Label + "'" + (c.Visible ? "" : " (hidden)"))));
                Callbacks.Guard(() => r.PerformLoad(host.Context));
            }
            foreach (var t in types.Where(t => typeof(IFormRegionFactory).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                Callbacks.Guard(() => regionFactories.Add((IFormRegionFactory)Activator.CreateInstance(t)));
        }

        /// <summary>Clicks a ribbon button by name or label; false when the add-in has none.</summary>
        public bool Press(string name)
        {
            var c = ribbons.SelectMany(r => r.Controls).FirstOrDefault(x => x.Name == name || x.Label == name);
            if (c == null) return false;
            Console.WriteLine("== press " + c.Name + " '" + c.Label + "'");
            if (!c.Enabled || !c.Visible) { Console.WriteLine("  disabled"); return true; }
            if (c is RibbonButton b) Callbacks.Guard(b.PerformClick);
            return true;
        }

        /// <summary>Opens the item's window with each form region whose message class fits, then closes it.</summary>
        public void ShowFormRegions(object item)
        {
            string messageClass = (item as OL.OutlookItem)?.MessageClass ?? "IPM.Note";
            foreach (var f in regionFactories)
            {
                var classes = f.GetType().GetCustomAttributes(typeof(FormRegionMessageClassAttribute), true).Cast<FormRegionMessageClassAttribute>().Select(a => a.MessageClass).ToList();
                if (classes.Count > 0 && !classes.Contains(messageClass)) continue;
                bool shown = true;
                Callbacks.Guard(() => shown = f.IsDisplayedForItem(item, OL.OlFormRegionMode.olFormRegionRead, OL.OlFormRegionSize.olFormRegionTypeAdjoining));
                Console.WriteLine("  form region " + f.Manifest?.FormRegionName + (shown ? " shown" : " declined") + " for " + messageClass);
                if (!shown) continue;
                IFormRegion region = null;
                Callbacks.Guard(() => region = f.CreateFormRegion(new OL.FormRegion { Item = item, FormRegionMode = OL.OlFormRegionMode.olFormRegionRead }));
                if (region is FormRegionBase b)
                {
                    Callbacks.Guard(b.PerformShowing);
                    Callbacks.Guard(b.PerformClosed);
                }
            }
        }

        public void Stop() => Callbacks.Call(addIn, "OnShutdown");
    }
}
