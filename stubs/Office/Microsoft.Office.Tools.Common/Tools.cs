// Stand-in for the Visual Studio Tools for Office runtime (Microsoft.Office.Tools.Common:
// namespaces Microsoft.Office.Tools and Microsoft.Office.Tools.Ribbon), which hosts VSTO add-ins
// inside Office. Not rebuilt: this plain stand-in gives the add-in base class, task panes and the
// designer ribbon the add-in builds, and lets the host (examples/OfficeHost) start the add-in and
// click its ribbon buttons. Only what the suite's VSTO add-in (014) and its generated code use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    /// <summary>What the VSTO runtime hands the add-in to create its objects.</summary>
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
    }

    /// <summary>Base of a VSTO add-in (ThisAddIn): start-up and shut-down, task panes, ribbons.</summary>
    public class AddInBase : Component
    {
        readonly IServiceProvider services;
        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            services = serviceProvider;
            Identifier = identifier;
            CustomTaskPanes = new CustomTaskPaneCollection();
        }
        public string Identifier { get; }
        public CustomTaskPaneCollection CustomTaskPanes { get; }
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
        protected virtual object RequestService(Guid serviceGuid) => null;
        protected virtual object RequestComAddInAutomationService() => null;
        /// <summary>The ribbons the add-in shows (VSTO asks the add-in once at start-up).</summary>
        protected virtual IRibbonExtension[] CreateRibbonObjects() => new IRibbonExtension[0];
        /// <summary>The host's object of that kind ("Application"), from the host's service provider.</summary>
        protected internal T GetHostItem<T>(Type type, string cookie) => (T)services?.GetService(type);
    }

    public class CustomTaskPane
    {
        internal CustomTaskPane(UserControl control, string title) { Control = control; Title = title; }
        public UserControl Control { get; }
        public string Title { get; }
        bool visible;
        Form window;
        /// <summary>Shown, the control sits in a window of its own, as Office hosts a pane at the side of the explorer.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (window == null) { window = new Form { Text = Title, Width = Width, Height = Height, ShowInTaskbar = false }; Control.Dock = DockStyle.Fill; window.Controls.Add(Control); }
                window.Visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 300;
        public object Window { get; internal set; }
        public event EventHandler VisibleChanged;
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        readonly List<CustomTaskPane> list = new List<CustomTaskPane>();
        public int Count => list.Count;
        public CustomTaskPane this[int index] => list[index];
        public CustomTaskPane Add(UserControl control, string title) { var p = new CustomTaskPane(control, title); list.Add(p); return p; }
        public CustomTaskPane Add(UserControl control, string title, object window) { var p = Add(control, title); p.Window = window; return p; }
        public bool Remove(CustomTaskPane customTaskPane) => list.Remove(customTaskPane);
        public IEnumerator<CustomTaskPane> GetEnumerator() => list.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public interface IRibbonExtension
    {
        string RibbonType { get; }
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonToggleButton CreateRibbonToggleButton() => new RibbonToggleButton();
        public object CreateRibbonManager(IRibbonExtension[] ribbons) => ribbons;
    }

    /// <summary>A ribbon built in the designer: its tabs, groups and controls, and its Load event.</summary>
    public class RibbonBase : Component, IRibbonExtension, OfficeRibbon
    {
        protected RibbonBase(RibbonFactory factory) { Factory = factory; }
        public RibbonFactory Factory { get; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public string Name { get; set; }
        public string RibbonType { get; set; }
        /// <summary>The window the ribbon shows in (an Outlook explorer or inspector).</summary>
        public dynamic Context { get; private set; }
        public event RibbonUIEventHandler Load;

        /// <summary>Host side: shows the ribbon in a window and raises Load.</summary>
        public void PerformLoad(object context)
        {
            Context = context;
            foreach (var c in Controls) c.Context = context;
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
        /// <summary>Host side: every control of every tab and group.</summary>
        public IEnumerable<RibbonControl> Controls => Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items);
    }

    /// <summary>What every ribbon is to its handlers (the sender of Load): its window.</summary>
    public interface OfficeRibbon
    {
        dynamic Context { get; }
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    public class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public object Tag { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
        public bool Visible { get; set; } = true;
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
        public bool Visible { get; set; } = true;
    }

    public class RibbonControl : RibbonComponent
    {
        public string Id => Name;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        /// <summary>The window the control shows in (an Outlook explorer or inspector).</summary>
        public dynamic Context { get; internal set; }
    }

    public class RibbonButton : RibbonControl
    {
        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public bool ShowImage { get; set; }
        public bool ShowLabel { get; set; } = true;
        public System.Drawing.Image Image { get; set; }
        public event RibbonControlEventHandler Click;
        /// <summary>Host side: the user clicks the control.</summary>
        public virtual void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonToggleButton : RibbonButton
    {
        public bool Checked { get; set; }
        public override void PerformClick() { Checked = !Checked; base.PerformClick(); }
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; }
    }
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs { }
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
}
