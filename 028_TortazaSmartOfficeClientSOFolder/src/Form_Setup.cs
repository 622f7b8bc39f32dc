/*
 * Tray-resident setup form that watches up to five folders for newly created files and alerts the
 * user about those whose extension is checked. Settings live in Config.xml under the roaming
 * application data folder: the constructor loads them into the controls and starts the watchers
 * (or fills in defaults and shows the form), and Save rewrites the file before
 * InitializeWatcherObjects rebuilds the five fixed watcher slots from it. Created events reach
 * OnFileAddEvent on the UI thread, which filters them and, by alert mode, sends the path to a
 * reused modal prompt, the taskbar popup and/or the pending list. Pausing disables the watchers
 * until timer_Pause or Resume re-enables the first m_nWatchCount of them. Closing the form
 * normally only hides it; the close goes through only when m_Exit is set or it comes from
 * shutdown, Task Manager or Application.Exit.
 */
#region Using Directives

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;
using Tortaza.SmartOffice.Client.SOFolderWatch.Forms;
using System.Reflection;
using System.Linq;
#endregion

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    internal class Form_Setup : System.Windows.Forms.Form
    {
        #region Variables

        /// <summary>
        /// Lets the owner ask for shutdown before the form loads: Form_Setup_Load then closes the
        /// form at once, and Form_Setup_FormClosing lets that close through instead of hiding the
        /// form.
        /// </summary>
        public bool EXIT { set { this.m_Exit = value; } }
        private bool m_Exit = false;
        /// <summary>
        /// Folder passed to the constructor. ConfigureSetUpDlg adds it as an extra default watch
        /// folder only when no Config.xml exists yet, and skips it when it is null or empty.
        /// </summary>
        private string strInitialDirName = string.Empty;
        //last event file path
        private string strLastFilePath;
        //last event directory name (i.e. the path before it)
        private string strLastDirName;
        //file changed count
        private int m_nFileCount;
        //watchers started from Config.xml, watcher1 up to this one
        private int m_nWatchCount;
        //last file change time
        private DateTime m_LastTime;

        /// <summary>
        /// Shared by both toolbars. LoadImageList fills it so that index 0 is add, 1 is delete, 4
        /// is the tag-all image and 5 the untag-all image, and the tag button's current index
        /// doubles as its state.
        /// </summary>
        private ImageList _ImageList = new ImageList();
        /// <summary>
        /// One popup instance lives as long as the form: Load shows it and hooks its post event,
        /// ShowTaskBarPopup feeds it paths, and ExitForm closes it.
        /// </summary>
        private Form_TaskbarPopup _TaskbarPopup = new Form_TaskbarPopup();
        /// <summary>
        /// Static, so every instance of the form shares it. It is true while the prompt dialog sits
        /// in its modal loop, so files found meanwhile are appended to the open prompt instead of
        /// opening a second one.
        /// </summary>
        private static bool m_PromptOpen = false;
        /// <summary>
        /// Reused for every prompt rather than created per file; this is what lets later files join
        /// the list of a dialog that is already open.
        /// </summary>
        private Form_Prompt Promptobj = new Form_Prompt();
        /// <summary>
        /// Gate for the taskbar popup; timer_PopUP sets it back to true on each one-second tick.
        /// </summary>
        private bool m_bShowPopUP = true;
        /// <summary>
        /// Set by the first completed Load so that the one-time setup in that handler does not run
        /// twice.
        /// </summary>
        private bool m_bLoaded = false;
        #endregion

        #region Controls

        private System.Windows.Forms.RadioButton radio_Prompt;
        private System.Windows.Forms.RadioButton radio_Both;
        private System.Windows.Forms.RadioButton radio_PopUp;
        private System.Windows.Forms.ToolBar toolBar_WatchList;
        private System.Windows.Forms.ToolBarButton toolBarBtn_AddDir;
        private System.Windows.Forms.ToolBarButton toolBarBtn_DelDir;
        /// <summary>
        /// The five watchers are the fixed slots for the watch list. InitializeWatcherObjects gives
        /// the Nth existing folder to watcherN, which is why the watch list toolbar refuses a sixth
        /// folder.
        /// </summary>
        private System.IO.FileSystemWatcher watcher1;
        private System.IO.FileSystemWatcher watcher2;
        private System.IO.FileSystemWatcher watcher3;
        private System.IO.FileSystemWatcher watcher4;
        private System.IO.FileSystemWatcher watcher5;
        private System.Windows.Forms.ListView list_WatchList;
        private System.Windows.Forms.MenuItem menu_Post;
        private System.Windows.Forms.MenuItem menu_PostAll;
        private System.Windows.Forms.ColumnHeader column_FilePath;
        private System.Windows.Forms.GroupBox group_list;
        private System.Windows.Forms.CheckBox check_InclSubDir;
        private System.Windows.Forms.GroupBox group_type;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.ToolBar toolBar_FileList;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolBarButton toolBarBtn_Add;
        private System.Windows.Forms.ToolBarButton toolBarBtn_Del;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.MenuItem menu_Setup;
        private System.Windows.Forms.MenuItem menu_Pause;
        private System.Windows.Forms.MenuItem menu_Exit;
        private System.Windows.Forms.Timer timer_Pause;
        private System.Windows.Forms.MenuItem menu_Resume;
        private System.Windows.Forms.GroupBox group_alert;
        private System.Windows.Forms.Label label_alert;
        private System.Windows.Forms.MenuItem menu_About;
        private System.Windows.Forms.Timer timer_PopUP;
        private System.Windows.Forms.CheckBox check_startup;
        private System.Windows.Forms.GroupBox group_startup;
        private System.Windows.Forms.Label label_description;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolBarButton toolBarButton_Tag_Untag;
        private System.Windows.Forms.ListView listView_FileTypes;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Exported Win32 Api functions
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath, int shortPathLength);

        #endregion
        #region Constructor

        /// <summary>
        /// Localized texts are applied after InitializeComponent so they replace the designer
        /// defaults. ConfigureSetUpDlg then either loads Config.xml, starts the watchers and hides
        /// the form, or fills in defaults and shows it. Any exception is logged, and the form is
        /// left only partly set up.
        /// </summary>
        public Form_Setup(string InitialDirName)
        {
            try
            {
                this.strInitialDirName = InitialDirName;
                InitializeComponent();

                this.Text = ResourceHelper.STR_APPNAME;
                this.btn_Save.Text = ResourceHelper.STR_OK;
                this.btn_Cancel.Text = ResourceHelper.STR_CANCEL;
                this.group_list.Text = ResourceHelper.STR_SETUP_WATCHLIST;
                this.toolBarBtn_AddDir.ToolTipText = ResourceHelper.STR_SETUP_ADDDIR;
                this.toolBarBtn_DelDir.ToolTipText = ResourceHelper.STR_SETUP_REMDIR;
                this.check_InclSubDir.Text = ResourceHelper.STR_SETUP_SUBDIR;
                this.check_startup.Text = ResourceHelper.STR_SETUP_STARTUP;
                this.group_startup.Text = ResourceHelper.STR_SETUP_GRPSTARTUP;
                this.group_alert.Text = ResourceHelper.STR_SETUP_GRPALERT;
                this.label_alert.Text = ResourceHelper.STR_SETUP_ALERTTEXT;
                this.radio_Prompt.Text = ResourceHelper.STR_SETUP_PROMPT;
                this.radio_PopUp.Text = ResourceHelper.STR_SETUP_POPUP;
                this.radio_Both.Text = ResourceHelper.STR_SETUP_BOTH;
                this.group_type.Text = ResourceHelper.STR_SETUP_GRPTYPE;
                this.toolBarBtn_Add.ToolTipText = ResourceHelper.STR_SETUP_ADDTYPE;
                this.toolBarBtn_Del.ToolTipText = ResourceHelper.STR_SETUP_REMTYPE;
                this.toolBarButton_Tag_Untag.ToolTipText = ResourceHelper.STR_SETUP_TAGALL_TOOLTIP;
                this.menu_Setup.Text = ResourceHelper.STR_MENU_SETUP;
                this.menu_Post.Text = ResourceHelper.STR_MENU_PENDING;
                this.menu_PostAll.Text = ResourceHelper.STR_MENU_POSTALL_PENDING;
                this.menu_Pause.Text = ResourceHelper.STR_MENU_PAUSE;
                this.menu_Resume.Text = ResourceHelper.STR_MENU_RESUME;
                this.menu_About.Text = ResourceHelper.STR_MENU_ABOUT;
                this.menu_Exit.Text = ResourceHelper.STR_MENU_EXIT;

                ConfigureSetUpDlg();
                // The designer puts both Pause and Resume in the menu. Removing Resume here leaves
                // only Pause until monitoring is paused, and the pause and resume handlers then
                // swap the two at index 1.
                this.contextMenu1.MenuItems.Remove(this.menu_Resume);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion

        #region Dispose override

        /// <summary>
        /// The designer container and the tray icon are disposed only on the disposing path.
        /// Disposing the notify icon takes it off the system tray.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    this.notifyIcon1.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer generated code

        /// <summary>
        /// Designer layout. The watchers are created with EnableRaisingEvents on and
        /// SynchronizingObject set to the form, so their events are marshalled to the UI thread.
        /// timer_PopUP is enabled at 1000 ms. The form starts minimized and out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.group_list = new System.Windows.Forms.GroupBox();
            this.list_WatchList = new System.Windows.Forms.ListView();
            this.column_FilePath = new System.Windows.Forms.ColumnHeader();
            this.toolBar_WatchList = new System.Windows.Forms.ToolBar();
            this.toolBarBtn_AddDir = new System.Windows.Forms.ToolBarButton();
            this.toolBarBtn_DelDir = new System.Windows.Forms.ToolBarButton();
            this.check_InclSubDir = new System.Windows.Forms.CheckBox();
            this.group_type = new System.Windows.Forms.GroupBox();
            this.listView_FileTypes = new System.Windows.Forms.ListView();
            this.toolBar_FileList = new System.Windows.Forms.ToolBar();
            this.toolBarButton_Tag_Untag = new System.Windows.Forms.ToolBarButton();
            this.toolBarBtn_Add = new System.Windows.Forms.ToolBarButton();
            this.toolBarBtn_Del = new System.Windows.Forms.ToolBarButton();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menu_Setup = new System.Windows.Forms.MenuItem();
            this.menu_Post = new System.Windows.Forms.MenuItem();
            this.menu_PostAll = new System.Windows.Forms.MenuItem();
            this.menu_Pause = new System.Windows.Forms.MenuItem();
            this.menu_Resume = new System.Windows.Forms.MenuItem();
            this.menu_About = new System.Windows.Forms.MenuItem();
            this.menu_Exit = new System.Windows.Forms.MenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.timer_Pause = new System.Windows.Forms.Timer(this.components);
            this.group_alert = new System.Windows.Forms.GroupBox();
            this.label_alert = new System.Windows.Forms.Label();
            this.radio_Both = new System.Windows.Forms.RadioButton();
            this.radio_PopUp = new System.Windows.Forms.RadioButton();
            this.radio_Prompt = new System.Windows.Forms.RadioButton();
            this.watcher1 = new System.IO.FileSystemWatcher();
            this.watcher2 = new System.IO.FileSystemWatcher();
            this.watcher3 = new System.IO.FileSystemWatcher();
            this.watcher4 = new System.IO.FileSystemWatcher();
            this.watcher5 = new System.IO.FileSystemWatcher();
            this.timer_PopUP = new System.Windows.Forms.Timer(this.components);
            this.check_startup = new System.Windows.Forms.CheckBox();
            this.group_startup = new System.Windows.Forms.GroupBox();
            this.label_description = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.group_list.SuspendLayout();
            this.group_type.SuspendLayout();
            this.group_alert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watcher1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher5)).BeginInit();
            this.group_startup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // group_list
            // 
            this.group_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.group_list.Controls.Add(this.list_WatchList);
            this.group_list.Controls.Add(this.toolBar_WatchList);
            this.group_list.Controls.Add(this.check_InclSubDir);
            this.group_list.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.group_list.ForeColor = System.Drawing.Color.Black;
            this.group_list.Location = new System.Drawing.Point(16, 103);
            this.group_list.Name = "group_list";
            this.group_list.Size = new System.Drawing.Size(460, 153);
            this.group_list.TabIndex = 0;
            this.group_list.TabStop = false;
            this.group_list.Text = "Watch List";
            // 
            // list_WatchList
            // 
            this.list_WatchList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.list_WatchList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column_FilePath});
            this.list_WatchList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.list_WatchList.ForeColor = System.Drawing.Color.Black;
            this.list_WatchList.FullRowSelect = true;
            this.list_WatchList.GridLines = true;
            this.list_WatchList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.list_WatchList.Location = new System.Drawing.Point(8, 47);
            this.list_WatchList.MultiSelect = false;
            this.list_WatchList.Name = "list_WatchList";
            this.list_WatchList.ShowItemToolTips = true;
            this.list_WatchList.Size = new System.Drawing.Size(441, 76);
            this.list_WatchList.TabIndex = 1;
            this.list_WatchList.UseCompatibleStateImageBehavior = false;
            this.list_WatchList.View = System.Windows.Forms.View.Details;
            // 
            // column_FilePath
            // 
            this.column_FilePath.Text = "FilePath";
            this.column_FilePath.Width = 400;
            // 
            // toolBar_WatchList
            // 
            this.toolBar_WatchList.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.toolBar_WatchList.AutoSize = false;
            this.toolBar_WatchList.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarBtn_AddDir,
            this.toolBarBtn_DelDir});
            this.toolBar_WatchList.Divider = false;
            this.toolBar_WatchList.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar_WatchList.DropDownArrows = true;
            this.toolBar_WatchList.Location = new System.Drawing.Point(398, 13);
            this.toolBar_WatchList.Name = "toolBar_WatchList";
            this.toolBar_WatchList.ShowToolTips = true;
            this.toolBar_WatchList.Size = new System.Drawing.Size(51, 28);
            this.toolBar_WatchList.TabIndex = 0;
            this.toolBar_WatchList.Wrappable = false;
            this.toolBar_WatchList.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_WatchList_ButtonClick);
            // 
            // toolBarBtn_AddDir
            // 
            this.toolBarBtn_AddDir.Name = "toolBarBtn_AddDir";
            this.toolBarBtn_AddDir.ToolTipText = "Add Directory to WatchList";
            // 
            // toolBarBtn_DelDir
            // 
            this.toolBarBtn_DelDir.Name = "toolBarBtn_DelDir";
            this.toolBarBtn_DelDir.ToolTipText = "Remove Directory from Watch List";
            // 
            // check_InclSubDir
            // 
            this.check_InclSubDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.check_InclSubDir.Checked = true;
            this.check_InclSubDir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.check_InclSubDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.check_InclSubDir.ForeColor = System.Drawing.SystemColors.ControlText;
            this.check_InclSubDir.Location = new System.Drawing.Point(8, 129);
            this.check_InclSubDir.Name = "check_InclSubDir";
            this.check_InclSubDir.Size = new System.Drawing.Size(240, 20);
            this.check_InclSubDir.TabIndex = 2;
            this.check_InclSubDir.Text = "Include Subdirectories";
            this.check_InclSubDir.CheckedChanged += new System.EventHandler(this.check_InclSubDir_CheckedChanged);
            // 
            // group_type
            // 
            this.group_type.Controls.Add(this.listView_FileTypes);
            this.group_type.Controls.Add(this.toolBar_FileList);
            this.group_type.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.group_type.ForeColor = System.Drawing.Color.Black;
            this.group_type.Location = new System.Drawing.Point(16, 259);
            this.group_type.Name = "group_type";
            this.group_type.Size = new System.Drawing.Size(208, 154);
            this.group_type.TabIndex = 1;
            this.group_type.TabStop = false;
            this.group_type.Text = "File Types";
            // 
            // listView_FileTypes
            // 
            this.listView_FileTypes.CheckBoxes = true;
            this.listView_FileTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.listView_FileTypes.FullRowSelect = true;
            this.listView_FileTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView_FileTypes.HideSelection = false;
            this.listView_FileTypes.Location = new System.Drawing.Point(8, 50);
            this.listView_FileTypes.MultiSelect = false;
            this.listView_FileTypes.Name = "listView_FileTypes";
            this.listView_FileTypes.ShowGroups = false;
            this.listView_FileTypes.ShowItemToolTips = true;
            this.listView_FileTypes.Size = new System.Drawing.Size(192, 97);
            this.listView_FileTypes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView_FileTypes.TabIndex = 1;
            this.listView_FileTypes.UseCompatibleStateImageBehavior = false;
            this.listView_FileTypes.View = System.Windows.Forms.View.Details;
            this.listView_FileTypes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_FileTypes_ItemChecked);
            // 
            // toolBar_FileList
            // 
            this.toolBar_FileList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBar_FileList.AutoSize = false;
            this.toolBar_FileList.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton_Tag_Untag,
            this.toolBarBtn_Add,
            this.toolBarBtn_Del});
            this.toolBar_FileList.Divider = false;
            this.toolBar_FileList.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar_FileList.DropDownArrows = true;
            this.toolBar_FileList.Location = new System.Drawing.Point(123, 17);
            this.toolBar_FileList.Name = "toolBar_FileList";
            this.toolBar_FileList.ShowToolTips = true;
            this.toolBar_FileList.Size = new System.Drawing.Size(74, 28);
            this.toolBar_FileList.TabIndex = 0;
            this.toolBar_FileList.Wrappable = false;
            this.toolBar_FileList.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_FileList_ButtonClick);
            // 
            // toolBarButton_Tag_Untag
            // 
            this.toolBarButton_Tag_Untag.Name = "toolBarButton_Tag_Untag";
            // 
            // toolBarBtn_Add
            // 
            this.toolBarBtn_Add.Name = "toolBarBtn_Add";
            this.toolBarBtn_Add.ToolTipText = "Add new FileType to List";
            // 
            // toolBarBtn_Del
            // 
            this.toolBarBtn_Del.Name = "toolBarBtn_Del";
            this.toolBarBtn_Del.ToolTipText = "Remove FileType from List";
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(151, 8);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(72, 24);
            this.btn_Save.TabIndex = 0;
            this.btn_Save.Text = "OK";
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(233, 8);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(72, 24);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Setup,
            this.menu_Post,
            this.menu_PostAll,
            this.menu_Pause,
            this.menu_Resume,
            this.menu_About,
            this.menu_Exit});
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // menu_Setup
            // 
            this.menu_Setup.Index = 0;
            this.menu_Setup.Text = "Setup...";
            this.menu_Setup.Click += new System.EventHandler(this.menu_Setup_Click);
            // 
            // menu_Post
            // 
            this.menu_Post.Index = 1;
            this.menu_Post.Text = "Post Pending Files...";
            this.menu_Post.Click += new System.EventHandler(this.menu_Post_Click);
            // 
            // menu_PostAll
            // 
            this.menu_PostAll.Index = 2;
            this.menu_PostAll.Text = "Post All Pending Files...";
            this.menu_PostAll.Click += new System.EventHandler(this.menu_PostAll_Click);
            // 
            // menu_Pause
            // 
            this.menu_Pause.Index = 3;
            this.menu_Pause.Text = "Pause Folder Monitoring...";
            this.menu_Pause.Click += new System.EventHandler(this.menu_Pause_Click);
            // 
            // menu_Resume
            // 
            this.menu_Resume.Index = 4;
            this.menu_Resume.Text = "Resume Folder Monitoring";
            this.menu_Resume.Click += new System.EventHandler(this.menu_Resume_Click);
            // 
            // menu_About
            // 
            this.menu_About.Index = 5;
            this.menu_About.Text = "About SmartOffice Folder Watch...";
            this.menu_About.Click += new System.EventHandler(this.menu_About_Click);
            // 
            // menu_Exit
            // 
            this.menu_Exit.Index = 6;
            this.menu_Exit.Text = "Exit";
            this.menu_Exit.Click += new System.EventHandler(this.menu_Exit_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenu = this.contextMenu1;
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // group_alert
            // 
            this.group_alert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.group_alert.Controls.Add(this.label_alert);
            this.group_alert.Controls.Add(this.radio_Both);
            this.group_alert.Controls.Add(this.radio_PopUp);
            this.group_alert.Controls.Add(this.radio_Prompt);
            this.group_alert.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.group_alert.ForeColor = System.Drawing.Color.Black;
            this.group_alert.Location = new System.Drawing.Point(230, 259);
            this.group_alert.Name = "group_alert";
            this.group_alert.Size = new System.Drawing.Size(246, 154);
            this.group_alert.TabIndex = 2;
            this.group_alert.TabStop = false;
            this.group_alert.Text = "Desktop Alert Settings";
            // 
            // label_alert
            // 
            this.label_alert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Top)));
            this.label_alert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label_alert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_alert.Location = new System.Drawing.Point(6, 24);
            this.label_alert.Name = "label_alert";
            this.label_alert.Size = new System.Drawing.Size(209, 51);
            this.label_alert.TabIndex = 3;
            this.label_alert.Text = "Select how you would like to be notified when a file is added to your watch list" +
    ":";
            // 
            // radio_Both
            // 
            this.radio_Both.AutoSize = true;
            this.radio_Both.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radio_Both.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radio_Both.Location = new System.Drawing.Point(6, 124);
            this.radio_Both.Name = "radio_Both";
            this.radio_Both.Size = new System.Drawing.Size(47, 17);
            this.radio_Both.TabIndex = 2;
            this.radio_Both.Text = "Both";
            this.radio_Both.UseVisualStyleBackColor = true;
            // 
            // radio_PopUp
            // 
            this.radio_PopUp.AutoSize = true;
            this.radio_PopUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radio_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radio_PopUp.Location = new System.Drawing.Point(6, 101);
            this.radio_PopUp.Name = "radio_PopUp";
            this.radio_PopUp.Size = new System.Drawing.Size(204, 17);
            this.radio_PopUp.TabIndex = 1;
            this.radio_PopUp.Text = "Show popup in Windows System Tray";
            this.radio_PopUp.UseVisualStyleBackColor = true;
            // 
            // radio_Prompt
            // 
            this.radio_Prompt.AutoSize = true;
            this.radio_Prompt.Checked = true;
            this.radio_Prompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radio_Prompt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radio_Prompt.Location = new System.Drawing.Point(6, 78);
            this.radio_Prompt.Name = "radio_Prompt";
            this.radio_Prompt.Size = new System.Drawing.Size(76, 17);
            this.radio_Prompt.TabIndex = 0;
            this.radio_Prompt.TabStop = true;
            this.radio_Prompt.Text = "Prompt Me";
            this.radio_Prompt.UseVisualStyleBackColor = true;
            // 
            // watcher1
            // 
            this.watcher1.EnableRaisingEvents = true;
            this.watcher1.SynchronizingObject = this;
            // 
            // watcher2
            // 
            this.watcher2.EnableRaisingEvents = true;
            this.watcher2.SynchronizingObject = this;
            // 
            // watcher3
            // 
            this.watcher3.EnableRaisingEvents = true;
            this.watcher3.SynchronizingObject = this;
            // 
            // watcher4
            // 
            this.watcher4.EnableRaisingEvents = true;
            this.watcher4.SynchronizingObject = this;
            // 
            // watcher5
            // 
            this.watcher5.EnableRaisingEvents = true;
            this.watcher5.SynchronizingObject = this;
            // 
            // timer_PopUP
            // 
            this.timer_PopUP.Enabled = true;
            this.timer_PopUP.Interval = 1000;
            this.timer_PopUP.Tick += new System.EventHandler(this.timer_PopUP_Tick);
            // 
            // check_startup
            // 
            this.check_startup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.check_startup.Location = new System.Drawing.Point(8, 20);
            this.check_startup.Name = "check_startup";
            this.check_startup.Size = new System.Drawing.Size(446, 30);
            this.check_startup.TabIndex = 0;
            this.check_startup.Text = "Automatically start SmartOffice Folder Watch.";
            this.check_startup.UseVisualStyleBackColor = true;
            // 
            // group_startup
            // 
            this.group_startup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)));
            this.group_startup.Controls.Add(this.check_startup);
            this.group_startup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.group_startup.ForeColor = System.Drawing.Color.Black;
            this.group_startup.Location = new System.Drawing.Point(16, 419);
            this.group_startup.Name = "group_startup";
            this.group_startup.Size = new System.Drawing.Size(460, 52);
            this.group_startup.TabIndex = 3;
            this.group_startup.TabStop = false;
            this.group_startup.Text = "When I start up my computer:";
            // 
            // label_description
            // 
            this.label_description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Top)));
            this.label_description.Location = new System.Drawing.Point(16, 11);
            this.label_description.Name = "label_description";
            this.label_description.Size = new System.Drawing.Size(460, 90);
            this.label_description.TabIndex = 8;
            this.label_description.Text = "description";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Top)));
            this.panel1.Controls.Add(this.btn_Save);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Location = new System.Drawing.Point(16, 473);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 35);
            this.panel1.TabIndex = 4;
            // 
            // Form_Setup
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(491, 510);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label_description);
            this.Controls.Add(this.group_startup);
            this.Controls.Add(this.group_alert);
            this.Controls.Add(this.group_type);
            this.Controls.Add(this.group_list);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Setup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice Folder Watch";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Setup_FormClosing);
            this.Load += new System.EventHandler(this.Form_Setup_Load);
            this.Shown += new System.EventHandler(this.Form_Setup_Shown);
            this.Resize += new System.EventHandler(this.Form_Setup_Resize);
            this.group_list.ResumeLayout(false);
            this.group_type.ResumeLayout(false);
            this.group_alert.ResumeLayout(false);
            this.group_alert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watcher1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcher5)).EndInit();
            this.group_startup.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Saving is refused, with an error and the form left open, when the watch list is empty or
        /// no file type is checked. Otherwise the order matters: WriteConfigXML must finish before
        /// InitializeWatcherObjects, because the watchers are rebuilt from the file on disk rather
        /// than from the controls. Only after that is the form hidden to the tray.
        /// </summary>
        private void btn_Save_Click(object sender, System.EventArgs e)
        {
            try
            {
                int nWatchCount = this.list_WatchList.Items.Count;
                if (nWatchCount == 0)
                {
                    MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_SELECT_FOLDER, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                int nFileCount = this.listView_FileTypes.CheckedItems.Count;
                if (nFileCount == 0)
                {
                    MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_SELECT_TYPE, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                WriteConfigXML();
                InitializeWatcherObjects();
                HideUI();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Handler for every watcher's Created event; because SynchronizingObject is the form, it
        /// runs on the UI thread. It drops names without a dot, an immediate repeat of the last
        /// reported path, and hidden files. It then maps the extension to a file type key and acts
        /// only when that type is checked, routing the path by the selected alert mode. GC.Collect
        /// runs after every event, whether or not it was handled.
        /// </summary>
        public void OnFileAddEvent(object source, FileSystemEventArgs fsea)
        {
            try
            {
                string strFile = fsea.Name;
                // A name with no '.' has no extension to match against the file type list, so it
                // is ignored before any state is updated.
                int nLen = fsea.Name.LastIndexOf('.');
                if (nLen == -1) return;

                // Only an event for the same path that arrives directly after the previous one is
                // dropped; the same file reported again after some other file passes this check.
                if (fsea.FullPath.Equals(strLastFilePath)) return;
                //can happen!
                if ((File.GetAttributes(fsea.FullPath) & FileAttributes.Hidden) == FileAttributes.Hidden)
                    return;

                // The file name and its separator are cut off the full path to get the folder. For
                // example, C:\Docs\a.pdf with name a.pdf gives index 8, and Substring(0, 7) gives
                // C:\Docs.
                string dirName = fsea.FullPath;
                int index = dirName.IndexOf(strFile);
                if (index != -1)
                {
                    dirName = dirName.Substring(0, index - 1);
                }

                // Counts consecutive events from the same folder and restarts at zero for a
                // different folder. A run also restarts when more than three seconds separate two
                // events: previous at 10:00:00 plus 3 s is 10:00:03, which is earlier than a new
                // event at 10:00:05.
                if (dirName.Equals(strLastDirName))
                    m_nFileCount++;
                else
                    m_nFileCount = 0;

                //store current time
                if (m_nFileCount == 0)
                {
                    m_LastTime = DateTime.Now;
                }
                DateTime currTime;
                //and compare to last event
                currTime = new DateTime();
                currTime = DateTime.Now;
                m_LastTime = m_LastTime.AddSeconds(3);
                if (currTime > m_LastTime)
                {
                    m_nFileCount = 0;
                }
                // These are stored only after the dot and hidden checks pass, so a skipped file
                // does not become the last path.
                strLastFilePath = fsea.FullPath;
                strLastDirName = dirName;
                m_LastTime = currTime;

                //i need to determine the type of file found
                //look for the last '.' in the name
                
                string fileType = fsea.Name.Substring(fsea.Name.LastIndexOf('.'));
                // The key is '*' plus the lowercased extension taken from the last '.'. For
                // example, Photo.JPG gives ".JPG" and then "*.jpg", which matches the keys the
                // list items are added with. A type that is not in the list counts as unchecked.
                fileType = "*" + fileType.ToLower();
                bool fileTypeSelected = false;
                if (this.listView_FileTypes.Items.ContainsKey(fileType))
                {
                    fileTypeSelected = this.listView_FileTypes.Items[fileType].Checked;
                }

                //if i find the type in my selected file types list then pop up the tatbar popup
                if (fileTypeSelected)
                {
                    string strFilePath = fsea.FullPath;
                    // The popup offers its post button only when the mode is not Both and no
                    // prompt is currently open.
                    _TaskbarPopup.ShowPostButton = (!this.radio_Both.Checked && !m_PromptOpen);
                    
                    // In Prompt or Both mode the path goes to the prompt. If no prompt is open,
                    // this blocks inside ShowDialog until it closes. Events that arrive meanwhile
                    // re-enter this handler through the modal loop and are appended to the open
                    // prompt.
                    if (this.radio_Prompt.Checked || radio_Both.Checked)
                    {
                        ShowPromptDialog(fsea.FullPath);
                    }
                    if (this.radio_PopUp.Checked || radio_Both.Checked)
                    {
                        if (m_bShowPopUP)
                        {
                            ShowTaskBarPopup(fsea.FullPath);
                        }
                    }
                    // Only the popup-only mode adds the file to the pending list here; the Prompt
                    // and Both modes do not.
                    if (this.radio_PopUp.Checked)
                        SmartUtil.AddToPendingList(strFilePath);

                }//end
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// One handler serves the three file type buttons, told apart by comparing e.Button. Add
        /// passes the current types and their check states to the picker dialog. Del removes the
        /// selected type after confirmation. The tag button checks or clears every type, depending
        /// on its current image.
        /// </summary>
        private void toolBar_FileList_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            try
            {
                if (e.Button == this.toolBarBtn_Add)
                {
                    // Maps each listed type's text to its checked state, so the picker dialog can
                    // show which types are already present.
                    Hashtable AlreadySelected = new Hashtable();

                    foreach (ListViewItem item in this.listView_FileTypes.Items)
                    {
                        AlreadySelected.Add(item.Text, item.Checked);
                    }

                    Form_AddFileType objAddFileForm = new Form_AddFileType();
                    objAddFileForm.SetSelectedFileTypes = AlreadySelected;
                    objAddFileForm.ShowDialog();
                    // A cancelled picker leaves the list unchanged.
                    if (objAddFileForm.DialogResult == DialogResult.Cancel)
                        return;
                    string type = objAddFileForm.GetSelectedFileType;
                    int nItemCount = this.listView_FileTypes.Items.Count;
                    bool foundInList = false;
                    // An exact text match re-checks the existing entry instead of adding a second
                    // one. Otherwise the new type is added lowercased, with the same string as its
                    // key, so OnFileAddEvent can find it with ContainsKey.
                    for (int nIndex = 0; nIndex < nItemCount; nIndex++)
                    {
                        string FileType = this.listView_FileTypes.Items[nIndex].Text;
                        if (FileType.Equals(type))
                        {
                            this.listView_FileTypes.Items[nIndex].Checked = true;
                            foundInList = true;
                            break;
                        }
                    }
                    if (!foundInList)
                        this.listView_FileTypes.Items.Add(type.ToLower(), type.ToLower(), -1).Checked = true;
                }

                if (e.Button == this.toolBarBtn_Del)
                {
                    // With nothing selected, a warning is shown and nothing is removed.
                    // MultiSelect is off, so at most one item can be selected.
                    if (this.listView_FileTypes.SelectedItems.Count == 0)
                        MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_TYPE_REM, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        DialogResult dlgResult = MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_TYPE_CONFIRM, ResourceHelper.STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dlgResult == DialogResult.Yes)
                        {
                            //store the curr index
                            int index = this.listView_FileTypes.SelectedItems[0].Index;
                            // After removal the selection moves to the item that slid into the
                            // same index, or to the previous one when the last item was removed.
                            // For example, with three types and index 2 removed the count is 2, so
                            // index 1 is selected. Removing the only item selects nothing.
                            this.listView_FileTypes.Items.RemoveAt(index);
                            //and select the next item or the previous one
                            if (this.listView_FileTypes.Items.Count > index)
                                this.listView_FileTypes.Items[index].Selected = true;
                            else if (index > 0)
                                this.listView_FileTypes.Items[index - 1].Selected = true;
                        }
                    }
                }
                if (e.Button == this.toolBarButton_Tag_Untag)
                {
                    // Image 4 is the tag-all image, shown while at least one type is unchecked, so
                    // a click checks every type. Image 5 means all types are checked, and a click
                    // clears them all.
                    bool TAGALL = (this.toolBarButton_Tag_Untag.ImageIndex == 4);
                    for (int count = 0; count < this.listView_FileTypes.Items.Count; count++)
                    {
                        this.listView_FileTypes.Items[count].Checked = TAGALL;
                    }
                    //Adjust the image index of the tag all button
                    ValidateTagAllBtn();
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Keeps the tag button's image in step with the check states; it runs after every
        /// ItemChecked event. An empty list counts as all checked, since 0 equals 0, and shows
        /// image 5.
        /// </summary>
        private void ValidateTagAllBtn()
        {
            try
            {
                //check if all items are check then put the tick image
                //else put the tag all image
                if (this.listView_FileTypes.Items.Count == this.listView_FileTypes.CheckedItems.Count)
                    this.toolBarButton_Tag_Untag.ImageIndex = 5;
                else
                    this.toolBarButton_Tag_Untag.ImageIndex = 4;
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Minimizing the form sends it to the tray through HideUI, which also takes it out of the
        /// taskbar.
        /// </summary>
        private void Form_Setup_Resize(object sender, System.EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.HideUI();
            }
        }

        /// <summary>
        /// Cancel only hides the form when a saved setup exists. With no Config.xml,
        /// InitializeWatcherObjects has nothing to start, so the user is asked whether to quit. Yes
        /// closes the form and the popup through ExitForm; No leaves the form open.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This folder is also built in ConfigureSetUpDlg, WriteConfigXML,
                // InitializeWatcherObjects, RefreshWatchList and menu_Post_Click. All of them must
                // agree on it for the setup and the post list to be found.
                String AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tortaza Inc\\SOFolderWatch";
                String ConfigPath = System.IO.Path.Combine(AppPath, @"Config.xml");
                if (File.Exists(ConfigPath))
                    this.HideUI();
                else
                {
                    DialogResult result = MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_NOSETUP, ResourceHelper.STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                        this.ExitForm();
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Exit asks for confirmation. Setting m_Exit before ExitForm makes Form_Setup_FormClosing
        /// allow the close instead of hiding the form.
        /// </summary>
        private void menu_Exit_Click(object sender, System.EventArgs e)
        {
            DialogResult dlg = MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_EXIT, ResourceHelper.STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlg == DialogResult.Yes)
            {
                this.m_Exit = true;
                this.ExitForm();
            }
            return;
        }

        private void menu_Setup_Click(object sender, EventArgs e)
        {
            ShowUI();
        }

        /// <summary>
        /// On any dialog result but Cancel, all five watchers stop raising events and timer_Pause
        /// starts with the interval chosen in the dialog, in milliseconds. OnTimerEvent or Resume
        /// turns the watchers back on. The tray icon and its text show the paused state.
        /// </summary>
        private void menu_Pause_Click(object sender, EventArgs e)
        {
            try
            {
                Form_Pause PauseDlg = new Form_Pause();
                PauseDlg.ShowDialog();
                if (PauseDlg.DialogResult != DialogResult.Cancel)
                {
                    watcher1.EnableRaisingEvents = false;
                    watcher2.EnableRaisingEvents = false;
                    watcher3.EnableRaisingEvents = false;
                    watcher4.EnableRaisingEvents = false;
                    watcher5.EnableRaisingEvents = false;
                    this.timer_Pause.Interval = PauseDlg.m_nPauseInterval;
                    this.timer_Pause.Enabled = true;
                    this.timer_Pause.Tick += new EventHandler(OnTimerEvent);
                    // Resume is inserted at index 1, right after Setup, before Pause is removed,
                    // so at every step one of the two items is in the menu.
                    this.contextMenu1.MenuItems.Add(1, this.menu_Resume);
                    this.contextMenu1.MenuItems.Remove(this.menu_Pause);
                    this.notifyIcon1.Text = ResourceHelper.STR_APP_PAUSED;
                    this.notifyIcon1.Icon = Resources.pause;
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Runs when the pause timer expires. Only watchers that the last setup started are turned
        /// back on. The timer is stopped so this runs once per pause, and the menu and tray icon go
        /// back to the running state.
        /// </summary>
        public void OnTimerEvent(object source, EventArgs e)
        {
            try
            {
                // m_nWatchCount holds how many slots InitializeWatcherObjects filled. With 2, only
                // watcher1 and watcher2 are re-enabled and the unused slots stay off.
                if (m_nWatchCount >= 1) this.watcher1.EnableRaisingEvents = true;
                if (m_nWatchCount >= 2) this.watcher2.EnableRaisingEvents = true;
                if (m_nWatchCount >= 3) this.watcher3.EnableRaisingEvents = true;
                if (m_nWatchCount >= 4) this.watcher4.EnableRaisingEvents = true;
                if (m_nWatchCount >= 5) this.watcher5.EnableRaisingEvents = true;
                this.timer_Pause.Stop();
                this.timer_Pause.Enabled = false;
                this.contextMenu1.MenuItems.Remove(this.menu_Resume);
                this.contextMenu1.MenuItems.Add(1, this.menu_Pause);
                this.notifyIcon1.Text = ResourceHelper.STR_APPNAME;
                this.notifyIcon1.Icon = Resources.App;
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Ends a pause early with the same steps as OnTimerEvent. Stopping timer_Pause here keeps
        /// it from firing later and repeating them.
        /// </summary>
        private void menu_Resume_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_nWatchCount >= 1) this.watcher1.EnableRaisingEvents = true;
                if (m_nWatchCount >= 2) this.watcher2.EnableRaisingEvents = true;
                if (m_nWatchCount >= 3) this.watcher3.EnableRaisingEvents = true;
                if (m_nWatchCount >= 4) this.watcher4.EnableRaisingEvents = true;
                if (m_nWatchCount >= 5) this.watcher5.EnableRaisingEvents = true;
                this.timer_Pause.Stop();
                this.timer_Pause.Enabled = false;
                this.contextMenu1.MenuItems.Remove(this.menu_Resume);
                this.contextMenu1.MenuItems.Add(1, this.menu_Pause);
                this.notifyIcon1.Text = ResourceHelper.STR_APPNAME;
                this.notifyIcon1.Icon = Resources.App;
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// Called once from the constructor. With a saved Config.xml it loads every setting into
        /// the controls, starts the watchers from the file and hides the form to the tray. Without
        /// one, it fills in default folders and types and shows the form so the user can save a
        /// first setup. Errors while reading the file are logged by the inner catch, and the
        /// watchers are still started and the form still hidden.
        /// </summary>
        private void ConfigureSetUpDlg()
        {
            try
            {
                String AppPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Tortaza Inc\SOFolderWatch");
                String ConfigPath = System.IO.Path.Combine(AppPath, @"Config.xml");
                //is there a setup already???
                if (File.Exists(ConfigPath))
                {
                    //fill in all the forms based on setup info
                    //Update default folder path name to new SO install if needed
                    //I need to do this for each watchfolder in the list!!!
                    try
                    {
                        // The default upload folder under Documents is recreated when missing, and
                        // that fact is remembered. Only in that case are saved watch entries
                        // ending in DOCUMENT_VIEW_FOLDER pointed at the new folder and the file
                        // saved again.
                        string DefaultUploadFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Constants.DEFAULT_UPLOAD_FOLDER);
                        bool UploadDirCreated = false;
                        //Just to be sure, Create the default upload Folder upfront
                        if (!Directory.Exists(DefaultUploadFolder))
                        {
                            UploadDirCreated = true;
                            Directory.CreateDirectory(DefaultUploadFolder);
                        }
                        XmlDocument ConfigDoc = new XmlDocument();
                        ConfigDoc.Load(ConfigPath);
                        int nWatchCount = 0;
                        // WatchList must hold at least one entry. With none, FirstChild is null
                        // and the next call throws, so the inner catch skips the rest of the
                        // loading, including alert mode, file types and startup.
                        XmlNode WatchNode = ConfigDoc.DocumentElement.SelectSingleNode(".//WatchList");
                        WatchNode = WatchNode.FirstChild;
                        //get the all folder watch infos
                        do
                        {
                            XmlNode RootNode = WatchNode.SelectSingleNode(".//RootDir");
                            string dirName = RootNode.InnerText;
                            XmlNode InclSubDirNode = WatchNode.SelectSingleNode(".//InclSubDir");
                            string InclSubDirText = InclSubDirNode.InnerText;
                            if (dirName.EndsWith(Constants.DOCUMENT_VIEW_FOLDER, StringComparison.OrdinalIgnoreCase) &&
                                UploadDirCreated)
                            {
                                RootNode.InnerText = DefaultUploadFolder;
                                //refresh config.xml
                                ConfigDoc.Save(ConfigPath);//this is done to reflect changes if any in this document that were made in above if clause.
                            }
                            // Folders that no longer exist or are already listed are skipped. The
                            // single Include Subdirectories box ends up with the setting of the
                            // last folder added. Changing it raises
                            // check_InclSubDir_CheckedChanged, which can prune nested folders from
                            // the list at that point.
                            if (Directory.Exists(dirName) && this.list_WatchList.FindItemWithText(dirName) == null)
                            {
                                this.list_WatchList.Items.Add(dirName);
                                nWatchCount++;
                                if (InclSubDirText == "0")
                                    this.check_InclSubDir.CheckState = CheckState.Unchecked;
                                else
                                    this.check_InclSubDir.CheckState = CheckState.Checked;
                            }
                            WatchNode = WatchNode.NextSibling;
                        } while (WatchNode != null);

                        //get the desktop alert info
                        XmlNode DeskTopAlertNode = ConfigDoc.DocumentElement.SelectSingleNode(".//DesktopAlert");
                        string type = DeskTopAlertNode.InnerText;
                        // The codes match those written by WriteConfigXML: "1" is Prompt, "2" is
                        // Popup and "3" is Both. Any other value keeps the designer default,
                        // Prompt.
                        if (type == "1")
                            this.radio_Prompt.Checked = true;
                        else if (type == "2")
                            this.radio_PopUp.Checked = true;
                        else if (type == "3")
                            this.radio_Both.Checked = true;


                        //get all the type info
                        XmlNode FileTypeNode = ConfigDoc.DocumentElement.SelectSingleNode(".//FileTypeInfo");
                        FileTypeNode = FileTypeNode.FirstChild;
                        do
                        {
                            bool bChecked = true;
                            XmlNode TypeNode = FileTypeNode.SelectSingleNode(".//Type");
                            string extn = TypeNode.InnerText;
                            XmlNode ChkNode = FileTypeNode.SelectSingleNode(".//Check");
                            string check = ChkNode.InnerText;
                            // The sibling is fetched before the item is added, so the loop ends
                            // after the last FileType node. A Check of "0" unchecks the type; any
                            // other value leaves it checked. Types are lowercased and keyed by
                            // their text for OnFileAddEvent.
                            FileTypeNode = FileTypeNode.NextSibling;
                            if (check == "0") bChecked = false;
                            this.listView_FileTypes.Items.Add(extn.ToLower(), extn.ToLower(), -1).Checked = bChecked;
                        } while (FileTypeNode != null);

                        //get the start up node
                        XmlNode StartUpNode = ConfigDoc.DocumentElement.SelectSingleNode(".//StartUp");
                        // Only "1" turns the startup box on. The registry value itself is written
                        // or removed only on save.
                        type = StartUpNode.InnerText;
                        if (type == "1")
                            this.check_startup.Checked = true;
                        else
                            this.check_startup.Checked = false;
                    }
                    catch (System.Exception ex)
                    {
                        SmartUtil.LogException(ex);
                    }
                    // A configured run goes straight to the tray: the form is minimized and
                    // hidden, with its watchers running.
                    this.WindowState = FormWindowState.Minimized;
                    this.InitializeWatcherObjects();
                    this.HideUI();
                }
                else
                {
                    // First-run defaults are the Pictures folder, the default upload folder under
                    // Documents (created if missing), the folder given to the constructor, and
                    // eleven checked file types. No Config.xml is written until the user saves.
                    string MyPictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    this.list_WatchList.Items.Add(MyPictures);
                    string Personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    Personal = System.IO.Path.Combine(Personal, Constants.DEFAULT_UPLOAD_FOLDER);
                    if (!Directory.Exists(Personal)) Directory.CreateDirectory(Personal);
                    this.list_WatchList.Items.Add(Personal);

                    if (!string.IsNullOrEmpty(this.strInitialDirName))
                        this.list_WatchList.Items.Add(this.strInitialDirName);

                    // Each type is added with its own text as key, which is the form
                    // OnFileAddEvent looks up.
                    this.listView_FileTypes.Items.Add("*.bmp", "*.bmp", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.doc", "*.doc", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.gif", "*.gif", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.jpg", "*.jpg", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.pdf", "*.pdf", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.rtf", "*.rtf", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.tif", "*.tif", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.zip", "*.zip", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.docx", "*.docx", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.pptx", "*.pptx", -1).Checked = true;
                    this.listView_FileTypes.Items.Add("*.xlsx", "*.xlsx", -1).Checked = true;

                    ShowUI();
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds Config.xml from the current controls. The old file is deleted, a file holding
        /// only the SetUpInfo root is written and reloaded, then WatchList, DesktopAlert,
        /// FileTypeInfo and StartUp are appended and the file is saved. The startup box also adds
        /// or removes the Run registry value for the executing assembly. Exceptions are logged and
        /// leave the file in whatever state it reached.
        /// </summary>
        private void WriteConfigXML()
        {
            try
            {
                //first get the exe path of this application (needed to start up setting) and it must be done here as this application
                //may have been started through another exe.
                string strAppPath = Assembly.GetExecutingAssembly().Location;
                //Get Application path
                string appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                // Both folder levels are created if missing, so the XmlTextWriter below can create
                // the file.
                string ebixfolder = appPath + "\\Tortaza Inc";
                if (!Directory.Exists(ebixfolder))
                {
                    Directory.CreateDirectory(ebixfolder);
                }

                string watchfolder = ebixfolder + "\\SOFolderWatch";
                if (!Directory.Exists(watchfolder))
                {
                    Directory.CreateDirectory(watchfolder);
                }
                // When the file is missing at save time the user is told first; the save goes
                // ahead either way.
                string file = watchfolder + "\\Config.xml";

                //If user manual delete the AppData Folder or the Config File SO Folder Watch it will recreate at the first time and any changes has been done through UI will not be saved.
                // The bellow coding is just to ensure user that if file not exist save the changes done through UI too into memeory.
                if (!System.IO.File.Exists(file))
                    MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_ACCESS_SETUP, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);

                XmlDocument ConfigDoc = new XmlDocument();

                //first deletes the old config.xml and create a new one
                System.IO.File.Delete(file);
                //create the new one
                XmlTextWriter xmlWriter = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                // The writer emits the declaration and opens the root element. Closing the writer
                // ends that element, so ConfigDoc.Load reads an empty SetUpInfo element to build
                // on.
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlWriter.WriteStartElement("SetUpInfo");
                //just write teh root element and close
                xmlWriter.Close();
                //load the file
                ConfigDoc.Load(file);
                //get the root node
                XmlNode rootNode = ConfigDoc.DocumentElement;
                //build the child node
                XmlNode WatchList = ConfigDoc.CreateNode(XmlNodeType.Element, "WatchList", "");
                //append this child node to rootnode
                rootNode.AppendChild(WatchList);
                //now add all the watch list info
                int nCount = this.list_WatchList.Items.Count;
                // Every DirInfo gets the same InclSubDir value, because one box covers all
                // folders: "1" when it is checked, "0" otherwise. For example, two folders with
                // the box checked give two DirInfo elements, each with InclSubDir 1.
                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    //build child node
                    XmlNode DirNode = ConfigDoc.CreateNode(XmlNodeType.Element, "DirInfo", "");
                    //append to root
                    WatchList.AppendChild(DirNode);
                    //build inside nodes
                    string RootDir = this.list_WatchList.Items[nIndex].Text;
                    string InclSubDir = "0";
                    //if sub dir is to be include mark the check
                    if (this.check_InclSubDir.Checked)
                        InclSubDir = "1";
                    //create element for above nodes
                    XmlElement RootDirNode = ConfigDoc.CreateElement("RootDir");
                    RootDirNode.InnerText = RootDir;
                    XmlElement InclSubDirNode = ConfigDoc.CreateElement("InclSubDir");
                    InclSubDirNode.InnerText = InclSubDir;
                    //append element to dir node
                    DirNode.AppendChild(RootDirNode);
                    DirNode.AppendChild(InclSubDirNode);
                }

                //Now go for the desktop alert info
                XmlElement AlertNode = ConfigDoc.CreateElement("DesktopAlert");
                // This is the inverse of the alert mapping read back in ConfigureSetUpDlg and
                // RefreshWatchList.
                if (this.radio_Prompt.Checked)
                    AlertNode.InnerText = "1";
                else if (this.radio_PopUp.Checked)
                    AlertNode.InnerText = "2";
                else if (this.radio_Both.Checked)
                    AlertNode.InnerText = "3";
                rootNode.AppendChild(AlertNode);

                //Now add all the file types info
                XmlNode FileTypeNode = ConfigDoc.CreateNode(XmlNodeType.Element, "FileTypeInfo", "");
                rootNode.AppendChild(FileTypeNode);
                nCount = this.listView_FileTypes.Items.Count;
                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    //build child node
                    XmlNode TypeNode = ConfigDoc.CreateNode(XmlNodeType.Element, "FileType", "");
                    //append to root
                    FileTypeNode.AppendChild(TypeNode);
                    //build inside node
                    string FileType = this.listView_FileTypes.Items[nIndex].Text;
                    // Unchecked types are still saved, with Check "0", so they stay in the list on
                    // the next load.
                    string Check = "1";
                    if (!this.listView_FileTypes.Items[nIndex].Checked)
                        Check = "0";
                    //create element for above nodes
                    XmlElement FileTypeTextNode = ConfigDoc.CreateElement("Type");
                    FileTypeTextNode.InnerText = FileType;
                    XmlElement CheckNode = ConfigDoc.CreateElement("Check");
                    CheckNode.InnerText = Check;
                    //append element to dir node
                    TypeNode.AppendChild(FileTypeTextNode);
                    TypeNode.AppendChild(CheckNode);
                }

                // Finally add the startup node and make an entry to the windows registry if needed!!
                XmlElement StartUpNode = ConfigDoc.CreateElement("StartUp");
                // strAppPath, the executing assembly's location, is what the Run value points at.
                // Unchecking the box removes the value.
                if (this.check_startup.Checked)
                {
                    StartUpNode.InnerText = "1";
                    Add2WindowsStartUp(strAppPath);
                }
                else
                {
                    StartUpNode.InnerText = "0";
                    RemoveFromWindowsStartUp();
                }
                rootNode.AppendChild(StartUpNode);

                //finaly save the config.xml
                ConfigDoc.Save(file);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the current user's Run key for writing through the client library's OpenBaseKey
        /// helper. It deletes each value whose name equals the one Add2WindowsStartUp sets, using
        /// an ordinal, case-sensitive comparison. If the key cannot be opened, the exception is
        /// logged.
        /// </summary>
        public static void RemoveFromWindowsStartUp()
        {
            try
            {
                //opens a reg key that acts as a folder for whatever we put in it.
                RegistryKey key = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run\", true);
                String[] name = key.GetValueNames();
                //search from end to begining
                for (int count = name.Length - 1; count >= 0; count--)
                {
                    if (name[count].Equals("SmartOffice Folder Watch"))
                        key.DeleteValue(name[count]);
                }
                //close the key object
                key.Close();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the Run value under the current user with the given executable path. A second
        /// call replaces the value rather than adding another.
        /// </summary>
        public static void Add2WindowsStartUp(string strAppPath)
        {
            try
            {
                //opens a reg key that acts as a folder for whatever we put in it.
                //we put a value in there which is an arbitraty key/value pair that's passed the exe file
                //each time we start.
                RegistryKey key = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.CurrentUser).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run\", true);
                //set a value in that folder key
                key.SetValue("SmartOffice Folder Watch", strAppPath);
                //close the key object
                key.Close();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private static string GetMIMEType(string strFileExt)
        {
            string strMIMEType = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetMIMETypeByExtn(strFileExt);
            return strMIMEType;
        }
        
        /// <summary>
        /// Adds a folder to the watch list unless it is missing, already listed, or, with Include
        /// Subdirectories on, inside a listed folder. Paths are compared in uppercase with a
        /// trailing separator, so C:\DATA does not count as inside C:\DAT. With the box on, listed
        /// folders inside the new one are removed first; for example, adding C:\A while C:\A\B is
        /// listed replaces C:\A\B. With the box off, nested folders are kept side by side.
        /// </summary>
        public void ValidateAndAddToList(string strSelectedDir)
        {
            try
            {
                if (string.IsNullOrEmpty(strSelectedDir) || (!Directory.Exists(strSelectedDir))) return;
                DirectoryInfo dirInfo = new DirectoryInfo(strSelectedDir);
                // FullName gives the absolute form of the path, so relative input compares the
                // same way as a full path.
                string strSelectedFullPath = dirInfo.FullName.ToUpper();
                //if this one is already under monitoring - do nothing
                bool bAlreadyMonitored = false;
                bool bUnderMonitoring = false;
                bool bWatchesMonitoring = false;
                ArrayList strWatchingDirs = new ArrayList();
                foreach (ListViewItem item in this.list_WatchList.Items)
                {
                    DirectoryInfo dirInfo1 = new DirectoryInfo(item.Text);
                    string watchDirPath = dirInfo1.FullName.ToUpper();

                    if (watchDirPath.Equals(strSelectedFullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        bAlreadyMonitored = true;
                        break;
                    }//end

                    //if this directory is a subdirectory for existing watchfolders and ,
                    //the user has opted to 'Include all subdirectories' then we will alert
                    if ((strSelectedFullPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(watchDirPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)) bUnderMonitoring = true;

                    //if there are any watch dirs whose path is subset of new watchfolder, then get the path and remove them later...
                    if ((watchDirPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(strSelectedFullPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    {
                        bWatchesMonitoring = true;
                        strWatchingDirs.Add(watchDirPath);
                    }
                }

                // An exact match is ignored without any message.
                if (bAlreadyMonitored)
                    return;

                if (this.check_InclSubDir.Checked && bUnderMonitoring)
                {
                    MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_DIR_ALREADY_MONITORED, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //now if there are subset or parent folders are under monitoring then just clear that watchfolders and add the new one. Yes here we are removing it from list and adding the new one.
                if (this.check_InclSubDir.Checked && bWatchesMonitoring)
                {
                    int nCount = this.list_WatchList.Items.Count;
                    // Removal runs from the end, so RemoveAt does not shift indexes still to be
                    // visited. Items are matched by their uppercased text against the paths
                    // collected above.
                    for (int nIndex = nCount - 1; nIndex >= 0; nIndex--)
                    {
                        string watchedDir = this.list_WatchList.Items[nIndex].Text.ToUpper();
                        if (strWatchingDirs.Contains(watchedDir))
                            this.list_WatchList.Items.RemoveAt(nIndex);
                    }
                }
                // The full path from DirectoryInfo is added, not the text the caller passed. The
                // five-folder limit is checked by the toolbar handler, not here.
                this.list_WatchList.Items.Add(dirInfo.FullName);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Add refuses a sixth folder, matching the five watcher slots, then lets the user pick a
        /// folder and passes it to ValidateAndAddToList. Del removes the selected folder after
        /// confirmation. Changes stay in the list until Save writes Config.xml and restarts the
        /// watchers.
        /// </summary>
        private void toolBar_WatchList_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                SmartUtil.GetWatchList();

                if (e.Button == this.toolBarBtn_AddDir)
                {
                    int nItemCount = this.list_WatchList.Items.Count;
                    if (nItemCount == 5)
                    {
                        MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_MAX_WATCH, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    FolderBrowserDialog DirDlg = new FolderBrowserDialog();
                    DirDlg.Description = ResourceHelper.STR_FOLDER_SELECT_DESC;
                    if (DirDlg.ShowDialog() == DialogResult.OK)
                    {
                        string strSelectedDir = DirDlg.SelectedPath;
                        if (!string.IsNullOrEmpty(strSelectedDir)) ValidateAndAddToList(strSelectedDir);
                    }
                }
                if (e.Button == this.toolBarBtn_DelDir)
                {
                    if (this.list_WatchList.SelectedItems.Count == 0)
                        MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_DIR_REM, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        DialogResult dlgResult = MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_DIR_CONFIRM, ResourceHelper.STR_APPNAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dlgResult == DialogResult.Yes)
                        {
                            //store the curr index
                            int index = this.list_WatchList.SelectedIndices[0];
                            this.list_WatchList.Items.RemoveAt(index);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Starts the watchers from Config.xml, not from the controls, and does nothing when the
        /// file is missing. The Nth DirInfo entry whose folder exists goes to watcherN; entries
        /// after the fifth are ignored. Slots with no entry stay disabled after the first step.
        /// </summary>
        public void InitializeWatcherObjects()
        {
            String AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tortaza Inc\\SOFolderWatch";
            String ConfigPath = AppPath + "\\Config.xml";
            if (!File.Exists(ConfigPath))
                return;
            try
            {
                //first disable all watching subsystems
                this.watcher1.EnableRaisingEvents = false;
                this.watcher2.EnableRaisingEvents = false;
                this.watcher3.EnableRaisingEvents = false;
                this.watcher4.EnableRaisingEvents = false;
                this.watcher5.EnableRaisingEvents = false;
                // m_nWatchCount is reset together with the watchers, so if loading fails below,
                // OnTimerEvent and Resume find no slots to turn back on.
                m_nWatchCount = 0;

                XmlDocument ConfigDoc = new XmlDocument();
                ConfigDoc.Load(ConfigPath);
                int nWatchCount = 0;
                XmlNode WatchNode = ConfigDoc.DocumentElement.SelectSingleNode(".//WatchList");
                // An empty WatchList makes FirstChild null, and the next call throws. The catch
                // logs it, and all watchers stay off.
                WatchNode = WatchNode.FirstChild;
                do
                {
                    nWatchCount++;
                    XmlNode RootNode = WatchNode.SelectSingleNode(".//RootDir");
                    string RootDir = RootNode.InnerText;
                    XmlNode InclSubDirNode = WatchNode.SelectSingleNode(".//InclSubDir");
                    string InclSubDir = InclSubDirNode.InnerText;
                    // The node must advance before the existence check: continue in a do-while
                    // jumps straight to the loop condition, so advancing later would loop forever
                    // on a missing folder.
                    WatchNode = WatchNode.NextSibling;
                    // A folder that no longer exists takes no watcher, as it is left out of the list.
                    if (!Directory.Exists(RootDir)) { nWatchCount--; continue; }

                    // nWatchCount counts existing folders only. For example, entries A (missing),
                    // B and C give B to watcher1 and C to watcher2; a sixth existing folder
                    // matches no slot.
                    if (nWatchCount == 1)
                    {
                        this.watcher1.Path = RootDir;
                        this.watcher1.Filter = "*.*";
                        // The filter "*.*" passes every name to OnFileAddEvent, which does its own
                        // extension check against the checked types. IncludeSubdirectories follows
                        // the saved "1" or "0".
                        this.watcher1.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
                        this.watcher1.Created += new FileSystemEventHandler(OnFileAddEvent);
                        if (InclSubDir == "1")
                            this.watcher1.IncludeSubdirectories = true;
                        else
                            this.watcher1.IncludeSubdirectories = false;
                        this.watcher1.EnableRaisingEvents = true;
                    }
                    if (nWatchCount == 2)
                    {
                        this.watcher2.Path = RootDir;
                        this.watcher2.Filter = "*.*";
                        this.watcher2.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
                        this.watcher2.Created += new FileSystemEventHandler(OnFileAddEvent);
                        if (InclSubDir == "1")
                            this.watcher2.IncludeSubdirectories = true;
                        else
                            this.watcher2.IncludeSubdirectories = false;
                        this.watcher2.EnableRaisingEvents = true;
                    }
                    if (nWatchCount == 3)
                    {
                        this.watcher3.Path = RootDir;
                        this.watcher3.Filter = "*.*";
                        this.watcher3.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
                        this.watcher3.Created += new FileSystemEventHandler(OnFileAddEvent);
                        if (InclSubDir == "1")
                            this.watcher3.IncludeSubdirectories = true;
                        else
                            this.watcher3.IncludeSubdirectories = false;
                        this.watcher3.EnableRaisingEvents = true;
                    }
                    if (nWatchCount == 4)
                    {
                        this.watcher4.Path = RootDir;
                        this.watcher4.Filter = "*.*";
                        this.watcher4.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
                        this.watcher4.Created += new FileSystemEventHandler(OnFileAddEvent);
                        if (InclSubDir == "1")
                            this.watcher4.IncludeSubdirectories = true;
                        else
                            this.watcher4.IncludeSubdirectories = false;
                        this.watcher4.EnableRaisingEvents = true;
                    }
                    if (nWatchCount == 5)
                    {
                        this.watcher5.Path = RootDir;
                        this.watcher5.Filter = "*.*";
                        this.watcher5.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.Security;
                        this.watcher5.Created += new FileSystemEventHandler(OnFileAddEvent);
                        if (InclSubDir == "1")
                            this.watcher5.IncludeSubdirectories = true;
                        else
                            this.watcher5.IncludeSubdirectories = false;
                        this.watcher5.EnableRaisingEvents = true;
                    }
                    // This is updated only for folders that exist, so after the loop it holds the
                    // number of existing entries, which the pause handlers use to choose slots to
                    // re-enable. It can exceed five when more entries exist.
                    m_nWatchCount = nWatchCount;
                } while (WatchNode != null);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the pending files dialog only when PostList.xml exists in the same application
        /// data folder as Config.xml. Otherwise a warning is shown.
        /// </summary>
        private void menu_Post_Click(object sender, EventArgs e)
        {
            try
            {
                string appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string ebixfolder = appPath + "\\Tortaza Inc";
                string watchfolder = ebixfolder + "\\SOFolderWatch";
                string file = watchfolder + "\\PostList.xml";

                if (!File.Exists(file))
                {
                    MessageBox.Show(ForegroundWindow.Instance, ResourceHelper.STR_POSTLIST_NOFILES, ResourceHelper.STR_APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Form_PostList postForm = new Form_PostList();
                postForm.ShowDialog();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Joins every pending path with '|' and posts them in one call. For example, ["a.pdf",
        /// "b.doc"] builds "a.pdf|b.doc|", and trimming gives "a.pdf|b.doc". With no pending files
        /// nothing is posted. The pending list is cleared only when PostToSO returns true, so files
        /// from a failed post stay queued.
        /// </summary>
        private void menu_PostAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                ArrayList ar = SmartUtil.GetPendingFiles();
                string allFiles = string.Empty;
                foreach (object file in ar)
                {
                    allFiles = allFiles + ((string)file) + "|";
                }
                if (!string.IsNullOrEmpty(allFiles))
                {
                    allFiles = allFiles.TrimEnd(new char[] { '|' });
                    SmartPostHelper objHelper = new SmartPostHelper();
                    bool bSuccess = objHelper.PostToSO(allFiles);
                    if (bSuccess)
                        SmartUtil.ClearPendingList();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Shared entry for new-file events and the popup's post button. The message and title are
        /// set from the latest file. The list is cleared only when no prompt is open, so files
        /// arriving while one is open are added to the same list. The first caller blocks in
        /// ShowDialog, and nested callers return straight away. After an OK with the pause option
        /// set, the watchers stop and timer_Pause starts, as in menu_Pause_Click.
        /// </summary>
        public void ShowPromptDialog(string strFullPath)
        {
            try
            {
                FileInfo fInfo = new FileInfo(strFullPath);
                Promptobj.SetMessage = string.Format(ResourceHelper.STR_PROMPT_HEADER, fInfo.Name, fInfo.DirectoryName);
                Promptobj.SetTitle = string.Format(ResourceHelper.STR_PROMPT_TITLE, fInfo.Name);
                if (!m_PromptOpen) Promptobj.ClearList();
                Promptobj.AddToList(strFullPath);
                if (!m_PromptOpen)
                {
                    m_PromptOpen = true;
                    // The popup's post button is hidden while the modal prompt is up and restored
                    // when it closes.
                    _TaskbarPopup.ShowPostButton = false;
                    Promptobj.ShowDialog();
                    _TaskbarPopup.ShowPostButton = true;
                }
                // m_PromptOpen is cleared only for an OK or Cancel result.
                if (Promptobj.DialogResult == DialogResult.OK || Promptobj.DialogResult == DialogResult.Cancel)
                    m_PromptOpen = false;
                if (Promptobj.DialogResult == DialogResult.OK)
                {
                    if (Promptobj.m_bPauseWatch)
                    {
                        // Only watchers that have been given a folder are turned off here.
                        if (watcher1.Path.Length != 0) this.watcher1.EnableRaisingEvents = false;
                        if (watcher2.Path.Length != 0) this.watcher2.EnableRaisingEvents = false;
                        if (watcher3.Path.Length != 0) this.watcher3.EnableRaisingEvents = false;
                        if (watcher4.Path.Length != 0) this.watcher4.EnableRaisingEvents = false;
                        if (watcher5.Path.Length != 0) this.watcher5.EnableRaisingEvents = false;
                        this.timer_Pause.Interval = Promptobj.m_nPauseInterval;
                        this.timer_Pause.Enabled = true;
                        this.timer_Pause.Tick += new EventHandler(OnTimerEvent);
                        this.contextMenu1.MenuItems.Add(1, this.menu_Resume);
                        this.contextMenu1.MenuItems.Remove(this.menu_Pause);
                        this.notifyIcon1.Text = ResourceHelper.STR_APP_PAUSED;
                        this.notifyIcon1.Icon = Resources.pause;
                    }
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Reloads the controls from Config.xml, replacing the watch list and file types and
        /// discarding edits not yet saved. Unlike ConfigureSetUpDlg, it does not touch the upload
        /// folder or restart watchers. It does nothing when the file is missing. The watch list is
        /// cleared before parsing, so a parse error leaves it partly filled.
        /// </summary>
        private void RefreshWatchList()
        {
            String AppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tortaza Inc\\SOFolderWatch";
            String ConfigPath = AppPath + "\\Config.xml";
            //is there a setup already???
            if (File.Exists(ConfigPath))
            {
                //clear any watchfolder details displaying in the list
                this.list_WatchList.Items.Clear();
                try
                {
                    XmlDocument ConfigDoc = new XmlDocument();
                    ConfigDoc.Load(ConfigPath);
                    int nWatchCount = 0;
                    XmlNode WatchNode = ConfigDoc.DocumentElement.SelectSingleNode(".//WatchList");
                    WatchNode = WatchNode.FirstChild;
                    do
                    {
                        XmlNode RootNode = WatchNode.SelectSingleNode(".//RootDir");
                        string dirName = RootNode.InnerText;
                        XmlNode InclSubDirNode = WatchNode.SelectSingleNode(".//InclSubDir");
                        string InclSubDirText = InclSubDirNode.InnerText;
                        // As at load, the single Include Subdirectories box takes the setting of
                        // the last folder added, and changing it can prune the list.
                        if (Directory.Exists(dirName) && this.list_WatchList.FindItemWithText(dirName) == null)
                        {
                            this.list_WatchList.Items.Add(dirName);
                            nWatchCount++;
                            if (InclSubDirText == "0")
                                this.check_InclSubDir.CheckState = CheckState.Unchecked;
                            else
                                this.check_InclSubDir.CheckState = CheckState.Checked;
                        }
                        WatchNode = WatchNode.NextSibling;
                    } while (WatchNode != null);

                    //get the desktop alert info
                    XmlNode DeskTopAlertNode = ConfigDoc.DocumentElement.SelectSingleNode(".//DesktopAlert");
                    string type = DeskTopAlertNode.InnerText;
                    if (type == "1")
                        this.radio_Prompt.Checked = true;
                    else if (type == "2")
                        this.radio_PopUp.Checked = true;
                    else if (type == "3")
                        this.radio_Both.Checked = true;


                    //get all the type info
                    XmlNode FileTypeNode = ConfigDoc.DocumentElement.SelectSingleNode(".//FileTypeInfo");
                    // If FileTypeInfo is missing, this line throws before the clear below, so the
                    // current types are kept.
                    FileTypeNode = FileTypeNode.FirstChild;
                    //clear any types already selected
                    this.listView_FileTypes.Items.Clear();
                    do
                    {
                        bool bChecked = true;
                        XmlNode TypeNode = FileTypeNode.SelectSingleNode(".//Type");
                        string extn = TypeNode.InnerText;
                        XmlNode ChkNode = FileTypeNode.SelectSingleNode(".//Check");
                        string check = ChkNode.InnerText;
                        FileTypeNode = FileTypeNode.NextSibling;
                        if (check == "0") bChecked = false;
                        this.listView_FileTypes.Items.Add(extn.ToLower(), extn.ToLower(), -1).Checked = bChecked;
                    } while (FileTypeNode != null);

                    //get the start up node
                    XmlNode StartUpNode = ConfigDoc.DocumentElement.SelectSingleNode(".//StartUp");
                    type = StartUpNode.InnerText;
                    if (type == "1")
                        this.check_startup.Checked = true;
                    else
                        this.check_startup.Checked = false;
                }
                catch (System.Exception ex)
                {
                    SmartUtil.LogException(ex);
                }
            }//if
        }
        /// <summary>
        /// Hands the path to the long-lived popup form. Exceptions it raises are logged here rather
        /// than reaching OnFileAddEvent.
        /// </summary>
        private void ShowTaskBarPopup(string strPath)
        {
            try
            {
                _TaskbarPopup.AddFile(strPath);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Double-clicking the tray icon opens the setup form, like the Setup menu item.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            ShowUI();
        }

        private void menu_About_Click(object sender, EventArgs e)
        {
            Tortaza.SmartOffice.Client.SOFolderWatch.Forms.Form_About frm = new Tortaza.SmartOffice.Client.SOFolderWatch.Forms.Form_About();
            frm.ShowDialog();
        }

        /// <summary>
        /// Runs every 1000 ms, since the designer enables the timer, and reopens the popup gate.
        /// </summary>
        private void timer_PopUP_Tick(object sender, EventArgs e)
        {
            this.m_bShowPopUP = true;
        }

        /// <summary>
        /// Runs each time the tray menu opens, so both post items are disabled whenever the pending
        /// list is empty.
        /// </summary>
        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            try
            {
                //if there are no pending files post files then disable the menu items
                if (SmartUtil.GetPendingFiles().Count == 0)
                {
                    menu_Post.Enabled = false;
                    menu_PostAll.Enabled = false;
                }
                else
                {
                    menu_Post.Enabled = true;
                    menu_PostAll.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Magenta is the transparent colour for every bitmap. The order of adding fixes the
        /// indexes used here and in ValidateTagAllBtn and the tag button handler: 4 is tag-all and
        /// 5 is untag-all. Both toolbars share the list and use 0 and 1 for add and delete.
        /// </summary>
        private void LoadImageList()
        {
            try
            {
                _ImageList.Images.Add(Resources.add_bmp, Color.Magenta);
                _ImageList.Images.Add(Resources.delete_bmp, Color.Magenta);
                _ImageList.Images.Add(Resources.check_bmp, Color.Magenta);
                _ImageList.Images.Add(Resources.uncheck_bmp, Color.Magenta);
                _ImageList.Images.Add(Resources.tagall_bmp, Color.Magenta);
                _ImageList.Images.Add(Resources.untagall_bmp, Color.Magenta);
                //Assign the imagelist for toolbar
                this.toolBar_FileList.ImageList = _ImageList;
                //assign the image index for toolbar
                this.toolBarBtn_Add.ImageIndex = 0;
                this.toolBarBtn_Del.ImageIndex = 1;
                this.toolBarButton_Tag_Untag.ImageIndex = 4;

                //Assign the imagelist for toolbar
                this.toolBar_WatchList.ImageList = _ImageList;
                //assign the image index for toolbar
                this.toolBarBtn_AddDir.ImageIndex = 0;
                this.toolBarBtn_DelDir.ImageIndex = 1;

            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// If an exit was requested through EXIT, the form closes before anything else. Otherwise,
        /// once only, it sets the icons and description text and loads the images. It adds the
        /// single file type column, sized to the list width minus 25 (167 for the designer's 192).
        /// It then sets the tag button image and shows the taskbar popup with its post event routed
        /// to ShowPromptDialog.
        /// </summary>
        private void Form_Setup_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.m_Exit)
                {
                    this.Close();
                    return;
                }
                // Mono raises Load again each time ShowInTaskbar recreates the window (.NET once);
                // a second run would hook the popup's Post event and add the column again.
                if (this.m_bLoaded) return;
                this.m_bLoaded = true;
                this.Icon = Resources.App;
                this.notifyIcon1.Icon = Resources.App;
                // The resource stores line breaks as the literal two-character sequences \r\n,
                // which are replaced here with real newlines.
                this.label_description.Text = ResourceHelper.STR_SETUP_DESCRIPTION.Replace(@"\r\n", Environment.NewLine);
                //Load ImageList
                LoadImageList();
                //set the coloumn width for the listview
                this.listView_FileTypes.Columns.Add(string.Empty, ((this.listView_FileTypes.Width - 25)));
                //Make the Tagall button active or not
                ValidateTagAllBtn();
                //Show the Taskbar Popup form and hook its event handler
                _TaskbarPopup.Show();
                _TaskbarPopup.OnPostClickEvent += new Form_TaskbarPopup.PostClickEvent(_TaskbarPopup_OnPostClickEvent);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// On first display the controls are reloaded from Config.xml and the form is shown
        /// normally, in the taskbar.
        /// </summary>
        private void Form_Setup_Shown(object sender, EventArgs e)
        {
            RefreshWatchList();
            ShowUI();
        }

        /// <summary>
        /// Closes from shutdown, Task Manager or Application.Exit are allowed, and all five
        /// watchers are stopped and disposed first. Any other close, such as the title bar button,
        /// is cancelled and the form hidden to the tray, unless m_Exit is set. In that case the
        /// close proceeds without the watchers being disposed here.
        /// </summary>
        private void Form_Setup_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing
                    || e.CloseReason == CloseReason.ApplicationExitCall)
                {
                    e.Cancel = false;

                    watcher1.EnableRaisingEvents = false;
                    watcher1.Dispose();
                    watcher2.EnableRaisingEvents = false;
                    watcher2.Dispose();
                    watcher3.EnableRaisingEvents = false;
                    watcher3.Dispose();
                    watcher4.EnableRaisingEvents = false;
                    watcher4.Dispose();
                    watcher5.EnableRaisingEvents = false;
                    watcher5.Dispose();
                }
                else if (!m_Exit)
                {
                    e.Cancel = true;
                    this.HideUI();
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// The popup's post click opens the prompt for that file, or adds the file to a prompt that
        /// is already open.
        /// </summary>
        private void _TaskbarPopup_OnPostClickEvent(string FilePath)
        {
            try
            {
                ShowPromptDialog(FilePath);
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Only turning the box on prunes the list; turning it off changes nothing until Save.
        /// Folders that remain keep their original order.
        /// </summary>
        private void check_InclSubDir_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                int nIndex = list_WatchList.Items.Count;
                //now...for reducing the size of the watchfolders list we have to search for any two directories that are in the same sequence of path from list and has include seubdirectiory option checked
                //eg. if C:\a and C:\a\aa are both listed and 'Include subdirectories' is set, C:\a\aa is already covered by C:\a, so C:\a\aa is dropped from the list.
                if (this.check_InclSubDir.Checked && nIndex > 0)
                {
                    ArrayList WatchDirList = new ArrayList();
                    for (int nlop1 = 0; nlop1 < nIndex; nlop1++)
                    {
                        bool bFound = false;
                        //i am converting it to uppercase for to be on safe side while comparing the folder paths as we may get 'a' path as C: and 'aa' path as C:\a\aa then comparing on case sensesitve basis is not okay.
                        string dir1 = list_WatchList.Items[nlop1].Text.ToUpper();
                        //we needs to see whether directory dir1 is getting scanned by some other folder under which it coming, now the scan is recursive so we needs to know whether dir is in any watch folder by checking the start path of directory. For example C:\a\aa\aaa, now start path are C:, C:\a, then C:\a\aa so on...
                        for (int nlop2 = 0; nlop2 < nIndex; nlop2++)
                        {
                            if (nlop1 != nlop2)//why do not need to compare with itself
                            {
                                string dir2 = list_WatchList.Items[nlop2].Text.ToUpper();
                                //we have found a match so no need to continue anymore...
                                if ((dir1.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(dir2.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                                {
                                    bFound = true;
                                    break;
                                }
                            }
                        }//now go for next comparison
                        //we didnt found any start path for the directory in watchfolders list hence we are adding it to watch folder again.
                        if (!bFound) WatchDirList.Add(list_WatchList.Items[nlop1].Text);
                    }//now go for next dir name
                    //clear the existing items
                    this.list_WatchList.Items.Clear();
                    //now add the newly stored values...
                    for (int nlop = 0; nlop < WatchDirList.Count; nlop++)
                    {
                        list_WatchList.Items.Add((string)WatchDirList[nlop]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Every check change, including those made by the tag button's loop, refreshes the tag
        /// button image.
        /// </summary>
        private void listView_FileTypes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ValidateTagAllBtn();
        }

        /// <summary>
        /// Reloads from Config.xml only when the form is hidden, so edits in an open form survive a
        /// second Setup click. It then restores the normal window state, puts the form back in the
        /// taskbar and shows it.
        /// </summary>
        public void ShowUI()
        {
            try
            {
                if (!this.Visible)
                    this.RefreshWatchList();
                this.WindowState = FormWindowState.Normal;
                this.ShowInTaskbar = true;
                this.Show();
                TopLevel = true;
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Takes the form out of the taskbar and hides it. The watchers, tray icon and popup keep
        /// running.
        /// </summary>
        public void HideUI()
        {
            try
            {
                this.ShowInTaskbar = false;
                this.Hide();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// Sets m_Exit first, so Form_Setup_FormClosing lets the close through, then closes the
        /// popup and this form.
        /// </summary>
        public void ExitForm()
        {
            try
            {
                m_Exit = true;
                _TaskbarPopup.Close();
                this.Close();
            }
            catch (System.Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

    }
}
