using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Singleton Class
    /// Provide supports on common UI-related implementation
    /// </summary>
    sealed internal class UIHelper
    {
        private Hashtable _HTableSSInfo;

        /// <summary>
        /// To get the singleton instance
        /// </summary>
        public static UIHelper Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The Application Name (default: Common.APP_NAME)
        /// </summary>
        public String AppName
        {
            set
            {
                // will be set during startup
                _AppName = value;
            }
            get
            {
                return _AppName;
            }
        }
        private String _AppName = String.Empty;

        /// <summary>
        /// To set foreground window especially a window with modal dialog
        /// This is to prevent UI freeze
        /// </summary>
        /// <param name="hwnd">A window handle</param>
        [DllImport("user32.dll")]
        static extern IntPtr SetActiveWindow(IntPtr hwnd);

        /// <summary>
        /// To set active window especially a window with modal dialog
        /// This is to prevent UI freeze
        /// </summary>
        /// <param name="hwnd"></param>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        ///  Private constructor
        /// </summary>
        private UIHelper()
        {
            try
            {
                this._AppName = ResourceHelper.APP_NAME;
                this._HTableSSInfo = new Hashtable();
                // The table must be created before this call, because ReadSSDefault adds into it.
                this.ReadSSDefault();
            }
            catch
            {
                //nothing here 
            }
        }

        /// <summary>
        /// Show an MessageBox on the top window with default title and default button
        /// </summary>
        /// <param name="text">The text displayed on the Button</param>
        /// <param name="buttons">Display one or more buttons on a message box</param>
        /// <param name="icon">Display an icon on a message box</param>
        /// <returns>
        ///     Return the dialog state of the button in the message box.
        /// </returns>
        public DialogResult ShowMessageBox(String text,
                                            MessageBoxButtons buttons,
                                            MessageBoxIcon icon)
        {
            // Uses the application name as the caption and the first button as the default.
            return ShowMessageBox(text, this._AppName, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Show an MessageBox on the top window with default button
        /// </summary>
        /// <param name="text">The text displayed on the Button</param>
        /// <param name="caption">The text displayed in the messagebox title bar</param>
        /// <param name="buttons">Display one or more buttons on a message box</param>
        /// <param name="icon">Display an icon on a message box</param>
        /// <returns>
        ///     Return the dialog state of the button in the message box.
        /// </returns>
        public DialogResult ShowMessageBox(String text,
                                            String caption,
                                            MessageBoxButtons buttons,
                                            MessageBoxIcon icon)
        {
            return ShowMessageBox(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Show an MessageBox on the top window
        /// </summary>
        /// <param name="text">The text displayed on the Button</param>
        /// <param name="caption">The text displayed in the messagebox title bar</param>
        /// <param name="buttons">Display one or more buttons on a message box</param>
        /// <param name="icon">Display an icon on a message box</param>
        /// <param name="defBtn">Set default button on a message box</param>
        /// <returns>
        ///     Return the dialog state of the button in the message box.
        /// </returns>
        public DialogResult ShowMessageBox(String text,
                                            String caption,
                                            MessageBoxButtons buttons,
                                            MessageBoxIcon icon,
                                            MessageBoxDefaultButton defBtn)
        {
            DialogResult res;

            res = MessageBox.Show(text, caption, buttons, icon, defBtn);
            return res;
        }

        /// <summary>
        /// Read the SSInfo Default from Node SSDefault
        /// </summary>
        private void ReadSSDefault()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(Resources.SSDefault);

                XmlNodeList listNode = xDoc.GetElementsByTagName("SS");

                foreach (XmlNode node in listNode)
                {
                    SSInfo oSSInfo = new SSInfo();
                    oSSInfo.ReadFormXml(node);
                    // Hashtable.Add throws on a duplicate Id. The catch wraps the whole loop, so a
                    // duplicate or a bad node also stops every later node from loading.
                    _HTableSSInfo.Add(oSSInfo.Id, oSSInfo);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To get SSInfo by a particular SSId
        /// </summary>
        /// <param name="SSId"></param>
        /// <returns></returns>
        public SSInfo GetSSInfo(String SSId)
        {
            // An unknown id returns null rather than throwing, so callers must check the result.
            if (!this._HTableSSInfo.ContainsKey(SSId))
                return null;
            return (SSInfo)this._HTableSSInfo[SSId];
        }

        /// <summary>
        /// To construct a fullname given a title
        /// </summary>
        /// <param name="Title"></param>
        /// <returns></returns>
        public String GetFormCaption(String Title)
        {
            // With AppName "Binder" and Title "Letters", the result is "Binder: Letters".
            String fullname = this._AppName;

            // With no application name, Title is returned unchanged, including null.
            if (fullname.Length == 0)
                return Title;

            // A null or empty Title yields the bare application name, without a trailing ": ".
            if (!String.IsNullOrEmpty(Title))
                fullname += ": " + Title;

            return fullname;
        }

        /// <summary>
        /// Set the List Style
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        private void InitListStyle(ref ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                oListView.CheckBoxes = oSSInfo.HasCheckListView;
                oListView.GridLines = true;
                oListView.View = View.Details;
                oListView.FullRowSelect = true;
                if (oSSInfo.Sortable)
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Clickable;
                    oListView.ListViewItemSorter = new ListViewSorter();
                }
                else
                {
                    oListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Set the List Columns
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        private void InitListColumns(ref ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                oListView.Columns.Clear();

                int colcount = oSSInfo.ColumnCount;
                HorizontalAlignment align;
                for (int i = 0; i < colcount; i++)
                {
                    Column col = oSSInfo[i];

                    int iAlign = col.Align;

                    // The sign of Align picks the side: 0 gives Center, any positive value gives
                    // Right, and any negative value gives Left.
                    align = (HorizontalAlignment)((iAlign == 0) ?
                                HorizontalAlignment.Center :
                                ((iAlign > 0) ? HorizontalAlignment.Right : HorizontalAlignment.Left));

                    if (!col.Visible)
                        continue;

                    if (col != null && col.Visible)
                    {
                        // Caption is used as both the key and the text. Convert.ToInt16 throws
                        // OverflowException for widths above 32767, and the catch then skips the
                        // remaining columns.
                        ColumnHeader colHeader = oListView.Columns.Add(
                                                        col.Caption, col.Caption,
                                                        Convert.ToInt16(col.Width), align, null);
                        // The column type travels with the header so that code holding only the
                        // header can read it.
                        colHeader.Tag = col.ColumnType;
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Load the values from setting file if the file is customizable
        /// </summary>
        /// <param name="oSSInfo"></param>
        private void LoadCustomizableValues(ref SSInfo oSSInfo)
        {
            try
            {
                if (oSSInfo.Customizable)
                {
                    /**************************************
                    // Widths
                     **************************************/
                    Setting st = new Setting();
                    int colcount = oSSInfo.ColumnCount;

                    for (int i = 0; i < colcount; i++)
                    {
                        String colname = oSSInfo[i].Caption;
                        // col.size
                        String key_size = oSSInfo.Id + "_" + colname + "_WIDTH";
                        Object obj_size = st.Get(key_size);
                        if (obj_size == null)
                            continue;
                        
                        // This unboxing cast only succeeds when the stored setting is a boxed int.
                        // Any other type throws, and the catch then skips the remaining columns.
                        int size = (int)obj_size;
                        oSSInfo[i].Width = size;
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Set the list groups
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        static void InitListGroups(ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                oListView.Groups.Clear();

                int groupcount = oSSInfo.GroupCount;
                for (int i = 0; i < groupcount; i++)
                {
                    Group group = oSSInfo.GetListViewGroup(i);
                    
                    if (group == null)
                        continue;
                    
                    ListViewGroup g = new ListViewGroup(group.Desc, HorizontalAlignment.Left);
                    g.Name = group.Id;
                    // ListViewGroupCollection.Insert throws when Order is greater than the current
                    // group count. That exception ends the loop in the catch, so any later groups
                    // are not added.
                    oListView.Groups.Insert(group.Order, g);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        ///  To Initialize the List View : style, columns, and groups
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        public void InitListView(ref ListView oListView, ref SSInfo oSSInfo)
        {
            // Saved widths are written into oSSInfo first, so that the headers built by
            // InitListColumns use them.
            LoadCustomizableValues(ref oSSInfo);

            InitListStyle(ref oListView, ref oSSInfo);

            InitListColumns(ref oListView, ref oSSInfo);

            InitListGroups(oListView, oSSInfo);
        }

        /// <summary>
        /// To Save customizable column by using setting file 
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        public void SaveCustomizableValues(ref ListView oListView, ref SSInfo oSSInfo)
        {
            try
            {
                if (oSSInfo.Customizable)
                {
                    // save customizable values

                    /**************************************
                    // Widths
                     **************************************/
                    Setting st = new Setting();
                    int colcount = oSSInfo.ColumnCount;

                    for (int i = 0; i < colcount; i++)
                    {
                        // Only visible columns were added, so a hidden one has no header to read.
                        if (!oSSInfo[i].Visible)
                            continue;

                        String colname = oSSInfo[i].Caption;
                        // col.size
                        String key_size = oSSInfo.Id + "_" + colname + "_WIDTH";
                        // The lookup is by caption, which InitListColumns uses as the header key.
                        int size = oListView.Columns[colname].Width;
                        st.Set(key_size, size);
                    }

                    // Save into file
                    st.Save();
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To check all the records
        /// </summary>
        /// <param name="lvList"></param>
        /// <param name="bCheckAll"></param>
        public void CheckAll(ListView lvList, Boolean bCheckAll)
        {
            try
            {
                foreach (ListViewItem lvitem in lvList.Items)
                {
                    // Rows without a Tag, such as rows with an empty Id, keep their check state.
                    if (lvitem.Tag != null)
                        lvitem.Checked = bCheckAll;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To get the records that are checked/selected from the list
        /// </summary>
        /// <param name="oListView"></param>
        /// <returns></returns>
        public SmartObjectArray GetSelectedRecords(ListView oListView)
        {
            SmartObjectArray oRecords = new SmartObjectArray();
            try
            {
                // A list with checkboxes reports its checked rows. Otherwise it reports its
                // selected rows.
                IEnumerator iter = oListView.CheckBoxes ? oListView.CheckedItems.GetEnumerator() : oListView.SelectedItems.GetEnumerator();
                while (iter.MoveNext())
                {
                    ListViewItem item = (ListViewItem)iter.Current;
                    SmartObject oRecord = (SmartObject)(item.Tag);

                    // skip invalid contact
                    if (SmartObject.IsNull(oRecord))
                        continue;

                    oRecords.Add(oRecord);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            // On an exception, the records gathered before the failure are still returned.
            return oRecords;
        }
        /// <summary>
        /// To get all the records from the list
        /// </summary>
        /// <param name="oListView"></param>
        /// <returns></returns>
        public SmartObjectArray GetAllRecords(ListView oListView)
        {
            SmartObjectArray oRecords = new SmartObjectArray();
            try
            {
                IEnumerator iter = oListView.Items.GetEnumerator();
                while (iter.MoveNext())
                {
                    ListViewItem item = (ListViewItem)iter.Current;
                    SmartObject oRecord = (SmartObject)(item.Tag);

                    // skip invalid contact
                    if (SmartObject.IsNull(oRecord))
                        continue;

                    oRecords.Add(oRecord);
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return oRecords;
        }

        /// <summary>
        /// To get the records that are in the list
        /// </summary>
        /// <param name="oListView"></param>
        /// <returns></returns>
        public String[] GetAllRecordIds(ListView oListView)
        {
            SmartObjectArray array = GetAllRecords(oListView);
            // The array length follows the filtered record count, not the raw item count.
            String[] recIds = new string[array.Count];
            for (int i = 0; i < array.Count; i++)
            {
                recIds[i] = array.GetAt(i).Id;
            }
            return recIds;
        }

        /// <summary>
        /// To get the index in the list for a particular object
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="oRecord"></param>
        /// <returns></returns>
        public int GetRecordIndex(ListView oListView, SmartObject oRecord)
        {
            // The result is -1 when the record is invalid or absent.
            int index = -1;
            try
            {
                // skip invalid contact
                if (SmartObject.IsNull(oRecord))
                    return index;

                IEnumerator iter = oListView.Items.GetEnumerator();
                while (iter.MoveNext())
                {
                    ListViewItem item = (ListViewItem)iter.Current;
                    SmartObject record = (SmartObject)(item.Tag);

                    // skip invalid contact
                    if (SmartObject.IsNull(record))
                        continue;

                    // String == compares values, so two different record objects with equal Ids
                    // match.
                    if (record.Id == oRecord.Id)
                    {
                        index = item.Index;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure is reported as "not found" and is not logged.
                index = -1;
            }
            return index;
        }

        /// <summary>
        ///  To delete the record at the selected index and select it
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="index"></param>
        public void DeleteAt(ListView oListView, int index)
        {
            try
            {
                // Indexes outside 0 to Count - 1 are ignored silently.
                if (index < 0 || index > (oListView.Items.Count - 1))
                    return;

                int FocusIndex = -1;
                ListViewItem oListViewItem = oListView.Items[index];

                if (oListViewItem == null)
                    return;

                FocusIndex = oListViewItem.Index;
                oListViewItem.Remove();

                // After removing row k, row k - 1 becomes selected. Removing row 0 leaves nothing
                // selected.
                if ((oListView.Items.Count > 0) && (FocusIndex > 0))
                {
                    oListView.Items[FocusIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

       /// <summary>
        /// To get object from the list for a particular id
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="ObjectId"></param>
        /// <returns></returns>
        public SmartObject GetObject(ListView oListView, String ObjectId)
        {
            SmartObject obj = null;
            try
            {
                IEnumerator iter = oListView.Items.GetEnumerator();
                while (iter.MoveNext())
                {
                    ListViewItem item = (ListViewItem)iter.Current;
                    SmartObject oRecord = (SmartObject)(item.Tag);

                    // skip invalid contact
                    if (SmartObject.IsNull(oRecord))
                        continue;

                    if (oRecord.Id.Equals(ObjectId))
                    {
                        obj = oRecord;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return obj;
        }

        /// <summary>
        /// To update a list with new list of smart objects being provided
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        public void UpdateList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo)
        {
            try
            {
                ListViewItem lvItem = null;
                int id = GetObjectFromListView(oListView, oSmartObject.Id);
                // -1 means the object is not in the list, so nothing is updated.
                if (id == -1)
                    return;
                lvItem = oListView.Items[id];

                int colcount = oSSInfo.ColumnCount;
                int pos = 0;
                for (int i = 0; i < colcount; i++)
                {
                    Column col = oSSInfo[i];
                    if (!col.Visible)
                        continue;

                    string colname = col.SIcol;
                    string val = oSmartObject.GetAttrValue(colname);
                    lvItem.SubItems[pos++].Text = val;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

        }

        /// <summary>
        /// To set the backgroud color of the items in list alternatively
        /// </summary>
        /// <param name="oListView"></param>
        public void SetAlternateColor(ListView oListView)
        {
            try
            {
                foreach (ListViewItem item in oListView.Items)
                {
                    // Odd rows (1, 3, 5 and so on) get the highlight colour, and even rows get the
                    // window colour.
                    if (item.Index % 2 == 1)
                        item.BackColor = SmartBinderConstants.SmartBinderColor.RecordHighlight;
                    else
                        item.BackColor = SmartBinderConstants.SmartBinderColor.SystemWindow;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To update the list if some new objects are being provided
        /// </summary>
        /// <param name="oSmartObjectArray"></param>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        public void AddToList(SmartObjectArray oSmartObjectArray, ListView oListView, SSInfo oSSInfo,
                            Boolean bAllowDuplicate)
        {
            try
            {
                int count = oSmartObjectArray.Count;

                for (int i = 0; i < count; i++)
                {
                    SmartObject smObject = oSmartObjectArray.GetAt(i);
                    // Duplicates are never allowed from this overload. Existing items are reused,
                    // and a new item and a reused one both get the treatment below.
                    ListViewItem lvItem = AddToList(smObject, oListView, oSSInfo, false, null);
                    if (lvItem != null)
                    {
                        lvItem.Tag = smObject;
                        lvItem.Selected = false;
                        lvItem.Focused = false;
                        // Ids containing "Letter.1." are tinted so they stand out in the list.
                        if (smObject.Id.Contains("Letter.1."))
                            lvItem.BackColor = SmartBinderConstants.SmartBinderColor.LightSkyBlue;
                    }
                }
                // After a non-empty batch, the first row of the list becomes selected and focused.
                // This happens whether or not that row came from this batch.
                if (count > 0)
                {
                    oListView.Items[0].Selected = true;
                    oListView.Items[0].Focused = true;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// To add a new smart object to the list
        /// </summary>
        /// <param name="oSmartObject"></param>
        /// <param name="oListView"></param>
        /// <param name="oSSInfo"></param>
        /// <param name="bAllowDuplicate"></param>
        public ListViewItem AddToList(SmartObject oSmartObject, ListView oListView, SSInfo oSSInfo,
                                        Boolean bAllowDuplicate, ListViewGroup oListViewGroup)
        {
            ListViewItem item = null;
            try
            {
                ///  CASE I : Keep it if no duplicates allow
                if (bAllowDuplicate == false)
                {
                    // When duplicates are not allowed, an item with the same Id is reused. Only
                    // its check state is refreshed, and no new row is added.
                    int id = GetObjectFromListView(oListView, oSmartObject.Id);

                    if (id != -1)
                    {
                        item = oListView.Items[id];
                        item.Checked = oSmartObject.IsSelected;

                        // return the old item
                        return item;
                    }
                }

                int colcount = oSSInfo.ColumnCount;
                for (int i = 0; i < colcount; i++)
                {
                    Column col = oSSInfo[i];

                    if (!col.Visible)
                        continue;

                    string colname = col.SIcol;

                    string val = oSmartObject.GetAttrValue(colname);

                    DateTime colDate;
                    // The date is read in the current culture. A value it cannot read, such as an
                    // empty one, is shown as it came.
                    if (col.ColumnType == Column.eColumnType.DATE && DateTime.TryParse(val, out colDate))
                    {
                        val = colDate.ToShortDateString() + " " + colDate.ToShortTimeString();
                    }

                    // The first visible column creates the item at the end of the list. Later
                    // visible columns append subitems in column order.
                    if (item == null)
                    {
                        item = oListView.Items.Insert(oListView.Items.Count, val);
                        // Items with an empty Id get no Tag, so every lookup in this class skips
                        // them.
                        if (!String.IsNullOrEmpty(oSmartObject.Id))
                        {
                            item.Tag = oSmartObject;
                            item.Checked = oSmartObject.IsSelected;
                        }
                    }
                    else
                    {
                        item.SubItems.Add(val);
                    }
                }

                // Select item the last record
                if (oSSInfo.HasSelectLastRecord)
                {
                    item.EnsureVisible();
                    item.Focused = true;
                    item.Selected = true;
                }

                // A null group leaves the item in its default group placement.
                if (oListViewGroup != null)
                {
                    item.Group = oListViewGroup;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            return item;
        }

        /// <summary>
        /// To get a list view item at an index for a particular object
        /// </summary>
        /// <param name="oListView"></param>
        /// <param name="ContactId"></param>
        /// <returns></returns>
        public int GetObjectFromListView(ListView oListView, string ContactId)
        {
            int index = -1;
            try
            {
                IEnumerator iter = oListView.Items.GetEnumerator();
                while (iter.MoveNext())
                {
                    ListViewItem item = (ListViewItem)iter.Current;
                    SmartObject record = (SmartObject)(item.Tag);

                    // skip invalid contact
                    if (SmartObject.IsNull(record))
                        continue;

                    // skip item with no contact id
                    if (record.Id.Length == 0)
                        continue;

                    // A null ContactId throws here, and the method then returns -1.
                    if (ContactId.Equals(record.Id))
                    {
                        index = item.Index;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
            // The result is -1 when nothing matches or an error occurs.
            return index;
        }

        /// <summary>
        /// Built once when the type is first used. The constructor catches every exception, so the
        /// instance always exists, even when the defaults failed to load.
        /// </summary>
        private static readonly UIHelper instance = new UIHelper();
    }
}
