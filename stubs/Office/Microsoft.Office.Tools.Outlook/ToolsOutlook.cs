// Stand-in for the Visual Studio Tools for Office runtime for Outlook (Microsoft.Office.Tools.Outlook):
// the Outlook add-in base class and form regions. Not rebuilt: this plain stand-in lets the host
// (examples/OfficeHost) start a VSTO Outlook add-in and show its form regions for an item. Only
// what the suite's VSTO add-in (014) and its generated code use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using OL = Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Tools.Outlook
{
    /// <summary>What the VSTO runtime hands an Outlook add-in to create its objects.</summary>
    public interface Factory : Microsoft.Office.Tools.Factory
    {
        FormRegionManifest CreateFormRegionManifest();
    }

    /// <summary>The runtime's factory (the host creates it and hands it to ThisAddIn).</summary>
    public class RuntimeFactory : Factory
    {
        readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbons = new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() => ribbons;
        public FormRegionManifest CreateFormRegionManifest() => new FormRegionManifest();
    }

    public class OutlookAddInBase : Microsoft.Office.Tools.AddInBase
    {
        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
            : base(factory, serviceProvider, primaryCookie, identifier) { }
        /// <summary>The form region factories the add-in offers (VSTO asks once at start-up).</summary>
        protected virtual IFormRegionFactory[] CreateFormRegionFactories() => new IFormRegionFactory[0];
    }

    public enum FormRegionType { Separate = 0, Adjoining = 1, Replacement = 2, ReplaceAll = 3 }

    public class FormRegionManifest
    {
        public string FormRegionName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public FormRegionType FormRegionType { get; set; }
        public bool ShowInspectorCompose { get; set; } = true;
        public bool ShowInspectorRead { get; set; } = true;
        public bool ShowReadingPane { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class FormRegionMessageClassAttribute : Attribute
    {
        public const string Appointment = "IPM.Appointment";
        public const string Contact = "IPM.Contact";
        public const string Note = "IPM.Note";
        public const string Task = "IPM.Task";
        public FormRegionMessageClassAttribute(string messageClass) { MessageClass = messageClass; }
        public string MessageClass { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionNameAttribute : Attribute
    {
        public FormRegionNameAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class FormRegionInitializingEventArgs : CancelEventArgs
    {
        public FormRegionInitializingEventArgs(object outlookItem, OL.OlFormRegionMode formRegionMode, OL.OlFormRegionSize formRegionSize, bool cancel) : base(cancel)
        {
            OutlookItem = outlookItem; FormRegionMode = formRegionMode; FormRegionSize = formRegionSize;
        }
        public object OutlookItem { get; }
        public OL.OlFormRegionMode FormRegionMode { get; }
        public OL.OlFormRegionSize FormRegionSize { get; }
    }
    public delegate void FormRegionInitializingEventHandler(object sender, FormRegionInitializingEventArgs e);

    public interface IFormRegion
    {
        object OutlookItem { get; }
        OL.FormRegion OutlookFormRegion { get; }
    }

    /// <summary>A form region factory as VSTO's generated code writes it.</summary>
    public interface IFormRegionFactory
    {
        FormRegionManifest Manifest { get; }
        IFormRegion CreateFormRegion(OL.FormRegion formRegion);
        bool IsDisplayedForItem(object outlookItem, OL.OlFormRegionMode formRegionMode, OL.OlFormRegionSize formRegionSize);
    }

    /// <summary>A form region: a user control shown with an item, told when it shows and closes.</summary>
    public class FormRegionBase : UserControl, IFormRegion
    {
        public FormRegionBase() { }
        public FormRegionBase(Factory factory, OL.FormRegion formRegion) { OutlookFormRegion = formRegion; }
        public OL.FormRegion OutlookFormRegion { get; }
        public object OutlookItem => OutlookFormRegion?.Item;
        public event EventHandler FormRegionShowing;
        public event EventHandler FormRegionClosed;
        /// <summary>Host side: the region is shown with its item.</summary>
        public void PerformShowing() => FormRegionShowing?.Invoke(this, EventArgs.Empty);
        /// <summary>Host side: the item's window closes.</summary>
        public void PerformClosed() => FormRegionClosed?.Invoke(this, EventArgs.Empty);
    }

    public class FormRegionCollectionBase : IEnumerable<IFormRegion>
    {
        readonly IList<IFormRegion> list;
        public FormRegionCollectionBase(IList<IFormRegion> list) { this.list = list; }
        public int Count => list.Count;
        public IFormRegion this[int index] => list[index];
        public IEnumerator<IFormRegion> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
