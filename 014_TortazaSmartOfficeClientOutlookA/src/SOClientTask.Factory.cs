/*
 * Builds an Outlook form region for task and appointment items, along with the factory that
 * creates its manifest and decides, item by item, whether the region appears. The factory
 * constructor creates the manifest, names it from a resource heading and makes it adjoining. It
 * then hooks its own initializing handler, which cancels the region when the user lacks the plugin
 * role or when preview display is switched off. InitializeComponent lays out a heading bar above
 * two tabs, each holding a toolbar, a grid and a loading label.
 */
using Microsoft.Office.Tools.Outlook;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    internal partial class SOClientTask : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        public partial class SOClientTaskFactory
        {
            #region Event Handlers

            // Occurs before the form region is initialized.
            // To prevent the form region from appearing, set e.Cancel to true.
            // Use e.OutlookItem to get a reference to the current Outlook item.
            private void SOClientTaskFactory_FormRegionInitializing(object sender, Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs e)
            {
                // Any exception is logged and swallowed, so a failing check leaves the region
                // shown rather than cancelled.
                try
                {
                    // The role check runs first and returns early, so users without the role never
                    // see the region in any mode.
                    if (!SIManager.Instance.HasUserRole(UserRoles.ROLE_OLPLUGIN))
                    {
                        SIManager.Instance.LogMessage("Plugin Role not found. Removing Calendar region...");
                        e.Cancel = true;
                        return;
                    }

                    // Records whether this initialization is for the reading-pane preview rather
                    // than an opened item.
                    if (e.FormRegionMode == Microsoft.Office.Interop.Outlook.OlFormRegionMode.olFormRegionPreview)
                    {
                        _isPreview = true;
                    }
                    else
                    {
                        _isPreview = false;
                    }

                    // Only preview regions depend on the ShowRegioninCalendarPreview setting;
                    // opened items still get the region when it is false.
                    if (e.FormRegionMode == Microsoft.Office.Interop.Outlook.OlFormRegionMode.olFormRegionPreview &&
                            !SIManager.Instance.ShowRegioninCalendarPreview)
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    SIManager.Instance.LogException(ex);
                }

            }
            #endregion
        }

        #region Factory Manifest
        [Microsoft.Office.Tools.Outlook.FormRegionMessageClassAttribute("IPM.Task")]
        [Microsoft.Office.Tools.Outlook.FormRegionMessageClassAttribute("IPM.Appointment")]
        [Microsoft.Office.Tools.Outlook.FormRegionNameAttribute("SOClientTask")]
        public partial class SOClientTaskFactory
        {
            // Occurs before the form region is initialized.
            // To prevent the form region from appearing, set e.Cancel to true.
            // Use e.OutlookItem to get a reference to the current Outlook item.
            public event Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler FormRegionInitializing;

            [System.Diagnostics.DebuggerNonUserCode()]
            public SOClientTaskFactory()
            {
                // The manifest must exist before its name and type are set and before
                // InitializeManifest receives it.
                this._Manifest = Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Globals.Factory.CreateFormRegionManifest();

                this._Manifest.FormRegionName = ResourceHelper.TXT_FORMREGION_HEADING;
                // Adjoining places the region alongside the item's standard page instead of
                // replacing it.
                this._Manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Adjoining;
                SOClientTask.InitializeManifest(this._Manifest);
                // The factory subscribes to its own event so the role and preview checks run
                // before each region is created.
                this.FormRegionInitializing += new Microsoft.Office.Tools.Outlook.FormRegionInitializingEventHandler(this.SOClientTaskFactory_FormRegionInitializing);
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest
            {
                get
                {
                    return this._Manifest;
                }
            }
        }
        #endregion

        #region Form Region Designer generated code

        /// <summary>
        /// Both grids start with Visible false, leaving the Loading label in the same panel on
        /// view. Both refresh buttons share btn_Refresh_Click and differ only in their Tag,
        /// ACTNOTES or ACTHIST.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle notesHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle notesRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle notesRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SOClientTask));
            System.Windows.Forms.DataGridViewCellStyle historyHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle historyRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle historyRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel_top = new System.Windows.Forms.Panel();
            this.lbl_ConnectionInfo = new System.Windows.Forms.Label();
            this.button_Help = new System.Windows.Forms.Button();
            this.lbl_Heading = new System.Windows.Forms.LinkLabel();
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.SOtabs = new System.Windows.Forms.TabControl();
            this.tab_ActivityNotes = new System.Windows.Forms.TabPage();
            this.panel_ActNoteBottom = new System.Windows.Forms.Panel();
            this.grv_ActivityNotes = new System.Windows.Forms.DataGridView();
            this.lbl_loadingNotes = new System.Windows.Forms.Label();
            this.panel_ActNoteTop = new System.Windows.Forms.Panel();
            this.toolStrip_Notes = new System.Windows.Forms.ToolStrip();
            this.btn_NotesRefresh = new System.Windows.Forms.ToolStripButton();
            this.btn_AddActivityNote = new System.Windows.Forms.ToolStripButton();
            this.btn_Modify = new System.Windows.Forms.ToolStripButton();
            this.btn_ActivityNoteDelete = new System.Windows.Forms.ToolStripButton();
            this.tab_ActivityHistory = new System.Windows.Forms.TabPage();
            this.panel_ActHistoryBottom = new System.Windows.Forms.Panel();
            this.grv_ActHistory = new System.Windows.Forms.DataGridView();
            this.lbl_loadingHistory = new System.Windows.Forms.Label();
            this.panel_ActHistoryTop = new System.Windows.Forms.Panel();
            this.toolStrip_History = new System.Windows.Forms.ToolStrip();
            this.btn_HistoryRefresh = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip_SmartPad = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.button_Modify = new System.Windows.Forms.ToolStripMenuItem();
            this.button_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip_Help = new System.Windows.Forms.ToolTip(this.components);
            this.panel_top.SuspendLayout();
            this.panel_bottom.SuspendLayout();
            this.SOtabs.SuspendLayout();
            this.tab_ActivityNotes.SuspendLayout();
            this.panel_ActNoteBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_ActivityNotes)).BeginInit();
            this.panel_ActNoteTop.SuspendLayout();
            this.toolStrip_Notes.SuspendLayout();
            this.tab_ActivityHistory.SuspendLayout();
            this.panel_ActHistoryBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_ActHistory)).BeginInit();
            this.panel_ActHistoryTop.SuspendLayout();
            this.toolStrip_History.SuspendLayout();
            this.contextMenuStrip_SmartPad.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_top
            // 
            this.panel_top.Controls.Add(this.lbl_ConnectionInfo);
            this.panel_top.Controls.Add(this.button_Help);
            this.panel_top.Controls.Add(this.lbl_Heading);
            this.panel_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_top.Location = new System.Drawing.Point(0, 0);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(1204, 21);
            this.panel_top.TabIndex = 0;
            // 
            // lbl_ConnectionInfo
            // 
            this.lbl_ConnectionInfo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_ConnectionInfo.Location = new System.Drawing.Point(566, 3);
            this.lbl_ConnectionInfo.Name = "lbl_ConnectionInfo";
            this.lbl_ConnectionInfo.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lbl_ConnectionInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_ConnectionInfo.Size = new System.Drawing.Size(614, 13);
            this.lbl_ConnectionInfo.TabIndex = 4;
            this.lbl_ConnectionInfo.Text = "Connected as";
            this.lbl_ConnectionInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button_Help
            // 
            this.button_Help.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.button_Help.BackColor = System.Drawing.Color.Transparent;
            this.button_Help.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_Help.FlatAppearance.BorderSize = 0;
            this.button_Help.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Help.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Help.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Help.Location = new System.Drawing.Point(1183, 0);
            this.button_Help.Margin = new System.Windows.Forms.Padding(0);
            this.button_Help.Name = "button_Help";
            this.button_Help.Size = new System.Drawing.Size(21, 21);
            this.button_Help.TabIndex = 3;
            this.button_Help.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button_Help.UseVisualStyleBackColor = false;
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // lbl_Heading
            // 
            this.lbl_Heading.AutoSize = true;
            this.lbl_Heading.Location = new System.Drawing.Point(4, 3);
            this.lbl_Heading.Name = "lbl_Heading";
            this.lbl_Heading.Size = new System.Drawing.Size(94, 13);
            this.lbl_Heading.TabIndex = 0;
            this.lbl_Heading.TabStop = true;
            this.lbl_Heading.Text = "SmartOffice Tasks";
            this.lbl_Heading.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_Heading_LinkClicked);
            // 
            // panel_bottom
            // 
            this.panel_bottom.Controls.Add(this.SOtabs);
            this.panel_bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_bottom.Location = new System.Drawing.Point(0, 21);
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(1204, 256);
            this.panel_bottom.TabIndex = 1;
            // 
            // SOtabs
            // 
            this.SOtabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.SOtabs.Controls.Add(this.tab_ActivityNotes);
            this.SOtabs.Controls.Add(this.tab_ActivityHistory);
            this.SOtabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SOtabs.Location = new System.Drawing.Point(0, 0);
            this.SOtabs.Name = "SOtabs";
            this.SOtabs.SelectedIndex = 0;
            this.SOtabs.Size = new System.Drawing.Size(1204, 256);
            this.SOtabs.TabIndex = 5;
            // 
            // tab_ActivityNotes
            // 
            this.tab_ActivityNotes.Controls.Add(this.panel_ActNoteBottom);
            this.tab_ActivityNotes.Controls.Add(this.panel_ActNoteTop);
            this.tab_ActivityNotes.Location = new System.Drawing.Point(4, 25);
            this.tab_ActivityNotes.Name = "tab_ActivityNotes";
            this.tab_ActivityNotes.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ActivityNotes.Size = new System.Drawing.Size(1196, 227);
            this.tab_ActivityNotes.TabIndex = 0;
            this.tab_ActivityNotes.Text = "Activity Notes";
            this.tab_ActivityNotes.UseVisualStyleBackColor = true;
            // 
            // panel_ActNoteBottom
            // 
            this.panel_ActNoteBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ActNoteBottom.Controls.Add(this.grv_ActivityNotes);
            this.panel_ActNoteBottom.Controls.Add(this.lbl_loadingNotes);
            this.panel_ActNoteBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ActNoteBottom.Location = new System.Drawing.Point(3, 28);
            this.panel_ActNoteBottom.Name = "panel_ActNoteBottom";
            this.panel_ActNoteBottom.Size = new System.Drawing.Size(1190, 196);
            this.panel_ActNoteBottom.TabIndex = 9;
            // 
            // grv_ActivityNotes
            // 
            this.grv_ActivityNotes.AllowUserToAddRows = false;
            this.grv_ActivityNotes.AllowUserToDeleteRows = false;
            this.grv_ActivityNotes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_ActivityNotes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_ActivityNotes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            notesHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            notesHeaderStyle.BackColor = System.Drawing.Color.FromArgb(208, 211, 226);
            notesHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            notesHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            notesHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            notesHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            notesHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_ActivityNotes.ColumnHeadersDefaultCellStyle = notesHeaderStyle;
            this.grv_ActivityNotes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_ActivityNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grv_ActivityNotes.EnableHeadersVisualStyles = false;
            this.grv_ActivityNotes.GridColor = System.Drawing.SystemColors.Window;
            this.grv_ActivityNotes.Location = new System.Drawing.Point(0, 0);
            this.grv_ActivityNotes.MultiSelect = false;
            this.grv_ActivityNotes.Name = "grv_ActivityNotes";
            this.grv_ActivityNotes.ReadOnly = true;
            notesRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            notesRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            notesRowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            notesRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            notesRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            notesRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            notesRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_ActivityNotes.RowHeadersDefaultCellStyle = notesRowHeaderStyle;
            this.grv_ActivityNotes.RowHeadersVisible = false;
            notesRowStyle.BackColor = System.Drawing.Color.White;
            notesRowStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            notesRowStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            notesRowStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_ActivityNotes.RowsDefaultCellStyle = notesRowStyle;
            this.grv_ActivityNotes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_ActivityNotes.Size = new System.Drawing.Size(1188, 194);
            this.grv_ActivityNotes.TabIndex = 8;
            this.grv_ActivityNotes.Visible = false;
            this.grv_ActivityNotes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grv_ActivityNotes_CellContentClick);
            this.grv_ActivityNotes.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grv_ActivityNotes_CellFormatting);
            this.grv_ActivityNotes.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grv_ActivityNotes_CellMouseEnter);
            this.grv_ActivityNotes.DoubleClick += new System.EventHandler(this.grv_ActivityNotes_DoubleClick);
            this.grv_ActivityNotes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grv_ActivityNotes_MouseUp);
            // 
            // lbl_loadingNotes
            // 
            this.lbl_loadingNotes.AutoSize = true;
            this.lbl_loadingNotes.Location = new System.Drawing.Point(7, 5);
            this.lbl_loadingNotes.Name = "lbl_loadingNotes";
            this.lbl_loadingNotes.Size = new System.Drawing.Size(93, 13);
            this.lbl_loadingNotes.TabIndex = 5;
            this.lbl_loadingNotes.Text = "Loading................";
            // 
            // panel_ActNoteTop
            // 
            this.panel_ActNoteTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ActNoteTop.Controls.Add(this.toolStrip_Notes);
            this.panel_ActNoteTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ActNoteTop.Location = new System.Drawing.Point(3, 3);
            this.panel_ActNoteTop.Name = "panel_ActNoteTop";
            this.panel_ActNoteTop.Size = new System.Drawing.Size(1190, 25);
            this.panel_ActNoteTop.TabIndex = 8;
            // 
            // toolStrip_Notes
            // 
            this.toolStrip_Notes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Notes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_NotesRefresh,
            this.btn_AddActivityNote,
            this.btn_Modify,
            this.btn_ActivityNoteDelete});
            this.toolStrip_Notes.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Notes.Name = "toolStrip_Notes";
            this.toolStrip_Notes.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_Notes.Size = new System.Drawing.Size(1188, 25);
            this.toolStrip_Notes.TabIndex = 7;
            // 
            // btn_NotesRefresh
            // 
            this.btn_NotesRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_NotesRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btn_NotesRefresh.Image")));
            this.btn_NotesRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_NotesRefresh.Name = "btn_NotesRefresh";
            this.btn_NotesRefresh.Size = new System.Drawing.Size(23, 22);
            this.btn_NotesRefresh.Tag = "ACTNOTES";
            this.btn_NotesRefresh.Text = "Refresh";
            this.btn_NotesRefresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_AddActivityNote
            // 
            this.btn_AddActivityNote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_AddActivityNote.Image = ((System.Drawing.Image)(resources.GetObject("btn_AddActivityNote.Image")));
            this.btn_AddActivityNote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_AddActivityNote.Name = "btn_AddActivityNote";
            this.btn_AddActivityNote.Size = new System.Drawing.Size(23, 22);
            this.btn_AddActivityNote.Text = "Add Activity Note";
            this.btn_AddActivityNote.ToolTipText = "Add Activity Note";
            this.btn_AddActivityNote.Click += new System.EventHandler(this.button_AddActivityNote_Click);
            // 
            // btn_Modify
            // 
            this.btn_Modify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_Modify.Image = SmartClientResources.modify;
            this.btn_Modify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Modify.Name = "btn_Modify";
            this.btn_Modify.Size = new System.Drawing.Size(23, 22);
            this.btn_Modify.Text = "Modify";
            this.btn_Modify.Click += new System.EventHandler(this.button_Modify_Click);
            // 
            // btn_ActivityNoteDelete
            // 
            this.btn_ActivityNoteDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_ActivityNoteDelete.Image = SmartClientResources.delete;
            this.btn_ActivityNoteDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_ActivityNoteDelete.Name = "btn_ActivityNoteDelete";
            this.btn_ActivityNoteDelete.Size = new System.Drawing.Size(23, 22);
            this.btn_ActivityNoteDelete.Text = "Delete Activity Note";
            this.btn_ActivityNoteDelete.ToolTipText = "Delete Activity Note";
            this.btn_ActivityNoteDelete.Click += new System.EventHandler(this.btn_ActivityNoteDelete_Click);
            // 
            // tab_ActivityHistory
            // 
            this.tab_ActivityHistory.Controls.Add(this.panel_ActHistoryBottom);
            this.tab_ActivityHistory.Controls.Add(this.panel_ActHistoryTop);
            this.tab_ActivityHistory.Location = new System.Drawing.Point(4, 25);
            this.tab_ActivityHistory.Name = "tab_ActivityHistory";
            this.tab_ActivityHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ActivityHistory.Size = new System.Drawing.Size(1196, 227);
            this.tab_ActivityHistory.TabIndex = 1;
            this.tab_ActivityHistory.Text = "Activity History";
            this.tab_ActivityHistory.UseVisualStyleBackColor = true;
            // 
            // panel_ActHistoryBottom
            // 
            this.panel_ActHistoryBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ActHistoryBottom.Controls.Add(this.grv_ActHistory);
            this.panel_ActHistoryBottom.Controls.Add(this.lbl_loadingHistory);
            this.panel_ActHistoryBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ActHistoryBottom.Location = new System.Drawing.Point(3, 27);
            this.panel_ActHistoryBottom.Name = "panel_ActHistoryBottom";
            this.panel_ActHistoryBottom.Size = new System.Drawing.Size(1190, 197);
            this.panel_ActHistoryBottom.TabIndex = 10;
            // 
            // grv_ActHistory
            // 
            this.grv_ActHistory.AllowUserToAddRows = false;
            this.grv_ActHistory.AllowUserToDeleteRows = false;
            this.grv_ActHistory.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_ActHistory.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_ActHistory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            historyHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            historyHeaderStyle.BackColor = System.Drawing.Color.FromArgb(208, 211, 226);
            historyHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            historyHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            historyHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            historyHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            historyHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_ActHistory.ColumnHeadersDefaultCellStyle = historyHeaderStyle;
            this.grv_ActHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_ActHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grv_ActHistory.EnableHeadersVisualStyles = false;
            this.grv_ActHistory.GridColor = System.Drawing.SystemColors.Window;
            this.grv_ActHistory.Location = new System.Drawing.Point(0, 0);
            this.grv_ActHistory.MultiSelect = false;
            this.grv_ActHistory.Name = "grv_ActHistory";
            this.grv_ActHistory.ReadOnly = true;
            historyRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            historyRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            historyRowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            historyRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            historyRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            historyRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            historyRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_ActHistory.RowHeadersDefaultCellStyle = historyRowHeaderStyle;
            this.grv_ActHistory.RowHeadersVisible = false;
            historyRowStyle.BackColor = System.Drawing.Color.White;
            historyRowStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            historyRowStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            historyRowStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_ActHistory.RowsDefaultCellStyle = historyRowStyle;
            this.grv_ActHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_ActHistory.Size = new System.Drawing.Size(1188, 195);
            this.grv_ActHistory.TabIndex = 9;
            this.grv_ActHistory.Visible = false;
            // 
            // lbl_loadingHistory
            // 
            this.lbl_loadingHistory.AutoSize = true;
            this.lbl_loadingHistory.Location = new System.Drawing.Point(7, 5);
            this.lbl_loadingHistory.Name = "lbl_loadingHistory";
            this.lbl_loadingHistory.Size = new System.Drawing.Size(93, 13);
            this.lbl_loadingHistory.TabIndex = 6;
            this.lbl_loadingHistory.Text = "Loading................";
            // 
            // panel_ActHistoryTop
            // 
            this.panel_ActHistoryTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ActHistoryTop.Controls.Add(this.toolStrip_History);
            this.panel_ActHistoryTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ActHistoryTop.Location = new System.Drawing.Point(3, 3);
            this.panel_ActHistoryTop.Name = "panel_ActHistoryTop";
            this.panel_ActHistoryTop.Size = new System.Drawing.Size(1190, 24);
            this.panel_ActHistoryTop.TabIndex = 9;
            // 
            // toolStrip_History
            // 
            this.toolStrip_History.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_History.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_HistoryRefresh});
            this.toolStrip_History.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_History.Name = "toolStrip_History";
            this.toolStrip_History.Size = new System.Drawing.Size(1188, 25);
            this.toolStrip_History.TabIndex = 8;
            this.toolStrip_History.Text = "toolStrip2";
            // 
            // btn_HistoryRefresh
            // 
            this.btn_HistoryRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_HistoryRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btn_HistoryRefresh.Image")));
            this.btn_HistoryRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_HistoryRefresh.Name = "btn_HistoryRefresh";
            this.btn_HistoryRefresh.Size = new System.Drawing.Size(23, 22);
            this.btn_HistoryRefresh.Tag = "ACTHIST";
            this.btn_HistoryRefresh.Text = "Refresh";
            this.btn_HistoryRefresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // contextMenuStrip_SmartPad
            // 
            this.contextMenuStrip_SmartPad.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.button_Modify,
            this.button_Delete});
            this.contextMenuStrip_SmartPad.Name = "contextMenuStrip_SmartPad";
            this.contextMenuStrip_SmartPad.Size = new System.Drawing.Size(113, 48);
            // 
            // button_Modify
            // 
            this.button_Modify.Name = "button_Modify";
            this.button_Modify.Size = new System.Drawing.Size(112, 22);
            this.button_Modify.Text = "&Modify";
            this.button_Modify.ToolTipText = "Modify";
            this.button_Modify.Click += new System.EventHandler(this.button_Modify_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(112, 22);
            this.button_Delete.Text = "&Delete";
            this.button_Delete.ToolTipText = "Delete";
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // SOClientTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_bottom);
            this.Controls.Add(this.panel_top);
            this.Name = "SOClientTask";
            this.Size = new System.Drawing.Size(1204, 277);
            this.FormRegionShowing += new System.EventHandler(this.SOClientTask_FormRegionShowing);
            this.FormRegionClosed += new System.EventHandler(this.SOClientTask_FormRegionClosed);
            this.panel_top.ResumeLayout(false);
            this.panel_top.PerformLayout();
            this.panel_bottom.ResumeLayout(false);
            this.SOtabs.ResumeLayout(false);
            this.tab_ActivityNotes.ResumeLayout(false);
            this.panel_ActNoteBottom.ResumeLayout(false);
            this.panel_ActNoteBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_ActivityNotes)).EndInit();
            this.panel_ActNoteTop.ResumeLayout(false);
            this.panel_ActNoteTop.PerformLayout();
            this.toolStrip_Notes.ResumeLayout(false);
            this.toolStrip_Notes.PerformLayout();
            this.tab_ActivityHistory.ResumeLayout(false);
            this.panel_ActHistoryBottom.ResumeLayout(false);
            this.panel_ActHistoryBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_ActHistory)).EndInit();
            this.panel_ActHistoryTop.ResumeLayout(false);
            this.panel_ActHistoryTop.PerformLayout();
            this.toolStrip_History.ResumeLayout(false);
            this.toolStrip_History.PerformLayout();
            this.contextMenuStrip_SmartPad.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Empty, so the manifest keeps only the name and type set in the factory constructor.
        /// </summary>
        private static void InitializeManifest(Microsoft.Office.Tools.Outlook.FormRegionManifest manifest)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each bind method only forwards to the matching grid-binding routine.
        /// </summary>
        private void BindActivityNotes()
        {
            Bind_grv_ActivityNotes();
        }

        private void BindActivityHistory()
        {
            Bind_grv_ActivityHistory();
        }

        #endregion
    }
}
