/*
 * Shows a modal picker that lists either letter templates or contacts in a read-only grid, filters
 * the list as the user types, and hands back the chosen row's id and text. The caller builds the
 * form with a list type. For letters it sets LookupLetterCategory before Letters, because category
 * ids are turned into names when the records are parsed. It then sets Letters or Contacts and
 * shows the dialog. Load sets up the grid and binds the full list, every search keystroke rebinds
 * a filtered, sorted copy, and Select closes with OK after copying the first two columns of the
 * chosen row into SelectedId and SelectedText.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    public class Form_DisplayList : Form
    {
        #region Documentation 
        /// <summary>
        /// Form used to search for a Letter/Contact
        /// </summary>
        #endregion

        public enum eListType
        {
            Letters,
            Contacts
        }
        /// <summary>
        /// Set once in the constructor; decides the window title and which of the two lists
        /// LoadData reads.
        /// </summary>
        private eListType _listType;
        /// <summary>
        /// Null until the Letters property is assigned; each assignment rebuilds it from scratch.
        /// </summary>
        private List<Letter> _letters;
        private List<Contact> _contacts;
        /// <summary>
        /// Maps category ids to display names; ParseLetters reads it while parsing, so replacing it
        /// later does not change letters already parsed.
        /// </summary>
        private Dictionary<int, string> _lookup_LetterCategory = new Dictionary<int, string>();
        /// <summary>
        /// Both selection fields stay empty unless Select completes, so after Cancel they still
        /// hold empty strings.
        /// </summary>
        private string _selectedId = string.Empty;
        private string _selectedText = string.Empty;

        private IContainer components;
        private Panel panel1;
        private Button button_cancel;
        private Button button_select;
        private DataGridView dataGridView_data;
        private Label label1;
        private TextBox textBox_search;
        private Label label_records;

        /// <summary>
        /// Public property to return value of what id the user selected
        /// </summary>
        public string SelectedId
        {
            get { return _selectedId; }
        }
        /// <summary>
        /// Public property to return value of what text the user selected
        /// </summary>
        public string SelectedText
        {
            get { return _selectedText; }
        }
        /// <summary>
        /// public proeprty to set letter categories
        /// </summary>
        public Dictionary<int, string> LookupLetterCategory
        {
            // Must be assigned before Letters, since the lookup is applied during ParseLetters and
            // not when the grid is drawn.
            set { _lookup_LetterCategory = value; }
        }
        /// <summary>
        /// public property to set letters
        /// </summary>
        public SmartObjectArray Letters
        {
            set
            {
                // Parsing happens at assignment time, so the list is ready before Load binds the
                // grid.
                ParseLetters(value);
            }
        }

        /// <summary>
        /// public property to set contacts
        /// </summary>
        public SmartObjectArray Contacts
        {
            set
            {
                ParseContacts(value);
            }
        }

        /// <summary>
        /// Parse letters from eList
        /// </summary>
        /// <param name="records"></param>
        private void ParseLetters(SmartObjectArray records)
        {
            try
            {
                // A fresh list on every call means a second assignment replaces the letters rather
                // than appending; if a record throws, the letters parsed before it remain and the
                // error is only logged.
                _letters = new List<Letter>();
                for (int i = 0; i < records.Count; i++)
                {
                    SmartObject record = records.GetAt(i);
                    string title = record.GetAttrValue("Title");                          
                    string keyword = record.GetAttrValue("Keyword");
                    string category = record.GetAttrValue("Category");
                    // The value read from "ModifiedOn" goes to Letter.ModifiedOn and
                    // "ModifiedByText" goes to Letter.ModifiedBy.
                    string modifiedby = record.GetAttrValue("ModifiedOn");
                    string modifiedbytext = record.GetAttrValue("ModifiedByText");
                    #region STP 671
                    //By Default, S1 shows the Letter Category Name.
                    if (!string.IsNullOrEmpty(category))
                    {
                        // For example, category "3" with lookup {3: "Invoices"} becomes
                        // "Invoices", an id not in the lookup becomes empty, and an empty category
                        // stays empty; the search then matches the name, not the id.
                        if(_lookup_LetterCategory.ContainsKey(category.ToInt()))
                            category = _lookup_LetterCategory[category.ToInt()];
                        else
                            category = string.Empty;
                    }
                    #endregion
                   

                    Letter letter = new Letter();
                    letter.id = record.Id;
                    letter.Title = title;                  
                    letter.Keyword = keyword;
                    letter.Category = category;
                    letter.ModifiedOn = modifiedby;
                    letter.ModifiedBy = modifiedbytext;
                   
                    _letters.Add(letter);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        /// <summary>
        /// Parse Contacts from elist
        /// </summary>
        /// <param name="records"></param>
        private void ParseContacts(SmartObjectArray records)
        {
            try
            {
                // Same replace-on-assign and log-on-failure behaviour as ParseLetters.
                _contacts = new List<Contact>();
                for (int i = 0; i < records.Count; i++)
                {
                    SmartObject record = records.GetAt(i);
                    string fullName = record.GetAttrValue("FullName");
                    string gender = record.GetAttrValue("Gender");
                    string phone = record.GetAttrValue("Phone");
                    string email = record.GetAttrValue("Email");
                    string contactType = record.GetAttrValue("ContactType");
                    string clientType = record.GetAttrValue("ClientType");

                    Contact contact = new Contact();
                    contact.id = record.Id;
                    contact.Name = fullName;
                    contact.Email = email;
                    contact.Gender = gender;
                    contact.Phone = phone;
                    contact.ContactType = contactType;
                    contact.ClientType = clientType;
                    _contacts.Add(contact);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        public Form_DisplayList(eListType listType)
        {
            try
            {
                // Any exception while building the controls is logged and swallowed, so the form
                // is still returned to the caller.
                InitializeComponent();

                _listType = listType;
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        private void Form_DisplayList_Load(object sender, EventArgs e)
        {
            try
            {
                ProgressBar.End();

                Icon = Resources.ezlogo;
                this.Text = _listType == eListType.Letters ? "Select Letter Template" : "Select Contact";
                // One selected row at a time keeps SelectedRows[0] in the select handler
                // unambiguous.
                dataGridView_data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dataGridView_data.MultiSelect = false;
                dataGridView_data.ReadOnly = true;
                dataGridView_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                dataGridView_data.AllowUserToOrderColumns = false;
                dataGridView_data.AllowUserToAddRows = false;
                // An empty filter binds every parsed record.
                LoadData("");
                textBox_search.Focus();
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        /// <summary>
        /// Lowercases the filter and keeps a record when any searched field contains it as a
        /// substring. For example, "SMI" becomes "smi" and matches the contact name "John Smith".
        /// The result is sorted by Title or Name and bound as a new DataTable, so each rebind drops
        /// any order picked by clicking a column header.
        /// </summary>
        private void LoadData(string filterTxt = "")
        {
            try
            {
                filterTxt = filterTxt.ToLower();
                if (_listType == eListType.Letters)
                {
                    List<Letter> letterList = new List<Letter>();
                    if (!string.IsNullOrEmpty(filterTxt))
                    {
                        // Letters are searched on Title, Keyword, resolved Category name and
                        // ModifiedBy; ModifiedOn is not searched.
                        letterList = _letters
                            .Where(x => x.Title.ToLower().Contains(filterTxt)
                                        || x.Keyword.ToLower().Contains(filterTxt)
                                        || x.Category.ToLower().Contains(filterTxt)
                                        || x.ModifiedBy.ToLower().Contains(filterTxt)
                                        ).ToList();
                    }
                    else
                    {
                        letterList = _letters.ToList();
                    }
                    letterList = letterList.OrderBy(x => x.Title).ToList();
                    DataTable dt = LinqUtil.ToDataTable(letterList);
                    dataGridView_data.DataSource = dt;
                }
                else
                {
                    List<Contact> contactsList = new List<Contact>();
                    if (!string.IsNullOrEmpty(filterTxt))
                    {
                        // Contacts are searched on every text field except the id.
                        contactsList = _contacts.Where(x => x.Name.ToLower().Contains(filterTxt)
                                        || x.Phone.ToLower().Contains(filterTxt)
                                        || x.Email.ToLower().Contains(filterTxt)
                                        || x.Gender.ToLower().Contains(filterTxt)
                                        || x.ContactType.ToLower().Contains(filterTxt)
                                        || x.ClientType.ToLower().Contains(filterTxt)
                                        ).ToList();
                    }
                    else
                    {
                        contactsList = _contacts.ToList();
                    }
                    contactsList = contactsList.OrderBy(x => x.Name).ToList();
                    DataTable dt = LinqUtil.ToDataTable(contactsList);
                    dataGridView_data.DataSource = dt;
                }
                // Column 0 holds the record id; it is hidden but stays in the row for the select
                // handler to read.
                dataGridView_data.Columns[0].Visible = false;
                // Selecting the first row lets Enter or Select work at once; with no rows Select
                // is disabled, so the handler is not reached through the button with nothing
                // selected. Three rows read "3 Records", one reads "1 Record" and none reads "0
                // Record".
                if (dataGridView_data.Rows.Count > 0)
                {
                    dataGridView_data.Rows[0].Selected = true;
                    button_select.Enabled = true;
                    label_records.Text = dataGridView_data.Rows.Count == 1
                                            ? string.Format("{0} Record", dataGridView_data.Rows.Count)
                                            : string.Format("{0} Records", dataGridView_data.Rows.Count);
                }
                else
                {
                    button_select.Enabled = false;
                    label_records.Text = string.Format("{0} Record", dataGridView_data.Rows.Count);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        private void textBox_search_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change of the text, rebuilding the table for each keystroke.
            LoadData(textBox_search.Text);
        }

        private void button_select_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is bound to a DataTable, so each bound item is a DataRowView; if no row
                // is selected the index throws, the error is logged and the form stays open.
                DataRow dataRow = ((System.Data.DataRowView)dataGridView_data.SelectedRows[0].DataBoundItem).Row;
                if (_listType == eListType.Letters)
                {
                    // Item 0 is the hidden id column and item 1 the first visible column of the
                    // bound table.
                    _selectedId = (string)dataRow.ItemArray[0];
                    _selectedText = (string)dataRow.ItemArray[1];
                }
                else
                {
                    _selectedId = (string)dataRow.ItemArray[0];
                    _selectedText = (string)dataRow.ItemArray[1];
                }
                // Setting DialogResult ends ShowDialog with OK for the caller, who then reads
                // SelectedId and SelectedText.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Double Click Row Header is same as clicking Select
        /// </summary>
        private void dataGridView_data_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Null event arguments are enough because the select handler never reads its
            // arguments.
            button_select_Click(this, null);
        }

        /// <summary>
        /// Double Click Cell is same as Clicking Select
        /// </summary>
        private void dataGridView_data_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header, so double-clicking a header does not select
            // anything.
            if (e.RowIndex >= 0)
            {
                button_select_Click(this, null);
            }
        }

        /// <summary>
        /// Allow sorting of rows/cols by clicking on column header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_data_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                foreach (DataGridViewColumn column in dataGridView_data.Columns)
                {
                    // Programmatic mode stops the grid from sorting on its own, leaving sorting
                    // and the sort arrow to the header click handler.
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        /// <summary>
        /// Allow sorting of rows/cols by clicking on column header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_data_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Clicking the column that is already sorted flips the direction; any other column
                // starts ascending. For example, Title ascending, then a Title click gives
                // descending, and a later Email click gives Email ascending.
                DataGridViewColumn nextColumn = dataGridView_data.Columns[e.ColumnIndex];
                DataGridViewColumn SortedColumn = dataGridView_data.SortedColumn;

                ListSortDirection direction = ListSortDirection.Ascending;

                if ((SortedColumn != null) &&
                   (Object.ReferenceEquals(SortedColumn, nextColumn)))
                {

                    direction = (dataGridView_data.SortOrder == SortOrder.Ascending) ?
                                ListSortDirection.Descending : ListSortDirection.Ascending;
                }

                dataGridView_data.Sort(nextColumn, direction);

                // In Programmatic sort mode the grid does not draw the arrow itself, so the
                // direction is set here.
                nextColumn.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ?
                            SortOrder.Ascending : SortOrder.Descending;
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the grid events and makes Enter press Select and Escape press
        /// Cancel through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.label_records = new Label();
            this.label1 = new Label();
            this.textBox_search = new TextBox();
            this.dataGridView_data = new DataGridView();
            this.button_cancel = new Button();
            this.button_select = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_data)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label_records);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox_search);
            this.panel1.Controls.Add(this.dataGridView_data);
            this.panel1.Controls.Add(this.button_cancel);
            this.panel1.Controls.Add(this.button_select);
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(841, 393);
            this.panel1.TabIndex = 0;
            // 
            // label_records
            // 
            this.label_records.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.label_records.Location = new Point(738, 351);
            this.label_records.Name = "label_records";
            this.label_records.Size = new Size(100, 23);
            this.label_records.TabIndex = 6;
            this.label_records.Text = "0 Records";
            this.label_records.TextAlign = ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Search";
            // 
            // textBox_search
            // 
            this.textBox_search.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.textBox_search.Location = new Point(50, 12);
            this.textBox_search.Name = "textBox_search";
            this.textBox_search.Size = new Size(788, 20);
            this.textBox_search.TabIndex = 0;
            this.textBox_search.TextChanged += new EventHandler(this.textBox_search_TextChanged);
            // 
            // dataGridView_data
            // 
            this.dataGridView_data.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dataGridView_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_data.Location = new Point(3, 38);
            this.dataGridView_data.Name = "dataGridView_data";
            this.dataGridView_data.Size = new Size(835, 310);
            this.dataGridView_data.TabIndex = 1;
            this.dataGridView_data.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView_data_CellDoubleClick);
            this.dataGridView_data.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_data_ColumnHeaderMouseClick);
            this.dataGridView_data.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView_data_DataBindingComplete);
            this.dataGridView_data.RowHeaderMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView_data_RowHeaderMouseDoubleClick);
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = AnchorStyles.Bottom;
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Location = new Point(423, 367);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "&Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
            // 
            // button_select
            // 
            this.button_select.Anchor = AnchorStyles.Bottom;
            this.button_select.Location = new Point(342, 367);
            this.button_select.Name = "button_select";
            this.button_select.Size = new Size(75, 23);
            this.button_select.TabIndex = 2;
            this.button_select.Text = "&Select";
            this.button_select.UseVisualStyleBackColor = true;
            this.button_select.Click += new EventHandler(this.button_select_Click);
            // 
            // Form_DisplayList
            // 
            this.AcceptButton = this.button_select;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new Size(865, 417);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_DisplayList";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Form_DisplayList";
            this.Load += new EventHandler(this.Form_DisplayList_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dataGridView_data)).EndInit();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// One letter row as shown in the grid; the select handler takes column 0 as the id and column
    /// 1 as the display text.
    /// </summary>
    public class Letter
    {
        public string id { get; set; }
        public string Title { get; set; }
        public string Keyword { get; set; }
        public string Category { get; set; }
        public string ModifiedBy { get; set; }
        public string ModifiedOn { get; set; }

    }
    /// <summary>
    /// One contact row as shown in the grid, read by the select handler in the same way as Letter.
    /// </summary>
    public class Contact
    {
        public string id { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string ContactType { get; set; }
        public string ClientType { get; set; }      
    }
}
