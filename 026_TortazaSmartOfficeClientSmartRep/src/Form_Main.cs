/*
 * Main report window: the user picks a letter template, a date format and a contact, then filters
 * that contact's policies by role, stage and holding type. Initialize fills the combos at load and
 * then restores the last template and date format from user settings. Every filter change, and
 * every committed contact choice, runs ReloadPolicies. ReloadPolicies fetches matching policies,
 * optionally for household members too, into both the grid and _policies. ProcessReport later
 * hands the distinct policy ids in _policies, with their holding types, to ReportProcessor and
 * saves the choices back to settings. _letterId and _contactId are the shared state that SetUI and
 * the Run button check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    public partial class Form_Main : Form
    {
        /// <summary>
        /// Shared helper instance used for the lookup tables that fill the filter combos.
        /// </summary>
        private SIHelper _sihelper = SIHelper.Instance;
        /// <summary>
        /// Value of the chosen template item; it is set only by the template combo handlers and is
        /// empty when nothing matches.
        /// </summary>
        private string _letterId = String.Empty;
        /// <summary>
        /// Id of the contact whose policies are shown. ReloadPolicies does nothing while it is
        /// empty, and SetUI clears the grid then.
        /// </summary>
        private string _contactId = String.Empty;
        /// <summary>
        /// Every record returned by the last ReloadPolicies, including rows hidden from the grid.
        /// ProcessReport reads this rather than the grid.
        /// </summary>
        private SmartObjectArray _policies = new SmartObjectArray("");
        private Dictionary<int, string> _CachedLookup_LetterCategory = new Dictionary<int, string>();

        public Form_Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wires the contact combo's delayed-text and selection events here rather than in the
        /// designer, then loads all data before giving the window focus.
        /// </summary>
        private void Form_Main_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.ezlogo;

            this.comboBoxExtn_contact.MaxDropDownItems = 25;
            this.comboBoxExtn_contact.SetDelayedTextChangedTimeout(1000);
            this.comboBoxExtn_contact.DelayedTextChanged += comboBoxExtn_contact_DelayedTextChanged;
            this.comboBoxExtn_contact.SelectionChangeCommitted += comboBoxExtn_contact_SelectionChangeCommitted;  
            // Handlers are attached before Initialize runs.
            Initialize();
            Display.SetFocus(this.Handle);
        }

        /// <summary>
        /// Runs once at load. Initialize disables Run, configures the grid as a read-only
        /// single-row picker and fills every combo. Only after that does it restore saved choices.
        /// Exceptions are logged, and the progress bar and cursor are always reset.
        /// </summary>
        private void Initialize()
        {
            try
            {
                ProgressBar.Start("Initializing, please wait...", this);
                this.Cursor = Cursors.WaitCursor;

                this.button_run.Enabled = false;

                this.dataGridView_data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.dataGridView_data.MultiSelect = false;
                this.dataGridView_data.ReadOnly = true;
                this.dataGridView_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.dataGridView_data.AllowUserToOrderColumns = false;
                this.dataGridView_data.AllowUserToAddRows = false;

                // Runs synchronously so the date combo is filled before LoadFromHistory looks up
                // the saved format.
                LoadDateFormat();

                // All tasks below are queued to the UI thread's scheduler, so their bodies run on
                // the UI thread and may touch controls directly.
                TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                Task taskLoadReportLetters = Task.Factory.StartNew(() => { this.LoadReportLetters(); }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);
                Task taskLoadPartyRole = Task.Factory.StartNew(() => { this.LoadPartyRole(); }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);
                Task taskLoadPolicyStage = Task.Factory.StartNew(() => { this.LoadPolicyStage(); }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);
                Task taskLoadHoldingType = Task.Factory.StartNew(() => { this.LoadHoldingType(); }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);

                // Stores lookup "456" in the cache field. This task is not part of the WaitAll
                // below.
                Task cacheLookup = Task.Factory.StartNew(() => { 
                    this._CachedLookup_LetterCategory = SIHelper.Instance.GetLookup("456"); 
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);

                // LoadFromHistory must wait for the template combo to be filled, or the saved
                // letter id would never be found.
                Task.WaitAll(taskLoadReportLetters, taskLoadPartyRole, taskLoadPolicyStage, taskLoadHoldingType);

                LoadFromHistory();

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Each item's value is a .NET format string and its text is the current date rendered in
        /// that format, so the user sees a sample. For example, "yyyy-MM-dd" shows today as
        /// something like 2000-01-31. The empty value is labelled "Default". Samples reflect the
        /// time the form loaded.
        /// </summary>
        private void LoadDateFormat()
        {
            try
            {
                DateTime dt = DateTime.Now;

                List<ComboBoxItem2> list = new List<ComboBoxItem2>();
                list.Add(new ComboBoxItem2("", "Default"));
                list.Add(new ComboBoxItem2("MMMM dd, yyyy", dt.ToString("MMMM dd, yyyy")));
                list.Add(new ComboBoxItem2("dd MMMM yyyy", dt.ToString("dd MMMM yyyy")));
                list.Add(new ComboBoxItem2("MM/dd/yyyy", dt.ToString("MM/dd/yyyy")));
                list.Add(new ComboBoxItem2("yyyy-MM-dd", dt.ToString("yyyy-MM-dd")));

                this.comboBox_dateformat.Items.AddRange(list.ToArray());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Fetches all letters and hands them to InitTemplateCombo, which clears and refills the
        /// template combo.
        /// </summary>
        private void LoadReportLetters()
        {
            try
            {
                DataHelper ds = new DataHelper();
                SmartObjectArray letters = ds.GetAllLetters();
                this.InitTemplateCombo(letters);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the role filter from lookup "36". Only keys below 1000 with non-empty text are
        /// kept, sorted by text. An "Any.." item with value 0 is placed first. Selecting index 0
        /// raises SelectedIndexChanged, but ReloadPolicies returns early because no contact is
        /// chosen yet.
        /// </summary>
        private void LoadPartyRole()
        {
            try
            {
                Dictionary<int, string> dicLookup = new Dictionary<int, string>();
                List<ComboBoxItem> cmblist = new List<ComboBoxItem>();

                dicLookup = this._sihelper.GetLookup("36");
                foreach (int key in dicLookup.Keys)
                {
                    if (key < 1000 && !string.IsNullOrEmpty(dicLookup[key]))
                    {
                        cmblist.Add(new ComboBoxItem(key, dicLookup[key]));
                    }
                }

                // The sort happens before "Any.." is inserted so that it stays at index 0, which
                // ReloadPolicies treats as "all roles".
                cmblist = cmblist.OrderBy(x => x.Text).ToList();
                cmblist.Insert(0, new ComboBoxItem(0, "Any.."));

                this.comboBox_partyRole.Items.AddRange(cmblist.ToArray());
                this.comboBox_partyRole.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Adds stage items from lookup "72" with keys below 1000 straight into the combo and turns
        /// on sorting. Unlike the role and holding-type combos, there is no "Any.." entry, so
        /// ReloadPolicies always sends the single selected stage value.
        /// </summary>
        private void LoadPolicyStage()
        {
            try
            {
                Dictionary<int, string> dicLookup = new Dictionary<int, string>();
                List<ComboBoxItem> cmblist = new List<ComboBoxItem>();
                
                dicLookup = this._sihelper.GetLookup("72");
                foreach (int key in dicLookup.Keys)
                {
                    if (key < 1000)
                    {
                        this.comboBox_policyStage.Items.Add(new ComboBoxItem(key, dicLookup[key]));
                    }
                }

                this.comboBox_policyStage.Sorted = true;
                this.comboBox_policyStage.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as LoadPartyRole for lookup "33", except entries with empty text are kept.
        /// Index 0 is "Any.." with value 0.
        /// </summary>
        private void LoadHoldingType()
        {
            try
            {
                Dictionary<int, string> dicLookup = new Dictionary<int, string>();
                List<ComboBoxItem> cmblist = new List<ComboBoxItem>();

                cmblist = new List<ComboBoxItem>();

                dicLookup = this._sihelper.GetLookup("33");
                foreach (int key in dicLookup.Keys)
                {
                    if (key < 1000)
                    {
                        cmblist.Add(new ComboBoxItem(key, dicLookup[key]));
                    }
                }


                cmblist = cmblist.OrderBy(x => x.Text).ToList();
                cmblist.Insert(0, new ComboBoxItem(0, "Any.."));

                this.comboBox_policyType.Items.AddRange(cmblist.ToArray());
                this.comboBox_policyType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Raised by the contact combo's delayed text event. Empty text clears the contact and the
        /// grid. Otherwise the lookup is queued on the UI scheduler with the text as it is now, so
        /// LoadContactList can tell whether the user has typed more since.
        /// </summary>
        private void comboBoxExtn_contact_DelayedTextChanged(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.comboBoxExtn_contact.Text))
                {
                    this._contactId = string.Empty;
                    SetUI();
                }
                else
                {
                    TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    Task.Factory.StartNew(() => { this.LoadContactList(this.comboBoxExtn_contact.Text); }, System.Threading.CancellationToken.None, TaskCreationOptions.None, uiScheduler);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Fires on a user pick from the drop-down. The item's value becomes _contactId and the
        /// policies are reloaded. SetUI in finally refreshes the Run button on every path.
        /// </summary>
        private void comboBoxExtn_contact_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                object obj = this.comboBoxExtn_contact.SelectedItem;
                if (obj != null)
                {
                    this._contactId = (obj as ComboBoxItem2).Value;
                    this.ReloadPolicies();
                }
                else
                {
                    this._contactId = string.Empty;
                }

                this.comboBoxExtn_contact.DroppedDown = false;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                SetUI();
            }
        }

        /// <summary>
        /// Run needs a template, a contact and at least one policy row. SetUI does not check the
        /// contact, so it is checked again here.
        /// </summary>
        private void button_run_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this._letterId)
                || string.IsNullOrEmpty(this._contactId)
                || this.dataGridView_data.RowCount == 0)
            {
                return;
            }

            this.ProcessReport();
        }

        private void button_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the search dialog, runs its expression (and the business expression, wrapped only
        /// when non-empty) and shows the matches in a list dialog. The chosen contact is selected
        /// in the combo, and added first if it is not already there.
        /// </summary>
        private void button_searchContact_Click(object sender, EventArgs e)
        {
            try
            {
                Form_ContactSearch f = new Form_ContactSearch();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    ProgressBar.Start("Searching Contacts, please wait...", this);
                    this.Cursor = Cursors.WaitCursor;

                    string searchcondition = "<condition>" + f.SIExpr + "</condition>";
                    string searchcondition_business = !string.IsNullOrEmpty(f.SIExpr_Business) ? "<condition>" + f.SIExpr_Business + "</condition>" : string.Empty;

                    DataHelper ds = new DataHelper();
                    SmartObjectArray contacts = ds.SearchContact(searchcondition, searchcondition_business);

                    ProgressBar.End();
                    this.Cursor = Cursors.Default;

                    Form_DisplayList f2 = new Form_DisplayList(Form_DisplayList.eListType.Contacts);
                    f2.Contacts = contacts;
                    if (f2.ShowDialog() == DialogResult.OK)
                    {
                        this._contactId = f2.SelectedId;
                        // IndexOfValue returns a negative index when no item carries that id,
                        // which selects the add branch below.
                        int idx = this.comboBoxExtn_contact.Items.IndexOfValue(this._contactId);
                        if (idx >= 0)
                        {
                            this.comboBoxExtn_contact.SelectedIndex = idx;
                        }
                        else
                        {
                            ComboBoxItem2 item = new ComboBoxItem2(this._contactId, f2.SelectedText);
                            this.comboBoxExtn_contact.Items.Add(item);
                            this.comboBoxExtn_contact.SelectedIndex = this.comboBoxExtn_contact.Items.Count - 1;
                        }

                        // Setting SelectedIndex in code does not raise SelectionChangeCommitted,
                        // so the reload is called explicitly.
                        this.ReloadPolicies();
                    }

                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
                this.Cursor = Cursors.Default;

                Util.LogFlush();
            }
        }

        /// <summary>
        /// Keeps _letterId in step with the selection. When the selection is null, _letterId
        /// becomes empty and Run is disabled.
        /// </summary>
        private void comboBox_template_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object obj = this.comboBox_template.SelectedItem;
                if (obj != null)
                {
                    this._letterId = (obj as ComboBoxItem2).Value;
                }
                else
                {
                    this._letterId = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                SetUI();
            }
        }

        /// <summary>
        /// The template combo is editable with suggest autocomplete, so the user may type a title
        /// without selecting it. On leaving, typed text (trimmed) that matches an item's text
        /// selects that item. Any other text clears _letterId.
        /// </summary>
        private void comboBox_template_Leave(object sender, EventArgs e)
        {
            try
            {
                object obj = this.comboBox_template.SelectedItem;
                if (obj != null)
                {
                    this._letterId = (obj as ComboBoxItem2).Value;
                }
                else
                {
                    int idx = this.comboBox_template.Items.IndexOfText(this.comboBox_template.Text.Trim());
                    if (idx >= 0)
                    {
                        this.comboBox_template.SelectedIndex = idx;
                        this._letterId = (this.comboBox_template.Items[idx] as ComboBoxItem2).Value;
                    }
                    else
                    {
                        this._letterId = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                SetUI();
            }
        }

        /// <summary>
        /// Each filter change reruns the policy search. ReloadPolicies does nothing until a contact
        /// is set.
        /// </summary>
        private void comboBox_partyRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReloadPolicies();
        }

        private void comboBox_policyStage_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReloadPolicies();
        }

        private void comboBox_policyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReloadPolicies();
        }

        private void checkBox_households_CheckedChanged(object sender, EventArgs e)
        {
            this.ReloadPolicies();
        }

        /// <summary>
        /// Each letter becomes an item whose value is the letter id and whose text is its Title.
        /// The template combo is sorted by the designer. When exactly one letter exists, it is
        /// preselected, which raises SelectedIndexChanged and sets _letterId.
        /// </summary>
        private void InitTemplateCombo(SmartObjectArray objLetters)
        {
            try
            {
                this.comboBox_template.Items.Clear();
                for (int i = 0; i < objLetters.Count; i++)
                {
                    SmartObject objLetter = objLetters.GetAt(i);

                    string title = objLetter.GetAttrValue("Title");
                    ComboBoxItem2 item = new ComboBoxItem2(objLetter.Id, title);
                    this.comboBox_template.Items.Add(item);
                }

                if (this.comboBox_template.Items.Count == 1)
                {
                    this.comboBox_template.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Queries contacts for the current text. Results are applied only if the combo text still
        /// equals searchtext, which drops stale results when typing continued. Items show "FullName
        /// (Email)", or just the name without an email. Replacing the list clears _contactId until
        /// the user commits a pick.
        /// </summary>
        private void LoadContactList(string searchtext)
        {
            try
            {
                DataHelper ds = new DataHelper();
                string condition = this.GetSearchCondition();
                SmartObjectArray contacts = ds.GetContactList(condition);

                if (this.comboBoxExtn_contact.Text.Equals(searchtext))
                {
                    this.comboBoxExtn_contact.DroppedDown = false;
                    this.comboBoxExtn_contact.Items.Clear();
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        SmartObject contact = contacts.GetAt(i);
                        string fullname = contact.GetAttrValue("FullName");
                        string email = contact.GetAttrValue("Email");
                        string text = string.IsNullOrEmpty(email) ? fullname : $"{fullname} ({email})" ;
                        this.comboBoxExtn_contact.Items.Add(new ComboBoxItem2(contact.Id, text));
                    }
                    // The list opens only when there is at least one match.
                    this.comboBoxExtn_contact.DroppedDown = this.comboBoxExtn_contact.Items.Count > 0;
                    this._contactId = string.Empty;
                    this.SetUI();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the contact query from the combo text. "Smith" gives (LastName starts Smith AND
        /// Private lt 2) OR (EmployerName starts Smith AND Private lt 2). "Smith, John" gives
        /// LastName starts Smith AND (FirstName or Greeting starts John) AND Private lt 2, ORed
        /// with LastName starting with the whole text "Smith, John". The result is always wrapped
        /// in an outer condition, and exceptions return what was built so far.
        /// </summary>
        private string GetSearchCondition()
        {
            string searchcondition = string.Empty;
            try
            {
                SIHelper si = SIHelper.Instance;
                string searchtext = this.comboBoxExtn_contact.Text.Trim();

                string lastname = string.Empty;
                string firstname = string.Empty;
                // Text before the first comma is treated as the last name and the rest as the
                // first name. Each part is trimmed and passed through
                // ReplaceSpeclCharsByEntityReference before use.
                int commaindex = searchtext.IndexOf(",");
                if (commaindex < 0)
                {
                    lastname = Util.ReplaceSpeclCharsByEntityReference(searchtext);
                }
                else
                {
                    lastname = searchtext.Substring(0, commaindex).Trim();
                    lastname = Util.ReplaceSpeclCharsByEntityReference(lastname);

                    firstname = searchtext.Substring(commaindex + 1, searchtext.Length - (commaindex + 1)).Trim();
                    firstname = Util.ReplaceSpeclCharsByEntityReference(firstname);
                }


                if(!string.IsNullOrEmpty(lastname))
                {
                    searchcondition += si.GetSIExpr("LastName", lastname, "starts");
                    searchcondition += si.GetSIAnd();
                }
                
                if (!string.IsNullOrEmpty(firstname))
                {
                    searchcondition += "<condition>";
                    searchcondition += si.GetSIExpr("FirstName", firstname, "starts");
                    searchcondition += si.GetSIOr();
                    searchcondition += si.GetSIExpr("Greeting", firstname, "starts");
                    searchcondition += "</condition>";
                    searchcondition += si.GetSIAnd();
                }
                
                // Every branch ends with this Private filter, so the trailing And added above
                // always has a right-hand side.
                searchcondition += si.GetSIExpr("Private", "2", "lt");
                // This branch also runs when a comma is followed by nothing, as in "Smith,". Then
                // firstname is empty and the employer match uses "Smith".
                if (string.IsNullOrEmpty(firstname))
                {
                    searchcondition = "<condition>" + searchcondition + "</condition>";
                    searchcondition += si.GetSIOr();
                    searchcondition += "<condition>";
                    searchcondition += si.GetSIExpr("EmployerName", lastname, "starts");
                    searchcondition += si.GetSIAnd();
                    searchcondition += si.GetSIExpr("Private", "2", "lt");
                    searchcondition += "</condition>";
                }

                if (!string.IsNullOrEmpty(lastname) && !string.IsNullOrEmpty(firstname))
                {
                    searchcondition = "<condition>" + searchcondition + "</condition>";
                    searchcondition += si.GetSIOr();
                    searchcondition += "<condition>";
                    searchcondition += si.GetSIExpr("LastName", Util.ReplaceSpeclCharsByEntityReference(searchtext), "starts");
                    searchcondition += si.GetSIAnd();
                    searchcondition += si.GetSIExpr("Private", "2", "lt");
                    searchcondition += "</condition>";
                }

                searchcondition = "<condition>" + searchcondition + "</condition>";
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return searchcondition;
        }

        /// <summary>
        /// Rebuilds the grid and _policies for the current contact and filters. ProgressBar.End and
        /// cursor reset appear both in the body and in finally, so they run even when a fetch
        /// throws.
        /// </summary>
        private void ReloadPolicies()
        {
            try
            {
                if (string.IsNullOrEmpty(this._contactId)) return;

                ProgressBar.Start("Searching Policies, please wait...", this);
                this.Cursor = Cursors.WaitCursor;

                string partyrole = string.Empty;
                string policystage = ((ComboBoxItem)comboBox_policyStage.SelectedItem).Value.ToString();
                string holdingtype = string.Empty;

                // Index 0 is "Any..", which expands to every positive item value joined by commas.
                // For example, items 0, 3 and 7 give "3,7".
                if (this.comboBox_partyRole.SelectedIndex == 0)
                {
                    foreach (ComboBoxItem item in this.comboBox_partyRole.Items)
                        if (item.Value > 0)
                        {
                            partyrole += "," + item.Value;
                        }
                    partyrole = partyrole.TrimStart(',');
                }
                else
                {
                    partyrole = ((ComboBoxItem)this.comboBox_partyRole.SelectedItem).Value.ToString();
                }

                if (this.comboBox_policyType.SelectedIndex == 0)
                {
                    foreach (ComboBoxItem item in this.comboBox_policyType.Items)
                        if (item.Value > 0)
                        {
                            holdingtype += "," + item.Value;
                        }
                    holdingtype = holdingtype.TrimStart(',');
                }
                else
                {
                    holdingtype = ((ComboBoxItem)this.comboBox_policyType.SelectedItem).Value.ToString();
                }

                // Replaced on every reload, so ProcessReport only sees policies from the latest
                // search.
                this._policies = new SmartObjectArray("policies");
                List<Policy> records = new List<Policy>();

                DataHelper ds = new DataHelper();

                Util.LogMessage("Searching policies of selected contact.");
                SmartObjectArray policy_contacts = ds.GetPolicies(this._contactId, partyrole, policystage, holdingtype);
                this.LoadPolicyList(policy_contacts, ref records);

                // When the checkbox is set, the same filtered search is repeated for every
                // household member, and the results are appended to the same lists.
                if (this.checkBox_households.Checked)
                {
                    ProgressBar.Start("Searching Policies of Households, please wait...", this);
                    foreach (string id in ds.GetHouseHoldMembers(this._contactId))
                    {
                        Util.LogMessage("Searching policies of households.");
                        policy_contacts = ds.GetPolicies(id, partyrole, policystage, holdingtype);
                        this.LoadPolicyList(policy_contacts, ref records);
                    }
                }


                DataTable dt = LinqUtil.ToDataTable(records);
                this.dataGridView_data.DataSource = dt;
                // Hides the first column of the table built from the Policy list.
                this.dataGridView_data.Columns[0].Visible = false;

                // Pluralises the count: 1 row reads "1 Record", 5 rows read "5 Records", and an
                // empty result reads "0 Record".
                if (records.Count > 0) 
                {
                    this.label_records.Text = (this.dataGridView_data.Rows.Count == 1) ? $"{this.dataGridView_data.Rows.Count} Record" : $"{this.dataGridView_data.Rows.Count} Records";
                }
                else
                {
                    label_records.Text = $"{records.Count} Record";
                }

                ProgressBar.End();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                SetUI();
                ProgressBar.End();
                this.Cursor = Cursors.Default;

                Util.LogFlush();
            }
        }

        /// <summary>
        /// Every record is kept in _policies. Only records with a HoldingContactID become grid
        /// rows, so the grid can show fewer entries than are sent to the report.
        /// </summary>
        private void LoadPolicyList(SmartObjectArray records, ref List<Policy> recordlist)
        {
            try
            {
                for (int i = 0; i < records.Count; i++)
                {
                    SmartObject record = records.GetAt(i);
                    this._policies.Add(record);

                    if (!string.IsNullOrEmpty(record.GetAttrValue("HoldingContactID")))
                    {
                        Policy p = new Policy();
                        p.id = record.Id;
                        p.Role = record.GetAttrValue("PartyRole");
                        p.PolicyNumber = record.GetAttrValue("PolicyNumber");
                        p.PlanName = record.GetAttrValue("PlanName");
                        p.HoldingType = record.GetAttrValue("HoldingTypeText");
                        p.PolicyStatus = record.GetAttrValue("PolicyStatus");

                        recordlist.Add(p);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Looks up the template name for _letterId, then builds a map from policy id to holding
        /// type. The map keeps the first occurrence of each id, since the same policy can come back
        /// for both the contact and a household member. The report runs with that map and the
        /// chosen date format, and choices are saved to settings only if the run did not throw.
        /// </summary>
        private void ProcessReport()
        {
            try
            {
                ProgressBar.Start("Generating report, please wait...", this);
                this.Cursor = Cursors.WaitCursor;

                DataHelper di = new DataHelper();
                
                string templateName = di.GetLetterById(_letterId);

                Dictionary<string, int> lstPolicies = new Dictionary<string, int>();
                for(int i = 0; i < this._policies.Count; i++)
                {
                    if (!lstPolicies.ContainsKey(this._policies.GetAt(i).Id))
                    {
                        lstPolicies.Add(this._policies.GetAt(i).Id, this._policies.GetAt(i).GetAttrValue("HoldingType").ToInt());
                    }
                }

                string dateFormat = ((ComboBoxItem2)comboBox_dateformat.SelectedItem).Value;

                ReportProcessor rp = new ReportProcessor();
                rp.Run(templateName, this._contactId, lstPolicies, dateFormat);

                SaveToHistory();

                ProgressBar.End();
                this.Cursor = Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
                this.Cursor = Cursors.Default;

                Util.LogFlush();
            }
        }

        /// <summary>
        /// Saves the template id and date-format value to user settings. Both are restored by
        /// LoadFromHistory on the next start.
        /// </summary>
        private void SaveToHistory()
        {
            try
            {
                Properties.Settings.Default.LETTER_ID = this._letterId; 
                Properties.Settings.Default.DATE_FORMAT = ((ComboBoxItem2)this.comboBox_dateformat.SelectedItem).Value;
                Properties.Settings.Default.Save();
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// A saved template is reselected only if it is still in the list. A missing saved date
        /// format falls back to index 0, "Default". A saved format that is no longer offered leaves
        /// the combo unselected.
        /// </summary>
        private void LoadFromHistory()
        {
            try
            {
                string letterid = Properties.Settings.Default.LETTER_ID;
                if(!string.IsNullOrEmpty(letterid))
                {
                    int idx = this.comboBox_template.Items.IndexOfValue(letterid);
                    if(idx >=0)
                    {
                        this.comboBox_template.SelectedIndex = idx;
                    }
                }

                string date_format = Properties.Settings.Default.DATE_FORMAT;
                if(!string.IsNullOrEmpty(date_format))
                {
                    int idx = this.comboBox_dateformat.Items.IndexOfValue(date_format);
                    if (idx >= 0)
                    {
                        this.comboBox_dateformat.SelectedIndex = idx;
                    }
                }
                else
                {
                    this.comboBox_dateformat.SelectedIndex = 0;
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// With no contact, the grid is emptied first, so the row count used below is then zero and
        /// Run stays disabled.
        /// </summary>
        private void SetUI()
        {
            if(string.IsNullOrEmpty(this._contactId))
            {
                this.ResetDataGrid();
            }

            this.button_run.Enabled = !string.IsNullOrEmpty(this._letterId) && this.dataGridView_data.RowCount > 0;
        }

        /// <summary>
        /// Clears the rows of the bound table but keeps its columns and binding. The grid has no
        /// table before the first reload, hence the null check.
        /// </summary>
        private void ResetDataGrid()
        {
            try
            {
                DataTable dt = (DataTable)this.dataGridView_data.DataSource;
                if (dt!= null)
                {
                    dt.Clear();
                }

                this.label_records.Text = string.Format("0 Record");
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
