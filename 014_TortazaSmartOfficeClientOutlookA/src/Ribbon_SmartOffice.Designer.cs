using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The ribbon designer's part: the controls InitializeComponent builds and the state the
    /// handlers share.
    /// </summary>
    public partial class Ribbon_SmartOffice
    {
        private System.ComponentModel.IContainer components = null;
        private OfficeRibbon ribbon;
        private Inspector inspector;
        private SIManager _SIManager = SIManager.Instance;
        private ActivityInfo oActivityInfo;
        private AppointmentItem Appntitem;
        private TaskItem taskitem;

        internal RibbonTab tab1;
        internal RibbonTab tab_SmartOffice;
        internal RibbonGroup group1;
        internal RibbonGroup group_Options;
        internal RibbonButton btn_MarkDone;
        internal RibbonButton btn_ComposeMail;
        internal RibbonButton btn_Correspondence;
        internal RibbonButton btn_Options;
        internal RibbonButton btn_Setup;
        internal RibbonToggleButton btn_ShowhidePane;
        internal RibbonButton btn_Opportunity;

        public Ribbon_SmartOffice()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }
    }
}
