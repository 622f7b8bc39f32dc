/*
 * Shows a modal list of office users with a check box per row, and turns the ticked users into an
 * alert or a participant list. On load the form asks the server for the user list through
 * SIManager, drops the ALLUSERS entry and users without an e-mail, and binds the result to the
 * grid through a master table that the name search filters. Ticking a row stores its grid row in
 * SelectedUsers under the row's "id" cell text, and both filtering and sorting empty that
 * selection. On OK, participant mode only returns DialogResult.OK so the caller can read
 * SelectedUsers; otherwise SendAlert stores the request in AlertRequest, sends it at once, or
 * falls back to SendAlertOld. Callers set the properties before showing the form, since Load reads
 * SelectParticipants and OK reads the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public class FormUsers : Form
    {
        /// <summary>
        /// Shared singleton used for every server call, lookup and log in this form.
        /// </summary>
        private SIManager _siManager = SIManager.Instance;
        private string _Note = string.Empty;
        private string _Subject = string.Empty;
        private bool _selectParticipants;
        private bool _fromOutcomeWindow;
        /// <summary>
        /// Ticked users keyed by the grid's "id" cell text. SendAlert and SendAlertOld split each
        /// key on dots and read parts 1 and 2, so every key needs at least three parts. The values
        /// are the live grid rows, so the caller can read their cells.
        /// </summary>
        private Dictionary<string, DataGridViewRow> _SelectedUsers = new Dictionary<string, DataGridViewRow>();
        /// <summary>
        /// Unfiltered user table built at load. FilterGrid queries it and binds copies of the
        /// matching rows, so dt itself keeps every user.
        /// </summary>
        private DataTable dt;
        private string _alertRequest = string.Empty;
        private string _contactId = string.Empty;
        /// <summary>
        /// Receipt XML for one recipient: {0} takes the office part of the key and {1} the user
        /// part, while Broadcast, Status and Flag are fixed.
        /// </summary>
        private string _messageReceiptReq = "<MessageReceipt><Broadcast>1</Broadcast><UserOfficeId>{0}</UserOfficeId><UserId>{1}</UserId><Status>0</Status><Flag>0</Flag></MessageReceipt>";

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private GroupBox groupBox1;
        private DataGridView GridView_SOUsers;
        private GroupBox groupBox2;
        private Label lbl_heading;
        private Button button_Ok;
        private Button button_Cancel;
        private TextBox txt_search;
        private Button btn_search;

        public FormUsers()
        {
            InitializeComponent();

        }

        #region Properties

        /// <summary>
        /// Plain-text body. SendAlert base64-encodes it with Converter.String2Base64, while
        /// SendAlertOld passes it to the template unchanged.
        /// </summary>
        internal string Note
        {
            get
            {
                return _Note;
            }
            set
            {
                _Note = value;
            }
        }

        /// <summary>
        /// SendAlert XML-escapes this with SecurityElement.Escape before formatting it into the
        /// request template.
        /// </summary>
        internal string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                _Subject = value;
            }
        }

        /// <summary>
        /// When true, OK closes the dialog with OK and sends nothing, and Load shows the
        /// participants heading. Cancel resets it to false.
        /// </summary>
        internal bool SelectParticipants
        {
            get
            {
                return _selectParticipants;
            }
            set
            {
                _selectParticipants = value;
            }
        }

        /// <summary>
        /// When true, SendAlert only builds the request into AlertRequest and leaves sending to the
        /// caller.
        /// </summary>
        internal bool FromOutcomeWindow
        {
            get
            {
                return _fromOutcomeWindow;
            }
            set
            {
                _fromOutcomeWindow = value;
            }
        }

        internal Dictionary<string, DataGridViewRow> SelectedUsers
        {
            get
            {
                return _SelectedUsers;
            }
        }

        /// <summary>
        /// Filled only on the FromOutcomeWindow path of SendAlert; otherwise it keeps its previous
        /// value.
        /// </summary>
        internal string AlertRequest
        {
            get
            {
                return _alertRequest;
            }
            set
            {
                _alertRequest = value;
            }
        }

        /// <summary>
        /// Write-only. SendAlert picks the activity mode from it and passes Util.GetId of it as the
        /// fifth template argument.
        /// </summary>
        internal string ContactId
        {
            set
            {
                _contactId = value;
            }
        }

        #endregion

        #region Form Events

        private void FormUsers_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartClientResources.ezlogo;

                this.Text = String.Format(ResourceHelper.LBL_AVAILABLEUSERS, _siManager.OfficeName);

                if (_selectParticipants)
                    lbl_heading.Text = ResourceHelper.TXT_PARTICIPANTS;
                else
                    lbl_heading.Text = ResourceHelper.TXT_SELECTUSERS;

                button_Ok.Text = ResourceHelper.BTN_OK;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL;

                //Insert CheckBox Column
                System.Windows.Forms.DataGridViewCheckBoxColumn checkBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                checkBoxColumn.HeaderText = "";  // is the check box caption
                checkBoxColumn.Width = 20;
                checkBoxColumn.Name = "checkBoxColumn_User";
                // Added before DataSource is set so it becomes column 0, which CellContentClick
                // reads as the tick cell.
                GridView_SOUsers.Columns.Add(checkBoxColumn);

                DataSet dsUserList = new DataSet();
                DataTable _dtUserList = new DataTable();

                // The UserList request template is sent as its inner XML, and the reply is parsed
                // into a DataSet where repeated elements become tables such as "User" and
                // "UserProfile".
                TextReader reader = new StringReader(_siManager.SendFile(_siManager.GetRequestxml(Constants.UserList).InnerXml));
                dsUserList.ReadXml(reader);
                _dtUserList = dsUserList.Tables["User"];

                Util.GetLookupstringvalues(ref _dtUserList, "UserRole", Constants.eLookupId.USERROLE);

                // E-mails are copied by position: profile row i fills user row i. The two tables
                // must therefore list users in the same order, and the profile table must not have
                // more rows than the user table.
                if (dsUserList.Tables["UserProfile"] != null && dsUserList.Tables["UserProfile"].Rows.Count > 0)
                {
                    DataColumn txtEmail = new DataColumn("Email", System.Type.GetType("System.String"));
                    _dtUserList.Columns.Add(txtEmail);
                    for (int i = 0; i < dsUserList.Tables["UserProfile"].Rows.Count; i++)
                    {
                        _dtUserList.Rows[i]["Email"] = dsUserList.Tables["UserProfile"].Rows[i]["EMail"];
                    }
                }

                //Exclude Row "ALLUSERS" 
                _dtUserList = _dtUserList.AsEnumerable().Where(a => Convert.ToString(a["UserName"]) != "ALLUSERS").CopyToDataTable();

                //Exclude User with EMAIL NULL
                _dtUserList = _dtUserList.AsEnumerable().Where(a => Convert.ToString(a["Email"]) != string.Empty).CopyToDataTable();

                // If either filter above leaves no rows, CopyToDataTable throws
                // InvalidOperationException and the catch logs it, so the grid stays unbound.
                _dtUserList.Columns.Remove("_type");

                dt = new DataTable();
                // FilterGrid later expects dt to contain a column named "Contact Name".
                Util.FormatColumnHeader(ref dt, _dtUserList, Constants.XPATH_USERLIST);

                GridView_SOUsers.DataSource = dt;

                //hide columns
                Util.ShowHideGridColumns(ref GridView_SOUsers, "13");

                //Display CheckBoxes
                checkBoxColumn.Visible = true;
                GridView_SOUsers.ColumnHeadersDefaultCellStyle.Font = new Font(GridView_SOUsers.Font.FontFamily, 9, FontStyle.Regular);
                txt_search.Focus();

                Bitmap image = SmartClientResources.search;
                image.MakeTransparent();

                // The search button shows only the icon, without text or border.
                btn_search.Text = string.Empty;
                btn_search.Image = image;
                btn_search.ImageAlign = ContentAlignment.MiddleRight;
                btn_search.TextAlign = ContentAlignment.MiddleLeft;

                btn_search.FlatStyle = FlatStyle.Flat;
                btn_search.FlatAppearance.BorderSize = 0;

            }
            catch (Exception ex)
            {
                // A failure while loading is only logged, and the form still opens with whatever
                // was set up before the failure.
                _siManager.LogException(ex);
            }

        }

        /// <summary>
        /// Setting DialogResult closes the modal form. If SendAlert fails before it sets
        /// DialogResult, the dialog stays open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                if (_selectParticipants == false)
                {
                    SendAlert();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        /// <summary>
        /// Resetting the flag lets the caller see, through SelectParticipants, that no participant
        /// list was confirmed.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            _selectParticipants = false;
            Close();
        }

        /// <summary>
        /// The grid is ReadOnly, so the tick is toggled here in code and the dictionary is kept in
        /// step with it: ticking adds the row and unticking removes it. The ContainsKey checks skip
        /// duplicate adds and removals of missing keys.
        /// </summary>
        private void GridView_SOUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks arrive with RowIndex -1.
                if (e.RowIndex < 0)
                {
                    return;
                }

                DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();
                checkBoxCell = (DataGridViewCheckBoxCell)GridView_SOUsers.Rows[GridView_SOUsers.CurrentRow.Index].Cells[0];

                // A fresh check-box cell holds null; treating it as false means the first click
                // ticks the row.
                if (checkBoxCell.Value == null)
                    checkBoxCell.Value = false;

                DataGridViewRow r = GridView_SOUsers.Rows[e.RowIndex];

                string key = r.Cells["id"].Value.ToString();

                // A boolean's ToString gives "True" or "False", so each case handles one state.
                switch (checkBoxCell.Value.ToString())
                {
                    case "True":
                        checkBoxCell.Value = false;
                        if (_SelectedUsers.ContainsKey(key))
                            _SelectedUsers.Remove(key);
                        break;
                    case "False":
                        checkBoxCell.Value = true;
                        if (!_SelectedUsers.ContainsKey(key))
                            _SelectedUsers.Add(key, r);
                        break;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }


        }

        /// <summary>
        /// Builds the comma-separated recipient list from the selection, then delivers the alert
        /// along one of three paths.
        /// </summary>
        private void SendAlert()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                string users = string.Empty;

                // Example: keys "0.3411.8" and "0.3411.9" build "3411_8,3411_9,", and the trailing
                // comma is cut off below.
                foreach (string key in _SelectedUsers.Keys)
                {
                    // Current CheckBox Checked key = SOOfficeId + "." + UserCode + "." + userID in ex : 0.3411.8. To Split the string
                    string[] keyString = key.Split(new String[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    string offId = keyString[1];
                    string userId = keyString[2];

                    string _messageReceipt = string.Format(_messageReceiptReq, offId, userId);

                    XmlDocument _doc = new XmlDocument();
                    _doc.LoadXml(_messageReceipt);

                    sb.Append(keyString[1] + "_" + keyString[2]);
                    sb.Append(",");
                }

                if (_fromOutcomeWindow)
                {
                    // With no ticked users sb is empty, so users stays empty.
                    if (sb.Length > 1)
                        users = sb.ToString(0, sb.Length - 1);

                    // The array order matches placeholders {0} to {5} of the SendAlertMessage
                    // template; here the contact id is empty and the mode is 1.
                    Object[] objArray = { users, System.Security.SecurityElement.Escape(Subject), Converter.String2Base64(_Note), _siManager.SOOfficeId, string.Empty, 1 };
                    _alertRequest = string.Format(SIManager.Instance.GetRequestxml(Constants.SendAlertMessage).InnerXml, objArray);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    if (_siManager.ShowAlertChkbox)
                    {
                        if (sb.Length > 1)
                            users = sb.ToString(0, sb.Length - 1);

                        // Mode 1 applies when ContactId contains "activity" in any letter case;
                        // otherwise the mode is 2.
                        int activityModeType = 2;
                        if (_contactId.IndexOf("Activity", StringComparison.OrdinalIgnoreCase) > -1)
                            activityModeType = 1;

                        Object[] objArray = { users, System.Security.SecurityElement.Escape(Subject), Converter.String2Base64(_Note), _siManager.SOOfficeId, Util.GetId(_contactId), activityModeType };
                        // The request is sent immediately and the reply is not read.
                        SIManager.Instance.SendFile(string.Format(SIManager.Instance.GetRequestxml(Constants.SendAlertMessage).InnerXml, objArray));
                    }
                    else
                    {
                        //SendAlert -Old way
                        SendAlertOld();
                    }
                    // Set whichever send path ran; SendAlertOld logs its own errors rather than
                    // throwing, so its failures still close the form.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        #endregion

        #region Search

        /// <summary>
        /// Only letter keys (the values Keys.A to Keys.Z equal the codes of 'A' to 'Z'), Backspace
        /// and Delete refilter. Other keys change the text without refiltering until the next
        /// qualifying key.
        /// </summary>
        private void txt_search_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (Char.IsLetter((char)e.KeyCode) || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                    FilterGrid();
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            FilterGrid();
        }

        /// <summary>
        /// Rebinding creates new grid rows, so the selection is cleared first and the user must
        /// tick again.
        /// </summary>
        private void FilterGrid()
        {
            try
            {
                _SelectedUsers.Clear();

                string contactName = txt_search.Text.Trim();

                // The column is renamed so the Select expression can name it without brackets. It
                // is renamed back after the matching rows are copied.
                if (dt.Columns.Contains("Contact Name"))
                    dt.Columns["Contact Name"].ColumnName = "ContactName";

                // The escaped text sits inside '%…%', so this is a contains match, and an empty
                // search matches every row.
                DataRow[] rows = dt.Select("ContactName Like '%" + EscapeLikeValue(contactName) + "%'");

                if (rows.Length != 0)
                {
                    // Binding a copy keeps dt whole, so later searches still see every user.
                    DataTable dtFiltered = rows.CopyToDataTable();
                    dtFiltered.Columns["ContactName"].ColumnName = "Contact Name";

                    DataGridViewCheckBoxColumn checkBoxColumn = null;
                    // The tick column is added again only if the grid no longer has one.
                    if (!GridView_SOUsers.Columns.Contains("checkBoxColumn_User"))
                    {
                        checkBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                        checkBoxColumn.HeaderText = "";  // is the check box caption
                        checkBoxColumn.Width = 20;
                        checkBoxColumn.Name = "checkBoxColumn_User";
                        GridView_SOUsers.Columns.Add(checkBoxColumn);
                    }

                    GridView_SOUsers.DataSource = dtFiltered;
                    dt.Columns["ContactName"].ColumnName = "Contact Name";
                    Util.ShowHideGridColumns(ref GridView_SOUsers, "13");
                    GridView_SOUsers.Columns["checkBoxColumn_User"].Visible = true;

                }
                else
                {
                    // With no match the grid shows nothing.
                    GridView_SOUsers.DataSource = null;
                    GridView_SOUsers.Refresh();
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Makes user text literal inside a DataColumn LIKE pattern. The wildcards * and %, and the
        /// bracket characters themselves, are wrapped in brackets, and a single quote is doubled so
        /// the string literal does not end early. Example: "50%" becomes "50[%]" and "O'Neil"
        /// becomes "O''Neil".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        escaped.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        escaped.Append("''");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            return escaped.ToString();
        }
        #endregion

        /// <summary>
        /// Any sort empties the selection, so users must tick again after sorting.
        /// </summary>
        private void GridView_SOUsers_Sorted(object sender, EventArgs e)
        {
            _SelectedUsers.Clear();
        }
        /// <summary>
        /// Fills the InsertMessage template with the subject, body and source office, appends one
        /// receipt per selected user under insert/Message/MessageReceipts, and sends the whole
        /// document. If the template fails to load, nothing is sent. If the receipts node is
        /// missing, the message is sent without recipients.
        /// </summary>
        private void SendAlertOld()
        {
            try
            {
                _siManager.LogMessage("ShowAlertChkbox " + _siManager.ShowAlertChkbox.ToString());
                _siManager.LogMessage("Inserting Alerts in Old way ");

                XmlNode rootNode = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.InsertMessage);

                if (rootNode != null)
                {
                    SIManager.Instance.SetNodeValue(rootNode, InsertMessage.Subject, _Subject);
                    SIManager.Instance.SetNodeValue(rootNode, InsertMessage.Content, _Note);
                    SIManager.Instance.SetNodeValue(rootNode, InsertMessage.SourceOfficeId, _siManager.SOOfficeId);
                    string messageReceiptsXPath = "insert/Message/MessageReceipts";
                    XmlNode alertReipientNode = rootNode.SelectSingleNode(messageReceiptsXPath);

                    foreach (string key in _SelectedUsers.Keys)
                    {
                        // Current CheckBox Checked key = SOOfficeId + "." + UserCode + "." + userID in ex : 0.3411.8. To Split the string
                        string[] keyString = key.Split(new String[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                        string officeId = keyString[1];
                        string userId = keyString[2];

                        string _messageReceipt = string.Format(_messageReceiptReq, officeId, userId);

                        XmlDocument _doc = new XmlDocument();
                        _doc.LoadXml(_messageReceipt);

                        if (alertReipientNode != null)
                        {
                            // The receipt belongs to a separate XmlDocument, so it must be
                            // imported into the template's document before AppendChild accepts it.
                            XmlNode importNode = alertReipientNode.OwnerDocument.ImportNode(_doc.FirstChild, true);
                            alertReipientNode.AppendChild(importNode);
                        }
                    }

                    // The reply is not read; only exceptions are logged.
                    SIManager.Instance.SendFile(rootNode.OuterXml);
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components before the base form cleans up its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The search box and search button start hidden, and nothing in this class shows them.
        /// Enter triggers OK and Esc triggers Cancel through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GridView_SOUsers = new System.Windows.Forms.DataGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_search = new System.Windows.Forms.Button();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.lbl_heading = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_SOUsers)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.button_Ok);
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Location = new System.Drawing.Point(9, 315);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(598, 29);
            this.panel1.TabIndex = 2;
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Ok.AutoEllipsis = true;
            this.button_Ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(194)))), ((int)(((byte)(215)))));
            this.button_Ok.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Ok.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Ok.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.Location = new System.Drawing.Point(224, 3);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(72, 22);
            this.button_Ok.TabIndex = 0;
            this.button_Ok.Text = "&OK";
            this.button_Ok.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Cancel.AutoEllipsis = true;
            this.button_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(194)))), ((int)(((byte)(215)))));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.Location = new System.Drawing.Point(302, 3);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(72, 22);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.GridView_SOUsers);
            this.groupBox1.Location = new System.Drawing.Point(9, 40);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(598, 272);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // GridView_SOUsers
            // 
            this.GridView_SOUsers.AllowUserToAddRows = false;
            this.GridView_SOUsers.AllowUserToDeleteRows = false;
            this.GridView_SOUsers.AllowUserToOrderColumns = true;
            this.GridView_SOUsers.AllowUserToResizeRows = false;
            this.GridView_SOUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.GridView_SOUsers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.GridView_SOUsers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.GridView_SOUsers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.GridView_SOUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridView_SOUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView_SOUsers.EnableHeadersVisualStyles = false;
            this.GridView_SOUsers.GridColor = System.Drawing.SystemColors.Window;
            this.GridView_SOUsers.Location = new System.Drawing.Point(3, 16);
            this.GridView_SOUsers.Margin = new System.Windows.Forms.Padding(0);
            this.GridView_SOUsers.MaximumSize = new System.Drawing.Size(690, 250);
            this.GridView_SOUsers.Name = "GridView_SOUsers";
            this.GridView_SOUsers.ReadOnly = true;
            this.GridView_SOUsers.RowHeadersVisible = false;
            this.GridView_SOUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridView_SOUsers.Size = new System.Drawing.Size(592, 250);
            this.GridView_SOUsers.TabIndex = 0;
            this.GridView_SOUsers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_SOUsers_CellContentClick);
            this.GridView_SOUsers.Sorted += new System.EventHandler(this.GridView_SOUsers_Sorted);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btn_search);
            this.groupBox2.Controls.Add(this.txt_search);
            this.groupBox2.Controls.Add(this.lbl_heading);
            this.groupBox2.Location = new System.Drawing.Point(9, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(598, 39);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // btn_search
            // 
            this.btn_search.Location = new System.Drawing.Point(544, 10);
            this.btn_search.Name = "btn_search";
            this.btn_search.Size = new System.Drawing.Size(30, 25);
            this.btn_search.TabIndex = 2;
            this.btn_search.Text = "button1";
            this.btn_search.UseVisualStyleBackColor = true;
            this.btn_search.Visible = false;
            this.btn_search.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // txt_search
            // 
            this.txt_search.Location = new System.Drawing.Point(438, 15);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new System.Drawing.Size(100, 20);
            this.txt_search.TabIndex = 0;
            this.txt_search.Visible = false;
            this.txt_search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_search_KeyUp);
            // 
            // lbl_heading
            // 
            this.lbl_heading.AutoSize = true;
            this.lbl_heading.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_heading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_heading.Location = new System.Drawing.Point(8, 15);
            this.lbl_heading.Name = "lbl_heading";
            this.lbl_heading.Size = new System.Drawing.Size(379, 15);
            this.lbl_heading.TabIndex = 1;
            this.lbl_heading.Text = "Select one or more users from the list to send the note as an alert";
            // 
            // FormUsers
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(619, 350);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormUsers";
            this.Load += new System.EventHandler(this.FormUsers_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView_SOUsers)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
