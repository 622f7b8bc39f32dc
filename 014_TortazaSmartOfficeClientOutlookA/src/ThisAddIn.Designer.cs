#pragma warning disable 414
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// What Visual Studio generates for a VSTO Outlook add-in: the host's Application, the
    /// start-up steps, and the ribbons the runtime asks for.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        internal Microsoft.Office.Interop.Outlook.Application Application;

        [System.Diagnostics.DebuggerNonUserCode()]
        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, global::System.IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new Ribbon_SmartOffice() };
        }

        protected override Microsoft.Office.Tools.Outlook.IFormRegionFactory[] CreateFormRegionFactories()
        {
            return new Microsoft.Office.Tools.Outlook.IFormRegionFactory[] { new SOClientTask.SOClientTaskFactory(), new SOClientInfo.SOClientInfoFactory(), new SOClientInfo_Email.SOClientInfo_EmailFactory() };
        }
    }

    internal sealed partial class Globals
    {
        private Globals() { }

        private static ThisAddIn _ThisAddIn;
        private static Microsoft.Office.Tools.Outlook.Factory _factory;
        private static ThisRibbonCollection _ThisRibbonCollection;
        private static WindowFormRegionCollection _FormRegions;

        internal static ThisAddIn ThisAddIn
        {
            get { return _ThisAddIn; }
            set
            {
                if (_ThisAddIn == null) { _ThisAddIn = value; }
                else { throw new System.NotSupportedException(); }
            }
        }

        internal static Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get { return _factory; }
            set
            {
                if (_factory == null) { _factory = value; }
                else { throw new System.NotSupportedException(); }
            }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ThisRibbonCollection == null)
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }

        internal static WindowFormRegionCollection FormRegions
        {
            get
            {
                if (_FormRegions == null)
                {
                    _FormRegions = new WindowFormRegionCollection(new System.Collections.Generic.List<Microsoft.Office.Tools.Outlook.IFormRegion>());
                }
                return _FormRegions;
            }
        }
    }

    internal sealed partial class ThisRibbonCollection
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) { }
    }
}
