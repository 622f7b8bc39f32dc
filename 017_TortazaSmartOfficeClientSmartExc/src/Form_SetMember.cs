/*
 * A dialog that lists contacts in a grid with a tick column and lets the user keep a chosen
 * subset. The caller fills Contacts, and optionally SetName, before showing it. Load turns the
 * list into a DataTable, binds it sorted by last name and ticks every row through a header
 * checkbox. _SelectedContacts holds the ticked ContactIDs and decides whether OK is enabled. The
 * header handler, the row click handler and the reset after sorting keep it in step. On OK,
 * Contacts is replaced with only the selected entries before the form closes.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using ProgressBar = Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.ProgressBar;
#endregion

/// <summary>
/// namespace for the Excel Report Plug-in
/// </summary>
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Form For the set members
    /// </summary>
    public partial class Form_SetMember : Form
    {
        #region Declarations
        private string _SetID = String.Empty;

        /// <summary>
        /// Header checkbox placed over the tick column's header cell. It is created in Load only
        /// when there are rows, and it ticks or clears every row at once.
        /// </summary>
        CheckBox ckBox;

        SIManager _SIManager = SIManager.Instance;

        /// <summary>
        /// The list supplied by the caller; after OK it holds only the selected contacts. The grid
        /// is built from the DataTable made from it.
        /// </summary>
        private List<ContactInfo> _Contacts = new List<ContactInfo>();

        # endregion

        #region constructor
        /// <summary>
        /// Constructor to Set Member
        /// </summary>
        public Form_SetMember()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// When not empty, shown in brackets after the contact count in the group box title.
        /// </summary>
        internal string SetName
        {
            get;
            set;
        }

        /// <summary>
        /// Assign before showing; read after an OK result to get only the contacts the user kept.
        /// </summary>
        internal List<ContactInfo> Contacts
        {
            get
            {
                return _Contacts;
            }
            set
            {
                _Contacts = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Form Load Event 
        /// </summary>
        /// <param name="sender"> The parameter sender is of type Object</param>
        /// <param name="e"> the parameter e is of type Event Args</param>
        private void Form_SetMember_Load(object sender, EventArgs e)
        {
            try
            {
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
                this.Text = "SmartOffice- Contact List";
                if (!string.IsNullOrEmpty(SetName))
                {
                    // Example: 12 contacts and SetName "Sales" give " Total Contacts - 12
                    // (Sales)".
                    grpBox_SetMembers.Text = " Total Contacts - "+ Convert.ToString(_Contacts.Count) +" (" +SetName+ ")"; 
                }
                else
                {
                    grpBox_SetMembers.Text = "Total Contacts - "+ Convert.ToString(_Contacts.Count);
                }
                
                btnSelect.Text = ResourceHelper.BTN_OK_TEXT;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                // OK starts disabled and is enabled only once a handler puts at least one
                // ContactID into _SelectedContacts.
                btnSelect.Enabled = false;
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
                // Several of this table's columns are indexed by name below, so they must exist.
                DataTable dtSetMembers = LinqUtil.AsDataTable<ContactInfo>(_Contacts, "dtSetMembers");
                if (dtSetMembers.Rows.Count > 0)
                {
                    // The tick column is added before binding, so it stays at index 0; the
                    // handlers rely on this through Cells[0] and grv_Sets[0, i].
                    grv_Sets.Columns.Clear();
                    DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
                    checkBoxColumn.HeaderText = "";
                    checkBoxColumn.Width = 15;
                    checkBoxColumn.Name = "checkBoxColumn_SetMember";
                    checkBoxColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    checkBoxColumn.HeaderCell.Style.BackColor = Color.FromArgb(208, 211, 226);


                    checkBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

                    grv_Sets.Columns.Add(checkBoxColumn);
                    ckBox = new CheckBox();
                    ckBox.BackColor = Color.FromArgb(208, 211, 226);
                    // The header cell of column 0 (row index -1) gives the checkbox position,
                    // shifted 2 pixels right and 1 down. The checkbox is added as a child of the
                    // grid.
                    Rectangle rect = grv_Sets.GetCellDisplayRectangle(0, -1, true);
                    ckBox.Size = new Size(20, 20);
                    rect.Size = new Size(25, 25);
                    rect.Offset(2, 1);
                    ckBox.Location = rect.Location;
                    ckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    ckBox.CheckAlign = ContentAlignment.MiddleLeft;
                    ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
                    grv_Sets.Controls.Add(ckBox);
                    DataView dvSource = dtSetMembers.DefaultView;
                    dvSource.Sort = "LastName ASC";
                    grv_Sets.DataSource = dvSource;
                    // Must come after DataSource is set. Ticking runs ckBox_CheckedChanged, which
                    // walks the bound rows, ticks each one and adds every ContactID, enabling OK.
                    // Done before binding, RowCount would be zero and nothing would be selected.
                    ckBox.Checked = true;
                    grv_Sets.Columns["checkBoxColumn_SetMember"].Width = 30;
                    grv_Sets.Columns["checkBoxColumn_SetMember"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                    DataGridViewCellStyle style = new DataGridViewCellStyle();
                    style.Alignment = DataGridViewContentAlignment.TopLeft; 
                    grv_Sets.Columns["Name"].DefaultCellStyle.ApplyStyle(style);
                    grv_Sets.Columns["Name"].Width = 480;
                    grv_Sets.Columns["ContactType"].Width = 143;
                    grv_Sets.Columns["PhonesCount"].Width = 143;
                    if (grv_Sets.Columns.Contains("ContactType"))
                    {
                        grv_Sets.Columns["ContactType"].HeaderText = "Type";
                    }
                    if (grv_Sets.Columns.Contains("PhonesCount"))
                    {
                        grv_Sets.Columns["PhonesCount"].HeaderText = "Total Phones";
                    }
                    // ContactID is hidden but kept, because the handlers read it from each row to
                    // track the selection.
                    grv_Sets.Columns["ContactID"].Visible = false; 
                    grv_Sets.Columns["LastName"].Visible = false;
                    if (grv_Sets.Columns.Contains("FirstName"))
                    {
                        grv_Sets.Columns["FirstName"].Visible = false;
                    }
                    grv_Sets.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;                    
                    // The last column takes whatever width is left.
                    grv_Sets.Columns[grv_Sets.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    // With no contacts the dialog closes itself during Load, so the caller does
                    // not get an OK result.
                    ProgressBar.End();
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        private void Form_SetMember_Resize(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// CheckBox Check Changed Event
        /// </summary>
        /// <param name="sender"> The parameter sender is of type Object</param>
        /// <param name="e"> the parameter e is of type Event Args</param>
        void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the header state into every row's tick cell and adds or removes that
                // row's ContactID. Duplicates and empty IDs are skipped, so the list ends up
                // holding all rows' IDs or none.
                for (int i = 0; i < grv_Sets.RowCount; i++)
                {
                    grv_Sets[0, i].Value = ckBox.Checked; 
                    string contactID=string.Empty;
                    contactID = grv_Sets.Columns.Contains("ContactID") ? Convert.ToString(grv_Sets.Rows[i].Cells["ContactID"].Value) : string.Empty;
                    if(!string.IsNullOrEmpty(contactID))
                    {
                        if (ckBox.Checked)
                        {
                            if (!_SelectedContacts.Contains(contactID))
                            {
                                _SelectedContacts.Add(contactID);
                            }
                        }
                        else
                        {
                            if (_SelectedContacts.Contains(contactID))
                            {
                                _SelectedContacts.Remove(contactID);
                            }
                        }
                    }
                }
                btnSelect.Enabled = _SelectedContacts.Count() > 0 ? true : false;
                grv_Sets.EndEdit();
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// ContactIDs of the ticked rows, in the order they were ticked, each at most once;
        /// btn_Select_Click builds its result in this order.
        /// </summary>
        private List<string> _SelectedContacts = new List<string>();

        #endregion


        private void grv_Sets_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the header row (index -1) are ignored; the header checkbox has its own
                // handler.
                if (e.RowIndex < 0)
                {
                    return;
                }
                // The column is not checked, so clicking the content of any cell in a row toggles
                // that row's tick. A null cell value counts as unticked.
                DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();
                checkBoxCell = (DataGridViewCheckBoxCell)grv_Sets.Rows[grv_Sets.CurrentRow.Index].Cells[0];
                if (checkBoxCell.Value == null)
                {
                    checkBoxCell.Value = false;
                }
                string contactID = grv_Sets.Rows[e.RowIndex].Cells["ContactID"].Value.ToString();
                // The boolean value is matched by its text, "True" or "False". The tick is
                // inverted, and the ContactID is added or removed to match.
                switch (checkBoxCell.Value.ToString())
                {
                    case "True":
                        checkBoxCell.Value = false;
                        if (_SelectedContacts.Contains(contactID))
                            _SelectedContacts.Remove(contactID);
                        break;
                    case "False":
                        checkBoxCell.Value = true;
                        if (!_SelectedContacts.Contains(contactID))
                            _SelectedContacts.Add(contactID);
                        break;
                }
                btnSelect.Enabled = _SelectedContacts.Count() > 0 ? true : false;
                // The header checkbox is updated with its handler detached, because running the
                // handler would tick or clear every row. Removing a new delegate works because
                // delegates with the same target and method are equal. Example with 3 rows: 3
                // selected ticks the header, while 2 or 0 clear it.
                if (_SelectedContacts.Count == grv_Sets.Rows.Count)
                {
                    ckBox.CheckedChanged -= new EventHandler(ckBox_CheckedChanged);
                    ckBox.Checked = true;
                    ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);            
                }
                else if (_SelectedContacts.Count == 0)
                {
                    ckBox.CheckedChanged -= new EventHandler(ckBox_CheckedChanged);
                    ckBox.Checked = false;
                    ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);            
                }
                else if(_SelectedContacts.Count < grv_Sets.Rows.Count)
                {
                    ckBox.CheckedChanged -= new EventHandler(ckBox_CheckedChanged);
                    ckBox.Checked = false;
                    ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);            
                }
                
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        private void btn_Select_Click(object sender, EventArgs e)
        {
            try
            {
                List<ContactInfo> _SelectContacts = new List<ContactInfo>();
                foreach (string contactID in _SelectedContacts)
                {
                    // Finds the contact with that ID in the original list; First takes the first
                    // match.
                    var contact = _Contacts.Where(x => x.ContactID == contactID);
                    if (contact != null)
                    {
                        _SelectContacts.Add(contact.First());
                    }
                }
                // Replacing _Contacts is how the selection reaches the caller through Contacts.
                // The order follows _SelectedContacts, which starts in last-name order from the
                // initial select-all.
                _Contacts = _SelectContacts;
                DialogResult = DialogResult.OK;
                this.Close();
                Dispose();
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void grv_Sets_Sorted(object sender, EventArgs e)
        {
            // Clearing the header checkbox runs its handler, which clears every tick and empties
            // the selection, so OK is disabled. If the checkbox is already clear, no event fires,
            // and the handler is called directly instead.
            if (ckBox.Checked)
            {
                ckBox.Checked = false;
            }
            else
            {
                ckBox_CheckedChanged(ckBox, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Focus is requested again once the form is visible, in addition to the call made in Load.
        /// </summary>
        private void Form_SetMember_Shown(object sender, EventArgs e)
        {
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);                
        }
    }
}
