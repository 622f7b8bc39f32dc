namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_ActivityOutcome
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ActivityOutcome));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grpBox_Main = new System.Windows.Forms.GroupBox();
            this.tabControl_Outcome = new System.Windows.Forms.TabControl();
            this.tab_Detail = new System.Windows.Forms.TabPage();
            this.label_users = new System.Windows.Forms.Label();
            this.chk_SendNote = new System.Windows.Forms.CheckBox();
            this.panel_notes = new System.Windows.Forms.Panel();
            this.webBrowser_Notes = new System.Windows.Forms.WebBrowser();
            this.lbl_OutComeNote = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.comboBox_Font = new System.Windows.Forms.ToolStripComboBox();
            this.comboBox_FontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.button_Bold = new System.Windows.Forms.ToolStripButton();
            this.button_Underln = new System.Windows.Forms.ToolStripButton();
            this.button_Italic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.button_FontColor = new System.Windows.Forms.ToolStripButton();
            this.button_BkColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.button_LtJustify = new System.Windows.Forms.ToolStripButton();
            this.button_CntrJustify = new System.Windows.Forms.ToolStripButton();
            this.button_RtJustify = new System.Windows.Forms.ToolStripButton();
            this.button_FullJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.button_OrderedList = new System.Windows.Forms.ToolStripButton();
            this.button_UnorderedList = new System.Windows.Forms.ToolStripButton();
            this.button_Outdent = new System.Windows.Forms.ToolStripButton();
            this.button_Indent = new System.Windows.Forms.ToolStripButton();
            this.label_Advices = new System.Windows.Forms.Label();
            this.linkLabel_Advice = new System.Windows.Forms.LinkLabel();
            this.checkBox_Advice = new System.Windows.Forms.CheckBox();
            this.txt_Minutesspent = new System.Windows.Forms.TextBox();
            this.lbl_Minutes = new System.Windows.Forms.Label();
            this.chk_TrackOutcome = new System.Windows.Forms.CheckBox();
            this.lbl_TrackOutcome = new System.Windows.Forms.Label();
            this.txt_ContactName = new System.Windows.Forms.TextBox();
            this.lbl_contact = new System.Windows.Forms.LinkLabel();
            this.tab_Outcomes = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdb_ContactMade = new System.Windows.Forms.RadioButton();
            this.rdb_No_ContactMade = new System.Windows.Forms.RadioButton();
            this.grpBox_ActivityDetails = new System.Windows.Forms.GroupBox();
            this.btn_MarkPrimary = new System.Windows.Forms.Button();
            this.grv_Participants = new System.Windows.Forms.DataGridView();
            this.btn_DeleteParticipants = new System.Windows.Forms.Button();
            this.lbl_AddParticipant = new System.Windows.Forms.Label();
            this.btn_AddParticipants = new System.Windows.Forms.Button();
            this.grpBox1 = new System.Windows.Forms.GroupBox();
            this.txt_Location = new System.Windows.Forms.TextBox();
            this.lbl_Location = new System.Windows.Forms.Label();
            this.rdb_Task = new System.Windows.Forms.RadioButton();
            this.rdb_Calendar = new System.Windows.Forms.RadioButton();
            this.lbl_Activityfor = new System.Windows.Forms.Label();
            this.txt_Subject = new System.Windows.Forms.TextBox();
            this.cmb_endtime = new System.Windows.Forms.ComboBox();
            this.cmb_starttime = new System.Windows.Forms.ComboBox();
            this.dateTimePicker_end = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_start = new System.Windows.Forms.DateTimePicker();
            this.lbl_EndTime = new System.Windows.Forms.Label();
            this.lbl_starttime = new System.Windows.Forms.Label();
            this.lbl_Subject = new System.Windows.Forms.Label();
            this.cmb_options = new System.Windows.Forms.ComboBox();
            this.lbl_Outcomes = new System.Windows.Forms.Label();
            this.panel_MsgOptions = new System.Windows.Forms.Panel();
            this.rdb_No_LeftMsg = new System.Windows.Forms.RadioButton();
            this.rdb_LeftMsg = new System.Windows.Forms.RadioButton();
            this.tab_AdditonalOutcomes = new System.Windows.Forms.TabPage();
            this.chk_UpdateOppurtunity = new System.Windows.Forms.CheckBox();
            this.grpbox_LinkedOppurtunity = new System.Windows.Forms.GroupBox();
            this.txt_opportunity = new System.Windows.Forms.TextBox();
            this.lbl_opportunity_prob = new System.Windows.Forms.Label();
            this.dt_Oppurtunity_Estclose = new System.Windows.Forms.DateTimePicker();
            this.cmb_OpportunityStage = new System.Windows.Forms.ComboBox();
            this.lbl_Oppurtunity_ChangeStage = new System.Windows.Forms.Label();
            this.txt_Oppurtunity_SellAmnt = new System.Windows.Forms.TextBox();
            this.lbl_Oppurtunity_SellAmnt = new System.Windows.Forms.Label();
            this.lbl_Oppurtunity_Stage_Value = new System.Windows.Forms.Label();
            this.lbl_Oppurtunity_Name_Value = new System.Windows.Forms.Label();
            this.txt_Oppurtunity_PotRevenue = new System.Windows.Forms.TextBox();
            this.lbl_Oppurtunity_EstRevenue = new System.Windows.Forms.Label();
            this.lbl_Oppurtunity_PotRevenue = new System.Windows.Forms.Label();
            this.lbl_Oppurtunity_Stage = new System.Windows.Forms.Label();
            this.lbl_Oppurtunity_Name = new System.Windows.Forms.Label();
            this.chk_FactFinding = new System.Windows.Forms.CheckBox();
            this.grpbox_FactFinding = new System.Windows.Forms.GroupBox();
            this.dt_FactFinding_DOB = new System.Windows.Forms.DateTimePicker();
            this.txt_FactFinding_LName = new System.Windows.Forms.TextBox();
            this.lbl_FactFinding_LName = new System.Windows.Forms.Label();
            this.lbl_FactFinding_SpouseInfo = new System.Windows.Forms.Label();
            this.lbl_FactFinding_Dob = new System.Windows.Forms.Label();
            this.txt_FactFinding_Income = new System.Windows.Forms.TextBox();
            this.txt_FactFinding_Greeting = new System.Windows.Forms.TextBox();
            this.txt_FactFinding_FName = new System.Windows.Forms.TextBox();
            this.lbl_FactFinding_Income = new System.Windows.Forms.Label();
            this.lbl_FactFinding_Greeting = new System.Windows.Forms.Label();
            this.lbl_FactFinding_FName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chk_ClosingInterview = new System.Windows.Forms.CheckBox();
            this.chk_CaseOpened = new System.Windows.Forms.CheckBox();
            this.chk_RejectProspect = new System.Windows.Forms.CheckBox();
            this.chk_CaseClosed = new System.Windows.Forms.CheckBox();
            this.chk_Inactivate = new System.Windows.Forms.CheckBox();
            this.tab_Referral = new System.Windows.Forms.TabPage();
            this.grv_Referrals = new System.Windows.Forms.DataGridView();
            this.grpbox_AddReferral = new System.Windows.Forms.GroupBox();
            this.lbl_Referrals = new System.Windows.Forms.Label();
            this.toolStrip_Referral = new System.Windows.Forms.ToolStrip();
            this.btn_AddReferral = new System.Windows.Forms.ToolStripButton();
            this.btn_DelReferral = new System.Windows.Forms.ToolStripButton();
            this.tab_Activities = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.grv_Activities = new System.Windows.Forms.DataGridView();
            this.toolStrip_Activities = new System.Windows.Forms.ToolStrip();
            this.btn_AddActivity = new System.Windows.Forms.ToolStripButton();
            this.btn_DeleteActivity = new System.Windows.Forms.ToolStripButton();
            this.btn_Previous = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpBox_Main.SuspendLayout();
            this.tabControl_Outcome.SuspendLayout();
            this.tab_Detail.SuspendLayout();
            this.panel_notes.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tab_Outcomes.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpBox_ActivityDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Participants)).BeginInit();
            this.grpBox1.SuspendLayout();
            this.panel_MsgOptions.SuspendLayout();
            this.tab_AdditonalOutcomes.SuspendLayout();
            this.grpbox_LinkedOppurtunity.SuspendLayout();
            this.grpbox_FactFinding.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tab_Referral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Referrals)).BeginInit();
            this.grpbox_AddReferral.SuspendLayout();
            this.toolStrip_Referral.SuspendLayout();
            this.tab_Activities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Activities)).BeginInit();
            this.toolStrip_Activities.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBox_Main
            // 
            this.grpBox_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBox_Main.Controls.Add(this.tabControl_Outcome);
            this.grpBox_Main.Location = new System.Drawing.Point(8, 8);
            this.grpBox_Main.Name = "grpBox_Main";
            this.grpBox_Main.Size = new System.Drawing.Size(810, 339);
            this.grpBox_Main.TabIndex = 0;
            this.grpBox_Main.TabStop = false;
            this.grpBox_Main.Text = "Activity Outcome";
            // 
            // tabControl_Outcome
            // 
            this.tabControl_Outcome.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl_Outcome.Controls.Add(this.tab_Detail);
            this.tabControl_Outcome.Controls.Add(this.tab_Outcomes);
            this.tabControl_Outcome.Controls.Add(this.tab_AdditonalOutcomes);
            this.tabControl_Outcome.Controls.Add(this.tab_Referral);
            this.tabControl_Outcome.Controls.Add(this.tab_Activities);
            this.tabControl_Outcome.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl_Outcome.ItemSize = new System.Drawing.Size(35, 100);
            this.tabControl_Outcome.Location = new System.Drawing.Point(12, 16);
            this.tabControl_Outcome.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl_Outcome.Multiline = true;
            this.tabControl_Outcome.Name = "tabControl_Outcome";
            this.tabControl_Outcome.Padding = new System.Drawing.Point(0, 0);
            this.tabControl_Outcome.SelectedIndex = 0;
            this.tabControl_Outcome.ShowToolTips = true;
            this.tabControl_Outcome.Size = new System.Drawing.Size(789, 310);
            this.tabControl_Outcome.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl_Outcome.TabIndex = 1;
            this.tabControl_Outcome.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Outcome_Selected);
            // 
            // tab_Detail
            // 
            this.tab_Detail.BackColor = System.Drawing.SystemColors.Control;
            this.tab_Detail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_Detail.Controls.Add(this.label_users);
            this.tab_Detail.Controls.Add(this.chk_SendNote);
            this.tab_Detail.Controls.Add(this.panel_notes);
            this.tab_Detail.Controls.Add(this.label_Advices);
            this.tab_Detail.Controls.Add(this.linkLabel_Advice);
            this.tab_Detail.Controls.Add(this.checkBox_Advice);
            this.tab_Detail.Controls.Add(this.txt_Minutesspent);
            this.tab_Detail.Controls.Add(this.lbl_Minutes);
            this.tab_Detail.Controls.Add(this.chk_TrackOutcome);
            this.tab_Detail.Controls.Add(this.lbl_TrackOutcome);
            this.tab_Detail.Controls.Add(this.txt_ContactName);
            this.tab_Detail.Controls.Add(this.lbl_contact);
            this.tab_Detail.Location = new System.Drawing.Point(104, 4);
            this.tab_Detail.Name = "tab_Detail";
            this.tab_Detail.Size = new System.Drawing.Size(681, 302);
            this.tab_Detail.TabIndex = 0;
            this.tab_Detail.Text = "Detail";
            this.tab_Detail.Enter += new System.EventHandler(this.tab_Detail_Enter);
            // 
            // label_users
            // 
            this.label_users.AutoEllipsis = true;
            this.label_users.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label_users.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_users.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_users.Location = new System.Drawing.Point(7, 261);
            this.label_users.Name = "label_users";
            this.label_users.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.label_users.Size = new System.Drawing.Size(646, 13);
            this.label_users.TabIndex = 38;
            this.label_users.Text = "None";
            // 
            // chk_SendNote
            // 
            this.chk_SendNote.AutoSize = true;
            this.chk_SendNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_SendNote.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chk_SendNote.Location = new System.Drawing.Point(10, 239);
            this.chk_SendNote.Name = "chk_SendNote";
            this.chk_SendNote.Size = new System.Drawing.Size(219, 17);
            this.chk_SendNote.TabIndex = 37;
            this.chk_SendNote.Text = "Send this note as an alert to other user(s)";
            this.chk_SendNote.UseVisualStyleBackColor = true;
            this.chk_SendNote.CheckedChanged += new System.EventHandler(this.chk_SendNote_CheckedChanged);
            this.chk_SendNote.CheckStateChanged += new System.EventHandler(this.chk_SendNote_CheckStateChanged);
            // 
            // panel_notes
            // 
            this.panel_notes.Controls.Add(this.webBrowser_Notes);
            this.panel_notes.Controls.Add(this.lbl_OutComeNote);
            this.panel_notes.Controls.Add(this.toolStrip1);
            this.panel_notes.Location = new System.Drawing.Point(10, 60);
            this.panel_notes.Name = "panel_notes";
            this.panel_notes.Size = new System.Drawing.Size(646, 173);
            this.panel_notes.TabIndex = 36;
            // 
            // webBrowser_Notes
            // 
            this.webBrowser_Notes.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser_Notes.Location = new System.Drawing.Point(3, 52);
            this.webBrowser_Notes.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Notes.Name = "webBrowser_Notes";
            this.webBrowser_Notes.Size = new System.Drawing.Size(640, 118);
            this.webBrowser_Notes.TabIndex = 23;
            this.webBrowser_Notes.WebBrowserShortcutsEnabled = false;
            // 
            // lbl_OutComeNote
            // 
            this.lbl_OutComeNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_OutComeNote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(203)))), ((int)(((byte)(232)))));
            this.lbl_OutComeNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_OutComeNote.Location = new System.Drawing.Point(-3, 0);
            this.lbl_OutComeNote.Name = "lbl_OutComeNote";
            this.lbl_OutComeNote.Size = new System.Drawing.Size(646, 24);
            this.lbl_OutComeNote.TabIndex = 24;
            this.lbl_OutComeNote.Text = "Outcome Notes";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBox_Font,
            this.comboBox_FontSize,
            this.toolStripSeparator1,
            this.button_Bold,
            this.button_Underln,
            this.button_Italic,
            this.toolStripSeparator3,
            this.button_FontColor,
            this.button_BkColor,
            this.toolStripSeparator2,
            this.button_LtJustify,
            this.button_CntrJustify,
            this.button_RtJustify,
            this.button_FullJustify,
            this.toolStripSeparator4,
            this.button_OrderedList,
            this.button_UnorderedList,
            this.button_Outdent,
            this.button_Indent});
            this.toolStrip1.Location = new System.Drawing.Point(-3, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(646, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 25;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // comboBox_Font
            // 
            this.comboBox_Font.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Font.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_Font.Name = "comboBox_Font";
            this.comboBox_Font.Size = new System.Drawing.Size(115, 25);
            this.comboBox_Font.SelectedIndexChanged += new System.EventHandler(this.comboBox_Font_SelectedIndexChanged);
            // 
            // comboBox_FontSize
            // 
            this.comboBox_FontSize.AutoSize = false;
            this.comboBox_FontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FontSize.DropDownWidth = 40;
            this.comboBox_FontSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_FontSize.Name = "comboBox_FontSize";
            this.comboBox_FontSize.Size = new System.Drawing.Size(40, 23);
            this.comboBox_FontSize.SelectedIndexChanged += new System.EventHandler(this.comboBox_FontSize_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // button_Bold
            // 
            this.button_Bold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Bold.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Bold.Image = SmartClientResources.bold;
            this.button_Bold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Bold.Name = "button_Bold";
            this.button_Bold.Size = new System.Drawing.Size(23, 22);
            this.button_Bold.Text = "B";
            this.button_Bold.ToolTipText = "Bold";
            this.button_Bold.Click += new System.EventHandler(this.button_Bold_Click);
            // 
            // button_Underln
            // 
            this.button_Underln.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Underln.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Underln.Image = SmartClientResources.underscore;
            this.button_Underln.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Underln.Name = "button_Underln";
            this.button_Underln.Size = new System.Drawing.Size(23, 22);
            this.button_Underln.Text = "U";
            this.button_Underln.ToolTipText = "Underline";
            this.button_Underln.Click += new System.EventHandler(this.button_Underline_Click);
            // 
            // button_Italic
            // 
            this.button_Italic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Italic.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Italic.Image = SmartClientResources.italic;
            this.button_Italic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Italic.Name = "button_Italic";
            this.button_Italic.Size = new System.Drawing.Size(23, 22);
            this.button_Italic.Text = "I";
            this.button_Italic.ToolTipText = "Italic";
            this.button_Italic.Click += new System.EventHandler(this.button_Italic_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // button_FontColor
            // 
            this.button_FontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_FontColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_FontColor.Image = ((System.Drawing.Image)(resources.GetObject("button_FontColor.Image")));
            this.button_FontColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_FontColor.Name = "button_FontColor";
            this.button_FontColor.Size = new System.Drawing.Size(23, 22);
            this.button_FontColor.Text = "I";
            this.button_FontColor.ToolTipText = "Font";
            this.button_FontColor.Click += new System.EventHandler(this.button_FontColor_Click);
            // 
            // button_BkColor
            // 
            this.button_BkColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_BkColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_BkColor.Image = SmartClientResources.backcolor;
            this.button_BkColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_BkColor.Name = "button_BkColor";
            this.button_BkColor.Size = new System.Drawing.Size(23, 22);
            this.button_BkColor.Text = "I";
            this.button_BkColor.ToolTipText = "Backcolor";
            this.button_BkColor.Click += new System.EventHandler(this.button_FontBkColor_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // button_LtJustify
            // 
            this.button_LtJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_LtJustify.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_LtJustify.Image = SmartClientResources.lj;
            this.button_LtJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_LtJustify.Name = "button_LtJustify";
            this.button_LtJustify.Size = new System.Drawing.Size(23, 22);
            this.button_LtJustify.Text = "I";
            this.button_LtJustify.ToolTipText = "Justify left";
            this.button_LtJustify.Click += new System.EventHandler(this.button_JustifyLeft_Click);
            // 
            // button_CntrJustify
            // 
            this.button_CntrJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_CntrJustify.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_CntrJustify.Image = SmartClientResources.cj;
            this.button_CntrJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_CntrJustify.Name = "button_CntrJustify";
            this.button_CntrJustify.Size = new System.Drawing.Size(23, 22);
            this.button_CntrJustify.Text = "I";
            this.button_CntrJustify.ToolTipText = "Justify center";
            this.button_CntrJustify.Click += new System.EventHandler(this.button_JustifyCenter_Click);
            // 
            // button_RtJustify
            // 
            this.button_RtJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_RtJustify.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_RtJustify.Image = SmartClientResources.rj;
            this.button_RtJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_RtJustify.Name = "button_RtJustify";
            this.button_RtJustify.Size = new System.Drawing.Size(23, 22);
            this.button_RtJustify.Text = "I";
            this.button_RtJustify.ToolTipText = "Justify right";
            this.button_RtJustify.Click += new System.EventHandler(this.button_JustifyRight_Click);
            // 
            // button_FullJustify
            // 
            this.button_FullJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_FullJustify.Image = SmartClientResources.fj;
            this.button_FullJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_FullJustify.Name = "button_FullJustify";
            this.button_FullJustify.Size = new System.Drawing.Size(23, 22);
            this.button_FullJustify.Text = "Justify Full";
            this.button_FullJustify.Click += new System.EventHandler(this.button_JustifyFull_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // button_OrderedList
            // 
            this.button_OrderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_OrderedList.Image = SmartClientResources.ol;
            this.button_OrderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_OrderedList.Name = "button_OrderedList";
            this.button_OrderedList.Size = new System.Drawing.Size(23, 22);
            this.button_OrderedList.Text = "Ordered List";
            this.button_OrderedList.Click += new System.EventHandler(this.button_OrderList_Click);
            // 
            // button_UnorderedList
            // 
            this.button_UnorderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_UnorderedList.Image = SmartClientResources.uol;
            this.button_UnorderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_UnorderedList.Name = "button_UnorderedList";
            this.button_UnorderedList.Size = new System.Drawing.Size(23, 22);
            this.button_UnorderedList.Text = "Unordered List";
            this.button_UnorderedList.ToolTipText = "Unordered List";
            this.button_UnorderedList.Click += new System.EventHandler(this.button_UnorderedList_Click);
            // 
            // button_Outdent
            // 
            this.button_Outdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Outdent.Image = SmartClientResources.outdent;
            this.button_Outdent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Outdent.Name = "button_Outdent";
            this.button_Outdent.Size = new System.Drawing.Size(23, 22);
            this.button_Outdent.Text = "Outdent";
            this.button_Outdent.ToolTipText = "Outdent";
            this.button_Outdent.Click += new System.EventHandler(this.button_Outdent_Click);
            // 
            // button_Indent
            // 
            this.button_Indent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Indent.Image = SmartClientResources.indent;
            this.button_Indent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Indent.Name = "button_Indent";
            this.button_Indent.Size = new System.Drawing.Size(23, 22);
            this.button_Indent.Text = "Indent";
            this.button_Indent.ToolTipText = "Indent";
            this.button_Indent.Click += new System.EventHandler(this.button_Indent_Click);
            // 
            // label_Advices
            // 
            this.label_Advices.AutoEllipsis = true;
            this.label_Advices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label_Advices.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Advices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_Advices.Location = new System.Drawing.Point(138, 278);
            this.label_Advices.Name = "label_Advices";
            this.label_Advices.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.label_Advices.Size = new System.Drawing.Size(469, 13);
            this.label_Advices.TabIndex = 35;
            this.label_Advices.Text = "None";
            // 
            // linkLabel_Advice
            // 
            this.linkLabel_Advice.AutoSize = true;
            this.linkLabel_Advice.Enabled = false;
            this.linkLabel_Advice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.linkLabel_Advice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkLabel_Advice.Location = new System.Drawing.Point(70, 278);
            this.linkLabel_Advice.Name = "linkLabel_Advice";
            this.linkLabel_Advice.Size = new System.Drawing.Size(69, 13);
            this.linkLabel_Advice.TabIndex = 34;
            this.linkLabel_Advice.TabStop = true;
            this.linkLabel_Advice.Text = "Record Tags";
            this.linkLabel_Advice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Advice_LinkClicked);
            // 
            // checkBox_Advice
            // 
            this.checkBox_Advice.AutoSize = true;
            this.checkBox_Advice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBox_Advice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox_Advice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox_Advice.Location = new System.Drawing.Point(10, 278);
            this.checkBox_Advice.Name = "checkBox_Advice";
            this.checkBox_Advice.Size = new System.Drawing.Size(59, 17);
            this.checkBox_Advice.TabIndex = 33;
            this.checkBox_Advice.Text = "Advice";
            this.checkBox_Advice.UseVisualStyleBackColor = true;
            this.checkBox_Advice.CheckedChanged += new System.EventHandler(this.checkBox_Advice_CheckedChanged);
            // 
            // txt_Minutesspent
            // 
            this.txt_Minutesspent.Location = new System.Drawing.Point(501, 11);
            this.txt_Minutesspent.Name = "txt_Minutesspent";
            this.txt_Minutesspent.Size = new System.Drawing.Size(64, 20);
            this.txt_Minutesspent.TabIndex = 32;
            this.txt_Minutesspent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Numeric_KeyPress);
            // 
            // lbl_Minutes
            // 
            this.lbl_Minutes.Location = new System.Drawing.Point(383, 13);
            this.lbl_Minutes.Name = "lbl_Minutes";
            this.lbl_Minutes.Size = new System.Drawing.Size(112, 13);
            this.lbl_Minutes.TabIndex = 31;
            this.lbl_Minutes.Text = "Minutes Spent";
            this.lbl_Minutes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chk_TrackOutcome
            // 
            this.chk_TrackOutcome.AutoSize = true;
            this.chk_TrackOutcome.Location = new System.Drawing.Point(128, 40);
            this.chk_TrackOutcome.Name = "chk_TrackOutcome";
            this.chk_TrackOutcome.Size = new System.Drawing.Size(15, 14);
            this.chk_TrackOutcome.TabIndex = 30;
            this.chk_TrackOutcome.UseVisualStyleBackColor = true;
            this.chk_TrackOutcome.CheckedChanged += new System.EventHandler(this.chk_TrackOutcome_CheckedChanged);
            // 
            // lbl_TrackOutcome
            // 
            this.lbl_TrackOutcome.Location = new System.Drawing.Point(4, 38);
            this.lbl_TrackOutcome.Name = "lbl_TrackOutcome";
            this.lbl_TrackOutcome.Size = new System.Drawing.Size(118, 13);
            this.lbl_TrackOutcome.TabIndex = 29;
            this.lbl_TrackOutcome.Text = "Track Activity Outcome";
            this.lbl_TrackOutcome.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_ContactName
            // 
            this.txt_ContactName.Location = new System.Drawing.Point(128, 10);
            this.txt_ContactName.Name = "txt_ContactName";
            this.txt_ContactName.ReadOnly = true;
            this.txt_ContactName.Size = new System.Drawing.Size(249, 20);
            this.txt_ContactName.TabIndex = 28;
            // 
            // lbl_contact
            // 
            this.lbl_contact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_contact.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_contact.Location = new System.Drawing.Point(7, 10);
            this.lbl_contact.Name = "lbl_contact";
            this.lbl_contact.Size = new System.Drawing.Size(115, 13);
            this.lbl_contact.TabIndex = 27;
            this.lbl_contact.TabStop = true;
            this.lbl_contact.Text = "Contact";
            this.lbl_contact.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbl_contact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_contact_LinkClicked);
            // 
            // tab_Outcomes
            // 
            this.tab_Outcomes.BackColor = System.Drawing.SystemColors.Control;
            this.tab_Outcomes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_Outcomes.Controls.Add(this.panel1);
            this.tab_Outcomes.Controls.Add(this.grpBox_ActivityDetails);
            this.tab_Outcomes.Controls.Add(this.cmb_options);
            this.tab_Outcomes.Controls.Add(this.lbl_Outcomes);
            this.tab_Outcomes.Controls.Add(this.panel_MsgOptions);
            this.tab_Outcomes.Location = new System.Drawing.Point(104, 4);
            this.tab_Outcomes.Name = "tab_Outcomes";
            this.tab_Outcomes.Size = new System.Drawing.Size(681, 302);
            this.tab_Outcomes.TabIndex = 1;
            this.tab_Outcomes.Text = "Outcomes";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdb_ContactMade);
            this.panel1.Controls.Add(this.rdb_No_ContactMade);
            this.panel1.Location = new System.Drawing.Point(3, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(239, 22);
            this.panel1.TabIndex = 47;
            // 
            // rdb_ContactMade
            // 
            this.rdb_ContactMade.AutoSize = true;
            this.rdb_ContactMade.Location = new System.Drawing.Point(3, 4);
            this.rdb_ContactMade.Name = "rdb_ContactMade";
            this.rdb_ContactMade.Size = new System.Drawing.Size(92, 17);
            this.rdb_ContactMade.TabIndex = 33;
            this.rdb_ContactMade.Text = "Contact Made";
            this.rdb_ContactMade.UseVisualStyleBackColor = true;
            this.rdb_ContactMade.CheckedChanged += new System.EventHandler(this.rdb_ContactMade_CheckedChanged);
            // 
            // rdb_No_ContactMade
            // 
            this.rdb_No_ContactMade.AutoSize = true;
            this.rdb_No_ContactMade.Location = new System.Drawing.Point(109, 4);
            this.rdb_No_ContactMade.Name = "rdb_No_ContactMade";
            this.rdb_No_ContactMade.Size = new System.Drawing.Size(109, 17);
            this.rdb_No_ContactMade.TabIndex = 34;
            this.rdb_No_ContactMade.Text = "No Contact Made";
            this.rdb_No_ContactMade.UseVisualStyleBackColor = true;
            this.rdb_No_ContactMade.CheckedChanged += new System.EventHandler(this.rdb_No_ContactMade_CheckedChanged);
            // 
            // grpBox_ActivityDetails
            // 
            this.grpBox_ActivityDetails.Controls.Add(this.btn_MarkPrimary);
            this.grpBox_ActivityDetails.Controls.Add(this.grv_Participants);
            this.grpBox_ActivityDetails.Controls.Add(this.btn_DeleteParticipants);
            this.grpBox_ActivityDetails.Controls.Add(this.lbl_AddParticipant);
            this.grpBox_ActivityDetails.Controls.Add(this.btn_AddParticipants);
            this.grpBox_ActivityDetails.Controls.Add(this.grpBox1);
            this.grpBox_ActivityDetails.Location = new System.Drawing.Point(6, 87);
            this.grpBox_ActivityDetails.Name = "grpBox_ActivityDetails";
            this.grpBox_ActivityDetails.Size = new System.Drawing.Size(660, 190);
            this.grpBox_ActivityDetails.TabIndex = 46;
            this.grpBox_ActivityDetails.TabStop = false;
            this.grpBox_ActivityDetails.Text = "Activity Details";
            // 
            // btn_MarkPrimary
            // 
            this.btn_MarkPrimary.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_MarkPrimary.FlatAppearance.BorderSize = 0;
            this.btn_MarkPrimary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_MarkPrimary.Image = SmartClientResources.markprimary;
            this.btn_MarkPrimary.Location = new System.Drawing.Point(572, 12);
            this.btn_MarkPrimary.Margin = new System.Windows.Forms.Padding(0);
            this.btn_MarkPrimary.Name = "btn_MarkPrimary";
            this.btn_MarkPrimary.Size = new System.Drawing.Size(23, 27);
            this.btn_MarkPrimary.TabIndex = 51;
            this.btn_MarkPrimary.UseVisualStyleBackColor = true;
            this.btn_MarkPrimary.Click += new System.EventHandler(this.btn_MarkPrimary_Click);
            // 
            // grv_Participants
            // 
            this.grv_Participants.AllowUserToAddRows = false;
            this.grv_Participants.AllowUserToDeleteRows = false;
            this.grv_Participants.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Participants.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Participants.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Participants.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grv_Participants.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grv_Participants.EnableHeadersVisualStyles = false;
            this.grv_Participants.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Participants.Location = new System.Drawing.Point(356, 42);
            this.grv_Participants.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Participants.Name = "grv_Participants";
            this.grv_Participants.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Participants.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grv_Participants.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grv_Participants.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grv_Participants.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Participants.Size = new System.Drawing.Size(296, 138);
            this.grv_Participants.TabIndex = 50;
            this.grv_Participants.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grv_Participants_CellContentClick);
            // 
            // btn_DeleteParticipants
            // 
            this.btn_DeleteParticipants.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_DeleteParticipants.BackColor = System.Drawing.Color.Transparent;
            this.btn_DeleteParticipants.FlatAppearance.BorderSize = 0;
            this.btn_DeleteParticipants.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_DeleteParticipants.Image = SmartClientResources.delete;
            this.btn_DeleteParticipants.Location = new System.Drawing.Point(630, 14);
            this.btn_DeleteParticipants.Margin = new System.Windows.Forms.Padding(0);
            this.btn_DeleteParticipants.Name = "btn_DeleteParticipants";
            this.btn_DeleteParticipants.Size = new System.Drawing.Size(23, 27);
            this.btn_DeleteParticipants.TabIndex = 49;
            this.btn_DeleteParticipants.UseVisualStyleBackColor = false;
            this.btn_DeleteParticipants.Click += new System.EventHandler(this.btn_DeleteParticipants_Click);
            // 
            // lbl_AddParticipant
            // 
            this.lbl_AddParticipant.AutoSize = true;
            this.lbl_AddParticipant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AddParticipant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_AddParticipant.Location = new System.Drawing.Point(353, 26);
            this.lbl_AddParticipant.Name = "lbl_AddParticipant";
            this.lbl_AddParticipant.Size = new System.Drawing.Size(84, 13);
            this.lbl_AddParticipant.TabIndex = 48;
            this.lbl_AddParticipant.Text = "Add Participants";
            // 
            // btn_AddParticipants
            // 
            this.btn_AddParticipants.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.btn_AddParticipants.FlatAppearance.BorderSize = 0;
            this.btn_AddParticipants.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddParticipants.Image = SmartClientResources.add;
            this.btn_AddParticipants.Location = new System.Drawing.Point(599, 12);
            this.btn_AddParticipants.Margin = new System.Windows.Forms.Padding(0);
            this.btn_AddParticipants.Name = "btn_AddParticipants";
            this.btn_AddParticipants.Size = new System.Drawing.Size(23, 27);
            this.btn_AddParticipants.TabIndex = 47;
            this.btn_AddParticipants.UseVisualStyleBackColor = true;
            this.btn_AddParticipants.Click += new System.EventHandler(this.btn_AddParticipants_Click);
            // 
            // grpBox1
            // 
            this.grpBox1.Controls.Add(this.txt_Location);
            this.grpBox1.Controls.Add(this.lbl_Location);
            this.grpBox1.Controls.Add(this.rdb_Task);
            this.grpBox1.Controls.Add(this.rdb_Calendar);
            this.grpBox1.Controls.Add(this.lbl_Activityfor);
            this.grpBox1.Controls.Add(this.txt_Subject);
            this.grpBox1.Controls.Add(this.cmb_endtime);
            this.grpBox1.Controls.Add(this.cmb_starttime);
            this.grpBox1.Controls.Add(this.dateTimePicker_end);
            this.grpBox1.Controls.Add(this.dateTimePicker_start);
            this.grpBox1.Controls.Add(this.lbl_EndTime);
            this.grpBox1.Controls.Add(this.lbl_starttime);
            this.grpBox1.Controls.Add(this.lbl_Subject);
            this.grpBox1.Location = new System.Drawing.Point(14, 19);
            this.grpBox1.Name = "grpBox1";
            this.grpBox1.Size = new System.Drawing.Size(320, 161);
            this.grpBox1.TabIndex = 46;
            this.grpBox1.TabStop = false;
            // 
            // txt_Location
            // 
            this.txt_Location.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Location.Location = new System.Drawing.Point(87, 124);
            this.txt_Location.Name = "txt_Location";
            this.txt_Location.Size = new System.Drawing.Size(219, 20);
            this.txt_Location.TabIndex = 56;
            // 
            // lbl_Location
            // 
            this.lbl_Location.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Location.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Location.Location = new System.Drawing.Point(6, 127);
            this.lbl_Location.Name = "lbl_Location";
            this.lbl_Location.Size = new System.Drawing.Size(75, 13);
            this.lbl_Location.TabIndex = 55;
            this.lbl_Location.Text = "Location";
            this.lbl_Location.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // rdb_Task
            // 
            this.rdb_Task.AutoSize = true;
            this.rdb_Task.Location = new System.Drawing.Point(194, 49);
            this.rdb_Task.Name = "rdb_Task";
            this.rdb_Task.Size = new System.Drawing.Size(49, 17);
            this.rdb_Task.TabIndex = 35;
            this.rdb_Task.TabStop = true;
            this.rdb_Task.Text = "Task";
            this.rdb_Task.UseVisualStyleBackColor = true;
            this.rdb_Task.CheckedChanged += new System.EventHandler(this.rdb_Task_CheckedChanged);
            // 
            // rdb_Calendar
            // 
            this.rdb_Calendar.AutoSize = true;
            this.rdb_Calendar.Location = new System.Drawing.Point(87, 49);
            this.rdb_Calendar.Name = "rdb_Calendar";
            this.rdb_Calendar.Size = new System.Drawing.Size(67, 17);
            this.rdb_Calendar.TabIndex = 34;
            this.rdb_Calendar.TabStop = true;
            this.rdb_Calendar.Text = "Calendar";
            this.rdb_Calendar.UseVisualStyleBackColor = true;
            this.rdb_Calendar.CheckedChanged += new System.EventHandler(this.rdb_Calendar_CheckedChanged);
            // 
            // lbl_Activityfor
            // 
            this.lbl_Activityfor.Location = new System.Drawing.Point(6, 49);
            this.lbl_Activityfor.Name = "lbl_Activityfor";
            this.lbl_Activityfor.Size = new System.Drawing.Size(75, 13);
            this.lbl_Activityfor.TabIndex = 33;
            this.lbl_Activityfor.Text = "Activity for";
            this.lbl_Activityfor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_Subject
            // 
            this.txt_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Subject.Location = new System.Drawing.Point(87, 23);
            this.txt_Subject.Name = "txt_Subject";
            this.txt_Subject.Size = new System.Drawing.Size(218, 20);
            this.txt_Subject.TabIndex = 26;
            // 
            // cmb_endtime
            // 
            this.cmb_endtime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_endtime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmb_endtime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmb_endtime.FormattingEnabled = true;
            this.cmb_endtime.Location = new System.Drawing.Point(194, 98);
            this.cmb_endtime.Name = "cmb_endtime";
            this.cmb_endtime.Size = new System.Drawing.Size(75, 21);
            this.cmb_endtime.TabIndex = 21;
            // 
            // cmb_starttime
            // 
            this.cmb_starttime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_starttime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmb_starttime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmb_starttime.FormattingEnabled = true;
            this.cmb_starttime.Location = new System.Drawing.Point(194, 72);
            this.cmb_starttime.Name = "cmb_starttime";
            this.cmb_starttime.Size = new System.Drawing.Size(75, 21);
            this.cmb_starttime.TabIndex = 19;
            this.cmb_starttime.SelectedIndexChanged += new System.EventHandler(this.cmb_starttime_SelectedIndexChanged);
            // 
            // dateTimePicker_end
            // 
            this.dateTimePicker_end.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_end.Location = new System.Drawing.Point(87, 98);
            this.dateTimePicker_end.Name = "dateTimePicker_end";
            this.dateTimePicker_end.Size = new System.Drawing.Size(94, 20);
            this.dateTimePicker_end.TabIndex = 20;
            this.dateTimePicker_end.ValueChanged += new System.EventHandler(this.dateTimePicker_end_ValueChanged);
            // 
            // dateTimePicker_start
            // 
            this.dateTimePicker_start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_start.Location = new System.Drawing.Point(87, 72);
            this.dateTimePicker_start.Name = "dateTimePicker_start";
            this.dateTimePicker_start.Size = new System.Drawing.Size(94, 20);
            this.dateTimePicker_start.TabIndex = 18;
            this.dateTimePicker_start.ValueChanged += new System.EventHandler(this.dateTimePicker_start_ValueChanged);
            // 
            // lbl_EndTime
            // 
            this.lbl_EndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_EndTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_EndTime.Location = new System.Drawing.Point(6, 101);
            this.lbl_EndTime.Name = "lbl_EndTime";
            this.lbl_EndTime.Size = new System.Drawing.Size(75, 13);
            this.lbl_EndTime.TabIndex = 23;
            this.lbl_EndTime.Text = "End Time";
            this.lbl_EndTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_starttime
            // 
            this.lbl_starttime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_starttime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_starttime.Location = new System.Drawing.Point(6, 75);
            this.lbl_starttime.Name = "lbl_starttime";
            this.lbl_starttime.Size = new System.Drawing.Size(75, 13);
            this.lbl_starttime.TabIndex = 22;
            this.lbl_starttime.Text = "Start Time";
            this.lbl_starttime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Subject
            // 
            this.lbl_Subject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Subject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Subject.Location = new System.Drawing.Point(6, 23);
            this.lbl_Subject.Name = "lbl_Subject";
            this.lbl_Subject.Size = new System.Drawing.Size(75, 13);
            this.lbl_Subject.TabIndex = 16;
            this.lbl_Subject.Text = "Subject";
            this.lbl_Subject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmb_options
            // 
            this.cmb_options.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_options.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_options.FormattingEnabled = true;
            this.cmb_options.Location = new System.Drawing.Point(111, 60);
            this.cmb_options.Name = "cmb_options";
            this.cmb_options.Size = new System.Drawing.Size(259, 21);
            this.cmb_options.TabIndex = 40;
            this.cmb_options.SelectedIndexChanged += new System.EventHandler(this.cmb_options_SelectedIndexChanged);
            // 
            // lbl_Outcomes
            // 
            this.lbl_Outcomes.AutoSize = true;
            this.lbl_Outcomes.Location = new System.Drawing.Point(3, 64);
            this.lbl_Outcomes.Name = "lbl_Outcomes";
            this.lbl_Outcomes.Size = new System.Drawing.Size(101, 13);
            this.lbl_Outcomes.TabIndex = 39;
            this.lbl_Outcomes.Text = "Standard Outcomes";
            // 
            // panel_MsgOptions
            // 
            this.panel_MsgOptions.Controls.Add(this.rdb_No_LeftMsg);
            this.panel_MsgOptions.Controls.Add(this.rdb_LeftMsg);
            this.panel_MsgOptions.Enabled = false;
            this.panel_MsgOptions.Location = new System.Drawing.Point(3, 33);
            this.panel_MsgOptions.Name = "panel_MsgOptions";
            this.panel_MsgOptions.Size = new System.Drawing.Size(239, 24);
            this.panel_MsgOptions.TabIndex = 35;
            // 
            // rdb_No_LeftMsg
            // 
            this.rdb_No_LeftMsg.AutoSize = true;
            this.rdb_No_LeftMsg.Location = new System.Drawing.Point(109, 3);
            this.rdb_No_LeftMsg.Name = "rdb_No_LeftMsg";
            this.rdb_No_LeftMsg.Size = new System.Drawing.Size(106, 17);
            this.rdb_No_LeftMsg.TabIndex = 33;
            this.rdb_No_LeftMsg.TabStop = true;
            this.rdb_No_LeftMsg.Text = "No Message Left";
            this.rdb_No_LeftMsg.UseVisualStyleBackColor = true;
            // 
            // rdb_LeftMsg
            // 
            this.rdb_LeftMsg.AutoSize = true;
            this.rdb_LeftMsg.Location = new System.Drawing.Point(3, 3);
            this.rdb_LeftMsg.Name = "rdb_LeftMsg";
            this.rdb_LeftMsg.Size = new System.Drawing.Size(89, 17);
            this.rdb_LeftMsg.TabIndex = 32;
            this.rdb_LeftMsg.TabStop = true;
            this.rdb_LeftMsg.Text = "Left Message";
            this.rdb_LeftMsg.UseVisualStyleBackColor = true;
            // 
            // tab_AdditonalOutcomes
            // 
            this.tab_AdditonalOutcomes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_AdditonalOutcomes.Controls.Add(this.chk_UpdateOppurtunity);
            this.tab_AdditonalOutcomes.Controls.Add(this.grpbox_LinkedOppurtunity);
            this.tab_AdditonalOutcomes.Controls.Add(this.chk_FactFinding);
            this.tab_AdditonalOutcomes.Controls.Add(this.grpbox_FactFinding);
            this.tab_AdditonalOutcomes.Controls.Add(this.groupBox1);
            this.tab_AdditonalOutcomes.Location = new System.Drawing.Point(104, 4);
            this.tab_AdditonalOutcomes.Name = "tab_AdditonalOutcomes";
            this.tab_AdditonalOutcomes.Size = new System.Drawing.Size(681, 302);
            this.tab_AdditonalOutcomes.TabIndex = 0;
            this.tab_AdditonalOutcomes.Text = "Addtional Outcomes";
            // 
            // chk_UpdateOppurtunity
            // 
            this.chk_UpdateOppurtunity.AutoSize = true;
            this.chk_UpdateOppurtunity.Location = new System.Drawing.Point(353, 6);
            this.chk_UpdateOppurtunity.Name = "chk_UpdateOppurtunity";
            this.chk_UpdateOppurtunity.Size = new System.Drawing.Size(153, 17);
            this.chk_UpdateOppurtunity.TabIndex = 20;
            this.chk_UpdateOppurtunity.Text = "Update Linked Opportunity";
            this.chk_UpdateOppurtunity.UseVisualStyleBackColor = true;
            this.chk_UpdateOppurtunity.CheckedChanged += new System.EventHandler(this.chk_UpdateOppurtunity_CheckedChanged);
            this.chk_UpdateOppurtunity.EnabledChanged += new System.EventHandler(this.chk_UpdateOppurtunity_EnabledChanged);
            // 
            // grpbox_LinkedOppurtunity
            // 
            this.grpbox_LinkedOppurtunity.Controls.Add(this.txt_opportunity);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_opportunity_prob);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.dt_Oppurtunity_Estclose);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.cmb_OpportunityStage);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_ChangeStage);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.txt_Oppurtunity_SellAmnt);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_SellAmnt);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_Stage_Value);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_Name_Value);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.txt_Oppurtunity_PotRevenue);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_EstRevenue);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_PotRevenue);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_Stage);
            this.grpbox_LinkedOppurtunity.Controls.Add(this.lbl_Oppurtunity_Name);
            this.grpbox_LinkedOppurtunity.Location = new System.Drawing.Point(353, 21);
            this.grpbox_LinkedOppurtunity.Name = "grpbox_LinkedOppurtunity";
            this.grpbox_LinkedOppurtunity.Size = new System.Drawing.Size(298, 182);
            this.grpbox_LinkedOppurtunity.TabIndex = 21;
            this.grpbox_LinkedOppurtunity.TabStop = false;
            // 
            // txt_opportunity
            // 
            this.txt_opportunity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_opportunity.Location = new System.Drawing.Point(139, 153);
            this.txt_opportunity.Name = "txt_opportunity";
            this.txt_opportunity.Size = new System.Drawing.Size(140, 20);
            this.txt_opportunity.TabIndex = 28;
            this.txt_opportunity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Numeric_KeyPress);
            // 
            // lbl_opportunity_prob
            // 
            this.lbl_opportunity_prob.Location = new System.Drawing.Point(6, 153);
            this.lbl_opportunity_prob.Name = "lbl_opportunity_prob";
            this.lbl_opportunity_prob.Size = new System.Drawing.Size(123, 13);
            this.lbl_opportunity_prob.TabIndex = 27;
            this.lbl_opportunity_prob.Text = "Close Probability(%)";
            this.lbl_opportunity_prob.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dt_Oppurtunity_Estclose
            // 
            this.dt_Oppurtunity_Estclose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dt_Oppurtunity_Estclose.CustomFormat = "M/d/yyyy";
            this.dt_Oppurtunity_Estclose.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_Oppurtunity_Estclose.Location = new System.Drawing.Point(139, 107);
            this.dt_Oppurtunity_Estclose.Name = "dt_Oppurtunity_Estclose";
            this.dt_Oppurtunity_Estclose.Size = new System.Drawing.Size(140, 20);
            this.dt_Oppurtunity_Estclose.TabIndex = 26;
            // 
            // cmb_OpportunityStage
            // 
            this.cmb_OpportunityStage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_OpportunityStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_OpportunityStage.FormattingEnabled = true;
            this.cmb_OpportunityStage.Location = new System.Drawing.Point(139, 56);
            this.cmb_OpportunityStage.Margin = new System.Windows.Forms.Padding(0);
            this.cmb_OpportunityStage.Name = "cmb_OpportunityStage";
            this.cmb_OpportunityStage.Size = new System.Drawing.Size(140, 21);
            this.cmb_OpportunityStage.TabIndex = 25;
            // 
            // lbl_Oppurtunity_ChangeStage
            // 
            this.lbl_Oppurtunity_ChangeStage.Location = new System.Drawing.Point(6, 59);
            this.lbl_Oppurtunity_ChangeStage.Name = "lbl_Oppurtunity_ChangeStage";
            this.lbl_Oppurtunity_ChangeStage.Size = new System.Drawing.Size(123, 13);
            this.lbl_Oppurtunity_ChangeStage.TabIndex = 24;
            this.lbl_Oppurtunity_ChangeStage.Text = "Change Stage to";
            this.lbl_Oppurtunity_ChangeStage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_Oppurtunity_SellAmnt
            // 
            this.txt_Oppurtunity_SellAmnt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Oppurtunity_SellAmnt.Location = new System.Drawing.Point(139, 130);
            this.txt_Oppurtunity_SellAmnt.Name = "txt_Oppurtunity_SellAmnt";
            this.txt_Oppurtunity_SellAmnt.Size = new System.Drawing.Size(140, 20);
            this.txt_Oppurtunity_SellAmnt.TabIndex = 21;
            this.txt_Oppurtunity_SellAmnt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Numeric_KeyPress);
            // 
            // lbl_Oppurtunity_SellAmnt
            // 
            this.lbl_Oppurtunity_SellAmnt.Location = new System.Drawing.Point(6, 130);
            this.lbl_Oppurtunity_SellAmnt.Name = "lbl_Oppurtunity_SellAmnt";
            this.lbl_Oppurtunity_SellAmnt.Size = new System.Drawing.Size(123, 13);
            this.lbl_Oppurtunity_SellAmnt.TabIndex = 20;
            this.lbl_Oppurtunity_SellAmnt.Text = "Actual Sale Amount";
            this.lbl_Oppurtunity_SellAmnt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Oppurtunity_Stage_Value
            // 
            this.lbl_Oppurtunity_Stage_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Oppurtunity_Stage_Value.AutoSize = true;
            this.lbl_Oppurtunity_Stage_Value.Location = new System.Drawing.Point(139, 38);
            this.lbl_Oppurtunity_Stage_Value.Name = "lbl_Oppurtunity_Stage_Value";
            this.lbl_Oppurtunity_Stage_Value.Size = new System.Drawing.Size(35, 13);
            this.lbl_Oppurtunity_Stage_Value.TabIndex = 19;
            this.lbl_Oppurtunity_Stage_Value.Text = "Stage";
            // 
            // lbl_Oppurtunity_Name_Value
            // 
            this.lbl_Oppurtunity_Name_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Oppurtunity_Name_Value.AutoSize = true;
            this.lbl_Oppurtunity_Name_Value.Location = new System.Drawing.Point(139, 15);
            this.lbl_Oppurtunity_Name_Value.Name = "lbl_Oppurtunity_Name_Value";
            this.lbl_Oppurtunity_Name_Value.Size = new System.Drawing.Size(61, 13);
            this.lbl_Oppurtunity_Name_Value.TabIndex = 18;
            this.lbl_Oppurtunity_Name_Value.Text = "Oppurtunity";
            // 
            // txt_Oppurtunity_PotRevenue
            // 
            this.txt_Oppurtunity_PotRevenue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Oppurtunity_PotRevenue.Location = new System.Drawing.Point(139, 84);
            this.txt_Oppurtunity_PotRevenue.Name = "txt_Oppurtunity_PotRevenue";
            this.txt_Oppurtunity_PotRevenue.Size = new System.Drawing.Size(140, 20);
            this.txt_Oppurtunity_PotRevenue.TabIndex = 16;
            this.txt_Oppurtunity_PotRevenue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Numeric_KeyPress);
            // 
            // lbl_Oppurtunity_EstRevenue
            // 
            this.lbl_Oppurtunity_EstRevenue.Location = new System.Drawing.Point(6, 107);
            this.lbl_Oppurtunity_EstRevenue.Name = "lbl_Oppurtunity_EstRevenue";
            this.lbl_Oppurtunity_EstRevenue.Size = new System.Drawing.Size(123, 13);
            this.lbl_Oppurtunity_EstRevenue.TabIndex = 13;
            this.lbl_Oppurtunity_EstRevenue.Text = "Est. Close";
            this.lbl_Oppurtunity_EstRevenue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Oppurtunity_PotRevenue
            // 
            this.lbl_Oppurtunity_PotRevenue.Location = new System.Drawing.Point(9, 84);
            this.lbl_Oppurtunity_PotRevenue.Name = "lbl_Oppurtunity_PotRevenue";
            this.lbl_Oppurtunity_PotRevenue.Size = new System.Drawing.Size(120, 13);
            this.lbl_Oppurtunity_PotRevenue.TabIndex = 12;
            this.lbl_Oppurtunity_PotRevenue.Text = "Potential Revenue";
            this.lbl_Oppurtunity_PotRevenue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Oppurtunity_Stage
            // 
            this.lbl_Oppurtunity_Stage.Location = new System.Drawing.Point(6, 38);
            this.lbl_Oppurtunity_Stage.Name = "lbl_Oppurtunity_Stage";
            this.lbl_Oppurtunity_Stage.Size = new System.Drawing.Size(123, 13);
            this.lbl_Oppurtunity_Stage.TabIndex = 11;
            this.lbl_Oppurtunity_Stage.Text = "Current Stage";
            this.lbl_Oppurtunity_Stage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Oppurtunity_Name
            // 
            this.lbl_Oppurtunity_Name.Location = new System.Drawing.Point(6, 15);
            this.lbl_Oppurtunity_Name.Name = "lbl_Oppurtunity_Name";
            this.lbl_Oppurtunity_Name.Size = new System.Drawing.Size(123, 13);
            this.lbl_Oppurtunity_Name.TabIndex = 10;
            this.lbl_Oppurtunity_Name.Text = "Oppurtunity Name";
            this.lbl_Oppurtunity_Name.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chk_FactFinding
            // 
            this.chk_FactFinding.AutoSize = true;
            this.chk_FactFinding.Location = new System.Drawing.Point(138, 6);
            this.chk_FactFinding.Name = "chk_FactFinding";
            this.chk_FactFinding.Size = new System.Drawing.Size(130, 17);
            this.chk_FactFinding.TabIndex = 18;
            this.chk_FactFinding.Text = "Fact Finding Interview";
            this.chk_FactFinding.UseVisualStyleBackColor = true;
            this.chk_FactFinding.CheckedChanged += new System.EventHandler(this.chk_FactFinding_CheckedChanged);
            // 
            // grpbox_FactFinding
            // 
            this.grpbox_FactFinding.Controls.Add(this.dt_FactFinding_DOB);
            this.grpbox_FactFinding.Controls.Add(this.txt_FactFinding_LName);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_LName);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_SpouseInfo);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_Dob);
            this.grpbox_FactFinding.Controls.Add(this.txt_FactFinding_Income);
            this.grpbox_FactFinding.Controls.Add(this.txt_FactFinding_Greeting);
            this.grpbox_FactFinding.Controls.Add(this.txt_FactFinding_FName);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_Income);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_Greeting);
            this.grpbox_FactFinding.Controls.Add(this.lbl_FactFinding_FName);
            this.grpbox_FactFinding.Location = new System.Drawing.Point(138, 21);
            this.grpbox_FactFinding.Name = "grpbox_FactFinding";
            this.grpbox_FactFinding.Size = new System.Drawing.Size(209, 170);
            this.grpbox_FactFinding.TabIndex = 19;
            this.grpbox_FactFinding.TabStop = false;
            // 
            // dt_FactFinding_DOB
            // 
            this.dt_FactFinding_DOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dt_FactFinding_DOB.CustomFormat = "MMM dd, yyyy";
            this.dt_FactFinding_DOB.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_FactFinding_DOB.Location = new System.Drawing.Point(89, 144);
            this.dt_FactFinding_DOB.Name = "dt_FactFinding_DOB";
            this.dt_FactFinding_DOB.Size = new System.Drawing.Size(106, 20);
            this.dt_FactFinding_DOB.TabIndex = 24;
            // 
            // txt_FactFinding_LName
            // 
            this.txt_FactFinding_LName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FactFinding_LName.Location = new System.Drawing.Point(89, 66);
            this.txt_FactFinding_LName.Name = "txt_FactFinding_LName";
            this.txt_FactFinding_LName.Size = new System.Drawing.Size(106, 20);
            this.txt_FactFinding_LName.TabIndex = 1;
            // 
            // lbl_FactFinding_LName
            // 
            this.lbl_FactFinding_LName.Location = new System.Drawing.Point(6, 69);
            this.lbl_FactFinding_LName.Name = "lbl_FactFinding_LName";
            this.lbl_FactFinding_LName.Size = new System.Drawing.Size(76, 13);
            this.lbl_FactFinding_LName.TabIndex = 23;
            this.lbl_FactFinding_LName.Text = "Last Name";
            this.lbl_FactFinding_LName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_FactFinding_SpouseInfo
            // 
            this.lbl_FactFinding_SpouseInfo.AutoSize = true;
            this.lbl_FactFinding_SpouseInfo.Location = new System.Drawing.Point(9, 17);
            this.lbl_FactFinding_SpouseInfo.Name = "lbl_FactFinding_SpouseInfo";
            this.lbl_FactFinding_SpouseInfo.Size = new System.Drawing.Size(98, 13);
            this.lbl_FactFinding_SpouseInfo.TabIndex = 22;
            this.lbl_FactFinding_SpouseInfo.Text = "Spouse Information";
            // 
            // lbl_FactFinding_Dob
            // 
            this.lbl_FactFinding_Dob.Location = new System.Drawing.Point(9, 147);
            this.lbl_FactFinding_Dob.Name = "lbl_FactFinding_Dob";
            this.lbl_FactFinding_Dob.Size = new System.Drawing.Size(73, 13);
            this.lbl_FactFinding_Dob.TabIndex = 18;
            this.lbl_FactFinding_Dob.Text = "Birth Date";
            this.lbl_FactFinding_Dob.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_FactFinding_Income
            // 
            this.txt_FactFinding_Income.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FactFinding_Income.Location = new System.Drawing.Point(89, 118);
            this.txt_FactFinding_Income.Name = "txt_FactFinding_Income";
            this.txt_FactFinding_Income.Size = new System.Drawing.Size(106, 20);
            this.txt_FactFinding_Income.TabIndex = 3;
            // 
            // txt_FactFinding_Greeting
            // 
            this.txt_FactFinding_Greeting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FactFinding_Greeting.Location = new System.Drawing.Point(89, 92);
            this.txt_FactFinding_Greeting.Name = "txt_FactFinding_Greeting";
            this.txt_FactFinding_Greeting.Size = new System.Drawing.Size(106, 20);
            this.txt_FactFinding_Greeting.TabIndex = 2;
            // 
            // txt_FactFinding_FName
            // 
            this.txt_FactFinding_FName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FactFinding_FName.Location = new System.Drawing.Point(89, 40);
            this.txt_FactFinding_FName.Name = "txt_FactFinding_FName";
            this.txt_FactFinding_FName.Size = new System.Drawing.Size(106, 20);
            this.txt_FactFinding_FName.TabIndex = 0;
            // 
            // lbl_FactFinding_Income
            // 
            this.lbl_FactFinding_Income.Location = new System.Drawing.Point(9, 121);
            this.lbl_FactFinding_Income.Name = "lbl_FactFinding_Income";
            this.lbl_FactFinding_Income.Size = new System.Drawing.Size(73, 13);
            this.lbl_FactFinding_Income.TabIndex = 13;
            this.lbl_FactFinding_Income.Text = "Income";
            this.lbl_FactFinding_Income.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_FactFinding_Greeting
            // 
            this.lbl_FactFinding_Greeting.Location = new System.Drawing.Point(9, 95);
            this.lbl_FactFinding_Greeting.Name = "lbl_FactFinding_Greeting";
            this.lbl_FactFinding_Greeting.Size = new System.Drawing.Size(73, 13);
            this.lbl_FactFinding_Greeting.TabIndex = 12;
            this.lbl_FactFinding_Greeting.Text = "Greeting";
            this.lbl_FactFinding_Greeting.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_FactFinding_FName
            // 
            this.lbl_FactFinding_FName.Location = new System.Drawing.Point(6, 43);
            this.lbl_FactFinding_FName.Name = "lbl_FactFinding_FName";
            this.lbl_FactFinding_FName.Size = new System.Drawing.Size(76, 13);
            this.lbl_FactFinding_FName.TabIndex = 10;
            this.lbl_FactFinding_FName.Text = "First Name";
            this.lbl_FactFinding_FName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chk_ClosingInterview);
            this.groupBox1.Controls.Add(this.chk_CaseOpened);
            this.groupBox1.Controls.Add(this.chk_RejectProspect);
            this.groupBox1.Controls.Add(this.chk_CaseClosed);
            this.groupBox1.Controls.Add(this.chk_Inactivate);
            this.groupBox1.Location = new System.Drawing.Point(3, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(129, 170);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Outcomes";
            // 
            // chk_ClosingInterview
            // 
            this.chk_ClosingInterview.AutoSize = true;
            this.chk_ClosingInterview.Location = new System.Drawing.Point(6, 64);
            this.chk_ClosingInterview.Name = "chk_ClosingInterview";
            this.chk_ClosingInterview.Size = new System.Drawing.Size(106, 17);
            this.chk_ClosingInterview.TabIndex = 4;
            this.chk_ClosingInterview.Text = "Closing Interview";
            this.chk_ClosingInterview.UseVisualStyleBackColor = true;
            this.chk_ClosingInterview.CheckedChanged += new System.EventHandler(this.chk_ClosingInterview_CheckedChanged);
            // 
            // chk_CaseOpened
            // 
            this.chk_CaseOpened.AutoSize = true;
            this.chk_CaseOpened.Location = new System.Drawing.Point(6, 18);
            this.chk_CaseOpened.Name = "chk_CaseOpened";
            this.chk_CaseOpened.Size = new System.Drawing.Size(91, 17);
            this.chk_CaseOpened.TabIndex = 2;
            this.chk_CaseOpened.Text = "Case Opened";
            this.chk_CaseOpened.UseVisualStyleBackColor = true;
            // 
            // chk_RejectProspect
            // 
            this.chk_RejectProspect.AutoSize = true;
            this.chk_RejectProspect.Location = new System.Drawing.Point(6, 87);
            this.chk_RejectProspect.Name = "chk_RejectProspect";
            this.chk_RejectProspect.Size = new System.Drawing.Size(102, 17);
            this.chk_RejectProspect.TabIndex = 7;
            this.chk_RejectProspect.Text = "Reject Prospect";
            this.chk_RejectProspect.UseVisualStyleBackColor = true;
            this.chk_RejectProspect.CheckedChanged += new System.EventHandler(this.chk_RejectProspect_CheckedChanged);
            // 
            // chk_CaseClosed
            // 
            this.chk_CaseClosed.AutoSize = true;
            this.chk_CaseClosed.Location = new System.Drawing.Point(6, 41);
            this.chk_CaseClosed.Name = "chk_CaseClosed";
            this.chk_CaseClosed.Size = new System.Drawing.Size(85, 17);
            this.chk_CaseClosed.TabIndex = 3;
            this.chk_CaseClosed.Text = "Case Closed";
            this.chk_CaseClosed.UseVisualStyleBackColor = true;
            // 
            // chk_Inactivate
            // 
            this.chk_Inactivate.AutoSize = true;
            this.chk_Inactivate.Location = new System.Drawing.Point(6, 110);
            this.chk_Inactivate.Name = "chk_Inactivate";
            this.chk_Inactivate.Size = new System.Drawing.Size(73, 17);
            this.chk_Inactivate.TabIndex = 8;
            this.chk_Inactivate.Text = "Inactivate";
            this.chk_Inactivate.UseVisualStyleBackColor = true;
            this.chk_Inactivate.CheckedChanged += new System.EventHandler(this.chk_Inactivate_CheckedChanged);
            // 
            // tab_Referral
            // 
            this.tab_Referral.BackColor = System.Drawing.SystemColors.Control;
            this.tab_Referral.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_Referral.Controls.Add(this.grv_Referrals);
            this.tab_Referral.Controls.Add(this.grpbox_AddReferral);
            this.tab_Referral.Location = new System.Drawing.Point(104, 4);
            this.tab_Referral.Name = "tab_Referral";
            this.tab_Referral.Size = new System.Drawing.Size(681, 302);
            this.tab_Referral.TabIndex = 2;
            this.tab_Referral.Text = "Referrals";
            // 
            // grv_Referrals
            // 
            this.grv_Referrals.AllowUserToAddRows = false;
            this.grv_Referrals.AllowUserToDeleteRows = false;
            this.grv_Referrals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grv_Referrals.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_Referrals.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Referrals.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Referrals.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Referrals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grv_Referrals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grv_Referrals.DefaultCellStyle = dataGridViewCellStyle9;
            this.grv_Referrals.EnableHeadersVisualStyles = false;
            this.grv_Referrals.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Referrals.Location = new System.Drawing.Point(10, 35);
            this.grv_Referrals.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Referrals.MultiSelect = false;
            this.grv_Referrals.Name = "grv_Referrals";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Referrals.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.grv_Referrals.RowHeadersVisible = false;
            this.grv_Referrals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Referrals.Size = new System.Drawing.Size(650, 205);
            this.grv_Referrals.TabIndex = 42;
            // 
            // grpbox_AddReferral
            // 
            this.grpbox_AddReferral.Controls.Add(this.lbl_Referrals);
            this.grpbox_AddReferral.Controls.Add(this.toolStrip_Referral);
            this.grpbox_AddReferral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpbox_AddReferral.Location = new System.Drawing.Point(0, 0);
            this.grpbox_AddReferral.Name = "grpbox_AddReferral";
            this.grpbox_AddReferral.Size = new System.Drawing.Size(677, 298);
            this.grpbox_AddReferral.TabIndex = 23;
            this.grpbox_AddReferral.TabStop = false;
            // 
            // lbl_Referrals
            // 
            this.lbl_Referrals.AutoSize = true;
            this.lbl_Referrals.Location = new System.Drawing.Point(10, 13);
            this.lbl_Referrals.Name = "lbl_Referrals";
            this.lbl_Referrals.Size = new System.Drawing.Size(49, 13);
            this.lbl_Referrals.TabIndex = 44;
            this.lbl_Referrals.Text = "Referrals";
            // 
            // toolStrip_Referral
            // 
            this.toolStrip_Referral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip_Referral.AutoSize = false;
            this.toolStrip_Referral.CanOverflow = false;
            this.toolStrip_Referral.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Referral.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip_Referral.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Referral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_AddReferral,
            this.btn_DelReferral});
            this.toolStrip_Referral.Location = new System.Drawing.Point(617, 13);
            this.toolStrip_Referral.Name = "toolStrip_Referral";
            this.toolStrip_Referral.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_Referral.Size = new System.Drawing.Size(47, 22);
            this.toolStrip_Referral.TabIndex = 43;
            this.toolStrip_Referral.Text = "toolStrip2";
            // 
            // btn_AddReferral
            // 
            this.btn_AddReferral.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_AddReferral.Image = ((System.Drawing.Image)(resources.GetObject("btn_AddReferral.Image")));
            this.btn_AddReferral.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_AddReferral.Name = "btn_AddReferral";
            this.btn_AddReferral.Size = new System.Drawing.Size(23, 19);
            this.btn_AddReferral.ToolTipText = "Add Referral";
            this.btn_AddReferral.Click += new System.EventHandler(this.btn_AddReferral_Click);
            // 
            // btn_DelReferral
            // 
            this.btn_DelReferral.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_DelReferral.Image = ((System.Drawing.Image)(resources.GetObject("btn_DelReferral.Image")));
            this.btn_DelReferral.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_DelReferral.Name = "btn_DelReferral";
            this.btn_DelReferral.Size = new System.Drawing.Size(23, 19);
            this.btn_DelReferral.ToolTipText = "Remove Referral";
            this.btn_DelReferral.Click += new System.EventHandler(this.btn_DelReferral_Click);
            // 
            // tab_Activities
            // 
            this.tab_Activities.BackColor = System.Drawing.SystemColors.Control;
            this.tab_Activities.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_Activities.Controls.Add(this.label1);
            this.tab_Activities.Controls.Add(this.grv_Activities);
            this.tab_Activities.Controls.Add(this.toolStrip_Activities);
            this.tab_Activities.Location = new System.Drawing.Point(104, 4);
            this.tab_Activities.Name = "tab_Activities";
            this.tab_Activities.Size = new System.Drawing.Size(681, 302);
            this.tab_Activities.TabIndex = 3;
            this.tab_Activities.Text = "Activities";
            this.tab_Activities.Enter += new System.EventHandler(this.tab_Activities_Enter);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(203)))), ((int)(((byte)(232)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(17, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(646, 24);
            this.label1.TabIndex = 40;
            this.label1.Text = "Activities";
            // 
            // grv_Activities
            // 
            this.grv_Activities.AllowUserToAddRows = false;
            this.grv_Activities.AllowUserToDeleteRows = false;
            this.grv_Activities.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grv_Activities.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grv_Activities.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grv_Activities.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(211)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Activities.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.grv_Activities.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grv_Activities.DefaultCellStyle = dataGridViewCellStyle12;
            this.grv_Activities.EnableHeadersVisualStyles = false;
            this.grv_Activities.GridColor = System.Drawing.SystemColors.Window;
            this.grv_Activities.Location = new System.Drawing.Point(17, 57);
            this.grv_Activities.Margin = new System.Windows.Forms.Padding(0);
            this.grv_Activities.MultiSelect = false;
            this.grv_Activities.Name = "grv_Activities";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grv_Activities.RowHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.grv_Activities.RowHeadersVisible = false;
            this.grv_Activities.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grv_Activities.Size = new System.Drawing.Size(646, 143);
            this.grv_Activities.TabIndex = 39;
            // 
            // toolStrip_Activities
            // 
            this.toolStrip_Activities.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip_Activities.AutoSize = false;
            this.toolStrip_Activities.CanOverflow = false;
            this.toolStrip_Activities.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Activities.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip_Activities.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Activities.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_AddActivity,
            this.btn_DeleteActivity});
            this.toolStrip_Activities.Location = new System.Drawing.Point(617, 35);
            this.toolStrip_Activities.Name = "toolStrip_Activities";
            this.toolStrip_Activities.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_Activities.Size = new System.Drawing.Size(49, 22);
            this.toolStrip_Activities.TabIndex = 41;
            this.toolStrip_Activities.Text = "toolStrip2";
            // 
            // btn_AddActivity
            // 
            this.btn_AddActivity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_AddActivity.Image = ((System.Drawing.Image)(resources.GetObject("btn_AddActivity.Image")));
            this.btn_AddActivity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_AddActivity.Name = "btn_AddActivity";
            this.btn_AddActivity.Size = new System.Drawing.Size(23, 19);
            this.btn_AddActivity.ToolTipText = "Add Activities";
            this.btn_AddActivity.Click += new System.EventHandler(this.btn_AddActivity_Click);
            // 
            // btn_DeleteActivity
            // 
            this.btn_DeleteActivity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_DeleteActivity.Image = ((System.Drawing.Image)(resources.GetObject("btn_DeleteActivity.Image")));
            this.btn_DeleteActivity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_DeleteActivity.Name = "btn_DeleteActivity";
            this.btn_DeleteActivity.Size = new System.Drawing.Size(23, 19);
            this.btn_DeleteActivity.ToolTipText = "Remove Activities";
            this.btn_DeleteActivity.Click += new System.EventHandler(this.btn_DeleteActivity_Click);
            // 
            // btn_Previous
            // 
            this.btn_Previous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Previous.Location = new System.Drawing.Point(579, 353);
            this.btn_Previous.Name = "btn_Previous";
            this.btn_Previous.Size = new System.Drawing.Size(75, 23);
            this.btn_Previous.TabIndex = 1;
            this.btn_Previous.Text = "<< Previous";
            this.btn_Previous.UseVisualStyleBackColor = true;
            this.btn_Previous.Click += new System.EventHandler(this.btn_Previous_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Next.Location = new System.Drawing.Point(661, 353);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Next.TabIndex = 2;
            this.btn_Next.Text = "Next >>";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Finish
            // 
            this.btn_Finish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Finish.Location = new System.Drawing.Point(743, 353);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 3;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // Form_ActivityOutcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(826, 378);
            this.Controls.Add(this.btn_Finish);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Previous);
            this.Controls.Add(this.grpBox_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ActivityOutcome";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_ActivityOutcome";
            this.Load += new System.EventHandler(this.Form_ActivityOutcome_Load);
            this.Shown += new System.EventHandler(this.Form_ActivityOutcome_Shown);
            this.grpBox_Main.ResumeLayout(false);
            this.tabControl_Outcome.ResumeLayout(false);
            this.tab_Detail.ResumeLayout(false);
            this.tab_Detail.PerformLayout();
            this.panel_notes.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tab_Outcomes.ResumeLayout(false);
            this.tab_Outcomes.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpBox_ActivityDetails.ResumeLayout(false);
            this.grpBox_ActivityDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grv_Participants)).EndInit();
            this.grpBox1.ResumeLayout(false);
            this.grpBox1.PerformLayout();
            this.panel_MsgOptions.ResumeLayout(false);
            this.panel_MsgOptions.PerformLayout();
            this.tab_AdditonalOutcomes.ResumeLayout(false);
            this.tab_AdditonalOutcomes.PerformLayout();
            this.grpbox_LinkedOppurtunity.ResumeLayout(false);
            this.grpbox_LinkedOppurtunity.PerformLayout();
            this.grpbox_FactFinding.ResumeLayout(false);
            this.grpbox_FactFinding.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab_Referral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_Referrals)).EndInit();
            this.grpbox_AddReferral.ResumeLayout(false);
            this.grpbox_AddReferral.PerformLayout();
            this.toolStrip_Referral.ResumeLayout(false);
            this.toolStrip_Referral.PerformLayout();
            this.tab_Activities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grv_Activities)).EndInit();
            this.toolStrip_Activities.ResumeLayout(false);
            this.toolStrip_Activities.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
