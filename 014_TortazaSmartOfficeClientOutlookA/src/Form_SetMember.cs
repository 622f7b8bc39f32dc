/*
 * Looks up the members of one set and shows them in a grid, where the user ticks recipients and
 * then opens an e-mail to them. Load sends the set request through the shared SIManager, filters
 * the contacts in the XML response, and binds them to the grid behind a checkbox column and a
 * header select-all checkbox. The checkbox handlers and the Sorted handler keep _SelectedContacts,
 * the header checkbox and the OK button in step with each other. btn_Select_Click joins the
 * selected addresses into one recipient string and hands it to Util.LaunchEmail. SetID and SetName
 * must be set before the form loads, because Load reads them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_SetMember : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared singleton. It supplies the request template, sends the request, reports the
        /// response status and logs every caught exception in this form.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;
        private string _SetID = string.Empty;

        /// <summary>
        /// Load reads this value. If it is empty, no request is sent, the grid stays empty and OK
        /// stays disabled.
        /// </summary>
        internal string SetID
        {
            get { return _SetID; }
            set { _SetID = value; }
        }
        
        /// <summary>
        /// Appended to the group box caption in Load.
        /// </summary>
        internal string SetName { get; set; }

        /// <summary>
        /// Header select-all checkbox. Load creates it only when at least one row passes the
        /// filters.
        /// </summary>
        CheckBox ckBox;
        /// <summary>
        /// Unique e-mail addresses of the ticked rows. It decides whether OK is enabled and becomes
        /// the recipient list.
        /// </summary>
        List<string> _SelectedContacts = new List<string>();
        /// <summary>
        /// Holds one entry per row, repeats included, and is filled only when the header checkbox
        /// is ticked. Its repeats let the cell-click handler allow for rows that share an address.
        /// </summary>
        List<string> _AllEmails = new List<string>();

        public Form_SetMember()
        {
            InitializeComponent();
        }

        private void Form_SetMember_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = ResourceHelper.TXT_FORMREGION_HEADING;
                grpBox_SetMembers.Text = ResourceHelper.TXT_SETLIST + " " + SetName;

                btnSelect.Text = ResourceHelper.BTN_OK;
                btnCancel.Text = ResourceHelper.BTN_CANCEL;
                // OK stays disabled until a tick adds an address to _SelectedContacts.
                btnSelect.Enabled = false;

                if (!string.IsNullOrEmpty(_SetID))
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);

                    Icon = SmartClientResources.ezlogo;
                    // The template's InnerXml is a format string, and the set id fills its {0}
                    // placeholder.
                    string setMemberRequest = string.Format(_SIManager.GetRequestxml(Constants.SearchSetMember).InnerXml, _SetID);
                    string setMemberResponse = _SIManager.SendFile(setMemberRequest);
                    XDocument doc = null;

                    // The response is parsed only on an OK status. Otherwise doc stays null and
                    // the else branch below shows the unavailable message and closes the form.
                    if (_SIManager.IsResponseStatusOK)
                    {
                        doc = XDocument.Parse(setMemberResponse);
                    }

                    if (doc != null && doc.Descendants("SetMember").Descendants("Contact").Any())
                    {
                        // Keeps contacts that have a FullName and at least one WebAddress. It
                        // drops those whose EMailPrivacy is "1" or that have no WebAddressType of
                        // "1". For each contact it takes the Address of the first WebAddress
                        // marked Preferred "1", or else the first WebAddress. Example: two
                        // addresses, only the second marked Preferred, gives the second one's
                        // Address.
                        var elements = doc.Descendants("SetMember").Descendants("Contact").Where(x => x.Descendants("WebAddresses").Descendants("WebAddress").Any() && x.Descendants("FullName").Any()).Select(x => new
                        {
                            Name = x.Descendants("FullName").Any() ? x.Descendants("FullName").First().Value : string.Empty,
                            Emails = x.Descendants("WebAddresses").Descendants("WebAddress"),
                            EmailPrivacy = x.Descendants("EMailPrivacy").Any() && x.Descendants("EMailPrivacy").FirstOrDefault().Value == "1" ? "Yes" : "No",
                            HIPAA_Protected = x.Descendants("Person").Descendants("HIPAA_Protected").FirstOrDefault() != null ? x.Descendants("Person").Descendants("HIPAA_Protected").FirstOrDefault().Value : string.Empty,
                            HIPAACLEARANCE = x.Descendants("Person").Descendants("HIPAACLEARANCE").FirstOrDefault() != null ? x.Descendants("Person").Descendants("HIPAACLEARANCE").FirstOrDefault().Value : string.Empty,
                            HIPAADATE = x.Descendants("Person").Descendants("HIPAADATE").FirstOrDefault() != null ? x.Descendants("Person").Descendants("HIPAADATE").FirstOrDefault().Value : string.Empty,
                        }).Where(x => x.EmailPrivacy == "No" && x.Emails.Descendants("WebAddressType").Any(y => y.Value == "1"))
                        .Select(x => new
                        {
                            x.HIPAA_Protected,
                            x.HIPAACLEARANCE,
                            x.HIPAADATE,
                            x.Name,
                            Email = x.Emails.FirstOrDefault(p => p.Elements("Preferred").Any(i => i.Value == "1")) != null
                            ? x.Emails.FirstOrDefault(p => p.Elements("Preferred").Any(i => i.Value == "1")).Element("Address").Value
                            : x.Emails.FirstOrDefault().Element("Address").Value
                        });

                        List<object> ObjSet = new List<object>();
                        // This is midnight today, so a HIPAADATE falling on today still passes the
                        // comparison below.
                        DateTime smartOfficeStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        
                        for (int i = 0; i < elements.Count(); i++)
                        {
                            var element = elements.ElementAt(i);

                            if (element != null)
                            {
                                // A contact that Converter.ToBool reads as protected is kept only
                                // when its clearance is also true and its date is not before
                                // today. Unprotected or blank contacts are kept. A protected
                                // contact without clearance fails both branches and is left out.
                                // The date is converted only after both flags pass.
                                if (Converter.ToBool(element.HIPAA_Protected) && Converter.ToBool(element.HIPAACLEARANCE) && Convert.ToDateTime(element.HIPAADATE) >= smartOfficeStartDate)
                                {
                                    ObjSet.Add(element);
                                }
                                else if (!Converter.ToBool(element.HIPAA_Protected) || string.IsNullOrEmpty(element.HIPAA_Protected))
                                {
                                    ObjSet.Add(element);
                                }
                            }
                        }

                        // The Name and Email columns get localized names, so every later column
                        // lookup must use the ResourceHelper names.
                        DataTable dt = ObjSet.AsDataTable("dtSetMembers");
                        dt.Columns["Name"].ColumnName = ResourceHelper.TXT_Name;
                        dt.Columns["Email"].ColumnName = ResourceHelper.TXT_SPTYPE_EMAIL;

                        // If no contact survives the filters, no columns or header checkbox are
                        // built and OK stays disabled.
                        if (dt.Rows.Count > 0)
                        {
                            // The checkbox column is added before binding so it is column 0, which
                            // the handlers rely on through Cells[0] and grv_Sets[0, i].
                            grv_Sets.Columns.Clear();
                            var checkBoxColumn_SetMember = new DataGridViewCheckBoxColumn();
                            checkBoxColumn_SetMember.HeaderText = string.Empty;
                            checkBoxColumn_SetMember.Width = 15;
                            checkBoxColumn_SetMember.Name = "checkBoxColumn_SetMember"; ;
                            checkBoxColumn_SetMember.HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                            checkBoxColumn_SetMember.HeaderCell.Style.BackColor = System.Drawing.Color.FromArgb(208, 211, 226);
                            grv_Sets.Columns.Add(checkBoxColumn_SetMember);

                            ckBox = new System.Windows.Forms.CheckBox();
                            ckBox.BackColor = System.Drawing.Color.FromArgb(208, 211, 226);
                            // Row index -1 gives the header cell of column 0. The rectangle is
                            // shrunk to 15x15 and moved 2 pixels in so the checkbox sits inside
                            // that header.
                            System.Drawing.Rectangle rect = this.grv_Sets.GetCellDisplayRectangle(0, -1, true);
                            this.ckBox.Size = new System.Drawing.Size(15, 15);
                            rect.Size = new System.Drawing.Size(15, 15);
                            rect.Offset(2, 2);
                            this.ckBox.Location = rect.Location;
                            this.ckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
                            this.ckBox.CheckedChanged += new System.EventHandler(ckBox_CheckedChanged);
                            this.grv_Sets.Controls.Add(this.ckBox);

                            // Rows must exist before the header is ticked. Setting Checked to true
                            // fires ckBox_CheckedChanged, which ticks every row, fills both lists
                            // and enables OK.
                            grv_Sets.DataSource = dt.DefaultView;
                            ckBox.Checked = true;
                            grv_Sets.Columns["checkBoxColumn_SetMember"].Width = 30;
                            grv_Sets.Columns["checkBoxColumn_SetMember"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                            DataGridViewCellStyle lCellStyleLeft = new DataGridViewCellStyle();
                            lCellStyleLeft.Alignment = DataGridViewContentAlignment.TopLeft;
                            grv_Sets.Columns[ResourceHelper.TXT_Name].Width = 100; //Width set is 100 because the control width in the fill mode is not applicable remaining width.
                            grv_Sets.Columns[ResourceHelper.TXT_Name].DefaultCellStyle.ApplyStyle(lCellStyleLeft);
                            // The 130 covers the 100-pixel name column and the 30-pixel checkbox
                            // column. Example: a grid width of 466 with a 17-pixel scrollbar gives
                            // 466 - 17 - 130 = 319.
                            grv_Sets.Columns[ResourceHelper.TXT_SPTYPE_EMAIL].Width = grv_Sets.Width - SystemInformation.VerticalScrollBarWidth - 130; 
                            grv_Sets.Columns[ResourceHelper.TXT_SPTYPE_EMAIL].DefaultCellStyle.ApplyStyle(lCellStyleLeft); ;
                            // These values are used only by the filter above, so they stay hidden.
                            grv_Sets.Columns["HIPAA_Protected"].Visible = false;
                            grv_Sets.Columns["HIPAACLEARANCE"].Visible = false;
                            grv_Sets.Columns["HIPAADATE"].Visible = false;
                            grv_Sets.Columns[grv_Sets.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }                        
                    }
                    else
                    {
                        ProgressBar.End();
                        MessageBox.Show(ResourceHelper.MSG_RECORD_UNAVAILABLE, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                        // The finally block below still runs after Close.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            finally
            {
                // Runs on every path, including after a logged exception.
                ProgressBar.End();
            }
        }

        /// <summary>
        /// Select-all handler. It writes the header state into every row and adds or removes each
        /// row's address. It rebuilds _AllEmails only while checking, so unchecking leaves that
        /// list empty.
        /// </summary>
        void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                _AllEmails.Clear();
                for (int i = 0; i < grv_Sets.RowCount; i++)
                {
                    // The grid is ReadOnly, so the ticks are written from code rather than by the
                    // user.
                    grv_Sets[0, i].Value = ckBox.Checked;
                    string Email = string.Empty;
                    // The address is read only once Load has renamed the column. Rows with an
                    // empty address change no list.
                    Email = grv_Sets.Columns.Contains(ResourceHelper.TXT_SPTYPE_EMAIL) ? Convert.ToString(grv_Sets.Rows[i].Cells[ResourceHelper.TXT_SPTYPE_EMAIL].Value) : string.Empty;

                    if (!string.IsNullOrEmpty(Email))
                    {
                        if (ckBox.Checked && !_SelectedContacts.Contains(Email))
                        {
                            _SelectedContacts.Add(Email);
                        }
                        else if (!ckBox.Checked && _SelectedContacts.Contains(Email))
                        {
                            _SelectedContacts.Remove(Email);
                        }

                        if (ckBox.Checked)
                        {
                            _AllEmails.Add(Email);
                        }
                    }
                }
                btnSelect.Enabled = _SelectedContacts.Count() > 0;
                // Commits the values written into the cells.
                grv_Sets.EndEdit();
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Because the grid is ReadOnly, the handler toggles the clicked row's tick itself and
        /// updates _SelectedContacts. It then sets the header checkbox without running the
        /// select-all loop again.
        /// </summary>
        private void grv_Sets_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)     //return, if the row is a head row.
                {
                    return;
                }
                DataGridViewCheckBoxCell chkSelectCell = new DataGridViewCheckBoxCell();
                // The tick cell is taken from CurrentRow, while the address is taken from
                // e.RowIndex below.
                chkSelectCell = (DataGridViewCheckBoxCell)grv_Sets.Rows[grv_Sets.CurrentRow.Index].Cells[0];
                // An unset cell counts as unticked, so the first click ticks it.
                if (chkSelectCell.Value == null)
                {
                    chkSelectCell.Value = false;
                }
                string Email = grv_Sets.Rows[e.RowIndex].Cells[ResourceHelper.TXT_SPTYPE_EMAIL].Value.ToString();
                // A boxed bool gives "True" or "False" here, so these two cases cover both states.
                switch (chkSelectCell.Value.ToString())
                {
                    case "True":
                        chkSelectCell.Value = false;
                        if (_SelectedContacts.Contains(Email))
                        {
                            _SelectedContacts.Remove(Email);
                        }
                        break;
                    case "False":
                        chkSelectCell.Value = true;
                        if (!_SelectedContacts.Contains(Email))
                        {
                            _SelectedContacts.Add(Email);
                        }
                        break;
                }
                btnSelect.Enabled = _SelectedContacts.Count() > 0;

                if (_SelectedContacts.Count == grv_Sets.Rows.Count)
                {
                    // The handler is detached while Checked changes. Otherwise
                    // ckBox_CheckedChanged would rewrite every row's tick and both lists.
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
                else if (_SelectedContacts.Count < grv_Sets.Rows.Count)
                {
                    bool lIsChecked = false;
                    if (Convert.ToBoolean(chkSelectCell.Value))          //verifing whether the checkbox on the selected cell id checked
                    {
                        try
                        {
                            // Example: _AllEmails holds a, a and b across 3 rows, which gives
                            // {a:2} and a duplicate count of 1. With a and b selected, 2 + 1 = 3
                            // equals the row count, so the header is ticked. If the clicked row
                            // ended unticked, lIsChecked stays false.
                            var duplicateKeys = _AllEmails.GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count()).Where(x => x.Value > 1);       //forming a dictionary of emails and count
                            int lDuplicateCount = 0;
                            foreach (var duplicates in duplicateKeys)
                            {
                                lDuplicateCount = lDuplicateCount + (duplicates.Value - 1);                 //Incrementing duplicate count by subtracting one from original count of duplicate emails, as one is already added to the _SelectedContacts list as unique count
                            }
                            lIsChecked = false;
                            if (_SelectedContacts.Count + lDuplicateCount == grv_Sets.Rows.Count)           //Checking whether unique count and the number of checked rows count after duplicte count are same, assign check mark for the header CheckBox i.e ckBox
                            {
                                lIsChecked = true;
                            }
                            else
                            {
                                lIsChecked = false;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    ckBox.CheckedChanged -= new EventHandler(ckBox_CheckedChanged);
                    ckBox.Checked = lIsChecked;
                    ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// Joins the selected addresses with semicolons, skipping empty ones. Example: a and b
        /// become "a;b;", which is then trimmed to "a;b".
        /// </summary>
        private void btn_Select_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                foreach (string email in _SelectedContacts)
                {
                    if (!string.IsNullOrEmpty(email))
                    {
                        sb.Append(email);
                        sb.Append(";");
                    }
                }
                // Removes the trailing separator.
                sb.Length -= 1;

                // The dialog is closed and disposed before the compose window opens.
                this.Close();
                this.Dispose();
                // Marks the message as multi-recipient when more than one unique address is
                // selected.
                bool lIsMultimailMessage = _SelectedContacts.Count > 1;
                TelemetryHelper.Instance.TrackEvent("Compose E-mail using Sets Performed");
                Util.LaunchEmail(sb.ToString(), Globals.ThisAddIn.Application, lIsMultimailMessage, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        /// <summary>
        /// The designer also makes this button the form's CancelButton with DialogResult Cancel, so
        /// Esc has the same effect.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form_SetMember_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sorting reorders the rows, so all ticks are dropped. Setting Checked to false runs the
        /// select-all handler to untick the rows when the header was ticked. The list is then
        /// cleared and OK disabled either way.
        /// </summary>
        private void grv_Sets_Sorted(object sender, EventArgs e)
        {
            ckBox.Checked = false;
            _SelectedContacts.Clear();
            btnSelect.Enabled = false;
        }
    }
}
