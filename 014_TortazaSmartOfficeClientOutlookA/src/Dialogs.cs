/*
 * Builds the add-in's pick dialogs on GridPickForm, which shows a read-only full-row grid with OK
 * and Cancel. OK, Enter or a double-click on a row calls the virtual Accept, and the dialog closes
 * with DialogResult.OK only when Accept returns true. Subclasses bind a DataTable or a list, hide
 * id columns after each binding, and copy the chosen row into their own properties. The letter
 * list fetches its records through SIManager when it loads. Form_InsertLink is a separate small
 * dialog for a link's scheme and address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// A dialog with a read-only grid of records and OK / Cancel: the base of the add-in's
    /// pick lists.
    /// </summary>
    internal class GridPickForm : Form
    {
        protected readonly DataGridView grid = new DataGridView();
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();

        internal GridPickForm(string name, bool multiSelect)
        {
            Name = name;
            Text = ResourceHelper.TXT_FORMREGION_HEADING;
            Icon = SmartClientResources.ezlogo;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new System.Drawing.Size(560, 360);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = multiSelect;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // A double-click on the header row has index -1 and is ignored.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btnOK.PerformClick(); };
            // As the grid opens in Windows: on its first row (its first visible cell).
            Shown += (s, e) =>
            {
                if (grid.CurrentRow == null && grid.Rows.Count > 0)
                    grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            };
            // With right-to-left flow the first control added sits rightmost, so Cancel ends up at
            // the right and OK to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            btnOK.Text = ResourceHelper.BTN_OK ?? "OK";
            btnCancel.Text = ResourceHelper.BTN_CANCEL ?? "Cancel";
            // When Accept returns false the dialog stays open and DialogResult is left unchanged.
            btnOK.Click += (s, e) => { if (Accept()) { DialogResult = DialogResult.OK; Close(); } };
            btnCancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Hides the named columns after every binding, because each new DataSource regenerates its
        /// columns. Names that are not columns are skipped, and each call adds another handler.
        /// </summary>
        protected void HideColumns(params string[] names)
        {
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (string n in names)
                    if (grid.Columns.Contains(n)) grid.Columns[n].Visible = false;
            };
        }

        /// <summary>
        /// Takes the selection; false keeps the dialog open.
        /// </summary>
        protected virtual bool Accept() { return grid.CurrentRow != null; }
    }

    /// <summary>
    /// The sets found by "Compose E-mail to a Set": picking one opens its members (Form_SetMember).
    /// </summary>
    internal class Form_SearchSet : GridPickForm
    {
        internal Form_SearchSet() : base("Form_SearchSet", false) { HideColumns("Id"); }

        internal DataTable SetRecords
        {
            get { return grid.DataSource as DataTable; }
            set { grid.DataSource = value; }
        }

        /// <summary>
        /// The Id column must be present, or the cell lookup throws. The members form is opened
        /// modeless, and this dialog then closes. The name column comes from the resource, with
        /// "Name" as fallback.
        /// </summary>
        protected override bool Accept()
        {
            if (grid.CurrentRow == null) return false;
            Form_SetMember members = new Form_SetMember();
            members.SetID = Convert.ToString(grid.CurrentRow.Cells["Id"].Value);
            members.SetName = Convert.ToString(grid.CurrentRow.Cells[ResourceHelper.TXT_Name ?? "Name"].Value);
            members.Show();
            return true;
        }
    }

    /// <summary>
    /// The contacts a contact search found; gives the picked one's name and id.
    /// </summary>
    internal class FormContacts : GridPickForm
    {
        internal FormContacts() : base("FormContacts", false) { HideColumns("id", "Contact_Id"); }

        internal DataTable contacts
        {
            get { return grid.DataSource as DataTable; }
            set { grid.DataSource = value; }
        }

        internal string SelectedName { get; private set; }
        internal string SelectedContactID { get; private set; }

        /// <summary>
        /// DataBoundItem is cast to DataRowView, so the grid must be bound to a DataTable or
        /// DataView.
        /// </summary>
        protected override bool Accept()
        {
            if (grid.CurrentRow == null) return false;
            DataRowView row = (DataRowView)grid.CurrentRow.DataBoundItem;
            DataColumnCollection cols = row.Row.Table.Columns;
            // The resource column name is tried first, then FirstName (and likewise LastName).
            string first = cols.Contains(ResourceHelper.COL_CONTACT_FNAME ?? "FirstName") ? Convert.ToString(row[ResourceHelper.COL_CONTACT_FNAME ?? "FirstName"]) : cols.Contains("FirstName") ? Convert.ToString(row["FirstName"]) : string.Empty;
            string last = cols.Contains(ResourceHelper.COL_CONTACT_LNAME ?? "LastName") ? Convert.ToString(row[ResourceHelper.COL_CONTACT_LNAME ?? "LastName"]) : cols.Contains("LastName") ? Convert.ToString(row["LastName"]) : string.Empty;
            // For example, an empty first name and "Smith" give "Smith". When both names are
            // empty, the EmployerName column is used if it exists.
            SelectedName = (first + " " + last).Trim();
            if (string.IsNullOrEmpty(SelectedName) && cols.Contains("EmployerName")) SelectedName = Convert.ToString(row["EmployerName"]);
            // With no id column or an empty id, Accept returns false and the dialog stays open.
            SelectedContactID = cols.Contains("id") ? Convert.ToString(row["id"]) : string.Empty;
            return !string.IsNullOrEmpty(SelectedContactID);
        }
    }

    /// <summary>
    /// The e-mail addresses of a contact; gives the picked addresses.
    /// </summary>
    internal class Form_EmailList : GridPickForm
    {
        internal Form_EmailList() : base("Form_EmailList", true) { HideColumns("ContactID", "id"); }

        internal DataTable Records
        {
            get { return grid.DataSource as DataTable; }
            set { grid.DataSource = value; }
        }

        internal IEnumerable<string> SelectedAddresses
        {
            get
            {
                // The address column is named by TXT_SPTYPE_EMAIL, and the selected rows are
                // copied into a list when the property is read.
                string col = ResourceHelper.TXT_SPTYPE_EMAIL;
                return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToList();
            }
        }

        /// <summary>
        /// Any number of selected rows from one up is accepted.
        /// </summary>
        protected override bool Accept() { return grid.SelectedRows.Count > 0; }
    }

    /// <summary>
    /// The letter templates of the office (LETTER_SEARCH_ALL); gives the picked letter.
    /// </summary>
    internal class Form_SearchLetter : GridPickForm
    {
        internal Form_SearchLetter() : base("Form_SearchLetter", false)
        {
            HideColumns("LetterID");
            Load += (s, e) => LoadLetters();
        }

        internal Letter SelectedLetter { get; private set; }

        private void LoadLetters()
        {
            try
            {
                SIManager si = SIManager.Instance;
                // When the response status is not OK, the grid is left unbound and empty.
                string response = si.SendFile(si.GetRequestxml(Constants.LETTERSEARCHALL).InnerXml);
                if (!si.IsResponseStatusOK) return;
                // Reads every Letter under each search element; Title is preferred over Name, and
                // a missing element becomes an empty string.
                List<Letter> letters = XDocument.Parse(response).Descendants("search").Elements("Letter").Select(x => new Letter()
                {
                    LetterID = (string)x.Attribute("id"),
                    LetterName = (string)x.Element("Title") ?? (string)x.Element("Name") ?? string.Empty,
                    Category = (string)x.Element("Category") ?? string.Empty,
                    Keyword = (string)x.Element("Keyword") ?? string.Empty,
                    Subject = (string)x.Element("EmailSubject") ?? string.Empty,
                    CreatedOn = (string)x.Element("CreatedOn") ?? string.Empty
                }).ToList();
                // The grid shows a projection without CreatedOn, while the full Letter objects are
                // kept in grid.Tag for Accept to look up.
                grid.DataSource = letters.Select(l => new { l.LetterID, l.LetterName, l.Category, l.Keyword, l.Subject }).ToList();
                grid.Tag = letters;
            }
            catch (Exception ex)
            {
                // After a failure the grid stays empty, so Accept returns false before it reaches
                // grid.Tag.
                SIManager.Instance.LogException(ex);
            }
        }

        protected override bool Accept()
        {
            if (grid.CurrentRow == null) return false;
            string id = Convert.ToString(grid.CurrentRow.Cells["LetterID"].Value);
            // If several letters share the id, the first one wins.
            SelectedLetter = ((List<Letter>)grid.Tag).FirstOrDefault(l => l.LetterID == id);
            return SelectedLetter != null;
        }
    }

    /// <summary>
    /// The link of the SmartPad editor: scheme and address.
    /// </summary>
    internal class Form_InsertLink : Form
    {
        private readonly ComboBox cmbScheme = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        private readonly TextBox txtUrl = new TextBox() { Width = 300 };

        internal Form_InsertLink()
        {
            Name = "Form_InsertLink";
            Text = ResourceHelper.TXT_FORMREGION_HEADING;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 70);
            cmbScheme.Items.AddRange(new object[] { "http://", "https://", "ftp://", "mailto:", "file://" });
            cmbScheme.SelectedIndex = 0;
            cmbScheme.Location = new System.Drawing.Point(8, 8);
            txtUrl.Location = new System.Drawing.Point(104, 8);
            Button ok = new Button() { Text = ResourceHelper.BTN_OK ?? "OK", Location = new System.Drawing.Point(250, 38) };
            Button cancel = new Button() { Text = ResourceHelper.BTN_CANCEL ?? "Cancel", Location = new System.Drawing.Point(330, 38), DialogResult = DialogResult.Cancel };
            // Accepted becomes true only through OK; Cancel, Escape or closing the window leaves
            // it false.
            ok.Click += (s, e) => { Accepted = true; Close(); };
            Controls.AddRange(new Control[] { cmbScheme, txtUrl, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal bool Accepted { get; private set; }

        internal string URL
        {
            get { return txtUrl.Text.Trim(); }
            set { txtUrl.Text = value; }
        }

        internal string Scheme
        {
            // Convert.ToString turns a missing selection into an empty string.
            get { return Convert.ToString(cmbScheme.SelectedItem); }
            set
            {
                // A scheme that is not in the list is added first, so it can always be selected.
                if (!cmbScheme.Items.Contains(value)) cmbScheme.Items.Add(value);
                cmbScheme.SelectedItem = value;
            }
        }
    }
}
