/*
 * Shows a dialog that lists users of the current office and lets one be ticked and handed back to
 * the caller. On load it asks SIManager for users. A super user gets them in one request. Anyone
 * else gets a proxy list first, then one request per proxy id, and only users whose role code is 1
 * are kept. The result is bound to the grid behind a leading checkbox column, role codes are
 * swapped for lookup text, and only name, user name and role stay visible. The click and
 * value-change handlers keep one row ticked and record it in SelectedUser, which the caller reads
 * once OK closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace Tortaza.SmartOffice.Client.SmartPost.Forms
{
    public partial class FormUsers : Form
    {
        private Hashtable m_statusmap = new Hashtable();
        /// <summary>
        /// Maps role codes to display text. The grid uses it for the UserRole cells and also for
        /// the Status cells in RowPrePaint.
        /// </summary>
        private Hashtable m_rolemap = new Hashtable();
        /// <summary>
        /// Keyed by user id with the full name as value. After a click it holds at most the one
        /// ticked row.
        /// </summary>
        private Dictionary<string, string> _SelectedUser = new Dictionary<string, string>();
        /// <summary>
        /// Returns the live dictionary rather than a copy, so the caller sees the ticks made before
        /// OK was pressed.
        /// </summary>
        internal Dictionary<string, string> SelectedUser
        {
            get { return _SelectedUser; }
        }

        public FormUsers()
        {
            InitializeComponent();
        }

        private void FormUsers_Load(object sender, EventArgs e)
        {
            try
            {
                #region Bind SOUsers Grid
                Icon = SmartPostResource.ezlogo;

                button_Ok.Text = ResourceHelper.BTN_OK_TEXT;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;

                Text = string.Format("Available Users from {0}", SIManager.Instance.SOOfficeName);

                // Added before the data is bound so it sits at column index 0, which both
                // CellContentClick and CellValueChanged rely on.
                DataGridViewCheckBoxColumn checkBoxColumn_User = new DataGridViewCheckBoxColumn();
                checkBoxColumn_User.HeaderText = "";
                checkBoxColumn_User.Width = 20;
                checkBoxColumn_User.Name = "checkBoxColumn_User";
                GridView_SOUsers.Columns.Add(checkBoxColumn_User);

                string responseXML = string.Empty;
                System.Data.DataSet dataSet_SOUSer = new System.Data.DataSet();
                System.Data.DataTable soUsers1 = new System.Data.DataTable();

                if (SIManager.Instance.IsSuperUser)
                    responseXML = SIManager.Instance.SendRequestXML(SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.UserList_SuperUser).OuterXml);
                else
                {
                    string userRole = string.Empty;
                    // Only role 1 gets a filter, built by GetSIExpr from the field, value and eq.
                    // Any other role passes an empty string into the template.
                    if (SIManager.Instance.UserRole == "1")
                        userRole = SIManager.Instance.GetSIExpr("Proxy.AppUser.UserRole", "1", "eq");
                    responseXML = SIManager.Instance.SendRequestXML(
                        string.Format(SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.UserList_NonSuperUserNew).OuterXml,
                        SIManager.Instance.SOUserIdStr,
                        userRole));
                    XDocument doc1 = XDocument.Parse(responseXML);
                    List<string> p = new List<string>();
                    StringBuilder sb = new StringBuilder();
                    List<User> item1 = new List<User>();
                    if (doc1.Descendants("Proxy").Any())
                    {
                        foreach (XElement proxy in doc1.Descendants("Proxy"))
                        {
                            // Skips the proxy whose id is the office's first user. For office id
                            // 7, "User.7.1" is left out.
                            if (proxy.Descendants("AppsUserID2").FirstOrDefault().Value == "User." + SIManager.Instance.SOOfficeId + ".1")//Is Super User?
                            {
                                //user is superuser
                            }
                            else
                                p.Add(proxy.Descendants("AppsUserID2").FirstOrDefault().Value);
                        }

                        foreach (string s in p)
                        {
                            XElement user = new XElement("User");
                            user.Add(new XAttribute("id", s));
                            user.Add(new XElement("FullName"));
                            user.Add(new XElement("Status"));
                            user.Add(new XElement("UserName"));
                            user.Add(new XElement("UserRole"));
                            sb.Append(user.ToString());
                            // One request is sent per proxy id. The builder is cleared straight
                            // after, so each request carries exactly one User element with empty
                            // child fields to be filled in.
                            string responseXML1 = SIManager.Instance.SendRequestXML(string.Format(SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.UserList3).OuterXml, sb.ToString()));
                            sb.Clear();
                            doc1 = XDocument.Parse(responseXML1);
                            if(doc1.Descendants("User").Any())
                            {
                                // Reads only the first User in the response and keeps it only when
                                // its role code is "1", so other roles never reach the grid.
                                if (doc1.Descendants("UserRole").First().Value == "1")
                                {
                                    item1.Add(new User()
                                    {
                                        id = doc1.Descendants("User").First().Attribute("id").Value,
                                        FullName = doc1.Descendants("FullName").First().Value,
                                        Status = doc1.Descendants("Status").First().Value,
                                        UserName = doc1.Descendants("UserName").First().Value,
                                        UserRole = doc1.Descendants("UserRole").First().Value
                                    });
                                }

                            }
                        }

                        soUsers1 = LinqUtil.ToDataTable(item1);

                    }
                }

                // For a non-super user this parses the proxy response, but the table is only used
                // below when IsSuperUser is true.
                StringReader theReader = new StringReader(responseXML);
                dataSet_SOUSer.ReadXml(theReader);

                // A super user never fills soUsers1, so this branch always applies to them. A
                // non-super user with no matches is shown an empty grid instead.
                if (soUsers1.Rows.Count == 0 && SIManager.Instance.IsSuperUser)
                    soUsers1 = dataSet_SOUSer.Tables["User"];

                GridView_SOUsers.DataSource = soUsers1;

                List<string> columns = new List<string>() { "FullName", "UserName", "UserRole" };

                m_statusmap = SIManager.Instance.GetLookupValues(eLookupId.USERSTATUS, false);
                m_rolemap = SIManager.Instance.GetLookupValues(eLookupId.USERROLE, true);

                foreach (DataGridViewColumn col in GridView_SOUsers.Columns)
                {
                    // This also hides the checkbox column, since its name is not in the list,
                    // which is why it is shown again below.
                    if (!columns.Contains(col.Name))
                        col.Visible = false;
                }

                foreach (DataGridViewRow gridrow in GridView_SOUsers.Rows)
                {
                    if (gridrow.Cells["UserRole"] != null)
                        gridrow.Cells["UserRole"].Value = m_rolemap[gridrow.Cells["UserRole"].Value];
                }
                checkBoxColumn_User.Visible = true;
                checkBoxColumn_User.Width = 30;
                GridView_SOUsers.Columns["FullName"].HeaderText = ResourceHelper.TXT_FULLNAME;
                GridView_SOUsers.Columns["UserName"].HeaderText = ResourceHelper.TXT_USERNAME;
                GridView_SOUsers.Columns["UserRole"].HeaderText = ResourceHelper.TXT_USERROLE;
                #endregion Bind SOUsers Grid
            }
            catch (Exception ex)
            {
                // Any failure while loading is only logged, so the dialog still opens with
                // whatever had been bound so far.
                SmartUtil.LogException(ex);
            }
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult closes a modal dialog and returns OK to the caller, which
                // then reads SelectedUser.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void GridView_SOUsers_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                // Status codes 2 and 1 are swapped for text looked up in m_rolemap. Rows with code
                // 2 are also drawn bold italic. The swap overwrites the cell, so later repaints
                // see the text rather than the code.
                if (e.RowIndex >= 0 && Convert.ToString(GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value) == "2")
                {
                    GridView_SOUsers.Rows[e.RowIndex].DefaultCellStyle.Font = new System.Drawing.Font("Arial", 8.5F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)));
                    GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value = m_rolemap[GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value];
                }
                else if (e.RowIndex >= 0 && Convert.ToString(GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value) == "1")
                    GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value = m_rolemap[GridView_SOUsers.Rows[e.RowIndex].Cells["Status"].Value];
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void GridView_SOUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Ignores clicks on the header row.
                if (e.RowIndex < 0) return;
                DataGridViewCheckBoxCell checkColumn = new DataGridViewCheckBoxCell();
                checkColumn = (DataGridViewCheckBoxCell)this.GridView_SOUsers.Rows[this.GridView_SOUsers.CurrentRow.Index].Cells[0];
                // A checkbox that was never set holds null, so it is treated as unticked.
                if (checkColumn.Value == null)
                    checkColumn.Value = false;
                DataGridViewRow row = GridView_SOUsers.Rows[e.RowIndex];
                string userid = row.Cells["id"].Value.ToString();
                // Each value set here raises CellValueChanged before the next line runs. Example
                // of ticking: the value becomes true, the handler unticks every other row and
                // clears the dictionary, and then this case adds the new id. The dictionary ends
                // up holding only that user.
                switch (checkColumn.Value.ToString())
                {
                    case "True":
                        checkColumn.Value = false;
                        if (_SelectedUser.ContainsKey(userid))
                            _SelectedUser.Remove(userid);
                        break;

                    case "False":
                        checkColumn.Value = true;
                        if (!_SelectedUser.ContainsKey(userid))
                            _SelectedUser.Add(userid, Convert.ToString(row.Cells["FullName"].Value));
                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void GridView_SOUsers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int column = 0;
                // Reacts only to the checkbox column at index 0.
                if (e.ColumnIndex == column)
                {
                    bool bChecked = (bool)GridView_SOUsers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                    if (bChecked)
                    {
                        // Ticking one row unticks all the others. Each of those changes raises
                        // this handler again with false, which only clears the dictionary.
                        foreach (DataGridViewRow dr in GridView_SOUsers.Rows)
                        {
                            if (dr.Index != e.RowIndex)
                            {
                                dr.Cells[column].Value = !bChecked;
                            }
                        }
                    }
                    // Clears on every change, ticked or not. CellContentClick adds the ticked id
                    // only after this returns, so the order keeps exactly one entry.
                    _SelectedUser.Clear();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
