/*
 * Implements a dialog where the user picks a letter template and a contact, then opens an email
 * built from that template. The template link fills the letter id and default subject. The contact
 * link fills the contact id and collects one or more email addresses into a buffer. OK requires
 * both ids. It then late-binds to a COM type by ProgID, expands the letter for the contact,
 * converts the expanded document to HTML, and passes the HTML text, addresses and subject to
 * Util.LaunchEmail. Each handler logs exceptions instead of rethrowing them.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Properties;
    using System.Linq;
    using System.Text;

    public class Form_Correspondence : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox txt_TemplateName;
        private TextBox txt_ContactName;
        /// <summary>
        /// Filled by reference from Util.SearchContact each time the contact link is used.
        /// </summary>
        private string _ContactName = string.Empty;
        private string _ContactID = string.Empty;
        private string _LetterID = string.Empty;
        private string _EmailAddress = string.Empty;
        private LinkLabel linkLabel_Template;
        private LinkLabel linkLabel_Contact;
        private GroupBox groupBox1;
        private Button btn_Cancel;
        private Button btn_Ok;
        /// <summary>
        /// Subject of the selected letter, used as the email subject; stays empty until a template
        /// is chosen.
        /// </summary>
        private string _DefaultSubject = string.Empty;
        /// <summary>
        /// Recipient list for the email: either one preferred address or several picked addresses
        /// joined by semicolons.
        /// </summary>
        private StringBuilder _sbAddresses = new StringBuilder();

        /// <summary>
        /// Empty until a template is picked through the template link.
        /// </summary>
        internal string LetterID
        {
            get { return _LetterID; }
        }
        internal string ContactID
        {
            get { return _ContactID; }
        }

        public Form_Correspondence()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with resource strings at load time.
        /// </summary>
        private void Form_Correspondence_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = SmartClientResources.ezlogo;
                this.Text = ResourceHelper.TXT_FORMREGION_HEADING;
                this.groupBox1.Text = ResourceHelper.TITLE_FORM_CORRESPONDENCE;
                this.linkLabel_Contact.Text = ResourceHelper.COL_USERLIST_FULLNAME;
                this.linkLabel_Template.Text = ResourceHelper.COL_TEMPLATENAME;
                this.btn_Cancel.Text = ResourceHelper.BTN_CANCEL;
                this.btn_Ok.Text = ResourceHelper.BTN_OK;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Also runs on Esc, because this button is set as the form's CancelButton.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Both a letter and a contact must be chosen; otherwise a message is shown and the
                // form stays open.
                if (string.IsNullOrEmpty(_ContactID) || string.IsNullOrEmpty(LetterID))
                {
                    MessageBox.Show(ResourceHelper.MSG_SELECTLETTRNCONTACT, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                this.Close();
                this.Dispose();
                // A null type means the ProgID is not registered, and the method returns with no
                // email and no message.
                Type t = Type.GetTypeFromProgID("SmartOffice.SmartBinderPro");
                if (t != null)
                {
                    this.Close();
                    this.Dispose();
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                    object objSmart = Activator.CreateInstance(t);
                    // If the COM type lacks the method, this returns early; the finally block
                    // still ends the progress bar.
                    if (t.GetMethod("GetExpandedLetter") == null)
                    {
                        return;
                    }
                    object[] prams;
                    // Seven positional arguments: the letter id is first and the contact id sixth;
                    // the rest are passed as empty strings or false.
                    prams = new object[] { this._LetterID, string.Empty, string.Empty, false, false, this._ContactID, string.Empty };
                    object objResutl = t.InvokeMember("GetExpandedLetter",
                        System.Reflection.BindingFlags.InvokeMethod,
                        null, objSmart, prams);
                    // The result is treated as a file path to the expanded document and cast
                    // directly to string.
                    if (objResutl != null)
                    {
                        string sExpLetterPath = (string)objResutl;
                        if (System.IO.File.Exists(sExpLetterPath))
                        {
                            // The second COM call takes the expanded file path and returns another
                            // path, whose file contents become the email body.
                            if (t.GetMethod("SaveDocToHTML") == null)
                            {
                                return;
                            }
                            prams = new object[] { sExpLetterPath };
                            objResutl = t.InvokeMember("SaveDocToHTML",
                                System.Reflection.BindingFlags.InvokeMethod,
                                null, objSmart, prams);
                            // Example: if the returned path does not exist on disk, no email opens
                            // and only a log message is written.
                            if (objResutl != null && System.IO.File.Exists(Convert.ToString(objResutl)))
                            {
                                Util.LaunchEmail(_sbAddresses.ToString(), Globals.ThisAddIn.Application, false, System.IO.File.ReadAllText(Convert.ToString(objResutl)), _DefaultSubject);
                                TelemetryHelper.Instance.TrackEvent("Correspondence Performed");
                            }
                            else
                            {
                                SIManager.Instance.LogMessage("HTML file not exist.. Hence not launching email.");
                            }
                        }
                        else
                        {
                            SIManager.Instance.LogMessage("Expanded DocX file not exist.. Hence returning.");
                        }
                    }
                    // The finally block also calls End, so on this path the progress bar is ended
                    // twice.
                    ProgressBar.End();
                }

                return;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
            return;
        }

        /// <summary>
        /// On OK in the search dialog, the displayed name, letter id and default subject are all
        /// replaced; on cancel they keep their earlier values.
        /// </summary>
        private void linkLabel_Template_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                SIManager.Instance.LogMessage("Search Letter Clicked");
                Form_SearchLetter frm = new Form_SearchLetter();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    txt_TemplateName.Text = frm.SelectedLetter.LetterName;
                    _LetterID = frm.SelectedLetter.LetterID;
                    SIManager.Instance.LogMessage("Selected Letter ::" + _LetterID);
                    _DefaultSubject = frm.SelectedLetter.Subject;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void linkLabel_Contact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                SIManager.Instance.LogMessage("Search Contact Clicked");
                DataTable dt = new DataTable();
                // Fills name, id and a table of candidate rows by reference; the rows carry
                // ContactID, Preferred and an email column named by a resource key.
                Util.SearchContact(ref _ContactName, ref _ContactID, eContactSearchType.BOTH, ref dt);
                txt_ContactName.Text = _ContactName;
                SIManager.Instance.LogMessage("Selected Contact ::" + _ContactID);
                // Cleared before the lookup so addresses from an earlier contact never carry over,
                // even when the new search yields no rows.
                _sbAddresses.Clear();
                if (dt != null && dt.Rows.Count > 0 && !string.IsNullOrEmpty(_ContactID))
                {
                    // Only rows for the selected contact that are marked Preferred "1" are
                    // counted.
                    var res = dt.AsEnumerable().Where(rows => Convert.ToString(rows["Preferred"]) == "1" && Convert.ToString(rows["ContactID"]) == _ContactID).Select(rows => rows[ResourceHelper.TXT_SPTYPE_EMAIL]);
                    // Exactly one preferred address is used directly. Zero or several, for example
                    // two rows with Preferred "1", fall through to the picker.
                    if (res.Count() == 1)
                    {
                        _sbAddresses.Append(Convert.ToString(res.FirstOrDefault()));
                    }
                    else
                    {
                        // The picker is shown only the selected contact's rows; if there are none,
                        // the buffer stays empty.
                        Form_EmailList listForm = new Form_EmailList();
                        var emails = dt.AsEnumerable().Where(rows => Convert.ToString(rows["ContactID"]) == _ContactID);
                        if (emails.Count() > 0)
                        {
                            listForm.Records = emails.CopyToDataTable();
                            if (listForm.ShowDialog() == DialogResult.OK)
                            {
                                foreach (string item in listForm.SelectedAddresses)
                                {
                                    if (!string.IsNullOrEmpty(item))
                                    {
                                        _sbAddresses.Append(item);
                                        _sbAddresses.Append(";");
                                    }
                                }
                                if (_sbAddresses.Length > 0)
                                {
                                    _sbAddresses.Length = _sbAddresses.Length - 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Disposes the designer container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout; the captions set here are overwritten by the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_TemplateName = new System.Windows.Forms.TextBox();
            this.txt_ContactName = new System.Windows.Forms.TextBox();
            this.linkLabel_Template = new System.Windows.Forms.LinkLabel();
            this.linkLabel_Contact = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_TemplateName
            // 
            this.txt_TemplateName.Location = new System.Drawing.Point(93, 24);
            this.txt_TemplateName.Name = "txt_TemplateName";
            this.txt_TemplateName.ReadOnly = true;
            this.txt_TemplateName.Size = new System.Drawing.Size(230, 20);
            this.txt_TemplateName.TabIndex = 1;
            // 
            // txt_ContactName
            // 
            this.txt_ContactName.Location = new System.Drawing.Point(93, 52);
            this.txt_ContactName.Name = "txt_ContactName";
            this.txt_ContactName.ReadOnly = true;
            this.txt_ContactName.Size = new System.Drawing.Size(230, 20);
            this.txt_ContactName.TabIndex = 3;
            // 
            // linkLabel_Template
            // 
            this.linkLabel_Template.AutoSize = true;
            this.linkLabel_Template.Location = new System.Drawing.Point(2, 24);
            this.linkLabel_Template.Name = "linkLabel_Template";
            this.linkLabel_Template.Size = new System.Drawing.Size(82, 13);
            this.linkLabel_Template.TabIndex = 0;
            this.linkLabel_Template.TabStop = true;
            this.linkLabel_Template.Text = "Template Name";
            this.linkLabel_Template.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Template_LinkClicked);
            // 
            // linkLabel_Contact
            // 
            this.linkLabel_Contact.AutoSize = true;
            this.linkLabel_Contact.Location = new System.Drawing.Point(9, 55);
            this.linkLabel_Contact.Name = "linkLabel_Contact";
            this.linkLabel_Contact.Size = new System.Drawing.Size(75, 13);
            this.linkLabel_Contact.TabIndex = 2;
            this.linkLabel_Contact.TabStop = true;
            this.linkLabel_Contact.Text = "Contact Name";
            this.linkLabel_Contact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Contact_LinkClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txt_ContactName);
            this.groupBox1.Controls.Add(this.linkLabel_Contact);
            this.groupBox1.Controls.Add(this.txt_TemplateName);
            this.groupBox1.Controls.Add(this.linkLabel_Template);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(341, 91);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(181, 105);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 21);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.Location = new System.Drawing.Point(100, 105);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 21);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // Form_Correspondence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(357, 140);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Correspondence";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search SmartOffice Template and Contact";
            this.Load += new System.EventHandler(this.Form_Correspondence_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
