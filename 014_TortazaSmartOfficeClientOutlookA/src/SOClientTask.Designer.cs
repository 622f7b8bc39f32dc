using System;
using System.ComponentModel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The form region designer's part: the controls InitializeComponent builds, the state the
    /// region's handlers share, and the factory members Outlook's VSTO runtime calls.
    /// </summary>
    partial class SOClientTask
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Label lbl_ConnectionInfo;
        private System.Windows.Forms.Button button_Help;
        private System.Windows.Forms.LinkLabel lbl_Heading;
        private System.Windows.Forms.Panel panel_bottom;
        private System.Windows.Forms.TabControl SOtabs;
        private System.Windows.Forms.TabPage tab_ActivityNotes;
        private System.Windows.Forms.Panel panel_ActNoteBottom;
        private System.Windows.Forms.DataGridView grv_ActivityNotes;
        private System.Windows.Forms.Label lbl_loadingNotes;
        private System.Windows.Forms.Panel panel_ActNoteTop;
        private System.Windows.Forms.ToolStrip toolStrip_Notes;
        private System.Windows.Forms.ToolStripButton btn_NotesRefresh;
        private System.Windows.Forms.ToolStripButton btn_AddActivityNote;
        private System.Windows.Forms.ToolStripButton btn_Modify;
        private System.Windows.Forms.ToolStripButton btn_ActivityNoteDelete;
        private System.Windows.Forms.TabPage tab_ActivityHistory;
        private System.Windows.Forms.Panel panel_ActHistoryBottom;
        private System.Windows.Forms.DataGridView grv_ActHistory;
        private System.Windows.Forms.Label lbl_loadingHistory;
        private System.Windows.Forms.Panel panel_ActHistoryTop;
        private System.Windows.Forms.ToolStrip toolStrip_History;
        private System.Windows.Forms.ToolStripButton btn_HistoryRefresh;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_SmartPad;
        private System.Windows.Forms.ToolStripMenuItem button_Modify;
        private System.Windows.Forms.ToolStripMenuItem button_Delete;
        private System.Windows.Forms.ToolTip toolTip_Help;

        private Outlook.TaskItem taskitem;
        private Outlook.AppointmentItem Appntitem;
        private ActivityInfo oActivityInfo;
        private SIManager _siManager;
        private ActivityHelper oActivityHelper = new ActivityHelper();
        private string _Guid = string.Empty;
        private int _Module;
        private bool _IsRecurringOccurence;
        private static bool _isPreview;
        private BackgroundWorker backgroundWorker1;
        private string _ActivityID = string.Empty;
        private string _TabRefreshed = string.Empty;
        private ColorTheme _colorTheme = ColorTheme.Instance;
        private DateTime StartDate;
        private DateTime DueDate;

        public SOClientTask(Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            this.InitializeComponent();
        }

        public partial class SOClientTaskFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            private Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;

            [System.Diagnostics.DebuggerNonUserCode()]
            Microsoft.Office.Tools.Outlook.IFormRegion Microsoft.Office.Tools.Outlook.IFormRegionFactory.CreateFormRegion(Outlook.FormRegion formRegion)
            {
                return new SOClientTask(formRegion);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            bool Microsoft.Office.Tools.Outlook.IFormRegionFactory.IsDisplayedForItem(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                if (this.FormRegionInitializing != null)
                {
                    Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs cancelArgs = new Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, false);
                    this.FormRegionInitializing(this, cancelArgs);
                    return !cancelArgs.Cancel;
                }
                return true;
            }
        }
    }
}
